/*
 * Exposes the per-channel, per-band correlation value that ReverbTimeCache holds for a file. Each
 * value is marked valid only when it is finite.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using IxvoRix;
using PrideRia.App.Settings;
using PrideRia.Domain.Parameters;

internal sealed class TxCrossCorrelationParameter : Parameter
{
    public TxCrossCorrelationParameter(AudioFile af) : base(af)
    {
        Type = ParamType.PAR_TX_CC;
        Class = ParamClass.PC_REVERB;
        // The names include the TxInterval setting as it was when the object was constructed.
        // Later changes to the setting do not update an existing instance.
        ShortName = ResourceStrings.GetString(-782290148)+Settings.Instance().TxInterval+ResourceStrings.GetString(-782290128);
        LongName = ResourceStrings.GetString(-782327999)+Settings.Instance().TxInterval+ResourceStrings.GetString(-782327954);
        Unit = ResourceStrings.GetString(-782293498);
        IsFrequencyIndependent = false;
        IsDistanceIndependent = false;
        IsDualChannel = false;
        IsGroup = false;
        IsOctaveOnly = false;
        RequiresExpAvg = false;
        Decimals = 2;
    }

    protected override void DoCalculate(List<FilterId> filters, CancellationToken ct, IProgress<int> progress)
    {
        // get parameter data
        ReverbTimeCache d = ReverbTimeCache.GetForFile(_af);

        // One progress step is reported for each channel and band pair.
        ProgressReporter report = new ProgressReporter(progress, _channels * filters.Count);
        for (short ch = 0; ch < _channels; ++ch)
        {
            foreach (FilterId band in filters)
            {
                ct.ThrowIfCancellationRequested();
                float value;
                // Values are read directly from the cache for each band in the requested list,
                // with no further computation.
                value = d.GetCorrX(ch, band);
                SetValue(ch, band, value, !Single.IsNaN(value) && !Single.IsInfinity(value));
                report.ReportStep();
            }
        }
    }
}
