/// <summary>
/// Produces silence: an array of zeros.
/// </summary>
internal sealed class ZeroArrayAllocator : ResultSource
{
    internal ZeroArrayAllocator()
    {
    }

    internal override double[] GetValues(int pNSamples)
    {
        return new double[pNSamples];
    }
}
