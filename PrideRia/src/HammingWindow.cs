using System;

/// <summary>
/// Evaluated with the 0.54/0.46 coefficients.
/// </summary>
sealed class HammingWindow : PrideRia.Domain.Window.Window
{
	public HammingWindow(int n, int nh) : base(n, nh)
	{
	}


	/// <summary>
	/// Retrieve window value. Note that calculation is made
	/// on demand, based on range n.
	/// </summary>
	/// <param name="i">Index</param>
	/// <param name="n">Range</param>
	/// <returns>Window value</returns>

	public override double Value(int i, int n)
	{
		// Both ends give 0.08 instead of 0; i = n/2 gives 1.0.
		return 0.54 - 0.46 * Math.Cos(2.0 * Math.PI * i / n);
	}
}
