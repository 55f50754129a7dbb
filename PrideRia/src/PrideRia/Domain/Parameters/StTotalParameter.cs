/*
 * Configures the inherited stage-support parameter with its type, bounds and display names, and
 * passes base-setting changes on to the inherited handler.
 */
using IxvoRix;
using PrideRia.Domain.Parameters;
using Properties = PrideRia.Properties;

/// <summary>
/// ST_total: the stage-support variant over the 20 to 1000 ms window. Its calculation comes from
/// StageSupportParameter.
/// </summary>
internal sealed class StTotalParameter : StageSupportParameter
{
    public StTotalParameter(AudioFile af) : base(af)
    {
        Type = ParamType.PAR_STTOTAL;
        LowerBound = 20;
        UpperBound = 1000;
        // Runs after the bounds are set, so both names embed them: the stage-support label, 20,
        // the "to" string, 1000, then the suffix.
        ShortName = Properties.Strings.Stage_Support + LowerBound.ToString() + Properties.Strings.ST_to + UpperBound.ToString() + Properties.Strings.i_ms_GainLP_;
        LongName = Properties.Strings.Stage_support_Gain_ + LowerBound.ToString() + Properties.Strings.ST_to + UpperBound.ToString() + Properties.Strings._infinity__ms__Low_pass_filtered_at_octave_band_frequency__dB_;
    }

    internal override void NotifyBaseSettingChanged(string name)
    {
        this.OnBaseSettingChanged(name);
    }
}
