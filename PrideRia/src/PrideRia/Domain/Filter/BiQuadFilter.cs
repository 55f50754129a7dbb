using System;

namespace PrideRia.Domain.Filter
{
	public class BiQuadFilter : IFilter
	{	
		/// <summary>
		/// a0–a2 hold the normalized feed-forward terms and b1, b2 the feedback terms, the opposite
		/// of the b_/a_ names in computeCoeffs.
		/// </summary>
		double a0;
		double a1;
		double a2;
		double b1;
		double b2;

		double in1;
		double in2;
		double out1;
		double out2;

		internal BiQuadFilter(BiQuadType type, double f, double Fs, double Q, double dBgain, bool bandWidth)
		{
			a0 = 0;
			a1 = 0;
			a2 = 0;
			b1 = 0;
			b2 = 0;
			computeCoeffs(type, f, Fs, Q, dBgain, bandWidth);
			Clear();
		}	

		public double Exec(double in0)
		{
			double out0 = a0*in0 + a1*in1 + a2*in2 - b1*out1 - b2*out2;
			in2 = in1;
			in1 = in0;
			out2 = out1;
			out1 = out0;
			return out0;
		}

		public void FilterBuffer(double[] data, uint start, uint length) 
		{
			// Same warm-up as the other filters, but with 200 samples; state is not cleared first.
			int lat = 200;
			int Y = (int) start - lat;

			// cycle back
			while(Y < 0)
				Y += data.Length;
						
			// run the filter to steady the latency
			for(int i = 0; i < lat; i++)
			{
				Exec( data[(Y + i) % data.Length] );
			}

			for(uint i = 0; i < length; i++) 
			{
				data[(start + i) % data.Length] = Exec ( data[(start + i ) % data.Length] );
			}
		}

		public void Clear()
		{
			out1 = 0;
			out2 = 0;

			in1 = 0;
			in2 = 0;
		}
		
		public Int32 Delay
		{
			get
			{
				return 0;
			}
		}
	
		private void computeCoeffs(BiQuadType type, double f, double Fs, double Q, double dBgain, bool bandWidth)
		{
			// temporary coefficients
			double A, sn, cs, alpha, beta;
			double a_0 = 0.0;
			double a_1 = 0.0;
			double a_2 = 0.0;
			double b_0 = 0.0;
			double b_1 = 0.0;
			double b_2 = 0.0;
            

			// A = 10^(dBgain/40), e.g. 1.413 for 6 dB; only PEQ and the shelves use it.
			A = Math.Pow(10, dBgain/40);
			double w0 = 2.0 * 3.141592653589793 * f / Fs;
			sn = Math.Sin(w0);
			cs = Math.Cos(w0);
			// With bandWidth set, Q is read as a bandwidth in octaves; otherwise alpha =
			// sin(w0)/(2Q), e.g. f = 1000, Fs = 48000, Q = 0.707 gives w0 ≈ 0.1309 and alpha ≈
			// 0.0923.
			if(bandWidth)
			{
				alpha = sn * Math.Sinh( (Math.Log(2) / 2)  * Q * w0/sn);
			}
			else
			{
				alpha = sn / (2.0 * Q);
			}
			// beta enters only the LSH and HSH cases.
			beta = Math.Sqrt(A) / Q; 

			// Each case fills the six raw coefficients for one shape; LPF through APF share the
			// denominator 1 + alpha, -2cos, 1 - alpha.
			switch(type)
			{
				case BiQuadType.LPF:
					b_0 =  (1 - cs)/2.0;
					b_1 =   1 - cs;
					b_2 =  (1 - cs)/2.0;
					a_0 =   1 + alpha;
					a_1 =  -2 * cs;
					a_2 =   1 - alpha;
					break;
				case BiQuadType.HPF:
					b_0 =  (1 + cs)/2.0;
					b_1 = -(1 + cs);
					b_2 =  (1 + cs)/2.0;
					a_0 =   1 + alpha;
					a_1 =  -2 * cs;
					a_2 =   1 - alpha;
					break;
				case BiQuadType.BPCS:
					b_0 =   sn/2.0;
					b_1 =  0;
					b_2 =  -sn/2.0;
					a_0 =   1 + alpha;
					a_1 =  -2 * cs;
					a_2 =   1 - alpha;
					break;
				case BiQuadType.BPCP:
					b_0 =   alpha;
					b_1 =   0;
					b_2 =  -alpha;
					a_0 =   1 + alpha;
					a_1 =  -2 * cs;
					a_2 =   1 - alpha;
					break;
				case BiQuadType.NOTCH:
					b_0 =   1;
					b_1 =  -2 * cs;
					b_2 =   1;
					a_0 =   1 + alpha;
					a_1 =  -2 * cs;
					a_2 =   1 - alpha;
					break;
				case BiQuadType.APF:
					b_0 =   1 - alpha;
					b_1 =  -2 * cs;
					b_2 =   1 + alpha;
					a_0 =   1 + alpha;
					a_1 =  -2 * cs;
					a_2 =   1 - alpha;
					break;
				case BiQuadType.PEQ:
					b_0 =   1 + (alpha * A);
					b_1 =  -2 * cs;
					b_2 =   1 - (alpha * A);
					a_0 =   1 + (alpha / A);
					a_1 =  -2 * cs;
					a_2 =   1 - (alpha / A);
                    break;
				case BiQuadType.LSH:
					b_0 =    A*( (A+1) - (A-1) * cs + beta  *  sn);
					b_1 =  2*A*( (A-1) - (A+1) * cs                   );
					b_2 =    A*( (A+1) - (A-1) * cs - beta  *  sn);
					a_0 =        (A+1) + (A-1) * cs + beta  *  sn;
					a_1 =   -2*( (A-1) + (A+1) * cs                   );
					a_2 =        (A+1) + (A-1) * cs - beta  *  sn;
                    break;
				case BiQuadType.HSH:
					b_0 =    A*( (A+1) + (A-1) * cs + beta  *  sn);
					b_1 =  -2*A*( (A-1) + (A+1) * cs                   );
					b_2 =    A*( (A+1) + (A-1) * cs - beta  *  sn);
					a_0 =        (A+1) - (A-1) * cs + beta  *  sn;
					a_1 =    2*( (A-1) - (A+1) * cs                   );
					a_2 =        (A+1) - (A-1) * cs - beta  *  sn;
					break;
			}

			// Dividing by a_0 makes the leading feedback coefficient 1, so Exec needs no a_0 term.
			a0 = b_0 / a_0;
			a1 = b_1 / a_0;
			a2 = b_2 / a_0;
			b1 = a_1 / a_0;
			b2 = a_2 / a_0;
		}
	}
}
