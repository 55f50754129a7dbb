using System;

/// <summary>
/// Four-term Blackman-Harris window evaluated on demand.
/// </summary>
public sealed class BlackmanHarrisWindow : PrideRia.Domain.Window.Window
{
	public BlackmanHarrisWindow(int n, int nh) : base(n, nh)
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
		// With i running from 0 to n-1, i = 0 gives about 0.00006, the window's minimum.
		double x = 2.0 * Math.PI * i / n;

		return 0.35875
			- 0.48829 * Math.Cos(x)
			+ 0.14128 * Math.Cos(2.0 * x)
			- 0.01168 * Math.Cos(3.0 * x);
	}
}
