/// <summary>
/// Defines the PAR_C80 parameter, an on/off flag with a 0.08 second interval, and exposes the base
/// class's setting-changed notification.
/// </summary>
internal sealed class C80Parameter : CxParameter
{

    public C80Parameter(IxvoRix.AudioFile engine) : base(engine)
    {
        this.Type = PrideRia.Domain.Parameters.ParamType.PAR_C80;
        ShortName = "OWEnabled";
        LongName = "Is OW active? ( >0.5f is yes).";
        cxIntervalSeconds = 0.08f;
    }

    internal void RaiseSettingChanged(string Name)
    {
        OnBaseSettingChanged(Name);
    }
}
