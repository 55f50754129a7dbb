/*
 * Specializes CxParameter for one audio file as PAR_C50, setting its names and 0.05 interval, and
 * exposes the base change notification internally.
 */
using System;
using IxvoRix;
using PrideRia.Domain.Parameters;

internal sealed class C50Parameter : CxParameter
{
	public C50Parameter(AudioFile audiofile)
		: base(audiofile)
	{
		base.Type = ParamType.PAR_C50;
		// Short and long names come from resource string lookups by numeric id.
		base.ShortName = ResourceStrings.GetString(-782293440);
		base.LongName = ResourceStrings.GetString(-782293418);
		base.cxIntervalSeconds = 0.05f;
	}
	// Create this because base method OnBaseSettingChanged is protected
	internal void NotifyC50Changed(String name) { OnBaseSettingChanged(name); }
}
