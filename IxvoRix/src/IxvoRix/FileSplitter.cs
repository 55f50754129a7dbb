using System.Collections.Generic;
using System.IO;
using System.Text;

namespace IxvoRix
{
    /// <summary>
    /// Splits a multichannel WAV file into parts of a few channels each, since a wave holds two
    /// channels at most.
    /// </summary>
    public class FileSplitter
    {
        /// <summary>
        /// Writes channels 0..n-1, n..2n-1, ... of the file into temporary WAV files of the same
        /// sample format, n = channels, and returns their names in channel order. Channels left over
        /// after the last whole part are not written.
        /// </summary>
        public static List<string> SplitWave(string fileName, short channels)
        {
            byte[] format = null, data = null;
            using (var reader = new BinaryReader(File.OpenRead(fileName)))
            {
                // RIFF header, then chunks: an id, a size and the size's bytes (padded to even).
                reader.ReadBytes(12);
                while (reader.BaseStream.Position + 8 <= reader.BaseStream.Length)
                {
                    string id = Encoding.ASCII.GetString(reader.ReadBytes(4));
                    int size = reader.ReadInt32();
                    if (id == "fmt ")
                        format = reader.ReadBytes(size);
                    else if (id == "data")
                        data = reader.ReadBytes(size);
                    else
                        reader.BaseStream.Seek(size, SeekOrigin.Current);
                    if ((size & 1) != 0 && reader.BaseStream.Position < reader.BaseStream.Length)
                        reader.BaseStream.Seek(1, SeekOrigin.Current);
                }
            }

            int fileChannels = System.BitConverter.ToInt16(format, 2);
            int rate = System.BitConverter.ToInt32(format, 4);
            int frameSize = System.BitConverter.ToInt16(format, 12);
            int partSize = frameSize / fileChannels * channels;
            int frames = data.Length / frameSize;
            var names = new List<string>();
            for (int part = 0; part < fileChannels / channels; part++)
            {
                var partFormat = (byte[])format.Clone();
                System.BitConverter.GetBytes(channels).CopyTo(partFormat, 2);
                System.BitConverter.GetBytes(rate * partSize).CopyTo(partFormat, 8);
                System.BitConverter.GetBytes((short)partSize).CopyTo(partFormat, 12);
                var partData = new byte[frames * partSize];
                for (int i = 0; i < frames; i++)
                    System.Buffer.BlockCopy(data, i * frameSize + part * partSize, partData, i * partSize, partSize);

                string name = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(fileName) + "_" + (part + 1) + ".wav");
                using (var writer = new BinaryWriter(File.Create(name)))
                {
                    writer.Write(Encoding.ASCII.GetBytes("RIFF"));
                    writer.Write(4 + 8 + partFormat.Length + 8 + (partData.Length + 1) / 2 * 2);
                    writer.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                    writer.Write(partFormat.Length);
                    writer.Write(partFormat);
                    writer.Write(Encoding.ASCII.GetBytes("data"));
                    writer.Write(partData.Length);
                    writer.Write(partData);
                    if ((partData.Length & 1) != 0)
                        writer.Write((byte)0);
                }
                names.Add(name);
            }
            return names;
        }
    }
}
