/*
 * Interaural cross-correlation parameter whose time window and names come from the IACCxInterval
 * setting and change with it.
 */
using IxvoRix;
using PrideRia.App.Settings;
using PrideRia.Domain.Parameters;

internal sealed class IaccParameter
	: InterauralCoherenceParameter
{
	internal override void GetDelaySamples(int segmentStart, out int bSegment, out int rangeInMs)
	{
		bSegment = Settings.Instance().IACCxInterval;
		// Converts a sample offset to whole milliseconds, truncating: 4800 samples at 48000 Hz
		// gives 100.
		rangeInMs = (int)(1000.0 * segmentStart / _af.SampleRate);
	}

	internal override void NotifyBaseSettingChanged(string strMessage)
	{
		// Only an IACC_INTERVAL change renames and clears stored values; other messages go to the
		// base handling.
		if (strMessage == "IACC_INTERVAL")
		{
			UpdateNames();
			Clear();
		}
		else
		{
			OnBaseSettingChanged(strMessage);
		}
	}

	private void UpdateNames()
	{
		short iACCxInterval = Settings.Instance().IACCxInterval;
		ShortName = "IACC" + iACCxInterval.ToString() + "P";
		LongName = "Interaural Cross-Correlation <" + iACCxInterval.ToString() + " ms Positive";
	}

	public IaccParameter(AudioFile audioFile)
		: base(audioFile)
	{
		base.Type = ParamType.PAR_IACCL;
		base.Class = ParamClass.PC_SPACE;
		ShortName = "IACC" + Settings.Instance().IACCxInterval.ToString() + "P";
		LongName = "Interaural Cross-Correlation <" + Settings.Instance().IACCxInterval.ToString() + " ms Positive";
	}
}
