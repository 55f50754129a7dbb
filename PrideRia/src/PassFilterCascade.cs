/*
 * Filters samples one at a time as an IFilter. The constructor derives coefficients from the
 * sample rate and four fixed constants, Exec passes each sample through four sections whose state
 * lives in W, and FilterBuffer drives Exec over a circular buffer after warming that state.
 */
using System;
using PrideRia.Domain.Filter;

internal sealed class PassFilterCascade : IFilter
{
    private int mFs;
    private double[,] H;
    private double[,] A;
    private double[,] W;

    public PassFilterCascade(int fs)
    {
        double[] D = new double[4];
        double[] g = new double[4];
        int i;
        double alpha = 0.346;

        mFs = fs;
        H = new double[4, 2];
        A = new double[4, 3];
        W = new double[4, 2];

        for (i = 0; i < 4; i++)
        {
            // With fs = 48000, D[0] = 2·tan(1571/96000) ≈ 0.0327.
            D[i] = 2.0 * Math.Tan(FNq[i] / (2 * mFs));
        }

        g[0] = D[0] * D[0] + 2.0 * alpha * D[0] + 4.0;
        H[0, 0] = (2.0 * D[0] * D[0] - 8.0) / g[0];
        H[0, 1] = (D[0] * D[0] - 2.0 * alpha * D[0] + 4.0) / g[0];
        A[0, 0] = 2.0 * alpha * D[0] / g[0];
        A[0, 1] = 0.0;
        // Numerator taps (A, 0, -A) put zeros at both DC and the Nyquist frequency.
        A[0, 2] = -A[0, 0];

        for (i = 1; i < 4; i++)
        {
            g[i] = D[i] + 2.0;
            H[i, 0] = (D[i] - 2.0) / g[i];
            A[i, 0] = Ap[i] * D[i] / g[i];
            A[i, 1] = A[i, 0];
        }

        Clear();
    }

    private static double[] FNq = new double[4] { 1571.0, 8000.0, 29000.0, 69000.0 };
    private static double[] Ap = new double[4] { 1.0, 1.0, 0.0235, 1.0 };

    public void FilterBuffer(double[] data, uint start, uint count)
    {
        const int StreamingLike = 1500;
        // E.g. start 200 and Length 1000 give fstart -1300, which wraps to 700, so the 1500
        // warm-up samples end at index 199; they only advance the state and leave data unchanged.
        int fstart = (int)start - StreamingLike;

        // １周以上戻ることはないから大丈夫なはず
        while (fstart < 0)
        {
            fstart += data.Length;
        }

        // freload filter
        for (int i = 0; i < StreamingLike; i++)
        {
            // filter exec
            Exec(data[(fstart + i) % data.Length]);
        }

        // main filter
        for (uint i = 0; i < count; i++)
        {
            // filter exec
            data[(start + i) % data.Length] = Exec(data[(start + i) % data.Length]);
        }
    }

    public double Exec(double input)
    {
        // Each section is direct form II; sections 0 and 1 run in series, section 2 takes the raw
        // input in parallel, and section 3 filters their sum before the 29.6 gain.
        double w = input - H[0, 0] * W[0, 0] - H[0, 1] * W[0, 1];
        double y0 = w * A[0, 0] + A[0, 1] * W[0, 0] + A[0, 2] * W[0, 1];
        W[0, 1] = W[0, 0];
        W[0, 0] = w;

        w = y0 - H[1, 0] * W[1, 0];
        double y1 = w * A[1, 0] + A[1, 1] * W[1, 0];
        W[1, 0] = w;

        w = input - H[2, 0] * W[2, 0];
        double y2 = w * A[2, 0] + A[2, 1] * W[2, 0];
        W[2, 0] = w;

        w = y1 + y2 - H[3, 0] * W[3, 0];
        y0 = w * A[3, 0] + A[3, 1] * W[3, 0];
        W[3, 0] = w;

        return 29.6 * y0;
    }

    public void Clear()
    {
        for (int i = 0; i < 4; i++)
        {
            W[i, 0] = 0.0;
            W[i, 1] = 0.0;
        }
    }

    public int Delay
    {
        get
        {
            return 0;
        }
    }
}
