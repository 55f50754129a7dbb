/*
 * Computes a percentile level from a time-weighted envelope of the signal, e.g. the level exceeded
 * by 90 % of the samples. A spec string from settings selects the frequency weighting (A, C, Z, or
 * per-band filters otherwise), the fast or slow time constant and the percentile. ParseSpec
 * applies it when properties are read and whenever that setting changes, also rebuilding names and
 * storage. DoCalculate picks the filter per channel or band, and ComputePercentileLevel turns the
 * filtered samples into a histogram-based percentile in dB corrected by channel gains.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using PrideRia.Domain.Parameters;
using IxvoRix;
using PrideRia.App.Settings;
using PrideRia.Domain.Filter;

internal sealed class WeightedLevelParameter : Parameter
{
    #region private member

    protected char Weighting;
    protected char TimeConstant;
    protected int Percentile;
    /// <summary>
    /// Format items are weighting letter, time-constant letter and percentile; doubled braces
    /// produce literal braces.
    /// </summary>
    protected string ShortNameFormat = "L{0}^T_{{{1}{2}}}$";
    protected string LongNameFormat = "Time-Weighted, {0}{1}-weighted Averaged Level {2}";
    #endregion

    #region public methods

    public WeightedLevelParameter(AudioFile af) : base(af)
    {
        this.Type = ParamType.PAR_LNX;
        this.Class = ParamClass.PC_LEVEL;
        this.ShortName = "$L_{NX}^T$";
        this.LongName = "Time-Weighted, X-weighted $N_X$-percentile Level";
        this.Unit = "dB";
        this.IsFrequencyIndependent = true;
        this.IsDistanceIndependent = false;
        this.IsDualChannel = false;
        this.IsGroup = false;
        this.IsOctaveOnly = false;
        this.RequiresExpAvg = true;
        this.Decimals = 1;            
    }

    #endregion

    #region Parameter Overrides

    public override bool IsParamValid
    {
        get
        {
            return this._af.CalType == AudioFile.CalibrationType.QUICK;
        }
    }

    protected override void ReadProperties()
    {
        base.ReadProperties();
        this.ParseSpec(Settings.Instance().LnxSpec);
    }

    internal override void NotifyBaseSettingChanged(string param)
    {
        if (param == Settings.LNXSPEC)
        {
            this.ParseSpec(Settings.Instance().LnxSpec);
            // Storage is rebuilt because the new spec may switch between one frequency-independent
            // value and one value per band.
            this.CreateStorage();
            this.Clear();
        }
        else
        {
            OnBaseSettingChanged(param);
        }
    }

    protected override void DoCalculate(List<FilterId> filter, CancellationToken cancelToken, IProgress<int> progress)
    {
        short ch;

        // The progress total is fixed at 30 steps per channel whatever the filter count, so a
        // single-value run reports 1 of 30 per channel.
        ProgressReporter prog = new ProgressReporter(progress, _channels * 30);
        for (ch = 0; ch < _channels; ch++)
        {
            if (this.IsFrequencyIndependent)
            {
                cancelToken.ThrowIfCancellationRequested();
                IFilter weightingFilter = null;
                switch (Weighting)
                {
                    case 'A':
                        weightingFilter = new AWeightedFilter(_af.SampleRate);
                        break;
                    case 'C':
                        weightingFilter = new CWeightedFilter(_af.SampleRate);
                        break;
                    case 'Z':
                        weightingFilter = new ZWeightedFilter(_af.SampleRate);
                        break;
                    default:
                        break;
                }
                
                double val = ComputePercentileLevel(ch, weightingFilter);
                val = val > -1000 ? val : double.NaN;
                // The single result is stored under FREQ_NDEF rather than a band id.
                this.SetValue(ch, FilterId.FREQ_NDEF, val, !double.IsNaN(val) && !double.IsInfinity(val));
                prog.ReportStep();
            }
            else
            {
                foreach (FilterId fId in filter)
                {
                    cancelToken.ThrowIfCancellationRequested();
                    double val = ComputePercentileLevel(ch, FilterFactory2.CreateFilter(fId, this._af.SampleRate));
                    val = val > -1000 ? val : double.NaN;
                    // Band results also go through ApplyEchoOrPinkCorrection and are narrowed to
                    // float precision.
                    val = (float)Parameter.ApplyEchoOrPinkCorrection(this._af, ch, fId, val);
                    this.SetValue(ch, fId, val, !double.IsNaN(val) && !double.IsInfinity(val));
                    prog.ReportStep();
                }
            }
        }
    }

    #endregion

    #region private methods

    protected double ComputePercentileLevel(short channel, IFilter weightingFilter)
    {
        double peak;
        double temp;
        int numBins;
        int bIndex = 0;
        double tempPercentile;
        int i;

        // Fast filter
        IFilter fastFilter = new FastFilter(_af.SampleRate);
        // Any TimeConstant other than 'S', including 'X', keeps the fast filter.
        if (TimeConstant == 'S')
        {
            fastFilter = new SlowFilter(_af.SampleRate);
        }
        
        double t;
        int j, k;

        double[] data = _af.get_Data(channel);

        // Apply weighting filter + compute min and max of the subsequent fast filter
        weightingFilter.FilterBuffer(data, 0u, (uint) _af.SampleCount);

        // peak ends as the smallest and temp as the largest envelope value, each sample being
        // squared, time-filtered and square-rooted.
        peak = double.MaxValue;
        temp = double.MinValue;
        for (j = 0; j < _af.SampleCount; j++)
        {
            t = data[j];
            t = fastFilter.Exec(t * t);
            peak = Math.Min(Math.Sqrt(t), peak);
            temp = Math.Max(Math.Sqrt(t), temp);
        }

        // Process histogram
        numBins = 1000;
        int[] frequency = new int[numBins];

        // Compute quantized histogram
        fastFilter.Clear();
        for (k = 0; k < _af.SampleCount; k++)
        {
            t = data[k];
            t = Math.Sqrt(fastFilter.Exec(t * t));
            // Bins map the envelope range linearly onto 0–999; the minimum lands in bin 0 and the
            // maximum at the top.
            frequency[(int)((numBins - 1) * (t - peak) / (temp - peak))]++;
        }

        // Compute quantized cumulative distribution
        double value;
        // Number of samples that must lie below the result: Percentile 90 with 48000 samples gives
        // round(10 × 480) = 4800.
        int lookup = (int)Math.Round((100 - Percentile) * (double)_af.SampleCount / 100);
        tempPercentile = 0;
        bIndex = 0;
        // Bins are summed from the lowest until the count reaches lookup; i then points one past
        // the bin that reached it, and that index is converted back to an amplitude.
        for (i = 0; i < numBins && tempPercentile < lookup; i++)
        {
            tempPercentile += frequency[i];
        }
        bIndex = i;
        
        value = (peak + (((temp - peak) * bIndex) / (numBins - 1)));

        // Final result
        double retVal = -1000;
        // A non-positive amplitude leaves -1000, which DoCalculate turns into NaN.
        if (value > double.Epsilon)
        {
            double GainExtCha = _af.get_GainExtCha(channel) + _af.get_GainIntCha(channel);
            // dB relative to unit amplitude, minus external and internal channel gains, plus the
            // level-calibration gain.
            retVal = (20.0 * Math.Log10(value)) - GainExtCha + _af.get_GainLvlCal(channel);
        }
            
        return retVal;
    }

    protected void ParseSpec(string concat_setting)
    {
        // The spec is two letters and an integer, e.g. "AF90" gives weighting A, fast and
        // percentile 90; a shorter string or a non-numeric tail throws.
        Weighting = concat_setting.ElementAt(0);
        TimeConstant = concat_setting.ElementAt(1);
        Percentile = int.Parse(concat_setting.Substring(2));

        string weightingName = string.Empty;
        string filterName = string.Empty;

        switch (Weighting)
        {
            case 'A':
                weightingName = "A";
                this.IsFrequencyIndependent = true;
                break;

            case 'C':
                weightingName = "C";
                this.IsFrequencyIndependent = true;
                break;

            case 'Z':
                weightingName = "Z";
                this.IsFrequencyIndependent = true;
                break;

            default:
                this.IsFrequencyIndependent = false;
                break;
        }
        switch (TimeConstant)
        {
            case 'F':
                filterName = "fast";
                break;

            case 'S':
                filterName = "slow";
                break;

            default:
                break;
        }


        // 'X' contributes no letter: "XS50" gives the short name "L^T_{S50}$", while "AF90" gives
        // "LA^T_{F90}$".
        string weightingType = Weighting == 'X' ? string.Empty : Weighting.ToString();
        string filterType = TimeConstant == 'X' ? string.Empty : TimeConstant.ToString();

        this.ShortName = string.Format(ShortNameFormat, weightingType, filterType, Percentile.ToString());
        this.LongName = string.Format(LongNameFormat, weightingName, filterName, this.ShortName);
    }

    #endregion
}
