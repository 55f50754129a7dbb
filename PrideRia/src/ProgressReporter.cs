/*
 * Turns a count of finished steps into a 0–100 percentage; Interlocked keeps the count exact when
 * several threads report steps.
 */
using System;
using System.Threading;

internal sealed class ProgressReporter
{
	private IProgress<int> ProgressIndicator;

	private int ProgressRange;

	private long ProgressCounter;

	internal ProgressReporter(IProgress<int> progress, int stepCount)
	{
		ProgressIndicator = progress;
		ProgressRange = stepCount;
		ProgressCounter = 0L;
	}

	internal void ReportStep()
	{
		float num = Interlocked.Increment(ref ProgressCounter);
		if (ProgressIndicator != null)
		{
			// For example, 3 steps of 8 report 37, because 37.5 is truncated, and the result is
			// capped at 100.
			ProgressIndicator.Report((int)Math.Min(100f, 100f * num / (float)ProgressRange));
		}
	}
}
