/*
 * Computes the early decay time of one audio file for every channel and filter band by reading it
 * from a reverb-time cache shared per file, storing each value with a validity flag.
 */
using IxvoRix;
using PrideRia.App.Project;
using PrideRia.Domain.Parameters;
using System;
using System.Collections.Generic;
using System.Threading;

sealed class EarlyDecayTimeParameter : Parameter
{
    public EarlyDecayTimeParameter(AudioFile af) : base(af)
    {
        Type = ParamType.PAR_EDT;
        Class = ParamClass.PC_REVERB;
        ShortName = "EDT timeEDT";
        LongName = "Early Decay Time";
        Unit = "s";
        IsFrequencyIndependent = false;
        IsDistanceIndependent = false;
        IsDualChannel = false;
        IsGroup = false;
        IsOctaveOnly = false;
        RequiresExpAvg = false;
        Decimals = 3;
    }

    protected override void DoCalculate(List<FilterId> filterIds, CancellationToken ct, IProgress<int> progress)
    {

        ReverbTimeCache analyzer = ReverbTimeCache.GetForFile(_af);
        // One step per channel and band pair, so 2 channels and 10 bands give 20 progress steps.
        var stats = new ProgressReporter(progress, _channels * filterIds.Count);

        for (short channel = 0; channel < _channels; channel++)
        {
            foreach (FilterId id in filterIds)
            {
                // Cancellation is checked before each band, so a cancel stops at most one lookup
                // late.
                ct.ThrowIfCancellationRequested();

                var edt = analyzer.GetEdt(channel, id);

                // NaN or infinite results are still stored but flagged invalid, so later readers
                // can tell them apart from real values.
                SetValue(channel, id, edt, !float.IsNaN(edt) && !float.IsInfinity(edt));
                stats.ReportStep();
            }
        }
    }


}
