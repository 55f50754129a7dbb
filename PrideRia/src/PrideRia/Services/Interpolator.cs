namespace PrideRia.Services
{
    public abstract class Interpolator
    {
        /// <summary>
        /// data vector. This is a set of x and f(x) value pairs for performing the interpolation
        /// </summary>
        protected (double, double)[] points;

        // Constructor

        public Interpolator((double, double)[] xy)
        {
            points = xy;
        }

        /// <summary>
        /// Interpolate the y-Value at the given x-Value.
        /// </summary>
        /// <param name="x">x-Value at which to interpolate</param>
        /// <returns>interpolated y-Value at x</returns>
        public abstract double Interpolate(double x);

        /**************************
        * PROTECTED METHODS
        **************************/
        #region Protected Methods

        /// <summary>
        /// Find the location in the dataset where the interpolation must take place.
        /// This is done by bi-secting the available value pairs until only two
        /// interpolation points are left.
        /// </summary>
        /// <remarks>
        /// Precondition:  The x-Values are either strictly monotonuosly increasing
        /// or decreasing 
        /// </remarks>
        /// <param name="x">Value at which to interpolate. x must not be greater 
        /// or less than the smallest or largest x value in the dataset.</param>
        /// <returns>index to the x value closest below the required x value</returns>
        protected int Locate(double x)
        {
            // Lets do a binary search since we have no clue on where x fits
            // into our points vector.
            int nValues = points.Length;

            //Find out if vector is ranging from low to high or high to low
            bool bAscending = points[nValues - 1].Item1 > points[0].Item1;

            // Bisection keeps x between points[l] and points[h]. It ends with h == l + 1, so l + 1
            // is always a valid index when there are at least two points.
            int l = 0;
            int h = nValues - 1;

            while ((h - l) > 1)
            {
                int nHalf = (h + l) / 2;
                // Example with ascending xs {1,2,4,8} and x = 3: nHalf = 1 sets l = 1, then nHalf
                // = 2 sets h = 2, so the result is 1.
                if ((x >= points[nHalf].Item1) == bAscending)
                    l = nHalf;
                else
                    h = nHalf;

            }
            return l;
        }
        #endregion
    }
}
