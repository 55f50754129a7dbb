using System;
using System.Collections.Generic;
using System.Drawing;

namespace PrideRia.Services
{
    /// <summary>
    /// Various mathematical utilities maths
    /// </summary>
    public static class MathUtil
    {
        /// <summary>
        /// Integer Log-2 Function
        /// </summary>
        public static int Log2(int value)
        {
            // Rounds up, so 1000 gives 10 (log2 ≈ 9.97).
            return (int)Math.Ceiling(Math.Log(value) / Math.Log(2));
        }

        /// <summary>
        /// Function to determine if a value is a power of two
        /// </summary>
        public static bool IsPowerOf2(int value)
        {
            // Clearing the lowest set bit leaves zero only for a single bit: 8 & 7 = 0, 12 & 11 =
            // 8. 0 also yields true.
            return ((value & (value - 1)) == 0);
        }

        /// <summary>
        /// Function to calculate the addition of two logarithmic values
        /// </summary>
        /// <param name="a">Value-a</param>
        /// <param name="b">Value-b</param>
        /// <returns>Correct addition of two logarithmic values a and b (in log terms, not Pa^2!)</returns>
        public static double EnergyAdd(double a, double b)
        {
            // Adds on the power scale: 60 dB + 60 dB gives 10·log10(2·10^6) ≈ 63.01 dB.
            double Sa2 = Math.Pow(10, a / 10);
            double Sb2 = Math.Pow(10, b / 10);
            return 10 * Math.Log10(Sa2 + Sb2);
        }

        /// <summary>
        /// Function to calculate the subtraction of two logarithmic values
        /// </summary>
        /// <param name="a">Value-a</param>
        /// <param name="b">Value-b</param>
        /// <returns>Correct subtraction(a-b) of two logarithmic values a and b (in log terms, not Pa^2!)</returns>
        public static double EnergySub(double a, double b)
        {
            // 63.01 dB − 60 dB gives about 60 dB. If b equals a the result is negative infinity,
            // and if b is larger it is NaN.
            double Sa2 = Math.Pow(10, a / 10);
            double Sb2 = Math.Pow(10, b / 10);
            return 10 * Math.Log10(Sa2 - Sb2);
        }

        /// <summary>
        /// Function to calculate linear regression
        /// </summary>
        public static Tuple<double, double, double> Regression(List<PointF> list)
        {
            // Least-squares line y = m·x + c. Returns (m, c, r). For (0,1), (1,3), (2,5) it gives
            // m = 2, c = 1, r = 1.
            double m, n, c;
            double A = 0.0;
            double D = 0.0;
            double sumx;
            double sumx2, sumxy, sumy, sumy2;
            sumx = 0.0;             /* set all sums to zero  */
            sumy = 0.0;
            sumx2 = 0.0;
            sumxy = 0.0;
            sumy2 = 0.0;

            // Sorts the caller's list in place, so its order changes.
            list.Sort((a, b) => a.X == b.X ? 0 : a.X < b.X ? -1 : 1);

            foreach (var pt in list)
            {
                sumx = sumx + pt.X;          /*  calculate sum of x */
                sumy = sumy + pt.Y;          /*  and of y */
                sumx2 = sumx2 + pt.X * pt.X;    /*  and the rest */
                sumxy = sumxy + pt.X * pt.Y;
                sumy2 = sumy2 + pt.Y * pt.Y;
            }
            // n·Σx² − (Σx)². This is zero for an empty list, one point, or all x equal; m is then
            // NaN and c is 0.
            n = (list.Count * sumx2 - sumx * sumx);
            // SumXY now holds n·Σxy − Σx·Σy, the numerator shared by the slope and r.
            sumxy = list.Count * sumxy - sumx * sumy; // (4c)

            if (Math.Abs(n) < float.Epsilon)
            {
                m = double.NaN;
                c = 0;
            }
            else
            {
                /* calculate  m */
                m = sumxy / n;
                /* calculate  c */
                c = (sumy - m * sumx) / list.Count;
            }

            /* calculate  r */
            D = (list.Count * sumx2 - sumx * sumx) * (list.Count * sumy2 - sumy * sumy);
            // Zero when all x or all y are equal; r is then NaN.
            if (Math.Abs(D) < float.Epsilon)
            {
                A = double.NaN;
            }
            else
            {
                A = sumxy / Math.Sqrt(D) /* 4c */;
            }

            return new Tuple<double, double, double>(m, c, A);
        }

        /// <summary>
        /// Solves y = m·x + c for x, e.g. m = −2, c = 10, y = 4 gives 3. Only slopes below
        /// −float.Epsilon are solved; otherwise NaN.
        /// </summary>
        public static double RegressionX(Tuple<double, double, double> cofs, double y)
        {
            double ret = double.NaN;
            
            if (cofs.Item1 < -float.Epsilon)
            {
                ret = (y - cofs.Item2) / cofs.Item1;
            }

            return ret;
        }

        /// <summary>
        /// E.g. m = 2, c = 1, x = 3 gives 7.
        /// </summary>
        public static double RegressionY(Tuple<double, double, double> cofs, double x)
        {
            return cofs.Item1 * x + cofs.Item2;
        }

        /// <summary>
        /// Least-squares fit over indices Start..Stop inclusive, with the index as x. Stop must be
        /// a valid index into pData. Start ≥ Stop returns E_NOK with all outputs 0.
        /// </summary>
        public static Error CalcSlope(double[] pData, long Start, long Stop, out double rc, out double offset, out double cc)
        {
            Error err = Error.E_OK;
            rc = offset = cc = 0;
            const double INVALID_SIGNAL = -1000;

            if (Start >= Stop)
            {
                err = Error.E_NOK;
            }
            else
            {
                double x, y;
                double X, Y, X2, Y2, XY;
                double Comp1, Comp2;
                long n = 0;
                long i;

                X = 0; Y = 0; X2 = 0; Y2 = 0; XY = 0;

                for (i = Start; i <= Stop; i++)
                {
                    x = i;
                    y = pData[i];
                    // Samples at or below −1000 are left out of the sums and the count.
                    if (y > INVALID_SIGNAL)
                    {
                        X += x;
                        Y += y;
                        X2 += x * x;
                        XY += x * y;
                        Y2 += y * y;
                        n++;
                    }
                }
                Comp1 = n * X2 - X * X;
                Comp2 = n * XY - X * Y;

                if (Comp1 < float.Epsilon)
                {
                    rc = Single.MaxValue;
                    offset = 0;
                    err = Error.E_NOK;
                }
                else
                {
                    rc = Comp2 / Comp1;
                    // Math.Max guards the division when every sample was excluded.
                    offset = (Y - (rc) * X) / Math.Max(n, 1);
                }
                Comp1 = (n * X2 - X * X) * (n * Y2 - Y * Y);
                if (Comp1 < float.Epsilon)
                {
                    cc = -10;
                    err = Error.E_NOK;
                }
                else
                {
                    /* 4c */
                    cc = Comp2 / Math.Sqrt(Comp1);
                }
            }
            return err;
        }
    }
}
