using System;

namespace PrideRia.Domain.DSP
{
    /// <summary>
    /// In-place FFT routines over unmanaged buffers: cdft transforms n/2 interleaved complex
    /// values, rdft n real values; isgn 1 is forward, -1 inverse. ip and w are the work areas of
    /// FftWorkspace.
    /// </summary>
    internal sealed unsafe class CoreFft
    {
        internal void cdft(int n, int isgn, double* a, int* ip, double* w)
        {
            throw new NotImplementedException();
        }

        internal void rdft(int n, int isgn, double* a, int* ip, double* w)
        {
            throw new NotImplementedException();
        }
    }
}
