/*
 * Specializes DxParameter for one audio file as PAR_D50, setting its names and 0.05 time step, and
 * exposes the base change notification internally.
 */
using System;
using IxvoRix;
using PrideRia.Domain.Parameters;

internal sealed class D50Parameter : DxParameter
{
	public D50Parameter(AudioFile audiofile)
		: base(audiofile)
	{
		base.Type = ParamType.PAR_D50;
		// Short and long names come from resource string lookups by numeric id.
		base.ShortName = ResourceStrings.GetString(-782364487);
		base.LongName = ResourceStrings.GetString(-782293737);
		base.timeStep = 0.05f;
	}
	// Create this because base method OnBaseSettingChanged is protected
	internal void NotifyD50Changed(String name) { OnBaseSettingChanged(name); } 
}
