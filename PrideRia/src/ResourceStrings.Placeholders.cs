using System;
using System.Globalization;

/// <summary>
/// The other half of ResourceStrings. The encoded string data is not part of the sources and is
/// not decoded here: each key gives a placeholder made from the key's number alone, "R" followed by
/// the number (the keys also name settings, which are XML element names and cannot start with a
/// digit or a minus sign).
/// </summary>
internal static partial class ResourceStrings {
    [Flags]
    private enum DecodeFlags {
        None = 0,
        Initialized = 1
    }

    private static string DecodeString(int intKey, bool cacheResult)
    {
        string strResult = "R" + intKey.ToString(CultureInfo.InvariantCulture);
        if (cacheResult) {
            cache.TryAdd(intKey, strResult);
        }
        return strResult;
    }
}
