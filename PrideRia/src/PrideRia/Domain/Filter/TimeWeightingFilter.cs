/*
 * Exponential averager: each Exec moves z a fraction a1 of the way toward the input, and
 * FilterBuffer smooths a circular range in place with no warm-up.
 */
namespace PrideRia.Domain.Filter
{
	public class TimeWeightingFilter : IFilter
	{
		public const double TimeWeightFast = 0.125;
		public const double TimeWeightSlow = 1.0;
		double timeConstant;
		double sampleRate;
		double a1;
		double z;

		public TimeWeightingFilter(double timeConstant, double sampleRate)
		{
			this.sampleRate = sampleRate;
			this.timeConstant = timeConstant;
			double dT = 1.0 / sampleRate;
			// e.g. 48000 Hz with a time constant of 0.125 gives a1 ≈ 0.000167; 1 - a1 equals
			// TimeFilter's gain.
			a1 = dT / (timeConstant + dT);

			Clear();
		}

		public double Exec(double input)
		{
			z = (1 - a1) * z + a1 * input;
			return z;
		}

		public void Clear()
		{
			z = 0;
		}

		public void FilterBuffer(double[] data, uint start, uint length)
		{
			for (int i = 0; i < length; i++)
				data[(int)(start + i) % data.Length] = Exec(data[(int)(start + i) % data.Length]);
		}

		public int Delay
		{
			get { return 0; }
		}
	}
}
