using System;
using System.Linq;

namespace PrideRia.Services
{
    /// <summary>
    /// Spline is used to determines coefficients from the points
    /// </summary>
    public class SplineInterpolator : Interpolator
    {
        private double[] arrSourceXPoints;
        private double[] arrSourceYPoints;
        private double[] m;                            //assist array for calculation of coefficients
        public SplineInterpolator((double, double)[] mapPoints)
            : base(mapPoints)
        {
            this.arrSourceXPoints = new double[mapPoints.Length];
            this.arrSourceYPoints = new double[mapPoints.Length];

            for (int i = 0; i < mapPoints.Length; i++)
            {
                arrSourceXPoints[i] = mapPoints[i].Item1;
                arrSourceYPoints[i] = mapPoints[i].Item2;
            }

            // The second derivatives are computed once here and reused by every Interpolate call.
            this.m = Spline_coefficient_assist(arrSourceXPoints, arrSourceYPoints);
        }

        /// <summary>
        /// Interpolate
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns> 
        public override double Interpolate(double x)
        {
            int j = Locate(x);
            double h, m3, p3;
            int j1 = j + 1;                             //for conveniently using j+1 ,like Cj1

            h = arrSourceXPoints[j1] - arrSourceXPoints[j];
            // Duplicate X values give a zero interval, which is reported as OverflowException
            // instead of dividing by zero.
            if (h == 0)
            {                                           // two neighbouring points share the same X value
                throw new System.OverflowException();
            }
            // m3 and p3 are the linear weights of the two ends and sum to 1; at the midpoint both
            // are 0.5.
            m3 = (arrSourceXPoints[j1] - x) / h;
            p3 = (x - arrSourceXPoints[j]) / h;

            // The cubic terms vanish at both ends, so the curve passes exactly through each
            // measured point.
            double ys = m3 * arrSourceYPoints[j] + p3 * arrSourceYPoints[j1] + ((m3 * m3 * m3 - m3) * m[j]
                   + (p3 * p3 * p3 - p3) * m[j1]) * (h * h) / 6;
            return ys;                         // ys is the answer,the Y value we search for the given X value.
        }




        /// <summary>
        /// assist method for the calculation of coefficients
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private double[] Spline_coefficient_assist(double[] x, double[] y)
        {
            double[] z = new double[x.Length];
            int i, k;
            double[] u;                    // array u used for calculation
            u = new double[x.Length];
            // Natural spline: the second derivative is zero at the first point.
            u[0] = z[0] = 0;
            for (i = 1; i < x.Length - 1; i++)
            {
                double sig, p;                                          // sig=hi/(hi+h(i-1))
                // sig is the left interval's share of the two-interval span; for x = 0, 1, 3 it is
                // 1/3.
                sig = (x[i] - x[i - 1]) / (x[i + 1] - x[i - 1]);
                p = sig * u[i - 1] + 2;
                u[i] = (sig - 1) / p;
                // This starts as the change in slope across point i.
                z[i] = (y[i + 1] - y[i]) / (x[i + 1] - x[i]) - (y[i] - y[i - 1]) / (x[i] - x[i - 1]);
                z[i] = (6 * z[i] / (x[i + 1] - x[i - 1]) - sig * z[i - 1]) / p;
            }
            // The second derivative is also zero at the last point.
            u[x.Length - 1] = 0;
            // Back substitution solves the tridiagonal system, turning u into the second
            // derivatives.
            for (k = x.Length - 2; k >= 0; k--)
            {
                u[k] = u[k] * u[k + 1] + z[k];                           //u[k] is the result
            }
            return u;                                                 //return  m-> second derivative
        }
    }
}
