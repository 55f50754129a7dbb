/// <summary>
/// Shows a modal about box with the file version and a license warning, and opens license dialogs
/// on F10 or Alt+F10. Load and the F10 handler both set the warning from IsLicensed, which runs its
/// checks between Enter and Exit of a shared lock and records a failed result. Clicking either
/// picture box starts a process from a stored string.
/// </summary>
internal sealed class AboutDialog : System.Windows.Forms.Form
{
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
	internal System.Windows.Forms.HelpProvider helpProvider;
	internal System.Windows.Forms.Label footerLabel;
	internal System.Windows.Forms.PictureBox topSeparator;
	internal System.Windows.Forms.Panel footerPanel;
	internal System.Windows.Forms.Button okButton;
	internal System.Windows.Forms.Label versionLabel;
	internal System.Windows.Forms.PictureBox middleSeparator;
	internal System.Windows.Forms.PictureBox upperSeparator;
	internal System.Windows.Forms.PictureBox logoPictureBox;
	internal System.Windows.Forms.Label productLabel;
	internal System.Windows.Forms.Label warningLabel;
	internal System.Windows.Forms.Label creditsLabel;
	internal System.Windows.Forms.Label headingLabel;
	private System.Windows.Forms.PictureBox webPictureBox;
	private System.Windows.Forms.PictureBox webSourcePictureBox;
	internal AboutDialog()
	{
		InitializeComponent();

	}

	/// <summary>
	/// Exceptions from building or showing the dialog go to the shared handler instead of the
	/// caller, and the using block disposes the form once ShowDialog returns.
	/// </summary>
	internal static void ShowAbout(System.Windows.Forms.IWin32Window owner)
	{
		try
		{
			using (var dialog = new AboutDialog())
			{
				dialog.ShowDialog(owner);
			}

		}
		catch (System.Exception ex)
		{
			PrideRia.Services.ExceptionHandler.HandleException(ex);
		}
	}

	private void AboutDialog_Load(object sender, System.EventArgs e)
	{
		var info = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Windows.Forms.Application.ExecutablePath);
		Text = ResourceStrings.GetString(-782348414) + System.Windows.Forms.Application.ProductName + ResourceStrings.GetString(-782348393);
		versionLabel.Text = string.Format(Cultures.InvariantCulture, ResourceStrings.GetString(-782348387), info.FileMajorPart, info.FileMinorPart, info.FileBuildPart, info.FilePrivatePart);
		warningLabel.Visible = !IsLicensed(100);
	}

	private void AboutDialog_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
	{
		try
		{
			if (e.KeyCode == System.Windows.Forms.Keys.F10)
			{
				if (!e.Alt)
				{
					// Plain F10 opens activation only while the license query fails, and Alt+F10
					// shows license info in every case.
					if (!ProtectionGuard.QueryLicenseValid())
					{
						using (var activationDialog = new ActivationForm())
						{
							activationDialog.ShowDialog();
						}
					}
				}
				else
				{
					LicenseMenu.ShowLicenseInfo();
				}
				// Either branch can change the license state, so the warning is recomputed and the
				// form repainted.
				warningLabel.Visible = !IsLicensed(100);
				Refresh();
			}
		}
		catch (System.Exception ex)
		{
			PrideRia.Services.ExceptionHandler.HandleException(ex);
		}
	}

	private void okButton_Click(object sender, System.EventArgs e)
	{
		Close();
	}

	private void webPictureBox_Click(object sender, System.EventArgs e)
	{
		System.Diagnostics.Process.Start(Resources2.StringResource297());
	}

	private void webSourcePictureBox_Click(object sender, System.EventArgs e)
	{
		System.Diagnostics.Process.Start(Resources2.StringResource296());
	}

	private static bool IsLicensed(short level)
	{
		bool licensed = false;
		// Once a failed check has set the verified state, later calls return false without running
		// the checks again.
		if (ProtectionGuard.GetVerified())
		{
			return false;
		}

		IxvoRix.slocker.Instance().Enter();
		// Registration is checked first, and activation is tried only when that check fails.
		if (ProtectionGuard.ValidateRegistration(false))
		{
			licensed = ProtectionGuard.IsStateActive();
		}
		else if (ProtectionGuard.ActivateLicense())
		{
			licensed = ProtectionGuard.IsActivated();
		}
		IxvoRix.slocker.Instance().Exit();
		if (!licensed)
		{
			ProtectionGuard.SetVerifiedState(true);
		}
		return licensed;
	}

	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutDialog));
		helpProvider = new System.Windows.Forms.HelpProvider();
		footerLabel = new System.Windows.Forms.Label();
		topSeparator = new System.Windows.Forms.PictureBox();
		footerPanel = new System.Windows.Forms.Panel();
		okButton = new System.Windows.Forms.Button();
		versionLabel = new System.Windows.Forms.Label();
		middleSeparator = new System.Windows.Forms.PictureBox();
		upperSeparator = new System.Windows.Forms.PictureBox();
		logoPictureBox = new System.Windows.Forms.PictureBox();
		productLabel = new System.Windows.Forms.Label();
		warningLabel = new System.Windows.Forms.Label();
		creditsLabel = new System.Windows.Forms.Label();
		headingLabel = new System.Windows.Forms.Label();
		webPictureBox = new System.Windows.Forms.PictureBox();
		webSourcePictureBox = new System.Windows.Forms.PictureBox();
		((System.ComponentModel.ISupportInitialize)topSeparator).BeginInit();
		footerPanel.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)middleSeparator).BeginInit();
		((System.ComponentModel.ISupportInitialize)upperSeparator).BeginInit();
		((System.ComponentModel.ISupportInitialize)logoPictureBox).BeginInit();
		((System.ComponentModel.ISupportInitialize)webPictureBox).BeginInit();
		((System.ComponentModel.ISupportInitialize)webSourcePictureBox).BeginInit();
		SuspendLayout();
		helpProvider.HelpNamespace = ResourceStrings.GetString(-782348361);
		footerLabel.AutoSize = true;
		footerLabel.Location = new System.Drawing.Point(12, 299);
		footerLabel.Name = ResourceStrings.GetString(-782348345);
		footerLabel.Size = new System.Drawing.Size(283, 14);
		footerLabel.TabIndex = 40;
		footerLabel.Text = ResourceStrings.GetString(-782348343);
		topSeparator.BackColor = System.Drawing.SystemColors.Control;
		topSeparator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
		topSeparator.Cursor = System.Windows.Forms.Cursors.Default;
		topSeparator.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), (float)8, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		topSeparator.ForeColor = System.Drawing.SystemColors.ControlText;
		topSeparator.Location = new System.Drawing.Point(10, 292);
		topSeparator.Name = ResourceStrings.GetString(-782348528);
		topSeparator.RightToLeft = System.Windows.Forms.RightToLeft.No;
		topSeparator.Size = new System.Drawing.Size(290, 4);
		topSeparator.TabIndex = 39;
		topSeparator.TabStop = false;
		footerPanel.BackColor = System.Drawing.SystemColors.Control;
		footerPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		footerPanel.Controls.Add(okButton);
		footerPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
		footerPanel.Location = new System.Drawing.Point(0, 321);
		footerPanel.Name = ResourceStrings.GetString(-782348498);
		footerPanel.Size = new System.Drawing.Size(310, 50);
		footerPanel.TabIndex = 0;
		okButton.BackColor = System.Drawing.SystemColors.Control;
		okButton.Cursor = System.Windows.Forms.Cursors.Default;
		okButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		okButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), (float)8, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		okButton.ForeColor = System.Drawing.SystemColors.ControlText;
		okButton.Location = new System.Drawing.Point(223, 13);
		okButton.Name = ResourceStrings.GetString(-782348493);
		okButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
		okButton.Size = new System.Drawing.Size(74, 24);
		okButton.TabIndex = 0;
		okButton.Text = ResourceStrings.GetString(-782348473);
		okButton.UseVisualStyleBackColor = false;
		versionLabel.AutoSize = true;
		versionLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
		versionLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), (float)12, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		versionLabel.Location = new System.Drawing.Point(181, 23);
		versionLabel.Name = ResourceStrings.GetString(-782348467);
		versionLabel.Size = new System.Drawing.Size(110, 18);
		versionLabel.TabIndex = 37;
		versionLabel.Text = ResourceStrings.GetString(-782348454);
		versionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		middleSeparator.BackColor = System.Drawing.SystemColors.Control;
		middleSeparator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
		middleSeparator.Cursor = System.Windows.Forms.Cursors.Default;
		middleSeparator.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), (float)8, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		middleSeparator.ForeColor = System.Drawing.SystemColors.ControlText;
		middleSeparator.Location = new System.Drawing.Point(10, 205);
		middleSeparator.Name = ResourceStrings.GetString(-782348426);
		middleSeparator.RightToLeft = System.Windows.Forms.RightToLeft.No;
		middleSeparator.Size = new System.Drawing.Size(290, 4);
		middleSeparator.TabIndex = 36;
		middleSeparator.TabStop = false;
		upperSeparator.BackColor = System.Drawing.SystemColors.Control;
		upperSeparator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
		upperSeparator.Cursor = System.Windows.Forms.Cursors.Default;
		upperSeparator.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), (float)8, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		upperSeparator.ForeColor = System.Drawing.SystemColors.ControlText;
		upperSeparator.Location = new System.Drawing.Point(10, 91);
		upperSeparator.Name = ResourceStrings.GetString(-782348665);
		upperSeparator.RightToLeft = System.Windows.Forms.RightToLeft.No;
		upperSeparator.Size = new System.Drawing.Size(290, 4);
		upperSeparator.TabIndex = 35;
		upperSeparator.TabStop = false;
		logoPictureBox.BackColor = System.Drawing.Color.Transparent;
		logoPictureBox.Cursor = System.Windows.Forms.Cursors.Default;
		logoPictureBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), (float)8, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		logoPictureBox.ForeColor = System.Drawing.SystemColors.WindowText;
		logoPictureBox.Image = ((System.Drawing.Image)resources.GetObject(ResourceStrings.GetString(-782348652)));
		logoPictureBox.Location = new System.Drawing.Point(16, 15);
		logoPictureBox.Name = ResourceStrings.GetString(-782348639);
		logoPictureBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
		logoPictureBox.Size = new System.Drawing.Size(64, 64);
		logoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
		logoPictureBox.TabIndex = 33;
		logoPictureBox.TabStop = false;
		productLabel.AutoSize = true;
		productLabel.BackColor = System.Drawing.Color.Transparent;
		productLabel.Cursor = System.Windows.Forms.Cursors.Default;
		productLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), (float)15.75, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		productLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		productLabel.Location = new System.Drawing.Point(86, 55);
		productLabel.Name = ResourceStrings.GetString(-782348624);
		productLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
		productLabel.Size = new System.Drawing.Size(109, 24);
		productLabel.TabIndex = 34;
		productLabel.Text = ResourceStrings.GetString(-782348606);
		warningLabel.BackColor = System.Drawing.Color.Transparent;
		warningLabel.Cursor = System.Windows.Forms.Cursors.Default;
		warningLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), (float)13.5, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
		warningLabel.ForeColor = System.Drawing.Color.FromArgb(192, 0, 0);
		warningLabel.Location = new System.Drawing.Point(233, 57);
		warningLabel.Name = ResourceStrings.GetString(-782348590);
		warningLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
		warningLabel.Size = new System.Drawing.Size(65, 25);
		warningLabel.TabIndex = 30;
		warningLabel.Text = ResourceStrings.GetString(-782348572);
		creditsLabel.AutoSize = true;
		creditsLabel.BackColor = System.Drawing.Color.Transparent;
		creditsLabel.Cursor = System.Windows.Forms.Cursors.Default;
		creditsLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), (float)9.75, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		creditsLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		creditsLabel.Location = new System.Drawing.Point(120, 233);
		creditsLabel.Name = ResourceStrings.GetString(-782348565);
		creditsLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
		creditsLabel.Size = new System.Drawing.Size(140, 16);
		creditsLabel.TabIndex = 28;
		creditsLabel.Text = ResourceStrings.GetString(-782348794);
		headingLabel.AutoSize = true;
		headingLabel.BackColor = System.Drawing.Color.Transparent;
		headingLabel.Cursor = System.Windows.Forms.Cursors.Default;
		headingLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), (float)20.25, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
		headingLabel.ForeColor = System.Drawing.Color.Black;
		headingLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
		headingLabel.Location = new System.Drawing.Point(86, 13);
		headingLabel.Name = ResourceStrings.GetString(-782348774);
		headingLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
		headingLabel.Size = new System.Drawing.Size(101, 32);
		headingLabel.TabIndex = 24;
		headingLabel.Text = ResourceStrings.GetString(-782348755);
		webPictureBox.BackColor = System.Drawing.Color.Transparent;
		webPictureBox.Image = (System.Drawing.Image)Resources2.BitmapResource03();
		webPictureBox.Location = new System.Drawing.Point(16, 101);
		webPictureBox.Name = ResourceStrings.GetString(-782348751);
		webPictureBox.Size = new System.Drawing.Size(275, 96);
		webPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
		webPictureBox.TabIndex = 41;
		webPictureBox.TabStop = false;
		webSourcePictureBox.Image = (System.Drawing.Image)Resources2.BitmapResource01();
		webSourcePictureBox.Location = new System.Drawing.Point(16, 215);
		webSourcePictureBox.Name = ResourceStrings.GetString(-782348734);
		webSourcePictureBox.Size = new System.Drawing.Size(275, 68);
		webSourcePictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
		webSourcePictureBox.TabIndex = 42;
		webSourcePictureBox.TabStop = false;
		AcceptButton = okButton;
		AutoScaleDimensions = new System.Drawing.SizeF((float)6, (float)14);
		AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		BackColor = System.Drawing.SystemColors.Window;
		CancelButton = okButton;
		ClientSize = new System.Drawing.Size(310, 371);
		ControlBox = false;
		Controls.Add(creditsLabel);
		Controls.Add(webSourcePictureBox);
		Controls.Add(webPictureBox);
		Controls.Add(footerLabel);
		Controls.Add(topSeparator);
		Controls.Add(footerPanel);
		Controls.Add(versionLabel);
		Controls.Add(middleSeparator);
		Controls.Add(upperSeparator);
		Controls.Add(logoPictureBox);
		Controls.Add(productLabel);
		Controls.Add(warningLabel);
		Controls.Add(headingLabel);
		Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f);
		ForeColor = System.Drawing.Color.Black;
		FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		helpProvider.SetHelpKeyword(this, ResourceStrings.GetString(-782348714));
		helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
		Icon = ((System.Drawing.Icon)resources.GetObject(ResourceStrings.GetString(-782348694)));
		KeyPreview = true;
		Location = new System.Drawing.Point(411, 403);
		MaximizeBox = false;
		MinimizeBox = false;
		Name = ResourceStrings.GetString(-782348677);
		helpProvider.SetShowHelp(this, true);
		ShowInTaskbar = false;
		StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		Text = ResourceStrings.GetString(-782348918);

		Load += AboutDialog_Load;
		KeyDown += AboutDialog_KeyDown;
		okButton.Click += okButton_Click;
		((System.ComponentModel.ISupportInitialize)topSeparator).EndInit();
		footerPanel.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)middleSeparator).EndInit();
		((System.ComponentModel.ISupportInitialize)upperSeparator).EndInit();
		((System.ComponentModel.ISupportInitialize)logoPictureBox).EndInit();
		((System.ComponentModel.ISupportInitialize)webPictureBox).EndInit();
		((System.ComponentModel.ISupportInitialize)webSourcePictureBox).EndInit();
		webSourcePictureBox.Click += webSourcePictureBox_Click;
		webPictureBox.Click += webPictureBox_Click;
		ResumeLayout(false);
		PerformLayout();
	}
}
