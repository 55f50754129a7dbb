/*
 * Runs the requested parameter calculations over every visible group of a project and exports the
 * results as a tab-separated text report. ExportAsync stores the cancellation token and progress
 * sink in fields, runs CalculateAll on a thread-pool task, then writes the report unless
 * cancellation was requested. CalculateAll sizes the work through CountWorkItems, computes
 * per-file values and group statistics, and then the group-level parameters. The filter range,
 * octave flags and parameter list must be set through the setters before export. The counter
 * fields are shared with CalculateProgress, which turns loop position into a percentage.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;

using IxvoRix;
using PrideRia.App.Project;
using PrideRia.Domain;
using PrideRia.Domain.Parameters;
using PrideRia.Domain.Filter;
using PrideRia.Services;

/// <summary>
/// Holds no result values itself; CalcParameters, CalcStatistics and CalcSync store them in the
/// project's group and file objects, and WritePara reads them back from there.
/// </summary>
internal sealed class ProjectAnalyzer
{
    clsProject _project;

    CancellationToken _ct;
    IProgress<int> _progress;

    //RECORDS PROGRESS OF CALCULATION MONITORING
    int _numGroups;
    /// <summary>
    /// Groups finished by Calculations. It keeps its final value through CalculateSync, so the
    /// per-file share of progress counts as complete there.
    /// </summary>
    int _c_ngroup;
    /// <summary>
    /// Groups finished by CalculateSync; it advances for every group in the project, including
    /// hidden or empty ones.
    /// </summary>
    int _p_ngroup;
    /// <summary>
    /// Filled by CountWorkItems like the other totals; it is the visible file count of the whole
    /// project, not of one group.
    /// </summary>
    int _numFiles;
    /// <summary>
    /// Files finished in the current group; set back to zero after each group.
    /// </summary>
    int _c_nfile;
    int _numParams;
    int _numSync;
    /// <summary>
    /// Parameters finished for the current file inside CalculateFile.
    /// </summary>
    int _p_par;
    /// <summary>
    /// Group-level parameters finished for the current group in CalculateSync.
    /// </summary>
    int _c_sync;
    int _numFilters;
    /// <summary>
    /// Bands finished for the current parameter; set back to zero after each parameter.
    /// </summary>
    int _c_par;

    //OPTIONSFLAGS
    FilterId _minFilter;
    /// <summary>
    /// Inclusive octave range together with _minFilter. Third-octave ranges are derived from it as
    /// 3*(id-1)+14 to 3*(id-1)+16, so ids 2 to 4 map to 17 to 25.
    /// </summary>
    FilterId _maxFilter;
    /// <summary>
    /// Both flags may be set. When neither is set, Calculations still computes the octave range,
    /// but no octave statistics or octave report section are produced.
    /// </summary>
    bool _fullOctaveAnalysis;
    bool _thirdOctaveAnalysis;
    /// <summary>
    /// Requested parameters in report order. It must be non-null before CountWorkItems or export,
    /// because both enumerate it.
    /// </summary>
    List<ParamType> _parameters;

    internal ProjectAnalyzer(clsProject project)
    {
        _project = project;
    }

    internal FilterId GetFirstFilter()
    {
        return _minFilter;
    }

    internal void SetFirstFilter(FilterId value)
    {
        _minFilter = value;
    }

    internal FilterId GetLastFilter()
    {
        return _maxFilter;
    }

    internal void SetLastFilter(FilterId value)
    {
        _maxFilter = value;
    }

    internal bool GetFullOctave()
    {
        return _fullOctaveAnalysis;
    }

    internal void SetFullOctave(bool value)
    {
        _fullOctaveAnalysis = value;
    }

    internal bool GetThirdOctave()
    {
        return _thirdOctaveAnalysis;
    }

    internal void SetThirdOctave(bool value)
    {
        _thirdOctaveAnalysis = value;
    }

    internal List<ParamType> GetParamTypes()
    {
        return _parameters;
    }

    internal void SetParamTypes(List<ParamType> value)
    {
        _parameters = value;
    }

    /// <summary>
    /// Exceptions inside the calculation phases are handled there and do not end this method, so
    /// the report is still written unless cancellation was requested.
    /// </summary>
    internal async Task ExportAsync(string outputfile, CancellationToken ct, IProgress<int> progress)
    {
        _ct = ct;
        _progress = progress;

        await CalculateAll();

        if (!_ct.IsCancellationRequested)
        {
            WriteOutput(outputfile);
        }
    }

    /// <summary>
    /// The sync phase runs only after every per-file value and group statistic is done, and
    /// cancellation between the phases skips it.
    /// </summary>
    Task CalculateAll()
    {
        return Task.Run(() =>
        {
            //REPORT START
            _progress.Report(0);
            // CountWorkItems also resets the progress totals. A zero count skips all calculation,
            // yet ExportAsync still goes on to write the report.
            if (CountWorkItems() == 0)
            {
                return;
            }

            // The counters are reset on each run, so a second export on the same analyzer starts
            // again from zero progress.
            _c_ngroup = _p_ngroup = 0;
            _p_par = _c_sync = 0;
            _c_nfile = 0;
            _c_par = 0;

            Calculations();
            if (_ct.IsCancellationRequested)
            {
                return;
            }

            CalculateSync();
        });
    }

    void Calculations()
    {
        try
        {
            // Group-level parameters are left to CalculateSync; only the rest are computed per
            // file.
            List<ParamType> noAllparameters = OnlyBandParameters();

            //PER GROUP
            foreach (clsGroup g in _project)
            {
                if (g.Visible && g.FileCount >= 1)
                {
                    //PER FILE
                    foreach (clsParams p in g)
                    {
                        // Detach comes before the cancellation check below, so an early return
                        // leaves no file attached.
                        p.Attach();

                        //PER PARAMETER
                        if (GetFullOctave() || !GetThirdOctave())
                        {
                            CalculateFile(p, noAllparameters, GetFirstFilter(), GetLastFilter());
                        }

                        if (GetThirdOctave())
                        {
                            // For example, octave range 2 to 4 becomes third-octave range 17 to
                            // 25, three ids per octave.
                            FilterId minThird = (FilterId)(3 * ((int)GetFirstFilter() - 1) + 14);
                            FilterId maxThird = (FilterId)(3 * ((int)GetLastFilter() - 1) + 14 + 2);
                            CalculateFile(p, noAllparameters, minThird, maxThird);
                        }

                        p.Detach();
                        _c_nfile++;
                        CalculateProgress();

                        if (_ct.IsCancellationRequested)
                        {
                            return;
                        }
                    }

                    // Statistics run once every file of the group is computed.
                    // Frequency-independent parameters get only Allpass statistics.
                    foreach (ParamType par in noAllparameters)
                    {
                        if (ParamSupport.IsFrequencyIndependent(par))
                        {
                            g.CalcStatistics(par, BandWidthType.Allpass);
                        }
                        else
                        {
                            if (GetFullOctave())
                            {
                                g.CalcStatistics(par, BandWidthType.FullOctave);
                            }

                            if (GetThirdOctave())
                            {
                                g.CalcStatistics(par, BandWidthType.ThirdOctave);
                            }
                        }

                    }
                    _c_ngroup++;

                    // _c_nfile goes back to zero only after _c_ngroup advances, so the progress
                    // formula counts the finished group as whole.
                    _c_nfile = 0;
                    CalculateProgress();

                    if (_ct.IsCancellationRequested)
                    {
                        return;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Any exception ends the remaining groups of this phase. It is passed to the handler
            // instead of faulting the task, so CalculateSync and the report still run.
            ExceptionHandler.HandleException(ex);
        }
    }

    void CalculateSync()
    {
        try {
            // Only this phase's counters are reset; _c_ngroup keeps its final value from
            // Calculations.
            _p_ngroup = _c_sync = 0;
            List<ParamType> syncparameters = OnlySyncParameters();
            foreach (clsGroup g in _project)
            {
                if (g.Visible && g.FileCount >= 1)
                {
                    foreach (ParamType par in syncparameters)
                    {
                        if (ParamSupport.IsFrequencyIndependent(par))
                        {
                            g.CalcSync(par, BandWidthType.Allpass);
                        }
                        else
                        {
                            if (GetFullOctave())
                            {
                                g.CalcSync(par, BandWidthType.FullOctave);
                            }

                            if (GetThirdOctave())
                            {
                                g.CalcSync(par, BandWidthType.ThirdOctave);
                            }
                        }

                        // One step per group-level parameter, however many bandwidth types it was
                        // computed for.
                        _c_sync++;
                        CalculateProgress();

                        if (_ct.IsCancellationRequested)
                        {
                            return;
                        }

                    }
                }
                _p_ngroup++;
                _c_sync = 0;
                CalculateProgress();

                //REPORT CANCELLATION
                if (_ct.IsCancellationRequested)
                {
                    return;
                }
            }
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Computes each requested parameter that the file supports over the inclusive band range, or
    /// only the Allpass id for frequency-independent ones. Parameters the file does not support
    /// still advance _p_par, so progress moves past them.
    /// </summary>
    void CalculateFile(clsParams param, List<ParamType> parameters, FilterId minFilterId, FilterId maxFilterId)
    {
        try {
            _p_par = 0;
            foreach (ParamType par in parameters)
            {
                if (param.ParamValid(par))
                {
                    FilterId min = minFilterId;
                    FilterId max = maxFilterId;

                    if (ParamSupport.IsFrequencyIndependent(par))
                    {
                        FilterId allpass = FilterId.Allpass;
                        max = allpass;
                        min = allpass;
                    }

                    // Every id from min to max is computed, e.g. 17 to 25 gives nine
                    // CalcParameters calls.
                    for (FilterId bw = min; bw <= max; bw++)
                    {
                        param.CalcParameters(par, bw);
                        _c_par++;
                        CalculateProgress();

                        if (_ct.IsCancellationRequested)
                        {
                            return;
                        }
                    }
                }


                _p_par++;
                _c_par = 0;
                CalculateProgress();

                if (_ct.IsCancellationRequested)
                {
                    return;
                }
            }

            // Reset so the next call starts with no finished parameters in the progress formula.
            _p_par = 0;
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }
    
    /// <summary>
    /// Example with 1 group, 2 files, 3 parameters, 1 group-level parameter and 5 bands: total is
    /// 30 + 5 = 35. After the first file, progress is ((0*2+1)*3+0)*5 = 15, reported as 42 after
    /// truncation.
    /// </summary>
    void CalculateProgress()
    {
        try {
            float total = _numGroups * _numFiles * _numParams * _numFilters + _numGroups * _numSync * _numFilters;
            float progress = ((_c_ngroup * _numFiles + _c_nfile) * _numParams + _p_par) * _numFilters + _c_par +
                                    (_p_ngroup * _numSync + _c_sync) * _numFilters;

            Trace.TraceInformation(string.Format("F: {0} - {1} || FF: {2} - {3} || Q: {4} - {5} || COMP: {6}", _c_ngroup, _c_nfile, _p_par, _c_par, _p_ngroup, _c_sync, progress));
            // Zero progress reports 0 even when total is also 0, and a zero total with nonzero
            // progress reports 100. Otherwise the percentage is capped at 100 and truncated.
            if (progress == 0)
            {
                _progress.Report(0);
            }
            else if (total == 0)
            {
                _progress.Report(100);
            }
            else
            {
                _progress.Report((int)Math.Min(progress * 100 / total, 100));
            }
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }


    
    /// <summary>
    /// Sets the totals that CalculateProgress divides by and returns groups times all parameters
    /// times bands, with no file factor. For example, 2 groups, 3 per-file and 1 group-level
    /// parameter, and 9 bands give 72. It returns 0 if reading the project throws.
    /// </summary>
    internal int CountWorkItems()
    {
        int total = 0;
        try
        {
            //INITIALIZE OR RESET PROGRESS ON ALL FUNCTIONS
            _numGroups = _project.VisibleGroups;
            _numFiles = _project.VisibleFileCount;
            _numParams = OnlyBandParameters().Count;
            _numSync = OnlySyncParameters().Count;
            // When both octave flags are set, this counts only the third-octave bands.
            _numFilters = NumberFilters();

            total = _numGroups * (_numParams + _numSync) * _numFilters;
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }

        return total;
    }

    /// <summary>
    /// Writes one section per requested parameter in list order, group-level ones included. No file
    /// is created when the project has no visible files.
    /// </summary>
    void WriteOutput(string name)
    {
        try
        {
            //OUTPUT FILTER VALUES
            if (_project.VisibleFileCount < 1)
            {
                return;
            }

            // Creates the file or overwrites an existing one.
            StreamWriter sw = new StreamWriter(name);

            //FOR EACH REQUESTED PARAMETER
            foreach (ParamType par in GetParamTypes())
            {
                //WRITE NO FILTERS FOR FF
                if (ParamSupport.IsFrequencyIndependent(par))
                {
                    WritePara(sw, par, BandWidthType.Allpass);
                }
                else
                {
                    if (GetFullOctave())
                    {
                        WritePara(sw, par, BandWidthType.FullOctave);
                    }

                    // Lets pending Windows Forms messages be processed between sections of a long
                    // write.
                    Application.DoEvents();

                    // Octave-only parameters get no third-octave section, even when third-octave
                    // analysis is on.
                    if (GetThirdOctave() && !ParamSupport.IsOctaveOnly(par))
                    {
                        WritePara(sw, par, BandWidthType.ThirdOctave);
                    }
                }

                Application.DoEvents();

                if (_ct.IsCancellationRequested)
                {
                    // Breaking still reaches Close below, so sections written before cancellation
                    // are kept.
                    break;
                }
            }

            sw.Close();
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Writes one parameter's section: a header line, then for each visible group and channel a
    /// band header row, and either per-file rows with statistics or a single average row for
    /// group-level parameters.
    /// </summary>
    void WritePara(StreamWriter sw, ParamType par, BandWidthType bndw)
    {
        try
        {
            // Parameters with no valid value in any file produce no section at all, not even a
            // header.
            if (_project.ValidFileCount(par) == 0)
            {
                return;
            }

            //SET UP LOOP VARIABLES
            FilterId start = GetFirstFilter();
            FilterId stop = GetLastFilter();
            //THIRD OCTAVE
            if (bndw == BandWidthType.ThirdOctave)
            {
                start = (FilterId)(3 * ((int)start - 1) + 14);
                stop = (FilterId)(3 * ((int)stop - 1) + 14 + 2);
            }

            //NO FILTER BANDS FOR FF
            if (bndw == BandWidthType.Allpass)
            {
                FilterId allpass = FilterId.Allpass;
                start = allpass;
                stop = allpass;
            }

            string TAB = TextFileSupport.TAB;

            //PARAMETER OVERALL HEADER
            sw.WriteLine(ParamSupport.GetParamTextShort(par) + "_" + ParamSupport.GetParamUnits(par) + TAB);

            //PARAMETER PER GROUP
            foreach (clsGroup g in _project)
            {
                if (g.Visible && g.FileCount >= 1)
                {
                    //MAXIMUM FILENAME LENGTH
                    short maxfilelength = g.MaxFilenameLength();

                    //MAXIMUM CHANNEL LENGTH
                    short maxchannels = _project.MaxChannels(true);
                    if (maxchannels > 1)
                    {
                        if (ParamSupport.IsDualChannelParameter(par) || ParamSupport.IsIrNoiseParameter(par))
                        {
                            // Dual-channel and IR noise parameters are written as a single block.
                            maxchannels = 1;
                        }
                    }

                    //FOR EACH CHANNEL
                    for (short channel = 0; channel < maxchannels; channel++)
                    {

                        //PARAMETER PER FILE
                        if (!ParamSupport.IsFrequencyIndependent(par))
                        {
                            if (bndw == BandWidthType.FullOctave)
                            {
                                sw.Write(" Full Octave");
                            }
                            else
                            {
                                sw.Write(" Third Octave");
                            }

                            for (FilterId bw = start; bw <= stop; bw++)
                            {
                                sw.Write(TAB + FilterSupport.GetFilterText(bw));
                            }
                        }
                        sw.Write(TAB + TAB + "PROJECT" + TAB + "POSITION");

                        string CHANNEL;
                        if (maxchannels == 1)
                        {
                            CHANNEL = string.Empty;
                        }
                        else
                        {
                            // Channel labels are 1-based, so index 1 prints as CHANNEL 2.
                            CHANNEL = " CHANNEL " + (channel + 1).ToString();
                        }

                        sw.WriteLine();
                        sw.WriteLine(g.Name + CHANNEL);

                        if (!ParamSupport.IsGroupParameter(par))
                        {
                            foreach (clsParams p in g)
                            {
                                // Files with fewer channels are left out of this channel's block.
                                if (p.AfInfo.Channels >= channel + 1)
                                {
                                    sw.Write(PrintSupport.RFill(p.FileName, maxfilelength));
                                    for (FilterId bw = start; bw <= stop; bw++)
                                    {
                                        // Invalid values leave an empty cell so later columns stay
                                        // aligned.
                                        if (p.Valid(par, channel, bw))
                                        {
                                            sw.Write(TAB + ParamSupport.ApplyParamFormat(p.Value(par, channel, bw), par));
                                        }
                                        else
                                        {
                                            sw.Write(TAB);
                                        }
                                    }
                                    sw.Write(TAB + TAB + p.AfInfo.Project + TAB + p.AfInfo.Position);
                                    sw.WriteLine();
                                }
                            }


                            sw.WriteLine();

                            //STATISTICS PER PARAMETER
                            if (g.FileCount > 1)
                            {
                                sw.Write(PrintSupport.RFill("COUNT", maxfilelength));
                                for (FilterId bw = start; bw <= stop; bw++)
                                {
                                    sw.Write(TAB + g.ValueCount(par, channel, bw).ToString());
                                }
                                sw.WriteLine();
                                sw.Write(PrintSupport.RFill("St. DEV.", maxfilelength));
                                for (FilterId bw = start; bw <= stop; bw++)
                                {
                                    // A band with no counted values gets an empty cell instead of
                                    // a statistic.
                                    if (g.ValueCount(par, channel, bw) != 0)
                                    {
                                        sw.Write(TAB + ParamSupport.ApplyParamFormat(g.Deviation(par, channel, bw), par));
                                    }
                                    else
                                    {
                                        sw.Write(TAB);
                                    }
                                }
                                sw.WriteLine();
                                sw.Write(PrintSupport.RFill("MINIMUM", maxfilelength));
                                for (FilterId bw = start; bw <= stop; bw++)
                                {
                                    if (g.ValueCount(par, channel, bw) != 0)
                                    {
                                        sw.Write(TAB + ParamSupport.ApplyParamFormat(g.Minimum(par, channel, bw), par));
                                    }
                                    else
                                    {
                                        sw.Write(TAB);
                                    }
                                }
                                sw.WriteLine();
                                sw.Write(PrintSupport.RFill("MAXIMUM", maxfilelength));
                                for (FilterId bw = start; bw <= stop; bw++)
                                {
                                    if (g.ValueCount(par, channel, bw) != 0)
                                    {
                                        sw.Write(TAB + ParamSupport.ApplyParamFormat(g.Maximum(par, channel, bw), par));
                                    }
                                    else
                                    {
                                        sw.Write(TAB);
                                    }
                                }
                                sw.WriteLine();
                                sw.WriteLine();
                                sw.Write(PrintSupport.RFill("AVERAGE", maxfilelength));
                                for (FilterId bw = start; bw <= stop; bw++)
                                {
                                    if (g.ValueCount(par, channel, bw) != 0)
                                    {
                                        sw.Write(TAB + ParamSupport.ApplyParamFormat(g.Average(par, channel, bw), par));
                                    }
                                    else
                                    {
                                        sw.Write(TAB);
                                    }
                                }
                                sw.WriteLine();
                                sw.WriteLine();
                            }
                        }
                        else
                        {
                            sw.Write(PrintSupport.RFill(g.Name, maxfilelength));
                            for (FilterId bw = start; bw <= stop; bw++)
                            {
                                // Validity is checked for the whole group, not per band.
                                if (g.ValidParam(par))
                                {
                                    sw.Write(TAB + ParamSupport.ApplyParamFormat(g.Average(par, channel, bw), par));
                                }
                                else
                                {
                                    sw.Write(TAB);
                                }
                            }
                            sw.WriteLine();
                        }

                        sw.WriteLine();

                        Application.DoEvents();
                        // Cancellation breaks the channel loop here and the group loop just below.
                        if (_ct.IsCancellationRequested)
                        {
                            break;
                        }
                    }
                }
                if (_ct.IsCancellationRequested)
                {
                    break;
                }
            }
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }
    
    /// <summary>
    /// Requested parameters that are not group parameters, in request order; these are the ones
    /// computed per file.
    /// </summary>
    List<ParamType> OnlyBandParameters()
    {
        List<ParamType> result = new List<ParamType>();

        foreach (ParamType par in GetParamTypes())
        {
            if (!ParamSupport.IsGroupParameter(par))
            {
                result.Add(par);
            }
        }

        return result;
    }

    /// <summary>
    /// The complement of OnlyBandParameters: group-level parameters, computed once per group.
    /// </summary>
    List<ParamType> OnlySyncParameters()
    {
        List<ParamType> result = new List<ParamType>();

        foreach (ParamType par in GetParamTypes())
        {
            if (ParamSupport.IsGroupParameter(par))
            {
                result.Add(par);
            }
        }

        return result;
    }
    
    /// <summary>
    /// Counts the inclusive band range. Octave ids 2 to 4 give 3 bands; with third-octave analysis
    /// they give 17 to 25, that is 9 bands.
    /// </summary>
    short NumberFilters()
    {
        FilterId analysisMin = GetFirstFilter();
        FilterId analysisMax = GetLastFilter();
        if (GetThirdOctave())
        {
            analysisMin = (FilterId)(3 * ((int)analysisMin - 1) + 14);
            analysisMax = (FilterId)(3 * ((int)analysisMax - 1) + 14 + 2);
        }
        return (short)(analysisMax - analysisMin + 1);
    }


}
