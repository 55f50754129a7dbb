using System.Globalization;

// The texts behind these keys are hidden and not decoded here: each key stands for itself.
static class StringLookup
{
    internal static string GetString(int key)
    {
        return key.ToString(CultureInfo.InvariantCulture);
    }
}
