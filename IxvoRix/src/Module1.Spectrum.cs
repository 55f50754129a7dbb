using System;

internal partial class Module1
{
    /// <summary>
    /// Reorders fr and fi in bit-reversed index order for a length n that is a power of two, n of
    /// at least 4. reversed counts upward in mirrored bit order, and the loop handles two indices
    /// per pass. For n = 8 it pairs 1 with 4 and 3 with 6, while 2 and 4 map back to themselves or
    /// to a smaller index.
    /// </summary>
    internal static void scramble0(ref double[] fr, ref double[] fi, uint n)
    {
        uint reversed;
        uint index = 1u;
        reversed = 0u;
        uint mask2;
        uint mask;
        uint half = n >> 1;
        if (1u < half)
        {
            int imagIndex = 1;
            do
            {
                mask = half;
                // Adding one in mirrored order: flip the top bit, and while that leaves the bit
                // cleared, carry into the next lower bit.
                reversed = reversed ^ mask;
                if ((mask & reversed) == 0u)
                {
                    do
                    {
                        mask = mask >> 1;
                        reversed = reversed ^ mask;
                    } while ((mask & reversed) == 0u);
                }

                // Handles each pair only once, from its smaller index. This first slot of the pass
                // moves the element and zeroes its old place, while the second slot below swaps.
                if (reversed > index)
                {
                    fr[(int)reversed] = fr[(int)index];
                    fr[(int)index] = 0d;
                    fi[(int)reversed] = fi[imagIndex];
                    fi[imagIndex] = 0d;
                }

                index = index + 1u;
                imagIndex = imagIndex + 1;
                mask2 = half;
                reversed = reversed ^ mask2;
                if ((mask2 & reversed) == 0u)
                {
                    do
                    {
                        mask2 = mask2 >> 1;
                        reversed = reversed ^ mask2;
                    } while ((mask2 & reversed) == 0u);
                }

                if (reversed > index)
                {
                    double temp = fr[(int)index];
                    fr[(int)index] = fr[(int)reversed];
                    fr[(int)reversed] = temp;
                    temp = fi[imagIndex];
                    fi[imagIndex] = fi[(int)reversed];
                    fi[(int)reversed] = temp;
                }

                index = index + 1u;
                imagIndex = imagIndex + 1;
            }
            while (index < half);
        }
    }

    /// <summary>
    /// Computes the magnitude spectrum through the Hartley path, overwriting data in place.
    /// </summary>
    internal static void spectrum(ref double[] data, int logN)
    {
        fht_spectrum(ref data, (uint)logN);
    }

    /// <summary>
    /// Expects the real-to-complex transform to leave bin k's real part at f[k] and its imaginary
    /// part at f[n-k]. Only f[0] through f[n/2-1] are replaced by magnitudes. The upper half keeps
    /// the transform values.
    /// </summary>
    internal static void fft_spectrum(ref double[] f, uint ldn)
    {
        fht_real_complex_fft(ref f, ldn);
        uint low;
        uint high;
        uint half;
        uint size = 1u << (int)ldn;
        // Scale is 1/sqrt(n); for n = 8 it is about 0.3536.
        double scale = Math.Sqrt(1d / size);
        low = 1u;
        uint last = size - 1u;
        half = size >> 1;
        if (1u < half)
        {
            high = last;
            do
            {
                double re = f[(int)low];
                double im = f[(int)high];

                f[(int)low] = Math.Sqrt(im * im + re * re) * scale;
                low = low + 1u;
                high = high - 1u;
            }
            while (low < half);
        }
        double nyquist = f[(int)half];
        double dc = f[0];

        // Bin 0 folds the DC term and the Nyquist term f[n/2] into one value, because f[n/2] is
        // not rewritten by the loop.
        f[0] = Math.Sqrt(dc * dc + nyquist * nyquist) * scale;
    }

    /// <summary>
    /// Gives the same layout as fft_spectrum, but starts from Hartley output H.
    /// </summary>
    internal static void fht_spectrum(ref double[] f, uint ldn)
    {
        fht(ref f, ldn);
        int low;
        int high;
        int size = 1 << (int)ldn;
        double lowValue, highValue, scale;
        int limit;
        int half = size / 2;
        limit = half;
        scale = Math.Sqrt(1d / size);
        low = 1;
        int last = size - 1;
        if (1 < limit)
        {
            high = last;
            do
            {
                highValue = f[high];
                lowValue = f[low];

                // Splits the pair H[k], H[n-k] into their even half (re) and odd half (im). Their
                // root-sum-square is the bin's amplitude.
                double re = (highValue + lowValue) * 0.5;
                double im = (lowValue - highValue) * 0.5;

                f[low] = Math.Sqrt(im * im + re * re) * scale;
                low++;
                high--;
            }
            while (low < limit);
        }
        double nyquist = f[half];
        double dc = f[0];

        f[0] = Math.Sqrt(dc * dc + nyquist * nyquist) * scale;
    }

    /// <summary>
    /// Replaces f[1] through f[n/2-1] with phase angles in radians. The sign of the f[n-k] term is
    /// flipped before atan2, and f[0] is forced to zero.
    /// </summary>
    internal static void fft_phase_spectrum(ref double[] f, uint ldn)
    {
        fht_real_complex_fft(ref f, ldn);
        uint low;
        uint high;
        uint half;
        uint size = 1u << (int)ldn;
        low = 1u;
        uint last = size - 1u;
        half = size >> 1;
        if (1u < half)
        {
            high = last;
            do
            {
                double im = -f[(int)high];
                double re = f[(int)low];

                f[(int)low] = Math.Atan2(im, re);
                low = low + 1u;
                high--;
            }
            while (low < half);
        }
        f[0] = 0d;
    }

    internal static void fht_phase_spectrum(ref double[] f, uint ldn)
    {
        fht(ref f, ldn);
        int low;
        int high;
        double highValue, lowValue;
        int half;
        int size = 1 << (int)ldn;
        half = size / 2;
        low = 1;
        int last = size - 1;
        if (1 < half)
        {
            high = last;
            do
            {
                lowValue = f[low];
                highValue = f[high];
                // Uses the same even and odd split as fht_spectrum. The odd half is negated to
                // give the imaginary part.
                f[low] = Math.Atan2((lowValue - highValue) * -0.5, (highValue + lowValue) * 0.5);
                low++;
                high--;
            }
            while (low < half);
        }
        f[0] = 0d;
    }

    /// <summary>
    /// Transforms, rotates each Hartley pair (k, n-k), transforms again, then divides every element
    /// by n. f[0] and f[n/2] are not rotated.
    /// </summary>
    internal static void timeshiftx(ref double[] f, uint ldn, double dt)
    {
        uint low;
        uint size = 1u << (int)ldn;
        int index;
        double value, cos, sin, angle;
        uint half = size >> 1;
        fht(ref f, ldn);
        low = 1u;
        uint high = size - 1u;
        if (1u < half)
        {
            double count = size;
            do
            {
                // 1.570796327 is pi/2, so the angle for bin k is k/n of a quarter turn; for n = 8
                // and k = 2 it is pi/16.
                angle = low * 1.570796327 / count;
                sin = Math.Sin(angle);
                cos = Math.Cos(angle);
                // The new low value is computed first, so the old f[low] is still available when
                // f[high] is updated.
                value = cos * f[(int)low] + f[(int)high] * sin;
                f[(int)high] = f[(int)high] * cos - f[(int)low] * sin;
                f[(int)low] = value;
                low++;
                high--;
            }
            while (low < half);
        }
        fht(ref f, ldn);
        double scale = 1d / size;
        for (index = (int)size - 1; index >= 0; index--)
        {
            f[index] = scale * f[index];
        }
    }

    /// <summary>
    /// Four-quadrant angle in radians, in about -pi to pi, built from Atan.
    /// </summary>
    internal static double phase(double re, double im)
    {
        double angle, adjusted;
        if (Math.Abs(re) < 1e-20)
        {
            // Replaces a near-zero re with plus or minus 1e-20 so the division below stays finite;
            // re = 0 becomes +1e-20.
            double minimum = re < 0 ? -1e-20 : 1e-20;
            re = minimum;
        }
        angle = Math.Atan(im / re);
        // Atan only covers -pi/2 to pi/2, so a negative re is moved by pi. For re = -1, im = 1
        // that gives -pi/4 + pi = 3pi/4. For im = -1 it gives pi/4 - pi = -3pi/4.
        if (re < 0)
        {
            adjusted = im < 0 ? angle - 3.141592654 : angle + 3.141592654;
            angle = adjusted;
        }
        return angle;
    }

    internal static double magnitude(double re, double im)
    {
        return Math.Sqrt(re * re + im * im);
    }

    /// <summary>
    /// Same angle rule as phase, plus the magnitude. The magnitude uses re after clamping.
    /// </summary>
    internal static void RtoP(double re, double im, ref double magn, ref double phase)
    {
        double angle, adjusted;
        if (Math.Abs(re) < 1e-20)
        {
            double minimum = re < 0 ? -1e-20 : 1e-20;
            re = minimum;
        }
        angle = Math.Atan(im / re);
        phase = angle;
        if (re < 0)
        {
            adjusted = im < 0 ? angle - 3.141592654 : angle + 3.141592654;
            phase = adjusted;
        }
        magn = Math.Sqrt(re * re + im * im);
    }

    /// <summary>
    /// Inverse of RtoP: turns magnitude and angle back into re and im.
    /// </summary>
    internal static void PtoR(double magn, double phase, ref double re, ref double im)
    {
        re = Math.Cos(phase) * magn;
        im = Math.Sin(phase) * magn;
    }

    /// <summary>
    /// Writes five fixed words into MDbuf[0] to MDbuf[4], so the array needs at least five
    /// elements.
    /// </summary>
    internal static void MDinit(ref uint[] MDbuf)
    {
        MDbuf[0] = 1732584193u;
        MDbuf[1] = unchecked((uint)-271733879);
        MDbuf[2] = unchecked((uint)-1732584194);
        MDbuf[3] = 271733878u;
        MDbuf[4] = unchecked((uint)-1009589776);
    }
}
