/*
 * Computes one speech index per channel from nine modulation values taken from a shared speech
 * analysis cache. For each channel, four values come from the 500 Hz octave and five from the 2
 * kHz octave. Each is turned into an index, and the mean is mapped onto 0..1. Channels run in
 * parallel through a nested worker. A per-channel flag records whether every band passed an INR
 * check, and Gradation exposes that flag. Rating and label text come from the cache.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using IxvoRix;
using PrideRia.Domain.Filter;
using PrideRia.Domain.Parameters;
using static PrideRia.Domain.Parameters.SpeechSpectrum;

// Rapid Speech Transmission Index (RASTI)
//
sealed class RastiParameter : Parameter, IRatingFormatter
{
    /// <summary>
    /// Per-channel flag returned by Gradation. A worker clears it when a band's INR magnitude is
    /// below 15.
    /// </summary>
    protected bool[] channelValid;

    #region Initialization

    public RastiParameter(AudioFile a)
        : base(a)
    {
        Type = ParamType.PAR_RASTI;
        Class = ParamClass.PC_SPEECH;
        ShortName = ResourceStrings.GetString(-782327153);
        LongName = ResourceStrings.GetString(-782287983);
        Unit = ResourceStrings.GetString(-782293498);
        IsFrequencyIndependent = true;
        IsDistanceIndependent = false;
        IsDualChannel = false;
        IsIrNoise = true;
        IsGroup = false;
        IsOctaveOnly = true;
        RequiresExpAvg = false;
        Decimals = 2;

        channelValid = new bool[_channels];
    }

    #endregion Initialization

    internal override void NotifyBaseSettingChanged(string settingName)
    {
        // Settings the speech cache marks as relevant only clear the stored values. All other
        // settings go to the base handling.
        if (SpeechIndexCache.GetInstance(_af).IsSettingRelevant(settingName))
        {
            Clear();
        }
        else
        {
            OnBaseSettingChanged(settingName);
        }
    }

    protected override void DoCalculate(List<FilterId> filterIds, CancellationToken token, IProgress<int> progress)
    {
        ChannelWorker worker = new ChannelWorker();
        worker.owner = this;
        worker.cancelToken = token;
        worker.inrParameter = ParameterFactory.Instance().Create(ParamType.PAR_INR, _af);
        worker.analysis = SpeechIndexCache.GetInstance(_af);

        // For mono files, only channel 0 is computed.
        if (_af.MeasType == AudioFile.MeasurementType.MONO)
        {
            _channels = 1;
        }

        // Nine steps per channel, one per loop pass in ComputeChannel. A step is reported even
        // when the pass is skipped.
        worker.progress = new ProgressReporter(progress, _channels * 9);
        // Smoothing and averaging are on and weighting is off; these flags are passed to every
        // ComputeFilterIndex call.
        worker.smoothFlag = true;
        worker.averageFlag = true;
        worker.weightFlag = false;

        try
        {
            ParallelOptions options = new ParallelOptions();
            options.CancellationToken = worker.cancelToken;
            // Channels share one worker. Its fields are only read inside ComputeChannel, and each
            // call writes the slots indexed by its own channel.
            Parallel.For(0, _channels, options,
                         worker.ComputeChannel);
        }
        catch (OperationCanceledException)
        {
            // Ignore silently; the operation was cancelled
        }
    }

    #region Get Strings

    public string Output(float f)
    {
        return (SpeechIndexCache.GetRatingText(f));
    }

    public string Interpretation(float f)
    {
        return (SpeechIndexCache.GetIndexLabel(f));
    }

    /// <summary>
    /// True when every band of channel n passed the INR check in the last calculation.
    /// </summary>
    public bool Gradation(short n)
    {
        return (channelValid[n]);
    }

    #endregion Get Strings

    #region Nested type: ChannelWorker

    private sealed class ChannelWorker
    {
        public RastiParameter owner;
        public CancellationToken cancelToken;
        public SpeechIndexCache analysis;
        public bool smoothFlag;
        public bool averageFlag;
        public bool weightFlag;
        public Parameter inrParameter;
        public ProgressReporter progress;

        public ChannelWorker()
        {
        }

        /// <summary>
        /// Starts by assuming the channel is valid, then runs nine passes. Passes 1–4 use the 500
        /// Hz octave with modulation indexes 15–18, and passes 5–9 use the 2 kHz octave with
        /// indexes 15–19.
        /// </summary>
        internal void ComputeChannel(int ch)
        {
            double sum = 0;
            short count = 0;

            owner._valid[ch, 0] = true;
            owner.channelValid[ch] = true;

            for (short n = 1; n <= 9; n++)
            {
                cancelToken.ThrowIfCancellationRequested();

                // If this ratio is above 0.35, every pass is skipped, count stays 0 and the
                // channel gets NaN.
                if (FilterSupport.Fc(FilterId.oct500Hz)/owner._af.SampleRate <= 0.35)
                {
                    float mtf;
                    float index;
                    if (n < 5)
                    {
                        mtf = analysis.GetFilterMtf((short)ch, FilterId.oct500Hz, (short)(n + 14));
                        index = analysis.ComputeFilterIndex(mtf, (short)ch, FilterId.oct500Hz, SpeechType.Rasti, smoothFlag, averageFlag, weightFlag);

                        // An INR magnitude below 15 in either octave marks the channel ungraded
                        // but keeps its value.
                        if (Math.Abs(inrParameter.GetValue((short)ch, FilterId.oct500Hz)) < 15) owner.channelValid[ch] = false;
                    }
                    else
                    {
                        mtf = analysis.GetFilterMtf((short)ch, FilterId.oct2kHz, (short)(n + 10));
                        index = analysis.ComputeFilterIndex(mtf, (short)ch, FilterId.oct2kHz, SpeechType.Rasti, smoothFlag, averageFlag, weightFlag);

                        if (Math.Abs(inrParameter.GetValue((short)ch, FilterId.oct2kHz)) < 15) owner.channelValid[ch] = false;
                    }

                    sum += index;
                    count++;
                }

                progress.ReportStep();
            }

            if (count > 0)
            {
                // The mean index is mapped by (mean + 15) / 30: -15 gives 0, 0 gives 0.5 and 15
                // gives 1.
                sum = ((sum/count) + 15)/30;

                owner.SetValue(ch, FilterId.fTotal, sum,
                           !Double.IsNaN(sum) && !Double.IsInfinity(sum));
            }
            else
            {
                owner.SetValue(ch, FilterId.fTotal, Double.NaN, false);
            }

            if (owner._af.MeasType == AudioFile.MeasurementType.MONO)
            {
                // In mono, the second channel slot is set to 0 and marked invalid.
                owner.SetValue(1, FilterId.fTotal, 0.0, false);
            }
        }
    }

    #endregion
}
