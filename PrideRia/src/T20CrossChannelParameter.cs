/*
 * Fills one corrected T20 reverberation time per channel and requested filter, taken from the
 * reverberation times cached for this audio file. The constructor classifies it as a per-band
 * reverb parameter in seconds.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using IxvoRix;
using PrideRia.Domain.Parameters;

internal sealed class T20CrossChannelParameter : Parameter
{
    public T20CrossChannelParameter(AudioFile currentAF)
      : base(currentAF)
    {
        Type = ParamType.PAR_T20_CC;
        Class = ParamClass.PC_REVERB;
        ShortName = "T20cc";
        LongName = "Reverberation Time T20 - Chu and Chin";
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
        // Progress counts one step per channel-filter pair; for example, 4 channels and 8 filters
        // give 32 steps.
        var progressCounter = new ProgressReporter(progress, _channels * filterIds.Count);

        for (short channel = 0; channel < this._channels; channel++)
        {
            foreach (FilterId filterId in filterIds)
            {
                // Cancellation is checked per value, so values set before a cancel remain in
                // place.
                token.ThrowIfCancellationRequested();
                float value = reverbTimes.GetCorr20(channel, filterId);
                // Non-finite results are stored anyway but marked invalid.
                SetValue(channel, filterId, value, (!float.IsNaN(value) && !float.IsInfinity(value)));
                progressCounter.ReportStep();
            }
        }
    }
}
