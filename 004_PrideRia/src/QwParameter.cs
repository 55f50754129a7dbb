using IxvoRix;
using PrideRia.Domain.Parameters;
using System;
using System.Collections.Generic;
using System.Threading;

/// <summary>
/// Per-band value from Adrienne.CalcQw for two-channel binaural files, stored on channel 0.
/// </summary>
internal sealed class QwParameter : Parameter
{
	public override bool IsParamValid
	{
		get
		{
			return this._af.Channels == 2 && this._af.Receiver == AudioFile.ReceiverType.RT_BINAURAL;
		}
	}

	public QwParameter(AudioFile af) : base(af)
	{
		this.Type = ParamType.PAR_QW;
		this.Class = ParamClass.PC_ABS;
		this.ShortName = ResourceStrings.GetString(-782287773);
		this.LongName = ResourceStrings.GetString(-782287768);
		this.Unit = ResourceStrings.GetString(-782293498);
		this.IsFrequencyIndependent = false;
		this.IsDistanceIndependent = false;
		this.IsGroup = false;
		this.IsDualChannel = true;
		this.IsOctaveOnly = false;
		this.RequiresExpAvg = false;
		this.Decimals = 2;
	}

	protected override void DoCalculate(List<FilterId> flist, CancellationToken token, IProgress<int> prog)
	{
		token.ThrowIfCancellationRequested();
		float[] array = new float[49];
		Adrienne.CalcQw(this._af, array);
		// Starts at index 1, so FilterId 0 is never set here, unlike RiParameter.
		int num = 1;
		while (num < 43)
		{
			// Negative output is treated as missing and stored as an invalid NaN.
			float value = (array[num] >= 0f) ? array[num] : float.NaN;
			this.SetValue(0, (FilterId)num, value, !float.IsNaN(value) && !float.IsInfinity(value));
			num++;
		}
		if (prog != null)
		{
			prog.Report(100);
		}
	}
}
