namespace PrideRia.Domain.Filter
{
	public class TimeFilter : IFilter
	{
		private int samplerate;
		private double tau;
		private double gain;
		private double z;

		/// <summary>
		/// Creates a time weighting filter with the provided tau and samplerate.
		/// </summary>
		/// <param name="sampleRate">Sample rate in Hz</param>
		/// <param name="tau">Tau in seconds</param>
		public TimeFilter(int sampleRate, double tau)
		{
			this.samplerate = sampleRate;
			this.tau = tau;
			// gain = N/(N+1), where N is the number of samples in tau. At 48000 Hz and tau 0.125
			// s, N is 6000, so gain ≈ 0.999833.
			this.gain = this.samplerate * this.tau / (this.samplerate * this.tau + 1);
			this.Clear();
		}

		/// <summary>
		/// Applies the filter to the buffer
		/// </summary>
		public void FilterBuffer(double[] data, uint start, uint length)
		{
			int delayTime = 1500;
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
			// One-pole smoothing. The weight on the old value is gain, and the weight on the input
			// is 1 - gain.
			this.z = this.gain * this.z + (1 - this.gain) * input;
			return this.z;
		}

		/// <summary>
		/// Clears all stored filter state.
		/// </summary>
		public void Clear()
		{
			this.z = 0;
		}

		/// <summary>
		/// Returns the filter delay
		/// </summary>
		public int Delay { get { return 0; } }
	}
}
