using System;
using System.Drawing;
using IxvoRix;
using Xunit;

namespace IxvoRix.Analysis.Tests
{
    /// <summary>The waterfall as WaveformForm drives it: CalculateSlice for every slice, then Draw on a device context.</summary>
    public class WaterfallTests
    {
        private const int Rate = 8000;

        /// <summary>A 1 kHz tone whose energy falls 60 dB in 0.5 s, one second long.</summary>
        private static AudioFile DecayingTone()
        {
            var af = new AudioFile();
            af.Channels = 1;
            af.SampleRate = Rate;
            af.SetSampleCount(Rate);
            var x = new double[Rate];
            for (int n = 0; n < Rate; n++)
                x[n] = Math.Pow(10.0, -3.0 * n / (0.5 * Rate)) * Math.Sin(2 * Math.PI * 1000 * n / Rate);
            af.set_Data(0, x);
            return af;
        }

        private static Bitmap Draw(Waterfall waterfall, Color background)
        {
            for (short slice = 0; slice < waterfall.SliceCount; slice++)
                Assert.Equal(0, waterfall.CalculateSlice(slice));
            var image = new Bitmap(400, 300);
            using (Graphics g = Graphics.FromImage(image))
            {
                g.Clear(background);
                waterfall.Draw(g.GetHdc(), image.Width, image.Height);
                g.ReleaseHdc();
            }
            return image;
        }

        [Fact]
        public void EtfSpectrogram_OfADecayingTone_IsBrightAtTheStartAndDarkAtTheEnd()
        {
            using (var af = DecayingTone())
            using (var waterfall = new Waterfall(af, 10, 8))
            {
                waterfall.Type = Waterfall.WfType.ETF_SG;
                waterfall.Colors = 2;
                waterfall.LinScale = true;
                waterfall.MaxFreqBand = FilterId.Octave2k;
                using (Bitmap image = Draw(waterfall, Color.White))
                {
                    // Spectrogram columns run from x 40 (slice 0) to 340 (slice 9), rows from y 260 up to 20.
                    Assert.True(Brightest(image, 41) > 200);
                    Assert.True(Brightest(image, 339) < 20);
                }
            }
        }

        [Fact]
        public void EtfWaterfall_DrawsItsBoxAndSlicesInTheLineColour()
        {
            using (var af = DecayingTone())
            using (var waterfall = new Waterfall(af, 10, 8))
            {
                waterfall.Colors = 0;
                waterfall.MaxFreqBand = FilterId.Octave2k;
                using (Bitmap image = Draw(waterfall, Color.Black))
                {
                    int white = 0;
                    for (int x = 0; x < image.Width; x++)
                        for (int y = 0; y < image.Height; y++)
                            if (image.GetPixel(x, y).R > 200)
                                white++;
                    // More than the box: the slice lines (the tone's peak rises above the base).
                    Assert.True(white > 2000);
                    // The box's front left edge runs up from (60, 260) to (60, 140).
                    Assert.True(image.GetPixel(60, 200).R > 200);
                }
            }
        }

        [Theory]
        [InlineData(1)]
        [InlineData(4)]
        [InlineData(7)]
        [InlineData(10)]
        public unsafe void CsdRiseWindow_FadesInFromZeroToOne(short windowType)
        {
            // The first 40 samples of a rise of about 100, as FillCsdSlice tapers each CSD slice.
            var data = new double[40];
            for (int i = 0; i < data.Length; i++)
                data[i] = 1.0;
            fixed (double* p = data)
                Module1.ApplyRiseWindow(p, (uint)data.Length, windowType, 48f);
            for (int i = 1; i < data.Length; i++)
                Assert.InRange(data[i], data[i - 1], 1.0);
        }

        private static int Brightest(Bitmap image, int x)
        {
            int brightest = 0;
            for (int y = 20; y < 260; y++)
                brightest = Math.Max(brightest, image.GetPixel(x, y).R);
            return brightest;
        }
    }
}
