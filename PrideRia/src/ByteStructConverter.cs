using System.Runtime.InteropServices;

sealed class ByteStructConverter
{
   public ByteStructConverter()
   {
   }
   /// <summary>
   /// Pins the array so its address stays fixed while the structure is copied out of it.
   /// </summary>
   public static T ReadStruct<T>(byte[] aBytes) where T : struct
   {
      GCHandle aUnManagedHandle = GCHandle.Alloc(aBytes, GCHandleType.Pinned);
      try {
         // Marshal the data from the unmanaged memory block into a 
         // preallocated managed structure.
         return (T)Marshal.PtrToStructure(aUnManagedHandle.AddrOfPinnedObject(), typeof(T));
      } finally {
         // Free the unmanaged memory.
         aUnManagedHandle.Free();
      }
   }
}
