/*
 * Reports the peak-to-noise ratio in dB for each channel and filter by reading values from the
 * file's shared ReverbTimeCache instead of computing them here, and updates progress once for each
 * channel–filter pair.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using IxvoRix;
using PrideRia.Domain.Parameters;

internal sealed class PnrParameter
	: Parameter
{
	protected override void DoCalculate(List<FilterId> filters, CancellationToken ct, IProgress<int> progress)
	{
		ReverbTimeCache reverbTimeCache = ReverbTimeCache.GetForFile(_af);
		ProgressReporter progressReporter = new ProgressReporter(progress, _channels * filters.Count);
		short channel = 0;
		while (channel < _channels)
		{
			foreach (FilterId item in filters)
			{
				ct.ThrowIfCancellationRequested();
				float floatValue = reverbTimeCache.GetPnr(channel, item);
				// Cache values of -1000 or below are turned into NaN, and SetValue then records
				// them as not valid.
				floatValue = ((floatValue > -1000f) ? floatValue : float.NaN);
				SetValue(channel, item, floatValue, !float.IsNaN(floatValue) && !float.IsInfinity(floatValue));
				progressReporter.ReportStep();
			}
			channel = (short)(channel + 1);
		}
	}

	public PnrParameter(AudioFile audioFile)
		: base(audioFile)
	{
		base.Type = ParamType.PAR_PNR;
		base.Class = ParamClass.PC_LEVEL;
		ShortName = "PNR";
		LongName = "Peak-To-Noise Ratio (PNR) [dB]";
		Unit = "dB";
		IsFrequencyIndependent = false;
		IsDistanceIndependent = false;
		IsDualChannel = false;
		IsGroup = false;
		IsOctaveOnly = false;
		RequiresExpAvg = false;
		Decimals = 0;
	}
}
