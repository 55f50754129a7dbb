using System;
using System.Collections.Generic;
using System.Threading;
using IxvoRix;
using PrideRia.Domain.Parameters;

internal sealed class PnrParameter
	: Parameter
{
	protected override void DoCalculate(List<FilterId> Filterschachteln, CancellationToken ct, IProgress<int> progress)
	{
		ReverbTimeCache reverbTimeCache = ReverbTimeCache.GetForFile(_af);
		ProgressReporter progressReporter = new ProgressReporter(progress, _channels * Filterschachteln.Count);
		short num = 0;
		while (num < _channels)
		{
			foreach (FilterId item in Filterschachteln)
			{
				ct.ThrowIfCancellationRequested();
				float floatValue = reverbTimeCache.GetPnr(num, item);
				// Values of -1000 or lower from the cache mean no result and are stored as NaN.
				floatValue = ((floatValue > -1000f) ? floatValue : float.NaN);
				SetValue(num, item, floatValue, !float.IsNaN(floatValue) && !float.IsInfinity(floatValue));
				progressReporter.ReportStep();
			}
			num = (short)(num + 1);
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
