/*
 * Three Parameter subclasses fill a value for each channel and filter through SetValue inside
 * DoCalculate, checking the cancellation token and advancing a ProgressReporter as they go, while
 * a factory turns a FilterId into a concrete IFilter. The level parameter computes every IEC1260
 * band at once from Iso3382.CalcMagnitude and then caches that state until Clear. Reverb values
 * are read from the per-file ReverbTimeCache, for the selected filters only. Source distance comes
 * either from the file's XYZ coordinates or from the PAR_IRSTART value converted to metres with a
 * temperature-based speed of sound.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using PrideRia.Domain.Filter;
using PrideRia.App.Settings;
using PrideRia.Domain.Parameters;
using IxvoRix;
using IEC1260Filter = PrideRia.Domain.Filter.IEC1260Filter;

internal sealed class LevelParameter2 : Parameter {
    /// <summary>
    /// Set after a full calculation so that later DoCalculate calls do nothing until Clear resets
    /// it.
    /// </summary>
    private bool isCalculated;
    public LevelParameter2(AudioFile af) : base(af)
    {
        Type = ParamType.PAR_MAGNITUDE;
        Class = ParamClass.PC_LEVEL;
        ShortName = ResourceStrings.GetString(-782287723);
        LongName = ResourceStrings.GetString(-782287711);
        Unit = ResourceStrings.GetString(-782293304);
        IsFrequencyIndependent = false;
        IsDistanceIndependent = false;
        IsDualChannel = false;
        IsGroup = false;
        IsOctaveOnly = false;
        RequiresExpAvg = true;
        Decimals = 2;
    }

    public override void Clear()
    {
        base.Clear();
        // Without this reset, values cleared by base.Clear would never be recomputed.
        isCalculated = false;
    }

    protected override void DoCalculate(List<FilterId> listFiltersSelected, CancellationToken token, IProgress<int> progress)
    {
        float value;
        short b;
        FilterId e;
        float[,] array;
        // One progress step per channel, matching the single ReportStep at the end of each channel
        // loop.
        ProgressReporter progress2 = new ProgressReporter(progress, _channels);
        // listFiltersSelected is not consulted here: every band from IEC1260_FIRST to IEC1260_LAST
        // is filled, whatever the selection.
        if (!isCalculated) {
            token.ThrowIfCancellationRequested();
            // Rows are indexed by channel and columns by (int)FilterId, so indexing stays in
            // bounds only while _channels is at most 2 and the IEC1260 ids stay below 49.
            array = new float[2, 49];
            Iso3382.CalcMagnitude(_af, array);
            for (b = 0; b < _channels; b += 1) {
                for (e = FilterId.IEC1260_FIRST; e <= FilterId.IEC1260_LAST; e += 1) {
                    value = array[b, (int)e];
                    // Results at or below -1000 are treated as having no level; they become NaN
                    // and are then stored as invalid.
                    if (value > -1000) {
                        value = (float)ApplyEchoOrPinkCorrection(_af, b, e, value);
                    } else {
                        value = float.NaN;
                    }
                    // The last argument marks the value valid only when it is finite.
                    SetValue(b, e, value, (float.IsNaN(value) == false && float.IsInfinity(value) == false));
                }
                progress2.ReportStep();
            }
            isCalculated = true;
        }
    }
}
// -------------------------------------------------------------------------
internal sealed class ReverbTxyParameter : Parameter {
    public ReverbTxyParameter(AudioFile af) : base(af)
    {
        Type = ParamType.PAR_TXY_CC;
        Class = ParamClass.PC_REVERB;
        ShortName = ResourceStrings.GetString(-782290140) + Settings.Instance().TxyStart.ToString() + ResourceStrings.GetString(-782328156) + Settings.Instance().TxyEnd.ToString() + ResourceStrings.GetString(-782290131);
        LongName = ResourceStrings.GetString(-782328139) + Settings.Instance().TxyStart.ToString() + ResourceStrings.GetString(-782328156) + Settings.Instance().TxyEnd.ToString() + ResourceStrings.GetString(-782328109);
        Unit = ResourceStrings.GetString(-782293498);
        IsFrequencyIndependent = false;
        IsDistanceIndependent = false;
        IsDualChannel = false;
        IsGroup = false;
        IsOctaveOnly = false;
        RequiresExpAvg = false;
        Decimals = 2;
    }

    protected override void DoCalculate(List<FilterId> listFiltersSelected, CancellationToken token, IProgress<int> progress)
    {
        float value;
        short channel;
        ReverbTimeCache reverbTimes = ReverbTimeCache.GetForFile(_af);
        // The step count is channels times selected filters, with one step per pair; for example,
        // 2 channels and 10 filters gives 20 steps.
        ProgressReporter progress2 = new ProgressReporter(progress, _channels * listFiltersSelected.Count);
        for (channel = 0; channel < _channels; channel += 1) {
            foreach (FilterId current in listFiltersSelected) {
                token.ThrowIfCancellationRequested();
                value = reverbTimes.GetCorrXY(channel, current);
                base.SetValue(channel, current, value, (float.IsNaN(value) == false && float.IsInfinity(value) == false));
                progress2.ReportStep();
            }
        }
    }
}
internal sealed class FilterFactory2 {
    public FilterFactory2()
    {
    }
    public static IFilter CreateFilter(FilterId id, int fs)
    {
        IFilter filter;
        // Any id from 0 through IEC1260_LAST is built as a band filter, with the sample rate cast
        // to uint.
        if ((int)id >= 0 && (int)id <= (int)FilterId.IEC1260_LAST) {
            filter = new IEC1260Filter(id, (uint)fs);
        } else {
            if (id == FilterId.ALL_PASS) {
                filter = new AllpassFilter();
            } else {
                if (id == FilterId.BANDPASS) {
                    // The int casts truncate the band edges: 125/√2 ≈ 88.39 gives 88, and 8000·√2
                    // ≈ 11313.7 gives 11313.
                    int min = (int)(125.0 / Math.Sqrt(2.0));
                    int max = (int)(8000.0 * Math.Sqrt(2.0));
                    filter = new BandpassFilter(min, max, fs);
                } else {
                    if (id == FilterId.A_WEIGHTED) {
                        filter = new AWeightedFilter(fs);
                    } else {
                        if (id == FilterId.C_WEIGHTED) {
                            filter = new CWeightedFilter(fs);
                        } else {
                            filter = null;
                            // An id matched by none of the branches throws, so the method never
                            // returns null.
                            throw new ArgumentOutOfRangeException(ResourceStrings.GetString(-782292532), string.Format(ResourceStrings.GetString(-782292525), id));
                        }
                    }
                }
            }
        }
        return filter;
    }
}
// -------------------------------------------------------------------------
internal sealed class SourceDistanceParameter : Parameter {
    public SourceDistanceParameter(AudioFile af) : base(af)
    {
        Type = ParamType.PAR_SRDIST;
        Class = ParamClass.PC_PROPS;
        ShortName = ResourceStrings.GetString(-782288570);
        LongName = ResourceStrings.GetString(-782288565);
        Unit = ResourceStrings.GetString(-782324393);
        IsFrequencyIndependent = true;
        IsDistanceIndependent = false;
        IsGroup = false;
        IsDualChannel = false;
        IsOctaveOnly = false;
        RequiresExpAvg = false;
        Decimals = 2;
    }

    protected override void DoCalculate(List<FilterId> listFiltersSelected, CancellationToken token, IProgress<int> progress)
    {
        short b;
        ProgressReporter progress2;

        // Created before the branch, but its values are only read in the else path.
        Parameter parameter = ParameterFactory.Instance().Create(ParamType.PAR_IRSTART, _af);
        progress2 = new ProgressReporter(progress, _channels);
        // Nonzero coordinates, or a simulation, give the straight-line distance from the origin,
        // with the same value for every channel; for example, (3, 4, 0) gives 5.
        if (_af.XYZ.Item1 != 0 || _af.XYZ.Item2 != 0 || _af.XYZ.Item3 != 0 || _af.MeasType == AudioFile.MeasurementType.mtSIMULATION) {
            double fromSourceToReceiver = Math.Sqrt(_af.XYZ.Item1 * _af.XYZ.Item1 + _af.XYZ.Item2 * _af.XYZ.Item2 + _af.XYZ.Item3 * _af.XYZ.Item3);
            for (b = 0; b < _channels; b += 1) {
                token.ThrowIfCancellationRequested();
                SetValue(b, FilterId.ALL_PASS, fromSourceToReceiver, true);
                progress2.ReportStep();
            }
        }else {
            // 20.1·√(273 + T) turns the temperature into kelvin before taking the root; at 20
            // degrees this gives 20.1·√293 ≈ 344.1.
            double speedOfSoundAtTemp = 20.1 * Math.Sqrt(273 + _af.Temperature);
            for (b = 0; b < _channels; b += 1) {
                token.ThrowIfCancellationRequested();
                // Reference measurements take the delay from channel 0 for every channel.
                short channel = (_af.MeasType == AudioFile.MeasurementType.mtREF) ? (short)0 : b;
                double timeDelay = parameter.GetValue(channel, FilterId.ALL_PASS);
                // The delay in samples divided by the sample rate gives seconds; for example, 441
                // samples at 44100 Hz is 0.01 s, which times 344.1 gives about 3.44.
                double fromSourceToReceiver = ((timeDelay / _af.SampleRate) * speedOfSoundAtTemp);
                SetValue(b, FilterId.ALL_PASS, fromSourceToReceiver, true);
                progress2.ReportStep();
            }
        }
    }
}
