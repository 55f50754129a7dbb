using System;

namespace IxvoRix
{
    public partial class UnmanagedTransformer
    {
        #region public methods
        public static unsafe double[] PowerSpectrum(double[] data)
        {
            // The input is padded to the next power of two. Example: 1000 samples gives log 10, a
            // 1024-point transform, and 512 bins returned.
            int log = (int)Math.Ceiling(Math.Log(data.Length, 2));
            double* buffer = UnmanagedBuffer(data, 1 << log);

            fht_spectrum(buffer, (uint)log);

            // Shift binds lower than subtraction, so this is 1 << (log - 1), half the transform
            // length.
            int length = 1 << log - 1;
            return ManagedBuffer(buffer, length);
        }

        public static unsafe double[] PhaseSpectrum(double[] data)
        {
            int log = (int)Math.Ceiling(Math.Log(data.Length, 2));
            double* buffer = UnmanagedBuffer(data, 1 << log); 

            fht_phase_spectrum(buffer, (uint)log);
            
            int length = 1 << log - 1;
            return ManagedBuffer(buffer, length);
        }
        #endregion

        #region private methods
        private static int IntLog2(int length)
        {
            return (int)Math.Ceiling(Math.Log(length, 2));
        }
        #endregion
    }
}
