/// <summary>
/// Empty sealed class with no members or behavior.
/// </summary>
sealed class DefaultPlaceholder
{
}
