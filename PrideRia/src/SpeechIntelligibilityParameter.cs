/*
 * Computes a speech intelligibility index for each channel as a weighted sum over frequency bands.
 * For each band, speech and noise levels from SpeechIndexCache become a distortion factor and an
 * audibility factor, each clipped to 0–1. Their product is weighted by the band's importance.
 * Reference levels and importances each come from two tables, one with six octave entries and one
 * with eighteen critical-band entries, chosen by the band's FilterId range. Settings that affect
 * the cache clear stored results.
 */
using IxvoRix;
using PrideRia.Domain.Parameters;
using System;

internal sealed class SpeechIntelligibilityParameter : Parameter
{
	/// <summary>
	/// Indexed by band minus FI_SPEECHSPECTRUM100, so its six entries follow that enum range in
	/// order.
	/// </summary>
	private static float[] octaveReferenceLevels = new float[]
	{
		-3.9f,
		-9.7f,
		-12.5f,
		-17.7f,
		-25.9f,
		-7.1f
	};
	/// <summary>
	/// Indexed by band minus FI_SII_EXP1, with one entry for each band through FI_SII_EXP18.
	/// </summary>
	private static float[] criticalBandReferenceLevels = new float[]
	{
		0.6f,
		-1.7f,
		-3.9f,
		-6.1f,
		-8.2f,
		-9.7f,
		-10.8f,
		-11.9f,
		-12.5f,
		-13.5f,
		-15.4f,
		-17.7f,
		-21.2f,
		-24.2f,
		-25.9f,
		-23.6f,
		-15.8f,
		-7.1f
	};
	/// <summary>
	/// Same indexing and order as octaveReferenceLevels.
	/// </summary>
	private static float[] octaveImportance = new float[]
	{
		0.0617f,
		0.1671f,
		0.2373f,
		0.2648f,
		0.2142f,
		0.0549f
	};
	/// <summary>
	/// Same indexing and order as criticalBandReferenceLevels.
	/// </summary>
	private static float[] criticalBandImportance = new float[]
	{
		0.0083f,
		0.0095f,
		0.015f,
		0.0289f,
		0.044f,
		0.0578f,
		0.0653f,
		0.0711f,
		0.0818f,
		0.0844f,
		0.0882f,
		0.0898f,
		0.0868f,
		0.0844f,
		0.0771f,
		0.0527f,
		0.0364f,
		0.0185f
	};

	public SpeechIntelligibilityParameter(AudioFile audioFile) : base(audioFile)
	{
		this.Type = ParamType.PAR_SII;
		this.Class = ParamClass.PC_SPEECH;
		this.ShortName = "SII(standard)";
		this.LongName = "SII(standard, 3dB/octave)";
		this.Unit = "";
		this.IsFrequencyIndependent = true;
		this.IsDistanceIndependent = false;
		this.IsDualChannel = false;
		this.IsIrNoise = true;
		this.IsGroup = false;
		this.IsOctaveOnly = false;
		this.RequiresExpAvg = false;
		this.Decimals = 2;
	}

	internal override void NotifyBaseSettingChanged(string keyName)
	{
		// The repetitions setting clears values even if the cache does not treat it as relevant; a
		// relevant setting clears them and skips the base handling.
		if (keyName == "RuntimeCalibrationSessionRepetitions")
		{
			this.Clear();
		}
		if (SpeechIndexCache.GetInstance(this._af).IsSettingRelevant(keyName))
		{
			this.Clear();
			return;
		}
		base.OnBaseSettingChanged(keyName);
	}

	protected override void DoCalculate(System.Collections.Generic.List<FilterId> filterIds, System.Threading.CancellationToken ct, System.IProgress<int> progress)
	{
		SpeechIndexCache speechIndex = SpeechIndexCache.GetInstance(this._af);
		SpeechSpectrum.SpeechType speechType = PrideRia.App.Settings.Settings.Instance().SiiSpectrum;
		if (this._af.MeasType == AudioFile.MeasurementType.IMT_DUAL)
		{
			this._channels = 1;
		}
		// The progress total counts six steps per channel, while the band loop reports one step
		// per band.
		ProgressReporter progressReporter = new ProgressReporter(progress, this._channels * 6);
		try
		{
			System.Threading.Tasks.ParallelOptions parallelOptions = new System.Threading.Tasks.ParallelOptions();
			parallelOptions.CancellationToken = ct;
			System.Threading.Tasks.Parallel.For(0, this._channels, parallelOptions, delegate(int ch)
			{
				double sii = 0.0;
				for (FilterId band = FilterId.FI_BAND_MIN1; band <= FilterId.FI_BAND_MAX; band += 1)
				{
					ct.ThrowIfCancellationRequested();
					Tuple<double, double, double> levels = speechIndex.GetSpeechLevels((short)ch, band, speechType);
					double speechLevel = levels.Item1;
					double noiseLevel = levels.Item2;
					double referenceLevel = this.GetReferenceLevel(band);
					double disturbance = Math.Max(noiseLevel, referenceLevel);
					// Distortion falls linearly once speech exceeds the normal level for the band
					// by more than 10 dB: 50 dB above it gives 1 − 40/160 = 0.75. Clipping keeps
					// the result within 0–1.
					double distortion = 1.0 - (speechLevel - SpeechSpectrum.SpeechLevel(SpeechSpectrum.SpeechType.ANSINormal, band) - 10.0) / 160.0;
					distortion = PrideRia.Services.Extensions.Clip(distortion, 0.0, 1.0);
					// Speech from 15 dB below to 15 dB above the disturbance maps onto 0–1; 6 dB
					// above gives 21/30 = 0.7.
					double audibility = (speechLevel - disturbance + 15.0) / 30.0;
					audibility = PrideRia.Services.Extensions.Clip(audibility, 0.0, 1.0);
					double contribution = distortion * audibility;
					sii += contribution * this.GetBandImportance(band);
					progressReporter.ReportStep();
				}
				// A NaN or infinite sum is stored but flagged invalid.
				this.SetValue(ch, FilterId.FI_BROADBAND, sii, !double.IsNaN(sii) && !double.IsInfinity(sii));
				if (this._af.MeasType == AudioFile.MeasurementType.IMT_DUAL)
				{
					this.SetValue(1, FilterId.FI_BROADBAND, 0.0, false);
				}
			});
		}
		catch (System.OperationCanceledException)
		{
		}
	}

	/// <summary>
	/// Octave bands FI_SPEECHSPECTRUM100..400 use the octave table and FI_SII_EXP1..18 use the
	/// critical-band table; any other band throws ArgumentOutOfRangeException, and
	/// GetBandImportance behaves the same way.
	/// </summary>
	private float GetReferenceLevel(FilterId band)
	{
		if (band >= FilterId.FI_SPEECHSPECTRUM100 && band <= FilterId.FI_SPEECHSPECTRUM400)
		{
			return octaveReferenceLevels[(int)band - (int)FilterId.FI_SPEECHSPECTRUM100];
		}
		if (band >= FilterId.FI_SII_EXP1 && band <= FilterId.FI_SII_EXP18)
		{
			return criticalBandReferenceLevels[(int)band - (int)FilterId.FI_SII_EXP1];
		}
		throw new ArgumentOutOfRangeException();
	}

	private float GetBandImportance(FilterId band)
	{
		if (band >= FilterId.FI_SPEECHSPECTRUM100 && band <= FilterId.FI_SPEECHSPECTRUM400)
		{
			return octaveImportance[(int)band - (int)FilterId.FI_SPEECHSPECTRUM100];
		}
		if (band >= FilterId.FI_SII_EXP1 && band <= FilterId.FI_SII_EXP18)
		{
			return criticalBandImportance[(int)band - (int)FilterId.FI_SII_EXP1];
		}
		throw new ArgumentOutOfRangeException();
	}
}
