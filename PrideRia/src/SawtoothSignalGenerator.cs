/// <summary>
/// Produces a sawtooth that rises from -1 toward 1 with a period of sampleRate/frequency samples,
/// truncated to an integer; the default is 1000 Hz, so at 48000 Hz the period is 48 and p = 24
/// gives 0.
/// </summary>
internal sealed class SawtoothSignalGenerator : ResultSource
{
    private int _sampleRate;
    private float _frequency;

    internal SawtoothSignalGenerator(int sampleRate)
    {
        _sampleRate = sampleRate;
        SetFrequency(1000f);
    }

    internal float GetFrequency()
    {
        return _frequency;
    }

    internal void SetFrequency(float frequency)
    {
        _frequency = frequency;
    }

    internal override double[] GetValues(int length)
    {
        double[] ret = new double[length];
        int numPointsUncorrelated = (int)(_sampleRate / GetFrequency());
        for (int p = 0; p < length; p++)
        {
            ret[p] = 2.0 * (float)(p % numPointsUncorrelated) / numPointsUncorrelated - 1.0;
        }
        return ret;
    }
}
