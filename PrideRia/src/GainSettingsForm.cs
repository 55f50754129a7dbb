using System;
using System.Windows.Forms;

using PrideRia;
using PrideRia.App.MixPaste;
using PrideRia.Services;
using PrideRia.Services.UI;

/// <summary>
/// A dialog to configure the parameters of the mixed paste function.
/// </summary>
internal sealed class GainSettingsForm : Form
{
    /// <summary>
    /// Creates a new mixed paste dialog.
    /// </summary>
    /// <param name="mixPaster">The mix paster instance.</param>
    internal GainSettingsForm(MixPaster mixPaster)
    {
        _mixPaster = mixPaster;
        InitializeComponent();
    }

    /// <summary>
    /// Handles the <see cref="Shown"/> event.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="args">The event arguments.</param>
    private void FormShown(object sender, EventArgs args)
    {
        UpdateDialog();
    }

    /// <summary>
    /// Handles the ok button event.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="args">The event arguments.</param>
    private void OkButtonClicked(object sender, EventArgs args)
    {
        try
        {
            // Both buttons are disabled so Execute cannot run twice. On failure only Cancel comes
            // back, so the user can leave but not retry.
            buttonOk.Enabled = buttonCancel.Enabled = false;
            _mixPaster.Execute();
            DialogResult = DialogResult.OK;
            Close();
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
            buttonCancel.Enabled = true;
        }
    }

    /// <summary>
    /// Handles the cancel button event.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="args">The event arguments.</param>
    private void CancelButtonClicked(object sender, EventArgs args)
    {
        DialogResult = DialogResult.Cancel;
        Close();
    }

    /// <summary>
    /// Handles the radio button changed event.
    /// </summary>
    private void RadioButtonChanged(object sender, EventArgs args)
    {
        _mixPaster.Replace = repButton.Checked;
        UpdatePaster();
    }

    /// <summary>
    /// Handles the toggle ch1 button event.
    /// </summary>
    private void ToggleCh1Clicked(object sender, EventArgs args)
    {
        _mixPaster.Ch1Enabled = checkBoxCh1.Checked;
    }

    /// <summary>
    /// Handles the toggle ch2 button event.
    /// </summary>
    private void ToggleCh2Clicked(object sender, EventArgs args)
    {
        _mixPaster.Ch2Enabled = checkBoxCh2.Checked;
    }

    /// <summary>
    /// Handles the gain enter event.
    /// </summary>
    private void GainEntered(object sender, EventArgs args)
    {
        TextBox textBox = (TextBox)sender;
        textBox.SelectAll();
    }

    /// <summary>
    /// Handles validating the gain value event.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="args">The event arguments.</param>
    private void ParametersValidated(object sender, EventArgs args)
    {
        Control control = (Control)sender;
        // Clears the error once the field has passed validation.
        errorProvider.SetError(control, "");
    }

    /// <summary>
    /// Verifies the specified value with the help of the provided compare function.
    /// </summary>
    /// <param name="textBox">The text value which needs to be verfied.</param>
    /// <param name="outVal">The output variable where to store the value being verified</param>
    /// <param name="compFunc">Validation function which check the value</param>
    /// <param name="errorMessage">Error message which is displayed in case the value is not valid</param>
    /// <param name="args">The event arguments.</param>
    private void ParameterValidate(TextBox textBox, ref float outVal, Func<float, bool> compFunc, string errorMessage, System.ComponentModel.CancelEventArgs args)
    {
        // Focus stays in the box unless the text parses and passes compFunc. outVal is written
        // only on success.
        args.Cancel = true;
        if (float.TryParse(textBox.Text, out float val))
        {
            if (compFunc(val))
            {
                outVal = val;
                args.Cancel = false;
            }
            else
                errorProvider.SetError(textBox, errorMessage);
        }
        else
            errorProvider.SetError(textBox, Resources2.StringResource428());
    }
    /// <summary>
    /// Handles the ch1 gain validation event.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="args">The event arguments.</param>
    private void Ch1GainValidating(object sender, System.ComponentModel.CancelEventArgs args)
    {
        try
        {
            var value = _mixPaster.Ch1Gain;
            // Accepted gain range is −1000…1000 inclusive. The Ch2 box uses the same rule.
            ParameterValidate(textBoxLevelCh1, ref value, (i) => i <= 1000 && i >= -1000, Resources2.StringResource317(), args);
            _mixPaster.Ch1Gain = value;
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Update dialog values from the backing values.
    /// </summary>
    private void UpdateDialog()
    {
        repButton.Checked = _mixPaster.Replace;
        checkBoxCh1.Checked = _mixPaster.Ch1Enabled;
        checkBoxCh2.Checked = _mixPaster.Ch2Enabled;

        UpdatePaster();
    }

    /// <summary>
    /// Update UI state from the backing values.
    /// </summary>
    private void UpdatePaster()
    {
        // Replace mode ignores gains, so both boxes show fixed text and are locked. Add mode shows
        // the stored gains.
        if (_mixPaster.Replace)
        {
            textBoxLevelCh1.Text = ResourceStrings.GetString(-782349584);
            textBoxLevelCh1.Enabled = false;
            textBoxLevelCh2.Text = ResourceStrings.GetString(-782349584);
            textBoxLevelCh2.Enabled = false;
            labelVoltageCh1.Enabled = false;
        }
        else
        {
            textBoxLevelCh1.Text = _mixPaster.Ch1Gain.ToString();
            textBoxLevelCh1.Enabled = true;
            textBoxLevelCh2.Text = _mixPaster.Ch2Gain.ToString();
            textBoxLevelCh2.Enabled = true;
            labelVoltageCh1.Enabled = true;
        }
    }
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">True to release both managed and unmanaged resources; otherwise false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Generated form initializer, which defines the visual layout of the dialog.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GainSettingsForm));
        this.buttonOk = new System.Windows.Forms.Button();
        this.buttonCancel = new System.Windows.Forms.Button();
        this.buttonHelp = new System.Windows.Forms.Button();
        this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
        this.helpProvider = new System.Windows.Forms.HelpProvider();
        this.addButton = new System.Windows.Forms.RadioButton();
        this.repButton = new System.Windows.Forms.RadioButton();
        this.levelGroupBox = new System.Windows.Forms.GroupBox();
        this.labelVoltageCh2 = new System.Windows.Forms.Label();
        this.labelVoltageCh1 = new System.Windows.Forms.Label();
        this.textBoxLevelCh2 = new System.Windows.Forms.TextBox();
        this.textBoxLevelCh1 = new System.Windows.Forms.TextBox();
        this.checkBoxCh2 = new System.Windows.Forms.CheckBox();
        this.checkBoxCh1 = new System.Windows.Forms.CheckBox();
        ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
        this.levelGroupBox.SuspendLayout();
        this.SuspendLayout();
        // 
        // buttonOk
        // 
        this.buttonOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.None;
        this.buttonOk.Location = new System.Drawing.Point(12, 149);
        this.buttonOk.Name = ResourceStrings.GetString(-782344450);
        this.buttonOk.Size = new System.Drawing.Size(75, 23);
        this.buttonOk.TabIndex = 3;
        this.buttonOk.Text = ResourceStrings.GetString(-782348473);
        this.buttonOk.UseVisualStyleBackColor = true;
        this.buttonOk.Click += new System.EventHandler(this.OkButtonClicked);
        // 
        // buttonCancel
        // 
        this.buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.buttonCancel.Location = new System.Drawing.Point(93, 149);
        this.buttonCancel.Name = ResourceStrings.GetString(-782348982);
        this.buttonCancel.Size = new System.Drawing.Size(75, 23);
        this.buttonCancel.TabIndex = 4;
        this.buttonCancel.Text = ResourceStrings.GetString(-782348966);
        this.buttonCancel.UseVisualStyleBackColor = true;
        this.buttonCancel.Click += new System.EventHandler(this.CancelButtonClicked);
        // 
        // buttonHelp
        // 
        this.buttonHelp.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.buttonHelp.Location = new System.Drawing.Point(174, 149);
        this.buttonHelp.Name = ResourceStrings.GetString(-782349004);
        this.buttonHelp.Size = new System.Drawing.Size(75, 23);
        this.buttonHelp.TabIndex = 5;
        this.buttonHelp.Text = ResourceStrings.GetString(-782348986);
        this.buttonHelp.UseVisualStyleBackColor = true;
        this.buttonHelp.Click += new System.EventHandler((object sender, EventArgs e) => { Help.ShowHelp(this, WinFormSupport.HelpUrl, HelpNavigator.Topic, helpProvider.GetHelpKeyword(this)); });
        // 
        // errorProvider
        // 
        this.errorProvider.ContainerControl = this;
        // 
        // helpProvider
        // 
        this.helpProvider.HelpNamespace = ResourceStrings.GetString(-782344702);
        //
        // addButton
        //
        this.addButton.Appearance = System.Windows.Forms.Appearance.Button;
        this.addButton.Checked = true;
        this.addButton.Location = new System.Drawing.Point(61, 12);
        this.addButton.Name = ResourceStrings.GetString(-782353654);
        this.addButton.Size = new System.Drawing.Size(66, 23);
        this.addButton.TabIndex = 0;
        this.addButton.TabStop = true;
        this.addButton.Text = ResourceStrings.GetString(-782353633);
        this.addButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.addButton.UseVisualStyleBackColor = true;
        this.addButton.CheckedChanged += new System.EventHandler((object sender, EventArgs e) => { _mixPaster.Replace = !addButton.Checked; UpdatePaster(); });
        // 
        // repButton
        // 
        this.repButton.Appearance = System.Windows.Forms.Appearance.Button;
        this.repButton.Location = new System.Drawing.Point(133, 12);
        this.repButton.Name = ResourceStrings.GetString(-782353627);
        this.repButton.Size = new System.Drawing.Size(67, 23);
        this.repButton.TabIndex = 1;
        this.repButton.Text = ResourceStrings.GetString(-782353614);
        this.repButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.repButton.UseVisualStyleBackColor = true;
        this.repButton.CheckedChanged += new System.EventHandler(this.RadioButtonChanged);
        // 
        // levelGroupBox
        // 
        this.levelGroupBox.Controls.Add(this.labelVoltageCh2);
        this.levelGroupBox.Controls.Add(this.labelVoltageCh1);
        this.levelGroupBox.Controls.Add(this.textBoxLevelCh2);
        this.levelGroupBox.Controls.Add(this.textBoxLevelCh1);
        this.levelGroupBox.Controls.Add(this.checkBoxCh2);
        this.levelGroupBox.Controls.Add(this.checkBoxCh1);
        this.levelGroupBox.Location = new System.Drawing.Point(61, 41);
        this.levelGroupBox.Name = ResourceStrings.GetString(-782345531);
        this.levelGroupBox.Size = new System.Drawing.Size(139, 91);
        this.levelGroupBox.TabIndex = 2;
        this.levelGroupBox.TabStop = false;
        // 
        // labelVoltageCh2
        // 
        this.labelVoltageCh2.AutoSize = true;
        this.labelVoltageCh2.Location = new System.Drawing.Point(114, 59);
        this.labelVoltageCh2.Name = ResourceStrings.GetString(-782345697);
        this.labelVoltageCh2.Size = new System.Drawing.Size(20, 13);
        this.labelVoltageCh2.TabIndex = 35;
        this.labelVoltageCh2.Text = ResourceStrings.GetString(-782349009);
        // 
        // labelVoltageCh1
        // 
        this.labelVoltageCh1.AutoSize = true;
        this.labelVoltageCh1.Location = new System.Drawing.Point(114, 20);
        this.labelVoltageCh1.Name = ResourceStrings.GetString(-782362838);
        this.labelVoltageCh1.Size = new System.Drawing.Size(20, 13);
        this.labelVoltageCh1.TabIndex = 34;
        this.labelVoltageCh1.Text = ResourceStrings.GetString(-782349009);
        // 
        // textBoxLevelCh2
        // 
        this.textBoxLevelCh2.Location = new System.Drawing.Point(64, 56);
        this.textBoxLevelCh2.Name = ResourceStrings.GetString(-782353596);
        this.textBoxLevelCh2.Size = new System.Drawing.Size(44, 20);
        this.textBoxLevelCh2.TabIndex = 3;
        this.textBoxLevelCh2.Enter += new System.EventHandler(this.GainEntered);
        this.textBoxLevelCh2.Validating += new System.ComponentModel.CancelEventHandler((object sender, System.ComponentModel.CancelEventArgs e) => { try { var value = _mixPaster.Ch2Gain; ParameterValidate(textBoxLevelCh2, ref value, (i) => i <= 1000 && i >= -1000, Resources2.StringResource317(), e); _mixPaster.Ch2Gain = value; } catch (Exception ex) { ExceptionHandler.HandleException(ex); } });
        this.textBoxLevelCh2.Validated += new System.EventHandler(this.ParametersValidated);
        // 
        // textBoxLevelCh1
        // 
        this.textBoxLevelCh1.Location = new System.Drawing.Point(64, 17);
        this.textBoxLevelCh1.Name = ResourceStrings.GetString(-782353591);
        this.textBoxLevelCh1.Size = new System.Drawing.Size(44, 20);
        this.textBoxLevelCh1.TabIndex = 1;
        this.textBoxLevelCh1.Enter += new System.EventHandler(this.GainEntered);
        this.textBoxLevelCh1.Validating += new System.ComponentModel.CancelEventHandler(this.Ch1GainValidating);
        this.textBoxLevelCh1.Validated += new System.EventHandler(this.ParametersValidated);
        // 
        // checkBoxCh2
        // 
        this.checkBoxCh2.AutoSize = true;
        this.checkBoxCh2.Location = new System.Drawing.Point(10, 58);
        this.checkBoxCh2.Name = ResourceStrings.GetString(-782353574);
        this.checkBoxCh2.Size = new System.Drawing.Size(48, 17);
        this.checkBoxCh2.TabIndex = 2;
        this.checkBoxCh2.Text = ResourceStrings.GetString(-782353553);
        this.checkBoxCh2.UseVisualStyleBackColor = true;
        this.checkBoxCh2.CheckedChanged += new System.EventHandler(this.ToggleCh2Clicked);
        // 
        // checkBoxCh1
        // 
        this.checkBoxCh1.AutoSize = true;
        this.checkBoxCh1.Location = new System.Drawing.Point(10, 19);
        this.checkBoxCh1.Name = ResourceStrings.GetString(-782353550);
        this.checkBoxCh1.Size = new System.Drawing.Size(48, 17);
        this.checkBoxCh1.TabIndex = 0;
        this.checkBoxCh1.Text = ResourceStrings.GetString(-782353785);
        this.checkBoxCh1.UseVisualStyleBackColor = true;
        this.checkBoxCh1.CheckedChanged += new System.EventHandler(this.ToggleCh1Clicked);
        // 
        // GainSettingsForm
        // 
        this.AcceptButton = this.buttonOk;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.buttonCancel;
        this.ClientSize = new System.Drawing.Size(261, 184);
        this.Controls.Add(this.levelGroupBox);
        this.Controls.Add(this.repButton);
        this.Controls.Add(this.addButton);
        this.Controls.Add(this.buttonHelp);
        this.Controls.Add(this.buttonCancel);
        this.Controls.Add(this.buttonOk);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.helpProvider.SetHelpKeyword(this, ResourceStrings.GetString(-782353782));
        this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject(ResourceStrings.GetString(-782348694))));
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = ResourceStrings.GetString(-782353747);
        this.helpProvider.SetShowHelp(this, true);
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = ResourceStrings.GetString(-782353733);
        this.Shown += new System.EventHandler(this.FormShown);
        ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
        this.levelGroupBox.ResumeLayout(false);
        this.levelGroupBox.PerformLayout();
        this.ResumeLayout(false);
    }

    /// <summary>
    /// Stores the mixpaster instance.
    /// </summary>
    private MixPaster _mixPaster;

    /// <summary>
    /// Stores the container variable of the designer.
    /// </summary>
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Stores the ok button.
    /// </summary>
    private Button buttonOk;

    /// <summary>
    /// Stores the cancel button.
    /// </summary>
    private Button buttonCancel;

    /// <summary>
    /// Stores the help button.
    /// </summary>
    private Button buttonHelp;

    /// <summary>
    /// Stores the validation provider.
    /// </summary>
    private ErrorProvider errorProvider;

    /// <summary>
    /// Stores the add radio button.
    /// </summary>
    private RadioButton addButton;

    /// <summary>
    /// Stores the replace radio button.
    /// </summary>
    private RadioButton repButton;

    /// <summary>
    /// Stores the help provider.
    /// </summary>
    private HelpProvider helpProvider;

    /// <summary>
    /// Stores the volume group box.
    /// </summary>
    private GroupBox levelGroupBox;

    /// <summary>
    /// Stores the voltage label.
    /// </summary>
    private Label labelVoltageCh2;

    /// <summary>
    /// Stores the voltage label.
    /// </summary>
    private Label labelVoltageCh1;

    /// <summary>
    /// Stores the gain value field.
    /// </summary>
    private TextBox textBoxLevelCh2;

    /// <summary>
    /// Stores the gain value field.
    /// </summary>
    private TextBox textBoxLevelCh1;

    /// <summary>
    /// Stores the ch2 enabled button.
    /// </summary>
    private CheckBox checkBoxCh2;

    /// <summary>
    /// Stores the ch1 enabled button.
    /// </summary>
    private CheckBox checkBoxCh1;
}
