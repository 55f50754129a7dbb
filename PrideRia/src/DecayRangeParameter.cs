/*
 * Fills one value per channel and filter from ReverbTimeCache.GetXY for the file. The short and
 * long names are built from the TxyStart and TxyEnd settings.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Threading;
using PrideRia.Domain.Parameters;
using PrideRia.App.Settings;
using IxvoRix;

#endregion

#region Sealed class

sealed internal class DecayRangeParameter : Parameter
{
	#region Constructor

	public DecayRangeParameter(AudioFile af) : base(af)
	{
		#region ParameterBase members setting

		this.Type = ParamType.PAR_TXY;
		this.Class = ParamClass.PC_REVERB;
		// The names are fixed at construction, so changing the settings later does not rename an
		// existing instance.
		this.ShortName = "T" + PrideRia.App.Settings.Settings.Instance().TxyStart.ToString() + "/T" +
			PrideRia.App.Settings.Settings.Instance().TxyEnd.ToString() + " (CC)";
		this.LongName = "Reverberation Time T" + PrideRia.App.Settings.Settings.Instance().TxyStart.ToString() + "/T" +
			PrideRia.App.Settings.Settings.Instance().TxyEnd.ToString() + " ratio (Cross Correlation)";
		this.Unit = "";
		this.IsFrequencyIndependent = false;
		this.IsDistanceIndependent = false;
		this.IsDualChannel = false;
		this.IsGroup = false;
		this.IsOctaveOnly = false;
		this.RequiresExpAvg = false;
		this.Decimals = 3;

		#endregion
	}

	#endregion

	#region Protected (virtual) methods
	protected override void DoCalculate(List<FilterId> filters, CancellationToken token, System.IProgress<int> progress)
	{
		ReverbTimeCache tr = ReverbTimeCache.GetForFile(_af);

		// The progress total is channels times filters, with one step per pair. For example, 2
		// channels and 10 filters give 20 steps.
		var info = new ProgressReporter(progress, _channels * filters.Count);

		for (short channel = 0; channel < _channels; ++channel)
		{
			foreach(var filter in filters)
			{
				// Cancellation is checked before every channel and filter pair.
				token.ThrowIfCancellationRequested();
				float res = tr.GetXY(channel, filter);
				// NaN or infinite results are still stored, but flagged invalid.
				this.SetValue(channel, filter, res, !(Single.IsNaN(res) || Single.IsInfinity(res)));
				info.ReportStep();
			}
		}
	}
	#endregion
}

#endregion
