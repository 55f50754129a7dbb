/*
 * Derives a level difference per channel from a separately created PAR_G parameter and stores it
 * under FilterId.WN. It is valid only for system-calibrated files. Progress is reported once per
 * channel, and cancellation is checked before each channel.
 */
using PrideRia.Domain.Parameters;
using IxvoRix;
using System;
using System.Collections.Generic;
using System.Threading;

internal sealed class TrLevelParameter : Parameter
{
    public TrLevelParameter(AudioFile pAf) : base(pAf)
    {
        this.Type = ParamType.PAR_TR_L;
        this.Class = ParamClass.PC_LEVEL;
        this.ShortName = ResourceStrings.GetString(-782290023);
        this.LongName = ResourceStrings.GetString(-782290003);
        this.Unit = ResourceStrings.GetString(-782293304);
        this.IsFrequencyIndependent = true;
        this.IsDistanceIndependent = false;
        this.IsDualChannel = false;
        this.IsGroup = false;
        this.IsOctaveOnly = false;
        this.RequiresExpAvg = true;
        this.Decimals = 1;
    }

    public override bool IsParamValid =>
        this._af.IsSystemCalibrated;

    protected override void DoCalculate(List<FilterId> pFilterList, CancellationToken pCancelToken, IProgress<int> pProgress)
    {
        Parameter parameter = ParameterFactory.Instance().Create(ParamType.PAR_G, this._af);
        ProgressReporter monitor = new ProgressReporter(pProgress, this._channels);
        for (short i = 0; i < this._channels; i = (short) (i + 1))
        {
            pCancelToken.ThrowIfCancellationRequested();
            float defaultValue = float.NaN;
            // All four PAR_G filter values must be valid; if any one is missing, the result stays
            // NaN.
            if ((parameter.IsValueValid(i, FilterId.WL) && parameter.IsValueValid(i, FilterId.WR)) && (parameter.IsValueValid(i, FilterId.FL) && parameter.IsValueValid(i, FilterId.FR)))
            {
                // The sum of the FL and FR values is subtracted from the sum of the WL and WR
                // values, and the difference is halved. Example: WL 10, WR 12, FL 4, FR 6 gives
                // (22 - 10) / 2 = 6.
                defaultValue = (float) ((((parameter.GetValue(i, FilterId.WL) + parameter.GetValue(i, FilterId.WR)) - parameter.GetValue(i, FilterId.FL)) - parameter.GetValue(i, FilterId.FR)) / 2.0);
            }
            base.SetValue(i, FilterId.WN, defaultValue, !float.IsNaN(defaultValue) && !float.IsInfinity(defaultValue));
            monitor.ReportStep();
        }
    }
}
