/*
 * Computes Blackman window weights: sample n becomes phase 2πn/size, and two cosine terms with
 * fixed coefficients are combined.
 */
using System;

internal sealed class BlackmanWindow : PrideRia.Domain.Window.Window
{
    public BlackmanWindow(int size, int offset)
        : base(size, offset)
    {
    }

    public override double Value(int n, int size)
    {
        double p = 2.0 * Math.PI * (double)n / size;
        return 0.42 - 0.5 * Math.Cos(p) + 0.08 * Math.Cos(2.0 * p);
    }
}
