/*
 * Launches the built program as a separate mono process with a freshly written 0.1 s sine wave.
 * Through Xlib, called via P/Invoke, it then polls the X server's window names until one contains
 * the file name or 90 seconds pass. HOME and XDG_DATA_HOME point into the test's temp folder, so
 * the program's user data lands there and is removed in Dispose. The display connection is opened
 * before the process starts and closed last. A finally kills the process if it is still running,
 * so a failed assert does not leave it behind.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Xunit;

/// <summary>
/// Starts PrideRia.exe under Mono on the test's X display (xvfb-run) with a wave file the test
/// writes, as the README's start command does, and watches its top-level windows.
/// </summary>
public class StartTests : IDisposable
{
    private readonly string dir = Path.Combine(Path.GetTempPath(), "prideria-" + Guid.NewGuid().ToString("N"));

    public StartTests()
    {
        Directory.CreateDirectory(dir);
    }

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }

    [Fact]
    public void StartWithAWaveFileShowsAWaveWindowForIt()
    {
        string wav = Path.Combine(dir, "start-sine.wav");
        // 4800 samples at 48000 Hz is 0.1 s of audio.
        WriteSineWave(wav, 48000, 4800);

        var start = new ProcessStartInfo("mono", "\"" + ProgramPath() + "\" \"" + wav + "\"")
        {
            UseShellExecute = false,
            WorkingDirectory = dir,
        };
        // MONO_IOMAP=all makes Mono accept backslash separators and match file names
        // case-insensitively.
        start.EnvironmentVariables["MONO_IOMAP"] = "all";
        start.EnvironmentVariables["HOME"] = dir;
        start.EnvironmentVariables["XDG_DATA_HOME"] = Path.Combine(dir, "data");
        // One connection held from before the start: Xvfb resets when its last client leaves, and
        // a program connecting during that reset finds no display.
        IntPtr display = XOpenDisplay(IntPtr.Zero);
        Assert.NotEqual(IntPtr.Zero, display);
        try
        {
            using (Process program = Process.Start(start))
            {
                try
                {
                    string title = WaitForWindow(display, name => name.Contains("start-sine.wav"), TimeSpan.FromSeconds(90));
                    // The program must still be running once its window is found, not merely have
                    // shown a window and quit.
                    Assert.False(program.HasExited);
                    // A null title means no matching window appeared within the 90 s.
                    Assert.NotNull(title);
                }
                finally
                {
                    if (!program.HasExited)
                        program.Kill();
                }
            }
        }
        finally
        {
            XCloseDisplay(display);
        }
    }

    private static string ProgramPath()
    {
        // The program's own output folder (bin/<configuration>), where its native stand-ins are.
        string folder = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
        // The configuration is the last folder of the test's output path, so ".../bin/Debug" gives
        // "Debug" and the program is taken from the same configuration.
        string configuration = Path.GetFileName(folder);
        // Walks up the parent folders to the one holding Suite.sln; if no parent has it,
        // GetDirectoryName ends at null and Path.Combine throws.
        while (!File.Exists(Path.Combine(folder, "Suite.sln")))
            folder = Path.GetDirectoryName(folder);
        return Path.Combine(folder, "PrideRia", "bin", configuration, "PrideRia.exe");
    }

    /// <summary>16-bit mono PCM: a 1 kHz sine at half scale.</summary>
    private static void WriteSineWave(string path, int sampleRate, int samples)
    {
        using (var writer = new BinaryWriter(File.Create(path)))
        {
            // ToCharArray makes BinaryWriter write only the four ASCII bytes; writing the string
            // itself would add a length prefix.
            writer.Write("RIFF".ToCharArray());
            // The RIFF size is the file length minus its first 8 bytes: 36 header bytes plus the
            // data, so 4800 samples give 36 + 9600 = 9636.
            writer.Write(36 + samples * 2);
            writer.Write("WAVEfmt ".ToCharArray());
            writer.Write(16);
            writer.Write((short)1);
            writer.Write((short)1);
            writer.Write(sampleRate);
            // Byte rate and block align are for one 16-bit channel: 2 bytes per sample, so 48000
            // Hz gives 96000 bytes per second.
            writer.Write(sampleRate * 2);
            writer.Write((short)2);
            writer.Write((short)16);
            writer.Write("data".ToCharArray());
            writer.Write(samples * 2);
            for (int i = 0; i < samples; i++)
                writer.Write((short)(16384 * Math.Sin(2 * Math.PI * 1000 * i / sampleRate)));
        }
    }

    private static string WaitForWindow(IntPtr display, Func<string, bool> match, TimeSpan timeout)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (watch.Elapsed < timeout)
        {
            foreach (string name in WindowNames(display))
            {
                if (match(name))
                    return name;
            }
            // Polls every half second, which gives at most about 180 scans in 90 s.
            Thread.Sleep(500);
        }
        return null;
    }

    /// <summary>The names of the X windows under the root, two levels deep.</summary>
    private static List<string> WindowNames(IntPtr display)
    {
        var names = new List<string>();
        // Two levels cover top-level windows and their children, because a window manager can put
        // a client's named window inside a frame window.
        CollectNames(display, XDefaultRootWindow(display), 2, names);
        return names;
    }

    private static void CollectNames(IntPtr display, IntPtr window, int depth, List<string> names)
    {
        IntPtr root, parent, children;
        uint count;
        // XQueryTree returns 0 on failure, and then there is no children array to free.
        if (XQueryTree(display, window, out root, out parent, out children, out count) == 0)
            return;
        for (int i = 0; i < count; i++)
        {
            // children is a native array of X window ids, each one pointer-sized here, read one
            // after another.
            IntPtr child = Marshal.ReadIntPtr(children, i * IntPtr.Size);
            IntPtr name;
            // XFetchName gives a name only when the window has one; Xlib owns the string, so it is
            // copied to managed memory and then released with XFree.
            if (XFetchName(display, child, out name) != 0 && name != IntPtr.Zero)
            {
                names.Add(Marshal.PtrToStringAnsi(name));
                XFree(name);
            }
            if (depth > 1)
                CollectNames(display, child, depth - 1, names);
        }
        // children can be null when the window has no children.
        if (children != IntPtr.Zero)
            XFree(children);
    }

    [DllImport("libX11.so.6")]
    private static extern IntPtr XOpenDisplay(IntPtr name);

    [DllImport("libX11.so.6")]
    private static extern int XCloseDisplay(IntPtr display);

    [DllImport("libX11.so.6")]
    private static extern IntPtr XDefaultRootWindow(IntPtr display);

    [DllImport("libX11.so.6")]
    private static extern int XQueryTree(IntPtr display, IntPtr window, out IntPtr root, out IntPtr parent, out IntPtr children, out uint count);

    [DllImport("libX11.so.6")]
    private static extern int XFetchName(IntPtr display, IntPtr window, out IntPtr name);

    [DllImport("libX11.so.6")]
    private static extern int XFree(IntPtr data);
}
