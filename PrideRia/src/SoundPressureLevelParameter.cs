/*
 * Fills the sound pressure level for every channel and filter by calling Iso3382.CalcSPL on the
 * audio file, one result per pair. Results of -1000 or lower become NaN and, like infinite values,
 * are stored as invalid; cancellation is checked before each pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using PrideRia.Domain.Parameters;
using IxvoRix;
using System.Threading;

/// <summary>
/// CLass for calculation of the sound pressure level (see ISO 3382). Depends on the 
/// correct calibration of the measured signal.
/// </summary>
/// <seealso cref="Parameter" />
internal sealed class SoundPressureLevelParameter : Parameter
{
    #region public methods

    public SoundPressureLevelParameter(AudioFile af) : base(af)
    {
        this.Type = ParamType.PAR_SPL;
        this.Class = ParamClass.PC_INTERNAL;
        this.ShortName = "$\\mathit{Lp}$";
        this.LongName = "Sound pressure level";
        this.Unit = "dB";
        this.IsFrequencyIndependent = false;
        this.IsDistanceIndependent = false;
        this.IsDualChannel = false;
        this.IsGroup = false;
        this.IsOctaveOnly = false;
        this.RequiresExpAvg = false;
        this.Decimals = 1;
    }
    #endregion

    #region IParameter methods


    protected override void DoCalculate(List<FilterId> filter, CancellationToken cancelToken, IProgress<int> progress)
    {
        float val;            
        short ch;

        ProgressReporter prog = new ProgressReporter(progress, _channels * filter.Count);
        // Channels run outer and filters inner, so the progress total is _channels times
        // filter.Count.
        for (ch = 0; ch < _channels; ch++)
        {
            foreach (FilterId fId in filter)
            {
                cancelToken.ThrowIfCancellationRequested();
                val = Iso3382.CalcSPL(_af, ch, fId);
                // E.g. -1000.5 becomes NaN while -999 is kept.
                val = val > -1000 ? val : float.NaN;
                this.SetValue(ch, fId, val, !float.IsNaN(val) && !float.IsInfinity(val));
                prog.ReportStep();
            }
        }
    }
    #endregion
}
