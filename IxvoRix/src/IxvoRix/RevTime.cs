/*
 * Derives reverberation times from one band of a recorded response and chooses among them. Calc
 * measures 10 ms block levels and estimates noise and a decay line through repeated CalcSlope
 * calls. It writes the noise figures and Ninf into the RevTimeDef it gets, builds a
 * backward-integrated decay curve in dB and lets Fit regress six ranges of it, again through
 * CalcSlope. GetBestRevTime, CalcNinf, GetLongRevTime, SelectBestTime and RevTimesComplete read,
 * extend or merge filled RevTimeDef objects. They rank fits by correlation coefficient, which is
 * negative for a falling curve.
 */
using System;
using System.Runtime.InteropServices;

namespace IxvoRix
{
    public class RevTime
    {
        /// <summary>
        /// Takes T20 or T30, whichever has the larger correlation magnitude (T30 on a tie), and
        /// then T10 unless that choice beats Corr10 in magnitude. Example: Corr10 −0.995, Corr20
        /// −0.98 and Corr30 −0.99 give T30 first, then T10, because 0.99 is not above 0.995. A
        /// result at or below zero is returned as it is when neither EDT nor TX lies in range.
        /// </summary>
        public static unsafe double GetBestRevTime(RevTimeDef RevTime)
        {
            double temp;
            float rev;

            float corr20 = RevTime.Corr20;
            double abs20 = Math.Abs(corr20);

            float corr30 = RevTime.Corr30;
            double abs30 = Math.Abs(corr30);

            if (abs20 > abs30)
            {
                rev = RevTime.T20;
            }
            else
            {
                rev = RevTime.T30;
            }

            temp = rev;

            if (abs20 > abs30)
            {
                rev = corr20;
            }
            else
            {
                rev = corr30;
            }

            if (Math.Abs(rev) > Math.Abs(RevTime.Corr10))
            {
                temp = temp;
            }
            else
            {
                temp = RevTime.T10;
            }

            rev = (float)temp;

            if (temp <= 0.0 || temp > 1000.0)
            {
                double edt = RevTime.EDT;

                if (edt > 0.0f && edt < 1000.0)
                {
                    rev = (float)edt;
                }
            }

            // This tests rev, which may already hold EDT, so TX is tried only when EDT did not
            // bring the value into (0, 1000).
            if (rev <= 0.0 || rev > 1000.0)
            {
                double tx = RevTime.TX;

                if (tx > 0.0f && tx < 1000.0)
                {
                    rev = (float)tx;
                }

                if (rev > 1000.0)
                {
                    rev = 1000.0f;
                }
            }
            return rev;
        }

        /// <summary>
        /// Least-squares line through (i, pData[i]) for Start ≤ i ≤ Stop, skipping points at or
        /// below −1000, the floor that Lg and Calc use. rc gets the slope, offset the value at i =
        /// 0 and cc Pearson's correlation. Example: 0, −1, −2 at i = 0..2 give a = 6, b = −6, rc =
        /// −1, offset 0 and cc = −6/√36 = −1. The result is 0, or −1 for an empty range or a
        /// degenerate fit.
        /// </summary>
        public static unsafe short CalcSlope(double* pData,
                                                int Start,
                                                int Stop,
                                                double* rc,
                                                double* offset,
                                                double* cc)
        {
            double temp;
            int i, i_helper;
            double x, y, n, z, w, v;
            short ret = 0;


            *offset = 0.0;
            *cc = 0.0;
            *rc = 0.0;

            if (Start >= Stop)
            {
                ret = -1;
            }
            else
            {
                // z sums i, x sums y, n sums i², w sums i·y and v sums y²; i_helper counts the
                // points kept.
                z = 0.0;
                x = 0.0;
                w = 0.0;
                v = 0.0;

                n = 0;
                i_helper = 0;

                for (i = Start; i <= Stop; i++)
                {
                    temp = i;
                    y = pData[i];

                    if (y > -1000.0)
                    {
                        z = temp + z;
                        x = y + x;

                        n = temp * temp + n;
                        w = y * temp + w;
                        v = y * y + v;

                        i_helper++;
                    }
                }

                double n_double;

                n_double = i_helper;

                double a;

                a = n_double * n - z * z;

                double b;

                b = n_double * w - x * z;

                // a is N·Σi² − (Σi)², which is zero with fewer than two points kept; rc then gets
                // float's maximum and offset 0.
                if (a < 1.0E-20)
                {
                    *rc = 3.4028234663852886E+38;
                    *offset = 0.0;
                    ret = -1;
                }
                else
                {
                    double rcValue;

                    rcValue = b / a;
                    *rc = rcValue;

                    int divisor;

                    if (i_helper <= 1)
                    {
                        divisor = 1;
                    }
                    else
                    {
                        divisor = i_helper;
                    }

                    *offset = (x - rcValue * z) / divisor;
                }

                // a becomes the product of both spreads, so y values that do not vary leave cc at
                // −10, outside −1..1, and return −1.
                a = (n_double * v - x * x) * a;

                if (a < 1.0E-20)
                {
                    *cc = -10.0;
                    ret = -1;
                }
                else
                {
                    *cc = b / Math.Sqrt(a);
                }
            }

            return ret;
        }

        /// <summary>
        /// Ninf is the sample count in which the decay falls |INR| dB at the best time: |INR|·T/60
        /// seconds times the rate, capped at SampleCount − 1. Example: INR 45 dB, T 1.2 s and 48000
        /// Hz give 0.9 s, so 43200 samples. A negative best time sets Ninf to the whole file and
        /// clears ValidN.
        /// </summary>
        public static unsafe void CalcNinf(AudioFile af, RevTimeDef RevTime)
        {
            int ninf;
            double bestrev;

            bestrev = GetBestRevTime(RevTime);

            if (bestrev < 0.0)
            {
                // kein Reverb-Time gemessen
                RevTime.Ninf = af.SampleCount;
                RevTime.ValidN = 0;
            }
            else
            {
                double helper;

                helper = Math.Abs(RevTime.INR) * bestrev / 60.0;

                if ((int)(af.SampleRate * helper) < af.SampleCount - 1)
                {
                    ninf = (int)(af.SampleRate * helper);
                }
                else
                {
                    ninf = af.SampleCount - 1;
                }

                RevTime.Ninf = ninf;
                RevTime.ValidN = 1;
            }
        }

        /// <summary>
        /// Walks EDT, T10, T20 and T30 in that order. Each is taken only if it exceeds the value
        /// kept so far and its correlation is below limit; otherwise the previous value carries on.
        /// Example: EDT 1.0, T10 0.9, T20 1.1 and a T30 whose correlation is above limit give 1.0,
        /// 1.0, 1.1 and return 1.1. With no acceptable EDT the chain starts from 0.
        /// </summary>
        private static double GetLongRevTime(RevTimeDef RevTime, float limit)
        {
            double edt, t10, t20, t30;

            float edt_temp = RevTime.EDT;

            if (edt_temp > 0.0f && RevTime.CorrEDT < limit)
            {
                edt = edt_temp;
            }
            else
            {
                edt = 0;
            }

            float t10_temp = RevTime.T10;

            if (t10_temp > edt && RevTime.Corr10 < limit)
            {
                t10 = t10_temp;
            }
            else
            {
                t10 = edt;
            }

            float t20_temp = RevTime.T20;

            if (t20_temp > t10 && RevTime.Corr20 < limit)
            {
                t20 = t20_temp;
            }
            else
            {
                t20 = t10;
            }

            float t30_temp = RevTime.T30;

            if (t30_temp > t20 && RevTime.Corr30 < limit)
            {
                t30 = t30_temp;
            }
            else
            {
                t30 = t20;
            }

            return t30;
        }

        /// <summary>
        /// For each of six measures, copies value, correlation, valid flag and the Method, Xs and
        /// Ys slot from RevTime2 when RevTime1's measure is invalid. It also copies when RevTime1's
        /// correlation is above limit, RevTime2's is valid and RevTime2's is better by more than
        /// delta. Example: with limit −0.98 and delta 0.005, −0.95 is replaced by a valid −0.99 but
        /// not by −0.952. An invalid measure is replaced even when RevTime2's is invalid too.
        /// </summary>
        private static unsafe void SelectBestTime(RevTimeDef RevTime1,
                                                    RevTimeDef RevTime2,
                                                    float limit,
                                                    float delta)
        {
            float edt_temp = RevTime1.CorrEDT;

            if (((edt_temp > limit
                        && edt_temp > (double)RevTime2.CorrEDT + delta
                        && RevTime2.ValidEDT != 0)
                    || RevTime1.ValidEDT == 0))
            {
                RevTime1.CorrEDT = RevTime2.CorrEDT;
                RevTime1.EDT = RevTime2.EDT;
                RevTime1.ValidEDT = RevTime2.ValidEDT;

                RevTime1.Method[(int)EdcFitType.EdcFitEDT] = RevTime2.Method[(int)EdcFitType.EdcFitEDT];
                RevTime1.Xs[(int)EdcFitType.EdcFitEDT] = RevTime2.Xs[(int)EdcFitType.EdcFitEDT];
                RevTime1.Ys[(int)EdcFitType.EdcFitEDT] = RevTime2.Ys[(int)EdcFitType.EdcFitEDT];

                // ValidN is ORed in each branch, so it stays set once either side had it.
                RevTime1.ValidN = (short)(RevTime1.ValidN | RevTime2.ValidN);
            }

            float t10_temp = RevTime1.Corr10;

            if (((t10_temp > limit
                        && t10_temp > (double)RevTime2.Corr10 + delta
                        && RevTime2.Valid10 != 0)
                    || RevTime1.Valid10 == 0))
            {
                RevTime1.Corr10 = RevTime2.Corr10;
                RevTime1.T10 = RevTime2.T10;
                RevTime1.Valid10 = RevTime2.Valid10;

                RevTime1.Method[(int)EdcFitType.EdcFit10dB] = RevTime2.Method[(int)EdcFitType.EdcFit10dB];
                RevTime1.Xs[(int)EdcFitType.EdcFit10dB] = RevTime2.Xs[(int)EdcFitType.EdcFit10dB];
                RevTime1.Ys[(int)EdcFitType.EdcFit10dB] = RevTime2.Ys[(int)EdcFitType.EdcFit10dB];

                RevTime1.ValidN = (short)(RevTime1.ValidN | RevTime2.ValidN);
            }

            float t20_temp = RevTime1.Corr20;

            if (((t20_temp > limit
                        && t20_temp > (double)RevTime2.Corr20 + delta
                        && RevTime2.Valid20 != 0)
                    || RevTime1.Valid20 == 0))
            {
                RevTime1.Corr20 = RevTime2.Corr20;
                RevTime1.T20 = RevTime2.T20;
                RevTime1.Valid20 = RevTime2.Valid20;

                RevTime1.Method[(int)EdcFitType.EdcFit20dB] = RevTime2.Method[(int)EdcFitType.EdcFit20dB];
                RevTime1.Xs[(int)EdcFitType.EdcFit20dB] = RevTime2.Xs[(int)EdcFitType.EdcFit20dB];
                RevTime1.Ys[(int)EdcFitType.EdcFit20dB] = RevTime2.Ys[(int)EdcFitType.EdcFit20dB];

                RevTime1.ValidN = (short)(RevTime1.ValidN | RevTime2.ValidN);
            }

            float t30_temp = RevTime1.Corr30;

            if (((t30_temp > limit
                        && t30_temp > (double)RevTime2.Corr30 + delta
                        && RevTime2.Valid30 != 0)
                    || RevTime1.Valid30 == 0))
            {
                RevTime1.Corr30 = RevTime2.Corr30;
                RevTime1.T30 = RevTime2.T30;
                RevTime1.Valid30 = RevTime2.Valid30;

                RevTime1.Method[(int)EdcFitType.EdcFit30dB] = RevTime2.Method[(int)EdcFitType.EdcFit30dB];
                RevTime1.Xs[(int)EdcFitType.EdcFit30dB] = RevTime2.Xs[(int)EdcFitType.EdcFit30dB];
                RevTime1.Ys[(int)EdcFitType.EdcFit30dB] = RevTime2.Ys[(int)EdcFitType.EdcFit30dB];

                RevTime1.ValidN = (short)(RevTime1.ValidN | RevTime2.ValidN);
            }

            float tx_temp = RevTime1.CorrX;

            if (((tx_temp > limit
                        && tx_temp > (double)RevTime2.CorrX + delta
                        && RevTime2.ValidX != 0)
                    || RevTime1.ValidX == 0))
            {
                RevTime1.CorrX = RevTime2.CorrX;
                RevTime1.TX = RevTime2.TX;
                RevTime1.ValidX = RevTime2.ValidX;

                RevTime1.Method[(int)EdcFitType.EdcFitX] = RevTime2.Method[(int)EdcFitType.EdcFitX];
                RevTime1.Xs[(int)EdcFitType.EdcFitX] = RevTime2.Xs[(int)EdcFitType.EdcFitX];
                RevTime1.Ys[(int)EdcFitType.EdcFitX] = RevTime2.Ys[(int)EdcFitType.EdcFitX];

                RevTime1.ValidN = (short)(RevTime1.ValidN | RevTime2.ValidN);
            }

            float txy_temp = RevTime1.CorrXY;

            if (((txy_temp > limit
                        && txy_temp > (double)RevTime2.CorrXY + delta
                        && RevTime2.ValidXY != 0)
                    || RevTime1.ValidXY == 0))
            {
                RevTime1.CorrXY = RevTime2.CorrXY;
                RevTime1.TXY = RevTime2.TXY;
                RevTime1.ValidXY = RevTime2.ValidXY;

                RevTime1.Method[(int)EdcFitType.EdcFitXY] = RevTime2.Method[(int)EdcFitType.EdcFitXY];
                RevTime1.Xs[(int)EdcFitType.EdcFitXY] = RevTime2.Xs[(int)EdcFitType.EdcFitXY];
                RevTime1.Ys[(int)EdcFitType.EdcFitXY] = RevTime2.Ys[(int)EdcFitType.EdcFitXY];

                RevTime1.ValidN = (short)(RevTime1.ValidN | RevTime2.ValidN);
            }
        }

        /// <summary>
        /// True only when all seven valid flags are set and all six correlations are below minCC.
        /// The result is marshaled as a one-byte bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private static bool RevTimesComplete(RevTimeDef RevTime, float minCC)
        {
            if ((RevTime.Valid10 != 0
                        && RevTime.Valid20 != 0
                        && RevTime.Valid30 != 0
                        && RevTime.ValidEDT != 0
                        && RevTime.ValidX != 0
                        && RevTime.ValidXY != 0
                        && RevTime.ValidN != 0)
                    && (RevTime.CorrEDT < minCC
                        && RevTime.Corr10 < minCC
                        && RevTime.Corr20 < minCC
                        && RevTime.Corr30 < minCC
                        && RevTime.CorrX < minCC
                        && RevTime.CorrXY < minCC))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True only when the cut-sweep setting is nonzero and the stimulus is one of the eight
        /// listed sweep variants; LSWEEP types and all other stimuli give false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private static bool CutSignal(AudioFile af)
        {
            if (Module1.GetSetting(Setting.enskCutSweep) != 0)
            {
                switch (af.Stimulus)
                {
                    case AudioFile.StimulusType.STIM_INT_ESWEEP:
                    case AudioFile.StimulusType.STIM_EXT_ESWEEP:
                    case AudioFile.StimulusType.STIM_INT_ESWP_AUDIO:
                    case AudioFile.StimulusType.STIM_EXT_ESWP_AUDIO:
                    case AudioFile.StimulusType.STIM_INT_ESWP_RA:
                    case AudioFile.StimulusType.STIM_EXT_ESWP_RA:
                    case AudioFile.StimulusType.STIM_INT_ESWP_SCALE:
                    case AudioFile.StimulusType.STIM_EXT_ESWP_SCALE:
                        return true;
                    default:
                        return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Error number of a response too short to evaluate (E_FILE_TOO_SHORT of the program's
        /// error list); E_NOK when no decay stands above the noise.
        /// </summary>
        private const short E_NOK = 1;
        private const short E_FILE_TOO_SHORT = 9;

        /// <summary>
        /// Reverberation times of a channel in a band after ISO 3382-1, 5.3.3 c: the squared
        /// response is integrated backwards from the point where its decay meets the noise
        /// (Lundeby's iteration), plus, with the NoiseCompensation setting, the energy the decay
        /// would still have had beyond that point. Fills EDT, T10, T20, T30, Tx (5 to 5 + DecayX dB) and Txy (XYStart to XYEnd dB),
        /// their correlations, the noise figures and Ninf. A response of fewer than 100 ms after
        /// its onset gives E_FILE_TOO_SHORT.
        /// </summary>
        public static short CalcRT(short channel, AudioFile af, FilterId band, RevTimeDef rt)
        {
            return Calc(channel, af, band, rt, false);
        }

        /// <summary>
        /// As CalcRT, after ISO 3382-1, 5.3.3 b: the mean noise energy is subtracted from every
        /// squared sample and the whole response is integrated backwards.
        /// </summary>
        public static short CalcRT2(short channel, AudioFile af, FilterId band, RevTimeDef rt)
        {
            return Calc(channel, af, band, rt, true);
        }

        /// <summary>
        /// subtractNoise chooses between subtracting noise per sample over the whole response and
        /// stopping the integral at Ninf with an optional tail term. Valid flags are cleared first,
        /// so every early return leaves all results marked invalid.
        /// </summary>
        private static unsafe short Calc(short channel, AudioFile af, FilterId band, RevTimeDef rt, bool subtractNoise)
        {
            rt.ClearValid();
            rt.CalcFlag = 1;
            double[] x = Iso3382.BandData(af, channel, band);
            int start = Iso3382.CalcIRStartISO(channel, af);
            int fs = af.SampleRate;
            // A block is fs/100 samples, at least one. At 48000 Hz that is 480 samples, so fewer
            // than 4800 samples after the onset give E_FILE_TOO_SHORT.
            int block = Math.Max(1, fs / 100);
            int blocks = (x.Length - start) / block;
            if (blocks < 10)
                return E_FILE_TOO_SHORT;

            // Lundeby: 10 ms block levels, noise from the last tenth, a line through the decay
            // down to 10 dB above the noise, the crossing of line and noise; then the noise again
            // from 10 dB of decay past the crossing, while that leaves a tenth of the response.
            double[] level = new double[blocks];
            for (int b = 0; b < blocks; b++)
                level[b] = Lg(Iso3382.Energy(x, start + b * block, start + (b + 1) * block) / block);
            // The first noise window is the last tenth of the whole blocks after the onset, and it
            // runs to the end of x, including any partial block.
            int noiseFrom = start + blocks * block * 9 / 10;
            double noise = 0.0, rc = 0.0, offset = 0.0, cc = 0.0, cross = blocks;
            for (int pass = 0; pass < 5; pass++)
            {
                noise = Iso3382.Energy(x, noiseFrom, x.Length) / Math.Max(1, x.Length - noiseFrom);
                double noiseDb = Lg(noise);
                int last = 0;
                // last ends the first run of blocks more than 10 dB above the noise, counted from
                // block 0, which is always included. A later block rising above the margin again
                // is not reached.
                while (last + 1 < blocks && level[last + 1] > noiseDb + 10.0)
                    last++;
                // A run of one block makes Start equal Stop, which CalcSlope rejects, and a flat
                // or rising line has no decay; both return E_NOK.
                fixed (double* pLevel = level)
                    if (CalcSlope(pLevel, 0, last, &rc, &offset, &cc) != 0 || rc >= 0.0)
                        return E_NOK;
                // rc is in dB per block, so cross is the block where the line meets the noise,
                // capped at the block count. Example: offset −3 dB, rc −0.5 and noise −63 dB give
                // block 120. The next window starts 20 blocks later, where the line lies 10 dB
                // below the noise.
                cross = Math.Min(blocks, (noiseDb - offset) / rc);
                int next = start + (int)((cross - 10.0 / rc) * block);
                // The loop goes on only while the window moves earlier and leaves at least a tenth
                // of the blocked length, for at most five passes.
                if (next >= noiseFrom || x.Length - next < blocks * block / 10)
                    break;
                noiseFrom = next;
            }

            double perSample = rc / block;
            rt.Noise = (float)Lg(noise);
            // INR is the line's level at the onset above the noise, and Fit compares it with each
            // range's lower end.
            rt.INR = (float)(offset - Lg(noise));
            rt.PNR = (float)(Lg(Peak(x)) - Lg(noise));
            // Ninf counts samples from the onset: the crossing in blocks times the block size,
            // kept between 1 and the samples left after start.
            rt.Ninf = Math.Max(1, Math.Min(x.Length - start - 1, (int)(cross * block)));
            rt.SNR = (float)(Lg(Iso3382.Energy(x, start, start + rt.Ninf) / rt.Ninf) - Lg(noise));
            rt.ValidN = 1;

            // Backward integral (Schroeder) in dB re its value at the onset.
            int end = subtractNoise ? x.Length : start + rt.Ninf;
            // Without subtraction, and with setting 20 nonzero, tail is the energy the line would
            // add past the end, Σ noise·10^(perSample·k/10) ≈ −10·noise/(perSample·ln 10).
            // Example: noise 1e−6 at −0.001 dB per sample gives about 4.3e−3.
            double tail = subtractNoise || Module1.GetSetting(20) == 0f ? 0.0 : -noise * 10.0 / (perSample * Math.Log(10.0));
            double[] edc = new double[end];
            double sum = tail;
            for (int n = end - 1; n >= start; n--)
            {
                sum += x[n] * x[n] - (subtractNoise ? noise : 0.0);
                edc[n] = sum;
            }
            // Values become dB relative to the onset sum, so edc[start] is 0 dB. Nonpositive sums,
            // which noise subtraction can produce near the end, and entries before start become
            // −1000, which CalcSlope skips.
            double top = edc[start];
            for (int n = 0; n < end; n++)
                edc[n] = n >= start && edc[n] > 0.0 && top > 0.0 ? 10.0 * Math.Log10(edc[n] / top) : -1000.0;

            // Each Fit that succeeds records 1 in its Method slot for the noise-subtracting
            // variant and 0 otherwise.
            short method = (short)(subtractNoise ? 1 : 0);
            Fit(edc, start, fs, 0f, 10f, rt, EdcFitType.EdcFitEDT, method, out rt.EDT, out rt.CorrEDT, out rt.ValidEDT);
            Fit(edc, start, fs, 5f, 15f, rt, EdcFitType.EdcFit10dB, method, out rt.T10, out rt.Corr10, out rt.Valid10);
            Fit(edc, start, fs, 5f, 25f, rt, EdcFitType.EdcFit20dB, method, out rt.T20, out rt.Corr20, out rt.Valid20);
            Fit(edc, start, fs, 5f, 35f, rt, EdcFitType.EdcFit30dB, method, out rt.T30, out rt.Corr30, out rt.Valid30);
            Fit(edc, start, fs, 5f, 5f + rt.DecayX, rt, EdcFitType.EdcFitX, method, out rt.TX, out rt.CorrX, out rt.ValidX);
            Fit(edc, start, fs, rt.XYStart, rt.XYEnd, rt, EdcFitType.EdcFitXY, method, out rt.TXY, out rt.CorrXY, out rt.ValidXY);
            return 0;
        }

        /// <summary>
        /// Line through the decay curve from -top to -bottom dB. The time is 60 dB over its slope;
        /// it counts as valid when the fit holds and the curve falls to -bottom while the noise
        /// lies at least 10 dB below that (ISO 3382-1, 5.3.3). Xs and Ys keep where the line
        /// passes -top dB, for drawing it.
        /// </summary>
        private static unsafe void Fit(double[] edc, int start, int fs, float top, float bottom, RevTimeDef rt, EdcFitType fit, short method, out float time, out float corr, out short valid)
        {
            time = 0f;
            corr = 0f;
            valid = 0;
            int n1 = start;
            // n1 is the first sample from the onset at or below −top dB, and n2 the first after it
            // at or below −bottom dB. For EDT, top 0 stops n1 at the onset, where the curve is 0
            // dB.
            while (n1 < edc.Length && edc[n1] > -top)
                n1++;
            int n2 = n1;
            while (n2 < edc.Length && edc[n2] > -bottom)
                n2++;
            // A curve that never falls to −bottom, or an empty range, leaves time, corr and valid
            // at zero and the slots untouched.
            if (n2 >= edc.Length || top >= bottom)
                return;
            double rc, offset, cc;
            fixed (double* p = edc)
                if (CalcSlope(p, n1, n2, &rc, &offset, &cc) != 0 || rc >= 0.0)
                    return;
            // rc is in dB per sample, so 60 dB take −60/rc samples. rc −0.001 at 48000 Hz gives
            // 1.25 s.
            time = (float)(-60.0 / (rc * fs));
            corr = (float)cc;
            // Example: T30, whose range ends at 35 dB, needs an INR of at least 45 dB to count as
            // valid.
            valid = (short)(rt.INR >= bottom + 10f ? 1 : 0);
            rt.Method[(int)fit] = method;
            // Xs is an index into edc counted from its first element, not from the onset; Ys keeps
            // top as a positive number.
            rt.Xs[(int)fit] = (int)((-top - offset) / rc);
            rt.Ys[(int)fit] = top;
        }

        /// <summary>
        /// −1000 is the floor for zero or negative energy, the value CalcSlope drops from fits.
        /// </summary>
        private static double Lg(double energy) => energy > 0.0 ? 10.0 * Math.Log10(energy) : -1000.0;

        /// <summary>
        /// Largest squared sample over the whole band signal, including samples before the onset; 0
        /// for an empty array.
        /// </summary>
        private static double Peak(double[] x)
        {
            double peak = 0.0;
            foreach (double v in x)
                peak = Math.Max(peak, v * v);
            return peak;
        }
    }
}
