/*
 * Keeps one pair of unmanaged work buffers, one of ints and one of doubles, for each transform
 * kind, sized from the data length. GetWorkArea reuses a slot while the size matches; otherwise it
 * frees the old buffers, sizes and allocates new ones, and writes the slot back. Callers get a
 * struct copy holding raw pointers, valid until that kind changes size or Dispose frees every
 * slot.
 */
using System;
using PrideRia.Services;
using System.Runtime.InteropServices;

internal sealed unsafe class FftWorkspace : IDisposable
{
  internal enum FftType : int
  {
    cdft = 0,
    rdft = 1,
    ddct = 2,
    ddst = 3,
    dfct = 4,
    dfst = 5
  }

  internal struct FftSlot
  {
    internal FftType Kind;     // fft algorithm type
    internal int SourceSize;   // data length
    internal int IntWorkSize;
    internal int DoubleWorkSize;
    internal int* IntBuffer;
    internal double* DoubleBuffer;
  }

  private FftSlot[] slots;
  private bool disposed;

  internal FftWorkspace()
  {
    InitializeSlots();
  }

  internal FftSlot GetWorkArea(FftType type, int size)
  {
    // This is a copy of the array element, so changes count only once written back into slots.
    FftSlot structure = slots[(int)type];
    try
    {
      if (size != structure.SourceSize)
      {
        FreeSlot(ref structure);
        // Storing the freed copy first leaves the array holding nulls, not freed pointers, if
        // allocation below throws.
        slots[(int)type] = structure;
        structure.IntWorkSize = 0;
        structure.DoubleWorkSize = 0;
        switch (type)
        {
          case FftType.cdft:
            // For size 1024 this gives ceil(2 + 32) = 34 ints and 512 doubles.
            structure.IntWorkSize = (int)Math.Ceiling(2.0 + Math.Sqrt((double)size));
            structure.DoubleWorkSize = size / 2;
            break;
          case FftType.rdft:
            structure.IntWorkSize = (int)Math.Ceiling(2.0 + Math.Sqrt((double)(size / 2)));
            structure.DoubleWorkSize = size / 2;
            break;
          case FftType.ddct:
          case FftType.ddst:
            structure.IntWorkSize = (int)Math.Ceiling(2.0 + Math.Sqrt((double)(size / 2)));
            // For size 1024: 1280 doubles and ceil(2 + sqrt(512)) = 25 ints.
            structure.DoubleWorkSize = (int)Math.Ceiling(((double)size) * 5.0 / 4.0);
            break;
          case FftType.dfct:
          case FftType.dfst:
            // For size 1024 this gives ceil(2 + sqrt(256)) = 18 ints and ceil(640 - 1) = 639
            // doubles.
            structure.IntWorkSize = (int)Math.Ceiling(2.0 + Math.Sqrt((double)(size / 4)));
            structure.DoubleWorkSize = (int)Math.Ceiling(((double)size) * 5.0 / 8.0 - 1.0);
            break;
          default:
            break;
        }

        structure.IntBuffer =
            (int*)(void*)Marshal.AllocHGlobal(structure.IntWorkSize * Marshal.SizeOf(typeof(int)));
        // A zero first entry marks the transform tables as not yet built, so the next call on
        // these buffers recomputes them.
        structure.IntBuffer[0] = 0;
        structure.DoubleBuffer =
            (double*)(void*)Marshal.AllocHGlobal(structure.DoubleWorkSize * Marshal.SizeOf(typeof(double)));
        structure.SourceSize = size;
        slots[(int)type] = structure;
      }
    }
    catch (Exception ex)
    {
      ExceptionHandler.HandleException(ex);
    }

    return structure;
  }

  private void InitializeSlots()
  {
    // Slots are indexed by the enum's integer value, which works because the values run 0 to 5
    // without gaps.
    int length = Enum.GetValues(typeof(FftType)).Length;
    slots = new FftSlot[length];
    for (int i = 0; i < length; i++)
    {
      slots[i].Kind = (FftType)i;
      slots[i].SourceSize = 0;
      slots[i].IntBuffer = null;
      slots[i].DoubleBuffer = null;
    }
  }

  private void FreeSlot(ref FftSlot slot)
  {
    if (slot.IntBuffer != null)
    {
      Marshal.FreeHGlobal((IntPtr)(void*)slot.IntBuffer);
      slot.IntBuffer = null;
    }

    if (slot.DoubleBuffer != null)
    {
      Marshal.FreeHGlobal((IntPtr)(void*)slot.DoubleBuffer);
      slot.DoubleBuffer = null;
    }

    // With SourceSize reset to 0, a later request for size 0 matches and returns null pointers.
    slot.SourceSize = 0;
  }

  protected void ReleaseResources(bool disposing)
  {
    if (!disposed)
    {
      int i = Enum.GetValues(typeof(FftType)).Length;
      for (int j = 0; j < i; j++)
      {
        FreeSlot(ref slots[j]);
      }
    }
    disposed = true;
  }

  public void Dispose()
  {
    ReleaseResources(disposing: true);
    GC.SuppressFinalize(this);
  }
}
