/*
 * Declares the native functions and the static state used by the rest of the program. It binds
 * Win32 functions from user32, kernel32, gdi32, winmm, version, ole32 and oleaut32, plus C runtime
 * functions from msvcrt and vcruntime140. A few functions have C# bodies instead of imports: the
 * time source, the string copies, tanh, sound playback, and the allocate/free family. The free
 * family releases through Marshal.FreeHGlobal, so it only pairs with the HGlobal allocators here.
 * Static fields marked FixedAddressValueType keep fixed addresses, so raw pointers to them can be
 * stored and handed to native code.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security;
using IxvoRix;
using i;
internal unsafe partial class Module1 
{
    /// <summary>
    /// The device context here is an IntPtr, unlike the GDI imports below that take HDC__*, so a
    /// caller holding HDC__* must cast it. The rectangle pointer must point to a filled tagRECT for
    /// the whole call.
    /// </summary>
    [DllImport("User32.dll", ExactSpelling = false, EntryPoint = "InvertRect")]
    public static extern bool InvertRect(IntPtr hDC, tagRECT* lprc);
    /// <summary>
    /// DecodePointer reverses EncodePointer within the same process. A value must be decoded before
    /// it is used as an address, and decoding a pointer that was never encoded gives an unusable
    /// value.
    /// </summary>
    [DllImport("KERNEL32.dll", ExactSpelling = false, EntryPoint = "DecodePointer")]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void* DecodePointer(void* _Ptr);
    /// <summary>
    /// Encoded values only mean something inside the current process, so they must not be written
    /// to files or passed to another process.
    /// </summary>
    [DllImport("KERNEL32.dll", ExactSpelling = false, EntryPoint = "EncodePointer")]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void* EncodePointer(void* _Ptr);
    /// <summary>
    /// FixedAddressValueType keeps each of these static value-type fields at one address for the
    /// life of the application domain. A pointer taken to any of them, such as &amp;valueA,
    /// therefore stays valid when stored or passed to native code.
    /// </summary>
    [FixedAddressValueType]
    internal static Progress progressA;
    [FixedAddressValueType]
    internal static int valueA;
    [FixedAddressValueType]
    internal static Progress progressB;
    [FixedAddressValueType]
    internal static int valueB;
    [FixedAddressValueType]
    internal static Progress progressC;
    [FixedAddressValueType]
    internal static bool flagC;
    [FixedAddressValueType]
    internal static Progress progressD;
    /// <summary>
    /// These fields form a group: a begin pointer and an end pointer into slots of parameterless
    /// unmanaged function pointers, plus the uint size field below. They are separate fields with
    /// no lock, so any code that changes one must keep the others consistent.
    /// </summary>
    [FixedAddressValueType]
    internal static delegate*<void>* __onexitend_app_domain;
    /// <summary>
    /// statePointer is untyped, so the type and owner of what it points at are set by whoever
    /// assigns it; nothing in this class allocates or frees it.
    /// </summary>
    [FixedAddressValueType]
    internal static void* statePointer;
    [FixedAddressValueType]
    internal static int stateValue;
    [FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;
    [FixedAddressValueType]
    internal static delegate*<void>* __onexitbegin_app_domain;
    /// <summary>
    /// The msvcrt imports use Cdecl to match the C runtime. SetLastError=true makes the marshaller
    /// save the Win32 error after each call, but CRT failures report through errno (see _errno).
    /// fgetc returns the byte as an int and -1 at end of file or on error, so test for -1 before
    /// narrowing to sbyte.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int fgetc(_iobuf* p0);
    /// <summary>
    /// fread returns the number of whole items of p1 bytes that were read, not a byte count. For
    /// example, asking for 10 items of 4 bytes when only 18 bytes remain returns 4, and feof tells
    /// a short read at end of file apart from a failure.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint fread(void* p0, uint p1, uint p2, _iobuf* p3);
    /// <summary>
    /// Computed in C# rather than imported: the current UTC time as whole seconds since the Unix
    /// epoch. It is returned and also written through p0 when p0 is not null. For example, 90
    /// seconds after the epoch both *p0 and the result are 90.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal static long _time64(long* p0) { long t = DateTimeOffset.UtcNow.ToUnixTimeSeconds(); if (p0 != null) *p0 = t; return t; }
    /// <summary>
    /// Like fread, the result counts whole items written; a value below p2 means the write stopped
    /// early.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint fwrite(void* p0, uint p1, uint p2, _iobuf* p3);
    /// <summary>
    /// rand draws from msvcrt's own generator, which only srand below seeds; seeding another
    /// runtime's generator has no effect on these values.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int rand();
    /// <summary>
    /// Both reverse imports reverse a null-terminated string in place and return the same pointer,
    /// so the buffer must be writable and terminated.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern sbyte* strrev(sbyte* p0);
    /// <summary>
    /// p2 is the origin: 0 counts from the start, 1 from the current position and 2 from the end.
    /// Zero means success.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int fseek(_iobuf* p0, int p1, int p2);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int fclose(_iobuf* p0);
    /// <summary>
    /// fopen returns null on failure. The _iobuf* it returns belongs to msvcrt, so it must be used
    /// only with the msvcrt stream imports here and closed exactly once with fclose.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern _iobuf* fopen(sbyte* p0, sbyte* p1);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern sbyte* _strrev(sbyte* p0);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void srand(uint p0);
    /// <summary>
    /// The string is UTF-16 and must be a braced GUID. The result is written into p1, and a
    /// negative return is a failing HRESULT.
    /// </summary>
    [DllImport("ole32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int CLSIDFromString(char* p0, _GUID* p1);
    /// <summary>
    /// Allocates with Marshal.AllocHGlobal and raises a zero request to one byte. newArray(0) and
    /// newArray(1) therefore both return a distinct one-byte block that deleteArray can release. On
    /// exhaustion AllocHGlobal throws OutOfMemoryException, so callers never see null.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal static void* newArray(uint p0) => (void*)Marshal.AllocHGlobal((IntPtr)Math.Max(p0, 1u));
    /// <summary>
    /// Returns a pointer to the calling thread's errno in msvcrt; read it right after the failing
    /// CRT call, before another CRT call can overwrite it.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int* _errno();
    [SuppressUnmanagedCodeSecurity]
    internal static void delete(void* p0) => Marshal.FreeHGlobal((IntPtr)p0);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _invalid_parameter_noinfo();
    /// <summary>
    /// Same allocation path as newArray, including the one-byte minimum; the two allocators differ
    /// only in name, so a block from either may go to delete or deleteArray.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal static void* @new(uint p0) => (void*)Marshal.AllocHGlobal((IntPtr)Math.Max(p0, 1u));
    /// <summary>
    /// COM must already be initialized on the calling thread through CoInitialize or
    /// CoInitializeEx. On success p4 receives an interface pointer holding one reference that the
    /// caller must release; a negative result means failure and leaves nothing to release.
    /// </summary>
    [DllImport("ole32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int CoCreateInstance(_GUID* p0, IUnknown* p1, uint p2, _GUID* p3, void** p4);
    /// <summary>
    /// Each successful CoInitialize or CoInitializeEx, including one that reports COM was already
    /// initialized, must be balanced by one CoUninitialize on the same thread. It must come after
    /// every interface from that thread has been released.
    /// </summary>
    [DllImport("ole32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void CoUninitialize();
    [DllImport("ole32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int CoInitialize(void* p0);
    /// <summary>
    /// The size-less deleteArray mirrors delete; both end in FreeHGlobal, so array and single
    /// blocks are not kept apart.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal static void deleteArray(void* p0) => Marshal.FreeHGlobal((IntPtr)p0);
    /// <summary>
    /// These C++ exception helpers bind to msvcrt, while __current_exception and
    /// __current_exception_context at the end of the class bind to vcruntime140.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int __CxxQueryExceptionSize();
    /// <summary>
    /// _CxxThrowException is declared StdCall while its neighbours are Cdecl; on 64-bit Windows
    /// both conventions compile to the same calling sequence.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _CxxThrowException(void* p0, _s__ThrowInfo* p1);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int __CxxDetectRethrow(void* p0);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void __CxxUnregisterExceptionObject(void* p0, int p1);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);
    /// <summary>
    /// p0 is in milliseconds; zero gives up the rest of the current time slice without a fixed
    /// wait.
    /// </summary>
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void Sleep(uint p0);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int __CxxRegisterExceptionObject(void* p0, void* p1);
    /// <summary>
    /// This declaration and the CAtlComModule ones below have no DllImport. They are extern with
    /// Unmanaged and PreserveSig, so an int result comes back unchanged and is never turned into an
    /// exception.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int initializeCriticalSectionEx(_RTL_CRITICAL_SECTION* p0, uint p1, uint p2);
    /// <summary>
    /// All three CAtlComModule declarations take the same module pointer, which must keep one
    /// address for as long as these calls use it.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern ATL.CAtlComModule* constructAtlComModule(ATL.CAtlComModule* p0);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void termAtlComModule(ATL.CAtlComModule* p0);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void destroyAtlComModule(ATL.CAtlComModule* p0);
    /// <summary>
    /// A fresh tagVARIANT must go through VariantInit before VariantCopy writes into it.
    /// VariantCopy clears its destination first, and clearing uninitialized memory would read
    /// whatever bytes it happens to hold.
    /// </summary>
    [DllImport("oleaut32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void VariantInit(tagVARIANT* p0);
    /// <summary>
    /// A critical section must be initialized once before EnterCriticalSection and deleted only
    /// when no thread owns it or waits on it; after deletion it must be initialized again before
    /// any reuse.
    /// </summary>
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);
    /// <summary>
    /// This free is FreeHGlobal, not the C runtime's free, so memory that msvcrt allocated must
    /// never be passed to it.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal static void free(void* p0) => Marshal.FreeHGlobal((IntPtr)p0);
    /// <summary>
    /// LocalFree returns null on success and gives the handle back on failure.
    /// </summary>
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* LocalFree(void* p0);
    [DllImport("oleaut32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int OleRun(IUnknown* p0);
    /// <summary>
    /// Releases strings from SysAllocStringLen and SysAllocStringByteLen. A null pointer is
    /// accepted and does nothing, and a string must not be used after it is freed.
    /// </summary>
    [DllImport("oleaut32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void SysFreeString(char* p0);
    /// <summary>
    /// The result is marshalled as one byte (U1), so the native side returns a single byte where
    /// any nonzero value reads as true.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool bstrEquals(char* p0, char* p1);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void releaseBstr(char* p0);
    /// <summary>
    /// Reads the byte length stored before the string, not counting the terminator. A string of 5
    /// UTF-16 characters gives 10, and null gives 0.
    /// </summary>
    [DllImport("oleaut32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint SysStringByteLen(char* p0);
    /// <summary>
    /// Copies p1 bytes from p0 into a new string and adds a terminator; when p0 is null the
    /// contents are left uninitialized. The char* result may hold raw bytes rather than text.
    /// </summary>
    [DllImport("oleaut32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern char* SysAllocStringByteLen(sbyte* p0, uint p1);
    /// <summary>
    /// Because the runtime can make its own Win32 calls between an import and this one,
    /// Marshal.GetLastWin32Error after a SetLastError=true import is the more dependable way to
    /// read the error.
    /// </summary>
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint GetLastError();
    /// <summary>
    /// p0 is the code page and p3 the source length in bytes, where -1 means through the terminator
    /// and counts it. p5 is the destination size in chars, and p5 of 0 returns the needed count
    /// without writing. For example, "abc" with p3 of -1 needs 4 chars.
    /// </summary>
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int MultiByteToWideChar(uint p0, uint p1, sbyte* p2, int p3, char* p4, int p5);
    [DllImport("oleaut32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int VariantCopy(tagVARIANT* p0, tagVARIANT* p1);
    /// <summary>
    /// The size argument p1 is ignored; the block is released exactly as delete(void*) would.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal static void delete(void* p0, uint p1) => Marshal.FreeHGlobal((IntPtr)p0);
    /// <summary>
    /// convertStringToBstr and the two _com_issue_error declarations have no DllImport and pass
    /// their arguments through unchanged.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern char* convertStringToBstr(sbyte* p0);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _com_issue_errorex(int p0, IUnknown* p1, _GUID* p2);
    /// <summary>
    /// Looks up the class ID for a UTF-16 ProgID into p1; a negative result means the name was not
    /// found or could not be read.
    /// </summary>
    [DllImport("ole32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int CLSIDFromProgID(char* p0, _GUID* p1);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _com_issue_error(int p0);
    /// <summary>
    /// Unregistering fails while any window of that class still exists, so those windows must be
    /// destroyed first.
    /// </summary>
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int UnregisterClassA(sbyte* p0, HINSTANCE__* p1);
    /// <summary>
    /// Copies p1 characters from p0 and appends a terminator; a null p0 gives an uninitialized
    /// string of that length.
    /// </summary>
    [DllImport("oleaut32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern char* SysAllocStringLen(char* p0, uint p1);
    /// <summary>
    /// As with the sized delete, p1 is ignored.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal static void deleteArray(void* p0, uint p1) => Marshal.FreeHGlobal((IntPtr)p0);
    /// <summary>
    /// Has no DllImport. It takes five ints in, and each of the four int pointers must point to
    /// writable memory for the call.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void hasp(int p0, int p1, int p2, int p3, int p4, int* p5, int* p6, int* p7, int* p8);
    /// <summary>
    /// p1 is the total destination size including the terminator. If the joined string would not
    /// fit, the destination is set to an empty string and a nonzero code is returned.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int strcat_s(sbyte* p0, uint p1, sbyte* p2);
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int CloseHandle(void* p0);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int strcpy_s(sbyte* p0, uint p1, sbyte* p2);
    /// <summary>
    /// On failure this returns INVALID_HANDLE_VALUE, the all-ones pointer, not null. Only a
    /// successful handle goes to CloseHandle.
    /// </summary>
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* CreateFileA(sbyte* p0, uint p1, uint p2, _SECURITY_ATTRIBUTES* p3, uint p4, uint p5, void* p6);
    /// <summary>
    /// p3 receives the byte count actually written. With a null overlapped pointer the call
    /// completes before returning.
    /// </summary>
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int WriteFile(void* p0, void* p1, uint p2, uint* p3, _OVERLAPPED* p4);
    /// <summary>
    /// Milliseconds since the system started, wrapping after about 49.7 days. Compute elapsed time
    /// by uint subtraction: later 5 minus earlier 4294967290 gives 11.
    /// </summary>
    [DllImport("winmm.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint timeGetTime();
    /// <summary>
    /// Returns the path length without the terminator when it fits, or the size required when p0 is
    /// too small, so a result above p0 means nothing usable was written.
    /// </summary>
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint GetTempPathA(uint p0, sbyte* p1);
    /// <summary>
    /// A null name gives the handle of the executable. No reference is added, so the handle must
    /// not be passed to FreeLibrary.
    /// </summary>
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern HINSTANCE__* GetModuleHandleA(sbyte* p0);
    /// <summary>
    /// Returns 0 when the object is signaled and 258 on timeout; p1 of 0xFFFFFFFF waits with no
    /// limit.
    /// </summary>
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint WaitForSingleObject(void* p0, uint p1);
    /// <summary>
    /// Appends at most p3 characters, with p1 as the full destination size including the
    /// terminator.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int strncat_s(sbyte* p0, uint p1, sbyte* p2, uint p3);
    /// <summary>
    /// Returns the number of characters copied, excluding the terminator; a result equal to p2
    /// means the path was truncated.
    /// </summary>
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint GetModuleFileNameA(HINSTANCE__* p0, sbyte* p1, uint p2);
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void InitializeCriticalSection(_RTL_CRITICAL_SECTION* p0);
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void LeaveCriticalSection(_RTL_CRITICAL_SECTION* p0);
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void EnterCriticalSection(_RTL_CRITICAL_SECTION* p0);
    /// <summary>
    /// The pp_ declarations, like hasp, carry no DllImport. Their int results come back unchanged,
    /// and each int* or sbyte* argument must point to memory valid for the call.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int pp_eztrig1ex(int p0, int p1, int p2, int p3, int p4, int p5, int p6, int p7, int* p8, int* p9);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int pp_lfclose(int p0);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int pp_transfer(int p0, sbyte* p1, sbyte* p2, int p3);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int pp_setvarnum(int p0, int p1, int p2);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int pp_valdate(int p0);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int pp_lfopen(sbyte* p0, int p1, int p2, sbyte* p3, int* p4);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int pp_cenum();
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int pp_getvarchar(int p0, int p1, sbyte* p2);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int pp_libtest(int p0);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int pp_copycheckth(int p0, int p1, int p2, int p3);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int pp_getvarnum(int p0, int p1, int* p2);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int pp_compno(int p0, sbyte* p1, sbyte* p2);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int pp_setvarchar(int p0, int p1, sbyte* p2);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int pp_expired(int p0);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void pp_initlib(HINSTANCE__* p0);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int pp_upddate(int p0, int p1);
    /// <summary>
    /// sinh calls msvcrt, while tanh further down is computed with Math.Tanh.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern double sinh(double p0);
    /// <summary>
    /// Counts source characters up to p3 or the terminator into n. If n fits below p1, the text is
    /// copied, terminated and 0 is returned. If n is p1 or more, a p3 other than uint.MaxValue
    /// empties the destination and returns 34, while uint.MaxValue truncates to p1-1 characters and
    /// returns 80. For example, with p1 4 and source "hello", p3 10 returns 34 with "", and p3
    /// uint.MaxValue gives "hel" and 80.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal static int strncpy_s(sbyte* p0, uint p1, sbyte* p2, uint p3) { uint n = 0; while (n < p3 && p2[n] != 0) n++; int r = 0; if (n >= p1) { if (p3 != uint.MaxValue) { p0[0] = 0; return 34; } n = p1 - 1; r = 80; } for (uint i = 0; i < n; i++) p0[i] = p2[i]; p0[n] = 0; return r; }
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint GetTempFileNameA(sbyte* p0, sbyte* p1, uint p2, sbyte* p3);
    /// <summary>
    /// With an asynchronous flag, the sound name or memory must stay valid until playback ends.
    /// winmm's PlaySound: here the device stand-in plays the sound (stubs/CoreLoopback.cs).
    /// </summary>
    internal static int PlaySoundA(sbyte* p0, HINSTANCE__* p1, uint p2) => CoreLoopback.PlaySound(p0 == null ? null : new string(p0), p2);
    /// <summary>
    /// Frees memory that COM allocated for the caller; it is not interchangeable with the
    /// HGlobal-based free and delete here.
    /// </summary>
    [DllImport("ole32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void CoTaskMemFree(void* p0);
    /// <summary>
    /// Releases whatever the PROPVARIANT holds and resets it to empty, so it can be reused without
    /// another initialization.
    /// </summary>
    [DllImport("ole32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int PropVariantClear(tagPROPVARIANT* p0);
    /// <summary>
    /// p1 nonzero makes a manual-reset event, which stays signaled until ResetEvent. p2 sets the
    /// initial state, and a null return means failure.
    /// </summary>
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* CreateEventA(_SECURITY_ATTRIBUTES* p0, int p1, int p2, sbyte* p3);
    [DllImport("ole32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int CoInitializeEx(void* p0, uint p1);
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int FreeLibrary(HINSTANCE__* p0);
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint GetPriorityClass(void* p0);
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ResetEvent(void* p0);
    /// <summary>
    /// Each successful LoadLibraryA adds a reference that needs one matching FreeLibrary, or the
    /// module stays loaded.
    /// </summary>
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern HINSTANCE__* LoadLibraryA(sbyte* p0);
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int SetEvent(void* p0);
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int SetThreadPriority(void* p0, int p1);
    /// <summary>
    /// p0 is the handle count, at most 64. With p2 zero, a result from 0 to p0-1 is the index of
    /// the first signaled handle, and 258 means timeout.
    /// </summary>
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint WaitForMultipleObjects(uint p0, void** p1, int p2, uint p3);
    /// <summary>
    /// Returns a pseudo-handle for the current process that needs no CloseHandle.
    /// </summary>
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* GetCurrentProcess();
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int SetPriorityClass(void* p0, uint p1);
    /// <summary>
    /// Deletes a file by name and returns 0 on success, like DeleteFileA but reporting failure
    /// through errno.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int @remove(sbyte* p0);
    /// <summary>
    /// Copies p2 bytes correctly even when the source and destination overlap, and returns p0.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* memmove(void* p0, void* p1, uint p2);
    /// <summary>
    /// Computed with Math.Tanh instead of the C runtime, so it sees neither errno nor CRT rounding
    /// modes.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal static double tanh(double p0) => Math.Tanh(p0);
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int GlobalUnlock(void* p0);
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* GlobalLock(void* p0);
    /// <summary>
    /// OpenClipboard must succeed before EmptyClipboard, SetClipboardData or GetClipboardData, and
    /// CloseClipboard must follow so other programs can open the clipboard.
    /// </summary>
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int OpenClipboard(HWND__* p0);
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* GlobalFree(void* p0);
    /// <summary>
    /// Clipboard data needs a movable block, written between GlobalLock and GlobalUnlock. Once
    /// SetClipboardData succeeds the system owns the handle and it must not be freed; on failure
    /// the caller frees it with GlobalFree.
    /// </summary>
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* GlobalAlloc(uint p0, uint p1);
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int CloseClipboard();
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* SetClipboardData(uint p0, void* p1);
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint RegisterClipboardFormatA(sbyte* p0);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int clock();
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern float nanf(sbyte* p0);
    /// <summary>
    /// Returns the low 32 bits of the size and writes the high 32 bits through p1. For example, a 5
    /// GiB file gives a low part of 1 GiB and a high part of 1, so passing null for p1 loses sizes
    /// of 4 GiB or more.
    /// </summary>
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint GetFileSize(void* p0, uint* p1);
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int DeleteFileA(sbyte* p0);
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int EmptyClipboard();
    /// <summary>
    /// The size reported can be larger than the size requested from GlobalAlloc, so stored text
    /// should be read up to its terminator rather than by this size.
    /// </summary>
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint GlobalSize(void* p0);
    /// <summary>
    /// The handle returned belongs to the clipboard. Lock it, copy the data, unlock it, and never
    /// free it; it is only valid while the clipboard stays open.
    /// </summary>
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* GetClipboardData(uint p0);
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int IsClipboardFormatAvailable(uint p0);
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ReadFile(void* p0, void* p1, uint p2, uint* p3, _OVERLAPPED* p4);
    /// <summary>
    /// Returns 0 and stores the stream in *p0 on success; otherwise it returns an error code and
    /// *p0 is null.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int fopen_s(_iobuf** p0, sbyte* p1, sbyte* p2);
    /// <summary>
    /// Returns the previously selected object. That object must be selected back before a pen from
    /// CreatePen is passed to DeleteObject, since an object still selected into a context should
    /// not be deleted.
    /// </summary>
    [DllImport("gdi32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* SelectObject(HDC__* p0, void* p1);
    /// <summary>
    /// Colors are 0x00BBGGRR, so pure red is 0x0000FF; SetTextColor and SetBkColor use the same
    /// layout and return the previous color.
    /// </summary>
    [DllImport("gdi32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint SetPixel(HDC__* p0, int p1, int p2, uint p3);
    [DllImport("gdi32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint SetTextColor(HDC__* p0, uint p1);
    /// <summary>
    /// LineTo draws from the current position set by MoveToEx up to, but not including, the end
    /// point, then moves the position there.
    /// </summary>
    [DllImport("gdi32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int LineTo(HDC__* p0, int p1, int p2);
    [DllImport("gdi32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern HPEN__* CreatePen(int p0, int p1, uint p2);
    [DllImport("gdi32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int MoveToEx(HDC__* p0, int p1, int p2, tagPOINT* p3);
    [DllImport("gdi32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint SetBkColor(HDC__* p0, uint p1);
    [DllImport("gdi32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int DeleteObject(void* p0);
    /// <summary>
    /// Same rules as strncpy_s over UTF-16 characters. For example, with p1 3 and source "abcd", p3
    /// uint.MaxValue leaves "ab" and returns 80, while any other p3 leaves an empty string and
    /// returns 34.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal static int wcsncpy_s(char* p0, uint p1, char* p2, uint p3) { uint n = 0; while (n < p3 && p2[n] != 0) n++; int r = 0; if (n >= p1) { if (p3 != uint.MaxValue) { p0[0] = (char)0; return 34; } n = p1 - 1; r = 80; } for (uint i = 0; i < n; i++) p0[i] = p2[i]; p0[n] = (char)0; return r; }
    /// <summary>
    /// Reads the tm as local time, normalizing out-of-range fields in place, and returns -1 when
    /// the time cannot be represented.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern long _mktime64(tm* p0);
    /// <summary>
    /// Returns p0 minus p1 in seconds, so (100, 40) gives 60.0.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern double _difftime64(long p0, long p1);
    /// <summary>
    /// When p2 is null, the 32-bit p1 is the whole offset and the low part of the new position is
    /// returned.
    /// </summary>
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint SetFilePointer(void* p0, int p1, int* p2, uint p3);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern sbyte* csl(sbyte* p0, sbyte* p1);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int feof(_iobuf* p0);
    /// <summary>
    /// Uppercases in place; p1 is the buffer size including the terminator.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int _strupr_s(sbyte* p0, uint p1);
    /// <summary>
    /// Reads at most p1-1 characters, keeps a newline if one is reached, and returns null when
    /// nothing could be read.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern sbyte* fgets(sbyte* p0, int p1, _iobuf* p2);
    /// <summary>
    /// Each output buffer is followed by its size; a null buffer with size 0 skips that part of the
    /// path.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int _splitpath_s(sbyte* p0, sbyte* p1, uint p2, sbyte* p3, uint p4, sbyte* p5, uint p6, sbyte* p7, uint p8);
    /// <summary>
    /// Finds the chunk described by p1 inside the parent p2. Each successful descend should be
    /// closed by mmioAscend on the same chunk before moving to a sibling.
    /// </summary>
    [DllImport("winmm.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint mmioDescend(HMMIO__* p0, _MMCKINFO* p1, _MMCKINFO* p2, uint p3);
    /// <summary>
    /// Returns null on failure; a successful handle must be released with mmioClose.
    /// </summary>
    [DllImport("winmm.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern HMMIO__* mmioOpenA(sbyte* p0, _MMIOINFO* p1, uint p2);
    [DllImport("winmm.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint mmioAscend(HMMIO__* p0, _MMCKINFO* p1, uint p2);
    [DllImport("winmm.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint mmioClose(HMMIO__* p0, uint p1);
    [DllImport("winmm.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int mmioSeek(HMMIO__* p0, int p1, int p2);
    /// <summary>
    /// Returns the byte count read, 0 at the end of the chunk and -1 on error.
    /// </summary>
    [DllImport("winmm.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int mmioRead(HMMIO__* p0, sbyte* p1, int p2);
    [DllImport("version.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int GetFileVersionInfoA(sbyte* p0, uint p1, uint p2, void* p3);
    [DllImport("version.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int VerQueryValueA(void* p0, sbyte* p1, void** p2, uint* p3);
    /// <summary>
    /// The size query comes first. Then allocate that many bytes for GetFileVersionInfoA, then use
    /// VerQueryValueA, whose result points into that buffer and is only valid while the buffer
    /// lives.
    /// </summary>
    [DllImport("version.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint GetFileVersionInfoSizeA(sbyte* p0, uint* p1);
    /// <summary>
    /// p2 is the number of characters to measure, not a buffer size, matching the count TextOutA
    /// takes.
    /// </summary>
    [DllImport("gdi32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int GetTextExtentPoint32A(HDC__* p0, sbyte* p1, int p2, tagSIZE* p3);
    [DllImport("gdi32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int TextOutA(HDC__* p0, int p1, int p2, sbyte* p3, int p4);
    /// <summary>
    /// This and __security_init_cookie have no DllImport and are declared Unmanaged with
    /// PreserveSig.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* _getFiberPtrId();
    /// <summary>
    /// _cexit runs C runtime cleanup without ending the process, while abort and terminate end it
    /// at once without that cleanup.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _cexit();
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void abort();
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void __security_init_cookie();
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);
    [DllImport("vcruntime140.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void** __current_exception_context();
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void terminate();
    [DllImport("vcruntime140.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void** __current_exception();
}
