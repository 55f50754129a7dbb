/*
 * A settings dialog that copies the shared Settings singleton into its controls and writes them
 * back when the user saves. OnLoad hooks SettingChanged and OnFormClosed unhooks it. Between those
 * two calls, changes made elsewhere refresh the form through UpdateControls, unless
 * mInternalChange shows that OnSave is doing the writing. The advanced tab stays hidden until F10.
 * It then fills a grid from AdvSettings, validates each cell against its type and Min/Max, and
 * UpdateAdvSettings writes back only the values that differ. The format tab packs six checkboxes
 * into bit flags, shows a live preview, and saves them through LabelFormatOptions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PrideRia.App.Settings;
using PrideRia.Services;
using PrideRia.Services.UI;

internal sealed class SettingsForm2 : Form
{
	internal SettingsForm2()
	{
		InitializeComponent();

		// The handler is kept in a field so OnFormClosed can remove the same delegate instance. An
		// inline anonymous delegate could not be unsubscribed.
		mSettingChanged = delegate(object sender, Settings.SettingChangedEventArgs e)
		{
			// If an assignment in OnSave raises SettingChanged, reloading here would reset
			// controls that have not been written yet back to their old stored values.
			if (mInternalChange == false)
			{
				UpdateControls();
			}
		};
	}

	#region Event handling

	void OnLoad(object sender, EventArgs e)
	{
		try
		{
			// InitializeComponent adds AdvancedTab to the tab control, so it is removed here to
			// keep it hidden until F10 brings it back.
			MainTabControl.Controls.Remove(AdvancedTab);

			mInternalChange = false;

			mSettings = Settings.Instance();
			mSettings.SettingChanged += mSettingChanged;

			UpdateControls();
			UpdateFormatOptions();
		}
		catch (Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
	}

	/// <summary>Open the advanced tab when F10 is pressed.</summary>
	void OnKeyDown(object sender, KeyEventArgs e)
	{
		try
		{
			if (e.KeyCode == Keys.F10)
			{
				// The Contains check lets this branch run only once per form. PopulateAdvGrid
				// appends rows, so a second call would duplicate every setting.
				if (MainTabControl.Controls.Contains(AdvancedTab) == false)
				{
					MainTabControl.Controls.Add(AdvancedTab);
					MainTabControl.SelectTab(AdvancedTab);

					PopulateAdvGrid();
				}
			}
			else if (e.KeyCode == Keys.F5)
			{
				// Key events reach the form first because InitializeComponent sets KeyPreview. The
				// using block disposes the dialog after its modal loop returns.
				using (ListEditorForm dialog = new ListEditorForm())
				{
					dialog.ShowDialog();
				}
			}
		}
		catch (Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
	}

	/// <summary>Saves the user's settings.</summary>
	void OnSave(object sender, EventArgs e)
	{
		try
		{
			// Set first so that any SettingChanged raised by the writes below does not reload the
			// controls halfway through saving.
			mInternalChange = true;

			SaveButton.Enabled = false;
			CancelCloseButton.Enabled = false;
			Cursor.Current = Cursors.AppStarting;

			//Save settings.
			if (CloseOnSaveOption0Radio.Checked)
			{
				Settings.Instance().CloseOnSave = 0;
			}
			else if (CloseOnSaveOption1Radio.Checked)
			{
				Settings.Instance().CloseOnSave = 1;
			}
			else
			{
				// This branch covers Option2 being checked and also the case where no radio is
				// checked, so both store 2.
				Settings.Instance().CloseOnSave = 2;
			}
			Settings.Instance().ReuseWindows = mReuseWindowsButton.Checked;
			Settings.Instance().Grid = GridCheckBox.Checked;
			// The fallback 12.5f equals the first entry of mMinLogFreqs.
			Settings.Instance().MinLogFreq = InputParser.UIParseFloat(MinLogFrequencyComboBox.Text, 12.5f);

			// Indices 0 to 4 must match the same button order used in UpdateControls, or colors
			// will swap between save and reload.
			Settings.Instance().Color[0] = GreenButton.BackColor;
			Settings.Instance().Color[1] = CyanButton.BackColor;
			Settings.Instance().Color[2] = BlueButton.BackColor;
			Settings.Instance().Color[3] = MagentaButton.BackColor;
			Settings.Instance().Color[4] = NavyButton.BackColor;

			// The resource suffix is appended to the folder, and UpdateControls strips it again
			// with Path.GetDirectoryName so the text box shows only the folder.
			Settings.Instance().MlogName = mMeasurementFolder.Text + Resources2.StringResource299();
			
			// Grid edits are written before Save so they are persisted in the same call. If F10
			// was never pressed, the grid has no rows and nothing is written.
			UpdateAdvSettings();
			Settings.Instance().Save();

			Settings.Instance().LoadAll();

			// The format flags are stored through LabelFormatOptions, separately from
			// Settings.Save.
			LabelFormatOptions.SaveFlags(FormatFlags());

			Cursor.Current = Cursors.Default;
			SaveButton.Enabled = true;
			CancelCloseButton.Enabled = true;
			mInternalChange = false;
			Close();
		}
		catch (Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
	}

	/// <summary>A common event handler for all the color buttons. Determines which button
	/// was clicked and gets the user to change that color.</summary>
	void OnColor(object sender, EventArgs e)
	{
		try
		{
			Button button = (Button) sender;

			// The button's BackColor holds the pending color until OnSave copies it into
			// Settings.Color, and OnCancel resets it.
			button.BackColor = WinFormSupport.ShowColorDialog(button.BackColor);
		}
		catch (Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
	}

	/// <summary>Lets the user pick the measurement folder.</summary>
	void OnBrowse(object sender, EventArgs e)
	{
		try
		{
			FolderBrowserDialog dialog = new FolderBrowserDialog();
			dialog.ShowNewFolderButton = true;

			string folder = mMeasurementFolder.Text;
			if (Directory.Exists(folder))
			{
				dialog.SelectedPath = folder;
			}
			else
			{
				// If the typed folder does not exist, the dialog starts at the stored MlogName
				// instead.
				dialog.SelectedPath = Settings.Instance().MlogName;
			}

			DialogResult result = dialog.ShowDialog();
			if (result == DialogResult.OK)
			{
				mMeasurementFolder.Text = dialog.SelectedPath;
				HintToolTip.SetToolTip(mMeasurementFolder, mMeasurementFolder.Text);
			}
		}
		catch (Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
	}

	void OnHelp(object sender, EventArgs e)
	{
		Help.ShowHelp(this, WinFormSupport.HelpUrl, HelpNavigator.Topic, HelpInfoProvider.GetHelpKeyword(this));
	}

	/// <summary>Discards the user's changes and closes the dialog.</summary>
	void OnCancel(object sender, EventArgs e)
	{
		// Reloading from Settings throws away unsaved edits to the general controls before
		// closing. Escape also lands here, because CancelButton is set to this button.
		UpdateControls();
		Close();
	}

	/// <summary>
	/// Unsubscribing stops the singleton from holding a reference to this closed form and calling
	/// UpdateControls on its disposed controls.
	/// </summary>
	void OnFormClosed(object sender, FormClosedEventArgs e)
	{
		if (mSettings != null)
		{
			mSettings.SettingChanged -= mSettingChanged;
			mSettings = null;
		}
	}

	#endregion

	#region Private Methods

	/// <summary>Update the UI with any changes in the Settings manager.</summary>
	void UpdateControls()
	{
		try
		{
			short closeOnSave = Settings.Instance().CloseOnSave;

			// A stored value outside 0 to 2 leaves the radios as they were.
			switch (closeOnSave)
			{
				case 0:
					CloseOnSaveOption0Radio.Checked = true;
					break;
				case 1:
					CloseOnSaveOption1Radio.Checked = true;
					break;
				case 2:
					CloseOnSaveOption2Radio.Checked = true;
					break;
			}

			mReuseWindowsButton.Checked = Settings.Instance().ReuseWindows;
			GridCheckBox.Checked = Settings.Instance().Grid;

			MinLogFrequencyComboBox.BeginUpdate();
			MinLogFrequencyComboBox.Items.Clear();
			// The list is rebuilt on every call. The selection is set only on an exact float
			// match: 31.5 selects index 4, but a stored 30 leaves nothing selected, so OnSave then
			// parses empty text.
			for (short i = 0; i < mMinLogFreqs.Length; i++)
			{
				MinLogFrequencyComboBox.Items.Add(mMinLogFreqs[i].ToString(ResourceStrings.GetString(-782330239), null));
				if (mMinLogFreqs[i] == Settings.Instance().MinLogFreq)
				{
					MinLogFrequencyComboBox.SelectedIndex = i;
				}
			}
			MinLogFrequencyComboBox.EndUpdate();

			GreenButton.BackColor = Settings.Instance().Color[0];
			CyanButton.BackColor = Settings.Instance().Color[1];
			BlueButton.BackColor = Settings.Instance().Color[2];
			MagentaButton.BackColor = Settings.Instance().Color[3];
			NavyButton.BackColor = Settings.Instance().Color[4];

			mMeasurementFolder.Text = Path.GetDirectoryName(Settings.Instance().MlogName);
		}
		catch (Exception e)
		{
			ExceptionHandler.HandleException(e);
		}
	}

	/// <summary>Ensures that advanced user-selected settings are entered properly before saving.</summary>
	void AdvSettingsGrid_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
	{
		try
		{
			// The hidden Type cell decides the check. Booleans must parse with bool.TryParse,
			// strings pass unchecked, and every other type must parse as a float within the
			// inclusive range Min to Max. For example, with Min 0 and Max 10, the value 10 passes
			// while 10.5 cancels and beeps. Setting e.Cancel keeps focus in the cell.
			DataGridViewRow row = SettingsGrid.Rows[e.RowIndex];

			if ((TypeCode) row.Cells["Type"].Value == TypeCode.Boolean)
			{
				bool value;
				if (bool.TryParse((string) row.Cells["Value"].EditedFormattedValue, out value) == false)
				{
					e.Cancel = true;
					Console.Beep();
				}
			}
			else if ((TypeCode) row.Cells["Type"].Value != TypeCode.String)
			{
				float value;

				if (!(float.TryParse((string) row.Cells["Value"].EditedFormattedValue, out value)))
				{
					e.Cancel = true;
					Console.Beep();
				}
				else if ((value < (float) row.Cells["Min"].Value) || (value > (float) row.Cells["Max"].Value))
				{
					e.Cancel = true;
					Console.Beep();
				}
			}
		}
		catch (Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
	}

	/// <summary>Saves the updated settings in the grid.</summary>
	void UpdateAdvSettings()
	{
		try
		{
			foreach (DataGridViewRow row in SettingsGrid.Rows)
			{
				string key = (string) row.Cells["Key"].Value;
				// Each row is compared with the stored value, or with its Default when nothing is
				// stored, so unchanged rows are not rewritten.
				string oldValue = Settings.Instance().ReadSetting(key, (string) row.Cells["Default"].Value);
				string newValue = (string) row.Cells["Value"].Value;

				if (oldValue.Equals(newValue) == false)
				{
					Settings.Instance().WriteSetting(key, newValue);
				}
			}
		}
		catch (Exception e)
		{
			ExceptionHandler.HandleException(e);
		}
	}

	/// <summary>Adds rows for all the advanced settings.</summary>
	void PopulateAdvGrid()
	{
		try
		{
			foreach (AdvSetting advanced in new AdvSettings())
			{
				// The grid grows one row per setting, and each row header shows its zero-based
				// index, starting at "0".
				SettingsGrid.RowCount = SettingsGrid.RowCount + 1;
				DataGridViewRow row = SettingsGrid.Rows[SettingsGrid.RowCount - 1];
				SettingsGrid.Rows[SettingsGrid.RowCount - 1].HeaderCell.Value = (SettingsGrid.RowCount - 1).ToString(Cultures.InvariantCulture);

				row.Cells["Key"].Value = advanced.Key;		// Key (hidden)
				row.Cells["Name"].Value = advanced.Name;	// Advanced name
				row.Cells["Default"].Value = advanced.Default;	// Default
				row.Cells["Type"].Value = advanced.Type;		//Type (hidden)

				// Min and Max are filled only for numeric types, which are the only rows whose
				// validation reads them.
				if (advanced.Type != TypeCode.Boolean && advanced.Type != TypeCode.String)
				{
					row.Cells["Min"].Value = advanced.Minimum;	// Minimum
					row.Cells["Max"].Value = advanced.Maximum;	// Maximum
				}
				row.Cells["Value"].Value = Settings.Instance().ReadSetting(advanced.Key, advanced.Default);	// Value
			}
		}
		catch (Exception e)
		{
			ExceptionHandler.HandleException(e);
		}
	}

	/// <summary>Updates the text of the visual demo.</summary>
	void UpdateVisualDemo(object sender, EventArgs e)
	{
		// Runs on every flag checkbox's CheckStateChanged, so the preview reflects the current,
		// unsaved flags.
		int flags = FormatFlags ();
		LabelFormatOptions options = new LabelFormatOptions (flags);

		mVisualDemo.Text = options.FormatLabel (ResourceStrings.GetString(-782338477), ResourceStrings.GetString(-782330164), 1, 1, 0, ResourceStrings.GetString(-782330157));
	}

	/// <summary>
	/// Each checkbox contributes one bit, giving a result from 0 to 63. For example, checking boxes
	/// 1, 4 and 32 gives 1|4|32 = 37.
	/// </summary>
	int FormatFlags ()
	{
		int flags = 0;

		if (mFormatFlag1Box.Checked)
			flags |= 1;

		if (mFormatFlag2Box.Checked)
			flags |= 2;

		if (mFormatFlag4Box.Checked)
			flags |= 4;

		if (mFormatFlag8Box.Checked)
			flags |= 8;

		if (mFormatFlag16Box.Checked)
			flags |= 16;

		if (mFormatFlag32Box.Checked)
			flags |= 32;

		return flags;
	}

	/// <summary>
	/// Loads the stored flags into the checkboxes. For example, 37 checks boxes 1, 4 and 32. Each
	/// box that changes state fires UpdateVisualDemo, and the final assignment sets the preview
	/// even when no box changed.
	/// </summary>
	void UpdateFormatOptions ()
	{
		LabelFormatOptions options = new LabelFormatOptions ();
		int flags = options.GetFlags();

		mFormatFlag1Box.Checked = (flags & 1) != 0;
		mFormatFlag2Box.Checked = (flags & 2) != 0;
		mFormatFlag4Box.Checked = (flags & 4) != 0;
		mFormatFlag8Box.Checked = (flags & 8) != 0;
		mFormatFlag16Box.Checked = (flags & 16) != 0;
		mFormatFlag32Box.Checked = (flags & 32) != 0;

		mVisualDemo.Text = options.FormatLabel (ResourceStrings.GetString(-782338477), ResourceStrings.GetString(-782330164), 1, 1, 0, ResourceStrings.GetString(-782330157));
	}

	#endregion

	protected override void Dispose(bool disposing)
	{
		// components owns the ToolTip created with it, so disposing it releases that component as
		// well.
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	#region Designer

	/// <summary>
	/// Builds the layout and wires every handler: color buttons to OnColor, flag boxes to
	/// UpdateVisualDemo, and grid validation to AdvSettingsGrid_CellValidating. Column Name values
	/// such as "Key" and "Type" are the strings that the grid code indexes cells by.
	/// </summary>
	void InitializeComponent()
	{
		components = new Container();
		ComponentResourceManager resources = new ComponentResourceManager(typeof(SettingsForm2));
		NavyButton = new Button();
		CloseOnSaveOption2Radio = new RadioButton();
		CyanButton = new Button();
		mReuseWindowsButton = new CheckBox();
		GreenButton = new Button();
		ColorSetLabel = new Label();
		CloseOnSaveOption1Radio = new RadioButton();
		CloseOnSaveOption0Radio = new RadioButton();
		CloseOnSaveLabel = new Label();
		HintToolTip = new ToolTip(components);
		BrowseButton = new Button();
		MlogDirectoryLabel = new Label();
		TitleLabel = new Label();
		AdvancedTab = new TabPage();
		SettingsGrid = new DataGridView();
		mKeyColumn = new DataGridViewTextBoxColumn();
		mNameColumn = new DataGridViewTextBoxColumn();
		mValueColumn = new DataGridViewTextBoxColumn();
		mDefaultColumn = new DataGridViewTextBoxColumn();
		mMinColumn = new DataGridViewTextBoxColumn();
		mMaxColumn = new DataGridViewTextBoxColumn();
		mTypeColumn = new DataGridViewTextBoxColumn();
		MainTabControl = new TabControl();
		GeneralTab = new TabPage();
		mMeasurementFolder = new TextBox();
		ExtraColorsGroup = new GroupBox();
		MagentaButton = new Button();
		BlueButton = new Button();
		SecondaryColorLabel = new Label();
		SecondaryColorHintLabel = new Label();
		PrimaryColorsGroup = new GroupBox();
		PrimaryColorLabel = new Label();
		GridCheckBox = new CheckBox();
		MinLogFrequencyComboBox = new ComboBox();
		mFormatTab = new TabPage();
		mPreviewGroup = new GroupBox();
		mVisualDemo = new Label();
		mFormatOptionsGroup = new GroupBox();
		mFormatFlag32Box = new CheckBox();
		mFormatFlag16Box = new CheckBox();
		mFormatFlag8Box = new CheckBox();
		mFormatFlag4Box = new CheckBox();
		mFormatFlag2Box = new CheckBox();
		mFormatFlag1Box = new CheckBox();
		SaveButton = new Button();
		HelpButton = new Button();
		ColorChooserDialog = new ColorDialog();
		CancelCloseButton = new Button();
		HelpInfoProvider = new HelpProvider();
		AdvancedTab.SuspendLayout();
		((ISupportInitialize) SettingsGrid).BeginInit();
		MainTabControl.SuspendLayout();
		GeneralTab.SuspendLayout();
		ExtraColorsGroup.SuspendLayout();
		PrimaryColorsGroup.SuspendLayout();
		mFormatTab.SuspendLayout();
		mPreviewGroup.SuspendLayout();
		mFormatOptionsGroup.SuspendLayout();
		SuspendLayout();
		// 
		// NavyButton
		// 
		NavyButton.BackColor = Color.FromArgb(0, 0, 64);
		NavyButton.Location = new Point(123, 75);
		NavyButton.Name = ResourceStrings.GetString(-782330131);
		NavyButton.Size = new Size(41, 21);
		NavyButton.TabIndex = 2;
		NavyButton.UseVisualStyleBackColor = false;
		NavyButton.Click += new EventHandler(OnColor);
		// 
		// CloseOnSaveOption2Radio
		// 
		CloseOnSaveOption2Radio.BackColor = Color.Transparent;
		CloseOnSaveOption2Radio.Cursor = Cursors.Default;
		CloseOnSaveOption2Radio.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		CloseOnSaveOption2Radio.ForeColor = SystemColors.ControlText;
		CloseOnSaveOption2Radio.Location = new Point(139, 81);
		CloseOnSaveOption2Radio.Name = ResourceStrings.GetString(-782330119);
		CloseOnSaveOption2Radio.RightToLeft = RightToLeft.No;
		CloseOnSaveOption2Radio.Size = new Size(65, 21);
		CloseOnSaveOption2Radio.TabIndex = 2;
		CloseOnSaveOption2Radio.Text = ResourceStrings.GetString(-782330345);
		CloseOnSaveOption2Radio.UseVisualStyleBackColor = false;
		// 
		// CyanButton
		// 
		CyanButton.BackColor = Color.Cyan;
		CyanButton.Location = new Point(124, 48);
		CyanButton.Name = ResourceStrings.GetString(-782330342);
		CyanButton.Size = new Size(41, 21);
		CyanButton.TabIndex = 1;
		CyanButton.UseVisualStyleBackColor = false;
		CyanButton.Click += new EventHandler(OnColor);
		// 
		// mReuseWindowsButton
		// 
		mReuseWindowsButton.BackColor = Color.Transparent;
		mReuseWindowsButton.CheckAlign = ContentAlignment.MiddleRight;
		mReuseWindowsButton.Cursor = Cursors.Default;
		mReuseWindowsButton.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		mReuseWindowsButton.ForeColor = SystemColors.ControlText;
		mReuseWindowsButton.Location = new Point(46, 121);
		mReuseWindowsButton.Name = ResourceStrings.GetString(-782330327);
		mReuseWindowsButton.RightToLeft = RightToLeft.No;
		mReuseWindowsButton.Size = new Size(142, 23);
		mReuseWindowsButton.TabIndex = 3;
		mReuseWindowsButton.Text = ResourceStrings.GetString(-782330312);
		mReuseWindowsButton.UseVisualStyleBackColor = false;
		// 
		// GreenButton
		// 
		GreenButton.BackColor = Color.Green;
		GreenButton.Location = new Point(124, 21);
		GreenButton.Name = ResourceStrings.GetString(-782330273);
		GreenButton.Size = new Size(41, 21);
		GreenButton.TabIndex = 0;
		GreenButton.UseVisualStyleBackColor = false;
		GreenButton.Click += new EventHandler(OnColor);
		// 
		// ColorSetLabel
		// 
		ColorSetLabel.BackColor = Color.Transparent;
		ColorSetLabel.Cursor = Cursors.Default;
		ColorSetLabel.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		ColorSetLabel.ForeColor = SystemColors.ControlText;
		ColorSetLabel.Location = new Point(6, 80);
		ColorSetLabel.Name = ResourceStrings.GetString(-782330262);
		ColorSetLabel.RightToLeft = RightToLeft.No;
		ColorSetLabel.Size = new Size(111, 17);
		ColorSetLabel.TabIndex = 4;
		ColorSetLabel.Text = ResourceStrings.GetString(-782330248);
		ColorSetLabel.TextAlign = ContentAlignment.TopRight;
		// 
		// CloseOnSaveOption1Radio
		// 
		CloseOnSaveOption1Radio.BackColor = Color.Transparent;
		CloseOnSaveOption1Radio.Cursor = Cursors.Default;
		CloseOnSaveOption1Radio.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		CloseOnSaveOption1Radio.ForeColor = SystemColors.ControlText;
		CloseOnSaveOption1Radio.Location = new Point(139, 61);
		CloseOnSaveOption1Radio.Name = ResourceStrings.GetString(-782330474);
		CloseOnSaveOption1Radio.RightToLeft = RightToLeft.No;
		CloseOnSaveOption1Radio.Size = new Size(65, 21);
		CloseOnSaveOption1Radio.TabIndex = 1;
		CloseOnSaveOption1Radio.Text = ResourceStrings.GetString(-782330462);
		CloseOnSaveOption1Radio.UseVisualStyleBackColor = false;
		// 
		// CloseOnSaveOption0Radio
		// 
		CloseOnSaveOption0Radio.BackColor = Color.Transparent;
		CloseOnSaveOption0Radio.Checked = true;
		CloseOnSaveOption0Radio.Cursor = Cursors.Default;
		CloseOnSaveOption0Radio.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		CloseOnSaveOption0Radio.ForeColor = SystemColors.ControlText;
		CloseOnSaveOption0Radio.Location = new Point(139, 41);
		CloseOnSaveOption0Radio.Name = ResourceStrings.GetString(-782330441);
		CloseOnSaveOption0Radio.RightToLeft = RightToLeft.No;
		CloseOnSaveOption0Radio.Size = new Size(65, 21);
		CloseOnSaveOption0Radio.TabIndex = 0;
		CloseOnSaveOption0Radio.TabStop = true;
		CloseOnSaveOption0Radio.Text = ResourceStrings.GetString(-782330432);
		CloseOnSaveOption0Radio.UseVisualStyleBackColor = false;
		// 
		// CloseOnSaveLabel
		// 
		CloseOnSaveLabel.BackColor = Color.Transparent;
		CloseOnSaveLabel.Cursor = Cursors.Default;
		CloseOnSaveLabel.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		CloseOnSaveLabel.ForeColor = SystemColors.ControlText;
		CloseOnSaveLabel.Location = new Point(6, 52);
		CloseOnSaveLabel.Name = ResourceStrings.GetString(-782330414);
		CloseOnSaveLabel.RightToLeft = RightToLeft.No;
		CloseOnSaveLabel.Size = new Size(111, 17);
		CloseOnSaveLabel.TabIndex = 2;
		CloseOnSaveLabel.Text = ResourceStrings.GetString(-782330400);
		CloseOnSaveLabel.TextAlign = ContentAlignment.TopRight;
		// 
		// BrowseButton
		// 
		BrowseButton.BackColor = SystemColors.Control;
		BrowseButton.Cursor = Cursors.Default;
		BrowseButton.FlatStyle = FlatStyle.System;
		BrowseButton.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		BrowseButton.ForeColor = SystemColors.ControlText;
		BrowseButton.Location = new Point(18, 247);
		BrowseButton.Name = ResourceStrings.GetString(-782367797);
		BrowseButton.RightToLeft = RightToLeft.No;
		BrowseButton.Size = new Size(69, 24);
		BrowseButton.TabIndex = 75;
		BrowseButton.Text = ResourceStrings.GetString(-782330376);
		HintToolTip.SetToolTip(BrowseButton, ResourceStrings.GetString(-782367763));
		BrowseButton.UseVisualStyleBackColor = false;
		BrowseButton.Click += new EventHandler(OnBrowse);
		// 
		// MlogDirectoryLabel
		// 
		MlogDirectoryLabel.BackColor = Color.Transparent;
		MlogDirectoryLabel.Cursor = Cursors.Default;
		MlogDirectoryLabel.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		MlogDirectoryLabel.ForeColor = SystemColors.ControlText;
		MlogDirectoryLabel.Location = new Point(6, 197);
		MlogDirectoryLabel.Name = ResourceStrings.GetString(-782360923);
		MlogDirectoryLabel.RightToLeft = RightToLeft.No;
		MlogDirectoryLabel.Size = new Size(127, 29);
		MlogDirectoryLabel.TabIndex = 6;
		MlogDirectoryLabel.Text = ResourceStrings.GetString(-782330602);
		MlogDirectoryLabel.TextAlign = ContentAlignment.TopRight;
		// 
		// TitleLabel
		// 
		TitleLabel.BackColor = Color.Transparent;
		TitleLabel.Cursor = Cursors.Default;
		TitleLabel.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		TitleLabel.ForeColor = SystemColors.ControlText;
		TitleLabel.Location = new Point(22, 43);
		TitleLabel.Name = ResourceStrings.GetString(-782352722);
		TitleLabel.RightToLeft = RightToLeft.No;
		TitleLabel.Size = new Size(110, 17);
		TitleLabel.TabIndex = 0;
		TitleLabel.Text = ResourceStrings.GetString(-782330554);
		TitleLabel.TextAlign = ContentAlignment.TopRight;
		// 
		// AdvancedTab
		// 
		AdvancedTab.Controls.Add(SettingsGrid);
		AdvancedTab.Location = new Point(4, 22);
		AdvancedTab.Margin = new Padding(0);
		AdvancedTab.Name = ResourceStrings.GetString(-782330532);
		AdvancedTab.Size = new Size(437, 291);
		AdvancedTab.TabIndex = 2;
		AdvancedTab.Text = ResourceStrings.GetString(-782330518);
		AdvancedTab.UseVisualStyleBackColor = true;
		// 
		// SettingsGrid
		// 
		SettingsGrid.AllowUserToAddRows = false;
		SettingsGrid.AllowUserToDeleteRows = false;
		SettingsGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
		SettingsGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
		SettingsGrid.Columns.AddRange(new DataGridViewColumn[] { mKeyColumn, mNameColumn, mValueColumn, mDefaultColumn, mMinColumn, mMaxColumn, mTypeColumn });
		SettingsGrid.Dock = DockStyle.Fill;
		SettingsGrid.Location = new Point(0, 0);
		SettingsGrid.Margin = new Padding(0);
		SettingsGrid.MultiSelect = false;
		SettingsGrid.Name = ResourceStrings.GetString(-782330499);
		SettingsGrid.RowHeadersWidth = 55;
		SettingsGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
		SettingsGrid.Size = new Size(437, 291);
		SettingsGrid.TabIndex = 0;
		SettingsGrid.CellValidating += new DataGridViewCellValidatingEventHandler(AdvSettingsGrid_CellValidating);
		// 
		// mKeyColumn
		// 
		mKeyColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
		mKeyColumn.HeaderText = ResourceStrings.GetString(-782330737);
		mKeyColumn.Name = "Key";
		mKeyColumn.Visible = false;
		// 
		// mNameColumn
		// 
		mNameColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
		mNameColumn.HeaderText = ResourceStrings.GetString(-782337777);
		mNameColumn.Name = "Name";
		mNameColumn.ReadOnly = true;
		mNameColumn.Width = 60;
		// 
		// mValueColumn
		// 
		mValueColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
		mValueColumn.HeaderText = ResourceStrings.GetString(-782313387);
		mValueColumn.Name = "Value";
		mValueColumn.Width = 59;
		// 
		// mDefaultColumn
		// 
		mDefaultColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
		mDefaultColumn.HeaderText = ResourceStrings.GetString(-782330731);
		mDefaultColumn.Name = "Default";
		mDefaultColumn.ReadOnly = true;
		mDefaultColumn.Width = 66;
		// 
		// mMinColumn
		// 
		mMinColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
		mMinColumn.HeaderText = ResourceStrings.GetString(-782354711);
		mMinColumn.Name = "Min";
		mMinColumn.ReadOnly = true;
		mMinColumn.Width = 49;
		// 
		// mMaxColumn
		// 
		mMaxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
		mMaxColumn.HeaderText = ResourceStrings.GetString(-782340350);
		mMaxColumn.Name = "Max";
		mMaxColumn.ReadOnly = true;
		mMaxColumn.Width = 52;
		// 
		// mTypeColumn
		// 
		mTypeColumn.HeaderText = ResourceStrings.GetString(-782341548);
		mTypeColumn.Name = "Type";
		mTypeColumn.Visible = false;
		mTypeColumn.Width = 56;
		// 
		// MainTabControl
		// 
		MainTabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		MainTabControl.Controls.Add(GeneralTab);
		MainTabControl.Controls.Add(mFormatTab);
		MainTabControl.Controls.Add(AdvancedTab);
		MainTabControl.Location = new Point(12, 12);
		MainTabControl.Name = ResourceStrings.GetString(-782360296);
		MainTabControl.SelectedIndex = 0;
		MainTabControl.ShowToolTips = true;
		MainTabControl.Size = new Size(445, 317);
		MainTabControl.TabIndex = 0;
		// 
		// GeneralTab
		// 
		GeneralTab.Controls.Add(BrowseButton);
		GeneralTab.Controls.Add(mMeasurementFolder);
		GeneralTab.Controls.Add(ExtraColorsGroup);
		GeneralTab.Controls.Add(PrimaryColorsGroup);
		GeneralTab.Controls.Add(GridCheckBox);
		GeneralTab.Controls.Add(MinLogFrequencyComboBox);
		GeneralTab.Controls.Add(CloseOnSaveOption2Radio);
		GeneralTab.Controls.Add(CloseOnSaveOption1Radio);
		GeneralTab.Controls.Add(CloseOnSaveOption0Radio);
		GeneralTab.Controls.Add(mReuseWindowsButton);
		GeneralTab.Controls.Add(MlogDirectoryLabel);
		GeneralTab.Controls.Add(TitleLabel);
		GeneralTab.Location = new Point(4, 22);
		GeneralTab.Name = ResourceStrings.GetString(-782330713);
		GeneralTab.Padding = new Padding(3);
		GeneralTab.Size = new Size(437, 291);
		GeneralTab.TabIndex = 0;
		GeneralTab.Text = ResourceStrings.GetString(-782330702);
		GeneralTab.UseVisualStyleBackColor = true;
		// 
		// mMeasurementFolder
		// 
		mMeasurementFolder.Location = new Point(93, 249);
		mMeasurementFolder.Name = ResourceStrings.GetString(-782367675);
		mMeasurementFolder.Size = new Size(320, 20);
		mMeasurementFolder.TabIndex = 8;
		// 
		// ExtraColorsGroup
		// 
		ExtraColorsGroup.BackColor = Color.Transparent;
		ExtraColorsGroup.Controls.Add(MagentaButton);
		ExtraColorsGroup.Controls.Add(BlueButton);
		ExtraColorsGroup.Controls.Add(SecondaryColorLabel);
		ExtraColorsGroup.Controls.Add(SecondaryColorHintLabel);
		ExtraColorsGroup.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		ExtraColorsGroup.ForeColor = SystemColors.ControlText;
		ExtraColorsGroup.Location = new Point(236, 154);
		ExtraColorsGroup.Name = ResourceStrings.GetString(-782330686);
		ExtraColorsGroup.Padding = new Padding(0);
		ExtraColorsGroup.RightToLeft = RightToLeft.No;
		ExtraColorsGroup.Size = new Size(177, 81);
		ExtraColorsGroup.TabIndex = 7;
		ExtraColorsGroup.TabStop = false;
		ExtraColorsGroup.Text = ResourceStrings.GetString(-782330672);
		// 
		// MagentaButton
		// 
		MagentaButton.BackColor = Color.Magenta;
		MagentaButton.Location = new Point(124, 48);
		MagentaButton.Name = ResourceStrings.GetString(-782330643);
		MagentaButton.Size = new Size(41, 21);
		MagentaButton.TabIndex = 1;
		MagentaButton.UseVisualStyleBackColor = false;
		MagentaButton.Click += new EventHandler(OnColor);
		// 
		// BlueButton
		// 
		BlueButton.BackColor = Color.Blue;
		BlueButton.Location = new Point(124, 21);
		BlueButton.Name = ResourceStrings.GetString(-782330630);
		BlueButton.Size = new Size(41, 21);
		BlueButton.TabIndex = 0;
		BlueButton.UseVisualStyleBackColor = false;
		BlueButton.Click += new EventHandler(OnColor);
		// 
		// SecondaryColorLabel
		// 
		SecondaryColorLabel.BackColor = Color.Transparent;
		SecondaryColorLabel.Cursor = Cursors.Default;
		SecondaryColorLabel.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		SecondaryColorLabel.ForeColor = SystemColors.ControlText;
		SecondaryColorLabel.Location = new Point(40, 24);
		SecondaryColorLabel.Name = ResourceStrings.GetString(-782330869);
		SecondaryColorLabel.RightToLeft = RightToLeft.No;
		SecondaryColorLabel.Size = new Size(77, 13);
		SecondaryColorLabel.TabIndex = 0;
		SecondaryColorLabel.Text = ResourceStrings.GetString(-782330855);
		SecondaryColorLabel.TextAlign = ContentAlignment.TopRight;
		// 
		// SecondaryColorHintLabel
		// 
		SecondaryColorHintLabel.BackColor = Color.Transparent;
		SecondaryColorHintLabel.Cursor = Cursors.Default;
		SecondaryColorHintLabel.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		SecondaryColorHintLabel.ForeColor = SystemColors.ControlText;
		SecondaryColorHintLabel.Location = new Point(3, 52);
		SecondaryColorHintLabel.Name = ResourceStrings.GetString(-782330828);
		SecondaryColorHintLabel.RightToLeft = RightToLeft.No;
		SecondaryColorHintLabel.Size = new Size(113, 17);
		SecondaryColorHintLabel.TabIndex = 2;
		SecondaryColorHintLabel.Text = ResourceStrings.GetString(-782330400);
		SecondaryColorHintLabel.TextAlign = ContentAlignment.TopRight;
		// 
		// PrimaryColorsGroup
		// 
		PrimaryColorsGroup.BackColor = Color.Transparent;
		PrimaryColorsGroup.Controls.Add(NavyButton);
		PrimaryColorsGroup.Controls.Add(CyanButton);
		PrimaryColorsGroup.Controls.Add(GreenButton);
		PrimaryColorsGroup.Controls.Add(ColorSetLabel);
		PrimaryColorsGroup.Controls.Add(CloseOnSaveLabel);
		PrimaryColorsGroup.Controls.Add(PrimaryColorLabel);
		PrimaryColorsGroup.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		PrimaryColorsGroup.ForeColor = SystemColors.ControlText;
		PrimaryColorsGroup.Location = new Point(236, 32);
		PrimaryColorsGroup.Name = ResourceStrings.GetString(-782330814);
		PrimaryColorsGroup.Padding = new Padding(0);
		PrimaryColorsGroup.RightToLeft = RightToLeft.No;
		PrimaryColorsGroup.Size = new Size(177, 112);
		PrimaryColorsGroup.TabIndex = 6;
		PrimaryColorsGroup.TabStop = false;
		PrimaryColorsGroup.Text = ResourceStrings.GetString(-782330800);
		// 
		// PrimaryColorLabel
		// 
		PrimaryColorLabel.BackColor = Color.Transparent;
		PrimaryColorLabel.Cursor = Cursors.Default;
		PrimaryColorLabel.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		PrimaryColorLabel.ForeColor = SystemColors.ControlText;
		PrimaryColorLabel.Location = new Point(40, 24);
		PrimaryColorLabel.Name = ResourceStrings.GetString(-782330769);
		PrimaryColorLabel.RightToLeft = RightToLeft.No;
		PrimaryColorLabel.Size = new Size(77, 13);
		PrimaryColorLabel.TabIndex = 0;
		PrimaryColorLabel.Text = ResourceStrings.GetString(-782330855);
		PrimaryColorLabel.TextAlign = ContentAlignment.TopRight;
		// 
		// GridCheckBox
		// 
		GridCheckBox.BackColor = Color.Transparent;
		GridCheckBox.CheckAlign = ContentAlignment.MiddleRight;
		GridCheckBox.Cursor = Cursors.Default;
		GridCheckBox.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		GridCheckBox.ForeColor = SystemColors.ControlText;
		GridCheckBox.Location = new Point(97, 154);
		GridCheckBox.Name = ResourceStrings.GetString(-782355839);
		GridCheckBox.RightToLeft = RightToLeft.No;
		GridCheckBox.Size = new Size(91, 17);
		GridCheckBox.TabIndex = 4;
		GridCheckBox.Text = ResourceStrings.GetString(-782330755);
		GridCheckBox.UseVisualStyleBackColor = false;
		// 
		// MinLogFrequencyComboBox
		// 
		MinLogFrequencyComboBox.BackColor = SystemColors.Window;
		MinLogFrequencyComboBox.Cursor = Cursors.Default;
		MinLogFrequencyComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
		MinLogFrequencyComboBox.FlatStyle = FlatStyle.System;
		MinLogFrequencyComboBox.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		MinLogFrequencyComboBox.ForeColor = SystemColors.WindowText;
		MinLogFrequencyComboBox.Location = new Point(139, 201);
		MinLogFrequencyComboBox.Name = ResourceStrings.GetString(-782330986);
		MinLogFrequencyComboBox.RightToLeft = RightToLeft.No;
		MinLogFrequencyComboBox.Size = new Size(65, 22);
		MinLogFrequencyComboBox.TabIndex = 5;
		// 
		// mFormatTab
		// 
		mFormatTab.Controls.Add(mPreviewGroup);
		mFormatTab.Controls.Add(mFormatOptionsGroup);
		mFormatTab.Location = new Point(4, 22);
		mFormatTab.Name = ResourceStrings.GetString(-782330970);
		mFormatTab.Padding = new Padding(3);
		mFormatTab.Size = new Size(437, 291);
		mFormatTab.TabIndex = 3;
		mFormatTab.Text = ResourceStrings.GetString(-782330954);
		mFormatTab.UseVisualStyleBackColor = true;
		// 
		// mPreviewGroup
		// 
		mPreviewGroup.Controls.Add(mVisualDemo);
		mPreviewGroup.Location = new Point(6, 173);
		mPreviewGroup.Name = ResourceStrings.GetString(-782345531);
		mPreviewGroup.Size = new Size(424, 112);
		mPreviewGroup.TabIndex = 7;
		mPreviewGroup.TabStop = false;
		mPreviewGroup.Text = ResourceStrings.GetString(-782330951);
		// 
		// mVisualDemo
		// 
		mVisualDemo.Font = new Font(ResourceStrings.GetString(-782339354), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
		mVisualDemo.Location = new Point(6, 16);
		mVisualDemo.Name = ResourceStrings.GetString(-782330933);
		mVisualDemo.Size = new Size(412, 84);
		mVisualDemo.TabIndex = 0;
		mVisualDemo.Text = ResourceStrings.GetString(-782338477);
		mVisualDemo.TextAlign = ContentAlignment.MiddleCenter;
		// 
		// mFormatOptionsGroup
		// 
		mFormatOptionsGroup.Controls.Add(mFormatFlag32Box);
		mFormatOptionsGroup.Controls.Add(mFormatFlag16Box);
		mFormatOptionsGroup.Controls.Add(mFormatFlag8Box);
		mFormatOptionsGroup.Controls.Add(mFormatFlag4Box);
		mFormatOptionsGroup.Controls.Add(mFormatFlag2Box);
		mFormatOptionsGroup.Controls.Add(mFormatFlag1Box);
		mFormatOptionsGroup.Location = new Point(6, 6);
		mFormatOptionsGroup.Name = ResourceStrings.GetString(-782330905);
		mFormatOptionsGroup.Size = new Size(425, 161);
		mFormatOptionsGroup.TabIndex = 6;
		mFormatOptionsGroup.TabStop = false;
		mFormatOptionsGroup.Text = ResourceStrings.GetString(-782330890);
		// 
		// mFormatFlag32Box
		// 
		mFormatFlag32Box.AutoSize = true;
		mFormatFlag32Box.Location = new Point(50, 134);
		mFormatFlag32Box.Name = ResourceStrings.GetString(-782330886);
		mFormatFlag32Box.Size = new Size(94, 17);
		mFormatFlag32Box.TabIndex = 11;
		mFormatFlag32Box.Text = ResourceStrings.GetString(-782331125);
		mFormatFlag32Box.UseVisualStyleBackColor = true;
		mFormatFlag32Box.CheckStateChanged += new EventHandler(UpdateVisualDemo);
		// 
		// mFormatFlag16Box
		// 
		mFormatFlag16Box.AutoSize = true;
		mFormatFlag16Box.Location = new Point(50, 111);
		mFormatFlag16Box.Name = ResourceStrings.GetString(-782331098);
		mFormatFlag16Box.Size = new Size(53, 17);
		mFormatFlag16Box.TabIndex = 10;
		mFormatFlag16Box.Text = ResourceStrings.GetString(-782344836);
		mFormatFlag16Box.UseVisualStyleBackColor = true;
		mFormatFlag16Box.CheckStateChanged += new EventHandler(UpdateVisualDemo);
		// 
		// mFormatFlag8Box
		// 
		mFormatFlag8Box.AutoSize = true;
		mFormatFlag8Box.Location = new Point(50, 88);
		mFormatFlag8Box.Name = ResourceStrings.GetString(-782331095);
		mFormatFlag8Box.Size = new Size(107, 17);
		mFormatFlag8Box.TabIndex = 9;
		mFormatFlag8Box.Text = ResourceStrings.GetString(-782331065);
		mFormatFlag8Box.UseVisualStyleBackColor = true;
		mFormatFlag8Box.CheckStateChanged += new EventHandler(UpdateVisualDemo);
		// 
		// mFormatFlag4Box
		// 
		mFormatFlag4Box.AutoSize = true;
		mFormatFlag4Box.Location = new Point(50, 65);
		mFormatFlag4Box.Name = ResourceStrings.GetString(-782331055);
		mFormatFlag4Box.Size = new Size(98, 17);
		mFormatFlag4Box.TabIndex = 8;
		mFormatFlag4Box.Text = ResourceStrings.GetString(-782331039);
		mFormatFlag4Box.UseVisualStyleBackColor = true;
		mFormatFlag4Box.CheckStateChanged += new EventHandler(UpdateVisualDemo);
		// 
		// mFormatFlag2Box
		// 
		mFormatFlag2Box.AutoSize = true;
		mFormatFlag2Box.Location = new Point(50, 42);
		mFormatFlag2Box.Name = ResourceStrings.GetString(-782331011);
		mFormatFlag2Box.Size = new Size(67, 17);
		mFormatFlag2Box.TabIndex = 7;
		mFormatFlag2Box.Text = ResourceStrings.GetString(-782331253);
		mFormatFlag2Box.UseVisualStyleBackColor = true;
		mFormatFlag2Box.CheckStateChanged += new EventHandler(UpdateVisualDemo);
		// 
		// mFormatFlag1Box
		// 
		mFormatFlag1Box.AutoSize = true;
		mFormatFlag1Box.Location = new Point(50, 19);
		mFormatFlag1Box.Name = ResourceStrings.GetString(-782331238);
		mFormatFlag1Box.Size = new Size(88, 17);
		mFormatFlag1Box.TabIndex = 6;
		mFormatFlag1Box.Text = ResourceStrings.GetString(-782367257);
		mFormatFlag1Box.UseVisualStyleBackColor = true;
		mFormatFlag1Box.CheckStateChanged += new EventHandler(UpdateVisualDemo);
		// 
		// SaveButton
		// 
		SaveButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		SaveButton.BackColor = SystemColors.Control;
		SaveButton.Cursor = Cursors.Default;
		SaveButton.FlatStyle = FlatStyle.System;
		SaveButton.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		SaveButton.ForeColor = SystemColors.ControlText;
		SaveButton.Location = new Point(236, 344);
		SaveButton.Name = ResourceStrings.GetString(-782348493);
		SaveButton.RightToLeft = RightToLeft.No;
		SaveButton.Size = new Size(69, 24);
		SaveButton.TabIndex = 1;
		SaveButton.Text = ResourceStrings.GetString(-782348473);
		SaveButton.UseVisualStyleBackColor = false;
		SaveButton.Click += new EventHandler(OnSave);
		// 
		// HelpButton
		// 
		HelpButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		HelpButton.BackColor = SystemColors.Control;
		HelpButton.Cursor = Cursors.Default;
		HelpButton.FlatStyle = FlatStyle.System;
		HelpButton.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		HelpButton.ForeColor = SystemColors.ControlText;
		HelpButton.Location = new Point(388, 344);
		HelpButton.Name = ResourceStrings.GetString(-782349004);
		HelpButton.RightToLeft = RightToLeft.No;
		HelpButton.Size = new Size(69, 24);
		HelpButton.TabIndex = 3;
		HelpButton.Text = ResourceStrings.GetString(-782348986);
		HelpButton.UseVisualStyleBackColor = false;
		HelpButton.Click += new EventHandler(OnHelp);
		// 
		// CancelCloseButton
		// 
		CancelCloseButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		CancelCloseButton.BackColor = SystemColors.Control;
		CancelCloseButton.Cursor = Cursors.Default;
		CancelCloseButton.DialogResult = DialogResult.Cancel;
		CancelCloseButton.FlatStyle = FlatStyle.System;
		CancelCloseButton.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		CancelCloseButton.ForeColor = SystemColors.ControlText;
		CancelCloseButton.Location = new Point(312, 344);
		CancelCloseButton.Name = ResourceStrings.GetString(-782348982);
		CancelCloseButton.RightToLeft = RightToLeft.No;
		CancelCloseButton.Size = new Size(69, 24);
		CancelCloseButton.TabIndex = 2;
		CancelCloseButton.Text = ResourceStrings.GetString(-782348966);
		CancelCloseButton.UseVisualStyleBackColor = false;
		CancelCloseButton.Click += new EventHandler(OnCancel);
		// 
		// HelpInfoProvider
		// 
		HelpInfoProvider.HelpNamespace = ResourceStrings.GetString(-782348361);
		// 
		// SettingsForm2
		// 
		AcceptButton = SaveButton;
		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		CancelButton = CancelCloseButton;
		ClientSize = new Size(469, 380);
		Controls.Add(MainTabControl);
		Controls.Add(SaveButton);
		Controls.Add(HelpButton);
		Controls.Add(CancelCloseButton);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		HelpInfoProvider.SetHelpKeyword(this, ResourceStrings.GetString(-782331221));
		HelpInfoProvider.SetHelpNavigator(this, HelpNavigator.Topic);
		Icon = (Icon) resources.GetObject(ResourceStrings.GetString(-782348694));
		KeyPreview = true;
		MaximizeBox = false;
		MinimizeBox = false;
		Name = ResourceStrings.GetString(-782331185);
		HelpInfoProvider.SetShowHelp(this, true);
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterScreen;
		Text = ResourceStrings.GetString(-782331170);
		FormClosed += new FormClosedEventHandler(OnFormClosed);
		Load += new EventHandler(OnLoad);
		KeyDown += new KeyEventHandler(OnKeyDown);
		AdvancedTab.ResumeLayout(false);
		((ISupportInitialize) SettingsGrid).EndInit();
		MainTabControl.ResumeLayout(false);
		GeneralTab.ResumeLayout(false);
		GeneralTab.PerformLayout();
		ExtraColorsGroup.ResumeLayout(false);
		PrimaryColorsGroup.ResumeLayout(false);
		mFormatTab.ResumeLayout(false);
		mPreviewGroup.ResumeLayout(false);
		mFormatOptionsGroup.ResumeLayout(false);
		mFormatOptionsGroup.PerformLayout();
		ResumeLayout(false);
	}

	#endregion

	#region Private Instance Data

	bool mInternalChange;							// true if this instance caused the settings manager to update
	Settings mSettings;
	/// <summary>
	/// These are the fixed choices offered in MinLogFrequencyComboBox, in display order, and
	/// UpdateControls matches the stored value against them.
	/// </summary>
	readonly float[] mMinLogFreqs = { 12.5f, 16.0f, 20.0f, 25.0f, 31.5f, 40.0f, 50.0f, 63.0f, 80.0f, 100f, 125f };
	/// <summary>
	/// Assigned in the constructor, added in OnLoad and removed in OnFormClosed.
	/// </summary>
	EventHandler<Settings.SettingChangedEventArgs> mSettingChanged;
	IContainer components;

	internal Button NavyButton;
	internal RadioButton CloseOnSaveOption2Radio;
	internal Button CyanButton;
	internal CheckBox mReuseWindowsButton;
	internal Button GreenButton;
	internal Label ColorSetLabel;
	internal RadioButton CloseOnSaveOption1Radio;
	internal RadioButton CloseOnSaveOption0Radio;
	internal Label CloseOnSaveLabel;
	internal ToolTip HintToolTip;
	internal Label MlogDirectoryLabel;
	internal Label TitleLabel;
	internal TabPage AdvancedTab;
	internal DataGridView SettingsGrid;
	internal TabControl MainTabControl;
	internal TabPage GeneralTab;
	internal GroupBox ExtraColorsGroup;
	internal Button MagentaButton;
	internal Button BlueButton;
	internal Label SecondaryColorLabel;
	internal Label SecondaryColorHintLabel;
	internal GroupBox PrimaryColorsGroup;
	internal Label PrimaryColorLabel;
	internal CheckBox GridCheckBox;
	internal ComboBox MinLogFrequencyComboBox;
	internal Button SaveButton;
	internal new Button HelpButton;
	internal ColorDialog ColorChooserDialog;
	internal Button CancelCloseButton;
	internal HelpProvider HelpInfoProvider;
	TextBox mMeasurementFolder;
	internal Button BrowseButton;
	DataGridViewTextBoxColumn mKeyColumn;
	DataGridViewTextBoxColumn mNameColumn;
	DataGridViewTextBoxColumn mValueColumn;
	DataGridViewTextBoxColumn mDefaultColumn;
	DataGridViewTextBoxColumn mMinColumn;
	DataGridViewTextBoxColumn mMaxColumn;
	DataGridViewTextBoxColumn mTypeColumn;
	TabPage mFormatTab;
	GroupBox mPreviewGroup;
	Label mVisualDemo;
	GroupBox mFormatOptionsGroup;
	CheckBox mFormatFlag32Box;
	CheckBox mFormatFlag16Box;
	CheckBox mFormatFlag8Box;
	CheckBox mFormatFlag4Box;
	CheckBox mFormatFlag2Box;
	CheckBox mFormatFlag1Box;

	#endregion
}
