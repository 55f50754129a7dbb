using System;
using System.Collections.Generic;
using System.Threading;
using IxvoRix;
using PrideRia.Domain.Parameters;

/// <summary>
///     Lateral Energy Fraction
/// </summary>
internal sealed class LateralFractionParameter2 : Parameter
{
    /// <summary>Creates new Parameter object that is attached to the specified AudioFile object</summary>
    public LateralFractionParameter2(AudioFile myAf)
        : base(myAf)
    {
        Type = ParamType.PAR_LFC;

        Class = ParamClass.PC_SPACE;

        ShortName = "LFC";
        LongName = "Lateral Energy Fraction";
        Unit = "%";
        IsFrequencyIndependent = false;
        IsDistanceIndependent = false;
        IsDualChannel = true;
        IsGroup = false;
        IsOctaveOnly = false;
        RequiresExpAvg = false;
        Decimals = 2;
    }

    /// <summary>
    ///     Returns false if the parameter cannot be calculated for the specified AudioFile object
    /// </summary>
    public override bool IsParamValid
    {
        // Both receiver kinds need exactly two channels; an artificial head takes the probe path
        // and the others take the figure path.
        get { return _af.Channels == 2 && (_af.Receiver == AudioFile.ReceiverType.ArtificalHead || _af.Receiver == AudioFile.ReceiverType.Binaural || _af.Receiver == AudioFile.ReceiverType.Intensity); }
    }

    protected override void DoCalculate(List<FilterId> filtersToCalc, CancellationToken token, IProgress<int> progress)
    {
        ProgressReporter p = new ProgressReporter(progress, filtersToCalc.Count);
        foreach (FilterId current in filtersToCalc)
        {
            token.ThrowIfCancellationRequested();
            FilterId thisFilter = current;

            // If authentication fails, the band is calculated as FLTID_INVALID rather than being
            // skipped, so progress still advances once per requested filter.
            if (!Authenticate(100))
                thisFilter = FilterId.FLTID_INVALID;

            // calculate based on the type of receiver
            if (_af.Receiver == AudioFile.ReceiverType.ArtificalHead)
            {
                CalculateOmni(thisFilter);
            }
            else
            {
                CalculateFigure(thisFilter);
            }

            p.ReportStep();
        }
    }

    /// <summary>
    /// Lateral Energy Fraction from the ratio of both channels' energies
    /// </summary>
    private void CalculateFigure(FilterId curFilterId)
    {
        // calculate the parameter
        float tVal = Iso3382.CalcLFC(_af, curFilterId);

        // correct value with source strengths
        float tmpACh = _af.get_TotalGain(0);
        float tmpBCh = _af.get_TotalGain(1);

        // The calibration correction is applied only for the octave bands 125 Hz to 16 kHz; every
        // other filter, and an uncalibrated system, gets the gain difference alone.
        if (_af.IsSystemCalibrated && curFilterId >= FilterId.FLTID_OCT125 && curFilterId <= FilterId.FLTID_OCT16000)
            tVal = tVal * (float)System.Math.Pow(10.0, (tmpACh - tmpBCh - _af.get_GainSysCal(1, curFilterId) - 10.0*System.Math.Log10(3.0)) / 10.0);
        else
            tVal = tVal * (float)System.Math.Pow(10.0, (tmpACh - tmpBCh) / 10.0);

        for (short chanCount = 0; chanCount < _channels; chanCount++)
        {
            // The same value is stored for every channel. It is marked valid only when it is
            // finite, so a zero-energy division does not produce a usable value.
            SetValue(chanCount, curFilterId, tVal, !float.IsNaN(tVal) && !float.IsInfinity(tVal));
        }
    }

    /// <summary>
    /// Lateral Energy Fraction for an artificial head receiver
    /// </summary>
    private void CalculateOmni(FilterId curFilterId)
    {
        // amplitude ratio between both channels
        float tmpACh = _af.get_TotalGain(0);
        float tmpBCh = _af.get_TotalGain(1);
        float ratio;

        // This is an amplitude ratio, so it uses 20 rather than 10 as the divisor: a 6 dB gain
        // difference gives a ratio of about 2.0.
        if (_af.IsSystemCalibrated && curFilterId >= FilterId.FLTID_OCT125 && curFilterId <= FilterId.FLTID_OCT16000)
            ratio = (float)System.Math.Pow(10.0, (tmpACh - tmpBCh - _af.get_GainSysCal(1, curFilterId)) / 20.0);
        else
            ratio = (float)System.Math.Pow(10.0, (tmpACh - tmpBCh) / 20.0);

        // calculate the parameter
        float tVal = Iso3382.CalcProbeLFC(_af, curFilterId, ratio);

        for (short chanCount = 0; chanCount < _channels; chanCount++)
        {
            SetValue(chanCount, curFilterId, tVal, !float.IsNaN(tVal) && !float.IsInfinity(tVal));
        }
    }
}
