using System;

namespace IxvoRix
{
    /// <summary>
    /// Room-acoustic parameters of ISO 3382 computed from a measured impulse response.
    /// </summary>
    public static class Iso3382
    {
        /// <summary>
        /// Sample index where the impulse response of a channel starts.
        /// </summary>
        public static int CalcIRStartISO(int channel, AudioFile af) { throw new NotImplementedException(); }

        /// <summary>
        /// Sound pressure level of a channel in a band.
        /// </summary>
        public static float CalcSPL(AudioFile af, short channel, FilterId band) { throw new NotImplementedException(); }

        public static float CalcCx(short channel, AudioFile af, FilterId band, float interval, int length) { throw new NotImplementedException(); }
        public static float CalcEC(AudioFile af, short channel, float exponent, float tau) { throw new NotImplementedException(); }
        public static float CalcEr(short channel, AudioFile af, FilterId band, float numLow, float numHigh, float denLow, float denHigh, int length) { throw new NotImplementedException(); }
        public static float CalcG(AudioFile af, short channel, FilterId band, int length) { throw new NotImplementedException(); }
        public static float CalcGEL(AudioFile af, FilterId band, int length) { throw new NotImplementedException(); }
        public static float CalcGL(AudioFile af, short channel, FilterId band, int length) { throw new NotImplementedException(); }
        public static float CalcGxy(AudioFile af, short channel, FilterId band, float low, float high, int length) { throw new NotImplementedException(); }
        public static short CalcIACCx(AudioFile af, FilterId band, int searchLeft, int searchRight, int length, ref float value) { throw new NotImplementedException(); }
        public static float CalcIntensity(AudioFile af, FilterId band) { throw new NotImplementedException(); }
        public static float CalcLE(AudioFile af, short channel, FilterId band, int length, float totalGain) { throw new NotImplementedException(); }
        public static float CalcLF(AudioFile af, FilterId band) { throw new NotImplementedException(); }
        public static float CalcLFC(AudioFile af, FilterId band) { throw new NotImplementedException(); }
        public static float CalcLG(AudioFile af, FilterId band, int length) { throw new NotImplementedException(); }
        public static void CalcMagnitude(AudioFile af, float[,] values) { throw new NotImplementedException(); }
        public static float CalcProbeLF(AudioFile af, FilterId band, float gain) { throw new NotImplementedException(); }
        public static float CalcProbeLFC(AudioFile af, FilterId band, float ratio) { throw new NotImplementedException(); }
        public static void CalcSpectrum(AudioFile af, float[,] values) { throw new NotImplementedException(); }
        public static float CalcStageSupport(short channel, AudioFile af, FilterId band, int lower, int upper) { throw new NotImplementedException(); }
        public static float CalcTs(short channel, AudioFile af, FilterId band, int length) { throw new NotImplementedException(); }
    }
}
