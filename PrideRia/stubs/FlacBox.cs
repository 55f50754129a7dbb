// Stand-in for the FlacBox FLAC library (not served by any package registry). 004's Flac*.cs,
// StereoDecoder, StereoMethodFactory, FlacTables and ParallelFlacEncoder are pieces of that
// library's own internals, written against the types below. Nothing in the program calls the FLAC
// code; the members that would read or write FLAC data are not provided and throw.
using System;
using System.IO;

namespace FlacBox
{
    /// <summary>
    /// The message goes to Exception.Message unchanged.
    /// </summary>
    public class FlacException : Exception
    {
        public FlacException(string message) : base(message) { }
    }

    public enum FlacRecordType
    {
        None,
        Frame,
        Subframe,
    }

    /// <summary>
    /// Members take 0, 1, 2 and so on in this order, so inserting one shifts the numeric values of
    /// the rest.
    /// </summary>
    public enum SoundChannelAssignment
    {
        Left,
        Right,
        Center,
        LFE,
        BackLeft,
        BackRight,
        Difference,
        Average,
    }

    public enum SoundChannelAssignmentType
    {
        LeftRight,
        LeftSide,
        RightSide,
        MidSide,
    }

    public enum StereoEncodingPolicy
    {
        AsIs,
        TrySides,
        TrySidesAndAverage,
    }

    public enum WaveOverFlacStreamMode
    {
        Decode,
        Encode,
    }

    /// <summary>An inclusive range of orders.</summary>
    public struct IntRange
    {
        public int MinValue;
        public int MaxValue;
    }

    /// <summary>
    /// A new policy has both order ranges null, RicePartionOrder 0 to 0, StereoEncoding AsIs and
    /// UseParallelExtensions false.
    /// </summary>
    public class FlacEncodingPolicy
    {
        public bool UseParallelExtensions;
        public IntRange? FixedOrder;
        public IntRange? LpcOrder;
        public IntRange RicePartionOrder;
        public StereoEncodingPolicy StereoEncoding;
    }

    public class FlacStreaminfo
    {
        public int ChannelsCount;
    }

    public class FlacReader
    {
        /// <summary>
        /// No member here sets these, so they stay None, 0 and null.
        /// </summary>
        public FlacRecordType RecordType { get; private set; }
        public int BlockSize { get; private set; }
        public FlacStreaminfo Streaminfo { get; private set; }

        /// <summary>
        /// Every call throws NotImplementedException.
        /// </summary>
        public bool Read() { throw new NotImplementedException(); }
        public int[] ReadSubframeValues() { throw new NotImplementedException(); }
    }

    public abstract class FlacMethod
    {
        public int EstimatedSize;
    }

    public class FlacConstantMethod : FlacMethod
    {
        public FlacConstantMethod(int bitsPerSample) { throw new NotImplementedException(); }
    }

    public class FlacVerbatimMethod : FlacMethod
    {
        public FlacVerbatimMethod(int sampleCount, int bitsPerSample) { throw new NotImplementedException(); }
    }

    public class FlacResidualCoefficeints
    {
        public int EstimatedSize;
        public bool IsExtended;
        public int[] RiceParameters;
        public int Order;
    }

    public class FlacMethodAndDataPair
    {
        /// <summary>
        /// The array is stored as passed, not copied, so later writes to it show through Data.
        /// </summary>
        public FlacMethodAndDataPair(FlacMethod method, int bitsPerSample, int[] data)
        {
            Method = method;
            BitsPerSample = bitsPerSample;
            Data = data;
        }

        public FlacMethod Method { get; }
        public int BitsPerSample { get; }
        public int[] Data { get; }
    }

    /// <summary>A WAVE byte stream over FLAC data.</summary>
    public class WaveOverFlacStream : Stream
    {
        /// <summary>
        /// Construction always throws NotImplementedException, so no instance is ever created.
        /// </summary>
        public WaveOverFlacStream(Stream stream, WaveOverFlacStreamMode mode) { throw new NotImplementedException(); }

        public override bool CanRead { get { throw new NotImplementedException(); } }
        public override bool CanSeek { get { throw new NotImplementedException(); } }
        public override bool CanWrite { get { throw new NotImplementedException(); } }
        public override long Length { get { throw new NotImplementedException(); } }
        public override long Position { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public override void Flush() { throw new NotImplementedException(); }
        public override int Read(byte[] buffer, int offset, int count) { throw new NotImplementedException(); }
        public override long Seek(long offset, SeekOrigin origin) { throw new NotImplementedException(); }
        public override void SetLength(long value) { throw new NotImplementedException(); }
        public override void Write(byte[] buffer, int offset, int count) { throw new NotImplementedException(); }
    }
}
