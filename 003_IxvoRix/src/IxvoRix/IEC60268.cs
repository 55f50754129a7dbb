namespace IxvoRix
{
    /// <summary>
    /// Holds no members.
    /// </summary>
    public class IEC60268
    {
        public static void CalcMTF(AudioFile af, short channel, FilterId band, short first, float[] values) { throw new System.NotImplementedException(); }
    }
}
