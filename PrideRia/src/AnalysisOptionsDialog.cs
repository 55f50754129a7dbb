using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using PrideRia.App.Settings;
using PrideRia.Services;

/// <summary>
/// Dialog for analysis display settings
/// </summary>
internal sealed class AnalysisOptionsDialog : Form
{
    /// <summary>
    /// True, while the dialog is being constructed
    /// </summary>
    bool isConstructing;

    /// <summary>
    /// True, if no sample rate is known; unit conversion is disabled then
    /// </summary>
    bool isOnlyTest;

    /// <summary>
    /// Holds the reference sample rate.
    /// </summary>
    int sampleRate;

    /// <summary>
    /// Factor of time units for the conversion of seconds.
    /// </summary>
    int timeFactor;

    /// <summary>
    /// Fields for Properties
    /// </summary>
    bool pAutoRange,
         pUseSmoothing,
         pShowNormalized,
         pShowLabels;
    AveragingMode pAveraging;
    DataUnit pUnit;
    float pLowerLimit,
          pUpperLimit,
          pWindowWidth,
          pResolution,
          pDelay;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Help button.
    /// </summary>
    public new System.Windows.Forms.Button HelpButton;

    /// <summary>
    /// Cancel button
    /// </summary>
    public new System.Windows.Forms.Button CancelButton;

    /// <summary>
    /// Okay button
    /// </summary>
    public System.Windows.Forms.Button OkButton;

    /// <summary>
    /// Button-Tooltip
    /// </summary>
    public System.Windows.Forms.ToolTip HintTip;

    /// <summary>
    /// Der HelpProvider stellt den Link zur Hilfe bereit.
    /// </summary>
    internal System.Windows.Forms.HelpProvider ContextHelp;

    /// <summary>
    /// label window width
    /// </summary>
    private System.Windows.Forms.Label labelWindowWidth;

    /// <summary>
    /// groupBox display settings.
    /// </summary>
    private System.Windows.Forms.GroupBox groupBox1;

    /// <summary>
    /// label resolution
    /// </summary>
    private System.Windows.Forms.Label labelResolution;

    /// <summary>
    /// textBox for window width.
    /// </summary>
    private System.Windows.Forms.TextBox textBoxWindowWidth;

    /// <summary>
    /// groupBox averaging and range settings.
    /// </summary>
    private System.Windows.Forms.GroupBox groupBox2;

    /// <summary>
    /// checkBox for automatic range
    /// </summary>
    private System.Windows.Forms.CheckBox checkBoxAutoRange;

    /// <summary>
    /// checkBox for smoothing
    /// </summary>
    private System.Windows.Forms.CheckBox checkBoxSmoothing;

    /// <summary>
    /// errorProvider for showing message
    /// </summary>
    private System.Windows.Forms.ErrorProvider errorProvider;

    /// <summary>
    /// textBox for resolution
    /// </summary>
    private System.Windows.Forms.TextBox textBoxResolution;

    /// <summary>
    /// label averaging mode setting
    /// </summary>
    private System.Windows.Forms.Label labelAveraging;

    /// <summary>
    /// radioButtonAvg
    /// </summary>
    private System.Windows.Forms.RadioButton radioButtonAvg;

    /// <summary>
    /// radioButtonMax
    /// </summary>
    private System.Windows.Forms.RadioButton radioButtonMax;

    /// <summary>
    /// radioButtonNone
    /// </summary>
    private System.Windows.Forms.RadioButton radioButtonNone;

    /// <summary>
    /// textBoxDelay
    /// </summary>
    private System.Windows.Forms.TextBox textBoxDelay;

    /// <summary>
    /// label delay
    /// </summary>
    private System.Windows.Forms.Label labelDelay;

    /// <summary>
    /// Panel with the manual range limits
    /// </summary>
    private System.Windows.Forms.Panel rangePanel;

    /// <summary>
    /// Unit label of the lower limit
    /// </summary>
    private System.Windows.Forms.Label labelLowerUnit;

    /// <summary>
    /// textBox for the lower limit
    /// </summary>
    private System.Windows.Forms.TextBox textBoxLowerLimit;

    /// <summary>
    /// Label lower limit
    /// </summary>
    private System.Windows.Forms.Label labelLowerLimit;

    /// <summary>
    /// Unit label of the upper limit
    /// </summary>
    private System.Windows.Forms.Label labelUpperUnit;

    /// <summary>
    /// textBox for the upper limit
    /// </summary>
    private System.Windows.Forms.TextBox textBoxUpperLimit;

    /// <summary>
    /// Label upper limit
    /// </summary>
    private System.Windows.Forms.Label labelUpperLimit;

    /// <summary>
    /// comboBox for the unit
    /// </summary>
    private System.Windows.Forms.ComboBox comboBoxUnit;

    /// <summary>
    /// Unit label of the delay
    /// </summary>
    private System.Windows.Forms.Label labelDelayUnit;

    /// <summary>
    /// Unit label of the resolution
    /// </summary>
    private System.Windows.Forms.Label labelResolutionUnit;

    /// <summary>
    /// checkBox for normalized display
    /// </summary>
    private System.Windows.Forms.CheckBox checkBoxNormalized;

    /// <summary>
    /// checkBox for showing labels
    /// </summary>
    private System.Windows.Forms.CheckBox checkBoxLabels;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="sampleRate">reference sample rate, 0 if unknown</param>
    /// <param name="timeFactor">factor of time units</param>
    internal AnalysisOptionsDialog(int sampleRate, int timeFactor)
    {
        this.sampleRate = sampleRate;
        this.timeFactor = timeFactor;
        // A sample rate of 0 marks the dialog as test-only; ConvertValue and SetUnit then leave
        // values unconverted, which also avoids dividing by a zero sample rate.
        isOnlyTest = this.sampleRate == 0;
        // The flag stays set through LoadSettings so that SetUnit stores the saved unit without
        // converting the saved window width, which is already in that unit.
        isConstructing = true;
        InitializeComponent();
        if (isOnlyTest)
        {
            labelWindowWidth.Enabled = false;
            textBoxWindowWidth.Enabled = false;
            comboBoxUnit.Enabled = false;
            labelResolution.Enabled = false;
            textBoxResolution.Enabled = false;
            labelResolutionUnit.Enabled = false;
        }
        // LoadSettings runs after InitializeComponent because every setter writes into a control
        // that must already exist.
        LoadSettings();
        isConstructing = false;
    }

    /// <summary>
    /// gets smoothing.
    /// </summary>
    internal bool GetUseSmoothing()
    {
        return pUseSmoothing;
    }

    /// <summary>
    /// sets smoothing.
    /// </summary>
    internal void SetUseSmoothing(bool value)
    {
        pUseSmoothing = value;
        checkBoxSmoothing.Checked = pUseSmoothing;
    }

    /// <summary>
    /// gets normalized display.
    /// </summary>
    internal bool GetShowNormalized()
    {
        return pShowNormalized;
    }

    /// <summary>
    /// sets normalized display.
    /// </summary>
    internal void SetShowNormalized(bool value)
    {
        pShowNormalized = value;
        checkBoxNormalized.Checked = pShowNormalized;
    }

    /// <summary>
    /// gets label display.
    /// </summary>
    internal bool GetShowLabels()
    {
        return pShowLabels;
    }

    /// <summary>
    /// sets label display.
    /// </summary>
    internal void SetShowLabels(bool value)
    {
        pShowLabels = value;
        checkBoxLabels.Checked = pShowLabels;
    }

    /// <summary>
    /// gets automatic range.
    /// </summary>
    internal bool GetAutoRange()
    {
        return pAutoRange;
    }

    /// <summary>
    /// sets automatic range and enables the manual limits if it is off.
    /// </summary>
    internal void SetAutoRange(bool value)
    {
        pAutoRange = value;
        checkBoxAutoRange.Checked = pAutoRange;
        // The manual limits can only be edited while automatic range is off.
        rangePanel.Enabled = !pAutoRange;
    }

    /// <summary>
    /// gets the averaging mode.
    /// </summary>
    internal AveragingMode GetAveraging()
    {
        return pAveraging;
    }

    /// <summary>
    /// sets the averaging mode.
    /// </summary>
    internal void SetAveraging(AveragingMode value)
    {
        pAveraging = value;
        // All three buttons are assigned, so exactly one is checked when the value is none, max or
        // avg, and none is checked for any other value.
        radioButtonNone.Checked = pAveraging == AveragingMode.none;
        radioButtonMax.Checked = pAveraging == AveragingMode.max;
        radioButtonAvg.Checked = pAveraging == AveragingMode.avg;
    }

    /// <summary>
    /// gets the lower limit.
    /// </summary>
    internal float GetLowerLimit()
    {
        return pLowerLimit;
    }

    /// <summary>
    /// sets the lower limit.
    /// </summary>
    internal void SetLowerLimit(float value)
    {
        pLowerLimit = value;
        textBoxLowerLimit.Text = pLowerLimit.ToString();
    }

    /// <summary>
    /// gets the upper limit.
    /// </summary>
    internal float GetUpperLimit()
    {
        return pUpperLimit;
    }

    /// <summary>
    /// sets the upper limit.
    /// </summary>
    internal void SetUpperLimit(float value)
    {
        pUpperLimit = value;
        textBoxUpperLimit.Text = pUpperLimit.ToString();
    }

    /// <summary>
    /// gets the window width.
    /// </summary>
    internal float GetWindowWidth()
    {
        return pWindowWidth;
    }

    /// <summary>
    /// sets the window width.
    /// </summary>
    internal void SetWindowWidth(float value)
    {
        pWindowWidth = value;
        textBoxWindowWidth.Text = pWindowWidth.ToString();
    }

    /// <summary>
    /// gets the resolution.
    /// </summary>
    internal float GetResolution()
    {
        return pResolution;
    }

    /// <summary>
    /// sets the resolution.
    /// </summary>
    internal void SetResolution(float value)
    {
        pResolution = value;
        textBoxResolution.Text = pResolution.ToString();
    }

    /// <summary>
    /// gets the delay.
    /// </summary>
    internal float GetDelay()
    {
        return pDelay;
    }

    /// <summary>
    /// sets the delay.
    /// </summary>
    internal void SetDelay(float value)
    {
        pDelay = value;
        textBoxDelay.Text = pDelay.ToString();
    }

    /// <summary>
    /// gets the unit.
    /// </summary>
    internal DataUnit GetUnit()
    {
        return pUnit;
    }

    /// <summary>
    /// sets the unit; the window width is converted to the new unit after construction.
    /// </summary>
    internal void SetUnit(DataUnit value)
    {
        if (!isConstructing && !isOnlyTest)
        {
            // The width is converted from the old unit in pUnit to the new one, so this call must
            // come before pUnit is overwritten. Example with sampleRate 48000: 5 degrees becomes 5
            // / 360 * 48000 = 666.67 and stays 666.67 in the default branch.
            SetWindowWidth((float)ConvertValue(pUnit, value, GetWindowWidth()));
        }
        pUnit = value;
        // The combo box index must match the DataUnit values because the enum is cast straight to
        // an index here and back in UnitSelectedIndexChanged. Changing the index raises
        // SelectedIndexChanged, which calls SetUnit again with the same unit, so no second
        // conversion takes place.
        comboBoxUnit.SelectedIndex = (int)pUnit;
    }

    /// <summary>
    /// Reads the settings into the dialog
    /// </summary>
    private void LoadSettings()
    {
        PrideRia.App.Settings.Settings settings = PrideRia.App.Settings.Settings.Instance();
        // Each key read here must match the key written in SaveSettings; the second argument is
        // the default used when nothing is stored yet.
        SetAutoRange(settings.ReadSetting(ResourceStrings.GetString(-782345135), true));
        SetAveraging(settings.ReadSetting<AveragingMode>(ResourceStrings.GetString(-782345103), AveragingMode.avg));
        SetLowerLimit(settings.ReadSetting(ResourceStrings.GetString(-782345327), -30f));
        SetUpperLimit(settings.ReadSetting(ResourceStrings.GetString(-782345296), 30f));
        SetWindowWidth(settings.ReadSetting(ResourceStrings.GetString(-782345261), 5f));
        SetResolution(settings.ReadSetting(ResourceStrings.GetString(-782345230), 0.5f));
        SetDelay(settings.ReadSetting(ResourceStrings.GetString(-782345453), 0f));
        SetUseSmoothing(settings.ReadSetting(ResourceStrings.GetString(-782345420), true));
        SetShowNormalized(settings.ReadSetting(ResourceStrings.GetString(-782345399), false));
        SetShowLabels(settings.ReadSetting(ResourceStrings.GetString(-782345366), false));
        // If reading the unit throws, the width, resolution and delay are reset to their defaults
        // as well, because they are stored in a unit that cannot be recovered.
        try
        {
            SetUnit(settings.ReadSetting<DataUnit>(ResourceStrings.GetString(-782345586), DataUnit.degrees));
        }
        catch
        {
            SetUnit(DataUnit.degrees);
            SetWindowWidth(5f);
            SetResolution(0.5f);
            SetDelay(0f);
        }
    }

    /// <summary>
    /// Writes the dialog values to the settings
    /// </summary>
    internal void SaveSettings()
    {
        PrideRia.App.Settings.Settings settings = PrideRia.App.Settings.Settings.Instance();
        settings.WriteSetting(ResourceStrings.GetString(-782345135), GetAutoRange());
        // The averaging mode and the unit are written as enum names, and LoadSettings reads them
        // back with the generic enum overload.
        settings.WriteSetting(ResourceStrings.GetString(-782345103), GetAveraging().ToString());
        settings.WriteSetting(ResourceStrings.GetString(-782345327), GetLowerLimit());
        settings.WriteSetting(ResourceStrings.GetString(-782345296), GetUpperLimit());
        settings.WriteSetting(ResourceStrings.GetString(-782345261), GetWindowWidth());
        settings.WriteSetting(ResourceStrings.GetString(-782345230), GetResolution());
        settings.WriteSetting(ResourceStrings.GetString(-782345453), GetDelay());
        settings.WriteSetting(ResourceStrings.GetString(-782345420), GetUseSmoothing());
        settings.WriteSetting(ResourceStrings.GetString(-782345399), GetShowNormalized());
        settings.WriteSetting(ResourceStrings.GetString(-782345366), GetShowLabels());
        settings.WriteSetting(ResourceStrings.GetString(-782345586), GetUnit().ToString());
    }

    /// <summary>
    /// Convert settings between sec and deg using the current sample rate
    /// </summary>
    /// <param name="oldUnit">Conversion from this Unit setting</param>
    /// <param name="newUnit">Conversion to this Unit setting</param>
    /// <param name="value">the value to convert</param>
    /// <returns>the converted value</returns>
    internal double ConvertValue(DataUnit oldUnit, DataUnit newUnit, double value)
    {
        // Conversion required?
        if (!isOnlyTest && oldUnit != newUnit)
        {
            // Conversion deg->other Unit
            switch (oldUnit)
            {
                // The first switch brings the value to an intermediate unit where one degree is
                // sampleRate / 360. Degrees are scaled by the sample rate and seconds by
                // timeFactor; any other unit is passed through as it is.
                case DataUnit.degrees: { value = value / 360.0 * sampleRate; break; }
                case DataUnit.seconds: { value *= timeFactor; break; }
                default: { break; }
            }

            // Conversion other unit -> deg
            switch (newUnit)
            {
                // The second switch is the inverse of the first. Example with sampleRate 44100:
                // 720 in the intermediate unit gives 720 * 360 / 44100 = 5.88 degrees.
                case DataUnit.degrees: { value = value * 360.0 / sampleRate; break; }
                case DataUnit.seconds: { value /= timeFactor; break; }
                default: { break; }
            }
        }

        return value;
    }

    /// <summary>
    /// event handler for OK button
    /// </summary>
    /// <param name="sender">Event source control</param>
    /// <param name="e">Event argument</param>
    void OkButtonClicked(Object sender, EventArgs e)
    {
        this.SaveSettings();
        DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// event handler for help button
    /// </summary>
    /// <param name="sender">Event source control</param>
    /// <param name="e">Event argument</param>
    void HelpButtonClicked(Object sender, EventArgs e)
    {
        // The help topic is the keyword that InitializeComponent registered for this form on
        // ContextHelp.
        Help.ShowHelp(this, WinFormSupport.HelpUrl, HelpNavigator.Topic, ContextHelp.GetHelpKeyword(this));
    }

    /// <summary>
    /// Auto range checkbox click event handler
    /// enables and disables the panel with the manual limits
    /// </summary>
    /// <param name="sender">Event source control</param>
    /// <param name="e">Event argument</param>
    void AutoRangeClicked(object sender, EventArgs e)
    {
        // The setter also updates rangePanel.Enabled, so the manual limits follow the check box.
        SetAutoRange(checkBoxAutoRange.Checked);
    }

    /// <summary>
    /// Label checkbox change event handler
    /// </summary>
    /// <param name="sender">Event source control</param>
    /// <param name="e">Event argument</param>
    void LabelsCheckedChanged(object sender, EventArgs e)
    {
        SetShowLabels(checkBoxLabels.Checked);
    }

    /// <summary>
    /// Normalized checkbox change event handler
    /// </summary>
    /// <param name="sender">Event source control</param>
    /// <param name="e">Event argument</param>
    void NormalizedCheckedChanged(object sender, EventArgs e)
    {
        SetShowNormalized(checkBoxNormalized.Checked);
    }

    /// <summary>
    /// Smoothing checkbox change event handler
    /// </summary>
    /// <param name="sender">Event source control</param>
    /// <param name="e">Event argument</param>
    void SmoothingCheckedChanged(object sender, EventArgs e)
    {
        SetUseSmoothing(checkBoxSmoothing.Checked);
    }

    /// <summary>
    /// Unit selection change event handler
    /// </summary>
    /// <param name="sender">Event source control</param>
    /// <param name="e">Event argument</param>
    void UnitSelectedIndexChanged(object sender, EventArgs e)
    {
        // The selected index is cast straight to DataUnit, so the combo box items must stay in
        // enum order.
        SetUnit((DataUnit)comboBoxUnit.SelectedIndex);
    }

    /// <summary>
    /// Averaging radio button click event handler
    /// </summary>
    /// <param name="sender">Event source control</param>
    /// <param name="e">Event argument</param>
    void AverageClicked(object sender, EventArgs e)
    {
        SetAveraging(AveragingMode.avg);
    }

    /// <summary>
    /// Maximum radio button click event handler
    /// </summary>
    /// <param name="sender">Event source control</param>
    /// <param name="e">Event argument</param>
    void MaximumClicked(object sender, EventArgs e)
    {
        SetAveraging(AveragingMode.max);
    }

    /// <summary>
    /// None radio button click event handler
    /// </summary>
    /// <param name="sender">Event source control</param>
    /// <param name="e">Event argument</param>
    void NoneClicked(object sender, EventArgs e)
    {
        SetAveraging(AveragingMode.none);
    }

    /// <summary>
    /// Select the entire text of the removes textbox
    /// </summary>
    /// <param name="sender">Event source control</param>
    /// <param name="e">Event argument</param>
    void SelectAllText(object sender, EventArgs e)
    {
        TextBox tb = (TextBox)sender;
        tb.SelectAll();
    }

    /// <summary>
    /// Clear Error Provider when value has been valid
    /// </summary>
    /// <param name="sender">Event source control</param>
    /// <param name="e">Event argument</param>
    void TextBoxValidated(object sender, EventArgs e)
    {
        Control ctrl = (Control)sender;

        errorProvider.SetError(ctrl, String.Empty);
    }

    /// <summary>
    /// Textbox Validation of lower limit - must be lower than the upper limit.
    /// </summary>
    /// <param name="sender">Event source control</param>
    /// <param name="e">Event argument</param>
    void LowerLimitTextBoxValidating(object sender, CancelEventArgs e)
    {
        // Actually thevalidation event indicates failed validation
        e.Cancel = true;

        float readValue;
        // The new lower limit is compared with the stored upper limit, not the text box, so the
        // limits can only change one at a time and must stay strictly ordered. An equal value is
        // rejected.
        if (float.TryParse(this.textBoxLowerLimit.Text, out readValue) && readValue < GetUpperLimit())
        {
            SetLowerLimit(readValue);
            e.Cancel = false;
        }

        // Cancel event if failed validation
        if (e.Cancel)
        {
            errorProvider.SetError(this.textBoxLowerLimit, Resources2.StringResource358());
        }
    }

    /// <summary>
    /// Textbox Validation of upper limit - must be larger than the lower limit.
    /// </summary>
    /// <param name="sender">Event source control</param>
    /// <param name="e">Event argument</param>
    void UpperLimitTextBoxValidating(object sender, CancelEventArgs e)
    {
        // Actually thevalidation event indicates failed validation
        e.Cancel = true;

        float readValue;
        // This check mirrors the lower-limit check: the new value must be strictly greater than
        // the stored lower limit.
        if (float.TryParse(this.textBoxUpperLimit.Text, out readValue) && readValue > GetLowerLimit())
        {
            SetUpperLimit(readValue);
            e.Cancel = false;
        }

        // Cancel event if failed validation
        if (e.Cancel)
        {
            errorProvider.SetError(this.textBoxUpperLimit, Resources2.StringResource358());
        }
    }

    /// <summary>
    /// Textbox Validation of resolution: must lie between 0.01 and 15.
    /// </summary>
    /// <param name="sender">Event source control</param>
    /// <param name="e">Event argument</param>
    void ResolutionTextBoxValidating(object sender, CancelEventArgs e)
    {
        // Actually thevalidation event indicates failed validation
        e.Cancel = true;

        float readValue;
        if (float.TryParse(this.textBoxResolution.Text, out readValue))
        {
            // Both bounds are exclusive, so 0.01 and 15 are themselves rejected.
            if (0.01 < readValue && readValue < 15)
            {
                SetResolution(readValue);
                e.Cancel = false;
            }
        }

        // Cancel event if failed validation
        if (e.Cancel)
        {
            errorProvider.SetError(this.textBoxResolution, Resources2.StringResource359());
        }
    }

    /// <summary>
    /// Textbox Validation of delay: must be a number.
    /// </summary>
    /// <param name="sender">Event source control</param>
    /// <param name="e">Event argument</param>
    void DelayTextBoxValidating(object sender, CancelEventArgs e)
    {
        // Actually thevalidation event indicates failed validation
        e.Cancel = true;

        float readValue;
        // Any number that parses is accepted, including negative values.
        if (float.TryParse(this.textBoxDelay.Text, out readValue))
        {
            SetDelay(readValue);
            e.Cancel = false;
        }

        // Cancel event if failed validation
        if (e.Cancel)
        {
            errorProvider.SetError(this.textBoxDelay, Resources2.StringResource357());
        }
    }

    /// <summary>
    /// Textbox Validation of window width: in degrees it must be larger than the resolution and at most 360.
    /// </summary>
    /// <param name="sender">Event source control</param>
    /// <param name="e">Event argument</param>
    void WindowWidthTextBoxValidating(object sender, CancelEventArgs e)
    {
        // Actually thevalidation event indicates failed validation
        e.Cancel = true;

        float readValue;
        if (float.TryParse(this.textBoxWindowWidth.Text, out readValue))
        {
            // The range check is done in degrees whatever the current unit is, while the value is
            // stored in the current unit. In test-only mode no conversion happens, so the raw
            // number is checked.
            float deg = (float)ConvertValue(GetUnit(), DataUnit.degrees, readValue);
            // The width must be strictly greater than the resolution, taken as degrees, and may
            // equal 360.
            if (deg > GetResolution() && deg <= 360f)
            {
                SetWindowWidth(readValue);
                e.Cancel = false;
            }
        }

        // Cancel event if failed validation
        if (e.Cancel)
        {
            errorProvider.SetError(this.textBoxWindowWidth, Resources2.StringResource357());
        }
    }

    /// <summary>
    /// Cleaning all registered resources
    /// </summary>
    /// <param name="disposing">True, will clean managed resources</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Creates and arranges all controls of the dialog.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AnalysisOptionsDialog));
        this.HelpButton = new System.Windows.Forms.Button();
        this.CancelButton = new System.Windows.Forms.Button();
        this.OkButton = new System.Windows.Forms.Button();
        this.HintTip = new System.Windows.Forms.ToolTip(this.components);
        this.ContextHelp = new System.Windows.Forms.HelpProvider();
        this.labelWindowWidth = new System.Windows.Forms.Label();
        this.groupBox1 = new System.Windows.Forms.GroupBox();
        this.checkBoxLabels = new System.Windows.Forms.CheckBox();
        this.checkBoxNormalized = new System.Windows.Forms.CheckBox();
        this.labelDelayUnit = new System.Windows.Forms.Label();
        this.labelResolutionUnit = new System.Windows.Forms.Label();
        this.comboBoxUnit = new System.Windows.Forms.ComboBox();
        this.textBoxDelay = new System.Windows.Forms.TextBox();
        this.labelDelay = new System.Windows.Forms.Label();
        this.checkBoxSmoothing = new System.Windows.Forms.CheckBox();
        this.textBoxResolution = new System.Windows.Forms.TextBox();
        this.labelResolution = new System.Windows.Forms.Label();
        this.textBoxWindowWidth = new System.Windows.Forms.TextBox();
        this.groupBox2 = new System.Windows.Forms.GroupBox();
        this.rangePanel = new System.Windows.Forms.Panel();
        this.labelUpperUnit = new System.Windows.Forms.Label();
        this.textBoxUpperLimit = new System.Windows.Forms.TextBox();
        this.labelUpperLimit = new System.Windows.Forms.Label();
        this.labelLowerUnit = new System.Windows.Forms.Label();
        this.textBoxLowerLimit = new System.Windows.Forms.TextBox();
        this.labelLowerLimit = new System.Windows.Forms.Label();
        this.radioButtonAvg = new System.Windows.Forms.RadioButton();
        this.radioButtonMax = new System.Windows.Forms.RadioButton();
        this.radioButtonNone = new System.Windows.Forms.RadioButton();
        this.labelAveraging = new System.Windows.Forms.Label();
        this.checkBoxAutoRange = new System.Windows.Forms.CheckBox();
        this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
        this.groupBox1.SuspendLayout();
        this.groupBox2.SuspendLayout();
        this.rangePanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
        this.SuspendLayout();
        // 
        // HelpButton
        // 
        this.HelpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.HelpButton.BackColor = System.Drawing.SystemColors.Control;
        this.HelpButton.Cursor = System.Windows.Forms.Cursors.Default;
        this.HelpButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.HelpButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.HelpButton.ForeColor = System.Drawing.SystemColors.ControlText;
        this.HelpButton.Location = new System.Drawing.Point(392, 226);
        this.HelpButton.Name = ResourceStrings.GetString(-782349004);
        this.HelpButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.HelpButton.Size = new System.Drawing.Size(81, 25);
        this.HelpButton.TabIndex = 2;
        this.HelpButton.Text = ResourceStrings.GetString(-782348986);
        this.HelpButton.UseVisualStyleBackColor = false;
        this.HelpButton.Click += new System.EventHandler(this.HelpButtonClicked);
        // 
        // CancelButton
        // 
        this.CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.CancelButton.BackColor = System.Drawing.SystemColors.Control;
        this.CancelButton.Cursor = System.Windows.Forms.Cursors.Default;
        this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.CancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.CancelButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.CancelButton.ForeColor = System.Drawing.SystemColors.ControlText;
        this.CancelButton.Location = new System.Drawing.Point(302, 226);
        this.CancelButton.Name = ResourceStrings.GetString(-782348982);
        this.CancelButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.CancelButton.Size = new System.Drawing.Size(81, 25);
        this.CancelButton.TabIndex = 1;
        this.CancelButton.Text = ResourceStrings.GetString(-782348966);
        this.CancelButton.UseVisualStyleBackColor = false;
        // 
        // OkButton
        // 
        this.OkButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.OkButton.BackColor = System.Drawing.SystemColors.Control;
        this.OkButton.Cursor = System.Windows.Forms.Cursors.Default;
        this.OkButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.OkButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.OkButton.ForeColor = System.Drawing.SystemColors.ControlText;
        this.OkButton.Location = new System.Drawing.Point(212, 226);
        this.OkButton.Name = ResourceStrings.GetString(-782348493);
        this.OkButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.OkButton.Size = new System.Drawing.Size(81, 25);
        this.OkButton.TabIndex = 0;
        this.OkButton.Text = ResourceStrings.GetString(-782348473);
        this.OkButton.UseVisualStyleBackColor = false;
        this.OkButton.Click += new System.EventHandler(this.OkButtonClicked);
        // 
        // ContextHelp
        // 
        this.ContextHelp.HelpNamespace = ResourceStrings.GetString(-782348361);
        // 
        // labelWindowWidth
        // 
        this.labelWindowWidth.AutoSize = true;
        this.labelWindowWidth.Location = new System.Drawing.Point(24, 44);
        this.labelWindowWidth.Name = ResourceStrings.GetString(-782345563);
        this.labelWindowWidth.Size = new System.Drawing.Size(58, 13);
        this.labelWindowWidth.TabIndex = 6;
        this.labelWindowWidth.Text = ResourceStrings.GetString(-782345548);
        // 
        // groupBox1
        // 
        this.groupBox1.Controls.Add(this.checkBoxLabels);
        this.groupBox1.Controls.Add(this.checkBoxNormalized);
        this.groupBox1.Controls.Add(this.labelDelayUnit);
        this.groupBox1.Controls.Add(this.labelResolutionUnit);
        this.groupBox1.Controls.Add(this.comboBoxUnit);
        this.groupBox1.Controls.Add(this.textBoxDelay);
        this.groupBox1.Controls.Add(this.labelDelay);
        this.groupBox1.Controls.Add(this.checkBoxSmoothing);
        this.groupBox1.Controls.Add(this.textBoxResolution);
        this.groupBox1.Controls.Add(this.labelResolution);
        this.groupBox1.Controls.Add(this.textBoxWindowWidth);
        this.groupBox1.Controls.Add(this.labelWindowWidth);
        this.groupBox1.Location = new System.Drawing.Point(232, 12);
        this.groupBox1.Name = ResourceStrings.GetString(-782345531);
        this.groupBox1.Size = new System.Drawing.Size(240, 203);
        this.groupBox1.TabIndex = 4;
        this.groupBox1.TabStop = false;
        // 
        // checkBoxLabels
        // 
        this.checkBoxLabels.AutoSize = true;
        this.checkBoxLabels.Location = new System.Drawing.Point(88, 128);
        this.checkBoxLabels.Name = ResourceStrings.GetString(-782345515);
        this.checkBoxLabels.Size = new System.Drawing.Size(87, 17);
        this.checkBoxLabels.TabIndex = 4;
        this.checkBoxLabels.Text = ResourceStrings.GetString(-782345500);
        this.checkBoxLabels.UseVisualStyleBackColor = true;
        this.checkBoxLabels.CheckedChanged += new System.EventHandler(this.LabelsCheckedChanged);
        // 
        // checkBoxNormalized
        // 
        this.checkBoxNormalized.AutoSize = true;
        this.checkBoxNormalized.Location = new System.Drawing.Point(88, 151);
        this.checkBoxNormalized.Name = ResourceStrings.GetString(-782345485);
        this.checkBoxNormalized.Size = new System.Drawing.Size(94, 17);
        this.checkBoxNormalized.TabIndex = 5;
        this.checkBoxNormalized.Text = ResourceStrings.GetString(-782345725);
        this.checkBoxNormalized.UseVisualStyleBackColor = true;
        this.checkBoxNormalized.CheckedChanged += new System.EventHandler(this.NormalizedCheckedChanged);
        // 
        // labelDelayUnit
        // 
        this.labelDelayUnit.AutoSize = true;
        this.labelDelayUnit.Location = new System.Drawing.Point(158, 96);
        this.labelDelayUnit.Name = ResourceStrings.GetString(-782345697);
        this.labelDelayUnit.Size = new System.Drawing.Size(11, 13);
        this.labelDelayUnit.TabIndex = 18;
        this.labelDelayUnit.Text = ResourceStrings.GetString(-782345182);
        // 
        // labelResolutionUnit
        // 
        this.labelResolutionUnit.AutoSize = true;
        this.labelResolutionUnit.Location = new System.Drawing.Point(158, 70);
        this.labelResolutionUnit.Name = ResourceStrings.GetString(-782345696);
        this.labelResolutionUnit.Size = new System.Drawing.Size(11, 13);
        this.labelResolutionUnit.TabIndex = 17;
        this.labelResolutionUnit.Text = ResourceStrings.GetString(-782345182);
        // 
        // comboBoxUnit
        // 
        this.comboBoxUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.comboBoxUnit.FormattingEnabled = true;
        this.comboBoxUnit.Items.AddRange(new object[] {
        ResourceStrings.GetString(-782345672),
        ResourceStrings.GetString(-782345654),
        ResourceStrings.GetString(-782345636)});
        this.comboBoxUnit.Location = new System.Drawing.Point(158, 40);
        this.comboBoxUnit.Name = ResourceStrings.GetString(-782345618);
        this.comboBoxUnit.Size = new System.Drawing.Size(64, 21);
        this.comboBoxUnit.TabIndex = 1;
        this.comboBoxUnit.SelectedIndexChanged += new System.EventHandler(this.UnitSelectedIndexChanged);
        // 
        // textBoxDelay
        // 
        this.textBoxDelay.Location = new System.Drawing.Point(88, 93);
        this.textBoxDelay.Name = ResourceStrings.GetString(-782345616);
        this.textBoxDelay.Size = new System.Drawing.Size(64, 20);
        this.textBoxDelay.TabIndex = 3;
        this.textBoxDelay.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.textBoxDelay.Enter += new System.EventHandler(this.SelectAllText);
        this.textBoxDelay.Validating += new System.ComponentModel.CancelEventHandler(this.DelayTextBoxValidating);
        this.textBoxDelay.Validated += new System.EventHandler(this.TextBoxValidated);
        // 
        // labelDelay
        // 
        this.labelDelay.AutoSize = true;
        this.labelDelay.Location = new System.Drawing.Point(42, 96);
        this.labelDelay.Name = ResourceStrings.GetString(-782345856);
        this.labelDelay.Size = new System.Drawing.Size(38, 13);
        this.labelDelay.TabIndex = 12;
        this.labelDelay.Text = ResourceStrings.GetString(-782345840);
        // 
        // checkBoxSmoothing
        // 
        this.checkBoxSmoothing.AutoSize = true;
        this.checkBoxSmoothing.Location = new System.Drawing.Point(88, 174);
        this.checkBoxSmoothing.Name = ResourceStrings.GetString(-782345822);
        this.checkBoxSmoothing.Size = new System.Drawing.Size(88, 17);
        this.checkBoxSmoothing.TabIndex = 6;
        this.checkBoxSmoothing.Text = ResourceStrings.GetString(-782345806);
        this.checkBoxSmoothing.UseVisualStyleBackColor = true;
        this.checkBoxSmoothing.CheckedChanged += new System.EventHandler(this.SmoothingCheckedChanged);
        // 
        // textBoxResolution
        // 
        this.textBoxResolution.Location = new System.Drawing.Point(88, 67);
        this.textBoxResolution.Name = ResourceStrings.GetString(-782345792);
        this.textBoxResolution.Size = new System.Drawing.Size(64, 20);
        this.textBoxResolution.TabIndex = 2;
        this.textBoxResolution.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.textBoxResolution.Enter += new System.EventHandler(this.SelectAllText);
        this.textBoxResolution.Validating += new System.ComponentModel.CancelEventHandler(this.ResolutionTextBoxValidating);
        this.textBoxResolution.Validated += new System.EventHandler(this.TextBoxValidated);
        // 
        // labelResolution
        // 
        this.labelResolution.AutoSize = true;
        this.labelResolution.Location = new System.Drawing.Point(20, 70);
        this.labelResolution.Name = ResourceStrings.GetString(-782345764);
        this.labelResolution.Size = new System.Drawing.Size(60, 13);
        this.labelResolution.TabIndex = 9;
        this.labelResolution.Text = ResourceStrings.GetString(-782345752);
        // 
        // textBoxWindowWidth
        // 
        this.textBoxWindowWidth.Location = new System.Drawing.Point(88, 41);
        this.textBoxWindowWidth.Name = ResourceStrings.GetString(-782345978);
        this.textBoxWindowWidth.Size = new System.Drawing.Size(64, 20);
        this.textBoxWindowWidth.TabIndex = 0;
        this.textBoxWindowWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.textBoxWindowWidth.Enter += new System.EventHandler(this.SelectAllText);
        this.textBoxWindowWidth.Validating += new System.ComponentModel.CancelEventHandler(this.WindowWidthTextBoxValidating);
        this.textBoxWindowWidth.Validated += new System.EventHandler(this.TextBoxValidated);
        // 
        // groupBox2
        // 
        this.groupBox2.Controls.Add(this.rangePanel);
        this.groupBox2.Controls.Add(this.radioButtonAvg);
        this.groupBox2.Controls.Add(this.radioButtonMax);
        this.groupBox2.Controls.Add(this.radioButtonNone);
        this.groupBox2.Controls.Add(this.labelAveraging);
        this.groupBox2.Controls.Add(this.checkBoxAutoRange);
        this.groupBox2.Location = new System.Drawing.Point(12, 12);
        this.groupBox2.Name = ResourceStrings.GetString(-782345964);
        this.groupBox2.Size = new System.Drawing.Size(214, 203);
        this.groupBox2.TabIndex = 3;
        this.groupBox2.TabStop = false;
        this.groupBox2.Text = ResourceStrings.GetString(-782345948);
        // 
        // rangePanel
        // 
        this.rangePanel.Controls.Add(this.labelUpperUnit);
        this.rangePanel.Controls.Add(this.textBoxUpperLimit);
        this.rangePanel.Controls.Add(this.labelUpperLimit);
        this.rangePanel.Controls.Add(this.labelLowerUnit);
        this.rangePanel.Controls.Add(this.textBoxLowerLimit);
        this.rangePanel.Controls.Add(this.labelLowerLimit);
        this.rangePanel.Enabled = false;
        this.rangePanel.Location = new System.Drawing.Point(6, 138);
        this.rangePanel.Name = ResourceStrings.GetString(-782345930);
        this.rangePanel.Size = new System.Drawing.Size(202, 53);
        this.rangePanel.TabIndex = 31;
        // 
        // labelUpperUnit
        // 
        this.labelUpperUnit.AutoSize = true;
        this.labelUpperUnit.Location = new System.Drawing.Point(154, 6);
        this.labelUpperUnit.Name = ResourceStrings.GetString(-782345927);
        this.labelUpperUnit.Size = new System.Drawing.Size(20, 13);
        this.labelUpperUnit.TabIndex = 60;
        this.labelUpperUnit.Text = ResourceStrings.GetString(-782349009);
        // 
        // textBoxUpperLimit
        // 
        this.textBoxUpperLimit.Location = new System.Drawing.Point(93, 3);
        this.textBoxUpperLimit.Name = ResourceStrings.GetString(-782345910);
        this.textBoxUpperLimit.Size = new System.Drawing.Size(55, 20);
        this.textBoxUpperLimit.TabIndex = 0;
        this.textBoxUpperLimit.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.textBoxUpperLimit.Enter += new System.EventHandler(this.SelectAllText);
        this.textBoxUpperLimit.Validating += new System.ComponentModel.CancelEventHandler(this.UpperLimitTextBoxValidating);
        this.textBoxUpperLimit.Validated += new System.EventHandler(this.TextBoxValidated);
        // 
        // labelUpperLimit
        // 
        this.labelUpperLimit.AutoSize = true;
        this.labelUpperLimit.Location = new System.Drawing.Point(33, 6);
        this.labelUpperLimit.Name = ResourceStrings.GetString(-782345889);
        this.labelUpperLimit.Size = new System.Drawing.Size(54, 13);
        this.labelUpperLimit.TabIndex = 58;
        this.labelUpperLimit.Text = ResourceStrings.GetString(-782345888);
        // 
        // labelLowerUnit
        // 
        this.labelLowerUnit.AutoSize = true;
        this.labelLowerUnit.Location = new System.Drawing.Point(154, 32);
        this.labelLowerUnit.Name = ResourceStrings.GetString(-782345869);
        this.labelLowerUnit.Size = new System.Drawing.Size(20, 13);
        this.labelLowerUnit.TabIndex = 51;
        this.labelLowerUnit.Text = ResourceStrings.GetString(-782349009);
        // 
        // textBoxLowerLimit
        // 
        this.textBoxLowerLimit.Location = new System.Drawing.Point(93, 29);
        this.textBoxLowerLimit.Name = ResourceStrings.GetString(-782346108);
        this.textBoxLowerLimit.Size = new System.Drawing.Size(55, 20);
        this.textBoxLowerLimit.TabIndex = 1;
        this.textBoxLowerLimit.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.textBoxLowerLimit.Enter += new System.EventHandler(this.SelectAllText);
        this.textBoxLowerLimit.Validating += new System.ComponentModel.CancelEventHandler(this.LowerLimitTextBoxValidating);
        this.textBoxLowerLimit.Validated += new System.EventHandler(this.TextBoxValidated);
        // 
        // labelLowerLimit
        // 
        this.labelLowerLimit.AutoSize = true;
        this.labelLowerLimit.Location = new System.Drawing.Point(36, 32);
        this.labelLowerLimit.Name = ResourceStrings.GetString(-782346103);
        this.labelLowerLimit.Size = new System.Drawing.Size(51, 13);
        this.labelLowerLimit.TabIndex = 49;
        this.labelLowerLimit.Text = ResourceStrings.GetString(-782346086);
        // 
        // radioButtonAvg
        // 
        this.radioButtonAvg.AutoSize = true;
        this.radioButtonAvg.Location = new System.Drawing.Point(99, 70);
        this.radioButtonAvg.Name = ResourceStrings.GetString(-782346067);
        this.radioButtonAvg.Size = new System.Drawing.Size(96, 17);
        this.radioButtonAvg.TabIndex = 2;
        this.radioButtonAvg.TabStop = true;
        this.radioButtonAvg.Text = ResourceStrings.GetString(-782346053);
        this.radioButtonAvg.UseVisualStyleBackColor = true;
        this.radioButtonAvg.Click += new System.EventHandler(this.AverageClicked);
        // 
        // radioButtonMax
        // 
        this.radioButtonMax.AutoSize = true;
        this.radioButtonMax.Location = new System.Drawing.Point(99, 47);
        this.radioButtonMax.Name = ResourceStrings.GetString(-782346025);
        this.radioButtonMax.Size = new System.Drawing.Size(102, 17);
        this.radioButtonMax.TabIndex = 1;
        this.radioButtonMax.TabStop = true;
        this.radioButtonMax.Text = ResourceStrings.GetString(-782346011);
        this.radioButtonMax.UseVisualStyleBackColor = true;
        this.radioButtonMax.Click += new System.EventHandler(this.MaximumClicked);
        // 
        // radioButtonNone
        // 
        this.radioButtonNone.AutoSize = true;
        this.radioButtonNone.Location = new System.Drawing.Point(99, 24);
        this.radioButtonNone.Name = ResourceStrings.GetString(-782345986);
        this.radioButtonNone.Size = new System.Drawing.Size(39, 17);
        this.radioButtonNone.TabIndex = 0;
        this.radioButtonNone.TabStop = true;
        this.radioButtonNone.Text = ResourceStrings.GetString(-782346227);
        this.radioButtonNone.UseVisualStyleBackColor = true;
        this.radioButtonNone.Click += new System.EventHandler(this.NoneClicked);
        // 
        // labelAveraging
        // 
        this.labelAveraging.AutoSize = true;
        this.labelAveraging.Location = new System.Drawing.Point(19, 26);
        this.labelAveraging.Name = ResourceStrings.GetString(-782346222);
        this.labelAveraging.Size = new System.Drawing.Size(74, 13);
        this.labelAveraging.TabIndex = 25;
        this.labelAveraging.Text = ResourceStrings.GetString(-782346203);
        // 
        // checkBoxAutoRange
        // 
        this.checkBoxAutoRange.AutoSize = true;
        this.checkBoxAutoRange.Location = new System.Drawing.Point(99, 115);
        this.checkBoxAutoRange.Name = ResourceStrings.GetString(-782346178);
        this.checkBoxAutoRange.Size = new System.Drawing.Size(78, 17);
        this.checkBoxAutoRange.TabIndex = 3;
        this.checkBoxAutoRange.Text = ResourceStrings.GetString(-782346163);
        this.checkBoxAutoRange.UseVisualStyleBackColor = true;
        this.checkBoxAutoRange.Click += new System.EventHandler(this.AutoRangeClicked);
        // 
        // errorProvider
        // 
        this.errorProvider.ContainerControl = this;
        // 
        // AnalysisOptionsDialog
        // 
        this.AcceptButton = this.OkButton;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        base.CancelButton = this.CancelButton;
        this.ClientSize = new System.Drawing.Size(485, 263);
        this.Controls.Add(this.groupBox2);
        this.Controls.Add(this.groupBox1);
        this.Controls.Add(this.HelpButton);
        this.Controls.Add(this.CancelButton);
        this.Controls.Add(this.OkButton);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.ContextHelp.SetHelpKeyword(this, ResourceStrings.GetString(-782346150));
        this.ContextHelp.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject(ResourceStrings.GetString(-782348694))));
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = ResourceStrings.GetString(-782346366);
        this.ContextHelp.SetShowHelp(this, true);
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = ResourceStrings.GetString(-782346338);
        this.groupBox1.ResumeLayout(false);
        this.groupBox1.PerformLayout();
        this.groupBox2.ResumeLayout(false);
        this.groupBox2.PerformLayout();
        this.rangePanel.ResumeLayout(false);
        this.rangePanel.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
        this.ResumeLayout(false);

    }
}
