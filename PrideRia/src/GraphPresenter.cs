/*
 * Draws project measurement data onto an AEGraph and prints it. Draw chooses the view from
 * props.Mode: frequency mode goes to DrawTraceGroup, which plots values against filter bands, and
 * every other mode goes to DrawTraceParam, which plots values against each file's PAR_SRDIST
 * distance with an optional regression line. Both paths start by resetting the graph
 * (GetScaleProps or InitGraph), and both of those re-read the line widths from Settings and call
 * graph.Init. The paths then add traces, set the X range, refresh, and copy autoscaled Y limits
 * back into props. Callers set the selected group and the reference file, and these change what is
 * drawn and how. For printing, OnBeginPrint must run before the OnPrintPage calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using PrideRia.Services.UI;
using PrideRia.Services;
using IxvoRix;
using PrideRia.App.Settings;
using PrideRia.App.Project;
using PrideRia.Domain.Filter;
using PrideRia.Domain.Parameters;
using PrideRia.Domain;

internal sealed class GraphPresenter
{
    /// <summary>
    /// Trace widths start at these defaults and are overwritten from Settings by InitTraceParams on
    /// every draw. lineWidth has no initializer, so it starts at 0.
    /// </summary>
    private short lineWidth;
    private AEGraph graph;
    private ProjectLabelPainter labelPainter;
    /// <summary>
    /// In frequency mode, a group equal to this one gets per-file traces even when none of its
    /// files are visible.
    /// </summary>
    private clsGroup selectedGroup;
    /// <summary>
    /// The reference file is drawn dotted and wider when visible, and still drawn solid when
    /// hidden, in frequency mode. In distance mode it gets an extra point marker.
    /// </summary>
    private clsParams referenceParams;
    private short defaultWidth = 3;
    private short lineWidth2 = 2;
    private short widthMinMax = 1;
    private short widthRegression = 1;
    private short widthAverage = 6;
    private short widthAverage2 = 9;

    internal GraphPresenter(AEGraph graph)
    {
        this.graph = graph;
        labelPainter = new ProjectLabelPainter();
    }

    internal clsGroup GetSelectedGroup()
    {
        return selectedGroup;
    }

    internal void SetSelectedGroup(clsGroup group)
    {
        selectedGroup = group;
    }

    internal clsParams GetReferenceParams()
    {
        return referenceParams;
    }

    internal void SetReferenceParams(clsParams parameters)
    {
        referenceParams = parameters;
    }

    internal void Draw(clsProject project, List<short> styles, GraphProps props)
    {
        // Only GraphMode.frequency takes the band-based view. Every other mode is drawn against
        // distance.
        if (props.Mode == GraphMode.frequency)
        {
            DrawTraceGroup(project, styles, props);
            return;
        }
        DrawTraceParam(project, styles, props);
    }

    private void DrawTraceGroup(clsProject project, List<short> styles, GraphProps props)
    {
        try
        {
            // Clearing and returning here skips GetScaleProps, so the graph keeps no axis setup
            // from a previous draw.
            if ((project.VisibleFiles == 0 && project.VisibleGroups == 0)
                || props.Param == ParamType.PAR_NONE)
            {
                graph.Clear();
                return;
            }

            FilterId minFrequencyBand;
            FilterId maxFrequencyBand;
            // GetScaleProps must run before any AddTrace because it calls graph.Init and
            // configures the axes. It also yields the inclusive band range used by every loop
            // below.
            GetScaleProps(props, out minFrequencyBand, out maxFrequencyBand);
            AETrace.TraceStyle drawStyle = props.GraphDrawStyle;

            FilterId band;
            FilterId freq;
            FilterId field;
            FilterId freqLow;
            AETrace trace;
            Color color;
            foreach (clsGroup gr in project)
            {
                // Group parameters get no per-file traces. Only the group statistics block below
                // is drawn for them.
                if (!ParamSupport.IsGroupParameter(props.Param))
                {
                    if (gr.VisibleFiles > 0 || gr.Equals(GetSelectedGroup()))
                    {
                        #region Precise traces
                        foreach (short ch in styles)
                        {
                            color = gr.GetColor(ch);
                            foreach (clsParams p in gr)
                            {
                                DashStyle dashStyle;
                                short width;

                                // Width and dash table: a visible reference file is dotted and
                                // uses widthAverage2 for line style, otherwise lineWidth2. Other
                                // visible files are solid with widthAverage or lineWidth. A hidden
                                // reference file is still drawn solid, and all other hidden files
                                // are skipped.
                                if (p.Visible)
                                {
                                    if (p.Equals(GetReferenceParams()))
                                    {
                                        dashStyle = DashStyle.Dot;
                                        width = props.GraphDrawStyle == AETrace.TraceStyle.line ? widthAverage2 : lineWidth2;
                                    }
                                    else
                                    {
                                        dashStyle = DashStyle.Solid;
                                        width = props.GraphDrawStyle == AETrace.TraceStyle.line ? widthAverage : lineWidth;
                                    }
                                }
                                else // File not visible
                                {
                                    if (p.Equals(GetReferenceParams()))
                                    {
                                        dashStyle = DashStyle.Solid;
                                        width = props.GraphDrawStyle == AETrace.TraceStyle.line ? widthAverage : lineWidth;
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }

                                // One unnamed trace per channel style and file, in the group's
                                // colour for that channel.
                                trace = graph.AddTrace(color, drawStyle, width, dashStyle, string.Empty);
                                for (band = minFrequencyBand; band <= maxFrequencyBand; ++band)
                                {
                                    // Invalid bands are added as NaN, so the trace holds a point
                                    // for every band from the minimum to the maximum.
                                    if (p.Valid(props.Param, ch, band))
                                    {
                                        trace.AddPointSort((short)band, p.Value(props.Param, ch, band));
                                    }
                                    else
                                    {
                                        trace.AddPointSort((short)band, Double.NaN);
                                    }
                                }
                            }
                        }
                        #endregion
                    }
                }

                #region Group statistics
                // Statistic and average traces are drawn only for visible groups that contain
                // files. Bands where ValueCount is 0 get NaN.
                if (gr.Visible && gr.FileCount > 0)
                {
                    foreach (short ch in styles)
                    {
                        color = gr.GetColor(ch);

                        // MINMAX adds two thin dashed traces per channel: first the per-band
                        // maximum, then the minimum.
                        if (props.Statistics == StatMode.STAT_MINMAX)
                        {
                            trace = graph.AddTrace(color, drawStyle, widthMinMax, DashStyle.Dash, string.Empty);
                            for (freq = minFrequencyBand; freq <= maxFrequencyBand; ++freq)
                            {
                                if (gr.ValueCount(props.Param, ch, freq) != 0)
                                {
                                    trace.AddPointSort((short)freq, gr.Maximum(props.Param, ch, freq));
                                }
                                else
                                {
                                    trace.AddPointSort((short)freq, Double.NaN);
                                }
                            }

                            trace = graph.AddTrace(color, drawStyle, widthMinMax, DashStyle.Dash, string.Empty);
                            for (freqLow = minFrequencyBand; freqLow <= maxFrequencyBand; ++freqLow)
                            {
                                if (gr.ValueCount(props.Param, ch, freqLow) != 0)
                                {
                                    trace.AddPointSort((short)freqLow, gr.Minimum(props.Param, ch, freqLow));
                                }
                                else
                                {
                                    trace.AddPointSort((short)freqLow, Double.NaN);
                                }
                            }
                        }
                        else if (props.Statistics == StatMode.STAT_STDEV)
                        {
                            trace = graph.AddTrace(color, drawStyle, widthMinMax, DashStyle.Dash, string.Empty);
                            for (field = minFrequencyBand; field <= maxFrequencyBand; ++field)
                            {
                                if (gr.ValueCount(props.Param, ch, field) != 0)
                                {
                                    double value = gr.Average(props.Param, ch, field) + gr.Deviation(props.Param, ch, field);
                                    trace.AddPointSort((short)field, value);
                                }
                                else
                                {
                                    trace.AddPointSort((short)field, Double.NaN);
                                }
                            }

                            trace = graph.AddTrace(color, drawStyle, widthMinMax, DashStyle.Dash, string.Empty);
                            for (band = minFrequencyBand; band <= maxFrequencyBand; ++band)
                            {
                                if (gr.ValueCount(props.Param, ch, band) != 0)
                                {
                                    double value = gr.Average(props.Param, ch, band) - gr.Deviation(props.Param, ch, band);
                                    trace.AddPointSort((short)band, value);
                                }
                                else
                                {
                                    trace.AddPointSort((short)band, Double.NaN);
                                }
                            }
                        }
                    }

                    // The solid average trace is the only one in this block that carries the group
                    // name. Its width is widthAverage for line style, otherwise defaultWidth.
                    foreach (short ch in styles)
                    {
                        color = gr.GetColor(ch);
                        short width = props.GraphDrawStyle == AETrace.TraceStyle.line ? widthAverage : defaultWidth;
                        trace = graph.AddTrace(color, drawStyle, width, DashStyle.Solid, gr.Name);
                        for (band = minFrequencyBand; band <= maxFrequencyBand; ++band)
                        {
                            if (gr.ValueCount(props.Param, ch, band) != 0)
                            {
                                trace.AddPointSort((short)band, gr.Average(props.Param, ch, band));
                            }
                            else
                            {
                                trace.AddPointSort((short)band, Double.NaN);
                            }
                        }
                    }
                }
                else if (!gr.Visible && gr.VisibleFiles > 0)
                {
                    foreach (short ch in styles)
                    {
                        color = gr.GetColor(ch);
                        trace = graph.AddTrace(color, drawStyle, 1, DashStyle.Solid, gr.Name);
                    }
                }
            }
            #endregion

            // The X range is the numeric FilterId values of the band range. XMax is set only here,
            // after all traces are added.
            graph.XMin = (short)minFrequencyBand;
            graph.XMax = (short)maxFrequencyBand;
            graph.Refresh();
            // After Refresh, the autoscaled Y limits are written back into props, so the stored
            // settings match the displayed range.
            if (props.AutoMin)
            {
                props.MinValueY = (float)graph.YMin;
            }
            if (props.AutoMax)
            {
                props.MaxValueY = (float)graph.YMax;
            }
        }
        catch (Exception ex)
        {
            // Any exception during drawing is passed to ExceptionHandler, and the graph is left as
            // far as it got.
            ExceptionHandler.HandleException(ex);
        }
    }

    private void DrawTraceParam(clsProject project, List<short> styles, GraphProps props)
    {
        try
        {
            // Unlike frequency mode, a project with a single group is drawn even when nothing is
            // marked visible.
            if ((project.VisibleFiles == 0 && project.VisibleGroups == 0 && project.GroupCount > 1)
                || props.Param == ParamType.PAR_NONE)
            {
                graph.Clear();
                return;
            }

            InitGraph(project, props);

            #region Plot file parameters
            // Frequency-independent parameters are read from FBAND_BET. All others are read from
            // the band chosen in props.
            FilterId filterBand = ParamSupport.IsFrequencyIndependent(props.Param) ? FilterId.FBAND_BET : props.FreqBand;

            // A value of -1 marks that no valid point has been plotted yet.
            double minF = -1;
            double maxF = -1;

            #region Min Max group
            // parMinF and parMaxF track the distance range of every file with distance of at least
            // 0.01, valid value or not. They start inverted at 100 and 0.01 and serve only as a
            // fallback for the X range.
            double parMinF = 100;
            double parMaxF = 0.01;
            #endregion

            foreach (clsGroup g in project)
            {
                // With one group, that group is drawn whether or not it is visible.
                if (g.Visible || project.GroupCount == 1)
                {
                    foreach (short ch in styles)
                    {
                        Color col = g.GetColor(ch);
                        DashStyle dashStyle = DashStyle.Solid;
                        short width = props.GraphDrawStyle == AETrace.TraceStyle.line ? widthAverage : defaultWidth;
                        AETrace gtr = graph.AddTrace(col, props.GraphDrawStyle, width, dashStyle, g.Name);

                        // A group parameter is one point at X = 0 with the group average, and it
                        // forces the distance range to 1..1.
                        if (ParamSupport.IsGroupParameter(props.Param))
                        {
                            minF = 1d;
                            maxF = 1d;
                            gtr.AddPointSort(0d, g.Average(props.Param, ch, filterBand));
                        }
                        else
                        {
                            List<PointF> data = new List<PointF>();

                            foreach (clsParams p in g)
                            {
                                float distance = p.Value(ParamType.PAR_SRDIST, ch, FilterId.FBAND_BET);
                                // Files whose distance is below 0.01 are left out of the plot, the
                                // regression and both range trackers.
                                if (distance < 0.01)
                                {
                                    continue;
                                }
                                parMinF = Math.Min(parMinF, distance);
                                parMaxF = Math.Max(parMaxF, distance);

                                float value = p.Value(props.Param, ch, filterBand);
                                if (p.Valid(props.Param, ch, filterBand))
                                {
                                    #region Regression
                                    // Log regression stores log10(distance) as X. Linear
                                    // regression stores the distance itself. Mode none collects no
                                    // data.
                                    if (props.Regression == RegressionMode.log)
                                    {
                                        data.Add(new PointF((float)Math.Log10(distance), value));
                                    }
                                    else if (props.Regression == RegressionMode.lin)
                                    {
                                        data.Add(new PointF(distance, value));
                                    }
                                    #endregion

                                    gtr.AddPointSort(distance, value);

                                    #region Calc min and max of distance range
                                    // The first valid point seeds both bounds. Later points only
                                    // widen them.
                                    if (minF < 0)
                                    {
                                        minF = distance;
                                        maxF = distance;
                                    }
                                    else
                                    {
                                        minF = (distance > 0) ? Math.Min(minF, distance) : minF;
                                        maxF = Math.Max(maxF, distance);
                                    }
                                    #endregion

                                    #region plot marker trace
                                    // The reference file is overplotted with a single large point
                                    // in the group colour.
                                    if (p.Equals(GetReferenceParams()))
                                    {
                                        AETrace tr = graph.AddTrace(col, AETrace.TraceStyle.point, widthAverage2, dashStyle, string.Empty);
                                        tr.AddPointSort(distance, value);
                                    }
                                    #endregion
                                }
                            }

                            #region Plot regression data
                            // A fit needs at least two points. The line ends are the smallest and
                            // largest X values in data.
                            if (data.Count > 1 && props.Regression != RegressionMode.none)
                            {
                                bool isLog = (props.Regression == RegressionMode.log);

                                // Regression line: a thin dash-dot-dot trace with no name.
                                AETrace tr = graph.AddTrace(
                                        col, AETrace.TraceStyle.line, widthRegression, DashStyle.DashDotDot, string.Empty);

                                // MathUtil.Regression fits data and returns the tuple that
                                // MathUtil.RegressionY evaluates below.
                                Tuple<double, double, double> parameters = MathUtil.Regression(data);

                                double minX;
                                if (!isLog)
                                {
                                    minX = data.Min(pt => pt.X);
                                }
                                else
                                {
                                    double @base = 10;
                                    // In log mode the stored X is log10(distance), so 10 raised to
                                    // it recovers the distance. For example, distances 2 and 20
                                    // are stored as 0.301 and 1.301, which gives minX = 2 and maxX
                                    // = 20.
                                    minX = Math.Pow(@base, data.Min(pt => pt.X));
                                }

                                double maxX;
                                if (!isLog)
                                {
                                    maxX = data.Max(pt => pt.X);
                                }
                                else
                                {
                                    double @base = 10;
                                    maxX = Math.Pow(@base, data.Max(pt => pt.X));
                                }

                                // plot function (2-Pt Line)
                                if (isLog && props.ScaleX == AEGraph.ScaleTypeX.decades)
                                {
                                    tr.AddPointSort(minX, MathUtil.RegressionY(parameters, Math.Log10(minX)));
                                    tr.AddPointSort(maxX, MathUtil.RegressionY(parameters, Math.Log10(maxX)));
                                }
                                else if (!isLog && props.ScaleX == AEGraph.ScaleTypeX.linear)
                                {
                                    tr.AddPointSort(minX, MathUtil.RegressionY(parameters, minX));
                                    tr.AddPointSort(maxX, MathUtil.RegressionY(parameters, maxX));
                                }
                                else // plot with multiple intervals
                                {
                                    // Any other pairing samples the fit in 50 equal steps from
                                    // minX to maxX. For example, 2..20 gives a step of 0.36. The
                                    // maxX > minX test stops the loop when all X values are equal,
                                    // since the step would then be 0.
                                    for (double d = minX; maxX > minX && d <= maxX; d += (maxX - minX) / 50)
                                    {
                                        double x;
                                        if (props.Regression == RegressionMode.log)
                                        {
                                            // Points are placed at distance d, but the log fit is
                                            // evaluated at log10(d).
                                            x = Math.Log10(d);
                                        }
                                        else
                                        {
                                            x = d;
                                        }
                                        tr.AddPointSort(d, MathUtil.RegressionY(parameters, x));
                                    }
                                }
                            }
                            #endregion

                            data.Clear();

                        }
                    }
                }
            }

            // Without any valid point, the range falls back to the distances of all files. With no
            // distances at all it becomes 100..0.01, and the step below turns that into 100..200.
            minF = (minF == -1) ? parMinF : minF;
            maxF = (maxF == -1) ? parMaxF : maxF;

            minF = Math.Max(minF, 0.01);
            // An empty or inverted range is widened to twice the minimum. For example, a group
            // parameter's 1..1 becomes 1..2.
            maxF = (minF >= maxF) ? minF * 2 : maxF;

            // The axis ends are rounded outward to one significant digit within their decade. For
            // example, minF 3.7 uses pow 1 and gives XMin 3; maxF 47 uses pow 10 and gives XMax
            // 50; minF 0.23 gives 0.2.
            double pow = Math.Pow(10, Math.Floor(Math.Log10(minF)));
            graph.XMin = pow * Math.Floor(minF / pow);
            pow = Math.Pow(10, Math.Floor(Math.Log10(maxF)));
            graph.XMax = pow * Math.Ceiling(maxF / pow);
            #endregion

            graph.Refresh();
            if (props.AutoMin)
            {
                props.MinValueY = (float)graph.YMin;
            }
            if (props.AutoMax)
            {
                props.MaxValueY = (float)graph.YMax;
            }
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Resetting the painter makes each print job start its labels from the beginning.
    /// </summary>
    internal void OnBeginPrint(object sender, PrintEventArgs e)
    {
        labelPainter.Reset();
    }

    internal void OnPrintPage(clsProject project, PrintPageEventArgs e)
    {
        // The graph is printed inside the page margins, and the labels are laid out within the
        // bounds it returns. HasMorePages asks for another OnPrintPage call while labels remain
        // undrawn.
        Rectangle pictureBounds = graph.PrintPicture(e.Graphics, e.MarginBounds);
        labelPainter.DrawLabels(project, e.Graphics, pictureBounds);
        if (!labelPainter.IsAllDrawn())
        {
            e.HasMorePages = true;
        }
    }

    /// <summary>
    /// Resets the graph for the band view and returns the band range to plot. The range is in
    /// octave ids, third-octave ids, or just FBAND_BET.
    /// </summary>
    private void GetScaleProps(GraphProps props, out FilterId minFrequencyBand, out FilterId maxFrequencyBand)
    {
        InitTraceParams();
        graph.Init();

        #region Draw axis and table
        // The Y label is the short parameter text, a resource separator, then the unit.
        string yLabel = ParamSupport.GetParamTextShort(props.Param) +
            ResourceStrings.GetString(-782345174) + ParamSupport.GetParamUnits(props.Param);
        string title1 = string.Empty;
        string title2 = string.Empty;
        // Title2 names the statistics mode. With no statistics it stays empty.
        if (props.Statistics == StatMode.STAT_STDEV)
        {
            title2 = ResourceStrings.GetString(-782354067);
        }
        else if (props.Statistics == StatMode.STAT_MINMAX)
        {
            title2 = ResourceStrings.GetString(-782354050);
        }

        graph.Title1 = title1;
        graph.Title2 = title2;
        graph.XScaleType = AEGraph.ScaleTypeX.octaves;
        graph.Xlabel = ParamSupport.IsFrequencyIndependent(props.Param) ? string.Empty : Resources2.StringResource279();
        graph.Ylabel = yLabel;

        minFrequencyBand = props.MinFreqBand;
        maxFrequencyBand = props.MaxFreqBand;
        // Third-octave mode maps the octave range to third-octave ids, three per octave. For
        // example, octave values 2 and 4 become FBAND_T16+3 through FBAND_T16+11, which is nine
        // thirds.
        if (!props.Octaves)
        {
            graph.XScaleType = AEGraph.ScaleTypeX.terts;
            minFrequencyBand = (FilterId)(3 * ((int)props.MinFreqBand - 1) + (int)FilterId.FBAND_T16);
            maxFrequencyBand = (FilterId)(3 * ((int)props.MaxFreqBand - 1) + (int)FilterId.FBAND_T16 + 2);
        }
        // Frequency-independent parameters override either range with the single FBAND_BET band
        // and no X scale.
        if (ParamSupport.IsFrequencyIndependent(props.Param))
        {
            graph.XScaleType = AEGraph.ScaleTypeX.none;
            minFrequencyBand = maxFrequencyBand = FilterId.FBAND_BET;
        }
        graph.XMin = (short)minFrequencyBand;
        graph.YAutoMin = props.AutoMin;
        graph.YAutoMax = props.AutoMax;
        graph.YMax = props.MaxValueY;
        graph.YMin = props.MinValueY;
        graph.ShowGrid = props.HasGrid;
        graph.GridColor = SystemColors.ControlDark;
        graph.ShowLegend = props.HasLegend;
        #endregion
    }

    /// <summary>
    /// Resets the graph for the distance view. XMin is set to 0 here, and DrawTraceParam replaces
    /// both X ends later.
    /// </summary>
    private void InitGraph(clsProject project, GraphProps props)
    {
        InitTraceParams();
        graph.Init();

        string title1 = string.Empty;
        string title2 = string.Empty;
        // Only frequency-dependent parameters show the chosen filter band in the title.
        if (!ParamSupport.IsFrequencyIndependent(props.Param))
        {
            title2 = FilterSupport.GetFilterText(props.FreqBand) + ResourceStrings.GetString(-782354303);
        }
        graph.Title1 = title1;
        graph.Title2 = title2;
        graph.Ylabel = ParamSupport.GetParamTextShort(props.Param) +
            ResourceStrings.GetString(-782345174) + ParamSupport.GetParamUnits(props.Param);
        // Distance-independent parameters get no X scale or label. Otherwise the scale type from
        // props is used.
        if (ParamSupport.IsDistanceIndependent(props.Param))
        {
            graph.XScaleType = AEGraph.ScaleTypeX.none;
            graph.Xlabel = String.Empty;
        }
        else
        {
            graph.XScaleType = props.ScaleX;
            graph.Xlabel = Resources2.StringResource397();
        }
        graph.XMin = 0;
        graph.YAutoMin = props.AutoMin;
        graph.YAutoMax = props.AutoMax;
        graph.YMax = props.MaxValueY;
        graph.YMin = props.MinValueY;
        graph.ShowGrid = props.HasGrid;
        graph.GridColor = SystemColors.ControlDark;
        graph.ShowLegend = props.HasLegend;
    }

    /// <summary>
    /// Re-reads all seven widths on each draw, passing each field's current value as the second
    /// argument to ReadSetting. The setting keys come from ResourceStrings.
    /// </summary>
    private void InitTraceParams()
    {
        defaultWidth = Settings.Instance().ReadSetting(ResourceStrings.GetString(-782354281), defaultWidth);
        lineWidth = Settings.Instance().ReadSetting(ResourceStrings.GetString(-782354262), lineWidth);
        lineWidth2 = Settings.Instance().ReadSetting(ResourceStrings.GetString(-782354240), lineWidth2);
        widthMinMax = Settings.Instance().ReadSetting(ResourceStrings.GetString(-782354206), widthMinMax);
        widthRegression = Settings.Instance().ReadSetting(ResourceStrings.GetString(-782354183), widthRegression);
        widthAverage = Settings.Instance().ReadSetting(ResourceStrings.GetString(-782354407), widthAverage);
        widthAverage2 = Settings.Instance().ReadSetting(ResourceStrings.GetString(-782354381), widthAverage2);
    }
}
