/*
 * Computes the minimum time-weighted level of each channel in a full-track calibrated file. A
 * two-character spec from settings is applied by ApplyLevelSpec, whose first letter is the
 * weighting and second the speed; it sets both codes, chooses whole-band or per-filter mode and
 * builds the display names. When that setting changes, NotifyBaseSettingChanged reapplies it,
 * rebuilds storage and clears old results. DoCalculate yields either one whole-band value per
 * channel through an A, C or Z weighting filter, or one corrected value per requested filter.
 * ComputeLevel squares and time-smooths the filtered samples, tracks the smallest RMS and converts
 * it to dB with the file's gain and calibration.
 */
using IxvoRix;
using PrideRia.App.Settings;
using PrideRia.Domain.Filter;
using PrideRia.Domain.Parameters;
using PrideRia.Services;
using System;
using System.Collections.Generic;
using System.Threading;
using Resources = PrideRia.Domain.Resources;

internal class MinimumLevelParameter : Parameter
{
    #region VARIABLES

    /// <summary>
    /// 'A', 'C' or 'Z' selects whole-band weighting; any other letter, including 'X', selects
    /// per-filter mode.
    /// </summary>
    protected char weightingCode;
    /// <summary>
    /// 'S' selects the slow time filter in ComputeLevel; every other letter falls back to fast.
    /// </summary>
    protected char speedCode;
    /// <summary>
    /// Format strings filled in by ApplyLevelSpec: short with weighting and speed letters, long
    /// with their texts plus the short name.
    /// </summary>
    protected string longNameFormat = Strings.getString(Resources.Strings.PP_LMIN_L);
    protected string shortNameFormat = Strings.getString(Resources.Strings.PP_LMIN_S);

    #endregion

    #region FUNCTIONS

    public MinimumLevelParameter(AudioFile af) : base(af)
    {
        Type = ParamType.PAR_LMIN;
        Class = ParamClass.PC_LEVEL;
        ShortName = Strings.getString(Resources.Strings.PP_LMIN_UI);
        LongName = Strings.getString(Resources.Strings.PP_LMIN_LI);
        Unit = Strings.getString(Resources.Strings.PP_DB);

        // Initial value only; ApplyLevelSpec overwrites it from the spec.
        IsFrequencyIndependent = true;
        IsDistanceIndependent = false;
        IsDualChannel = false;
        IsGroup = false;
        IsOctaveOnly = false;
        RequiresExpAvg = true;
        Decimals = 1;
    }
    public override bool IsParamValid
    {
        get { return _af.CalType == AudioFile.CalibrationType.FULLTRACK; }
    }
    protected override void ReadProperties()
    {
        base.ReadProperties();
        ApplyLevelSpec(Settings.Instance().LminSpec);
    }
    internal override void NotifyBaseSettingChanged(string settingsID)
    {
        // The spec is applied before CreateStorage and Clear so storage and emptied results follow
        // the new codes; any other setting goes to the base handler.
        if (settingsID == cfg.LminSpec)
        {
            ApplyLevelSpec(Settings.Instance().LminSpec);
            CreateStorage();
            Clear();
        }
        else
        {
            OnBaseSettingChanged(settingsID);
        }
    }
    protected override void DoCalculate(List<FilterId> filters, CancellationToken cancelToken, IProgress<int> progress)
    {
        var uiProgress = new ProgressReporter(progress, _channels * 30);
        for (short ch = 0; ch < _channels; ch++)
        {
            //This is a frequency independent parameter
            if (IsFrequencyIndependent == true)
            {
                //Allow immediate cancel
                cancelToken.ThrowIfCancellationRequested();

                // create weighted filter
                IFilter weighted = null;
                // weighted stays null for other codes, but this branch only runs when
                // ApplyLevelSpec set whole-band mode, which it does only for 'A', 'C' and 'Z'.
                switch (weightingCode)
                {
                    case 'A':
                        weighted = new AWeightedFilter(_af.SampleRate);
                        break;
                    case 'C':
                        weighted = new CWeightedFilter(_af.SampleRate);
                        break;
                    case 'Z':
                        weighted = new ZWeightedFilter(_af.SampleRate);
                        break;
                }
                // calculate value
                double value = ComputeLevel(ch, weighted);
                // ComputeLevel returns -1000 as a marker for no usable signal; it becomes NaN so
                // SetValue stores it as invalid.
                value = value > -1000 ? value : double.NaN;

                // store
                SetValue(ch, FilterId.L_WHOLE_BAND, value, !double.IsNaN(value) && !double.IsInfinity(value));
                uiProgress.ReportStep();
            }
            else
            {
                //This is NOT a frequency independent parameter
                foreach (FilterId filter in filters)
                {
                    //Allow immediate cancel
                    cancelToken.ThrowIfCancellationRequested();

                    // Per-filter mode passes a band filter for this FilterId instead of a
                    // weighting filter, then applies echo or pink correction to the level.
                    double value = ComputeLevel(ch, FilterFactory2.CreateFilter(filter, _af.SampleRate));
                    value = value > -1000 ? value : double.NaN;
                    value = (float)ApplyEchoOrPinkCorrection(_af, ch, filter, value);

                    // store
                    SetValue(ch, filter, value, !double.IsNaN(value) && !double.IsInfinity(value));
                    uiProgress.ReportStep();
                }
            }
        }
    }
    protected virtual double ComputeLevel(short channel, IFilter weightedFilter)
    {
        IFilter timeFilter = new FastFilter(_af.SampleRate);

        // Fast is created first and replaced only for 'S'.
        if (speedCode == 'S')
        {
            timeFilter = new SlowFilter(_af.SampleRate);
        }

        // loop trough the samples ...
        double[] data = _af.get_Data(channel);
        weightedFilter.FilterBuffer(data, 0, (uint)_af.SampleCount);
        // Starting at MaxValue lets the first sample set the minimum.
        double res = double.MaxValue;
        for (int i = 0; i < _af.SampleCount; i++)
        {
            // ... and square place them
            double h = data[i];
            h *= h;

            // apply a time filter on the result
            h = timeFilter.Exec(h);

            // save minimum value
            res = Math.Min(Math.Sqrt(h), res);
        }

        double level = -1000.0;

        // Silence, or a minimum at or below double.Epsilon, keeps the -1000 marker and avoids the
        // log of zero.
        if (res > double.Epsilon)
        {
            // correct for maximal sound pressure level
            double gain = _af.get_GainExtCha(channel) + _af.get_GainIntCha(channel);
            // Example: res 0.1 gives -20 dB; with external gain 10, internal gain 5 and
            // calibration 94 the level is -20 - 15 + 94 = 59 dB.
            level = 20.0 * Math.Log10(res) - gain + _af.get_GainLvlCal(channel);
        }
        return level;
    }
    protected virtual void ApplyLevelSpec(string spec)
    {
        // The spec needs at least two characters, or indexing throws.
        weightingCode = spec[0];
        speedCode = spec[1];

        string origin = string.Empty;
        string type = string.Empty;

        // Set the mode
        switch (weightingCode)
        {
            case 'A':
                origin = Strings.getString(Resources.Strings.LMIN_A);
                IsFrequencyIndependent = true;
                break;
            case 'C':
                origin = Strings.getString(Resources.Strings.LMIN_C);
                IsFrequencyIndependent = true;
                break;
            case 'Z':
                origin = Strings.getString(Resources.Strings.LMIN_Z);
                IsFrequencyIndependent = true;
                break;
            case 'X':
            // 'X' and any unknown letter both select per-filter mode and leave the origin text
            // empty.
            default:
                IsFrequencyIndependent = false;
                break;
        }
        // Set the time
        switch (speedCode)
        {
            case 'F':
                type = Strings.getString(Resources.Strings.LMIN_FAST);
                break;
            case 'S':
                type = Strings.getString(Resources.Strings.LMIN_SLOW);
                break;
            case 'X':
                break;
        }

        // 'X' becomes an empty string in the name; for spec "AF" key is "A" and time "F", for "XX"
        // both are empty.
        string key = (weightingCode == 'X') ? string.Empty : weightingCode.ToString();
        string time = (speedCode == 'X') ? string.Empty : speedCode.ToString();

        // ShortName is built first because the long name embeds it as its third argument.
        ShortName = string.Format(shortNameFormat, key, time);
        LongName = string.Format(longNameFormat, origin, type, ShortName);
    }

    #endregion
}
