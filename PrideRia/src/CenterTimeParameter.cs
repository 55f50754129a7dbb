using System;
using System.Collections.Generic;
using System.Linq;
using IxvoRix;
using PrideRia.App.Settings;
using PrideRia.Domain.Parameters;

/// <summary>
/// Centre time per channel and band, stored in milliseconds.
/// </summary>
internal sealed class CenterTimeParameter : Parameter
{
    public CenterTimeParameter(AudioFile a)
        : base(a)
    {
        Type = ParamType.PAR_TS;
        Class = ParamClass.PC_RATIO;
        ShortName = "Ts_ShortName";
        LongName = "Ts_LongName";
        Unit = "Unit_ms";
        IsFrequencyIndependent = false;
        IsDistanceIndependent = false;
        IsGroup = false;
        IsDualChannel = false;
        IsOctaveOnly = false;
        RequiresExpAvg = false;
        Decimals = 1;
    }

    protected override void DoCalculate(List<FilterId> bands, System.Threading.CancellationToken tok, IProgress<int> prog)
    {
        short ch;

        float t;

        // The impulse-response length per channel and band bounds the integration window passed to
        // CalcTs.
        Parameter param = ParameterFactory.Instance().Create(ParamType.PAR_IRLENGTH, _af);
        //handler for accurate process control
        ProgressReporter progHand = new ProgressReporter(prog, _channels * bands.Count);

        //loop over all channels of the file
        for (ch = 0; ch < _channels; ch++)
        {
            foreach (FilterId bandId in bands)
            {
                tok.ThrowIfCancellationRequested();

                //Calculate the Ts.
                t = 1000f * IxvoRix.Iso3382.CalcTs(ch, _af, bandId, (int)param.GetValue(ch, bandId));
                // A negative centre time has no meaning and is stored as NaN, which marks the
                // value invalid.
                if (t < 0)
                {
                    t = float.NaN;
                }

                //Store value to the respective fields.
                SetValue(ch, bandId, t, !float.IsNaN(t) && !float.IsInfinity(t));

                //report progress
                progHand.ReportStep();

            }//foreach
        }//for ch
    }//do calculation

}//class CenterTimeParameter

/// <summary>
/// Class to calculate the Late Acoustic Strength
/// </summary>
internal sealed class LateralEnergyParameter : Parameter
{
    public LateralEnergyParameter(AudioFile a)
        : base(a)
    {
        Type = ParamType.PAR_LG;
        Class = ParamClass.PC_SPACE;
        ShortName = "Lg_ShortName";
        LongName = "Lg_LongName";
        Unit = "Unit_dB";
        IsFrequencyIndependent = false;
        IsDistanceIndependent = false;
        IsDualChannel = true;
        IsGroup = false;
        IsOctaveOnly = true;
        RequiresExpAvg = false;
        Decimals = 2;
    }

    public override bool IsParamValid
    {
        get
        {
            // Needs a two-channel file recorded with a directional phone receiver on either side.
            return _af.Channels == 2 && (_af.Receiver == AudioFile.ReceiverType.DIR_PHONE_LEFT || _af.Receiver == AudioFile.ReceiverType.DIR_PHONE_RIGHT);
        }
    }

    /// <summary>
    /// One value per band is computed from both channels together and then copied to every channel.
    /// </summary>
    protected override void DoCalculate(List<FilterId> bands, System.Threading.CancellationToken tok, IProgress<int> prog)
    {
        float val;

        FilterId bandId;

        Parameter param = ParameterFactory.Instance().Create(ParamType.PAR_IRLENGTH, _af);
        //handler for accurate process control
        ProgressReporter progHand = new ProgressReporter(prog, bands.Count);


        foreach (FilterId bd in bands)
        {
            tok.ThrowIfCancellationRequested();
            bandId = bd;
            // When authentication fails, the 250 Hz band is used in place of each requested band.
            if (!Authenticate(100))
            {
                bandId = FilterId.WB_250HZ;
            }

            //Calculate the Lg.
            val = IxvoRix.Iso3382.CalcLG(_af, bandId, (int)param.GetValue(0, bandId));

            // Gain of channel 1 is the base; system-calibration gains of both channels are added
            // for the band.
            float calGain = _af.get_TotalGain(1);

            // Only system-calibrated files in the 125 Hz to 4 kHz bands give a value; all others
            // are NaN.
            if (_af.IsSystemCalibrated && (int)bandId >= (int)FilterId.WB_125HZ && (int)bandId <= (int)FilterId.WB_4KHZ)
            {
                calGain += _af.get_GainSysCal(0, bd) + _af.get_GainSysCal(1, bd);
                

                if (val > -1000)
                {
                    // The result is normalised to a 22050 Hz sample rate. At 44100 Hz this
                    // subtracts 10*log10(2), about 3.01 dB, on top of the calibration gain and 6
                    // dB.
                    val = (float)(val - calGain - 6.0 - 10*Math.Log10(_af.SampleRate / 22050f));
                }
                else
                {
                    //infinitely loud source is impossible according to ISO 3382 but can happen due to
                    //the calculation routine.
                    val = float.NaN;
                }
            }
            else //no system-caibration or unclallowed bandId.               
            {
                val = float.NaN;
            }

            for (short ch = 0; ch < _channels; ch++)
            {
                //Store the final value to the respective fields.
                SetValue(ch, bandId, val, !float.IsNaN(val) && !float.IsInfinity(val)); //infinity is not possible by definition.
            }
            //report progress
            progHand.ReportStep();
        }//foreach


    }//do calculation

}//class LateralEnergyParameter
