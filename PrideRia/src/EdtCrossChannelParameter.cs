/*
 * Fills one corrected early decay time per channel and requested filter from the reverberation
 * times cached for the audio file. The constructor sets the metadata that marks it as a per-band
 * reverb parameter in seconds with two decimals.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using IxvoRix;
using PrideRia.Domain.Parameters;

internal sealed class EdtCrossChannelParameter : Parameter
{
    public EdtCrossChannelParameter(AudioFile currentAF)
      : base(currentAF)
    {
        Type = ParamType.PAR_EDT_CC;
        Class = ParamClass.PC_REVERB;
        ShortName = "EDTcc";
        LongName = "Early Decay Time - Chu and Chin";
        Unit = "s";
        IsFrequencyIndependent = false;
        IsDistanceIndependent = false;
        IsDualChannel = false;
        IsGroup = false;
        IsOctaveOnly = false;
        RequiresExpAvg = false;
        Decimals = 2;
    }

    protected override void DoCalculate(List<FilterId> filterIds, CancellationToken token, IProgress<int> progress)
    {
        var reverbTimes = ReverbTimeCache.GetForFile(_af);
        // The step total is channels times requested filters; for example, 2 channels and 10
        // filters give 20 ReportStep calls.
        var progressCounter = new ProgressReporter(progress, _channels * filterIds.Count);

        for (short channel = 0; channel < this._channels; channel++)
        {
            foreach (FilterId filterId in filterIds)
            {
                // Cancellation is checked before each value, so a cancel can leave earlier
                // channels and filters already set.
                token.ThrowIfCancellationRequested();
                float value = reverbTimes.GetCorrEdt(channel, filterId);
                // NaN or infinite results are still stored, but they are flagged invalid.
                SetValue(channel, filterId, value, (!float.IsNaN(value) && !float.IsInfinity(value)));
                progressCounter.ReportStep();
            }
        }
    }
}
