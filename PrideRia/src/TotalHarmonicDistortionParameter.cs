/*
 * Fills one THD value per channel at FilterId.LIN by calling CrestFactorMeter.THD in sequence,
 * checking cancellation before each channel and reporting one progress step after it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;  // Cancellation
using System.Threading.Tasks; // Cancellation
using IxvoRix;
using PrideRia.Domain.Filter;
using PrideRia.Domain.Parameters;

internal sealed class TotalHarmonicDistortionParameter : Parameter
{
	public TotalHarmonicDistortionParameter(AudioFile af) : base(af)
	{
		base.Type = ParamType.PAR_THD;
		base.Class = ParamClass.PC_ELA;
		base.ShortName = ResourceStrings.GetString(-782289866);
		base.LongName = ResourceStrings.GetString(-782289860);
		base.Unit = ResourceStrings.GetString(-782293304);
		base.IsFrequencyIndependent = true;
		base.IsDistanceIndependent = false;
		base.IsDualChannel = false;
		base.IsGroup = false;
		base.IsOctaveOnly = false;
		base.RequiresExpAvg = false;
		base.Decimals = 1;
	}

	protected override void DoCalculate(List<FilterId> dummy, CancellationToken token, IProgress<int> progress)
	{
		ProgressReporter progressReporter = new ProgressReporter(progress, _channels);
        for (short ch = 0; ch < _channels; ch++)
		{
			// Cancellation throws out of the loop, leaving the values of earlier channels stored.
			token.ThrowIfCancellationRequested();
            double thd = CrestFactorMeter.THD(_af, ch);
			// Results of -1000 or lower become NaN, so SetValue marks them invalid, as it does
			// infinite results.
			thd = ((thd > -1000.0) ? thd : double.NaN);
			SetValue(ch, FilterId.LIN, thd, !double.IsNaN(thd) && !double.IsInfinity(thd));
			progressReporter.ReportStep();
		}
	}
}
