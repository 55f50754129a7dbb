/// <summary>
/// Names of the amplifier and recording settings. Each constant is its own name.
/// </summary>
internal static class RegConst
{
    internal const string txtAmp = "txtAmp";
    internal const string txtAmpLock = "txtAmpLock";
    internal const string txtChannel = "txtChannel";
    internal const string txtFileMaxLength = "txtFileMaxLength";
    internal const string txtFixedValue = "txtFixedValue";
    internal const string txtMode = "txtMode";
    internal const string txtUpperAmp = "txtUpperAmp";
    internal const string txtUseRange = "txtUseRange";
}
