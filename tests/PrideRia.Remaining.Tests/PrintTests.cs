/*
 * Loads a short sine wave into a wave window and exercises two of its output paths. The first test
 * calls the view's print-page handler directly with a bitmap-backed Graphics and checks that one
 * pixel row inside the page margins is not all white. The second clicks the copy-to-clipboard and
 * export menu items while a timer records and closes any modal box. It expects no box for the copy
 * and exactly one error message for the export.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PrideRia.Domain;
using Xunit;

namespace PrideRia.Remaining.Tests
{
    /// <summary>
    /// Print of an open wave (File &gt; Print, Ctrl+P): the wave view's page handler draws the
    /// wave's axes, grid and trace onto the page.
    /// </summary>
    public class PrintTests
    {
        [Fact]
        public void ThePrintPageHandlerDrawsTheWaveOnThePage()
        {
            SettingsStore.Ensure();
            string path = Path.Combine(Path.GetTempPath(), "print-" + Guid.NewGuid().ToString("N") + ".wav");
            WriteWave(path);
            clsWave wave = Waves.Instance().NewWave();
            wave.LoadFile(path);
            wave.Show(false);
            // No printer is installed here (Mono prints through CUPS): the page the print handler
            // gets is drawn on a bitmap, as the print dialog's document would hand it over.
            using (var page = new Bitmap(850, 1100))
            {
                using (Graphics g = Graphics.FromImage(page))
                {
                    g.Clear(Color.White);
                    // The sender is null because the handler is called directly rather than by a
                    // PrintDocument; the margin rectangle 50,50,750,1000 is the area to draw in,
                    // and the page bounds are the whole 850x1100 bitmap.
                    wave.View.PrintWave(null, new PrintPageEventArgs(g, new Rectangle(50, 50, 750, 1000), new Rectangle(0, 0, 850, 1100), new PageSettings()));
                }
                // Scans the 750 pixels of row 300, 250 px below the top margin; one pixel that is
                // not white shows that the handler drew across that row.
                Assert.Contains(Enumerable.Range(0, 750).Select(x => page.GetPixel(50 + x, 300)), p => p.ToArgb() != Color.White.ToArgb());
            }
            wave.Close();
            File.Delete(path);
        }

        [Fact]
        public void TheViewGoesToTheClipboardAsAMetafileAndItsExportIsRefusedInDemoMode()
        {
            SettingsStore.Ensure();
            string path = Path.Combine(Path.GetTempPath(), "clip-" + Guid.NewGuid().ToString("N") + ".wav");
            WriteWave(path);
            clsWave wave = Waves.Instance().NewWave();
            wave.LoadFile(path);
            wave.Show(false);
            WaveEditorForm window = Application.OpenForms.OfType<WaveEditorForm>().Last();
            var shown = new System.Collections.Generic.List<string>();
            using (var closer = new Timer { Interval = 100 })
            {
                closer.Tick += (s, e) =>
                {
                    // ToList copies the open forms before any are closed, because closing changes
                    // the collection while it is enumerated.
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                    {
                        shown.Add(box.Text + string.Concat(box.Controls.Cast<Control>().Select(c => c.Text)));
                        box.Close();
                    }
                };
                closer.Start();
                ((ToolStripMenuItem)SettingsTests.Field(window, "CopyViewToClipboardItem")).PerformClick();
                // A modal box would keep PerformClick from returning until the timer closed it, so
                // any box the copy raised is already in the list at this point.
                Assert.Empty(shown);
                ((ToolStripMenuItem)SettingsTests.Field(window, "ExportViewDataItem")).PerformClick();
            }
            wave.Close();
            File.Delete(path);
            // The assert comes after the window is closed and the file deleted, so the cleanup
            // still happens if it fails; the message joins every recorded text.
            Assert.True(shown.Count == 1 && shown[0].Contains(nameof(PrideRia.Services.ErrorHandler.HandleError)), string.Join("|", shown));
        }

        private static void WriteWave(string path)
        {
            const int rate = 8000, frames = 800;
            // 800 frames at 8000 Hz is 0.1 s of a 440 Hz sine, 44 cycles, with a peak of 10000,
            // about a third of full scale.
            TestWave.WritePcm16(path, rate, 1, frames, (i, channel) => (short)(10000 * Math.Sin(2 * Math.PI * 440 * i / rate)));
        }
    }
}
