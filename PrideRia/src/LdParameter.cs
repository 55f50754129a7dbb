/*
 * Computes the level difference between the two channels of a file for each requested filter,
 * using a PAR_MAGNITUDE parameter of the same file, and is valid only for two-channel files.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using IxvoRix;

using PrideRia;
using PrideRia.Domain.Parameters;

internal sealed class LdParameter : Parameter
{

    public LdParameter(AudioFile af) : base(af)
    {

        Type = ParamType.PAR_LD;
        Class = ParamClass.PC_LEVEL;
        ShortName = strings.PAR_LD_ShortName;
        LongName = strings.PAR_LD_LongName;
        Unit = strings.PAR_LD_Unit;

        IsFrequencyIndependent = false;
        IsDistanceIndependent = false;
        IsDualChannel = true;
        IsGroup = false;
        IsOctaveOnly = false;
        RequiresExpAvg = true;

        Decimals = 2;
    }

    public override bool IsParamValid
    {
        get
        {
            return _af.Channels == 2;
        }
    }

    protected override void DoCalculate(List<FilterId> fids, CancellationToken ct, IProgress<int> pr)
    {

        Parameter magnitude = ParameterFactory.Instance().Create(ParamType.PAR_MAGNITUDE, _af);
        ProgressReporter tp = new ProgressReporter(pr, fids.Count);

        foreach (FilterId fid in fids)
        {

            ct.ThrowIfCancellationRequested();

            // Channel 0 minus channel 1, e.g. 72.4 and 70.1 give 2.3; there is one value per
            // filter, so progress counts filters, not channels.
            float ld = (float) (magnitude.GetValue(0, fid) - magnitude.GetValue(1, fid));

            // The same difference is stored for every channel of the filter.
            for (short ch = 0; ch < _channels; ch++)
            {
                SetValue(ch, fid, ld, !float.IsNaN(ld) && !float.IsInfinity(ld));
            }

            tp.ReportStep();
        }
    }
}
