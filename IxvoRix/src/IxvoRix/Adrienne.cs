namespace IxvoRix
{
    using global::System;

    public class Adrienne
    {
        /// <summary>
        /// Applies the same window to both channels, with times in seconds: 0.5 ms rise, 5.18 ms
        /// flat, 2.22 ms fall, starting 0.2 ms before the reference position.
        /// </summary>
        private static void SetAdrienneWindows(AudioFile af)
        {
            short channel = 0;
            do
            {
                af.set_WndRise(channel, 0.0005f);
                af.set_WndFlat(channel, 0.00518f);
                af.set_WndFall(channel, 0.00222f);
                af.set_WndPos(channel, -0.0002f);
                channel += 1;
            }
            while (channel < 2);
        }

        /// <summary>
        /// High-pass in place via FFT: bins below fc - 5 Hz are zeroed and a raised cosine rises up
        /// to fc + 5 Hz, with each bin's mirror bin from the array end treated alike. sampleCount
        /// must be a power of two for the transform length to match.
        /// </summary>
        private unsafe static void Hpf(double* pSignal, int sampleCount, int sampleRate, float fc)
        {
            int bin;
            int phase;
            int hiBin;
            int zeroBin;
            double scale;
            double gain;
            int logN = Module1.FloorLog2((uint)sampleCount);
            Module1.fht_real_complex_fft(pSignal, (uint)logN);
            float count = sampleCount;
            float rate = sampleRate;
            int loBin = (int)(((fc - 5.0) * count) / rate);
            hiBin = (int)(((fc + 5.0) * count) / rate);
            // With 65536 samples at 48 kHz and fc 20 Hz, loBin is 20 and hiBin 34, giving 15 ramp
            // steps.
            double step = 3.141592654 / (hiBin - loBin + 1);
            zeroBin = 0;
            if (zeroBin < loBin)
            {
                double* ptr = pSignal + sampleCount - 1;
                do
                {
                    *(pSignal + zeroBin) = 0.0;
                    *ptr = 0.0;
                    zeroBin++;
                    ptr--;
                }
                while (zeroBin < loBin);
            }
            bin = loBin;
            if (loBin < hiBin)
            {
                phase = 0;
                double* ptr2 = pSignal + (sampleCount - loBin) - 1;
                do
                {
                    gain = 0.5 - Math.Cos(phase * step) * 0.5;
                    *(pSignal + bin) *= gain;
                    *ptr2 *= gain;
                    bin++;
                    phase++;
                    ptr2--;
                }
                while (bin < hiBin);
            }
            Module1.fht_complex_real_fft(pSignal, (uint)logN);
            // The inverse transform is unscaled, so dividing by sampleCount restores the original
            // amplitude.
            scale = 1.0 / sampleCount;
            int i = sampleCount;
            if (sampleCount != 0)
            {
                do
                {
                    i--;
                    *(pSignal + i) *= scale;
                }
                while (i != 0);
            }
        }
        private const short E_RATE_NOT_EQUAL = 11;
        private const short E_REFERENCE_FILE = 14;

        /// <summary>
        /// Gain of channel 0 over channel 1 in dB, from the energies of the two windowed
        /// components: the correction that brings the second chain to the first.
        /// </summary>
        public static void CalcCgain(AudioFile af, ref float value)
        {
            double ratio = BroadbandRatio(af, false);
            if (ratio > 0.0)
                value = (float)(-10.0 * Math.Log10(ratio));
        }

        /// <summary>
        /// Reflection factor per band: the square root of the reflection index (band energies).
        /// </summary>
        public static void CalcQw(AudioFile af, float[] values)
        {
            BandRatios(af, values, false);
            for (int band = 0; band < (int)FilterId.MaxTerts; band++)
                values[band] = values[band] >= 0f ? (float)Math.Sqrt(values[band]) : -1f;
        }

        /// <summary>
        /// Reflection index per band of a reflection file (channel 0 incident, channel 1
        /// reflected component): the ratio of the band energies (ri2016), else the ratio of the
        /// two energy spectra averaged over the band's bins; each times the spreading factor.
        /// </summary>
        public static void CalcRI(AudioFile af, float[] values, bool ri2016) => BandRatios(af, values, !ri2016);

        /// <summary>
        /// Broadband sound insulation in dB of a transmission file (channel 0 incident, channel 1
        /// transmitted component).
        /// </summary>
        public static void CalcRsub(AudioFile af, ref float value)
        {
            double ratio = BroadbandRatio(af, true);
            if (ratio > 0.0)
                value = (float)(-10.0 * Math.Log10(ratio));
        }

        /// <summary>
        /// Sound insulation index per band in dB: -10 lg of the transmitted over the incident band
        /// energy, times the spreading factor.
        /// </summary>
        public static void CalcSI(AudioFile af, float[] values)
        {
            BandRatios(af, values, false);
            for (int band = 0; band < (int)FilterId.MaxTerts; band++)
                values[band] = values[band] > 0f ? (float)(-10.0 * Math.Log10(values[band])) : -1f;
        }

        /// <summary>
        /// Makes a reflection file: fileName is the free-field reference, tempFileName the response
        /// in front of the surface, overwritten with the result (see Combine).
        /// </summary>
        public static short Reflection(string fileName, string tempFileName, float delay) =>
            Combine(fileName, tempFileName, delay, true, AudioFile.ReceiverType.RCVR_Reflection);

        /// <summary>
        /// Makes a transmission file: fileName is the free-field reference, tempFileName the
        /// response behind the element, overwritten with the result (see Combine).
        /// </summary>
        public static short Transmission(string fileName, string tempFileName, float duration) =>
            Combine(fileName, tempFileName, duration, false, AudioFile.ReceiverType.RCVR_Transmission);

        /// <summary>
        /// Writes a two-channel file of length seconds to tempFileName: channel 0 the reference,
        /// channel 1 the measurement. With subtract, the reference is moved to the measurement's
        /// onset and taken off it, so channel 1 keeps the reflected part only. Both channels are
        /// high-passed at 20 Hz and get the Adrienne windows.
        /// </summary>
        private static unsafe short Combine(string fileName, string tempFileName, float length, bool subtract, AudioFile.ReceiverType receiver)
        {
            using (AudioFile reference = new AudioFile())
            using (AudioFile measured = new AudioFile())
            {
                if (reference.Load(fileName) != 0)
                    return E_REFERENCE_FILE;
                short rc = measured.Load(tempFileName);
                if (rc != 0)
                    return rc;
                if (reference.SampleRate != measured.SampleRate)
                    return E_RATE_NOT_EQUAL;
                int count = Math.Max(2, (int)Math.Round(length * measured.SampleRate));
                int logN = Module1.FloorLog2((uint)count - 1) + 1;
                int shift = subtract ? Iso3382.CalcIRStartISO(0, measured) - Iso3382.CalcIRStartISO(0, reference) : 0;
                double[] r = reference.get_Data(0);
                double[] m = measured.get_Data(0);
                double[] incident = new double[1 << logN];
                double[] other = new double[1 << logN];
                for (int i = 0; i < count; i++)
                {
                    incident[i] = i - shift >= 0 && i - shift < r.Length ? r[i - shift] : 0.0;
                    other[i] = (i < m.Length ? m[i] : 0.0) - (subtract ? incident[i] : 0.0);
                }
                using (AudioFile result = new AudioFile(measured))
                {
                    result.Channels = 2;
                    result.SetSampleCount(count);
                    fixed (double* p = incident, q = other)
                    {
                        Hpf(p, incident.Length, measured.SampleRate, 20f);
                        Hpf(q, other.Length, measured.SampleRate, 20f);
                    }
                    result.set_Data(0, incident);
                    result.set_Data(1, other);
                    result.Receiver = receiver;
                    SetAdrienneWindows(result);
                    return result.Save(tempFileName);
                }
            }
        }

        /// <summary>
        /// Energy ratio of channel 1 over channel 0 over all bins, times the spreading factor when
        /// spreading is set; -1 when there is none.
        /// </summary>
        private static double BroadbandRatio(AudioFile af, bool spreading)
        {
            double[] incident = WindowedSpectrum(af, 0, out int start0, out _);
            double[] other = WindowedSpectrum(af, 1, out int start1, out _);
            double factor = spreading ? Spreading(start0, start1) : 1.0;
            double ratio = Ratio(incident, other, 1, incident.Length, false);
            return ratio >= 0.0 && factor > 0.0 ? ratio * factor : -1.0;
        }

        /// <summary>
        /// Per octave and third-octave band (ids below MaxTerts), the energy ratio of channel 1 over
        /// channel 0 times the spreading factor; -1 where the band has no value.
        /// </summary>
        private static void BandRatios(AudioFile af, float[] values, bool perBin)
        {
            double[] incident = WindowedSpectrum(af, 0, out int start0, out double binWidth);
            double[] other = WindowedSpectrum(af, 1, out int start1, out binWidth);
            double factor = Spreading(start0, start1);
            for (FilterId band = FilterId.Octave16; band < FilterId.MaxTerts; band++)
            {
                double ratio = Module1.BandCentreFrequency(band, (uint)af.SampleRate) > 0.0
                    ? Ratio(incident, other, (int)Math.Ceiling(Module1.BandLowFrequency(band) / binWidth), (int)Math.Ceiling(Module1.BandHighFrequency(band) / binWidth), perBin)
                    : -1.0;
                values[(int)band] = ratio >= 0.0 && factor > 0.0 ? (float)(ratio * factor) : -1f;
            }
        }

        /// <summary>
        /// (d1 / d0)^2 from the arrival times of the two components, counted from the file's start:
        /// it makes good the extra spherical spreading of the longer path. -1 without an arrival time.
        /// </summary>
        private static double Spreading(int start0, int start1) =>
            start0 > 0 ? (double)start1 * start1 / ((double)start0 * start0) : -1.0;

        /// <summary>
        /// Energy of other over incident in the bins from..to-1: the ratio of the sums, or with
        /// perBin the mean of the bin ratios; -1 where the incident has no energy.
        /// </summary>
        private static double Ratio(double[] incident, double[] other, int from, int to, bool perBin)
        {
            double sumIncident = 0.0, sumOther = 0.0, sumRatio = 0.0;
            int bins = 0;
            for (int k = Math.Max(from, 0); k < Math.Min(to, incident.Length); k++)
            {
                sumIncident += incident[k];
                sumOther += other[k];
                if (incident[k] > 0.0)
                {
                    sumRatio += other[k] / incident[k];
                    bins++;
                }
            }
            if (perBin)
                return bins > 0 ? sumRatio / bins : -1.0;
            return sumIncident > 0.0 ? sumOther / sumIncident : -1.0;
        }

        /// <summary>
        /// Energy spectrum (bins 0..n/2 of a zero-padded transform) of a channel cut out by the
        /// channel's window of the header around its onset, which start returns.
        /// </summary>
        private static unsafe double[] WindowedSpectrum(AudioFile af, short channel, out int start, out double binWidth)
        {
            start = Iso3382.CalcIRStartISO(channel, af);
            int logN = Module1.FloorLog2((uint)Math.Max(2, af.SampleCount) - 1) + 1;
            int n = 1 << logN;
            double[] x = new double[n];
            Array.Copy(af.get_Data(channel), x, af.SampleCount);
            fixed (double* p = x)
            {
                Module1.ApplyTimeWindow(p, start, af.get_WndPos(channel), af.get_WndRise(channel), af.get_WndFlat(channel), af.get_WndFall(channel), n, af.SampleRate);
                Module1.fht_real_complex_fft(p, (uint)logN);
            }
            double[] power = new double[n / 2 + 1];
            power[0] = x[0] * x[0];
            power[n / 2] = x[n / 2] * x[n / 2];
            for (int k = 1; k < n / 2; k++)
                power[k] = x[k] * x[k] + x[n - k] * x[n - k];
            binWidth = (double)af.SampleRate / n;
            return power;
        }
    }
}
