/// <summary>
/// Dialog that shows a caption and message given by the caller, with Yes, No and Help buttons. The
/// constructor keeps both strings in fields, and they are applied to the title and label on Load
/// and again on Shown, replacing the designer placeholder text. Yes and No set their DialogResult
/// and close the form. The buttons are anchored bottom-right and AutoSize is on, so the form can
/// grow.
/// </summary>
internal sealed class MessageDialog : System.Windows.Forms.Form
{
    private string message;

    private string caption;
    private System.ComponentModel.IContainer components;

    internal System.Windows.Forms.ToolTip HoverTips;

    internal System.Windows.Forms.Button NoButton;

    internal System.Windows.Forms.Button YesButton;
    internal System.Windows.Forms.HelpProvider HelpHints;

    internal System.Windows.Forms.Button HelpLinkButton;

    internal System.Windows.Forms.Label MessageLabel;
    /// <summary>
    /// The strings are stored before InitializeComponent, but they are not applied until Load.
    /// </summary>
    internal MessageDialog(string caption, string message)
    {
        this.message = message;
        this.caption = caption;
        this.InitializeComponent();
    }
    /// <summary>
    /// Refresh repaints the form after the new title and text are assigned.
    /// </summary>
    private void MessageDialog_Load(object sender, System.EventArgs e)
    {
        this.Text = this.caption;
        this.MessageLabel.Text = this.message;
        base.Refresh();
    }
    private void MessageDialog_Shown(object sender, System.EventArgs e)
    {
        this.Text = this.caption;
        this.MessageLabel.Text = this.message;
    }
    private void YesButton_Click(object sender, System.EventArgs e)
    {
        base.Close();
    }
    private void NoButton_Click(object sender, System.EventArgs e)
    {
        base.Close();
    }
    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageDialog));
        this.HoverTips = new System.Windows.Forms.ToolTip(this.components);
        this.NoButton = new System.Windows.Forms.Button();
        this.YesButton = new System.Windows.Forms.Button();
        this.HelpHints = new System.Windows.Forms.HelpProvider();
        this.HelpLinkButton = new System.Windows.Forms.Button();
        this.MessageLabel = new System.Windows.Forms.Label();
        base.SuspendLayout();
        this.NoButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
        this.NoButton.BackColor = System.Drawing.SystemColors.Control;
        this.NoButton.Cursor = System.Windows.Forms.Cursors.Default;
        this.NoButton.DialogResult = System.Windows.Forms.DialogResult.No;
        this.NoButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.NoButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        this.NoButton.ForeColor = System.Drawing.SystemColors.ControlText;
        this.NoButton.Location = new System.Drawing.Point(86, 74);
        this.NoButton.Name = ResourceStrings.GetString(-782353369);
        this.NoButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.NoButton.Size = new System.Drawing.Size(74, 24);
        this.NoButton.TabIndex = 4;
        this.NoButton.Text = ResourceStrings.GetString(-782353365);
        this.NoButton.UseVisualStyleBackColor = true;
        this.NoButton.Click += new System.EventHandler(this.NoButton_Click);
        this.YesButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
        this.YesButton.BackColor = System.Drawing.SystemColors.Control;
        this.YesButton.Cursor = System.Windows.Forms.Cursors.Default;
        this.YesButton.DialogResult = System.Windows.Forms.DialogResult.Yes;
        this.YesButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.YesButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        this.YesButton.ForeColor = System.Drawing.SystemColors.ControlText;
        this.YesButton.Location = new System.Drawing.Point(6, 74);
        this.YesButton.Name = ResourceStrings.GetString(-782353359);
        this.YesButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.YesButton.Size = new System.Drawing.Size(74, 24);
        this.YesButton.TabIndex = 3;
        this.YesButton.Text = ResourceStrings.GetString(-782353342);
        this.YesButton.UseVisualStyleBackColor = false;
        this.YesButton.Click += new System.EventHandler(this.YesButton_Click);
        this.HelpHints.HelpNamespace = ResourceStrings.GetString(-782348361);
        this.HelpLinkButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
        this.HelpLinkButton.BackColor = System.Drawing.SystemColors.Control;
        this.HelpLinkButton.Cursor = System.Windows.Forms.Cursors.Default;
        this.HelpLinkButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.HelpLinkButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        this.HelpLinkButton.ForeColor = System.Drawing.SystemColors.ControlText;
        this.HelpLinkButton.Location = new System.Drawing.Point(166, 74);
        this.HelpLinkButton.Name = ResourceStrings.GetString(-782349004);
        this.HelpLinkButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.HelpLinkButton.Size = new System.Drawing.Size(74, 24);
        this.HelpLinkButton.TabIndex = 5;
        this.HelpLinkButton.Text = ResourceStrings.GetString(-782348986);
        this.HelpLinkButton.UseVisualStyleBackColor = false;
        this.HelpLinkButton.Click += new System.EventHandler(delegate (object sender, System.EventArgs e)
        {
            System.Windows.Forms.Help.ShowHelp(this, PrideRia.Services.WinFormSupport.HelpUrl, System.Windows.Forms.HelpNavigator.Topic, this.HelpHints.GetHelpKeyword(this));
        }
        );
        this.MessageLabel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
        this.MessageLabel.BackColor = System.Drawing.SystemColors.Control;
        this.MessageLabel.Cursor = System.Windows.Forms.Cursors.Default;
        this.MessageLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        this.MessageLabel.ForeColor = System.Drawing.SystemColors.ControlText;
        this.MessageLabel.Location = new System.Drawing.Point(6, 9);
        this.MessageLabel.Name = ResourceStrings.GetString(-782350351);
        this.MessageLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.MessageLabel.Size = new System.Drawing.Size(234, 62);
        this.MessageLabel.TabIndex = 13;
        this.MessageLabel.Text = ResourceStrings.GetString(-782353335);
        this.MessageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        base.AcceptButton = this.YesButton;
        base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 14f);
        base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        base.AutoSize = true;
        base.CancelButton = this.NoButton;
        base.ClientSize = new System.Drawing.Size(247, 104);
        base.Controls.Add(this.NoButton);
        base.Controls.Add(this.YesButton);
        base.Controls.Add(this.HelpLinkButton);
        base.Controls.Add(this.MessageLabel);
        base.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.HelpHints.SetHelpKeyword(this, ResourceStrings.GetString(-782353305));
        this.HelpHints.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
        base.Icon = (System.Drawing.Icon)resources.GetObject(ResourceStrings.GetString(-782348694));
        base.MaximizeBox = false;
        base.MinimizeBox = false;
        base.Name = ResourceStrings.GetString(-782353534);
        this.HelpHints.SetShowHelp(this, true);
        base.ShowInTaskbar = false;
        base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = ResourceStrings.GetString(-782349683);
        base.Load += new System.EventHandler(this.MessageDialog_Load);
        base.Shown += new System.EventHandler(this.MessageDialog_Shown);
        base.ResumeLayout(false);
    }
}
