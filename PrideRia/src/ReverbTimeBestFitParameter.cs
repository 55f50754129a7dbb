/*
 * For every channel and filter, stores the smallest of the T10, T20 and T30 cross-correlation
 * times. Each is paired with its plain T10, T20 or T30 value, and that plain value decides whether
 * the result is valid. When the plain value is not positive, the code falls back to the Tx pair,
 * then to the EDT pair, taking whichever plain value is positive first.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Threading;
using PrideRia.Domain.Parameters;
using IxvoRix;

#endregion

#region Sealed class

sealed internal class ReverbTimeBestFitParameter : Parameter
{
	#region Constructor

	public ReverbTimeBestFitParameter(AudioFile af) : base(af)
	{
		#region ParameterBase members setting

		Type = ParamType.PAR_RT_CC;
		Class = ParamClass.PC_REVERB;
		ShortName = "T20 CC";
		LongName = "Reverberation Time (Cross Correlation)";
		Unit = "";
		IsFrequencyIndependent = false;
		IsDistanceIndependent = false;
		IsDualChannel = false;
		IsGroup = false;
		IsOctaveOnly = false;
		RequiresExpAvg = false;
		Decimals = 2;

		#endregion
	}

	#endregion

	#region Protected (virtual) methods
	protected override void DoCalculate(List<FilterId> filters, CancellationToken token, System.IProgress<int> progress)
	{
		double rtRes;
		double edtRes;

        // Ten parameter objects are obtained from the factory on each call, one plain and one
        // cross-correlation version of each time measure.
        var t10 = ParameterFactory.Instance().Create(ParamType.PAR_T10, _af);
        var t20 = ParameterFactory.Instance().Create(ParamType.PAR_T20, _af);
        var t30 = ParameterFactory.Instance().Create(ParamType.PAR_T30, _af);
        var edt = ParameterFactory.Instance().Create(ParamType.PAR_EDT, _af);
		var tx = ParameterFactory.Instance().Create(ParamType.PAR_TX, _af);

        var t10Cc = ParameterFactory.Instance().Create(ParamType.PAR_T10_CC, _af);
        var t20Cc = ParameterFactory.Instance().Create(ParamType.PAR_T20_CC, _af);
        var t30Cc = ParameterFactory.Instance().Create(ParamType.PAR_T30_CC, _af);
        var edtCc = ParameterFactory.Instance().Create(ParamType.PAR_EDT_CC, _af);
		var txCc  = ParameterFactory.Instance().Create(ParamType.PAR_TX_CC, _af);

        var info = new ProgressReporter(progress, _channels * filters.Count);

        for (short channel = 0; channel < _channels; ++channel)
        {
            foreach(var filter in filters)
		    {
			    token.ThrowIfCancellationRequested();
			    // A tie between T10 CC and T20 CC goes to T20. For example, T10 CC 1.4, T20 CC 1.2
			    // and T30 CC 1.3 select T20 CC at 1.2, paired with plain T20.
			    if (t10Cc.GetValue(channel, filter) < t20Cc.GetValue(channel, filter))
			    {
				    rtRes = t10Cc.GetValue(channel, filter);
				    edtRes = t10.GetValue(channel, filter);
			    }
			    else
			    {
				    rtRes = t20Cc.GetValue(channel, filter);
				    edtRes = t20.GetValue(channel, filter);
			    }
			    // T30 CC replaces the current choice only when it is strictly smaller.
			    if (t30Cc.GetValue(channel, filter) < rtRes)
				{
					rtRes = t30Cc.GetValue(channel, filter);
					edtRes = t30.GetValue(channel, filter);
			    }
			    // The Tx fallback is taken only when its plain value is positive. Otherwise EDT is
			    // tried under the same rule.
			    if (edtRes <= 0 && tx.GetValue(channel, filter) > 0)
			    {
				    // use Tx if T10, T20 and T30 fail
				    edtRes = tx.GetValue(channel, filter);
				    rtRes  = txCc.GetValue(channel, filter);
			    }
			    else if (edtRes <= 0 && edt.GetValue(channel, filter) > 0)
			    {
				    // use EDT if T10, T20, T30 and Tx fail
				    edtRes = edt.GetValue(channel, filter);
				    rtRes  = edtCc.GetValue(channel, filter);
			    }
			    // Validity comes from the plain companion value, not the stored CC value. If every
			    // fallback fails, the smallest CC value is still stored but flagged invalid.
			    this.SetValue(channel, filter, rtRes, edtRes > 0);
			    info.ReportStep();
			}
		}
	}
	#endregion
}

#endregion
