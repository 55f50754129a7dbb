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
            string store = SettingsStore.Ensure();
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

        internal static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }
    }
}
