/*
 * Produces a per-channel, per-filter ratio parameter whose value is the negated C50 value of the
 * same audio file. The constructor fixes the parameter's metadata. DoCalculate gets the C50
 * parameter from the factory, then stores minus its value for each channel and filter, marking a
 * result valid only when it is finite.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using IxvoRix;
using Domain = PrideRia.Domain;

sealed class ClarityRatioParameter: Domain.Parameters.Parameter {
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="_af">Reference to audiofile</param>
    public ClarityRatioParameter(AudioFile _af): base(_af) {
        Type = Domain.Parameters.ParamType.PAR_H;
        Class = Domain.Parameters.ParamClass.PC_RATIO;
        ShortName = ResourceStrings.GetString(-782294158);
        LongName = ResourceStrings.GetString(-782294150);
        Unit = ResourceStrings.GetString(-782293304);
        IsFrequencyIndependent = false;
        IsDistanceIndependent = false;
        IsGroup = false;
        IsDualChannel = false;
        IsOctaveOnly = false;
        RequiresExpAvg = false;            
        Decimals = 2;
    }
    protected override void DoCalculate(List<FilterId> filters, CancellationToken token, IProgress<int> progress) {
        short ch;
        float H;
        Domain.Parameters.Parameter C50 = Domain.Parameters.ParameterFactory.Instance().Create(Domain.Parameters.ParamType.PAR_C50, _af);
        // One progress step is reported for each channel and filter pair.
        ProgressReporter Progress = new ProgressReporter(progress, _channels * filters.Count);
        for (ch = 0; ch < _channels; ch++)
            foreach (FilterId filter in filters) {
                token.ThrowIfCancellationRequested();
                H = (float)-C50.GetValue(ch, filter);
                // NaN or infinite results from C50 are still stored but flagged invalid.
                SetValue(ch, filter, H, !float.IsNaN(H) && !float.IsInfinity(H));
                Progress.ReportStep();
            }
    }
}
