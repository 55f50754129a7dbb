/*
 * Maps a channel layout to a sample source. Fewer than two channels, or a layout starting Left,
 * Right, as the three- to six-channel layouts in FlacTables do, gets FlacSampleReader. The
 * Difference/Right, Left/Difference and Average/Difference pairs each get their own type. Any
 * other layout throws NotSupportedException.
 */
using System;
using FlacBox;

internal static class StereoMethodFactory
{
  internal static FlacSampleSource2 CreateStereoMethod(SoundChannelAssignment[] channels)
  {
    if (channels.Length < 2 || channels[0] == SoundChannelAssignment.Left && channels[1] == SoundChannelAssignment.Right)
    {
      return new FlacSampleReader();
    }
    if (channels.Length == 2)
    {
      if (channels[0] == SoundChannelAssignment.Difference && channels[1] == SoundChannelAssignment.Right)
      {
        return new FlacSampleDecoder();
      }
      if (channels[0] == SoundChannelAssignment.Left && channels[1] == SoundChannelAssignment.Difference)
      {
        return new StereoDecoder();
      }
      if (channels[0] == SoundChannelAssignment.Average && channels[1] == SoundChannelAssignment.Difference)
      {
        return new FlacSampleSource();
      }
    }
    throw new NotSupportedException();
  }
}
