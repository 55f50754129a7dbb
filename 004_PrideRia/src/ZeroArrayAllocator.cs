using System;

/// <summary>
/// Produces silence: an array of zeros. Its behaviour comes with the generate job.
/// </summary>
internal sealed class ZeroArrayAllocator : ResultSource
{
    internal ZeroArrayAllocator()
    {
    }

    internal override double[] GetValues(int pNSamples)
    {
        throw new NotImplementedException();
    }
}
