/*
 * Gives managed code one place to reach native functions. It declares the Win32 clipboard, GDI
 * metafile, kernel and shell imports and forwards the settings and wave calls to CoreSettings and
 * Module1, turning each IntPtr wave handle into a WaveFileDef pointer. Some calls are built here
 * from clipboard, temp-file and Sequence work: the per-band text rows, the wave copy and paste,
 * resampling and the test signals. Wave calls return the core's short status, and these methods
 * treat 0 as success.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using IxvoRix;

/// <summary>
/// Calls into native code: the Windows clipboard, metafile, kernel and shell functions, and the
/// exports of the native core (settings, wave editing and processing, test signals), which are
/// IxvoRix's CoreSettings and Module1 functions. Those the core does not hold yet get their
/// behaviour with the job that uses them.
/// </summary>
internal static class NativeMethods
{
    /// <summary>
    /// Values match the Win32 clipboard format numbers that SetClipboardData takes.
    /// </summary>
    internal enum ClipboardFormats : uint
    {
        CF_ENHMETAFILE = 14
    }

    #region Windows

    /// <summary>
    /// Clipboard use follows the Win32 order OpenClipboard, EmptyClipboard, SetClipboardData,
    /// CloseClipboard; once SetClipboardData succeeds the system owns the handle passed in.
    /// </summary>
    [DllImport("user32.dll", SetLastError = true)]
    internal static extern bool OpenClipboard(IntPtr hWndNewOwner);

    [DllImport("user32.dll", SetLastError = true)]
    internal static extern bool EmptyClipboard();

    [DllImport("user32.dll", SetLastError = true)]
    internal static extern IntPtr SetClipboardData(ClipboardFormats uFormat, IntPtr hMem);

    [DllImport("user32.dll", SetLastError = true)]
    internal static extern bool CloseClipboard();

    /// <summary>
    /// Passing a zero second argument makes an in-memory copy, whose handle can be handed to the
    /// clipboard while the source handle stays with the caller.
    /// </summary>
    [DllImport("gdi32.dll")]
    internal static extern IntPtr CopyEnhMetaFile(IntPtr hemfSrc, IntPtr hNULL);

    /// <summary>
    /// Same GDI entry point with the second argument as a file name, so the copy is written to that
    /// file.
    /// </summary>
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
        // The returned handle belongs to the file copy. Deleting it frees only the handle, so the
        // file stays on disk and hemf stays the caller's to free.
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

    /// <summary>
    /// The wrappers in this region cast the handle straight to WaveFileDef*, so it must point to a
    /// live WaveFileDef for the whole call.
    /// </summary>
    internal static unsafe short GetWaveHeader(IntPtr wave) { return Module1.GetWaveHeader((WaveFileDef*)wave); }
    internal static unsafe short SwapChannels(IntPtr wave) { return Module1.SwapChannels((WaveFileDef*)wave); }
    internal static unsafe short ExtractChannel(IntPtr wave, short channel, string newName) { return Module1.ExtractChannel((WaveFileDef*)wave, channel, newName); }
    internal static unsafe short MergeChannel(IntPtr wave, string fileName, string newName) { return Module1.MergeChannel((WaveFileDef*)wave, fileName, newName); }
    internal static void nrw(IntPtr wave, string newName) { throw new NotImplementedException(); }
    internal static unsafe short CombineFiles(string newName, string testName, string referenceName) { return Module1.CombineFiles(newName, testName, referenceName); }
    /// <summary>
    /// One row of the per-band clipboard export: the name, then the ten band values from values
    /// on, tab separated (a band passed as negative infinity has no valid value: an empty cell).
    /// Each call adds its row to the text already on the clipboard.
    /// </summary>
    internal static unsafe void nry(string name, ref float values)
    {
        // Starts from whatever text the clipboard already holds, so successive calls stack rows.
        // Nothing here clears earlier rows.
        StringBuilder row = new StringBuilder(System.Windows.Forms.Clipboard.ContainsText() ? System.Windows.Forms.Clipboard.GetText() : string.Empty).Append(name);
        // Pins values and reads ten floats from it, so the reference must be the first of ten
        // contiguous floats, such as element 0 of a float array.
        fixed (float* band = &values)
            for (int i = 0; i < 10; i++)
                row.Append('\t').Append(float.IsNegativeInfinity(band[i]) ? string.Empty : band[i].ToString());
        // AppendLine ends the row with Environment.NewLine before the clipboard is replaced.
        System.Windows.Forms.Clipboard.SetText(row.AppendLine().ToString());
    }
    internal static void nsp(IntPtr hemf, string fileName) { SaveEmfToFile(hemf, fileName); }

    internal static unsafe short EditAmplify(IntPtr wave, int startSample, int sampleCount, float amplification) { return Module1.EditAmplify((WaveFileDef*)wave, startSample, sampleCount, amplification); }
    internal static unsafe short EditRotate(IntPtr wave, int startSample) { return Module1.EditRotate((WaveFileDef*)wave, startSample); }
    internal static unsafe short EditAlignChannels(IntPtr wave) { return Module1.EditAlignChannels((WaveFileDef*)wave); }
    /// <summary>Puts the selection on the clipboard as wave audio (a temporary wave file's bytes).</summary>
    internal static unsafe short EditCopy(IntPtr wave, int startSample, int sampleCount)
    {
        // GetTempFileName creates an empty file that the core then writes the selection into.
        string clip = System.IO.Path.GetTempFileName();
        short rc = Module1.EditCopy((WaveFileDef*)wave, startSample, sampleCount, clip);
        // Audio is put on the clipboard only on success, but the temp file is deleted in both
        // cases.
        if (rc == 0)
            System.Windows.Forms.Clipboard.SetAudio(System.IO.File.ReadAllBytes(clip));
        System.IO.File.Delete(clip);
        return rc;
    }
    internal static unsafe short EditDelete(IntPtr wave, int startSample, int sampleCount) { return Module1.EditDelete((WaveFileDef*)wave, startSample, sampleCount); }
    /// <summary>Writes the clipboard's wave audio (what Clipboard.SetAudio put there) to the file.</summary>
    internal static short EditClip2File(StringBuilder fileName)
    {
        // Without audio on the clipboard the method reports E_NOK and creates no file.
        if (!System.Windows.Forms.Clipboard.ContainsAudio())
            return (short)PrideRia.Services.Error.E_NOK;
        // The clipboard stream is copied byte for byte, and File.Create overwrites an existing
        // file of that name.
        using (System.IO.Stream audio = System.Windows.Forms.Clipboard.GetAudioStream())
        using (System.IO.FileStream file = System.IO.File.Create(fileName.ToString()))
            audio.CopyTo(file);
        return 0;
    }
    internal static unsafe short EditInsertFile(IntPtr wave, int startSample, StringBuilder fileName) { return Module1.EditInsertFile((WaveFileDef*)wave, startSample, fileName.ToString()); }
    internal static unsafe short EditSilence(IntPtr wave, int startSample, int sampleCount) { return Module1.EditSilence((WaveFileDef*)wave, startSample, sampleCount); }
    /// <summary>
    /// This core call takes the start and count as unsigned values.
    /// </summary>
    internal static unsafe short EditWindow(IntPtr wave, int startSample, int sampleCount, short windowType) { return Module1.EditWindow((WaveFileDef*)wave, (uint)startSample, (uint)sampleCount, windowType); }
    internal static unsafe short EditReverse(IntPtr wave, int startSample, int sampleCount) { return Module1.EditReverse((WaveFileDef*)wave, startSample, sampleCount); }
    internal static unsafe short EditTrim(IntPtr wave, int startSample, int sampleCount) { return Module1.EditTrim((WaveFileDef*)wave, startSample, sampleCount); }

    /// <summary>
    /// Writes the wave resampled to newName: a positive factor multiplies the rate (interpolation),
    /// a negative one divides it (decimation).
    /// </summary>
    internal static unsafe short ResampleWave(IntPtr wave, string newName, float factor)
    {
        // Copies every frame, from 0 to FrameCount, into newName first. The resampler then works
        // on that copy, and the source wave is left unchanged.
        short rc = Module1.EditCopy((WaveFileDef*)wave, 0, ((WaveFileDef*)wave)->FrameCount, newName);
        using (AudioFile copy = new AudioFile())
        {
            if (rc == 0)
                rc = copy.Load(newName);
            // For a 48000 Hz copy, factor 2 gives 96000 and factor -2 gives 48000 / 2 = 24000.
            int id = 0, newRate = (int)Math.Round(factor < 0 ? copy.SampleRate / -factor : copy.SampleRate * factor);
            if (rc == 0)
                rc = ResampleStart(ref id, copy.AudioHandle, newRate);
            // Polls the status with cancel 0, sleeping 20 ms after each poll. The loop stops on a
            // non-zero status or once the reported percent turns negative, which is taken as
            // finished.
            for (float percent = 0; rc == 0 && percent >= 0; System.Threading.Thread.Sleep(20))
                rc = ResampleStatus(ref id, 0, ref percent);
            if (rc == 0)
            {
                // Only the rate in the copy's header changes here, and Save writes it back to
                // newName.
                copy.SampleRate = newRate;
                rc = copy.Save();
            }
        }
        return rc;
    }
    internal static unsafe short ResampleStart(ref int resamplerId, IntPtr wave, int newRate) { return Module1.ResampleStart(ref resamplerId, (WaveFileDef*)wave, newRate); }
    internal static unsafe short ResampleStatus(ref int resamplerId, short cancel, ref float percent) { return Module1.ResampleStatus(ref resamplerId, cancel, ref percent); }
    internal static unsafe short Add(IntPtr wave, IntPtr other) { return Module1.Add((WaveFileDef*)wave, (WaveFileDef*)other); }
    internal static unsafe short AlignOverlay(IntPtr overlay, IntPtr wave, bool filter, float frequency) { return Module1.AlignOverlay((WaveFileDef*)overlay, (WaveFileDef*)wave, filter, frequency); }
    internal static unsafe short Mix(string mixName, string fileName) { return Module1.Mix(mixName, fileName); }
    /// <summary>
    /// levels is pinned for the call, so it must be the first of a contiguous block of floats that
    /// the core reads from.
    /// </summary>
    internal static unsafe short GenerateNoise(string fileName, ref float levels, int sampleCount, int sampleRate) { fixed (float* first = &levels) return Module1.GenerateNoise(fileName, first, sampleCount, sampleRate); }
    internal static unsafe short FFTFilter(IntPtr wave, string newName, float loFreq, float hiFreq) { return Module1.FFTFilter((WaveFileDef*)wave, newName, loFreq, hiFreq); }
    internal static unsafe short ModulateWaveA(IntPtr wave, string modName, string newName) { return Module1.ModulateWaveA((WaveFileDef*)wave, modName, newName); }
    internal static unsafe short ModulateWaveI(IntPtr wave, string modName, string newName) { return Module1.ModulateWaveI((WaveFileDef*)wave, modName, newName); }
    internal static unsafe short CreateInversFilter(IntPtr wave, string newName) { return Module1.CreateInversFilter((WaveFileDef*)wave, newName); }

    /// <summary>
    /// Writes the test impulse, 2^18 frames at the rate like the test sweep (Sweep.WriteSweep), to
    /// impulse.wav in the data folder.
    /// </summary>
    internal static short GenerateTestImpulse(int sampleRate)
    {
        // 1 << 18 gives 262144 mono 32-bit float frames.
        using (Sequence seq = new Sequence(FormatType.FORMAT_F32, 1, 1 << 18, sampleRate))
        {
            short ret = (short)PrideRia.Domain.Stimulus.clsStimulus.Generate(AudioFile.StimulusType.IMPULSE, false, seq);
            // A non-zero status from Generate is returned without saving. DataDir is joined
            // without a separator, so it must already end with one.
            return ret == 0 ? seq.Save(CoreSettings.DataDir + "impulse.wav") : ret;
        }
    }

    /// <summary>
    /// Writes the test sequence, count periods of the MLS of order 18 (2^18-1 frames each, as
    /// GenerateMLS repeats it) at the rate, to sequence.wav in the data folder.
    /// </summary>
    internal static short GenerateTestSequence(short count, int sampleRate)
    {
        // The second buffer holds count periods, so count 4 gives 4 * 262144 = 1048576 frames.
        using (Sequence mls = new Sequence(FormatType.FORMAT_F32, 1, 1 << 18, sampleRate))
        using (Sequence seq = new Sequence(FormatType.FORMAT_F32, 1, count << 18, sampleRate))
        {
            short ret = (short)PrideRia.Domain.Stimulus.clsStimulus.Generate(AudioFile.StimulusType.WHITE, false, mls);
            for (int i = 0; i < seq.FrameCount; i++)
                seq.SetValue(0, i, mls.GetValue(0, i % (mls.FrameCount - 1)));
            // The copy loop has already run even when Generate failed, but only a zero status
            // leads to saving.
            return ret == 0 ? seq.Save(CoreSettings.DataDir + "sequence.wav") : ret;
        }
    }

    #endregion
}
