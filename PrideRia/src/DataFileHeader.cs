/*
 * Parses a binary file header from a FileStream. Read takes 32 bytes at the stream's current
 * position, in the machine's byte order: a 32-bit magic value, version, 64-bit sample count,
 * 64-bit data offset, checksum and entry count. It then reads one 20-byte record per entry into
 * ChannelValues. All setters are private, so only the constructor and Read change the state that
 * the getters expose.
 */
using System;
using System.IO;

internal sealed class DataFileHeader
{
    private int _magic;
    private int _version;
    private long _sampleCount;
    private long _dataOffset;
    private int _checksum;
    private int _entryCount;
    internal ChannelValues[] Entries;

    /// <summary>
    /// Before Read, version -1 and entry count 0 mark an unread header, and Entries stays null.
    /// </summary>
    internal DataFileHeader()
    {
        SetMagic(0);
        SetVersion(-1);
        SetEntryCount(0);
    }

    internal void Read(FileStream p_FileStream)
    {
        var l_header = new byte[32];

        p_FileStream.Read(l_header, 0, 32);

        SetMagic(BitConverter.ToInt32(l_header, 0));

        // On a mismatch every later field keeps its constructor default and Entries stays null,
        // though the stream has still moved past the 32 bytes.
        if (GetMagic() == 0x1A2B3C4D)
        {
            SetVersion(BitConverter.ToInt32(l_header, 4));

            SetSampleCount(BitConverter.ToInt64(l_header, 8));

            SetDataOffset(BitConverter.ToInt64(l_header, 16));

            SetChecksum(BitConverter.ToInt32(l_header, 24));

            SetEntryCount(BitConverter.ToInt32(l_header, 28));

            // The count is used as read: zero gives an empty array, and a negative count makes the
            // allocation throw.
            Entries = new ChannelValues[GetEntryCount()];

            for (var i = 0; i < GetEntryCount(); i++)
            {
                // The header buffer is reused, so entries must follow the header back to back.
                // Each record's values come from offsets 0, 4, 12 and 16.
                p_FileStream.Read(l_header, 0, 20);
                Entries[i] = new ChannelValues();
                Entries[i].SetFirstValue(BitConverter.ToInt32(l_header, 0));
                Entries[i].SetSecondValue(BitConverter.ToInt32(l_header, 4));
                Entries[i].SetThirdValue(BitConverter.ToInt32(l_header, 12));
                Entries[i].SetFourthValue(BitConverter.ToInt32(l_header, 16));
            }
        }
    }

    internal int GetMagic() { return _magic; }

    private void SetMagic(int p_value) { _magic = p_value; }

    internal int GetVersion() { return _version; }

    private void SetVersion(int p_value) { _version = p_value; }

    internal long GetSampleCount() { return _sampleCount; }

    private void SetSampleCount(long p_value) { _sampleCount = p_value; }

    internal long GetDataOffset() { return _dataOffset; }

    private void SetDataOffset(long p_value) { _dataOffset = p_value; }

    internal int GetChecksum() { return _checksum; }

    private void SetChecksum(int p_value) { _checksum = p_value; }

    internal int GetEntryCount() { return _entryCount; }

    private void SetEntryCount(int p_value) { _entryCount = p_value; }
}
