/*
 * Writes test signals into Sequence buffers and shapes raw double buffers. Signals are pink MLS
 * from a native buffer, a ten-sample pulse, Mersenne noise, and linear or exponential sweeps with
 * per-stimulus frequency limits. Most generators scale samples by the sequence's GetScale value
 * and read setting 30 to decide whether odd channels get the negated signal. EchoStimulus loads
 * the wav files named by EchoConfig. Using a native Transformer built per call, it picks the echo
 * type and delay with the highest PNR against recorded data.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace IxvoRix {
	public partial class Mls
	{
		/// <summary>
		/// Generate Binaural Large Pink Mls signal
		/// </summary>
		public static Int16 GenerateBLPinkMLS(
			Sequence pSeq)	// Pointer to Sequence
            {
				return GeneratePinkMLS(pSeq, true);
            }

		/// <summary>
		/// Generate Binaural Large Short Pink Mls signal
		/// </summary>
		public static Int16 GeneratePinkMLS(
			Sequence pSeq,	// Pointer to Sequence
			[MarshalAs(UnmanagedType.U1)]
			bool bl = false)	// Large or Short
		{
			short n;
			short p;
			int i;	// index
			double sv;
			double v;
			unsafe
			{
				Int16 logn = pSeq.GetLogN();
				v = pSeq.GetScale();
				int pichigh;
				// With setting 30 set, p is a one-bit mask that negates odd channels, so 0.4 goes
				// to channel 0 as 0.4 and to channel 1 as -0.4. With it clear, all channels match.
				if (Module1.GetSetting(30) != 0) {
					pichigh = 1;
				} else {
					pichigh = 0;
				}
				p = (short)pichigh;
				// The native buffer must hold at least FrameCount values and is released by deleteArray
				// below, so no reference to it may outlive this method.
				double* pMLS = GetPinkMLS(logn, (int)pSeq.SampleRate, bl);
				i = 0;
				if (0 < pSeq.FrameCount)
				{
					Double* ptr = pMLS;
					// Frame-major: every channel of frame i takes the same native value before the
					// pointer moves one element on.
					do	// i loop
					{
						n = 0;
						if (0 < (int)pSeq.Channels)
						{
							do {	// n loop
								if (((short)n & p) != 0) {
									sv = -*ptr;
								} else {
									sv = *ptr;
								}
								pSeq.SetValue(n, i, sv * v);
								n = (short)(n + 1);
							} while (n < (int)pSeq.Channels);
						}
						++i;
						ptr += 8/8;
					} while (i < (int)pSeq.FrameCount);
				}
				Module1.deleteArray(pMLS);
			}
			return 0;
		}

		public static Int16 GenerateIBLPinkMLS(
			Sequence pSeq)	// Pointer to Sequence
			{
				return GenerateIPinkMLS(pSeq, true);
			}

		/// <summary>
		/// Requests the MLS one order lower (logn - 1) and writes it into the first half of each
		/// channel, zeroing the rest. FrameCount 8 gives signal in frames 0 to 3 and silence in 4
		/// to 7. A count of 9 gives 4 signal frames and 5 silent ones.
		/// </summary>
		public static Int16 GenerateIPinkMLS(
			Sequence pSeq,	// Pointer to Sequence
			[MarshalAs(UnmanagedType.U1)]
			bool bl)
		{
			int i;
			short n;
			short invert;
			int k;
			short p;
			unsafe
			{
				Int16 logn = (Int16)(pSeq.GetLogN() - 1);
				double v = pSeq.GetScale();
				int pichigh;
				if (Module1.GetSetting(30) != 0) {
					pichigh = 1;
				} else {
					pichigh = 0;
				}
				p = (short)pichigh;
				double* pMLS = GetPinkMLS(logn, (int)pSeq.SampleRate, bl);
				// Channel-major: each channel reads the native buffer from index 0, with its
				// inversion flag fixed for the whole channel.
				n = 0;
				if (0 < (int)pSeq.Channels)
				{
					do
					{
						i = 0;
						if (0 < (int)(pSeq.FrameCount / 2))
						{
							invert = (short)(n & p);
							do
							{
								double s;
								if (invert != 0)
								{
									s = -pMLS[i];
								}
								else
								{
									s = pMLS[i];
								}
								pSeq.SetValue((short)n, i, s * v);
								i++;
							}
							while (i < (int)(pSeq.FrameCount / 2));
						}
						k = (int)(pSeq.FrameCount / 2);
						if (k < (int)pSeq.FrameCount)
						{
							do
							{
								pSeq.SetValue((short)n, k, 0);
								k++;
							}
							while (k < (int)pSeq.FrameCount);
						}
						n++;
					}
					while (n < (int)pSeq.Channels);
				}
				Module1.deleteArray(pMLS);
			}
			return 0;
		}

		/// <summary>
		/// Peak-normalises in two passes. A peak of -2.5 scales every sample by 0.4 and becomes -1.
		/// An all-zero buffer leaves max at 0, so t is infinity and every sample becomes NaN.
		/// </summary>
		private static unsafe void NormalizeBuffer(Double* signal, int sampleCount)
		{
			Int32 i;
			Double max = 0;
			i = 0;
			if (0 < sampleCount)
			{
				do
				{
					Double dCalcMax;
					Double dAbsV = Math.Abs(signal[i]);
					if (dAbsV > max) {
						dCalcMax = dAbsV;
					} else {
						dCalcMax = max;
					}
					max = dCalcMax;
					i++;
				}
				while (i < sampleCount);
			}
			Double t = 1.0 / max;
			i = 0;
			if (0 < sampleCount)
			{
				do
				{
					signal[i] = signal[i] * t;
					i++;
				}
				while (i < sampleCount);
			}
		}

		private static unsafe void SoftClip(Double* signal, Int32 sampleCount, float cf)
		{
			Double v;
			Int32 k;
			Int32 j;
			Int32 i;
			Double max;

			Double sum2 = 0.0;
			max = 0.0;
			k = 0;
			if (0 < sampleCount)
			{
				do
				{
					Double dCalcAbs;
					Double dCalcMax;
					Double sample = signal[k];
					sum2 += sample * sample;
					dCalcAbs = Math.Abs(sample);
					if (max > dCalcAbs) {
						dCalcMax = max;
					} else {
						dCalcMax = dCalcAbs;
					}
					max = dCalcMax;
					k++;
				}
				while (k < sampleCount);
			}
			// Scales the buffer so its RMS sits cf dB below 1.0. With cf = 12 and RMS 0.05, t =
			// 1/(0.05·3.981) ≈ 5.02, so the RMS becomes about 0.251.
			Double t = 1.0 / (Math.Sqrt(sum2 / (Double)sampleCount) * Math.Pow(10.0, (Double)cf / 20.0));
			j = 0;
			if (0 < sampleCount)
			{
				do
				{
					signal[j] = signal[j] * t;
					j++;
				}
				while (j < sampleCount);
			}
			i = 0;
			if (0 < sampleCount)
			{
				do
				{
					v = signal[i];
					// Samples above 0.8 in magnitude become 0.8 + 0.2·tanh((|v| - 0.8)/0.2) with
					// their sign kept, which approaches but never reaches 1. So 1.0 becomes about
					// 0.952 and -1.0 about -0.952.
					if (Math.Abs(v) > 0.8)
					{
						if (v > 0.0) {
							v = Module1.tanh((v - 0.8) / 0.19999999999999996) * 0.19999999999999996 + 0.8;
						} else {
							v = -(Module1.tanh((0.0 - v - 0.8) / 0.19999999999999996) * 0.19999999999999996 + 0.8);
						}
					}
					signal[i] = v;
					i++;
				}
				while (i < sampleCount);
			}
		}

		/// <summary>
		/// Cubic 1.5x - 0.5x³ inside (-1, 1), clamped to ±1 outside. The cubic reaches 1 with zero
		/// slope at x = 1, so it joins the clamp smoothly. x = 0.5 gives 0.6875.
		/// </summary>
		private static Double Sigmoid(Double x)
		{
			Double result;
			if (Math.Abs(x) < 1.0)
			{
				result = (1.5 - x * 0.5 * x) * x;
			}
			else if (x > 0.0)
			{
				result = 1.0;
			}
			else
			{
				result = -1.0;
			}
			return result;
		}
	}

    public partial class Sweep {
		/// <summary>
		/// Writes start and stop frequencies through both pointers, which must be valid; every
		/// branch sets both. Ranges without a fixed top end at half the sample rate, 24000 for
		/// 48000. With r = 10^0.15 ≈ 1.413, widening L spans about 88.5 to 5650 and widening H
		/// starts near 223.
		/// </summary>
		public static unsafe void GetSweepLimits(AudioFile.StimulusType stimulus, Int32 sampleRate, Single* flo, Single* fhi) {
            switch (stimulus) {
            case AudioFile.StimulusType.STIM_INT_ESWEEP:
            case AudioFile.StimulusType.STIM_EXT_ESWEEP:
                *flo = 0.1f;
                *fhi = (float)sampleRate * 0.5f;
                break;

            case AudioFile.StimulusType.STIM_INT_ESWP_SCALE:
            case AudioFile.StimulusType.STIM_EXT_ESWP_SCALE:
                *flo = 20f;
                *fhi = 20000f;
                break;

            case AudioFile.StimulusType.STIM_INT_WIDENING_L:
            case AudioFile.StimulusType.STIM_EXT_WIDENING_L:
                {
				double r = Math.Pow(10.0, 0.15);
                *flo = (Single)(125.0 / r);
                *fhi = (Single)(r * 4000.0);
                break;
                }
            case AudioFile.StimulusType.STIM_INT_WIDENING_H:
            case AudioFile.StimulusType.STIM_EXT_WIDENING_H:
			{
				double r = Math.Pow(10.0, 0.15);
				*flo = (Single)(315.0 / r);
				*fhi = (float)sampleRate * 0.5f;
				break;
			}
		default:
                *flo = 0f;
                *fhi = (float)sampleRate * 0.5f;
                break;
            }
        }
        /// <summary>
        /// Calls GetSweepLimits first, then overrides three families with r = 10^0.05 ≈ 1.122.
        /// Scale becomes about 14.3 to 28050 and widening L about 71.3 to 7069. Widening H replaces
        /// only flo (about 222.8), so it keeps fhi from the first call.
        /// </summary>
        public static unsafe void GetSweepLimits2(AudioFile.StimulusType stimulus, Int32 sampleRate, Single* flo, Single* fhi) {
            GetSweepLimits(stimulus, sampleRate, flo, fhi);
			switch (stimulus)	{
			case AudioFile.StimulusType.STIM_INT_ESWP_SCALE:
			case AudioFile.StimulusType.STIM_EXT_ESWP_SCALE:
			{
				Double r = Math.Pow(10.0, 0.05);
				*flo = (Single)(16.0 / r);
				*fhi = (Single)(r * 25000.0);
				break;
			}
			case AudioFile.StimulusType.STIM_INT_WIDENING_L:
			case AudioFile.StimulusType.STIM_EXT_WIDENING_L:
			{
				Double r = Math.Pow(10.0, 0.05);
				*flo = (Single)(80.0 / r);
				*fhi = (Single)(r * 6300.0);
				break;
			}
			case AudioFile.StimulusType.STIM_INT_WIDENING_H:
			case AudioFile.StimulusType.STIM_EXT_WIDENING_H:
			{
				Double r = Math.Pow(10.0, 0.05);
				*flo = (Single)(250.0 / r);
				break;
			}
			}
        }
		/// <summary>
		/// Sweep must hold N doubles: a linear sweep over sLength samples, then zeros. The default
		/// range is 0.1 to Fs/2. With setting 15 set, settings 16 and 17 give the range, the top
		/// scaled by Fs/48000, so 20000 becomes 40000 at Fs 96000.
		/// </summary>
		private static unsafe void ConstructLSweep(Double* Sweep, UInt32 N, double Fs)
		{
			UInt32 i;
			Double f;
			UInt32 sLength;
			UInt32 j;

			Double funcF = 0.1;
			f = Fs * 0.5;
			if (Module1.GetSetting(15) != 0)
			{
				funcF = Module1.GetSetting(16);
				f = Module1.GetSetting(17) * (Fs / 48000);
			}
			// Uses the exponential-sweep type, so the same guard trimming as in ConstructESweep
			// applies.
			sLength = GetStimulusLength(AudioFile.StimulusType.STIM_INT_ESWEEP, (Int32)N, (Int32)Fs);
			Double len = sLength;
			Double periods = len * f / Fs;
			// Raises f until len·f/Fs is the next whole number. With len 1000, Fs 48000 and f
			// 1000, periods is 20.833, so f gains 8 and becomes 1008, giving exactly 21. A whole
			// value still gains Fs/len.
			f = (1.0 - (periods - Math.Floor(periods))) * Fs / len + f;
			i = 0;
			if (0 < sLength)
			{
				Double Rate = f - funcF;
				do
				{
					Double time;
					time = i;
					// Phase is π·(Rate·i²/(len·Fs) + funcF·i/Fs), growing with the square of the
					// sample index.
					Sweep[i] = Math.Sin((time * Rate / len + funcF) * 3.1415926535897922 * (time / Fs));
					i++;
				}
				while (i < sLength);
			}
			j = sLength;
			if (sLength < N)
			{
				do
				{
					Sweep[j] = 0;
					j++;
				}
				while (j < N);
			}
		}
	
		/// <summary>
		/// Computes sin(Rate·(e^(t/d·L) - 1)) with L = ln(maxFreq/minFreq), d the sweep seconds and
		/// Rate = d·w1/L, then zero-fills up to N. minFreq must be positive because w1 divides. For
		/// example, 20 to 20000 gives L = ln(1000) ≈ 6.908.
		/// </summary>
		private static unsafe void ConstructESweep(Double* Sweep, UInt32 N, Double Fs, Single minFreq, Single maxFreq)
		{
			UInt32 i;
			UInt32 sLength = GetStimulusLength(AudioFile.StimulusType.STIM_INT_ESWEEP, (Int32)N, (Int32)Fs);
			UInt32 j;
			Double d, logCorrVal;
			Double w1 = minFreq * 2.0 * 3.1415926535897922;
			// Compute the log of the constant to appear in the exponential.
			// It can be worked out considering that we want to span a fre-
			// quency range from minFreq to maxFreq, that is, we want to have:
			//				(w2/w1)^t = e^[ (t/T) log (w2/w1) ]
			// where:
			//				w1 = 2 * pi * minFreq
			//				w2 = 2 * pi * maxFreq
			// and T is the duration of the sweep (in seconds).
			// Also note that:	t = i / Fs, where 0 <= i < N

			logCorrVal = Math.Log(maxFreq * 2.0 * 3.1415926535897922 / w1);
			d = (Double)sLength / Fs;
			i = 0;
			if (0 < sLength)
			{
				Double Rate = d * w1 / logCorrVal;
				do
				{
					Sweep[i] = Math.Sin((Math.Exp((Double)i / Fs / d * logCorrVal) - 1.0) * Rate);
					i++;
				}
				while (i < sLength);
			}
			j = sLength;
			if (sLength < N)
			{
				do
				{
					Sweep[j] = 0;
					j++;
				}
				while (j < N);
			}
		}
		/// <summary>
		/// Only sweep types are trimmed: one lasting at least setting 18 seconds loses setting 19
		/// seconds of samples, which the sweep builders zero. With settings 1 and 0.5, 96000
		/// samples at 48000 become 96000 - 24000 = 72000.
		/// </summary>
		private static UInt32 GetStimulusLength(AudioFile.StimulusType Stimulus, Int32 SampleCount, Int32 SampleRate)
		{
			switch (Stimulus)
			{
			case AudioFile.StimulusType.STIM_INT_ESWEEP:
			case AudioFile.StimulusType.STIM_EXT_ESWEEP:
			case AudioFile.StimulusType.STIM_INT_LSWEEP:
			case AudioFile.StimulusType.STIM_EXT_LSWEEP:

			case AudioFile.StimulusType.STIM_INT_ESWP_AUDIO:
			case AudioFile.StimulusType.STIM_EXT_ESWP_AUDIO:
			case AudioFile.StimulusType.STIM_INT_ESWP_RA:
			case AudioFile.StimulusType.STIM_EXT_ESWP_RA:
			case AudioFile.StimulusType.STIM_INT_ESWP_SCALE:
			case AudioFile.StimulusType.STIM_EXT_ESWP_SCALE:
			{
				Single Rate = SampleRate;
				if ((Single)SampleCount / (Double)Rate >= (Double)Module1.GetSetting(18))
				{
					Single guard = Module1.GetSetting(19);
					return (UInt32)SampleCount - (UInt32)((Double)guard * (Double)Rate);
				}
				break;
			}
			}
			return (UInt32)SampleCount;
		}
	}

	public class Impuls
	{
        /// <summary>
        /// Writes ±ampScale to frames 0 to 9 of every channel, negated on odd channels when setting
        /// 30 is set, and zeros up to 2^logN - 1. If 2^logN is 10 or less, indexes wrap: logN 3
        /// rewrites frames 8 and 9 onto 0 and 1, skips the zero loop, and leaves every frame
        /// pulsed.
        /// </summary>
        public static Int16 GenerateImpuls(Sequence pSeq)
			{
			short n;
			short k;
			int sv;
			unsafe
			{
				Int16 logN = (Int16)pSeq.GetLogN();
				double ampScale = pSeq.GetScale();
				UInt32 itermax = 1U << logN;
				int pichigh;
				if (Module1.GetSetting(30) != 0)
				{
					pichigh = 1;
				}
				else
				{
					pichigh = 0;
				}
				short b = (short)pichigh;
				UInt32 u32n = 0;
				do
				{
					n = 0;
					if (0 < (int)pSeq.Channels)
					{
						UInt32 u32k = u32n % itermax;
						do
						{
							int sign = -1;
							if (((short)n & b) == 0)
							{
								sign = -sign;
							}
							sv = sign;
							pSeq.SetValue(n, (Int32)u32k, (Double)sv * ampScale);
							n = (short)(n + (short)1);
						}
						while (n < (int)pSeq.Channels);
					}
					u32n += 1U;
				}
				while (u32n < 10U);
				UInt32 u32m = 10U;
				if (10U < itermax)
				{
					do
					{
						k = 0;
						if (0 < (int)pSeq.Channels)
						{
							UInt32 u32j = u32m % itermax;
							do
							{
								pSeq.SetValue(k, (Int32)u32j, 0);
								k = (short)(k + (short)1);
							}
							while (k < (int)pSeq.Channels);
						}
						u32m += 1U;
					}
					while (u32m < itermax);
				}
			}
			return 0;
		}

        /// <summary>
        /// Fills frames 0 to 2^logN - 1 from a native Mersenne generator seeded with _time64(null),
        /// so an equal seed repeats the noise. Each frame takes one draw mapped through ·2 - 1
        /// (0.25 becomes -0.5), shared by all channels and negated on odd channels when setting 30
        /// is set.
        /// </summary>
        public static unsafe Int16 GenerateMersenneNoise(Sequence pSeq)
		{
			short n;
			UInt32 u32k;
			Mersenne* pMerse;
			Mersenne* mersenne;
			UInt32 itermax;
			Int32 sv;
			UInt32 u32k1;
			Double rnd;
			Int64 now;
			Int16 b;
			Double ampScale;
			unsafe
			{
				Int16 logN = pSeq.GetLogN();
				ampScale = pSeq.GetScale();
				itermax = (UInt32)1U << logN;
				int pichigh;
				if (Module1.GetSetting(30) != 0) {
					pichigh = 1;
				} else {
					pichigh = 0;
				}
				b = (short)pichigh;
				// 2504 bytes for the native generator state; if allocation fails the pointer is
				// null and is still passed on to Mersenne_random.
				pMerse = (Mersenne*)Module1.@new(2504U);
				// If Mersenne_Construct throws, success stays false and the raw block is freed
				// before the exception propagates. Otherwise mersenne owns it until the delete
				// after the loop.
				bool success = false;
				try
				{
					if (pMerse == null)
					{
						mersenne = default(Mersenne*);
						success = true;
					}
					else
					{
						now = Module1._time64(null);
						mersenne = Module1.Mersenne_Construct(pMerse, (UInt32)now);
						success = true;
					}
				}
				finally
				{
					if (!success)
					{
						Module1.delete(pMerse);
					}
				}
				u32k1 = 0;
				if (0 < itermax)
				{
					do
					{
						rnd = Module1.Mersenne_random(mersenne) * 2 - 1;
						n = 0;
						if (0 < (int)pSeq.Channels)
						{
							u32k = u32k1 % itermax;
							do
							{
								int sign = -1;
								if (((short)n & b) == 0)
								{
									sign = -sign;
								}
								sv = sign;
								pSeq.SetValue(n, (Int32)u32k, sv * ampScale * rnd);
								n = (short)(n + (short)1);
							} while (n < (int)pSeq.Channels);
						}
						u32k1 += 1U;
					} while (u32k1 < itermax);
				}
				Module1.delete(mersenne);
			}
			return 0;

		}
	}

    public partial class EchoStimulus {
        public EchoStimulus() {
            _type = AudioFile.EchoType.none;
        }
        public AudioFile.EchoType Type {
            get { return _type; }
            private set { _type = value; }
        }
        public int Delay {
            get { return _delay; }
            private set { _delay = value; }
        }
        public double SignalEnergy {
            get { return _ergSignal; }
            private set { _ergSignal = value; }
        }
        public double NoiseEnergy {
            get { return _ergNoise; }
            private set { _ergNoise = value; }
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsIntermittent(AudioFile.EchoType type) {
            switch (type) {
                case AudioFile.EchoType.interlow:
                case AudioFile.EchoType.interhigh:
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// A 12-byte Transformer lives in _tr for the scan and is destroyed afterwards. Each
        /// non-none type whose wav loads is scored, and Type and Delay keep the one with the
        /// highest PNR. If no PNR exceeds 0, the result is 350 and both keep their old values.
        /// Otherwise ret is the status of the last stimulus scored, not necessarily the winner.
        /// </summary>
        public unsafe Int16 Identify(Double* pData, int length) {
            Int16 ret = 0;
            Double maxPnr = 0;
            Transformer* pTr = (Transformer*)Module1.@new(12U);
            Transformer* created;
            bool success = false;
            try {
                if (pTr != null) {
                    created = Module1.TransformerConstruct(pTr);
                } else {
                    created = null;
                }
                success = true;
            } finally {
                if (!success) {
                    Module1.delete(pTr);
                }
            }
            _tr = created;

            foreach (AudioFile.EchoType it in Enum.GetValues(typeof(AudioFile.EchoType))) {
                AudioFile.EchoType t = (AudioFile.EchoType)it;
                if (t != AudioFile.EchoType.none) {
                    using (Sequence seq = GetStimulus(t)) {
                        if (seq != null) {
                            var tuple = CalculatePnr(seq, pData, length, (Int16)t);
                            ret = tuple.Item1;
                            var pnr = tuple.Item3;
                            if (pnr > maxPnr) {
                                Type = t;
                                Delay = tuple.Item2;
                                maxPnr = pnr;
                            }
                        }
                    }
                }
            }
            if (maxPnr <= 0) ret = 350;
            Transformer* tr = _tr;
            if (tr != null) {
                Module1.TransformerDestruct(tr);
                Module1.delete(tr);
            }
            return ret;
        }
        /// <summary>
        /// Generates the stimulus into a one-channel buffer of seqLength frames, matches it against
        /// pData, and stores only Delay. The PNR is dropped and CalculatePnr's status is returned.
        /// </summary>
        public unsafe Int16 FindDelay(Double* pData, AudioFile.StimulusType stimulus, [MarshalAs(UnmanagedType.U1)]bool intermittent, int seqLength, int sampleRate) {
            Int16 ret;
            Transformer* pTr = (Transformer*)Module1.@new(12U);
            Transformer* created;
            bool success = false;
            try {
                if (pTr != null) {
                    created = Module1.TransformerConstruct(pTr);
                } else {
                    created = null;
                }
                success = true;
            } finally {
                if (!success) {
                    Module1.delete(pTr);
                }
            }
            _tr = created;

            using (Sequence seq = new Sequence(FormatType.FORMAT_F64, 1, seqLength, sampleRate)) {
                if (seq != null) {
                    using (StimulusPlayer player = new StimulusPlayer(null)) {
                        player.GenerateStimulus(stimulus, intermittent, seq);
                    }
                    var tuple = CalculatePnr(seq, pData, seqLength, 0);
                    ret = tuple.Item1;
                    Delay = tuple.Item2;
                } else {
                    ret = 100;
                }
            }
            Transformer* tr = _tr;
            if (tr != null) {
                Module1.TransformerDestruct(tr);
                Module1.delete(tr);
            }
            return ret;
        }
        /// <summary>
        /// Tiles the interlow wav over all frames via frame % its frame count, scaled by volume and
        /// the sequence scale. The file needs at least one frame, or the modulo divides by zero.
        /// Returns 351 when the path is empty or loading fails.
        /// </summary>
        public static Int16 GetStimulus(Single volume, Sequence pSeq) {
            Sequence lowStim = new Sequence(FormatType.FORMAT_F64, 1);
            if (lowStim != null) {
                string stimPath = EchoConfig.GetStimulusPath(AudioFile.EchoType.interlow);
                if (!String.IsNullOrEmpty(stimPath)) {
                    if (lowStim.Load(stimPath) == 0) {
                        double ampScale = pSeq.GetScale();
                        for (int frame = 0 ; frame < pSeq.FrameCount ; ++frame) {
                            var pan = volume * ampScale;
                            Double value = lowStim.GetValue(0, frame % lowStim.FrameCount) * pan;
                            for (short chan = 0 ; chan < pSeq.Channels ; ++chan) {
                                // The flip accumulates rather than being recomputed, so channels 0
                                // to 3 get +x, -x, -x, +x.
                                if ((chan & 0x01) != 0) {
                                    value = -value;
                                }
                                pSeq.SetValue(chan, frame, value);
                            }
                        }
                        return 0;
                    } else {
                        return 351;
                    }
                } else {
                    return 351;
                }
            } else {
                return 100;
            }
        }
        /// <summary>
        /// Returns the loaded sequence, or null when the path is empty or Load returns non-zero.
        /// The caller disposes it, as Identify does with using.
        /// </summary>
        public static Sequence GetStimulus(AudioFile.EchoType type) {
            Sequence seq = new Sequence(FormatType.FORMAT_F64, 1);
            if (seq != null) {
                string path = EchoConfig.GetStimulusPath(type);
                if (!String.IsNullOrEmpty(path)) {
                    if (seq.Load(path) != 0) {
                        seq = null;
                    }
                }else {
                    seq = null;
                }
            }
            return seq;
        }
        /// <summary>
        /// High-band types get the raised level and others 0, so without raisedlevel in echo.xml
        /// conthigh and interhigh return 12.
        /// </summary>
        public static Single GetLevel(AudioFile.EchoType type) {
            Single volume = 0;
            if (type == AudioFile.EchoType.conthigh || type == AudioFile.EchoType.interhigh) {
                volume = EchoConfig.Instance.RaisedLevel;
            }
            return volume;
        }
        private AudioFile.EchoType _type;
        private int _delay;
        private double _ergSignal;
        private double _ergNoise;
        private static int Guard = 25;
        /// <summary>
        /// Set at the start of Identify and FindDelay and released at their end.
        /// </summary>
        private unsafe Transformer* _tr;
    }
}
