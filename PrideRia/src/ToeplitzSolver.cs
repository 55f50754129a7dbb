/// <summary>
/// numerical math helper class
/// </summary>
internal static class ToeplitzSolver
{
  /// <summary>
  /// Levinson algorithm for a Toeplitz system of equations
  /// </summary>
  /// <param name="n">number of rows/column matrix</param>
  /// <param name="c">diagonals of the matrix, main diagonal at index n - 1</param>
  /// <param name="b">column vector</param>
  /// <returns>solution vector</returns>
  internal static double[] SolveToeplitz(int n, double[] c, double[] b)
  {
    int t, s;
    double beta0;

    // The main diagonal must be nonzero; it seeds the order-1 forward and backward vectors.
    double[] f0 = new double[] { 1.0 / c[n - 1] };
    double[] b0 = new double[] { 1.0 / c[n - 1] };

    double[] f1;
    double[] b1;
    double[] x0 = new double[n];
    double[] x1;

    x0[0] = b[0] * b0[0];

    for (t = 2; t <= n; t++)
    {
      double a = 0.0;
      double b_ = 0.0;
      double x = 0.0;

      for (s = 1; s < t; s++)
      {
        a += (c[n - 1 + t - s] * f0[s - 1]);
        b_ += (c[n - 1 - s] * b0[s - 1]);
        x += (c[n - 1 + t - s] * x0[s - 1]);
      }

      f1 = new double[t];
      b1 = new double[t];
      // Division by zero occurs when a*b_ equals 1, which happens when a leading submatrix is
      // singular.
      beta0 = 1.0 / (1.0 - a * b_);
      f1[0] = beta0 * f0[0];

      int i;
      for (i = 1; i < t - 1; i++)
      {
        f1[i] = beta0 * f0[i] - a * beta0 * b0[i - 1];
      }

      f1[t - 1] = -a * beta0 * b0[t - 2];
      
      b1[0] = -b_ * beta0 * f0[0];

      for (i = 1; i < t - 1; i++)
      {
        b1[i] = beta0 * b0[i - 1] - b_ * beta0 * f0[i];
      }

      b1[t - 1] = beta0 * b0[t - 2];

      x1 = new double[t];

      for (i = 0; i < t - 1; i++)
      {
        // The order-t solution corrects the previous one by the residual of the new equation times
        // the backward vector.
        x1[i] = x0[i] + (b[t - 1] - x) * b1[i];
      }

      x1[t - 1] = (b[t - 1] - x) * b1[t - 1];

      f0 = f1;
      b0 = b1;
      x0 = x1;
    }

    return x0;
  }
}
