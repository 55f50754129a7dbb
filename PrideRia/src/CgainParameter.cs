/*
 * Computes one calibration gain value in dB through Adrienne.CalcCgain and stores it under a
 * single filter slot; the parameter is only valid for two-channel soundfield recordings.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using IxvoRix;
using PrideRia.Domain.Parameters;

internal sealed class CgainParameter
	: Parameter
{
	public override bool IsParamValid => _af.Channels == 2 && _af.Receiver == AudioFile.ReceiverType.Soundfield;

	protected override void DoCalculate(List<FilterId> filters, CancellationToken ct, IProgress<int> progress)
	{
		ct.ThrowIfCancellationRequested();
		float outValue = float.NaN;
		Adrienne.CalcCgain(_af, ref outValue);
		// The value stays NaN unless CalcCgain overwrites it, so a NaN or infinite result is
		// stored but marked as not valid.
		SetValue(0, FilterId.ID_IXcb, outValue, !float.IsNaN(outValue) && !float.IsInfinity(outValue));
		if (progress != null)
		{
			progress.Report(100);
		}
	}

	public CgainParameter(AudioFile audioFile)
		: base(audioFile)
	{
		base.Type = ParamType.PAR_CGAIN;
		base.Class = ParamClass.PC_ABS;
		ShortName = "CGAIN";
		LongName = "Calibration Gain";
		Unit = "dB";
		IsFrequencyIndependent = true;
		IsDistanceIndependent = false;
		IsGroup = false;
		IsDualChannel = true;
		IsOctaveOnly = false;
		RequiresExpAvg = false;
		Decimals = 3;
	}
}
