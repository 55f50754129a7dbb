/*
 * Provides octave-band speech levels per channel from the speech index cache. It picks the ISO
 * 3382 omni or echo speech spectrum according to the file's echo type. IsParamValid and
 * DoCalculate branch on the same OMNI test, so the stricter validity rule applies exactly when the
 * omni spectrum is used.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using IxvoRix;
using PrideRia.Domain.Parameters;
using PrideRia.Domain.Stimulus;

internal sealed class SpeechLevelParameter2 : Parameter
{
    public SpeechLevelParameter2(AudioFile currentAF)
      : base(currentAF)
    {
        Type = ParamType.PAR_LPS;
        Class = ParamClass.PC_INTERNAL;
        ShortName = "LPS";
        LongName = "Calvevan speech spectrum";
        Unit = "dB(A)";
        IsFrequencyIndependent = false;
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
            // Omni files need both level and system calibration, while other echo types need only
            // level calibration. Both cases reject receivers that clsStimulus.IsZircon accepts.
            if (this._af.EchoId == AudioFile.EchoType.OMNI)
            {
                return ((this._af.IsLevelCalibrated) && (this._af.IsSystemCalibrated) && !clsStimulus.IsZircon(this._af.Receiver));
            }
            else
            {
                return ((this._af.IsLevelCalibrated) && !clsStimulus.IsZircon(this._af.Receiver));
            }
        }
    }

    protected override void DoCalculate(List<FilterId> filterIds, CancellationToken token, IProgress<int> progress)
    {
        if (this._af.EchoId == AudioFile.EchoType.OMNI)
        {
            CalculateOmni(filterIds, token, progress);
        }
        else
        {
            CalculateEcho(filterIds, token, progress);
        }
    }

    private void CalculateOmni(List<FilterId> filterIds, CancellationToken token, IProgress<int> progress)
    {
        var spSpectrumCalculator = SpeechIndexCache.GetInstance(this._af);

        // Progress is sized at seven steps per channel for the fixed FDCB-to-FFCB range.
        var progressCounter = new ProgressReporter(progress, this._channels * 7);
        for (short channel = 0; channel < this._channels; channel++)
        {
            // The loop walks the enum range directly, so every filter between FDCB and FFCB in
            // enum order is computed.
            for (var filterId = FilterId.FDCB; filterId <= FilterId.FFCB; filterId++)
            {
                token.ThrowIfCancellationRequested();

                // Only the first tuple element, the level, is kept, and every level is stored as
                // valid.
                var (level, _, _) = spSpectrumCalculator.GetSpeechLevels(channel, filterId,
          PrideRia.Domain.Parameters.SpeechSpectrum.SpeechType.ISO3382Omni);
                progressCounter.ReportStep();

                SetValue(channel, filterId, level, true);
            }
        }
    }

    private void CalculateEcho(List<FilterId> filterIds, CancellationToken token, IProgress<int> progress)
    {
        var spSpectrumCalculator = SpeechIndexCache.GetInstance(this._af);

        var progressCounter = new ProgressReporter(progress, this._channels * 7);
        for (short channel = 0; channel < this._channels; channel++)
        {
            for (var filterId = FilterId.FDCB; filterId <= FilterId.FFCB; filterId++)
            {
                token.ThrowIfCancellationRequested();

                // This is the same loop as CalculateOmni except that it uses the ISO3382Echo
                // spectrum type.
                var (level, _, _) = spSpectrumCalculator.GetSpeechLevels(channel, filterId,
          PrideRia.Domain.Parameters.SpeechSpectrum.SpeechType.ISO3382Echo);
                progressCounter.ReportStep();

                SetValue(channel, filterId, level, true);
            }
        }
    }
}
