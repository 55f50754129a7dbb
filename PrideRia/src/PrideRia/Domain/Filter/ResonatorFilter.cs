/*
 * Runs samples through four first-order IIR sections in series and scales the result by a fixed
 * gain. The constructor pre-warps both entries of each row of a static table against the sample
 * rate to get three coefficients per section, and Clear zeroes the per-section delay values.
 * FilterBuffer treats the buffer as circular: it first runs a fixed number of samples ahead of the
 * start index to settle the state, discarding their outputs, then filters samples in place.
 */
using System;
using PrideRia.Domain.Filter;

namespace PrideRia.Domain.Filter
{
    /// <summary>
    /// Four-stage IIR filter
    /// </summary>
    internal class ResonatorFilter : IFilter
    {
        /// <summary>
        /// Creates a new ResonatorFilter instance
        /// </summary>
        public ResonatorFilter(int sampleRate)
        {
            _Fs = sampleRate;

            double[,] omega = new double[4, 2];
            double[] divisor = new double[4];

            _c0 = new double[4];
            _c1 = new double[4];
            _c2 = new double[4];
            _d = new double[4];

            // The table is static and shared, so each construction rewrites this entry from its
            // own sample rate before the coefficients are derived.
            _omega[3, 0] = 1.44 * _Fs;

            for(int i = 0; i < 4; i++)
            {
                for(int j = 0; j < 2; j++)
                    omega[i, j] = 2.0 * Math.Tan(_omega[i, j] / (2 * _Fs));

                divisor[i] = omega[i, 1] + 2.0;
            }

            for(int i = 0; i < 4; i++)
            {
                _c0[i] = (omega[i, 1] - 2.0) / divisor[i];
                // With c0, c1 and c2 formed this way, each section's gain at z = 1 is (c1 + c2) /
                // (1 + c0) = 1, so a constant input passes each section unchanged apart from the
                // final scale.
                _c1[i] = (omega[i, 0] + 2.0) / divisor[i] * (omega[i, 1] / omega[i, 0]);
                _c2[i] = (omega[i, 0] - 2.0) / divisor[i] * (omega[i, 1] / omega[i, 0]);
            }
            Clear();
        }

        private static double[,] _omega = new double[4, 2] {{510.0, 920.0},{7900.0, 1500.0},{60000.0, 21500.0},{   0.0, 1540.0} };

        /// <summary>
        /// Filters the range of samples in the buffer
        /// </summary>
        public void FilterBuffer(double[] buffer, uint startDrivingIndex, uint stopDrivingIndex)
        {
            const int startUpIndex = 1500;

            // Walks back from the start index, wrapping round; for a 1000-sample buffer and a
            // start of 200, i becomes 700, and the 1500 run-in samples end at index 199.
            int i = (int)startDrivingIndex - startUpIndex;
            while(i < 0)
                i += buffer.Length;

            for(int n = 0; n < startUpIndex; n++)
                Exec(buffer[(i + n) % buffer.Length]);

            // stopDrivingIndex acts as a count of samples, not an end index, and the filter state
            // carries on from the run-in.
            for(int n = 0; n < stopDrivingIndex; n++)
                buffer[(startDrivingIndex + n) % buffer.Length] = Exec(buffer[(startDrivingIndex + n) % buffer.Length]);
        }

        /// <summary>
        /// "Performs" the current filter instance
        /// </summary>
        public double Exec(double sample)
        {
            double input = sample;

            for(int j = 0; j < 4; j++)
            {
                sample = input;

                // Each section computes w = x - c0*d, outputs c1*w + c2*d and keeps w as its new
                // delay value; input carries each output into the next section.
                sample -= _c0[j] * _d[j];

                input = sample * _c1[j] + _c2[j] * _d[j];

                _d[j] = sample;
            }
            return 21.3 * input;
        }

        /// <summary>
        /// Clears (resets) the internal state of the filter
        /// </summary>
        public void Clear()
        {
            for(int i = 0; i < 4; i++)
                _d[i] = 0;
        }

        public int Delay => 0;

        private int _Fs;
        private double[] _c0;
        private double[] _c1;
        private double[] _c2;
        private double[] _d;
    }

}
