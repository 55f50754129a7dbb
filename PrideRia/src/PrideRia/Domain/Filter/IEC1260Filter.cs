/*
 * Octave and fractional-octave band-pass filter built from cascaded second-order sections. The
 * index constructor derives the band's centre frequency from its index, and calcfilter then
 * chooses sixth order (three sections), eighth order (four sections) or no filter. The matching
 * coefficient routine fills numerator and denominator. The frequency constructor skips that choice
 * and builds the eighth-order design directly. Exec runs the sections in series, keeping two
 * delayed values per section in state, and FilterBuffer applies it over a circular buffer after a
 * warm-up sized from Delay.
 */
using System;

namespace PrideRia.Domain.Filter
{
	public class IEC1260Filter : IFilter
	{
		/// <summary>
		/// Rows are sections; columns hold the coefficients for z^0, z^-1 and z^-2, with
		/// denominator[i, 0] set to 1.
		/// </summary>
		private double[,] numerator;
		private double[,] denominator;
		/// <summary>
		/// Per section, column 0 holds the latest intermediate value and column 1 the one before
		/// it.
		/// </summary>
		private double[,] state;

		private double bandFraction;
		private double bandNumber;
		private bool exists;
		private int delay;

		private IxvoRix.FilterId indice;
		private uint sampleRate;
		private double fc;
		private bool order6;

		public IEC1260Filter(IxvoRix.FilterId index, uint sampleRate)
		{
			this.indice = index;
			this.sampleRate = sampleRate;

			this.numerator = new double[4, 3];
			this.denominator = new double[4, 3];
			this.state = new double[4, 2];

			// createfilter must run before calcfilter, which reads fc and bandFraction; the
			// coefficient routine then depends on the exists and order6 values that calcfilter
			// sets.
			this.allocaptrs();
			this.Clear();
			this.createfilter();
			this.calcfilter();
			if (exists)
				if (order6)
					calcfilter_new();
				else
					calcfilter_old();
		}

		public IEC1260Filter(float frequency, float bandwidth, uint sampleRate)
		{
			this.sampleRate = sampleRate;
			// The bandwidth is inverted, so 1 gives bandFraction 1 and 0.5 gives 2.
			this.bandFraction = 1 / (double)bandwidth;
			this.fc = frequency;
			this.indice = IxvoRix.FilterId.UserSelectable;
			this.exists = true;

			this.numerator = new double[4, 3];
			this.denominator = new double[4, 3];
			this.state = new double[4, 2];

			this.allocaptrs();
			this.Clear();
			// calcfilter is not called here, so order6 stays false and delay stays 0: Exec uses
			// all four sections and FilterBuffer does no warm-up.
			this.calcfilter_old();
		}

		/// <summary>
		/// Clear all state variables
		/// </summary>
		public void Clear()
		{
			for (short i = 0; i < 4; i++)
			{
				this.state[i, 0] = 0;
				this.state[i, 1] = 0;
			}
		}

		/// <summary>
		/// Allocate filter pointer (clear all)
		/// </summary>
		private void allocaptrs()
		{
			for (short i = 0; i < 4; i++)
			{
				for (short j = 0; j < 3; j++)
				{
					this.numerator[i, j] = this.denominator[i, j] = 0;
				}
			}
		}

		/// <summary>
		/// Applies the filter to the buffer
		/// </summary>
		public void FilterBuffer(double[] data, uint start, uint length)
		{
			// The warm-up is twenty delays long, e.g. a delay of 158 gives 3160 samples; with
			// Delay 0 there is no warm-up and filtering starts from the current state.
			int delayTime = 20 * this.Delay;
			int i = (int)start - delayTime;
			while (i < 0)
			{
				i += data.Length;
			}
			for (int n = 0; n < delayTime; n++)
			{
				Exec(data[(i + n) % data.Length]);
			}
			for (int n = 0; n < length; n++)
			{
				data[(int)(start + n) % data.Length] = Exec(data[(int)(start + n) % data.Length]);
			}
		}

		/// <summary>
		/// Execute filter
		/// </summary>
		public double Exec(double input)
		{
			double output = input;
			// A band marked as not existing, or a negative index, outputs 0 rather than the input.
			if (this.exists && this.indice >= 0)
			{
				if (this.order6)
				{
					for (short i = 0; i < 3; i++)
					{
						input = output;
						input -= this.denominator[i, 1] * this.state[i, 0];
						input -= this.denominator[i, 2] * this.state[i, 1];
						output = input * this.numerator[i, 0];
						output += this.numerator[i, 1] * this.state[i, 0];
						output += this.numerator[i, 2] * this.state[i, 1];
						this.state[i, 1] = this.state[i, 0];
						this.state[i, 0] = input;
					}
				}
				else
				{
					for (short i = 0; i < 4; i++)
					{
						input = output;
						input -= this.denominator[i, 1] * this.state[i, 0];
						input -= this.denominator[i, 2] * this.state[i, 1];
						output = input * this.numerator[i, 0];
						output += this.numerator[i, 1] * this.state[i, 0];
						output += this.numerator[i, 2] * this.state[i, 1];
						this.state[i, 1] = this.state[i, 0];
						this.state[i, 0] = input;
					}
				}
			}
			else
				output = 0.0;
			return output;
		}

		/// <summary>
		/// Returns the filter delay
		/// </summary>
		public int Delay
		{
			get { return this.delay; }
		}

		/// <summary>
		/// Returns the center frequency of the filter
		/// </summary>
		public double CenterFrequency
		{
			get { return this.fc; }
		}

		/// <summary>
		/// Returns the lower frequency of the filter
		/// </summary>
		public double LowerFrequency
		{
			get
			{
				double returnValue = 20.0;
				// Without a valid index, the lower bound falls back to 20 Hz.
				if (this.indice >= 0)
				{
					var log10 = Math.Pow(10, 0.3);
					double tf = this.fc;
					// For these indices the bound is the band's lower edge, fc /
					// 10^(0.3/(2·bandFraction)), e.g. about 708 Hz for a 1000 Hz octave; other
					// indices average that edge with the upper edge of band bandNumber + 1.
					if (this.indice == IxvoRix.FilterId.FullOctave || this.indice == IxvoRix.FilterId.AntiAlias)
						returnValue = tf / Math.Pow(10.0, 0.3 / (2 * this.bandFraction));
					else
					{
						var f = 1000.0 * Math.Pow(log10, (float)(this.bandNumber + 1) / this.bandFraction);
						returnValue = (tf / Math.Pow(10.0, 0.3 / (2 * this.bandFraction)) + f * Math.Pow(10.0, 0.3 / (2 * this.bandFraction))) / 2.0;
					}
				}
				return returnValue;
			}
		}

		/// <summary>
		/// Returns the upper frequency of the filter
		/// </summary>
		public double UpperFrequency
		{
			get
			{
				// The fallback is half the sample rate using integer division, e.g. 44100 gives
				// 22050.
				double retValue = this.sampleRate / 2;
				if (this.indice >= 0)
				{
					var log10 = Math.Pow(10, 0.3);
					double tf = this.fc;
					// For these indices the bound is the upper edge fc ·
					// 10^(0.3/(2·bandFraction)); other indices average it with the lower edge of
					// band bandNumber - 1.
					if (this.indice == IxvoRix.FilterId.ThirdOctave || this.indice == IxvoRix.FilterId.Octave)
						retValue = tf * Math.Pow(10.0, 0.3 / (2 * this.bandFraction));
					else
					{
						var f = 1000.0 * Math.Pow(log10, (float)(this.bandNumber - 1) / this.bandFraction);
						retValue = (tf * Math.Pow(10.0, 0.3 / (2 * this.bandFraction)) + f / Math.Pow(10.0, 0.3 / (2 * this.bandFraction))) / 2.0;
					}
				}
				return retValue;
			}
		}

		/// <summary>
		/// Returns the frequency of the filter index. This is executed once for each frequency and is acceptably slow.
		/// </summary>
		public static float GetFrequency(IxvoRix.FilterId filterIndex)
		{
			int P, x;
			// Uses the same index mapping as createfilter: up to FullOctave, index 6 is 1000 Hz
			// with one-octave steps; above it, index 30 is 1000 Hz with third-octave steps, e.g.
			// 33 gives about 1995 Hz.
			if (filterIndex <= IxvoRix.FilterId.FullOctave)
			{
				P = 1;
				x = (int)filterIndex - 6;
			}
			else
			{
				P = 3;
				x = (int)filterIndex - 30;
			}
			var log10Value = Math.Pow(10, 0.3);
			var frequency = (float)(1000.0 * Math.Pow(log10Value, (double)x / P));
			return frequency;
		}

		/// <summary>
		/// bandFraction sets the number of filters, bandNumber tells filter number
		/// </summary>
		private void createfilter()
		{
			if (this.indice == IxvoRix.FilterId.UserSelectable)
			{
				bandFraction = 0.125;
				bandNumber = 0;
				delay = 0;
				fc = sampleRate / 4.0;
				exists = true;
			}
			else if (this.indice <= IxvoRix.FilterId.FullOctave)
			{
				bandFraction = 1;
				bandNumber = (int)this.indice - 6;
			}
			else
			{
				bandFraction = 3;
				bandNumber = (int)this.indice - 30;
			}
			var log10 = Math.Pow(10, 0.3);
			// e.g. octave bandNumber 1 gives 1000·10^0.3 ≈ 1995 Hz, and third-octave bandNumber 1
			// gives 1000·10^0.1 ≈ 1259 Hz.
			this.fc = 1000.0 * Math.Pow(log10, this.bandNumber / bandFraction);
		}

		/// <summary>
		/// Decides whether the filter exists, its order and its delay.
		/// </summary>
		private void calcfilter()
		{
			var log10Value = Math.Pow(10, 0.3);
			var filterFc = this.fc / this.sampleRate;

			// The Order8 setting forces the eighth-order design for every band and bypasses the
			// frequency limits below.
			if (PrideRia.App.Settings.Settings.Instance().Order8)
			{
				exists = true;
				order6 = false;
				delay = (int)Math.Round(sampleRate * 1.47 * bandFraction / fc);
				return;
			}

			// For octaves the first limit is fc/fs < 0.3·10^-0.15 ≈ 0.212, so at 48000 Hz bands
			// below about 10190 Hz get sixth order; bands up to 0.49·10^-0.15 ≈ 0.347 get eighth
			// order, and bands above that are dropped.
			if (filterFc < 0.3 * Math.Pow(log10Value, -0.5 / bandFraction))
			{
				exists = true;
				order6 = true;
				// Delay in samples, e.g. a 1000 Hz third-octave band at 48000 Hz gives
				// 48000·1.10·3/1000 = 158.4, rounded to 158.
				delay = (int)Math.Round(sampleRate * 1.10 * bandFraction / fc);
			}
			else
				if (filterFc < (0.49 * Math.Pow(log10Value, -0.5 / bandFraction)))
			{
				exists = true;
				order6 = false;
				delay = (int)Math.Round(sampleRate * 1.47 * bandFraction / fc);
			}
			else
			{
				exists = false;
				order6 = true;
				delay = 0;
			}
		}

		/// <summary>
		/// Sixth order filter calculation
		/// </summary>
		private void calcfilter_new()
		{
			var C = Math.Pow(10, 0.3);
			var scaledFc = this.fc / sampleRate;

			// Pre-warped lower and upper band edges, at fc·C^(∓0.5/bandFraction) on the digital
			// frequency axis.
			var W2s = 2 * Math.Tan(Math.PI * scaledFc * Math.Pow(C, -0.5 / bandFraction));
			var W1s = 2 * Math.Tan(Math.PI * scaledFc * Math.Pow(C, 0.5 / bandFraction));
			var W0s = Math.Sqrt(W1s * W2s);
			var Bs = ((W1s - W2s) / W0s);

			var G = new double[4];
			var Q = new double[4];
			var norm = new double[4];
			var V = new double[4];
			var ss = new double[4];

			var TWO_COS_PI_DIV_3 = 2 * Math.Cos(Math.PI / 3);
			G[0] = 0.9 * Bs;
			G[1] = Math.Sqrt(2 + 0.5 * Bs * Bs - 0.5 * Math.Sqrt((4 + Bs * Bs) * (4 + Bs * Bs) - 4 * TWO_COS_PI_DIV_3 * TWO_COS_PI_DIV_3 * Bs * Bs));
			G[2] = G[1];
			V[0] = 1;
			V[1] = Bs / G[1];
			V[2] = Bs / G[2];
			Q[0] = TWO_COS_PI_DIV_3 * Bs / (2 * G[1]);
			ss[0] = W0s;
			// ss[1]·ss[2] equals W0s², so the two outer sections sit symmetrically, on a log
			// scale, around the centre section.
			ss[1] = W0s * (Q[0] - Math.Sqrt(Q[0] * Q[0] - 1));
			ss[2] = W0s * (Q[0] + Math.Sqrt(Q[0] * Q[0] - 1));
			for (short i = 0; i < 3; i++)
				norm[i] = ss[i] * ss[i] + 2 * G[i] * ss[i] + 4;

			// Each row is the bilinear transform of a second-order analog band-pass, divided by
			// norm so that denominator[i, 0] is 1; numerator column 1 is 0 and column 2 is the
			// negated column 0, which puts zeros at DC and Nyquist.
			for (short i = 0; i < 3; i++)
			{
				this.denominator[i, 0] = 1;
				this.denominator[i, 1] = (2 * ss[i] * ss[i] - 8) / norm[i];
				this.denominator[i, 2] = (ss[i] * ss[i] - 2 * G[i] * ss[i] + 4) / norm[i];
				this.numerator[i, 0] = 2 * V[i] * G[i] * ss[i] / norm[i];
				this.numerator[i, 1] = 0;
				this.numerator[i, 2] = -(2 * V[i] * G[i] * ss[i]) / norm[i];
			}
		}

		/// <summary>
		/// Eighth order filter calculation
		/// </summary>
		private void calcfilter_old()
		{
			var C = Math.Pow(10, 0.3);
			var scaledFc = this.fc / sampleRate;

			var W2s = 2 * Math.Tan(Math.PI * scaledFc * Math.Pow(C, -0.5 / bandFraction));
			var W1s = 2 * Math.Tan(Math.PI * scaledFc * Math.Pow(C, 0.5 / bandFraction));
			// K equals (W1s - W2s)/W0s, the same relative bandwidth as Bs in the sixth-order
			// routine.
			var K = Math.Sqrt(W1s / W2s) - Math.Sqrt(W2s / W1s);
			var W0s = Math.Sqrt(W1s * W2s);

			var TMPO1 = new double[4];
			var TMPO2 = new double[4];
			var B = new double[4];
			var V = new double[4];
			var ss = new double[4];
			var temp = new double[4];

			// These are the same damping terms HighPassFilter and LowPassFilter use for order 4,
			// one per pair of sections.
			TMPO1[0] = 2 * Math.Cos(Math.PI / 8);
			TMPO1[1] = TMPO1[0];
			TMPO1[2] = 2 * Math.Cos(3 * Math.PI / 8);
			TMPO1[3] = TMPO1[2];

			for (short i = 0; i < 4; i++)
			{
				B[i] = Math.Sqrt(2 + 0.5 * K * K - 0.5 * Math.Sqrt((4 + K * K) * (4 + K * K) - 4 * TMPO1[i] * TMPO1[i] * K * K));
				V[i] = K / B[i];
				TMPO2[i] = TMPO1[i] * K / (2 * B[i]);
				// Math.Pow(-1, i) alternates the square-root sign, so rows 0 and 1, and rows 2 and
				// 3, get centres whose product is W0s².
				ss[i] = W0s * (TMPO2[i] + Math.Pow(-1, i) * Math.Sqrt(TMPO2[i] * TMPO2[i] - 1));
				temp[i] = ss[i] * ss[i] + 2 * B[i] * ss[i] + 4;
			}

			for (short i = 0; i < 4; i++)
			{
				this.denominator[i, 0] = 1;
				this.denominator[i, 1] = (2 * ss[i] * ss[i] - 8) / temp[i];
				this.denominator[i, 2] = (ss[i] * ss[i] - 2 * B[i] * ss[i] + 4) / temp[i];
				this.numerator[i, 0] = 2 * V[i] * B[i] * ss[i] / temp[i];
				this.numerator[i, 1] = 0;
				this.numerator[i, 2] = -(2 * V[i] * B[i] * ss[i]) / temp[i];
			}
		}
	}
}
