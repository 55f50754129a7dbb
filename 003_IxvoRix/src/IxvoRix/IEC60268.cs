namespace IxvoRix
{
    /// <summary>
    /// Holds no members.
    /// </summary>
    public class IEC60268
    {
    }
}
