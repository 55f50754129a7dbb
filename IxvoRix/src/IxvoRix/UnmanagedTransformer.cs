/*
 * Computes power and phase spectra with native fast Hartley routines. The input is copied into a
 * native buffer and zero-padded to the next power of two, the native routine works on that buffer,
 * and the first half of it is copied back into a managed array before the native buffer is freed.
 */
using System;

namespace IxvoRix
{
    public partial class UnmanagedTransformer
    {
        #region public methods
        public static unsafe double[] PowerSpectrum(double[] data)
        {
            // The length is rounded up to a power of two; for example, 1000 samples give log = 10
            // and a buffer of 1024.
            int log = (int)Math.Ceiling(Math.Log(data.Length, 2));
            double* buffer = UnmanagedBuffer(data, 1 << log);

            Module1.fht_spectrum(buffer, (uint)log);

            // Subtraction binds tighter than shift, so this is 1 << (log − 1), half the padded
            // length: 1024 gives 512 values.
            int length = 1 << log - 1;
            return ManagedBuffer(buffer, length);
        }

        public static unsafe double[] PhaseSpectrum(double[] data)
        {
            int log = (int)Math.Ceiling(Math.Log(data.Length, 2));
            double* buffer = UnmanagedBuffer(data, 1 << log); 

            Module1.fht_phase_spectrum(buffer, (uint)log);
            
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
        /// <summary>Native copy of data, zero-padded to length doubles.</summary>
        private static unsafe double* UnmanagedBuffer(double[] data, int length)
        {
            // newArray takes a byte count, so the double count is multiplied by sizeof(double).
            // Positions past the input are filled with 0.0.
            double* buffer = (double*)Module1.newArray((uint)(length * sizeof(double)));
            for (int i = 0; i < length; i++) buffer[i] = i < data.Length ? data[i] : 0.0;
            return buffer;
        }
        /// <summary>Managed copy of the first length values; the native buffer is released.</summary>
        private static unsafe double[] ManagedBuffer(double* buffer, int length)
        {
            double[] result = new double[length];
            for (int i = 0; i < length; i++) result[i] = buffer[i];
            // The native buffer is freed here, so the caller must not use it after this call.
            Module1.deleteArray(buffer);
            return result;
        }
    }
}
