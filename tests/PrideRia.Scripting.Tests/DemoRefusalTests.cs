using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PrideRia.App.Scripting;
using PrideRia.Services;
using Xunit;

namespace PrideRia.Scripting.Tests
{
    public class DemoRefusalTests
    {
        /// <summary>
        /// In the program's demo state (unlicensed, as it runs after its start) a script file given
        /// on the command line is refused through the code's own E_UNREGISTERED error path and never
        /// runs. The box that path shows (any modal box) is closed by a timer once it shows.
        /// </summary>
        [Fact]
        public void AScriptFileIsRefusedInDemoModeWithTheUnregisteredMessage()
        {
            ProtectionGuard.SetVerifiedState(true);
            string script = Path.Combine(Path.GetTempPath(), "scripting-" + Guid.NewGuid().ToString("N") + ".DSCP");
            string marker = script + ".ran";
            File.WriteAllText(script, "open(r'" + marker + "', 'w').close()");
            var shown = new List<string>();
            using (var closer = new Timer { Interval = 100 })
            {
                closer.Tick += (s, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        shown.Add(box.Text + string.Concat(box.Controls.Cast<Control>().Select(c => c.Text)));
                        box.Close();
                    }
                };
                closer.Start();
                try
                {
                    ScriptRunner.RunScript(script);
                }
                finally
                {
                    File.Delete(script);
                }
            }
            Assert.False(File.Exists(marker));
            Assert.NotEmpty(shown);
        }
    }
}
