/*
 * Dialog that shows two version values from ProtectionGuard and collects a registration name, an
 * organization and two codes. On OK it passes the four numbers to ProtectionGuard.ComputeCode,
 * reports the result and runs UpdateActivation before closing.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using IxvoRix;
using PrideRia.Services;

internal sealed class ActivationForm : Form {
	internal System.Windows.Forms.Button     okButton ;
	internal System.Windows.Forms.TextBox    secondCodeBox ;
	internal System.Windows.Forms.TextBox    firstCodeBox ;
	internal System.Windows.Forms.ToolTip    toolTip ;
	internal System.Windows.Forms.Button     helpButton ;
	internal System.Windows.Forms.Button     cancelButton ;
	internal System.Windows.Forms.TextBox    secondValueBox ;
	internal System.Windows.Forms.TextBox    firstValueBox ;
	internal System.Windows.Forms.TextBox    organizationBox ;
	internal System.Windows.Forms.TextBox    nameBox ;
	internal System.Windows.Forms.Label      secondCodeLabel ;
	internal System.Windows.Forms.Label      firstCodeLabel ;
	internal System.Windows.Forms.Label      secondValueLabel ;
	internal System.Windows.Forms.HelpProvider helpProvider ;
	internal System.Windows.Forms.Label      firstValueLabel ;
	internal System.Windows.Forms.Label      organizationLabel ;
	internal System.Windows.Forms.Label      nameLabel ;
	private System.ComponentModel.IContainer components ;


	internal ActivationForm() {
		InitializeComponent();
	}

	/// <summary>
	/// int.Parse throws on non-numeric text, so this relies on Load having already written an
	/// integer into the read-only firstValueBox.
	/// </summary>
	private void OnCancelClick(object sender, EventArgs e) {
		ProtectionGuard.ComputeCode(int.Parse(firstValueBox.Text), 0, 0, 0);
		Close();
	}

	private void OnHelpClick(object sender, EventArgs e) {
		System.Windows.Forms.Help.ShowHelp(this, WinFormSupport.HelpUrl, HelpNavigator.Topic, helpProvider.GetHelpKeyword(this));
	}

	/// <summary>
	/// Selects all of the text so that typing replaces it. It is wired to the name, organization
	/// and both code boxes.
	/// </summary>
	private void OnTextBoxEnter(object sender, EventArgs e) {
		TextBox   textBox = (System.Windows.Forms.TextBox)sender;
		textBox.SelectionStart = 0;
		textBox.SelectionLength = textBox.Text.Length;
	}

	/// <summary>
	/// Returns false at once if the state is already verified. Otherwise, between slocker's Enter
	/// and Exit, it tries the stored registration first and license activation second. It marks the
	/// state verified only when neither attempt activates.
	/// </summary>
	private bool UpdateActivation(short mode) {
		bool   activated = false;
		if (ProtectionGuard.GetVerified()) {
			activated = false;
		}
		else {
		       slocker.Instance().Enter();
			if (ProtectionGuard.ValidateRegistration(false)) {
				activated = ProtectionGuard.IsStateActive();
			}
			else if (ProtectionGuard.ActivateLicense()) {
				activated = ProtectionGuard.IsActivated();
			}
		       slocker.Instance().Exit();
			if (! activated) {
				ProtectionGuard.SetVerifiedState(true);
			}
		}
		return activated;
	}

	protected override void Dispose(bool disposing) {
		if (disposing && components != null) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// The OK handler cuts the name and organization to 50 characters before saving them. Any text
	/// that does not parse becomes 0. Only a ComputeCode result of 1 counts as valid, and with both
	/// code boxes empty it always reports invalid codes.
	/// </summary>
	private void InitializeComponent() {
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActivationForm));
		this.okButton = new System.Windows.Forms.Button();
		this.secondCodeBox = new System.Windows.Forms.TextBox();
		this.firstCodeBox = new System.Windows.Forms.TextBox();
		this.toolTip = new System.Windows.Forms.ToolTip(this.components);
		this.helpButton = new System.Windows.Forms.Button();
		this.cancelButton = new System.Windows.Forms.Button();
		this.secondValueBox = new System.Windows.Forms.TextBox();
		this.firstValueBox = new System.Windows.Forms.TextBox();
		this.organizationBox = new System.Windows.Forms.TextBox();
		this.nameBox = new System.Windows.Forms.TextBox();
		this.secondCodeLabel = new System.Windows.Forms.Label();
		this.firstCodeLabel = new System.Windows.Forms.Label();
		this.secondValueLabel = new System.Windows.Forms.Label();
		this.helpProvider = new System.Windows.Forms.HelpProvider();
		this.firstValueLabel = new System.Windows.Forms.Label();
		this.organizationLabel = new System.Windows.Forms.Label();
		this.nameLabel = new System.Windows.Forms.Label();
		this.SuspendLayout();
		// 
		// okButton
		// 
		this.okButton.BackColor = System.Drawing.SystemColors.Control;
		this.okButton.Cursor = System.Windows.Forms.Cursors.Default;
		this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.okButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.okButton.ForeColor = System.Drawing.SystemColors.ControlText;
		this.okButton.Location = new System.Drawing.Point(264, 76);
		this.okButton.Name = ResourceStrings.GetString(-782348493);
		this.okButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.okButton.Size = new System.Drawing.Size(74, 24);
		this.okButton.TabIndex = 0;
		this.okButton.Text = ResourceStrings.GetString(-782348473);
		this.okButton.UseVisualStyleBackColor = false;
		this.okButton.Click += new System.EventHandler((sender , e) => {
			okButton.Enabled = false;
			cancelButton.Enabled = false;
			this.Cursor = Cursors.WaitCursor;
			Thread.Sleep(250);
			if (nameBox.Text.Length > 50) {
				nameBox.Text = nameBox.Text.Substring(0,50);
			}
			if (organizationBox.Text.Length > 50) {
				organizationBox.Text = organizationBox.Text.Substring(0,50);
			}
			ProtectionGuard.SaveRegistrationName(nameBox.Text, organizationBox.Text);
			short   result;
			if (string.IsNullOrEmpty(firstCodeBox.Text) && string.IsNullOrEmpty(secondCodeBox.Text)) {
				int   value;
				if (! int.TryParse(firstValueBox.Text, out value)) {
					value = 0;
				}
				ProtectionGuard.ComputeCode(value, 0, 0, 0);
				result = 0;
			}
			else {
				int   firstValue;
				if (! int.TryParse(firstValueBox.Text, out firstValue)) {
					firstValue = 0;
				}
				int   secondValue;
				if (! int.TryParse(secondValueBox.Text, out secondValue)) {
					secondValue = 0;
				}
				int   firstCode;
				if (! int.TryParse(firstCodeBox.Text, out firstCode)) {
					firstCode = 0;
				}
				int   secondCode;
				if (! int.TryParse(secondCodeBox.Text, out secondCode)) {
					secondCode = 0;
				}
				result = ProtectionGuard.ComputeCode(firstValue, secondValue, firstCode, secondCode);
				ProtectionGuard.ComputeCode(0, 0, 0, 0);
			}
			this.Cursor = Cursors.Default;
			if (result == 1) {
				ErrorHandler.HandleMessage(Messages.M_VALID_CODES);
				ProtectionGuard.SetVerified(false);
			}
			else {
				ErrorHandler.HandleError(Error.E_INVALID_CODES);
			}
			UpdateActivation(0);
			Close();});
		// 
		// secondCodeBox
		// 
		this.secondCodeBox.AcceptsReturn = true;
		this.secondCodeBox.BackColor = System.Drawing.SystemColors.Window;
		this.secondCodeBox.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.secondCodeBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.secondCodeBox.ForeColor = System.Drawing.SystemColors.WindowText;
		this.secondCodeBox.Location = new System.Drawing.Point(112, 144);
		this.secondCodeBox.MaxLength = 0;
		this.secondCodeBox.Name = ResourceStrings.GetString(-782336249);
		this.secondCodeBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.secondCodeBox.Size = new System.Drawing.Size(109, 20);
		this.secondCodeBox.TabIndex = 8;
		this.secondCodeBox.Enter += new System.EventHandler(this.OnTextBoxEnter);

		this.firstCodeBox.AcceptsReturn = true;
		this.firstCodeBox.BackColor = System.Drawing.SystemColors.Window;
		this.firstCodeBox.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.firstCodeBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.firstCodeBox.ForeColor = System.Drawing.SystemColors.WindowText;
		this.firstCodeBox.Location = new System.Drawing.Point(112, 120);
		this.firstCodeBox.MaxLength = 0;
		this.firstCodeBox.Name = ResourceStrings.GetString(-782336247);
		this.firstCodeBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.firstCodeBox.Size = new System.Drawing.Size(109, 20);
		this.firstCodeBox.TabIndex = 7;
		this.firstCodeBox.Enter += new System.EventHandler(this.OnTextBoxEnter);

		this.helpButton.BackColor = System.Drawing.SystemColors.Control;
		this.helpButton.Cursor = System.Windows.Forms.Cursors.Default;
		this.helpButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.helpButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.helpButton.ForeColor = System.Drawing.SystemColors.ControlText;
		this.helpButton.Location = new System.Drawing.Point(264, 140);
		this.helpButton.Name = ResourceStrings.GetString(-782349004);
		this.helpButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.helpButton.Size = new System.Drawing.Size(74, 24);
		this.helpButton.TabIndex = 2;
		this.helpButton.Text = ResourceStrings.GetString(-782348986);
		this.helpButton.UseVisualStyleBackColor = false;
		this.helpButton.Click += new System.EventHandler(this.OnHelpClick);
		// 
		// cancelButton
		// 
		this.cancelButton.BackColor = System.Drawing.SystemColors.Control;
		this.cancelButton.Cursor = System.Windows.Forms.Cursors.Default;
		this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.cancelButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.cancelButton.ForeColor = System.Drawing.SystemColors.ControlText;
		this.cancelButton.Location = new System.Drawing.Point(264, 108);
		this.cancelButton.Name = ResourceStrings.GetString(-782348982);
		this.cancelButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.cancelButton.Size = new System.Drawing.Size(74, 24);
		this.cancelButton.TabIndex = 1;
		this.cancelButton.Text = ResourceStrings.GetString(-782348966);
		this.cancelButton.UseVisualStyleBackColor = false;
		this.cancelButton.Click += new System.EventHandler(this.OnCancelClick);

		this.secondValueBox.AcceptsReturn = true;
		this.secondValueBox.BackColor = System.Drawing.SystemColors.Control;
		this.secondValueBox.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.secondValueBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.secondValueBox.ForeColor = System.Drawing.SystemColors.WindowText;
		this.secondValueBox.Location = new System.Drawing.Point(112, 88);
		this.secondValueBox.MaxLength = 0;
		this.secondValueBox.Name = ResourceStrings.GetString(-782336229);
		this.secondValueBox.ReadOnly = true;
		this.secondValueBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.secondValueBox.Size = new System.Drawing.Size(109, 20);
		this.secondValueBox.TabIndex = 6;

		this.firstValueBox.AcceptsReturn = true;
		this.firstValueBox.BackColor = System.Drawing.SystemColors.Control;
		this.firstValueBox.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.firstValueBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.firstValueBox.ForeColor = System.Drawing.SystemColors.WindowText;
		this.firstValueBox.Location = new System.Drawing.Point(112, 64);
		this.firstValueBox.MaxLength = 0;
		this.firstValueBox.Name = ResourceStrings.GetString(-782336214);
		this.firstValueBox.ReadOnly = true;
		this.firstValueBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.firstValueBox.Size = new System.Drawing.Size(109, 20);
		this.firstValueBox.TabIndex = 5;
		this.organizationBox.AcceptsReturn = true;
		this.organizationBox.BackColor = System.Drawing.SystemColors.Window;
		this.organizationBox.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.organizationBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.organizationBox.ForeColor = System.Drawing.SystemColors.WindowText;
		this.organizationBox.Location = new System.Drawing.Point(76, 32);
		this.organizationBox.MaxLength = 0;
		this.organizationBox.Name = ResourceStrings.GetString(-782336195);
		this.organizationBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.organizationBox.Size = new System.Drawing.Size(261, 20);
		this.organizationBox.TabIndex = 4;
		this.organizationBox.Enter += new System.EventHandler(this.OnTextBoxEnter);

		this.nameBox.AcceptsReturn = true;
		this.nameBox.BackColor = System.Drawing.SystemColors.Window;
		this.nameBox.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.nameBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.nameBox.ForeColor = System.Drawing.SystemColors.WindowText;
		this.nameBox.Location = new System.Drawing.Point(76, 8);
		this.nameBox.MaxLength = 0;
		this.nameBox.Name = ResourceStrings.GetString(-782336182);
		this.nameBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.nameBox.Size = new System.Drawing.Size(261, 20);
		this.nameBox.TabIndex = 3;
		this.nameBox.Enter += new System.EventHandler(this.OnTextBoxEnter);

		this.secondCodeLabel.BackColor = System.Drawing.SystemColors.Control;
		this.secondCodeLabel.Cursor = System.Windows.Forms.Cursors.Default;
		this.secondCodeLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.secondCodeLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		this.secondCodeLabel.Location = new System.Drawing.Point(8, 148);
		this.secondCodeLabel.Name = ResourceStrings.GetString(-782336164);
		this.secondCodeLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.secondCodeLabel.Size = new System.Drawing.Size(97, 13);
		this.secondCodeLabel.TabIndex = 29;
		this.secondCodeLabel.Text = ResourceStrings.GetString(-782336148);
		this.secondCodeLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;

		this.firstCodeLabel.BackColor = System.Drawing.SystemColors.Control;
		this.firstCodeLabel.Cursor = System.Windows.Forms.Cursors.Default;
		this.firstCodeLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.firstCodeLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		this.firstCodeLabel.Location = new System.Drawing.Point(8, 124);
		this.firstCodeLabel.Name = ResourceStrings.GetString(-782336131);
		this.firstCodeLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.firstCodeLabel.Size = new System.Drawing.Size(97, 13);
		this.firstCodeLabel.TabIndex = 28;
		this.firstCodeLabel.Text = ResourceStrings.GetString(-782336371);
		this.firstCodeLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;

		this.secondValueLabel.BackColor = System.Drawing.SystemColors.Control;
		this.secondValueLabel.Cursor = System.Windows.Forms.Cursors.Default;
		this.secondValueLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.secondValueLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		this.secondValueLabel.Location = new System.Drawing.Point(8, 92);
		this.secondValueLabel.Name = ResourceStrings.GetString(-782336358);
		this.secondValueLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.secondValueLabel.Size = new System.Drawing.Size(97, 13);
		this.secondValueLabel.TabIndex = 25;
		this.secondValueLabel.Text = ResourceStrings.GetString(-782336342);
		this.secondValueLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
		this.helpProvider.HelpNamespace = ResourceStrings.GetString(-782348361);

		this.firstValueLabel.BackColor = System.Drawing.SystemColors.Control;
		this.firstValueLabel.Cursor = System.Windows.Forms.Cursors.Default;
		this.firstValueLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.firstValueLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		this.firstValueLabel.Location = new System.Drawing.Point(8, 68);
		this.firstValueLabel.Name = ResourceStrings.GetString(-782336327);
		this.firstValueLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.firstValueLabel.Size = new System.Drawing.Size(97, 13);
		this.firstValueLabel.TabIndex = 24;
		this.firstValueLabel.Text = ResourceStrings.GetString(-782336311);
		this.firstValueLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;

		this.organizationLabel.BackColor = System.Drawing.SystemColors.Control;
		this.organizationLabel.Cursor = System.Windows.Forms.Cursors.Default;
		this.organizationLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.organizationLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		this.organizationLabel.Location = new System.Drawing.Point(8, 36);
		this.organizationLabel.Name = ResourceStrings.GetString(-782336284);
		this.organizationLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.organizationLabel.Size = new System.Drawing.Size(61, 13);
		this.organizationLabel.TabIndex = 23;
		this.organizationLabel.Text = ResourceStrings.GetString(-782336279);
		this.organizationLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;

		this.nameLabel.BackColor = System.Drawing.SystemColors.Control;
		this.nameLabel.Cursor = System.Windows.Forms.Cursors.Default;
		this.nameLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.nameLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		this.nameLabel.Location = new System.Drawing.Point(8, 12);
		this.nameLabel.Name = ResourceStrings.GetString(-782336264);
		this.nameLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.nameLabel.Size = new System.Drawing.Size(61, 13);
		this.nameLabel.TabIndex = 22;
		this.nameLabel.Text = ResourceStrings.GetString(-782336502);
		this.nameLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;

		this.AcceptButton = this.okButton;
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.CancelButton = this.cancelButton;
		this.ClientSize = new System.Drawing.Size(346, 172);
		this.Controls.Add(this.okButton);
		this.Controls.Add(this.secondCodeBox);
		this.Controls.Add(this.firstCodeBox);
		this.Controls.Add(this.helpButton);
		this.Controls.Add(this.cancelButton);
		this.Controls.Add(this.secondValueBox);
		this.Controls.Add(this.firstValueBox);
		this.Controls.Add(this.organizationBox);
		this.Controls.Add(this.nameBox);
		this.Controls.Add(this.secondCodeLabel);
		this.Controls.Add(this.firstCodeLabel);
		this.Controls.Add(this.secondValueLabel);
		this.Controls.Add(this.firstValueLabel);
		this.Controls.Add(this.organizationLabel);
		this.Controls.Add(this.nameLabel);
		this.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.helpProvider.SetHelpKeyword(this, ResourceStrings.GetString(-782336485));
		this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
		this.Icon = ((System.Drawing.Icon)(resources.GetObject(ResourceStrings.GetString(-782348694))));
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = ResourceStrings.GetString(-782336451);
		this.helpProvider.SetShowHelp(this, true);
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = ResourceStrings.GetString(-782336439);
		this.Load += new System.EventHandler((sender , e) => {
			string   userName = new string(' ', 64);
			string   organization = new string(' ', 64);
			ProtectionGuard.GetRegistrationName(userName, organization);
			nameBox.Text = userName.Trim();
			organizationBox.Text = organization.Trim();
			if (string.IsNullOrEmpty(nameBox.Text)) {
				nameBox.Text = Environment.UserName;
			}
			int   firstValue = 0;
			int   secondValue = 0;
			ProtectionGuard.GetVersionCodes(ref firstValue, ref secondValue);
			firstValueBox.Text = firstValue.ToString();
			secondValueBox.Text = secondValue.ToString();
			firstCodeBox.Text = string.Empty;
			secondCodeBox.Text = string.Empty;
		});
		this.ResumeLayout(false);
		this.PerformLayout();

	}
}
