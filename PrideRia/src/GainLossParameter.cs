/*
 * Computes sound strength G per channel and octave band from a calibrated measurement. For each
 * channel and filter it takes the impulse-response length from a separately created PAR_IRLENGTH
 * parameter and lets Iso3382.CalcGL produce a raw level. It then subtracts the channel's total
 * gain, its system-calibration gains and a sample-rate term. Bands outside the range checked
 * below, and any uncalibrated case, are stored as NaN and marked invalid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using PrideRia.Domain.Parameters;
using IxvoRix;

/// <summary>
/// Calculates the sound strength (see ISO 3382). Depends on the correct calibration of the measured signal.
/// </summary>
/// <seealso cref="Parameter" />
internal sealed class GainLossParameter : Parameter
{
    #region public methods

    public GainLossParameter(AudioFile af) : base(af)
    {
        this.Type = ParamType.PAR_GL;
        this.Class = ParamClass.PC_LEVEL;
        this.ShortName = "$G$";
        this.LongName = "Sound Strength $G$";
        this.Unit = "dB";
        this.IsFrequencyIndependent = false;
        this.IsDistanceIndependent = false;
        this.IsDualChannel = false;
        this.IsGroup = false;
        this.IsOctaveOnly = true;
        this.RequiresExpAvg = false;
        this.Decimals = 2;
    }
    #endregion

    #region Parameter Overrides

    public override bool IsParamValid
    {
        get
        {
            // Requires system calibration and rejects receivers for which clsStimulus.IsZircon
            // returns true.
            return _af.IsSystemCalibrated && !PrideRia.Domain.Stimulus.clsStimulus.IsZircon(_af.Receiver);
        }
    }

    protected override void DoCalculate(List<FilterId> filter, CancellationToken cancelToken, IProgress<int> progress)
    {
        short ch;

        float val, gain_total;

        Parameter pLen = ParameterFactory.Instance().Create(ParamType.PAR_IRLENGTH, this._af);
        ProgressReporter prog = new ProgressReporter(progress, _channels * filter.Count);

        for (ch = 0; ch < _channels; ch++)
        {
            foreach (FilterId fId in filter)
            {
                cancelToken.ThrowIfCancellationRequested();
                val = float.NaN;
                gain_total = _af.get_TotalGain(ch);

                // The lower bound is one id below FREQ_DEF_500, so the filter id just before it is
                // computed as well.
                if (_af.IsSystemCalibrated && (int)fId >= (int)FilterId.FREQ_DEF_500 - 1 && (int)fId <= (int)FilterId.FREQ_MAX_8000)
                {
                    // Channel 0 adds only its own system-calibration gain; every other channel
                    // adds the gains of both channel 0 and channel 1, whatever its own index.
                    if (ch == 0)
                    {
                        gain_total += _af.get_GainSysCal(0, fId);
                    }
                    else
                    {
                        gain_total += _af.get_GainSysCal(0, fId);
                        gain_total += _af.get_GainSysCal(1, fId);
                    }
                    val = Iso3382.CalcGL(this._af, ch, fId, (int)pLen.GetValue(ch, fId));
                    // Raw results of -1000 or below count as failures; otherwise the level is
                    // normalised to 22050 Hz, e.g. at 44100 Hz 10·log10(2) ≈ 3.01 dB is
                    // subtracted.
                    if (val > -1000)
                    {
                        val = (float)(val - gain_total - 10 * Math.Log10(_af.SampleRate / 22050f));
                    }
                    else
                    {
                        val = float.NaN;
                    }
                }
                this.SetValue(ch, fId, val, !float.IsNaN(val) && !float.IsInfinity(val));
                prog.ReportStep();
            }
        }
    }
    #endregion
}
