/*
 * Shows project measurement data in a WinForms DataGridView, and copies, saves and prints the same
 * table in one of two layouts chosen by GraphProps.Mode. The band layout has one row per filter
 * band, with columns for group statistics and for individual files. The spatial layout lists each
 * visible group's values sorted by their PAR_SRDIST value. The copy and print paths read cells and
 * headers back from the grid, and the spatial paths also read the per-group column count that
 * LoadSpatial stores in cols, so FillGrid must run first with the same arguments;
 * SaveStatisticsToFile reads the project directly instead. Printing keeps its progress from one
 * PrintPage call to the next in a ProjectLabelPainter that OnBeginPrint resets, and each fill,
 * copy, save and page-print method passes its exceptions to ExceptionHandler.HandleException
 * instead of rethrowing.
 */
using System.Drawing;
using System.Drawing.Printing;

using System.Windows.Forms;
using System;
using System.Collections.Generic;
using System.IO;
using PrideRia.App.Project;
using PrideRia.Domain;

using PrideRia.Domain.Filter;
using PrideRia.Domain.Parameters;
using IxvoRix;
using PrideRia.Services;



/// <summary>
/// Writes into a grid supplied by the caller; the selected group and the reference file are plain
/// state that the caller sets, and the reference file is shown in band output even when it is
/// hidden.
/// </summary>
internal sealed class GraphGridPresenter
{
    #region Private Fields
    /// <summary>
    /// The caller's grid; both fill methods set its ColumnCount and RowCount to zero first, and the
    /// copy and print paths read back whatever the last fill left in it.
    /// </summary>
    private DataGridView grid;
    /// <summary>
    /// Carries print progress across PrintPage calls (pending flag, group index, slot index) and
    /// draws the project labels once the table is done; OnBeginPrint resets it, so this one
    /// instance serves each print job in turn.
    /// </summary>
    private ProjectLabelPainter printing;
    /// <summary>
    /// Columns per group in the spatial layout, written only by LoadSpatial and read by
    /// CopySpatialToClipboard and PrintSpatial, which therefore need a spatial FillGrid beforehand;
    /// e.g. a per-file parameter with channels 0 and 1 selected in a multi-channel project gives 2
    /// + 1 = 3.
    /// </summary>
    int cols;
    /// <summary>
    /// Only stored and returned here; none of the fill, copy, save or print code reads it.
    /// </summary>
    clsGroup groupSelected;
    /// <summary>
    /// The reference file: the band grid, its clipboard header and VisibleMembers count it like a
    /// visible file even when hidden, its band grid column header is italic, and a non-null value
    /// stops the band paths from returning early on a project with nothing visible.
    /// </summary>
    clsParams fileSelected;
    #endregion

    #region Public Methods
    /// <summary>
    /// The label painter is created once and reused for every print job; OnBeginPrint clears its
    /// state between jobs.
    /// </summary>
    internal GraphGridPresenter(DataGridView grd)
    {
        grid = grd;
        printing = new ProjectLabelPainter();
    }

    internal clsGroup GetSelectedGroup()
    {
        return groupSelected;
    }

    internal void SetSelectedGroup(clsGroup group)
    {
        groupSelected = group;
    }

    internal clsParams GetReferenceParams()
    {
        return fileSelected;
    }

    /// <summary>
    /// Takes effect only on the next FillGrid, copy or print; cells already in the grid keep their
    /// old values and styles. Matching uses Equals against each file.
    /// </summary>
    internal void SetReferenceParams(clsParams file)
    {
        fileSelected = file;
    }

    /// <summary>
    /// Any mode other than MODE_BAND gets the spatial layout, and the copy, save and print
    /// dispatchers below split on the same test, so they expect a grid filled in the same mode.
    /// </summary>
    internal void FillGrid(clsProject dproject, List<short> chs, GraphProps gprops)
    {
        if (gprops.Mode == GraphMode.MODE_BAND)
            LoadFilterBand(dproject, chs, gprops);
        else
            LoadSpatial(dproject, chs, gprops);
    }

    /// <summary>
    /// Builds the band table: one row per filter id from the computed range, then for each visible
    /// group with files and each selected channel it owns, statistic columns, followed by one
    /// column per visible or reference file and channel. The statistic columns are min, average and
    /// max for STAT_MINMAX, a count, average and deviation for STAT_STDEV, and the average alone
    /// otherwise. Columns are capped at 100.
    /// </summary>
    private void LoadFilterBand(clsProject dproject, List<short> chs, GraphProps gprops)
    {
        try
        {
            int fillcols, totalcols;
            IxvoRix.FilterId i, rowMin, rowMax;
            short col;

            // Clearing first means every early return below leaves an empty grid rather than the
            // previous table.
            grid.ColumnCount = 0;
            grid.RowCount = 0;
            grid.RowHeadersVisible = true;

            // Nothing to show when there is no visible file, no visible group and no reference
            // file, or when no parameter is chosen.
            if ((dproject.VisibleFiles < 1 && dproject.VisibleGroups < 1 && GetReferenceParams() == null) || gprops.Param == ParamType.PAR_NONE)
                return;

            rowMin = gprops.MinFreqBand;
            rowMax = gprops.MaxFreqBand;

            // Without octaves each band index expands to three consecutive filter ids: MinFreqBand
            // 2 gives 3*(2-1)+14 = 17 and MaxFreqBand 3 gives 3*(3-1)+14+2 = 22, so six rows, 17
            // to 22.
            if (!gprops.Octaves)
            {
                rowMin = (IxvoRix.FilterId)(3 * ((int)gprops.MinFreqBand - 1) + 14);
                rowMax = (IxvoRix.FilterId)(3 * ((int)gprops.MaxFreqBand - 1) + 14 + 2);
            }

            // A frequency-independent parameter collapses the range to the single id 44, so the
            // grid has exactly one row, which gets no header text below.
            if (ParamSupport.IsFrequencyIndependent(gprops.Param))
            {
                rowMin = (IxvoRix.FilterId)44;
                rowMax = (IxvoRix.FilterId)44;
            }


            // Each statistic and file column is counted twice only when the project has more than
            // one channel and both channel 0 and channel 1 are selected; this multiplier feeds
            // only the column count, not the fill loop.
            fillcols = 1;
            if (dproject.MaxChannels(false) > 1 && chs.Contains(0) && chs.Contains(1))
                fillcols = 2;

            // count visible
            totalcols = 0;
            // Pre-counts the columns so ColumnCount can be set once; the fill loop below must not
            // need more than this count (capped at 100) or the Columns indexer throws and the
            // exception handler ends the fill.
            foreach (clsGroup grp in dproject)
                totalcols += VisibleMembers(grp, gprops.Statistics, fillcols);

            if (totalcols == 0)
                return;

            grid.ColumnCount = Math.Min(totalcols, 100);
            // Row index is filter id minus rowMin throughout, so filter id 17 in the example above
            // lands in row 0.
            grid.RowCount = (int)rowMax - (int)rowMin + 1;

            grid.TopLeftHeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            // The top-left cell doubles as the table title: short parameter name and units, plus
            // the band suffix for frequency-dependent parameters.
            grid.TopLeftHeaderCell.Value = ParamSupport.GetParamTextShort(gprops.Param) + ResourceStrings.GetString(-782345174) + ParamSupport.GetParamUnits(gprops.Param);
            if (!ParamSupport.IsFrequencyIndependent(gprops.Param))
                grid.TopLeftHeaderCell.Value += ResourceStrings.GetString(-782350431) + Resources2.StringResource279();

            grid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            grid.RowHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

            if (!ParamSupport.IsFrequencyIndependent(gprops.Param))
            {
                for (i = rowMin; i <= rowMax; i++)
                    grid.Rows[(int)i - (int)rowMin].HeaderCell.Value = FilterSupport.GetFilterText(i);
            }

            // Starts at -1 because every column is claimed with ++col before use, which also makes
            // the >= 100 test stop at exactly 100 columns.
            col = -1;
            foreach (clsGroup grp in dproject)
            {
                // Statistic columns need at least one file in the group; the file loop after this
                // block runs for every group, so visible files in a hidden group still get
                // columns.
                if (grp.Visible && grp.FileCount > 0)
                {
                    // A channel is shown for this group only when ch is below the group's channel
                    // count for the parameter; a one-channel group gets no channel suffix in its
                    // headers.
                    int grpchs = grp.MaxChannels(gprops.Param);
                    foreach (short ch in chs)
                    {
                        if (ch < grpchs)
                        {
                            string head = grp.Name +
                                          ResourceStrings.GetString(-782350431) + (grpchs > 1 ? ResourceStrings.GetString(-782354717) + (ch + 1) : string.Empty) + ResourceStrings.GetString(-782345174);

                            if (gprops.Statistics == StatMode.STAT_MINMAX)
                            {
                                // Reaching the cap breaks only out of the channel loop; later
                                // groups and files hit the same test on their first ++col and
                                // break too, so nothing past column 99 is written.
                                if (++col >= 100)
                                    break;

                                grid.Columns[col].HeaderText = head + ResourceStrings.GetString(-782354711);
                                grid.Columns[col].SortMode = DataGridViewColumnSortMode.NotSortable;
                                for (i = rowMin; i <= rowMax; i++)
                                {
                                    // Bands where the group holds no values are left empty rather
                                    // than showing a minimum of nothing.
                                    if (grp.ValueCount(gprops.Param, ch, i) != 0)
                                        grid.Rows[(int)i - (int)rowMin].Cells[col].Value = ParamSupport.ApplyParamFormat(grp.Minimum(gprops.Param, ch, i), gprops.Param);
                                }
                            }
                            else if (gprops.Statistics == StatMode.STAT_STDEV)
                            {
                                // Unlike the other statistic columns, this one is written for
                                // every band, including zero counts, formatted with a resource
                                // format string.
                                if (++col >= 100)
                                    break;

                                grid.Columns[col].HeaderText = head + ResourceStrings.GetString(-782354689);
                                grid.Columns[col].SortMode = DataGridViewColumnSortMode.NotSortable;
                                for (i = rowMin; i <= rowMax; i++)
                                    grid.Rows[(int)i - (int)rowMin].Cells[col].Value = grp.ValueCount(gprops.Param, ch, i).ToString(ResourceStrings.GetString(-782349584));
                            }

                            // The average column is added in every statistics mode, so STAT_NONE
                            // gives one statistic column per group and channel.
                            if (++col >= 100)
                                break;

                            grid.Columns[col].HeaderText = head + ResourceStrings.GetString(-782354937);
                            grid.Columns[col].SortMode = DataGridViewColumnSortMode.NotSortable;
                            for (i = rowMin; i <= rowMax; i++)
                            {
                                // Same row mapping as above: filter id minus rowMin.
                                int myrow = (int)i - (int)rowMin;
                                if (grp.ValueCount(gprops.Param, ch, i) != 0)
                                    grid.Rows[myrow].Cells[col].Value = ParamSupport.ApplyParamFormat(grp.Average(gprops.Param, ch, i), gprops.Param);

                            }

                            // The third statistic column sits after the average: maximum for
                            // MINMAX, deviation for STDEV.
                            if (gprops.Statistics == StatMode.STAT_MINMAX)
                            {
                                if (++col >= 100)
                                    break;

                                grid.Columns[col].HeaderText = head + ResourceStrings.GetString(-782340350);
                                grid.Columns[col].SortMode = DataGridViewColumnSortMode.NotSortable;
                                for (i = rowMin; i <= rowMax; i++)
                                {
                                    if (grp.ValueCount(gprops.Param, ch, i) != 0)
                                        grid.Rows[(int)i - (int)rowMin].Cells[col].Value = ParamSupport.ApplyParamFormat(grp.Maximum(gprops.Param, ch, i), gprops.Param);
                                }
                            }
                            else if (gprops.Statistics == StatMode.STAT_STDEV)
                            {
                                if (++col >= 100)
                                    break;

                                grid.Columns[col].HeaderText = head + ResourceStrings.GetString(-782354931);
                                grid.Columns[col].SortMode = DataGridViewColumnSortMode.NotSortable;
                                for (i = rowMin; i <= rowMax; i++)
                                {
                                    if (grp.ValueCount(gprops.Param, ch, i) != 0)
                                        grid.Rows[(int)i - (int)rowMin].Cells[col].Value = ParamSupport.ApplyParamFormat(grp.Deviation(gprops.Param, ch, i), gprops.Param);
                                }
                            }
                        }
                    }
                }
                // One column per file and selected channel, for files that are visible or are the
                // reference file.
                foreach (clsParams pars in grp)
                {
                    if (pars.Visible || pars.Equals(GetReferenceParams()))
                    {
                        foreach (short ch in chs)
                        {
                            // The same channel limit as the statistic columns, so a file column
                            // appears only for channels its group owns.
                            if (ch < grp.MaxChannels(gprops.Param))
                            {
                                if (++col >= 100)
                                    break;

                                grid.Columns[col].HeaderText = System.IO.Path.GetFileNameWithoutExtension(pars.FileName);
                                grid.Columns[col].SortMode = DataGridViewColumnSortMode.NotSortable;
                                for (i = rowMin; i <= rowMax; i++)
                                {
                                    int myrow = (int)i - (int)rowMin;
                                    // Cells the file has no valid value for stay empty and keep
                                    // the default styles.
                                    if (pars.Valid(gprops.Param, ch, i))
                                    {
                                        var val = pars.Value(gprops.Param, ch, i);
                                        grid.Rows[myrow].Cells[col].Value = ParamSupport.ApplyParamFormat(val, gprops.Param);
                                        // Highlights the cell in cyan when the value sits at the
                                        // group's min or max, or outside average plus or minus
                                        // deviation, depending on the statistics mode.
                                        grid.Rows[myrow].Cells[col].Style.BackColor = SetSpBackColor(gprops, val, grp, ch, i);
                                        // Greys the text of T20 or T30 values whose INR magnitude
                                        // is below the thresholds in SetFontForeColor.
                                        grid.Rows[myrow].Cells[col].Style.ForeColor = SetFontForeColor(pars, gprops.Param, ch, i);
                                    }
                                }

                                // Marks the reference file's column; the new font is derived from
                                // the grid's default cell font, with only the style changed to
                                // italic.
                                if (pars.Equals(GetReferenceParams()))
                                    grid.Columns[col].HeaderCell.Style.Font = new Font(grid.Columns[col].HeaderCell.DataGridView.DefaultCellStyle.Font, FontStyle.Italic);

                            }
                        }
                    }
                }
            }

            // Leaves no cell highlighted after the rebuild.
            grid.ClearSelection();
        }
        catch (Exception e)
        {
            ExceptionHandler.HandleException(e);
        }
    }


    /// <summary>
    /// Builds the spatial table: for each visible group with files, its values sorted by the
    /// PAR_SRDIST value, one value column per selected channel it owns, plus a leading distance
    /// column for per-file parameters. Rows are added on demand, so the row count is the largest
    /// file count among shown groups, and row n of each group is that group's n-th nearest file,
    /// not a shared distance.
    /// </summary>
    private void LoadSpatial(clsProject proj, List<short> chs, GraphProps gprops)
    {

        try
        {
            int totcols, col, row;
            IxvoRix.FilterId freqband;


            grid.ColumnCount = 0;
            grid.RowCount = 0;
            // Rows carry no header; the distance, when present, sits in an ordinary column.
            grid.RowHeadersVisible = false;

            // Unlike the band layout, a reference file alone does not keep this layout from
            // returning empty.
            if (proj.VisibleGroups < 1 || gprops.Param == ParamType.PAR_NONE)
                return;

            // Frequency-independent parameters are read at the fixed filter id 44; all others at
            // the single selected band.
            if (ParamSupport.IsFrequencyIndependent(gprops.Param))
                freqband = (IxvoRix.FilterId)44;
            else
                freqband = gprops.FreqBand;

            // A group parameter has one value per group and channel, so no distance column; a
            // per-file parameter needs distance plus value.
            cols = ParamSupport.IsGroupParameter(gprops.Param) ? 1 : 2;

            if (proj.MaxChannels(true) > 1 && chs.Contains(0) && chs.Contains(1))
                cols += 1;

            // E.g. per-file parameter, channels 0 and 1 selected in a multi-channel project, two
            // visible groups: cols is 3 and the grid gets 6 columns; a group parameter with one
            // channel and two groups gives cols 1 and 2 + 1 = 3 columns, column 0 holding only the
            // title.
            totcols = cols * proj.VisibleGroups;

            if (totcols == 0)
                return;

            grid.ColumnCount = totcols + (ParamSupport.IsGroupParameter(gprops.Param) ? 1 : 0);

            grid.TopLeftHeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            // The title combines parameter, units, the band for frequency-dependent parameters
            // and, for per-file parameters, the distance label.
            string hdr = (ParamSupport.GetParamTextShort(gprops.Param) + ResourceStrings.GetString(-782345174) + ParamSupport.GetParamUnits(gprops.Param));

            if (!ParamSupport.IsFrequencyIndependent(gprops.Param))
                hdr += ResourceStrings.GetString(-782350405) + FilterSupport.GetFilterText(gprops.FreqBand) + ResourceStrings.GetString(-782354303);

            if (!ParamSupport.IsGroupParameter(gprops.Param))
                hdr += ResourceStrings.GetString(-782350431) + Resources2.StringResource265();

            grid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            grid.RowHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

            // Tracing the six-column example: group A channel 0 uses column 0 for distance and 1
            // for values, channel 1 writes values into column 2, then the extra step after the
            // group moves col to 3, where group B repeats the pattern in columns 3 to 5.
            col = 0;
            foreach (clsGroup grp in proj)
            {
                if (grp.Visible && grp.FileCount > 0)
                {
                    int grpchs = grp.MaxChannels(gprops.Param);
                    foreach (short ch in chs)
                    {
                        if (ch < grpchs)
                        {

                            // Column 0 always carries the full title instead of a distance label,
                            // even when it also holds distances.
                            if (col == 0)
                            {
                                grid.Columns[col].HeaderText = hdr;
                                grid.Columns[col].SortMode = DataGridViewColumnSortMode.NotSortable;
                            }
                            else if (!ParamSupport.IsGroupParameter(gprops.Param))
                            {
                                // Only the first channel, or the only selected channel, labels the
                                // distance column, so a second channel does not overwrite the
                                // first channel's value column header.
                                if (ch == 0 || chs.Count == 1)
                                {
                                    grid.Columns[col].HeaderText = Resources2.StringResource265();
                                    grid.Columns[col].SortMode = DataGridViewColumnSortMode.NotSortable;
                                }

                            }

                            // The value column is always one to the right of col, whatever type
                            // col itself holds.
                            grid.Columns[col + 1].HeaderText = grp.Name +
                                                               ResourceStrings.GetString(-782350431) + (grpchs > 1 ? ResourceStrings.GetString(-782354717) + (ch + 1) : string.Empty) + ResourceStrings.GetString(-782345174);
                            grid.Columns[col + 1].SortMode = DataGridViewColumnSortMode.NotSortable;


                            List<PointF> points = new List<PointF>();

                            // A group parameter gives a single point at X 0, so the group fills
                            // just one row.
                            if (ParamSupport.IsGroupParameter(gprops.Param))
                            {
                                float val = (float)grp.Average(gprops.Param, ch, freqband);
                                points.Add(new PointF(0, val));
                            }
                            else
                            {
                                // Every file of the group is listed here, visible or not, with its
                                // distance read at filter id 44.
                                foreach (clsParams pars in grp)
                                {
                                    float val = (float)pars.Value(gprops.Param, ch, freqband);
                                    float srdist = (float)pars.Value(ParamType.PAR_SRDIST, ch, (IxvoRix.FilterId)44);

                                    points.Add(new PointF(srdist, val));
                                }
                            }

                            // Sorts ascending by distance so each group's rows run from the
                            // smallest to the largest PAR_SRDIST value.
                            points.Sort(delegate (PointF a, PointF b)
                            {
                                return a.X > b.X ? 1 : (a.X < b.X ? -1 : 0);
                            });

                            if (points.Count > 0)
                            {
                                for (row = 0; row < points.Count; row++)
                                {
                                    // The grid starts with no rows; the first group that needs
                                    // another row adds it, and later groups reuse existing ones.
                                    if (grid.RowCount < row + 1)
                                        grid.RowCount += 1;

                                    if (!ParamSupport.IsGroupParameter(gprops.Param))
                                    {
                                        // Distances are written once per group, from the first
                                        // channel or the only one, since all channels of a group
                                        // share the same files.
                                        if (ch == 0 || chs.Count == 1)
                                            grid.Rows[row].Cells[col].Value = ParamSupport.ApplyParamFormat(points[row].X, ParamType.PAR_SRDIST);
                                    }

                                    grid.Rows[row].Cells[col + 1].Value = ParamSupport.ApplyParamFormat(points[row].Y, gprops.Param);
                                }
                            }
                            // Moving one column per channel keeps the next channel's values right
                            // after this one's.
                            col++;
                        }
                    }

                    // Skips past the last value column so the next group starts on a fresh
                    // distance column; group parameters have no distance column to skip.
                    col += ParamSupport.IsGroupParameter(gprops.Param) ? 0 : 1;
                }
            }
            grid.ClearSelection();
        }
        catch (Exception e)
        {
            ExceptionHandler.HandleException(e);
        }
    }
    #endregion

    #region Copy To Clipboard
    /// <summary>
    /// Copies the grid as it currently is, so call FillGrid first with the same project, channels
    /// and properties.
    /// </summary>
    internal void CopyToClipboard(clsProject dproject, List<short> chs, GraphProps gprops)
    {
        if (gprops.Mode == GraphMode.MODE_BAND)
            CopyFilterBandToClipboard(dproject, chs, gprops);
        else
            CopySpatialToClipboard(dproject, chs, gprops);
    }

    /// <summary>
    /// Builds two header lines from the project (group names, then statistic and file labels per
    /// channel), appends every grid row with its row header, then a timestamp, and puts the text on
    /// the clipboard.
    /// </summary>
    private void CopyFilterBandToClipboard(clsProject proj, List<short> chs, GraphProps gprops)
    {

        try
        {
            // && binds tighter than ||, so this is the same early-return test as in
            // LoadFilterBand.
            if (proj.VisibleFiles < 1 && proj.VisibleGroups < 1 && GetReferenceParams() == null || gprops.Param == ParamType.PAR_NONE)
                return;

            string text = ParamSupport.GetParamTextShort(gprops.Param) + ResourceStrings.GetString(-782345174) + ParamSupport.GetParamUnits(gprops.Param);
            text += ResourceStrings.GetString(-782354925);

            string s2 = ResourceStrings.GetString(-782344844);
            if (!ParamSupport.IsFrequencyIndependent(gprops.Param))
                s2 = Resources2.StringResource279() + ResourceStrings.GetString(-782344844);

            string headr;
            int grpchs;
            foreach (clsGroup group in proj)
            {
                // Here the multiplier passed to VisibleMembers is the number of selected channels,
                // not the 1-or-2 value used when the grid was filled.
                int cols = VisibleMembers(group, gprops.Statistics, chs.Count);
                grpchs = group.MaxChannels(gprops.Param);

                if (group.Visible && group.FileCount > 0)
                {
                    // Writes the group name followed by one tab per column the group covers, so
                    // the name sits over its first column.
                    text += group.Name + new string('\t', cols);

                    // Unlike the grid fill, this loop does not skip channels beyond the group's
                    // channel count.
                    foreach (short ch in chs)
                    {
                        headr = (grpchs > 1 ? ResourceStrings.GetString(-782354717) + (ch + 1) : string.Empty) + ResourceStrings.GetString(-782345174);
                        if (gprops.Statistics == StatMode.STAT_MINMAX)
                            s2 += headr + ResourceStrings.GetString(-782354919);
                        else if (gprops.Statistics == StatMode.STAT_STDEV)
                            s2 += headr + ResourceStrings.GetString(-782354900);

                        s2 += headr + ResourceStrings.GetString(-782354891);

                        if (gprops.Statistics == StatMode.STAT_MINMAX)
                            s2 += headr + ResourceStrings.GetString(-782354888);
                        else if (gprops.Statistics == StatMode.STAT_STDEV)
                            s2 += headr + ResourceStrings.GetString(-782354865);
                    }
                }

                // File labels follow the statistic labels, in the same order the grid columns were
                // created.
                foreach (clsParams pars in group)
                {
                    if (pars.Visible || pars.Equals(GetReferenceParams()))
                    {
                        foreach (short ch in chs)
                        {
                            if (ch < group.MaxChannels(gprops.Param))
                            {
                                // grpchs still holds the value from this group, set before the
                                // visibility test.
                                headr = (grpchs > 1 ? ResourceStrings.GetString(-782354717) + (ch + 1) : string.Empty) + ResourceStrings.GetString(-782345174);
                                s2 += headr + System.IO.Path.GetFileNameWithoutExtension(pars.FileName) + ResourceStrings.GetString(-782344844);
                            }
                        }
                    }
                }
            }

            // Appends the label line after the group line, wrapped in the resource separator
            // strings.
            text = text + ResourceStrings.GetString(-782350431) + s2 + ResourceStrings.GetString(-782350431);

            // add rows
            for (short r = 0; r <= grid.RowCount - 1; r++)
            {
                text = text + grid.Rows[r].HeaderCell.Value + ResourceStrings.GetString(-782344844);
                for (short c = 0; c <= grid.ColumnCount - 1; c++)
                {
                    text = text + grid.Rows[r].Cells[c].Value + ResourceStrings.GetString(-782344844);
                }
                text = text + ResourceStrings.GetString(-782350431);
            }

            // A timestamp line, formatted with a resource format string, closes the text.
            text = text + ResourceStrings.GetString(-782350431) + DateTime.Now.ToString(ResourceStrings.GetString(-782350249)) + ResourceStrings.GetString(-782350431);



            // Ok, the text is ready...
            Clipboard.Clear();
            // Clipboard access in WinForms requires an STA thread; a failure here is passed to the
            // exception handler like any other.
            Clipboard.SetText(text);
        }
        catch (Exception e)
        {
            ExceptionHandler.HandleException(e);
        }
    }

    /// <summary>
    /// Builds a group-name line and a sub-header line from the project, then appends the grid rows,
    /// skipping the title-only column 0 for group parameters, and ends with a timestamp. Relies on
    /// cols from the last LoadSpatial.
    /// </summary>
    private void CopySpatialToClipboard(clsProject proj, List<short> chs, GraphProps gprops)
    {

        try
        {
            // Unlike the band copy, there is no check that a parameter is chosen; an unfilled grid
            // simply yields headers with no rows.
            if (proj.VisibleGroups == 0)
                return;

            string text = ParamSupport.GetParamTextShort(gprops.Param) + ResourceStrings.GetString(-782345174) + ParamSupport.GetParamUnits(gprops.Param);
            if (!ParamSupport.IsFrequencyIndependent(gprops.Param))
            {
                text = text + ResourceStrings.GetString(-782350405) + FilterSupport.GetFilterText(gprops.FreqBand) + ResourceStrings.GetString(-782354303);
            }

            string s1 = string.Empty, s2 = string.Empty;

            foreach (clsGroup grp in proj)
            {
                int grpchs = grp.MaxChannels(gprops.Param);
                if (grp.Visible && grp.FileCount > 0)
                {
                    if (!ParamSupport.IsGroupParameter(gprops.Param))
                    {
                        // For per-file parameters the name is shifted one cell right, past the
                        // distance column, and padded to the group's width of cols cells.
                        s1 += ResourceStrings.GetString(-782344844) + grp.Name + new string('\t', cols - 1);
                        // The sub-header starts each per-file group with the distance label over
                        // its distance column.
                        s2 += Resources2.StringResource265() + ResourceStrings.GetString(-782344844);
                    }
                    else
                        s1 += grp.Name + new string('\t', cols);

                    // One sub-header cell per selected channel, carrying the channel suffix only
                    // when the group has more than one channel.
                    foreach (short ch in chs)
                        s2 = s2 + (grpchs > 1 ? ResourceStrings.GetString(-782354717) + (ch + 1) : string.Empty) + ResourceStrings.GetString(-782344844);

                }
            }

            text = text + ResourceStrings.GetString(-782350431) + s1 + ResourceStrings.GetString(-782350431) + s2 + ResourceStrings.GetString(-782350431);

            int firstcol;
            for (int row = 0; row <= grid.RowCount - 1; row++)
            {
                // Column 0 holds only the title for group parameters, so copying starts at column
                // 1 to line up with the group-name line.
                firstcol = ParamSupport.IsGroupParameter(gprops.Param) ? 1 : 0;

                for (int col = firstcol; col <= grid.ColumnCount - 1; col++)
                {
                    text = text + grid.Rows[row].Cells[col].Value + ResourceStrings.GetString(-782344844);
                }

                text = text + ResourceStrings.GetString(-782350431);
            }

            text = text + ResourceStrings.GetString(-782350431) + DateTime.Now.ToString(ResourceStrings.GetString(-782350249)) + ResourceStrings.GetString(-782350431);


            Clipboard.Clear();
            // The whole table replaces any previous clipboard contents.
            Clipboard.SetText(text);
        }
        catch (Exception e)
        {
            ExceptionHandler.HandleException(e);
        }
    }
    #endregion

    #region Save file As Text
    /// <summary>
    /// The band layout is written from project data by SaveStatisticsToFile; the spatial layout
    /// reuses the clipboard copy of the grid.
    /// </summary>
    internal void SaveToFile(clsProject proj, List<short> chs, GraphProps gprops, string filename)
    {
        if (gprops.Mode == GraphMode.MODE_BAND)
            SaveStatisticsToFile(proj, chs, gprops, filename);
        else
            SaveSpatialAsText(proj, chs, gprops, filename);
    }

    /// <summary>
    /// Writes exactly the text CopySpatialToClipboard produces, so the same grid and cols
    /// preconditions apply, and the user's clipboard is left holding that table.
    /// </summary>
    private void SaveSpatialAsText(clsProject proj, List<short> chs, GraphProps gprops, string filename)
    {
        try
        {
            CopySpatialToClipboard(proj, chs, gprops);

            // Reads back what the previous line just placed on the clipboard; if that copy
            // returned early, whatever was already on the clipboard is written instead.
            string copiedtext = Clipboard.GetText();

            StreamWriter streamWriter = new StreamWriter(filename);
            streamWriter.Write(copiedtext);
            streamWriter.Close();
        }
        catch (Exception e)
        {
            ExceptionHandler.HandleException(e);
        }
    }

    /// <summary>
    /// Writes band values straight from the project rather than from the grid, so it does not need
    /// a prior FillGrid. Each visible group with files gets, per selected channel, a band header
    /// line, a name line, one line per file, and when it has more than one file, count, deviation,
    /// minimum, maximum and average lines.
    /// </summary>
    internal void SaveStatisticsToFile(clsProject proj, List<short> chs, GraphProps gprops, string filename)
    {
        try
        {
            if (proj.VisibleFiles < 1 && proj.VisibleGroups < 1 && GetReferenceParams() == null || gprops.Param == ParamType.PAR_NONE)
                return;

            IxvoRix.FilterId i, rowmin, rowmax;

            // The same band-to-filter-id mapping as LoadFilterBand: three ids per band without
            // octaves, or the single id 44 for frequency-independent parameters.
            rowmin = gprops.MinFreqBand;
            rowmax = gprops.MaxFreqBand;

            if (!gprops.Octaves)
            {
                rowmin = (IxvoRix.FilterId)(3 * ((int)gprops.MinFreqBand - 1) + 14);
                rowmax = (IxvoRix.FilterId)(3 * ((int)gprops.MaxFreqBand - 1) + 14 + 2);
            }

            if (ParamSupport.IsFrequencyIndependent(gprops.Param))
            {
                rowmin = (IxvoRix.FilterId)44;
                rowmax = (IxvoRix.FilterId)44;
            }


            // The longest file name sets the width of the first field, so band values line up
            // under the band header.
            short maxFilenameLength = (short)proj.MaxFilenameLength();

            StreamWriter streamWriter = new StreamWriter(filename);
            string delim = ResourceStrings.GetString(-782344844);
            // The first line holds the parameter with units, an octave or non-octave marker, and a
            // timestamp.
            streamWriter.Write(ParamSupport.GetParamTextShort(gprops.Param) + ResourceStrings.GetString(-782345174) + ParamSupport.GetParamUnits(gprops.Param) + delim);
            streamWriter.Write(gprops.Octaves ? ResourceStrings.GetString(-782354862) + delim : ResourceStrings.GetString(-782354834) + delim);
            streamWriter.WriteLine(DateTime.Now.ToString(ResourceStrings.GetString(-782350249)));

            foreach (clsGroup grp in proj.Groups)
            {
                int grpchs = grp.MaxChannels(gprops.Param);
                if (grp.Visible && grp.FileCount >= 1)
                {
                    foreach (short ch in chs)
                    {
                        // Frequency-independent parameters have no band labels, so only a line
                        // break is written before the group name.
                        if (!ParamSupport.IsFrequencyIndependent(gprops.Param))
                        {
                            streamWriter.Write(new string(' ', maxFilenameLength));
                            for (i = rowmin; i <= rowmax; i++)
                                streamWriter.Write(delim + FilterSupport.GetFilterText(i));
                        }
                        streamWriter.WriteLine();
                        streamWriter.WriteLine(grp.Name + (grpchs > 1 ? ResourceStrings.GetString(-782353924) + (ch + 1) : string.Empty));
                        // Lists every file in the group, visible or not, and the reference file
                        // gets no special treatment here.
                        foreach (clsParams pars in grp)
                        {
                            streamWriter.Write(PrintSupport.RFill(pars.FileName, maxFilenameLength));
                            for (i = rowmin; i <= rowmax; i++)
                            {
                                // An invalid value still writes a delimiter so later bands stay in
                                // their columns.
                                if (pars.Valid(gprops.Param, ch, i))
                                    streamWriter.Write(delim + ParamSupport.ApplyParamFormat(pars.Value(gprops.Param, ch, i), gprops.Param));
                                else
                                    streamWriter.Write(delim);
                            }
                            streamWriter.WriteLine();
                        }
                        streamWriter.WriteLine();

                        // A one-file group gets no statistic lines.
                        if (grp.FileCount > 1)
                        {
                            streamWriter.Write(PrintSupport.RFill(ResourceStrings.GetString(-782354163), maxFilenameLength));
                            for (i = rowmin; i <= rowmax; i++)
                                streamWriter.Write(delim + grp.ValueCount(gprops.Param, ch, i).ToString());
                            streamWriter.WriteLine();

                            streamWriter.Write(PrintSupport.RFill(ResourceStrings.GetString(-782354130), maxFilenameLength));
                            for (i = rowmin; i <= rowmax; i++)
                            {
                                if (grp.ValueCount(gprops.Param, ch, i) != 0)
                                    streamWriter.Write(delim + ParamSupport.ApplyParamFormat(grp.Deviation(gprops.Param, ch, i), gprops.Param));
                                else
                                    streamWriter.Write(delim);
                            }
                            streamWriter.WriteLine();

                            streamWriter.Write(PrintSupport.RFill(ResourceStrings.GetString(-782354105), maxFilenameLength));
                            for (i = rowmin; i <= rowmax; i++)
                            {
                                if (grp.ValueCount(gprops.Param, ch, i) != 0)
                                    streamWriter.Write(delim + ParamSupport.ApplyParamFormat(grp.Minimum(gprops.Param, ch, i), gprops.Param));
                                else
                                    streamWriter.Write(delim);
                            }
                            streamWriter.WriteLine();

                            streamWriter.Write(PrintSupport.RFill(ResourceStrings.GetString(-782354103), maxFilenameLength));
                            for (i = rowmin; i <= rowmax; i++)
                            {
                                if (grp.ValueCount(gprops.Param, ch, i) != 0)
                                    streamWriter.Write(delim + ParamSupport.ApplyParamFormat(grp.Maximum(gprops.Param, ch, i), gprops.Param));
                                else
                                    streamWriter.Write(delim);
                            }
                            streamWriter.WriteLine();
                            // An extra blank line separates the average line from the spread
                            // statistics above it.
                            streamWriter.WriteLine();

                            streamWriter.Write(PrintSupport.RFill(ResourceStrings.GetString(-782354085), maxFilenameLength));
                            for (i = rowmin; i <= rowmax; i++)
                            {
                                if (grp.ValueCount(gprops.Param, ch, i) != 0)
                                    streamWriter.Write(delim + ParamSupport.ApplyParamFormat(grp.Average(gprops.Param, ch, i), gprops.Param));
                                else
                                    streamWriter.Write(delim);
                            }
                            streamWriter.WriteLine();
                            streamWriter.WriteLine();
                        }
                        streamWriter.WriteLine();
                    }
                }
            }
            streamWriter.Close();
        }
        catch (Exception e)
        {
            ExceptionHandler.HandleException(e);
        }
    }


    #endregion

    #region Print Document
    /// <summary>
    /// Wire this to the PrintDocument's BeginPrint event so every job starts with a cleared painter
    /// rather than the last job's progress.
    /// </summary>
    public void OnBeginPrint(object sender, PrintEventArgs e)
    {
        printing.Reset();
    }

    /// <summary>
    /// Called once per page; the mode must match the one the grid was filled in, since both print
    /// paths read grid cells.
    /// </summary>
    internal void PrintPage(clsProject proj, GraphProps gprops, PrintPageEventArgs e)
    {
        if (gprops.Mode == GraphMode.MODE_BAND)
            PrintStatisticsPage(proj, gprops, e);
        else
            PrintSpatial(proj, gprops, e);
    }

    /// <summary>
    /// Prints the spatial table a band of groups at a time, maxGroupsPerPage groups side by side,
    /// bands stacked down the page, then the project labels below it. When the page runs out, the
    /// painter's group and slot indices record the band and row to resume at, and e.HasMorePages
    /// asks for another call.
    /// </summary>
    private void PrintSpatial(clsProject proj, GraphProps gprops, PrintPageEventArgs e)
    {

        try
        {
            if (proj.VisibleGroups == 0)
                return;

            float yCoord; // the y-coordinate of the "current line" on the page
            short group;

            Graphics g = e.Graphics;

            Rectangle BoundsRect = e.MarginBounds;

            //start categories
            if (!printing.GetPendingFlag())
            {
                // yCoord is the current line in the image:
                yCoord = BoundsRect.Y;


                // PRINT THE DOCUMENT HEADER:

                SizeF layoutSize;
                float xCoord;
                using (Font categoryHeaderFont = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 12, FontStyle.Bold))
                {
                    string hdr = ParamSupport.GetParamTextShort(gprops.Param) + ResourceStrings.GetString(-782345174) + ParamSupport.GetParamUnits(gprops.Param);

                    if (!ParamSupport.IsFrequencyIndependent(gprops.Param))
                        hdr += ResourceStrings.GetString(-782350405) + FilterSupport.GetFilterText(gprops.FreqBand) + ResourceStrings.GetString(-782354303);


                    layoutSize = g.MeasureString(hdr, categoryHeaderFont);
                    xCoord = BoundsRect.X + (BoundsRect.Width - layoutSize.Width) / 2;
                    g.DrawString(hdr, categoryHeaderFont, System.Drawing.Brushes.Black, xCoord, yCoord);
                }
                yCoord += 2 * layoutSize.Height;
                // Done printing document header.


                float colWidth = 100;
                short maxGroupsPerPage;
                // Reserves one column width (for example a row-header margin) and divides the rest
                // by the group width; with a 650-unit margin width and cols 3, (6.5 - 1) / 3 =
                // 1.83 truncates to 1 group per band.
                maxGroupsPerPage = (short)((BoundsRect.Width / colWidth - 1) / cols);

                short groups = (short)proj.VisibleGroups;

                // Number of horizontal bands of groups; these are stacked on the same page and
                // continue onto the next one, not one per page.
                short pages = (short)Math.Ceiling((double)groups / (double)maxGroupsPerPage);
                float xStart;
                // Centres the band on the page, using the actual group count when fewer groups
                // than fit.
                if (groups < maxGroupsPerPage)
                    xStart = BoundsRect.X + (BoundsRect.Width - groups * cols * colWidth) / 2f;
                else
                    xStart = BoundsRect.X + (BoundsRect.Width - maxGroupsPerPage * cols * colWidth) / 2f;


                for (group = 0; group < pages; group++)
                {
                    // On a resumed page only the band recorded by the painter prints its headers;
                    // earlier bands are skipped here and by the continue below.
                    if (printing.GetGroupIndex() == -1 || printing.GetGroupIndex() == group)
                    {
                        printing.SetGroupIndex(-1);
                        short vgroup;

                        // PRINT THE "COLUMN HEADERS":

                        using (Font groupHeaderFont = new Font(ResourceStrings.GetString(-782348532), 10, FontStyle.Bold))
                        {
                            for (vgroup = 0; vgroup < maxGroupsPerPage; vgroup++)
                            {
                                if (group * maxGroupsPerPage + vgroup >= groups)
                                    break;

                                // Index counts only visible groups with files, matching the order
                                // the grid columns were created in.
                                string text = VisibleGroupName(proj, group * maxGroupsPerPage + vgroup);
                                float textWidth = PrintSupport.MeasureStringWidth(g, groupHeaderFont, text);

                                // If the group header would cross the bottom margin, the band is
                                // recorded so the next page restarts with its headers.
                                if (yCoord + layoutSize.Height < BoundsRect.Y + BoundsRect.Height)
                                {
                                    xCoord = xStart + vgroup * cols * colWidth + cols * colWidth / 2f - textWidth / 2f;
                                    g.DrawString(text, groupHeaderFont, Brushes.Black, xCoord, yCoord);
                                }
                                else
                                {
                                    printing.SetGroupIndex(group);
                                    break;
                                }

                                // For group parameters column 0 holds only the title, so header
                                // lookup starts one column later.
                                int membercol = ParamSupport.IsGroupParameter(gprops.Param) ? 1 : 0;
                                for (int j = 0; j < cols; j++)
                                {
                                    int firstcol = (group * maxGroupsPerPage + vgroup) * cols + j + membercol;
                                    text = grid.Columns[firstcol].HeaderCell.Value.ToString();

                                    // Keeps the text after the first occurrence of that resource
                                    // string; when it is absent IndexOf returns -1 and the whole
                                    // header is kept.
                                    string chartext = text.Substring(text.IndexOf(ResourceStrings.GetString(-782354821)) + 1);
                                    textWidth = PrintSupport.MeasureStringWidth(g, groupHeaderFont, chartext);
                                    xCoord = xStart + vgroup * cols * colWidth + j * colWidth + (colWidth - textWidth) / 2f;
                                    g.DrawString(chartext, groupHeaderFont, Brushes.Black, xCoord, yCoord + layoutSize.Height);
                                }

                            }

                            yCoord += 2 * layoutSize.Height;
                        }
                    }

                    // The header did not fit, so stop this page; the next page resumes at this
                    // band.
                    if (printing.GetGroupIndex() == group)
                        break;
                    // An earlier band from a previous page that is not the one to resume; skip its
                    // table.
                    if (printing.GetGroupIndex() != -1)
                        continue;

                    using (Font tableFont = new Font(ResourceStrings.GetString(-782343830), 10, FontStyle.Regular))
                    {
                        for (short row = 0; row < grid.RowCount; row++)
                        {

                            // On a resumed page, rows are skipped until the saved row is reached;
                            // that row clears the slot and everything after it prints normally.
                            if (printing.GetSlotIndex() == -1 || printing.GetSlotIndex() == row)
                            {
                                printing.SetSlotIndex(-1);

                                int firstcol = ParamSupport.IsGroupParameter(gprops.Param) ? 1 : 0;
                                for (int i = 0; i < maxGroupsPerPage * cols; i++)
                                {
                                    // Text is right-aligned against the right edge of column i,
                                    // drawn at xCoord minus its width.
                                    xCoord = xStart + (i + 1) * colWidth;

                                    // Bands address consecutive runs of maxGroupsPerPage times
                                    // cols grid columns, offset past the title column for group
                                    // parameters.
                                    int col = group * maxGroupsPerPage * cols + i + firstcol;
                                    if (col >= grid.ColumnCount)
                                        break;

                                    string text = string.Empty;
                                    if (grid.Rows[row].Cells[col].Value != null)
                                        text = grid.Rows[row].Cells[col].Value.ToString();
                                    if (!string.IsNullOrEmpty(text))
                                    {
                                        float textWidth = PrintSupport.MeasureStringWidth(g, tableFont, text);
                                        g.DrawString(text, tableFont, Brushes.Black, xCoord - textWidth, yCoord);
                                    }


                                }

                                // The row with index 2 gets one and a half line heights; every
                                // other row gets one.
                                if (row == 2)
                                    yCoord += (float)(1.5 * layoutSize.Height);
                                else
                                    yCoord += layoutSize.Height;

                                // Past the bottom margin: the band and row are saved so the next
                                // page resumes here.
                                if (yCoord > BoundsRect.Y + BoundsRect.Height)
                                {
                                    printing.SetGroupIndex(group);
                                    printing.SetSlotIndex(row);
                                    break;
                                }

                            }
                        }
                    }
                    if (printing.GetSlotIndex() != -1)
                        break;

                    yCoord += layoutSize.Height;

                }
                // Shrinks the area to what is left below the table, so labels on this page start
                // under it.
                BoundsRect.Height -= (int)(yCoord - BoundsRect.Y);
                BoundsRect.Y = (int)yCoord;
            }  // End START PRINT TABLE.

            // Group index -1 means every band finished; only then does the painter switch to
            // labels, and it asks for more pages until all labels are drawn.
            if (printing.GetGroupIndex() == -1)
            {
                printing.SetPendingFlag(true);
                printing.DrawLabels(proj, g, BoundsRect);

                if (!printing.IsAllDrawn())
                    e.HasMorePages = true;
            }
            else
            {
                e.HasMorePages = true;
            }


        }
        catch (Exception er)
        {
            ExceptionHandler.HandleException(er);
        }
    }

    /// <summary>
    /// Prints the band grid a run of columns per page: a title, row headers, column headers, then
    /// each column's cells, with the painter's group index holding the next column to print. After
    /// the last column it draws the project labels in the remaining space, asking for more pages
    /// until the labels are all drawn.
    /// </summary>
    internal void PrintStatisticsPage(clsProject proj, GraphProps gprops, PrintPageEventArgs e)
    {
        try
        {
            if (proj.VisibleFiles < 1 && proj.VisibleGroups < 1 && GetReferenceParams() == null || gprops.Param == ParamType.PAR_NONE)
                return;

            float yCoord; // the y-coordinate of the "current line" on the page
            short W, i;

            Graphics g = e.Graphics;

            // The size of the page (with the specified margins):
            Rectangle BoundsRect = e.MarginBounds;

            // yCoord is the current line in the image:
            yCoord = BoundsRect.Y;

            if (!printing.GetPendingFlag())
            {
                // PRINT THE DOCUMENT HEADER:

                SizeF layoutSize;
                float x;
                using (Font categoryHeaderFont = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 12, FontStyle.Bold))
                {
                    string text = ParamSupport.GetParamTextShort(gprops.Param) + ResourceStrings.GetString(-782345174) + ParamSupport.GetParamUnits(gprops.Param);

                    layoutSize = g.MeasureString(text, categoryHeaderFont);
                    x = BoundsRect.X + (BoundsRect.Width - layoutSize.Width) / 2;

                    g.DrawString(text, categoryHeaderFont, System.Drawing.Brushes.Black, x, yCoord);
                }
                yCoord += 2 * layoutSize.Height;

                // Done printing document header.

                // start printing "table":
                float colWidth = 100;
                // One column width is kept for row headers; a 650-unit margin width gives 6.5 - 1
                // truncated to 5.
                short maxColumnsPerPage = (short)(BoundsRect.Width / colWidth - 1);

                int firstColToPrint;
                // The group index is reused as a column index here, set to the next unprinted
                // column at the end of each column.
                if (printing.GetGroupIndex() != -1)
                    firstColToPrint = printing.GetGroupIndex();
                else
                    firstColToPrint = 0;

                // With 12 columns and 5 per page: the first page gets columns 0 to 5 since 0 + 5 -
                // 1 = 4 is below 12, and the second page, starting at 6, gets 6 to 11. With no
                // columns the result is -1 and the column loop does not run.
                int lastColToPrint = firstColToPrint + maxColumnsPerPage - 1 >= grid.ColumnCount ? grid.ColumnCount - 1 : firstColToPrint + maxColumnsPerPage;
                // Centres the printed columns plus two extra column widths, one for the row
                // headers.
                float xStart = BoundsRect.X + (BoundsRect.Width - (int)((lastColToPrint - firstColToPrint + 3) * colWidth)) / 2;

                float fontHeight = 0;
                // Uses the tallest header of all columns, not just those on this page, so the data
                // rows start at the same height on every page.
                for (i = 0; i < grid.ColumnCount; i++)
                {
                    using (Font printFont = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 10, FontStyle.Bold))
                    {
                        string header = grid.Columns[i].HeaderCell.Value.ToString();
                        fontHeight = Math.Max(fontHeight, PrintSupport.MeasureStringHeight(g, printFont, header));
                    }
                }


                for (W = 0; W <= grid.RowCount - 1; W++)
                {
                    x = xStart + colWidth;


                    Font headerFont = new Font(ResourceStrings.GetString(-782348532), 10, FontStyle.Bold);
                    // Row positions are computed from the top margin rather than accumulated, so
                    // they match the cell positions used below.
                    yCoord = BoundsRect.Y + 4 * layoutSize.Height + fontHeight + W * layoutSize.Height;

                    string rowHeader = string.Empty;

                    if (grid.Rows[W].HeaderCell.Value != null)
                        rowHeader = grid.Rows[W].HeaderCell.Value.ToString();

                    if (!string.IsNullOrEmpty(rowHeader))
                    {
                        float strWidth = PrintSupport.MeasureStringWidth(g, headerFont, rowHeader);
                        // Row headers that would cross the bottom margin are not drawn.
                        if (yCoord + layoutSize.Height < BoundsRect.Y + BoundsRect.Height)
                            g.DrawString(rowHeader, headerFont, System.Drawing.Brushes.Black, x - strWidth, yCoord);
                    }

                    headerFont.Dispose();
                }

                // PRINT THE "COLUMN" HEADERS:

                StringFormat myFormat = new StringFormat();
                // Column headers are right-aligned inside their rectangle, matching the
                // right-aligned cell values.
                myFormat.Alignment = StringAlignment.Far;

                for (i = (short)firstColToPrint; i <= lastColToPrint; i++)
                {
                    using (Font headerFont = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 10, FontStyle.Bold))
                    {
                        string text = grid.Columns[i].HeaderCell.Value.ToString();
                        x = xStart + (i - firstColToPrint + 1) * colWidth - 0;
                        yCoord = BoundsRect.Y + 2 * layoutSize.Height;

                        g.DrawString(text, headerFont, System.Drawing.Brushes.Black,
                                        new RectangleF(x, yCoord + layoutSize.Height, colWidth, fontHeight), myFormat);
                    }

                    using (Font tableFont = new Font(ResourceStrings.GetString(-782343830), 10, FontStyle.Regular))
                    {
                        // The cell column is one width further right than its header rectangle's
                        // left edge, so values end at that rectangle's right edge.
                        x = xStart + (i - firstColToPrint + 2) * colWidth;
                        for (int r = 0; r <= grid.RowCount - 1; r++)
                        {
                            yCoord = BoundsRect.Y + 4 * layoutSize.Height + fontHeight + r * layoutSize.Height;

                            string cellText = string.Empty;
                            if (grid.Rows[r].Cells[i].Value != null)
                                cellText = grid.Rows[r].Cells[i].Value.ToString();

                            if (!string.IsNullOrEmpty(cellText))
                            {
                                float strWidth = PrintSupport.MeasureStringWidth(g, tableFont, cellText);
                                g.DrawString(cellText, tableFont, System.Drawing.Brushes.Black, x - strWidth, yCoord);
                            }
                        }
                        yCoord += 4 * layoutSize.Height;
                    }

                    // Records progress column by column, so the next page starts right after the
                    // last column printed here.
                    printing.SetGroupIndex((short)(i + 1));
                }
            }

            // The zero-column case ends straight away, because the loop above never advances the
            // group index.
            if (printing.GetGroupIndex() >= grid.ColumnCount || grid.ColumnCount == 0)
            {
                printing.SetPendingFlag(true);
                // Moves the labels below the printed table; on label-only pages yCoord is still
                // the top margin, so the difference is zero.
                int diff = (int)(yCoord - BoundsRect.Y);
                BoundsRect.Y += diff;
                BoundsRect.Height -= diff;
                printing.DrawLabels(proj, g, BoundsRect);
                if (!printing.IsAllDrawn())
                    e.HasMorePages = true;

            }
            else
            {
                e.HasMorePages = true;
            }
        }
        catch (Exception er)
        {
            ExceptionHandler.HandleException(er);
        }

    }
    #endregion

    #region Private Methods

    /// <summary>
    /// Returns cyan for a value at an extreme of its group or outside one deviation of the average,
    /// white otherwise, and white as well when a group lookup throws.
    /// </summary>
    private Color SetSpBackColor(GraphProps gprops, float val, clsGroup grp, short ch, IxvoRix.FilterId row)
    {
        Color color = Color.White;

        try
        {
            if (gprops.Statistics == StatMode.STAT_MINMAX)
            {
                // float.Epsilon is the smallest positive float, so adding it to a normal-sized
                // minimum leaves it unchanged and the test acts as an inclusive comparison with
                // the group minimum or maximum.
                if (val <= grp.Minimum(gprops.Param, ch, row) + float.Epsilon ||
                    val >= grp.Maximum(gprops.Param, ch, row) - float.Epsilon)
                    color = Color.Cyan;
            }
            else if (gprops.Statistics == StatMode.STAT_STDEV)
            {
                // Strict bounds: with average 1.0 and deviation 0.2, 1.3 is cyan while 1.2 and 0.8
                // stay white.
                if (val > grp.Average(gprops.Param, ch, row) + grp.Deviation(gprops.Param, ch, row) ||
                    val < grp.Average(gprops.Param, ch, row) - grp.Deviation(gprops.Param, ch, row))
                    color = Color.Cyan;
            }
        }
        catch (Exception e)
        {
            ExceptionHandler.HandleException(e);
        }
        return color;
    }

    /// <summary>
    /// Returns grey text for T20 values whose INR magnitude is below 35 and T30 values whose INR
    /// magnitude is below 45; other parameters, and any lookup failure, give black.
    /// </summary>
    private Color SetFontForeColor(clsParams fil, ParamType paramtype, short ch, IxvoRix.FilterId row)
    {
        Color color = Color.Black;
        try
        {

            if (paramtype == ParamType.PAR_T20)
            {
                if (Math.Abs(fil.Value(ParamType.PAR_INR, ch, row)) < 35)
                    color = SystemColors.GrayText;
            }
            else if (paramtype == ParamType.PAR_T30)
            {
                if (Math.Abs(fil.Value(ParamType.PAR_INR, ch, row)) < 45)
                    color = SystemColors.GrayText;
            }
        }
        catch (Exception e)
        {
            ExceptionHandler.HandleException(e);
        }
        return color;
    }


    /// <summary>
    /// Returns the name of the visible group with files at the given position, in grid order.
    /// </summary>
    private string VisibleGroupName(clsProject proj, int index)
    {
        foreach (clsGroup grp in proj)
        {
            // Short-circuiting means index is decremented only for groups that qualify, so index 1
            // returns the second visible group with files; an index past the end gives an empty
            // string.
            if (grp.Visible && grp.FileCount > 0 && index-- == 0)
                return grp.Name;
        }
        return string.Empty;
    }

    /// <summary>
    /// Counts the band-grid columns a group needs: statistic columns (1 for STAT_NONE, 3 for MINMAX
    /// or STDEV, 0 for any other mode) times fillcols if the group is visible, plus fillcols per
    /// visible or reference file. E.g. MINMAX, fillcols 2, a visible group with three visible
    /// files: 3*2 + 3*2 = 12. The file count is not checked here, and a hidden group still counts
    /// its visible files.
    /// </summary>
    private int VisibleMembers(clsGroup group, StatMode statMode, int fillcols)
    {
        int header = 0;

        switch (statMode)
        {
            case StatMode.STAT_NONE:
                header = 1;
                break;
            case StatMode.STAT_MINMAX:
                header = 3;
                break;
            case StatMode.STAT_STDEV:
                header = 3;
                break;
        }

        header *= fillcols;

        int cols = 0;
        if (group.Visible)
            cols += header;

        foreach (clsParams pars in group)
        {
            if (pars.Visible || pars.Equals(GetReferenceParams()))
                cols += fillcols;
        }

        return cols;
    }
    #endregion

}
