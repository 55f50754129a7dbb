/*
 * Declares callback signatures: two cdecl delegates that native code can call through function
 * pointers, and a public completion callback whose bool marshals as one byte.
 */
using System.Runtime.InteropServices;

namespace IxvoRix
{
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	internal unsafe delegate int AsioMessageDelegate(int selector, int value, void* message, double* opt);

	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	internal delegate void BufferSwitchDelegate(int bufferIndex, int directProcess);

	public delegate void CompleteHandler([MarshalAs(UnmanagedType.U1)] bool completed);
}
