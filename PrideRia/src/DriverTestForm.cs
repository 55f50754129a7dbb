/*
 * Shows a level meter for each recorder channel, at most two, while the Play button starts a test
 * playback with the player's full channel count or stops a running one; closing the form cancels
 * the shared token, stops playback and disables every meter.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using PrideRia.App.Measurement;
using PrideRia.Domain.Audio;
using PrideRia.Services;

/// <summary>
/// Test of the sound driver: the test impulse is played on every output channel of the chosen
/// device setup while the level meters show what each input channel records.
/// </summary>
internal sealed partial class DriverTestForm : Form
{
    private readonly CancellationTokenSource cancellation = new CancellationTokenSource();

    internal DriverTestForm()
    {
        InitializeComponent();
        VUOptions options = new MeasurementSetup().VuOptions;
        // Math.Min caps the meters at two: a recorder with 8 channels gets meters for channels 0
        // and 1 only.
        for (short channel = 0; channel < Math.Min((int)SoundSystem.gSys.Recorder.MaxChannels, 2); channel++)
        {
            VUDisplay display = new VUDisplay(options);
            display.Channels = new List<short> { channel };
            display.Width = display.MinWidth;
            display.Height = MeterPanel.ClientSize.Height;
            MeterPanel.Controls.Add(display);
        }
    }

    private void OnPlayClick(object sender, EventArgs e)
    {
        Player player = SoundSystem.gSys.Player;
        // The caption becomes Stop only when the start returns E_OK; a failed start leaves it at
        // Play, so the next click tries to start again.
        if (player.IsPlaying)
        {
            player.StopPlay();
            PlayButton.Text = "Play";
        }
        else if (player.StartTestPlay(player.MaxChannels, (int)SoundSystem.gSys.SampleRate, player.SampleFormat, cancellation.Token) == Error.E_OK)
        {
            PlayButton.Text = "Stop";
        }
    }

    private void OnFormClosing(object sender, FormClosingEventArgs e)
    {
        cancellation.Cancel();
        if (SoundSystem.gSys.Player.IsPlaying)
            SoundSystem.gSys.Player.StopPlay();
        // The cast in this foreach holds because the constructor adds only VUDisplay controls to
        // MeterPanel.
        foreach (VUDisplay display in MeterPanel.Controls)
            display.Disable();
    }
}
