/*
 * Holds the per-sample math and lifetime helpers for unmanaged filter structs and for the recorder
 * and player objects, all reached through raw byte offsets or by treating a struct as an array of
 * doubles. BiQuadDesign turns a type, frequency, Q and gain into five normalized coefficients. The
 * FemaleFilter, MaleFilter, IEC1260, Octave and Wideband Exec functions run chains of first and
 * second order direct form II sections, and each keeps its delay state in fixed slots that the
 * matching Reset clears. The recorder keeps managed objects (sequence, queue, events, cached
 * strings) behind GCHandles stored inside the unmanaged object. Each handle must be allocated
 * before its Target is set or read, and it can be freed only once. A recording is either handed
 * out by CoreRecorder_GetRecording or dropped by CoreRecorder_StopRecording; both wait on the
 * event at offset 232 and release any trigger filter.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;

internal partial class Module1
{
    /// <summary>
    /// Designs one second order section from the filter type, the frequency, Q (or a bandwidth in
    /// octaves when q_is_bandwidth is set) and the gain in dB. The last step divides every term by
    /// a0 and stores b0, b1 and b2 at offsets 8, 16 and 24, then a1 and a2 at offsets 32 and 40.
    /// The delay state at offsets 48 to 72 is not touched, so redesigning a running filter keeps
    /// its history; call BiQuadReset to clear it.
    /// </summary>
    internal static unsafe void BiQuadDesign(BiQuad* a, BiQuad.BiQuadType type, double frequency, double sample_rate, double q, double db_gain, [MarshalAs(UnmanagedType.U1)] bool q_is_bandwidth)
    {
        double num;
        double num3 = 0.0;
        double num4;
        double num5;
        double num8;
        double num9;
        double num11 = 0.0;
        num9 = 0.0;
        num8 = 0.0;
        num5 = 0.0;
        num4 = 0.0;
        // num7 is A = 10^(dB/40), the square root of the linear gain, so 6 dB gives about 1.413.
        // Only Peaking and the two shelf cases read it.
        double num7 = Math.Pow(10.0, db_gain / 40.0);
        // num10 is the angular frequency in radians per sample; 1000 Hz at 48000 Hz gives about
        // 0.1309.
        double num10 = (frequency * 2.0 * 3.1415926535897931) / sample_rate;
        double num12 = Math.Sin(num10);
        double num6 = Math.Cos(num10);
        // num2 * sin(w0) equals 2 * sqrt(A) * alpha computed straight from q. The shelf cases use
        // only this term, so they ignore q_is_bandwidth.
        double num2 = Math.Sqrt(num7) / q;
        // alpha (num) sets the width for every case except the shelves. In bandwidth mode, 1
        // octave at w0 = pi/2 gives sinh(0.3466 * 1.5708) ≈ 0.572; in Q mode, q = 0.7071 gives
        // 0.7071.
        if (q_is_bandwidth)
        {
            num = (Math.Sinh((Math.Log(2.0) / 2.0) * q * num10 / num12)) * num12;
        }
        else
        {
            num = num12 / (q * 2.0);
        }
        // In each case num9, num5 and num4 become b0, b1 and b2, num3 becomes a0, and num11 and
        // num8 become a1 and a2. All cases except the shelves share a1 = -2cos(w0). All of them
        // except the shelves and Peaking also share a0 = 1 + alpha and a2 = 1 - alpha.
        switch (type)
        {
            // Worked example at w0 = pi/2 (sin 1, cos 0) with q = 0.7071: the raw terms are b =
            // 0.5, 1, 0.5, a0 = 1.7071, a1 = 0 and a2 = 0.2929. After normalizing, b0 = 0.2929, b1
            // = 0.5858, b2 = 0.2929, a1 = 0 and a2 = 0.1716.
            case BiQuad.BiQuadType.Lowpass:
                {
                    double num14 = 1.0 - num6;
                    double num15 = num14 / 2.0;
                    num9 = num15;
                    num5 = num14;
                    num4 = num15;
                    num3 = num + 1.0;
                    num11 = num6 * -2.0;
                    num8 = 1.0 - num;
                    break;
                }
            case BiQuad.BiQuadType.Highpass:
                {
                    double num17 = num6 + 1.0;
                    double num18 = num17 / 2.0;
                    num9 = num18;
                    num5 = -num17;
                    num4 = num18;
                    num3 = num + 1.0;
                    num11 = num6 * -2.0;
                    num8 = 1.0 - num;
                    break;
                }
            // In Q mode b0 = sin(w0)/2 equals q times alpha, so the peak gain follows q.
            // BandpassPeak uses alpha instead and peaks at unity.
            case BiQuad.BiQuadType.Bandpass:
                num9 = num12 / 2.0;
                num5 = 0.0;
                num4 = -num12 / 2.0;
                num3 = num + 1.0;
                num11 = num6 * -2.0;
                num8 = 1.0 - num;
                break;
            case BiQuad.BiQuadType.BandpassPeak:
                num9 = num;
                num5 = 0.0;
                num4 = -num;
                num3 = num + 1.0;
                num11 = num6 * -2.0;
                num8 = 1.0 - num;
                break;
            // Places zeros on the unit circle at w0, with b = 1, -2cos(w0), 1.
            case BiQuad.BiQuadType.Notch:
                num9 = 1.0;
                double num22 = num6 * -2.0;
                num5 = num22;
                num4 = 1.0;
                num3 = num + 1.0;
                num11 = num22;
                num8 = 1.0 - num;
                break;
            // Mirrors numerator and denominator (b0 equals a2 and b2 equals a0), so the magnitude
            // stays 1 and only the phase changes.
            case BiQuad.BiQuadType.AllPass:
                {
                    double num21 = 1.0 - num;
                    num9 = num21;
                    double num23 = num6 * -2.0;
                    num5 = num23;
                    double num24 = num + 1.0;
                    num4 = num24;
                    num3 = num24;
                    num11 = num23;
                    num8 = num21;
                    break;
                }
            // The numerator multiplies alpha by A and the denominator divides it by A. At 0 dB A
            // is 1, every normalized b matches its a, and the output equals the input.
            case BiQuad.BiQuadType.Peaking:
                {
                    double num31;
                    double num13 = num7 * num;
                    double num16 = num6 * -2.0;
                    num5 = num16;
                    num9 = num13 + 1.0;
                    num4 = 1.0 - num13;
                    double num25 = num / num7;
                    num31 = num25 + 1.0;
                    num3 = num31;
                    num11 = num16;
                    num8 = 1.0 - num25;
                    break;
                }
            // num27 is A-1, num34 is A+1, num28 is (A-1)cos(w0) and num36 is 2*sqrt(A)*alpha. The
            // numerator terms carry an extra factor A that the denominator does not.
            case BiQuad.BiQuadType.Lowshelf:
                {
                    double num35;
                    double num27 = num7 - 1.0;
                    double num28 = num6 * num27;
                    double num34 = num7 + 1.0;
                    num35 = num34 - num28;
                    double num36 = num2 * num12;
                    num9 = (num36 + num35) * num7;
                    double num37 = num34 * num6;
                    num5 = (num27 - num37) * (num7 * 2.0);
                    num4 = (num35 - num36) * num7;
                    double num38 = num28 + num34;
                    double num39 = num38 + num36;
                    num3 = num39;
                    double num40 = num37 + num27;
                    num11 = num40 * -2.0;
                    num8 = num38 - num36;
                    break;
                }
            // Built from the same pieces as Lowshelf, with the sign of the (A-1)cos(w0) term
            // swapped in each place it appears.
            case BiQuad.BiQuadType.Highshelf:
                {
                    double num41 = num7 - 1.0;
                    double num42 = num41 * num6;
                    double num43 = num7 + 1.0;
                    double num44 = num42 + num43;
                    double num45 = num2 * num12;
                    num9 = (num44 + num45) * num7;
                    double num48 = num43 * num6;
                    num5 = (num48 + num41) * (num7 * -2.0);
                    num4 = (num44 - num45) * num7;
                    double num46 = num43 - num42;
                    num3 = num45 + num46;
                    num11 = (num41 - num48) * 2.0;
                    num8 = num46 - num45;
                    break;
                }
        }
        *(double*)((byte*)a + 8) = num9 / num3;
        *(double*)((byte*)a + 16) = num5 / num3;
        *(double*)((byte*)a + 24) = num4 / num3;
        *(double*)((byte*)a + 32) = num11 / num3;
        *(double*)((byte*)a + 40) = num8 / num3;
    }

    /// <summary>
    /// Zeroes the four delay slots at offsets 48 to 72 and keeps the coefficients that BiQuadDesign
    /// wrote.
    /// </summary>
    internal static unsafe void BiQuadReset(BiQuad* a)
    {
        *(double*)((byte*)a + 56) = 0.0;
        *(double*)((byte*)a + 48) = 0.0;
        *(double*)((byte*)a + 72) = 0.0;
        *(double*)((byte*)a + 64) = 0.0;
    }

    internal static unsafe void BlueFilterDestruct(BlueFilter* a)
    {
        // Frees the four stage arrays.
        deleteArray(a->Alpha);
        deleteArray(a->Ia0);
        deleteArray(a->Ia1);
        deleteArray(a->Prev);
    }

    internal static unsafe void ccv(FemaleFilter* a)
    {
    }

    /// <summary>
    /// Runs a fixed network on a struct read as doubles. A second order section (feedback p[0],
    /// p[1]; feedforward p[8] to p[10]; state p[20], p[21]) feeds a first order section (p[2];
    /// p[11], p[12]; state p[22]). A parallel first order section (p[4]; p[14], p[15]; state p[24])
    /// filters the raw Input. The two results are summed into a last first order section (p[6];
    /// p[17], p[18]; state p[26]).
    /// </summary>
    internal static unsafe double FemaleFilterExec(FemaleFilter* a, double Input)
    {
        double* p = (double*)a;
        double input;
        double num = p[20];
        double num2 = p[21];
        // Direct form II: the new state is the input minus the feedback terms on the stored
        // states, and the output mixes it with those states. The older slot takes the previous
        // newer value before the new state is stored.
        input = Input - num * p[0] - p[1] * num2;
        double num3 = p[9] * num + p[8] * input + p[10] * num2;
        p[21] = num;
        p[20] = input;
        double num4 = p[22];
        input = num3 - p[2] * num4;
        double num5 = p[12] * num4 + p[11] * input;
        p[22] = input;
        double num6 = p[24];
        // Starts again from the caller's Input, not from num5, so this branch runs in parallel
        // with the first two sections.
        input = Input - p[4] * num6;
        double num7 = p[15] * num6 + p[14] * input;
        p[24] = input;
        double num8 = p[26];
        double input2 = num7 + num5 - p[6] * num8;
        double num9 = p[18] * num8 + p[17] * input2;
        p[26] = input2;
        // The fixed 29.6 factor is applied only to the returned value, never to the stored state.
        return num9 * 29.6;
    }

    /// <summary>
    /// Also clears state slots 23, 25 and 27, which FemaleFilterExec never reads.
    /// </summary>
    internal static unsafe void FemaleFilterReset(FemaleFilter* a)
    {
        double* p = (double*)a;
        p[20] = 0.0;
        p[21] = 0.0;
        p[22] = 0.0;
        p[23] = 0.0;
        p[24] = 0.0;
        p[25] = 0.0;
        p[26] = 0.0;
        p[27] = 0.0;
    }

    /// <summary>
    /// Returns 0 and leaves the state alone while the byte at 288 is clear. Otherwise it runs
    /// direct form II second order sections in series. Section k reads feedback at p[3+3k] and
    /// p[4+3k], feedforward at p[14+3k] to p[16+3k], and state at p[26+2k] and p[27+2k].
    /// </summary>
    internal static unsafe double IEC1260FilterExec(IxvoRix.IEC1260Filter* a, double Input)
    {
        double result;
        if (*((byte*)a + 288) != 0)
        {
            double* p = (double*)a;
            // A nonzero byte at 312 stops after three sections. The other branch repeats those
            // same three and adds a fourth (k = 3, state p[32] and p[33]).
            if (*((byte*)a + 312) != 0)
            {
                double num14 = p[26];
                double num15 = p[27];
                Input = Input - p[3] * num14 - p[4] * num15;
                double num16 = p[15] * num14 + p[14] * Input + p[16] * num15;
                p[27] = num14;
                p[26] = Input;
                double num6 = p[28];
                double num8 = p[29];
                Input = num16 - p[6] * num6 - p[7] * num8;
                double num17 = p[18] * num6 + p[17] * Input + p[19] * num8;
                p[29] = num6;
                p[28] = Input;
                double num3 = p[30];
                double num7 = p[31];
                Input = num17 - p[9] * num3 - p[10] * num7;
                double num18 = p[21] * num3 + p[20] * Input + p[22] * num7;
                p[31] = num3;
                p[30] = Input;
                result = num18;
            }
            else
            {
                double num12 = p[26];
                double num13 = p[27];
                Input = Input - p[3] * num12 - p[4] * num13;
                double num19 = p[15] * num12 + p[14] * Input + p[16] * num13;
                p[27] = num12;
                p[26] = Input;
                double num5 = p[28];
                double num11 = p[29];
                Input = num19 - p[6] * num5 - p[7] * num11;
                double num20 = p[18] * num5 + p[17] * Input + p[19] * num11;
                p[29] = num5;
                p[28] = Input;
                double num2 = p[30];
                double num10 = p[31];
                Input = num20 - p[9] * num2 - p[10] * num10;
                double num21 = p[21] * num2 + p[20] * Input + p[22] * num10;
                p[31] = num2;
                p[30] = Input;
                double num = p[32];
                double num9 = p[33];
                Input = num21 - p[12] * num - p[13] * num9;
                double num22 = p[24] * num + p[23] * Input + p[25] * num9;
                p[33] = num;
                p[32] = Input;
                result = num22;
            }
        }
        else
        {
            result = 0.0;
        }
        return result;
    }

    /// <summary>
    /// Returns 0 while the byte at 288 is clear. Otherwise num is 10^0.3 (about 1.9953), num2 =
    /// 1000 * num^(x/b) with x the double at 280 and b the double at 272, and num5 = 10^(0.3/(2b)).
    /// Band ids 10 and 43 return num2/num5. Any other id returns the mean of num2/num5 and
    /// num^((x+1)/b) * 1000 * num5.
    /// </summary>
    internal static unsafe double cdd(IxvoRix.IEC1260Filter* a)
    {
        double result = 0.0;
        if (*((byte*)a + 288) != 0)
        {
            double num2;
            int band;
            double num3;
            double num4;
            double num = Math.Pow(10.0, 0.3);
            num4 = *(double*)((byte*)a + 280);
            num3 = *(double*)((byte*)a + 272);
            num2 = Math.Pow(num, num4 / num3) * 1000.0;
            band = *(int*)((byte*)a + 296);
            switch (band)
            {
                // With x = 0 and b = 1, num2 is 1000 and num5 is about 1.4125. Ids 10 and 43 then
                // give about 707.9, and other ids give (2818.4 + 707.9)/2 ≈ 1763.2.
                case 10:
                case 43:
                    result = num2 / Math.Pow(10.0, 0.3 / (num3 * 2.0));
                    break;
                default:
                    {
                        double num5 = Math.Pow(10.0, 0.3 / (num3 * 2.0));
                        result = ((Math.Pow(num, (num4 + 1.0) / num3) * 1000.0) * num5 + num2 / num5) * 0.5;
                        break;
                    }
            }
            return result;
        }
        return result;
    }

    /// <summary>
    /// Reads the double at offset 304 as stored; unlike cdd and cdf, it does not check the byte at
    /// 288.
    /// </summary>
    internal static unsafe double cde(IxvoRix.IEC1260Filter* a)
    {
        return *(double*)((byte*)a + 304);
    }

    /// <summary>
    /// Starts from half the int at offset 300, which is cast to unsigned before the shift (48000
    /// gives 24000), and returns that while the byte at 288 is clear. Otherwise ids 14 and 1 return
    /// num2*num5, and any other id returns the mean of num2*num5 and num^((x-1)/b) * 1000 / num5.
    /// With x = 0 and b = 1 that is about 1412.5 for ids 14 and 1, and (354.8 + 1412.5)/2 ≈ 883.7
    /// otherwise.
    /// </summary>
    internal static unsafe double cdf(IxvoRix.IEC1260Filter* a)
    {
        double result = (uint)*(int*)((byte*)a + 300) >> 1;
        if (*((byte*)a + 288) != 0)
        {
            double num2;
            int band;
            double num3;
            double num4;
            double num = Math.Pow(10.0, 0.3);
            num4 = *(double*)((byte*)a + 280);
            num3 = *(double*)((byte*)a + 272);
            num2 = Math.Pow(num, num4 / num3) * 1000.0;
            band = *(int*)((byte*)a + 296);
            switch (band)
            {
                case 14:
                case 1:
                    result = Math.Pow(10.0, 0.3 / (num3 * 2.0)) * num2;
                    break;
                default:
                    {
                        double num5 = Math.Pow(10.0, 0.3 / (num3 * 2.0));
                        result = ((Math.Pow(num, (num4 - 1.0) / num3) * 1000.0) / num5 + num5 * num2) * 0.5;
                        break;
                    }
            }
            return result;
        }
        return result;
    }

    /// <summary>
    /// Returns the int at offset 292 reinterpreted as unsigned, so a negative value comes back as a
    /// large number.
    /// </summary>
    internal static unsafe uint GetIEC1260FilterLatency(IxvoRix.IEC1260Filter* a)
    {
        return (uint)*(int*)((byte*)a + 292);
    }

    /// <summary>
    /// Clears p[26] to p[33], the state of all four sections, so one reset serves both the three
    /// and four section paths of IEC1260FilterExec.
    /// </summary>
    internal static unsafe void IEC1260FilterReset(IxvoRix.IEC1260Filter* a)
    {
        double* p = (double*)a;
        p[26] = 0.0;
        p[27] = 0.0;
        p[28] = 0.0;
        p[29] = 0.0;
        p[30] = 0.0;
        p[31] = 0.0;
        p[32] = 0.0;
        p[33] = 0.0;
    }

    internal static unsafe void cdj(MaleFilter* a)
    {
    }

    /// <summary>
    /// Runs four first order direct form II sections in series. Section i keeps its state at
    /// p[12+i], its feedback at p[i] and its feedforward at p[4+2i] and p[5+2i], so section 3 uses
    /// p[3], p[10] and p[11]. The 21.3 factor is applied once, after the last section.
    /// </summary>
    internal static unsafe double MaleFilterExec(MaleFilter* a, double Input)
    {
        double* p = (double*)a;
        double result = Input;
        for (var i = 0; i < 4; i++)
        {
            double z = p[12 + i];
            // Input is reused to hold the new state; after the first pass the caller's value
            // reaches later sections only through result.
            Input = result - p[i] * z;
            result = p[2 * i + 4] * Input + p[2 * i + 5] * z;
            p[12 + i] = Input;
        }
        return result * 21.3;
    }

    /// <summary>
    /// Clears the four state slots; the coefficients in p[0] to p[11] stay.
    /// </summary>
    internal static unsafe void MaleFilterReset(MaleFilter* a)
    {
        double* p = (double*)a;
        p[12] = 0.0;
        p[13] = 0.0;
        p[14] = 0.0;
        p[15] = 0.0;
    }

    internal static unsafe void cdn(IxvoRix.OctaveFilter* a)
    {
    }

    /// <summary>
    /// Runs three second order direct form II sections in series. The feedback pairs are p[1]/p[2],
    /// p[4]/p[5] and p[7]/p[8], the feedforward triples are p[12..14], p[15..17] and p[18..20], and
    /// the states are p[24]/p[25], p[26]/p[27] and p[28]/p[29]. No output gain is applied.
    /// </summary>
    internal static unsafe double OctaveFilterExec(IxvoRix.OctaveFilter* a, double Input)
    {
        double* p = (double*)a;
        double num;
        double num2;
        double num3;
        double num4 = p[24];
        double num5 = p[25];
        Input = Input - p[1] * num4 - p[2] * num5;
        double num6 = p[13] * num4 + p[12] * Input + p[14] * num5;
        p[25] = num4;
        p[24] = Input;
        num3 = p[26];
        // num5 is reused here to hold the second section's older state.
        num5 = p[27];
        Input = num6 - p[4] * num3 - p[5] * num5;
        double num7 = p[16] * num3 + p[15] * Input + p[17] * num5;
        p[27] = num3;
        p[26] = Input;
        num2 = p[28];
        num = p[29];
        Input = num7 - p[7] * num2 - p[8] * num;
        double num8 = p[19] * num2 + p[18] * Input + p[20] * num;
        p[29] = num2;
        p[28] = Input;
        return num8;
    }

    /// <summary>
    /// Also zeroes p[30] and p[31], which OctaveFilterExec does not read.
    /// </summary>
    internal static unsafe void OctaveFilterReset(IxvoRix.OctaveFilter* a)
    {
        double* p = (double*)a;
        p[24] = 0.0;
        p[25] = 0.0;
        p[26] = 0.0;
        p[27] = 0.0;
        p[28] = 0.0;
        p[29] = 0.0;
        p[30] = 0.0;
        p[31] = 0.0;
    }

    /// <summary>
    /// Scales the int at offset 256 by 1.1 and divides by the double at offset 264, then passes the
    /// result through RoundToInt. A zero divisor gives infinity before RoundToInt is applied.
    /// </summary>
    internal static unsafe uint GetOctaveFilterLatency(IxvoRix.OctaveFilter* a)
    {
        return (uint)RoundToInt((uint)*(int*)((byte*)a + 256) * 1.1 / *(double*)((byte*)a + 264));
    }

    /// <summary>
    /// Returns 100 for any filter; the pointer is not read.
    /// </summary>
    internal static unsafe uint GetPinkFilterLatency(PinkFilter* a)
    {
        return 100U;
    }

    /// <summary>
    /// Stores the sample rate first because the second BandCentreFrequency call reads it back from offset 8. The
    /// 500 Hz and 2 kHz octave filter ids are kept at offsets 0 and 4 before RastiFilterDesign runs.
    /// </summary>
    internal static unsafe IxvoRix.RastiFilter* RastiFilterConstruct(IxvoRix.RastiFilter* a, uint SampleRate)
    {
        *(int*)((byte*)a + 8) = (int)SampleRate;
        *(int*)a = (int)BandCentreFrequency(IxvoRix.FilterId.Octave500, SampleRate);
        *(int*)((byte*)a + 4) = (int)BandCentreFrequency(IxvoRix.FilterId.Octave2k, (uint)*(int*)((byte*)a + 8));
        RastiFilterDesign(a);
        return a;
    }

    /// <summary>
    /// Fills the trigger object: byte 0 holds the triggered flag (cleared here), 8 the trigger
    /// level, 16 and 20 both hold preTrigger * channels, 24 holds bufferSize, 28 holds channels and
    /// 32 points to the sample buffer.
    /// </summary>
    internal static unsafe IxvoRix.TriggerFilter* TriggerFilterConstruct(IxvoRix.TriggerFilter* a, double triggerLevel, int preTrigger, int bufferSize, int channels)
    {
        *(double*)((byte*)a + 8) = triggerLevel;
        int num;
        int num2 = preTrigger * channels;
        *(int*)((byte*)a + 16) = num2;
        *(int*)((byte*)a + 24) = bufferSize;
        *(int*)((byte*)a + 28) = channels;
        *(int*)((byte*)a + 20) = num2;
        *(byte*)a = 0;
        int count;
        double* new_array;
        // The buffer holds the pre-trigger samples plus bufferSize doubles at 8 bytes each. For
        // example, preTrigger 100 with 2 channels and bufferSize 4800 gives 5000 doubles, or 40000
        // bytes. The byte count is capped at the uint maximum so the cast below cannot wrap.
        ulong num3 = (ulong)(num2 + bufferSize) << 3;
        if (num3 > 4294967295UL)
        {
            num3 = 4294967295UL;
        }
        new_array = (double*)newArray((uint)num3);
        *(double**)((byte*)a + 32) = new_array;
        // Zeroes only the pre-trigger part, using the count at offset 16; the bufferSize slots
        // after it keep whatever newArray returned.
        for (num = 0, count = *(int*)((byte*)a + 16); num < count; num++)
        {
            new_array[num] = 0.0;
        }
        return a;
    }

    /// <summary>
    /// Frees only the sample buffer at offset 32. The 40 byte object itself must be released
    /// separately, as CoreRecorder_GetRecording does with delete right after this call.
    /// </summary>
    internal static unsafe void TriggerFilterDestruct(IxvoRix.TriggerFilter* a)
    {
        delete(*(void**)((byte*)a + 32));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool TriggerFilterIsTriggered(IxvoRix.TriggerFilter* a)
    {
        return *(byte*)a != 0;
    }

    /// <summary>
    /// Passes the bufferSize stored at offset 24 as the count to the three argument overload.
    /// </summary>
    internal static unsafe int TriggerFilterExec(IxvoRix.TriggerFilter* a, double* buffer)
    {
        return TriggerFilterExec(a, buffer, *(int*)((byte*)a + 24));
    }

    /// <summary>
    /// Two first order sections in direct form II; the state lives at p[8] and p[9], which WidebandFilterReset
    /// clears.
    /// </summary>
    internal static unsafe double WidebandFilterExec(WidebandFilter* a, double Input)
    {
        // The feedback coefficients are p[2] and p[3], the feedforward pairs are p[4]/p[5] and
        // p[6]/p[7], and p[0] and p[1] are not read here.
        double* p = (double*)a;
        double result;
        double b;
        double num = p[8];
        b = Input - p[2] * num;
        result = p[5] * num + p[4] * b;
        p[8] = b;
        double num2 = p[9];
        b = result - p[3] * num2;
        result = p[7] * num2 + p[6] * b;
        p[9] = b;
        return result;
    }

    internal static unsafe void WidebandFilterReset(WidebandFilter* a)
    {
        *(double*)((byte*)a + 72) = 0.0;
        *(double*)((byte*)a + 64) = 0.0;
    }

    internal static unsafe uint GetWidebandFilterLatency(WidebandFilter* a)
    {
        return 0U;
    }

    /// <summary>
    /// Passes the same four arguments to GetTempFileNameA and returns its result unchanged.
    /// </summary>
    internal static unsafe uint GetTempFileName(sbyte* lpPathName, sbyte* lpPrefixString, uint uUnique, sbyte* lpTempFileName)
    {
        return GetTempFileNameA(lpPathName, lpPrefixString, uUnique, lpTempFileName);
    }

    /// <summary>
    /// Frees the library handle at offset 0 only while the byte at 4 is set, then clears that byte,
    /// so a second call does nothing.
    /// </summary>
    internal static unsafe void cex(AvrtWrapper* a)
    {
        if (*((byte*)a + 4) != 0)
        {
            FreeLibrary(*(HINSTANCE__**)a);
            *((byte*)a + 4) = 0;
        }
    }

    /// <summary>
    /// Unlike cex, calls FreeLibrary without checking the flag at offset 4.
    /// </summary>
    internal static unsafe void cey(AvrtWrapper* a)
    {
        FreeLibrary(*(HINSTANCE__**)a);
        *((byte*)a + 4) = 0;
    }

    /// <summary>
    /// Runs ceq, then releases the 16 bytes only when bit 0 of A_0 is set. The pointer is returned
    /// either way and must not be used after a release.
    /// </summary>
    internal static unsafe void* cfe(IxvoRix.CoreVolume* a, uint A_0)
    {
        ceq(a);
        if ((A_0 & 1) != 0)
        {
            delete((void*)a, 16U);
        }
        return a;
    }

    /// <summary>
    /// Fetches the device id lazily and caches it in the string handle at offset 8. It stays empty
    /// while the endpoint at offset 16 is zero, so a later call retries the lookup.
    /// </summary>
    internal static unsafe string CoreRecorder_Id_get(IxvoRix.CoreCapture* a)
    {
        IxvoRix.CoreCapture* ptr = (IxvoRix.CoreCapture*)((byte*)a + 8);
        if (String.IsNullOrEmpty(cgs((adt*)ptr)))
        {
            uint num = (uint)*(int*)((byte*)a + 16);
            if (num != 0)
            {
                cgt((adt*)ptr, IxvoRix.CoreSupport.GetDeviceID(num));
            }
        }
        return cgs((adt*)ptr);
    }

    /// <summary>
    /// Caches the friendly name in the handle at offset 0, using the same lazy retry rule as CoreRecorder_Id_get.
    /// </summary>
    internal static unsafe string CoreRecorder_ToString(IxvoRix.CoreCapture* a)
    {
        if (String.IsNullOrEmpty(cgs((adt*)a)))
        {
            uint num = (uint)*(int*)((byte*)a + 16);
            if (num != 0)
            {
                cgt((adt*)a, IxvoRix.CoreSupport.GetFriendlyName(num));
            }
        }
        return cgs((adt*)a);
    }

    /// <summary>
    /// Unlike the Id and name getters, passes the endpoint at offset 16 on every call, even when it
    /// is zero, and caches nothing.
    /// </summary>
    internal static unsafe string CoreRecorder_Adapter_get(IxvoRix.CoreCapture* a)
    {
        return IxvoRix.CoreSupport.AudioAdapterNameFromEndpoint(*(int*)((byte*)a + 16));
    }

    /// <summary>
    /// With no endpoint at offset 16, the caller's default comes back unchanged.
    /// </summary>
    internal static unsafe IxvoRix.AudioFile.FormatType CoreRecorder_GetDefaultFormat(IxvoRix.CoreCapture* a, IxvoRix.AudioFile.FormatType defaultFormat)
    {
        uint num = (uint)*(int*)((byte*)a + 16);
        if (num != 0)
        {
            return IxvoRix.CoreSupport.GetDeviceFormat(num, defaultFormat);
        }
        return defaultFormat;
    }

    /// <summary>
    /// Stores size multiplied by 10000 at offset 112; size 50 stores 500000.
    /// </summary>
    internal static unsafe void cfk(IxvoRix.CoreCapture* a, int size)
    {
        *(int*)((byte*)a + 112) = size * 10000;
    }

    /// <summary>
    /// Reads the short at 136; CoreRecorder_GetRecording counts its channels from a different
    /// short, at 140.
    /// </summary>
    internal static unsafe short CoreRecorder_MaxChannels_get(IxvoRix.CoreCapture* a)
    {
        return *(short*)((byte*)a + 136);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CoreRecorder_Capturing_get(IxvoRix.CoreCapture* a)
    {
        return *((byte*)a + 104) != 0;
    }

    /// <summary>
    /// A missing trigger filter, when the pointer at offset 176 is zero, counts as not triggered.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CoreRecorder_Triggered_get(IxvoRix.CoreCapture* a)
    {
        bool result;
        void* num = *(void**)((byte*)a + 176);
        if (num == null)
        {
            result = false;
        }
        else
        {
            result = TriggerFilterIsTriggered((IxvoRix.TriggerFilter*)num);
        }
        return result;
    }

    /// <summary>
    /// Stores the queue and event before setting the flag at offset 152, so a reader that sees the
    /// flag set also finds both handles filled.
    /// </summary>
    internal static unsafe void CoreRecorder_StartQueueRecording(IxvoRix.CoreCapture* a, ConcurrentQueue<IxvoRix.Sequence> queue, AutoResetEvent qevent)
    {
        // cgp and cgl only replace the Target of handles already allocated at offsets 160 and 168,
        // so cgr and cgn must have run on those slots first.
        cgp((ads*)((byte*)a + 160), queue);
        cgl((adr*)((byte*)a + 168), qevent);
        *((byte*)a + 152) = 1;
    }

    /// <summary>
    /// Clears only the flag; the queue and event stay referenced through their handles.
    /// </summary>
    internal static unsafe void CoreRecorder_StopQueueRecording(IxvoRix.CoreCapture* a)
    {
        *((byte*)a + 152) = 0;
    }

    /// <summary>
    /// The wait timeout is twice the length of the buffer in milliseconds: 4800 frames at 48000 Hz
    /// gives 100 ms, doubled to 200 ms. A timeout turns into status
    /// 161. Every sample is then divided by the int at offset 224. After that the sequence is
    /// handed to the caller, the handle is cleared, and any trigger filter is released and its
    /// pointer zeroed.
    /// </summary>
    internal static unsafe short CoreRecorder_GetRecording(IxvoRix.CoreCapture* a, ref IxvoRix.Sequence Result)
    {
        int frameNumber;
        short channel;
        short num = 0;
        // Uses integer math, so the millisecond value is truncated before doubling. For example,
        // 1000 frames at 44100 Hz gives 22, then 44 ms.
        uint timeout = (uint)(*(int*)((byte*)a + 208) * 1000 / *(int*)((byte*)a + 128) << 1);
        short num2;
        if (cgk((adr*)((byte*)a + 232)).WaitOne((int)timeout))
        {
            num2 = num;
        }
        else
        {
            num2 = 161;
        }
        num = num2;
        channel = 0;
        // Scaling runs even after a timeout. It covers the channels counted by the short at 140
        // and every frame of the sequence behind the handle at 184.
        if (channel < *(short*)((byte*)a + 140))
        {
            do
            {
                for (frameNumber = 0; frameNumber < cgf((adq*)((byte*)a + 184)).FrameCount; frameNumber++)
                {
                    double value = cgf((adq*)((byte*)a + 184)).GetValue(channel, frameNumber) / *(int*)((byte*)a + 224);
                    cgf((adq*)((byte*)a + 184)).SetValue(channel, frameNumber, value);
                }
                channel = (short)(channel + 1);
            } while (channel < *(short*)((byte*)a + 140));
        }
        Result = cgg((adq*)((byte*)a + 184));
        // Setting the Target to null keeps the handle allocated, so cgh can later put the next
        // sequence in that slot without a new cgj.
        cgh((adq*)((byte*)a + 184), null);
        void* wait_request = *(void**)((byte*)a + 176);
        if (wait_request != null)
        {
            IxvoRix.TriggerFilter* trigger = (IxvoRix.TriggerFilter*)wait_request;
            TriggerFilterDestruct(trigger);
            delete((void*)trigger, 40U);
            *(void**)((byte*)a + 176) = null;
        }
        return num;
    }

    /// <summary>
    /// Signals the stop event and waits up to 500 ms; a timeout returns 161. Unlike CoreRecorder_GetRecording, the
    /// pending sequence is disposed rather than returned.
    /// </summary>
    internal static unsafe short CoreRecorder_StopRecording(IxvoRix.CoreCapture* a)
    {
        short num = 0;
        // Sets the event at 248, then waits on the event at 232, the same one
        // CoreRecorder_GetRecording waits on.
        cgk((adr*)((byte*)a + 248)).Set();
        short num2;
        if (cgk((adr*)((byte*)a + 232)).WaitOne(500))
        {
            num2 = num;
        }
        else
        {
            num2 = 161;
        }
        num = num2;
        *(int*)((byte*)a + 264) = 0;
        *(int*)((byte*)a + 320) = 0;
        IxvoRix.CoreCapture* ptr = (IxvoRix.CoreCapture*)((byte*)a + 184);
        IxvoRix.Sequence sequence = cgg((adq*)ptr);
        // Skips Dispose when no sequence is pending, for example after CoreRecorder_GetRecording
        // has already taken it and cleared the handle.
        if (sequence != null)
        {
            ((IDisposable)sequence).Dispose();
        }
        cgh((adq*)ptr, null);
        void* wait_request = *(void**)((byte*)a + 176);
        if (wait_request != null)
        {
            IxvoRix.TriggerFilter* trigger = (IxvoRix.TriggerFilter*)wait_request;
            TriggerFilterDestruct(trigger);
            delete((void*)trigger, 40U);
            *(void**)((byte*)a + 176) = null;
        }
        return num;
    }

    /// <summary>
    /// Restores the priority class saved at offset 96 before the StopCaptureThread cleanup, then clears the
    /// running flag at offset 104.
    /// </summary>
    internal static unsafe short CoreRecorder_StopCapture(IxvoRix.CoreCapture* a)
    {
        Process.GetCurrentProcess().PriorityClass = (ProcessPriorityClass)(*(int*)((byte*)a + 96));
        StopCaptureThread(a);
        *((byte*)a + 104) = 0;
        return 0;
    }

    /// <summary>
    /// Copies the 64 bit values at offsets 304 and 288 into the caller's variables; both pointers
    /// are written without checks.
    /// </summary>
    internal static unsafe void cfv(IxvoRix.CoreCapture* a, ulong* framePosition, ulong* deviceTime)
    {
        *(long*)deviceTime = *(long*)((byte*)a + 304);
        *(long*)framePosition = *(long*)((byte*)a + 288);
    }

    /// <summary>
    /// Thread entry point: the status is also stored at offset 72 so it can be read after the
    /// thread ends.
    /// </summary>
    internal static unsafe uint CaptureThreadProc(void* context)
    {
        short num = CaptureThread((IxvoRix.CoreCapture*)context);
        *(short*)((byte*)context + 72) = num;
        // A negative status wraps when converted to uint, so -1 becomes 4294967295.
        return (uint)num;
    }

    /// <summary>
    /// Frees the library only while the flag at offset 4 is set, as cex does, then releases the 12
    /// bytes when bit 0 of A_0 is set; the pointer is returned either way.
    /// </summary>
    internal static unsafe void* cfz(AvrtWrapper* a, uint A_0)
    {
        if (*((byte*)a + 4) != 0)
        {
            FreeLibrary(*(HINSTANCE__**)a);
            *((byte*)a + 4) = 0;
        }
        if ((A_0 & 1) != 0)
        {
            delete((void*)a, 12U);
        }
        return a;
    }

    /// <summary>
    /// Each handle-backed field stores a GCHandle as a pointer-sized value. Reading a freed or
    /// zeroed handle throws.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe IxvoRix.Sequence cgf(adq* a)
    {
        IntPtr handle = *(IntPtr*)a;
        GCHandle handle2 = (GCHandle)handle;
        return (IxvoRix.Sequence)handle2.Target;
    }

    /// <summary>
    /// Does the same read as cgf; CoreRecorder_GetRecording and CoreRecorder_StopRecording use it
    /// to take the sequence out before clearing the slot.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe IxvoRix.Sequence cgg(adq* a)
    {
        IntPtr handle = *(IntPtr*)a;
        GCHandle handle2 = (GCHandle)handle;
        return (IxvoRix.Sequence)handle2.Target;
    }

    [System.Security.SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe adq* cgh(adq* a, IxvoRix.Sequence t)
    {
        IntPtr handle = *(IntPtr*)a;
        GCHandle handle2 = (GCHandle)handle;
        handle2.Target = t;
        return a;
    }

    [DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void cgi(adq* a)
    {
        IntPtr handle = *(IntPtr*)a;
        GCHandle handle2 = (GCHandle)handle;
        handle2.Free();
        *(IntPtr*)a = IntPtr.Zero;
    }

    [System.Security.SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe adq* cgj(adq* a)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(IntPtr*)a = handle;
        return a;
    }

    /// <summary>
    /// The AutoResetEvent slots follow the same read, set, free and allocate pattern as the
    /// Sequence slots. A null Target returns null, and a Target of another type throws
    /// InvalidCastException.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe AutoResetEvent cgk(adr* a)
    {
        IntPtr handle = *(IntPtr*)a;
        GCHandle handle2 = (GCHandle)handle;
        return (AutoResetEvent)handle2.Target;
    }

    [DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe adr* cgl(adr* a, AutoResetEvent t)
    {
        IntPtr handle = *(IntPtr*)a;
        GCHandle handle2 = (GCHandle)handle;
        handle2.Target = t;
        return a;
    }

    [System.Security.SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void cgm(adr* a)
    {
        IntPtr handle = *(IntPtr*)a;
        GCHandle handle2 = (GCHandle)handle;
        handle2.Free();
        *(IntPtr*)a = IntPtr.Zero;
    }

    [DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe adr* cgn(adr* a)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(IntPtr*)a = handle;
        return a;
    }

    /// <summary>
    /// The queue slots use the same handle pattern; CoreRecorder_StartQueueRecording fills the slot
    /// at offset 160 through cgp.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe ConcurrentQueue<IxvoRix.Sequence> cgo(ads* a)
    {
        IntPtr handle = *(IntPtr*)a;
        GCHandle handle2 = (GCHandle)handle;
        return (ConcurrentQueue<IxvoRix.Sequence>)handle2.Target;
    }

    [System.Security.SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe ads* cgp(ads* a, ConcurrentQueue<IxvoRix.Sequence> t)
    {
        IntPtr handle = *(IntPtr*)a;
        GCHandle handle2 = (GCHandle)handle;
        handle2.Target = t;
        return a;
    }

    [System.Security.SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void cgq(ads* a)
    {
        IntPtr handle = *(IntPtr*)a;
        GCHandle handle2 = (GCHandle)handle;
        handle2.Free();
        *(IntPtr*)a = IntPtr.Zero;
    }

    [DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe ads* cgr(ads* a)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(IntPtr*)a = handle;
        return a;
    }

    /// <summary>
    /// A null Target returns null, which the String.IsNullOrEmpty checks in the Id and name getters
    /// treat as not yet fetched.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe string cgs(adt* a)
    {
        IntPtr handle = *(IntPtr*)a;
        GCHandle handle2 = (GCHandle)handle;
        return (string)handle2.Target;
    }

    [System.Security.SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe adt* cgt(adt* a, string t)
    {
        IntPtr handle = *(IntPtr*)a;
        GCHandle handle2 = (GCHandle)handle;
        handle2.Target = t;
        return a;
    }

    [System.Security.SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void cgu(adt* a)
    {
        IntPtr handle = *(IntPtr*)a;
        GCHandle handle2 = (GCHandle)handle;
        handle2.Free();
        *(IntPtr*)a = IntPtr.Zero;
    }

    [DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe adt* cgv(adt* a)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(IntPtr*)a = handle;
        return a;
    }

    /// <summary>
    /// Runs CoreRenderDestruct, then releases 104 bytes only when bit 0 of A_0 is set; the pointer
    /// is returned either way.
    /// </summary>
    internal static unsafe void* cgw(IxvoRix.CoreRender* a, uint A_0)
    {
        CoreRenderDestruct(a);
        if ((A_0 & 1) != 0)
        {
            delete((void*)a, 104U);
        }
        return a;
    }

    /// <summary>
    /// The capture object is 168 bytes; CoreCaptureDestruct runs before any delete.
    /// </summary>
    internal static unsafe void* cgx(IxvoRix.CoreCapture* a, uint A_0)
    {
        CoreCaptureDestruct(a);
        if ((A_0 & 1) != 0)
        {
            delete((void*)a, 168U);
        }
        return a;
    }

    /// <summary>
    /// Reads byte 128 of the render object as a flag; any nonzero value counts as true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsPlaying(IxvoRix.CoreRender* a)
    {
        return *((byte*)a + 128) != 0;
    }

    /// <summary>
    /// Follows the same lazy rule as CoreRecorder_ToString, caching the device id in the handle at
    /// offset 0 of the render object and taking the endpoint from offset 16.
    /// </summary>
    internal static unsafe string CorePlayer_Id_get(IxvoRix.CoreRender* a)
    {
        if (String.IsNullOrEmpty(cgs((adt*)a)))
        {
            uint num = (uint)*(int*)((byte*)a + 16);
            if (num != 0)
            {
                cgt((adt*)a, IxvoRix.CoreSupport.GetDeviceID(num));
            }
        }
        return cgs((adt*)a);
    }
}
