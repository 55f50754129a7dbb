using IxvoRix;
using PrideRia.Domain.Parameters;

internal sealed class Iacc3Parameter : InterauralCoherenceParameter
{
    /// <summary>
    /// Creates an instance of a parameter object that is used for the calculation of
    /// parameter Interaural Cross Correlation Coefficient IACC3 (PAR_IACC3),
    /// containing all necessary parameters.
    /// </summary>
    /// <param name="af">The <c>AudioFile</c> object passed to the parameter.</param>
    public Iacc3Parameter(AudioFile af) : base(af)
    {
        Type = ParamType.PAR_IACC3;
        Class = ParamClass.PC_SPACE;
        ShortName = ResourceStrings.GetString(-782294471);
        LongName = ResourceStrings.GetString(-782294455);
    }

    /// <summary>
    /// tStart is always 80. tLen is 1000 samples at the file's rate, rescaled to rate fs, so it
    /// becomes 2000 when fs is twice the file rate.
    /// </summary>
    internal override void GetDelaySamples(int fs, out int tStart, out int tLen)
    {
        tStart = 80;
        tLen = (int)(1000.0 * fs / _af.SampleRate);
    }
}
