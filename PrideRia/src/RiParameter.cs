/*
 * Per-band, dual-channel parameter for two-channel binaural recordings, filled by one call to
 * Adrienne.CalcRI. A flag read from the RI2016 setting picks the method variant. The flag is
 * captured at construction and refreshed when the matching setting changes, which also rebuilds
 * storage and clears results. Entries 0 through 42 are stored on channel 0, and negatives are
 * stored as NaN.
 */
using IxvoRix;
using PrideRia.App.Settings;
using PrideRia.Domain.Parameters;
using System;
using System.Collections.Generic;
using System.Threading;

internal sealed class RiParameter : Parameter
{
	/// <summary>
	/// This cached copy of Settings.RI2016 is read by DoCalculate; it changes only in the
	/// constructor or in NotifyBaseSettingChanged.
	/// </summary>
	private bool useRi2016;

	public override bool IsParamValid
	{
		get
		{
			return this._af.Channels == 2 && this._af.Receiver == AudioFile.ReceiverType.RT_BINAURAL;
		}
	}

	public RiParameter(AudioFile af) : base(af)
	{
		this.Type = ParamType.PAR_RI;
		this.Class = ParamClass.PC_ABS;
		this.ShortName = ResourceStrings.GetString(-782288050);
		this.LongName = ResourceStrings.GetString(-782288041);
		this.Unit = ResourceStrings.GetString(-782293498);
		this.IsFrequencyIndependent = false;
		this.IsDistanceIndependent = false;
		this.IsGroup = false;
		this.IsDualChannel = true;
		this.IsOctaveOnly = false;
		this.RequiresExpAvg = false;
		this.Decimals = 2;
		this.useRi2016 = Settings.Instance().RI2016;
	}

	/// <summary>
	/// The matching setting is handled entirely here and is not forwarded. The flag is reread, and
	/// storage is recreated and cleared so older results are dropped. Other setting names go to
	/// OnBaseSettingChanged.
	/// </summary>
	internal override void NotifyBaseSettingChanged(string settingName)
	{
		if (settingName == ResourceStrings.GetString(-782335786))
		{
			this.useRi2016 = Settings.Instance().RI2016;
			this.CreateStorage();
			this.Clear();
			return;
		}
		this.OnBaseSettingChanged(settingName);
	}

	protected override void DoCalculate(List<FilterId> flist, CancellationToken token, IProgress<int> prog)
	{
		token.ThrowIfCancellationRequested();
		float[] values = new float[49];
		Adrienne.CalcRI(this._af, values, this.useRi2016);
		// The loop starts at 0, unlike QwParameter, so entry 0 is stored as well.
		int band = 0;
		while (band < 43)
		{
			float value = (values[band] >= 0f) ? values[band] : float.NaN;
			this.SetValue(0, (FilterId)band, value, !float.IsNaN(value) && !float.IsInfinity(value));
			band++;
		}
		if (prog != null)
		{
			prog.Report(100);
		}
	}
}
