/*
 * Computes a user-configured speech transmission index per channel from octave bands 125 Hz to 8
 * kHz. It combines per-band indices from the shared SpeechIndexCache with weighting and redundancy
 * factors read from application settings. ReInitialize loads those factors and flags at
 * construction, and again whenever one of four STI settings changes. Besides the stored value,
 * channelValid keeps a per-channel quality flag that Gradation returns.
 */
using PrideRia;
using PrideRia.Domain.Parameters;
using static PrideRia.Domain.Parameters.SpeechSpectrum;
using System;
using System.Threading;
using System.Threading.Tasks;
using IxvoRix;
using System.Collections.Generic;

internal class SpeechTransmissionIndexParameter : Parameter, IRatingFormatter
{
	protected bool auditoryMasking;
	protected bool hearingThreshold;
	protected bool noNoise;

	protected bool[] channelValid;

	protected float[] weightingFactors;
	protected float[] redundancyFactors;

	protected SpeechType spectrumType;


	public SpeechTransmissionIndexParameter(AudioFile af)
	: base(af)
	{
		Type = ParamType.PAR_STIUSER;

		ShortName = SR.Get(SRID.STINameAlc);
		LongName = SR.Get(SRID.STINameAlcL);

		// Only unitname this time, let GUI do the tagging with color and supershow
		Unit = SR.Get(SRID.unit_STI);

		IsFrequencyIndependent = true;
		IsDistanceIndependent = false;
		IsDualChannel = false;
		IsIrNoise = true;
		IsGroup = false;
		IsOctaveOnly = true;
		RequiresExpAvg = false;
		Decimals = 2;

		channelValid = new bool[_channels];
		ReInitialize();
	}


	internal override void NotifyBaseSettingChanged(string setting)
	{
		// These four settings change the cached factors, so results are cleared and the factors
		// reloaded; the cache check below runs as well and may clear again or pass the setting to
		// the base class.
		if (setting == GlobalSettingName.STIAuditoryMaskingOn
			|| setting == GlobalSettingName.STIWeightingType
			|| setting == GlobalSettingName.STISpectrumType
			|| setting == GlobalSettingName.STIHearingThreshold)
		{
			Clear();
			ReInitialize();
		}

		if (SpeechIndexCache.GetInstance(_af).IsSettingRelevant(setting))
			Clear();
		else
			OnBaseSettingChanged(setting);
	}


	private void ReInitialize()
	{
		weightingFactors = SpeechWeighting.WeightingFactors(PrideRia.App.Settings.Settings.Instance().StiWeighting);
		redundancyFactors = SpeechWeighting.RedundancyFactors(PrideRia.App.Settings.Settings.Instance().StiWeighting);
		auditoryMasking = PrideRia.App.Settings.Settings.Instance().STIAuditoryMasking;
		hearingThreshold = PrideRia.App.Settings.Settings.Instance().STIHearingThreshold;
		spectrumType = PrideRia.App.Settings.Settings.Instance().StiSpectrum;
		noNoise = PrideRia.App.Settings.Settings.Instance().STINoNoise;
	}


	protected override void DoCalculate(System.Collections.Generic.List<FilterId> filtersIn, CancellationToken token, IProgress<int> progress)
	{
		var parINR = ParameterFactory.Instance().Create(ParamType.PAR_INR, _af);
		var cache = SpeechIndexCache.GetInstance(_af);

		// For 3D measurements only channel 0 is calculated, and channel 1 is then stored as an
		// invalid 0.
		if (_af.MeasType == AudioFile.MeasurementType.MT_3D)
			_channels = 1;

		var manager = new ProgressReporter(progress, _channels * 7);

		// Channels run in parallel; cancellation is caught here, so DoCalculate just returns.
		try {
			var options = new ParallelOptions();
			options.CancellationToken = token;
			Parallel.For(0, _channels, options, chnl => {
				float accumulatedSum = 0;
				float accumulatedWeight = 0;
				float prev = 0;

				_valid[chnl, 0] = true;
				channelValid[chnl] = true;

				// Compute the MTF for each octave
				for (FilterId filter = FilterId.Filter8kHz; filter >= FilterId.Filter125Hz; --filter)
				{
					// Are we killed?
					token.ThrowIfCancellationRequested();

					float mtf = cache.ComputeSpeechIndex(
						(short)chnl,
						filter,
						spectrumType,
						auditoryMasking,
						hearingThreshold,
						noNoise);
					// A negative index is replaced by 0.5 so the sum can go on, and the channel is
					// flagged; a PAR_INR magnitude below 15 also flags it but keeps the value.
					if (mtf < 0)
					{
						mtf = 0.5f;
						channelValid[chnl] = false;
					}
					else if (Math.Abs(parINR.GetValue(
						(short)chnl, filter)) < 15)
					{
						channelValid[chnl] = false;
					}

					accumulatedSum += weightingFactors[(int)filter] * mtf;
					accumulatedWeight += weightingFactors[(int)filter];

					// Compensate for redundancy between bands
					if (filter < FilterId.Filter8kHz)
					{
						// The loop runs downward, so prev holds the next higher octave; each band
						// below 8 kHz subtracts its redundancy factor times sqrt(mtf·prev) from
						// the sum and the factor itself from the weight.
						accumulatedSum -=
							redundancyFactors[(int)filter] *
							(float)Math.Sqrt(mtf * prev);
						accumulatedWeight -= redundancyFactors[(int)filter];
					}

					prev = mtf;

					manager.ReportStep();
				}

				// Compute the STI
				accumulatedSum /= accumulatedWeight;

				// The result is the sum divided by the net weight; e.g. all bands at 0.6 give 0.6
				// whatever the factors, since every term scales by 0.6 and sqrt(0.6·0.6) is 0.6.
				SetValue(
					chnl,
					FilterId.filterT,
					accumulatedSum,
					(!float.IsNaN(accumulatedSum) && !float.IsInfinity(accumulatedSum)));

				if (_af.MeasType == AudioFile.MeasurementType.MT_3D)
				{
					SetValue(1, FilterId.filterT, 0, false);
				}
			});
		}
		catch (OperationCanceledException)
		{
		}
	}

	public string Output(float stiUser)
	{
		return SpeechIndexCache.GetRatingText(stiUser);
	}


	public string Interpretation(float stiUser)
	{
		return SpeechIndexCache.GetIndexLabel(stiUser);
	}


	/// <summary>
	/// False when any band of the channel was substituted or had a low PAR_INR magnitude.
	/// </summary>
	public bool Gradation(short chnl)
	{
		return channelValid[chnl];
	}
}
