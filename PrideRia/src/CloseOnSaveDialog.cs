/*
 * Dialog for choosing what happens on save: keep open, ask, or close. The choice is stored in the
 * integer setting CloseOnSave as 0, 1 or 2. Load copies the stored value into the radio buttons.
 * Both Yes and No save the selection before closing, and the buttons' DialogResult values tell the
 * caller which one was pressed.
 */
using System;
using System.Windows.Forms;

internal sealed class CloseOnSaveDialog : Form
{
    private System.ComponentModel.IContainer components;
    internal System.Windows.Forms.RadioButton CloseRadio;
    internal System.Windows.Forms.ToolTip HoverTips;
    internal System.Windows.Forms.RadioButton AskRadio;
    internal System.Windows.Forms.RadioButton KeepOpenRadio;
    internal System.Windows.Forms.Button NoButton;
    internal System.Windows.Forms.Button YesButton;
    internal System.Windows.Forms.HelpProvider HelpHints;
    internal System.Windows.Forms.Button HelpLinkButton;
    internal System.Windows.Forms.Label MessageLabel;

    internal CloseOnSaveDialog()
    {
        this.InitializeComponent();
    }

    /// <summary>
    /// Any value other than 0, 1 or 2 leaves the designer default, with CloseRadio checked.
    /// </summary>
    private void CloseOnSaveDialog_Load(object sender, System.EventArgs e)
    {
        switch (PrideRia.App.Settings.Settings.Instance().CloseOnSave)
        {
            default:
            {
                return;
            }
            case 0:
            {
                this.KeepOpenRadio.Checked = true;
                return;
            }
            case 1:
            {
                this.AskRadio.Checked = true;
                return;
            }
            case 2:
            {
                this.CloseRadio.Checked = true;
                return;
            }
        }
    }

    /// <summary>
    /// YesButton and NoButton do the same work here; only the DialogResult each sets differs.
    /// </summary>
    private void YesButton_Click(object sender, System.EventArgs e)
    {
        this.SaveSelection();
        base.Close();
    }
    /// <summary>
    /// Escape also runs this handler because NoButton is the CancelButton, so the selection is
    /// saved then too.
    /// </summary>
    private void NoButton_Click(object sender, System.EventArgs e)
    {
        this.SaveSelection();
        base.Close();
    }
    private void HelpLinkButton_Click(object sender, System.EventArgs e)
    {
        System.Windows.Forms.Help.ShowHelp(this, PrideRia.Services.WinFormSupport.HelpUrl, System.Windows.Forms.HelpNavigator.Topic, this.HelpHints.GetHelpKeyword(this));
    }
    /// <summary>
    /// The mapping is Close to 2 and KeepOpen to 0; anything else, including Ask, becomes 1.
    /// </summary>
    private void SaveSelection()
    {
        if (!this.CloseRadio.Checked)
        {
            if (this.KeepOpenRadio.Checked)
            {
                PrideRia.App.Settings.Settings.Instance().CloseOnSave = 0;
                return;
            }
            PrideRia.App.Settings.Settings.Instance().CloseOnSave = 1;
            return;
        }
        PrideRia.App.Settings.Settings.Instance().CloseOnSave = 2;
    }
    /// <summary>
    /// Disposing the components container also disposes the tooltip created with it.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }
    /// <summary>
    /// Enter maps to YesButton and Escape to NoButton through AcceptButton and CancelButton. The
    /// help keyword set on the form is what HelpLinkButton_Click looks up.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager component = new System.ComponentModel.ComponentResourceManager(typeof(CloseOnSaveDialog));
        this.CloseRadio = new System.Windows.Forms.RadioButton();
        this.HoverTips = new System.Windows.Forms.ToolTip(this.components);
        this.AskRadio = new System.Windows.Forms.RadioButton();
        this.KeepOpenRadio = new System.Windows.Forms.RadioButton();
        this.NoButton = new System.Windows.Forms.Button();
        this.YesButton = new System.Windows.Forms.Button();
        this.HelpHints = new System.Windows.Forms.HelpProvider();
        this.HelpLinkButton = new System.Windows.Forms.Button();
        this.MessageLabel = new System.Windows.Forms.Label();
        base.SuspendLayout();
        this.CloseRadio.BackColor = System.Drawing.SystemColors.Control;
        this.CloseRadio.Checked = true;
        this.CloseRadio.Cursor = System.Windows.Forms.Cursors.Default;
        this.CloseRadio.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        this.CloseRadio.ForeColor = System.Drawing.SystemColors.ControlText;
        this.CloseRadio.Location = new System.Drawing.Point(172, 46);
        this.CloseRadio.Name = ResourceStrings.GetString(-782330119);
        this.CloseRadio.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.CloseRadio.Size = new System.Drawing.Size(65, 21);
        this.CloseRadio.TabIndex = 2;
        this.CloseRadio.TabStop = true;
        this.CloseRadio.Text = ResourceStrings.GetString(-782330345);
        this.CloseRadio.UseVisualStyleBackColor = false;
        this.AskRadio.BackColor = System.Drawing.SystemColors.Control;
        this.AskRadio.Cursor = System.Windows.Forms.Cursors.Default;
        this.AskRadio.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        this.AskRadio.ForeColor = System.Drawing.SystemColors.ControlText;
        this.AskRadio.Location = new System.Drawing.Point(172, 26);
        this.AskRadio.Name = ResourceStrings.GetString(-782330474);
        this.AskRadio.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.AskRadio.Size = new System.Drawing.Size(65, 21);
        this.AskRadio.TabIndex = 1;
        this.AskRadio.TabStop = true;
        this.AskRadio.Text = ResourceStrings.GetString(-782321481);
        this.AskRadio.UseVisualStyleBackColor = false;
        this.KeepOpenRadio.BackColor = System.Drawing.SystemColors.Control;
        this.KeepOpenRadio.Cursor = System.Windows.Forms.Cursors.Default;
        this.KeepOpenRadio.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        this.KeepOpenRadio.ForeColor = System.Drawing.SystemColors.ControlText;
        this.KeepOpenRadio.Location = new System.Drawing.Point(172, 6);
        this.KeepOpenRadio.Name = ResourceStrings.GetString(-782330441);
        this.KeepOpenRadio.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.KeepOpenRadio.Size = new System.Drawing.Size(63, 21);
        this.KeepOpenRadio.TabIndex = 0;
        this.KeepOpenRadio.TabStop = true;
        this.KeepOpenRadio.Text = ResourceStrings.GetString(-782330432);
        this.KeepOpenRadio.UseVisualStyleBackColor = false;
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
        this.NoButton.UseVisualStyleBackColor = false;
        this.NoButton.Click += new System.EventHandler(this.NoButton_Click);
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
        this.HelpLinkButton.Click += new System.EventHandler(this.HelpLinkButton_Click);
        this.MessageLabel.BackColor = System.Drawing.SystemColors.Control;
        this.MessageLabel.Cursor = System.Windows.Forms.Cursors.Default;
        this.MessageLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        this.MessageLabel.ForeColor = System.Drawing.SystemColors.ControlText;
        this.MessageLabel.Location = new System.Drawing.Point(6, 26);
        this.MessageLabel.Name = ResourceStrings.GetString(-782350351);
        this.MessageLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.MessageLabel.Size = new System.Drawing.Size(165, 17);
        this.MessageLabel.TabIndex = 13;
        this.MessageLabel.Text = ResourceStrings.GetString(-782321480);
        this.MessageLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        base.AcceptButton = this.YesButton;
        base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 14f);
        base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        base.CancelButton = this.NoButton;
        base.ClientSize = new System.Drawing.Size(247, 104);
        base.Controls.Add(this.CloseRadio);
        base.Controls.Add(this.AskRadio);
        base.Controls.Add(this.KeepOpenRadio);
        base.Controls.Add(this.NoButton);
        base.Controls.Add(this.YesButton);
        base.Controls.Add(this.HelpLinkButton);
        base.Controls.Add(this.MessageLabel);
        base.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.HelpHints.SetHelpKeyword(this, ResourceStrings.GetString(-782321443));
        this.HelpHints.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
        base.Icon = (System.Drawing.Icon)component.GetObject(ResourceStrings.GetString(-782348694));
        base.MaximizeBox = false;
        base.MinimizeBox = false;
        base.Name = ResourceStrings.GetString(-782321413);
        this.HelpHints.SetShowHelp(this, true);
        base.ShowInTaskbar = false;
        base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = ResourceStrings.GetString(-782346635);
        base.Load += new System.EventHandler(this.CloseOnSaveDialog_Load);
        base.ResumeLayout(false);
    }
}
