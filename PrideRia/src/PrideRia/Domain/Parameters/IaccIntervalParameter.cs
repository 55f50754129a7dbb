/*
 * An interaural coherence parameter whose window runs from 0 to the configured interval, with its
 * names rebuilt from that interval; for 80 the names are IACCE_80 and IACC early (80 ms).
 */
using System;
using PrideRia.App.Settings;
using PrideRia.Domain.Parameters;
using IxvoRix;

namespace PrideRia.Domain.Parameters
{
	class IaccIntervalParameter : InterauralCoherenceParameter
	{
		public IaccIntervalParameter(AudioFile af)
			: base( af )
		{
			Type = ParamType.PAR_IACCE;
			Class = ParamClass.PC_SPACE;
			SetLongShortUnits();
		}

		internal override void GetDelaySamples(int index, out int start, out int end)
		{
			start = 0;
			end = Settings.Instance().IACCxInterval;
		}

		internal override void NotifyBaseSettingChanged(string name)
		{
			// A change to the interval renames the parameter and drops its stored values; other
			// settings go to the base handler.
			if (name == Settings.OUTPUT_IACC_INTERVAL)
			{
				SetLongShortUnits();
				Clear();
		}
		else
			OnBaseSettingChanged( name );
		}

		private void SetLongShortUnits()
		{
			short interval = Settings.Instance().IACCxInterval;
			ShortName = "IACCE_" + interval.ToString();
			LongName = "IACC early (" + interval.ToString() + " ms)";
		}
	}
}
