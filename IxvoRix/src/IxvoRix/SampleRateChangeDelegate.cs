/*
 * Cdecl callback that native code can invoke to report a new sample rate.
 */
using System.Runtime.InteropServices;
namespace IxvoRix
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void SampleRateChangeDelegate(double sampleRate);
}
