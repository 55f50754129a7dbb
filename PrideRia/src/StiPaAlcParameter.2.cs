/*
 * Converts each channel's STIPA index into a level in dB(A) through the SpeechIndexCache, taking
 * validity from the STIPA parameter the factory supplies; there is one progress step per channel,
 * with cancellation checked before each.
 */
using System.Collections.Generic;

using PrideRia;
using PrideRia.Domain.Parameters;

using IxvoRix;
using System;
using System.Threading;

sealed class StiPaAlcParameter : PrideRia.Domain.Parameters.Parameter
{
	public StiPaAlcParameter(AudioFile af)
		: base(af)
	{
		Type = ParamType.PAR_STIPA_ALC;
		Class = ParamClass.PC_SPEECH;

		ShortName = SR.Get(SRID.ParamName_STIPAalc);
		LongName = SR.Get(SRID.ParamName_STIPAalcL);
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
		// Settings the cache depends on invalidate the stored results; all other settings go to
		// the base handler.
		if (SpeechIndexCache.GetInstance(_af).IsSettingRelevant(setting))
			Clear();
		else
			OnBaseSettingChanged(setting);
	}


	protected override void DoCalculate(List<FilterId> filtersIn, CancellationToken token, IProgress<int> progress)
	{
		Parameter	parSTIPA	= ParameterFactory.Instance().Create(ParamType.PAR_STIPA, _af);
		var			cache		= SpeechIndexCache.GetInstance(_af);

		var	mgr = new ProgressReporter(progress, _channels);
		for (short chnl = 0; chnl < _channels; ++chnl)
		{
			// Are we killed?
			token.ThrowIfCancellationRequested();

			// Each channel reads the STIPA value at default(FilterId), maps it to a level and
			// stores it as its single frequency-independent result.
			var		value	= cache.ComputeLevelFromIndex(parSTIPA.GetValue(chnl, default(FilterId)));

			SetValue(chnl, FilterId.filterT, value, parSTIPA.IsValueValid(chnl, FilterId.filterT));

			mgr.ReportStep();
		}
	}
}
