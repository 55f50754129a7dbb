namespace IxvoRix
{
    using global::System;

    /// <summary>
    /// Speech transmission after IEC 60268-16, from an impulse response.
    /// </summary>
    public class IEC60268
    {
        /// <summary>
        /// Modulation frequencies (Hz) of the 20 MTF slots: 0..13 the 14 of the full STI, 14 the
        /// STITEL frequency of the band, 15..19 the RASTI frequencies of the 500 Hz and 2 kHz
        /// bands (NaN where a band has none). Rows are Octave125..Octave8k.
        /// </summary>
        private static readonly double[] StiFrequencies = { 0.63, 0.8, 1.0, 1.25, 1.6, 2.0, 2.5, 3.15, 4.0, 5.0, 6.3, 8.0, 10.0, 12.5 };
        private static readonly double[] StitelFrequencies = { 1.12, 11.33, 0.71, 2.83, 6.97, 1.78, 4.53 };
        private static readonly double[] Rasti500Frequencies = { 1.0, 2.0, 4.0, 8.0, double.NaN };
        private static readonly double[] Rasti2kFrequencies = { 0.7, 1.4, 2.8, 5.6, 11.2 };

        /// <summary>
        /// Modulation transfer function of a channel in a band by Schroeder's method
        /// (IEC 60268-16, indirect method): m(F) = |Σ h²·e^(-j2πFt)| / Σ h², over the band-filtered
        /// response from its onset to its end. Fills values[first..19] with the slots described
        /// at StiFrequencies.
        /// </summary>
        public static void CalcMTF(AudioFile af, short channel, FilterId band, short first, float[] values)
        {
            double[] h = Iso3382.BandData(af, channel, band);
            int start = Iso3382.CalcIRStartISO(channel, af);
            for (int slot = first; slot < values.Length && slot < 20; slot++)
                values[slot] = (float)Transfer(h, start, Frequency(band, slot), af.SampleRate);
        }

        /// <summary>
        /// Schroeder's modulation transfer at f Hz of the response h from sample start on.
        /// </summary>
        internal static double Transfer(double[] h, int start, double f, int sampleRate)
        {
            double re = 0.0, im = 0.0, energy = 0.0;
            for (int n = start; n < h.Length; n++)
            {
                double e = h[n] * h[n];
                double phase = 2.0 * Math.PI * f * (n - start) / sampleRate;
                re += e * Math.Cos(phase);
                im += e * Math.Sin(phase);
                energy += e;
            }
            return Math.Sqrt(re * re + im * im) / energy;
        }

        private static double Frequency(FilterId band, int slot)
        {
            if (slot < 14)
                return StiFrequencies[slot];
            int row = (int)band - (int)FilterId.Octave125;
            if (slot == 14)
                return row >= 0 && row < StitelFrequencies.Length ? StitelFrequencies[row] : double.NaN;
            if (band == FilterId.Octave500)
                return Rasti500Frequencies[slot - 15];
            return band == FilterId.Octave2k ? Rasti2kFrequencies[slot - 15] : double.NaN;
        }
    }
}
