/*
 * Computes a speech transmission index per channel and octave band through the SpeechIndexCache of
 * the audio file. Four settings (auditory masking, hearing threshold, no-noise and speech
 * spectrum) are copied into fields at construction and again when one of the first three changes,
 * and each calculation passes them to the cache. Channels are processed in parallel, filters in
 * sequence within each channel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using PrideRia.Domain.Parameters;
using IxvoRix;
using PrideRia.App.Settings;
using static PrideRia.Domain.Parameters.SpeechSpectrum;

internal sealed class SpeechMtiParameter : Parameter
{
    #region private members

    protected bool AuditoryMasking;
    protected bool HearingThreshold;
    protected bool NoNoise;
    protected SpeechType Spectrum;
    #endregion

    #region public methods

    public SpeechMtiParameter(AudioFile af) : base(af)
    {
        this.Type = ParamType.PAR_MTI;
        this.Class = ParamClass.PC_SPEECH;
        this.ShortName = "$STI_{usort-erweitert}$";
        this.LongName = "Speech Transmission Index";
        this.Unit = "";
        this.IsFrequencyIndependent = false;
        this.IsDistanceIndependent = false;
        this.IsDualChannel = false;
        this.IsIrNoise = true;
        this.IsGroup = false;
        this.IsOctaveOnly = true;
        this.RequiresExpAvg = false;
        this.Decimals = 2;
        ReadSettings();

    }
    #endregion

    #region Parameter Overrides

    /// <summary>
    /// An MTI setting change clears results and rereads settings, then falls through: the cache
    /// check may clear again, and if the cache finds the setting irrelevant it is also passed to
    /// OnBaseSettingChanged.
    /// </summary>
    internal override void NotifyBaseSettingChanged(string param)
    {
        if (param == Settings.MTIAUDITORYMASKING || param == Settings.MTIHEARINGTHRESHOLD || param == Settings.MTINONOISE)
        {
            this.Clear();
            ReadSettings();
        }
        if (SpeechIndexCache.GetInstance(this._af).IsSettingRelevant(param))
        {
            this.Clear();
        }
        else
        {
            OnBaseSettingChanged(param);
        }
    }

    protected override void DoCalculate(List<FilterId> filter, CancellationToken cancelToken, IProgress<int> progress)
    {
        // Parallel mode
        SpeechIndexCache resultStorage = SpeechIndexCache.GetInstance(this._af);

        // Dual-RIR files yield one index: only channel 0 is computed, and slot 1 is set to 0 and
        // marked invalid for each band. The assignment changes _channels on the instance, not just
        // for this call.
        if (_af.MeasType == AudioFile.MeasurementType.MEAS_DUAL_RIR)
        {
            _channels = 1;
        }

        ProgressReporter prog = new ProgressReporter(progress, _channels * filter.Count());
        try
        {
            ParallelOptions po = new ParallelOptions();
            po.CancellationToken = cancelToken;
            // Cancellation through ParallelOptions or ThrowIfCancellationRequested is caught
            // below, so the method returns normally with only the pairs finished so far set.
            Parallel.For(0, _channels, po, ch =>
            {
                    foreach (FilterId fId in filter)
                    {
                        cancelToken.ThrowIfCancellationRequested();
                        float val = float.NaN;
                        if ((int)fId >= (int)FilterId.FREQ_DEF_500 && (int)fId <= (int)FilterId.FREQ_MAX_8000)
                        {
                            val = (float)resultStorage.ComputeSpeechIndex((short)ch, fId, Spectrum, AuditoryMasking, HearingThreshold, NoNoise);
                        }
                        // Only FREQ_DEF_500 through FREQ_MAX_8000 are computed; a result of -1 or
                        // less, and any skipped band, stays NaN and is stored invalid.
                        val = (val > -1) ? val : float.NaN;
                        this.SetValue(ch, fId, val, !float.IsNaN(val) && !float.IsInfinity(val));
                        if (_af.MeasType == AudioFile.MeasurementType.MEAS_DUAL_RIR)
                        {
                            this.SetValue(1, fId, 0, false);
                        }
                        prog.ReportStep();
                    }
            });
        }
        catch (System.OperationCanceledException)
        {
        }
    }
    #endregion

    #region private methods

    private void ReadSettings()
    {
        AuditoryMasking = Settings.Instance().MTIAuditoryMasking;

        HearingThreshold = Settings.Instance().MTIHearingThreshold;

        NoNoise = Settings.Instance().MTINoNoise;

        Spectrum = Settings.Instance().MtiSpectrum; 
    }

    #endregion
}
