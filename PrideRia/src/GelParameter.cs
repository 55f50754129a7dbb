/*
 * Computes a level value for each requested filter from a file's impulse response and stores it
 * for both channels. DoCalculate reads the impulse-response length from a separately created
 * PAR_IRLENGTH parameter and passes it to Iso3382.CalcGEL. It then subtracts the gain chain, but
 * only when the file is system calibrated. Every other case stores NaN.
 */
using PrideRia.Domain.Parameters;
using IxvoRix;
using System;
using System.Collections.Generic;
using System.Threading;

internal sealed class GelParameter : Parameter
{
    public GelParameter(AudioFile pAf) : base(pAf)
    {
        this.Type = ParamType.PAR_GEL;
        this.Class = ParamClass.PC_SPACE;
        this.ShortName = ResourceStrings.GetString(-782294073);
        this.LongName = ResourceStrings.GetString(-782294067);
        this.Unit = ResourceStrings.GetString(-782293304);
        this.IsFrequencyIndependent = false;
        this.IsDistanceIndependent = false;
        this.IsDualChannel = true;
        this.IsGroup = false;
        this.IsOctaveOnly = true;
        this.RequiresExpAvg = false;
        this.Decimals = 2;
    }

    /// <summary>
    /// Valid only for two-channel files recorded with an OmniFig8 or IntensityProbe receiver.
    /// </summary>
    public override bool IsParamValid =>
        (this._af.Channels == 2) 
        && ((this._af.Receiver == AudioFile.ReceiverType.OmniFig8) || (this._af.Receiver == AudioFile.ReceiverType.IntensityProbe));

    protected override void DoCalculate(List<FilterId> pFilterList, CancellationToken pCancelToken, IProgress<int> pProgress)
    {
        Parameter irLength = ParameterFactory.Instance().Create(ParamType.PAR_IRLENGTH, this._af);
        ProgressReporter monitor = new ProgressReporter(pProgress, pFilterList.Count);
        foreach (FilterId requestedFilter in pFilterList)
        {
            pCancelToken.ThrowIfCancellationRequested();
            FilterId filterId = requestedFilter;
            // When Authenticate(100) fails, the calculation and the stored slot use FilterId.WL
            // instead of the requested filter, while the calibration gains below still index the
            // requested filter.
            if (!this.Authenticate(100))
            {
                filterId = FilterId.WL;
            }
            double value = Iso3382.CalcGEL(this._af, filterId, (int) irLength.GetValue(0, filterId));
            float totalGain = this._af.get_TotalGain(1);
            // Only filter ids 2 through 9 are corrected. At 44100 Hz the subtracted amount is
            // totalGain + 6 + 10*log10(2), about totalGain + 9.01.
            if (this._af.IsSystemCalibrated && ((int) filterId >= 2) && ((int) filterId <= 9))
            {
                totalGain = totalGain + this._af.get_GainSysCal(0, requestedFilter) + this._af.get_GainSysCal(1, requestedFilter);
                // CalcGEL results at or below -1000 count as no result and become NaN.
                if (value > -1000.0)
                {
                    value = value - totalGain - 6.0 - 10.0 * Math.Log10(this._af.SampleRate / 22050f);
                }
                else
                {
                    value = double.NaN;
                }
            }
            else
            {
                value = double.NaN;
            }
            for (short i = 0; i < this._channels; i++)
            {
                // Each channel gets the same value, and it is flagged valid only when it is
                // finite.
                base.SetValue(i, filterId, value, !double.IsNaN(value) && !double.IsInfinity(value));
            }
            monitor.ReportStep();
        }
    }
}
