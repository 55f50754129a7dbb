/*
 * Generates uniform white noise in [-1, 1), filters it in place with a CascadedBiquadFilter of the
 * given order, then scales it so the largest magnitude is 1.
 */
using System;
using PrideRia.Services;

sealed internal class FilteredNoiseSource : ResultSource
{
	int		order;

	internal FilteredNoiseSource(int filterOrderLimit)
	{
		order = filterOrderLimit;
	}

	internal override double[] GetValues(int sampleCount)
	{
		var sourceSignal = new double[sampleCount];

		// white noise
		var rand = new Random();
		for (int i = 0; i < sampleCount; ++i)
		{
			sourceSignal[i] = 2.0 * rand.NextDouble() - 1.0;
		}

		var cheby = new CascadedBiquadFilter(order);
		cheby.FilterBuffer(sourceSignal, 0, (uint)sampleCount);

		// normalize
		double maxAmp = 0.0;
		for (int i = 0; i < sampleCount; ++i)
		{
			maxAmp = Math.Max(maxAmp, Math.Abs(sourceSignal[i]));
		}
		// A peak at or below Single.Epsilon leaves the buffer unscaled, which avoids dividing by
		// zero. For example, a peak of 0.25 multiplies every sample by 4.
		if (maxAmp > Single.Epsilon)
		{
			for (int i = 0; i < sampleCount; ++i)
			{
				sourceSignal[i] /= maxAmp;
			}
		}

		return sourceSignal;
	}

}
