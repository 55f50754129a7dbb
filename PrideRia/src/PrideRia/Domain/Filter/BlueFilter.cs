/*
 * A cascade of first-order sections, spaced geometrically from 20 Hz up to 0.46 of the sample
 * rate, filters samples one at a time and divides the result by sqrt(2).
 */
using System;
namespace PrideRia.Domain.Filter
{
	public class BlueFilter : IFilter
	{
		private int _sampleRate;		
		private double[] _alpha;
		private double[] _ia0;
		private double[] _ia1;
		private double[] _prev;
		private short _stages;
		private double _gain; 

		public BlueFilter(int sampleRate)
		{
			// first-order shaping stages that attenuate low frequencies
			
			_sampleRate = sampleRate;
			int i;
			double omega;
			double ai0;
			double ai1;
			double flow = 20;
			double ratio;
			double temp;

			double finf = 0.46 * _sampleRate;     // infinity frequency			
			_gain = Math.Sqrt(2.0);
			// At 48000 Hz, 2·finf/flow = 2208 and log3(2208)/2 ≈ 3.50, so 4 stages; ratio =
			// 2208^(1/8) ≈ 2.618.
			_stages = (short) Math.Ceiling(Math.Log10((2.0 * finf) / flow) / Math.Log10(3) / 2);

			_alpha = new double[_stages];
			_ia0 = new double[_stages];
			_ia1 = new double[_stages];
			_prev = new double[_stages];

			ratio = Math.Pow((2.0 * finf) / flow, 1 / (2.0 * _stages));

			for(i = 0; i < _stages; i++)
			{
				// Stage i uses ratio^(2i+0.5) times flow: about 1.618 and 11.09 times for stages 0
				// and 1 with ratio 2.618.
				temp = Math.Pow(ratio, (2.0*i + 0.5));

				omega = 2.0 * Math.Tan(temp * Math.PI * flow / (2.0 * _sampleRate));

				// Using 2/ratio in the pole and 2 in the zero places each stage's pole and zero a
				// factor ratio apart.
				ai1 = omega + 2 / ratio;
				ai0 = omega - 2 / ratio;

				_alpha[i] = (ai0)/(ai1);
				_ia0[i] = (omega + 2.0)/ai1;
				_ia1[i] = (omega - 2.0)/ai1;

			}

			this.Clear();
		}

	
		/// <summary>
		/// Same 1500-sample warm-up as AWeightedFilter, wrapping before start without clearing
		/// state.
		/// </summary>
		public void FilterBuffer(double[] data, uint start, uint length) 
		{
			int lat = 1500;
			int Y = (int) start - lat;

			// cycle back
			while(Y < 0)
				Y += data.Length;
			
			// run the filter to steady the latency
			for(int i = 0; i < lat; i++)
			{
				Exec(data[(Y + i) % data.Length] );
			}

			for(uint i = 0; i < length; i++) 
			{
				data[(start + i) % data.Length] = Exec( data[(start + i ) % data.Length] );
			}
		}

		public double Exec(double input)
		{
			double temp2 = input;			
			for (int i = 0; i < _stages; i++)
			{
				temp2 = input;
				temp2 -= _alpha[i] * _prev[i];
				input = temp2 * _ia0[i] + _ia1[i] * _prev[i];
				_prev[i] = temp2;
			}			
			return input / _gain;	
		}

		public void Clear()
		{			
			for(int i= 0; i < _stages;i++)
			{
				_prev[i] = 0;
			}
		}

		public Int32 Delay
		{
			get
			{
				return 0;
			}
		}
	}
}
