/*
 * Publishes the T10 reverberation time for each channel and filter by reading it from the
 * ReverbTimeCache shared per audio file, computing nothing itself. Each value is flagged valid
 * only when finite, and progress advances once per channel–filter pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using PrideRia.Domain.Parameters;
using IxvoRix;

internal sealed class ReverbParameter2 : Parameter
{
    public ReverbParameter2(AudioFile af) : base(af)
    {
        this.Type = ParamType.PAR_T10;
        this.Class = ParamClass.PC_REVERB;
        this.ShortName = "$Tx_{10dB}$";
        this.LongName = "Reverberation Time $T_{10dB}$";
        this.Unit = "s";
        this.IsFrequencyIndependent = false;
        this.IsDistanceIndependent = false;
        this.IsDualChannel = false;
        this.IsGroup = false;
        this.IsOctaveOnly = false;
        this.RequiresExpAvg = false;
        this.Decimals = 3;
    }

    #region IParameter methods

    protected override void DoCalculate(List<FilterId> filter, CancellationToken cancelToken, IProgress<int> progress)
    {
        short ch;
        float val;

        ReverbTimeCache cache = ReverbTimeCache.GetForFile(_af);

        ProgressReporter prog = new ProgressReporter(progress, _channels * filter.Count);
        for (ch = 0; ch < _channels; ch++)
        {
            foreach (FilterId fid in filter)
            {
                cancelToken.ThrowIfCancellationRequested();                    
                // NaN or infinite cache results are still stored but flagged invalid.
                val = cache.Get10(ch, fid);
                this.SetValue(ch, fid, val, !float.IsNaN(val) && !float.IsInfinity(val));
                prog.ReportStep();
            }
        }
    }
    #endregion
}
