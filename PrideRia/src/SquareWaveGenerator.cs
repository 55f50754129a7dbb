/*
 * Produces a unit square wave of +1 and -1 samples at a settable frequency, which defaults to 1000
 * Hz.
 */
using PrideRia.Services;

internal sealed class SquareWaveGenerator : ResultSource
{
	private int sampleRate;
	private float frequency;

	internal SquareWaveGenerator(int cnt)
	{
		sampleRate = cnt;
		SetFrequency(1000f);
	}

	internal float GetFrequency()
	{
		return frequency;
	}

	internal void SetFrequency(float val)
	{
		frequency = val;
	}

	internal override double[] GetValues(int i)
	{
		double[] values = new double[i];
		int period = (int)((float)sampleRate / GetFrequency());
		for (int j = 0; j < i; j++)
		{
			// At 48000 Hz and 1000 Hz the period is 48, so samples 0..24 are +1 and 25..47 are -1.
			values[j] = ((j % period > period / 2) ? (-1) : 1);
		}
		return values;
	}
}
