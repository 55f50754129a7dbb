using System;
using System.Runtime.InteropServices;
using System.Text;
using IxvoRix;

/// <summary>
/// Calls into native code: the Windows clipboard, metafile, kernel and shell functions, and the
/// exports of the native core (settings, wave editing and processing, test signals). The native
/// core's functions get their behaviour with the job that uses them.
/// </summary>
internal static class NativeMethods
{
    internal enum ClipboardFormats : uint
    {
        CF_ENHMETAFILE = 14
    }

    #region Windows

    [DllImport("user32.dll", SetLastError = true)]
    internal static extern bool OpenClipboard(IntPtr hWndNewOwner);

    [DllImport("user32.dll", SetLastError = true)]
    internal static extern bool EmptyClipboard();

    [DllImport("user32.dll", SetLastError = true)]
    internal static extern IntPtr SetClipboardData(ClipboardFormats uFormat, IntPtr hMem);

    [DllImport("user32.dll", SetLastError = true)]
    internal static extern bool CloseClipboard();

    [DllImport("gdi32.dll")]
    internal static extern IntPtr CopyEnhMetaFile(IntPtr hemfSrc, IntPtr hNULL);

    [DllImport("gdi32.dll", EntryPoint = "CopyEnhMetaFile", CharSet = CharSet.Unicode)]
    private static extern IntPtr CopyEnhMetaFileToFile(IntPtr hemfSrc, string fileName);

    [DllImport("gdi32.dll")]
    internal static extern bool DeleteEnhMetaFile(IntPtr hemf);

    [DllImport("kernel32.dll")]
    internal static extern uint SleepEx(uint dwMilliseconds, bool bAlertable = false);

    [DllImport("kernel32.dll", EntryPoint = "IsDebuggerPresent")]
    internal static extern int MapSmokeEnabled();

    [DllImport("shell32.dll")]
    internal static extern int IsUserAnAdmin();

    /// <summary>Writes an enhanced metafile to a file.</summary>
    internal static void SaveEmfToFile(IntPtr hemf, string fileName)
    {
        DeleteEnhMetaFile(CopyEnhMetaFileToFile(hemf, fileName));
    }

    internal static void DoKeyEvent(int key)
    {
        throw new NotImplementedException();
    }

    #endregion

    #region Native core: settings (IxvoRix.CoreSettings)

    internal static void nsc(short index, float value)
    {
        CoreSettings.Set(index, value);
    }

    internal static void nsd(string productName)
    {
        CoreSettings.SetProductName(productName);
    }

    internal static void nse(string dataDir)
    {
        CoreSettings.SetDataDir(dataDir);
    }

    internal static void nsf(string installDir)
    {
        CoreSettings.SetInstallDir(installDir);
    }

    internal static void nsg(string userStimulus)
    {
        CoreSettings.SetUserStimulus(userStimulus);
    }

    #endregion

    #region Native core: waves

    internal static unsafe short GetWaveHeader(IntPtr wave) { return Module1.GetWaveHeader((WaveFileDef*)wave); }
    internal static unsafe short SwapChannels(IntPtr wave) { return Module1.SwapChannels((WaveFileDef*)wave); }
    internal static short ExtractChannel(IntPtr wave, short channel, string newName) { throw new NotImplementedException(); }
    internal static short MergeChannel(IntPtr wave, string fileName, string newName) { throw new NotImplementedException(); }
    internal static void nrw(IntPtr wave, string newName) { throw new NotImplementedException(); }
    internal static short CombineFiles(string newName, string testName, string referenceName) { throw new NotImplementedException(); }
    internal static void nry(string name, ref float values) { throw new NotImplementedException(); }
    internal static void nsp(IntPtr hemf, string fileName) { throw new NotImplementedException(); }

    internal static short EditAmplify(IntPtr wave, int startSample, int sampleCount, float amplification) { throw new NotImplementedException(); }
    internal static short EditRotate(IntPtr wave, int startSample) { throw new NotImplementedException(); }
    internal static short EditAlignChannels(IntPtr wave) { throw new NotImplementedException(); }
    internal static short EditCopy(IntPtr wave, int startSample, int sampleCount) { throw new NotImplementedException(); }
    internal static short EditDelete(IntPtr wave, int startSample, int sampleCount) { throw new NotImplementedException(); }
    internal static short EditClip2File(StringBuilder fileName) { throw new NotImplementedException(); }
    internal static short EditInsertFile(IntPtr wave, int startSample, StringBuilder fileName) { throw new NotImplementedException(); }
    internal static short EditSilence(IntPtr wave, int startSample, int sampleCount) { throw new NotImplementedException(); }
    internal static unsafe short EditWindow(IntPtr wave, int startSample, int sampleCount, short windowType) { return Module1.EditWindow((WaveFileDef*)wave, (uint)startSample, (uint)sampleCount, windowType); }
    internal static short EditReverse(IntPtr wave, int startSample, int sampleCount) { throw new NotImplementedException(); }
    internal static short EditTrim(IntPtr wave, int startSample, int sampleCount) { throw new NotImplementedException(); }

    internal static short ResampleWave(IntPtr wave, string newName, float factor) { throw new NotImplementedException(); }
    internal static short ResampleStart(ref int resamplerId, IntPtr wave, int newRate) { throw new NotImplementedException(); }
    internal static short ResampleStatus(ref int resamplerId, short cancel, ref float percent) { throw new NotImplementedException(); }
    internal static short Add(IntPtr wave, IntPtr other) { throw new NotImplementedException(); }
    internal static short AlignOverlay(IntPtr overlay, IntPtr wave, bool filter, float frequency) { throw new NotImplementedException(); }
    internal static short FFTWave(IntPtr wave, string newName) { throw new NotImplementedException(); }
    internal static short IFFTWave(IntPtr wave, string newName) { throw new NotImplementedException(); }
    internal static short AutoCorrelateWave(IntPtr wave, string newName) { throw new NotImplementedException(); }
    internal static short Mix(string mixName, string fileName) { throw new NotImplementedException(); }
    internal static short GenerateNoise(string fileName, ref float levels, int sampleCount, int sampleRate) { throw new NotImplementedException(); }
    internal static short FFTFilter(IntPtr wave, string newName, float loFreq, float hiFreq) { throw new NotImplementedException(); }
    internal static short ModulateWaveA(IntPtr wave, string modName, string newName) { throw new NotImplementedException(); }
    internal static short ModulateWaveI(IntPtr wave, string modName, string newName) { throw new NotImplementedException(); }
    internal static short CreateInversFilter(IntPtr wave, string newName) { throw new NotImplementedException(); }
    internal static short GenerateTestImpulse(int sampleRate) { throw new NotImplementedException(); }
    internal static short GenerateTestSequence(short count, int sampleRate) { throw new NotImplementedException(); }

    #endregion
}
