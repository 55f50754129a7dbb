/// <summary>
/// Returns a unit impulse of pNSamples values, 1.0 first and 0.0 after; a pNSamples of 0 throws on
/// the write to values[0].
/// </summary>
internal sealed class ImpulseKernel : ResultSource
{
    internal ImpulseKernel()
    {
    }

    internal override double[] GetValues(int pNSamples)
    {
        double[] values = new double[pNSamples];
        values[0] = 1.0;
        for (int i = 1; i < pNSamples; i++)
        {
            values[i] = 0.0;
        }
        return values;
    }
}
