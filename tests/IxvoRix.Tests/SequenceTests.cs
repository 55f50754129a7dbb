/*
 * Fills Sequence buffers by channel and frame index, reads the values back, and checks rounding,
 * clipping and sign at the integer formats' limits. A save and load round trip shows that the
 * scale changes with the format: 16-bit values load into a float sequence divided by 32767.
 */
using System;
using System.IO;
using IxvoRix;
using Xunit;

namespace IxvoRix.Tests
{
    /// <summary>
    /// Sequence: interleaved samples in the sequence's own format and scale.
    /// </summary>
    public class SequenceTests
    {
        [Fact]
        public void IntegerFormatsRoundAndClipToTheirRange()
        {
            // Two channels of three frames. GetValue takes the channel first and the frame second.
            using (var seq = new Sequence(FormatType.FORMAT_X16, 2, 3, 48000))
            {
                // 1000.4 rounds to 1000. The next two values lie outside 16 bits and clip to 32767
                // and -32768.
                seq.SetValue(0, 0, 1000.4);
                seq.SetValue(1, 0, 40000.0);
                seq.SetValue(0, 2, -40000.0);

                Assert.Equal(1000.0, seq.GetValue(0, 0));
                Assert.Equal(32767.0, seq.GetValue(1, 0));
                Assert.Equal(-32768.0, seq.GetValue(0, 2));
                // A slot that was never set reads 0.
                Assert.Equal(0.0, seq.GetValue(1, 2));
            }
        }

        [Fact]
        public void PackedTwentyFourBitSamplesKeepTheirSign()
        {
            using (var seq = new Sequence(FormatType.FORMAT_X24, 1, 2, 48000))
            {
                // -2^23 and 2^23 - 1 are the ends of the 24-bit range. The negative end shows that
                // the top bit is sign-extended on read.
                seq.SetValue(0, 0, -8388608.0);
                seq.SetValue(0, 1, 8388607.0);

                Assert.Equal(-8388608.0, seq.GetValue(0, 0));
                Assert.Equal(8388607.0, seq.GetValue(0, 1));
            }
        }

        [Fact]
        public void SavedSequenceLoadsIntoAnotherFormatAtItsScale()
        {
            string path = Path.Combine(Path.GetTempPath(), "IxvoRixSequence-" + Guid.NewGuid().ToString("N") + ".wav");
            try
            {
                using (var seq = new Sequence(FormatType.FORMAT_X16, 2, 2, 32000))
                {
                    seq.SetValue(0, 0, 16384.0);
                    seq.SetValue(1, 1, -32767.0);
                    Assert.Equal(0, seq.Save(path));
                }
                // Only the format and channel count are given; Load supplies the frame count and
                // rate.
                using (var loaded = new Sequence(FormatType.FORMAT_F64, 2))
                {
                    Assert.Equal(0, loaded.Load(path));

                    Assert.Equal(2, loaded.FrameCount);
                    Assert.Equal(32000, loaded.SampleRate);
                    // 16384 / 32767 is about 0.50002, not exactly 0.5, because the divisor is
                    // 32767.
                    Assert.Equal(16384.0 / 32767.0, loaded.GetValue(0, 0), 12);
                    Assert.Equal(-1.0, loaded.GetValue(1, 1), 12);
                    Assert.Equal(0.0, loaded.GetValue(1, 0));
                }
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
