/*
 * Approximates A-weighting with six first-order sections run in series on single samples, then
 * scales the result by a fixed gain; state lives in _prev and Clear resets it.
 */
using System;

namespace PrideRia.Domain.Filter
{
	public class AWeightedFilter : IFilter
	{
		private int _sampleRate;		
		private double[] _alpha;
		private double[] _ia0;
		private double[] _ia1;
		private double[] _prev;
		private double _gain;
		private short _stages;
		

		public AWeightedFilter(int sampleRate)
		{
			_sampleRate = sampleRate;
			
			_stages = 6;
			_alpha = new double[_stages];
			_ia0 = new double[_stages];
			_ia1 = new double[_stages];
			_prev = new double[_stages];

			double[] fc = new double[] { 20.6,20.6,12200.0,12200.0,107.7,737.9 };
			double omega;
			double ai0;
			double ai1;

			for(int i = 0; i < _stages; i++)
			{
				// Bilinear transform with prewarping; e.g. fc = 20.6 Hz at 48000 Hz gives omega ≈
				// 0.0027 and alpha ≈ -0.9973. Stages 2 and 3 are low-pass sections, the rest
				// high-pass.
				omega = 2.0 * Math.Tan( Math.PI * fc[i] / (double) _sampleRate );

				ai1 = omega + 2.0;
				ai0 = omega - 2.0;

				_alpha[i] = ai0 / ai1;

				if(i == 2 || i == 3)
				{
					_ia0[i] = _ia1[i] = omega / ai1;
				}
				else
				{
					_ia0[i] = 2.0 / ai1;
					_ia1[i] = -_ia0[i];
				}
			}

			// Each ratio pairs a corner with 1000 Hz, so the product inverts the analog sections'
			// magnitude at 1 kHz and gives unity gain there.
			_gain = (Math.Pow(0.0206 , 2.0) + 1) * (Math.Pow(1000.0 / 12200.0, 2.0) + 1);
			_gain *= Math.Sqrt( (Math.Pow( 0.1077, 2.0) + 1) * (Math.Pow(0.7379, 2.0) + 1));

			this.Clear();
		}

		public void FilterBuffer(double[] data, uint start, uint length) 
		{
			int lat = 1500;
			// Runs 1500 samples before start, wrapping circularly, with outputs discarded to warm
			// the state, which is not cleared first; start 100 on a 48000-sample array begins at
			// 46600.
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
			return _gain * input;	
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
