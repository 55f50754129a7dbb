namespace PrideRia.Domain.Filter
{
    /// <summary>Band widths; the values index arrays. Fractional is the octave band.</summary>
    public enum BandWidthType
    {
        Allpass,
        Fractional,
        ThirdOctave,
        FullOctave = Fractional,
    }

    /// <summary>Biquad filter shapes.</summary>
    public enum BiQuadType
    {
        LPF,
        HPF,
        BPCS,
        BPCP,
        NOTCH,
        APF,
        PEQ,
        LSH,
        HSH,
    }

    /// <summary>A sample-by-sample filter.</summary>
    public interface IFilter
    {
        void FilterBuffer(double[] buffer, uint offset, uint length);
        double Exec(double input);
        void Clear();
        int Delay { get; }
    }
}

namespace PrideRia.Domain.Window
{
    /// <summary>FFT window shapes; the settings store the value.</summary>
    public enum WindowType
    {
        rectangular,
        hanning,
        hamming,
        blackman,
        blackmanHarris,
        hft116d,
        WND_FULL_HANNING = hanning,
    }
}

namespace PrideRia.App.Project
{
    /// <summary>X axis of a project graph.</summary>
    public enum GraphMode
    {
        frequency,
        MODE_BAND = frequency,
        distance,
    }

    /// <summary>Statistics drawn in a project graph.</summary>
    public enum StatMode
    {
        STAT_NONE,
        STAT_MINMAX,
        STAT_STDEV,
    }

    /// <summary>Regression line of a project graph.</summary>
    public enum RegressionMode
    {
        none,
        lin,
        log,
    }
}

namespace PrideRia.App.Measurement
{
    /// <summary>States of a measurement run.</summary>
    public enum MeasurementState
    {
        Ready,
        Buildup,
        Trigger,
        Playing,
        Recording,
        Paused,
        Measure,
        Processing,
        Retrieving,
        Upload,
        Import,
    }
}

namespace PrideRia.App.Generate
{
    /// <summary>Signals of the signal generator; settings store the names.</summary>
    public enum SignalType
    {
        Sine,
        Block,
        Triangle,
        Sawtooth,
        Sweep,
        WhiteNoise,
        PinkNoise,
        Pulse,
        Silence,
    }
}
