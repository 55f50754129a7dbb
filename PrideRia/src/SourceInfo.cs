/// <summary>
/// Holds a channel number, a name, an offset and a length. Each is read and written through its own
/// Get and Set method with no checks. Until set they are 0 or null.
/// </summary>
internal sealed class SourceInfo
{
    private short channel;
    private string name;
    private long offset;
    private long length;

    internal short GetChannel()
    {
        return channel;
    }

    internal void SetChannel(short value)
    {
        channel = value;
    }

    internal string GetName()
    {
        return name;
    }

    internal void SetName(string value)
    {
        name = value;
    }

    internal long GetOffset()
    {
        return offset;
    }

    internal void SetOffset(long value)
    {
        offset = value;
    }

    internal long GetLength()
    {
        return length;
    }

    internal void SetLength(long value)
    {
        length = value;
    }
}
