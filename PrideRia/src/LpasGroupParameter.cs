/*
 * Computes a group level by regressing each file's broadband PAR_LPAS level against the log10 of
 * its PAR_SRDIST distance and reading the fitted line at log10(4). DoCalculate runs once per
 * channel, and LpasOverDistance walks every file in the group for that channel. For each file it
 * attaches the file, calculates and reads the values, then detaches it. The parameter has no audio
 * file of its own, and it takes its channel count from the group.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;

using IxvoRix;
using PrideRia;
using PrideRia.App.Project;
using PrideRia.Domain;
using PrideRia.Domain.Parameters;
using PrideRia.Domain.Stimulus;
using PrideRia.Services;

internal sealed class LpasGroupParameter : Parameter
{

    /// <summary>
    /// Source of the files and of the channel count; it stays null when the constructor receives
    /// null.
    /// </summary>
    private clsGroup _file_group;

    public LpasGroupParameter(clsGroup pfile_group) : base(null)
    {

        Type = ParamType.PAR_LPAS4;
        Class = ParamClass.PC_SPEECH;
        ShortName = strings.PAR_LPAS4_ShortName;
        LongName = strings.PAR_LPAS4_LongName;
        Unit = strings.PAR_LPAS4_Unit;

        IsFrequencyIndependent = true;
        IsDistanceIndependent = true;
        IsDualChannel = false;
        IsIrNoise = true;
        IsGroup = true;
        IsOctaveOnly = false;
        RequiresExpAvg = false;

        Decimals = 1;

        if (pfile_group != null)
        {
            _file_group = pfile_group;
            _channels = _file_group.MaxChannels(ParamType.PAR_LPAS4);
        }
    }

    public override bool IsParamValid
    {
        get
        {
            bool tb_valid = true;

            // A regression needs at least two points, so an empty group or a single-file group is
            // invalid.
            if (_file_group.FileCount <= 1)
            {
                tb_valid = false;
            }
            else
            {
                foreach (clsParams Item in _file_group)
                {
                    // Met echo files must be system calibrated and others level calibrated; the
                    // first file that fails this or has a Zircon receiver ends the scan with
                    // false.
                    if (Item.AfInfo.EchoId == IxvoRix.AudioFile.EchoType.Met)
                    {
                        tb_valid = tb_valid && Item.AfInfo.IsSystemCalibrated;
                        tb_valid = tb_valid && !clsStimulus.IsZircon(Item.AfInfo.Receiver);
                        if (!tb_valid) break;
                    }
                    else
                    {
                        tb_valid = tb_valid && Item.AfInfo.IsLevelCalibrated;
                        tb_valid = tb_valid && !clsStimulus.IsZircon(Item.AfInfo.Receiver);
                        if (!tb_valid) break;
                    }
                }
            }

            return tb_valid;
        }
    }

    protected override void DoCalculate(List<FilterId> fids, CancellationToken ct, IProgress<int> pr)
    {

        double d;
        // One step per file per channel, which matches the steps reported in LpasOverDistance.
        ProgressReporter tp = new ProgressReporter(pr, _channels * _file_group.FileCount);

        for (short ch = 0; ch < _channels; ch++)
        {

            List<PointF> lpas_over_distance = LpasOverDistance(ch, ref ct, tp);
            Tuple<double, double, double> regr = MathUtil.Regression(lpas_over_distance);

            // log10(4) ≈ 0.602 lies on the same x axis as the log10 distances fed to the
            // regression.
            d = MathUtil.RegressionY(regr, Math.Log10(4));

            SetValue(ch, FilterId.FlatC, d, !double.IsNaN(d) && !double.IsInfinity(d));

        }
    }

    private List<PointF> LpasOverDistance(short channel, ref CancellationToken ct, ProgressReporter tp)
    {

        List<PointF> lpas = new List<PointF>();

        foreach (clsParams Item in _file_group)
        {

            ct.ThrowIfCancellationRequested();

            // Attach and Detach bracket every read of this file's values, and PAR_LPAS is
            // calculated before it is read.
            Item.Attach();

            float distance = Item.Value(ParamType.PAR_SRDIST, channel, FilterId.FlatC);
            Item.CalcParameters(ParamType.PAR_LPAS, FilterId.Broadband);
            float level = Item.Value(ParamType.PAR_LPAS, channel, FilterId.Broadband);

            lpas.Add(new PointF((float)Math.Log10(distance), level));

            Item.Detach();

            tp.ReportStep();
        }

        return lpas;
    }
}
