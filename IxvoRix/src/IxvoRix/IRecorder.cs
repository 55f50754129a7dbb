/*
 * Contract for an input device: identity and channel count, format checks, averaged and optionally
 * triggered recordings fetched with GetRecording, one-shot recordings, and starting or stopping
 * capture at a given format and sample rate.
 */
using System;

namespace IxvoRix
{
    //
// Recorder Interface
//

public interface IRecorder {
void Close();
string Id { set; get; }
string Adapter { get;}
bool Capturing { get; }
bool Triggered { get; }
short MaxChannels { get;}

bool Test(short channels, int rate, AudioFile.FormatType format);
AudioFile.FormatType GetDefaultFormat(AudioFile.FormatType defaultFormat);

// Single recieving

short StartRecording(int Samples, Int16 AvgCnt, float TriggerLevel, int preTrigger);
void StopRecording();
short GetRecording(ref Sequence pRecording);

// Single shot recording always with triggering
short GetSingleRecording(ref Sequence Recording, UInt32 nSamples);

// Volume monitoring
short StartCapture(AudioFile.FormatType format,  int sampleRate);
short StopCapture();

}

}
