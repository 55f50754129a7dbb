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
        public static double CalcSPL(AudioFile af, short channel, FilterId band) { throw new NotImplementedException(); }
    }
}
