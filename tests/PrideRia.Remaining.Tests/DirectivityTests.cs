/*
 * Tests the directivity (polar) plot from end to end. A tab-separated text file is imported into
 * curves and drawn, and a malformed file is rejected. Curves are also computed from an open wave
 * in one octave band, one per channel, and curves are written out as CSV. Each test reads the
 * form's private controller by reflection through SettingsTests.Field. The wave tests poll
 * Application.DoEvents until their curves are done or 20 seconds pass.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PrideRia.App.DirectivityPlot;
using PrideRia.Services;
using Xunit;

namespace PrideRia.Remaining.Tests
{
    /// <summary>
    /// The directivity (polar) plot from a text file of levels over the turn: the plot window's
    /// controller imports it through TextFileAdapter/CurveFileReader and its renderer draws it.
    /// </summary>
    public class DirectivityTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own GUID-named path, and
        /// Dispose removes it afterwards.
        /// </summary>
        private readonly string file = Path.Combine(Path.GetTempPath(), "directivity-" + Guid.NewGuid().ToString("N") + ".txt");

        public void Dispose()
        {
            // File.Delete does not throw when the file is absent, so tests that only use the .wav
            // sibling still dispose cleanly.
            File.Delete(file);
        }

        [Fact]
        public void APolarPlotIsDrawnFromATextFileOfLevels()
        {
            // 8 points over the turn (every 45 degrees), one column per band.
            File.WriteAllLines(file, new[] { "title\tloudspeaker", "points\t8", "1000\t2000" }
                .Concat(Enumerable.Range(0, 8).Select(i => (-i).ToString() + "\t" + (-2 * i).ToString())));
            // With no audio file, the plot has no curves until the import supplies them.
            using (var plot = new DirectivityPlotForm(null))
            {
                var controller = (Controller)SettingsTests.Field(plot, "controller");
                controller.ImportFile(file);

                Curve[] curves = controller.Curves.ToArray();
                // The labels come from the header row "1000\t2000" in column order.
                Assert.Equal(new[] { "1000", "2000" }, curves.Select(c => c.GetLabel()));
                Assert.Equal(8, curves[1].GetPointCount());
                // Row i holds -i and -2i, so the second column's last point (i = 7) is -14.
                Assert.Equal(-14f, curves[1][7]);
                // The first column falls from 0 to -7, so its maximum is at index 0.
                Assert.Equal(0, curves[0].GetMaxIndex());

                using (var image = new Bitmap(300, 300))
                {
                    using (Graphics g = Graphics.FromImage(image))
                    {
                        g.Clear(Color.White);
                        controller.DrawCurves(g, new RectangleF(0, 0, 300, 300));
                    }
                    Color first = curves[0].GetColor();
                    // Only RGB is compared, so a pixel in the first curve's colour shows that the
                    // curve reached the bitmap.
                    Assert.Contains(Pixels(image), p => p.R == first.R && p.G == first.G && p.B == first.B);
                }
            }
        }

        [Fact]
        public void AMalformedLevelLineIsReportedAsABadImportFormatAndNothingIsPlotted()
        {
            // The last level row holds a word where a number belongs.
            File.WriteAllLines(file, new[] { "title\tloudspeaker", "points\t2", "1000\t2000", "0\t0", "-3\tloud" });
            var shown = new List<string>();
            // This Windows Forms timer ticks while a modal box runs its own message loop. Each
            // tick records the box's title and control texts, then closes it, so the import can
            // return.
            using (var plot = new DirectivityPlotForm(null))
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
                var controller = (Controller)SettingsTests.Field(plot, "controller");
                controller.ImportFile(file);
                // A failed import leaves the controller with no curves.
                Assert.Empty(controller.Curves);
            }
            // The assertion message lists every recorded box text, for diagnosis.
            Assert.True(shown.Any(t => t.Contains(nameof(ErrorHandler.HandleError))), string.Join("|", shown));
        }

        [Fact]
        public void APolarCurveIsComputedFromTheOpenWaveInABand()
        {
            SettingsStore.Ensure();
            // One turn recorded as a 1 kHz tone, 20 dB quieter over the second half of the turn.
            string wav = Path.ChangeExtension(file, ".wav");
            const int rate = 48000;
            // The first 24000 samples have amplitude 20000 and the rest 2000. That ratio of 10 is
            // 20 dB.
            TestWave.WritePcm16(wav, rate, 1, rate, (i, channel) => (short)((i < rate / 2 ? 20000 : 2000) * Math.Sin(2 * Math.PI * 1000 * i / rate)));
            var wave = PrideRia.Domain.Waves.Instance().NewWave();
            wave.LoadFile(wav);
            using (var plot = new DirectivityPlotForm(wave.AudioFile))
            {
                var controller = (Controller)SettingsTests.Field(plot, "controller");
                controller.AddFilter(IxvoRix.FilterId.Octave1k);
                Curve curve = controller.Curves.Single();
                var clock = System.Diagnostics.Stopwatch.StartNew();
                // Curves are computed in the background; the loop waits until the curve is idle at
                // 100 percent progress.
                while ((curve.IsBusy() || curve.GetProgress() < 100) && clock.Elapsed.TotalSeconds < 20)
                    Application.DoEvents();
                int n = curve.GetPointCount();
                // Points n/4 and 3n/4 fall in the loud half and the quiet half of the turn, so
                // their difference is about 20 dB.
                Assert.InRange(curve[n / 4] - curve[3 * n / 4], 19f, 21f);
            }
            wave.Close();
            File.Delete(wav);
        }

        /// <summary>A turn recorded on two channels gives each channel's curve its own levels: here the second is 20 dB quieter.</summary>
        [Fact]
        public void EachChannelsPolarCurveIsComputedFromThatChannel()
        {
            SettingsStore.Ensure();
            string wav = Path.ChangeExtension(file, ".wav");
            const int rate = 48000;
            // Channel 0 has amplitude 20000 and channel 1 has 2000, the same 20 dB apart.
            TestWave.WritePcm16(wav, rate, 2, rate, (i, channel) => (short)((channel == 0 ? 20000 : 2000) * Math.Sin(2 * Math.PI * 1000 * i / rate)));
            var wave = PrideRia.Domain.Waves.Instance().NewWave();
            wave.LoadFile(wav);
            using (var plot = new DirectivityPlotForm(wave.AudioFile))
            {
                var controller = (Controller)SettingsTests.Field(plot, "controller");
                controller.AddFilter(IxvoRix.FilterId.Octave1k);
                Curve[] curves = controller.Curves.ToArray();
                var clock = System.Diagnostics.Stopwatch.StartNew();
                while (curves.Any(c => c.IsBusy() || c.GetProgress() < 100) && clock.Elapsed.TotalSeconds < 20)
                    Application.DoEvents();
                // The controller adds one curve per channel of the wave.
                Assert.Equal(2, curves.Length);
                Assert.InRange(Math.Abs(curves[0][0] - curves[1][0]), 19f, 21f);
            }
            wave.Close();
            File.Delete(wav);
        }

        /// <summary>
        /// The CSV export of curves added out of band order (2 kHz, then 1 kHz): each band's title
        /// stands over its own levels.
        /// </summary>
        [Fact]
        public void TheCsvExportPutsEachBandsTitleOverItsLevels()
        {
            var high = new Curve(4, IxvoRix.FilterId.Octave2k, 0);
            var low = new Curve(4, IxvoRix.FilterId.Octave1k, 0);
            high.SetLabel("2000");
            low.SetLabel("1000");
            for (int i = 0; i < 4; i++)
            {
                high[i] = -20f;
                low[i] = -10f;
            }
            // The list puts the 2 kHz curve first, out of band order.
            new DirectivityCsvWriter().WriteDirectivityCsv(file, new List<Curve> { high, low }, "loudspeaker", 0f);
            // The columns are split on the separator string from the resources, not on a fixed
            // character.
            string sep = ResourceStrings.GetString(-782344844);
            string[] lines = File.ReadAllLines(file);
            string[] titles = lines[2].Split(new[] { sep }, StringSplitOptions.None);
            string[] levels = lines[3].Split(new[] { sep }, StringSplitOptions.None);
            Assert.Equal(levels.Length, titles.Length);
            // Each level is looked up by its title's column index, so the check holds whatever
            // column order the writer chooses.
            Assert.Equal((-10f).ToString(), levels[Array.IndexOf(titles, "1000")]);
            Assert.Equal((-20f).ToString(), levels[Array.IndexOf(titles, "2000")]);
        }

        /// <summary>
        /// Yields every pixel, column by column, through GetPixel: 90,000 pixels for a 300 by 300
        /// image.
        /// </summary>
        private static IEnumerable<Color> Pixels(Bitmap image)
        {
            for (int x = 0; x < image.Width; x++)
                for (int y = 0; y < image.Height; y++)
                    yield return image.GetPixel(x, y);
        }
    }
}
