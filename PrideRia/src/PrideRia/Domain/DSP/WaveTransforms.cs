/*
 * Applies Transformer operations to whole audio files. Each operation clones the source file,
 * resizes the clone to 1 << Log2 of the source sample count, copies the source samples in and
 * zero-fills the rest, runs the transform in place on the clone's channel buffers and saves it.
 * Spectrum, FFT, IFFT and Flatten save under a temporary name, load the result through the Waves
 * registry marked changed and new, and return its key, or an empty string when resizing fails or
 * an exception is caught. AutoCorrelate, CrossCorrelate and Convolve save under a caller-given
 * name and return an Error code instead.
 */
using System;
using PrideRia.Services;
using IxvoRix;

namespace PrideRia.Domain.DSP
{
	public static unsafe class WaveTransforms
	{
		public static unsafe string Spectrum(AudioFile af)
		{	
			string retVal = string.Empty;
			try 
			{
				AudioFile af2 = new AudioFile(af);
				string newName = PathUtil.NewTempName();
				af2.FileName = newName;
				// A failed resize is reported through ErrorHandler and the clone is disposed
				// before the empty key is returned.
				Error err = (Error) af2.SetSampleCount(1 << MathUtil.Log2(af.SampleCount));
				if(err != Error.E_OK) 
				{
					ErrorHandler.HandleError(err);
					af2.Dispose();
					return retVal;
				}
				
				using(Transformer tr = new Transformer()) 
				{
					for(Int16 ch = 0; ch < af.Channels; ch++)
					{
						double* ptrDataTemp = af2.get_DataPtr(ch);
						double* ptrData = af.get_DataPtr(ch);
					
						// The clone is filled up to the source's own count; every index from there
						// to the clone's count is then set to zero, so the padding is explicitly
						// silent whatever the resize left there.
						for(int i = 0; i < af.SampleCount; i++)
						{
							ptrDataTemp[i] = ptrData[i];
						}

						for(int i = af.SampleCount; i < af2.SampleCount; i++)
						{
							ptrDataTemp[i] = 0;
						}
						tr.Spectrum(af2.SampleCount, ptrDataTemp);
					}
				}
				// Transformer.Spectrum leaves magnitudes only in the lower half, so the count is
				// halved before saving; a padded count of 4096 keeps 2048 magnitude values.
				af2.SetSampleCount(af2.SampleCount / 2);				

				af2.Save();
				af2.Dispose();				
				// The file is saved and disposed before LoadWave reads it back from the temporary
				// name.
				clsWave w = Waves.Instance().LoadWave(newName);
				w.Changed = true;
				w.NewRecording = true;
				retVal = w.Key;
			}

			catch(Exception exc)
			{
				ExceptionHandler.HandleException(exc);
				retVal = string.Empty;
			}

			return retVal;
		}

		/// <summary>
		/// Autocorrelation of each channel, saved under newName. Exceptions return E_NOK.
		/// </summary>
		public static unsafe Error AutoCorrelate(AudioFile af, string newName)
		{
			try
			{																
				AudioFile af2 = new AudioFile(af);
				af2.FileName = newName; 
				// Unlike Spectrum, a failed resize is returned to the caller rather than reported
				// here.
				Error err = (Error) af2.SetSampleCount(1 << MathUtil.Log2(af.SampleCount)); 
				if(err != Error.E_OK) 
				{
					af2.Dispose();
					return err;
				}
				
				using(Transformer t = new Transformer()) 
				{
					for(Int16 ch = 0; ch < af.Channels; ch++)
					{
						double* p2 = af2.get_DataPtr(ch);
						double* p = af.get_DataPtr(ch);

						for(int i = 0; i < af.SampleCount; i++)
						{
							p2[i] = p[i];
						}
						for(int i = af.SampleCount; i < af2.SampleCount; i++)
						{
							p2[i] = 0;
						}

						// The autocorrelation overwrites the clone's channel, which is then saved
						// under newName at its full padded length.
						t.AutoCorrelation(af2.SampleCount, p2);								
					}
				}

				af2.Save();
				af2.Dispose();
			} 
			
			catch(Exception exc)
			{
				ExceptionHandler.HandleException(exc);
				return Error.E_NOK;
			}

			return Error.E_OK;
		}

		public static unsafe Error CrossCorrelate(AudioFile af, string crossName, string dstName)
		{
			Error err = Error.E_OK;
			try 
			{
				AudioFile afCC = new AudioFile();
				// A reference that fails to load ends the method with the load error before any
				// output is created.
				err = (Error) afCC.Load(crossName);

				if(err != Error.E_OK)
					return err;

				AudioFile af2 = new AudioFile(af);
				af2.FileName = dstName;
				err = (Error) af2.SetSampleCount(1 << MathUtil.Log2(af.SampleCount));

				if(err != Error.E_OK) 
				{
					af2.Dispose();
					return err;
				}
				// The reference is resized to the clone's padded count so both spectra have the
				// same length; if this fails, the transforms are skipped, yet the clone is still
				// saved and the resize error returned.
				err = (Error) afCC.SetSampleCount(af2.SampleCount);
				if(err == Error.E_OK)
				{
					using(Transformer tr = new Transformer()) 
					{
						for(Int16 ch = 0; ch < af.Channels; ch++)
						{
							double * p2 = af2.get_DataPtr(ch);
							// A mono reference is reused for every channel; with exactly two
							// channels they are paired. The transform works on a copy, as it
							// overwrites the reference with its spectrum.
							double[] reference = afCC.get_Data(afCC.Channels == 2 ? ch : (short)0);
							double * p3 = af.get_DataPtr(ch);

							for(int i = 0; i < af.SampleCount; i++)
							{
								p2[i] = p3[i];
							}
							for(int i = af.SampleCount; i < af2.SampleCount; i++)
							{
								p2[i] = 0;
							}

							// The reference array is pinned so its address stays fixed while
							// CrossCorrelation writes its spectrum into it; the correlation result
							// lands in af2's channel.
							fixed (double * p = reference)
								tr.CrossCorrelation(af2.SampleCount, p2, p);								
						}
					}
				}

				afCC.Dispose();			
				af2.Save();
				af2.Dispose();
			} 
			
			catch(Exception exc)
			{
				ExceptionHandler.HandleException(exc);
				err = Error.E_NOK;
			}

			return err;
		}

		public static unsafe Error Convolve(AudioFile af, string convName, string dstName)
		{
			Error err = Error.E_OK;
			try 
			{
				AudioFile afCC = new AudioFile();
				err = (Error) afCC.Load(convName);

				if(err != Error.E_OK)
					return err;

				AudioFile af2 = new AudioFile(af);
				af2.FileName = dstName;
				err = (Error) af2.SetSampleCount(1 << MathUtil.Log2(af.SampleCount));
				if(err != Error.E_OK) 
				{
					af2.Dispose();
					return err;
				}

				err = (Error) afCC.SetSampleCount(af2.SampleCount);
				if(err == Error.E_OK)
				{
					using(Transformer tr = new Transformer()) 
					{
						for(Int16 ch = 0; ch < af.Channels; ch++)
						{
							double * p2 = af2.get_DataPtr(ch);
							// Reference channels pair with output channels as in CrossCorrelate.
							double[] reference = afCC.get_Data(afCC.Channels == 2 ? ch : (short)0);
							double * p3 = af.get_DataPtr(ch);

							for(int i = 0; i < af.SampleCount; i++)
							{
								p2[i] = p3[i];
							}
							for(int i = af.SampleCount; i < af2.SampleCount; i++)
							{
								p2[i] = 0;
							}

							// The convolution result replaces af2's channel; the reference array
							// holds its spectrum afterwards.
							fixed (double * p = reference)
								tr.Convolution(af2.SampleCount, p2, p);								
						}
					}
				}

				afCC.Dispose();			
				af2.Save();
				af2.Dispose();
			} 
			
			catch(Exception exc)
			{
				ExceptionHandler.HandleException(exc);
				err = Error.E_NOK;
			}

			return err;
		}

		public static unsafe string FFT(AudioFile af)
		{
			string retVal = string.Empty;
			try 
			{
				AudioFile af2 = new AudioFile(af);
				string newName = PathUtil.NewTempName();
				af2.FileName = newName;
				
				// save as a stereo (complex) signal
				af2.Channels = 2;
				Error err = (Error) af2.SetSampleCount(1 << MathUtil.Log2(af.SampleCount)); 
				
				if(err != Error.E_OK) 
				{
					ErrorHandler.HandleError(err);
					af2.Dispose();
					return retVal;
				}
				
				using(Transformer tr = new Transformer()) 
				{				
					// only 2 channels, because transform of real-only input yields
					// a complex output
					double* re = af2.get_DataPtr(0);
					double* im = af2.get_DataPtr(1);
					double* p1 = af.get_DataPtr(0);
					double* p2 = af.get_DataPtr(1);

					// A mono source gives a zero imaginary channel, and p2 is only dereferenced
					// when the source has a second channel; channels beyond the second are
					// ignored.
					for(int i = 0; i < af.SampleCount; i++)
					{
						re[i] = p1[i];
						im[i] = af.Channels > 1 ? p2[i] : 0;
					}
					for(int i = af.SampleCount; i < af2.SampleCount; i++)
					{
						re[i] = 0;
						im[i] = 0;
					}
					// The complex result is written back into the two channels, so the saved file
					// holds real parts in channel 0 and imaginary parts in channel 1.
					tr.FFT(af2.SampleCount, re, im);								
				}

				af2.Save();
				af2.Dispose();				
				clsWave w = Waves.Instance().LoadWave(newName);
				w.Changed = true;
				w.NewRecording = true;
				retVal = w.Key;
			}

			catch(Exception exc)
			{
				ExceptionHandler.HandleException(exc);
				retVal = string.Empty;
			}

			return retVal;
		}

		public static unsafe string IFFT(AudioFile af)
		{
			string retVal = string.Empty;
			try 
			{
				AudioFile af2 = new AudioFile(af);
				string newName = PathUtil.NewTempName();
				af2.FileName = newName;
				
				// save as a stereo (complex) signal
				af2.Channels = 2;
				Error err = (Error) af2.SetSampleCount(1 << MathUtil.Log2(af.SampleCount)); 
				
				if(err != Error.E_OK) 
				{
					ErrorHandler.HandleError(err);
					af2.Dispose();
					return retVal;
				}
				
				using(Transformer t = new Transformer()) 
				{				
					// only 2 channels, because transform of real-only input yields
					// a complex output
					double* re = af2.get_DataPtr(0);
					double* im = af2.get_DataPtr(1);


					double* p1 = af.get_DataPtr(0);
					double* p2 = af.get_DataPtr(1);

					for(int i = 0; i < af.SampleCount; i++)
					{
						re[i] = p1[i];
						im[i] = af.Channels > 1 ? p2[i] : 0;
					}
					for(int i = af.SampleCount; i < af2.SampleCount; i++)
					{
						re[i] = 0;
						im[i] = 0;
					}
					// Reads the same two-channel layout FFT writes, so an FFT result can be fed
					// straight back; the inverse output keeps that layout.
					t.IFFT(af2.SampleCount, re, im);								
				}

				af2.Save();
				af2.Dispose();				
				clsWave w = Waves.Instance().LoadWave(newName);
				w.Changed = true;
				w.NewRecording = true;
				retVal = w.Key;
			}

			catch(Exception exc)
			{
				ExceptionHandler.HandleException(exc);
				retVal = string.Empty;
			}

			return retVal;
		}

		public static unsafe string Flatten(AudioFile af)
		{
			string retVal = string.Empty;
			try 
			{
				AudioFile af2 = new AudioFile(af);
				string newName = PathUtil.NewTempName();
				af2.FileName = newName;
				Error err = (Error) af2.SetSampleCount(1 << MathUtil.Log2(af.SampleCount));
				if(err != Error.E_OK) 
				{
					ErrorHandler.HandleError(err);
					af2.Dispose();
					return retVal;
				}
				
				using(Transformer tr = new Transformer()) 
				{
					for(Int16 ch = 0; ch < af.Channels; ch++)
					{
						double* ptrDataTemp = af2.get_DataPtr(ch);
						double* ptrData = af.get_DataPtr(ch);
					
						for(int i = 0; i < af.SampleCount; i++)
						{
							ptrDataTemp[i] = ptrData[i];
						}
						for(int i = af.SampleCount; i < af2.SampleCount; i++)
						{
							ptrDataTemp[i] = 0;
						}
						// Each channel is replaced by the response that inverts its own spectrum,
						// at the padded length.
						tr.FlattenResponse(af2.SampleCount, ptrDataTemp, af.SampleRate, 0, 0);
					}
				}

				af2.Save();
				af2.Dispose();				
				clsWave w = Waves.Instance().LoadWave(newName);
				w.Changed = true;
				w.NewRecording = true;
				retVal = w.Key;
			}

			catch(Exception exc)
			{
				ExceptionHandler.HandleException(exc);
				retVal = string.Empty;
			}

			return retVal;
		}
	}
}
