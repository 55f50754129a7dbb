/*
 * Writes a standard 44-byte RIFF/WAVE header for 16-bit PCM, then calls sample for every frame and
 * each channel within it, so the callback sets every sample value.
 */
using System;
using System.IO;

/// <summary>Writes the 16-bit PCM wave files that 004's tests open (channels interleaved per frame).</summary>
internal static class TestWave
{
    internal static void WritePcm16(string path, int rate, int channels, int frames, Func<int, int, short> sample)
    {
        using (var writer = new BinaryWriter(File.Create(path)))
        {
            writer.Write("RIFF".ToCharArray());
            // 36 header bytes plus the data: 4800 stereo frames give 36 + 19200 = 19236.
            writer.Write(36 + frames * 2 * channels);
            writer.Write("WAVEfmt ".ToCharArray());
            writer.Write(16);
            writer.Write((short)1);
            writer.Write((short)channels);
            writer.Write(rate);
            // Byte rate is the sample rate times the block align: 48000 Hz stereo gives 192000.
            writer.Write(rate * 2 * channels);
            // Block align is 2 bytes per channel, so 4 for stereo.
            writer.Write((short)(2 * channels));
            writer.Write((short)16);
            writer.Write("data".ToCharArray());
            writer.Write(frames * 2 * channels);
            for (int frame = 0; frame < frames; frame++)
                for (int channel = 0; channel < channels; channel++)
                    writer.Write(sample(frame, channel));
        }
    }
}
