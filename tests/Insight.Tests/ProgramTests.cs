/*
 * Runs the updater program's Main in-process and checks which helper programs it starts, with
 * which arguments, and what it returns. The constructor points the ProgramFiles(x86) environment
 * variable at a temporary folder holding three shell scripts under the expected helper names. Each
 * script appends a line of the form name|arguments to started.txt. The helpers run as separate
 * processes, so Started polls that file before a test reads it. Dispose removes the folder and the
 * extra files the constructor made.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using BELROFEN.Insight.SoftwareUpdater;
using Microsoft.Win32;
using Xunit;

namespace Insight.Tests
{
    /// <summary>
    /// Runs the software updater's Main with %ProgramFiles(x86)% pointed at a temporary folder that holds
    /// stand-in executables: shell scripts that write their name and arguments to started.txt.
    /// </summary>
    public class ProgramTests : IDisposable
    {
        private const string Folder = @"\Common Files\Lorvinia and Drabera\FlexLM\BELROFEN Insight\";
        private static readonly string[] Names = { "Application Updater", "License Updater", "News" };
        private readonly string _programFiles = Path.Combine(Path.GetTempPath(), "insight-pf-" + Guid.NewGuid().ToString("N"));
        private readonly string _started;

        public ProgramTests()
        {
            _started = Path.Combine(_programFiles, "started.txt");
            foreach (var name in Names)
            {
                var exe = "BELROFEN Insight - " + name + ".exe";
                // Replacing backslashes with slashes turns the nested folder path into real
                // directories on a Unix file system, where the scripts can run.
                var script = Path.Combine(_programFiles + Folder.Replace('\\', '/'), exe);
                Directory.CreateDirectory(Path.GetDirectoryName(script));
                File.WriteAllText(script, "#!/bin/sh\necho \"$(basename \"$0\")|$*\" >> '" + _started + "'\n");
                // The script needs execute permission before the program can start it. WaitForExit
                // makes sure chmod finishes before any test runs.
                Process.Start("chmod", "+x \"" + script + "\"").WaitForExit();
                // Without MONO_IOMAP, File.Exists looks for a name that holds the backslashes.
                if (!File.Exists(_programFiles + Folder + exe))
                    File.WriteAllText(_programFiles + Folder + exe, string.Empty);
            }
            // This changes the variable for the whole test process, so Main finds the helpers
            // under the temporary folder instead of the real one.
            System.Environment.SetEnvironmentVariable("ProgramFiles(x86)", _programFiles);
        }

        public void Dispose()
        {
            Directory.Delete(_programFiles, true);
            // Deletes files in the temp directory whose names begin with the folder's name. These
            // are the files created with literal backslashes in their names, which sit beside the
            // folder rather than inside it.
            foreach (var file in Directory.GetFiles(Path.GetDirectoryName(_programFiles), Path.GetFileName(_programFiles) + "*"))
                File.Delete(file);
        }

        private string[] Started(int expected)
        {
            // Waits up to 50 × 100 ms = 5 s for at least the expected number of lines. With
            // expected 0 the condition is false at once, so it does not wait, and an empty result
            // only shows nothing had started by that moment.
            for (var i = 0; i < 50 && (File.Exists(_started) ? File.ReadAllLines(_started).Length : 0) < expected; i++)
                Thread.Sleep(100);
            return File.Exists(_started) ? File.ReadAllLines(_started) : new string[0];
        }

        [Fact]
        public void ValidInputStartsTheThreeHelperPrograms()
        {
            // Main returns 0 and starts all three helpers. /Extra is not passed on, and /Online
            // only goes to the license updater.
            Assert.Equal(0, Program.Main(new[] { "/Application:LabShop", "/TestEnvironment:False", "/Force:True", "/Online", "/Extra" }));

            var started = Started(3);
            Assert.Equal(3, started.Length);
            Assert.Contains("BELROFEN Insight - Application Updater.exe|/Application:LabShop /TestEnvironment:False /Force:True", started);
            // The license updater gets the option in dash form, -Online, not the /Online the
            // program received.
            Assert.Contains("BELROFEN Insight - License Updater.exe|-Online", started);
            Assert.Contains("BELROFEN Insight - News.exe|/Application:LabShop /TestEnvironment:False /Force:True", started);
        }

        [Fact]
        public void LicenseUpdaterStartsOnlyWithOnline()
        {
            // Without /Online, only the application updater and news helpers start, and Main still
            // returns 0.
            Assert.Equal(0, Program.Main(new[] { "/Application:LabShop" }));

            var started = Started(2);
            Assert.Equal(2, started.Length);
            Assert.DoesNotContain(started, line => line.Contains("License Updater"));
        }

        [Fact]
        public void HelpShowsTheCallFormsAndStartsNothing()
        {
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                // The help switch makes Main return 1 and print the call forms to standard output,
                // which is swapped for a StringWriter and restored in finally.
                Assert.Equal(1, Program.Main(new[] { "/ineedinformation!" }));
            }
            finally
            {
                Console.SetOut(console);
            }

            Assert.Contains("a.\t/Application:LabShop /TestEnvironment:False /Force:True", output.ToString());
            Assert.Empty(Started(0));
        }

        [Fact]
        public void WrongInputStartsNothing()
        {
            // No arguments, or arguments without /Application, make Main return 1 without starting
            // anything.
            Assert.Equal(1, Program.Main(new string[0]));
            Assert.Equal(1, Program.Main(new[] { "/Force:True" }));
            Assert.Empty(Started(0));
        }

        [Fact]
        public void TestModeKeyEndsTheRunBeforeAnyStart()
        {
            const string key = @"SOFTWARE\WOW6432Node\Lorvinia and Drabera\HBKSWUpdateCheckDisable";
            // While this registry key exists, Main returns 0 but starts no helper. The finally
            // block removes the key so later runs are unaffected.
            Registry.LocalMachine.CreateSubKey(key).Dispose();
            try
            {
                Assert.Equal(0, Program.Main(new[] { "/Application:LabShop", "/Online" }));
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKey(key);
            }
            Assert.Empty(Started(0));
        }
    }
}
