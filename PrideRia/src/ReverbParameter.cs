/*
 * Defines four Parameter subclasses. Each constructor sets the parameter's type, class, names,
 * unit, flags and decimal places. Each DoCalculate loops over the channels, and for most types
 * also over the filters. It checks the cancellation token, computes a value and stores it with
 * SetValue together with a validity flag, then advances a ProgressReporter sized to the number of
 * steps. Inputs come either from the per-file ReverbTimeCache or from another parameter obtained
 * through ParameterFactory.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using PrideRia.Domain.Parameters;
using IxvoRix;

#region parameter derived from parameter class

/// <summary>
/// implements the reverberation time difference parameter
/// </summary>
internal sealed class ReverbParameter:Parameter
{
    /// <summary>
    /// Reverberation time difference is stored per channel and filter as a whole-number percentage.
    /// </summary>
    public ReverbParameter(AudioFile audiofile ):
        base(audiofile)
    {
        Type = ParamType.PAR_C;
        Class = ParamClass.PC_REVERB;
        ShortName = "C";
        LongName = "Reverberation Time Difference";
        Unit = "%";
        IsFrequencyIndependent = false;
        IsDistanceIndependent = false;
        IsDualChannel = false;
        IsGroup = false;
        IsOctaveOnly = false;
        RequiresExpAvg = false;
        Decimals = 0;
    }

     /// <summary>
     /// Computes C = 100 * (T30 / T20 - 1) for each channel and filter. For example, T20 = 1.0 s
     /// and T30 = 1.2 s give C = 20 %.
     /// </summary>
     protected override void DoCalculate(List<FilterId> filters, CancellationToken cancelationToken, IProgress<int> progress)
    {
        short channel;
        float c;
        // The reverberation times come from the cache for this file rather than being computed
        // here.
        ReverbTimeCache g = ReverbTimeCache.GetForFile(_af);

        // instantiate progress counter
        ProgressReporter counter = new ProgressReporter(progress, _channels * filters.Count);

        for (channel = 0; channel < _channels; channel++)
        {
            foreach (FilterId filter in filters)
            {
                // Cancellation is checked before each channel and filter step.
                cancelationToken.ThrowIfCancellationRequested();

                float t20 = g.Get20(channel, filter);
                float t30 = g.Get30(channel, filter);

                c = 100 * (t30 / t20 - 1);

                // A zero T20 gives infinity or NaN; that value is still stored, but flagged
                // invalid.
                SetValue(channel, filter, c, !float.IsNaN(c) && !float.IsInfinity(c));

                counter.ReportStep();
            }
        }
    }
}

/// <summary>
/// implements the equivalent resolution parameter
/// </summary>
internal sealed class EffectiveBitsParameter:Parameter
{
    /// <summary>
    /// Equivalent resolution is frequency independent and shown with one decimal place.
    /// </summary>
    public EffectiveBitsParameter(AudioFile audiofile) :
        base(audiofile)
    {
        Type = ParamType.PAR_ENOB;
        Class = ParamClass.PC_ELA;
        ShortName = "ENOB";
        LongName = "Equivalent Resolution";
        Unit = "Bit";
        IsFrequencyIndependent = true;
        IsDistanceIndependent = false;
        IsDualChannel = false;
        IsGroup = false;
        IsOctaveOnly = false;
        RequiresExpAvg = false;
        Decimals = 1;
    }
    /// <summary>
    /// Derives the effective number of bits from the THD+N parameter with ENOB = (-THDN - 1.76) /
    /// 6.02. For example, THD+N = -98.08 dB gives 96.32 / 6.02 = 16.0 bits.
    /// </summary>
    protected override void DoCalculate(List<FilterId> filters, CancellationToken cancelationToken, IProgress<int> progress)
    {
        //retrieve Type to PAR_THDN
        Parameter param = ParameterFactory.Instance().Create(ParamType.PAR_THDN, _af);

        // instantiate progress counter
        ProgressReporter progressCounter = new ProgressReporter(progress, _channels);

        // The filters argument is not used. There is one step per channel, which matches the
        // progress total.
        for (short channel = 0; channel < _channels; channel++)
        {
            cancelationToken.ThrowIfCancellationRequested();

            // THD+N is read under FILTER_NONE, but the result is stored under FILTER_DUAL_MAX.
            double enob = (-param.GetValue(channel, FilterId.FILTER_NONE) - 1.76f) / 6.02f;
            SetValue(channel, FilterId.FILTER_DUAL_MAX, enob, !double.IsNaN(enob) && !double.IsInfinity(enob));

            progressCounter.ReportStep();
        }
    }
}

/// <summary>
/// implements the gain reference parameter
/// </summary>
internal sealed class RelativeLevelParameter:Parameter
{
    /// <summary>
    /// Gain reference is stored in dB per channel and filter with two decimal places.
    /// </summary>
    public RelativeLevelParameter(AudioFile audiofile) :
        base(audiofile)
    {
        Type = ParamType.PAR_GREL;
        Class = ParamClass.PC_LEVEL;
        ShortName = "Grel";
        LongName = "Gain Reference";
        Unit = "dB";
        IsFrequencyIndependent = false;
        IsDistanceIndependent = false;
        IsDualChannel = false;
        IsGroup = false;
        IsOctaveOnly = false;
        RequiresExpAvg = false;
        Decimals = 2;
    }

    /// <summary>
    /// Computes G from the impulse response and subtracts the total gain plus 100 dB and a
    /// sample-rate term. The impulse response length parameter supplies the window passed to CalcG,
    /// truncated to an int.
    /// </summary>
    protected override void DoCalculate(List<FilterId> filters, CancellationToken cancelationToken, IProgress<int> progress)
    {
        short channel;
        Parameter param;
        float gtot, g;

        // retrieve Type to PAR_IRLENGTH
        param = ParameterFactory.Instance().Create(ParamType.PAR_IRLENGTH, _af);

        // instantiate progress counter
        ProgressReporter counter = new ProgressReporter(progress, _channels * filters.Count);

        for (channel = 0; channel < _channels; channel++)
        {
            foreach (FilterId filter in filters)
            {
                cancelationToken.ThrowIfCancellationRequested();

                gtot = _af.get_TotalGain(channel);
                // A total gain of 0 dB is used as a 100 dB reference.
                gtot += 100;                                 // 0dB => 100dB
                g = Iso3382.CalcG(_af, channel, filter, (int)param.GetValue(channel, filter));

                // A value of -1000 or below from CalcG is treated as silence.
                if (g > -1000)       // not silence
                {
                    // At 48000 Hz the rate term is 10·log10(48000/22050) ≈ 3.38 dB. So g = -10
                    // with a total gain of -5 gives -10 - 95 - 3.38 ≈ -108.38 dB.
                    g = (float)(g - gtot - 10 * Math.Log10((float)(_af.SampleRate / 22050f)));
                }
                else
                {
                    // Silence becomes NaN, which SetValue records as invalid.
                    g = float.NaN;
                }

                SetValue(channel, filter, g, !float.IsNaN(g) && !float.IsInfinity(g));

                counter.ReportStep();
            }
        }
    }
}

/// <summary>
/// implements the internal noise floor parameter
/// </summary>
internal sealed class IrTailParameter:Parameter
{
    /// <summary>
    /// IR noise floor is an internal dB parameter and requires exponential averaging.
    /// </summary>
    public IrTailParameter(AudioFile audiofile) :
        base(audiofile)
    {
        Type = ParamType.PAR_IRNTAIL;
        Class = ParamClass.PC_INTERNAL;
        ShortName = "IRNtail";
        LongName = "IR Noise Floor";
        Unit = "dB";
        IsFrequencyIndependent = false;
        IsDistanceIndependent = false;
        IsDualChannel = false;
        IsGroup = false;
        IsOctaveOnly = false;
        RequiresExpAvg = true;
        Decimals = 1;
    }
    /// <summary>
    /// Reads the noise floor for each channel and filter from the cache. It corrects the value for
    /// calibrated gain and then applies the echo or pink-noise correction.
    /// </summary>
    protected override void DoCalculate(List<FilterId> filters, CancellationToken cancelationToken, IProgress<int> progress)
    {
        short ch;
        double ed;
        ReverbTimeCache tpe = ReverbTimeCache.GetForFile(_af);

        // instantiate progress counter
        ProgressReporter counter = new ProgressReporter(progress, _channels * filters.Count);

        for (ch = 0; ch < _channels; ch++)
        {
            // Unlike the other parameters, cancellation is checked once per channel rather than
            // once per filter.
            cancelationToken.ThrowIfCancellationRequested();

            foreach (FilterId filter in filters)
            {

                // get noise floow
                ed = tpe.GetNoise(ch, filter);

                // it looks like tpe.GetNoise() may return a floor value of -2772.625 .  So only apply the
                // level fixes and calibrations if the ef value returned is actually something that
                // looks like a true full scale referenced value.  Else leave it alone.
                if (ed > -1000d)
                {
                    // For calibrated files, the external and internal channel gains are subtracted
                    // and the level calibration gain is added back.
                    if (_af.IsLevelCalibrated)
                    {
                        double channelGain = _af.get_GainExtCha(ch) + _af.get_GainIntCha(ch);
                        // correct wrong gain calibration
                        ed = ed - channelGain + _af.get_GainLvlCal(ch);
                    }

                    // convert it to be useful
                    ed = (float)Parameter.ApplyEchoOrPinkCorrection(_af, ch, filter, ed);
                }
                else
                {
                    // Floor values at or below -1000 become NaN.
                    ed = double.NaN;
                }

                // Only NaN marks a value invalid here; infinity is not checked.
                SetValue(ch, filter, ed, !double.IsNaN(ed));
                counter.ReportStep();
            }
        }
    }

}
#endregion
