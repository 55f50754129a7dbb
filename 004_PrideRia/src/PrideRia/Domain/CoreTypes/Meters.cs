using System;
using IxvoRix;

namespace PrideRia.Domain.Parameters
{
    /// <summary>
    /// Electroacoustic measures of one channel of a recording: crest factor, harmonic distortion,
    /// spurious-free dynamic range and intermodulation, each in dB.
    /// </summary>
    internal static class CrestFactorMeter
    {
        internal static double CF(AudioFile af, short channel)
        {
            throw new NotImplementedException();
        }

        internal static double THD(AudioFile af, short channel)
        {
            throw new NotImplementedException();
        }

        internal static double THDN(AudioFile af, short channel)
        {
            throw new NotImplementedException();
        }

        internal static double SFDR(AudioFile af, short channel)
        {
            throw new NotImplementedException();
        }

        internal static double IMD(AudioFile af, short channel)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Modulation transfer of one octave band at given modulation frequencies, for the STIPA
    /// variant that measures it from the recording.
    /// </summary>
    internal sealed class MnSti
    {
        private readonly AudioFile _af;

        internal MnSti(AudioFile af)
        {
            _af = af;
        }

        /// <summary>Fills mtf[k] with the modulation transfer at modFreqs[k].</summary>
        internal void Calculate(short channel, FilterId filter, float[] modFreqs, float[] mtf)
        {
            throw new NotImplementedException();
        }
    }
}
