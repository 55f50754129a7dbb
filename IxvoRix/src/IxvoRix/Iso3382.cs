using System;

namespace IxvoRix
{
    /// <summary>
    /// Room-acoustic parameters of ISO 3382 computed from a measured impulse response.
    /// Times are counted from the ISO onset of the channel (CalcIRStartISO); "length" is the
    /// number of samples after that onset that the response may be integrated over. Results at or
    /// below -1000 mean that no value could be computed.
    /// </summary>
    public static class Iso3382
    {
        internal const float NoValue = -10000f;

        /// <summary>
        /// Sample index where the impulse response of a channel starts: the first sample whose
        /// squared value comes within the IRStartLevel setting (20 dB in ISO 3382-1, A.3.4) of the
        /// squared peak; 0 for a file without samples.
        /// </summary>
        public static int CalcIRStartISO(int channel, AudioFile af)
        {
            if (af.SampleCount == 0)
                return 0;
            double[] x = af.get_Data((short)channel);
            double peak = 0.0;
            for (int n = 0; n < x.Length; n++)
                peak = Math.Max(peak, x[n] * x[n]);
            double threshold = peak * Math.Pow(10.0, -Module1.GetSetting(24) / 10.0);
            for (int n = 0; n < x.Length; n++)
                if (x[n] * x[n] >= threshold && peak > 0.0)
                    return n;
            return 0;
        }

        /// <summary>
        /// Equivalent level of a channel in a band over the whole file: dB SPL re 20 µPa for an
        /// SPL-calibrated file, otherwise dB re one unit of the channel's scale.
        /// </summary>
        public static float CalcSPL(AudioFile af, short channel, FilterId band)
        {
            double[] x = BandData(af, channel, band);
            double scale = af.get_Scale(channel);
            double reference = af.CalType == AudioFile.CalibrationType.CAL_SPL ? 0.00002 : 1.0;
            return Level(Energy(x, 0, x.Length) * scale * scale / (reference * reference * Math.Max(1, x.Length)));
        }

        /// <summary>
        /// Clarity: 10 lg of the energy before interval seconds over the energy after it, up to
        /// length samples (C50, C80 and Cx).
        /// </summary>
        public static float CalcCx(short channel, AudioFile af, FilterId band, float interval, int length)
        {
            double[] x = BandData(af, channel, band);
            int start = CalcIRStartISO(channel, af);
            int split = start + Samples(af, interval);
            int end = End(x, start, length);
            if (split >= end)
                return NoValue;
            return Ratio(Energy(x, start, split), Energy(x, split, end));
        }

        /// <summary>
        /// Echo criterion after Dietsch and Kraak: the largest rise of the build-up centre time
        /// t_s(τ) = Σ|p|^n·t over t ≤ τ / Σ|p|^n, taken over steps of tau seconds, divided by tau.
        /// Computed on the unfiltered channel.
        /// </summary>
        public static float CalcEC(AudioFile af, short channel, float exponent, float tau)
        {
            double[] x = af.get_Data(channel);
            int start = CalcIRStartISO(channel, af);
            int step = Samples(af, tau);
            if (step < 1 || x.Length - start <= step)
                return NoValue;
            int count = x.Length - start;
            double total = 0.0;
            double[] ts = new double[count + 1];
            for (int n = 0; n < count; n++)
            {
                double w = Math.Pow(Math.Abs(x[start + n]), exponent);
                total += w;
                ts[n + 1] = ts[n] + w * n / af.SampleRate;
            }
            if (total <= 0.0)
                return NoValue;
            double best = 0.0;
            for (int n = 0; n + step <= count; n++)
                best = Math.Max(best, (ts[n + step] - ts[n]) / total / tau);
            return (float)best;
        }

        /// <summary>
        /// 10 lg of the energy between numLow and numHigh seconds over the energy between denLow
        /// and denHigh seconds, each window ending at the latest after length samples.
        /// </summary>
        public static float CalcEr(short channel, AudioFile af, FilterId band, float numLow, float numHigh, float denLow, float denHigh, int length)
        {
            double[] x = BandData(af, channel, band);
            int start = CalcIRStartISO(channel, af);
            int end = End(x, start, length);
            return Ratio(Energy(x, start + Samples(af, numLow), Math.Min(end, start + Samples(af, numHigh))),
                         Energy(x, start + Samples(af, denLow), Math.Min(end, start + Samples(af, denHigh))));
        }

        /// <summary>
        /// Strength G before calibration: 10 lg of the summed squared samples over length samples.
        /// The caller takes off the gains and the sample-rate term.
        /// </summary>
        public static float CalcG(AudioFile af, short channel, FilterId band, int length)
        {
            double[] x = BandData(af, channel, band);
            int start = CalcIRStartISO(channel, af);
            return Level(Energy(x, start, End(x, start, length)));
        }

        /// <summary>
        /// Early lateral sound level before calibration: 10 lg of the figure-of-eight channel's
        /// (channel 1) energy from 5 to 80 ms.
        /// </summary>
        public static float CalcGEL(AudioFile af, FilterId band, int length)
        {
            if (af.Channels < 2)
                return NoValue;
            double[] x = BandData(af, 1, band);
            int start = CalcIRStartISO(0, af);
            int end = End(x, start, length);
            return Level(Energy(x, start + Samples(af, 0.005), Math.Min(end, start + Samples(af, 0.08))));
        }

        /// <summary>
        /// Late strength before calibration: 10 lg of the energy from 80 ms to length samples.
        /// </summary>
        public static float CalcGL(AudioFile af, short channel, FilterId band, int length)
        {
            double[] x = BandData(af, channel, band);
            int start = CalcIRStartISO(channel, af);
            return Level(Energy(x, start + Samples(af, 0.08), End(x, start, length)));
        }

        /// <summary>
        /// Strength of the part between low and high seconds, before calibration.
        /// </summary>
        public static float CalcGxy(AudioFile af, short channel, FilterId band, float low, float high, int length)
        {
            double[] x = BandData(af, channel, band);
            int start = CalcIRStartISO(channel, af);
            return Level(Energy(x, start + Samples(af, low), Math.Min(End(x, start, length), start + Samples(af, high))));
        }

        /// <summary>
        /// Interaural cross-correlation coefficient (ISO 3382-1, A.3.4): the largest absolute
        /// normalised cross-correlation of both channels for lags within ±1 ms, over the part
        /// between searchLeft and searchRight milliseconds, ending at the latest after length
        /// samples. Returns 0; the value is NaN when a channel holds no energy there.
        /// </summary>
        public static short CalcIACCx(AudioFile af, FilterId band, int searchLeft, int searchRight, int length, ref float value)
        {
            double[] l = BandData(af, 0, band);
            double[] r = BandData(af, 1, band);
            int start = Math.Min(CalcIRStartISO(0, af), CalcIRStartISO(1, af));
            int from = start + Samples(af, searchLeft / 1000f);
            int to = Math.Min(End(l, start, length), start + Samples(af, searchRight / 1000f));
            double norm = Math.Sqrt(Energy(l, from, to) * Energy(r, from, to));
            int lag = Samples(af, 0.001);
            double best = 0.0;
            for (int tau = -lag; tau <= lag; tau++)
            {
                double sum = 0.0;
                for (int n = Math.Max(from, -tau); n < to && n + tau < r.Length; n++)
                    sum += l[n] * r[n + tau];
                best = Math.Max(best, Math.Abs(sum));
            }
            value = (float)(best / norm);
            return 0;
        }

        /// <summary>
        /// Sound intensity level of an omni (channel 0) and figure-of-eight (channel 1) pair: the
        /// time-averaged product of pressure and velocity (p8/ρc) over the whole file, in dB re
        /// 1 pW/m².
        /// </summary>
        public static float CalcIntensity(AudioFile af, FilterId band)
        {
            if (af.Channels < 2)
                return NoValue;
            double[] p = BandData(af, 0, band);
            double[] v = BandData(af, 1, band);
            double sum = 0.0;
            for (int n = 0; n < p.Length; n++)
                sum += p[n] * v[n];
            double intensity = Math.Abs(sum) * af.get_Scale(0) * af.get_Scale(1) / Math.Max(1, p.Length) / 413.0;
            return Level(intensity / 1e-12);
        }

        /// <summary>
        /// Energy of length samples after the onset, linear, with the channel's total gain (dB)
        /// taken off.
        /// </summary>
        public static float CalcLE(AudioFile af, short channel, FilterId band, int length, float totalGain)
        {
            double[] x = BandData(af, channel, band);
            int start = CalcIRStartISO(channel, af);
            return (float)(Energy(x, start, End(x, start, length)) * Math.Pow(10.0, -totalGain / 10.0));
        }

        /// <summary>
        /// Early lateral energy fraction J_LF (ISO 3382-1, A.3.3): figure-of-eight (channel 1)
        /// energy from 5 to 80 ms over omni (channel 0) energy from 0 to 80 ms.
        /// </summary>
        public static float CalcLF(AudioFile af, FilterId band)
        {
            if (af.Channels < 2)
                return float.NaN;
            double[] p = BandData(af, 0, band);
            double[] p8 = BandData(af, 1, band);
            int start = CalcIRStartISO(0, af);
            return (float)(Energy(p8, start + Samples(af, 0.005), start + Samples(af, 0.08)) / Energy(p, start, start + Samples(af, 0.08)));
        }

        /// <summary>
        /// Early lateral energy fraction J_LFC (ISO 3382-1, A.3.3): Σ|p8·p| from 5 to 80 ms over
        /// Σp² from 0 to 80 ms.
        /// </summary>
        public static float CalcLFC(AudioFile af, FilterId band)
        {
            if (af.Channels < 2)
                return float.NaN;
            double[] p = BandData(af, 0, band);
            double[] p8 = BandData(af, 1, band);
            int start = CalcIRStartISO(0, af);
            return (float)(Product(p8, p, start + Samples(af, 0.005), start + Samples(af, 0.08)) / Energy(p, start, start + Samples(af, 0.08)));
        }

        /// <summary>
        /// Late lateral sound level before calibration: 10 lg of the figure-of-eight channel's
        /// (channel 1) energy from 80 ms to length samples.
        /// </summary>
        public static float CalcLG(AudioFile af, FilterId band, int length)
        {
            if (af.Channels < 2)
                return NoValue;
            double[] x = BandData(af, 1, band);
            int start = CalcIRStartISO(0, af);
            return Level(Energy(x, start + Samples(af, 0.08), End(x, start, length)));
        }

        /// <summary>
        /// Band magnitudes of the response, values[channel, band] = 10 lg of the band's summed
        /// squared samples from the onset on, for up to two channels and every band the filters
        /// cover.
        /// </summary>
        public static void CalcMagnitude(AudioFile af, float[,] values)
        {
            for (short ch = 0; ch < Math.Min(af.Channels, (short)values.GetLength(0)); ch++)
            {
                int start = CalcIRStartISO(ch, af);
                for (int band = 0; band < values.GetLength(1); band++)
                {
                    if (!IsCovered((FilterId)band))
                    {
                        values[ch, band] = NoValue;
                        continue;
                    }
                    double[] x = BandData(af, ch, (FilterId)band);
                    values[ch, band] = Level(Energy(x, start, x.Length));
                }
            }
        }

        /// <summary>
        /// J_LF from an intensity probe: two omnis ProbeDist metres apart, channel 1 scaled by
        /// gain. The lateral (velocity) signal is c/d times the running sum of their difference
        /// over the sample rate, with c the Vsound setting; the pressure is their mean.
        /// </summary>
        public static float CalcProbeLF(AudioFile af, FilterId band, float gain)
        {
            if (!ProbeSignals(af, band, gain, out double[] p, out double[] p8, out int start))
                return float.NaN;
            return (float)(Energy(p8, start + Samples(af, 0.005), start + Samples(af, 0.08)) / Energy(p, start, start + Samples(af, 0.08)));
        }

        /// <summary>
        /// J_LFC from an intensity probe, as CalcProbeLF with Σ|p8·p| in the numerator.
        /// </summary>
        public static float CalcProbeLFC(AudioFile af, FilterId band, float ratio)
        {
            if (!ProbeSignals(af, band, ratio, out double[] p, out double[] p8, out int start))
                return float.NaN;
            return (float)(Product(p8, p, start + Samples(af, 0.005), start + Samples(af, 0.08)) / Energy(p, start, start + Samples(af, 0.08)));
        }

        /// <summary>
        /// Band spectrum of the signal: values[channel, band] = CalcSPL of that band, for up to
        /// two channels and every band the filters cover.
        /// </summary>
        public static void CalcSpectrum(AudioFile af, float[,] values)
        {
            for (short ch = 0; ch < Math.Min(af.Channels, (short)values.GetLength(0)); ch++)
                for (int band = 0; band < values.GetLength(1); band++)
                    values[ch, band] = IsCovered((FilterId)band) ? CalcSPL(af, ch, (FilterId)band) : NoValue;
        }

        /// <summary>
        /// Stage support: 10 lg of the energy from lower to upper milliseconds over the energy of
        /// the first 10 ms.
        /// </summary>
        public static float CalcStageSupport(short channel, AudioFile af, FilterId band, int lower, int upper)
        {
            double[] x = BandData(af, channel, band);
            int start = CalcIRStartISO(channel, af);
            return Ratio(Energy(x, start + Samples(af, lower / 1000f), start + Samples(af, upper / 1000f)),
                         Energy(x, start, start + Samples(af, 0.01)));
        }

        /// <summary>
        /// Centre time T_s in seconds (ISO 3382-1, A.2.3): Σt·p² over Σp² for length samples.
        /// Returns -1 when there is no energy.
        /// </summary>
        public static float CalcTs(short channel, AudioFile af, FilterId band, int length)
        {
            double[] x = BandData(af, channel, band);
            int start = CalcIRStartISO(channel, af);
            int end = End(x, start, length);
            double moment = 0.0;
            for (int n = start; n < end; n++)
                moment += x[n] * x[n] * (n - start);
            double energy = Energy(x, start, end);
            return energy > 0.0 ? (float)(moment / energy / af.SampleRate) : -1f;
        }

        /// <summary>
        /// The samples of a channel in a band: the octave and third-octave ids go through the
        /// IEC 1260 band filter, AllPass and the Z weighting are the unfiltered data.
        /// </summary>
        internal static double[] BandData(AudioFile af, short channel, FilterId band)
        {
            double[] data = af.get_Data(channel);
            if (band != FilterId.AllPass && band != FilterId.ZWeighted)
                FilterBand(data, band, (uint)af.SampleRate);
            return data;
        }

        /// <summary>
        /// Filters data in place with the band's filter, after a warm-up of 20 filter delays
        /// taken from the end of the buffer, as a periodic response needs. The wideband and
        /// A/C weighting ids have no filter in this library.
        /// </summary>
        private static unsafe void FilterBand(double[] data, FilterId band, uint sampleRate)
        {
            if (band > FilterId.MaxTerts)
                throw new NotImplementedException();
            if (data.Length == 0)
                return;
            IEC1260Filter filter;
            Module1.IEC1260FilterConstruct(&filter, band, sampleRate);
            int warmUp = 20 * (int)Module1.GetIEC1260FilterLatency(&filter);
            for (int n = 0; n < warmUp; n++)
                Module1.IEC1260FilterExec(&filter, data[((n - warmUp) % data.Length + data.Length) % data.Length]);
            for (int n = 0; n < data.Length; n++)
                data[n] = Module1.IEC1260FilterExec(&filter, data[n]);
        }

        private static bool IsCovered(FilterId band) => band <= FilterId.AllPass || band == FilterId.ZWeighted;

        private static bool ProbeSignals(AudioFile af, FilterId band, float gain, out double[] p, out double[] p8, out int start)
        {
            p = p8 = null;
            start = 0;
            if (af.Channels < 2 || af.ProbeDist <= 0f)
                return false;
            double[] a = BandData(af, 0, band);
            double[] b = BandData(af, 1, band);
            double k = Module1.GetSetting(2) / af.ProbeDist / af.SampleRate;
            p = new double[a.Length];
            p8 = new double[a.Length];
            double sum = 0.0;
            for (int n = 0; n < a.Length; n++)
            {
                p[n] = 0.5 * (a[n] + gain * b[n]);
                sum += a[n] - gain * b[n];
                p8[n] = k * sum;
            }
            start = Math.Min(CalcIRStartISO(0, af), CalcIRStartISO(1, af));
            return true;
        }

        internal static int Samples(AudioFile af, double seconds) => (int)Math.Round(seconds * af.SampleRate);

        private static int End(double[] x, int start, int length) => (int)Math.Min(x.Length, Math.Max(0L, (long)start + length));

        internal static double Energy(double[] x, int from, int to)
        {
            double sum = 0.0;
            for (int n = Math.Max(0, from); n < Math.Min(to, x.Length); n++)
                sum += x[n] * x[n];
            return sum;
        }

        private static double Product(double[] a, double[] b, int from, int to)
        {
            double sum = 0.0;
            for (int n = Math.Max(0, from); n < Math.Min(to, a.Length); n++)
                sum += Math.Abs(a[n] * b[n]);
            return sum;
        }

        private static float Level(double energy) => energy > 0.0 ? (float)(10.0 * Math.Log10(energy)) : NoValue;

        private static float Ratio(double numerator, double denominator) =>
            numerator > 0.0 && denominator > 0.0 ? (float)(10.0 * Math.Log10(numerator / denominator)) : NoValue;
    }
}
