/*
 * Converts the index of the PAR_STIMALE parameter into a level per channel through the speech
 * index cache. It stores one frequency-independent value per channel.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using IxvoRix;
using PrideRia.Domain.Parameters;

internal sealed class StimulusAlcParameter : Parameter
{
    public StimulusAlcParameter(AudioFile currentAF)
      : base(currentAF)
    {
        Type = ParamType.PAR_STIMALE_ALC;
        Class = ParamClass.PC_SPEECH;
        ShortName = "STIale";
        LongName = "Alcons Ambient Noise";
        Unit = "dBSIL";
        IsFrequencyIndependent = true;
        IsDistanceIndependent = false;
        IsDualChannel = false;
        IsIrNoise = true;
        IsGroup = false;
        IsOctaveOnly = true;
        RequiresExpAvg = false;
        Decimals = 0;
    }

    internal override void NotifyBaseSettingChanged(string name)
    {
        // Settings relevant to the cache discard results, and all others go to the base handler.
        if (SpeechIndexCache.GetInstance(_af).IsSettingRelevant(name))
        {
            Clear();
        }
        else
        {
            OnBaseSettingChanged(name);
        }
    }

    protected override void DoCalculate(List<FilterId> filterIds, CancellationToken token, IProgress<int> progress)
    {
        // The values come from a PAR_STIMALE parameter that the factory creates on each
        // calculation.
        Parameter param = ParameterFactory.Instance().Create(ParamType.PAR_STIMALE, _af);
        var speechIndexCache = SpeechIndexCache.GetInstance(_af);
        double value;

        // Progress advances one step per channel.
        var progressCounter = new ProgressReporter(progress, this._channels);
        for (short channel = 0; channel < this._channels; channel++)
        {
            token.ThrowIfCancellationRequested();
            // The index is read from the F125 band, but the level is stored under FilterId.UNKNOWN
            // because the parameter is frequency independent.
            value = speechIndexCache.ComputeLevelFromIndex(param.GetValue(channel, FilterId.F125));
            // Validity is copied from the source parameter's UNKNOWN entry rather than recomputed.
            SetValue(channel, FilterId.UNKNOWN, value, param.IsValueValid(channel, FilterId.UNKNOWN));
            progressCounter.ReportStep();
        }
    }
}
