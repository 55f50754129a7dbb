using System;

/// <summary>Rating texts of a speech parameter, as the parameter report prints them.</summary>
public interface IRatingFormatter
{
    bool Gradation(short channel);
    string Output(float value);
    string Interpretation(float value);
}

namespace PrideRia.App.DirectivityPlot
{
    /// <summary>A source of directivity recordings: a wave file or a text file of curves.</summary>
    public interface IFileAdapter
    {
        event EventHandler Change;
        event EventHandler Exit;
        bool IsAudioFile { get; }
        short Channels { get; }
        string FileName { get; }
        int SampleRate { get; }
        int SampleCount { get; }
        double[] Gain { get; }
        double[] GetData(short channel);
    }
}
