/*
 * Lookup tables for decoding FLAC stream headers, each indexed by the raw code read from the
 * stream. A zero in a numeric table means the code has no fixed value there, and a null channel
 * layout means the code has no layout, so callers must check for both.
 */
using FlacBox;

internal static class FlacTables
{
  #region Lookup Data

  /// <summary>
  /// Indexed by the 4-bit block-size code, 16 entries: code 3 gives 1152 samples and code 10 gives
  /// 1024.
  /// </summary>
  internal static int[] BlockSizes = new int[] {
          0,
          192,    576,    1152,   2304,   4608,
          0,      0,      256,    512,    1024,
          2048,   4096,   8192,   16384,  32768
      };

  /// <summary>
  /// 15 entries, indices 0 to 14: code 9 gives 44100 Hz and code 10 gives 48000 Hz.
  /// </summary>
  internal static int[] SampleRates = new int[] {
          0,      88200,  176400, 192000, 8000,
          16000,  22050,  24000,  32000,  44100,
          48000,  96000,  0,      0,      0
      };

  /// <summary>
  /// Indexed by the 3-bit code: code 4 gives 16 bits and code 6 gives 24.
  /// </summary>
  internal static int[] BitsPerSample = new int[] {
          0,      8,      12,     0,      16,
          20,     24,     0
      };

  /// <summary>
  /// The four ASCII bytes f, L, a, C that mark a FLAC stream.
  /// </summary>
  internal static byte[] Signature = new byte[] { (byte)'f', (byte)'L', (byte)'a', (byte)'C' };

  /// <summary>
  /// Indexed by the channel code. Codes 0 to 5 list one to six independent channels in order, and 6
  /// and 7 are null. Codes 8 to 10 are two-channel layouts where one channel is a difference; for
  /// code 10 the other is an average.
  /// </summary>
  internal static SoundChannelAssignment[][] ChannelAssignments = new SoundChannelAssignment[][] {
          new SoundChannelAssignment []
              {                    //      0x0  Mono
                  SoundChannelAssignment.Center
              },
          new SoundChannelAssignment []
              {                    //      0x1  Stereo
                  SoundChannelAssignment.Left, SoundChannelAssignment.Right,
              },
          new SoundChannelAssignment []
              {                    //      0x2  TriplePort 3.0 Front
                  SoundChannelAssignment.Left, SoundChannelAssignment.Right, SoundChannelAssignment.Center
              },
          new SoundChannelAssignment []
              {                    //      0x3  Quadro 4.0 Surround
                  SoundChannelAssignment.Left, SoundChannelAssignment.Right, SoundChannelAssignment.BackLeft, SoundChannelAssignment.BackRight
              },
          new SoundChannelAssignment []
              {                    //      0x4  Five-Channel 5.0 Surround
                  SoundChannelAssignment.Left, SoundChannelAssignment.Right, SoundChannelAssignment.Center, SoundChannelAssignment.BackLeft, SoundChannelAssignment.BackRight
              },
          new SoundChannelAssignment []
              {                    //      0x5  Surround 5.1
                  SoundChannelAssignment.Left, SoundChannelAssignment.Right, SoundChannelAssignment.Center, SoundChannelAssignment.LFE, SoundChannelAssignment.BackLeft, SoundChannelAssignment.BackRight
              },
          null,
          null,
          new SoundChannelAssignment []
              {                    //      0x8  Left Side
                  SoundChannelAssignment.Left, SoundChannelAssignment.Difference,
              },
          new SoundChannelAssignment []
              {                    //      0x9  Right Side
                  SoundChannelAssignment.Difference, SoundChannelAssignment.Right,
              },
          new SoundChannelAssignment []
              {                    //      0xA  MidSide
                  SoundChannelAssignment.Average, SoundChannelAssignment.Difference
              },
      };
  #endregion Lookup Data
}
