namespace IxvoRix
{
    /// <summary>
    /// Has no members.
    /// </summary>
    public class FileSplitter
    {
    }
}
