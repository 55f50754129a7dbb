/*
 * Runs each analysis view on a mono 8 kHz signal built here, then reads the processed values or
 * the drawn pixels. Wave turns a sample function into an AudioFile. Ratio gives the per-sample
 * amplitude factor of a chosen decay time. The nested subclasses expose channel 0 of the view's
 * protected _data buffer through an indexer. Each test sets the view's options first and then
 * calls Process, which returns 0 on success. A later Process uses whatever options are current at
 * that time.
 */
using System;
using IxvoRix;
using Xunit;

namespace IxvoRix.Analysis.Tests
{
    /// <summary>
    /// The analysis views as 004's clsView drives them (set the options, Process), on responses made
    /// here; the processed values are read through small subclasses.
    /// </summary>
    public class ViewTests
    {
        private const int Rate = 8000;

        /// <summary>
        /// Builds a single-channel file at Rate with count samples. The sample count is set before
        /// the data, which must hold exactly that many values.
        /// </summary>
        private static AudioFile Wave(Func<int, double> sample, int count)
        {
            var af = new AudioFile();
            af.Channels = 1;
            af.SampleRate = Rate;
            af.SetSampleCount(count);
            var x = new double[count];
            for (int i = 0; i < count; i++) x[i] = sample(i);
            af.set_Data(0, x);
            return af;
        }

        /// <summary>a^n with an energy decay of 60 dB in t60 seconds.</summary>
        private static double Ratio(double t60) => Math.Pow(10.0, -3.0 / (t60 * Rate));

        /// <summary>
        /// Each view subclass adds only an indexer over channel 0 of the processed data. The test
        /// can then read values the base class keeps protected.
        /// </summary>
        private class Decay : ViewDecay { public Decay(IntPtr a) : base(a) { } public unsafe double this[int i] => _data[0][i]; }
        private class Etc : ViewEtc { public Etc(IntPtr a) : base(a) { } public unsafe double this[int i] => _data[0][i]; }
        private class Forward : ViewForward { public Forward(IntPtr a) : base(a) { } public unsafe double this[int i] => _data[0][i]; }
        private class Spectrum : ViewSpectrum { public Spectrum(IntPtr a) : base(a) { } public unsafe double this[int i] => _data[0][i]; }
        private class Phase : ViewPhase { public Phase(IntPtr a) : base(a) { } public unsafe double this[int i] => _data[0][i]; }

        [Fact]
        public void DecayView_OfExponentialDecay_FallsSixtyDbPerT60()
        {
            // For a decay time of 0.5 s, a = 10^(−3/4000). Energy a^(2n) therefore falls by 60 dB
            // over 4000 samples, that is 12 dB every 800 samples.
            double a = Ratio(0.5);
            using (var af = Wave(n => Math.Pow(a, n), 2 * Rate))
            using (var view = new Decay(af.AudioHandle))
            {
                Assert.Equal(0, view.Process());
                Assert.Equal(0.0, view[0], 6);
                // The view is normalized to 0 dB at the first sample. At 0.1 s (800 samples) it
                // reads −12 dB, and at 0.3 s −36 dB. The two-second signal leaves a tail too small
                // to shift these values.
                Assert.Equal(-12.0, view[Rate / 10], 2);
                Assert.Equal(-36.0, view[3 * Rate / 10], 2);
            }
        }

        [Fact]
        public void DecayView_DrawsTheCurveFallingAcrossTheTrace()
        {
            double a = Ratio(0.5);
            using (var af = Wave(n => Math.Pow(a, n), 2 * Rate))
            using (var view = new ViewDecay(af.AudioHandle))
            using (var image = new System.Drawing.Bitmap(200, 100))
            using (var g = System.Drawing.Graphics.FromImage(image))
            {
                view.TraceColor = System.Drawing.Color.Red;
                view.DbRange = 60;
                Assert.Equal(0, view.Process());
                view.ViewStartSample = 0;
                view.ViewSampleCount = 2 * Rate;
                g.Clear(System.Drawing.Color.White);
                // ScaleTrace must run before DrawTrace, and after ViewStartSample and
                // ViewSampleCount are set, so the curve is mapped onto the 200 × 100 rectangle.
                view.ScaleTrace(new System.Drawing.Rectangle(0, 0, 200, 100), 0);
                view.DrawTrace(g, 0);

                // The axis spans -60..6 dB over 100 pixels: 0 dB at y 9, -36 dB (0.3 s, x 30) at y 64.
                Assert.True(image.GetPixel(0, 9).R > 200 && image.GetPixel(0, 9).G < 120);
                // The trace spans 16000 samples over 200 pixels, 80 per pixel, so 0.3 s (2400
                // samples) lands at x 30. The y positions come from the 66 dB span of the axis. A
                // red pixel has a high red value and a low green value.
                Assert.True(image.GetPixel(30, 64).R > 200 && image.GetPixel(30, 64).G < 120);
                // At x 30 the curve is far below y 9, so that pixel keeps the white background
                // with a high green value.
                Assert.True(image.GetPixel(30, 9).G > 200);
            }
        }

        [Fact]
        public void DecayView_WithNoiseCompensation_TakesTheNoiseFloorOut()
        {
            double a = Ratio(0.5), noise = 1e-4;
            // Each sample's energy is a^(2n) plus 1e-4, a constant floor at −40 dB under the
            // decay.
            using (var af = Wave(n => Math.Sqrt(Math.Pow(a, 2 * n) + noise), 2 * Rate))
            using (var view = new Decay(af.AudioHandle))
            {
                // The view is given the floor's energy for channel 0. With compensation on, it is
                // taken out and the −36 dB point at 0.3 s returns.
                view.set_Noise(0, (float)noise);
                view.NoiseCompensation = true;
                Assert.Equal(0, view.Process());
                Assert.Equal(-36.0, view[3 * Rate / 10], 1);

                view.NoiseCompensation = false;
                Assert.Equal(0, view.Process());
                // Without compensation, the floor summed over the rest of the two seconds holds
                // the curve above −30 dB at 0.3 s.
                Assert.True(view[3 * Rate / 10] > -30.0);
            }
        }

        [Fact]
        public void EtcView_InDb_ShowsTheExponentialAsAStraightLine()
        {
            double a = Ratio(0.5);
            using (var af = Wave(n => Math.Pow(a, n), Rate))
            using (var view = new Etc(af.AudioHandle))
            {
                Assert.Equal(0, view.Process());
                Assert.Equal(0.0, view[0], 6);
                // The curve is 10·log10(a^(2n)) = −60·n/4000 dB, so 1600 samples (0.2 s) give
                // exactly −24 dB.
                Assert.Equal(-24.0, view[Rate / 5], 6);
            }
        }

        [Fact]
        public void EtcView_HilbertEnvelope_OfASine_IsFlatWhereTheSquareRipples()
        {
            using (var af = Wave(n => 0.5 * Math.Cos(2 * Math.PI * 1000 * n / Rate), 4096))
            using (var view = new Etc(af.AudioHandle))
            {
                view.YAxisScale = YAxis.YAxisScaleType.Linear;
                view.EtcFilter = ViewHandler.EtcFilterType.Hilbert;
                Assert.Equal(0, view.Process());
                // On the linear scale the value is the squared envelope: 0.5² = 0.25. The check
                // uses samples 1000 to 2999, away from both ends of the 4096-sample signal.
                for (int i = 1000; i < 3000; i++)
                    Assert.Equal(0.25, view[i], 6);
            }
        }

        [Fact]
        public void EtcView_OctaveBand_ShowsItsBandAndDropsAnother()
        {
            using (var af = Wave(n => Math.Sin(2 * Math.PI * 125 * n / Rate) + Math.Sin(2 * Math.PI * 1000 * n / Rate), Rate))
            using (var view = new Etc(af.AudioHandle))
            {
                view.YAxisScale = YAxis.YAxisScaleType.Linear;
                view.EtcFilter = ViewHandler.EtcFilterType.Hilbert;
                // Both sines have amplitude 1, so the 1 kHz and 125 Hz bands each show about 1.0
                // at 0.5 s. The 4 kHz band passes almost nothing. Each change of FilterIndex takes
                // effect at the next Process.
                view.FilterIndex = FilterId.Octave1k;
                Assert.Equal(0, view.Process());
                Assert.Equal(1.0, view[Rate / 2], 1);
                view.FilterIndex = FilterId.Octave125;
                Assert.Equal(0, view.Process());
                Assert.Equal(1.0, view[Rate / 2], 1);
                view.FilterIndex = FilterId.Octave4k;
                Assert.Equal(0, view.Process());
                Assert.True(view[Rate / 2] < 1e-3);
            }
        }

        [Fact]
        public void ForwardView_Linear_IsThePercentOfTheEnergyArrivedSoFar()
        {
            double a = Ratio(0.5);
            int count = Rate;
            using (var af = Wave(n => Math.Pow(a, n), count))
            using (var view = new Forward(af.AudioHandle))
            {
                view.YAxisScale = YAxis.YAxisScaleType.Linear;
                Assert.Equal(0, view.Process());
                int n = Rate / 20;
                // Energy arrived up to sample n over the total, in percent: (1 − a^(2(n+1))) / (1
                // − a^(2·count)). At n = 400 that is about 75%, and the last sample reads 100.
                Assert.Equal(100.0 * (1 - Math.Pow(a, 2 * (n + 1))) / (1 - Math.Pow(a, 2 * count)), view[n], 6);
                Assert.Equal(100.0, view[count - 1], 6);
            }
        }

        [Fact]
        public void SpectrumView_OfACosineAtBinK_PeaksAtK()
        {
            const int n = 1024, k = 100;
            using (var af = Wave(i => Math.Cos(2 * Math.PI * k * i / n), n))
            using (var view = new Spectrum(af.AudioHandle))
            {
                view.YAxisScale = YAxis.YAxisScaleType.Linear;
                Assert.Equal(0, view.Process());
                // ProcCount is n/2 = 512 bins for the 1024-sample input.
                Assert.Equal(n / 2, view.ProcCount);
                // Same scale as the power spectrum: sqrt(1024)/2 = 16 at bin 100, and zero ten
                // bins away.
                Assert.Equal(Math.Sqrt(n) / 2, view[k], 6);
                Assert.Equal(0.0, view[k + 10], 6);
            }
        }

        [Theory]
        [InlineData(5)]
        [InlineData(100)]
        public void PhaseView_OfADelayedDelta_FallsLinearlyWhenUnwrapped(int delay)
        {
            const int n = 256;
            using (var af = Wave(i => i == delay ? 1.0 : 0.0, n))
            using (var view = new Phase(af.AudioHandle))
            {
                view.Phase = ViewHandler.PhaseType.Full;
                view.UnwrapPhase = true;
                Assert.Equal(0, view.Process());
                for (int bin = 0; bin < n / 2; bin++)
                    Assert.Equal(-360.0 * bin * delay / n, view[bin], 6);
            }
        }
    }
}
