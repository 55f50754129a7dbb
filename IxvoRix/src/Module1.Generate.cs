using System;
using System.Runtime.InteropServices;
using IxvoRix;

namespace IxvoRix
{
    /// <summary>
    /// Mersenne twister (MT19937) state: 624 words and the index of the next word, 2504 bytes as its
    /// users allocate it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 2504)]
    internal unsafe struct Mersenne
    {
        internal fixed uint mt[624];
        internal int mti;
    }

    /// <summary>
    /// Pink (-3 dB per octave) shaping from 20 Hz to 0.46 of the sample rate: first-order
    /// sections, pole and zero of each a ratio apart; w = x - Feedback w', y = Gain w + Forward w'.
    /// </summary>
    internal unsafe struct PinkFilter
    {
        internal int SampleRate;
        internal int Sections;
        internal fixed double Feedback[8];
        internal fixed double Gain[8];
        internal fixed double Forward[8];
        internal fixed double State[8];
    }

    /// <summary>Band-limited pink: pink shaping, then eighth-order high and low passes (four biquads each).</summary>
    internal unsafe struct BLPinkFilter
    {
        internal PinkFilter Pink;
        internal fixed byte HighPass[4 * 80];
        internal fixed byte LowPass[4 * 80];
    }

    /// <summary>Blue shaping: four arrays of Stages values, freed by BlueFilterDestruct.</summary>
    internal unsafe struct BlueFilter
    {
        internal double* Alpha;
        internal double* Ia0;
        internal double* Ia1;
        internal double* Prev;
        internal short Stages;
        internal double Gain;
    }

    /// <summary>Male speech shaping (MaleFilterExec): feedback at 0..3, feed-forward pairs at 4..11, state at 12..15.</summary>
    internal unsafe struct MaleFilter
    {
        internal fixed double Feedback[4];
        internal fixed double Forward[8];
        internal fixed double State[4];
    }

    /// <summary>Female speech shaping (FemaleFilterExec): denominators H[4,2] at 0..7, numerators A[4,3] at 8..19, state W[4,2] at 20..27.</summary>
    internal unsafe struct FemaleFilter
    {
        internal fixed double H[8];
        internal fixed double A[12];
        internal fixed double W[8];
    }

    /// <summary>RASTI bands (RastiFilterConstruct, RastiFilterDesign): the 500 Hz and 2 kHz centre frequencies, the sample rate and the two octave band-passes.</summary>
    internal struct RastiFilter
    {
        internal int Band500;
        internal int Band2k;
        internal int SampleRate;
        internal IEC1260Filter Octave500;
        internal IEC1260Filter Octave2k;
    }
}

/// <summary>
/// The random generator and the stimulus filters of the generators.
/// </summary>
internal unsafe partial class Module1
{
    internal static void Mersenne_seed(Mersenne* a, uint seed)
    {
        a->mt[0] = seed;
        for (int i = 1; i < 624; i++)
            a->mt[i] = unchecked(1812433253u * (a->mt[i - 1] ^ (a->mt[i - 1] >> 30)) + (uint)i);
        a->mti = 624;
    }

    /// <summary>Uniform in [0, 1) with 32-bit resolution.</summary>
    internal static double Mersenne_random(Mersenne* a)
    {
        if (a->mti >= 624)
        {
            for (int k = 0; k < 624; k++)
            {
                uint y = (a->mt[k] & 0x80000000u) | (a->mt[(k + 1) % 624] & 0x7fffffffu);
                a->mt[k] = a->mt[(k + 397) % 624] ^ (y >> 1) ^ ((y & 1u) != 0 ? 0x9908b0dfu : 0u);
            }
            a->mti = 0;
        }
        uint r = a->mt[a->mti++];
        r ^= r >> 11;
        r ^= (r << 7) & 0x9d2c5680u;
        r ^= (r << 15) & 0xefc60000u;
        r ^= r >> 18;
        return r * (1.0 / 4294967296.0);
    }

    internal static PinkFilter* PinkFilterConstruct(PinkFilter* a, uint sampleRate)
    {
        double top = 0.46 * sampleRate, flow = 20.0;
        a->SampleRate = (int)sampleRate;
        // Each section spans a factor of nine: at 48 kHz four sections.
        a->Sections = (int)Math.Ceiling(Math.Log10(2.0 * top / flow) / Math.Log10(3.0) / 2.0);
        double ratio = Math.Pow(2.0 * top / flow, 1.0 / (2.0 * a->Sections));
        for (int i = 0; i < a->Sections; i++)
        {
            double T = 2.0 * Math.Tan(Math.Pow(ratio, 2.0 * i + 0.5) * Math.PI * flow / (2.0 * sampleRate));
            a->Feedback[i] = (T - 2.0) / (T + 2.0);
            a->Gain[i] = (T + 2.0 / ratio) / (T + 2.0);
            a->Forward[i] = (T - 2.0 / ratio) / (T + 2.0);
            a->State[i] = 0.0;
        }
        return a;
    }

    internal static double PinkFilterExec(PinkFilter* a, double input)
    {
        double output = input;
        for (int i = 0; i < a->Sections; i++)
        {
            double w = output - a->Feedback[i] * a->State[i];
            output = w * a->Gain[i] + a->Forward[i] * a->State[i];
            a->State[i] = w;
        }
        return output * Math.Sqrt(2.0);
    }

    /// <summary>
    /// Corners half an octave outside 125 Hz and 8 kHz (about 88 Hz and 11.3 kHz), Butterworth
    /// sections of Q 1/(2 sin((2k+1) pi/16)).
    /// </summary>
    internal static BLPinkFilter* BLPinkFilterConstruct(BLPinkFilter* a, uint sampleRate)
    {
        PinkFilterConstruct(&a->Pink, sampleRate);
        double r = Math.Pow(10.0, 0.15);
        for (int k = 0; k < 4; k++)
        {
            double q = 1.0 / (2.0 * Math.Sin((2 * k + 1) * Math.PI / 16.0));
            BiQuad* hp = (BiQuad*)a->HighPass + k;
            BiQuad* lp = (BiQuad*)a->LowPass + k;
            BiQuadDesign(hp, BiQuad.BiQuadType.Highpass, 125.0 / r, sampleRate, q, 0.0, false);
            BiQuadDesign(lp, BiQuad.BiQuadType.Lowpass, 8000.0 * r, sampleRate, q, 0.0, false);
            BiQuadReset(hp);
            BiQuadReset(lp);
        }
        return a;
    }

    internal static double BLPinkFilterExec(BLPinkFilter* a, double input)
    {
        double output = PinkFilterExec(&a->Pink, input);
        for (int k = 0; k < 4; k++)
            output = ProcessBiQuadSample((BiQuad*)a->HighPass + k, output);
        for (int k = 0; k < 4; k++)
            output = ProcessBiQuadSample((BiQuad*)a->LowPass + k, output);
        return output;
    }

    /// <summary>Designs the two RASTI octave band-passes for the rate stored by RastiFilterConstruct.</summary>
    internal static void RastiFilterDesign(RastiFilter* a)
    {
        IEC1260FilterConstruct(&a->Octave500, FilterId.Octave500, (uint)a->SampleRate);
        IEC1260FilterConstruct(&a->Octave2k, FilterId.Octave2k, (uint)a->SampleRate);
    }
}
