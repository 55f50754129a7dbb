namespace IxvoRix
{
    /// <summary>
    /// Has no members.
    /// </summary>
    public class FileSplitter
    {
        public static System.Collections.Generic.List<string> SplitWave(string fileName, short channels) { throw new System.NotImplementedException(); }
    }
}
