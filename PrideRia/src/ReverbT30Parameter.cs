/*
 * Parameter reporting T30 reverberation time in seconds, to three decimals, for each channel and
 * requested filter band. DoCalculate reads each value from the per-file ReverbTimeCache, checks
 * the cancellation token before each lookup, and reports one progress step per channel and band.
 */
using System;
using System.Collections.Generic;
using IxvoRix;
using PrideRia.Domain.Parameters;
using System.Threading;
using System.Linq;

internal sealed class ReverbT30Parameter : Parameter
{
	#region Constructors
	public ReverbT30Parameter(AudioFile audioFile) : base(audioFile)
	{
		Type = ParamType.PAR_T30;
		Class = ParamClass.PC_REVERB;
		ShortName = "T30";
		LongName = "Reverberation time(T30)";
		Unit = "s";
		IsFrequencyIndependent = false;
		IsDistanceIndependent = false;
		IsDualChannel = false;
		IsGroup = false;
		IsOctaveOnly = false;
		RequiresExpAvg = false;
		Decimals = 3;
	}
	#endregion

	#region Methods
	protected override void DoCalculate(List<FilterId> filterIds, CancellationToken ct, IProgress<int> progress)
	{
		var t30 = ReverbTimeCache.GetForFile(_af);
		var progressHandler = new ProgressReporter(progress, _channels * filterIds.Count);

		for (short ch = 0; ch < _channels; ch++)
		{
			foreach (var filterId in filterIds)
			{
				ct.ThrowIfCancellationRequested();

				float val = t30.Get30(ch, filterId);
				// NaN or infinite values are still stored but are flagged invalid.
				SetValue(ch, filterId, val, !float.IsNaN(val) && !float.IsInfinity(val));

				progressHandler.ReportStep();
			}
		}
	}
	#endregion
};
