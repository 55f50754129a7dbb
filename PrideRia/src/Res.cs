/// <summary>
/// Texts of the amplify dialog. The texts are not part of the sources: each gives a placeholder
/// made from its name alone.
/// </summary>
internal static class Res
{
    internal static string Ampl_Caption { get { return "Ampl_Caption"; } }
    internal static string Ampl_dB { get { return "Ampl_dB"; } }
    internal static string Cancel { get { return "Cancel"; } }
    internal static string Help { get { return "Help"; } }
    internal static string LockStereoChannels { get { return "LockStereoChannels"; } }
    internal static string OK { get { return "OK"; } }
    internal static string RightChannelName { get { return "RightChannelName"; } }
}
