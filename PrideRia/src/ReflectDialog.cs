/*
 * A modal form that takes a file path and a delay, saves the given recording to a temporary file,
 * runs the Reflection call on the chosen file and that copy, and opens the result as a new unsaved
 * recording. The last path and delay are read from settings on load and written back when OK is
 * pressed, before the call runs. The OK button starts disabled and is enabled by the load handler,
 * the browse handler or leaving the path box, each only when the path is non-empty.
 */
using PrideRia;
using PrideRia.App.Settings;
using PrideRia.Domain;
using PrideRia.Services;
using PrideRia.Services.UI;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

internal sealed class ReflectDialog : Form
{
	/// <summary>
	/// The recording passed in by the caller; this form only saves a copy of it and never replaces
	/// it.
	/// </summary>
	private clsWave wave;

	private IContainer components;

	internal TextBox filePathBox;

	internal ToolTip toolTip;

	internal TextBox delayBox;

	internal Button browseButton;

	internal Button helpButton;

	internal OpenFileDialog openFileDialog;

	internal Button okButton;

	internal Button cancelButton;

	internal Label hintLabel;

	internal HelpProvider helpProvider;

	internal ReflectDialog(clsWave wave)
	{
		this.wave = wave;
		InitializeComponent();
	}

	private void ReflectDialog_Load(object sender, EventArgs e)
	{
		try
		{
			// The empty-string default means that on first use the box is blank and OK stays
			// disabled.
			filePathBox.Text = Settings.Instance().ReadSetting(ResourceStrings.GetString(-782356779), string.Empty);
			if (!string.IsNullOrEmpty(filePathBox.Text))
			{
				okButton.Enabled = true;
			}
			// The delay is stored in seconds but shown in milliseconds, so the default of 0.25 s
			// appears as 250.
			delayBox.Text = (Settings.Instance().ReadSetting(ResourceStrings.GetString(-782356760), 0.25f) * 1000f).ToString(ResourceStrings.GetString(-782349584));
		}
		catch (Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
	}

	private void OkButton_Click(object sender, EventArgs e)
	{
		try
		{
			// Both buttons stay disabled while the analysis runs so it cannot be started twice;
			// the finally block re-enables them.
			okButton.Enabled = false;
			cancelButton.Enabled = false;
			Settings.Instance().WriteSetting(ResourceStrings.GetString(-782356779), filePathBox.Text.Trim());
			// Unparsable input falls back to 250 ms, which is stored as 0.25 s, matching the load
			// default.
			Settings.Instance().WriteSetting(ResourceStrings.GetString(-782356760), InputParser.UIParseFloat(delayBox.Text, 250f) / 1000f);
			// The temporary file exists once this call returns, and SaveAs then writes the
			// recording over it.
			string tempFileName = Path.GetTempFileName();
			// The flag is captured before SaveAs and restored after it, so writing the temporary
			// copy leaves the source recording's NewRecording value as it was.
			bool newRecording = wave.NewRecording;
			wave.SaveAs(tempFileName);
			wave.NewRecording = newRecording;
			Cursor.Current = Cursors.WaitCursor;
			// The analysis reads the saved copy and its result is loaded back from the same
			// temporary file.
			Error error = (Error)IxvoRix.Adrienne.Reflection(filePathBox.Text.Trim(), tempFileName, InputParser.UIParseFloat(delayBox.Text, 250f) / 1000f);
			// The call's integer result is cast to Error, and any value other than ERROR_SUCCESS
			// is passed to ErrorHandler.
			if (error == Error.ERROR_SUCCESS)
			{
				clsWave clsWave = Waves.Instance().NewWave();
				clsWave.LoadFile(tempFileName, string.Empty);
				// The result is marked changed and new so it counts as an unsaved recording.
				clsWave.Changed = true;
				clsWave.NewRecording = true;
				clsWave.Show(FixPos: false);
				base.DialogResult = DialogResult.OK;
			}
			else
			{
				ErrorHandler.HandleError(error);
			}
			// The dialog closes on failure as well, but DialogResult is set to OK only on success.
			Close();
		}
		catch (Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
		finally
		{
			// These lines run after Close as well, and also after an exception.
			base.Cursor = Cursors.Default;
			cancelButton.Enabled = true;
			okButton.Enabled = true;
		}
	}

	private void CancelButton_Click(object sender, EventArgs e)
	{
		base.DialogResult = DialogResult.Cancel;
		Close();
	}

	private void DelayBox_Enter(object sender, EventArgs e)
	{
		// Selecting all the text means that typing replaces the whole delay value.
		delayBox.SelectionStart = 0;
		delayBox.SelectionLength = delayBox.Text.Length;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// The browse handler disables OK while the picker is open and re-enables it only when a path
	/// is returned, so cancelling the picker leaves OK disabled until the path box is left again.
	/// </summary>
	private void InitializeComponent()
	{
		components = new Container();
		ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(ReflectDialog));
		filePathBox = new TextBox();
		toolTip = new ToolTip(components);
		delayBox = new TextBox();
		browseButton = new Button();
		helpButton = new Button();
		openFileDialog = new OpenFileDialog();
		okButton = new Button();
		cancelButton = new Button();
		hintLabel = new Label();
		helpProvider = new HelpProvider();
		SuspendLayout();
		filePathBox.AcceptsReturn = true;
		filePathBox.BackColor = SystemColors.Window;
		filePathBox.Cursor = Cursors.IBeam;
		filePathBox.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		filePathBox.ForeColor = SystemColors.WindowText;
		filePathBox.Location = new Point(84, 13);
		filePathBox.MaxLength = 0;
		filePathBox.Name = ResourceStrings.GetString(-782362991);
		filePathBox.RightToLeft = RightToLeft.No;
		filePathBox.Size = new Size(384, 20);
		filePathBox.TabIndex = 1;
		filePathBox.Leave += delegate
		{
			if (!string.IsNullOrEmpty(filePathBox.Text))
			{
				okButton.Enabled = true;
			}
		};
		delayBox.AcceptsReturn = true;
		delayBox.BackColor = SystemColors.Window;
		delayBox.Cursor = Cursors.IBeam;
		delayBox.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		delayBox.ForeColor = SystemColors.WindowText;
		delayBox.Location = new Point(421, 39);
		delayBox.MaxLength = 0;
		delayBox.Name = ResourceStrings.GetString(-782352073);
		delayBox.RightToLeft = RightToLeft.No;
		delayBox.Size = new Size(47, 20);
		delayBox.TabIndex = 2;
		delayBox.Text = ResourceStrings.GetString(-782347549);
		delayBox.TextAlign = HorizontalAlignment.Center;
		delayBox.Enter += DelayBox_Enter;
		browseButton.BackColor = SystemColors.Control;
		browseButton.Cursor = Cursors.Default;
		browseButton.FlatStyle = FlatStyle.System;
		browseButton.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		browseButton.ForeColor = SystemColors.ControlText;
		browseButton.Location = new Point(12, 13);
		browseButton.Name = ResourceStrings.GetString(-782356954);
		browseButton.RightToLeft = RightToLeft.No;
		browseButton.Size = new Size(69, 20);
		browseButton.TabIndex = 0;
		browseButton.Text = ResourceStrings.GetString(-782363007);
		browseButton.UseVisualStyleBackColor = false;
		browseButton.Click += delegate
		{
			try
			{
				okButton.Enabled = false;
				string text = PathUtil.FileOpenDialog(ResourceStrings.GetString(-782356990), ResourceStrings.GetString(-782351591));
				if (!string.IsNullOrEmpty(text))
				{
					filePathBox.Text = text;
					okButton.Enabled = true;
				}
			}
			catch (Exception ex)
			{
				ExceptionHandler.HandleException(ex);
			}
		};
		helpButton.BackColor = SystemColors.Control;
		helpButton.Cursor = Cursors.Default;
		helpButton.FlatStyle = FlatStyle.System;
		helpButton.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		helpButton.ForeColor = SystemColors.ControlText;
		helpButton.Location = new Point(394, 64);
		helpButton.Name = ResourceStrings.GetString(-782349004);
		helpButton.RightToLeft = RightToLeft.No;
		helpButton.Size = new Size(74, 24);
		helpButton.TabIndex = 5;
		helpButton.Text = ResourceStrings.GetString(-782348986);
		helpButton.UseVisualStyleBackColor = false;
		helpButton.Click += delegate
		{
			Help.ShowHelp(this, WinFormSupport.HelpUrl, HelpNavigator.Topic, helpProvider.GetHelpKeyword(this));
		};
		openFileDialog.DefaultExt = ResourceStrings.GetString(-782351597);
		openFileDialog.Filter = ResourceStrings.GetString(-782356939);
		openFileDialog.Title = ResourceStrings.GetString(-782356918);
		okButton.BackColor = SystemColors.Control;
		okButton.Cursor = Cursors.Default;
		okButton.Enabled = false;
		okButton.FlatStyle = FlatStyle.System;
		okButton.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		okButton.ForeColor = SystemColors.ControlText;
		okButton.Location = new Point(234, 64);
		okButton.Name = ResourceStrings.GetString(-782348493);
		okButton.RightToLeft = RightToLeft.No;
		okButton.Size = new Size(74, 24);
		okButton.TabIndex = 3;
		okButton.Text = ResourceStrings.GetString(-782348473);
		okButton.UseVisualStyleBackColor = false;
		okButton.Click += OkButton_Click;
		cancelButton.BackColor = SystemColors.Control;
		cancelButton.Cursor = Cursors.Default;
		cancelButton.DialogResult = DialogResult.Cancel;
		cancelButton.FlatStyle = FlatStyle.System;
		cancelButton.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		cancelButton.ForeColor = SystemColors.ControlText;
		cancelButton.Location = new Point(314, 64);
		cancelButton.Name = ResourceStrings.GetString(-782348982);
		cancelButton.RightToLeft = RightToLeft.No;
		cancelButton.Size = new Size(74, 24);
		cancelButton.TabIndex = 4;
		cancelButton.Text = ResourceStrings.GetString(-782348966);
		cancelButton.UseVisualStyleBackColor = false;
		cancelButton.Click += CancelButton_Click;
		hintLabel.BackColor = SystemColors.Control;
		hintLabel.Cursor = Cursors.Default;
		hintLabel.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		hintLabel.ForeColor = SystemColors.ControlText;
		hintLabel.Location = new Point(12, 42);
		hintLabel.Name = ResourceStrings.GetString(-782352071);
		hintLabel.RightToLeft = RightToLeft.No;
		hintLabel.Size = new Size(412, 19);
		hintLabel.TabIndex = 13;
		hintLabel.Text = ResourceStrings.GetString(-782356882);
		helpProvider.HelpNamespace = ResourceStrings.GetString(-782348361);
		AcceptButton = okButton;
		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		CancelButton = cancelButton;
		ClientSize = new Size(480, 100);
		Controls.Add(filePathBox);
		Controls.Add(delayBox);
		Controls.Add(browseButton);
		Controls.Add(helpButton);
		Controls.Add(okButton);
		Controls.Add(cancelButton);
		Controls.Add(hintLabel);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		helpProvider.SetHelpKeyword(this, ResourceStrings.GetString(-782357064));
		helpProvider.SetHelpNavigator(this, HelpNavigator.Topic);
		Icon = (Icon)componentResourceManager.GetObject(ResourceStrings.GetString(-782348694));
		MaximizeBox = false;
		MinimizeBox = false;
		Name = ResourceStrings.GetString(-782357031);
		helpProvider.SetShowHelp(this, value: true);
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		Text = ResourceStrings.GetString(-782357003);
		Load += ReflectDialog_Load;
		ResumeLayout(performLayout: false);
		PerformLayout();
	}
}
