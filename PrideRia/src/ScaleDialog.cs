using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using IxvoRix;
using PrideRia.App.Settings;
using PrideRia.Domain;
using PrideRia.Services;
using PrideRia.Services.UI;

/// <summary>
/// Scales a wave measured in a scale model to full size with the Scaler: its time stretched by
/// the scale factor and, if asked, the air absorption of the model traded for that of the full
/// scale. The result opens as a new recording, as the reflection analysis does.
/// </summary>
internal sealed partial class ScaleDialog : Form
{
    private readonly clsWave wave;

    private bool cancelled;

    internal ScaleDialog(clsWave wave)
    {
        this.wave = wave;
        InitializeComponent();
        algorithmComboBox.SelectedIndex = 0;
        // The full scale starts in the program's air; the model in the file's, or in the
        // program's (taken as entered) when the file holds none.
        Settings settings = Settings.Instance();
        actualTempBox.Text = settings.Temperature.ToString();
        actualHumidityBox.Text = settings.Humidity.ToString();
        actualPressureBox.Text = settings.Pressure.ToString();
        overrideCheckBox.Checked = !(wave.AudioFile.Pressure > 0f);
        modelTempBox.Text = overrideCheckBox.Checked ? actualTempBox.Text : wave.AudioFile.Temperature.ToString();
        modelHumidityBox.Text = overrideCheckBox.Checked ? actualHumidityBox.Text : wave.AudioFile.Humidity.ToString();
        modelPressureBox.Text = overrideCheckBox.Checked ? actualPressureBox.Text : wave.AudioFile.Pressure.ToString();
    }

    private void OkButton_Click(object sender, EventArgs e)
    {
        try
        {
            okButton.Enabled = false;
            cancelled = false;
            string tempFileName = Path.GetTempFileName();
            bool newRecording = wave.NewRecording;
            wave.SaveAs(tempFileName);
            wave.NewRecording = newRecording;
            using (Scaler scaler = new Scaler())
            {
                scaler.ScaleFactor = InputParser.UIParseFloat(scaleFactorBox.Text, 10f);
                scaler.ModelTemp = InputParser.UIParseFloat(modelTempBox.Text, 20f);
                scaler.ModelHumidity = InputParser.UIParseFloat(modelHumidityBox.Text, 50f);
                scaler.ModelPressure = InputParser.UIParseFloat(modelPressureBox.Text, 1013f);
                scaler.ActualTemp = InputParser.UIParseFloat(actualTempBox.Text, 20f);
                scaler.ActualHumidity = InputParser.UIParseFloat(actualHumidityBox.Text, 50f);
                scaler.ActualPressure = InputParser.UIParseFloat(actualPressureBox.Text, 1013f);
                scaler.Absorption = absorptionCheckBox.Checked;
                scaler.ModelOverride = overrideCheckBox.Checked;
                scaler.Octaves = octavesCheckBox.Checked;
                scaler.Algorithm = (short)algorithmComboBox.SelectedIndex;
                Cursor = Cursors.AppStarting;
                // The scaler signals completion with a negative progress; Cancel is passed on every poll.
                float progress = 0f;
                Error error = (Error)scaler.ScaleWave(tempFileName);
                while (error == Error.E_OK && progress >= 0f)
                {
                    Thread.Sleep(50);
                    Application.DoEvents();
                    error = (Error)scaler.ScaleStatus(cancelled, ref progress);
                    progressBar.Value = (int)Math.Min(100f, Math.Max(0f, progress));
                }
                Cursor = Cursors.Default;
                if (error != Error.E_OK)
                {
                    ErrorHandler.HandleError(error);
                }
                else if (!cancelled)
                {
                    clsWave scaled = Waves.Instance().NewWave();
                    scaled.LoadFile(tempFileName, string.Empty);
                    scaled.Changed = true;
                    scaled.NewRecording = true;
                    scaled.Show(FixPos: false);
                    DialogResult = DialogResult.OK;
                }
            }
            Close();
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    private void CancelButton_Click(object sender, EventArgs e)
    {
        cancelled = true;
        if (okButton.Enabled)
            Close();
    }
}
