using System;
using System.Runtime.InteropServices;
using IxvoRix;

namespace IxvoRix
{
    /// <summary>
    /// Native transformer: a work buffer of Size doubles kept between transforms. 12 bytes, as its
    /// users allocate it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    internal unsafe struct Transformer
    {
        internal double* Buffer;
        internal int Size;
    }
}

/// <summary>
/// The fast Hartley transform and the real FFT built on it. The transforms are unscaled: a forward
/// and an inverse transform give the input times n.
/// </summary>
internal unsafe partial class Module1
{
    /// <summary>
    /// In-place Hartley transform of 2^ldn values: H[k] = sum x[i] (cos + sin)(2 pi i k / n).
    /// </summary>
    internal static void fht(double* f, uint ldn)
    {
        int n = 1 << (int)ldn;
        // Bit-reversal permutation.
        for (int i = 1, j = 0; i < n; i++)
        {
            int bit = n >> 1;
            for (; (j & bit) != 0; bit >>= 1) j ^= bit;
            j ^= bit;
            if (i < j) { double t = f[i]; f[i] = f[j]; f[j] = t; }
        }
        // Each block of m joins the transform of its even half E and odd half O:
        // H[k] = E[k] + cos O[k] + sin O[mh - k], H[k + mh] = E[k] - cos O[k] - sin O[mh - k].
        for (int m = 2; m <= n; m <<= 1)
        {
            int mh = m >> 1;
            double step = 2.0 * Math.PI / m;
            for (int r = 0; r < n; r += m)
            {
                double* e = f + r;
                double* o = e + mh;
                double t = o[0];
                o[0] = e[0] - t;
                e[0] += t;
                if (mh < 2) continue;
                int q = mh >> 1;
                t = o[q];
                o[q] = e[q] - t;
                e[q] += t;
                for (int k = 1; k < q; k++)
                {
                    int k2 = mh - k;
                    double c = Math.Cos(step * k), s = Math.Sin(step * k);
                    double t1 = c * o[k] + s * o[k2];
                    double t2 = s * o[k] - c * o[k2];
                    o[k] = e[k] - t1;
                    e[k] += t1;
                    o[k2] = e[k2] - t2;
                    e[k2] += t2;
                }
            }
        }
    }

    internal static void fht(ref double[] f, uint ldn)
    {
        fixed (double* p = f) fht(p, ldn);
    }

    /// <summary>
    /// Real to complex FFT: f[0] is DC, f[n/2] Nyquist, f[k] the real and f[n-k] the imaginary part
    /// of bin k, the imaginary part taken as sum x sin (so the usual one is -f[n-k]).
    /// </summary>
    internal static void fht_real_complex_fft(double* f, uint ldn)
    {
        fht(f, ldn);
        int n = 1 << (int)ldn;
        for (int k = 1, k2 = n - 1; k < k2; k++, k2--)
        {
            double a = f[k], b = f[k2];
            f[k] = (a + b) * 0.5;
            f[k2] = (a - b) * 0.5;
        }
    }

    internal static void fht_real_complex_fft(ref double[] f, uint ldn)
    {
        fixed (double* p = f) fht_real_complex_fft(p, ldn);
    }

    /// <summary>
    /// Inverse of fht_real_complex_fft, from the same layout; the result is n times the signal.
    /// </summary>
    internal static void fht_complex_real_fft(double* f, uint ldn)
    {
        int n = 1 << (int)ldn;
        for (int k = 1, k2 = n - 1; k < k2; k++, k2--)
        {
            double re = f[k], im = f[k2];
            f[k] = re + im;
            f[k2] = re - im;
        }
        fht(f, ldn);
    }

    internal static void fht_complex_real_fft(ref double[] f, uint ldn)
    {
        fixed (double* p = f) fht_complex_real_fft(p, ldn);
    }

    internal static void fht_spectrum(double* f, uint ldn)
    {
        int n = 1 << (int)ldn;
        int half = n / 2;
        double scale = Math.Sqrt(1d / n);
        fht(f, ldn);
        for (int low = 1, high = n - 1; low < half; low++, high--)
        {
            double re = (f[high] + f[low]) * 0.5;
            double im = (f[low] - f[high]) * 0.5;
            f[low] = Math.Sqrt(im * im + re * re) * scale;
        }
        f[0] = Math.Sqrt(f[0] * f[0] + f[half] * f[half]) * scale;
    }

    internal static void fht_phase_spectrum(double* f, uint ldn)
    {
        int n = 1 << (int)ldn;
        fht(f, ldn);
        for (int low = 1, high = n - 1; low < n / 2; low++, high--)
        {
            f[low] = Math.Atan2((f[low] - f[high]) * -0.5, (f[high] + f[low]) * 0.5);
        }
        f[0] = 0d;
    }

    /// <summary>
    /// Hilbert transform of 2^ldn real values in place (cos becomes sin); ViewPhase negates it to
    /// get the minimum phase from the log magnitude. Returns 0.
    /// </summary>
    internal static short HilbertTransform(double* f, uint ldn)
    {
        int n = 1 << (int)ldn;
        fht_real_complex_fft(f, ldn);
        // Times -j: the real part takes the usual imaginary part (-f[n-k]), and f[n-k] the real part.
        for (int k = 1, k2 = n - 1; k < k2; k++, k2--)
        {
            double re = f[k];
            f[k] = -f[k2];
            f[k2] = re;
        }
        f[0] = 0d;
        if (n > 1) f[n / 2] = 0d;
        fht_complex_real_fft(f, ldn);
        for (int i = 0; i < n; i++) f[i] /= n;
        return 0;
    }

    /// <summary>Constructs a transformer with no work buffer yet.</summary>
    internal static Transformer* TransformerConstruct(Transformer* a)
    {
        a->Buffer = null;
        a->Size = 0;
        return a;
    }

    /// <summary>Releases the work buffer; the caller deletes the transformer itself.</summary>
    internal static void TransformerDestruct(Transformer* a)
    {
        if (a->Buffer != null) deleteArray(a->Buffer);
        a->Buffer = null;
        a->Size = 0;
    }
}
