/*
 * Measures one frequency-independent value per channel with CrestFactorMeter.SFDR and stores it
 * under the single filter slot FilterId.WN. The loop checks for cancellation and reports progress
 * once per channel. A meter result at or below -1000 is stored as NaN and flagged invalid.
 */
using PrideRia.Domain.Parameters;
using IxvoRix;
using System;
using System.Collections.Generic;
using System.Threading;

internal sealed class SfdrParameter : Parameter
{
    public SfdrParameter(AudioFile pAf) : base(pAf)
    {
        this.Type = ParamType.PAR_SFDR;
        this.Class = ParamClass.PC_ELA;
        this.ShortName = ResourceStrings.GetString(-782288371);
        this.LongName = ResourceStrings.GetString(-782288368);
        this.Unit = ResourceStrings.GetString(-782293304);
        this.IsFrequencyIndependent = true;
        this.IsDistanceIndependent = false;
        this.IsDualChannel = false;
        this.IsGroup = false;
        this.IsOctaveOnly = false;
        this.RequiresExpAvg = false;
        this.Decimals = 1;
    }

    protected override void DoCalculate(List<FilterId> pFilterList, CancellationToken pCancelToken, IProgress<int> pProgress)
    {
        ProgressReporter monitor = new ProgressReporter(pProgress, this._channels);
        for (short i = 0; i < this._channels; i = (short) (i + 1))
        {
            pCancelToken.ThrowIfCancellationRequested();
            double defaultValue = CrestFactorMeter.SFDR(this._af, i);
            // Example: a result of -1200 becomes NaN, while -40.5 is kept as is.
            defaultValue = (defaultValue > -1000.0) ? defaultValue : double.NaN;
            // The value is flagged valid only when it is finite, which also excludes the NaN set
            // just above.
            base.SetValue(i, FilterId.WN, defaultValue, !double.IsNaN(defaultValue) && !double.IsInfinity(defaultValue));
            monitor.ReportStep();
        }
    }
}
