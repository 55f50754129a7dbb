/// <summary>
/// A ChangeListener that ignores every change, shared through the Instance field.
/// </summary>
internal sealed class NullChangeListener : ChangeListener
{
    internal static readonly NullChangeListener Instance = new NullChangeListener();

    public void OnChanged(bool changed)
    {
    }
}
