/*
 * Stores each channel's crest factor, computed by CrestFactorMeter from the audio file, as a
 * single frequency-independent dB value under filterT.
 */
using System.Collections.Generic;

using PrideRia;
using PrideRia.Domain.Parameters;

using IxvoRix;
using System.Threading;
using System;

sealed class CrestFactorParameter : PrideRia.Domain.Parameters.Parameter
{
	public CrestFactorParameter(AudioFile af)
		: base(af)
	{
		Type = ParamType.PAR_CF;
		Class = ParamClass.PC_ELA;

		ShortName = SR.Get(SRID.ParamName_CF);
		LongName = SR.Get(SRID.ParamName_CF_6);
		Unit = SR.Get(SRID.unit_dB);

		IsFrequencyIndependent = true;
		IsDistanceIndependent = false;
		IsDualChannel = false;
		IsGroup = false;
		IsOctaveOnly = false;
		RequiresExpAvg = false;
		Decimals = 1;
	}


	protected override void DoCalculate(List<FilterId> filtersIn, CancellationToken token, IProgress<int> progress)
	{
		var mgr = new ProgressReporter(progress, _channels);
		for (short chnl = 0; chnl < _channels; ++chnl)
		{
			// Are we killed?
			token.ThrowIfCancellationRequested();

			double cf = CrestFactorMeter.CF(_af, chnl);
			// NaN or infinite results are still stored but flagged invalid; one progress step
			// follows each channel, with cancellation checked before it.
			SetValue(
				chnl,
				FilterId.filterT,
				cf,
				!double.IsNaN(cf) && !double.IsInfinity(cf));

			mgr.ReportStep();
		}
	}
}
