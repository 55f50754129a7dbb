namespace IxvoRix
{
    public unsafe partial class Hadamard
    {
        /// <summary>
        /// Circular cross-correlation, in place, of the 2^logN - 1 samples in buffer with the MLS of
        /// that order (Mls.GenerateMLS), divided by 2^logN and by scale: a recording of the MLS
        /// through a system gives its impulse response. The samples are scattered by the register
        /// words (Permutation2R), transformed, and lag u is read at the register window of the
        /// MLS bits j - logN - u.
        /// </summary>
        public static void MLS_Correlation(int logN, double* buffer, double scale)
        {
            uint length = (1U << logN) - 1;
            byte[] bits = Mls.RegisterBits(logN);
            uint[] taps = Mls.Taps[logN - 1];
            double* permed = (double*)Module1.newArray((length + 1) * 8U);
            fixed (uint* t = taps)
            {
                Permutation2R((uint)taps.Length, t, buffer, permed);
            }
            HadamardCore(length + 1, permed);
            uint window = 0;
            for (int j = 0; j < logN; j++)
            {
                window |= (uint)bits[Wrap(j - logN, length)] << j;
            }
            for (uint u = 0; u < length; u++)
            {
                if (u > 0)
                {
                    window = ((window << 1) & length) | bits[Wrap(-logN - (long)u, length)];
                }
                buffer[length - 1 - u] = permed[window] / ((length + 1) * scale);
            }
            Module1.deleteArray(permed);
        }

        private static long Wrap(long i, uint length) => ((i % length) + length) % length;
    }
}
