using System;
using IxvoRix;

namespace PrideRia.App.DirectivityPlot
{
    /// <summary>
    /// A wave file as a source of directivity recordings. Its behaviour comes with the directivity
    /// plot job.
    /// </summary>
    public class AudioFileAdapter : IFileAdapter
    {
        public event EventHandler Change = delegate { };
        public event EventHandler Exit = delegate { };

        internal AudioFileAdapter(AudioFile audioFile)
        {
            throw new NotImplementedException();
        }

        public bool IsAudioFile { get { throw new NotImplementedException(); } }
        public short Channels { get { throw new NotImplementedException(); } }
        public string FileName { get { throw new NotImplementedException(); } }
        public int SampleRate { get { throw new NotImplementedException(); } }
        public int SampleCount { get { throw new NotImplementedException(); } }
        public double[] Gain { get { throw new NotImplementedException(); } }

        public double[] GetData(short channel)
        {
            throw new NotImplementedException();
        }
    }
}
