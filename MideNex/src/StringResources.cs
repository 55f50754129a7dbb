// The texts behind these getters are hidden and not decoded here: each getter returns its own name.
static class StringResources
{
    internal static string GetTextPrimary() => nameof(GetTextPrimary);

    internal static string GetTextSecondary() => nameof(GetTextSecondary);

    internal static string GetTextThird() => nameof(GetTextThird);

    internal static string GetTextFourth() => nameof(GetTextFourth);

    internal static string GetTextFifth() => nameof(GetTextFifth);

    internal static string GetTextSixth() => nameof(GetTextSixth);
}
