using System;

namespace IxvoRix
{
    /// <summary>
    /// Sample storage of a sequence: one interleaved block in the sequence's format, frame by frame.
    /// </summary>
    public unsafe partial class Sequence
    {
        /// <summary>
        /// Create a sequence and allocate its sample space
        /// </summary>
        public Sequence(FormatType Format, Int16 Channels, Int32 FrameCount) : this(Format, Channels, FrameCount, 48000) { }

        /// <summary>
        /// Create a sequence and allocate its sample space
        /// </summary>
        public Sequence(FormatType Format, Int16 Channels, Int32 FrameCount, Int32 SampleRate) : this(Format, Channels)
        {
            _frameCount = FrameCount;
            _sampleRate = SampleRate;
            Allocate();
        }

        /// <summary>
        /// Allocate zeroed space for FrameCount frames; returns 0, or -1 when the format is unknown
        /// </summary>
        public Int16 Allocate()
        {
            int bytes = BytesInFormat(_format);
            if (bytes == 0)
                return -1;
            long size = (long)bytes * _channels * _frameCount;
            void* ptr = (void*)System.Runtime.InteropServices.Marshal.AllocHGlobal((IntPtr)Math.Max(size, 1));
            for (long k = 0; k < size; k++) ((byte*)ptr)[k] = 0;
            SetDataPtr(ptr);
            return 0;
        }

        /// <summary>
        /// Sample value in the format's own scale (e.g. -32768..32767 for 16 bit)
        /// </summary>
        public double GetValue(Int16 channel, Int32 sample)
        {
            long i = (long)sample * _channels + channel;
            switch (_format)
            {
                case FormatType.FORMAT_X16: return sData[i];
                case FormatType.FORMAT_X24: return Read24(bData + i * 3);
                case FormatType.FORMAT_X24B:
                case FormatType.FORMAT_X32: return lData[i];
                case FormatType.FORMAT_F32: return fData[i];
                case FormatType.FORMAT_F64: return dData[i];
            }
            return 0.0;
        }

        /// <summary>
        /// Set a sample value in the format's own scale; integer formats round and clip
        /// </summary>
        public void SetValue(Int16 channel, Int32 sample, double value)
        {
            long i = (long)sample * _channels + channel;
            double max = GetScale();
            if (_format != FormatType.FORMAT_F32 && _format != FormatType.FORMAT_F64)
                value = Math.Round(Math.Max(-max - 1, Math.Min(max, value)));
            switch (_format)
            {
                case FormatType.FORMAT_X16: sData[i] = (short)value; break;
                case FormatType.FORMAT_X24: Write24(bData + i * 3, (int)value); break;
                case FormatType.FORMAT_X24B:
                case FormatType.FORMAT_X32: lData[i] = (int)value; break;
                case FormatType.FORMAT_F32: fData[i] = (float)value; break;
                case FormatType.FORMAT_F64: dData[i] = value; break;
            }
        }

        /// <summary>
        /// Load the sequence from a file
        /// </summary>
        /// <param name="Name">File Name to Read</param>
        /// <returns>Error Code</returns>
        public Int16 Load(SByte* Name)
        {
            using (AudioFile file = new AudioFile())
            {
                file.FileName = new String(Name);
                return Load((WaveFileDef*)file.AudioHandle);
            }
        }

        /// <summary>
        /// Save the Sequence to a file
        /// </summary>
        /// <param name="OutFile">Audio file whose name and header are written</param>
        /// <returns>Error Code</returns>
        public Int16 Save(AudioFile OutFile)
        {
            // The header holds sample space for two channels.
            if (Channels > 2)
                return 219;
            OutFile.Channels = Channels;
            OutFile.SampleRate = SampleRate;
            OutFile.SampleFormat = (AudioFile.FormatType)Format;
            OutFile.SetSampleCount(FrameCount);
            double s = GetScale();
            for (Int16 ch = 0; ch < Channels; ch++)
            {
                double[] data = new double[FrameCount];
                for (Int32 i = 0; i < FrameCount; i++)
                    data[i] = GetValue(ch, i) / s;
                OutFile.set_Data(ch, data);
            }
            return OutFile.Save();
        }
    }
}
