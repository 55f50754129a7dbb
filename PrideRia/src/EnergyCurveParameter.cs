/*
 * A ratio parameter that computes one energy-curve value per channel. The exponent and time
 * constant come from the global settings instance. The constructor reads them once and builds both
 * display names from them. Changes to the two matching settings reread them, and DoCalculate
 * passes the values current at that moment to Iso3382.CalcEC for every channel.
 */
using System;
using IxvoRix;
using PrideRia.Domain;
using PrideRia.Domain.Parameters;
using PrideRia.Properties;

internal class EnergyCurveParameter : Parameter
{
    protected float Exponent;
    protected float Tau;

    public EnergyCurveParameter(AudioFile pSequence) : base(pSequence)
    {
        Type = ParamType.PAR_EC_U;
        Class = ParamClass.PC_RATIO;
        Unit = ResourceStrings.GetString(-782293498);
        IsFrequencyIndependent = true;
        IsDistanceIndependent = false;
        IsGroup = false;
        IsDualChannel = false;
        IsOctaveOnly = false;
        RequiresExpAvg = false;
        Decimals = 2;
        LoadSettings();
    }

    internal override void NotifyBaseSettingChanged(string a)
    {
        // Only these two settings reload Exponent and Tau and drop earlier results, and only for the
        // user-set type; all others go to the base handler.
        if (a == ResourceStrings.GetString(-782335557) || a == ResourceStrings.GetString(-782335537))
        {
            if (Type == ParamType.PAR_EC_U)
            {
                LoadSettings();
                Clear();
            }
        }
        else
        {
            OnBaseSettingChanged(a);
        }
    }

    private void LoadSettings()
    {
        Exponent = PrideRia.App.Settings.Settings.Instance().ECexp;
        Tau = PrideRia.App.Settings.Settings.Instance().ECtau;
        // Tau is multiplied by 1000 for the names, so a setting of 0.08 appears as 80.
        ShortName = ResourceStrings.GetString(-782293874) + Exponent + ResourceStrings.GetString(-782328156) + (Tau * 1000) + ResourceStrings.GetString(-782293867);
        LongName = ResourceStrings.GetString(-782293859) + Exponent + ResourceStrings.GetString(-782328156) + (Tau * 1000) + ResourceStrings.GetString(-782328148);
    }

    protected override void DoCalculate(System.Collections.Generic.List<FilterId> options, System.Threading.CancellationToken cancellationToken, IProgress<int> progress)
    {
        var pi = new ProgressReporter(progress, _channels);
        for (short chan = 0; chan < _channels; chan++)
        {
            // Cancellation is checked once per channel, before that channel's calculation starts.
            cancellationToken.ThrowIfCancellationRequested();
            var d = Iso3382.CalcEC(_af, chan, Exponent, Tau);
            // Results below -1000 become NaN, and the last argument marks NaN or infinite values
            // as not valid, so they are stored but flagged.
            d = (d < -1000) ? float.NaN : d;
            SetValue(chan, FilterId.EdcTime, d, !float.IsNaN(d) && !float.IsInfinity(d));
            pi.ReportStep(); // progress
        }
    }
}
