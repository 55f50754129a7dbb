using System;
using IxvoRix;
using Transformer = PrideRia.Domain.DSP.Transformer;
using PrideRia.Domain.Window;

namespace PrideRia.Domain.Parameters
{
    /// <summary>
    /// Electroacoustic measures of one channel of a recording: crest factor, harmonic distortion,
    /// spurious-free dynamic range and intermodulation, each in dB.
    /// </summary>
    internal static class CrestFactorMeter
    {
        /// <summary>Half width in bins of a tone's lobe in the HFT116D flat-top spectrum.</summary>
        private const int Lobe = 8;

        internal static double CF(AudioFile af, short channel)
        {
            return SignalLevel.CF(af, channel);
        }

        /// <summary>Power of the test tone's harmonics below Nyquist over the tone's power, 10 lg.</summary>
        internal static double THD(AudioFile af, short channel)
        {
            double[] p = Spectrum(af, channel);
            if (p == null)
                return Iso3382.NoValue;
            bool[] taken = Mark(new bool[p.Length], 0);
            int tone = Peak(p, taken);
            double f0 = Centre(p, tone);
            bool[] harmonics = new bool[p.Length];
            for (int h = 2; h * f0 + Lobe < p.Length; h++)
                Mark(harmonics, (int)Math.Round(h * f0));
            return Ratio(Sum(p, harmonics, Mark(taken, tone)), Sum(p, Mark(new bool[p.Length], tone), null));
        }

        /// <summary>Power of all but the test tone (and DC) over the tone's power, 10 lg.</summary>
        internal static double THDN(AudioFile af, short channel)
        {
            double[] p = Spectrum(af, channel);
            if (p == null)
                return Iso3382.NoValue;
            bool[] taken = Mark(new bool[p.Length], 0);
            int tone = Peak(p, taken);
            return Ratio(Sum(p, null, Mark(taken, tone)), Sum(p, Mark(new bool[p.Length], tone), null));
        }

        /// <summary>The test tone's power over that of the largest other component (spur), 10 lg.</summary>
        internal static double SFDR(AudioFile af, short channel)
        {
            double[] p = Spectrum(af, channel);
            if (p == null)
                return Iso3382.NoValue;
            bool[] taken = Mark(new bool[p.Length], 0);
            int tone = Peak(p, taken);
            Mark(taken, tone);
            return Ratio(Sum(p, Mark(new bool[p.Length], tone), null), Sum(p, Mark(new bool[p.Length], Peak(p, taken)), taken));
        }

        /// <summary>
        /// Two-tone intermodulation: the power of the second- and third-order products
        /// m·f1 ± n·f2 (m, n ≥ 1, m + n ≤ 3) of the two strongest tones f1 &lt; f2 over the power
        /// of the f2 tone, 10 lg, as the SMPTE/DIN sidebands are taken relative to the high tone.
        /// </summary>
        internal static double IMD(AudioFile af, short channel)
        {
            double[] p = Spectrum(af, channel);
            if (p == null)
                return Iso3382.NoValue;
            bool[] taken = Mark(new bool[p.Length], 0);
            int a = Peak(p, taken);
            Mark(taken, a);
            int b = Peak(p, taken);
            Mark(taken, b);
            double f1 = Centre(p, Math.Min(a, b)), f2 = Centre(p, Math.Max(a, b));
            bool[] products = new bool[p.Length];
            foreach (int[] mn in new[] { new[] { 1, 1 }, new[] { 2, 1 }, new[] { 1, 2 } })
                foreach (double f in new[] { Math.Abs(mn[0] * f1 - mn[1] * f2), mn[0] * f1 + mn[1] * f2 })
                    if (f + Lobe < p.Length)
                        Mark(products, (int)Math.Round(f));
            return Ratio(Sum(p, products, taken), Sum(p, Mark(new bool[p.Length], Math.Max(a, b)), null));
        }

        /// <summary>
        /// Power spectrum (bins 0..n/2-1) of the channel's first n = 2^k samples through the
        /// HFT116D flat-top window (side lobes below -116 dB); null when too short or silent.
        /// </summary>
        private static unsafe double[] Spectrum(AudioFile af, short channel)
        {
            double[] x = af.get_Data(channel);
            if (x.Length < 16 * Lobe)
                return null;
            int n = 1 << (int)Math.Floor(Math.Log(x.Length, 2.0));
            double[] data = new double[n];
            Array.Copy(x, data, n);
            WindowFactory.MakeWindow(WindowType.hft116d, n).Apply(data);
            using (Transformer transformer = new Transformer())
                fixed (double* d = data)
                    transformer.PowerSpectrum(n, d);
            double[] p = new double[n / 2];
            Array.Copy(data, 1, p, 1, n / 2 - 1);
            return Sum(p, null, null) > 0.0 ? p : null;
        }

        /// <summary>The strongest bin not taken.</summary>
        private static int Peak(double[] p, bool[] taken)
        {
            int best = 0;
            for (int k = 1; k < p.Length; k++)
                if (!taken[k] && (taken[best] || p[k] > p[best]))
                    best = k;
            return best;
        }

        /// <summary>Power-weighted centre of the lobe around bin k, in bins.</summary>
        private static double Centre(double[] p, int k)
        {
            double moment = 0.0, power = 0.0;
            for (int i = Math.Max(0, k - Lobe); i <= Math.Min(p.Length - 1, k + Lobe); i++)
            {
                moment += i * p[i];
                power += p[i];
            }
            return moment / power;
        }

        /// <summary>Marks the lobe around bin k.</summary>
        private static bool[] Mark(bool[] bins, int k)
        {
            for (int i = Math.Max(0, k - Lobe); i <= Math.Min(bins.Length - 1, k + Lobe); i++)
                bins[i] = true;
            return bins;
        }

        /// <summary>Power of the bins marked in (all if null) and not in except.</summary>
        private static double Sum(double[] p, bool[] bins, bool[] except)
        {
            double sum = 0.0;
            for (int k = 0; k < p.Length; k++)
                if ((bins == null || bins[k]) && (except == null || !except[k]))
                    sum += p[k];
            return sum;
        }

        private static double Ratio(double numerator, double denominator) =>
            denominator > 0.0 ? 10.0 * Math.Log10(numerator / denominator) : Iso3382.NoValue;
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
            double[] h = Iso3382.BandData(_af, channel, filter);
            int start = Iso3382.CalcIRStartISO(channel, _af);
            for (int k = 0; k < modFreqs.Length; k++)
                mtf[k] = (float)IEC60268.Transfer(h, start, modFreqs[k], _af.SampleRate);
        }
    }
}
