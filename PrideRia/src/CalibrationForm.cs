using System;
using System.Collections.Generic;
using System.Windows.Forms;
using IxvoRix;
using PrideRia.Domain;
using PrideRia.Domain.Audio;

/// <summary>
/// Level calibration of a wave or of a new recording's channels: the recorded level of a
/// calibrator (its RMS in dB less the input gain) is set against the calibrator's level. A wave gets
/// the offset in its header; a new recording's channels become a level calibration of the device
/// setup, by the name given.
/// </summary>
internal sealed partial class CalibrationForm : Form
{
    private readonly clsWave wave;
    private readonly List<short> channels = new List<short>();
    private readonly List<double> levels = new List<double>();

    internal CalibrationForm(clsWave wave)
    {
        InitializeComponent();
        this.wave = wave;
        for (short c = 0; c < wave.AudioFile.Channels; c++)
            AddLevel(c, wave.AudioFile, c);
        NameBox.Text = wave.AudioFile.LevelCalID;
    }

    internal CalibrationForm(List<string> recordings, List<short> channels)
    {
        InitializeComponent();
        // One recording per receiver, its channels in the order of the selected channels.
        int next = 0;
        foreach (string recording in recordings)
        {
            using (AudioFile af = new AudioFile())
            {
                if (af.Load(recording) != 0)
                    continue;
                for (short c = 0; c < af.Channels && next < channels.Count; c++)
                    AddLevel(channels[next++], af, c);
            }
        }
        NameBox.Text = SoundSystem.gSys.DeviceSetup.GetDefaultLevelCalibration()?.Name ?? string.Empty;
    }

    private void AddLevel(short channel, AudioFile af, short c)
    {
        double sum = 0.0;
        double[] data = af.get_Data(c);
        foreach (double v in data)
            sum += v * v;
        double level = 10.0 * Math.Log10(sum / Math.Max(data.Length, 1)) - af.get_InputGain(c);
        channels.Add(channel);
        levels.Add(level);
        LevelList.Items.Add(new ListViewItem(new[] { (channel + 1).ToString(), level.ToString("0.0") }));
    }

    private void OnOkClick(object sender, EventArgs e)
    {
        float reference = (float)ReferenceBox.Value;
        if (wave != null)
        {
            wave.AudioFile.CalType = AudioFile.CalibrationType.CAL_SPL;
            wave.AudioFile.LevelCalID = NameBox.Text;
            for (int i = 0; i < channels.Count; i++)
                wave.SetGainCalLvl(channels[i], reference - (float)levels[i]);
            return;
        }
        LevelCalibration calibration = new LevelCalibration(NameBox.Text);
        calibration.Type = AudioFile.CalibrationType.CAL_SPL;
        for (int i = 0; i < channels.Count; i++)
            calibration.SetSensitivity(channels[i], (float)levels[i] - reference);
        SoundSystem.gSys.DeviceSetup.AddLevelCalibration(calibration);
        calibration.OnUpdate();
    }
}
