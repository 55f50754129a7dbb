/*
 * Computes a per-channel peak level. ComputeLevel filters the channel's samples, takes the largest
 * absolute sample and converts it to decibels with the file's gain corrections. The Settings level
 * spec is applied when properties are read and again when the matching setting changes.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;  // Cancellation
using System.Threading.Tasks; // Cancellation
using IxvoRix;
using PrideRia.App.Settings;
using PrideRia.Domain.Filter;
using PrideRia.Domain.Parameters;

internal sealed class LevelPeakParameter : MinimumLevelParameter
{
	public LevelPeakParameter(AudioFile af) : base(af)
	{
		base.Type = ParamType.PAR_LPEAK;
		base.ShortName = ResourceStrings.GetString(-782287605);
		base.LongName = ResourceStrings.GetString(-782287585);
		shortNameFormat = ResourceStrings.GetString(-782287554);
		longNameFormat = ResourceStrings.GetString(-782287540);
	}

	protected override void ReadProperties()
	{
		base.ReadProperties();
		ApplyLevelSpec(Settings.Instance().LpeakSpec);
	}

	internal override void NotifyBaseSettingChanged(string name)
	{
		if (name == ResourceStrings.GetString(-782335631))
		{
            // The spec is reapplied before Clear, so values recomputed after clearing use the new
            // spec.
            ApplyLevelSpec(Settings.Instance().LpeakSpec);
			Clear();
		}
		else
		{
			OnBaseSettingChanged(name);
		}
	}

	protected override double ComputeLevel(short ch, IFilter filter)
	{
		double[] samples = _af.get_Data(ch);
		filter.FilterBuffer(samples, 0u, (uint)_af.SampleCount);
		double peak = double.MinValue;
		for (int i = 0; i < _af.SampleCount; i++)
		{
			double sample = samples[i];
			peak = Math.Max(Math.Sqrt(sample * sample), peak);
		}
		// -1000 is returned when no sample exceeds double.Epsilon, including an empty buffer where
		// peak stays at double.MinValue.
		double level = -1000.0;
		if (peak > double.Epsilon)
		{
			double gain = _af.get_GainExtCha(ch) + _af.get_GainIntCha(ch);
			// Example: peak 0.5 gives 20·log10(0.5) ≈ -6.02; with external gain 10, internal gain
			// 0 and calibration 94 the level is -6.02 - 10 + 94 ≈ 77.98.
			level = 20.0 * Math.Log10(peak) - gain + _af.get_GainLvlCal(ch);
		}
		return level;
	}
}
