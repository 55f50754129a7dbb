/*
 * Drives the About dialog and the dialogs opened from it with a WinForms timer, because each modal
 * box blocks the code that opened it until it closes. On each tick the timer looks at every
 * visible modal form. It reads the About dialog's warning label once and posts the two key presses
 * to it. It fills in and submits the activation form once. Any other box has its title and control
 * texts recorded and is then closed. After the About click returns, the recorded list and the
 * warning flag are checked: the activation form must be the first box seen, and the texts must
 * name both the error and the warning handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PrideRia.Domain;
using PrideRia.Services;
using Xunit;

namespace PrideRia.Remaining.Tests
{
    /// <summary>
    /// About from the wave window's menu, and from it F10 (activation) and Alt+F10 (licence
    /// information), against the licence stand-in that always refuses: the demo warning shows,
    /// codes typed in are refused, and the licence information reports no valid licence.
    /// </summary>
    public class LicenceTests
    {
        [Fact]
        public void AboutShowsTheDemoWarningAndActivationAndLicenceInfoAreRefused()
        {
            SettingsStore.Ensure();
            clsWave wave = Waves.Instance().NewWave();
            wave.Show(false);
            // Application.OpenForms lists forms in the order they opened, so Last is the wave
            // window shown just above.
            WaveEditorForm window = Application.OpenForms.OfType<WaveEditorForm>().Last();
            var shown = new List<string>();
            bool? warning = null;
            // The timer ticks on the UI thread inside the modal loops that ShowDialog runs, so it
            // can act on boxes while the About click below is still blocked.
            using (var driver = new Timer { Interval = 100 })
            {
                driver.Tick += (s, e) =>
                {
                    // ToList copies the open forms first, because closing a box changes
                    // Application.OpenForms while it is being enumerated.
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                    {
                        if (box is AboutDialog about)
                        {
                            // The About dialog stays open until its posted action closes it, so
                            // later ticks see it again; the null check limits the label read and
                            // the key presses to one time.
                            if (warning != null) continue;
                            warning = about.warningLabel.Visible;
                            // Posted, so that this tick returns and the timer drives the dialogs these keys open.
                            about.BeginInvoke((Action)(() => { Press(about, Keys.F10); Press(about, Keys.F10 | Keys.Alt); about.Close(); }));
                        }
                        else if (box is ActivationForm activation)
                        {
                            activation.firstValueBox.Text = "1234";
                            activation.firstCodeBox.Text = "5678";
                            activation.secondCodeBox.Text = "9012";
                            // On the first sighting the form is recorded and one OK click is
                            // posted; later ticks that still find it open only refill the codes,
                            // so OK is never clicked twice.
                            if (shown.Contains(nameof(ActivationForm))) continue;
                            shown.Add(nameof(ActivationForm));
                            activation.BeginInvoke((Action)activation.okButton.PerformClick);
                        }
                        else
                        {
                            // The title and every control's text are kept so the asserts can
                            // search any message a box shows for the handler names.
                            shown.Add(box.Text + string.Concat(box.Controls.Cast<Control>().Select(c => c.Text)));
                            box.Close();
                        }
                    }
                };
                driver.Start();
                ((ToolStripMenuItem)SettingsTests.Field(window, "AboutItem")).PerformClick();
            }
            wave.Close();

            // warning is a nullable bool; it stays null, and this assert fails, if the About
            // dialog was never seen by the timer.
            Assert.True(warning);
            // F10 is pressed before Alt+F10, so the activation form is recorded before any message
            // box.
            Assert.Equal(nameof(ActivationForm), shown.First());
            Assert.True(shown.Any(t => t.Contains(nameof(ErrorHandler.HandleError))), string.Join("|", shown));
            Assert.True(shown.Any(t => t.Contains(nameof(ErrorHandler.HandleWarning))), string.Join("|", shown));
        }

        /// <summary>
        /// Each press runs synchronously: if the key opens a modal dialog, the call returns only
        /// after the timer has closed that dialog.
        /// </summary>
        private static void Press(Form form, Keys keys)
        {
            // OnKeyDown is protected, so reflection calls it to raise the form's KeyDown handling
            // directly, with no keyboard focus or real input needed.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { new KeyEventArgs(keys) });
        }
    }
}
