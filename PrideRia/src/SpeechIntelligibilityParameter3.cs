/*
 * Computes a speech intelligibility result for a two-channel binaural file in one pass and stores
 * it per filter on channel 0. Progress is reported only once, at the end.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using IxvoRix;
using PrideRia.Domain.Parameters;

internal sealed class SpeechIntelligibilityParameter3 : Parameter
{
    public SpeechIntelligibilityParameter3(AudioFile currentAF)
      : base(currentAF)
    {
        Type = ParamType.PAR_SI;
        Class = ParamClass.PC_ABS;
        ShortName = "SI";
        LongName = "Speech Intelligibility";
        Unit = "s";
        IsFrequencyIndependent = false;
        IsDistanceIndependent = false;
        IsGroup = false;
        IsDualChannel = true;
        IsOctaveOnly = false;
        RequiresExpAvg = false;
        Decimals = 2;
    }

    public override bool IsParamValid
    {
        get
        {
            // The parameter is valid only for exactly two channels with a BIN receiver, which
            // matches the dual-channel flag.
            return ((_af.Channels == 2) && (_af.Receiver == AudioFile.ReceiverType.BIN));
        }
    }
    protected override void DoCalculate(List<FilterId> filterIds, CancellationToken token, IProgress<int> progress)
    {
        token.ThrowIfCancellationRequested();

        // The array is indexed by FilterId cast to int, so its 49 slots must cover every filter up
        // to FOBA.
        float[] values = new float[49];
        Adrienne.CalcSI(_af, values);

        for (FilterId filterId = FilterId.OBA125; filterId <= FilterId.FOBA; filterId++)
        {
            if ((filterId <= FilterId.TWOBA125) || (filterId >= FilterId.FAKT))  /* ignore irrelevant filters */
            {
                // A negative result means no value; for example, -1 becomes NaN and is stored
                // flagged invalid.
                float value = (values[(int)filterId] < 0.0) ? float.NaN : values[(int)filterId];
                SetValue(0, filterId, value, !float.IsNaN(value) && !float.IsInfinity(value));
            }
        }

        if (progress != null)
        {
            progress.Report(100);
        }
    }
}
