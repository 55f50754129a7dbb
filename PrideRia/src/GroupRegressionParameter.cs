/*
 * Computes one group-wide value per channel by fitting a straight line through per-file points and
 * evaluating it at a fixed point. For each channel, GetSpeechRdPoints walks every file in the
 * group, using the PAR_SRDIST value as x and the 1 kHz octave PAR_STIMALE value as y. DoCalculate
 * fits those points with MathUtil.Regression, evaluates the line with MathUtil.RegressionX and
 * stores the result under FilterId.NoFilter.
 */
using IxvoRix;
using PrideRia.App.Project;
using PrideRia.Domain;
using PrideRia.Domain.Parameters;
using PrideRia.Services;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;

internal class GroupRegressionParameter : Parameter
{
    private clsGroup _group;
    protected float evaluationPoint = 0.5f;
    public GroupRegressionParameter(clsGroup group) : base(null)
    {
        Type = ParamType.PAR_RD;
        Class = ParamClass.PC_SPEECH;
        ShortName = ResourceStrings.GetString(-782288103);
        LongName = ResourceStrings.GetString(-782288082);
        Unit = "m";
        IsFrequencyIndependent = true;
        IsDistanceIndependent = true;
        IsDualChannel = false;
        IsIrNoise = true;
        IsGroup = true;
        IsOctaveOnly = false;
        RequiresExpAvg = false;
        Decimals = 1;

        if (group != null)
        {
            _group = group;
            _channels = _group.MaxChannels(ParamType.PAR_RD);
        }
    }
    /// <summary>
    /// A line fit needs at least two points, and each file gives one point per channel.
    /// </summary>
    public override bool IsParamValid => _group.FileCount > 1;
    protected override void DoCalculate(List<FilterId> filters, CancellationToken token, IProgress<int> progress)
    {
        ProgressReporter tmp = new ProgressReporter(progress, _channels * _group.FileCount);

        for (short channel = 0; channel < _channels; channel++)
        {
            List<PointF> pts = GetSpeechRdPoints(channel, token, tmp);
            Tuple<double, double, double> lineArgs = MathUtil.Regression(pts);
            // If either Item1 or Item3 of the fit is NaN, the channel is stored as NaN and flagged
            // invalid.
            if (!double.IsNaN(lineArgs.Item1) && !double.IsNaN(lineArgs.Item3))
            {
                // Negative results from the line are clamped to 0.
                double res = Math.Max(0, MathUtil.RegressionX(lineArgs, evaluationPoint));
                SetValue(channel, FilterId.NoFilter, res, true);
            }
            else
            {
                SetValue(channel, FilterId.NoFilter, double.NaN, false);
            }
        }
    }
    private List<PointF> GetSpeechRdPoints(short channel, CancellationToken token, ProgressReporter progress)
    {
        List<PointF> pts = new List<PointF>();
        foreach (clsParams cparam in _group)
        {
            // Checked before Attach, so a cancellation never leaves a file attached.
            token.ThrowIfCancellationRequested();
            cparam.Attach();
            float x = cparam.Value(ParamType.PAR_SRDIST, channel, FilterId.NoFilter);
            // PAR_STIMALE is calculated for the 1 kHz octave before its value is read; PAR_SRDIST
            // is read without such a call.
            cparam.CalcParameters(ParamType.PAR_STIMALE, FilterId.Oct1kHz);
            float y = cparam.Value(ParamType.PAR_STIMALE, channel, FilterId.Oct1kHz);
            pts.Add(new PointF(x, y));
            cparam.Detach();
            progress.ReportStep();
        }
        return pts;
    }
    private int ComparePointsX(PointF pt1, PointF pt2)
    {
        if (pt1.X == pt2.X) return 0;
        else return (pt1.X < pt2.X) ? -1 : 1;
    }
    /// <summary>
    /// Least-squares fit returning slope, intercept and correlation coefficient. Example: points
    /// (1,1) and (2,3) give n=2, Σx=3, Σy=4, Σx²=5 and Σxy=7, so slope = (14−12)/(10−9) = 2 and
    /// intercept = (4−6)/2 = −1.
    /// </summary>
    private Tuple<double, double, float> Regression(List<PointF> pts)
    {
        double y, x, ssxx = 0, yint, sxy, syy = 0, slope, tval, syx = 0, temp;
        x = 0; y = 0; ssxx = 0; syy = 0;
        yint = 0; sxy = 0;

        foreach (PointF pt in pts)
        {
            x += pt.X;
            y += pt.Y;
            ssxx += pt.X * pt.X;
            sxy += pt.X * pt.Y;
            syy += pt.Y * pt.Y;
        }

        temp = (pts.Count * (ssxx) - x * x);
        syx = (pts.Count * sxy - x * y);
        // When all x values are equal the denominator is about zero, so slope is NaN and intercept
        // 0.
        if (Math.Abs(temp) < Single.Epsilon)
        {
            slope = double.NaN;
            yint = 0;
        }
        else
        {
            slope = syx / temp;
            yint = (y - slope * x) / pts.Count;
        }

        // For the example above, 1·(2·10−16) = 4, so tval = 2/√4 = 1; a constant x or y gives NaN.
        temp = (pts.Count * ssxx - x * x) * (pts.Count * syy - y * y);
        if (Math.Abs(temp) < Single.Epsilon)
        {
            tval = float.NaN;
        }
        else
        {
            tval = syx / Math.Sqrt(temp);
        }
        return new Tuple<double, double, float>(slope, yint, (float)tval);
    }
}
