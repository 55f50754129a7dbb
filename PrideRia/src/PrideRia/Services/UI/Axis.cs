/*
 * Maps data values to pixel positions along a plot axis and produces the tick values to draw. The
 * abstract base holds the value range, pixel range, step sizes and tick lists. Each subclass's
 * Calculate fills the tick lists and must run before the tick accessors are used. Pos2Value and
 * Value2Pos convert between the two ranges. AxisLinear picks a round step from lookup tables and
 * AxisNone collapses to one centred value, while the band axes give each integer band an
 * equal-width slot, with the W variants adding one extra slot for a weighting value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideRia.Services.UI
{
	public abstract class Axis
	{
		private double _minValue;
		private double _maxValue;
		private int _minPos;
		private int _maxPos;
		private double _majorStepSize;
		private double _minorStepSize;

		/// <summary>
		/// Parallel tables indexed by the step chosen in AxisLinear.Calculate: a range multiplier,
		/// the number of major intervals it is split into, and the number of minor intervals per
		/// major.
		/// </summary>
		protected double[] _ranges = new[] { 1.0, 1.5, 2.0, 2.5, 3.0, 4.0, 5.0, 6.0, 8.0, 10.0 };
		protected int[] _majors = new[] { 4, 3, 4, 5, 3, 4, 5, 3, 4, 4 };
		protected int[] _minors = new[] { 5, 5, 5, 5, 5, 5, 5, 4, 4, 5 };
		/// <summary>
		/// _anchor is the multiple of MajorStepSize at or below MinValue where tick generation
		/// starts. _range and _length are the value span and the pixel span used by the linear
		/// mappings.
		/// </summary>
		protected double _anchor;
		protected double _range;
		protected int _length;
		protected List<double> _majorTicks;
		protected List<double> _minorTicks;

		public Axis()
		{ }

		public double MinValue
		{
			get { return _minValue; }
			set { _minValue = value; }
		}
		public double MaxValue
		{
			get { return _maxValue; }
			set { _maxValue = value; }
		}
		public int MinPos
		{
			get { return _minPos; }
			set { _minPos = value; }
		}
		public int MaxPos
		{
			get { return _maxPos; }
			set { _maxPos = value; }
		}
		public double MajorStepSize
		{
			get { return _majorStepSize; }
			protected set { _majorStepSize = value; }
		}
		public double MinorStepSize
		{
			get { return _minorStepSize; }
			protected set { _minorStepSize = value; }
		}

		public abstract void Calculate();
		/// <summary>
		/// Select wraps the list captured at call time, and Calculate always builds new lists, so a
		/// later Calculate does not change a sequence already handed out. This throws if Calculate
		/// has not run, because the lists start null.
		/// </summary>
		public IEnumerable<double> MajorTickValues()
		{
			return _majorTicks.Select(v => v);
		}
		public IEnumerable<double> MinorTickValues()
		{
			return _minorTicks.Select(v => v);
		}

		public abstract double Pos2Value(int position);
		public abstract int Value2Pos(double value);

		/// <summary>
		/// Returns a copied array, unlike MajorTickValues.
		/// </summary>
		public double[] MajorTicks()
		{
			return _majorTicks.ToArray();
		}
	}

	public class AxisLinear : Axis
	{
		public AxisLinear()
		{ }
		public AxisLinear(double minValue, double maxValue, int minPos, int maxPos)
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
			_length = MaxPos - MinPos;

			// Worked example: MinValue 0 and MaxValue 37 give range 37, tempStepSize 10 and step
			// (int)3.7 - 1 = 2. The major span is then 2.0 * 10 = 20, which split into 4 gives
			// MajorStepSize 5 and MinorStepSize 1, so the majors are 0, 5, ..., 35.
			var tempStepSize = Math.Pow(10, Math.Floor(Math.Log10(_range)));
			var step = (int)(_range / tempStepSize) - 1;
			// Keeps step inside the bounds of the lookup tables.
			step = step < 0 ? 0 : step > 9 ? 9 : step;
			step = (int)Math.Min(Math.Max(step, 0), _ranges.GetUpperBound(0));
			var majorStepSize = _ranges[step] * tempStepSize;

			MajorStepSize = majorStepSize / _majors[step];
			MinorStepSize = MajorStepSize / _minors[step];

			// Starting from a multiple of the step keeps ticks on round values, and the filter
			// drops any before MinValue. For example, MinValue 3 with step 20 starts at 0, so the
			// first tick emitted is 20.
			_anchor = Math.Floor(MinValue / MajorStepSize) * MajorStepSize;
			_majorTicks = new List<double>();
			for (double t = _anchor; t <= MaxValue; t += MajorStepSize)
			{
				if (t >= MinValue && t <= MaxValue)
					_majorTicks.Add(t);
			}
			_minorTicks = new List<double>();
			// Minor ticks are generated separately, so they include values that are also major
			// ticks.
			for (double t = _anchor; t <= MaxValue; t += MinorStepSize)
			{
				if (t >= MinValue && t <= MaxValue)
					_minorTicks.Add(t);
			}

		}

		/// <summary>
		/// Linear interpolation from the pixel range back into the value range. It is the inverse
		/// of Value2Pos apart from rounding.
		/// </summary>
		public override double Pos2Value(int position)
		{
			return (MinValue + _range * (position - MinPos) / _length);
		}

		public override int Value2Pos(double value)
		{
			return (int)Math.Round(MinPos + _length * (value - MinValue) / _range);
		}
	}

	/// <summary>
	/// An axis with no scale. Every position maps to the midpoint value and every value to the
	/// middle pixel, with one major tick at the midpoint and no minor ticks.
	/// </summary>
	public class AxisNone : Axis
	{
		public AxisNone()
		{ }

		public AxisNone(double minValue, double maxValue, int minPos, int maxPos)
		{
			MinValue = minValue;
			MaxValue = maxValue;
			MinPos = minPos;
			MaxPos = maxPos;
			Calculate();
		}

		public sealed override void Calculate()
		{
			_range = 0;
			_length = MaxPos - MinPos;

			MajorStepSize = 0;
			MinorStepSize = 0;

			_majorTicks = new List<double>();
			double v = MinValue + (MaxValue - MinValue) / 2;
			_majorTicks.Add(v);
			_minorTicks = new List<double>();
		}

		public override double Pos2Value(int position)
		{
			return (MinValue + (MaxValue - MinValue) / 2);
		}

		public override int Value2Pos(double value)
		{
			return (int)Math.Round(MinPos + (MaxPos - MinPos) / 2d);
		}
	}

	/// <summary>
	/// Band axis in which each integer band from MinValue to MaxValue owns an equal-width slot of
	/// pixels, and every band is a major tick.
	/// </summary>
	public class AxisOctaves : Axis
	{
		public AxisOctaves()
		{ }

		public AxisOctaves(short minBand, short maxBand, int minPos, int maxPos)
		{
			MinValue = minBand;
			MaxValue = maxBand;
			MinPos = minPos;
			MaxPos = maxPos;
			Calculate();
		}

		public sealed override void Calculate()
		{
			_majorTicks = new List<double>();
			_minorTicks = new List<double>();

			MajorStepSize = 1;
			for (short t = (short)MinValue; t <= MaxValue; t++)
				_majorTicks.Add(t);
		}

		public override double Pos2Value(int position)
		{
			// The slot index is ceiling(bandCount * fraction) - 1. With bands 1 to 10 over pixels
			// 0 to 100, position 25 gives ceiling(2.5) - 1 = 2, which is band 3. Position 0 gives
			// -1, which is why the result goes through Clip with the band bounds.
			double value = MinValue + Math.Ceiling(((MaxValue - MinValue + 1) * (position - MinPos) / (MaxPos - MinPos)) - 1);
			value = value.Clip(MinValue, MaxValue);
			return value;
		}

		public override int Value2Pos(double value)
		{
			var band = (short)Math.Round(value);
			// Returns the centre of the band's slot. In the example above, band 3 maps to (3 - 1 +
			// 0.5) * 100 / 10 = 25.
			return (int)Math.Round(MinPos + (band - MinValue + 0.5) * (MaxPos - MinPos) / (MaxValue - MinValue + 1));
		}
	}
	/// <summary>
	/// Works like AxisOctaves but adds one slot after MaxValue for the weighting value, which is
	/// also appended as the last major tick.
	/// </summary>
	public class AxisOctavesW : Axis
	{
		private IxvoRix.FilterId _weighting;
		public AxisOctavesW()
		{ }

		public AxisOctavesW(short minBand, short maxBand, int minPos, int maxPos, IxvoRix.FilterId weighting)
		{
			MinValue = minBand;
			MaxValue = maxBand;
			MinPos = minPos;
			MaxPos = maxPos;
			_weighting = weighting;
			Calculate();
		}

		public sealed override void Calculate()
		{
			_majorTicks = new List<double>();
			_minorTicks = new List<double>();

			MajorStepSize = 1;
			for (short t = (short)MinValue; t <= MaxValue; t++)
				_majorTicks.Add(t);
			_majorTicks.Add((short)_weighting);
		}

		public override double Pos2Value(int position)
		{
			double value = MinValue + Math.Ceiling(((MaxValue - MinValue + 2) * (position - MinPos) / (MaxPos - MinPos)) - 1);
			// A position past the last band falls in the extra slot and yields the weighting value
			// instead of a band.
			value = value > MaxValue ? (int)_weighting : value.Clip(MinValue, MaxValue);
			return value;
		}

		public override int Value2Pos(double value)
		{
			var band = (short)Math.Round(value);
			// The weighting value is moved to the slot at MaxValue + 1 before the band-centre
			// formula is applied.
			if (band == (short)_weighting) band = (short)(MaxValue + 1);
			return (int)Math.Round(MinPos + (band - MinValue + 0.5) * (MaxPos - MinPos) / (MaxValue - MinValue + 2));
		}
	}

	/// <summary>
	/// Uses the same slot mapping as AxisOctaves, but only bands divisible by 3 become major ticks,
	/// and every other band is a minor tick.
	/// </summary>
	public class AxisTerts : Axis
	{
		public AxisTerts()
		{ }

		public AxisTerts(short minBand, short maxBand, int minPos, int maxPos)
		{
			MinValue = minBand;
			MaxValue = maxBand;
			MinPos = minPos;
			MaxPos = maxPos;
			Calculate();
		}

		public sealed override void Calculate()
		{
			_majorTicks = new List<double>();
			_minorTicks = new List<double>();

			MajorStepSize = 3;
			MinorStepSize = 1;
			for (short t = (short)MinValue; t <= MaxValue; t++)
				if (t % 3 == 0)
					_majorTicks.Add(t);
				else
					_minorTicks.Add(t);
		}

		public override double Pos2Value(int position)
		{
			double value = MinValue + Math.Ceiling(((MaxValue - MinValue + 1) * (position - MinPos) / (MaxPos - MinPos)) - 1);
			value = value.Clip(MinValue, MaxValue);
			return value;
		}

		public override int Value2Pos(double value)
		{
			var band = (short)Math.Round(value);
			return (int)Math.Round(MinPos + (band - MinValue + 0.5) * (MaxPos - MinPos) / (MaxValue - MinValue + 1));
		}
	}
	/// <summary>
	/// Combines the AxisTerts split into major and minor ticks with the extra weighting slot of
	/// AxisOctavesW.
	/// </summary>
	public class AxisTertsW : Axis
	{
		private IxvoRix.FilterId _weighting;
		public AxisTertsW()
		{ }

		public AxisTertsW(short minBand, short maxBand, int minPos, int maxPos, IxvoRix.FilterId weighting)
		{
			MinValue = minBand;
			MaxValue = maxBand;
			MinPos = minPos;
			MaxPos = maxPos;
			_weighting = weighting;
			Calculate();
		}

		public sealed override void Calculate()
		{
			_majorTicks = new List<double>();
			_minorTicks = new List<double>();

			MajorStepSize = 3;
			MinorStepSize = 1;
			for (short t = (short)MinValue; t <= MaxValue; t++)
				if (t % 3 == 0)
					_majorTicks.Add(t);
				else
					_minorTicks.Add(t);
			_majorTicks.Add((short)_weighting);
		}

		public override double Pos2Value(int position)
		{
			double value = MinValue + Math.Ceiling(((MaxValue - MinValue + 2) * (position - MinPos) / (MaxPos - MinPos)) - 1);
			value = value > MaxValue ? (int)_weighting : value.Clip(MinValue, MaxValue);
			return value;
		}

		public override int Value2Pos(double value)
		{
			var band = (short)Math.Round(value);
			if (band == (short)_weighting) band = (short)(MaxValue + 1);
			return (int)Math.Round(MinPos + (band - MinValue + 0.5) * (MaxPos - MinPos) / (MaxValue - MinValue + 2));
		}
	}
}
