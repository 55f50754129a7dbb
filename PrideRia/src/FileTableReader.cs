/*
 * Reads a binary file table: a header with signature, version and entry count, followed by that
 * many entries. Each entry is a 16-bit name length, that many UTF-16 code units of name, then two
 * 64-bit values for offset and length. If the signature does not match, nothing more is read, so
 * the version stays -1, the count stays 0 and entries stays null.
 */
using System;
using System.IO;
using System.Text;

internal sealed class FileTableReader {
    private const int FileSignature = 1927378683;
    /// <summary>
    /// Smallest possible entry: the 2-byte length field plus the 16 bytes of offset and length,
    /// with an empty name.
    /// </summary>
    private const int MinEntrySize = 18;

    private int _signature;
    private int _version;
    private int _entryCount;
    internal SourceInfo[] entries;

    internal FileTableReader() {
        SetSignature(0);
        SetVersion(-1);
        SetEntryCount(0);
    }

    /// <summary>
    /// Reads the header and the entry table from the stream
    /// </summary>
    internal void Load(FileStream stream) {
        byte[] buffer = new byte[16];
        stream.Read(buffer, 0, 12);
        SetSignature(BitConverter.ToInt32(buffer, 0));
        if (GetSignature() == FileSignature) {
            SetVersion(BitConverter.ToInt32(buffer, 4));
            int entryCount = BitConverter.ToInt32(buffer, 8);
            // The count is limited by the bytes left, e.g. 180 remaining bytes allow at most 10
            // entries; a negative count is rejected as well.
            if (entryCount < 0 || entryCount > (stream.Length - stream.Position) / MinEntrySize)
                throw new InvalidDataException();
            SetEntryCount(entryCount);
            entries = new SourceInfo[GetEntryCount()];
            for (int i = 0; i < GetEntryCount(); i++) {
                entries[i] = new SourceInfo();
                stream.Read(buffer, 0, 2);
                short nameLength = BitConverter.ToInt16(buffer, 0);
                // The name length is stored through SetChannel, and a zero or negative length
                // leaves the name unset.
                entries[i].SetChannel(nameLength);
                if (nameLength > 0) {
                    // Each name character takes two bytes, so the check compares twice the length
                    // with the bytes left in the stream.
                    if (2L * nameLength > stream.Length - stream.Position)
                        throw new InvalidDataException();
                    byte[] nameBytes = new byte[2 * nameLength];
                    stream.Read(nameBytes, 0, 2 * nameLength);
                    entries[i].SetName(Encoding.Unicode.GetString(nameBytes));
                }
                stream.Read(buffer, 0, 16);
                entries[i].SetOffset(BitConverter.ToInt64(buffer, 0));
                entries[i].SetLength(BitConverter.ToInt64(buffer, 8));
            }
        }
    }

    internal int GetSignature() {
        return _signature;
    }

    private void SetSignature(int value) {
        _signature = value;
    }

    internal int GetVersion() {
        return _version;
    }

    private void SetVersion(int value) {
        _version = value;
    }

    internal int GetEntryCount() {
        return _entryCount;
    }

    private void SetEntryCount(int value) {
        _entryCount = value;
    }
}
