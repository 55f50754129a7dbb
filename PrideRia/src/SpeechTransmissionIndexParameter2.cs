/*
 * Computes a speech transmission index per channel from seven octave bands. DoCalculate builds one
 * shared context and runs ComputeChannel for each channel in parallel. Each run turns two
 * modulation-index results per band into a transmission value, combines the bands with band and
 * redundancy weights, and stores the normalised sum. The per-channel channelValid flags are
 * cleared on low INR or unusable bands and are exposed through Gradation, while Output and
 * Interpretation turn a value into text through SpeechIndexCache.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;  // Cancellation
using System.Threading.Tasks; // Cancellation
using System.Collections.Generic;
using IxvoRix;
using PrideRia.Domain.Parameters;
using PrideRia.Domain.Filter;
using PrideRia.Services;

internal sealed class SpeechTransmissionIndexParameter2 : Parameter, IRatingFormatter
{
	/// <summary>
	/// Indexed directly by the FilterId value, so only indices 3..9 carry weight; when all seven
	/// bands run they add up to 1.381.
	/// </summary>
	private readonly float[] bandWeights = new float[10] { 0f, 0f, 0f, 0.085f, 0.127f, 0.23f, 0.233f, 0.309f, 0.224f, 0.173f };

	/// <summary>
	/// Subtracted once per adjacent band pair below SPH11; indices 3..8 add up to 0.381, so a full
	/// run leaves weightSum at 1.381 - 0.381 = 1.0.
	/// </summary>
	private readonly float[] redundancyWeights = new float[9] { 0f, 0f, 0f, 0.085f, 0.078f, 0.065f, 0.011f, 0.047f, 0.095f };

	/// <summary>
	/// Row bandIndex holds the two modulation-frequency indices passed to GetFilterMtf for that
	/// band.
	/// </summary>
	private readonly short[,] modulationIndices = new short[7, 2] { { 4, 11 }, { 2, 9 }, { 0, 7 }, { 5, 12 }, { 3, 10 }, { 1, 8 }, { 6, 13 } };

	protected bool[] channelValid;

	public SpeechTransmissionIndexParameter2(AudioFile af) : base(af)
	{
		base.Type = ParamType.PAR_STIPA;
		base.Class = ParamClass.PC_SPEECH;
		base.ShortName = ResourceStrings.GetString(-782327047);
		base.LongName = ResourceStrings.GetString(-782288914);
		base.Unit = ResourceStrings.GetString(-782293498);
		base.IsFrequencyIndependent = true;
		base.IsDistanceIndependent = false;
		base.IsDualChannel = false;
		base.IsIrNoise = true;
		base.IsGroup = false;
		base.IsOctaveOnly = true;
		base.RequiresExpAvg = false;
		base.Decimals = 2;
		channelValid = new bool[_channels];
	}

	internal override void NotifyBaseSettingChanged(string name)
	{
		// A setting the speech cache depends on discards all stored results; any other setting
		// goes to the base handling.
		if (SpeechIndexCache.GetInstance(_af).IsSettingRelevant(name))
		{
			Clear();
		}
		else
		{
			OnBaseSettingChanged(name);
		}
	}

	protected override void DoCalculate(List<FilterId> dummy, CancellationToken token, IProgress<int> progress)
	{
        ParallelCalcContext context = new ParallelCalcContext();
        context.owner = this;
        context.cancelToken = token;
        context.inrParameter = ParameterFactory.Instance().Create(ParamType.PAR_INR, _af);
        context.speechModel = SpeechIndexCache.GetInstance(_af);
		if (_af.MeasType == AudioFile.MeasurementType.MEAS_IRNOISE)
		{
			// Only channel 0 is calculated for this measurement type, and ComputeChannel then
			// stores channel 1 as an invalid 0.
			_channels = 1;
		}
		context.progressTracker = new ProgressReporter(progress, _channels * 7);
		context.useLevelCorrection = true;
		context.useCompensation = true;
		context.useWeighting = false;
		try
		{
			ParallelOptions parallelOptions = new ParallelOptions();
			parallelOptions.CancellationToken = context.cancelToken;
			Parallel.For(0, _channels, parallelOptions, context.ComputeChannel);
		}
		catch (OperationCanceledException)
		{
		}
	}

	// E-value from reference Modulation Index
	public string Output(float val)
	{
		return SpeechIndexCache.GetRatingText(val);
	}

	// S-value for pda file output
	public string Interpretation(float val)
	{
		return SpeechIndexCache.GetIndexLabel(val);
	}

	// Return ChValid option for Core.
	public bool Gradation(short ch)
	{
		// Reports the INR and band-coverage flag, not whether a value was stored.
		return channelValid[ch];
	}

	// Holds the state for the per-channel calculation.
	private sealed class ParallelCalcContext
	{
		public SpeechTransmissionIndexParameter2 owner;
		public CancellationToken cancelToken;
		public SpeechIndexCache speechModel;
		public bool useLevelCorrection;
		public bool useCompensation;
		public bool useWeighting;
		public Parameter inrParameter;
		public ProgressReporter progressTracker;

		// Calculates the index of one channel.
		internal void ComputeChannel(int ch)
		{
            FilterId flt;
            float weightedSum = 0f;
			float weightSum = 0f;
			float previousZeta = 0f;              // previous zeta (used for covariance)
			owner._valid[ch, 0] = true;
			owner.channelValid[ch] = true;
			// Loop through filters, from high to low
			for (flt = FilterId.SPH11; flt >= FilterId.SPH8; flt--)
			{
				cancelToken.ThrowIfCancellationRequested();
				// SPH8..SPH11 (125 Hz..8 kHz) map to rows 0..6 of the modulation table, two modulation frequencies
				// per band.
				int bandIndex = (int)(flt - 3);
				float zeta = 0f;
                short count = 0;
				for (short k = 0; k < 2; k = (short)(k + 1))
				{
					// Bands centred above 0.35 of the sample rate are skipped; for example, 8000
					// Hz at a 16000 Hz rate gives 0.5. The test does not depend on k, so count
					// ends at either 0 or 2.
					if (FilterSupport.Fc(flt) / owner._af.SampleRate <= 0.35)
					{
						float mtf = speechModel.GetFilterMtf((short)ch, flt, owner.modulationIndices[bandIndex, (int)k]);
                        // Calculate the modulation index
                        float index = speechModel.ComputeFilterIndex(mtf, (short)ch, flt, SpeechSpectrum.SpeechType.Male2020, useLevelCorrection, useCompensation, useWeighting);
						// Verify the S/N
						if (Math.Abs(inrParameter.GetValue((short)ch, flt)) < 15.0)
						{
							// An INR magnitude under 15 only flags the channel; the index still
							// goes into zeta.
							owner.channelValid[ch] = false;
						}
						zeta += index;
						count = (short)(count + 1);
					}
				}
				if (count > 0)
				{
					// Maps the mean index from -15..15 onto 0..1; a mean of 3 gives (3 + 15) / 30
					// = 0.6.
					zeta = (zeta / count + 15f) / 30f;
				}
				else
				{
					// No usable modulation frequency found.
					zeta = 0.5f;
					// A neutral 0.5 keeps the weighted sum defined, but the channel is flagged as
					// not valid.
					owner.channelValid[ch] = false;
				}
				// Calculate e value
				weightedSum += owner.bandWeights[(int)flt] * zeta;
				weightSum += owner.bandWeights[(int)flt];
                // Apply the covariance
                if (flt < FilterId.SPH11)
				{
					// previousZeta belongs to the next higher band because the loop runs downward;
					// SPH11 has no band above it and is skipped.
					weightedSum = (float)((double)weightedSum - (double)owner.redundancyWeights[(int)flt] * Math.Sqrt(zeta * previousZeta));
					weightSum -= owner.redundancyWeights[(int)flt];
				}
				// save the actual zeta
				previousZeta = zeta;
				// Operation done, next filterband
				progressTracker.ReportStep();
			}
			// due to valid result for far distance, the span could be totally zero
			if (weightSum > 0f)
			{
                // Apply the sum weight
                weightedSum /= weightSum;
			}
			else
			{
				weightedSum = float.NaN;
			}

			// The validity passed to SetValue rejects NaN and infinity, while channelValid is kept
			// separately for Gradation.
			owner.SetValue(ch, FilterId.LIN, weightedSum, !float.IsNaN(weightedSum) && !float.IsInfinity(weightedSum));
			if (owner._af.MeasType == AudioFile.MeasurementType.MEAS_IRNOISE)
			{
				owner.SetValue(1, FilterId.LIN, 0.0, valid: false);
			}
		}
	}
}
