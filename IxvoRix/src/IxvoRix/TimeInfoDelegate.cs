/*
 * Cdecl callback that takes and returns an ASIOTime pointer, along with a buffer index and a
 * directProcess value.
 */
using System.Runtime.InteropServices;
namespace IxvoRix
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal unsafe delegate ASIOTime* TimeInfoDelegate(ASIOTime* timeInfo, int bufferIndex, int directProcess);
}
