/*
 * Computes a sound-strength level over a configurable time window for each channel and octave
 * filter, and only for system-calibrated files whose receiver is not a Zircon type. It reads the
 * impulse-response length from a PAR_IRLENGTH parameter and passes it to Iso3382.CalcGxy. It then
 * removes the file's total gain, the system calibration gains and a sample-rate term. The window
 * bounds and the display names come from Settings and are read again when the relevant settings
 * change.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using IxvoRix;
using PrideRia.App.Settings;
using PrideRia.Domain.Parameters;
using PrideRia.Domain.Stimulus;

internal sealed class GxyLevelParameter
	: Parameter
{
	protected float gxyLow;

	protected float gxyHigh;

	public override bool IsParamValid => _af.IsSystemCalibrated && !clsStimulus.IsZircon(_af.Receiver);

	internal override void NotifyBaseSettingChanged(string strMessage)
	{
		switch (strMessage)
		{
		// Either setting change refreshes the window and names from Settings and clears stored
		// values; other messages go to the base handling.
		case "DIST-ADVANCED":
		case "MAX-OCTAVE":
			UpdateNames();
			Clear();
			break;
		default:
			OnBaseSettingChanged(strMessage);
			break;
		}
	}

	private void UpdateNames()
	{
		gxyLow = Settings.Instance().GxyLo;
		gxyHigh = Settings.Instance().GxyHi;
		// Settings hold the bounds in seconds, and the names show them multiplied by 1000 as
		// milliseconds.
		ShortName = "G50 " + (gxyLow * 1000f).ToString() + "-" + (gxyHigh * 1000f).ToString() + "ms";
		LongName = "Total Sound Strength G50 " + (gxyLow * 1000f).ToString() + "-" + (gxyHigh * 1000f).ToString() + " ms";
	}

	protected override void DoCalculate(List<FilterId> filters, CancellationToken ct, IProgress<int> progress)
	{
		Parameter parameter = ParameterFactory.Instance().Create(ParamType.PAR_IRLENGTH, _af);
		ProgressReporter progressReporter = new ProgressReporter(progress, _channels * filters.Count);
		short channel = 0;
		while (channel < _channels)
		{
			foreach (FilterId item in filters)
			{
				ct.ThrowIfCancellationRequested();
				float gxy = float.NaN;
				float gain = _af.get_TotalGain(channel);
				// Only filter IDs 2 to 9 get a value; any other filter, and any file without
				// system calibration, stores NaN.
				if (_af.IsSystemCalibrated && (int)item >= 2 && (int)item <= 9)
				{
					// Channel 0 adds only its own calibration gain; every other channel adds the
					// gains of channels 0 and 1.
					gain = ((channel != 0) ? (gain + _af.get_GainSysCal(0, item) + _af.get_GainSysCal(1, item)) : (gain + _af.get_GainSysCal(0, item)));
					gxy = Iso3382.CalcGxy(_af, channel, item, gxyLow, gxyHigh, (int)parameter.GetValue(channel, item));
					if (gxy > -1000f)
					{
						// At 44100 Hz the rate term is 10·log10(2), about 3.01 dB; at 22050 Hz it
						// is 0.
						gxy = (float)((double)gxy - (double)gain - 10.0 * Math.Log10(_af.SampleRate / 22050f));
					}
					else
					{
						gxy = float.NaN;
					}
				}
				SetValue(channel, item, gxy, !float.IsNaN(gxy) && !float.IsInfinity(gxy));
				progressReporter.ReportStep();
			}
			channel = (short)(channel + 1);
		}
	}

	public GxyLevelParameter(AudioFile audioFile)
		: base(audioFile)
	{
		base.Type = ParamType.PAR_GXY;
		base.Class = ParamClass.PC_LEVEL;
		Unit = "dB";
		IsFrequencyIndependent = false;
		IsDistanceIndependent = false;
		IsDualChannel = false;
		IsGroup = false;
		IsOctaveOnly = true;
		RequiresExpAvg = false;
		Decimals = 2;
		UpdateNames();
	}
}
