/// <summary>
/// A FLAC sample predictor: Apply takes the latest sample and returns the prediction of the next;
/// ApplyLong does the same without narrowing to int.
/// </summary>
internal interface SampleFilter
{
    int Apply(int sample);
    long ApplyLong(int sample);
}

/// <summary>The CRC-16 of FLAC frames (polynomial x^16 + x^15 + x^2 + 1, initial value 0).</summary>
internal static class Checksum
{
    internal static ushort Update(ushort crc, byte value)
    {
        crc ^= (ushort)(value << 8);
        for (int bit = 0; bit < 8; bit++)
        {
            crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ 0x8005) : (ushort)(crc << 1);
        }
        return crc;
    }
}
