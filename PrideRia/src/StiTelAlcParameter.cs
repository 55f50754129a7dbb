/*
 * Derives a per-channel level in dB(A) from the STITEL index. The factory supplies the STITEL
 * parameter, the SpeechIndexCache maps its value to a level, and the STITEL validity for the same
 * filter is carried over.
 */
using System.Collections.Generic;

using PrideRia;
using PrideRia.Domain.Parameters;

using IxvoRix;
using System.Threading;
using System;

sealed class StiTelAlcParameter : PrideRia.Domain.Parameters.Parameter
{
	public StiTelAlcParameter(AudioFile af)
		: base(af)
	{
		Type = ParamType.PAR_STITEL_ALC;
		Class = ParamClass.PC_SPEECH;

		ShortName = SR.Get(SRID.ParamName_STITELAlc);
		LongName = SR.Get(SRID.ParamName_STITELalcL);
		Unit = SR.Get(SRID.unit_dBA);

		IsFrequencyIndependent = true;
		IsDistanceIndependent = false;
		IsDualChannel = false;
		IsIrNoise = true;
		IsGroup = false;
		IsOctaveOnly = true;
		RequiresExpAvg = false;
		Decimals = 0;
	}


	internal override void NotifyBaseSettingChanged(string setting)
	{
		// Results are cleared when the cache reports the setting as relevant; otherwise the base
		// class handles it.
		if (SpeechIndexCache.GetInstance(_af).IsSettingRelevant(setting))
			Clear();
		else
			OnBaseSettingChanged(setting);
	}


	protected override void DoCalculate(List<FilterId> filtersIn, CancellationToken token, IProgress<int> progress)
	{
		Parameter	parSTITEL	= ParameterFactory.Instance().Create(ParamType.PAR_STITEL, _af);
		var			cache		= SpeechIndexCache.GetInstance(_af);


		var mgr = new ProgressReporter(progress, _channels);
		for (short chnl = 0; chnl < _channels; ++chnl)
		{
			token.ThrowIfCancellationRequested();

			var value = cache.ComputeLevelFromIndex(parSTITEL.GetValue(
					chnl,
					default(FilterId)));
			// Stored under filterT as the single frequency-independent value for the channel.
			SetValue(
				chnl,
				FilterId.filterT,
				value,
				parSTITEL.IsValueValid(chnl, default(FilterId)));

			mgr.ReportStep();
		}
	}
}
