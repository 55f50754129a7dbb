/*
 * Combines two IEC1260Filter stages, both fed the same sample, into one weighted output. It also
 * filters a ring buffer in place after priming both filters on the 1500 samples that come before
 * the block.
 */
using IxvoRix;
using PrideRia.Domain.Filter;
using IEC1260Filter = PrideRia.Domain.Filter.IEC1260Filter;

internal sealed class FilterChain : IFilter
{
	#region Private Members
	
	private			int				_length;
	private			IEC1260Filter	_wFilter;
	private			IEC1260Filter	_aFilter;

	#endregion
	
	
	#region CTR
	
	public FilterChain(int length)
	{
		// The length goes to both filters as uint. Clear then resets their state before the first
		// sample.
		_length = length;
		_wFilter = new IEC1260Filter(FilterId.WListener, (uint) _length);
		_aFilter = new IEC1260Filter(FilterId.AListener, (uint) _length);
		Clear();
	}
	
	#endregion
	
	#region IFilter Interface
	
	public int Delay {
			get { return(0); }
	}
	
	public void FilterBuffer(double[] start, uint begin, uint amount) {
		// Filter 1500 samples from cyclical buffer
		int predecessor = 1500;
		// For example, with begin 100 and a 48000-sample buffer, first is -1400, and the loop
		// wraps it to 46600.
		int first		= (int) begin - predecessor;
		while (first < 0) { first += start.Length;}
		for (int i = 0; i < predecessor; i ++) {
			// The outputs are discarded. These calls only carry filter state forward, and the
			// state is not cleared first.
			Exec(start[(first + i)%start.Length]);
		}

		for (long i = 0; i < amount; ++ i) {
			start[(begin + i)%start.Length] = Exec(start[(begin + i)%start.Length]);
		}
	}
	
	public double Exec(double input) {
		// Accummulate weighted sum from two filter results
		double all;
		all   = _wFilter.Exec(input);
		// 0.177828 is about -15 dB, so the A path enters the sum 15 dB below the W path. The fixed
		// 7.968 gain is then applied to the sum.
		all  +=	_aFilter.Exec(input) * 0.177828; // 10-^(15/20)!!!
		return(7.968 * all);
	}

	public void Clear() {
		_wFilter.Clear();
		_aFilter.Clear();
	}

	#endregion				
}
