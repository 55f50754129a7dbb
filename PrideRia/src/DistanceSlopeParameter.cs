/*
 * Computes one value per channel for a group of measurement files: the change in level per
 * doubling of source–receiver distance. For each file, DoCalculate reads the distance and the 1
 * kHz octave level through GetLevelsByDistance. CalculateSlope then fits a least-squares line of
 * level against log10(distance) and scales it to a per-doubling figure. IsParamValid allows the
 * calculation only when the group holds at least two files and every file passes the calibration
 * and receiver checks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using IxvoRix;
using PrideRia.App.Project;
using PrideRia.Domain;
using PrideRia.Domain.Parameters;
using PrideRia.Domain.Stimulus;

internal sealed class DistanceSlopeParameter : Parameter
{
    /// <summary>
    /// Source of every data point and of the channel count; it is assigned only when the
    /// constructor receives a non-null group.
    /// </summary>
    private clsGroup group;

    public override bool IsParamValid
    {
        get
        {
            bool result = true;
            // A slope needs at least two points, so an empty group or a group with one file is
            // reported invalid at once.
            if (group.FileCount <= 1)
            {
                result = false;
                return result;
            }
            foreach (clsParams item in group)
            {
                // Direct-type files must be system calibrated and all other files level
                // calibrated; in both cases a receiver for which IsZircon is true fails the group,
                // and the loop stops at the first file that fails.
                if (item.AfInfo.EchoId == IxvoRix.AudioFile.EchoType.IRESS_IS_DIRECT)
                {
                    result &= item.AfInfo.IsSystemCalibrated;
                    result = result && !clsStimulus.IsZircon(item.AfInfo.Receiver);
                    if (!result)
                    {
                        break;
                    }
                    continue;
                }
                result &= item.AfInfo.IsLevelCalibrated;
                result = result && !clsStimulus.IsZircon(item.AfInfo.Receiver);
                if (!result)
                {
                    break;
                }
            }
            return result;
        }
    }

    public DistanceSlopeParameter(clsGroup measurementGroup)
        : base(null)
    {
        Type = ParamType.PAR_D2S;
        Class = ParamClass.PC_SPEECH;
        ShortName = ResourceStrings.GetString(-782293556);
        LongName = ResourceStrings.GetString(-782293549);
        Unit = ResourceStrings.GetString(-782293304);
        IsFrequencyIndependent = true;
        IsDistanceIndependent = true;
        IsDualChannel = false;
        IsIrNoise = true;
        IsGroup = true;
        IsOctaveOnly = false;
        RequiresExpAvg = false;
        Decimals = 1;
        if (measurementGroup != null)
        {
            group = measurementGroup;
            // Sets how many channels DoCalculate loops over, using the group's largest channel
            // count for this parameter type.
            _channels = group.MaxChannels(ParamType.PAR_D2S);
        }
    }

    protected override void DoCalculate(List<FilterId> filters, CancellationToken cancellationToken, IProgress<int> progress)
    {
        // The total is channels times files, which matches the one ReportStep per file per channel
        // made in GetLevelsByDistance.
        ProgressReporter reporter = new ProgressReporter(progress, _channels * group.FileCount);
        for (short channel = 0; channel < _channels; channel = (short)(channel + 1))
        {
            List<PointF> levels = GetLevelsByDistance(channel, cancellationToken, reporter);
            double slope = CalculateSlope(levels);
            // The value is stored as invalid when the fit fails, for example with fewer than two
            // points, or when every distance is equal so the denominator is zero.
            SetValue(channel, FilterId.FIL_NONE, slope, !double.IsNaN(slope) && !double.IsInfinity(slope));
        }
    }

    private List<PointF> GetLevelsByDistance(short channel, CancellationToken cancellationToken, ProgressReporter reporter)
    {
        List<PointF> list = new List<PointF>();
        foreach (clsParams item in group)
        {
            cancellationToken.ThrowIfCancellationRequested();
            // Each file is attached before it is read and detached after its point is taken, so
            // only one file of the group is attached at a time.
            item.Attach();
            float distance = item.Value(ParamType.PAR_SRDIST, channel, FilterId.FIL_NONE);
            // The level is calculated for the 1 kHz octave before it is read; the distance is read
            // without a prior calculation call.
            item.CalcParameters(ParamType.PAR_LPAS, FilterId.FIL_OCT_1K);
            float level = item.Value(ParamType.PAR_LPAS, channel, FilterId.FIL_OCT_1K);
            list.Add(new PointF(distance, level));
            item.Detach();
            reporter.ReportStep();
        }
        return list;
    }

    private double CalculateSlope(List<PointF> points)
    {
        double result = double.NaN;
        if (points.Count > 1)
        {
            double zero = 0.0;
            double sumXX = zero;
            double sumX = zero;
            double sumY = zero;
            double sumXY = zero;
            foreach (PointF item in points)
            {
                double logDistance = Math.Log10(item.X);
                sumXY += (double)item.Y * logDistance;
                sumY += (double)item.Y;
                sumX += logDistance;
                sumXX += logDistance * logDistance;
            }
            // The least-squares slope (nΣxy − ΣxΣy)/(nΣx² − (Σx)²) gives the level change per
            // decade of distance, and multiplying by −log10 2 turns it into the drop per doubling.
            // Example: points (1, 80) and (2, 74) give x = 0 and 0.30103, a slope of about −19.93,
            // and a result of 6.0.
            result = (0.0 - Math.Log10(2.0)) * ((double)points.Count * sumXY - sumY * sumX) / ((double)points.Count * sumXX - sumX * sumX);
        }
        return result;
    }
}
