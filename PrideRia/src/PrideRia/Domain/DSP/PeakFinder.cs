using System;

namespace PrideRia.Domain.DSP
{
	public static class PeakFinder
	{

		/// <summary>
		/// Returns a fractional index of the largest positive sample, refined by a parabola through
		/// it and its two neighbours. If no sample is above zero, index 0 is used.
		/// </summary>
		public static unsafe double FindPeakPoly(double *buffer, Int64 length)
		{
			int ax, bx, cx;
			double retVal, Ya, Yb, Yc, A, B, C; 
			int i;

			// find absolute peak position
			double m = 0;
			int k = 0; 
			for(i = 0; i < length; i++)
				if(buffer[i] > m) 
				{
					m = buffer[i];
					k = i;
				}
        
			// use cyclic buffer
			ax = k - 1; 
			bx = k; 
			cx = k + 1; 

			// Neighbours wrap around the buffer ends, so a peak at index 0 or length-1 still has
			// three points.
			Ya = buffer[(ax+length)%length];
			Yb = buffer[bx];
			Yc = buffer[cx%length];

			// Lagrange interpolation, dx = 1.0
			// 3 points needed 
			A = Ya / ((ax-bx)*(ax-cx));
			B = Yb / ((bx-ax)*(bx-cx));
			C = Yc / ((cx-ax)*(cx-bx));
			
			// Vertex of the Lagrange parabola; with ax=k-1, bx=k, cx=k+1, equal Ya and Yc give
			// exactly k.
			retVal = (A * (bx+cx) + B * (ax+cx) + C * (ax+bx)) / (2*(A+B+C));

			// k is in the range for polynomial fit
			retVal = (retVal < 0) ? 0 : retVal;
			// The result is clamped to [0, length-1] because a wrapped neighbour can put the
			// vertex outside the buffer.
			retVal = (retVal > length-1) ? length-1 : retVal;

			return retVal;
		}
	}
}
