using System;
using System.IO;
using System.Threading;
using IxvoRix;
using Xunit;

namespace IxvoRix.Reflection.Tests
{
    /// <summary>Scale-model responses scaled to full size through the Scaler's thread.</summary>
    public class ScalerTests
    {
        private static short Scale(string name, bool absorption)
        {
            using (var scaler = new Scaler { ScaleFactor = 10f, Absorption = absorption, ModelOverride = true, Octaves = true,
                ModelTemp = 20f, ModelHumidity = 50f, ModelPressure = 1013f, ActualTemp = 20f, ActualHumidity = 50f, ActualPressure = 1013f })
            {
                Assert.Equal(0, scaler.ScaleWave(name));
                float progress = 0f;
                short result = 0;
                for (int i = 0; i < 600 && progress >= 0f; i++)
                {
                    Thread.Sleep(50);
                    result = scaler.ScaleStatus(false, ref progress);
                }
                Assert.True(progress < 0f);
                return result;
            }
        }

        /// <summary>Amplitude of a tone over 600 samples (125 periods of 10 kHz at 48 kHz) from sample from.</summary>
        private static double Amplitude(double[] y, int from)
        {
            double energy = 0;
            for (int n = from; n < from + 600; n++)
                energy += y[n] * y[n];
            return Math.Sqrt(2 * energy / 600);
        }

        [Fact]
        public void ScalingStretchesTimeByTheFactorAndTradesTheModelsAirAbsorptionForTheFullScales()
        {
            // A 10 kHz tone decaying 13.8 /s: at 1:10 the model's air takes more of it than the
            // full scale's at 1 kHz, 0.5 (m(10 kHz) - 10 m(1 kHz)) c = 4.43 /s by ISO 9613-1.
            string name = Path.GetTempFileName();
            var x = new double[24000];
            for (int n = 0; n < x.Length; n++)
                x[n] = 0.5 * Math.Exp(-13.8 * n / 48000) * Math.Sin(2 * Math.PI * 10000 * n / 48000);
            foreach (bool absorption in new[] { false, true })
            {
                using (var af = new AudioFile { SampleRate = 48000, Channels = 1 })
                {
                    af.SetSampleCount(x.Length);
                    af.set_Data(0, x);
                    Assert.Equal(0, af.Save(name, (short)AudioFile.FormatType.FORMAT_F32));
                }
                Assert.Equal(0, Scale(name, absorption));
                using (var af = new AudioFile())
                {
                    Assert.Equal(0, af.Load(name));
                    Assert.Equal(4800, af.SampleRate);
                    double[] y = af.get_Data(0);
                    // Decay from 0.1 s to 0.3 s of model time.
                    double rate = Math.Log(Amplitude(y, 4800) / Amplitude(y, 14400)) / 0.2;
                    Assert.InRange(rate, absorption ? 13.8 - 4.43 - 0.2 : 13.6, absorption ? 13.8 - 4.43 + 0.2 : 14.0);
                }
            }
        }
    }
}
