using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using IxvoRix;
using PrideRia.App.Generate;
using PrideRia.Domain;
using Xunit;

namespace PrideRia.Generate.Tests
{
    /// <summary>
    /// The signal generator as the wave editor joins it: SignalGeneratorForm over the open wave's
    /// file, its Controller, the clipboard, and the editor's paste (Clip2File, InsertFile).
    /// </summary>
    public class GenerateTests : IDisposable
    {
        private const int Rate = 48000;

        private readonly string dir = Path.Combine(Path.GetTempPath(), "prideria-gen-" + Guid.NewGuid().ToString("N"));

        public GenerateTests()
        {
            Directory.CreateDirectory(dir);
            SettingsStore.Ensure();
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// OK on the form makes the controller's signal (a 1 kHz sine at half scale, 480 samples)
        /// and puts it on the clipboard; the paste inserts it before the wave's 480 silent samples.
        /// </summary>
        [Fact]
        public void TheFormsSineIsPastedIntoTheOpenWave()
        {
            clsWave wave = Waves.Instance().LoadWave(WriteSilence("base.wav", 480));
            Assert.True(wave.Valid);
            using (var form = new SignalGeneratorForm(wave.AudioFile))
            {
                Controller controller = Field<Controller>(form, "controller");
                controller.IsSignal = true;
                controller.Signal = SignalType.Sine;
                controller.StartFrequency = 1000f;
                controller.LengthInSamples = true;
                controller.Length = 480f;
                controller.LinearVolume = true;
                controller.StartVolume = 0.5f;
                controller.UseEndVolume = false;
                form.Show();
                Application.DoEvents();
                form.okButton.PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }

            string clip = Path.Combine(dir, "clip.wav");
            Assert.Equal(0, wave.Editor.Clip2File(clip));
            Assert.Equal(0, wave.Editor.InsertFile(0, ref clip));
            Assert.Equal(960, wave.AudioFile.SampleCount);
            double[] data = wave.AudioFile.get_Data(0);
            for (int i = 0; i < 960; i++)
            {
                double expected = i < 480 ? 0.5 * Math.Sin(2 * Math.PI * 1000 * i / Rate) : 0.0;
                Assert.InRange(data[i], expected - 1e-3, expected + 1e-3);
            }
        }

        /// <summary>
        /// With no wave open the editor hands the form a new file with only the rate set; the
        /// stimulus page's first entry (White) is an MLS: the pasted file has one channel of
        /// 2^14 samples (the shortest order at 48 kHz), all at +1 or -1, repeating after 2^14-1.
        /// </summary>
        [Fact]
        public void WithNoWaveOpenTheFirstStimulusIsAnMlsPastedAsANewFile()
        {
            var file = new AudioFile();
            file.SampleRate = Rate;
            using (var form = new SignalGeneratorForm(file))
            {
                form.Show();
                Application.DoEvents();
                Field<TabControl>(form, "tabControl").SelectedIndex = 1;
                Field<ComboBox>(form, "stimulusComboBox").SelectedIndex = 0;
                Field<ComboBox>(form, "orderComboBox").SelectedIndex = 0;
                form.okButton.PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }

            string clip = Path.Combine(dir, "clip.wav");
            Assert.Equal(0, Waves.Instance().LoadWave(WriteSilence("base.wav", 1)).Editor.Clip2File(clip));
            using (var pasted = new AudioFile())
            {
                Assert.Equal(0, pasted.Load(clip));
                Assert.Equal(1, pasted.Channels);
                Assert.Equal(1 << 14, pasted.SampleCount);
                double[] data = pasted.get_Data(0);
                Assert.All(data, v => Assert.InRange(Math.Abs(v), 0.999, 1.0));
                for (int i = 0; i + (1 << 14) - 1 < data.Length; i++)
                    Assert.Equal(data[i], data[i + (1 << 14) - 1]);
            }
        }

        /// <summary>
        /// The test sequence item writes its periods of the order-18 MLS back to back, so the
        /// file repeats after 2^18-1 samples everywhere.
        /// </summary>
        [Fact]
        public void TheTestSequenceRepeatsTheMlsWithoutABreak()
        {
            CoreSettings.SetDataDir(dir + Path.DirectorySeparatorChar);
            Assert.Equal(0, NativeMethods.GenerateTestSequence(2, Rate));
            using (var sequence = new AudioFile())
            {
                Assert.Equal(0, sequence.Load(Path.Combine(dir, "sequence.wav")));
                double[] data = sequence.get_Data(0);
                int period = (1 << 18) - 1;
                for (int i = 0; i + period < data.Length; i++)
                    Assert.Equal(data[i], data[i + period]);
            }
        }

        /// <summary>
        /// The form's own checks: a length under its minimum (one sample once the wave holds
        /// samples), in samples or in seconds (less than one sample at the rate), and a frequency
        /// that is not above 0 Hz are refused, and the controller keeps its values.
        /// </summary>
        [Fact]
        public void ABadLengthOrFrequencyIsRefused()
        {
            clsWave wave = Waves.Instance().LoadWave(WriteSilence("base.wav", 480));
            using (var form = new SignalGeneratorForm(wave.AudioFile))
            {
                Controller controller = Field<Controller>(form, "controller");
                controller.IsSignal = true;
                controller.Signal = SignalType.Sine;
                controller.LengthInSamples = true;
                controller.Length = 480f;
                controller.StartFrequency = 1000f;
                form.Show();
                Application.DoEvents();

                Assert.True(Validate(form, "lengthTextBox", "0.5"));
                Assert.Equal(480f, controller.Length);

                controller.LengthInSamples = false;
                Assert.True(Validate(form, "lengthTextBox", (0.5 / Rate).ToString("R")));
                Assert.False(Validate(form, "lengthTextBox", (2.0 / Rate).ToString("R")));
                Assert.Equal((float)(2.0 / Rate), controller.Length);

                Assert.True(Validate(form, "startFrequencyTextBox", "0"));
                Assert.Equal(1000f, controller.StartFrequency);
                form.Close();
            }
        }

        /// <summary>
        /// Types the text into the form's box and raises its Validating as leaving the box does;
        /// true when the form refuses it with an error.
        /// </summary>
        private static bool Validate(SignalGeneratorForm form, string box, string text)
        {
            TextBox textBox = Field<TextBox>(form, box);
            textBox.Text = text;
            var e = new CancelEventArgs();
            typeof(Control).GetMethod("OnValidating", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(textBox, new object[] { e });
            bool refused = e.Cancel && Field<ErrorProvider>(form, "errorProvider").GetError(textBox) != string.Empty;
            Field<ErrorProvider>(form, "errorProvider").SetError(textBox, string.Empty);
            return refused;
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>16-bit mono PCM silence at 48 kHz.</summary>
        private string WriteSilence(string name, int count)
        {
            string path = Path.Combine(dir, name);
            TestWave.WritePcm16(path, Rate, 1, count, (frame, channel) => 0);
            return path;
        }
    }
}
