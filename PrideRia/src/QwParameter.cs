/*
 * Per-band, dual-channel parameter that applies only to two-channel binaural recordings. One call
 * to Adrienne.CalcQw fills a 49-element array. Entries 1 through 42 are stored on channel 0, with
 * the array index cast to FilterId. Cancellation is checked only before that call, and progress
 * jumps straight to 100 at the end.
 */
using IxvoRix;
using PrideRia.Domain.Parameters;
using System;
using System.Collections.Generic;
using System.Threading;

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
		float[] values = new float[49];
		Adrienne.CalcQw(this._af, values);
		// Index 0 is never stored, so the stored bands run from 1 to 42.
		int band = 1;
		while (band < 43)
		{
			// A negative result such as -1 becomes NaN and is flagged as invalid.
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
