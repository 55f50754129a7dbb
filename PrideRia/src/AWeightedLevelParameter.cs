/*
 * Computes one broadband A-weighted level per channel from the per-band levels of a PAR_LEQ
 * parameter. Each third-octave band value gets its A-weighting offset, is turned into energy, and
 * is summed, and the total is converted back to decibels. The result is stored under
 * FilterId.TDAR. The parameter applies only to CTR_BIPHONAL calibration.
 */
using IxvoRix;
using PrideRia.Domain.Filter;
using PrideRia.Domain.Parameters;
using System;
using System.Collections.Generic;
using System.Threading;

internal sealed class AWeightedLevelParameter : Parameter
{
	public override bool IsParamValid
	{
		get
		{
			return this._af.CalType == AudioFile.CalibrationType.CTR_BIPHONAL;
		}
	}

	public AWeightedLevelParameter(AudioFile af) : base(af)
	{
		this.Type = ParamType.PAR_LAEQ;
		this.Class = ParamClass.PC_LEVEL;
		this.ShortName = ResourceStrings.GetString(-782294885);
		this.LongName = ResourceStrings.GetString(-782294866);
		this.Unit = ResourceStrings.GetString(-782293304);
		this.IsFrequencyIndependent = true;
		this.IsDistanceIndependent = false;
		this.IsDualChannel = false;
		this.IsGroup = false;
		this.IsOctaveOnly = false;
		this.RequiresExpAvg = true;
		this.Decimals = 1;
	}

	protected override void DoCalculate(List<FilterId> flist, CancellationToken token, IProgress<int> prog)
	{
		Parameter parameter = ParameterFactory.Instance().Create(ParamType.PAR_LEQ, this._af);
		// The progress total allows 30 steps per channel, and one step is reported per band.
		ProgressReporter counter = new ProgressReporter(prog, (int)this._channels * 30);
		for (short channel = 0; channel < this._channels; channel += 1)
		{
			double energySum = 0.0;
			// The top band depends on the sample rate, so lower rates sum fewer bands.
			FilterId maxBand = FilterSupport.GetMaxBand(this._af.SampleRate, BandWidthType.ThirdOctave);
			for (FilterId filterId = FilterId.ThirdOctavRef; filterId <= maxBand; filterId += 1)
			{
				token.ThrowIfCancellationRequested();
				// Weighted levels add as energies. For example, two bands at 60 dB after weighting
				// each give 10^6, which sums to 2e6 and becomes about 63.0 dB.
				energySum += Math.Pow(10.0, (parameter.GetValue(channel, filterId) + Weights.AWeighting(filterId)) / 10.0);
				counter.ReportStep();
			}
			float value;
			// A NaN sum fails this test and becomes NaN. A zero sum, when no bands were iterated,
			// gives negative infinity from Log10.
			if (energySum > -3.4028234663852886E+38)
			{
				value = (float)(10.0 * Math.Log10(energySum));
			}
			else
			{
				value = float.NaN;
			}
			// NaN and infinite levels are still written, but they are flagged as invalid.
			this.SetValue(channel, FilterId.TDAR, value, !float.IsNaN(value) && !float.IsInfinity(value));
		}
	}
}
