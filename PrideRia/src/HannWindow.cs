/*
 * Hann window weight 0.5·(1−cos(2πn/N)): 0 at n=0, 1 at n=N/2.
 */
using System;

using PrideRia.Domain.Window;

sealed class HannWindow : Window
{
    public HannWindow(int spl, int fftsiz) : base(spl, fftsiz) { }

    public override double Value(int n, int N)
    {
        return 0.5 * (1.0 - Math.Cos(2.0 * Math.PI * n / N));
    }
}
