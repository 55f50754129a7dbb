/*
 * Tests the wave editor's edits, transforms and playback on 32-bit float WAV files that each test
 * writes into its own temporary folder and then opens through the Waves singleton. Each test
 * builds its input from a sample function of channel and frame, passes it to Write and Open, runs
 * one operation, and reads every channel back with Samples to compare it against the expected
 * values or a snapshot taken earlier. Operations that use the clipboard or show Windows Forms
 * dialogs run on a separate STA thread through RunSta. Any exception on that thread is caught
 * there and raised again on the test thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using IxvoRix;
using PrideRia.Domain;
using PrideRia.Domain.DSP;
using PrideRia.Services;
using Xunit;
using Settings = PrideRia.App.Settings.Settings;

namespace PrideRia.Edit.Tests
{
    /// <summary>
    /// The editor's edits and new-wave results on waves the tests write and open as the program
    /// does (Waves), through the classes WaveEditorForm calls: clsWave (undo), its Editor and
    /// Processor, WaveTransforms and Concatter.
    /// </summary>
    public class EditTests : IDisposable
    {
        /// <summary>
        /// The sample rate is written into every test file's header and used by Tone, so the
        /// resampling test's half rate is 24000.
        /// </summary>
        private const int Rate = 48000;

        /// <summary>
        /// A new GUID-named folder for each instance keeps files from different tests apart, since
        /// xUnit creates one instance per test method.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "prideria-edit-" + Guid.NewGuid().ToString("N"));

        public EditTests()
        {
            Directory.CreateDirectory(dir);
            // The settings are made ready in the constructor, before any test loads a wave.
            SettingsStore.Ensure();
            Settings.Instance();
        }

        public void Dispose()
        {
            // The delete is recursive, so the waves, clips and results the test wrote are removed
            // with the folder.
            Directory.Delete(dir, true);
        }

        /// <summary>An edit with its undo step, as the editor's menu handlers take it: reverse, then undo.</summary>
        [Fact]
        public void AReversedSelectionIsRestoredByUndo()
        {
            // Each sample holds a different value ((ch + 1) * n / 8192, so channel 0 rises from 0
            // toward 0.5), which lets a reversal be seen sample by sample.
            clsWave wave = Open("ramp.wav", 2, 4096, (ch, n) => (ch + 1) * n / 8192.0);
            double[][] before = Samples(wave);

            wave.UndoSave("reverse");
            // Reverse takes a start and a count, so (1000, 100) swaps frames 1000 to 1099 end for
            // end, and frame 999 just outside stays as it was.
            Assert.Equal(0, wave.Editor.Reverse(1000, 100));
            double[][] after = Samples(wave);
            for (int ch = 0; ch < 2; ch++)
            {
                Assert.Equal(before[ch][1099], after[ch][1000], 6);
                Assert.Equal(before[ch][1000], after[ch][1099], 6);
                Assert.Equal(before[ch][999], after[ch][999], 6);
            }

            wave.Undo();
            AssertSame(before, Samples(wave));
        }

        [Fact]
        public void ReversingTwiceIsTheIdentity()
        {
            clsWave wave = Open("twice.wav", 2, 4096, Tone(440));
            double[][] before = Samples(wave);
            wave.Editor.Reverse(0, 4096);
            wave.Editor.Reverse(0, 4096);
            AssertSame(before, Samples(wave));
        }

        /// <summary>Normalize scales all channels of the selection by one factor, so its peak is full scale.</summary>
        [Fact]
        public void NormalizePeaksTheSelectionAtFullScale()
        {
            // Channel 0 peaks at 0.25 and channel 1 at 0.125, so the shared factor is 4 and gives
            // 1.0 and 0.5. With a 64-sample period, the 1024-frame selection holds 16 whole cycles
            // and reaches the crest.
            clsWave wave = Open("quiet.wav", 2, 4096, (ch, n) => (ch == 0 ? 0.25 : 0.125) * Math.Sin(2 * Math.PI * n / 64.0));
            Assert.Equal(Error.E_OK, wave.Editor.Normalize(1024, 1024));
            double[][] after = Samples(wave);
            Assert.Equal(1.0, after[0].Skip(1024).Take(1024).Max(Math.Abs), 6);
            Assert.Equal(0.5, after[1].Skip(1024).Take(1024).Max(Math.Abs), 6);
            // Frames before the selection keep their old peak of 0.25.
            Assert.Equal(0.25, after[0].Take(1024).Max(Math.Abs), 3);
        }

        [Fact]
        public void NormalizingASilentSelectionLeavesItSilent()
        {
            // An all-zero selection has a peak of 0, and normalizing it must return E_OK and leave
            // every sample at zero.
            clsWave wave = Open("silent.wav", 2, 4096, (ch, n) => 0.0);
            Assert.Equal(Error.E_OK, wave.Editor.Normalize(0, 4096));
            Assert.All(Samples(wave), channel => Assert.All(channel, v => Assert.Equal(0.0, v)));
        }

        /// <summary>The compressor lowers the loud selection and leaves the samples around it as they were.</summary>
        [Fact]
        public void CompressingASelectionLeavesTheRestOfTheWave()
        {
            clsWave wave = Open("loud.wav", 1, 4096, Tone(1000));
            double[] before = Samples(wave)[0];
            var compressor = new PrideRia.App.Compress.Compressor { Threshold = -20, Knee = 6, Ratio = 4, Attack = 1, Release = 10, Lookahead = 1 };
            // The selection is frames 2048 to 3071, and the two equality checks below cover
            // everything outside it.
            Assert.Equal(Error.E_OK, compressor.Compress(wave.AudioFile, 2048, 1024));
            double[] after = Samples(wave)[0];
            Assert.Equal(before.Take(2048), after.Take(2048));
            Assert.Equal(before.Skip(3072), after.Skip(3072));
            // Only the last 512 frames of the selection are checked, after the gain has had time
            // to fall from the attack, against a 0.5 tone.
            Assert.True(after.Skip(2560).Take(512).Max(Math.Abs) < 0.4);
        }

        /// <summary>A frequency shape is stored as its encoded text and read back from it.</summary>
        [Fact]
        public void AnEncodedShapeDecodesToTheSamePoints()
        {
            var shape = new PrideRia.App.SFD.Shape("curve");
            shape.Add(100f, -3f);
            shape.Add(1000f, 6f);
            var decoded = new PrideRia.App.SFD.Shape("curve");
            Assert.True(decoded.Decode(shape.Encode()));
            Assert.Equal(2, decoded.Count);
            Assert.Equal(100f, decoded.Freq(0));
            Assert.Equal(6f, decoded.Magnitude(1));
        }

        /// <summary>Resampling to half the rate keeps a 1 kHz tone at 1 kHz (half the samples per period count).</summary>
        [Fact]
        public void ResamplingKeepsAToneAtItsFrequency()
        {
            clsWave wave = Open("tone.wav", 1, Rate, Tone(1000));
            Assert.Equal(0, wave.Processor.StartResampling(Rate / 2));
            float percent = 0;
            DateTime end = DateTime.Now.AddMinutes(1);
            // ResampleProgress reports a negative percent once resampling has finished, and the
            // loop gives up after one minute.
            while (percent >= 0 && DateTime.Now < end)
            {
                wave.Processor.ResampleProgress(false, ref percent);
                Thread.Sleep(20);
            }
            Assert.True(percent < 0, "resampling did not end");
            double[] samples = Samples(wave)[0];
            // At 24000 Hz one second of input becomes about 24000 frames, and two frames either
            // way are allowed.
            Assert.InRange(samples.Length, Rate / 2 - 2, Rate / 2 + 2);
            int crossings = 0;
            for (int n = 2001; n < 22000; n++)
                if (samples[n - 1] < 0 && samples[n] >= 0)
                    crossings++;
            // The span 2001 to 21999 holds 19999 frames, or 0.833 s at 24 kHz. A 1 kHz tone
            // crosses zero upward about 833 times in that span, and dividing by the span's
            // duration gives about 1000.
            Assert.InRange(crossings / ((22000 - 2001) / (double)(Rate / 2)), 995.0, 1005.0);
        }

        [Fact]
        public void ConvolvingWithADeltaReturnsTheInput()
        {
            clsWave wave = Open("input.wav", 2, 4096, (ch, n) => Math.Sin(n * (ch + 1) * 0.01) * Math.Exp(-n / 1000.0));
            // A unit impulse at frame 0 is the identity filter, so the first 4096 frames of the
            // result must match each input channel.
            string delta = Write("delta.wav", 1, 4096, (ch, n) => n == 0 ? 1.0 : 0.0);
            string result = Path.Combine(dir, "convolved.wav");
            Assert.Equal(Error.E_OK, WaveTransforms.Convolve(wave.AudioFile, delta, result));
            double[][] convolved = Samples(Waves.Instance().LoadWave(result));
            double[][] input = Samples(wave);
            for (int ch = 0; ch < 2; ch++)
                for (int n = 0; n < 4096; n++)
                    Assert.Equal(input[ch][n], convolved[ch][n], 1e-6);
        }

        /// <summary>
        /// The convolver dialog over the open wave, Start pressed with Return while the focus is
        /// still in the filter box: the filter file typed there is the one checked, so a missing
        /// one is reported (one error box) and no convolution runs (no new wave).
        /// </summary>
        [Fact]
        public void TheConvolverChecksTheFilterFileTypedIntoItsBox()
        {
            clsWave wave = Open("source.wav", 1, 4096, (ch, n) => n == 0 ? 1.0 : 0.0);
            string input = Write("response.wav", 1, 4096, (ch, n) => n == 0 ? 1.0 : 0.0);
            int waves = Waves.Instance().KeyList().Count();
            // A set is used so that a box still open on a later tick is counted only once.
            var errors = new HashSet<Form>();
            RunSta(() =>
            {
                using (var dialog = new ConvolverDialog(wave))
                using (var closer = new System.Windows.Forms.Timer { Interval = 100 })
                {
                    closer.Tick += (sender, e) =>
                    {
                        // Every 100 ms the timer closes any visible modal form other than the
                        // dialog and records it, which lets ShowDialog return instead of blocking
                        // on an error box.
                        foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f != dialog && f.Modal && f.Visible).ToList())
                            if (errors.Add(box))
                                box.Close();
                    };
                    dialog.Shown += (sender, e) =>
                    {
                        dialog.InputPathBox.Text = input;
                        dialog.FilterPathBox.Text = Path.Combine(dir, "missing.wav");
                        closer.Start();
                        // Clicking the accept button takes the same path as pressing Return while
                        // the focus is still in the filter box.
                        dialog.AcceptButton.PerformClick();
                        dialog.Close();
                    };
                    dialog.ShowDialog();
                }
            });
            Assert.Single(errors);
            // The number of open waves must stay the same, which shows that no result wave was
            // added.
            Assert.Equal(waves, Waves.Instance().KeyList().Count());
        }

        /// <summary>FFT and inverse FFT open as new waves; the inverse of the transform is the input.</summary>
        [Fact]
        public void TheInverseFftOfTheFftIsTheInput()
        {
            clsWave wave = Open("signal.wav", 2, 1024, (ch, n) => 0.3 * Math.Sin(n * 0.1 + ch) + 0.2 * Math.Cos(n * 0.37));
            // FFT and IFFT each return the key of a new wave in Waves, and the indexer looks that
            // wave up.
            clsWave fft = Waves.Instance()[WaveTransforms.FFT(wave.AudioFile)];
            clsWave back = Waves.Instance()[WaveTransforms.IFFT(fft.AudioFile)];
            Assert.True(fft.NewRecording && back.NewRecording);
            AssertSame(Samples(wave), Samples(back));
        }

        [Fact]
        public void TheSpectrumOfAToneHasItsPeakAtTheTonesBin()
        {
            // A tone of 100 cycles over 4096 frames falls exactly on bin 100, with no leakage into
            // other bins.
            clsWave wave = Open("bin.wav", 1, 4096, (ch, n) => 0.5 * Math.Sin(2 * Math.PI * 100 * n / 4096.0));
            double[] spectrum = Samples(Waves.Instance()[WaveTransforms.Spectrum(wave.AudioFile)])[0];
            Assert.Equal(2048, spectrum.Length);
            // Skip(1) keeps the bin 0 (DC) value out of the search for the maximum, but IndexOf
            // then finds that maximum's position in the whole array.
            int peak = Array.IndexOf(spectrum, spectrum.Skip(1).Max());
            Assert.Equal(100, peak);
            // |X| = amplitude n/2, scaled by sqrt(2/n)
            Assert.Equal(0.5 * 4096 / 2 * Math.Sqrt(2.0 / 4096), spectrum[peak], 1e-3);
        }

        /// <summary>Cut (copy to the clipboard, delete) and paste (clipboard to file, insert) give back the wave.</summary>
        [Fact]
        public void PastingACutSelectionBackRestoresTheWave()
        {
            clsWave wave = Open("cut.wav", 2, 4096, (ch, n) => (ch == 0 ? 1 : -1) * n / 8192.0);
            double[][] before = Samples(wave);
            string clip = Path.Combine(dir, "clip.wav");
            RunSta(() =>
            {
                // Copy and Delete both take a start and a count, so 500 frames from frame 1000
                // leave 4096 - 500 = 3596 frames.
                Assert.Equal(0, wave.Editor.Copy(1000, 500));
                Assert.Equal(0, wave.Editor.Delete(1000, 500));
                Assert.Equal(3596, wave.AudioFile.SampleCount);
                // Clip2File writes the clipboard contents to a file, and InsertFile then puts them
                // back at the same start frame.
                Assert.Equal(0, wave.Editor.Clip2File(clip));
            });
            Assert.Equal(0, wave.Editor.InsertFile(1000, ref clip));
            AssertSame(before, Samples(wave));
        }

        [Fact]
        public void ConcatenationAppendsTheListedFilesToTheMaster()
        {
            // The master file runs n / 2000 over 1000 frames, and the appended file runs -n / 1000
            // over 500 frames.
            clsWave wave = Open("master.wav", 1, 1000, (ch, n) => n / 2000.0);
            string second = Write("second.wav", 1, 500, (ch, n) => -n / 1000.0);
            var concatter = new Concatter(wave.AudioFile);
            ((System.Collections.Generic.List<string>)typeof(Concatter).GetField("files", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(concatter)).Add(second);
            // Concatenate joins the master and every file in the Concatter's private files list,
            // which was filled through reflection on the line before.
            Assert.True(concatter.Concatenate());
            double[] joined = Samples(Waves.Instance().LoadWave(concatter.NewName))[0];
            Assert.Equal(1500, joined.Length);
            Assert.Equal(999 / 2000.0, joined[999], 3);
            // Frame 1001 is frame 1 of the second file, so its value is -1 / 1000. Frame 999 is
            // the master's last frame, 999 / 2000.
            Assert.Equal(-1 / 1000.0, joined[1001], 3);
        }

        /// <summary>The filter edit runs each channel from rest: two equal channels stay equal after a lowpass or a notch.</summary>
        [Theory]
        [InlineData(PrideRia.App.EditFilter.EditFilter.EditFilterType.LPF)]
        [InlineData(PrideRia.App.EditFilter.EditFilter.EditFilterType.Notch)]
        public void FilteringAStereoWaveFiltersEachChannelAlike(PrideRia.App.EditFilter.EditFilter.EditFilterType type)
        {
            // Tone ignores the channel, so both channels start out identical. Any difference after
            // filtering would have to come from filter state carried over from one channel to the
            // next.
            clsWave wave = Open("filter.wav", 2, 4096, Tone(440));
            new PrideRia.App.EditFilter.EditFilter(wave.AudioFile, 0, 4096) { FilterType = type, Frequency = 440, Bandwidth = 1 }.Filter();
            double[][] after = Samples(wave);
            for (int n = 0; n < 4096; n++)
                Assert.Equal(after[0][n], after[1][n], 1e-9);
        }

        /// <summary>Stopping playback tells the open waves that the player is free, and not a wave closed before.</summary>
        [Fact]
        public void AClosedWaveHearsThePlayerNoMore()
        {
            clsWave closed = Open("closed.wav", 1, 4800, Tone(440));
            clsWave open = Open("open.wav", 1, 4800, Tone(440));
            int closedEvents = 0, openEvents = 0;
            closed.PlayerBusy += (s, e) => closedEvents++;
            open.PlayerBusy += (s, e) => openEvents++;
            // The closed wave is subscribed before it is closed, so its counter staying at zero
            // shows that closing drops it from the player's notifications.
            closed.Close();
            using (var player = new SoundPlayer())
            {
                Assert.Equal(0, player.PlayWave(open.AudioFile.AudioHandle, FilterId.AllPass, 0, 4800));
                player.StopWave();
            }
            Assert.NotEqual(0, openEvents);
            Assert.Equal(0, closedEvents);
        }

        private static Func<int, int, double> Tone(double frequency)
        {
            // This gives a sine at half full scale, with the same value on every channel.
            return (ch, n) => 0.5 * Math.Sin(2 * Math.PI * frequency * n / Rate);
        }

        private clsWave Open(string name, int channels, int count, Func<int, int, double> sample)
        {
            clsWave wave = Waves.Instance().LoadWave(Write(name, channels, count, sample));
            // Valid must be true, so a file the loader rejects fails the test here and not later
            // in the test.
            Assert.True(wave.Valid);
            return wave;
        }

        /// <summary>32-bit float PCM (format 3), so the samples come back as written.</summary>
        private string Write(string name, int channels, int count, Func<int, int, double> sample)
        {
            string path = Path.Combine(dir, name);
            using (var writer = new BinaryWriter(File.Create(path)))
            {
                writer.Write("RIFF".ToCharArray());
                // The RIFF size is the file length minus 8 bytes: 36 header bytes after the size
                // field, plus 4 bytes per sample in every channel.
                writer.Write(36 + count * 4 * channels);
                writer.Write("WAVEfmt ".ToCharArray());
                // The fmt chunk holds 16 bytes for plain PCM. Format 3 means IEEE float.
                writer.Write(16);
                writer.Write((short)3);
                writer.Write((short)channels);
                writer.Write(Rate);
                // The byte rate is Rate * 4 * channels, for example 384000 for stereo, and the
                // block align is 4 bytes per channel for each frame.
                writer.Write(Rate * 4 * channels);
                writer.Write((short)(4 * channels));
                writer.Write((short)32);
                writer.Write("data".ToCharArray());
                writer.Write(count * 4 * channels);
                // Samples are interleaved frame by frame, with every channel's sample for frame n
                // written before frame n + 1.
                for (int n = 0; n < count; n++)
                    for (int ch = 0; ch < channels; ch++)
                        writer.Write((float)sample(ch, n));
            }
            return path;
        }

        private static double[][] Samples(clsWave wave)
        {
            // get_Data is called once per channel, so each row of the result holds one channel's
            // samples as doubles.
            return Enumerable.Range(0, wave.AudioFile.Channels).Select(ch => wave.AudioFile.get_Data((short)ch)).ToArray();
        }

        private static void AssertSame(double[][] expected, double[][] actual)
        {
            Assert.Equal(expected.Length, actual.Length);
            for (int ch = 0; ch < expected.Length; ch++)
            {
                Assert.Equal(expected[ch].Length, actual[ch].Length);
                // Both the channel count and each channel's length must match. Samples are
                // compared within 1e-6 to allow for float storage.
                for (int n = 0; n < expected[ch].Length; n++)
                    Assert.Equal(expected[ch][n], actual[ch][n], 1e-6);
            }
        }

        private static void RunSta(Action action)
        {
            Exception failure = null;
            var thread = new Thread(() => { try { action(); } catch (Exception e) { failure = e; } });
            // Clipboard and modal dialog calls need a single-threaded apartment, which a test
            // runner's worker thread may not have.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            // An assertion failure or other exception on the STA thread is raised again here, so
            // the test fails on its own thread.
            if (failure != null)
                throw failure;
        }
    }
}
