/*
 * Linear interpolation between the two stored points that bracket x, found by the base class's
 * bisection.
 */
using System;

namespace PrideRia.Services
{
    public class LinearInterpolator : Interpolator
    {
        public LinearInterpolator((double, double)[] xy) : base(xy)
        {
        }

        public override double Interpolate(double x)
        {
            int i = Locate(x);
            double delx;
            // Lets do linear interpolation between this point and the next
            int j = i + 1;
            double x1 = points[i].Item1;
            double x2 = points[j].Item1;
            double y1 = points[i].Item2;
            double y2 = points[j].Item2;

            delx = x2 - x1;
            if (delx == 0.0)
                throw new OverflowException();
            // Example: for points (1,10) and (3,30) with x = 2, both weights are 0.5, giving 20.
            // Two points with equal x values throw OverflowException above.
            double skx2x = (x2 - x) / delx;
            double skx1x = (x - x1) / delx;
            double y = skx2x * y1 + skx1x * y2;

            return y;
        }
    }
}
