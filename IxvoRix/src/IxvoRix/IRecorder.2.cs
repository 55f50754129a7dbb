/*
 * Declares the contract for a recording device. It covers single and averaged triggered recordings
 * returned through a ref Sequence, queue-based recording that takes a caller-supplied concurrent
 * queue and auto-reset event, and capture in a chosen audio format and sample rate. Boolean
 * results are marked U1, so they marshal as a single byte across interop.
 */
using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using System.Threading;
namespace IxvoRix
{
    public interface IRecorder
    {
        event CompleteHandler RecordingCompleteEvent;
        short GetSingleRecording(ref Sequence Recording, uint nSamples);
        int GetDelay(IPlayer player, int N);
        void StopQueueRecording();
        short StartRecording(int Samples, short AvgCnt, float TriggerLevel, int PreTrigger);
        void StopRecording();
        bool Triggered { [return: MarshalAs(UnmanagedType.U1)] get; }
        short GetRecording(ref Sequence Recording);
        [return: MarshalAs(UnmanagedType.U1)]
        bool Test(short channels, int rate, AudioFile.FormatType format);
        AudioFile.FormatType GetDefaultFormat(AudioFile.FormatType defaultFormat);
        short StartCapture(AudioFile.FormatType format, int sampleRate);
        short StopCapture();
        bool Capturing { [return: MarshalAs(UnmanagedType.U1)] get; }
        string ChannelName(int channel);
        void StartQueueRecording(ConcurrentQueue<Sequence> queue, AutoResetEvent qevent);
        string Id { get; set; }
        string ToString();
        string Adapter { get; }
        void Close();
        short MaxChannels { get; }
    }
}
