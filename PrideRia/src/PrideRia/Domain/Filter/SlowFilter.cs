/*
 * Single-pole time smoother whose tau is fixed at one second.
 */
namespace PrideRia.Domain.Filter
{
	public class SlowFilter : TimeFilter
	{
		public SlowFilter(int sampleRate)
			: base(sampleRate, 1.0)
		{
		}
	}
}
