/*
 * Parameter giving strength G in dB for each channel and octave band. IsParamValid requires a
 * calibrated system and a receiver that clsStimulus.IsZircon rejects. DoCalculate passes the
 * impulse response length from a PAR_IRLENGTH parameter to Iso3382.CalcG, then subtracts the total
 * gain plus the system calibration gains.
 */
using System;
using IxvoRix;
using PrideRia.Domain.Parameters;
using PrideRia.Domain.Stimulus;
using System.Collections.Generic;
using System.Threading;

internal sealed class StrengthGParameter : Parameter
{
	#region Constructors
	public StrengthGParameter(AudioFile audioFile) : base(audioFile)
	{
		Type = ParamType.PAR_G;
		Class = ParamClass.PC_LEVEL;
		ShortName = "G";
		LongName = "Level(G)";
		Unit = "dB";
		IsFrequencyIndependent = false;
		IsDistanceIndependent = false;
		IsDualChannel = false;
		IsGroup = false;
		IsOctaveOnly = true;
		RequiresExpAvg = false;
		Decimals = 2;
	}
	#endregion
	#region Properties
	public override bool IsParamValid
	{
		get
		{
			return (_af.IsSystemCalibrated && !clsStimulus.IsZircon(_af.Receiver));
		}
	}
	#endregion
	#region Methods
	protected override void DoCalculate(List<FilterId> filterIds, CancellationToken ct, IProgress<int> progress)
	{
		var IrLength = ParameterFactory.Instance().Create(ParamType.PAR_IRLENGTH, _af);
		var progress_handler = new ProgressReporter(progress, _channels * filterIds.Count);

		for (short ch = 0; ch < _channels; ch++)
		{
			foreach (var id in filterIds)
			{
				ct.ThrowIfCancellationRequested ();

				float g = Single.NaN;
				var totalGain = _af.get_TotalGain(ch);

				// An uncalibrated system, or a band outside FI_BAND_MIN2..FI_BAND_MAX2, leaves G
				// as NaN, which is stored as invalid.
				if (_af.IsSystemCalibrated && id >= FilterId.FI_BAND_MIN2 && id <= FilterId.FI_BAND_MAX2)
				{
					// Channel 0 adds only calibration gain 0; every other channel adds the gains
					// of calibration channels 0 and 1.
					if (ch == 0)
						totalGain += _af.get_GainSysCal(0, id);
					else
						totalGain += _af.get_GainSysCal(0, id) + _af.get_GainSysCal(1, id);

					g = Iso3382.CalcG(_af, ch, id, (int)IrLength.GetValue(ch, id));
					// Results of −1000 or below count as failures and become NaN.
					if (g > -1000)
						g = g - totalGain;
					else
						g = Single.NaN;

					// Normalises to a 22050 Hz sample rate: at 44100 Hz it subtracts 10·log10(2),
					// about 3.01 dB.
					g = (float)(g - 10 * Math.Log10(_af.SampleRate / 22050f));
				}
				SetValue(ch, id, g, !float.IsNaN(g) && !float.IsInfinity(g));

				progress_handler.ReportStep();
			}
		}
	}
	#endregion
};
