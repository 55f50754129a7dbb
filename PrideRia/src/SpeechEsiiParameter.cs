/*
 * Parameter giving the ESII speech index as one broadband value per channel. DoCalculate creates
 * an SII parameter through ParameterFactory and copies its broadband value for each channel in
 * parallel. Changing the repetitions setting, or any setting the speech index cache reports as
 * relevant, clears the stored results.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using IxvoRix;
using PrideRia.Domain.Parameters;

internal sealed class SpeechEsiiParameter : Parameter
{
	#region Constructors
	public SpeechEsiiParameter(AudioFile audioFile) : base(audioFile)
	{
		Type = ParamType.PAR_ESII;
		Class = ParamClass.PC_SPEECH;
		ShortName = "ESII";
		LongName = "ESII";
		Unit = "";
		IsFrequencyIndependent = true;
		IsDistanceIndependent = false;
		IsDualChannel = false;
		IsIrNoise = true;
		IsGroup = false;
		IsOctaveOnly = true;
		RequiresExpAvg = false;
		Decimals = 2;
	}
	#endregion

	#region Methods
	internal override void NotifyBaseSettingChanged(string keyName)
	{
		if (keyName == "RuntimeCalibrationSessionRepetitions")
			Clear();

		if (SpeechIndexCache.GetInstance(_af).IsSettingRelevant(keyName))
		{
			Clear();
			return;
		}

		OnBaseSettingChanged(keyName);
	}

	protected override void DoCalculate(List<FilterId> filterIds, CancellationToken ct, IProgress<int> progress)
	{
		var parSII = ParameterFactory.Instance().Create(ParamType.PAR_SII, _af);
		try
		{
			var parallelOptions = new System.Threading.Tasks.ParallelOptions();
			parallelOptions.CancellationToken = ct;
			// For dual measurements only channel 0 is computed, and channel 1 is stored as an
			// invalid zero.
			if (_af.MeasType == AudioFile.MeasurementType.IMT_DUAL)
			{
				_channels = 1;
			}

			// Cancelling the token makes Parallel.For throw OperationCanceledException, which is
			// swallowed and leaves the values set so far in place.
			System.Threading.Tasks.Parallel.For(0, _channels, parallelOptions, (ch) => {
				var val = parSII.GetValue((short)ch, FilterId.FI_BROADBAND);
				SetValue(ch, FilterId.FI_BROADBAND, val, !double.IsNaN(val) && !double.IsInfinity(val));
				if (_af.MeasType == AudioFile.MeasurementType.IMT_DUAL)
				{
					SetValue(1, FilterId.FI_BROADBAND, 0, false);
				}
			});
		}
		catch (OperationCanceledException)
		{

		}
	}
	#endregion
};
