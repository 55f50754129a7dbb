using System;
using IxvoRix;

namespace PrideRia.App.DirectivityPlot
{
    /// <summary>
    /// A wave file as a source of directivity recordings: one turn of the turntable over the
    /// whole file, its samples read per channel and its input gain (dB) per channel.
    /// </summary>
    public class AudioFileAdapter : IFileAdapter
    {
        public event EventHandler Change = delegate { };
        public event EventHandler Exit = delegate { };

        private readonly AudioFile file;

        internal AudioFileAdapter(AudioFile audioFile)
        {
            file = audioFile;
        }

        public bool IsAudioFile { get { return true; } }
        public short Channels { get { return file.Channels; } }
        public string FileName { get { return file.FileName; } }
        public int SampleRate { get { return file.SampleRate; } }
        public int SampleCount { get { return file.SampleCount; } }
        public double[] Gain { get { double[] gain = new double[Channels]; for (short ch = 0; ch < gain.Length; ch++) gain[ch] = file.get_InputGain(ch); return gain; } }

        public double[] GetData(short channel)
        {
            return file.get_Data(channel);
        }
    }
}
