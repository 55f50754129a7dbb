using System;

namespace IxvoRix {
	public partial class Mls
	{
		/// <summary>
		/// Register order followed by its tap positions, one row per order (row order - 1), as in
		/// 004's MlsSequenceGenerator; Hadamard.MLS_Correlation takes the same rows.
		/// </summary>
		internal static readonly uint[][] Taps = {
			new uint[] { 1 }, new uint[] { 2, 1 }, new uint[] { 3, 1 }, new uint[] { 4, 1 },
			new uint[] { 5, 2 }, new uint[] { 6, 1 }, new uint[] { 7, 1 }, new uint[] { 8, 6, 5, 1 },
			new uint[] { 9, 4 }, new uint[] { 10, 3 }, new uint[] { 11, 2 }, new uint[] { 12, 7, 4, 3 },
			new uint[] { 13, 4, 3, 1 }, new uint[] { 14, 12, 11, 1 }, new uint[] { 15, 1 }, new uint[] { 16, 5, 3, 2 },
			new uint[] { 17, 3 }, new uint[] { 18, 7 }, new uint[] { 19, 6, 5, 1 }, new uint[] { 20, 3 },
			new uint[] { 21, 2 }, new uint[] { 22, 1 }, new uint[] { 23, 5 }, new uint[] { 24, 4, 3, 1 }
		};

		/// <summary>
		/// The 2^order - 1 bits of the shift register started at 1 &lt;&lt; (order - 1): bit s is
		/// the XOR of the bits order and tap steps before it. The MLS runs through them backwards.
		/// </summary>
		internal static byte[] RegisterBits(int order)
		{
			uint[] taps = Taps[order - 1];
			uint init = 1U << (order - 1);
			uint state = init;
			byte[] bits = new byte[(1 << order) - 1];
			for (int x = 0; x < bits.Length; x++) {
				uint newbit = 0;
				foreach (uint tap in taps) {
					if ((state & (1U << (int)(taps[0] - tap))) != 0)
						newbit ^= init;
				}
				state = (state >> 1) | newbit;
				bits[x] = (byte)(newbit != 0 ? 1 : 0);
			}
			return bits;
		}

		/// <summary>
		/// Fills length values with the ±1 MLS of the order (a set bit gives -1), repeated after
		/// its 2^order - 1 values.
		/// </summary>
		private static unsafe void FillMLS(int order, double* mls, int length)
		{
			byte[] bits = RegisterBits(order);
			int period = bits.Length;
			for (int i = 0; i < length; i++)
				mls[i] = bits[(period - i % period) % period] != 0 ? -1.0 : 1.0;
		}

		/// <summary>
		/// MLS of the largest order that fits the frames (2^n - 1 &lt;= FrameCount, so 65536 frames
		/// take order 16), repeated over every frame at full scale; odd channels inverted while
		/// setting 30 is on. Orders above 24 return 100.
		/// </summary>
		public static short GenerateMLS(Sequence pSeq)
		{
			int order = pSeq.GetLogN();
			if ((2 << order) - 1 <= pSeq.FrameCount)
				order++;
			if (order > Taps.Length)
				return 100;
			if (order < 1)
				return 0;
			short p = (short)(Module1.GetSetting(30) != 0 ? 1 : 0);
			double v = pSeq.GetScale();
			unsafe
			{
				double* mls = (double*)Module1.newArray((uint)pSeq.FrameCount * 8U);
				FillMLS(order, mls, pSeq.FrameCount);
				for (int i = 0; i < pSeq.FrameCount; i++) {
					for (short n = 0; n < pSeq.Channels; n++) {
						pSeq.SetValue(n, i, ((n & p) != 0 ? -mls[i] : mls[i]) * v);
					}
				}
				Module1.deleteArray(mls);
			}
			return 0;
		}

		/// <summary>
		/// The order logN MLS, filtered pink (or band-limited pink when large) and scaled to a peak
		/// of 1. The filter runs over the period twice and keeps the second pass, so the result
		/// repeats without a step. The buffer holds 2^(logN+1) values, enough for any FrameCount
		/// with this logN; the caller frees it with deleteArray.
		/// </summary>
		private static unsafe double* GetPinkMLS(int logN, int sampleRate, bool large)
		{
			int length = 2 << logN;
			int period = (1 << logN) - 1;
			double* mls = (double*)Module1.newArray((uint)length * 8U);
			FillMLS(logN, mls, length);
			PinkFilter pink;
			BLPinkFilter blpink;
			Module1.PinkFilterConstruct(&pink, (uint)sampleRate);
			Module1.BLPinkFilterConstruct(&blpink, (uint)sampleRate);
			for (int pass = 0; pass < 2; pass++) {
				for (int i = 0; i < period; i++) {
					double y = large ? Module1.BLPinkFilterExec(&blpink, mls[i]) : Module1.PinkFilterExec(&pink, mls[i]);
					if (pass == 1)
						mls[period + i] = y;
				}
			}
			for (int i = 0; i < length; i++)
				mls[i] = mls[period + i % period];
			NormalizeBuffer(mls, length);
			return mls;
		}
	}

	public partial class Sweep {
		/// <summary>
		/// Linear sweep for the linear types, otherwise an exponential sweep between the limits of
		/// GetSweepLimits2, written to every channel at full scale; odd channels inverted while
		/// setting 30 is on.
		/// </summary>
		public static unsafe short GenerateSweep(AudioFile.StimulusType stimulus, Sequence pSeq)
		{
			uint n = (uint)pSeq.FrameCount;
			double* sweep = (double*)Module1.newArray(n * 8U);
			if (stimulus == AudioFile.StimulusType.STIM_INT_LSWEEP || stimulus == AudioFile.StimulusType.STIM_EXT_LSWEEP) {
				ConstructLSweep(sweep, n, pSeq.SampleRate);
			} else {
				float flo, fhi;
				GetSweepLimits2(stimulus, pSeq.SampleRate, &flo, &fhi);
				ConstructESweep(sweep, n, pSeq.SampleRate, flo, fhi);
			}
			short p = (short)(Module1.GetSetting(30) != 0 ? 1 : 0);
			double v = pSeq.GetScale();
			for (int i = 0; i < n; i++) {
				for (short ch = 0; ch < pSeq.Channels; ch++) {
					pSeq.SetValue(ch, i, ((ch & p) != 0 ? -sweep[i] : sweep[i]) * v);
				}
			}
			Module1.deleteArray(sweep);
			return 0;
		}

		/// <summary>
		/// Writes the sweep of the stimulus type, one channel of 2^18 frames at the sample rate, to
		/// sweep.wav in the data folder.
		/// </summary>
		public static short WriteSweep(AudioFile.StimulusType stimulus, int sampleRate)
		{
			using (Sequence seq = new Sequence(FormatType.FORMAT_F32, 1, 1 << 18, sampleRate)) {
				short ret = GenerateSweep(stimulus, seq);
				if (ret == 0)
					ret = seq.Save(CoreSettings.DataDir + "sweep.wav");
				return ret;
			}
		}
	}

	public partial class EchoStimulus {
		/// <summary>
		/// Cross-correlates the stimulus (channel 0) with the recording through the transformer's
		/// buffer, zero-padded so nothing wraps. The delay is the lag of the largest correlation in
		/// 0..length-1; the signal energy is the correlation energy within Guard samples of it and
		/// the noise energy that of the other lags. The PNR is the ratio of their mean powers in dB.
		/// Returns (status, delay, PNR); status 100 when there is no transformer.
		/// </summary>
		private unsafe Tuple<short, int, double> CalculatePnr(Sequence seq, double* pData, int length, short type) {
			Transformer* tr = _tr;
			if (tr == null) {
				return Tuple.Create((short)100, 0, 0.0);
			}
			uint ldn = 0;
			while ((1L << (int)ldn) < 2L * Math.Max(length, seq.FrameCount)) {
				ldn++;
			}
			int n = 1 << (int)ldn;
			if (tr->Size < n) {
				if (tr->Buffer != null) {
					Module1.deleteArray(tr->Buffer);
				}
				tr->Buffer = (double*)Module1.newArray((uint)n * 8U);
				tr->Size = n;
			}
			double* rec = tr->Buffer;
			double* stim = (double*)Module1.newArray((uint)n * 8U);
			for (int i = 0; i < n; i++) {
				rec[i] = i < length ? pData[i] : 0.0;
				stim[i] = i < seq.FrameCount ? seq.GetValue(0, i) : 0.0;
			}
			Module1.fht_real_complex_fft(rec, ldn);
			Module1.fht_real_complex_fft(stim, ldn);
			// conj(stimulus) times recording; f[k] holds the real part and f[n-k] minus the imaginary part.
			rec[0] *= stim[0];
			rec[n / 2] *= stim[n / 2];
			for (int k = 1; k < n / 2; k++) {
				double a1 = stim[k], b1 = stim[n - k], a2 = rec[k], b2 = rec[n - k];
				rec[k] = a1 * a2 + b1 * b2;
				rec[n - k] = a1 * b2 - b1 * a2;
			}
			Module1.fht_complex_real_fft(rec, ldn);
			Module1.deleteArray(stim);

			int delay = 0;
			double peak = -1.0;
			for (int i = 0; i < length; i++) {
				if (rec[i] * rec[i] > peak) {
					peak = rec[i] * rec[i];
					delay = i;
				}
			}
			double es = 0.0, en = 0.0;
			int ns = 0, nn = 0;
			for (int i = 0; i < length; i++) {
				if (Math.Abs(i - delay) <= Guard) {
					es += rec[i] * rec[i];
					ns++;
				} else {
					en += rec[i] * rec[i];
					nn++;
				}
			}
			SignalEnergy = es;
			NoiseEnergy = en;
			double pnr = (en > 0.0 && nn > 0) ? 10.0 * Math.Log10((es / ns) / (en / nn)) : 0.0;
			return Tuple.Create((short)0, delay, pnr);
		}
	}
}
