/*
 * Fills the reverberation-time parameter from the audio file's shared reverberation-time cache,
 * one value per channel and filter. NaN or infinite results are passed with a false validity flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxvoRix;
using System.Threading;
using PrideRia.Domain.Parameters;
using PrideRia.App.Settings;

internal sealed class ReverbTxParameter : Parameter
{
    public ReverbTxParameter(IxvoRix.AudioFile Data) : base(Data)
    {
        Type = ParamType.PAR_TX;
        Class = ParamClass.PC_REVERB;
        // TxInterval is read once here, so the names stay fixed if the setting changes later; for
        // example, an interval of 30 gives "T30".
        ShortName = "T" + PrideRia.App.Settings.Settings.Instance().TxInterval.ToString();
        LongName = "Reverberation Time T" + PrideRia.App.Settings.Settings.Instance().TxInterval.ToString() + " (ISO Schroeder)";
        Unit = "s";
        IsFrequencyIndependent = false;
        IsDistanceIndependent = false;
        IsDualChannel = false;
        IsGroup = false;
        IsOctaveOnly = false;
        RequiresExpAvg = false;
        Decimals = 3;
    }
    
    protected override void DoCalculate(List<FilterId> filterIds, CancellationToken cancelToken, IProgress<int> prog)
    {
        short ch;
	    float rt;
        ReverbTimeCache RT = ReverbTimeCache.GetForFile(_af);
        // The progress total is channels times filters, and each pair reports one step.
        ProgressReporter per = new ProgressReporter(prog, _channels * filterIds.Count);
        
        for (ch = 0; ch < _channels; ch++)
        {
            foreach (FilterId id in filterIds)
            {
                // Cancellation is checked before each pair, so a cancelled run throws partway
                // through and keeps the earlier values.
                cancelToken.ThrowIfCancellationRequested();
			    rt = RT.GetX(ch, id);
			    SetValue(ch, id, rt, (!float.IsNaN(rt) && !float.IsInfinity(rt)));
                per.ReportStep();
            }
        }
    }
}
