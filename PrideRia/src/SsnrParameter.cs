/*
 * Computes an octave-band speech level difference per channel and filter. When the file is
 * additively calibrated or has a speech signal or noise level above -1000, it subtracts the two
 * SpeechIndexCache levels under the SsnrSpectrum weighting from Settings. Otherwise it reuses the
 * PAR_SNR parameter of the same file. A change to SsnrSpectrum, or to any setting the cache
 * reports as relevant, clears the stored results.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using IxvoRix;

using PrideRia;
using PrideRia.App.Settings;
using PrideRia.Domain.Parameters;
using static PrideRia.Domain.Parameters.SpeechSpectrum;
using PrideRia.Services;

internal sealed class SsnrParameter : Parameter
{
    public SsnrParameter(IxvoRix.AudioFile af) : base(af)
    {

        Type = ParamType.PAR_SSNR;
        Class = ParamClass.PC_SPEECH;
        ShortName = strings.PAR_SSNR_ShortName;
        LongName = strings.PAR_SSNR_LongName;
        Unit = strings.PAR_SSNR_Unit;

        IsFrequencyIndependent = false;
        IsDistanceIndependent = false;
        IsDualChannel = false;
        IsIrNoise = true;
        IsGroup = false;
        IsOctaveOnly = true;
        RequiresExpAvg = false;

        Decimals = 1;

    }

    internal override void NotifyBaseSettingChanged(string BaseSetting)
    {

        if (BaseSetting == cfg.SsnrSpectrum) Clear();

        // A relevant setting clears and returns here, so only other settings reach
        // OnBaseSettingChanged.
        if (SpeechIndexCache.GetInstance(_af).IsSettingRelevant(BaseSetting))
        {
            Clear();
            return;
        }

        OnBaseSettingChanged(BaseSetting);
    }



    protected override void DoCalculate(List<FilterId> fids, CancellationToken ct, IProgress<int> pr)
    {

        SpeechIndexCache s = SpeechIndexCache.GetInstance(_af);
        Parameter tb = ParameterFactory.Instance().Create(ParamType.PAR_SNR, _af);
        ProgressReporter tp = new ProgressReporter(pr, _channels * fids.Count);
        SpeechType weighting = Settings.Instance().SsnrSpectrum;

        for (short ch = 0; ch < _channels; ch++)
        {
            foreach (FilterId fid in fids)
            {

                ct.ThrowIfCancellationRequested();

                // Either level is enough, so a file with only its noise level above -1000 still
                // takes the speech-level path.
                if (_af.CalType == AudioFile.CalibrationType.Additive || _af.get_SpeechSignal(ch, fid) > -1000f || _af.get_SpeechNoise(ch, fid) > -1000f)
                {
                    // Speech levels cover only Oct250 to Oct16k; other filters get 0 flagged
                    // invalid.
                    if (fid >= FilterId.Oct250 && fid <= FilterId.Oct16k)
                    {

                        Tuple<double, double, double> signal_noise_level = s.GetSpeechLevels(ch, fid, weighting);

                        // The first tuple item minus the second, e.g. 65 and 50 give 15.
                        double ssnr = signal_noise_level.Item1 - signal_noise_level.Item2;
                        SetValue(ch, fid, ssnr, !double.IsNaN(ssnr) && !double.IsInfinity(ssnr));
                    }
                    else
                    {
                        SetValue(ch, fid, 0.0, false);
                    }
                }
                else
                {

                    // Fallback to the PAR_SNR value, with -1000 or lower turned into NaN and
                    // stored as invalid.
                    double snr = tb.GetValue(ch, fid);
                    snr = snr > -1000 ? snr : double.NaN;
                    SetValue(ch, fid, snr, !double.IsNaN(snr) && !double.IsInfinity(snr));
                }

                tp.ReportStep();
            }
        }
    }
}
