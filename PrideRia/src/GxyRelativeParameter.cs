/*
 * Computes a per-channel, per-filter level between two time limits taken from the application
 * settings. The constructor reads the limits and builds names that contain them. A change to
 * either of two settings reloads the limits and clears stored values. DoCalculate gets each value
 * from Iso3382.CalcGxy using the impulse-response length, subtracts gain and sample-rate terms,
 * and stores failures as invalid NaN.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using IxvoRix;
using PrideRia.Domain.Parameters;

// G(xy): gain between the time limits taken from the settings
//
sealed class GxyRelativeParameter : Parameter
{
    #region Members

    /// <summary>
    /// Limits last read from settings, used for the names. DoCalculate reads the settings afresh
    /// instead of using these fields.
    /// </summary>
    protected float gxyLow;
    protected float gxyHigh;

    #endregion Members

    #region Initialization

    public GxyRelativeParameter(AudioFile af)
        : base(af)
    {
        Type = ParamType.PAR_GXYREL;
        Class = ParamClass.PC_LEVEL;
        Unit = ResourceStrings.GetString(-782293304);
        IsFrequencyIndependent = false;
        IsDistanceIndependent = false;
        IsDualChannel = false;
        IsGroup = false;
        IsOctaveOnly = false;
        RequiresExpAvg = false;
        Decimals = 2;

        reloadParameters();
    }

    #endregion Initialization

    internal override void NotifyBaseSettingChanged(string a)
    {
        // Only the two resource-named settings reload the limits and names and clear stored
        // values. Any other name is passed to the base handling.
        if ((a == ResourceStrings.GetString(-782335533)) || (a == ResourceStrings.GetString(-782335513)))
        {
            reloadParameters();
            Clear();
        }
        else
        {
            OnBaseSettingChanged(a);
        }
    }
    
    // private helper method to reload set parameters from Settings
    //
    private void reloadParameters()
    {
        gxyLow = PrideRia.App.Settings.Settings.Instance().GxyLo;
        gxyHigh = PrideRia.App.Settings.Settings.Instance().GxyHi;
        // Each name embeds both limits multiplied by 1000, placed between resource fragments.
        ShortName = ResourceStrings.GetString(-782294207) + (gxyLow * 1000).ToString() + ResourceStrings.GetString(-782328425) + (this.gxyHigh * 1000).ToString()
                    + ResourceStrings.GetString(-782293867);
        LongName = ResourceStrings.GetString(-782294190) + (gxyLow * 1000).ToString() + ResourceStrings.GetString(-782328425) + (this.gxyHigh * 1000).ToString()
                   + ResourceStrings.GetString(-782328148);
    }
    
    #region Calculation

    protected override void DoCalculate(List<FilterId> filterIds, CancellationToken token,
                               IProgress<int> progress)
    {
        short ch;

        // Impulse-response length parameter. Its value for each channel and filter is cast to int
        // and passed to CalcGxy.
        Parameter xTime = ParameterFactory.Instance().Create(ParamType.PAR_IRLENGTH, _af);

        // One progress step per channel and filter.
        ProgressReporter p = new ProgressReporter(progress, _channels*filterIds.Count);

        for (ch = 0; ch < _channels; ch++)
        {
            foreach (FilterId f in filterIds)
            {
                token.ThrowIfCancellationRequested();

                float totalGain = _af.get_TotalGain(ch);
                totalGain += 100;

                // Get G
                float g = Iso3382.CalcGxy(_af, ch, f, PrideRia.App.Settings.Settings.Instance().GxyLo, PrideRia.App.Settings.Settings.Instance().GxyHi, (int)xTime.GetValue(ch, f));

                // Finish G
                if (g > -1000)
                {
                    // Subtracts the total gain plus 100 and a sample-rate term. Example: g = -20,
                    // total gain = -90 (giving 10) and 48000 Hz (10·log10(2.177) ≈ 3.38) give -20
                    // - 10 - 3.38 = -33.38.
                    g = (float) (g - totalGain - 10*Math.Log10(_af.SampleRate/22050f));
                }
                else
                {
                    // Values of -1000 or below from CalcGxy are stored as NaN and flagged invalid.
                    g = Single.NaN;
                }

                SetValue(ch, f, g, !Single.IsNaN(g) && !Single.IsInfinity(g));

                p.ReportStep();
            }
        }
    }

    #endregion Calculation
}
