using System;

namespace PrideRia.Domain.Filter
{
    /// <summary>
    /// Cascade of four first-order sections: two high-pass at 20.6 Hz and two low-pass at 12200 Hz,
    /// followed by a fixed gain.
    /// </summary>
    public class CWeightedFilter : IFilter
    {
        private int samplerate;
        private double[] a1, b0, b1, state;
        private double gain;
        private short stages;
        /// <summary>
        /// C-weighting filter according to IEC 1672-1:2013 and IEC 61623
        /// Due to the analog nature of the design of the weighting filters, 
        /// the digital filters must be computed as a function of the sampling frequency. 
        /// </summary>
        /// <param name="sampleRate">Sample rate in Hz</param>
        public CWeightedFilter(int sampleRate)
        {
            this.samplerate = sampleRate;
            this.stages = 4;
            this.a1 = new double[this.stages];
            this.b0 = new double[this.stages];
            this.b1 = new double[this.stages];
            this.state = new double[this.stages];
            // The filters are the product of a number of individual stages (in this case 4) chained together 
            // as cascaded biquadratic filters.For both A - and C - weighting, stages 1 and 2 are designed 
            // as pairs of conjugate poles at 20.6 Hz, while for A - weighting stages 3 and 4 are designed 
            // as three low - frequency poles at 107.7 and 737.9 Hz.C - weighting is designed to be flat in 
            // the center of the spectrum, where it has zero dB of attenuation, and needs poles only at 20.6 Hz.
            // Stages three and four for C - weighting are therefore equivalent to a double pole at 12200 Hz.
            // A convenient representation of the bilinear transformation
            // replaces the s - transfer function with the z - transfer function for a stage of the ( analog ) 
            // filter as follows:
            //   b0 + b1 * s + b2 * s ^ 2      b0 + b1 * z ^ -1 + b2 * z ^ -2
            // H(s) = -------------------------- , H(z) = -------------------------------.(2)
            //        1 + a1 * s + a2 * s ^ 2      1 + a1 * z ^ -1 + a2 * z ^ -2
            var fc = new double[] { 20.6, 20.6, 12200, 12200 };
            for (var i = 0; i < this.stages; i++)
            {
                // Prewarped analog frequency for the bilinear transform, so the digital corner
                // lands exactly on fc[i]. At 48000 Hz and 20.6 Hz, d is about 0.0027.
                var d = 2 * Math.Tan(Math.PI * fc[i] / this.samplerate);
                var t = d + 2;

                this.a1[i] = (d - 2) / t;
                // Stages 2 and 3 are low-pass, with equal numerator taps, so the gain at DC is 1.
                // Stages 0 and 1 are high-pass, with opposite taps, so the gain at DC is 0.
                if ((i == 2) || (i == 3))
                {
                    this.b0[i] = this.b1[i] = d / t;
                }
                else
                {
                    this.b0[i] = 2 / t;
                    this.b1[i] = -this.b0[i];
                }
            }

            // Fixed gain that lifts the passband back to 0 dB. 0.0206 is 20.6/1000 and
            // 0.08196721311475409 is 1000/12200, so each squared term adds one pole pair's loss at
            // 1 kHz.
            this.gain = (Math.Pow(0.0206, 2) + 1) * (Math.Pow(0.08196721311475409, 2) + 1);
            this.Clear();
        }

        /// <summary>
        /// Applies the filter to the buffer
        /// </summary>
        public void FilterBuffer(double[] data, uint start, uint length)
        {
            // Runs the 1500 samples before start through the filter, with the output thrown away,
            // so the state settles before the samples that are written.
            int delayTime = 1500;
            int i = (int)start - delayTime;
            // Wraps a negative start index into the circular buffer. The buffer must not be empty,
            // or this loop never ends.
            while (i < 0)
            {
                i += data.Length;
            }
            for (int n = 0; n < delayTime; n++)
            {
                Exec(data[(i + n) % data.Length]);
            }
            for (int n = 0; n < length; n++)
            {
                // Filters the data in place, wrapping at the buffer end. This assumes start +
                // length fits in an int.
                data[(int)(start + n) % data.Length] = Exec(data[(int)(start + n) % data.Length]);
            }
        }

        /// <summary>
        /// Execute filter
        /// </summary>
        public double Exec(double input)
        {
            double newInput = input;
            for (int i = 0; i < this.stages; i++)
            {
                input = newInput;
                // Direct form II. The feedback is applied first, and the old state feeds the
                // output before the new state replaces it.
                input -= this.a1[i] * this.state[i];
                newInput = input * this.b0[i] + this.b1[i] * this.state[i];
                this.state[i] = input;
            }

            return newInput * this.gain;
        }

        public void Clear()
        {
            for (int i = 0; i < this.stages; i++)
            {
                this.state[i] = 0;
            }
        }

        /// <summary>
        /// Returns the filter delay
        /// </summary>
        public int Delay { get { return 0; } }
    }
}
