using System;
using System.IO;
using System.Threading;
using IxvoRix;
using PrideRia.Domain;
using PrideRia.Domain.Parameters;
using Xunit;

namespace PrideRia.Reflection.Tests
{
    /// <summary>
    /// The reflection analysis as the reflection dialog joins it: the wave saved to a file, made a
    /// reflection file against a free-field reference, opened as a new wave, and its reflection
    /// index calculated in the unlicensed mode's demo band (2 kHz).
    /// </summary>
    public class ReflectionAnalysisTests
    {
        [Fact]
        public void AReflectionOfGain08GivesTheReflectionIndex064()
        {
            // Direct sound after 10 ms, the reflection after 14 ms: 0.8 with its spreading 10/14.
            string reference = Path.GetTempFileName(), measured = Path.GetTempFileName();
            TestWave.WritePcm16(reference, 48000, 1, 14400, (n, ch) => (short)(n == 480 ? 16000 : 0));
            TestWave.WritePcm16(measured, 48000, 1, 14400, (n, ch) => (short)(n == 480 ? 16000 : n == 672 ? 16000 * 0.8 * 10 / 14 : 0));
            Assert.Equal(0, Adrienne.Reflection(reference, measured, 0.25f));
            clsWave wave = Waves.Instance().LoadWave(measured);
            Parameter parameter = ParameterFactory.Instance().Create(ParamType.PAR_RI, wave.AudioFile);
            Assert.True(parameter.IsParamValid);
            parameter.CalculateAsync(FilterId.HighPass, CancellationToken.None, null).Wait();
            Assert.True(parameter.IsValueValid(0, FilterId.HighPass));
            Assert.InRange(parameter.GetValue(0, FilterId.HighPass), 0.63, 0.65);
        }
    }
}
