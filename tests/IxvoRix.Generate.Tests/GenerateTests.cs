/*
 * Checks the stimulus generators and their helpers by generating into a Sequence and testing
 * properties computed from its samples. These are period and circular autocorrelation through
 * Hadamard.MLS_Correlation, frequency from interpolated zero crossings, octave-band density from
 * the program's FFT, generator reproducibility and delay search. Sequences and players are
 * disposed by using blocks. The noise test turns CoreSettings entry 30 on and sets it back to 0 in
 * finally.
 */
using System;
using System.Linq;
using IxvoRix;
using Xunit;

namespace IxvoRix.Generate.Tests
{
    public unsafe class GenerateTests
    {
        /// <summary>
        /// Reads every frame of one channel through GetValue.
        /// </summary>
        private static double[] Channel(Sequence seq, short channel) =>
            Enumerable.Range(0, seq.FrameCount).Select(i => seq.GetValue(channel, i)).ToArray();

        [Fact]
        public void MlsOfOrderTenRepeatsAfter1023FramesAndItsCircularAutocorrelationIsADelta()
        {
            // Order 10 gives period 2^10 - 1 = 1023, so frame 1023 repeats frame 0. At 16 bits
            // every value is ±32767.
            using (var seq = new Sequence(FormatType.FORMAT_X16, 1, 1024, 48000))
            using (var player = new StimulusPlayer(null))
            {
                Assert.Equal(0, player.GenerateStimulus(AudioFile.StimulusType.STIM_INT_MLS, seq));
                double[] x = Channel(seq, 0);
                Assert.All(x, v => Assert.Equal(32767.0, Math.Abs(v)));
                Assert.Equal(x[0], x[1023]);
                // These lags are all proper divisors of 1023 = 3 x 11 x 31. A mismatch at each one
                // shows that 1023 is the shortest period.
                foreach (int d in new[] { 1, 3, 11, 31, 33, 93, 341 })
                    Assert.Contains(Enumerable.Range(0, 1023 - d), i => x[i] != x[i + d]);

                // The sequence delayed by 5 frames, correlated with itself: 1023/1024 at lag 5, -1/1024 elsewhere.
                double* buffer = stackalloc double[1023];
                // Rotates the sequence by 5 frames; adding 1023 keeps the index non-negative for i
                // < 5.
                for (int i = 0; i < 1023; i++) buffer[i] = x[(i - 5 + 1023) % 1023];
                // The scale 32767 cancels the 16-bit amplitude, so the peak is 1023/1024.
                Hadamard.MLS_Correlation(10, buffer, 32767.0);
                for (int u = 0; u < 1023; u++)
                    Assert.Equal(u == 5 ? 1023.0 / 1024 : -1.0 / 1024, buffer[u], 9);
            }
        }

        [Fact]
        public void MlsCorrelationOfARecordedResponseGivesTheImpulseResponse()
        {
            const int length = 4095;
            double[] h = { 0.5, -0.25, 0.125 };
            using (var seq = new Sequence(FormatType.FORMAT_F64, 1, length + 1, 48000))
            {
                Assert.Equal(0, Mls.GenerateMLS(seq));
                double* buffer = stackalloc double[length];
                for (int t = 0; t < length; t++)
                    buffer[t] = Enumerable.Range(0, 3).Sum(k => h[k] * seq.GetValue(0, (t - 100 - k + length) % length));
                Hadamard.MLS_Correlation(12, buffer, 1.0);
                // The -1/(N+1) floor at every lag adds up to sum(h) / 4096 = 0.375 / 4096 below
                // each output.
                double offset = h.Sum() / (length + 1);
                for (int u = 0; u < length; u++)
                    Assert.Equal((u >= 100 && u < 103 ? h[u - 100] : 0.0) - offset, buffer[u], 9);
            }
        }

        /// <summary>Frequency from the first and last zero crossings in a window, crossings interpolated.</summary>
        private static double Frequency(double[] x, int from, int count, int rate)
        {
            // A crossing is placed by linear interpolation, e.g. x[i] = 0.2 and x[i+1] = -0.6 give
            // i + 0.25.
            var crossings = Enumerable.Range(from, count - 1)
                .Where(i => (x[i] <= 0 && x[i + 1] > 0) || (x[i] >= 0 && x[i + 1] < 0))
                .Select(i => i + x[i] / (x[i] - x[i + 1])).ToArray();
            // Neighbouring crossings are half a period apart. For example, 3 crossings over 48
            // samples at 48000 Hz give 2 x 0.5 x 48000 / 48 = 1000 Hz.
            return (crossings.Length - 1) * 0.5 * rate / (crossings.Last() - crossings.First());
        }

        [Fact]
        public void ExponentialSweepRunsFromItsStartToItsEndFrequency()
        {
            using (var seq = new Sequence(FormatType.FORMAT_F64, 1, 65536, 48000))
            {
                Assert.Equal(0, Sweep.GenerateSweep(AudioFile.StimulusType.STIM_INT_WIDENING_L, seq));
                double[] x = Channel(seq, 0);
                double r = Math.Pow(10.0, 0.05);
                // The first 400 samples should sit near 80 / r ≈ 71.3 Hz, and the last 100 near
                // 6300 x r ≈ 7069 Hz, where r = 10^0.05 ≈ 1.122.
                Assert.InRange(Frequency(x, 0, 400, 48000) / (80.0 / r), 0.98, 1.03);
                Assert.InRange(Frequency(x, 65536 - 100, 100, 48000) / (6300.0 * r), 0.97, 1.01);
            }
        }

        /// <summary>Mean power per spectral line, in dB, of each octave band, from the program's FFT.</summary>
        private static double[] OctaveDensities(double[] x, int ldn, int rate, params double[] centres)
        {
            Module1.fht_real_complex_fft(ref x, (uint)ldn);
            int n = x.Length;
            return centres.Select(fc =>
            {
                // Lines from fc/√2 to fc√2: at fc = 1000, n = 131072 and 48 kHz this is bins 1931
                // to 3861.
                int lo = (int)Math.Ceiling(fc / Math.Sqrt(2) * n / rate), hi = (int)Math.Floor(fc * Math.Sqrt(2) * n / rate);
                // Averaging per line rather than summing lets bands of different widths be
                // compared, so equal power per octave shows as 3 dB less per octave.
                return 10 * Math.Log10(Enumerable.Range(lo, hi - lo + 1).Average(k => x[k] * x[k] + x[n - k] * x[n - k]));
            }).ToArray();
        }

        [Fact]
        public void PinkMlsFallsThreeDecibelsPerOctave()
        {
            using (var seq = new Sequence(FormatType.FORMAT_F64, 1, 1 << 17, 48000))
            {
                Assert.Equal(0, Mls.GeneratePinkMLS(seq, false));
                double[] levels = OctaveDensities(Channel(seq, 0), 17, 48000, 125, 250, 500, 1000, 2000, 4000, 8000);
                for (int i = 0; i + 1 < levels.Length; i++)
                    Assert.InRange(levels[i] - levels[i + 1], 2.5, 3.5);
            }
        }

        [Fact]
        public void BandLimitedPinkMlsFallsAwayOutside125HzTo8kHz()
        {
            using (var seq = new Sequence(FormatType.FORMAT_F64, 1, 1 << 17, 48000))
            {
                Assert.Equal(0, Mls.GeneratePinkMLS(seq, true));
                // 1 kHz and 4 kHz are two octaves apart, hence about 6 dB. The 31.5 Hz and 16 kHz
                // bands must lie more than 15 dB below their neighbours.
                double[] levels = OctaveDensities(Channel(seq, 0), 17, 48000, 31.5, 125, 1000, 4000, 16000);
                Assert.InRange(levels[2] - levels[3], 5.0, 7.0);
                Assert.True(levels[0] < levels[1] - 15);
                Assert.True(levels[4] < levels[3] - 15);
            }
        }

        [Fact]
        public void MersenneSequenceIsReproducibleFromItsSeed()
        {
            Mersenne a, b;
            // The same seed gives the same stream from both generators, and each output is a
            // 32-bit value divided by 2^32.
            Module1.Mersenne_Construct(&a, 5489);
            Module1.Mersenne_Construct(&b, 5489);
            double first = Module1.Mersenne_random(&a);
            Assert.Equal(first, Module1.Mersenne_random(&b));
            Assert.Equal(3499211612u / 4294967296.0, first);
            for (int i = 1; i < 9999; i++)
                Assert.Equal(Module1.Mersenne_random(&a), Module1.Mersenne_random(&b));
            // The 10000th output of MT19937 for its default seed.
            Assert.Equal(4123659995u / 4294967296.0, Module1.Mersenne_random(&a));
            // Reseeding b with 5490 changes its first value.
            Module1.Mersenne_Construct(&b, 5490);
            Assert.NotEqual(first, Module1.Mersenne_random(&b));
        }

        [Fact]
        public void NoiseFillsEveryFrameAndIsInvertedOnOddChannelsWhileSetting30IsOn()
        {
            // With entry 30 on, channel 1 is the exact negation of channel 0.
            CoreSettings.Set(30, 1);
            try
            {
                using (var seq = new Sequence(FormatType.FORMAT_F64, 2, 4096, 48000))
                using (var player = new StimulusPlayer(null))
                {
                    Assert.Equal(0, player.GenerateStimulus(AudioFile.StimulusType.STIM_INT_NOISE, seq));
                    double[] left = Channel(seq, 0), right = Channel(seq, 1);
                    Assert.All(left, v => Assert.InRange(v, -1.0, 1.0));
                    Assert.Equal(left.Select(v => -v), right);
                    Assert.InRange(left.Select(v => v * v).Average(), 0.3, 0.37);
                }
            }
            finally
            {
                CoreSettings.Set(30, 0);
            }
        }

        [Fact]
        public void FindDelayFindsTheStimulusInARecording()
        {
            const int length = 4096;
            using (var seq = new Sequence(FormatType.FORMAT_F64, 1, length, 48000))
            {
                // The recording is silent for 300 frames and then carries the MLS at half level.
                Mls.GenerateMLS(seq);
                double* recording = stackalloc double[length];
                for (int i = 0; i < length; i++)
                    recording[i] = i >= 300 ? 0.5 * seq.GetValue(0, i - 300) : 0.0;
                var echo = new EchoStimulus();
                Assert.Equal(0, echo.FindDelay(recording, AudioFile.StimulusType.STIM_INT_MLS, false, length, 48000));
                Assert.Equal(300, echo.Delay);
            }
        }
    }
}
