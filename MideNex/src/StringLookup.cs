using System.Globalization;

// The texts behind these keys are hidden and not decoded here: each key gives "R" followed by its
// number, the same placeholder as the room-acoustics program's ResourceStrings, whose key space it shares.
static class StringLookup
{
    internal static string GetString(int key)
    {
        return "R" + key.ToString(CultureInfo.InvariantCulture);
    }
}
