/*
 * Integer keys are mapped to strings, with repeats answered from a concurrent cache and misses
 * passed to DecodeString. The static constructor creates that cache and sets the Initialized flag
 * before any lookup can run. Private helpers read the assembly name and its public key token,
 * expand an LZ-style compressed buffer, and read little-endian integers and byte runs from a
 * stream.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

internal static partial class ResourceStrings {
    private static int counter;
    private static int key;
    private static short keyLength;
    private static DecodeFlags flags;
    private static byte[] publicKeyToken;
    private static BinaryStreamReader reader;
    private static byte[] keyBytes;
    private static int state;
    private static ConcurrentDictionary<int, string> cache;

    [MethodImpl(MethodImplOptions.NoInlining)]
    static ResourceStrings()
    {
        int intSeedA = 1020489076;
        int intSeedB = 1989582293 ^ intSeedA;
        // The static constructor runs before the first GetString call, so the cache always exists
        // when it is queried.
        cache = new ConcurrentDictionary<int, string>();
        flags = DecodeFlags.Initialized | flags;
        counter += -~~-~-~-~(-1368630528 + intSeedA + intSeedB);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string GetString(int intKey)
    {
        string strResult;
        // A hit skips decoding entirely; concurrent misses for the same key may each decode.
        if (cache.TryGetValue(intKey, out strResult)) {
            return strResult;
        }
        return DecodeString(intKey, true);
    }
    private static AssemblyName GetAssemblyName(Assembly asmInvoke)
    {
        try {
            return asmInvoke.GetName();
        } catch {
            return new AssemblyName(asmInvoke.FullName);
        }
    }
    private static byte[] GetPublicKeyToken(AssemblyName asmName)
    {
        byte[] array = asmName.GetPublicKeyToken();
        // An empty token is normalized to null, so callers only need to test for null.
        if (array != null && array.Length == 0) {
            array = null;
        }
        return array;
    }
    /// <summary>
    /// Each flags byte governs the next eight items: a set bit reads a two-byte back-reference and
    /// a clear bit copies one literal byte. Because the mask starts at 128, the first shift reaches
    /// 256 and reads a flags byte straight away.
    /// </summary>
    private static void Decompress(byte[] srcData, int srcIndex, byte[] dstData)
    {
        int i = 0;
        int flagsByte = 0;
        int mask = 128;
        int count = dstData.Length;
        while (i < count) {
            if ((mask <<= 1) == 256) {
                mask = 1;
                flagsByte = srcData[srcIndex++];
            }
            if ((flagsByte & mask) != 0) {
                // The top six bits give a length from 3 to 66, and the low ten bits of the two
                // bytes give a distance up to 1023; for example, bytes 0x09 0x05 give length 5 and
                // distance 261.
                int length = (srcData[srcIndex] >> 2) + 3;
                int distance = (srcData[srcIndex] << 8 | srcData[srcIndex + 1]) & 1023;
                srcIndex += 2;
                int source = i - distance;
                // A reference before the start of the output stops decoding, leaving the remaining
                // bytes zero.
                if (source < 0) {
                    return;
                }
                // Copying one byte at a time lets an overlapping reference repeat bytes it has
                // just written; copying also stops at the end of the output.
                while (--length >= 0 && i < count) {
                    dstData[i++] = dstData[source++];
                }
            } else {
                dstData[i++] = srcData[srcIndex++];
            }
        }
    }

    private sealed class BinaryStreamReader
    {
        private Stream stmStream;

        private byte[] buffer;

        public BinaryStreamReader(Stream stmStream)
        {
            this.stmStream = stmStream;
            this.buffer = new byte[4];
        }
        public Stream GetStream()
        {
            return this.stmStream;
        }
        public short ReadInt16()
        {
            this.FillBuffer(2);
            // The bytes are little-endian: the low byte comes first.
            return (short)(this.buffer[0] | this.buffer[1] << 8);
        }
        public int ReadInt32()
        {
            this.FillBuffer(4);
            return this.buffer[0] | this.buffer[1] << 8 | this.buffer[2] << 16 | this.buffer[3] << 24;
        }
        private static void ThrowEndOfStream()
        {
            throw new EndOfStreamException();
        }
        private void FillBuffer(int count)
        {
            int nRead = 0;
            int num4 = 0;
            if (count == 1) {
                num4 = this.stmStream.ReadByte();
                if (num4 == -1) {
                    ThrowEndOfStream();
                }
                this.buffer[0] = (byte)num4;
                return;
            }
            // Stream.Read may return fewer bytes than asked for, so the loop keeps reading and
            // treats a zero-byte read as end of stream.
            do {
                num4 = this.stmStream.Read(this.buffer, nRead, count - nRead);
                if (num4 == 0) {
                    ThrowEndOfStream();
                }
                nRead += num4;
            } while (nRead < count);
        }
        public void Close()
        {
            Stream stream = this.stmStream;
            // Clearing the field first means a second Close does nothing.
            this.stmStream = null;
            if (stream != null) {
                stream.Close();
            }
            this.buffer = null;
        }
        public byte[] ReadBytes(int count)
        {
            if (count < 0) {
                throw new ArgumentOutOfRangeException();
            }
            byte[] array = new byte[count];
            int num = 0;
            do {
                int num2 = this.stmStream.Read(array, num, count);
                if (num2 == 0) {
                    break;
                }
                num += num2;
                count -= num2;
            } while (count > 0);
            // If the stream ends early, the result is trimmed to the bytes actually read.
            if (num != array.Length) {
                byte[] array2 = new byte[num];
                Buffer.BlockCopy(array, 0, array2, 0, num);
                array = array2;
            }
            return array;
        }
    }
}
