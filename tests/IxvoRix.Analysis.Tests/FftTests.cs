/*
 * Checks the FFT routines against signals whose transforms are known exactly or are summed
 * directly here. The checks cover the power spectrum's scale, the phase of a delayed impulse, the
 * packed layout of the real-to-complex transform and its unscaled inverse, and the in-place
 * Hilbert transform.
 */
using System;
using IxvoRix;
using Xunit;

namespace IxvoRix.Analysis.Tests
{
    /// <summary>The Hartley-based FFT against transforms known in closed form or summed directly.</summary>
    public class FftTests
    {
        [Fact]
        public void PowerSpectrum_OfCosineAtBinK_PeaksAtKOnly()
        {
            const int n = 64, k = 5;
            var x = new double[n];
            for (int i = 0; i < n; i++) x[i] = Math.Cos(2 * Math.PI * k * i / n);

            double[] spectrum = UnmanagedTransformer.PowerSpectrum(x);

            // The spectrum holds n/2 bins: 32 for n = 64.
            Assert.Equal(n / 2, spectrum.Length);
            for (int bin = 0; bin < n / 2; bin++)
                Assert.Equal(bin == k ? Math.Sqrt(n) / 2 : 0.0, spectrum[bin], 9);
        }

        [Fact]
        public void PhaseSpectrum_OfDelayedDelta_FallsLinearly()
        {
            const int n = 32, delay = 3;
            var x = new double[n];
            x[delay] = 1.0;

            double[] phase = UnmanagedTransformer.PhaseSpectrum(x);

            for (int bin = 1; bin < n / 2; bin++)
            {
                // A delay of 3 samples of 32 gives a phase of −2π·bin·3/32 wrapped into [−π, π].
                // At bin 6 that is −3.534 rad, which wraps to 2.749. Bin 0 is skipped.
                double expected = Math.IEEERemainder(-2 * Math.PI * bin * delay / n, 2 * Math.PI);
                Assert.Equal(expected, phase[bin], 9);
            }
        }

        [Fact]
        public void RealComplexFft_PacksRealAtKAndSineSumAtNMinusK_AndInverseGivesNTimesSignal()
        {
            const int ldn = 5, n = 1 << ldn;
            // A fixed seed keeps the random input the same on every run.
            var random = new Random(7);
            var x = new double[n];
            for (int i = 0; i < n; i++) x[i] = random.NextDouble() - 0.5;
            var f = (double[])x.Clone();

            Module1.fht_real_complex_fft(ref f, ldn);

            for (int k = 0; k <= n / 2; k++)
            {
                double re = 0, sine = 0;
                for (int i = 0; i < n; i++)
                {
                    re += x[i] * Math.Cos(2 * Math.PI * k * i / n);
                    sine += x[i] * Math.Sin(2 * Math.PI * k * i / n);
                }
                Assert.Equal(re, f[k], 9);
                // f[k] holds Σ x·cos for k from 0 to n/2, and f[n−k] holds Σ x·sin with a positive
                // sign for k from 1 to 15.
                if (k > 0 && k < n / 2) Assert.Equal(sine, f[n - k], 9);
            }

            Module1.fht_complex_real_fft(ref f, ldn);
            // The inverse does not divide by n, so the round trip returns 32 times each input
            // sample.
            for (int i = 0; i < n; i++) Assert.Equal(n * x[i], f[i], 9);
        }

        [Fact]
        public unsafe void Cbx_TurnsCosineIntoSine()
        {
            const int ldn = 6, n = 1 << ldn, k = 3;
            double* f = stackalloc double[n];
            for (int i = 0; i < n; i++) f[i] = Math.Cos(2 * Math.PI * k * i / n);

            // Returns 0 and works in place on the stack buffer. A cosine at bin 3 of 64 becomes
            // the sine at the same bin.
            Assert.Equal(0, Module1.HilbertTransform(f, ldn));
            for (int i = 0; i < n; i++) Assert.Equal(Math.Sin(2 * Math.PI * k * i / n), f[i], 9);
        }
    }
}
