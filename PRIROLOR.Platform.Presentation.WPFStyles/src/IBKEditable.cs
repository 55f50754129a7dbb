namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    /// A property-panel control that counts as an editable target.
    /// </summary>
    public interface IBKEditable
    {
        bool IsEditableTestTarget { get; }
    }
}
