/*
 * Computes a stage-support value in dB for each channel and filter band, using lower and upper
 * bounds read from the shared application settings. The constructor loads those bounds and builds
 * the names from them. When one of two specific settings changes, the bounds and names are
 * reloaded and stored results are cleared, so the next calculation uses the new window.
 * DoCalculate loops over channels and then filters, checking for cancellation at each step.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using PrideRia.Domain.Parameters;
using PrideRia.Domain.Stimulus;
using Properties = PrideRia.Properties;

//---------------------------------
//  StageSupportParameter class
//---------------------------------

internal class StageSupportParameter : Parameter
{
	/// <summary>
	/// These bounds are copied from settings only in UpdateUserParameters, so they stay fixed until
	/// a matching setting change arrives.
	/// </summary>
	protected int LowerBound;
	protected int UpperBound;

	public StageSupportParameter(IxvoRix.AudioFile af) : base(af)
	{
		Type = ParamType.PAR_STUSER;
		Class = ParamClass.PC_STAGE;
		Unit = Properties.Strings.dB;
		IsFrequencyIndependent = false;
		IsDistanceIndependent = false;
		IsDualChannel = false;
		IsGroup = false;
		IsOctaveOnly = false;
		RequiresExpAvg = false;

		Decimals = 2;

		UpdateUserParameters();	//calculate texts and time-windows
	}

	//-------------------
	//  IsParamValid
	//-------------------
	public override bool IsParamValid => !clsStimulus.IsZircon(_af.Receiver);

	//----------------------------
	//  NotifyBaseSettingChanged
	//----------------------------
	internal override void NotifyBaseSettingChanged(string sender)
	{
		// Only these two sender names refresh the bounds and clear the results; any other sender
		// goes on to the base handler instead.
		if (sender == ResourceStrings.GetString(-782335591) || sender == ResourceStrings.GetString(-782335576))
		{
			UpdateUserParameters();
			Clear();
			return;
		}
		OnBaseSettingChanged(sender);
	}

	//-----------------------
	//  UpdateUserParameters
	//-----------------------
	private void UpdateUserParameters()
	{
		LowerBound = PrideRia.App.Settings.Settings.Instance().STxLower;
		UpperBound = PrideRia.App.Settings.Settings.Instance().STxUpper;

		//Update names
		ShortName = Properties.Strings.Stage_Support + LowerBound.ToString() + Properties.Strings.ST_to + UpperBound.ToString() + Properties.Strings.i_ms_GainLP_;
		LongName = Properties.Strings.Stage_support_Gain_ + LowerBound.ToString() + Properties.Strings.ST_to + UpperBound.ToString() + Properties.Strings._infinity__ms__Low_pass_filtered_at_octave_band_frequency__dB_;
	}

	//-----------------
	//  DoCalculate
	//-----------------
	protected override void DoCalculate(List<IxvoRix.FilterId> flist, CancellationToken token, IProgress<int> progress)
	{
		short chidx;
		float newValue;
		// Progress steps total channels times filters; for example, 2 channels and 8 filters give
		// 16 steps.
		ProgressReporter progressCounter = new ProgressReporter(progress, _channels * flist.Count);
		for (chidx = 0; chidx < _channels; chidx++)
		{
			foreach (IxvoRix.FilterId f in flist)
			{
				token.ThrowIfCancellationRequested();
				newValue = IxvoRix.Iso3382.CalcStageSupport(chidx, _af, f, LowerBound, UpperBound);
				// Results below -1000 become NaN, so SetValue gets a false validity flag for them,
				// as it does for infinite results.
				if (newValue < -1000.0f) { newValue = float.NaN; }
				SetValue(chidx, f, newValue, !float.IsNaN(newValue) && !float.IsInfinity(newValue));
				progressCounter.ReportStep();
			}
		}
	}
}
