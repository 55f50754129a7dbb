/*
 * Runs in-place Fourier transforms on caller-owned double buffers and builds spectra, correlation,
 * convolution, spectral inversion and a Hilbert envelope on top of them. Every method fetches work
 * buffers for its size and transform kind from the shared workspace, then calls the engine with
 * them. Complex methods pack separate real and imaginary arrays into a temporary unmanaged array,
 * while real methods transform the caller's n-sample buffer directly and then read bin i as the
 * pair at 2i and 2i+1. Disposing the instance releases the workspace.
 */
using System;
using System.Runtime.InteropServices;
using PrideRia.Services;

namespace PrideRia.Domain.DSP
{

	public unsafe class Transformer : IDisposable
	{
		private CoreFft _part;
		private FftWorkspace _coreCosTableBuilder;
		private bool disposed = false;

		public Transformer()
		{
			_part = new CoreFft();
			_coreCosTableBuilder = new FftWorkspace();
		}		

	
		public unsafe void FFT(int n, double *dataR, double *dataI)
		{
			int i;
			// Both FFT and IFFT scale by 1/sqrt(n), e.g. 0.03125 for n = 1024.
			double tmp = Math.Sqrt(1.0/(double) n);

			// The complex transform here uses tables requested under the cdft type.
			FftWorkspace.FftSlot tbl = _coreCosTableBuilder.GetWorkArea(FftWorkspace.FftType.cdft, n);

			// cdft works on one interleaved array of 2n doubles, re at 2i and im at 2i+1; FFT
			// passes sign 1 and IFFT -1, otherwise the two are identical.
			double* dataTemp = (double *) Marshal.AllocHGlobal(2 * n * sizeof(double));			

			for(i = 0; i < n; i++)
			{
				dataTemp[2* i] = dataR[i];
				dataTemp[(2 * i) + 1] = dataI[i];
			}

			_part.cdft(n * 2,1,dataTemp,tbl.IntBuffer,tbl.DoubleBuffer);

			// renormalize (1/sqrt(N))
			for(i = 0; i < n; i++)
			{
				dataR[i] = tmp * dataTemp[2*i];
				dataI[i] = tmp * dataTemp[2*i+1];
			}

			Marshal.FreeHGlobal( (IntPtr) dataTemp);
		}

		public unsafe void IFFT(int n, double* dataR, double* dataI)
		{
			int i;
			double tmp = Math.Sqrt(1.0/(double) n);

			FftWorkspace.FftSlot tbl = _coreCosTableBuilder.GetWorkArea(FftWorkspace.FftType.cdft, n);

			double* dataTemp = (double *) Marshal.AllocHGlobal(2 * n * sizeof(double));			

			for(i = 0; i < n; i++)
			{
				dataTemp[2* i] = dataR[i];
				dataTemp[(2 * i) + 1] = dataI[i];
			}

			_part.cdft(n * 2, -1, dataTemp,tbl.IntBuffer,tbl.DoubleBuffer);

			// renormalize (1/sqrt(N))
			for(i = 0; i < n; i++)
			{
				dataR[i] = tmp * dataTemp[2*i];
				dataI[i] = tmp * dataTemp[2*i+1];
			}

			Marshal.FreeHGlobal( (IntPtr) dataTemp);

		}
	

		public unsafe void Spectrum(int n, double *data)
		{
			double tmp = Math.Sqrt(2.0 / n);
			FftWorkspace.FftSlot tbl = _coreCosTableBuilder.GetWorkArea(FftWorkspace.FftType.rdft, n);

			_part.rdft(n,1,data,tbl.IntBuffer,tbl.DoubleBuffer);
            
			// Magnitudes are compacted in place: bin i is read from 2i and 2i+1 and written to i,
			// which works because every later read lies above i. Only indices 1 to n/2-1 are
			// rewritten, so data[0] and the upper half keep transform values. For n = 8 the scale
			// is sqrt(2/8) = 0.5.
			for (int i = 1; i < n / 2 ; i++)
			{
				data[i] = tmp * 
					Math.Sqrt(data[2 * i] * data[2 * i] + data[2 * i + 1] * data[2 * i + 1]);
			}
		}

		public unsafe void PowerSpectrum(int n, double *data)
		{		
			FftWorkspace.FftSlot tbl = _coreCosTableBuilder.GetWorkArea(FftWorkspace.FftType.rdft, n);

			_part.rdft(n,1,data,tbl.IntBuffer,tbl.DoubleBuffer);
            
			// Same compaction as Spectrum, giving squared magnitudes without scaling.
			for (int i = 1; i < n / 2 ; i++)
			{
				data[i] =data[2 * i] * data[2 * i] + data[2 * i + 1] * data[2 * i + 1];
			}
		}

		public unsafe void AutoCorrelation(int n, double* data)
		{
			FftWorkspace.FftSlot tbl = _coreCosTableBuilder.GetWorkArea(FftWorkspace.FftType.rdft, n);

			_part.rdft(n,1,data,tbl.IntBuffer,tbl.DoubleBuffer);
            
			// Bins 1 to n/2-1 become squared magnitudes with zero imaginary part, so the inverse
			// transform gives the circular autocorrelation; data[0] and data[1] stay as rdft left
			// them. The 2/n factor is 1/512 for n = 1024.
			for (int i = 1; i < n / 2 ; i++)
			{
				data[2*i] = data[2 * i] * data[2 * i] + data[2 * i + 1] * data[2 * i + 1];
				data[2*i+1] = 0;
			}           

			_part.rdft(n,-1,data,tbl.IntBuffer,tbl.DoubleBuffer);

			for (int i = 0; i < n; i++)
				data[i] *= 2.0 / n;
		}

		public unsafe void CrossCorrelation(int n, double* data1, double* data2)
		{
			int i;
			FftWorkspace.FftSlot tbl = _coreCosTableBuilder.GetWorkArea(FftWorkspace.FftType.rdft, n);

			// Both inputs are overwritten with their transforms, so data2 returns holding a
			// spectrum.
			_part.rdft(n,1,data1,tbl.IntBuffer,tbl.DoubleBuffer);
			_part.rdft(n,1,data2,tbl.IntBuffer,tbl.DoubleBuffer);
            
			for (i = 1; i < n / 2 ; i++)
			{
				// Each bin becomes X1 times the conjugate of X2, stored in data1.
				double tmpR = data1[2 * i] * data2[2 * i] + data1[2 * i + 1] * data2[2 * i + 1];
				double tmpI = data1[2 * i + 1] * data2[2 * i] - data1[2 * i] * data2[2 * i + 1];
				data1[2 * i] = tmpR;
				data1[2 * i + 1] = tmpI;
			}

			_part.rdft(n,-1,data1,tbl.IntBuffer,tbl.DoubleBuffer);
			for (i = 0; i < n; i++)
				data1[i] *= 2.0 / n;
		}

		public unsafe void Convolution(int n, double* data1, double* data2)
		{
			int i;
			FftWorkspace.FftSlot tbl = _coreCosTableBuilder.GetWorkArea(FftWorkspace.FftType.rdft, n);

			_part.rdft(n,1,data1,tbl.IntBuffer,tbl.DoubleBuffer);
			_part.rdft(n,1,data2,tbl.IntBuffer,tbl.DoubleBuffer);
            
			for (i = 1; i < n / 2 ; i++)
			{
				// Plain product X1·X2, without the conjugate used in CrossCorrelation.
				double tmpR = data1[2 * i] * data2[2 * i] - data1[2 * i + 1] * data2[2 * i + 1];
				double tmpI = data1[2 * i] * data2[2 * i + 1] + data1[2 * i + 1] * data2[2 * i];
				data1[2 * i] = tmpR;
				data1[2 * i + 1] = tmpI;
			}

			_part.rdft(n,-1,data1,tbl.IntBuffer,tbl.DoubleBuffer);
			for (i = 0; i < n; i++)
				data1[i] *= 2.0 / n;
		}

		public unsafe void FlattenResponse(int n, double *data, int sampleRate, double f1, double f2)
		{
			FftWorkspace.FftSlot tbl = _coreCosTableBuilder.GetWorkArea(FftWorkspace.FftType.rdft, n);

			_part.rdft(n,1,data,tbl.IntBuffer,tbl.DoubleBuffer);
			// Conj and Norm
			for (int i = 1; i < n / 2 ; i++)
			{                
				// Conjugate over squared magnitude equals 1/X, so after the inverse transform data
				// holds a response that undoes the input's spectrum.
				double norm = data[2 * i] * data[2 * i] + data[2 * i + 1] * data[2 * i + 1];
				data[2 * i] = data[2 * i] / norm;
				data[2 * i + 1] = - data[2 * i + 1] / norm;
			} 

			_part.rdft(n,-1,data,tbl.IntBuffer,tbl.DoubleBuffer);
			for (int i = 0; i < n; i++)
				data[i] *= 2.0 / n;
		}

		public unsafe void RealFFT(int n, double *data)
		{
			FftWorkspace.FftSlot tbl = _coreCosTableBuilder.GetWorkArea(FftWorkspace.FftType.rdft, n);

			// Leaves the unscaled transform in data; RealIFFT adds the 2/n factor.
			_part.rdft(n,1,data,tbl.IntBuffer,tbl.DoubleBuffer);
		}

		public unsafe void RealIFFT(int n, double *data)
		{
			FftWorkspace.FftSlot tbl = _coreCosTableBuilder.GetWorkArea(FftWorkspace.FftType.rdft, n);

			_part.rdft(n, -1 ,data,tbl.IntBuffer,tbl.DoubleBuffer);
			for(int i = 0; i < n; i++)
				data[i] *= 2.0 / n;
		}

		public unsafe void Hilbert(int length, double* data) 
		{
			double* data2;
			int n;

			// get closest pow of 2 that won't truncate
			n = 1 << MathUtil.Log2(length);

			// allocate memory (x2)
			data2 = (double *) Marshal.AllocHGlobal(2 * n * sizeof(double));			
			// Make analytic signal (forced to be complex)

			// fill real component data
			for (int i = 0; i < length; i++) 
			{
				data2[ 2 * i] = data[ i];
				data2[2*i + 1] = 0;
			}			

			// pad the rest
			for(int i = length; i < n; i++)
			{
				data2[2 * i] = 0;
				data2[2 * i + 1] = 0;
			}

			// get kernel
			FftWorkspace.FftSlot tbl = _coreCosTableBuilder.GetWorkArea(FftWorkspace.FftType.cdft, n);

			// FFT
			_part.cdft(2*n,1,data2,tbl.IntBuffer,tbl.DoubleBuffer);

			// Multiply by H
			// This is the same as frequency domain eq rotation by -j*pi/2
			for(int i = 0; i < n/2; i++)
			{
				// Bins below n/2, DC included, are multiplied by -j, (a, b) → (b, -a); the rest by
				// +j, (a, b) → (-b, a). For n = 8 that splits bins 0–3 and 4–7.
				double temp = data2[2*i];
				data2[2*i] = data2[2*i+1];
				data2[2*i+1] = -temp;
			} 

			for(int i = n/2; i < n; i++)
			{
				double temp = data2[2*i];
				data2[2*i] = -data2[2*i+1];
				data2[2*i+1] = temp;
			}

			// IFFT	
			_part.cdft(2*n,-1,data2,tbl.IntBuffer,tbl.DoubleBuffer);


			// The real part of the inverse result, scaled by 1/n, serves as the quadrature signal
			// h; each sample becomes sqrt(h² + x²), so data ends up holding the envelope over its
			// original length.
			double f = 1.0 / n;
			for(int i = 0; i < length; i++) 
				data[i] = Math.Sqrt( f * f * data2[2*i] * data2[2*i] + data[i] * data[i]);

			Marshal.FreeHGlobal( (IntPtr) data2);
		}
		
		// IDisposable
		protected virtual void Dispose(bool disposing)
		{
			// Repeat calls skip the workspace; disposed is set either way.
			if(!disposed)
			{
				_coreCosTableBuilder.Dispose();
			}
			disposed = true;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		} 
	}
}
