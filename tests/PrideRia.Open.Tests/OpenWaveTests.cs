using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using PrideRia.Domain;
using PrideRia.Services;
using Xunit;

namespace PrideRia.Open.Tests
{
    /// <summary>
    /// Opens a wave as the program does: a file dropped on the wave window (WaveEditorForm's
    /// DragDrop handler loads it through clsWave into IxvoRix's AudioFile and shows it in a new
    /// window) or picked from the File menu's recent files, and File &gt; Save writes it back in
    /// place and opens it again.
    /// </summary>
    public class OpenWaveTests : IDisposable
    {
        private const int Rate = 22050;
        private const int Frames = 2205;
        private readonly string dir = Path.Combine(Path.GetTempPath(), "prideria-open-" + Guid.NewGuid().ToString("N"));

        public OpenWaveTests()
        {
            Directory.CreateDirectory(dir);
            SettingsStore.Ensure();
        }

        public void Dispose()
        {
            foreach (clsWave wave in OpenWaves())
                wave.Close();
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ADroppedWaveOpensWithItsSamplesAndRateAndSaveWritesThemBack()
        {
            string path = Path.Combine(dir, "dropped.wav");
            short[,] samples = WriteStereo16(path);
            // The start without a file: one wave window with no wave in it.
            clsWave empty = Waves.Instance().NewWave();
            empty.Show(false);
            WaveEditorForm window = WindowOf(empty);

            var drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { path }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);
            typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window, new object[] { drop });

            clsWave opened = OpenWaves().Single();
            Assert.NotSame(empty, opened);
            AssertSamples(samples, opened);
            Assert.Contains(path, WindowOf(opened).Text);

            // File > Save: the menu item's handler saves in place and opens the saved file again.
            WindowOf(opened).CloseWave(null, EventArgs.Empty);

            clsWave saved = OpenWaves().Single();
            Assert.NotSame(opened, saved);
            Assert.Equal(path, saved.AudioFile.FileName);
            AssertSamples(samples, saved);
        }

        [Fact]
        public void AWavePickedFromTheRecentFilesMenuOpensInPlaceOfTheEmptyWindow()
        {
            string path = Path.Combine(dir, "recent.wav");
            short[,] samples = WriteStereo16(path);
            clsWave empty = Waves.Instance().NewWave();
            empty.Show(false);
            WaveEditorForm window = WindowOf(empty);

            // The list's change event rebuilds the File menu's recent entries; one is picked.
            Waves.Instance().MruList.MRUitem = path;
            window.TransportLoopItem.DropDownItems.OfType<ToolStripMenuItem>().Single(item => item.Text == path).PerformClick();

            clsWave opened = OpenWaves().Single();
            Assert.NotSame(empty, opened);
            AssertSamples(samples, opened);
        }

        /// <summary>
        /// A file the converter cannot extract a recording from gives it nothing to decode: it
        /// returns no sequence, and only an unreadable file is reported (one error dialog); a plain
        /// wave file (no file table) holds no recording and opens none.
        /// </summary>
        [Fact]
        public void AFileWithNoEmbeddedRecordingConvertsToNoSequence()
        {
            string plain = Path.Combine(dir, "plain.wav");
            WriteStereo16(plain);
            Func<string, int> convert = path =>
            {
                var dialogs = new HashSet<Form>();
                Task<string> run = Task.Run(() => new AudioFileConverter(path).ConvertAsync(Rate, Frames, false));
                for (int tick = 0; !run.Wait(200); tick++)
                {
                    Assert.True(tick < 600, "the conversion did not end");
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                        if (dialogs.Add(box))
                            box.BeginInvoke((Action)box.Close);
                }
                Assert.Equal(string.Empty, run.Result);
                return dialogs.Count;
            };
            Assert.Equal(0, convert(plain));
            Assert.Equal(1, convert(Path.Combine(dir, "missing.dat")));
        }

        private static clsWave[] OpenWaves()
        {
            return Waves.Instance().KeyList().Select(key => Waves.Instance()[key]).ToArray();
        }

        private static WaveEditorForm WindowOf(clsWave wave)
        {
            return Application.OpenForms.OfType<WaveEditorForm>().Single(form => form.Text.Contains(wave.AudioFile.FileName));
        }

        private static void AssertSamples(short[,] samples, clsWave wave)
        {
            Assert.True(wave.Valid);
            Assert.Equal(Rate, wave.AudioFile.SampleRate);
            Assert.Equal(2, wave.AudioFile.Channels);
            Assert.Equal(Frames, wave.AudioFile.SampleCount);
            for (short ch = 0; ch < 2; ch++)
            {
                double[] data = wave.AudioFile.get_Data(ch);
                for (int i = 0; i < Frames; i++)
                    Assert.Equal(samples[i, ch], (int)Math.Round(data[i] * 32767));
            }
        }

        /// <summary>16-bit stereo PCM as another program writes it: a sine left, a ramp right.</summary>
        private static short[,] WriteStereo16(string path)
        {
            var samples = new short[Frames, 2];
            for (int i = 0; i < Frames; i++)
            {
                samples[i, 0] = (short)(20000 * Math.Sin(2 * Math.PI * 441 * i / Rate));
                samples[i, 1] = (short)(i * 13 - 14000);
            }
            TestWave.WritePcm16(path, Rate, 2, Frames, (frame, channel) => samples[frame, channel]);
            return samples;
        }
    }
}
