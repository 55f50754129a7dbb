global using IxvoRix;
using System;
using System.Runtime.InteropServices;

// Placeholders for the native types that the code taken over from the mixed library names.
// They are handled through pointers only (fields are read at byte offsets), so most are empty.

public struct tagRECT { public int left, top, right, bottom; }
public struct tagSIZE { public int cx, cy; }
public struct tagPOINT { public int x, y; }
public struct HDC__ { }
public struct HPEN__ { }
public struct HWND__ { }
public struct HINSTANCE__ { }
public struct HKEY__ { }
public struct HMMIO__ { }
public struct _MMCKINFO { }
public struct _MMIOINFO { }
public struct _iobuf { }
public struct tm { }
public struct _RTL_CRITICAL_SECTION { }
public struct _SECURITY_ATTRIBUTES { }
public struct _OVERLAPPED { }
public struct _GUID { }
public struct IUnknown { }
public struct _EXCEPTION_POINTERS { }
public struct tagVARIANT { }
public struct tagPROPVARIANT { }
public struct _bstr_t { public struct Data_t { } }
public struct _variant_t { }
public struct _s__ThrowInfo { }
public struct WAVEFORMATEXTENSIBLE { }
// gcroot wrappers: each holds a GCHandle to a managed object.
public struct adq { }
public struct adr { }
public struct ads { }
public struct adt { }
// Smart pointer to FlexLM.ILicManager.
public struct kr { }
// CRT start-up statics.
public struct Progress { }
// EDataFlow of mmdeviceapi.
public enum __MIDL___MIDL_itf_mmdeviceapi_0000_0000_0001 { eRender, eCapture, eAll }

namespace i { }
namespace BKLICMANLib { }
namespace en { public struct __clr_placement_new_t { } }
namespace FlexLM { public struct ILicManager { } }

namespace ATL
{
    public struct CAtlBaseModule { }
    public struct CAtlComModule { }
    public struct CAtlException { }
    public struct CAtlReleaseManagedClassFactories { }
    public struct CAtlTransactionManager { }
    public struct CComBSTR { }
    public struct CComCriticalSection { }
    public struct CComVariant { }
    public struct CHandle { }
    public struct CRegKey { }
    public struct _ATL_WIN_MODULE70 { }
    public struct _ATL_SAFE_ALLOCA_IMPL { public struct ls { } }
    // Trace categories.
    public struct lj { } public struct lu { } public struct lw { } public struct ly { }
    public struct ma { } public struct mc { } public struct me { } public struct mh { }
    public struct mj { } public struct ml { } public struct mn { } public struct mp { }
    public struct mr { } public struct mt { } public struct mv { } public struct mx { }
    public struct mz { } public struct nb { } public struct ne { } public struct ng { }
    public struct ni { } public struct nk { } public struct nm { } public struct no { }
}

namespace IxvoRix
{
    // Native objects of the library, handled through pointers at byte offsets.
    public struct CoreCapture { }
    public struct CoreRender { }
    internal struct CoreVolume { }
    internal struct AvrtWrapper { }
    internal struct TriggerFilter { }
    internal struct LowPass { }
    internal struct HighPass { }
    internal struct Bignum { }
    internal struct BKHasp { }
    internal struct BKLicense { internal enum TKeyType { } }
    internal struct BKEncrypt { }
    internal struct BKDecrypt { }
    /// <summary>The native wave header: file name, sample pointers, format and the product's metadata, read at byte offsets.</summary>
    [StructLayout(LayoutKind.Explicit, Size = 3504)]
    public unsafe struct WaveFileDef
    {
        [FieldOffset(260)] public fixed long data[2];
        [FieldOffset(276)] public int FrameCount;
        [FieldOffset(276)] public int wf_SamplesPerChannel;
        [FieldOffset(282)] public short NumChannels;
        [FieldOffset(284)] public int SampleRate;
    }
    // ASIO driver interface and its structs.
    public struct IAsio { }
    internal struct ASIOBufferInfo { }
    internal struct ASIOTime { }
    public unsafe struct ASIOChannelInfo
    {
        public int channel;
        public int isInput;
        public int isActive;
        public int channelGroup;
        public AsioSampleType type;
        public fixed sbyte name[32];
    }
    internal struct ASIOCallbacks { }
}
