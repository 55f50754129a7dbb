/*
 * Computes a ratio for each channel and filter by calling Iso3382.CalcEr. The call gets four
 * window bounds read from Settings and the impulse-response length from a PAR_IRLENGTH parameter
 * of the same file. A change to any of the five ER settings discards the stored results, while
 * other settings go to the base handler.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using IxvoRix;

using PrideRia;
using PrideRia.App.Settings;
using PrideRia.Domain.Parameters;

internal sealed class EarlyReflectionParameter : Parameter
{

    public EarlyReflectionParameter(AudioFile af) : base(af)
    {

        Type = ParamType.PAR_ER;
        Class = ParamClass.PC_RATIO;
        ShortName = strings.PAR_ER_ShortName;
        LongName = strings.PAR_ER_LongName;
        Unit = strings.PAR_ER_Unit;

        IsFrequencyIndependent = false;
        IsDistanceIndependent = false;
        IsGroup = false;
        IsDualChannel = false;
        IsOctaveOnly = false;
        RequiresExpAvg = false;

        Decimals = 2;

    }

    internal override void NotifyBaseSettingChanged(string BaseSetting)
    {

        // Any of these five keys clears the stored values instead of reaching the base handler.
        if (BaseSetting == cfg.ErDenHiM || BaseSetting == cfg.ErDenHiF || BaseSetting == cfg.ErDenLo || BaseSetting == cfg.ErNumHi || BaseSetting == cfg.ErNumLo)
        {
            Clear();
        }
        else
        {
            base.NotifyBaseSettingChanged(BaseSetting);
        }

    }

    protected override void DoCalculate(List<FilterId> fids, CancellationToken ct, IProgress<int> pr)
    {

        // Each bound is the stored setting divided by 1000 before it reaches CalcEr, e.g. 80
        // becomes 0.08.
        float er_num_lo = Settings.Instance().ErNumLo / 1000f;
        float er_num_hi = Settings.Instance().ErNumHi / 1000f;
        float er_den_lo = Settings.Instance().ErDenLo / 1000f;
        float er_den_hi = Settings.Instance().ErDenHi / 1000f;

        Parameter tt_ir_length = ParameterFactory.Instance().Create(ParamType.PAR_IRLENGTH, _af);

        ProgressReporter tp = new ProgressReporter(pr, _channels * fids.Count);

        float er;
        for (short ch = 0; ch < _channels; ch++)
        {
            foreach (FilterId fid in fids)
            {
                ct.ThrowIfCancellationRequested();

                er = Iso3382.CalcEr(ch, _af, fid, er_num_lo, er_num_hi, er_den_lo, er_den_hi, (int)tt_ir_length.GetValue(ch, fid));
                // Results below -1000 become NaN, while -1000 itself is kept; NaN or infinite
                // results are stored with the valid flag false.
                er = er < -1000 ? float.NaN : er;
                SetValue(ch, fid, er, (!float.IsNaN(er) && !float.IsInfinity(er)));

                tp.ReportStep();
            }
        }
    }
}
