/*
 * Picks one reverberation time per channel and filter from the T10, T20 and T30 parameters of the
 * same file. It chooses whichever has the lowest value in its _CC companion, and falls back to TX
 * and then EDT when the pick is not positive. Only positive results are stored as valid.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using PrideRia;
using PrideRia.Domain.Parameters;
using PrideRia.Services;

internal sealed class ReverberationTimeParameter : Parameter
{

    public ReverberationTimeParameter(IxvoRix.AudioFile af) : base(af)
    {

        Type = ParamType.PAR_RT;
        Class = ParamClass.PC_REVERB;
        ShortName = strings.PAR_RT_ShortName;
        LongName = strings.PAR_RT_LongName;
        Unit = strings.PAR_RT_Unit;

        IsFrequencyIndependent = false;
        IsDistanceIndependent = false;
        IsGroup = false;
        IsDualChannel = false;
        IsOctaveOnly = false;
        RequiresExpAvg = false;

        Decimals = 3;

    }

    protected override void DoCalculate(List<IxvoRix.FilterId> fids, CancellationToken ct, IProgress<int> pr)
    {

        // All eight inputs come from the factory for this file and are read per channel and filter
        // below.
        Parameter T10 = ParameterFactory.Instance().Create(ParamType.PAR_T10, _af);
        Parameter T20 = ParameterFactory.Instance().Create(ParamType.PAR_T20, _af);
        Parameter T30 = ParameterFactory.Instance().Create(ParamType.PAR_T30, _af);
        Parameter EDT = ParameterFactory.Instance().Create(ParamType.PAR_EDT, _af);
        Parameter TX = ParameterFactory.Instance().Create(ParamType.PAR_TX, _af);

        Parameter T10_CC = ParameterFactory.Instance().Create(ParamType.PAR_T10_CC, _af);
        Parameter T20_CC = ParameterFactory.Instance().Create(ParamType.PAR_T20_CC, _af);
        Parameter T30_CC = ParameterFactory.Instance().Create(ParamType.PAR_T30_CC, _af);

        ProgressReporter tp = new ProgressReporter(pr, _channels * fids.Count);

        for (short ch = 0; ch < _channels; ch++)
        {

            foreach (IxvoRix.FilterId fid in fids)
            {

                ct.ThrowIfCancellationRequested();

                double min, rt;

                // Ties are settled by strict comparisons: T10 wins only if strictly lower than
                // T20, and T30 only if strictly lower than that winner, so CC values 0.5, 0.3 and
                // 0.3 select T20.
                if (T10_CC.GetValue(ch, fid) < T20_CC.GetValue(ch, fid))
                {
                    min = T10_CC.GetValue(ch, fid);
                    rt = T10.GetValue(ch, fid);
                }
                else
                {
                    min = T20_CC.GetValue(ch, fid);
                    rt = T20.GetValue(ch, fid);
                }

                if (T30_CC.GetValue(ch, fid) < min)
                {
                    min = T30_CC.GetValue(ch, fid);
                    rt = T30.GetValue(ch, fid);
                }

                // Fallbacks apply only when the chosen time is zero or negative; TX is preferred
                // over EDT, and each must itself be positive to be used.
                if (rt <= 0.0 && TX.GetValue(ch, fid) > 0.0)
                {
                    rt = TX.GetValue(ch, fid);
                }
                else if (rt <= 0.0 && EDT.GetValue(ch, fid) > 0.0)
                {
                    rt = EDT.GetValue(ch, fid);
                }

                // A non-positive result after both fallbacks is stored with the valid flag false.
                SetValue(ch, fid, rt, rt > 0.0);

                tp.ReportStep();
            }
        }
    }
}
