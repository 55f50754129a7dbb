/*
 * Picks a converter for a bit depth that packs integer samples into bytes (Transform) and unpacks
 * bytes back into integers (Fill). The first factory uses 1 to 4 bytes per sample, low byte first.
 * The second factory uses 2 bytes per sample for every depth. Transform returns the number of
 * bytes written, and Fill reads exactly as many samples as its integer array holds.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Creates converters between raw sample bytes and integer samples
/// </summary>
internal static class SampleConverters
{
    /// <summary>
    /// This method returns a converter for the given number of bits
    /// </summary>
    /// <param name="bits">Number of bits per sample</param>
    /// <returns>Converter</returns>
    /// <exception cref="NotSupportedException">If the number of bits is wrong</exception>
    internal static BufferTransformBase CreateConverter(int bits)
    {
        switch (bits)
        {
            case 8: return new Unsigned8Bit();
            case 16: return new Int16();
            case 24: return new Int24();
            case 32: return new Int32();
        }
        throw new NotSupportedException();
    }

    /// <summary>
    /// This method returns a big-endian converter for the given number of bits
    /// </summary>
    /// <param name="bits">Number of bits per sample</param>
    /// <returns>Converter</returns>
    /// <exception cref="NotSupportedException">If the number of bits is wrong</exception>
    internal static BufferTransformBase CreateBigEndianConverter(int bits)
    {
        switch (bits)
        {
            case 8: return new Int16BigEndian();
            case 16: return new Int16();
            case 24: return new Int24Padded();
            case 32: return new Int16InHighBits();
        }
        throw new NotSupportedException();
    }

    private sealed class Int24Padded : BufferTransformBase
    {
        internal override int Transform(IEnumerable<int> a, byte[] b)
        {
            int i = 0;
            foreach (var v in a)
            {
                // Keeps only bits 8 to 23, low byte first, so 0x123456 is written as 0x34, 0x12
                // and its lowest byte is dropped.
                b[i++] = (byte)(v >> 8);
                b[i++] = (byte)(v >> 16);
            }
            return i;
        }

        internal override void Fill(byte[] a, int[] b)
        {
            for (int i = 0; i < b.Length; i++)
            {
                // The sbyte cast sign-extends the upper byte, so 0x34, 0x92 reads back as
                // 0xFF923400, a negative value whose low 8 bits are zero.
                b[i] = (a[2 * i] << 8) | ((sbyte)a[2 * i + 1] << 16);
            }
        }
    }

    private sealed class Unsigned8Bit : BufferTransformBase
    {
        internal override int Transform(IEnumerable<int> a, byte[] b)
        {
            int i = 0;
            foreach (var v in a)
            {
                // Adding 128 maps -128..127 onto 0..255, so -1 is stored as 127.
                b[i++] = (byte)(v + 128);
            }
            return i;
        }

        internal override void Fill(byte[] a, int[] b)
        {
            for (int i = 0; i < b.Length; i++)
            {
                // The reverse shift, so a stored byte of 0 reads back as -128.
                b[i] = a[i] - 128;
            }
        }
    }

    private sealed class Int32 : BufferTransformBase
    {
        internal override int Transform(IEnumerable<int> a, byte[] b)
        {
            int i = 0;
            foreach (var v in a)
            {
                b[i++] = (byte)(v);
                b[i++] = (byte)(v >> 8);
                b[i++] = (byte)(v >> 16);
                b[i++] = (byte)(v >> 24);
            }
            return i;
        }

        internal override void Fill(byte[] a, int[] b)
        {
            for (int i = 0; i < b.Length; i++)
            {
                // The fourth byte, shifted by 24, already lands in the sign bit, so no sign
                // extension is needed.
                b[i] = a[4 * i] | (a[4 * i + 1] << 8) | (a[4 * i + 2] << 16) | (a[4 * i + 3] << 24);
            }
        }
    }

    private sealed class Int16InHighBits : BufferTransformBase
    {
        internal override int Transform(IEnumerable<int> a, byte[] b)
        {
            int i = 0;
            foreach (var v in a)
            {
                // Keeps bits 16 to 31, so 0x12345678 is written as 0x34, 0x12 and Fill restores it
                // as 0x12340000.
                b[i++] = (byte)(v >> 16);
                b[i++] = (byte)(v >> 24);
            }
            return i;
        }

        internal override void Fill(byte[] a, int[] b)
        {
            for (int i = 0; i < b.Length; i++)
            {
                b[i] = (a[2 * i] << 16) | (a[2 * i + 1] << 24);
            }
        }
    }

    private sealed class Int16BigEndian : BufferTransformBase
    {
        internal override int Transform(IEnumerable<int> a, byte[] b)
        {
            int i = 0;
            foreach (var v in a)
            {
                // Writes a zero byte and then the value's low byte; Fill reads only that second
                // byte, unsigned, so -1 is written as 0x00, 0xFF and read back as 255.
                b[i++] = 0;
                b[i++] = (byte)v;
            }
            return i;
        }

        internal override void Fill(byte[] a, int[] b)
        {
            for (int i = 0; i < b.Length; i++)
            {
                b[i] = a[i * 2 + 1];
            }
        }
    }

    private sealed class Int16 : BufferTransformBase
    {
        internal override int Transform(IEnumerable<int> a, byte[] b)
        {
            int i = 0;
            foreach (var v in a)
            {
                b[i++] = (byte)(v);
                b[i++] = (byte)(v >> 8);
            }
            return i;
        }

        internal override void Fill(byte[] a, int[] b)
        {
            for (int i = 0; i < b.Length; i++)
            {
                // The short cast sign-extends, so the bytes 0xFF, 0xFF read back as -1.
                b[i] = (short)(a[2 * i] | (a[2 * i + 1] << 8));
            }
        }
    }

    private sealed class Int24 : BufferTransformBase
    {
        internal override int Transform(IEnumerable<int> a, byte[] b)
        {
            int i = 0;
            foreach (var v in a)
            {
                b[i++] = (byte)(v);
                b[i++] = (byte)(v >> 8);
                b[i++] = (byte)(v >> 16);
            }
            return i;
        }

        internal override void Fill(byte[] a, int[] b)
        {
            for (int i = 0; i < b.Length; i++)
            {
                // The sbyte cast sign-extends the third byte, so 0x00, 0x00, 0x80 reads back as
                // -8388608.
                b[i] = a[3 * i] | (a[3 * i + 1] << 8) | ((sbyte)a[3 * i + 2] << 16);
            }
        }
    }
}
