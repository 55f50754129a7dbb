using System;
using IxvoRix;
using Xunit;

namespace IxvoRix.Parameters.Tests
{
    /// <summary>
    /// Room-acoustic and speech parameters of impulse responses made here with a known decay.
    /// </summary>
    public class ParameterTests
    {
        private const int Rate = 8000;

        private static AudioFile Response(double[] samples)
        {
            // As the program hands them in: the onset 20 dB below the peak, noise compensation on.
            CoreSettings.Set(24, 20f);
            CoreSettings.Set(20, 1f);
            var af = new AudioFile();
            af.SampleRate = Rate;
            af.Channels = 1;
            af.SetSampleCount(samples.Length);
            af.set_Data(0, samples);
            return af;
        }

        /// <summary>Gaussian noise whose level falls 60 dB per t60 seconds, over a floor at -80 dB.</summary>
        private static double[] DecayingNoise(double t60, double seconds)
        {
            var random = new Random(1);
            var x = new double[(int)(seconds * Rate)];
            for (int n = 0; n < x.Length; n++)
            {
                double g = Math.Sqrt(-2 * Math.Log(1 - random.NextDouble())) * Math.Cos(2 * Math.PI * random.NextDouble());
                double floor = Math.Sqrt(-2 * Math.Log(1 - random.NextDouble())) * Math.Cos(2 * Math.PI * random.NextDouble());
                x[n] = g * Math.Exp(-3 * Math.Log(10) * n / (t60 * Rate)) + 1e-4 * floor;
            }
            return x;
        }

        /// <summary>A smooth exponential: energy falls 60 dB per t60 seconds.</summary>
        private static double[] Exponential(double t60, double seconds)
        {
            var x = new double[(int)(seconds * Rate)];
            for (int n = 0; n < x.Length; n++)
                x[n] = Math.Exp(-3 * Math.Log(10) * n / (t60 * Rate));
            return x;
        }

        [Fact]
        public void ReverberationTimesOfANoiseBurstWithA1SecondDecayAreNear1Second()
        {
            var af = Response(DecayingNoise(1.0, 2.0));
            foreach (var calc in new Func<short, AudioFile, FilterId, RevTimeDef, short>[] { RevTime.CalcRT, RevTime.CalcRT2 })
            foreach (var band in new[] { FilterId.AllPass, FilterId.Octave1k })
            {
                var rt = new RevTimeDef(20, 5f, 25f);
                Assert.Equal(0, calc(0, af, band, rt));
                Assert.Equal(1, rt.Valid20);
                Assert.Equal(1, rt.Valid30);
                Assert.Equal(1, rt.ValidEDT);
                Assert.InRange(rt.T20, 0.95, 1.05);
                Assert.InRange(rt.T30, 0.95, 1.05);
                Assert.InRange(rt.EDT, 0.9, 1.1);
                // The decay meets the -80 dB floor after 80/60 s.
                Assert.InRange(rt.Ninf / (double)Rate, 1.2, 1.45);
            }
        }

        [Fact]
        public void AResponseTooShortToEvaluateGivesAnErrorAndNoValidTime()
        {
            var af = Response(DecayingNoise(1.0, 0.05));
            var rt = new RevTimeDef(20, 5f, 25f);
            rt.SetValid();
            Assert.NotEqual(0, RevTime.CalcRT(0, af, FilterId.AllPass, rt));
            Assert.Equal(0, rt.Valid20);
            Assert.Equal(0, rt.Valid30);
            Assert.Equal(0, rt.ValidEDT);
        }

        [Fact]
        public void AFileWithoutSamplesHasItsOnsetAt0()
        {
            // A file that failed to load, as a project still hands it to the source distance.
            Assert.Equal(0, Iso3382.CalcIRStartISO(0, new AudioFile()));
        }

        [Fact]
        public void ClarityAndDefinitionOfAnExponentialDecayMatchTheClosedForm()
        {
            // Energy r^n per sample: the early part up to k samples holds (1 - r^k)/(1 - r), the
            // rest of N samples (r^k - r^N)/(1 - r).
            double t60 = 0.5, seconds = 2.0;
            var af = Response(Exponential(t60, seconds));
            int count = (int)(seconds * Rate);
            double r = Math.Exp(-6 * Math.Log(10) / (t60 * Rate));
            Func<int, double> clarity = k => 10 * Math.Log10((1 - Math.Pow(r, k)) / (Math.Pow(r, k) - Math.Pow(r, count)));

            float c50 = Iso3382.CalcCx(0, af, FilterId.AllPass, 0.05f, count);
            float c80 = Iso3382.CalcCx(0, af, FilterId.AllPass, 0.08f, count);
            Assert.Equal(clarity(400), c50, 3);
            Assert.Equal(clarity(640), c80, 3);
            Assert.Equal(4.73, c50, 1);
            // D50 is the early share of the whole energy: 1 / (1 + 10^(-C50/10)).
            Assert.Equal((1 - Math.Pow(r, 400)) / (1 - Math.Pow(r, count)), 1 / (1 + Math.Pow(10, -c50 / 10)), 4);
        }

        [Fact]
        public void ModulationTransferOfAnExponentialDecayGivesItsSti()
        {
            // m(F) = 1 / sqrt(1 + (2πF·T/13.8)^2) for an energy decay of T seconds per 60 dB.
            double t60 = 0.5;
            var af = Response(Exponential(t60, 2.0));
            var m = new float[20];
            IEC60268.CalcMTF(af, 0, FilterId.AllPass, 0, m);
            double[] f = { 0.63, 0.8, 1, 1.25, 1.6, 2, 2.5, 3.15, 4, 5, 6.3, 8, 10, 12.5 };
            double ti = 0, expectedTi = 0;
            for (int i = 0; i < 14; i++)
            {
                double expected = 1 / Math.Sqrt(1 + Math.Pow(2 * Math.PI * f[i] * t60 / 13.8, 2));
                Assert.InRange(m[i], expected - 0.002, expected + 0.002);
                ti += TransmissionIndex(m[i]) / 14;
                expectedTi += TransmissionIndex(expected) / 14;
            }
            Assert.InRange(ti, expectedTi - 0.002, expectedTi + 0.002);
        }

        [Fact]
        public void WithoutAnEchoConfigEveryEchoStimulusHasAFlatSpectrum()
        {
            // No echo.xml beside the tests: the spectra keep their zero defaults.
            foreach (var echo in new[] { AudioFile.EchoType.contlow, AudioFile.EchoType.interhigh })
                Assert.Equal(0f, EchoConfig.Instance.Spectrum(echo, FilterId.Octave1kHz));
        }

        /// <summary>IEC 60268-16: apparent S/N 10 lg(m/(1-m)) clipped to ±15 dB, mapped onto 0..1.</summary>
        private static double TransmissionIndex(double m) =>
            (Math.Max(-15, Math.Min(15, 10 * Math.Log10(m / (1 - m)))) + 15) / 30;
    }
}
