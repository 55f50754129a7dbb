/*
 * Soft-clips a sample range of each channel in place, rewriting only samples whose magnitude,
 * relative to a clip level given in dB, passes the threshold.
 */
using System;
using PrideRia.Services;
using IxvoRix;

namespace PrideRia.Domain.DSP
{
	public static class Effects
	{
		public static unsafe Error SoftClip(AudioFile af, int start, int length, float cliplevel, float threshold)
		{
			try 
			{
				double cliplevelLin = Math.Pow(10, cliplevel / 20.0f);
				for(Int16 ch = 0; ch < af.Channels; ch++)
				{
					double * ptrTemp = af.get_DataPtr(ch);
					for(int i = start; i < start + length; i++)
					{
						double v = ptrTemp[i] / cliplevelLin;
						
						// compress
						if(Math.Abs(v) > threshold)
						{
							// With threshold 0.5, v = 1.0 becomes 0.5 + 0.5·tanh(1) ≈ 0.881; tanh
							// stays below 1, so output stays under the clip level.
							if(v > 0)
								v = threshold + (1.0-threshold) * Math.Tanh((v-threshold)/(1.0-threshold));
							else
								v = -(threshold + (1.0-threshold) * Math.Tanh((-v-threshold)/(1.0-threshold)));
							ptrTemp[i] = v * cliplevelLin;
						}
					}
				}
			}
			catch(Exception exc)
			{
				ExceptionHandler.HandleException(exc);
			}
			return Error.E_OK;
		}
	}
}
