/*
 * A stage-support parameter variant that sets its own type, resource names and a bound range of
 * 100 to 1000, and takes all of its calculation from StageSupportParameter.
 */
using IxvoRix;
using System;

internal sealed class LateStiParameter : StageSupportParameter
{
    public LateStiParameter(AudioFile pAf) : base(pAf)
    {
        this.Type = PrideRia.Domain.Parameters.ParamType.PAR_STLATE;
        this.ShortName = ResourceStrings.GetString(-782289511);
        this.LongName = ResourceStrings.GetString(-782289493);
        this.LowerBound = 100;
        this.UpperBound = 1000;
    }

    /// <summary>
    /// Passes setting changes to the inherited handler unchanged.
    /// </summary>
    internal override void NotifyBaseSettingChanged(string pSettingName)
    {
        this.OnBaseSettingChanged(pSettingName);
    }
}
