/*
 * Measures the octave band-pass filters' gain by feeding them a sine one sample at a time. GainDb
 * builds a filter for a band and sample rate, runs half a second of signal through it, and
 * compares output energy with input energy over the second half. The tests check the passband, the
 * stopbands three octaves away, and the case where the band cannot be held at the given rate.
 */
using System;
using IxvoRix;
using Xunit;

namespace IxvoRix.Analysis.Tests
{
    /// <summary>The octave band-pass filters, driven sample by sample as their callers do.</summary>
    public class BandFilterTests
    {
        /// <summary>Output level over input level in dB for a sine, after the filter has settled.</summary>
        private static unsafe double GainDb(FilterId band, uint rate, double frequency)
        {
            IEC1260Filter filter;
            Module1.IEC1260FilterConstruct(&filter, band, rate);
            // Half a second of samples: 24000 at 48 kHz.
            int count = (int)rate / 2;
            double input = 0, output = 0;
            for (int i = 0; i < count; i++)
            {
                double x = Math.Sin(2 * Math.PI * frequency * i / rate);
                double y = Module1.IEC1260FilterExec(&filter, x);
                // The first half, 12000 samples at 48 kHz, is skipped so the filter's start-up
                // transient does not count.
                if (i < count / 2) continue;
                input += x * x;
                output += y * y;
            }
            // Ten times log10 of the energy ratio. An output of all zeros gives log10(0), which is
            // negative infinity.
            return 10 * Math.Log10(output / input);
        }

        [Fact]
        public void Octave1k_PassesItsBand_StopsTheBandsThreeOctavesAway()
        {
            Assert.InRange(GainDb(FilterId.Octave1k, 48000, 1000), -1.0, 1.0);
            // 125 Hz and 8 kHz lie three octaves below and above 1 kHz, and must be at least 40 dB
            // down.
            Assert.True(GainDb(FilterId.Octave1k, 48000, 125) < -40);
            Assert.True(GainDb(FilterId.Octave1k, 48000, 8000) < -40);
        }

        [Fact]
        public void Octave16k_UsesTheEighthOrderBelowNyquist_AndIsSilentWhereTheRateCannotHoldIt()
        {
            Assert.InRange(GainDb(FilterId.Octave16k, 48000, 16000), -1.0, 1.0);
            // At 44.1 kHz the 16 kHz band's output is exactly zero, so the gain is negative
            // infinity rather than just a low number.
            Assert.True(double.IsNegativeInfinity(GainDb(FilterId.Octave16k, 44100, 16000)));
        }
    }
}
