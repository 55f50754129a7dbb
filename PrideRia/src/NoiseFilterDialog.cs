/*
 * Shows a dialog of ten numeric filter boxes whose values shape generated noise that is mixed into
 * the given wave. On Accept, the typed numbers go into filterValues, may be corrected, and are
 * passed with the wave's channel count, sample count and rate to CreateNoise. The resulting file
 * is then mixed and the mix shown. Presets store the ten values under a prefixed settings key, and
 * choosing one refills the boxes. The Load handler must run first, because it builds filterBoxes,
 * which every other handler reads.
 */
using IxvoRix;
using PrideRia.App.Settings;
using PrideRia.Domain;
using PrideRia.Domain.Parameters;
using PrideRia.Services;
using PrideRia.Services.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

internal sealed class NoiseFilterDialog : Form
{
	/// <summary>
	/// The wave is stored before InitializeComponent, so it is set by the time any handler runs.
	/// </summary>
	internal NoiseFilterDialog(clsWave source)
	{
		wave = source;
		InitializeComponent();
	}

	private void ConfirmButton_Click(object sender, EventArgs e)
	{
		try {
			{
				ConfirmButton.Enabled = false;
				DismissButton.Enabled = false;
				addPresetButton.Enabled = false;
				removePresetButton.Enabled = false;
				// Only numeric boxes are parsed; for the others the current value is passed as the
				// fallback and kept.
				for (var id = FilterId.FilterOne; (int)id <= 10; id++) {
					if (filterBoxes[id].Text.IsNumeric()) {
						filterValues[(int)id] = InputParser.UIParseFloat(filterBoxes[id].Text, filterValues[(int)id]);
					}
				}
				// The correction rewrites filterValues in place, so the corrected numbers are what
				// CreateNoise receives.
				if (Parameter.NeedsPinkCorrection(wave.AudioFile, 0)) {
					for (var id = FilterId.FilterOne; (int)id <= 10; id++) {
						filterValues[(int)id] = (float)Parameter.BlueCorrection(id, filterValues[(int)id]);
					}
				}
				// The array is passed by ref, so the processor may change filterValues.
				var noiseFile = wave.Processor.CreateNoise(ref filterValues, wave.AudioFile.Channels, wave.AudioFile.SampleCount, wave.AudioFile.SampleRate);
				// An empty path skips mixing, but DialogResult is still set to OK below.
				if (!string.IsNullOrEmpty(noiseFile)) {
					var mixed = wave.Processor.GoMixFile(noiseFile, wave);
					mixed?.Show(false);
					// The noise file is deleted once the mix is made.
					PathUtil.SafeKill(noiseFile);
				}
				DialogResult = DialogResult.OK;
			}
		} catch (Exception ex) {
			ExceptionHandler.HandleException(ex);
			DialogResult = DialogResult.Cancel;
		} finally {
			// Close runs on success and on failure; a caught exception leaves DialogResult as
			// Cancel.
			Close();
		}
	}

	private void DismissButton_Click(object sender, EventArgs e)
	{
		DialogResult = DialogResult.Cancel;
		Close();
	}

	private void AddPresetButton_Click(object sender, EventArgs e)
	{
		try {
			using (var f = new frmInput(Resources2.StringResource330(), Resources2.StringResource329(), null, null)) {
				if (f.ShowDialog() == DialogResult.OK) {
					var name = f.Input;
					// The duplicate check comes before name validation, so a duplicate name
					// reports E_DUP_NAME.
					if (!WinFormSupport.IsInList(presetList, name)) {
						if (Settings.Instance().IsValidName(name)) {
							var values = new string[11];
							for (var id = FilterId.FilterOne; (int)id <= 10; id++) {
								// Text that does not parse is saved as 0, written in invariant
								// culture.
								values[(int)id] = InputParser.UIParseFloat(filterBoxes[id].Text, 0f).ToString(CultureInfo.InvariantCulture);
							}
							// Join takes ten elements starting at index 1, so slot 0 of values is
							// never saved.
							var joined = string.Join(ResourceStrings.GetString(-782363528), values, 1, 10);
							Settings.Instance().WriteSetting(ResourceStrings.GetString(-782363776) + name, joined);
							presetList.Items.Add(name);
						} else {
							ErrorHandler.HandleError(Error.E_BAD_NAME);
						}
					} else {
						ErrorHandler.HandleError(Error.E_DUP_NAME);
					}
				}
			}
		} catch (Exception ex) {
			ExceptionHandler.HandleException(ex);
		}
	}

	private void RemovePresetButton_Click(object sender, EventArgs e)
	{
		try {
			if (presetList.SelectedIndex != -1 && !string.IsNullOrEmpty(presetList.SelectedItem.ToString())) {
				Settings.Instance().RemoveSetting(ResourceStrings.GetString(-782363776) + presetList.SelectedItem.ToString());
				presetList.Items.RemoveAt(presetList.SelectedIndex);
			}
			// The selection is cleared even when nothing was removed.
			presetList.SelectedIndex = -1;
		} catch (Exception ex) {
			ExceptionHandler.HandleException(ex);
		}
	}

	private void PresetList_SelectedIndexChanged(object sender, EventArgs e)
	{
		try {
			if (presetList.SelectedIndex == -1) {
				return;
			}
			if (!string.IsNullOrEmpty(presetList.SelectedItem.ToString())) {
				var stored = Settings.Instance().ReadSetting(ResourceStrings.GetString(-782363776) + presetList.SelectedItem.ToString(), ResourceStrings.GetString(-782363746));
				// Only a stored string of exactly ten parts is applied; otherwise the boxes stay
				// as they were.
				var parts = stored.Split(new char[] { ';' });
				if (parts.Length == 10) {
					for (short i = 0; i < parts.Length; i++) {
						// Part i maps to the i-th filter counted from FilterOne, e.g. part 2 to
						// FilterOne + 2.
						var id = FilterId.FilterOne + i;
						filterValues[(int)id] = DataStore.ParseFloat(parts[i], 0f);
						filterBoxes[id].Text = filterValues[(int)id].ToString(ResourceStrings.GetString(-782349498));
					}
				}
			}
		} catch (Exception ex) {
			ExceptionHandler.HandleException(ex);
		}
	}

	private void NoiseFilterDialog_Load(object sender, EventArgs e)
	{
		try {
			filterBoxes = new Dictionary<FilterId, TextBox>();
			// Fills filterBoxes with this form's text boxes keyed by FilterId, using a name
			// pattern from the resources.
			WinFormSupport.CollectControls<FilterId, TextBox>(filterBoxes, this.Controls, ResourceStrings.GetString(-782363541));
			foreach (TextBox box in filterBoxes.Values) {
				FilterId id = Extensions.GetKey<FilterId, TextBox>(filterBoxes, box, FilterId.None);
				// The Tag carries the id, which FilterBox_Leave uses to look up the stored value.
				box.Tag = id;
				box.Text = ResourceStrings.GetString(-782349498);
				box.Enter += FilterBox_Enter;
				box.Leave += FilterBox_Leave;
				filterValues[1] = 0f;
			}
			LoadPresets();
		} catch (Exception ex) {
			ExceptionHandler.HandleException(ex);
		}
	}

	private void HelpButton_Click(object sender, EventArgs e)
	{
		Help.ShowHelp(this, WinFormSupport.HelpUrl, HelpNavigator.Topic, ContextHelp.GetHelpKeyword(this));
	}

	private void LoadPresets()
	{
		// SelectedIndex is reset to -1 afterwards, so no preset is applied while loading.
		var names = Settings.Instance().GetSettingsList(ResourceStrings.GetString(-782363723));
		names.ForEach(name =>
		{
			presetList.Items.Add(name);
		});
		presetList.SelectedIndex = -1;
	}

	/// <summary>
	/// Selects all the text on entry, so typing replaces the value.
	/// </summary>
	private void FilterBox_Enter(object sender, EventArgs e)
	{
		TextBox box = (TextBox)sender;
		box.SelectionStart = 0;
		box.SelectionLength = box.Text.Length;
	}

	/// <summary>
	/// Numeric text is reformatted; anything else is replaced with the last stored value for that
	/// box.
	/// </summary>
	private void FilterBox_Leave(object sender, EventArgs e)
	{
		try {
			TextBox box = (TextBox)sender;
			if (box.Text.IsNumeric()) {
				box.Text = InputParser.UIParseFloat(box.Text, 0f).ToString(ResourceStrings.GetString(-782349498));
			} else {
				box.Text = filterValues[(short)box.Tag].ToString(ResourceStrings.GetString(-782349498));
			}
		} catch (Exception ex) {
			ExceptionHandler.HandleException(ex);
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.components = new Container();
		var resources = new System.ComponentModel.ComponentResourceManager(typeof(NoiseFilterDialog));
		this.presetGroup = new GroupBox();
		this.addPresetButton = new Button();
		this.removePresetButton = new Button();
		this.presetList = new ListBox();
		this.Filter10Box = new TextBox();
		this.Filter9Box = new TextBox();
		this.Filter8Box = new TextBox();
		this.FilterHints = new ToolTip(this.components);
		this.Filter7Box = new TextBox();
		this.Filter6Box = new TextBox();
		this.Filter5Box = new TextBox();
		this.Filter4Box = new TextBox();
		this.Filter3Box = new TextBox();
		this.Filter2Box = new TextBox();
		this.Filter1Box = new TextBox();
		this.HelpButton = new Button();
		this.ConfirmButton = new Button();
		this.DismissButton = new Button();
		this.PresetsLabel = new Label();
		this.Filter1Label = new Label();
		this.Filter2Label = new Label();
		this.Filter4Label = new Label();
		this.Filter5Label = new Label();
		this.Filter6Label = new Label();
		this.Filter7Label = new Label();
		this.Filter3Label = new Label();
		this.Filter8Label = new Label();
		this.Filter9Label = new Label();
		this.Filter10Label = new Label();
		this.ContextHelp = new HelpProvider();
		this.presetGroup.SuspendLayout();
		this.SuspendLayout();
		// 
		// GroupBox1
		// 
		this.presetGroup.BackColor = SystemColors.Control;
		this.presetGroup.Controls.Add(this.addPresetButton);
		this.presetGroup.Controls.Add(this.removePresetButton);
		this.presetGroup.Controls.Add(this.presetList);
		this.presetGroup.Font = new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point, ((byte)0));
		this.presetGroup.ForeColor = SystemColors.ControlText;
		this.presetGroup.Location = new Point(12, 82);
		this.presetGroup.Name = "GroupBox1";
		this.presetGroup.Padding = new Padding(0);
		this.presetGroup.RightToLeft = RightToLeft.No;
		this.presetGroup.Size = new Size(350, 97);
		this.presetGroup.TabIndex = 52;
		this.presetGroup.TabStop = false;
		this.presetGroup.Text = "Settings management";
		// 
		// cmdSave
		// 
		this.addPresetButton.BackColor = SystemColors.Control;
		this.addPresetButton.Cursor = Cursors.Default;
		this.addPresetButton.FlatStyle = FlatStyle.System;
		this.addPresetButton.Font = new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point, ((byte)0));
		this.addPresetButton.ForeColor = SystemColors.ControlText;
		this.addPresetButton.Location = new Point(289, 25);
		this.addPresetButton.Name = "cmdSave";
		this.addPresetButton.RightToLeft = RightToLeft.No;
		this.addPresetButton.Size = new Size(49, 21);
		this.addPresetButton.TabIndex = 1;
		this.addPresetButton.Text = "Save";
		this.addPresetButton.UseVisualStyleBackColor = false;
		this.addPresetButton.Click += new EventHandler(this.AddPresetButton_Click);
		// 
		// cmdDelete
		// 
		this.removePresetButton.BackColor = SystemColors.Control;
		this.removePresetButton.Cursor = Cursors.Default;
		this.removePresetButton.FlatStyle = FlatStyle.System;
		this.removePresetButton.Font = new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point, ((byte)0));
		this.removePresetButton.ForeColor = SystemColors.ControlText;
		this.removePresetButton.Location = new Point(289, 53);
		this.removePresetButton.Name = "cmdDelete";
		this.removePresetButton.RightToLeft = RightToLeft.No;
		this.removePresetButton.Size = new Size(49, 21);
		this.removePresetButton.TabIndex = 2;
		this.removePresetButton.Text = "Delete";
		this.removePresetButton.UseVisualStyleBackColor = false;
		this.removePresetButton.Click += new EventHandler(this.RemovePresetButton_Click);
		// 
		// lstSettings
		// 
		this.presetList.BackColor = SystemColors.Window;
		this.presetList.Cursor = Cursors.Default;
		this.presetList.Font = new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point, ((byte)0));
		this.presetList.ForeColor = SystemColors.WindowText;
		this.presetList.ItemHeight = 14;
		this.presetList.Location = new Point(12, 20);
		this.presetList.Name = "lstSettings";
		this.presetList.RightToLeft = RightToLeft.No;
		this.presetList.Size = new Size(265, 60);
		this.presetList.TabIndex = 0;
		this.presetList.SelectedIndexChanged += new EventHandler(this.PresetList_SelectedIndexChanged);
		// 
		// txtFil10
		// 
		this.Filter10Box.AcceptsReturn = true;
		this.Filter10Box.BackColor = SystemColors.Window;
		this.Filter10Box.Cursor = Cursors.IBeam;
		this.Filter10Box.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)0));
		this.Filter10Box.ForeColor = SystemColors.WindowText;
		this.Filter10Box.Location = new Point(408, 48);
		this.Filter10Box.MaxLength = 0;
		this.Filter10Box.Name = "txtFil10";
		this.Filter10Box.RightToLeft = RightToLeft.No;
		this.Filter10Box.Size = new Size(41, 21);
		this.Filter10Box.TabIndex = 12;
		this.Filter10Box.TextAlign = HorizontalAlignment.Center;
		// 
		// txtFil9
		// 
		this.Filter9Box.AcceptsReturn = true;
		this.Filter9Box.BackColor = SystemColors.Window;
		this.Filter9Box.Cursor = Cursors.IBeam;
		this.Filter9Box.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)0));
		this.Filter9Box.ForeColor = SystemColors.WindowText;
		this.Filter9Box.Location = new Point(364, 48);
		this.Filter9Box.MaxLength = 0;
		this.Filter9Box.Name = "txtFil9";
		this.Filter9Box.RightToLeft = RightToLeft.No;
		this.Filter9Box.Size = new Size(41, 21);
		this.Filter9Box.TabIndex = 11;
		this.Filter9Box.TextAlign = HorizontalAlignment.Center;
		// 
		// txtFil8
		// 
		this.Filter8Box.AcceptsReturn = true;
		this.Filter8Box.BackColor = SystemColors.Window;
		this.Filter8Box.Cursor = Cursors.IBeam;
		this.Filter8Box.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)0));
		this.Filter8Box.ForeColor = SystemColors.WindowText;
		this.Filter8Box.Location = new Point(320, 48);
		this.Filter8Box.MaxLength = 0;
		this.Filter8Box.Name = "txtFil8";
		this.Filter8Box.RightToLeft = RightToLeft.No;
		this.Filter8Box.Size = new Size(41, 21);
		this.Filter8Box.TabIndex = 10;
		this.Filter8Box.TextAlign = HorizontalAlignment.Center;
		// 
		// txtFil7
		// 
		this.Filter7Box.AcceptsReturn = true;
		this.Filter7Box.BackColor = SystemColors.Window;
		this.Filter7Box.Cursor = Cursors.IBeam;
		this.Filter7Box.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)0));
		this.Filter7Box.ForeColor = SystemColors.WindowText;
		this.Filter7Box.Location = new Point(276, 48);
		this.Filter7Box.MaxLength = 0;
		this.Filter7Box.Name = "txtFil7";
		this.Filter7Box.RightToLeft = RightToLeft.No;
		this.Filter7Box.Size = new Size(41, 21);
		this.Filter7Box.TabIndex = 9;
		this.Filter7Box.TextAlign = HorizontalAlignment.Center;
		// 
		// txtFil6
		// 
		this.Filter6Box.AcceptsReturn = true;
		this.Filter6Box.BackColor = SystemColors.Window;
		this.Filter6Box.Cursor = Cursors.IBeam;
		this.Filter6Box.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)0));
		this.Filter6Box.ForeColor = SystemColors.WindowText;
		this.Filter6Box.Location = new Point(232, 48);
		this.Filter6Box.MaxLength = 0;
		this.Filter6Box.Name = "txtFil6";
		this.Filter6Box.RightToLeft = RightToLeft.No;
		this.Filter6Box.Size = new Size(41, 21);
		this.Filter6Box.TabIndex = 8;
		this.Filter6Box.TextAlign = HorizontalAlignment.Center;
		// 
		// txtFil5
		// 
		this.Filter5Box.AcceptsReturn = true;
		this.Filter5Box.BackColor = SystemColors.Window;
		this.Filter5Box.Cursor = Cursors.IBeam;
		this.Filter5Box.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)0));
		this.Filter5Box.ForeColor = SystemColors.WindowText;
		this.Filter5Box.Location = new Point(188, 48);
		this.Filter5Box.MaxLength = 0;
		this.Filter5Box.Name = "txtFil5";
		this.Filter5Box.RightToLeft = RightToLeft.No;
		this.Filter5Box.Size = new Size(41, 21);
		this.Filter5Box.TabIndex = 7;
		this.Filter5Box.TextAlign = HorizontalAlignment.Center;
		// 
		// txtFil4
		// 
		this.Filter4Box.AcceptsReturn = true;
		this.Filter4Box.BackColor = SystemColors.Window;
		this.Filter4Box.Cursor = Cursors.IBeam;
		this.Filter4Box.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)0));
		this.Filter4Box.ForeColor = SystemColors.WindowText;
		this.Filter4Box.Location = new Point(144, 48);
		this.Filter4Box.MaxLength = 0;
		this.Filter4Box.Name = "txtFil4";
		this.Filter4Box.RightToLeft = RightToLeft.No;
		this.Filter4Box.Size = new Size(41, 21);
		this.Filter4Box.TabIndex = 6;
		this.Filter4Box.TextAlign = HorizontalAlignment.Center;
		// 
		// txtFil3
		// 
		this.Filter3Box.AcceptsReturn = true;
		this.Filter3Box.BackColor = SystemColors.Window;
		this.Filter3Box.Cursor = Cursors.IBeam;
		this.Filter3Box.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)0));
		this.Filter3Box.ForeColor = SystemColors.WindowText;
		this.Filter3Box.Location = new Point(100, 48);
		this.Filter3Box.MaxLength = 0;
		this.Filter3Box.Name = "txtFil3";
		this.Filter3Box.RightToLeft = RightToLeft.No;
		this.Filter3Box.Size = new Size(41, 21);
		this.Filter3Box.TabIndex = 5;
		this.Filter3Box.TextAlign = HorizontalAlignment.Center;
		// 
		// txtFil2
		// 
		this.Filter2Box.AcceptsReturn = true;
		this.Filter2Box.BackColor = SystemColors.Window;
		this.Filter2Box.Cursor = Cursors.IBeam;
		this.Filter2Box.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)0));
		this.Filter2Box.ForeColor = SystemColors.WindowText;
		this.Filter2Box.Location = new Point(56, 48);
		this.Filter2Box.MaxLength = 0;
		this.Filter2Box.Name = "txtFil2";
		this.Filter2Box.RightToLeft = RightToLeft.No;
		this.Filter2Box.Size = new Size(41, 21);
		this.Filter2Box.TabIndex = 4;
		this.Filter2Box.TextAlign = HorizontalAlignment.Center;
		// 
		// txtFil1
		// 
		this.Filter1Box.AcceptsReturn = true;
		this.Filter1Box.BackColor = SystemColors.Window;
		this.Filter1Box.Cursor = Cursors.IBeam;
		this.Filter1Box.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)0));
		this.Filter1Box.ForeColor = SystemColors.WindowText;
		this.Filter1Box.Location = new Point(12, 48);
		this.Filter1Box.MaxLength = 0;
		this.Filter1Box.Name = "txtFil1";
		this.Filter1Box.RightToLeft = RightToLeft.No;
		this.Filter1Box.Size = new Size(41, 21);
		this.Filter1Box.TabIndex = 3;
		this.Filter1Box.TextAlign = HorizontalAlignment.Center;
		// 
		// cmdHelp
		// 
		this.HelpButton.BackColor = SystemColors.Control;
		this.HelpButton.Cursor = Cursors.Default;
		this.HelpButton.FlatStyle = FlatStyle.System;
		this.HelpButton.Font = new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point, ((byte)0));
		this.HelpButton.ForeColor = SystemColors.ControlText;
		this.HelpButton.Location = new Point(368, 154);
		this.HelpButton.Name = "cmdHelp";
		this.HelpButton.RightToLeft = RightToLeft.No;
		this.HelpButton.Size = new Size(81, 25);
		this.HelpButton.TabIndex = 2;
		this.HelpButton.Text = "Help";
		this.HelpButton.UseVisualStyleBackColor = false;
		this.HelpButton.Click += new EventHandler(this.HelpButton_Click);
		// 
		// cmdAccept
		// 
		this.ConfirmButton.BackColor = SystemColors.Control;
		this.ConfirmButton.Cursor = Cursors.Default;
		this.ConfirmButton.FlatStyle = FlatStyle.System;
		this.ConfirmButton.Font = new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point, ((byte)0));
		this.ConfirmButton.ForeColor = SystemColors.ControlText;
		this.ConfirmButton.Location = new Point(368, 90);
		this.ConfirmButton.Name = "cmdAccept";
		this.ConfirmButton.RightToLeft = RightToLeft.No;
		this.ConfirmButton.Size = new Size(81, 25);
		this.ConfirmButton.TabIndex = 0;
		this.ConfirmButton.Text = "Accept";
		this.ConfirmButton.UseVisualStyleBackColor = false;
		this.ConfirmButton.Click += new EventHandler(this.ConfirmButton_Click);
		// 
		// cmdCancel
		// 
		this.DismissButton.BackColor = SystemColors.Control;
		this.DismissButton.Cursor = Cursors.Default;
		this.DismissButton.DialogResult = DialogResult.Cancel;
		this.DismissButton.FlatStyle = FlatStyle.System;
		this.DismissButton.Font = new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point, ((byte)0));
		this.DismissButton.ForeColor = SystemColors.ControlText;
		this.DismissButton.Location = new Point(368, 122);
		this.DismissButton.Name = "cmdCancel";
		this.DismissButton.RightToLeft = RightToLeft.No;
		this.DismissButton.Size = new Size(81, 25);
		this.DismissButton.TabIndex = 1;
		this.DismissButton.Text = "Cancel";
		this.DismissButton.UseVisualStyleBackColor = false;
		this.DismissButton.Click += new EventHandler(this.DismissButton_Click);
		// 
		// Label1
		// 
		this.PresetsLabel.BackColor = SystemColors.Control;
		this.PresetsLabel.Cursor = Cursors.Default;
		this.PresetsLabel.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)0));
		this.PresetsLabel.ForeColor = SystemColors.ControlText;
		this.PresetsLabel.Location = new Point(12, 12);
		this.PresetsLabel.Name = "Label1";
		this.PresetsLabel.RightToLeft = RightToLeft.No;
		this.PresetsLabel.Size = new Size(102, 17);
		this.PresetsLabel.TabIndex = 51;
		this.PresetsLabel.Text = "Whitenoise Filter";
		// 
		// Label2
		// 
		this.Filter1Label.BackColor = SystemColors.Control;
		this.Filter1Label.Cursor = Cursors.Default;
		this.Filter1Label.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)0));
		this.Filter1Label.ForeColor = Color.Blue;
		this.Filter1Label.Location = new Point(12, 32);
		this.Filter1Label.Name = "Label2";
		this.Filter1Label.RightToLeft = RightToLeft.No;
		this.Filter1Label.Size = new Size(40, 13);
		this.Filter1Label.TabIndex = 50;
		this.Filter1Label.Text = "18 kHz";
		this.Filter1Label.TextAlign = ContentAlignment.TopCenter;
		// 
		// Label3
		// 
		this.Filter2Label.BackColor = SystemColors.Control;
		this.Filter2Label.Cursor = Cursors.Default;
		this.Filter2Label.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)0));
		this.Filter2Label.ForeColor = Color.Blue;
		this.Filter2Label.Location = new Point(56, 32);
		this.Filter2Label.Name = "Label3";
		this.Filter2Label.RightToLeft = RightToLeft.No;
		this.Filter2Label.Size = new Size(40, 13);
		this.Filter2Label.TabIndex = 49;
		this.Filter2Label.Text = "16 kHz";
		this.Filter2Label.TextAlign = ContentAlignment.TopCenter;
		// 
		// Label4
		// 
		this.Filter4Label.BackColor = SystemColors.Control;
		this.Filter4Label.Cursor = Cursors.Default;
		this.Filter4Label.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)0));
		this.Filter4Label.ForeColor = Color.Blue;
		this.Filter4Label.Location = new Point(144, 32);
		this.Filter4Label.Name = "Label4";
		this.Filter4Label.RightToLeft = RightToLeft.No;
		this.Filter4Label.Size = new Size(40, 13);
		this.Filter4Label.TabIndex = 48;
		this.Filter4Label.Text = "8 kHz";
		this.Filter4Label.TextAlign = ContentAlignment.TopCenter;
		// 
		// Label5
		// 
		this.Filter5Label.BackColor = SystemColors.Control;
		this.Filter5Label.Cursor = Cursors.Default;
		this.Filter5Label.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)0));
		this.Filter5Label.ForeColor = Color.Blue;
		this.Filter5Label.Location = new Point(188, 32);
		this.Filter5Label.Name = "Label5";
		this.Filter5Label.RightToLeft = RightToLeft.No;
		this.Filter5Label.Size = new Size(40, 13);
		this.Filter5Label.TabIndex = 47;
		this.Filter5Label.Text = "6 kHz";
		this.Filter5Label.TextAlign = ContentAlignment.TopCenter;
		// 
		// Label6
		// 
		this.Filter6Label.BackColor = SystemColors.Control;
		this.Filter6Label.Cursor = Cursors.Default;
		this.Filter6Label.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)0));
		this.Filter6Label.ForeColor = Color.Blue;
		this.Filter6Label.Location = new Point(232, 32);
		this.Filter6Label.Name = "Label6";
		this.Filter6Label.RightToLeft = RightToLeft.No;
		this.Filter6Label.Size = new Size(40, 13);
		this.Filter6Label.TabIndex = 46;
		this.Filter6Label.Text = "4 kHz";
		this.Filter6Label.TextAlign = ContentAlignment.TopCenter;
		// 
		// Label7
		// 
		this.Filter7Label.BackColor = SystemColors.Control;
		this.Filter7Label.Cursor = Cursors.Default;
		this.Filter7Label.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)0));
		this.Filter7Label.ForeColor = Color.Blue;
		this.Filter7Label.Location = new Point(278, 32);
		this.Filter7Label.Name = "Label7";
		this.Filter7Label.RightToLeft = RightToLeft.No;
		this.Filter7Label.Size = new Size(40, 13);
		this.Filter7Label.TabIndex = 45;
		this.Filter7Label.Text = "2 kHz";
		this.Filter7Label.TextAlign = ContentAlignment.TopCenter;
		// 
		// Label8
		// 
		this.Filter3Label.BackColor = SystemColors.Control;
		this.Filter3Label.Cursor = Cursors.Default;
		this.Filter3Label.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)0));
		this.Filter3Label.ForeColor = Color.Blue;
		this.Filter3Label.Location = new Point(100, 32);
		this.Filter3Label.Name = "Label8";
		this.Filter3Label.RightToLeft = RightToLeft.No;
		this.Filter3Label.Size = new Size(40, 13);
		this.Filter3Label.TabIndex = 44;
		this.Filter3Label.Text = "12 kHz";
		this.Filter3Label.TextAlign = ContentAlignment.TopCenter;
		// 
		// Label9
		// 
		this.Filter8Label.BackColor = SystemColors.Control;
		this.Filter8Label.Cursor = Cursors.Default;
		this.Filter8Label.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)0));
		this.Filter8Label.ForeColor = Color.Blue;
		this.Filter8Label.Location = new Point(320, 32);
		this.Filter8Label.Name = "Label9";
		this.Filter8Label.RightToLeft = RightToLeft.No;
		this.Filter8Label.Size = new Size(40, 13);
		this.Filter8Label.TabIndex = 43;
		this.Filter8Label.Text = "1 kHz";
		this.Filter8Label.TextAlign = ContentAlignment.TopCenter;
		// 
		// Label10
		// 
		this.Filter9Label.BackColor = SystemColors.Control;
		this.Filter9Label.Cursor = Cursors.Default;
		this.Filter9Label.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)0));
		this.Filter9Label.ForeColor = Color.Blue;
		this.Filter9Label.Location = new Point(364, 32);
		this.Filter9Label.Name = "Label10";
		this.Filter9Label.RightToLeft = RightToLeft.No;
		this.Filter9Label.Size = new Size(40, 13);
		this.Filter9Label.TabIndex = 42;
		this.Filter9Label.Text = "500 Hz";
		this.Filter9Label.TextAlign = ContentAlignment.TopCenter;
		// 
		// Label11
		// 
		this.Filter10Label.BackColor = SystemColors.Control;
		this.Filter10Label.Cursor = Cursors.Default;
		this.Filter10Label.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)0));
		this.Filter10Label.ForeColor = Color.Blue;
		this.Filter10Label.Location = new Point(406, 32);
		this.Filter10Label.Name = "Label11";
		this.Filter10Label.RightToLeft = RightToLeft.No;
		this.Filter10Label.Size = new Size(42, 13);
		this.Filter10Label.TabIndex = 41;
		this.Filter10Label.Text = "250 Hz";
		this.Filter10Label.TextAlign = ContentAlignment.TopCenter;
		// 
		// HelpProvider1
		// 
		this.ContextHelp.HelpNamespace = "calvevan2.chm";
		// 
		// frmWhiteNoise
		// 
		this.AcceptButton = ConfirmButton;
		this.AutoScaleDimensions = new SizeF(6f, 13f);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.CancelButton = DismissButton;
		this.ClientSize = new Size(461, 191);
		this.Controls.Add(presetGroup);
		this.Controls.Add(Filter10Box);
		this.Controls.Add(Filter9Box);
		this.Controls.Add(Filter8Box);
		this.Controls.Add(Filter7Box);
		this.Controls.Add(Filter6Box);
		this.Controls.Add(Filter5Box);
		this.Controls.Add(Filter4Box);
		this.Controls.Add(Filter3Box);
		this.Controls.Add(Filter2Box);
		this.Controls.Add(Filter1Box);
		this.Controls.Add(HelpButton);
		this.Controls.Add(ConfirmButton);
		this.Controls.Add(DismissButton);
		this.Controls.Add(PresetsLabel);
		this.Controls.Add(Filter1Label);
		this.Controls.Add(Filter2Label);
		this.Controls.Add(Filter4Label);
		this.Controls.Add(Filter5Label);
		this.Controls.Add(Filter6Label);
		this.Controls.Add(Filter7Label);
		this.Controls.Add(Filter3Label);
		this.Controls.Add(Filter8Label);
		this.Controls.Add(Filter9Label);
		this.Controls.Add(Filter10Label);
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.ContextHelp.SetHelpKeyword(this, "WhitenoiseFilter.html");
		this.ContextHelp.SetHelpNavigator(this, HelpNavigator.Topic);
		this.Icon = ((Icon)(resources.GetObject("frmWhiteNoise.Icon")));
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "frmWhiteNoise";
		this.ContextHelp.SetShowHelp(this, true);
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.CenterParent;
		this.Text = "White noise generator";
		this.Load += new EventHandler(this.NoiseFilterDialog_Load);
		this.presetGroup.ResumeLayout(false);
		this.ResumeLayout(false);
		this.PerformLayout();
	}

	/// <summary>
	/// Built in the Load handler and keyed by the filter id of each box.
	/// </summary>
	private Dictionary<FilterId, TextBox> filterBoxes;
	/// <summary>
	/// Eleven slots indexed by FilterId cast to int; the loops here reach up to index 10.
	/// </summary>
	private float[] filterValues = new float[11];
	private clsWave wave;
	private IContainer components;
	internal GroupBox presetGroup;
	internal Button addPresetButton;
	internal Button removePresetButton;
	internal ListBox presetList;
	internal TextBox Filter10Box;
	internal TextBox Filter9Box;
	internal TextBox Filter8Box;
	internal ToolTip FilterHints;
	internal TextBox Filter7Box;
	internal TextBox Filter6Box;
	internal TextBox Filter5Box;
	internal TextBox Filter4Box;
	internal TextBox Filter3Box;
	internal TextBox Filter2Box;
	internal TextBox Filter1Box;
	internal new Button HelpButton;
	internal Button ConfirmButton;
	internal Button DismissButton;
	internal Label PresetsLabel;
	internal Label Filter1Label;
	internal Label Filter2Label;
	internal Label Filter4Label;
	internal Label Filter5Label;
	internal Label Filter6Label;
	internal Label Filter7Label;
	internal Label Filter3Label;
	internal Label Filter8Label;
	internal Label Filter9Label;
	internal Label Filter10Label;
	internal HelpProvider ContextHelp;
}
