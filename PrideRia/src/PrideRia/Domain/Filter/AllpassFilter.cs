/*
 * Pass-through filter: Exec returns its input unchanged, FilterBuffer leaves data as is and no
 * delay is reported.
 */
using System;

namespace PrideRia.Domain.Filter
{
	public class AllpassFilter : IFilter
	{
		public AllpassFilter()
		{
		}

		public void FilterBuffer(double[] data, uint start, uint length) 
		{
		}

		public double Exec(double input)
		{
			return input;
		}

		public void Clear()
		{			
		}

		public Int32 Delay
		{
			get
			{
				return 0;
			}
		}
	}
}
