/*
 * Maps values to pixel positions on a base-10 logarithmic scale and builds major ticks at each
 * decade and linear minor ticks within each decade. Calculate must run after the limits are set,
 * as the full constructor does, because it rounds MinValue and MaxValue and sets the _scale that
 * both conversions use. Both limits must be positive.
 */
using System;
using System.Collections.Generic;

sealed class LogarithmicAxis : PrideRia.Services.UI.Axis
{
	private double _scale;

	public LogarithmicAxis()
	{
	}

	public LogarithmicAxis(double minValue, double maxValue, int minPos, int maxPos)
	{
		MinValue = minValue;
		MaxValue = maxValue;
		MinPos = minPos;
		MaxPos = maxPos;
		Calculate();
	}

	public sealed override void Calculate()
	{
		_range = MaxValue - MinValue;

		// E.g. 20 to 20000 gives minExponent 1 and maxExponent 5, lower 10·2 = 20, upper 10000·2 =
		// 20000, and _scale 1/3.
		int minExponent = (int)Math.Floor(Math.Log10(MinValue));
		int maxExponent = (int)Math.Ceiling(Math.Log10(MaxValue));

		// Round the limits to whole steps of their decade
		double lower = Math.Pow(10, minExponent);
		double upper = Math.Pow(10, maxExponent);
		lower *= Math.Floor(MinValue / lower);
		upper = upper / 10 * Math.Ceiling(MaxValue / (upper / 10));

		MinValue = lower;
		MaxValue = upper;
		_scale = 1 / Math.Log10(MaxValue / MinValue);

		// Major ticks at every decade
		_majorTicks = new List<double>();
		for (double tick = Math.Pow(10, minExponent); tick <= MaxValue; tick = tick > 0 ? tick * 10 : 1)
		{
			if (Value2Pos(tick) >= MinPos)
				_majorTicks.Add(tick);
		}

		// Minor ticks in linear steps within each decade
		_minorTicks = new List<double>();
		int major = 0;
		double value = MinValue;
		double step = _majorTicks.Count > 0 ? _majorTicks[major] / 10 : Math.Pow(10, minExponent);
		while (value < MaxValue)
		{
			if (Value2Pos(value) >= MinPos)
				_minorTicks.Add(value);

			value += step;
			// For 20..20000 the minor ticks are 20..90, 200..900 and 2000..9000; reaching a major
			// tick moves value to twice that tick.
			if (major < _majorTicks.Count && value >= _majorTicks[major])
			{
				step = _majorTicks[major];
				value = 2 * step;
				major++;
			}
		}
	}

	public override double Pos2Value(int pos)
	{
		double fraction = (double)(pos - MinPos) / (MaxPos - MinPos);
		return MinValue * Math.Pow(10, fraction / _scale);
	}

	public override int Value2Pos(double value)
	{
		return (int)Math.Round(MinPos + (MaxPos - MinPos) * _scale * Math.Log10(value / MinValue));
	}
}
