using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using PrideRia.App.Generate;
using PrideRia.Services.UI;

internal sealed partial class SignalGeneratorForm : Form
{
    private IContainer components;

    internal Button helpButton;

    internal Button cancelButton;

    internal Button okButton;

    private GroupBox lengthGroupBox;

    private TextBox lengthTextBox;

    private RadioButton samplesRadioButton;

    private RadioButton secondsRadioButton;

    private GroupBox volumeGroupBox;

    private Label startVolumeLabel;

    private TextBox startVolumeTextBox;

    private RadioButton dbRadioButton;

    private RadioButton linearRadioButton;

    private CheckBox endVolumeCheckBox;

    private TextBox endVolumeTextBox;

    internal HelpProvider helpProvider;

    private ErrorProvider errorProvider;

    private TabControl tabControl;

    private TabPage signalTabPage;

    private Label endFrequencyLabel;

    private Label startFrequencyLabel;

    private ComboBox signalComboBox;

    private Panel sweepPanel;

    private RadioButton logSweepRadioButton;

    private RadioButton linSweepRadioButton;

    private Label endFrequencyUnitLabel;

    private TextBox endFrequencyTextBox;

    private Label startFrequencyUnitLabel;

    private TextBox startFrequencyTextBox;

    private TabPage stimulusTabPage;

    private ComboBox stimulusComboBox;

    private GroupBox orderGroupBox;

    private ComboBox orderComboBox;

    private CheckBox intermittentCheckBox;

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.components = new Container();
        ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(SignalGeneratorForm));
        this.helpButton = new Button();
        this.cancelButton = new Button();
        this.okButton = new Button();
        this.lengthGroupBox = new GroupBox();
        this.lengthTextBox = new TextBox();
        this.samplesRadioButton = new RadioButton();
        this.secondsRadioButton = new RadioButton();
        this.volumeGroupBox = new GroupBox();
        this.endVolumeCheckBox = new CheckBox();
        this.endVolumeTextBox = new TextBox();
        this.startVolumeLabel = new Label();
        this.startVolumeTextBox = new TextBox();
        this.dbRadioButton = new RadioButton();
        this.linearRadioButton = new RadioButton();
        this.helpProvider = new HelpProvider();
        this.errorProvider = new ErrorProvider(this.components);
        this.tabControl = new TabControl();
        this.signalTabPage = new TabPage();
        this.endFrequencyLabel = new Label();
        this.startFrequencyLabel = new Label();
        this.signalComboBox = new ComboBox();
        this.sweepPanel = new Panel();
        this.logSweepRadioButton = new RadioButton();
        this.linSweepRadioButton = new RadioButton();
        this.endFrequencyUnitLabel = new Label();
        this.endFrequencyTextBox = new TextBox();
        this.startFrequencyUnitLabel = new Label();
        this.startFrequencyTextBox = new TextBox();
        this.stimulusTabPage = new TabPage();
        this.intermittentCheckBox = new CheckBox();
        this.stimulusComboBox = new ComboBox();
        this.orderGroupBox = new GroupBox();
        this.orderComboBox = new ComboBox();
        this.lengthGroupBox.SuspendLayout();
        this.volumeGroupBox.SuspendLayout();
        ((ISupportInitialize)this.errorProvider).BeginInit();
        this.tabControl.SuspendLayout();
        this.signalTabPage.SuspendLayout();
        this.sweepPanel.SuspendLayout();
        this.stimulusTabPage.SuspendLayout();
        this.orderGroupBox.SuspendLayout();
        SuspendLayout();
        
        helpButton.Anchor = (AnchorStyles.Right | AnchorStyles.Bottom);
        helpButton.BackColor = SystemColors.Control;
        helpButton.Cursor = Cursors.Default;
        helpButton.FlatStyle = FlatStyle.System;
        helpButton.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        helpButton.ForeColor = SystemColors.ControlText;
        helpButton.Location = new Point(335, 237);
        helpButton.Name = ResourceStrings.GetString(-782349004);
        helpButton.RightToLeft = RightToLeft.No;
        helpButton.Size = new System.Drawing.Size(81, 25);
        helpButton.TabIndex = 2;
        helpButton.Text = ResourceStrings.GetString(-782348986);
        helpButton.UseVisualStyleBackColor = false;
        helpButton.Click += HelpButton_Click;
        
        cancelButton.Anchor = (AnchorStyles.Right | AnchorStyles.Bottom);
        cancelButton.BackColor = SystemColors.Control;
        cancelButton.Cursor = Cursors.Default;
        cancelButton.DialogResult = DialogResult.Cancel;
        cancelButton.FlatStyle = FlatStyle.System;
        cancelButton.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        cancelButton.ForeColor = SystemColors.ControlText;
        cancelButton.Location = new Point(245, 237);
        cancelButton.Name = ResourceStrings.GetString(-782348982);
        cancelButton.RightToLeft = RightToLeft.No;
        cancelButton.Size = new System.Drawing.Size(81, 25);
        cancelButton.TabIndex = 1;
        cancelButton.Text = ResourceStrings.GetString(-782348966);
        cancelButton.UseVisualStyleBackColor = false;

        okButton.Anchor = (AnchorStyles.Right | AnchorStyles.Bottom);
        okButton.BackColor = SystemColors.Control;
        okButton.Cursor = Cursors.Default;
        okButton.FlatStyle = FlatStyle.System;
        okButton.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        okButton.ForeColor = SystemColors.ControlText;
        okButton.Location = new Point(155, 237);
        okButton.Name = ResourceStrings.GetString(-782348493);
        okButton.RightToLeft = RightToLeft.No;
        okButton.Size = new System.Drawing.Size(81, 25);
        okButton.TabIndex = 0;
        okButton.Text = ResourceStrings.GetString(-782348473);
        okButton.UseVisualStyleBackColor = false;
        okButton.Click += OkButton_Click;
        
        lengthGroupBox.Anchor = (AnchorStyles.Right | AnchorStyles.Top);
        lengthGroupBox.Controls.Add(lengthTextBox);
        lengthGroupBox.Controls.Add(samplesRadioButton);
        lengthGroupBox.Controls.Add(secondsRadioButton);
        lengthGroupBox.Location = new Point(232, 12);
        lengthGroupBox.Name = ResourceStrings.GetString(-782343257);
        lengthGroupBox.Size = new System.Drawing.Size(182, 90);
        lengthGroupBox.TabIndex = 4;
        lengthGroupBox.TabStop = false;
        lengthGroupBox.Text = ResourceStrings.GetString(-782343247);

        lengthTextBox.Location = new Point(70, 52);
        lengthTextBox.Name = ResourceStrings.GetString(-782343230);
        lengthTextBox.Size = new System.Drawing.Size(91, 20);
        lengthTextBox.TabIndex = 2;
        lengthTextBox.Enter += TextBox_Enter;
        lengthTextBox.Validating += LengthTextBox_Validating;
        lengthTextBox.Validated += TextBox_Validated;

        samplesRadioButton.AutoSize = true;
        samplesRadioButton.Location = new Point(96, 26);
        samplesRadioButton.Name = ResourceStrings.GetString(-782343214);
        samplesRadioButton.Size = new System.Drawing.Size(65, 17);
        samplesRadioButton.TabIndex = 1;
        samplesRadioButton.Text = ResourceStrings.GetString(-782343197);
        samplesRadioButton.UseVisualStyleBackColor = true;
        samplesRadioButton.CheckedChanged += SamplesRadioButton_CheckedChanged;
        
        secondsRadioButton.AutoSize = true;
        secondsRadioButton.Checked = true;
        secondsRadioButton.Location = new Point(23, 26);
        secondsRadioButton.Name = ResourceStrings.GetString(-782343179);
        secondsRadioButton.Size = new System.Drawing.Size(67, 17);
        secondsRadioButton.TabIndex = 0;
        secondsRadioButton.TabStop = true;
        secondsRadioButton.Text = ResourceStrings.GetString(-782343417);
        secondsRadioButton.UseVisualStyleBackColor = true;
        secondsRadioButton.CheckedChanged += delegate(object sender, EventArgs e)
        {
            try
            {
                if (secondsRadioButton.Checked)
                {
                    controller.LengthInSamples = false;
                    UpdateControls();
                }
            }
            catch (Exception ex)
            {
                PrideRia.Services.ExceptionHandler.HandleException(ex);
            }
        };
        
        volumeGroupBox.Anchor = (AnchorStyles.Right | AnchorStyles.Top);
        volumeGroupBox.Controls.Add(endVolumeCheckBox);
        volumeGroupBox.Controls.Add(endVolumeTextBox);
        volumeGroupBox.Controls.Add(startVolumeLabel);
        volumeGroupBox.Controls.Add(startVolumeTextBox);
        volumeGroupBox.Controls.Add(dbRadioButton);
        volumeGroupBox.Controls.Add(linearRadioButton);
        volumeGroupBox.Location = new Point(232, 121);
        volumeGroupBox.Name = ResourceStrings.GetString(-782343415);
        volumeGroupBox.Size = new System.Drawing.Size(182, 106);
        volumeGroupBox.TabIndex = 5;
        volumeGroupBox.TabStop = false;
        volumeGroupBox.Text = ResourceStrings.GetString(-782343399);
        
        endVolumeCheckBox.AutoSize = true;
        endVolumeCheckBox.Location = new Point(19, 73);
        endVolumeCheckBox.Name = ResourceStrings.GetString(-782343382);
        endVolumeCheckBox.Size = new System.Drawing.Size(45, 17);
        endVolumeCheckBox.TabIndex = 3;
        endVolumeCheckBox.Text = ResourceStrings.GetString(-782349247);
        endVolumeCheckBox.UseVisualStyleBackColor = true;
        endVolumeCheckBox.CheckedChanged += delegate(object sender, EventArgs e)
        {
            try
            {
                controller.UseEndVolume = endVolumeCheckBox.Checked;
                endVolumeTextBox.Enabled = controller.UseEndVolume;
            }
            catch (Exception ex)
            {
                PrideRia.Services.ExceptionHandler.HandleException(ex);
            }
        };
        
        endVolumeTextBox.Enabled = false;
        endVolumeTextBox.Location = new Point(70, 71);
        endVolumeTextBox.Name = ResourceStrings.GetString(-782343366);
        endVolumeTextBox.Size = new System.Drawing.Size(91, 20);
        endVolumeTextBox.TabIndex = 4;
        endVolumeTextBox.Enter += TextBox_Enter;
        endVolumeTextBox.Validating += EndVolumeTextBox_Validating;
        endVolumeTextBox.Validated += TextBox_Validated;

        startVolumeLabel.AutoSize = true;
        startVolumeLabel.Location = new Point(33, 48);
        startVolumeLabel.Name = ResourceStrings.GetString(-782343350);
        startVolumeLabel.Size = new System.Drawing.Size(29, 13);
        startVolumeLabel.TabIndex = 5;
        startVolumeLabel.Text = ResourceStrings.GetString(-782349269);

        startVolumeTextBox.Location = new Point(70, 45);
        startVolumeTextBox.Name = ResourceStrings.GetString(-782343331);
        startVolumeTextBox.Size = new System.Drawing.Size(91, 20);
        startVolumeTextBox.TabIndex = 2;
        startVolumeTextBox.Enter += TextBox_Enter;
        startVolumeTextBox.Validating += delegate(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            float result;
            if (float.TryParse(startVolumeTextBox.Text, out result) && ((controller.LinearVolume && result >= 0f) || !controller.LinearVolume))
            {
                controller.StartVolume = result;
                e.Cancel = false;
            }

            if (e.Cancel)
            {
                errorProvider.SetError(startVolumeTextBox, Resources2.StringResource386());
            }
        };
        startVolumeTextBox.Validated += TextBox_Validated;

        dbRadioButton.AutoSize = true;
        dbRadioButton.Location = new Point(118, 20);
        dbRadioButton.Name = ResourceStrings.GetString(-782343317);
        dbRadioButton.Size = new System.Drawing.Size(43, 17);
        dbRadioButton.TabIndex = 1;
        dbRadioButton.Text = ResourceStrings.GetString(-782343301);
        dbRadioButton.UseVisualStyleBackColor = true;
        dbRadioButton.CheckedChanged += DbRadioButton_CheckedChanged;

        linearRadioButton.AutoSize = true;
        linearRadioButton.Checked = true;
        linearRadioButton.Location = new Point(70, 20);
        linearRadioButton.Name = ResourceStrings.GetString(-782343551);
        linearRadioButton.Size = new System.Drawing.Size(39, 17);
        linearRadioButton.TabIndex = 0;
        linearRadioButton.TabStop = true;
        linearRadioButton.Text = ResourceStrings.GetString(-782343535);
        linearRadioButton.UseVisualStyleBackColor = true;
        linearRadioButton.CheckedChanged += LinearRadioButton_CheckedChanged;

        helpProvider.HelpNamespace = ResourceStrings.GetString(-782344702);

        errorProvider.ContainerControl = this;

        tabControl.Controls.Add(signalTabPage);
        tabControl.Controls.Add(stimulusTabPage);
        tabControl.Location = new Point(12, 15);
        tabControl.Name = ResourceStrings.GetString(-782343513);
        tabControl.SelectedIndex = 0;
        tabControl.Size = new System.Drawing.Size(211, 212);
        tabControl.TabIndex = 6;
        tabControl.SelectedIndexChanged += TabControl_SelectedIndexChanged;
        
        signalTabPage.Controls.Add(endFrequencyLabel);
        signalTabPage.Controls.Add(startFrequencyLabel);
        signalTabPage.Controls.Add(signalComboBox);
        signalTabPage.Controls.Add(sweepPanel);
        signalTabPage.Controls.Add(endFrequencyUnitLabel);
        signalTabPage.Controls.Add(endFrequencyTextBox);
        signalTabPage.Controls.Add(startFrequencyUnitLabel);
        signalTabPage.Controls.Add(startFrequencyTextBox);
        signalTabPage.Location = new Point(4, 22);
        signalTabPage.Name = ResourceStrings.GetString(-782343497);
        signalTabPage.Padding = new Padding(3);
        signalTabPage.Size = new System.Drawing.Size(203, 186);
        signalTabPage.TabIndex = 0;
        signalTabPage.Text = ResourceStrings.GetString(-782343481);
        signalTabPage.UseVisualStyleBackColor = true;
        
        endFrequencyLabel.AutoSize = true;
        endFrequencyLabel.Location = new Point(32, 71);
        endFrequencyLabel.Name = ResourceStrings.GetString(-782343480);
        endFrequencyLabel.Size = new System.Drawing.Size(59, 13);
        endFrequencyLabel.TabIndex = 32;
        endFrequencyLabel.Text = ResourceStrings.GetString(-782343463);
        endFrequencyLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
        endFrequencyLabel.Visible = false;
        
        startFrequencyLabel.AutoSize = true;
        startFrequencyLabel.Location = new Point(32, 45);
        startFrequencyLabel.Name = ResourceStrings.GetString(-782343436);
        startFrequencyLabel.Size = new System.Drawing.Size(57, 13);
        startFrequencyLabel.TabIndex = 31;
        startFrequencyLabel.Text = ResourceStrings.GetString(-782341602);
        startFrequencyLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
        startFrequencyLabel.Visible = false;

        signalComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        signalComboBox.FormattingEnabled = true;
        signalComboBox.Location = new Point(22, 15);
        signalComboBox.Name = ResourceStrings.GetString(-782343677);
        signalComboBox.Size = new System.Drawing.Size(158, 21);
        signalComboBox.TabIndex = 30;
        signalComboBox.SelectedIndexChanged += delegate(object sender, EventArgs e)
        {
            ListItemEx<SignalType> listItemEx = (ListItemEx<SignalType>)signalComboBox.SelectedItem;
            controller.Signal = listItemEx.ItemData;
            switch (controller.Signal)
            {
                case SignalType.Sine:
                case SignalType.Sawtooth:
                case SignalType.Triangle:
                case SignalType.Block:
                    startFrequencyLabel.Visible = true;
                    startFrequencyUnitLabel.Visible = true;
                    endFrequencyLabel.Visible = false;
                    endFrequencyUnitLabel.Visible = false;
                    startFrequencyTextBox.Visible = true;
                    endFrequencyTextBox.Visible = false;
                    sweepPanel.Visible = false;
                    break;
                case SignalType.WhiteNoise:
                case SignalType.PinkNoise:
                case SignalType.Silence:
                case SignalType.Pulse:
                    startFrequencyLabel.Visible = false;
                    startFrequencyUnitLabel.Visible = false;
                    endFrequencyLabel.Visible = false;
                    endFrequencyUnitLabel.Visible = false;
                    startFrequencyTextBox.Visible = false;
                    endFrequencyTextBox.Visible = false;
                    sweepPanel.Visible = false;
                    break;
                case SignalType.Sweep:
                    startFrequencyLabel.Visible = true;
                    startFrequencyUnitLabel.Visible = true;
                    endFrequencyLabel.Visible = true;
                    endFrequencyUnitLabel.Visible = true;
                    startFrequencyTextBox.Visible = true;
                    endFrequencyTextBox.Visible = true;
                    sweepPanel.Visible = true;
                    break;
            }
        };
        
        sweepPanel.AutoSize = true;
        sweepPanel.Controls.Add(logSweepRadioButton);
        sweepPanel.Controls.Add(linSweepRadioButton);
        sweepPanel.Location = new Point(11, 94);
        sweepPanel.Name = ResourceStrings.GetString(-782343661);
        sweepPanel.Size = new System.Drawing.Size(180, 27);
        sweepPanel.TabIndex = 27;
        sweepPanel.Visible = false;
        
        logSweepRadioButton.AutoSize = true;
        logSweepRadioButton.Location = new Point(89, 5);
        logSweepRadioButton.Name = ResourceStrings.GetString(-782343646);
        logSweepRadioButton.Size = new System.Drawing.Size(80, 17);
        logSweepRadioButton.TabIndex = 1;
        logSweepRadioButton.Text = ResourceStrings.GetString(-782343629);
        logSweepRadioButton.UseVisualStyleBackColor = true;
        logSweepRadioButton.CheckedChanged += delegate
        {
            controller.LinSweep = !logSweepRadioButton.Checked;
        };

        linSweepRadioButton.AutoSize = true;
        linSweepRadioButton.Checked = true;
        linSweepRadioButton.Location = new Point(24, 5);
        linSweepRadioButton.Name = ResourceStrings.GetString(-782343615);
        linSweepRadioButton.Size = new System.Drawing.Size(54, 17);
        linSweepRadioButton.TabIndex = 0;
        linSweepRadioButton.TabStop = true;
        linSweepRadioButton.Text = ResourceStrings.GetString(-782349110);
        linSweepRadioButton.UseVisualStyleBackColor = true;
        linSweepRadioButton.CheckedChanged += LinSweepRadioButton_CheckedChanged;

        endFrequencyUnitLabel.AutoSize = true;
        endFrequencyUnitLabel.Location = new Point(160, 71);
        endFrequencyUnitLabel.Name = ResourceStrings.GetString(-782343586);
        endFrequencyUnitLabel.Size = new System.Drawing.Size(20, 13);
        endFrequencyUnitLabel.TabIndex = 29;
        endFrequencyUnitLabel.Text = ResourceStrings.GetString(-782343581);
        endFrequencyUnitLabel.Visible = false;

        endFrequencyTextBox.Location = new Point(95, 68);
        endFrequencyTextBox.Name = ResourceStrings.GetString(-782343576);
        endFrequencyTextBox.Size = new System.Drawing.Size(59, 20);
        endFrequencyTextBox.TabIndex = 25;
        endFrequencyTextBox.Visible = false;
        endFrequencyTextBox.Enter += TextBox_Enter;
        endFrequencyTextBox.Validating += delegate(object sender, CancelEventArgs e)
        {
            e.Cancel = true;

            float result;
            if (float.TryParse(endFrequencyTextBox.Text, out result) && result > 0)
            {
                controller.EndFrequency = result;
                e.Cancel = false;
            }

            if (e.Cancel)
            {
                errorProvider.SetError(endFrequencyTextBox, Resources2.StringResource387());
            }
        };
        endFrequencyTextBox.Validated += TextBox_Validated;

        startFrequencyUnitLabel.AutoSize = true;
        startFrequencyUnitLabel.Location = new Point(160, 45);
        startFrequencyUnitLabel.Name = ResourceStrings.GetString(-782343559);
        startFrequencyUnitLabel.Size = new System.Drawing.Size(20, 13);
        startFrequencyUnitLabel.TabIndex = 28;
        startFrequencyUnitLabel.Text = ResourceStrings.GetString(-782343581);
        startFrequencyUnitLabel.Visible = false;

        startFrequencyTextBox.Location = new Point(95, 42);
        startFrequencyTextBox.Name = ResourceStrings.GetString(-782343795);
        startFrequencyTextBox.Size = new System.Drawing.Size(59, 20);
        startFrequencyTextBox.TabIndex = 24;
        startFrequencyTextBox.Visible = false;
        startFrequencyTextBox.Enter += TextBox_Enter;
        startFrequencyTextBox.Validating += delegate(object sender, CancelEventArgs e)
        {
            e.Cancel = true;

            float result;
            if (float.TryParse(startFrequencyTextBox.Text, out result) && result > 0)
            {
                controller.StartFrequency = result;
                e.Cancel = false;
            }

            if (e.Cancel)
            {
                errorProvider.SetError(startFrequencyTextBox, Resources2.StringResource387());
            }
        };
        startFrequencyTextBox.Validated += TextBox_Validated;

        stimulusTabPage.Controls.Add(intermittentCheckBox);
        stimulusTabPage.Controls.Add(stimulusComboBox);
        stimulusTabPage.Location = new Point(4, 22);
        stimulusTabPage.Name = ResourceStrings.GetString(-782343784);
        stimulusTabPage.Padding = new Padding(3);
        stimulusTabPage.Size = new System.Drawing.Size(203, 186);
        stimulusTabPage.TabIndex = 1;
        stimulusTabPage.Text = ResourceStrings.GetString(-782343754);
        stimulusTabPage.UseVisualStyleBackColor = true;

        intermittentCheckBox.AutoSize = true;
        intermittentCheckBox.Location = new Point(22, 42);
        intermittentCheckBox.Name = ResourceStrings.GetString(-782343751);
        intermittentCheckBox.Size = new System.Drawing.Size(78, 17);
        intermittentCheckBox.TabIndex = 32;
        intermittentCheckBox.Text = ResourceStrings.GetString(-782343725);
        intermittentCheckBox.UseVisualStyleBackColor = true;
        intermittentCheckBox.CheckedChanged += IntermittentCheckBox_CheckedChanged;

        stimulusComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        stimulusComboBox.FormattingEnabled = true;
        stimulusComboBox.Location = new Point(22, 15);
        stimulusComboBox.Name = ResourceStrings.GetString(-782343698);
        stimulusComboBox.Size = new System.Drawing.Size(158, 21);
        stimulusComboBox.TabIndex = 31;
        stimulusComboBox.SelectedIndexChanged += StimulusComboBox_SelectedIndexChanged;

        orderGroupBox.Anchor = (AnchorStyles.Right | AnchorStyles.Top);
        orderGroupBox.Controls.Add(orderComboBox);
        orderGroupBox.Location = new Point(231, 11);
        orderGroupBox.Name = ResourceStrings.GetString(-782343684);
        orderGroupBox.Size = new System.Drawing.Size(182, 90);
        orderGroupBox.TabIndex = 8;
        orderGroupBox.TabStop = false;
        orderGroupBox.Text = ResourceStrings.GetString(-782343247);

        orderComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        orderComboBox.FormattingEnabled = true;
        orderComboBox.Location = new Point(12, 41);
        orderComboBox.Name = ResourceStrings.GetString(-782343916);
        orderComboBox.Size = new System.Drawing.Size(158, 21);
        orderComboBox.TabIndex = 27;
        orderComboBox.SelectedIndexChanged += delegate(object sender, EventArgs e)
        {
            ListItemEx<short> listItemEx = (ListItemEx<short>)orderComboBox.SelectedItem;
            controller.Order = listItemEx.ItemData;
        };
        
        base.AcceptButton = okButton;
        base.AutoScaleDimensions = new SizeF(6f, 13f);
        base.AutoScaleMode = AutoScaleMode.Font;
        base.CancelButton = cancelButton;
        base.ClientSize = new Size(428, 274);
        base.Controls.Add(this.orderGroupBox);
        base.Controls.Add(this.tabControl);
        base.Controls.Add(this.volumeGroupBox);
        base.Controls.Add(this.lengthGroupBox);
        base.Controls.Add(this.helpButton);
        base.Controls.Add(this.cancelButton);
        base.Controls.Add(this.okButton);
        base.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.helpProvider.SetHelpKeyword(this, ResourceStrings.GetString(-782343897));
        this.helpProvider.SetHelpNavigator(this, HelpNavigator.Topic);
        base.Icon = (Icon)componentResourceManager.GetObject(ResourceStrings.GetString(-782348694));
        base.MaximizeBox = false;
        base.MinimizeBox = false;
        base.Name = ResourceStrings.GetString(-782343866);
        this.helpProvider.SetShowHelp(this, true);
        base.StartPosition = FormStartPosition.CenterParent;
        this.Text = ResourceStrings.GetString(-782343852);
        base.Shown += delegate(object sender, EventArgs e)
        {
            try
            {
                this.FillSignals();
                this.FillOrders();
                this.FillStimuli();
                this.tabControl.SelectedIndex = ((!controller.IsSignal) ? 1 : 0);
                this.UpdateControls();
            }
            catch (Exception ex)
            {
                PrideRia.Services.ExceptionHandler.HandleException(ex);
            }
        };
        this.lengthGroupBox.ResumeLayout(false);
        this.lengthGroupBox.PerformLayout();
        this.volumeGroupBox.ResumeLayout(false);
        this.volumeGroupBox.PerformLayout();
        ((ISupportInitialize)this.errorProvider).EndInit();
        this.tabControl.ResumeLayout(false);
        this.signalTabPage.ResumeLayout(false);
        this.signalTabPage.PerformLayout();
        this.sweepPanel.ResumeLayout(false);
        this.sweepPanel.PerformLayout();
        this.stimulusTabPage.ResumeLayout(false);
        this.stimulusTabPage.PerformLayout();
        this.orderGroupBox.ResumeLayout(false);
        ResumeLayout(false);
    }
}
