/*
 * Computes one broadband A-weighted level per channel by energy-summing the second item of the
 * SpeechIndexCache level tuple over the octave bands Oct250 to Oct16k. The result is stored under
 * FilterId.FlatC. It is valid only for level-calibrated files whose receiver fails
 * clsStimulus.IsZircon.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using IxvoRix;

using PrideRia;
using PrideRia.Domain.Parameters;
using static PrideRia.Domain.Parameters.SpeechSpectrum;
using PrideRia.Domain.Stimulus;
using PrideRia.Services;

internal sealed class LpabParameter : Parameter
{

    public LpabParameter(AudioFile af) : base(af)
    {

        Type = ParamType.PAR_LPAB;
        Class = ParamClass.PC_SPEECH;
        ShortName = strings.PAR_LPAB_ShortName;
        LongName = strings.PAR_LPAB_LongName;
        Unit = strings.PAR_LPAB_Unit;

        IsFrequencyIndependent = true;
        IsDistanceIndependent = false;
        IsDualChannel = false;
        IsIrNoise = true;
        IsGroup = false;
        IsOctaveOnly = false;
        RequiresExpAvg = true;

        Decimals = 1;
    }

    public override bool IsParamValid
    {
        get
        {
            return _af.IsLevelCalibrated && !clsStimulus.IsZircon(_af.Receiver);
        }
    }

    protected override void DoCalculate(List<FilterId> fids, CancellationToken ct, IProgress<int> pr)
    {

        SpeechIndexCache s = SpeechIndexCache.GetInstance(_af);
        // Seven steps per channel, one for each octave band from Oct250 through Oct16k.
        ProgressReporter tp = new ProgressReporter(pr, _channels * 7);

        // Met echo files use the A1_1_6 speech spectrum, and all others use A2_1_9.
        SpeechType weighting = _af.EchoId == AudioFile.EchoType.Met ? SpeechType.A1_1_6 : SpeechType.A2_1_9;

        for (short ch = 0; ch < _channels; ch++)
        {

            double lpab_sum = 0;

            for (FilterId fid = FilterId.Oct250; fid <= FilterId.Oct16k; fid++)
            {

                ct.ThrowIfCancellationRequested();

                double lpa = s.GetSpeechLevels(ch, fid, weighting).Item2 + Weights.AWeighting(fid);
                // Levels add as energies, e.g. two bands at 60 dB sum to 2e6, which the logarithm
                // below turns into 63.0 dB.
                lpab_sum += Math.Pow(10d, lpa / 10d);
                tp.ReportStep();

            }

            float lpab = float.NaN;
            // A NaN sum fails this comparison and leaves lpab NaN, while a zero sum gives negative
            // infinity; either is stored as invalid.
            if (lpab_sum > -float.MaxValue) lpab = (float)(10d * Math.Log10(lpab_sum));
            SetValue(ch, FilterId.FlatC, lpab, !float.IsNaN(lpab) && !float.IsInfinity(lpab));

        }
    }
}
