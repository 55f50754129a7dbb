/*
 * Computes a C-weighted equivalent level per channel by adding, as powers, the third-octave values
 * of the factory-created Leq parameter, each corrected by its C-weighting.
 */
using System.Collections.Generic;

using PrideRia;
using PrideRia.Domain.Filter;
using PrideRia.Domain.Parameters;

using IxvoRix;
using System.Threading;
using System;

sealed class LceqParameter : PrideRia.Domain.Parameters.Parameter
{
	public LceqParameter(AudioFile af)
		: base(af)
	{
		Type			= ParamType.PAR_LCEQ;
		Class			= ParamClass.PC_LEVEL;

		ShortName		= SR.Get(SRID.ParamName_LCeq);
		LongName		= SR.Get(SRID.ParamName_LCeqL);
		Unit			= SR.Get(SRID.unit_dB);

		IsFrequencyIndependent	= true;
		IsDistanceIndependent	= false;
		IsDualChannel			= false;
		IsGroup					= false;
		IsOctaveOnly			= false;
		RequiresExpAvg			= true;
		Decimals				= 1;
	}



	/// <summary>
	/// Absolute levels need a reference calibration, so the parameter is valid only for CT_REF
	/// files.
	/// </summary>
	public override bool IsParamValid
	{
		get { return (_af.CalType == AudioFile.CalibrationType.CT_REF); }
	}


	protected override void DoCalculate(List<FilterId> filtersIn, CancellationToken token, IProgress<int> progress)
	{
		var leq = ParameterFactory.Instance().Create(
						ParamType.PAR_LEQ,
						_af);

		var mgr = new ProgressReporter(progress, _channels * 30);

		for (short chnl = 0; chnl < _channels; ++chnl)
		{
			double sum = 0;

			// The upper third-octave band is taken from the file's sample rate.
			FilterId maxBand = FilterSupport.GetMaxBand(_af.SampleRate, BandWidthType.ThirdOctave);

			// Relies on FilterId values being consecutive from 25 Hz (the weighting table's first band) up to maxBand.
			for (FilterId filter = FilterId.Filter12_5Hz; filter <= maxBand; ++filter)
			{
				// are we killed
				token.ThrowIfCancellationRequested();

				double value = leq.GetValue(chnl, filter) + Weights.CWeighting(filter);
				// Each weighted level L contributes 10^(L/10); e.g. two bands at 60 dB give
				// 2·10^6, and 10·log10 of that is about 63.0 dB.
				sum += Math.Pow(10, value/10);

				mgr.ReportStep();
			}

			float result;
			if (sum > float.MinValue)
				result = (float)(10 * Math.Log10(sum));
			else
				result = float.NaN;

			// Non-finite results are stored but marked invalid.
			SetValue(
				chnl,
				FilterId.filterT,
				result,
				(!float.IsNaN(result) && !float.IsInfinity(result)));
		}
	}
}
