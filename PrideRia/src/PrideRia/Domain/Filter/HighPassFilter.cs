/*
 * Cascaded high-pass filter made of order/2 second-order sections, designed once in Calculate from
 * the sample rate, cut-off and order. Exec passes a sample through each section in turn, feeding
 * each section's output into the next, and keeps two delayed values per section in w1 and w2
 * between calls. FilterBuffer wraps Exec over a circular buffer, and Clear resets the delayed
 * values but leaves the coefficients alone.
 */
using System;

namespace PrideRia.Domain.Filter
{
    public class HighPassFilter : IFilter
    {
        private int samplerate;
        private float fc;
        private int order;

        private double[] b1, b2, a0, a1, a2, w1, w2;

        public HighPassFilter(int sampleRate, float fc, int order)
        {
            this.samplerate = sampleRate;
            this.fc = fc;
            this.order = order;

            Calculate();            
        }

        public int Delay { get { return 0; } }

        /// <summary>
        /// Clear all state variables
        /// </summary>
        public void Clear()
        {
            for (int pole = 0; pole < this.order / 2; pole++)
            {
                this.w1[pole] = 0;
                this.w2[pole] = 0;
            }
        }

        /// <summary>
        /// Execute filter
        /// </summary>
        public double Exec(double input)
        {
            double newInput = input;

            for (int pole = 0; pole < this.order / 2; pole++)
            {
                input = newInput - this.b1[pole] * this.w1[pole] - this.b2[pole] * this.w2[pole];
                newInput = this.a0[pole] * input + this.a1[pole] * this.w1[pole] + this.a2[pole] * this.w2[pole];

                this.w2[pole] = this.w1[pole];
                this.w1[pole] = input;
            }

            return newInput;
        }

        /// <summary>
        /// Applies the filter to the buffer
        /// </summary>
        public void FilterBuffer(double[] data, uint start, uint length)
        {
            // Before filtering, the 1500 samples before start, wrapping to the end of the buffer,
            // go through Exec with their outputs discarded so the section states settle; the
            // states are not cleared first.
            int delayTime = 1500;
            int i = (int)start - delayTime;
            while (i < 0)
                i += data.Length;
            for (int n = 0; n < delayTime; n++)
                Exec(data[(i + n) % data.Length]);
            for (int n = 0; n < length; n++)
                data[(int)(start + n) % data.Length] = Exec(data[(int)(start + n) % data.Length]);
        }

        /// <summary>
        /// Calculate filter parameters by analysing an infinite impulse response and it's Z transformation.
        /// </summary>
        private void Calculate()
        {
            // Integer division: an odd order such as 5 gives 2 sections, and order 0 or 1 gives
            // none, so Exec then returns its input unchanged.
            this.b1 = new double[this.order / 2];
            this.b2 = new double[this.order / 2];
            this.a0 = new double[this.order / 2];
            this.a1 = new double[this.order / 2];
            this.a2 = new double[this.order / 2];
            this.w1 = new double[this.order / 2];
            this.w2 = new double[this.order / 2];

            // Pre-warped bilinear frequency, e.g. fc 20 Hz at 48000 Hz gives k ≈ 0.002618.
            double k = 2 * Math.Tan(Math.PI * this.fc / this.samplerate);

            for (int pole = 0; pole < this.order / 2; pole++)
            {
                // Section damping term; for order 4 the two sections get 2cos(π/8) ≈ 1.848 and
                // 2cos(3π/8) ≈ 0.765.
                double b = 2 * Math.Cos((pole + 0.5) * Math.PI / this.order);
                double m = k * k + 2 * b * k + 4;

                this.b1[pole] = (2 * k * k - 8) / (m);
                this.b2[pole] = (k * k - 2 * b * k + 4) / (m);
                // The numerator is a0(1 - 2z^-1 + z^-2), which is zero at DC; at Nyquist the
                // numerator and denominator both equal 16/m, so each section has unity gain there.
                this.a0[pole] = (4) / (m);
                this.a1[pole] = -2 * this.a0[pole];
                this.a2[pole] = this.a0[pole];
            }
        }
    }
}
