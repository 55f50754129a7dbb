using System;

namespace PrideRia.Domain.Window
{
    /// <summary>
    /// Base for spectral weighting windows; subclasses supply Value(n, N), and this class caches
    /// weights and noise-bandwidth figures for a fixed size.
    /// </summary>
    public abstract class Window
    {
        /// <summary>
        /// Filled by construction
        /// </summary>
        private double[] map;
        /// <summary>
        /// Filled by construction
        /// </summary>
        private int bufferSize;
        /// <summary>
        /// Filled by construction
        /// </summary>
        private int sampleRate;
        /// <summary>
        /// Filled by construction
        /// </summary>
        private double Factor;
        /// <summary>
        /// Filled by construction
        /// </summary>
        private double Correction;
        /// <summary>
        /// Filled by construction
        /// </summary>
        private double sumOfFunction;
        /// <summary>
        /// Filled by construction
        /// </summary>
        private double sumOfFunctionSquared;

        /// <summary>
        /// With size 0 no table is built, and S1, S2, NENBW and ENBW stay 0; each Apply then
        /// computes weights on the fly.
        /// </summary>
        protected Window(int size = 0, int fs = 0)
        {
            // in case of GET before SET
            map = null;
            bufferSize = size;
            sampleRate = fs;
            if (bufferSize > 0)
            {
                map = GenerateWeights(bufferSize, sampleRate);
            }
        }

        #region Virtual Function
        /// <summary>
        /// Weight of sample n in a window of N samples; called once per sample, either at
        /// construction or on every Apply when no table exists.
        /// </summary>
        abstract public double Value(int n, int N);
        #endregion

        #region Properties
        /// <summary>
        /// Normalized equivalent noise bandwith
        /// (a parameter that describes properties of a window function)
        /// </summary>
        public double NENBW
        {
            // Size * S2 / S1 squared, in bins; a rectangular window of any size gives N * N / (N *
            // N) = 1.
            get { return this.Factor; }
            private set { this.Factor = value; }
        }
        /// <summary>
        /// Equivalent noise bandwith
        /// (a parameter that describes properties of a window function)
        /// </summary>
        public double ENBW
        {
            // Sample rate * S2 / S1 squared, in hertz; 0 when the sample rate is 0. Rectangular at
            // 48000 Hz with 1024 samples gives 48000 / 1024 = 46.875 Hz.
            get { return this.Correction; }
            private set { this.Correction = value; }
        }
        /// <summary>
        /// Sum of window values
        /// </summary>
        public double S1
        {
            get { return this.sumOfFunction; }
            private set { this.sumOfFunction = value; }
        }
        /// <summary>
        /// Sum of square window values
        /// </summary>
        public double S2
        {
            get { return this.sumOfFunctionSquared; }
            private set { this.sumOfFunctionSquared = value; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Given a filled double buffer, apply the window
        /// </summary>
        /// <param name="buffer"></param>
        public void Apply(double[] buffer)
        {
            // Without a table any buffer length works, at the cost of one Value call per sample.
            if (map == null)
            {
                for (int i = 0; i < buffer.Length; i++)
                    buffer[i] = buffer[i] * Value(i, buffer.Length);
            }
            else
            {
                // A cached table only fits buffers of exactly the construction size.
                if (buffer.Length == bufferSize)
                {
                    for (int i = 0; i < bufferSize; i++)
                        buffer[i] = buffer[i] * map[i];
                }
                else
                    throw new InvalidOperationException(@"Buffer and map are different sizes");
            }
        }
        /// <summary>
        /// Given a buffer of bufferSize, apply the window
        /// </summary>
        /// <param name="buffer"></param>
        unsafe public void Apply(double* buffer)
        {
            // Raw pointers carry no length, so the cached size is the only bound; the caller must
            // provide at least that many writable doubles.
            if(map == null)
                throw new InvalidOperationException(@"buffer size is not defined");
            for (int i = 0; i < bufferSize; i++)
                buffer[i] *= map[i];
        }
        /// <summary>
        /// Applies the window function to a double buffer
        /// </summary>
        /// <param name="buffer">double buffer</param>
        /// <param name="size">buffer size</param>
        unsafe public void Apply(double* buffer, int size)
        {
            // Ignores any cached table and recomputes weights for the given size, so it works for
            // windows built without a size.
            for (int i = 0; i < size; i++)
                buffer[i] *= Value(i, size);

        }
        #endregion

        #region Private Functions

        /// <summary>
        /// Generate a window of weights and calculate ID parameters at the same time
        /// Accessible only by the class itself
        /// </summary>
        /// <param name="size">
        /// Length of window
        /// </param>
        /// <param name="fs">
        /// Sampling rate (can be zero if nunused)
        /// </param>
        /// <returns>
        /// Weights of window's function
        /// </returns>
        private double[] GenerateWeights(int size, int fs)
        {
            // initialize
            S1 = 0;
            S2 = 0;
            // result
            double[] weights = new double[size];
            // construct weights loop
            for (int i = 0; i < size; i++)
            {
                // get value for sample i
                double val = Value(i, size);
                // store in array
                weights[i] = val;
                // accumulate S1
                S1 += val;
                // accumulate S2 
                S2 += (val * val);
            }
            // calculate parameters
            NENBW = (size * S2) / (S1 * S1);
            // Same ratio as NENBW scaled by the sample rate, so ENBW = NENBW * fs / size.
            ENBW = fs * S2 / (S1 * S1);
            return weights;
        }
        #endregion
    }
}
