using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using IxvoRix;
using PrideRia.Domain;
using PrideRia.Domain.DSP;
using PrideRia.Services;
using Xunit;

namespace PrideRia.Analysis.Tests
{
    /// <summary>
    /// The analysis views of a wave as WaveEditorForm joins them: a response the tests write is
    /// opened through Waves, the view type and filter band are set on its clsView and the view is
    /// painted through clsView.PaintWave, in the program's unlicensed mode (a ProtectionGuard made
    /// as the program's start makes it).
    /// </summary>
    public class AnalysisViewTests : IDisposable
    {
        private const int Rate = 48000;
        private const int Silence = Rate / 20;

        private readonly string dir = Path.Combine(Path.GetTempPath(), "prideria-views-" + Guid.NewGuid().ToString("N"));

        public AnalysisViewTests()
        {
            Directory.CreateDirectory(dir);
            SettingsStore.Ensure();
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Noise whose energy falls 60 dB in 0.5 s: its backward-integrated decay curve in the
        /// 2 kHz octave (the band whose noise the unlicensed mode calculates for the noise
        /// compensation), drawn by the decay view, reads -30 dB a quarter of a second after the onset.
        /// </summary>
        [Fact]
        public void TheDecayViewDrawsTheDecayOfAnExponentialResponse()
        {
            clsWave wave = Waves.Instance().LoadWave(WriteDecay("decay.wav", 0.5));
            wave.View.View = clsView.ViewType.VIEW_DECAY;
            wave.View.FilterType = FilterId.Octave2k;
            Paint(wave).Dispose();

            Func<double, double> level = seconds =>
                wave.View.Pixel2Value(wave.View.Pixel2Pixel(0, wave.View.Sample2Pixel(Silence + (int)(seconds * Rate))));
            Assert.InRange(level(0.0), -1.0, 1.0);
            Assert.InRange(level(0.25), -32.0, -28.0);
        }

        /// <summary>
        /// The 1 kHz octave chosen for the ETC view filters the response before it is drawn: the
        /// trace differs from the unfiltered one. The silent end of the response (levels below the
        /// view's range, exact zeros of the 16-bit file among them) lies at the bottom edge.
        /// </summary>
        [Fact]
        public void AFilterBandChangesTheDrawnEtc()
        {
            clsWave wave = Waves.Instance().LoadWave(WriteDecay("etc.wav", 0.5));
            wave.View.View = clsView.ViewType.VIEW_ETC;
            Assert.Equal(FilterId.AllPass, wave.View.FilterType);
            using (Bitmap all = Paint(wave))
            {
                Assert.Equal(all.Height, wave.View.Pixel2Pixel(0, all.Width - 10));
                wave.View.FilterType = FilterId.Octave1k;
                using (Bitmap band = Paint(wave))
                {
                    int differing = 0;
                    for (int x = 0; x < all.Width; x += 2)
                        for (int y = 0; y < all.Height; y += 2)
                            if (all.GetPixel(x, y) != band.GetPixel(x, y))
                                differing++;
                    Assert.True(differing > 1000, differing.ToString());
                }
            }
        }

        /// <summary>
        /// CoreFft against transforms known by hand: the real transform of cos(2 pi 3 j / 16) has
        /// 8 in the real part of bin 3 and nothing else, and its inverse gives n/2 times the
        /// input; the complex transform of exp(2 pi i 5 j / 8) has 8 in bin 5 alone.
        /// </summary>
        [Fact]
        public unsafe void CoreFftTransformsKnownSignals()
        {
            var fft = new CoreFft();
            var real = new double[16];
            for (int j = 0; j < 16; j++)
                real[j] = Math.Cos(2 * Math.PI * 3 * j / 16);
            var input = (double[])real.Clone();
            fixed (double* a = real)
                fft.rdft(16, 1, a, null, null);
            for (int i = 0; i < 16; i++)
                Assert.Equal(i == 6 ? 8.0 : 0.0, real[i], 9);
            fixed (double* a = real)
                fft.rdft(16, -1, a, null, null);
            for (int j = 0; j < 16; j++)
                Assert.Equal(8.0 * input[j], real[j], 9);

            var complex = new double[16];
            for (int j = 0; j < 8; j++)
            {
                complex[2 * j] = Math.Cos(2 * Math.PI * 5 * j / 8);
                complex[2 * j + 1] = Math.Sin(2 * Math.PI * 5 * j / 8);
            }
            fixed (double* a = complex)
                fft.cdft(16, -1, a, null, null);
            for (int k = 0; k < 8; k++)
            {
                Assert.Equal(k == 5 ? 8.0 : 0.0, complex[2 * k], 9);
                Assert.Equal(0.0, complex[2 * k + 1], 9);
            }
        }

        /// <summary>
        /// The peak band dialog the wave editor opens over the wave: its Help button gives the
        /// dialog no result, so the dialog stays open (here, OK clicked after Help closes it).
        /// </summary>
        [Fact]
        public void ThePeakBandDialogStaysOpenWhenHelpIsClicked()
        {
            Form ui = TestUi.Form;
            // Mono opens help in this viewer; one that is there and ends at once.
            Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", "true");
            clsWave wave = Waves.Instance().LoadWave(WriteDecay("peak.wav", 0.5));
            DialogResult afterHelp = DialogResult.Abort, result = DialogResult.None;
            ui.Invoke((Action)(() =>
            {
                var dialog = new ParameterEditDialog(wave.AudioFile);
                dialog.Shown += (sender, e) => dialog.BeginInvoke((Action)(() =>
                {
                    dialog.cancelButton.PerformClick();
                    afterHelp = dialog.DialogResult;
                    dialog.applyButton.PerformClick();
                }));
                result = dialog.ShowDialog();
            }));
            Assert.Equal(DialogResult.None, afterHelp);
            Assert.Equal(DialogResult.OK, result);
        }

        /// <summary>Paints channel 0 of the wave's view over its whole range, as the wave window does.</summary>
        private static Bitmap Paint(clsWave wave)
        {
            var bitmap = new Bitmap(800, 400);
            using (Graphics g = Graphics.FromImage(bitmap))
                wave.View.PaintWave(g, new Rectangle(0, 0, 800, 400), 0, 0, wave.View.ProcCount);
            return bitmap;
        }

        /// <summary>16-bit mono PCM: 50 ms of silence, then 1 s of Gaussian noise whose energy falls 60 dB in t60 seconds.</summary>
        private string WriteDecay(string name, double t60)
        {
            var random = new Random(3);
            int count = Silence + Rate;
            var samples = new double[count];
            double peak = 0;
            for (int n = Silence; n < count; n++)
            {
                double gauss = Math.Sqrt(-2 * Math.Log(1 - random.NextDouble())) * Math.Cos(2 * Math.PI * random.NextDouble());
                samples[n] = gauss * Math.Exp(-3 * Math.Log(10) * (n - Silence) / (t60 * Rate));
                peak = Math.Max(peak, Math.Abs(samples[n]));
            }
            string path = Path.Combine(dir, name);
            TestWave.WritePcm16(path, Rate, 1, count, (frame, channel) => (short)Math.Round(samples[frame] / peak * 30000));
            return path;
        }
    }
}
