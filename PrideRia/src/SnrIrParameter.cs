/*
 * Copies the GetSnr value from the file's ReverbTimeCache into this parameter for each channel and
 * filter, turning sentinel values into invalid entries.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using IxvoRix;

using PrideRia;
using PrideRia.Domain.Parameters;

internal sealed class SnrIrParameter : Parameter
{
    public SnrIrParameter(AudioFile af) : base(af)
    {

        Type = ParamType.PAR_SNRIR;
        Class = ParamClass.PC_INTERNAL;
        ShortName = strings.PAR_SNRIR_ShortName;
        LongName = strings.PAR_SNRIR_LongName;
        Unit = strings.PAR_SNRIR_Unit;

        IsFrequencyIndependent = false;
        IsDistanceIndependent = false;
        IsDualChannel = false;
        IsGroup = false;
        IsOctaveOnly = false;
        RequiresExpAvg = false;

        Decimals = 1;
    }

    protected override void DoCalculate(List<FilterId> fids, CancellationToken ct, IProgress<int> pr)
    {

        double d;
        // The cache is fetched once and then queried for every channel and filter.
        ReverbTimeCache irn = ReverbTimeCache.GetForFile(_af);
        ProgressReporter tp = new ProgressReporter(pr, _channels * fids.Count);

        for (short ch = 0; ch < _channels; ch++)
        {
            foreach (FilterId fid in fids)
            {

                ct.ThrowIfCancellationRequested();

                d = irn.GetSnr(ch, fid);
                // Values of -1000 or lower become NaN, so -1000 itself is dropped; NaN or infinity
                // is stored with the valid flag false.
                d = d > -1000 ? d : double.NaN;
                SetValue(ch, fid, d, !double.IsNaN(d) && !double.IsInfinity(d));

                tp.ReportStep();
            }
        }
    }
}
