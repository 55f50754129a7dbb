/*
 * Chains a CascadedBiquadFilter with high-pass and low-pass stages; Delay sums and Clear resets
 * all three.
 */
using System;

namespace PrideRia.Domain.Filter
{
	/// <summary>
	/// Composition of multiple filters.
	/// </summary>
	public class BLPinkFilter : IFilter
	{
		CascadedBiquadFilter _mult; // White Noise Spectrum multiply
		LowPassFilter _lpf;
		HighPassFilter _hpf;

		public BLPinkFilter(int sampleRate)
		{
			_mult = new CascadedBiquadFilter( sampleRate );

			// 10^0.15 ≈ 1.413, so the low-pass corner sits near 11300 Hz and the high-pass corner
			// near 88.5 Hz, that factor outside 8000 and 125 Hz.
			double f = 8000.0 * Math.Pow(10.0,0.15);
			_lpf = new LowPassFilter(sampleRate,(float)f,8);

			double f2 = 125.0 / Math.Pow(10.0,0.15);
			_hpf = new HighPassFilter(sampleRate, (float) f2, 8);
		}

		public Int32 Delay
		{
			get
			{
				return _mult.Delay + _lpf.Delay + _hpf.Delay;
			}
		}		

		public void Clear() {
			_mult.Clear();
			_lpf.Clear();
			_hpf.Clear();
		}

		public double Exec(double input)
		{
			return _lpf.Exec( _hpf.Exec ( _mult.Exec( input )));
		}
		 
		public void FilterBuffer(double[] data, uint start, uint length) 
		{
			_mult.FilterBuffer(data, start, length);
			_lpf.FilterBuffer(data, start, length);
			_hpf.FilterBuffer(data, start, length);
		}
	}
}
