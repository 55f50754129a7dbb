/*
 * Computes speech intelligibility figures for an audio file from modulation transfer values per
 * channel and octave band. One instance exists per AudioFile, kept in a shared dictionary under a
 * lock. The file's Change event drops the cached MTF values, and its Exit event takes the instance
 * out of the dictionary. ComputeSpeechIndex averages band indices from ComputeFilterIndex. That
 * method corrects each MTF for signal-to-noise, masking from the lower band and a hearing
 * threshold, using levels from GetSpeechLevels. When the license check fails, band requests are
 * redirected to the 2000 Hz band.
 */
#define TRACE
using System;
using System.Collections.Generic;

internal sealed class SpeechIndexCache
{
	private IxvoRix.AudioFile audioFile;
	/// <summary>
	/// Together with lastCheckTime, lets a positive license check be reused for an interval.
	/// </summary>
	private bool lastCheckResult = false;
	/// <summary>
	/// Sized for 2 channels, 10 filter ids and 20 modulation indices; a higher channel or filter
	/// value throws IndexOutOfRangeException.
	/// </summary>
	private float[,,] mtfValues = new float[2, 10, 20];
	private bool[,] mtfComputed = new bool[2, 10];
	private DateTime lastCheckTime = new DateTime(0L);
	private static Dictionary<IxvoRix.AudioFile, SpeechIndexCache> instances = new Dictionary<IxvoRix.AudioFile, SpeechIndexCache>();
	private SpeechIndexCache(IxvoRix.AudioFile file)
	{
		audioFile = file;
		audioFile.Exit += new EventHandler(OnAudioFileExit);
		audioFile.Change += delegate
		{
			ResetCache();
		};
		ResetCache();
	}
	/// <summary>
	/// Lookup and creation both run under the lock, so concurrent callers for the same file get the
	/// same instance.
	/// </summary>
	internal static SpeechIndexCache GetInstance(IxvoRix.AudioFile file)
	{
		SpeechIndexCache result;
		lock (instances)
		{
			if (instances.ContainsKey(file))
			{
				result = instances[file];
			}
			else
			{
				SpeechIndexCache cache = new SpeechIndexCache(file);
				instances.Add(file, cache);
				result = cache;
			}
		}
		return result;
	}
	private void OnAudioFileExit(object sender, EventArgs e)
	{
		lock (instances)
		{
			if (instances.ContainsKey(audioFile))
			{
				instances.Remove(audioFile);
			}
		}
	}
	internal void ResetCache()
	{
		// Clears only the flags; the old values stay in mtfValues until the next compute
		// overwrites them.
		for (short channel = 0; channel < audioFile.Channels; channel += 1)
		{
			for (IxvoRix.FilterId filterId = IxvoRix.FilterId._125_Hz; filterId <= IxvoRix.FilterId._8000_Hz; filterId += 1)
			{
				mtfComputed[channel, (int)filterId] = false;
			}
		}
	}
	/// <summary>
	/// Computes all 20 modulation values for a channel and band on first request and serves later
	/// requests from mtfValues. On any exception it calls the handler and returns 0.
	/// </summary>
	internal float GetFilterMtf(short channel, IxvoRix.FilterId filterId, short modulationIndex)
	{
		float result = 0f;
		try
		{
			if (!IsLicenseValid(100))
			{
				filterId = IxvoRix.FilterId._2000_Hz;
			}
			if (!mtfComputed[channel, (int)filterId])
			{
				float[] values = new float[20];
				IxvoRix.IEC60268.CalcMTF(audioFile, channel, filterId, 0, values);
				for (short index = 0; index < 20; index += 1)
				{
					mtfValues[channel, (int)filterId, (int)index] = values[(int)index];
				}
				mtfComputed[channel, (int)filterId] = true;
			}
			result = mtfValues[channel, (int)filterId, (int)modulationIndex];
		}
		catch (Exception ex)
		{
			PrideRia.Services.ExceptionHandler.HandleException(ex);
		}
		return result;
	}
	internal float ComputeSpeechIndex(short channel, IxvoRix.FilterId filterId, PrideRia.Domain.Parameters.SpeechSpectrum.SpeechType speechType, bool useMasking, bool useThreshold, bool useFixedSnr)
	{
		float result = -1f;
		try
		{
			if (!IsLicenseValid(100))
			{
				filterId = IxvoRix.FilterId._2000_Hz;
			}
			if (filterId >= IxvoRix.FilterId._125_Hz && filterId <= IxvoRix.FilterId._8000_Hz)
			{
				result = 0f;
				int count = 0;
				// Uses modulation indices 0 to 13, that is 14 of the 20 cached values.
				for (short modulationIndex = 0; modulationIndex <= 13; modulationIndex += 1)
				{
					// The band test does not depend on modulationIndex, so a band adds either all
					// 14 values or none.
					if (PrideRia.Domain.Filter.FilterSupport.Fc(filterId) / audioFile.SampleRate <= 0.35)
					{
						float mtf = GetFilterMtf(channel, filterId, modulationIndex);
						float index = ComputeFilterIndex(mtf, channel, filterId, speechType, useMasking, useThreshold, useFixedSnr);
						result += index;
						count += 1;
					}
				}
				if (count > 0)
				{
					// Maps the mean band index from [-15, 15] to [0, 1]: a mean of 3 gives (3 +
					// 15) / 30 = 0.6. The result stays -1 when the band is out of range or
					// skipped.
					result = (result / (float)count + 15f) / 30f;
				}
				else
				{
					result = -1f;
				}
			}
		}
		catch (Exception ex)
		{
			PrideRia.Services.ExceptionHandler.HandleException(ex);
		}
		return result;
	}
	public double ComputeLevelFromIndex(double index)
	{
		// Example: index 0.5 gives 170.5405 * e^-2.7095, about 11.35; any index below about 0.0985
		// hits the cap of 100.
		double level = 170.5405 * Math.Exp(-5.419 * index);
		if (level > 100.0)
		{
			level = 100.0;
		}
		return level;
	}
	internal float ComputeFilterIndex(double mtf, short channel, IxvoRix.FilterId filterId, PrideRia.Domain.Parameters.SpeechSpectrum.SpeechType speechType, bool useMasking, bool useThreshold, bool useFixedSnr)
	{
		double index = 0.0;
		try
		{
			Tuple<double, double, double> levels = GetSpeechLevels(channel, filterId, speechType);
			double signal = levels.Item1;
			double noise = levels.Item2;
			double total = levels.Item3;
			// A stored value at or below -1000 counts as not set.
			bool hasSpeechLevels = audioFile.get_SpeechSignal(channel, filterId) > -1000f || audioFile.get_SpeechNoise(channel, filterId) > -1000f;
			bool isSpeechCalibrated = audioFile.CalType == IxvoRix.AudioFile.CalibrationType.SPEECH;
			// Without stored speech levels or speech calibration, masking and threshold are turned
			// off and the SNR correction is skipped.
			if (hasSpeechLevels || isSpeechCalibrated)
			{
				mtf = ApplySnrCorrection(mtf, channel, filterId, useFixedSnr ? 30.0 : (signal - noise));
			}
			else
			{
				useMasking = false;
				useThreshold = false;
			}
			if (useMasking || useThreshold)
			{
				double masking = 0.0;
				double intensity = Math.Pow(10.0, total / 10.0);
				double threshold;
				// Masking comes from the next lower band, so the 125 Hz band never gets it, and
				// the 250 Hz band skips it for female speech.
				if (useMasking && filterId > IxvoRix.FilterId._125_Hz && (filterId != IxvoRix.FilterId._250_Hz || speechType != PrideRia.Domain.Parameters.SpeechSpectrum.SpeechType.Female))
				{
					double lowerLevel = GetSpeechLevels(channel, filterId - 1, speechType).Item3;
					masking = ComputeMaskingIntensity(channel, filterId, lowerLevel);
				}
				threshold = (useThreshold ? ComputeThresholdIntensity(filterId) : 0.0);
				// Scales MTF by the band's intensity over intensity plus masking plus threshold;
				// with both zero the MTF is unchanged.
				mtf *= intensity / (intensity + masking + threshold);
			}
			if (double.IsNaN(mtf) || double.IsNaN(signal) || double.IsNaN(noise))
			{
				mtf = 0.0;
			}
			else
			{
				mtf = PrideRia.Services.Extensions.Clip(mtf, 0.0, 1.0);
			}
			try
			{
				// Turns MTF into an apparent SNR in dB: 0.5 gives 0 and 0.9 gives about 9.54. An
				// MTF of 1 or 0 gives an infinite ratio or log of zero, which then goes to Clip as
				// an infinity.
				double ratio = mtf / (1.0 - mtf);
				try
				{
					index = 10.0 * Math.Log10(ratio);
					index = PrideRia.Services.Extensions.Clip(index, -15.0, 15.0);
				}
				catch
				{
					index = -15.0;
				}
			}
			catch
			{
				index = 15.0;
			}
		}
		catch (Exception ex)
		{
			PrideRia.Services.ExceptionHandler.HandleException(ex);
		}
		return (float)index;
	}
	/// <summary>
	/// Returns signal, noise and total band levels in that order. Speech-calibrated files derive
	/// them from the LEQ and SNR parameters, then adjust signal for an echo stimulus, for full
	/// level and system calibration, or for the speech-type spectrum difference. Levels stored on
	/// the file then override signal or noise. total is recombined with EnergyAdd after each
	/// change.
	/// </summary>
	internal Tuple<double, double, double> GetSpeechLevels(short channel, IxvoRix.FilterId filterId, PrideRia.Domain.Parameters.SpeechSpectrum.SpeechType speechType)
	{
		double signal = 0.0;
		double noise = 0.0;
		double total = 0.0;
		PrideRia.Domain.Parameters.Parameter snrParameter = PrideRia.Domain.Parameters.ParameterFactory.Instance().Create(PrideRia.Domain.Parameters.ParamType.PAR_SNR, audioFile);
		if (audioFile.CalType == IxvoRix.AudioFile.CalibrationType.SPEECH)
		{
			PrideRia.Domain.Parameters.Parameter leqParameter = PrideRia.Domain.Parameters.ParameterFactory.Instance().Create(PrideRia.Domain.Parameters.ParamType.PAR_LEQ, audioFile);
			PrideRia.Domain.Parameters.Parameter tailParameter = PrideRia.Domain.Parameters.ParameterFactory.Instance().Create(PrideRia.Domain.Parameters.ParamType.PAR_IRNTAIL, audioFile);
			if (audioFile.MeasType == IxvoRix.AudioFile.MeasurementType.MONAURAL)
			{
				total = leqParameter.GetValue(0, filterId);
				noise = tailParameter.GetValue(0, filterId);
				// In monaural mode signal is the energy difference of channel 0 LEQ and tail, and
				// noise is then replaced by channel 1 LEQ.
				signal = PrideRia.Services.MathUtil.EnergySub(total, noise);
				noise = leqParameter.GetValue(1, filterId);
			}
			else
			{
				total = leqParameter.GetValue(channel, filterId);
				double totalIntensity = Math.Pow(10.0, total / 10.0);
				double snr = snrParameter.GetValue(channel, filterId);
				// Splits total intensity by SNR: with s = 10^(snr/10), noise gets 1/(s+1) of it
				// and signal s/(s+1). At snr 0 each ends up about 3 dB below total.
				double noiseIntensity = totalIntensity / (Math.Pow(10.0, snr / 10.0) + 1.0);
				double signalIntensity = totalIntensity * Math.Pow(10.0, snr / 10.0) / (Math.Pow(10.0, snr / 10.0) + 1.0);
				noise = 10.0 * Math.Log10(noiseIntensity);
				signal = 10.0 * Math.Log10(signalIntensity);
			}
			if (audioFile.EchoId != IxvoRix.AudioFile.EchoType.NONE)
			{
				float echoLevel = PrideRia.Domain.Parameters.SpeechSpectrum.SpeechLevel(PrideRia.Domain.Parameters.SpeechSpectrum.SpeechType.Echo, filterId);
				echoLevel = (float)((double)echoLevel + (double)IxvoRix.EchoConfig.Instance.Spectrum(audioFile.EchoId, filterId));
				float speechLevel = PrideRia.Domain.Parameters.SpeechSpectrum.SpeechLevel(speechType, filterId);
				signal += (double)(speechLevel - echoLevel) - (double)IxvoRix.EchoStimulus.GetLevel(audioFile.EchoId);
				total = PrideRia.Services.MathUtil.EnergyAdd(signal, noise);
			}
			else if (audioFile.IsLevelCalibrated && audioFile.IsSystemCalibrated)
			{
				PrideRia.Domain.Parameters.Parameter strengthParameter = PrideRia.Domain.Parameters.ParameterFactory.Instance().Create(PrideRia.Domain.Parameters.ParamType.PAR_G, audioFile);
				float strength = (float)strengthParameter.GetValue(channel, filterId);
				// Subtracts 6 * log2(10), about 19.93, from the strength value.
				float correctedStrength = strength - 6f * (float)Math.Log(10.0, 2.0);
				signal = (double)(correctedStrength + PrideRia.Domain.Parameters.SpeechSpectrum.SpeechLevel(speechType, filterId));
				total = PrideRia.Services.MathUtil.EnergyAdd(signal, noise);
			}
			else if (audioFile.IsLevelCalibrated && speechType != PrideRia.Domain.Parameters.SpeechSpectrum.SpeechType.Male2020)
			{
				float levelDifference = PrideRia.Domain.Parameters.SpeechSpectrum.SpeechLevel(speechType, filterId) - PrideRia.Domain.Parameters.SpeechSpectrum.SpeechLevel(PrideRia.Domain.Parameters.SpeechSpectrum.SpeechType.Male2020, filterId);
				signal += (double)levelDifference;
				total = PrideRia.Services.MathUtil.EnergyAdd(signal, noise);
			}
		}
		if (audioFile.get_SpeechSignal(channel, filterId) > -1000f)
		{
			// With SpeechDelta set, the stored signal is an offset added to the computed signal
			// rather than a replacement.
			if (audioFile.get_SpeechDelta(channel))
			{
				signal += (double)audioFile.get_SpeechSignal(channel, filterId);
			}
			else
			{
				signal = (double)audioFile.get_SpeechSignal(channel, filterId);
			}
			// A noise of exactly 0.0 counts as unset and is derived from signal minus SNR; the
			// noise branch below does the same for signal.
			if (noise == 0.0)
			{
				noise = signal - snrParameter.GetValue(channel, filterId);
			}
			total = PrideRia.Services.MathUtil.EnergyAdd(signal, noise);
		}
		if (audioFile.get_SpeechNoise(channel, filterId) > -1000f)
		{
			noise = (double)audioFile.get_SpeechNoise(channel, filterId);
			if (signal == 0.0)
			{
				signal = noise + snrParameter.GetValue(channel, filterId);
			}
			total = PrideRia.Services.MathUtil.EnergyAdd(signal, noise);
		}
		return new Tuple<double, double, double>(signal, noise, total);
	}
	/// <summary>
	/// Divides out the factor built from PAR_SNRIR, then applies 1/(1 + 10^(-snr/10)) when snr is
	/// above -1000 and not NaN. Example: snr 30 gives about 0.999 and snr 0 gives 0.5.
	/// </summary>
	private double ApplySnrCorrection(double mtf, short channel, IxvoRix.FilterId filterId, double snr)
	{
		PrideRia.Domain.Parameters.Parameter parameter = PrideRia.Domain.Parameters.ParameterFactory.Instance().Create(PrideRia.Domain.Parameters.ParamType.PAR_SNRIR, audioFile);
		double factor = 1.0 / (1.0 + Math.Pow(10.0, -parameter.GetValue(channel, filterId) / 10.0));
		try
		{
			mtf /= factor;
		}
		catch
		{
			mtf = 1.0;
		}
		if (snr > -1000.0 && !double.IsNaN(snr))
		{
			factor = 1.0 / (1.0 + Math.Pow(10.0, -snr / 10.0));
			mtf *= factor;
		}
		return mtf;
	}
	private double ComputeMaskingIntensity(short channel, IxvoRix.FilterId filterId, double lowerLevel)
	{
		double result = 0.0;
		try
		{
			if (filterId > IxvoRix.FilterId._125_Hz)
			{
				double maskingLevel;
				// The segments meet at 63 (-33.5) and 67 (-26.3). Example: lowerLevel 60 gives
				// maskingLevel -35, so the result is 10^-3.5 * 10^6, about 316.
				if (lowerLevel < 63.0)
				{
					maskingLevel = 0.5 * lowerLevel - 65.0;
				}
				else if (lowerLevel < 67.0)
				{
					maskingLevel = 1.8 * lowerLevel - 146.9;
				}
				else if (lowerLevel < 100.0)
				{
					maskingLevel = 0.5 * lowerLevel - 59.8;
				}
				else
				{
					maskingLevel = -10.0;
				}
				double maskingFactor = Math.Pow(10.0, maskingLevel / 10.0);
				result = maskingFactor * Math.Pow(10.0, lowerLevel / 10.0);
			}
		}
		catch (Exception ex)
		{
			PrideRia.Services.ExceptionHandler.HandleException(ex);
		}
		return result;
	}
	private double ComputeThresholdIntensity(IxvoRix.FilterId filterId)
	{
		double threshold = 0.0;
		switch (filterId)
		{
		case IxvoRix.FilterId._125_Hz:
			threshold = 46.0;
			break;
		case IxvoRix.FilterId._250_Hz:
			threshold = 27.0;
			break;
		case IxvoRix.FilterId._500_Hz:
			threshold = 12.0;
			break;
		case IxvoRix.FilterId._1000_Hz:
			threshold = 6.5;
			break;
		case IxvoRix.FilterId._2000_Hz:
			threshold = 7.5;
			break;
		case IxvoRix.FilterId._4000_Hz:
			threshold = 8.0;
			break;
		case IxvoRix.FilterId._8000_Hz:
			threshold = 12.0;
			break;
		}
		// Converts the band threshold from dB to intensity: 6.5 at 1000 Hz gives about 4.47, and
		// an unlisted band gives 10^0 = 1.
		return Math.Pow(10.0, threshold / 10.0);
	}
	public static string GetRatingText(double index)
	{
		string result;
		// Five bands, with upper bounds 0.3, 0.45, 0.6 and 0.75 and everything above in the last.
		if (index < 0.3)
		{
			result = Resources2.StringResource402();
		}
		else if (index < 0.45)
		{
			result = Resources2.StringResource406();
		}
		else if (index < 0.6)
		{
			result = Resources2.StringResource404();
		}
		else if (index < 0.75)
		{
			result = Resources2.StringResource405();
		}
		else
		{
			result = Resources2.StringResource403();
		}
		return result;
	}
	public static string GetIndexLabel(double index)
	{
		string result;
		if (index < 0.36)
		{
			result = ResourceStrings.GetString(-782250447);
		}
		else if (index >= 0.76)
		{
			result = ResourceStrings.GetString(-782250439);
		}
		else
		{
			// Steps of 0.04 from 0.36 count down from character code 74 ('J') to 65 ('A'). So 0.36
			// gives 'J', and 0.75 gives offset 9 and 'A'.
			int offset = (int)((index - 0.36) / 0.04);
			result = ((char)(74 - offset)).ToString(Cultures.InvariantCulture);
		}
		return result;
	}
	/// <summary>
	/// Always false, so no setting change clears a parameter through this check.
	/// </summary>
	internal bool IsSettingRelevant(string setting)
	{
		return false;
	}
	/// <summary>
	/// Once the verified state is set, returns false without checking again. A positive result is
	/// reused until GetIntervalSeconds has passed. Otherwise registration is validated, with
	/// activation as the fallback, between slocker Enter and Exit. A failed check sets the verified
	/// state.
	/// </summary>
	private bool IsLicenseValid(short checkId)
	{
		bool result = false;
		if (ProtectionGuard.GetVerified())
		{
			result = false;
		}
		else
		{
			if (lastCheckResult && DateTime.Now.Subtract(lastCheckTime).TotalSeconds < ProtectionGuard.GetIntervalSeconds())
			{
				return true;
			}
			IxvoRix.slocker.Instance().Enter();
			if (ProtectionGuard.ValidateRegistration(false))
			{
				result = ProtectionGuard.IsStateActive();
			}
			else if (ProtectionGuard.ActivateLicense())
			{
				result = ProtectionGuard.IsActivated();
			}
			IxvoRix.slocker.Instance().Exit();
			if (!result)
			{
				ProtectionGuard.SetVerifiedState(true);
			}
			lastCheckResult = result;
			lastCheckTime = DateTime.Now;
		}
		return result;
	}
}
