/*
 * Holds calibration readings for two channels: peak, RMS and total harmonic distortion. Each is
 * kept in its own two-element array and read or written by channel index, with THD reached through
 * an indexer named Thd instead of accessor methods.
 */
namespace IxvoRix
{
    using global::System;
    using global::System.Runtime.CompilerServices;

    public class CalInfoDef
    {
        private float[] _peak;
        private float[] _rms;
        private float[] _thd;

        public CalInfoDef()
        {
            // Only channels 0 and 1 are valid indexes; any other value throws
            // IndexOutOfRangeException on access.
            this._peak = new float[2];
            this._rms = new float[2];
            this._thd = new float[2];
        }

        [SpecialName]
        public float get_Peak(short channel) => 
            this._peak[channel];

        [SpecialName]
        public void set_Peak(short channel, float value)
        {
            this._peak[channel] = value;
        }

        [SpecialName]
        public float get_Rms(short channel) => 
            this._rms[channel];

        [SpecialName]
        public void set_Rms(short channel, float value)
        {
            this._rms[channel] = value;
        }

        [IndexerName("Thd")]
        public float this[short channel]
        {
            get
            {
                return this._thd[channel];
            }
            set
            {
                this._thd[channel] = value;
            }
        }
    }
}
