using System;
using System.Collections.Generic;
using System.IO;
using PrideRia.Domain;
using Xunit;

namespace PrideRia.Remaining.Tests
{
    /// <summary>
    /// The wave's measurement settings (AudioParamsForm from the wave window): the values typed in
    /// are written to the wave's header on OK, and the saved file holds them when it is opened again.
    /// </summary>
    public class MeasurementSettingsTests
    {
        [Fact]
        public void TheSettingsTypedInAreWrittenToTheHeaderAndKeptInTheSavedFile()
        {
            SettingsStore.Ensure();
            string path = Path.Combine(Path.GetTempPath(), "params-" + Guid.NewGuid().ToString("N") + ".wav");
            TestWave.WritePcm16(path, 48000, 2, 4800, (frame, channel) => (short)(8000 * Math.Sin(frame * 0.13)));
            clsWave wave = Waves.Instance().NewWave();
            wave.LoadFile(path);
            wave.Show(false);
            using (var form = new AudioParamsForm(new List<clsParams> { new clsParams(wave) }, false))
            {
                form.Show();
                form.TemperatureBox.Text = "23.5";
                form.ProjectBox.Text = "hall";
                // The number boxes show the hidden-string placeholder format until numbers are typed.
                form.SourceNoBox.Text = "2";
                form.ReceiverNoBox.Text = "5";
                form.RotationBox.Text = "90";
                form.OkButton.PerformClick();
            }
            Assert.True(wave.Changed);
            Assert.True(wave.SaveAs(path));
            wave.Close();

            clsWave again = Waves.Instance().NewWave();
            again.LoadFile(path);
            Assert.Equal(23.5f, again.AudioFile.Temperature);
            Assert.Equal("hall", again.AudioFile.Project);
            Assert.Equal(90, again.AudioFile.Rotation);
            again.Close();
            File.Delete(path);
        }
    }
}
