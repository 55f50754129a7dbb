/*
 * Computes a single broadband value through Adrienne.CalcRsub for two-channel files with an Ind
 * receiver, and stores it under channel 0 and FilterId.FlatC.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using IxvoRix;

using PrideRia;
using PrideRia.Domain.Parameters;
using PrideRia.Services;

internal sealed class RsubParameter : Parameter
{
    public RsubParameter(AudioFile af) : base(af)
    {

        Type = ParamType.PAR_RSUB;
        Class = ParamClass.PC_ABS;
        ShortName = strings.PAR_RSUB_ShortName;
        LongName = strings.PAR_RSUB_LongName;
        Unit = strings.PAR_RSUB_Unit;

        IsFrequencyIndependent = true;
        IsDistanceIndependent = false;
        IsGroup = false;
        IsDualChannel = true;
        IsOctaveOnly = false;
        RequiresExpAvg = true;

        Decimals = 1;
    }

    public override bool IsParamValid
    {
        get
        {
            return _af.Channels == 2 && _af.Receiver == AudioFile.ReceiverType.Ind;
        }
    }

    protected override void DoCalculate(List<FilterId> fids, CancellationToken ct, IProgress<int> pr)
    {

        // Cancellation is checked only once, since the whole calculation is a single call.
        ct.ThrowIfCancellationRequested();

        // This NaN start value is what gets stored, as invalid, if CalcRsub leaves it unchanged.
        float rsub = float.NaN;

        Adrienne.CalcRsub(_af, ref rsub);
        SetValue(0, FilterId.FlatC, rsub, !float.IsNaN(rsub) && !float.IsInfinity(rsub));

        // Progress jumps straight to 100 in one report.
        if (pr != null) pr.Report(100);


    }
}
