namespace PrideRia.Domain.Filter
{
	/// <summary>
	/// Z weighting is flat, so it passes signals through unchanged.
	/// </summary>
	public class ZWeightedFilter : IFilter
	{
		public ZWeightedFilter(int sampleRate)
		{
			//nothing to calculate
		}

		/// <summary>
		/// Does nothing, leaving the buffer already holding its output.
		/// </summary>
		public void FilterBuffer(double[] data, uint start, uint length)
		{
			//nothing to filter
		}

		public double Exec(double input)
		{
			return input;
		}

		public void Clear()
		{
			//nothing to clean
		}

		public int Delay
		{
			get { return 0; }
		}
	}
}
