/// <summary>
/// Keys of the parameter settings that Settings reports in SettingChanged; the parameters compare
/// the reported key with these.
/// </summary>
internal static class cfg
{
    internal static string ErNumLo => ResourceStrings.GetString(-782335403);
    internal static string ErNumHi => ResourceStrings.GetString(-782335385);
    internal static string ErDenLo => ResourceStrings.GetString(-782335383);
    internal static string ErDenHiM => ResourceStrings.GetString(-782335365);
    internal static string ErDenHiF => ResourceStrings.GetString(-782335365);
    internal static string SsnrSpectrum => ResourceStrings.GetString(-782335751);
    internal static string LminSpec => ResourceStrings.GetString(-782335649);
}

/// <summary>Keys of the STI settings that Settings reports in SettingChanged.</summary>
internal static class GlobalSettingName
{
    internal static string STIAuditoryMaskingOn => ResourceStrings.GetString(-782335853);
    internal static string STIHearingThreshold => ResourceStrings.GetString(-782335827);
    internal static string STISpectrumType => ResourceStrings.GetString(-782335966);
    internal static string STIWeightingType => ResourceStrings.GetString(-782335922);
}

/// <summary>Constants of the measurement code.</summary>
internal static class Const
{
    /// <summary>
    /// Channel indices: the second channel of an IR-magnitude measurement carries the noise
    /// recording.
    /// </summary>
    internal enum Channel : short
    {
        Midter = 1,
    }
}
