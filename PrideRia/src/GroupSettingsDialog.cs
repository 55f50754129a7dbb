/*
 * Modal dialog that edits a group's name, two colours and visibility. The group passed to the
 * constructor is copied into the controls when the form is first shown. OK writes the edited
 * values back to the group and stores the name and both colours in application settings. Cancel
 * closes without touching the group. Each colour button holds its colour in its own BackColor,
 * which a colour picker updates and OK reads.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PrideRia.App.Project;
using PrideRia.App.Settings;
using PrideRia.Services;

internal sealed class GroupSettingsDialog : Form
{
    private clsGroup _group;
    private IContainer components;
    public Button okButton;
    public Button cancelButton;
    public Button helpButton;
    internal GroupBox colorGroup;
    public Label redLabel;
    public Label blueLabel;
    public TextBox nameTextBox;
    public CheckBox visibleCheckBox;
    public Label nameLabel;
    internal HelpProvider helpProvider;
    internal Button redColorButton;
    internal Button blueColorButton;

    /// <summary>
    ///     Constructor
    /// </summary>
#pragma warning disable 693
    internal GroupSettingsDialog(clsGroup p_group)
#pragma warning restore 693
    {
        // A null group is tolerated when the form is shown: the controls then keep their designer
        // defaults.
        _group = p_group;
        InitializeComponent();
    }

    /// <summary>
    ///     Handles okButton.Click event
    /// </summary>
    private void OKButton_Click(object p_sender, EventArgs p_event_args)
    {
        try
        {
            // Colour index 0 belongs to the blue button and index 1 to the red one, the same
            // mapping OnFormShown uses to load them.
            _group.Name = nameTextBox.Text.Trim();
            _group.SetColor(0, blueColorButton.BackColor);
            _group.SetColor(1, redColorButton.BackColor);
            _group.Visible = visibleCheckBox.Checked;

            // The key is a resource prefix, the group ID and a backslash, so group 3's name goes
            // under prefix + "3\Name". Colours are stored as OLE colour integers. Visibility is
            // set on the group only and is not written to settings here.
            string l_key = ResourceStrings.GetString(-782355069) + _group.ID + "\\";
            Settings.Instance().WriteSetting(l_key + "Name", _group.Name);
            Settings.Instance().WriteSetting(l_key + "Color1", ColorTranslator.ToOle(blueColorButton.BackColor));
            Settings.Instance().WriteSetting(l_key + "Color2", ColorTranslator.ToOle(redColorButton.BackColor));
        }
        catch (Exception l_exception)
        {
            ExceptionHandler.HandleException(l_exception);
        }
        finally
        {
            // This runs whether or not saving threw, so the caller gets OK in both cases.
            DialogResult = DialogResult.OK;
            Close();
        }
    }

    /// <summary>
    ///     Handles cancelButton.Click event
    /// </summary>
    private void CancelButton_Click(object p_sender, EventArgs p_event_args)
    {
        DialogResult = DialogResult.Cancel;
        Close();
    }

    /// <summary>
    ///     Handles helpButton.Click event
    /// </summary>
    private void HelpButton_Click(object p_sender, EventArgs p_event_args)
    {
        string l_helpUrl = WinFormSupport.HelpUrl;
        // The topic comes from the form's help keyword set during initialisation, but the file
        // comes from WinFormSupport.HelpUrl.
        Help.ShowHelp(this, l_helpUrl, HelpNavigator.Topic, helpProvider.GetHelpKeyword(this));
    }

    /// <summary>
    ///     Handles Colour Button.Click events
    /// </summary>
    private void ColourButton_Click(object p_sender, EventArgs p_event_args)
    {
        try
        {
            // Both colour buttons share this handler. The sender's BackColor is the only place the
            // chosen colour lives until OK is pressed.
            var l_sourceButton = (Button) p_sender;
            l_sourceButton.BackColor = WinFormSupport.ShowColorDialog(l_sourceButton.BackColor);
        }
        catch (Exception l_exception)
        {
            ExceptionHandler.HandleException(l_exception);
        }
    }

    /// <summary>
    ///     Handles nameTextBox.Enter event to mark all text
    /// </summary>
    private void OnColorClicked(object p_sender, EventArgs p_event_args) { nameTextBox.SelectAll(); }

    /// <summary>
    ///     Handles Form.Shown event
    /// </summary>
    private void OnFormShown(object p_sender, EventArgs p_event_args)
    {
        try
        {
            // The Shown event runs after InitializeComponent, so group values replace the
            // placeholder text and the red and blue defaults.
            if (_group == null) { return; }

            nameTextBox.Text = _group.Name;
            blueColorButton.BackColor = _group.GetColor(0);
            redColorButton.BackColor = _group.GetColor(1);
            visibleCheckBox.Checked = _group.Visible;
        }
        catch (Exception l_exception)
        {
            ExceptionHandler.HandleException(l_exception);
        }
    }

    protected override void Dispose(bool p_disposing)
    {
        if (p_disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(p_disposing);
    }

    private void InitializeComponent()
    {
        var resources = new ComponentResourceManager(typeof(GroupSettingsDialog));
        okButton = new Button();
        cancelButton = new Button();
        helpButton = new Button();
        colorGroup = new GroupBox();
        redColorButton = new Button();
        blueColorButton = new Button();
        redLabel = new Label();
        blueLabel = new Label();
        nameTextBox = new TextBox();
        visibleCheckBox = new CheckBox();
        nameLabel = new Label();
        helpProvider = new HelpProvider();
        colorGroup.SuspendLayout();
        SuspendLayout();
        //
        // okButton
        //
        okButton.BackColor = SystemColors.Control;
        okButton.Cursor = Cursors.Default;
        okButton.FlatStyle = FlatStyle.System;
        okButton.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        okButton.ForeColor = SystemColors.ControlText;
        okButton.Location = new Point(15, 100);
        okButton.Name = ResourceStrings.GetString(-782348493);
        okButton.RightToLeft = RightToLeft.No;
        okButton.Size = new Size(74, 24);
        okButton.TabIndex = 3;
        okButton.Text = ResourceStrings.GetString(-782348473);
        okButton.UseVisualStyleBackColor = false;
        okButton.Click += OKButton_Click;
        //
        // cancelButton
        //
        cancelButton.BackColor = SystemColors.Control;
        cancelButton.Cursor = Cursors.Default;
        cancelButton.DialogResult = DialogResult.Cancel;
        cancelButton.FlatStyle = FlatStyle.System;
        cancelButton.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        cancelButton.ForeColor = SystemColors.ControlText;
        cancelButton.Location = new Point(95, 100);
        cancelButton.Name = ResourceStrings.GetString(-782348982);
        cancelButton.RightToLeft = RightToLeft.No;
        cancelButton.Size = new Size(74, 24);
        cancelButton.TabIndex = 4;
        cancelButton.Text = ResourceStrings.GetString(-782348966);
        cancelButton.UseVisualStyleBackColor = false;
        cancelButton.Click += CancelButton_Click;
        //
        // helpButton
        //
        helpButton.BackColor = SystemColors.Control;
        helpButton.Cursor = Cursors.Default;
        helpButton.FlatStyle = FlatStyle.System;
        helpButton.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        helpButton.ForeColor = SystemColors.ControlText;
        helpButton.Location = new Point(175, 100);
        helpButton.Name = ResourceStrings.GetString(-782349004);
        helpButton.RightToLeft = RightToLeft.No;
        helpButton.Size = new Size(74, 24);
        helpButton.TabIndex = 5;
        helpButton.Text = ResourceStrings.GetString(-782348986);
        helpButton.UseVisualStyleBackColor = false;
        helpButton.Click += HelpButton_Click;
        //
        // colorGroup
        //
        colorGroup.Controls.Add(redColorButton);
        colorGroup.Controls.Add(blueColorButton);
        colorGroup.Controls.Add(redLabel);
        colorGroup.Controls.Add(blueLabel);
        colorGroup.Location = new Point(140, 9);
        colorGroup.Name = ResourceStrings.GetString(-782355347);
        colorGroup.Size = new Size(109, 71);
        colorGroup.TabIndex = 2;
        colorGroup.TabStop = false;
        colorGroup.Text = ResourceStrings.GetString(-782341014);
        //
        // redColorButton
        //
        redColorButton.BackColor = Color.Red;
        redColorButton.Location = new Point(59, 38);
        redColorButton.Name = ResourceStrings.GetString(-782355331);
        redColorButton.Size = new Size(41, 21);
        redColorButton.TabIndex = 1;
        redColorButton.UseVisualStyleBackColor = false;
        redColorButton.Click += ColourButton_Click;
        //
        // blueColorButton
        //
        blueColorButton.BackColor = Color.Blue;
        blueColorButton.Location = new Point(12, 38);
        blueColorButton.Name = ResourceStrings.GetString(-782355571);
        blueColorButton.Size = new Size(41, 21);
        blueColorButton.TabIndex = 0;
        blueColorButton.UseVisualStyleBackColor = false;
        blueColorButton.Click += ColourButton_Click;
        //
        // redLabel
        //
        redLabel.BackColor = SystemColors.Control;
        redLabel.Cursor = Cursors.Default;
        redLabel.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        redLabel.ForeColor = SystemColors.ControlText;
        redLabel.Location = new Point(56, 22);
        redLabel.Name = ResourceStrings.GetString(-782360923);
        redLabel.RightToLeft = RightToLeft.No;
        redLabel.Size = new Size(41, 13);
        redLabel.TabIndex = 1;
        redLabel.Text = ResourceStrings.GetString(-782353553);
        redLabel.TextAlign = ContentAlignment.TopCenter;
        //
        // blueLabel
        //
        blueLabel.BackColor = SystemColors.Control;
        blueLabel.Cursor = Cursors.Default;
        blueLabel.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        blueLabel.ForeColor = SystemColors.ControlText;
        blueLabel.Location = new Point(9, 22);
        blueLabel.Name = ResourceStrings.GetString(-782352690);
        blueLabel.RightToLeft = RightToLeft.No;
        blueLabel.Size = new Size(41, 13);
        blueLabel.TabIndex = 0;
        blueLabel.Text = ResourceStrings.GetString(-782353785);
        blueLabel.TextAlign = ContentAlignment.TopCenter;
        //
        // nameTextBox
        //
        nameTextBox.AcceptsReturn = true;
        nameTextBox.BackColor = SystemColors.Window;
        nameTextBox.Cursor = Cursors.IBeam;
        nameTextBox.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        nameTextBox.ForeColor = SystemColors.WindowText;
        nameTextBox.Location = new Point(15, 25);
        nameTextBox.MaxLength = 0;
        nameTextBox.Name = ResourceStrings.GetString(-782336182);
        nameTextBox.RightToLeft = RightToLeft.No;
        nameTextBox.Size = new Size(119, 20);
        nameTextBox.TabIndex = 0;
        nameTextBox.Text = ResourceStrings.GetString(-782355555);
        nameTextBox.Enter += OnColorClicked;
        //
        // visibleCheckBox
        //
        visibleCheckBox.BackColor = SystemColors.Control;
        visibleCheckBox.Cursor = Cursors.Default;
        visibleCheckBox.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        visibleCheckBox.ForeColor = SystemColors.ControlText;
        visibleCheckBox.Location = new Point(15, 59);
        visibleCheckBox.Name = ResourceStrings.GetString(-782355537);
        visibleCheckBox.RightToLeft = RightToLeft.No;
        visibleCheckBox.Size = new Size(70, 21);
        visibleCheckBox.TabIndex = 1;
        visibleCheckBox.Text = ResourceStrings.GetString(-782355003);
        visibleCheckBox.UseVisualStyleBackColor = false;
        //
        // nameLabel
        //
        nameLabel.BackColor = SystemColors.Control;
        nameLabel.Cursor = Cursors.Default;
        nameLabel.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        nameLabel.ForeColor = SystemColors.ControlText;
        nameLabel.Location = new Point(12, 9);
        nameLabel.Name = ResourceStrings.GetString(-782352613);
        nameLabel.RightToLeft = RightToLeft.No;
        nameLabel.Size = new Size(58, 13);
        nameLabel.TabIndex = 3;
        nameLabel.Text = ResourceStrings.GetString(-782355524);
        nameLabel.TextAlign = ContentAlignment.MiddleLeft;
        //
        // helpProvider
        //
        helpProvider.HelpNamespace = ResourceStrings.GetString(-782348361);
        //
        // GroupSettingsDialog
        //
        AcceptButton = okButton;
        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        CancelButton = cancelButton;
        ClientSize = new Size(262, 137);
        Controls.Add(okButton);
        Controls.Add(cancelButton);
        Controls.Add(helpButton);
        Controls.Add(colorGroup);
        Controls.Add(nameTextBox);
        Controls.Add(visibleCheckBox);
        Controls.Add(nameLabel);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        helpProvider.SetHelpKeyword(this, ResourceStrings.GetString(-782355520));
        helpProvider.SetHelpNavigator(this, HelpNavigator.Topic);
        Icon = (Icon) resources.GetObject(ResourceStrings.GetString(-782348694));
        MaximizeBox = false;
        MinimizeBox = false;
        Name = ResourceStrings.GetString(-782355474);
        helpProvider.SetShowHelp(this, true);
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = ResourceStrings.GetString(-782346338);
        Shown += OnFormShown;
        colorGroup.ResumeLayout(false);
        ResumeLayout(false);
        PerformLayout();
    }
}
