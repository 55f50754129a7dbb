/// <summary>
/// Abstract provider that returns an array of double values per integer index.
/// </summary>
internal abstract class ResultSource
{
    internal abstract double[] GetValues(int index);

    internal ResultSource()
    {
    }
}
