using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PrideRia.App.Scripting;
using PrideRia.Domain;
using PrideRia.Services;
using Xunit;

namespace PrideRia.Scripting.Tests
{
    public class ScriptHostTests
    {
        /// <summary>
        /// The console job: a line typed in the console (MainForm) after its prompt runs on its
        /// ScriptHost when Return is pressed, and reads the sample rate of an open wave through the
        /// wave list the host puts in scope; the printed value lands in the console.
        /// </summary>
        [Fact]
        public void ATypedLinePrintsTheOpenWavesSampleRateInTheConsole()
        {
            SettingsStore.Ensure();
            string wav = Path.Combine(Path.GetTempPath(), "scripting-" + Guid.NewGuid().ToString("N") + ".wav");
            WriteWave(wav, 32000);
            try
            {
                clsWave wave = Waves.Instance().NewWave(wav);
                using (var form = new MainForm())
                {
                    var console = (RichTextBox)typeof(MainForm).GetField("consoleBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                    console.AppendText("w = globals()['" + ResourceStrings.GetString(-782310723) + "']; print(w['" + wave.Key + "'].AudioFile.SampleRate * 2)");
                    typeof(MainForm).GetMethod("ConsoleBox_KeyPress", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(form, new object[] { console, new KeyPressEventArgs('\r') });
                    Assert.Contains("64000\n", console.Text);
                }
            }
            finally
            {
                File.Delete(wav);
            }
        }

        /// <summary>
        /// A plug-in dropped into the Plugins folder is reported by the folder watcher, and the
        /// Script menu then lists it with its path for the click handler.
        /// </summary>
        [Fact]
        public void ANewPluginIsReportedAndListedInTheScriptMenu()
        {
            Plugins plugins = Plugins.Instance();
            string plugin = Path.Combine(plugins.PluginsFolder, "scripting-" + Guid.NewGuid().ToString("N") + ".py");
            var changed = new System.Threading.ManualResetEventSlim();
            EventHandler onChange = (s, e) => changed.Set();
            plugins.PluginChangedEvent += onChange;
            try
            {
                File.WriteAllText(plugin, "print(1)");
                Assert.True(changed.Wait(TimeSpan.FromSeconds(10)), "the watcher did not report the new plug-in");
                var menu = new ToolStripMenuItem();
                menu.DropDownItems.Add(new ToolStripMenuItem());
                plugins.UpdateScriptMenu(menu, (s, e) => { });
                Assert.Contains(menu.DropDownItems.Cast<ToolStripItem>(), i => plugin.Equals(i.Tag));
            }
            finally
            {
                plugins.PluginChangedEvent -= onChange;
                File.Delete(plugin);
            }
        }

        [Fact]
        public void ASyntaxErrorIsReportedAsAnError()
        {
            var output = Run("print(6 *");
            Assert.Contains(output, o => o.Value && o.Key.Contains("SyntaxError"));
        }

        [Fact]
        public void AnExceptionInALineIsReportedAsAnError()
        {
            var output = Run("1 / 0");
            Assert.Contains(output, o => o.Value && o.Key.Contains("zero"));
        }

        [Fact]
        public void WhatALinePrintsBeforeItsExceptionIsStillShown()
        {
            var output = Run("print(4242); 1 / 0");
            Assert.Contains(output, o => !o.Value && o.Key.Contains("4242"));
            Assert.Contains(output, o => o.Value && o.Key.Contains("zero"));
        }

        /// <summary>
        /// Runs one line on a host and gathers what reaches its output listener: (text, is error).
        /// </summary>
        private static List<KeyValuePair<string, bool>> Run(string line)
        {
            var output = new List<KeyValuePair<string, bool>>();
            using (var host = new ScriptHost())
            {
                host.AddOutputListener((s, a) => output.Add(new KeyValuePair<string, bool>(a.GetFilePath(), a.GetNewRecording())));
                host.ExecuteString(line);
            }
            return output;
        }

        private static void WriteWave(string path, int rate)
        {
            using (var w = new BinaryWriter(File.Create(path)))
            {
                int samples = rate / 10;
                w.Write(0x46464952); w.Write(36 + samples * 2); w.Write(0x45564157);
                w.Write(0x20746d66); w.Write(16); w.Write((short)1); w.Write((short)1);
                w.Write(rate); w.Write(rate * 2); w.Write((short)2); w.Write((short)16);
                w.Write(0x61746164); w.Write(samples * 2);
                for (int i = 0; i < samples; i++)
                    w.Write((short)(8000 * Math.Sin(2 * Math.PI * 1000 * i / rate)));
            }
        }
    }
}
