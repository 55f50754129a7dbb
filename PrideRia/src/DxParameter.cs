/*
 * Computes, for every channel and band, an early-energy ratio from the library routine
 * Iso3382.CalcCx and stores it as a fraction between 0 and 1. The integration time comes from the
 * DxInterval setting in milliseconds, and each band's analysis length comes from a separate
 * impulse-response-length parameter. If that setting changes, the time step and display names are
 * rebuilt and stored results are cleared, so the next calculation uses the new interval.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrideRia.Domain.Filter;
using PrideRia.Domain.Parameters;
using PrideRia.App.Project;
using IxvoRix;

internal class DxParameter : Parameter
{
    /// <summary>
    /// Integration time in seconds, set only by ResetSettings from DxInterval in milliseconds; for
    /// example, 50 becomes 0.05. It is passed to CalcCx.
    /// </summary>
    protected float timeStep;


    public DxParameter(AudioFile a) : base(a)
    {
        Type = ParamType.PAR_DX;
        Class = ParamClass.PC_RATIO;
        Unit = "Unit_Perc";
        IsFrequencyIndependent = false;
        IsDistanceIndependent = false;
        IsGroup = false;
        IsDualChannel = false;
        IsOctaveOnly = false;
        RequiresExpAvg = false;
        Decimals = 2;
        ResetSettings();
    }

    /// <summary>
    /// A "Dxint" change makes existing results stale, so they are cleared and base handling is
    /// skipped; any other property goes to the base handler.
    /// </summary>
    internal override void NotifyBaseSettingChanged(string prop)
    {
        if (prop == "Dxint")
        {
            ResetSettings();
            Clear();
            return;
        }
        OnBaseSettingChanged(prop);
        
    }


    private void ResetSettings()
    {
        float interval = PrideRia.App.Settings.Settings.Instance().DxInterval;
        timeStep = interval / 1000.0F;
        // The interval is appended to the names, so 50 yields "Dx_ShortName50".
        ShortName = "Dx_ShortName" + interval.ToString();
        LongName = "Dx_LongName" + interval.ToString() + "Dx_LongName2";
    }

    protected override void DoCalculate(List<FilterId> bands, System.Threading.CancellationToken tok, IProgress<int> prog)
    {
        float val;
        short ch;

        Parameter param = ParameterFactory.Instance().Create(ParamType.PAR_IRLENGTH, _af);
        //handler for accurate process control
        ProgressReporter progHand = new ProgressReporter(prog, _channels * bands.Count);

        //loop over the channels of the file
        for (ch = 0; ch < _channels; ch++)
        {
            foreach (FilterId bandId in bands)
            {
                tok.ThrowIfCancellationRequested();

                //Calculate the Dx.
                val = IxvoRix.Iso3382.CalcCx(ch, _af, bandId, timeStep, (int)param.GetValue(ch, bandId));

                //Due to potential numeric instability in float this can go slightly outside the results
                //of D0.
                if (val > 100.0F)
                {
                    // Beyond ±100 dB the mapping below is within 1e-10 of 1 or 0, so those limits
                    // are set directly.
                    val = 1.0F;
                }
                else if (val < -100.0F)
                {
                    val = 0.0F;
                }
                else
                {
                    // Reads val as a decibel ratio: 0 gives 1/(1+1) = 0.5, and 10 gives 1/(1+0.1)
                    // ≈ 0.909.
                    val = (float)(1.0 / (1.0 + System.Math.Pow(10.0, -val / 10.0)));
                }

                //Store value to the respective fields.
                SetValue(ch, bandId, val, !float.IsNaN(val) && !float.IsInfinity(val));

                //report progress.
                progHand.ReportStep();

            }//foreach
             

        }//for ch
        
    }//do calculation

}//class DxParameter
