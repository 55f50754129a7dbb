/*
 * Writes minimal RIFF WAVE files by hand, loads them through AudioFile, and checks rate, channels,
 * frame count, format and samples scaled into ±1. A second test loads a float file, sets project
 * and calibration fields, saves it as 24-bit, and reloads it to show that fields and samples
 * survive. A text file must be refused with code 8. Each test instance works in its own temporary
 * directory, which Dispose removes.
 */
using System;
using System.IO;
using System.Text;
using IxvoRix;
using Xunit;

namespace IxvoRix.Tests
{
    /// <summary>
    /// RIFF WAVE files through AudioFile: a plain file as another program writes it, and the
    /// program's own save.
    /// </summary>
    public class WaveFileTests : IDisposable
    {
        /// <summary>
        /// xUnit builds one instance per test, so each test gets a fresh directory.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "IxvoRixTests-" + Guid.NewGuid().ToString("N"));

        public WaveFileTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            // Recursive delete removes every wave a test wrote.
            Directory.Delete(_dir, true);
        }

        /// <summary>A plain PCM/float WAV with only the fmt and data chunks.</summary>
        private string WritePlainWave(string name, short tag, short bits, short channels, int rate, byte[] data)
        {
            string path = Path.Combine(_dir, name);
            using (var w = new BinaryWriter(File.Create(path)))
            {
                // Bytes per frame, for example 2 * 16 / 8 = 4 for 16-bit stereo.
                short align = (short)(channels * bits / 8);
                w.Write(Encoding.ASCII.GetBytes("RIFF"));
                // RIFF size: 4 for "WAVE", 8 for the fmt header, 16 for its body and 8 for the
                // data header, plus the data. 12 data bytes give 48.
                w.Write(4 + 8 + 16 + 8 + data.Length);
                // The form type and the first chunk id written in one go. The id ends in a space.
                w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                w.Write(16);
                // WAVE format tag: 1 is integer PCM and 3 is IEEE float.
                w.Write(tag);
                w.Write(channels);
                w.Write(rate);
                // Byte rate, for example 22050 * 4 = 88200 for the stereo test.
                w.Write(rate * align);
                w.Write(align);
                w.Write(bits);
                w.Write(Encoding.ASCII.GetBytes("data"));
                w.Write(data.Length);
                w.Write(data);
            }
            return path;
        }

        private static byte[] Int16Frames(params short[] samples)
        {
            var bytes = new byte[samples.Length * 2];
            // Copies the shorts' raw bytes in memory order into the data chunk.
            Buffer.BlockCopy(samples, 0, bytes, 0, bytes.Length);
            return bytes;
        }

        [Fact]
        public void OpensAStereoPcmFileWithItsSamplesAndRate()
        {
            // Frames interleave, so channel 0 is 32767, 0, -32767 and channel 1 is -16384, 8192,
            // 1. SampleCount counts frames: 3.
            string path = WritePlainWave("stereo.wav", 1, 16, 2, 22050, Int16Frames(32767, -16384, 0, 8192, -32767, 1));

            using (var af = new AudioFile())
            {
                Assert.Equal(0, af.Load(path));

                Assert.Equal(22050, af.SampleRate);
                Assert.Equal(2, af.Channels);
                Assert.Equal(3, af.SampleCount);
                Assert.Equal(AudioFile.FormatType.FORMAT_X16, af.SampleFormat);
                // Integer samples are divided by 32767, so 32767 reads back as exactly 1.0.
                Assert.Equal(new[] { 1.0, 0.0, -1.0 }, af.get_Data(0));
                Assert.Equal(new[] { -16384 / 32767.0, 8192 / 32767.0, 1 / 32767.0 }, af.get_Data(1));
            }
        }

        [Fact]
        public void SavedFileOpensAgainWithTheSameSamplesAndFields()
        {
            var floats = new float[] { 0.25f, -0.5f, 0.125f };
            var data = new byte[floats.Length * 4];
            Buffer.BlockCopy(floats, 0, data, 0, data.Length);
            string path = WritePlainWave("mono.wav", 3, 32, 1, 48000, data);
            string saved = Path.Combine(_dir, "saved.wav");

            using (var af = new AudioFile())
            {
                Assert.Equal(0, af.Load(path));
                af.Project = "Hall B";
                af.set_GainLvlCal(0, 94.5f);
                // The plain file had no project or calibration data; both are written by this
                // 24-bit save.
                Assert.Equal(0, af.Save(saved, (short)AudioFile.FormatType.FORMAT_X24));
            }
            using (var again = new AudioFile())
            {
                Assert.Equal(0, again.Load(saved));

                Assert.Equal(AudioFile.FormatType.FORMAT_X24, again.SampleFormat);
                Assert.Equal(48000, again.SampleRate);
                Assert.Equal("Hall B", again.Project);
                Assert.Equal(94.5f, again.get_GainLvlCal(0));
                double[] samples = again.get_Data(0);
                for (int i = 0; i < floats.Length; i++)
                    Assert.Equal(floats[i], samples[i], 6);
            }
        }

        [Fact]
        public void FileThatIsNoWaveIsRefused()
        {
            string path = Path.Combine(_dir, "text.wav");
            File.WriteAllText(path, "not a wave file at all");

            using (var af = new AudioFile())
            {
                // Text without a RIFF header is refused with 8.
                Assert.Equal(8, af.Load(path));
            }
        }
    }
}
