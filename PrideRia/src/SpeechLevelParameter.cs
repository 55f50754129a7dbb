/*
 * Computes one broadband A-weighted level per channel from the per-band values of a PAR_LPS
 * parameter for the same file. The result is stored in FBAND_BET. Probe-mic measurements compute
 * channel 0 only and copy it to channel 1.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using IxvoRix;
using PrideRia.Domain.Parameters;
using PrideRia.Domain.Stimulus;

internal sealed class SpeechLevelParameter : Parameter
{
    public SpeechLevelParameter(AudioFile af) : base(af)
    {
        Type = ParamType.PAR_LPAS;
        Class = ParamClass.PC_SPEECH;
        ShortName = ResourceStrings.GetString(-782287471);
        LongName = ResourceStrings.GetString(-782287454);
        Unit = ResourceStrings.GetString(-782293304);
        IsFrequencyIndependent = true;
        IsDistanceIndependent = false;
        IsDualChannel = false;
        IsIrNoise = true;
        IsGroup = false;
        IsOctaveOnly = true;
        RequiresExpAvg = true;
        Decimals = 1;
    }

    public override bool IsParamValid
    {
        get
        {
            // IR echograms also need system calibration. Every case needs level calibration and a
            // receiver for which clsStimulus.IsZircon is false.
            if (_af.EchoId == AudioFile.EchoType.etIrEchogram)
            {
                return ((_af.IsLevelCalibrated)
                    && (_af.IsSystemCalibrated)
                    && !clsStimulus.IsZircon(_af.Receiver));
            }
            return (_af.IsLevelCalibrated
                   && !clsStimulus.IsZircon(_af.Receiver));
        }
    }

    protected override void DoCalculate(List<FilterId> filters, CancellationToken ct, IProgress<int> progress)
    {
        // A probe-mic measurement runs a single iteration for channel 0.
        int iterations = (_af.MeasType == AudioFile.MeasurementType.mtProbeMic) ? 1 : _channels;
        Parameter lps = ParameterFactory.Instance().Create(ParamType.PAR_LPS, _af);
        // The progress total is seven steps per iteration, and each pass of the band loop reports
        // one.
        ProgressReporter report = new ProgressReporter(progress, iterations * 7);

        for (short ch = 0; ch < iterations; ++ch)
        {
            float d;
            double sumA = 0;
            for (FilterId band = FilterId.FBAND_63; band <= FilterId.FBAND_4K; ++band)
            {
                ct.ThrowIfCancellationRequested();
                d = (float)lps.GetValue(ch, band);
                d += Weights.AWeighting(band);
                // The A-weighted band levels are summed as energies. For example, two bands at 60
                // dB give sumA = 2,000,000, which the log step turns into about 63.0 dB.
                sumA += Math.Pow(10, (d / 10.0));
                report.ReportStep();
            }

            if (sumA > Single.MinValue)
            {
                SetValue(ch, FilterId.FBAND_BET, 10.0 * Math.Log10(sumA), true);
            }
            else
            {
                SetValue(ch, FilterId.FBAND_BET, Double.NaN, false);
            }
            // Runs only in the probe-mic case, copying both the value and its validity.
            if (iterations < _channels)
            {
                // If Probe Mic only copy left channel (channel 0) into right channel (channel 1)
                SetValue(1, FilterId.FBAND_BET, GetValue(0, FilterId.FBAND_BET), IsValueValid(0, FilterId.FBAND_BET));
            }
        }
    }
}
