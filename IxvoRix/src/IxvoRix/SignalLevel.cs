/*
 * Computes a channel's crest factor in dB, 20·lg(peak/RMS), over its first SampleCount samples; a
 * full-scale sine, with peak 1 and RMS about 0.707, gives about 3.01 dB.
 */
namespace IxvoRix
{
    using global::System;

    public class SignalLevel
    {
        private SignalLevel()
        {
        }

        public static double CF(AudioFile af, short channel)
        {
            int i;
            double peak = 0.0;
            double sumSquares = 0.0;
            double[] data = af.get_Data(channel);
            for (i = 0; i < af.SampleCount; i += 1)
            {
                peak = Math.Max(peak, Math.Abs((double)data[i]));
                double sample = data[i];
                sumSquares = sample * sample + sumSquares;
            }
            // An all-zero channel gives 0/0 here, and the method returns NaN.
            double rms = Math.Sqrt(sumSquares / af.SampleCount);
            return Math.Log10(peak / rms) * 20.0;
        }
    }
}
