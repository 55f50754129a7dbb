using System;
namespace PrideRia.Services
{
    public class LogInterpolator : Interpolator
    {
        #region Constructors
        public LogInterpolator((double, double)[] xy) : base(xy)
        {
        }
        #endregion Constructors

        //Interpolation Type
        public override double Interpolate(double x)
        {
            int i = Locate(x);
            // Lets do log-log interpolation between this point and the next
            int j = i + 1;
            double xx = points[i].Item1;
            double delx = points[j].Item1 - xx;
            double y1 = points[i].Item2;
            double y2 = points[j].Item2;
            if (delx == 0.0)
                throw new OverflowException();
            x = LogerithmicInterpolation(xx, x, points[j].Item1);
            double skx2x = (points[j].Item1 - x) / delx;
            double skx1x = (x - xx) / delx;
            double y = skx2x * y1 + skx1x * y2;
            return y;
        }

        /// <summary>
        /// Performs an interpolation using a logarithmic function at position x where x1 < x < x0
        /// </summary>
        /// <param name="x0">f(X0) = Y0</param>
        /// <param name="x"></param>
        /// <param name="x1">f(X1) = Y1</param>
        /// <returns>Interpolated value f(x) = Y</returns>
        private double LogerithmicInterpolation(double x0, double x, double x1)
        {
            // Clamped to 0.01 so that Log never receives zero or a negative value.
            x = Math.Max(x, 0.01);
            x0 = Math.Max(x0, 0.01);
            x1 = Math.Max(x1, 0.01);

            // b and a are chosen so that b·ln(a·x) passes through x0 at x0 and through x1 at x1.
            double b = (x0 - x1) / Math.Log(x0 / x1);
            double a = Math.Exp(x1 / b) / x1;
            double y = b * Math.Log(a * x);
            //convert exponential to linear function
            return y;
        }

    }
}
