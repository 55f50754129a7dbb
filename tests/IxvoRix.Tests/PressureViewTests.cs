/*
 * Draws a 100-sample square wave through ViewPressure into bitmaps and checks pixels where the
 * auto-scaled trace must and must not be. The steps run in order: Process, then the sample window,
 * then ScaleTrace for the target rectangle, and only then drawing. Other tests check that changing
 * the scale type on an empty file raises nothing, and that export writes the processed values, not
 * the raw ones, as a wave at the file's rate.
 */
using System;
using System.Drawing;
using IxvoRix;
using Xunit;

namespace IxvoRix.Tests
{
    /// <summary>
    /// The pressure (time) view as 004's clsView drives it: Process, ScaleTrace, DrawGrid, DrawTrace
    /// and the axes, drawn through System.Drawing.
    /// </summary>
    public class PressureViewTests
    {
        [Fact]
        public void DrawsTheSamplesAtTheirValuesAcrossTheTrace()
        {
            using (var af = new AudioFile())
            {
                af.Channels = 1;
                af.SampleRate = 1000;
                // 100 samples at 1 kHz. The first 50 are +0.5 and the last 50 are -0.5.
                af.SetSampleCount(100);
                var samples = new double[100];
                for (int i = 0; i < 100; i++)
                    samples[i] = i < 50 ? 0.5 : -0.5;
                af.set_Data(0, samples);

                // The view works on the file's handle. The using order disposes the view and
                // bitmaps before the file.
                using (var view = new ViewPressure(af.AudioHandle))
                using (var trace = new Bitmap(100, 110))
                using (var axes = new Bitmap(60, 110))
                using (Graphics g = Graphics.FromImage(trace))
                using (Graphics a = Graphics.FromImage(axes))
                {
                    view.TraceColor = Color.Red;
                    Assert.Equal(0, view.Process());
                    // The window covers all 100 samples, one per column of the 100-pixel-wide
                    // trace bitmap.
                    view.ViewStartSample = 0;
                    view.ViewSampleCount = 100;
                    g.Clear(Color.White);
                    a.Clear(Color.White);

                    view.ScaleTrace(new Rectangle(0, 0, 100, 110), 0);
                    view.DrawGrid(g, 0);
                    view.DrawTrace(g, 0);
                    view.AxisLabelColor = Color.Black;
                    view.DrawYaxis(a, new Rectangle(0, 0, 60, 110), 0);

                    // Auto scale gives +-0.55: 0.5 lies 5 pixels below the top, -0.5 5 above the
                    // bottom.
                    Assert.True(IsTrace(trace.GetPixel(20, 5)));
                    // With ±0.55 spread over 110 pixels, 0.5 maps to y = (0.55 - 0.5) * 100 = 5
                    // and -0.5 maps to y = 105. Column 80 lies in the negative half.
                    Assert.True(IsTrace(trace.GetPixel(80, 105)));
                    // Each half must leave the opposite level empty, so the trace follows the
                    // samples and is not a band.
                    Assert.False(IsTrace(trace.GetPixel(20, 105)));
                    Assert.False(IsTrace(trace.GetPixel(80, 5)));
                    // Any dark pixel shows that the black axis labels were drawn.
                    Assert.Contains(AllPixels(axes), p => p.R < 128 && p.G < 128 && p.B < 128);
                }
            }
        }

        [Fact]
        public void ViewOfAFileNotLoadedYetTakesSettingsWithoutFailing()
        {
            using (var af = new AudioFile())
            using (var view = new ViewPressure(af.AudioHandle))
            {
                // Record.Exception catches whatever the setter throws, so the test asserts null
                // instead of crashing.
                Exception e = Record.Exception(() => view.YAxisScale = view.YAxisScale == YAxis.YAxisScaleType.Linear ? YAxis.YAxisScaleType.LinPerc : YAxis.YAxisScaleType.Linear);

                Assert.Null(e);
            }
        }

        [Fact]
        public void ExportWritesTheProcessedViewAsAWave()
        {
            // A unique name keeps parallel runs apart. The finally block deletes the file even
            // when an assert fails.
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "IxvoRixView-" + Guid.NewGuid().ToString("N") + ".wav");
            try
            {
                using (var af = new AudioFile())
                {
                    af.Channels = 1;
                    af.SampleRate = 2000;
                    af.SetSampleCount(3);
                    af.set_Data(0, new[] { 0.5, -0.25, 1.0 });
                    using (var view = new ViewPressure(af.AudioHandle))
                    {
                        // LinPerc makes the view hold samples times 100, so the export holds 50,
                        // -25 and 100 rather than the raw values.
                        view.YAxisScale = YAxis.YAxisScaleType.LinPerc;
                        Assert.Equal(0, view.Process());

                        Assert.Equal(0, view.ExportViewData(path));
                    }
                }
                using (var exported = new AudioFile())
                {
                    Assert.Equal(0, exported.Load(path));

                    Assert.Equal(2000, exported.SampleRate);
                    Assert.Equal(new[] { 50.0, -25.0, 100.0 }, exported.get_Data(0));
                }
            }
            finally
            {
                System.IO.File.Delete(path);
            }
        }

        /// <summary>
        /// Matches the red trace colour and rejects both the white background and the black labels.
        /// </summary>
        private static bool IsTrace(Color c) => c.R > 200 && c.G < 120 && c.B < 120;

        /// <summary>
        /// Yields pixels column by column, lazily, so Assert.Contains stops at the first match.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Color> AllPixels(Bitmap b)
        {
            for (int x = 0; x < b.Width; x++)
                for (int y = 0; y < b.Height; y++)
                    yield return b.GetPixel(x, y);
        }
    }
}
