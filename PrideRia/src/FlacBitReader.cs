using System.IO;

/**
 * Decode FLAC bit by bit
 */
internal sealed class FlacBitReader
{
    private Stream inp;
    private ushort temp;
    private uint bufferi;
    private int bufferlen;


    // Constructs a bit input stream based on the given byte input stream and the initial checksum.
    internal FlacBitReader(Stream inp, ushort val)
    {
        this.inp = inp;
        this.temp = val;
    }


    // Returns the underlying byte input stream.
    public Stream GetStream() { return inp; }


    // Reads a byte from the underlying byte input stream, adds it to the checksum and promotes it to an int.
    private int readUnderlying()
    {
        int b = GetStream().ReadByte();
        if (b == -1)
            throw new FlacBox.FlacException("Reached end of stream");
        temp = Checksum.Update(this.temp, (byte)b);
        return b;
    }


    // Reads the given number of bits, and returns them as the lowest bits in an int.
    public uint ReadBits(int n)
    {
        // Reads wider than 16 bits are split so the 32-bit buffer never has to hold more than 16
        // plus 8 pending bits.
        if (n > 16)
            return (ReadBits(16) << (n - 16)) | ReadBits(n - 16);
        while (bufferlen < n)
        {
            // Each byte pulled in is also fed to the running checksum, so the checksum covers
            // exactly the bytes consumed.
            bufferi = (bufferi << 8) | (uint)readUnderlying();
            bufferlen += 8;
        }
        uint result = bufferi >> (bufferlen - n);
        bufferlen -= n;
        // Keeps only the bits not yet returned; for example with 12 buffered bits and n = 5, the
        // top 5 are returned and the low 7 kept.
        bufferi &= (uint)((1 << bufferlen) - 1);
        return result;
    }


    // Reads the given number of bits, interprets them as a twos-complement signed integer, then returns them in an int.
    public int ReadSignedBits(int n)
    {
        int temp = 1 << (n - 1);
        uint u = ReadBits(n);
        // If the sign bit is set, all bits above it are filled with ones; for n = 4 and u = 0b1110
        // the result is -2.
        if ((u & temp) == 0)
            return (int)u;
        else
            return (int)u | ~(temp - 1);
    }


    // Reads a unary value and returns it.
    public uint ReadUnary()
    {
        uint result = 0;

        // When every buffered bit is zero, whole bytes are counted at once instead of bit by bit
        // until a nonzero byte arrives.
        if (bufferi == 0 && bufferlen > 0)
        {  
            do
            {
                result += (uint)bufferlen;
                bufferi = (uint)readUnderlying();
                bufferlen = 8;
            } while (bufferi == 0);
        }

        for (uint bit = ReadBits(1); bit == 0; bit = ReadBits(1))
        {
            result++;
        }
        return result;
    }


    // Reads a Rice-coded signed integer
    public int ReadRiceCode(int param)
    {
        uint val = ReadUnary();
        uint lowBits;
        if (param == 0)
            lowBits = 0;
        else
            lowBits = ReadBits(param);
        // Zigzag decoding: even values map to non-negative numbers, odd to negative, so 0, 1, 2, 3
        // become 0, -1, 1, -2.
        uint unsigned = (val << param) | lowBits;
        if ((unsigned & 1) == 0)
            return (int)(unsigned >> 1);
        else
            return (int)(~(unsigned >> 1));
    }


    // Checks that no bits are left in the buffer, releases the underlying stream and returns the checksum.
    public ushort Finish()
    {
        // Leftover nonzero bits mean the reader stopped short of the frame boundary.
        if (bufferi != 0) throw new FlacBox.FlacException("Alignment error");
        bufferi = 0;
        bufferlen = 0;
        inp = null;
        return this.temp;
    }
}
