/*
 * Collects settings for generating either a plain signal or a measurement stimulus from an audio
 * file, and stores them in a Controller built from that file. The constructor keeps the file's
 * sample rate and sample count. When the form is shown, the combo boxes are filled and
 * UpdateControls copies the controller's values into the controls. Input handlers write each
 * change straight back to the controller. Validating handlers store a value only when it parses
 * and lies in range; otherwise they keep focus in the box and show an error, which Validated
 * clears. OK asks the controller to generate for the active tab and always closes the form.
 */
using IxvoRix;
using PrideRia.App.Generate;
using PrideRia.Domain.Stimulus;
using PrideRia.Services;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using PrideRia.Domain.Audio;
using PrideRia.Services.UI;

internal sealed partial class SignalGeneratorForm : Form
{
    private Controller controller;

    /// <summary>
    /// The default is replaced in the constructor. The value sets the order labels, the minimum
    /// length in seconds and which stimuli are offered.
    /// </summary>
    private int sampleRate = 48000;

    /// <summary>
    /// When this is nonzero, the minimum accepted length drops to 1.
    /// </summary>
    private int sampleCount;

    private void OkButton_Click(object sender, EventArgs e)
    {
        try
        {
            // Locks every input before generation. Nothing re-enables them, because the finally
            // block always closes the form.
            okButton.Enabled = false;
            cancelButton.Enabled = false;
            signalTabPage.Enabled = false;
            stimulusTabPage.Enabled = false;
            lengthGroupBox.Enabled = false;
            orderGroupBox.Enabled = false;
            volumeGroupBox.Enabled = false;
            if (controller.IsSignal)
            {
                // If generation returns false, DialogResult is left as it was before Close.
                if (controller.GenerateSignal())
                {
                    base.DialogResult = DialogResult.OK;
                }
            }
            else if (controller.GenerateStimulus())
            {
                base.DialogResult = DialogResult.OK;
            }
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
            base.DialogResult = DialogResult.Cancel;
        }
        finally
        {
            Close();
        }
    }

    private void HelpButton_Click(object sender, EventArgs e)
    {
        Help.ShowHelp(this, WinFormSupport.HelpUrl, HelpNavigator.Topic, helpProvider.GetHelpKeyword(this));
    }

    private void TabControl_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Index 0 is the signal page and any other index is the stimulus page. UpdateControls then
        // swaps the length and order groups, which sit in almost the same spot.
        controller.IsSignal = tabControl.SelectedIndex == 0;
        UpdateControls();
    }

    private void SamplesRadioButton_CheckedChanged(object sender, EventArgs e)
    {
        try
        {
            // CheckedChanged fires for the button losing its check as well as the one gaining it.
            // Acting only when checked means each switch updates once; the seconds button has its
            // own handler.
            if (samplesRadioButton.Checked)
            {
                controller.LengthInSamples = true;
                UpdateControls();
            }
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    private void LengthTextBox_Validating(object sender, CancelEventArgs e)
    {
        // Cancel is set first, so any input that is not accepted keeps focus here and suppresses
        // Validated.
        e.Cancel = true;
        int result = int.Parse(Resources2.StringResource315());
        if (sampleCount > 0)
        {
            result = 1;
        }
        float result2;
        // Parsing uses the invariant culture and allows thousands separators, so "1,000" reads as
        // 1000. Samples mode needs at least the minimum; seconds mode needs strictly more than
        // minimum/sampleRate. With a minimum of 1 at 48000 Hz, that means more than about
        // 0.0000208 s.
        if (float.TryParse(lengthTextBox.Text, NumberStyles.Float | NumberStyles.AllowThousands, Cultures.InvariantCulture, out result2) && ((controller.LengthInSamples && result2 >= (float)result) || (!controller.LengthInSamples && result2 > (float)result / (float)sampleRate)))
        {
            controller.Length = result2;
            e.Cancel = false;
        }
        if (e.Cancel)
        {
            string text = string.Format(Resources2.StringResource385(), result, ResourceStrings.GetString(-782345636));
            if (controller.LengthInSamples)
            {
                text = string.Format(Resources2.StringResource385(), (float)result / (float)sampleRate, ResourceStrings.GetString(-782345654));
            }
            errorProvider.SetError(lengthTextBox, text);
        }
    }

    private void LinearRadioButton_CheckedChanged(object sender, EventArgs e)
    {
        try
        {
            if (linearRadioButton.Checked)
            {
                controller.LinearVolume = true;
                UpdateControls();
            }
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    private void DbRadioButton_CheckedChanged(object sender, EventArgs e)
    {
        try
        {
            if (dbRadioButton.Checked)
            {
                controller.LinearVolume = false;
                UpdateControls();
            }
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    private void EndVolumeTextBox_Validating(object sender, CancelEventArgs e)
    {
        e.Cancel = true;
        float result;
        // Linear volume must be non-negative, while dB accepts any value. Unlike the length box,
        // this parse uses the current culture.
        if (float.TryParse(endVolumeTextBox.Text, out result) && ((controller.LinearVolume && result >= 0f) || !controller.LinearVolume))
        {
            controller.EndVolume = result;
            e.Cancel = false;
        }
        if (e.Cancel)
        {
            errorProvider.SetError(endVolumeTextBox, Resources2.StringResource386());
        }
    }

    private void LinSweepRadioButton_CheckedChanged(object sender, EventArgs e)
    {
        // The log radio button also writes LinSweep. Both handlers fire when the choice moves, and
        // they agree on the value.
        controller.LinSweep = linSweepRadioButton.Checked;
    }

    private void FillSignals()
    {
        // Items are added in enum order. UpdateControls relies on this when it selects by position
        // in Enum.GetValues.
        SignalType[] array = (SignalType[])Enum.GetValues(typeof(SignalType));
        foreach (SignalType signalType in array)
        {
            signalComboBox.Items.Add(new ListItemEx<SignalType>(Controller.SignalName(signalType), signalType));
            if (signalType == controller.Signal)
            {
                signalComboBox.SelectedIndex = signalComboBox.Items.Count - 1;
            }
        }
    }

    private void FillOrders()
    {
        // Each order label shows the order and 2^order/sampleRate seconds; for example, order 16
        // at 48000 Hz gives 65536/48000 ≈ 1.365 s.
        AudioFile.RateType rateType = AudioFile.FrequencyToRateType(sampleRate);
        for (short num = Player.MinLength(rateType); num <= Player.MaxLength(rateType); num = (short)(num + 1))
        {
            float num2 = (float)Math.Pow(2.0, num) / (float)sampleRate;
            string text = string.Format(ResourceStrings.GetString(-782343284), num, num2);
            orderComboBox.Items.Add(new ListItemEx<short>(text, num));
            if (num == controller.Order)
            {
                orderComboBox.SelectedIndex = orderComboBox.Items.Count - 1;
            }
        }
    }

    private void StimulusComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
        controller.Stimulus = ((ListItemEx<AudioFile.StimulusType>)stimulusComboBox.SelectedItem).ItemData;
        if (controller.Stimulus == AudioFile.StimulusType.Snap)
        {
            // The list starts at MinLength, so order 19 sits at index 19 minus that minimum; with
            // a minimum of 14 that is index 5. This assumes 19 lies within the rate's range.
            orderComboBox.SelectedIndex = 19 - Player.MinLength(AudioFile.FrequencyToRateType(sampleRate));
        }
    }

    private void IntermittentCheckBox_CheckedChanged(object sender, EventArgs e)
    {
        controller.Intermittent = intermittentCheckBox.Checked;
    }

    private void FillStimuli()
    {
        try
        {
            stimulusComboBox.BeginUpdate();
            stimulusComboBox.Items.Clear();
            // Each entry carries a second stimulus type besides its main one. The selection loop
            // below matches on ItemData only.
            stimulusComboBox.Items.Add(new ListItemEx<AudioFile.StimulusType>(clsStimulus.DisplayName(AudioFile.StimulusType.SweepUpDeep), AudioFile.StimulusType.SweepUpDeep, AudioFile.StimulusType.SweepDownDeep));
            stimulusComboBox.Items.Add(new ListItemEx<AudioFile.StimulusType>(clsStimulus.DisplayName(AudioFile.StimulusType.SweepUpInsert), AudioFile.StimulusType.SweepUpInsert, AudioFile.StimulusType.SweepDownInsert));
            stimulusComboBox.Items.Add(new ListItemEx<AudioFile.StimulusType>(clsStimulus.DisplayName(AudioFile.StimulusType.SweepUpSuppress), AudioFile.StimulusType.SweepUpSuppress, AudioFile.StimulusType.SweepDownSuppress));
            stimulusComboBox.Items.Add(new ListItemEx<AudioFile.StimulusType>(clsStimulus.DisplayName(AudioFile.StimulusType.Snap), AudioFile.StimulusType.Snap, AudioFile.StimulusType.SnapBackground));
            stimulusComboBox.Items.Add(new ListItemEx<AudioFile.StimulusType>(clsStimulus.DisplayName(AudioFile.StimulusType.Burst), AudioFile.StimulusType.Burst, AudioFile.StimulusType.BurstBackground));
            stimulusComboBox.Items.Add(new ListItemEx<AudioFile.StimulusType>(clsStimulus.DisplayName(AudioFile.StimulusType.Hilbert), AudioFile.StimulusType.Hilbert, AudioFile.StimulusType.HilbertBackground));
            // The noise-filter entry exists only at these two rates, so positions after it shift.
            // This is why selection is done by value rather than by index.
            if (sampleRate == 96000 || sampleRate == 192000)
            {
                stimulusComboBox.Items.Add(new ListItemEx<AudioFile.StimulusType>(clsStimulus.DisplayName(AudioFile.StimulusType.WhiteNoiseFilter), AudioFile.StimulusType.WhiteNoiseFilter, AudioFile.StimulusType.WhiteNoise));
            }
            stimulusComboBox.Items.Add(new ListItemEx<AudioFile.StimulusType>(clsStimulus.DisplayName(AudioFile.StimulusType.Sweep), AudioFile.StimulusType.Sweep, AudioFile.StimulusType.SweepBackground));
            stimulusComboBox.Items.Add(new ListItemEx<AudioFile.StimulusType>(clsStimulus.DisplayName(AudioFile.StimulusType.Delta), AudioFile.StimulusType.Delta, AudioFile.StimulusType.SilenceDuration));
            for (int i = 0; i < stimulusComboBox.Items.Count; i++)
            {
                ListItemEx<AudioFile.StimulusType> listItemEx = (ListItemEx<AudioFile.StimulusType>)stimulusComboBox.Items[i];
                if (listItemEx.ItemData == controller.Stimulus)
                {
                    stimulusComboBox.SelectedIndex = i;
                }
            }
            // Falls back to the first entry when the controller's stimulus is not offered at this
            // rate.
            if (stimulusComboBox.SelectedIndex == -1)
            {
                stimulusComboBox.SelectedIndex = 0;
            }
            stimulusComboBox.EndUpdate();
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    private void TextBox_Validated(object sender, EventArgs e)
    {
        Control control = (Control)sender;
        // Validated only runs when Validating left Cancel false, so the error is cleared only once
        // the value has been accepted.
        errorProvider.SetError(control, string.Empty);
    }

    private void TextBox_Enter(object sender, EventArgs e)
    {
        TextBox textBox = (TextBox)sender;
        textBox.SelectAll();
    }

    private void UpdateControls()
    {
        lengthGroupBox.Visible = controller.IsSignal;
        orderGroupBox.Visible = !controller.IsSignal;
        // Brings the visible group to the front of the z-order, since the two groups overlap.
        Controls.SetChildIndex(lengthGroupBox, controller.IsSignal ? 0 : 1);
        Controls.SetChildIndex(orderGroupBox, controller.IsSignal ? 1 : 0);
        // Setting Checked raises CheckedChanged, which calls back into this method. The second
        // pass writes the same values, so no further events fire and the recursion stops.
        secondsRadioButton.Checked = !controller.LengthInSamples;
        samplesRadioButton.Checked = controller.LengthInSamples;
        // Uses the invariant culture. The length validator parses the same way; the other
        // validators use the current culture, so a comma-decimal locale may reject their text.
        lengthTextBox.Text = controller.Length.ToString(Cultures.InvariantCulture);
        linearRadioButton.Checked = controller.LinearVolume;
        dbRadioButton.Checked = !controller.LinearVolume;
        startVolumeTextBox.Text = controller.StartVolume.ToString(Cultures.InvariantCulture);
        endVolumeTextBox.Text = controller.EndVolume.ToString(Cultures.InvariantCulture);
        endVolumeCheckBox.Checked = controller.UseEndVolume;
        startFrequencyTextBox.Text = controller.StartFrequency.ToString(Cultures.InvariantCulture);
        endFrequencyTextBox.Text = controller.EndFrequency.ToString(Cultures.InvariantCulture);
        intermittentCheckBox.Checked = controller.Intermittent;
        // Enum positions match combo indices because FillSignals adds items in this order. If no
        // value matches, the selection is left unchanged.
        Array values = Enum.GetValues(typeof(SignalType));
        for (int i = 0; i < values.Length; i++)
        {
            if ((SignalType)values.GetValue(i) == controller.Signal)
            {
                signalComboBox.SelectedIndex = i;
                break;
            }
        }
    }

    internal SignalGeneratorForm(AudioFile audioFile)
    {
        sampleRate = audioFile.SampleRate;
        sampleCount = audioFile.SampleCount;
        // The controller must exist before InitializeComponent wires the handlers, because every
        // handler dereferences it.
        controller = new Controller(audioFile);
        InitializeComponent();
    }
}
