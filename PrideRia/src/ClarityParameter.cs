/*
 * Sets up an energy-curve parameter with a fixed exponent, time constant, type and localized
 * names.
 */
using System;
using PrideRia.Domain.Parameters;
using Properties = PrideRia.Properties;

internal sealed class ClarityParameter : EnergyCurveParameter
{
	public ClarityParameter(IxvoRix.AudioFile af) : base(af)
	{
		Exponent = 0.6666667f;
		Tau = 0.009f;
		Type = ParamType.PAR_EC_S;
		ShortName = Properties.Strings.Singals_EC;
		LongName = Properties.Strings.Ratio_between_the_energy_of_the_signal_and_the_energy_of_the_noise_at_2000Hz_in_the_first_7ms;
	}

	/// <summary>
	/// Lets code outside the class raise the protected base notification for the given sender name.
	/// </summary>
	internal void RaiseSettingChanged(string sender)
	{
		OnBaseSettingChanged(sender);
	}
}
