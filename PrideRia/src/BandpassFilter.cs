/*
 * Cascades two first-order recursive sections, the first with equal numerator taps and the second
 * with opposite-sign taps, each built from the prewarped value 2·tan(π·f/SampleRate). Exec pushes
 * one sample through both sections and keeps one state value per section in Xi. FilterBuffer
 * applies Exec in place over a circular buffer.
 */
using System;
using PrideRia.Domain.Filter;

sealed class BandpassFilter : IFilter
{
    double[] a = new double[2];
    double[,] b = new double[2, 2];

    double[] Xi = new double[2];   // in

    public BandpassFilter(int LP, int HP, int SampleRate)
    {
        // LP
        if ((double)LP / SampleRate > 0.26)
        {
            a[0] = 0.0;
            b[0, 0] = 1.0;
            b[0, 1] = 0.0;
        }
        else
        {
            double wt = 2.0 * Math.Tan((Math.PI * LP) / SampleRate);
            double aa = wt + 2;
            a[0] = (wt - 2) / aa;
            b[0, 0] = 2.0 / aa;
            b[0, 1] = b[0, 0];
        }

        // HP
        if ((double)HP / SampleRate > 0.26)
        {
            a[1] = 0.0;
            b[1, 0] = 1.0;
            b[1, 1] = 0.0;
        }
        else
        {
            // E.g. HP = 100 at 48000: wt ≈ 0.01309, a[1] ≈ -0.9870, b[1,0] ≈ 0.9935.
            double wt = 2.0 * Math.Tan((Math.PI * HP) / SampleRate);
            double aa = wt + 2;
            a[1] = (wt - 2) / aa;
            b[1, 0] = 2.0 / aa;
            b[1, 1] = -b[1, 0];
        }

        Clear();
    }

    public double Exec(double In)
    {
        double tLP = In - a[0] * Xi[0];
        double Out = tLP * b[0, 0] + Xi[0] * b[0, 1];
        Xi[0] = tLP;

        double tHP = Out - a[1] * Xi[1];
        Out = tHP * b[1, 0] + Xi[1] * b[1, 1];
        Xi[1] = tHP;

        return Out;
    }

    public void FilterBuffer(double[] inBuf, uint Start, uint Count)
    {
        // State is not cleared first. The 1500 samples before Start, wrapping backward, only
        // settle the state and are not written back, e.g. Start 100 in a 1000-sample buffer reads
        // indices 600..999 and then 0..99.
        int preCalc = 1500;
        int p = (int)Start - preCalc;

        while (p < 0)
            p += inBuf.Length;

        for (int i = 0; i < preCalc; i++)
            Exec(inBuf[(p + i) % inBuf.Length]);

        for (var i = 0u; i < Count; i++)
            inBuf[(Start + i) % inBuf.Length] = Exec(inBuf[(Start + i) % inBuf.Length]);
    }

    public void Clear()
    {
        Xi[0] = Xi[1] = 0;
    }

    public int Delay
    {
        get { return 0; }
    }
}
