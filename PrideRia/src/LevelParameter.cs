/*
 * Computes a level value for each channel and filter of an analysed audio file. The constructor
 * fixes the parameter's metadata, and IsParamValid ties validity to the file's level calibration.
 * DoCalculate gets each level from Iso3382, applies the echo or pink correction and stores the
 * value with a validity flag, reporting one progress step per channel and filter pair.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using IxvoRix;
using PrideRia.App.Settings;
using PrideRia.Domain.Parameters;
using PrideRia.Services;


#region Class Declaration
internal sealed class LevelParameter : Parameter {
    #region Construction & Destruction
    /// <summary>
    ///     Standard Constructor
    /// </summary>
    /// <param name="af">
    ///     Optional reference to AudioFile object that prepared the analysis.
    /// </param>
    public LevelParameter(AudioFile af)
        : base(af) {
        Type = ParamType.PAR_LEQ;
        Class = ParamClass.PC_LEVEL;
        ShortName = ResourceStrings.GetString(-782294986);
        LongName = ResourceStrings.GetString(-782294980);
        Unit = ResourceStrings.GetString(-782293304);
        IsFrequencyIndependent = false;
        IsDistanceIndependent = false;
        IsDualChannel = false;
        IsGroup = false;
        IsOctaveOnly = false;
        RequiresExpAvg = true;
        Decimals = 1;
    }
    #endregion Construction & Destruction

    #region Properties
    /// <summary>
    ///     Returns true if the level is calibrated.
    /// </summary>
    public override bool IsParamValid {
        get {
            return _af.IsLevelCalibrated;
        }
    }
    #endregion Properties

    #region Protected Methods
    /// <summary>
    ///     Computes the level for every channel and filter.
    /// </summary>
    protected override void DoCalculate(List<FilterId> filters, CancellationToken token, IProgress<int> progress) {
        float val;

		// The total is one step per channel and filter pair, matching the single ReportStep in the
		// inner loop; e.g. 2 channels and 10 filters give 20 steps.
		ProgressReporter overallProgress = new ProgressReporter(progress, _channels * filters.Count);

		for (short channel = 0; channel < _channels; channel++)
			foreach (FilterId filter in filters) {
				token.ThrowIfCancellationRequested();

				val = Iso3382.CalcSPL(_af, channel, filter);
				// Levels at or below -1000 become NaN; e.g. -1200 becomes NaN while -999 is kept.
				val = val > -1000 ? val : Single.NaN;
				val = (float)ApplyEchoOrPinkCorrection(_af, channel, filter, val);

				// The value is stored either way but is flagged valid only when it is finite after
				// the correction.
				SetValue(channel, filter, val, !Single.IsNaN(val) && !Single.IsInfinity(val));

				overallProgress.ReportStep();
			}
    }
    #endregion Protected Methods
}
#endregion Class Declaration
