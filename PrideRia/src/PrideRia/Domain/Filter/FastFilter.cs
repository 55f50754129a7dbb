/*
 * Single-pole time smoother with tau fixed to TimeWeightingFilter.TimeWeightFast, 0.125 seconds.
 */
namespace PrideRia.Domain.Filter
{
	public class FastFilter : TimeFilter
	{
		public FastFilter(int sampleRate)
			: base(sampleRate, TimeWeightingFilter.TimeWeightFast)
		{
		}
	}
}
