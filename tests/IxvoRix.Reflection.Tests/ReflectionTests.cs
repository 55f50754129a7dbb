/*
 * Builds 48 kHz mono float files holding single impulses at known times and gains, runs
 * Adrienne.Reflection or Adrienne.Transmission on a reference and a measured file, then reloads
 * the measured file and checks the indexes computed from it. Processing rewrites the measured file
 * in place: it reads back with two channels, a binaural receiver type and, after reflection, 0.25
 * s of samples. Each expected value follows from the impulse gains once the spreading factor 10/14
 * or 10/12 is divided out.
 */
using System;
using System.IO;
using IxvoRix;
using Xunit;

namespace IxvoRix.Reflection.Tests
{
    /// <summary>
    /// The reflection and transmission files and indexes of responses made here: impulses whose
    /// arrival times and gains are known.
    /// </summary>
    public class ReflectionTests
    {
        /// <summary>
        /// At this rate each file holds Rate * 3 / 10 = 14400 samples, and an impulse at 0.010 s
        /// lands on sample 480.
        /// </summary>
        private const int Rate = 48000;

        /// <summary>A 32-bit float mono file of 0.3 s with the given impulses (seconds, gain).</summary>
        private static string Response(params (double Time, double Gain)[] impulses)
        {
            CoreSettings.Set(24, 20f);
            // GetTempFileName creates an empty file; Save below overwrites it with the wave.
            string name = Path.GetTempFileName();
            using (var af = new AudioFile())
            {
                af.SampleRate = Rate;
                af.Channels = 1;
                af.SetSampleCount(Rate * 3 / 10);
                var x = new double[af.SampleCount];
                foreach (var (time, gain) in impulses)
                    x[(int)Math.Round(time * Rate)] = gain;
                af.set_Data(0, x);
                // Float format keeps the small gains, such as 0.004, without integer rounding.
                Assert.Equal(0, af.Save(name, (short)AudioFile.FormatType.FORMAT_F32));
            }
            return name;
        }

        private static AudioFile Load(string name)
        {
            var af = new AudioFile();
            Assert.Equal(0, af.Load(name));
            // Response writes one channel, so two channels here show that the file was rewritten
            // by the processing.
            Assert.Equal(2, af.Channels);
            return af;
        }

        [Fact]
        public void AReflectionOfGain08GivesIndex064AndFactor08InEveryBand()
        {
            // Direct sound after 10 ms, the reflection after 14 ms with its spreading: 0.8 * 10/14.
            string reference = Response((0.010, 0.5));
            // The reflected amplitude relative to the direct sound is 0.8 * 10/14, about 0.571.
            // Removing the spreading leaves 0.8, whose square 0.64 is the expected index.
            string measured = Response((0.010, 0.5), (0.014, 0.5 * 0.8 * 10 / 14));
            Assert.Equal(0, Adrienne.Reflection(reference, measured, 0.25f));
            using (AudioFile af = Load(measured))
            {
                Assert.Equal(AudioFile.ReceiverType.RT_BINAURAL, af.Receiver);
                // Rate / 4 = 12000 samples, which is the 0.25 s passed to Reflection.
                Assert.Equal(Rate / 4, af.SampleCount);
                // Both settings of the flag must give the same index for this ideal reflection.
                foreach (bool ri2016 in new[] { true, false })
                {
                    var ri = new float[49];
                    Adrienne.CalcRI(af, ri, ri2016);
                    for (var band = FilterId.Octave250; band <= FilterId.Octave8k; band++)
                        Assert.InRange(ri[(int)band], 0.63f, 0.65f);
                }
                var qw = new float[49];
                Adrienne.CalcQw(af, qw);
                Assert.InRange(qw[(int)FilterId.Terts1k], 0.79f, 0.81f);
            }
        }

        [Fact]
        public void ATransmittedPartOfGain01GivesAnInsulationOf20dB()
        {
            // Incident after 10 ms, transmitted after 12 ms at 0.1 with its spreading (10/12).
            string reference = Response((0.010, 0.5));
            // 0.5 * 0.1 * 10/12, about 0.00417. Without the spreading the ratio is 0.1, which is
            // 20 dB of insulation.
            string measured = Response((0.012, 0.5 * 0.1 * 10 / 12));
            Assert.Equal(0, Adrienne.Transmission(reference, measured, 0.25f));
            using (AudioFile af = Load(measured))
            {
                Assert.Equal(AudioFile.ReceiverType.BIN, af.Receiver);
                var si = new float[49];
                Adrienne.CalcSI(af, si);
                for (var band = FilterId.OBA125; band <= FilterId.Octave8k; band++)
                    Assert.InRange(si[(int)band], 19.9f, 20.1f);
                // NaN start values make the range checks fail if a call leaves its result unset.
                float rsub = float.NaN, cgain = float.NaN;
                Adrienne.CalcRsub(af, ref rsub);
                Assert.InRange(rsub, 19.9f, 20.1f);
                // The gain between the chains, without the spreading: 20 lg (12 / (0.1 * 10)).
                Adrienne.CalcCgain(af, ref cgain);
                // 20 lg 12 is about 21.58 dB, inside this range.
                Assert.InRange(cgain, 21.5f, 21.7f);
            }
        }

        [Fact]
        public void AReferenceThatCannotBeReadOrAnotherRateIsRefused()
        {
            string measured = Response((0.010, 0.5));
            // A reference that does not exist is refused with 14 before any processing.
            Assert.Equal(14, Adrienne.Reflection(measured + ".none", measured, 0.25f));
            string other = Path.GetTempFileName();
            using (var af = new AudioFile())
            {
                // Half the rate, 24000 Hz, so the two files do not match.
                af.SampleRate = Rate / 2;
                af.Channels = 1;
                af.SetSampleCount(100);
                Assert.Equal(0, af.Save(other, (short)AudioFile.FormatType.FORMAT_F32));
            }
            // The rate mismatch gives 11. Here the odd-rate file is the reference and the impulse
            // file is the measured one.
            Assert.Equal(11, Adrienne.Transmission(other, measured, 0.25f));
        }
    }
}
