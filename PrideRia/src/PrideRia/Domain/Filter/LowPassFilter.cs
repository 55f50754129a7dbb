/*
 * Cascaded low-pass filter built the same way as HighPassFilter: order/2 second-order sections
 * from a pre-warped bilinear design, run in series by Exec with two delayed values per section.
 * FilterBuffer warms the states on the 1500 samples before start, then filters a circular range in
 * place.
 */
using System;

namespace PrideRia.Domain.Filter
{
	public class LowPassFilter : IFilter
	{
		private int samplerate;
		private float fc;
		private int order;

		private double[] b1, b2, a0, a1, a2, w1, w2;

		public LowPassFilter(int sampleRate, float fc, int order)
		{
			this.samplerate = sampleRate;
			this.fc = fc;
			this.order = order;

			Calculate();
		}

		public int Delay { get { return 0; } }

		/// <summary>
		/// Clear all state variables
		/// </summary>
		public void Clear()
		{
			for (int pole = 0; pole < this.order / 2; pole++)
			{
				this.w1[pole] = 0;
				this.w2[pole] = 0;
			}
		}

		/// <summary>
		/// Execute filter
		/// </summary>
		public double Exec(double input)
		{
			var output = input;

			// In each section, input becomes the feedback-adjusted value and output mixes it with
			// the two previous values; the shift at the end must come after both uses.
			for (int pole = 0; pole < this.order / 2; pole++)
			{
				input = output - this.b1[pole] * this.w1[pole] - this.b2[pole] * this.w2[pole];
				output = this.a0[pole] * input + this.a1[pole] * this.w1[pole] + this.a2[pole] * this.w2[pole];

				this.w2[pole] = this.w1[pole];
				this.w1[pole] = input;
			}

			return output;
		}

		/// <summary>
		/// Applies the filter to the buffer
		/// </summary>
		public void FilterBuffer(double[] data, uint start, uint length)
		{
			int delayTime = 1500;
			int i = (int)start - delayTime;
			while (i < 0)
				i += data.Length;
			for (int n = 0; n < delayTime; n++)
				Exec(data[(i + n) % data.Length]);
			for (int n = 0; n < length; n++)
				data[(int)(start + n) % data.Length] = Exec(data[(int)(start + n) % data.Length]);
		}

		/// <summary>
		/// Calculate filter parameters by analysing an infinite impulse response and it's Z transformation.
		/// </summary>
		private void Calculate()
		{
			this.b1 = new double[this.order / 2];
			this.b2 = new double[this.order / 2];
			this.a0 = new double[this.order / 2];
			this.a1 = new double[this.order / 2];
			this.a2 = new double[this.order / 2];
			this.w1 = new double[this.order / 2];
			this.w2 = new double[this.order / 2];

			var k = 2 * Math.Tan(Math.PI * this.fc / this.samplerate);

			for (var pole = 0; pole < this.order / 2; pole++)
			{
				var b = 2 * Math.Cos((pole + 0.5) * Math.PI / this.order);
				var m = k * k + 2 * b * k + 4;

				this.b1[pole] = (2 * k * k - 8) / m;
				this.b2[pole] = (k * k - 2 * b * k + 4) / m;
				// The numerator is a0(1 + 2z^-1 + z^-2); at DC the numerator and denominator both
				// equal 4k²/m, so each section passes DC with unity gain.
				this.a0[pole] = k * k / m;
				this.a1[pole] = this.a0[pole] * 2;
				this.a2[pole] = this.a0[pole];
			}
		}
	}
}
