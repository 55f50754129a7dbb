/*
 * Computes a single speech index for each channel by averaging seven octave-band indices from 125
 * Hz to 8000 Hz, each taken from the shared speech index cache. Channels are processed in
 * parallel, and each channel also records in channelPassed whether every band's PAR_INR value was
 * large enough. The IRatingFormatter methods turn a value into rating and label text through the
 * cache and report that pass flag.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using IxvoRix;
using Domain = PrideRia.Domain;

sealed class SpeechIntelligibilityParameter2: Domain.Parameters.Parameter, IRatingFormatter {
    /// <summary>
    /// One flag per channel; Gradation reads it after DoCalculate.
    /// </summary>
    protected bool[] channelPassed;
    public SpeechIntelligibilityParameter2(AudioFile _af) : base(_af) {
        Type = Domain.Parameters.ParamType.PAR_STITEL;
        Class = Domain.Parameters.ParamClass.PC_SPEECH;
        ShortName = ResourceStrings.GetString(-782327118);
        LongName = ResourceStrings.GetString(-782289179);
        Unit = ResourceStrings.GetString(-782293498);
        IsFrequencyIndependent = true;
        IsDistanceIndependent = false;
        IsDualChannel = false;
        IsIrNoise = true;
        IsGroup = false;
        IsOctaveOnly = true;
        RequiresExpAvg = false;
        Decimals = 2;
        channelPassed = new bool[_channels];
    }
    internal override void NotifyBaseSettingChanged(string s) {
        // Settings that the speech cache depends on discard the stored results; other settings are
        // passed to the base handling.
        if(SpeechIndexCache.GetInstance(_af).IsSettingRelevant(s)) Clear();
        else OnBaseSettingChanged(s);
    }
    protected override void DoCalculate(List<FilterId> filters, CancellationToken token, IProgress<int> progress) {
        SpeechIndexCache speechCache = SpeechIndexCache.GetInstance(_af);
        Domain.Parameters.Parameter IR = Domain.Parameters.ParameterFactory.Instance().Create(Domain.Parameters.ParamType.PAR_INR, _af);
        // Cleaning measurements compute only channel 0.
        if(_af.MeasType == AudioFile.MeasurementType.Cleaning) _channels = 1;
        // Seven progress steps per channel, one for each band, including skipped bands.
        ProgressReporter Progress = new ProgressReporter(progress, _channels * 7);
        bool applyDirectSound = true;
        bool applyLateEnergy = true;
        bool applyNoiseFloor = false;
        // Cancellation is swallowed here, so channels already finished keep their values.
        try {
            Parallel.For(0, _channels, new ParallelOptions() { CancellationToken = token }, (ch) => {
                double averageValue = 0;
                float bandValueTMP;
                FilterId filter;
                short countBands = 0;
                _valid[ch, 0] = true;
                channelPassed[ch] = true;
                for(filter = FilterId.OCT_125; filter <= FilterId.OCT_8000; filter++) {
                    token.ThrowIfCancellationRequested();
                    // Bands whose center is above 0.35 of the sample rate are skipped, e.g. 8000
                    // Hz at 16000 Hz gives 0.5.
                    if(Domain.Filter.FilterSupport.Fc(filter) / _af.SampleRate <= 0.35) {
                        var tmp = speechCache.GetFilterMtf((short)ch, filter, 14);
                        bandValueTMP = speechCache.ComputeFilterIndex(tmp, (short)ch, filter, Domain.Parameters.SpeechSpectrum.SpeechType.Male2020, applyDirectSound, applyLateEnergy, applyNoiseFloor);
                        // Any band with an absolute PAR_INR value below 15 makes the channel fail.
                        if(Math.Abs(IR.GetValue((short)ch, filter)) < 15) channelPassed[ch] = false;
                        // Maps the range -15 to 15 onto 0 to 1, e.g. 0 becomes 0.5.
                        bandValueTMP = (bandValueTMP + 15f) / 30f;
                        averageValue += bandValueTMP;
                        countBands++;
                    }

                    Progress.ReportStep();
                }
                // A channel with a skipped band gets NaN and so is stored as invalid.
                if (countBands == 7) averageValue /= countBands; else averageValue = double.NaN;

                SetValue(ch, FilterId.SPEECH_2020, averageValue, !double.IsNaN(averageValue) && !double.IsInfinity(averageValue));
                if(_af.MeasType == AudioFile.MeasurementType.Cleaning) SetValue(1, FilterId.SPEECH_2020, 0.0, false); // Making ch2 UN-enabled for the speech spectrum.
            });
        } catch (OperationCanceledException) {
        }
    }

    public string Output(float value) {
        return SpeechIndexCache.GetRatingText(value);
    }
    public string Interpretation(float value) {
        return SpeechIndexCache.GetIndexLabel(value);
    }
    public bool Gradation(short channel) {
        return channelPassed[channel];
    }
}
