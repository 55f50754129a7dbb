/*
 * Packs values most significant bit first into bytes on a stream, keeping a running checksum and
 * byte count that Flush hands back. Bits wait in bufferByte until eight are gathered.
 */
using System.IO;

/// <summary>
/// BitStreamWriter.
/// </summary>
sealed class BitWriter
{
    uint bufferByte;
	int bufferBits;
	private Stream outStream;
    ushort bufferByteCRC;
	int byteCount;

	internal BitWriter(Stream outstr, ushort oldCRC)
	{
		outStream = outstr;
		bufferByteCRC=oldCRC;
		byteCount=0;
	}

	void WriteByteInt(byte val)
	{
		outStream.WriteByte(val);
		bufferByteCRC=Checksum.Update(bufferByteCRC, val);
		byteCount++;
	}
	internal void Flush(out ushort crc, out int count)
	{
		if (bufferBits > 0)
		{
			WriteByteInt((byte)bufferByte);
			bufferByte = 0;
			bufferBits = 0;
		}
		// After Flush the writer has no stream.
		outStream = null;
		crc=bufferByteCRC;
		count=byteCount;
	}

	internal void WriteBits(int bits, int length)
	{
		WriteUnsignedBits((uint)bits, length);
	}
	internal void WriteUnsignedBits(uint bits, int length)
	{
		// Keeps only the low length bits; length 3 gives mask 0b111.
		uint BITMASK = (1u << length) - 1u;
		bits &= BITMASK;
		// With fewer than 8 bits in total, the new bits sit just below the buffered ones: 3
		// buffered plus 2 new are shifted left by 3.
		if( bufferBits+length < 8 ) {
			bufferByte |= bits<<(8-length-bufferBits);
			bufferBits += length;
		}
		else {
			int remainder;
			remainder = 8-bufferBits;
			// The top remainder bits complete the current byte, whole bytes follow, and the
			// leftover low bits start a new buffered byte.
			bufferByte |= bits>>(length-remainder);
			WriteByteInt((byte)bufferByte);
			length -= remainder;

			while (length>=8)
			{
			length-=8;
			WriteByteInt((byte)(bits>>length));
			}

			bufferByte = (byte)(bits<<(8-length));
			bufferBits = length;
		}
	}

	internal void WriteRice(int val, int chunkLength)
	{
		uint val2;
		// Zigzag mapping: 0→0, -1→1, 1→2, -2→3.
		if (val < 0) 
			val2 = (uint)(((~val) << 1) | 1);
		else
			val2 = (uint)(val << 1);
		// Writes the high part in unary and then the low chunkLength bits.
		WriteUnary(val2>>chunkLength);
		if (chunkLength>0)
			WriteUnsignedBits(val2, chunkLength);
	}

	internal void WriteUnary(uint val)
	{
		int bitSpaceLeft = (8)-bufferBits;
		// Zeros that reach the byte boundary complete it, and whole zero bytes follow; the rest,
		// plus a closing 1 bit, is written as one field.
		if (bitSpaceLeft <= val)
		{
			WriteUnsignedBits(0, bitSpaceLeft);
			val-=(uint)bitSpaceLeft;
			while (val>=8)
			{
				WriteByteInt(0);
				val-=8;
			}
		}
		WriteUnsignedBits(1, (int)(1 + val));
	}
}
