/*
 * Builds integer sample filters that combine the current sample with earlier ones through fixed or
 * caller-given integer coefficients. CreateFilter maps an order from 0 to 4 to a preset
 * coefficient set. CreateFilterChain takes caller coefficients plus a shift. Both seed past
 * samples from the caller's history array. The coefficient filters keep their own state, so each
 * instance must get samples in stream order, once per sample. The shift wrappers delegate to an
 * inner filter and only rescale its output.
 */
using System;

internal static class FilterFactory
{
	internal static SampleFilter CreateFilter(int order, int[] history)
	{
		// Orders 3 and 4 use alternating binomial coefficients, so history must then hold at least
		// 2 or 3 values, or Array.Copy in FirFilter throws.
		int[] coefficients;
		switch (order)
		{
		case 0:
			return new FilterFactory.ZeroFilter();
		case 1:
			return new FilterFactory.GainFilter(1);
		case 2:
			// Order 2 outputs 2 * x minus the previous sample: with history[0] = 8 and input 10
			// the result is 12.
			return new FilterFactory.FirstOrderFilter(2, -1, history[0]);
		case 3:
			coefficients = new int[]
			{
				3,
				-3,
				1
			};
			break;
		case 4:
			coefficients = new int[]
			{
				4,
				-6,
				4,
				-1
			};
			break;
		default:
			throw new NotSupportedException();
		}
		return new FilterFactory.FirFilter(coefficients, history);
	}
	/// <summary>
	/// The coefficient count picks the filter and the sign of shift picks the wrapper: positive
	/// shifts right, negative shifts left by its magnitude, and zero returns the bare filter.
	/// Example: {3,-3,1} with shift 2 gives a FirFilter whose sums are shifted right by 2. Two
	/// coefficients need history[0].
	/// </summary>
	internal static SampleFilter CreateFilterChain(int[] coefficients, int shift, int[] history)
	{
		SampleFilter filter;
		switch (coefficients.Length)
		{
		case 0:
			throw new NotSupportedException();
		case 1:
			filter = new FilterFactory.GainFilter(coefficients[0]);
			break;
		case 2:
			filter = new FilterFactory.FirstOrderFilter(coefficients[0], coefficients[1], history[0]);
			break;
		default:
			filter = new FilterFactory.FirFilter(coefficients, history);
			break;
		}
		if (shift == 0)
		{
			return filter;
		}
		if (shift > 0)
		{
			return new FilterFactory.ShiftRightFilter(filter, shift);
		}
		return new FilterFactory.ShiftLeftFilter(filter, -shift);
	}
	private sealed class ShiftLeftFilter : SampleFilter
	{
		private int shift;
		private SampleFilter inner;
		public ShiftLeftFilter(SampleFilter filter, int bits)
		{
			inner = filter;
			shift = bits;
		}
		public int Apply(int sample)
		{
			// Shifts the int result, so bits pushed past 32 are lost, while ApplyLong keeps them
			// in 64 bits.
			return inner.Apply(sample) << shift;
		}
		public long ApplyLong(int sample)
		{
			return inner.ApplyLong(sample) << shift;
		}
	}
	private sealed class GainFilter : SampleFilter
	{
		private int gain;
		public GainFilter(int factor)
		{
			gain = factor;
		}
		public int Apply(int sample)
		{
			return sample * gain;
		}
		public long ApplyLong(int sample)
		{
			// Widening before the multiply keeps large products from wrapping, unlike Apply.
			return (long)sample * (long)gain;
		}
	}
	private sealed class FirFilter : SampleFilter
	{
		/// <summary>
		/// Ring buffer of order - 1 past samples; position marks the oldest sample's slot, which
		/// the next input overwrites.
		/// </summary>
		private int[] history;
		private int order;
		private int[] coefficients;
		private int position;
		public FirFilter(int[] filterCoefficients, int[] initialHistory)
		{
			coefficients = filterCoefficients;
			order = filterCoefficients.Length;
			history = new int[order - 1];
			// The last element of initialHistory is read as the newest sample and element 0 as the
			// oldest.
			Array.Copy(initialHistory, history, history.Length);
			position = 0;
		}
		public int Apply(int sample)
		{
			return (int)ApplyLong(sample);
		}
		/// <summary>
		/// Walks the ring backwards from position, pairing coefficients[1] with the newest past
		/// sample and the last coefficient with the oldest. After order - 1 steps position is back
		/// at its start, so the new sample replaces the oldest. Example: coefficients {3,-3,1},
		/// history {1,2}, input 3 gives 9 - 6 + 1 = 4.
		/// </summary>
		public long ApplyLong(int sample)
		{
			long result = (long)sample * (long)coefficients[0];
			int next;
			for (int i = 1; i < order; i++)
			{
				next = position - 1;
				position = next;
				if (next < 0)
				{
					position = history.Length - 1;
				}
				result += (long)history[position] * (long)coefficients[i];
			}
			history[position] = sample;
			next = position + 1;
			position = next;
			if (next >= history.Length)
			{
				position = 0;
			}
			return result;
		}
	}
	private sealed class ShiftRightFilter : SampleFilter
	{
		private int shift;
		private SampleFilter inner;
		public ShiftRightFilter(SampleFilter filter, int bits)
		{
			inner = filter;
			shift = bits;
		}
		public int Apply(int sample)
		{
			// Shifts the 64-bit sum before narrowing it to int.
			return (int)ApplyLong(sample);
		}
		public long ApplyLong(int sample)
		{
			// An arithmetic shift of a long rounds toward negative infinity: -5 >> 1 gives -3.
			return inner.ApplyLong(sample) >> shift;
		}
	}
	private sealed class ZeroFilter : SampleFilter
	{
		public ZeroFilter()
		{
		}
		public int Apply(int sample)
		{
			return 0;
		}
		public long ApplyLong(int sample)
		{
			return 0L;
		}
	}
	private sealed class FirstOrderFilter : SampleFilter
	{
		private int currentCoefficient;
		private int previousCoefficient;
		private int previousSample;
		public FirstOrderFilter(int current, int previous, int initialSample)
		{
			currentCoefficient = current;
			previousCoefficient = previous;
			previousSample = initialSample;
		}
		/// <summary>
		/// Apply and ApplyLong both advance previousSample, so call only one of them per sample.
		/// </summary>
		public int Apply(int sample)
		{
			int result = sample * currentCoefficient + previousSample * previousCoefficient;
			previousSample = sample;
			return result;
		}
		public long ApplyLong(int sample)
		{
			long result = (long)sample * (long)currentCoefficient + (long)previousSample * (long)previousCoefficient;
			previousSample = sample;
			return result;
		}
	}
}
