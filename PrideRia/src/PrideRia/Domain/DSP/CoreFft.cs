using System;

namespace PrideRia.Domain.DSP
{
    /// <summary>
    /// In-place FFT routines over unmanaged buffers: cdft transforms n/2 interleaved complex
    /// values, rdft n real values; isgn 1 is forward, -1 inverse. ip and w are the work areas of
    /// FftWorkspace.
    /// </summary>
    /// <remarks>
    /// cdft: X[k] = sum x[j] exp(isgn 2 pi i j k / N), unscaled (a[2j] real, a[2j+1] imaginary).
    /// rdft forward: a[2k] = sum a[j] cos(2 pi j k / n), a[2k+1] = sum a[j] sin(2 pi j k / n),
    /// a[1] = the Nyquist real part; the inverse takes that layout and gives n/2 times the input,
    /// so callers multiply by 2/n. The radix-2 transform here computes its twiddles itself and
    /// leaves ip and w unused.
    /// </remarks>
    internal sealed unsafe class CoreFft
    {
        internal void cdft(int n, int isgn, double* a, int* ip, double* w)
        {
            int m = n / 2;
            for (int i = 1, j = 0; i < m; i++)
            {
                int bit = m >> 1;
                for (; (j & bit) != 0; bit >>= 1)
                    j ^= bit;
                j ^= bit;
                if (i < j)
                {
                    double t = a[2 * i]; a[2 * i] = a[2 * j]; a[2 * j] = t;
                    t = a[2 * i + 1]; a[2 * i + 1] = a[2 * j + 1]; a[2 * j + 1] = t;
                }
            }
            for (int len = 2; len <= m; len <<= 1)
            {
                for (int k = 0; k < len / 2; k++)
                {
                    double wr = Math.Cos(isgn * 2 * Math.PI * k / len), wi = Math.Sin(isgn * 2 * Math.PI * k / len);
                    for (int i = k; i < m; i += len)
                    {
                        int p = 2 * i, q = 2 * (i + len / 2);
                        double tr = a[q] * wr - a[q + 1] * wi, ti = a[q] * wi + a[q + 1] * wr;
                        a[q] = a[p] - tr; a[q + 1] = a[p + 1] - ti;
                        a[p] += tr; a[p + 1] += ti;
                    }
                }
            }
        }

        internal void rdft(int n, int isgn, double* a, int* ip, double* w)
        {
            double[] c = new double[2 * n];
            fixed (double* b = c)
            {
                if (isgn >= 0)
                {
                    for (int j = 0; j < n; j++)
                        b[2 * j] = a[j];
                    cdft(2 * n, 1, b, ip, w);
                    for (int k = 1; k < n / 2; k++)
                    {
                        a[2 * k] = b[2 * k];
                        a[2 * k + 1] = b[2 * k + 1];
                    }
                    a[0] = b[0];
                    a[1] = b[n];
                }
                else
                {
                    b[0] = a[0] / 2;
                    b[n] = a[1] / 2;
                    for (int k = 1; k < n / 2; k++)
                    {
                        b[2 * k] = b[2 * (n - k)] = a[2 * k] / 2;
                        b[2 * k + 1] = -a[2 * k + 1] / 2;
                        b[2 * (n - k) + 1] = a[2 * k + 1] / 2;
                    }
                    cdft(2 * n, 1, b, ip, w);
                    for (int j = 0; j < n; j++)
                        a[j] = b[2 * j];
                }
            }
        }
    }
}
