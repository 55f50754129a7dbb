using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using IxvoRix;

/// <summary>
/// RIFF WAVE files for the wave header (WaveFileDef): the format chunk, the samples as doubles in
/// -1..1 in the channel buffers, and the header's own fields as XML in a "wdef" chunk.
/// </summary>
internal unsafe partial class Module1
{
    private const int WaveFormatOffset = 280;
    private const int ChannelScaleOffset = 2756;
    private const ushort WAVE_FORMAT_PCM = 1;
    private const ushort WAVE_FORMAT_IEEE_FLOAT = 3;
    private const ushort WAVE_FORMAT_EXTENSIBLE = 0xFFFE;
    // Error numbers of the program's error list.
    private const short E_BAD_FILE_NAME = 6;
    private const short E_CORRUPT_FILE = 8;
    private const short E_BAD_IMPORT_FORMAT = 10;

    /// <summary>
    /// Where the format chunk and the data chunk lie in a RIFF WAVE file.
    /// </summary>
    private struct WaveChunks
    {
        internal long DataStart;
        internal int DataSize;
        internal byte[] Definition;
        internal short Error;
    }

    private static WaveChunks ReadChunks(WaveFileDef* wave, bool readFormat)
    {
        var chunks = new WaveChunks();
        string name = new string((sbyte*)wave);
        if (!File.Exists(name))
        {
            chunks.Error = E_BAD_FILE_NAME;
            return chunks;
        }
        using (var reader = new BinaryReader(File.OpenRead(name)))
        {
            Stream stream = reader.BaseStream;
            if (stream.Length < 12 || new string(reader.ReadChars(4)) != "RIFF")
            {
                chunks.Error = E_CORRUPT_FILE;
                return chunks;
            }
            reader.ReadInt32();
            if (new string(reader.ReadChars(4)) != "WAVE")
            {
                chunks.Error = E_CORRUPT_FILE;
                return chunks;
            }
            bool format = false;
            // Chunks are word aligned: an odd-sized chunk is followed by one pad byte.
            while (stream.Position + 8 <= stream.Length)
            {
                string id = new string(reader.ReadChars(4));
                uint size = reader.ReadUInt32();
                long next = stream.Position + size + (size & 1);
                if (id == "fmt ")
                {
                    byte[] fmt = reader.ReadBytes((int)Math.Min(size, 40u));
                    if (readFormat)
                    {
                        byte* target = (byte*)wave + WaveFormatOffset;
                        for (int i = 0; i < 40; i++)
                            target[i] = i < fmt.Length ? fmt[i] : (byte)0;
                    }
                    format = true;
                }
                else if (id == "data")
                {
                    chunks.DataStart = stream.Position;
                    chunks.DataSize = (int)Math.Min(size, stream.Length - stream.Position);
                }
                else if (id == "wdef")
                {
                    chunks.Definition = reader.ReadBytes((int)size);
                }
                stream.Position = next;
            }
            if (!format || chunks.DataStart == 0)
                chunks.Error = E_CORRUPT_FILE;
        }
        return chunks;
    }

    /// <summary>
    /// Reads the format, the sample count and the header fields of the file named at the start of
    /// the header. start and whole are 0 and 1 for the whole file, as OpenWave and GetWaveHeader ask.
    /// </summary>
    internal static short ReadWaveHeader(WaveFileDef* wave, int start, int whole)
    {
        WaveChunks chunks = ReadChunks(wave, true);
        if (chunks.Error != 0)
            return chunks.Error;
        byte* fields = (byte*)wave;
        ushort blockAlign = *(ushort*)(fields + BlockAlignOffset);
        if (blockAlign == 0 || WaveFormatExtensible2Format((WAVEFORMATEXTENSIBLE*)(fields + WaveFormatOffset)) == AudioFile.FormatType.FORMAT_UNKNOWN)
            return E_BAD_IMPORT_FORMAT;
        *(int*)(fields + SampleCountOffset) = chunks.DataSize / blockAlign - start;
        // Samples are read at the file's own scale.
        ((float*)(fields + ChannelScaleOffset))[0] = 1f;
        ((float*)(fields + ChannelScaleOffset))[1] = 1f;
        if (chunks.Definition != null)
            return LoadWaveDefinition(chunks.Definition, wave);
        return 0;
    }

    /// <summary>
    /// Reads the samples of the (at most two) channels into fresh channel buffers.
    /// </summary>
    internal static short ReadWaveData(WaveFileDef* wave, int start, int whole)
    {
        byte* fields = (byte*)wave;
        ushort channels = *(ushort*)(fields + ChannelCountOffset);
        if (channels > 2)
            return 219;
        WaveChunks chunks = ReadChunks(wave, false);
        if (chunks.Error != 0)
            return chunks.Error;
        ushort blockAlign = *(ushort*)(fields + BlockAlignOffset);
        if (blockAlign == 0 || WaveFormatExtensible2Format((WAVEFORMATEXTENSIBLE*)(fields + WaveFormatOffset)) == AudioFile.FormatType.FORMAT_UNKNOWN)
            return E_BAD_IMPORT_FORMAT;
        int sampleCount = *(int*)(fields + SampleCountOffset);
        byte[] merged = new byte[(long)sampleCount * blockAlign];
        using (var stream = File.OpenRead(new string((sbyte*)wave)))
        {
            stream.Position = chunks.DataStart + (long)start * blockAlign;
            int read = 0;
            while (read < merged.Length)
            {
                int n = stream.Read(merged, read, merged.Length - read);
                if (n <= 0)
                    break;
                read += n;
            }
        }
        CloseWave(wave);
        void** buffers = (void**)(fields + ChannelBuffersOffset);
        for (int ch = 0; ch < channels; ch++)
        {
            buffers[ch] = newArray((uint)(Math.Max(sampleCount, 1) * sizeof(double)));
        }
        ushort tag = *(ushort*)(fields + WaveFormatOffset);
        if (tag == WAVE_FORMAT_EXTENSIBLE)
            tag = *(ushort*)(fields + WaveFormatOffset + 24);
        fixed (byte* pMerged = merged)
        {
            if (tag == WAVE_FORMAT_IEEE_FLOAT)
                return ExtractFloatChannels(wave, (sbyte*)pMerged, 0, 1);
            return ExtractPcmChannels(wave, (sbyte*)pMerged, 0, 1);
        }
    }

    /// <summary>
    /// Copies one channel of interleaved integer PCM into channel buffer chDst as -1..1 values,
    /// times the channel's scale.
    /// </summary>
    internal static short ExtractPcmChannel(WaveFileDef* InFile, sbyte* pMerged, short chSrc, short chDst)
    {
        byte* fields = (byte*)InFile;
        int channels = *(ushort*)(fields + ChannelCountOffset);
        int bytesPerSample = *(ushort*)(fields + BlockAlignOffset) / channels;
        int sampleCount = *(int*)(fields + SampleCountOffset);
        AudioFile.FormatType format = WaveFormatExtensible2Format((WAVEFORMATEXTENSIBLE*)(fields + WaveFormatOffset));
        double scale = ((float*)(fields + ChannelScaleOffset))[chDst];
        double* target = (double*)((void**)(fields + ChannelBuffersOffset))[chDst];
        byte* source = (byte*)pMerged + chSrc * bytesPerSample;
        int step = channels * bytesPerSample;
        for (int i = 0; i < sampleCount; i++, source += step)
        {
            double value;
            switch (bytesPerSample)
            {
                case 2: value = *(short*)source / 32767.0; break;
                case 3: value = Sequence.Read24(source) / 8388607.0; break;
                case 4:
                    // 24 valid bits in a 32-bit container stand in its upper three bytes.
                    value = format == AudioFile.FormatType.FORMAT_X24B ? (*(int*)source >> 8) / 8388607.0 : *(int*)source / 2147483647.0;
                    break;
                default: return E_BAD_IMPORT_FORMAT;
            }
            target[i] = value * scale;
        }
        return 0;
    }

    internal static void ReleaseBuffer(void* buffer) => deleteArray(buffer);

    /// <summary>
    /// The sample format a WAVEFORMATEX or WAVEFORMATEXTENSIBLE describes.
    /// </summary>
    internal static AudioFile.FormatType WaveFormatExtensible2Format(WAVEFORMATEXTENSIBLE* format)
    {
        byte* fmt = (byte*)format;
        ushort tag = *(ushort*)fmt;
        ushort bits = *(ushort*)(fmt + 14);
        ushort validBits = bits;
        if (tag == WAVE_FORMAT_EXTENSIBLE)
        {
            validBits = *(ushort*)(fmt + 18);
            tag = *(ushort*)(fmt + 24);
        }
        if (tag == WAVE_FORMAT_PCM)
        {
            switch (bits)
            {
                case 16: return AudioFile.FormatType.FORMAT_X16;
                case 24: return AudioFile.FormatType.FORMAT_X24;
                case 32: return validBits == 24 ? AudioFile.FormatType.FORMAT_X24B : AudioFile.FormatType.FORMAT_X32;
            }
        }
        else if (tag == WAVE_FORMAT_IEEE_FLOAT)
        {
            if (bits == 32)
                return AudioFile.FormatType.FORMAT_F32;
            if (bits == 64)
                return AudioFile.FormatType.FORMAT_F64;
        }
        return AudioFile.FormatType.FORMAT_UNKNOWN;
    }

    /// <summary>
    /// Writes the tag, sample size, block align and byte rate of a format, keeping the channel
    /// count and rate. 24 bits in 32 is written as WAVE_FORMAT_EXTENSIBLE.
    /// </summary>
    internal static void Format2WaveFormatExtensible(AudioFile.FormatType type, WAVEFORMATEXTENSIBLE* format)
    {
        byte* fmt = (byte*)format;
        ushort bytes = (ushort)Sequence.BytesInFormat((FormatType)type);
        ushort tag = type == AudioFile.FormatType.FORMAT_F32 || type == AudioFile.FormatType.FORMAT_F64 ? WAVE_FORMAT_IEEE_FLOAT : WAVE_FORMAT_PCM;
        ushort channels = *(ushort*)(fmt + 2);
        *(ushort*)fmt = type == AudioFile.FormatType.FORMAT_X24B ? WAVE_FORMAT_EXTENSIBLE : tag;
        *(ushort*)(fmt + 12) = (ushort)(bytes * channels);
        *(uint*)(fmt + 8) = (uint)(bytes * channels) * *(uint*)(fmt + 4);
        *(ushort*)(fmt + 14) = (ushort)(bytes * 8);
        *(ushort*)(fmt + 16) = (ushort)(type == AudioFile.FormatType.FORMAT_X24B ? 22 : 0);
        *(ushort*)(fmt + 18) = (ushort)(type == AudioFile.FormatType.FORMAT_X24B ? 24 : 0);
        *(uint*)(fmt + 20) = 0;
        // SubFormat GUID {0000xxxx-0000-0010-8000-00AA00389B71} of the tag.
        byte[] guid = new Guid(tag, 0, 0x10, 0x80, 0x00, 0x00, 0xAA, 0x00, 0x38, 0x9B, 0x71).ToByteArray();
        for (int i = 0; i < 16; i++)
            fmt[24 + i] = type == AudioFile.FormatType.FORMAT_X24B ? guid[i] : (byte)0;
    }

    /// <summary>
    /// Saves the header and samples to NewName in the given sample format (an AudioFile.FormatType
    /// value); the header keeps its own format.
    /// </summary>
    internal static short SaveWaveAs(WaveFileDef* WaveFile, sbyte* NewName, short format)
    {
        var type = (AudioFile.FormatType)format;
        if (Sequence.BytesInFormat((FormatType)type) == 0)
            return E_BAD_IMPORT_FORMAT;
        byte* fields = (byte*)WaveFile;
        string name = new string(NewName);
        int channels = *(ushort*)(fields + ChannelCountOffset);
        int sampleCount = *(int*)(fields + SampleCountOffset);
        // The format chunk is made on a copy, so the header keeps its own format.
        byte* fmt = stackalloc byte[40];
        for (int i = 0; i < 40; i++)
            fmt[i] = fields[WaveFormatOffset + i];
        Format2WaveFormatExtensible(type, (WAVEFORMATEXTENSIBLE*)fmt);
        int bytes = Sequence.BytesInFormat((FormatType)type);
        int fmtSize = type == AudioFile.FormatType.FORMAT_X24B ? 40 : (*(ushort*)fmt == WAVE_FORMAT_PCM ? 16 : 18);
        byte[] data = new byte[(long)sampleCount * channels * bytes];
        byte[] samples = new byte[(long)sampleCount * 4];
        bool dither = GetSetting(3) != 0;
        for (int ch = 0; ch < channels; ch++)
        {
            // The channel's scale is kept in the header's wdef chunk; samples are read back times it.
            ((float*)(fields + ChannelScaleOffset))[ch] = 1f;
            double* source = (double*)((void**)(fields + ChannelBuffersOffset))[ch];
            if (source == null)
                continue;
            double peak = 1d;
            fixed (byte* pData = data)
            fixed (byte* pSamples = samples)
            {
                for (int i = 0; i < sampleCount; i++)
                {
                    peak = Math.Max(peak, Math.Abs(source[i]));
                    byte* target = pData + ((long)i * channels + ch) * bytes;
                    switch (type)
                    {
                        case AudioFile.FormatType.FORMAT_F32: *(float*)target = (float)source[i]; break;
                        case AudioFile.FormatType.FORMAT_F64: *(double*)target = source[i]; break;
                    }
                }
                if (type != AudioFile.FormatType.FORMAT_F32 && type != AudioFile.FormatType.FORMAT_F64)
                {
                    // Integer samples: one channel at a time through the converters, then
                    // interleaved; 24 in 32 goes in the container's upper three bytes. A channel
                    // beyond full scale (and any dithered one) is scaled to its peak, the channel's scale.
                    short size = (short)(type == AudioFile.FormatType.FORMAT_X24B ? 3 : bytes);
                    ((float*)(fields + ChannelScaleOffset))[ch] = (float)(dither
                        ? DitherToBytes(source, (sbyte*)pSamples, sampleCount, size)
                        : ConvertToBytes(source, (sbyte*)pSamples, sampleCount, size, peak > 1d));
                    for (int i = 0; i < sampleCount; i++)
                    {
                        byte* target = pData + ((long)i * channels + ch) * bytes;
                        for (int b = 0; b < size; b++)
                            target[bytes - size + b] = pSamples[i * size + b];
                    }
                }
            }
        }
        byte[] definition = Encoding.UTF8.GetBytes(SaveWaveDefinition(WaveFile).OuterXml);
        try
        {
            using (var writer = new BinaryWriter(File.Create(name)))
            {
                int riffSize = 4 + 8 + fmtSize + 8 + data.Length + (data.Length & 1) + 8 + definition.Length + (definition.Length & 1);
                writer.Write(Encoding.ASCII.GetBytes("RIFF"));
                writer.Write(riffSize);
                writer.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                writer.Write(fmtSize);
                for (int i = 0; i < fmtSize; i++)
                    writer.Write(fmt[i]);
                writer.Write(Encoding.ASCII.GetBytes("data"));
                writer.Write(data.Length);
                writer.Write(data);
                if ((data.Length & 1) != 0)
                    writer.Write((byte)0);
                writer.Write(Encoding.ASCII.GetBytes("wdef"));
                writer.Write(definition.Length);
                writer.Write(definition);
                if ((definition.Length & 1) != 0)
                    writer.Write((byte)0);
            }
        }
        catch (IOException)
        {
            return E_BAD_FILE_NAME;
        }
        catch (UnauthorizedAccessException)
        {
            return E_BAD_FILE_NAME;
        }
        return 0;
    }

    /// <summary>
    /// Saves in the header's own sample format, or in the default format when it has none.
    /// </summary>
    internal static short SaveWave(WaveFileDef* wave, sbyte* name)
    {
        AudioFile.FormatType type = WaveFormatExtensible2Format((WAVEFORMATEXTENSIBLE*)((byte*)wave + WaveFormatOffset));
        if (type == AudioFile.FormatType.FORMAT_UNKNOWN)
            return SaveWaveDefault(wave, name);
        return SaveWaveAs(wave, name, (short)type);
    }

    // The header fields kept in the "wdef" chunk: element name, offset, kind and count
    // (s: short, i: int, f: float, b: raw bytes, t: ANSI text of count bytes). The speech block shares
    // its bytes with the calibration unit and the speech flags, so it is kept as raw bytes.
    private static readonly (string Name, int Offset, char Kind, short Count)[] WaveDefinitionFields =
    {
        ("version", 320, 'i', 1), ("date", 324, 'i', 1), ("major", 328, 's', 1), ("minor", 330, 's', 1),
        ("revision", 332, 's', 1), ("avgcount", 334, 's', 1), ("stimulus", 336, 's', 1), ("receiver", 338, 's', 1),
        ("filter", 340, 's', 1), ("meas", 342, 's', 1), ("mic0", 344, 't', 256), ("mic1", 600, 't', 256),
        ("userstimname", 856, 't', 260), ("device", 1116, 't', 256), ("echoid", 1372, 's', 1),
        ("probedist", 1376, 'f', 1), ("ambient", 1380, 'f', 3), ("start", 1392, 'i', 2), ("xyz", 1400, 'f', 3),
        ("srcnum", 1412, 'i', 1), ("recnum", 1416, 'i', 1), ("rotate", 1420, 'i', 1), ("wndrise", 1424, 'f', 2),
        ("wndflat", 1432, 'f', 2), ("wndfall", 1440, 'f', 2), ("wndpos", 1448, 'f', 2), ("modified", 1456, 'b', 1),
        ("active", 1457, 'b', 1), ("guid", 1460, 'b', 16), ("project", 1476, 't', 256), ("position", 1732, 't', 256),
        ("engineer", 1988, 't', 256), ("copyright", 2244, 't', 256), ("comments", 2500, 't', 256), ("scale", ChannelScaleOffset, 'f', 2),
        ("gainint", 2764, 'f', 24), ("sysid", 2860, 't', 256), ("lvl_calid", 3116, 't', 256), ("caltype", 3372, 's', 1),
        ("reference", 3376, 'f', 1), ("speech", 3380, 'b', 124)
    };

    private static XmlDocument SaveWaveDefinition(WaveFileDef* wave)
    {
        byte* fields = (byte*)wave;
        var doc = new XmlDocument();
        XmlNode root = doc.AppendChild(doc.CreateElement("WaveDefinition"));
        foreach (var field in WaveDefinitionFields)
        {
            sbyte* name = (sbyte*)Marshal.StringToHGlobalAnsi(field.Name);
            byte* p = fields + field.Offset;
            switch (field.Kind)
            {
                case 's': XmlAppendChild(doc, root, name, (int)*(short*)p); break;
                case 'i': XmlAppendChild(doc, root, name, *(int*)p); break;
                case 'f': XmlAppendChild(doc, root, name, (float*)p, field.Count); break;
                case 'b':
                    byte[] raw = new byte[field.Count];
                    Marshal.Copy((IntPtr)p, raw, 0, field.Count);
                    XmlAppendChild(doc, root, name, Convert.ToBase64String(raw));
                    break;
                case 't': XmlAppendChild(doc, root, name, (sbyte*)p); break;
            }
            Marshal.FreeHGlobal((IntPtr)name);
        }
        return doc;
    }

    /// <summary>
    /// Reads the header fields from a "wdef" document; fields it does not hold are left as they are.
    /// </summary>
    internal static short ReadSettingsXml(XmlDocument doc, WaveFileDef* wave)
    {
        byte* fields = (byte*)wave;
        XmlNode root = doc.DocumentElement;
        if (root == null)
            return E_CORRUPT_FILE;
        foreach (var field in WaveDefinitionFields)
        {
            if (root.SelectSingleNode(field.Name) == null)
                continue;
            sbyte* name = (sbyte*)Marshal.StringToHGlobalAnsi(field.Name);
            byte* p = fields + field.Offset;
            switch (field.Kind)
            {
                case 's': *(short*)p = (short)XmlReadNodeValue(root, name, 0); break;
                case 'i': *(int*)p = XmlReadNodeValue(root, name, 0); break;
                case 'f': XmlReadNodeValue(root, name, (float*)p, field.Count, 0f); break;
                case 'b':
                    byte[] raw = Convert.FromBase64String(XmlReadNodeValue(root, name, string.Empty));
                    Marshal.Copy(raw, 0, (IntPtr)p, Math.Min(raw.Length, (int)field.Count));
                    break;
                case 't': XmlReadNodeValue(root, name, (sbyte*)p, field.Count, (sbyte*)p); break;
            }
            Marshal.FreeHGlobal((IntPtr)name);
        }
        return 0;
    }
}
