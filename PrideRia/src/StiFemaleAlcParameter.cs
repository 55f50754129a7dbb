/*
 * Defines three Parameter subclasses that fill per-channel values in DoCalculate. Each one checks
 * the cancellation token and reports one progress step per stored value. StiFemaleAlcParameter
 * turns the female STI value into a level through SpeechIndexCache. CxParameter computes Cx per
 * band over an interval taken from the application settings. T30CcParameter copies corrected T30
 * values from ReverbTimeCache. Validity comes from the source parameter or from whether the value
 * is finite.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using IxvoRix;
using PrideRia.Domain.Parameters;
using PrideRia.Services;

internal sealed class StiFemaleAlcParameter : Parameter
{
	public StiFemaleAlcParameter(AudioFile file) : base(file)
	{
		base.Type = ParamType.PAR_STIFEMALE_ALC;
		base.Class = PrideRia.Domain.Parameters.ParamClass.PC_SPEECH;
		base.ShortName = ResourceStrings.GetString(-782288866);
		base.LongName = ResourceStrings.GetString(-782288853);
		base.Unit = ResourceStrings.GetString(-782293480);
		base.IsFrequencyIndependent = true;
		base.IsDistanceIndependent = false;
		base.IsDualChannel = false;
		base.IsIrNoise = true;
		base.IsGroup = false;
		base.IsOctaveOnly = true;
		base.RequiresExpAvg = false;
		base.Decimals = 0;
	}
	internal override void NotifyBaseSettingChanged(string setting)
	{
		// IsSettingRelevant always returns false, so this always goes on to OnBaseSettingChanged.
		if (SpeechIndexCache.GetInstance(_af).IsSettingRelevant(setting))
		{
			Clear();
			return;
		}
		OnBaseSettingChanged(setting);
	}
	protected override void DoCalculate(List<FilterId> filters, CancellationToken cancellationToken, IProgress<int> progress)
	{
		Parameter stiParameter = ParameterFactory.Instance().Create(ParamType.PAR_STIFEMALE, _af);
		SpeechIndexCache cache = SpeechIndexCache.GetInstance(_af);
		// One step per channel, since only one value is stored per channel.
		ProgressReporter reporter = new ProgressReporter(progress, _channels);
		for (short channel = 0; channel < _channels; channel += 1)
		{
			cancellationToken.ThrowIfCancellationRequested();
			// Reads the broadband STI from PAR_STIFEMALE and stores the converted level in the
			// IRLENGTH slot. Its validity comes from the source parameter's IRLENGTH entry.
			double value = cache.ComputeLevelFromIndex(stiParameter.GetValue(channel, FilterId.LIN));
			SetValue(channel, FilterId.IRLENGTH, value, stiParameter.IsValueValid(channel, FilterId.IRLENGTH));
			reporter.ReportStep();
		}
	}
}

internal class CxParameter : Parameter
{
	/// <summary>
	/// The interval in seconds, refreshed together with the names whenever the interval setting
	/// changes.
	/// </summary>
	protected float cxIntervalSeconds;
	public CxParameter(AudioFile file) : base(file)
	{
		base.Type = ParamType.PAR_CX;
		base.Class = PrideRia.Domain.Parameters.ParamClass.PC_RATIO;
		base.Unit = ResourceStrings.GetString(-782293304);
		base.IsFrequencyIndependent = false;
		base.IsDistanceIndependent = false;
		base.IsGroup = false;
		base.IsDualChannel = false;
		base.IsOctaveOnly = false;
		base.RequiresExpAvg = false;
		base.Decimals = 2;
		UpdateNames();
	}
	internal override void NotifyBaseSettingChanged(string setting)
	{
		// A change of the interval setting renames the parameter and clears stored values, so they
		// are computed again with the new interval.
		if (setting == ResourceStrings.GetString(-782335433))
		{
			UpdateNames();
			Clear();
			return;
		}
		OnBaseSettingChanged(setting);
	}
	private void UpdateNames()
	{
		float cxInterval = PrideRia.App.Settings.Settings.Instance().CxInterval;
		// The setting is in milliseconds: 50 gives 0.05 s and names that contain 50.
		cxIntervalSeconds = cxInterval / 1000f;
		base.ShortName = ResourceStrings.GetString(-782308172) + cxInterval;
		base.LongName =
			ResourceStrings.GetString(-782327851) +
			cxInterval +
			ResourceStrings.GetString(-782358632);
	}
	protected override void DoCalculate(List<FilterId> filters, CancellationToken cancellationToken, IProgress<int> progress)
	{
		Parameter irLengthParameter = ParameterFactory.Instance().Create(ParamType.PAR_IRLENGTH, _af);
		ProgressReporter reporter = new ProgressReporter(progress, _channels * filters.Count);
		for (short channel = 0; channel < _channels; channel += 1)
		{
			foreach (FilterId filterId in filters)
			{
				cancellationToken.ThrowIfCancellationRequested();
				// The IR length value is truncated to int before it is passed on.
				float cx = Iso3382.CalcCx(channel, _af, filterId, cxIntervalSeconds, (int)irLengthParameter.GetValue(channel, filterId));
				// Results below -1000 become NaN, so they are stored as invalid.
				cx = ((cx < -1000f) ? float.NaN : cx);
				SetValue(channel, filterId, (double)cx, !float.IsNaN(cx) && !float.IsInfinity(cx));
				reporter.ReportStep();
			}
		}
	}
}

internal sealed class T30CcParameter : Parameter
{
	public T30CcParameter(IxvoRix.AudioFile file) : base(file)
	{
		base.Type = PrideRia.Domain.Parameters.ParamType.PAR_T30_CC;
		base.Class = PrideRia.Domain.Parameters.ParamClass.PC_REVERB;
		base.ShortName = ResourceStrings.GetString(-782289670);
		base.LongName = ResourceStrings.GetString(-782289905);
		base.Unit = ResourceStrings.GetString(-782293498);
		base.IsFrequencyIndependent = false;
		base.IsDistanceIndependent = false;
		base.IsDualChannel = false;
		base.IsGroup = false;
		base.IsOctaveOnly = false;
		base.RequiresExpAvg = false;
		base.Decimals = 2;
	}
	protected override void DoCalculate(List<IxvoRix.FilterId> filters, CancellationToken cancellationToken, IProgress<int> progress)
	{
		ReverbTimeCache cache = ReverbTimeCache.GetForFile(_af);
		ProgressReporter reporter = new ProgressReporter(progress, _channels * filters.Count);
		for (short channel = 0; channel < _channels; channel += 1)
		{
			foreach (IxvoRix.FilterId filterId in filters)
			{
				cancellationToken.ThrowIfCancellationRequested();
				float value = cache.GetCorr30(channel, filterId);
				// A value counts as valid only when it is finite.
				SetValue(channel, filterId, (double)value, !float.IsNaN(value) && !float.IsInfinity(value));
				reporter.ReportStep();
			}
		}
	}
}
