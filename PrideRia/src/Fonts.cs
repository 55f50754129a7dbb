/// <summary>
/// Font families used by the dialogs.
/// </summary>
internal static class Fonts
{
    internal const string MSSansSerifFontFamily = "Microsoft Sans Serif";
}
