/// <summary>
/// Sends the given wave to a user-chosen path and opens the result as a new wave. Load reads the
/// path and duration from settings. Send saves them, writes the wave to a temp file and passes it
/// to the transmission call with the duration in seconds. On success it loads that file into a new
/// changed wave.
/// </summary>
internal sealed class TransmitDialog : System.Windows.Forms.Form
{

	private PrideRia.Domain.clsWave wave;
	[System.Diagnostics.DebuggerNonUserCode()]
	protected override void Dispose(bool disposing)
	{
		if (disposing && !(components == null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private System.ComponentModel.IContainer components;
	internal System.Windows.Forms.TextBox durationBox;
	internal System.Windows.Forms.Label durationLabel;
	internal System.Windows.Forms.Button browseButton;
	internal System.Windows.Forms.ToolTip toolTip;
	internal System.Windows.Forms.TextBox pathBox;
	internal System.Windows.Forms.HelpProvider helpProvider;
	internal System.Windows.Forms.Button helpButton;
	internal System.Windows.Forms.Button sendButton;
	internal System.Windows.Forms.Button cancelButton;
	internal System.Windows.Forms.OpenFileDialog openFileDialog;
	internal TransmitDialog(PrideRia.Domain.clsWave source)
	{
		wave = source;
		InitializeComponent();
	}

	private void helpButton_Click(object sender, System.EventArgs e)
	{
		System.Windows.Forms.Help.ShowHelp(this, PrideRia.Services.WinFormSupport.HelpUrl, System.Windows.Forms.HelpNavigator.Topic, helpProvider.GetHelpKeyword(this));
	}

	/// <summary>
	/// Send is disabled before browsing, so a cancelled or empty choice leaves it off.
	/// </summary>
	private void browseButton_Click(object sender, System.EventArgs e)
	{
		try
		{
			sendButton.Enabled = false;
			pathBox.Text = PrideRia.Services.PathUtil.FileOpenDialog(ResourceStrings.GetString(-782356990), ResourceStrings.GetString(-782351591));
			if (!string.IsNullOrEmpty(pathBox.Text))
			{
				sendButton.Enabled = true;
			}
		}
		catch (System.Exception ex)
		{
			PrideRia.Services.ExceptionHandler.HandleException(ex);
		}
	}

	/// <summary>
	/// Leaving the box can enable Send but never disables it.
	/// </summary>
	private void pathBox_Leave(object sender, System.EventArgs e)
	{
		if (!string.IsNullOrEmpty(pathBox.Text))
		{
			sendButton.Enabled = true;
		}
	}

	private void durationBox_Enter(object sender, System.EventArgs e)
	{
		durationBox.SelectAll();
	}

	private void InitializeComponent()
	{
		components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TransmitDialog));
		durationBox = new System.Windows.Forms.TextBox();
		durationLabel = new System.Windows.Forms.Label();
		browseButton = new System.Windows.Forms.Button();
		toolTip = new System.Windows.Forms.ToolTip(components);
		pathBox = new System.Windows.Forms.TextBox();
		helpProvider = new System.Windows.Forms.HelpProvider();
		helpButton = new System.Windows.Forms.Button();
		sendButton = new System.Windows.Forms.Button();
		cancelButton = new System.Windows.Forms.Button();
		openFileDialog = new System.Windows.Forms.OpenFileDialog();
		SuspendLayout();
		durationBox.AcceptsReturn = true;
		durationBox.BackColor = System.Drawing.SystemColors.Window;
		durationBox.Cursor = System.Windows.Forms.Cursors.IBeam;
		durationBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), (float)8, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		durationBox.ForeColor = System.Drawing.SystemColors.WindowText;
		durationBox.Location = new System.Drawing.Point(393, 39);
		durationBox.MaxLength = 0;
		durationBox.Name = ResourceStrings.GetString(-782352073);
		durationBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
		durationBox.Size = new System.Drawing.Size(47, 20);
		durationBox.TabIndex = 2;
		durationBox.Text = ResourceStrings.GetString(-782347549);
		durationBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		durationBox.Enter += durationBox_Enter;
		durationLabel.BackColor = System.Drawing.SystemColors.Control;
		durationLabel.Cursor = System.Windows.Forms.Cursors.Default;
		durationLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), (float)8, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		durationLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		durationLabel.Location = new System.Drawing.Point(12, 42);
		durationLabel.Name = ResourceStrings.GetString(-782352071);
		durationLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
		durationLabel.Size = new System.Drawing.Size(386, 19);
		durationLabel.TabIndex = 15;
		durationLabel.Text = ResourceStrings.GetString(-782353277);
		browseButton.BackColor = System.Drawing.SystemColors.Control;
		browseButton.Cursor = System.Windows.Forms.Cursors.Default;
		browseButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		browseButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), (float)8, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		browseButton.ForeColor = System.Drawing.SystemColors.ControlText;
		browseButton.Location = new System.Drawing.Point(12, 13);
		browseButton.Name = ResourceStrings.GetString(-782356954);
		browseButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
		browseButton.Size = new System.Drawing.Size(69, 20);
		browseButton.TabIndex = 0;
		browseButton.Text = ResourceStrings.GetString(-782363007);
		browseButton.UseVisualStyleBackColor = false;
		browseButton.Click += browseButton_Click;
		pathBox.AcceptsReturn = true;
		pathBox.BackColor = System.Drawing.SystemColors.Window;
		pathBox.Cursor = System.Windows.Forms.Cursors.IBeam;
		pathBox.ForeColor = System.Drawing.SystemColors.WindowText;
		pathBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), (float)8, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		pathBox.Location = new System.Drawing.Point(84, 13);
		pathBox.MaxLength = 0;
		pathBox.Name = ResourceStrings.GetString(-782362991);
		pathBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
		pathBox.Size = new System.Drawing.Size(356, 20);
		pathBox.TabIndex = 1;
		pathBox.Leave += pathBox_Leave;
		helpProvider.HelpNamespace = ResourceStrings.GetString(-782348361);
		helpButton.BackColor = System.Drawing.SystemColors.Control;
		helpButton.Cursor = System.Windows.Forms.Cursors.Default;
		helpButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		helpButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), (float)8, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		helpButton.ForeColor = System.Drawing.SystemColors.ControlText;
		helpButton.Location = new System.Drawing.Point(366, 65);
		helpButton.Name = ResourceStrings.GetString(-782349004);
		helpButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
		helpButton.Size = new System.Drawing.Size(74, 24);
		helpButton.TabIndex = 5;
		helpButton.Text = ResourceStrings.GetString(-782348986);
		helpButton.UseVisualStyleBackColor = false;
		helpButton.Click += helpButton_Click;
		sendButton.BackColor = System.Drawing.SystemColors.Control;
		sendButton.Cursor = System.Windows.Forms.Cursors.Default;
		sendButton.Enabled = false;
		sendButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		sendButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), (float)8, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		sendButton.ForeColor = System.Drawing.SystemColors.ControlText;
		sendButton.Location = new System.Drawing.Point(206, 65);
		sendButton.Name = ResourceStrings.GetString(-782348493);
		sendButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
		sendButton.Size = new System.Drawing.Size(74, 24);
		sendButton.TabIndex = 3;
		sendButton.Text = ResourceStrings.GetString(-782348473);
		sendButton.UseVisualStyleBackColor = false;
		cancelButton.BackColor = System.Drawing.SystemColors.Control;
		cancelButton.Cursor = System.Windows.Forms.Cursors.Default;
		cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		cancelButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), (float)8, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		cancelButton.ForeColor = System.Drawing.SystemColors.ControlText;
		cancelButton.Location = new System.Drawing.Point(286, 65);
		cancelButton.Name = ResourceStrings.GetString(-782348982);
		cancelButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
		cancelButton.Size = new System.Drawing.Size(74, 24);
		cancelButton.TabIndex = 4;
		cancelButton.Text = ResourceStrings.GetString(-782348966);
		cancelButton.UseVisualStyleBackColor = false;
		openFileDialog.DefaultExt = ResourceStrings.GetString(-782351597);
		openFileDialog.Filter = ResourceStrings.GetString(-782356939);
		openFileDialog.Title = ResourceStrings.GetString(-782356918);
		AcceptButton = sendButton;
		AutoScaleDimensions = new System.Drawing.SizeF((float)6, (float)13);
		AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		CancelButton = cancelButton;
		ClientSize = new System.Drawing.Size(452, 102);
		Controls.Add(durationBox);
		Controls.Add(durationLabel);
		Controls.Add(browseButton);
		Controls.Add(pathBox);
		Controls.Add(helpButton);
		Controls.Add(sendButton);
		Controls.Add(cancelButton);
		FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		helpProvider.SetHelpKeyword(this, ResourceStrings.GetString(-782353197));
		helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
		Icon = ((System.Drawing.Icon)resources.GetObject(ResourceStrings.GetString(-782348694)));
		MaximizeBox = false;
		MinimizeBox = false;
		Name = ResourceStrings.GetString(-782353154);
		helpProvider.SetShowHelp(this, true);
		ShowInTaskbar = false;
		StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		Text = ResourceStrings.GetString(-782353400);
		Load += (object sender, System.EventArgs e) =>
		{
			try
			{
				pathBox.Text = PrideRia.App.Settings.Settings.Instance().ReadSetting(ResourceStrings.GetString(-782353066), string.Empty);
				if (!string.IsNullOrEmpty(pathBox.Text))
				{
					sendButton.Enabled = true;
				}
				float num = PrideRia.App.Settings.Settings.Instance().ReadSetting(ResourceStrings.GetString(-782353045), (float)0.25);
				durationBox.Text = (num * (float)1000).ToString();
			}
			catch (System.Exception ex)
			{
				PrideRia.Services.ExceptionHandler.HandleException(ex);
			}
		};
		sendButton.Click += (object sender, System.EventArgs e) =>
		{
			try
			{
				sendButton.Enabled = false;
				cancelButton.Enabled = false;
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
				PrideRia.App.Settings.Settings.Instance().WriteSetting(ResourceStrings.GetString(-782353066), pathBox.Text.Trim());
				PrideRia.App.Settings.Settings.Instance().WriteSetting(ResourceStrings.GetString(-782353045), (PrideRia.Services.UI.InputParser.UIParseFloat(durationBox.Text, (float)250) / (float)1000).ToString());
				PrideRia.Domain.clsWave clsWave = default(PrideRia.Domain.clsWave);
				string text = System.IO.Path.GetTempFileName();
				PrideRia.Services.Error error = default(PrideRia.Services.Error);
				var NewRecording = wave.NewRecording;
				wave.SaveAs(text);
				wave.NewRecording = NewRecording;
				error = (PrideRia.Services.Error)IxvoRix.Adrienne.Transmission(pathBox.Text.Trim(), text, PrideRia.Services.UI.InputParser.UIParseFloat(durationBox.Text, (float)250) / (float)1000);
				if (error == default(PrideRia.Services.Error))
				{
					clsWave = PrideRia.Domain.Waves.Instance().NewWave();
					clsWave.LoadFile(text, string.Empty);
					clsWave.Changed = true;
					clsWave.NewRecording = true;
					clsWave.Show(false);
					DialogResult = System.Windows.Forms.DialogResult.OK;
				}
				else
				{
					PrideRia.Services.ErrorHandler.HandleError(error);
				}
				Close();
			}
			catch (System.Exception ex)
			{
				PrideRia.Services.ExceptionHandler.HandleException(ex);
			}
			finally
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				cancelButton.Enabled = true;
				sendButton.Enabled = true;
			}
		};
		cancelButton.Click += (object sender, System.EventArgs e) =>
		{
			DialogResult = System.Windows.Forms.DialogResult.Cancel;
			Close();
		};
		ResumeLayout(false);
		PerformLayout();
	}
}
