/*
 * Reuses the interaural coherence calculation under its own type, space class and names, but uses
 * a fixed delay window instead of deriving one.
 */
using System;
using PrideRia.Domain.Parameters;
using Properties = PrideRia.Properties;

internal sealed class InterauralCorrelationParameter : InterauralCoherenceParameter
{
	public InterauralCorrelationParameter(IxvoRix.AudioFile af) : base (af)
	{
		Type = ParamType.PAR_IACC2;
		Class = ParamClass.PC_SPACE;
		ShortName = Properties.Strings.IACC2;
		LongName = Properties.Strings.normalized_cross_corelation__before_10_0ms__Octave_band__Max__amplitude;
	}

	//-----------------------------------
	// Override GetDelaySamples
	//-----------------------------------
	internal override void GetDelaySamples(int name, out int t0In, out int t1In)
	{
		// The window is 0 to 80 whatever name is passed, so every band gets the same range.
		t0In = 0;
		t1In = 80;   
	}
}
