using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using PrideRia.Services;
using Xunit;
using Settings = PrideRia.App.Settings.Settings;

namespace PrideRia.Remaining.Tests
{
    /// <summary>
    /// Preferences: a setting changed in SettingsForm2 and saved is written by Settings to its XML
    /// store and read back by the next start (a new Settings instance loading the same file).
    /// </summary>
    public class SettingsTests
    {
        [Fact]
        public void ASettingSavedInPreferencesIsKeptAfterARestart()
        {
            string store = EnsureStore();
            bool grid = Settings.Instance().Grid;

            using (var form = new SettingsForm2())
            {
                form.Show();
                var box = (CheckBox)Field(form, "GridCheckBox");
                Assert.Equal(grid, box.Checked);
                box.Checked = !grid;
                ((Button)Field(form, "SaveButton")).PerformClick();
            }

            // The restart: the program's shutdown disposes Settings, the next start loads the file.
            Settings.Instance().Dispose();
            Assert.Equal(!grid, Settings.Instance().Grid);
            Assert.Contains(">" + (!grid).ToString(), File.ReadAllText(store), StringComparison.OrdinalIgnoreCase);
            Settings.Instance().Grid = grid;
            Settings.Instance().Save();
        }

        private static ProtectionGuard guard;

        /// <summary>
        /// The program's start: its protection guard (AppLifecycle.StartApplication makes it; the
        /// licence stand-in refuses, so the program runs unlicensed) and the settings store it
        /// makes on its first start (a test host has no entry assembly to name it).
        /// </summary>
        internal static string EnsureStore()
        {
            if (guard == null)
                guard = new ProtectionGuard();
            string store = PathUtil.GetUserDataPath() + Resources2.StringResource325();
            if (!File.Exists(store))
                File.WriteAllText(store, "<?xml version=\"1.0\"?><TopNode> </TopNode>");
            return store;
        }

        internal static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }
    }
}
