/*
 * Contract for an output device: its identity, channel count and formats, a software volume, and
 * looped playback of a Sequence with an optional fader.
 */
using System;

namespace IxvoRix
{
    //
// Player Interface
//

public interface IPlayer {
void Close();

string Id { get; set; }
string Adapter { get; }
short MaxChannels { get; }
float SoftwareVolume { get; set; }

bool Test(short channels, int rate, AudioFile.FormatType format);
AudioFile.FormatType GetDefaultFormat(AudioFile.FormatType defaultFormat);
AudioFile.FormatType GetBestFormat(int sampleRate, short channels);

short LoopPlayStart(Sequence pSeq, Sequence fader);
short LoopPlayStop();

void MeasurePlaybackPosition( UInt64 deviceTime );

}

}
