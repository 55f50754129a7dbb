/*
 * Fills a speech-transmission signal-to-noise value for each channel and filter band. Two-channel
 * dual-channel measurements derive it from a level parameter and a noise-tail parameter, both
 * created through the factory. All other files take it from the file's ReverbTimeCache. Results at
 * or below -1000, or not finite, are stored but flagged invalid. Progress advances once per
 * channel and band pair, and cancellation is checked before each one.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using IxvoRix;

using PrideRia.Domain.Parameters;
using PrideRia.Services;

sealed class SignalToNoiseParameter : Parameter
{
    /// <summary>
    /// Creates new instance of calculation class
    /// </summary>
    /// <param name="p_Af">AudioFile</param>
    public SignalToNoiseParameter(AudioFile p_Af) : base(p_Af)
    {
        //set parameter properties
        Type = ParamType.PAR_SNR;
        Class = ParamClass.PC_LEVEL;
        ShortName = "STI/STIPA";
        LongName = "Speech Transmission Index (BSNRT+)";
        Unit = "";
        IsFrequencyIndependent = false;
        IsDistanceIndependent = false;
        IsDualChannel = false;
        IsGroup = false;
        IsOctaveOnly = false;
        RequiresExpAvg = false;
        Decimals = 0;
    }

    protected override void DoCalculate(List<FilterId> p_FilterIds, CancellationToken p_CancelToken, IProgress<int> p_Progress)
    {
        ReverbTimeCache l_Calc = ReverbTimeCache.GetForFile(_af);
        // These three helpers are only read in the dual-channel branch.
        Parameter l_leq = ParameterFactory.Instance().Create(ParamType.PAR_LEQ, _af);
        Parameter l_magnitude = ParameterFactory.Instance().Create(ParamType.PAR_MAGNITUDE, _af);
        Parameter l_noiseTail = ParameterFactory.Instance().Create(ParamType.PAR_IRNTAIL, _af);
        // Total steps are channels × filters, for example 2 channels × 8 bands = 16 steps.
        var l_progress = new ProgressReporter(p_Progress, _channels * p_FilterIds.Count);
        short l_channel;
        for (l_channel = 0; l_channel < _channels; l_channel++)
        {
            double l_SNR;

            foreach (FilterId l_filterId in p_FilterIds)
            {
                p_CancelToken.ThrowIfCancellationRequested();
                // This branch always reads channel 0 of the helpers, whatever the loop channel is.
                if (_af.MeasType == AudioFile.MeasurementType.DUAL_CHANNEL && _af.Channels == 2)
                {
                    // Leq is used when valid, and magnitude otherwise.
                    Parameter l_level = l_leq.IsParamValid ? l_leq : l_magnitude;
                    double l_signal = l_level.GetValue(0, l_filterId);
                    double l_noise = l_noiseTail.GetValue(0, l_filterId);
                    if (!l_noiseTail.IsValueValid(0, l_filterId))
                    {
                        // When the noise tail is invalid, the level of channel 1 is used as the
                        // noise estimate.
                        l_noise = l_level.GetValue(1, l_filterId);
                    }

                    // The noise energy is removed from the measured level first, so the SNR
                    // compares the pure signal part with the noise.
                    double l_signalOnly = MathUtil.EnergySub(l_signal, l_noise);
                    l_SNR = l_signalOnly - l_noise;
                }
                else
                {
                    l_SNR = l_Calc.GetSnr(l_channel, l_filterId);
                }
                // A NaN also fails the comparison, so it stays NaN. Positive infinity passes this
                // test.
                l_SNR = l_SNR > -1000 ? l_SNR : double.NaN;

                // The valid flag is false for NaN and for either infinity.
                SetValue(l_channel, l_filterId, l_SNR, !double.IsNaN(l_SNR) && !double.IsInfinity(l_SNR));
                l_progress.ReportStep();
            }
        }
    }
}
