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
            int logN = Module1.cmh((uint)sampleCount);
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
        public static void CalcCgain(AudioFile af, ref float value) { throw new NotImplementedException(); }
        public static void CalcQw(AudioFile af, float[] values) { throw new NotImplementedException(); }
        public static void CalcRI(AudioFile af, float[] values, bool ri2016) { throw new NotImplementedException(); }
        public static void CalcRsub(AudioFile af, ref float value) { throw new NotImplementedException(); }
        public static void CalcSI(AudioFile af, float[] values) { throw new NotImplementedException(); }
        public static short Reflection(string fileName, string tempFileName, float delay) { throw new NotImplementedException(); }
        public static short Transmission(string fileName, string tempFileName, float duration) { throw new NotImplementedException(); }
    }
}
