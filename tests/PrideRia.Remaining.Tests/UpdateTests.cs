using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using PrideRia.Domain;
using PrideRia.Services;
using Xunit;

namespace PrideRia.Remaining.Tests
{
    /// <summary>
    /// Check for updates (the wave window's menu item, disabled while unlicensed): the address is a
    /// hidden string (a placeholder), so the check reaches no server and the update window reports
    /// the failure.
    /// </summary>
    public class UpdateTests
    {
        [Fact]
        public void TheUpdateCheckReachesNoServerAndReportsTheFailure()
        {
            SettingsStore.Ensure();
            clsWave wave = Waves.Instance().NewWave();
            wave.Show(false);
            WaveEditorForm window = Application.OpenForms.OfType<WaveEditorForm>().Last();
            // Unlicensed, the program offers no update check (the item is disabled by the licence
            // gate); the test begins behind that gate, with the item's handler.
            Assert.False(((ToolStripMenuItem)SettingsTests.Field(window, "CheckForUpdatesItem")).Enabled);
            new PrideRia.App.Updates.UpdateHandler().ManualCheckForUpdates();

            ProxyDialog dialog = Application.OpenForms.OfType<ProxyDialog>().Single();
            var message = (Label)SettingsTests.Field(dialog, "lblMessage");
            Assert.Equal(Resources2.StringResource249(), message.Text);
            var clock = Stopwatch.StartNew();
            while (message.Text == Resources2.StringResource249() && clock.Elapsed.TotalSeconds < 30)
                Application.DoEvents();
            string reported = message.Text;
            dialog.Close();
            wave.Close();

            Assert.NotEqual(Resources2.StringResource249(), reported);
            Assert.NotEqual(string.Format(Resources2.StringResource422(), ""), reported);
            Assert.False(string.IsNullOrEmpty(reported));
        }
    }
}
