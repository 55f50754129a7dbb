/// <summary>
/// Declares abstract conversions between integer values and byte buffers for subclasses.
/// </summary>
internal abstract class BufferTransformBase
{
  internal abstract int Transform(System.Collections.Generic.IEnumerable<int> values, byte[] buffer);

  internal abstract void Fill(byte[] buffer, int[] values);
}
