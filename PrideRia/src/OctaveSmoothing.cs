using System;
using IxvoRix;

/// <summary>
/// Smooths an array of doubles in place over a fractional octave width.
/// </summary>
internal static class OctaveSmoothing
{
    /// <summary>
    /// Replaces each value by the mean of its neighbours within a fractional-octave
    /// window around its position, using a running sum.
    /// </summary>
    /// <param name="inp">Array containing the data.</param>
    /// <param name="sampleRate">Sample rate of the data in Hz.</param>
    /// <param name="fraction">Fraction of an octave the window spans (24 for 1/24 octave).</param>
    static internal void ApplyOctaveSmoothing(double[] inp, int sampleRate, float fraction)
    {
        // Ratio of the window edges to the centre; both edges sit half the smoothing exponent away
        // from the centre.
        double border = System.Math.Pow(10.0, 0.3 / (2.0F * fraction));
        double x = 2.0 * (inp.Length - 1);
        double ratio = x / sampleRate;

        double[] y = new double[inp.Length];

        int iIndex = 1;
        int jIndex = 1;
        double sum = 0.0;
        for (long k = 0; k < inp.Length; k++)  
        {
            double radianFreq = ((double)k * (double)sampleRate) / x;

            // Lower edge is at least index 1, so index 0 never enters the sum.
            int iLimit = (int)System.Math.Max(System.Math.Round((radianFreq / border) * ratio), 1);
            int jLimit = (int)System.Math.Max(System.Math.Round((radianFreq * border * ratio)), iLimit);

            // Upper edge is clamped to the last element and is never below the lower edge, so the
            // divisor stays at least 1.
            jLimit = System.Math.Min(jLimit, (inp.Length - 1));

            // Edges only move forward, so the running sum drops and adds each element at most
            // once.
            for (int ii = iIndex; ii < iLimit; ii++)
            {
                sum = sum - inp[ii];
            }
            for (int ii = jIndex; ii <= jLimit; ii++)
            {
                sum = sum + inp[ii];
            }
            y[k] = sum / (jLimit - iLimit + 1);

            iIndex = iLimit;
            jIndex = jLimit + 1;
        }


        // Output goes to a separate buffer first because the running sum reads inputs that later
        // outputs would overwrite.
        for (int k = 0; k < inp.Length; k++)
        {
            inp[k] = y[k];
        }
    }
}

internal sealed class DefaultHolder
{
}
