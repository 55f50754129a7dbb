/*
 * Generates a unit-amplitude sine sampled at the constructor's rate, 1000 Hz unless SetFrequency
 * changes it; each GetValues call starts at phase zero, e.g. 1000 Hz at 48000 gives 48 samples per
 * period.
 */
using System;

sealed class SineWaveGenerator : ResultSource
{
	private int _sampleRate;
	private float _frequency;

	internal SineWaveGenerator(int sampleRate)
	{
		_sampleRate = sampleRate;
		SetFrequency(1000f);
	}

	internal float GetFrequency()
	{
		return _frequency;
	}

	internal void SetFrequency(float frequency)
	{
		_frequency = frequency;
	}

	internal override double[] GetValues(int count)
	{
		double[] values = new double[count];
		double omega = 2.0 * Math.PI * GetFrequency() / _sampleRate;

		for (int i = 0; i < count; i++)
		{
			values[i] = Math.Sin(omega * i);
		}

		return values;
	}
}
