/*
 * Fills the T10 CC parameter from the audio file's shared reverberation-time cache, one value per
 * channel and filter. NaN or infinite values are still stored but are passed with a false validity
 * flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxvoRix;
using System.Threading;
using PrideRia.Domain.Parameters;

internal sealed class ReverbT10Parameter : Parameter
{
    public ReverbT10Parameter(IxvoRix.AudioFile Data) : base(Data)
    {
        Type = ParamType.PAR_T10_CC;
        Class = ParamClass.PC_REVERB;
        ShortName = "T10 CC";
        LongName = "Delay of Clear Channel T10";
        Unit = "ms";
        IsFrequencyIndependent = false;
        IsDistanceIndependent = false;
        IsDualChannel = false;
        IsGroup = false;
        IsOctaveOnly = false;
        RequiresExpAvg = false;
        Decimals = 2;
    }
    
    protected override void DoCalculate(List<FilterId> filterIds, CancellationToken cancelToken, IProgress<int> prog)
    {
        short ch;
	    float delay;
        ReverbTimeCache RT = ReverbTimeCache.GetForFile(_af);
        // The progress total is channels times filters, one step per pair; for example, 2 channels
        // and 8 filters give 16 steps.
        ProgressReporter per = new ProgressReporter(prog, _channels * filterIds.Count);
        
        for (ch = 0; ch < _channels; ch++)
        {
            foreach (FilterId id in filterIds)
            {
                // Cancellation is checked before each pair, so a cancelled run throws partway
                // through and keeps the values already set.
                cancelToken.ThrowIfCancellationRequested();
                delay = RT.GetCorr10(ch, id);
                SetValue(ch, id, delay, (!float.IsNaN(delay) && !float.IsInfinity(delay)));
                per.ReportStep();
            }
        }
    }
}
