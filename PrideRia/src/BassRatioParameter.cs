/*
 * Computes one frequency-independent value per channel from the PAR_RT parameter: the sum of its
 * LP250 Direct and Mixed values divided by the sum of its BP1000 Direct and Mixed values. Progress
 * advances once per channel.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Threading;
using IxvoRix;
using PrideRia.Domain.Parameters;

#endregion

#region Sealed class

sealed internal class BassRatioParameter : Parameter
{
	#region Constructor

	public BassRatioParameter(AudioFile af) : base(af)
	{
		#region ParameterBase members setting

		Type = ParamType.PAR_BR_RT;
		Class = ParamClass.PC_REVERB;
		ShortName = "RevTime raw (ST/LT)";
		LongName = "Revberation Time raw values ratio (ST/LT)";
		Unit = "";
		IsFrequencyIndependent = true;
		IsDistanceIndependent = false;
		IsGroup = false;
		IsDualChannel = false;
		IsOctaveOnly = false;
		RequiresExpAvg = false;
		Decimals = 1;

		#endregion
	}

	#endregion

	#region Protected (virtual) methods
	protected override void DoCalculate(List<FilterId> filters, CancellationToken token, System.IProgress<int> progress)
	{
		Parameter rtLongest = ParameterFactory.Instance().Create(ParamType.PAR_RT, _af);
		var info = new ProgressReporter(progress, _channels);

		for (short channel = 0; channel < _channels; ++channel)
		{
			token.ThrowIfCancellationRequested();
			float val;
			// A zero denominator gives NaN, which is stored flagged invalid.
			if ((rtLongest.GetValue(channel, FilterId.BP1000Direct) +
				rtLongest.GetValue(channel, FilterId.BP1000Mixed))
				== 0.0)
			{
				val = Single.NaN;
			}
			else if (rtLongest.GetValue(channel, FilterId.LP250Direct) == Single.MaxValue ||
					rtLongest.GetValue(channel, FilterId.LP250Mixed) == Single.MaxValue)
			{
				val = Single.MaxValue;
			}
			else
			{
				// For example, LP250 values 1.2 and 1.0 with BP1000 values 1.1 and 1.1 give 2.2 /
				// 2.2 = 1.0.
				val = (float)(
					(rtLongest.GetValue(channel, FilterId.LP250Direct) +
					rtLongest.GetValue(channel, FilterId.LP250Mixed))
					/
					(rtLongest.GetValue(channel, FilterId.BP1000Direct) +
					rtLongest.GetValue(channel, FilterId.BP1000Mixed)));
			}
			// NaN and infinity are flagged invalid. MaxValue is neither, so it is stored flagged
			// valid.
			this.SetValue(channel, FilterId.FrequencyIndependent, val, !(Single.IsNaN(val) || Single.IsInfinity(val)));
			info.ReportStep();
		}
	}
	#endregion
}

#endregion
