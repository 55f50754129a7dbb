/*
 * Parses a binary header from a stream: a fixed 40-byte block checked against a signature,
 * followed by a table of 8-byte entries. When the signature does not match, the other fields keep
 * their constructor defaults and Entries stays null.
 */
using System;
using System.IO;

internal sealed class FileHeader
{
    private int _signature;
    private int _version;
    private int _flags;
    private int _reserved;
    private long _dataOffset;
    private long _dataLength;
    private int _entryCount;

    internal ChannelValues[] Entries;

    internal FileHeader()
    {
        SetSignature(0);
        SetVersion(-1);
        SetEntryCount(0);
    }

    internal void ReadHeader(FileStream stream)
    {
        // Sized for the full 40-byte header; the first read fills only bytes 0–11 so the signature
        // can be checked before reading on.
        byte[] buffer = new byte[40];
        stream.Read(buffer, 0, 12);
        SetSignature(BitConverter.ToInt32(buffer, 0));
        if (GetSignature() == 439041118)
        {
            // Fills bytes 12–39, after which offsets are absolute: version at 4, flags 8, reserved
            // 12, data offset 16 and data length 24 (8 bytes each), entry count 32.
            stream.Read(buffer, 12, 28);
            SetVersion(BitConverter.ToInt32(buffer, 4));
            SetFlags(BitConverter.ToInt32(buffer, 8));
            SetReserved(BitConverter.ToInt32(buffer, 12));
            SetDataOffset(BitConverter.ToInt64(buffer, 16));
            SetDataLength(BitConverter.ToInt64(buffer, 24));
            SetEntryCount(BitConverter.ToInt32(buffer, 32));
            Entries = new ChannelValues[GetEntryCount()];
            // Each entry reuses the start of buffer for two 32-bit ints in machine byte order; an
            // entry count of 3, for example, consumes 24 more bytes.
            for (int i = 0; i < GetEntryCount(); i++)
            {
                stream.Read(buffer, 0, 8);
                Entries[i] = new ChannelValues();
                Entries[i].SetFirstValue(BitConverter.ToInt32(buffer, 0));
                Entries[i].SetSecondValue(BitConverter.ToInt32(buffer, 4));
            }
        }
    }

    internal int GetSignature()
    {
        return _signature;
    }

    private void SetSignature(int value)
    {
        _signature = value;
    }

    internal int GetVersion()
    {
        return _version;
    }

    private void SetVersion(int value)
    {
        _version = value;
    }

    internal int GetFlags()
    {
        return _flags;
    }

    private void SetFlags(int value)
    {
        _flags = value;
    }

    internal int GetReserved()
    {
        return _reserved;
    }

    private void SetReserved(int value)
    {
        _reserved = value;
    }

    internal long GetDataOffset()
    {
        return _dataOffset;
    }

    private void SetDataOffset(long value)
    {
        _dataOffset = value;
    }

    internal long GetDataLength()
    {
        return _dataLength;
    }

    private void SetDataLength(long value)
    {
        _dataLength = value;
    }

    internal int GetEntryCount()
    {
        return _entryCount;
    }

    private void SetEntryCount(int value)
    {
        _entryCount = value;
    }
}
