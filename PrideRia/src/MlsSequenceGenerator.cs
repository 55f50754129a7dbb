/*
 * Generates a repeating sequence of +1 and -1 values from a shift register whose width is the
 * order, 17 by default. GetValues reads the tap row for the current order, turns the taps into bit
 * masks, runs the register for one period and then copies that period until the requested length
 * is filled.
 */
using System;

using PrideRia.Services;


#region Class Declaration

internal sealed class MlsSequenceGenerator : ResultSource {
	internal MlsSequenceGenerator() {
		SetOrder(17);
	}

	internal short GetOrder() {
		return _order;
	}

	internal void SetOrder(short order) {
		this._order = order;
	}

	private short _order;

	/// <summary>
	/// Row order-1 holds that order's taps, ending at the first zero; orders outside 1 to 24 index
	/// outside the array.
	/// </summary>
	private int[,] _rules = new int[,] {
	   { 1, 0, 0, 0, 0 }, { 2, 1, 0, 0, 0 }, { 3, 1, 0, 0, 0 },
	   { 4, 1, 0, 0, 0 }, { 5, 2, 0, 0, 0 }, { 6, 1, 0, 0, 0 },
	   { 7, 1, 0, 0, 0 }, { 8, 6, 5, 1, 0 }, { 9, 4, 0, 0, 0 },
	   { 10, 3, 0, 0, 0 }, { 11, 2, 0, 0, 0 }, { 12, 7, 4, 3, 0 },
	   { 13, 4, 3, 1, 0 }, { 14, 12, 11, 1, 0 }, { 15, 1, 0, 0, 0 },
	   { 16, 5, 3, 2, 0 }, { 17, 3, 0, 0, 0 }, { 18, 7, 0, 0, 0 },
	   { 19, 6, 5, 1, 0 }, { 20, 3, 0, 0, 0 }, { 21, 2, 0, 0, 0 },
	   { 22, 1, 0, 0, 0 }, { 23, 5, 0, 0, 0 }, { 24, 4, 3, 1, 0 }
	};

	internal override double[] GetValues(int length) {
		uint n = 0;
		while (_rules[GetOrder() - 1, n] != 0)
			n++;

		uint[] taps = new uint[5];
		for (uint m = 0; m < n; m++)
			taps[m] = (uint)_rules[GetOrder() - 1, m];

		uint[] factor = new uint[5];
		for (uint m = 0; m < n; m++)
			factor[m] = (uint)(1 << (int)(taps[0] - taps[m]));

		double[] seq = new double[length];
		// The output repeats with period 2^order - 1, capped at length; e.g. order 17 gives a period
		// of 131071.
		int cycle = Math.Min(length, (1 << GetOrder()) - 1);
		// Only the top bit starts set, which is 65536 for order 17.
		uint init = (uint)(1 << (int)(taps[0] - 1));
		uint state = init;

		for (int x = 0; x < cycle; x++) {
			uint newbit = 0;
			for (int m = 0; m < n; m++) {
				if ((state & factor[m]) > 0)
					newbit ^= init;
			}

			state = ((state >> 1) | newbit);
			short bit = (short)(newbit > 0 ? -1 : 1);

			// Slot 0 receives the last value of the period; a set new bit gives -1 and a clear one
			// gives +1.
			seq[((x + 1) % cycle)] = bit;
		}

		for (int i = cycle; i < length; i++)
			seq[i] = seq[i % cycle];

		return seq;
	}
}
#endregion Class Declaration
