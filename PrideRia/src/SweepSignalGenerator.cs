/*
 * Generates a sine sweep from a start frequency to an end frequency, either linear or logarithmic,
 * into a buffer of the requested length. The length given to the constructor serves as the time
 * base: sample i sits at time i divided by it. The requested length divided by it gives the sweep
 * duration, so the end frequency is reached at the end of the buffer. The defaults are 1000 to
 * 10000 with the logarithmic form, since linearSweep starts false.
 */
using System;

internal sealed class SweepSignalGenerator : ResultSource
{

	//for a chirp
	int fft_length;
	float mf0;    //Start-frequency
	float mf1;    //end-frequency
	bool linearSweep;

	internal SweepSignalGenerator(int fft_length)
	{
		this.fft_length = fft_length;
		SetStartFrequency(1000.0f);
		SetEndFrequency(10000.0f);
	}

	internal float GetStartFrequency() { return mf0; }
	internal void SetStartFrequency(float fo)
	{
		mf0 = fo;
	}
	internal float GetEndFrequency() { return mf1; }
	internal void SetEndFrequency(float fo)
	{
		mf1 = fo;
	}
	internal bool IsLinearSweep() { return linearSweep; }
	internal void SetLinearSweep(bool linearSweep)
	{
		this.linearSweep = linearSweep;
	}

	//-------------------
	//  GetValues
	//-------------------
	internal override double[] GetValues(int fft_length)
	{
		var buffer = new double[fft_length];
		if (IsLinearSweep())
		{
			CreateLinChirp(buffer, fft_length);
		}
		else
		{
			CreateLogChirp(buffer, fft_length);
		}
		return buffer;
	}

	//--------------------
	//  CreateLinChirp
	//--------------------
	private void CreateLinChirp(double[] buffer, int fft_length)
	{
		//-------------------
		// Local variables
		//-------------------
		int i;
		double sampling_time;

		//---------------------------------
		// Calculate normalized timeshift
		//---------------------------------
		double wf0 = 2 * Math.PI * GetStartFrequency();
		double wf1 = 2 * Math.PI * GetEndFrequency();
		// maxTime is the sweep duration in those time units; for example, a requested 2048 with a
		// stored 1024 gives 2.
		double maxTime = (double)fft_length / (double)this.fft_length;

		//-----------------
		// Create signal
		//-----------------
		for (i = 0; i < fft_length; i++)
		{
			sampling_time = (double)i / (double)this.fft_length;
			// The quadratic phase term makes the angular frequency rise linearly from wf0 at time
			// zero to wf1 at maxTime.
			double phase = wf0 * sampling_time + (wf1 - wf0) * sampling_time * sampling_time / (2 * maxTime);
			buffer[i] = Math.Sin(phase);
		}
	}

	//--------------------
	//  CreateLogChirp
	//--------------------
	private void CreateLogChirp(double[] buffer, int fft_length)
	{
		int i;
		double signalTime;

		//Determine Startfrequency, Endfrequency
		double fStart = GetStartFrequency();
		double fEnd = GetEndFrequency();
		double lowFrequency = 2.0 * Math.PI * fStart;
		double highFrequency = 2.0 * Math.PI * fEnd;

		//Calculate normalized timeshift
		double timeshift = Math.Log(highFrequency / lowFrequency);
		double maxDuration = (double)fft_length / (double)this.fft_length;

		//Create signal
		for (i = 0; i < fft_length; i++)
		{
			signalTime = (double)i / (double)this.fft_length;
			// The phase derivative is lowFrequency times exp(signalTime / maxDuration *
			// timeshift), so the frequency grows exponentially from fStart and equals fEnd when
			// signalTime reaches maxDuration.
			buffer[i] = Math.Sin(maxDuration * lowFrequency / timeshift * (Math.Exp(signalTime / maxDuration * timeshift) - 1.0));
		}
	}
}
