using System;
using System.Runtime.InteropServices;
using IxvoRix;

namespace IxvoRix
{
    /// <summary>
    /// Octave or third-octave band-pass (IEC 1260) at the byte offsets its Module1 functions read: section k has
    /// denominator 1, a1, a2 at Denominator[3k..3k+2], numerator b0, b1, b2 at Numerator[3k..3k+2]
    /// and state at State[2k], State[2k+1].
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 320)]
    internal unsafe struct IEC1260Filter
    {
        [FieldOffset(16)] internal fixed double Denominator[12];
        [FieldOffset(112)] internal fixed double Numerator[12];
        [FieldOffset(208)] internal fixed double State[8];
        [FieldOffset(272)] internal double BandFraction;
        [FieldOffset(280)] internal double BandNumber;
        [FieldOffset(288)] internal bool Exists;
        [FieldOffset(292)] internal int Delay;
        [FieldOffset(296)] internal FilterId Band;
        [FieldOffset(300)] internal int SampleRate;
        [FieldOffset(304)] internal double Fc;
        [FieldOffset(312)] internal bool Order6;
    }

    /// <summary>Three-section octave band-pass at the offsets OctaveFilterExec, OctaveFilterReset and GetOctaveFilterLatency read.</summary>
    [StructLayout(LayoutKind.Explicit, Size = 272)]
    internal unsafe struct OctaveFilter
    {
        [FieldOffset(0)] internal fixed double Denominator[12];
        [FieldOffset(96)] internal fixed double Numerator[12];
        [FieldOffset(192)] internal fixed double State[8];
        [FieldOffset(256)] internal int SampleRate;
        [FieldOffset(264)] internal double Fc;
    }

    /// <summary>Two first-order sections: coefficients at doubles 0..7, state at 8 and 9 (WidebandFilterExec, WidebandFilterReset).</summary>
    [StructLayout(LayoutKind.Explicit, Size = 80)]
    internal struct WidebandFilter { }

    /// <summary>Coefficients b0, b1, b2, a1, a2 at offsets 8..40 (BiQuadDesign), state at 48..72 (BiQuadReset).</summary>
    [StructLayout(LayoutKind.Explicit, Size = 80)]
    internal struct BiQuad { internal enum BiQuadType { Lowpass, Highpass, Bandpass, BandpassPeak, Notch, AllPass, Peaking, Lowshelf, Highshelf } }
}

internal unsafe partial class Module1
{
    /// <summary>Bands per octave: 1 for the octave ids up to Octave16k, 3 for the third-octave ids.</summary>
    static double BandFraction(FilterId band) => band <= FilterId.Octave16k ? 1.0 : 3.0;

    /// <summary>Band number from 1 kHz (Octave1k, Terts1k).</summary>
    static double BandNumber(FilterId band) => band <= FilterId.Octave16k ? (int)band - 6 : (int)band - 30;

    /// <summary>Mid-band frequency on the base-ten scale: 1000 * 10^(0.3 x / b).</summary>
    static double MidFrequency(FilterId band) => 1000.0 * Math.Pow(Math.Pow(10.0, 0.3), BandNumber(band) / BandFraction(band));

    /// <summary>Centre frequency of a band, or 0 where the sample rate cannot hold the band.</summary>
    internal static double BandCentreFrequency(FilterId band, uint sampleRate)
    {
        double fc = MidFrequency(band);
        return fc / sampleRate < 0.49 * Math.Pow(Math.Pow(10.0, 0.3), -0.5 / BandFraction(band)) ? fc : 0.0;
    }

    /// <summary>Lower band edge: the mid frequency divided by 10^(0.15 / b).</summary>
    internal static double BandLowFrequency(FilterId band) => MidFrequency(band) / Math.Pow(10.0, 0.15 / BandFraction(band));

    /// <summary>Upper band edge: the mid frequency times 10^(0.15 / b).</summary>
    internal static double BandHighFrequency(FilterId band) => MidFrequency(band) * Math.Pow(10.0, 0.15 / BandFraction(band));

    /// <summary>
    /// Designs the band-pass of an octave or third-octave band: the sixth-order design (three
    /// sections) while the band lies below 0.3 of the sample rate, the eighth-order design (four
    /// sections) up to 0.49, else no filter (IEC1260FilterExec gives 0). Setting 26 (Order8) forces the eighth
    /// order. The delay, in samples, is what GetIEC1260FilterLatency returns.
    /// </summary>
    internal static IEC1260Filter* IEC1260FilterConstruct(IEC1260Filter* a, FilterId band, uint sampleRate)
    {
        double C = Math.Pow(10.0, 0.3);
        a->Band = band;
        a->SampleRate = (int)sampleRate;
        a->BandFraction = BandFraction(band);
        a->BandNumber = BandNumber(band);
        a->Fc = MidFrequency(band);
        for (int i = 0; i < 12; i++) a->Denominator[i] = a->Numerator[i] = 0.0;
        IEC1260FilterReset(a);
        double b = a->BandFraction, scaledFc = a->Fc / sampleRate;
        if (GetSetting(26) != 0f)
        {
            a->Exists = true;
            a->Order6 = false;
            a->Delay = (int)Math.Round(sampleRate * 1.47 * b / a->Fc);
        }
        else if (scaledFc < 0.3 * Math.Pow(C, -0.5 / b))
        {
            a->Exists = true;
            a->Order6 = true;
            a->Delay = (int)Math.Round(sampleRate * 1.10 * b / a->Fc);
        }
        else if (scaledFc < 0.49 * Math.Pow(C, -0.5 / b))
        {
            a->Exists = true;
            a->Order6 = false;
            a->Delay = (int)Math.Round(sampleRate * 1.47 * b / a->Fc);
        }
        else
        {
            a->Exists = false;
            a->Order6 = true;
            a->Delay = 0;
            return a;
        }
        // Prewarped band edges, their geometric centre and the relative bandwidth.
        double W2s = 2 * Math.Tan(Math.PI * scaledFc * Math.Pow(C, -0.5 / b));
        double W1s = 2 * Math.Tan(Math.PI * scaledFc * Math.Pow(C, 0.5 / b));
        double W0s = Math.Sqrt(W1s * W2s);
        double Bs = (W1s - W2s) / W0s;
        int sections = a->Order6 ? 3 : 4;
        double* G = stackalloc double[4];
        double* V = stackalloc double[4];
        double* ss = stackalloc double[4];
        if (a->Order6)
        {
            double twoCos = 2 * Math.Cos(Math.PI / 3);
            G[0] = 0.9 * Bs;
            G[1] = G[2] = Math.Sqrt(2 + 0.5 * Bs * Bs - 0.5 * Math.Sqrt((4 + Bs * Bs) * (4 + Bs * Bs) - 4 * twoCos * twoCos * Bs * Bs));
            V[0] = 1;
            V[1] = V[2] = Bs / G[1];
            double Q = twoCos * Bs / (2 * G[1]);
            ss[0] = W0s;
            ss[1] = W0s * (Q - Math.Sqrt(Q * Q - 1));
            ss[2] = W0s * (Q + Math.Sqrt(Q * Q - 1));
        }
        else
        {
            double K = Math.Sqrt(W1s / W2s) - Math.Sqrt(W2s / W1s);
            for (int i = 0; i < 4; i++)
            {
                // Butterworth pole angles, two sections each, placed below and above the centre.
                double t1 = 2 * Math.Cos((i < 2 ? 1 : 3) * Math.PI / 8);
                G[i] = Math.Sqrt(2 + 0.5 * K * K - 0.5 * Math.Sqrt((4 + K * K) * (4 + K * K) - 4 * t1 * t1 * K * K));
                V[i] = K / G[i];
                double t2 = t1 * K / (2 * G[i]);
                ss[i] = W0s * (t2 + (i % 2 == 0 ? 1 : -1) * Math.Sqrt(t2 * t2 - 1));
            }
        }
        for (int i = 0; i < sections; i++)
        {
            double norm = ss[i] * ss[i] + 2 * G[i] * ss[i] + 4;
            a->Denominator[3 * i] = 1;
            a->Denominator[3 * i + 1] = (2 * ss[i] * ss[i] - 8) / norm;
            a->Denominator[3 * i + 2] = (ss[i] * ss[i] - 2 * G[i] * ss[i] + 4) / norm;
            a->Numerator[3 * i] = 2 * V[i] * G[i] * ss[i] / norm;
            a->Numerator[3 * i + 1] = 0;
            a->Numerator[3 * i + 2] = -a->Numerator[3 * i];
        }
        return a;
    }
}
