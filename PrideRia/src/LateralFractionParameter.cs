/*
 * Computes the lateral fraction for each requested band of a two-channel recording and stores the
 * same value for every channel. Probe-mic receivers go through Iso3382.CalcProbeLF with an
 * amplitude gain factor. Other valid receivers use Iso3382.CalcLF, scaled by a power factor. Both
 * factors come from the difference between the left and right total gains, with a
 * system-calibration term for bands from FBAND_31_5 to FBAND_4K when the file is system
 * calibrated.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using IxvoRix;
using PrideRia.Domain.Parameters;

/// <summary>
/// Class for calculating (and retrieving) the lateral fraction.
/// </summary>
internal sealed class LateralFractionParameter : Parameter
{
    /// <summary>
    /// Creates an instance of a parameter object that is used for the calculation of
    /// parameter Lateral Fraction LF (PAR_LF), containing all necessary parameters.
    /// </summary>
    /// <param name="af">The <c>AudioFile</c> object passed to the parameter.</param>
    public LateralFractionParameter(AudioFile af) : base(af)
    {
        Type = ParamType.PAR_LF;
        Class = ParamClass.PC_SPACE;
        ShortName = ResourceStrings.GetString(-782294949);
        LongName = ResourceStrings.GetString(-782294944);
        Unit = ResourceStrings.GetString(-782293498);
        IsFrequencyIndependent = false;
        IsDistanceIndependent = false;
        IsDualChannel = true;
        IsGroup = false;
        IsOctaveOnly = false;
        RequiresExpAvg = false;
        Decimals = 2;
    }


    public override bool IsParamValid
    {
        get
        {
            // Valid only for two-channel files whose receiver is a probe mic, a figure-of-eight,
            // or an omni plus figure-of-eight.
            return (_af.Channels == 2
                && (_af.Receiver == AudioFile.ReceiverType.rtProbeMic
                    || _af.Receiver == AudioFile.ReceiverType.rtFigureOfEight
                    || _af.Receiver == AudioFile.ReceiverType.rtOmniFigureOfEight));
        }
    }

    protected override void DoCalculate(List<FilterId> filters, CancellationToken ct, IProgress<int> progress)
    {
        ProgressReporter report = new ProgressReporter(progress, filters.Count);
        foreach (FilterId band in filters)
        {
            ct.ThrowIfCancellationRequested();

            double value;
            if (_af.Receiver != AudioFile.ReceiverType.rtProbeMic)
            {
                value = CalcBinLF(band);
            }
            else
            {
                value = CalcLfProbe(band);
            }
            // One result per band is copied to every channel. Each copy is valid only when the
            // value is finite.
            for (short ch = 0; ch < _channels; ++ch)
            {
                SetValue(ch, band, (float)value, !Single.IsNaN((float)value) && !Single.IsInfinity((float)value));
            }
            report.ReportStep();
        }
    }

    private double CalcBinLF(FilterId band)
    {
        // When Authenticate(100) returns false, the result is computed for FBAND_1K instead of the
        // requested band. It is still stored under the requested band.
        if (!Authenticate(100))
        {
            band = FilterId.FBAND_1K;
        }
        double dLF = IxvoRix.Iso3382.CalcLF(_af, band);

        float dRecGainL = _af.get_TotalGain(0);
        float dRecGainR = _af.get_TotalGain(1);

        if (_af.IsSystemCalibrated && band >= FilterId.FBAND_31_5 && band <= FilterId.FBAND_4K)
        {
            // The gain difference in dB is applied as a power ratio (divided by 10). In the
            // calibrated range, channel 1's system-calibration gain and 10·log10(3), about 4.77
            // dB, are subtracted as well.
            dLF *= (float)Math.Pow(10, (dRecGainL - dRecGainR - _af.get_GainSysCal(1, band) - 10 * Math.Log10(3)) / 10);
        }
        else
        {
            // For example, total gains of 6 dB left and 3 dB right scale the result by 10^0.3,
            // about 2.0.
            dLF *= (float)Math.Pow(10, (dRecGainL - dRecGainR) / 10.0);
        }

        return dLF;
    }

    public double CalcLfProbe(FilterId band)
    {
        if (!Authenticate(100))
        {
            band = FilterId.FBAND_1K;
        }
        float dRecGainL = _af.get_TotalGain(0);
        float dRecGainR = _af.get_TotalGain(1);

        float dGain;
        if (_af.IsSystemCalibrated && band >= FilterId.FBAND_31_5 && band <= FilterId.FBAND_4K)
        {
            // Here the gain difference is turned into an amplitude ratio (divided by 20), and no
            // 10·log10(3) term is applied. CalcProbeLF receives the ratio rather than having it
            // multiplied in afterwards.
            dGain = (float)Math.Pow(10, (dRecGainL - dRecGainR - _af.get_GainSysCal(1, band)) / 20.0);
        }
        else
        {
            dGain = (float)Math.Pow(10, (dRecGainL - dRecGainR) / 20.0);
        }
        return IxvoRix.Iso3382.CalcProbeLF(_af, band, dGain);
    }
}
