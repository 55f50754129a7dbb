/*
 * Parameter over an audio file with bounds 20 to 100 that forwards base-setting change notices to
 * the inherited OnBaseSettingChanged.
 */
using IxvoRix;
using PrideRia.Domain.Parameters;

sealed class StearlyParameter : StageSupportParameter
{
    public StearlyParameter(AudioFile af) : base(af)
    {
        Type = ParamType.PAR_STEARLY;
        ShortName = ResourceStrings.GetString(-782288724);
        LongName = ResourceStrings.GetString(-782288705);
        LowerBound = 20;
        UpperBound = 100;
    }

    internal override void NotifyBaseSettingChanged(string name)
    {
        this.OnBaseSettingChanged(name);
    }
}
