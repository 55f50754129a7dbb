/*
 * Exercises the program's wave edits, resampling, filters, file tools and convolver on small
 * hand-built signals whose expected output can be written down exactly. Most tests build a native
 * wave header with MakeWave, run one Module1 routine on it and read the channel buffers back with
 * Samples. Others pass through temporary files that one routine writes and AudioFile.Load reads
 * back. Tests that compare file samples exactly first set CoreSettings entry 21 to FORMAT_F64. The
 * temp file names and the CoreSettings values are shared by every test in the process.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using IxvoRix;
using Xunit;

namespace IxvoRix.Edit.Tests
{
    public unsafe class EditTests
    {
        /// <summary>A wave header with the given channels, as the wave edits find it.</summary>
        private static WaveFileDef* MakeWave(int rate, params double[][] channels)
        {
            // The header and its channel buffers come from Module1's native allocators and are
            // never freed by these tests.
            var wave = (WaveFileDef*)Module1.@new((uint)sizeof(WaveFileDef));
            // The header is zeroed byte by byte, so every field that is not set below reads as
            // zero.
            for (int i = 0; i < sizeof(WaveFileDef); i++) ((byte*)wave)[i] = 0;
            // The frame count is taken from the first channel only, so all channels passed should
            // have that length: Samples later reads FrameCount values from each channel.
            wave->FrameCount = channels[0].Length;
            wave->NumChannels = (short)channels.Length;
            wave->SampleRate = rate;
            for (int c = 0; c < channels.Length; c++)
            {
                // Each channel gets its own native buffer of Length doubles, filled from the
                // managed array and attached to the header at index c.
                var data = (double*)Module1.newArray((uint)(channels[c].Length * sizeof(double)));
                Marshal.Copy(channels[c], 0, (IntPtr)data, channels[c].Length);
                Module1.SetChannelData(wave, c, data);
            }
            return wave;
        }

        /// <summary>
        /// Reads FrameCount doubles at the time of the call, so the result follows any change an
        /// edit made to the wave's length.
        /// </summary>
        private static double[] Samples(WaveFileDef* wave, int channel)
        {
            var values = new double[wave->FrameCount];
            Marshal.Copy((IntPtr)Module1.ChannelData(wave, channel), values, 0, values.Length);
            return values;
        }

        /// <summary>
        /// Each sample equals its index, e.g. Ramp(4) = {0, 1, 2, 3}, so after an edit every value
        /// shows where it came from.
        /// </summary>
        private static double[] Ramp(int count) => Enumerable.Range(0, count).Select(i => (double)i).ToArray();

        /// <summary>
        /// Starts at sin(0) = 0; Tone(1000, 48000, n) has 48 samples per cycle.
        /// </summary>
        private static double[] Tone(double frequency, int rate, int count) =>
            Enumerable.Range(0, count).Select(i => Math.Sin(2 * Math.PI * frequency * i / rate)).ToArray();

        [Fact]
        public void ResamplingKeepsToneFrequencyAndLengthRatio()
        {
            // Two 0.1 s channels at 48 kHz; at 44100 Hz the same 0.1 s is 4410 frames.
            WaveFileDef* wave = MakeWave(48000, Tone(1000, 48000, 4800), Tone(500, 48000, 4800));
            int id = 0;
            float percent = 0;
            // ResampleStart returns at once and sets id; the loop then polls ResampleStatus, and a
            // negative percent marks the end of the job, with rc as its result.
            Assert.Equal(0, Module1.ResampleStart(ref id, wave, 44100));
            short rc;
            do
            {
                Thread.Sleep(10);
                // A 0 in the second argument lets the job run on, unlike the cancel test below.
                rc = Module1.ResampleStatus(ref id, 0, ref percent);
            }
            while (percent >= 0);

            Assert.Equal(0, rc);
            Assert.Equal(4410, wave->FrameCount);
            // Away from the ends (where the sinc taps run out) the samples are the same tones at 44100 Hz.
            double[] expected0 = Tone(1000, 44100, 4410), expected1 = Tone(500, 44100, 4410);
            double[] actual0 = Samples(wave, 0), actual1 = Samples(wave, 1);
            // Samples 200 to 4209 are checked, which leaves out 200 at each end.
            for (int i = 200; i < 4210; i++)
            {
                Assert.InRange(actual0[i] - expected0[i], -1e-3, 1e-3);
                Assert.InRange(actual1[i] - expected1[i], -1e-3, 1e-3);
            }
        }

        [Fact]
        public void CancelledResamplingKeepsTheWave()
        {
            // One second at 48 kHz is resampled to 96 kHz, with 1 passed to ResampleStatus from
            // the very first poll.
            WaveFileDef* wave = MakeWave(48000, Tone(1000, 48000, 48000));
            int id = 0;
            float percent = 0;
            Module1.ResampleStart(ref id, wave, 96000);
            short rc;
            // Polling here has no sleep; the job ends with rc 1, and the wave keeps its 48000
            // frames and its original samples.
            do rc = Module1.ResampleStatus(ref id, 1, ref percent);
            while (percent >= 0);

            Assert.Equal(1, rc);
            Assert.Equal(48000, wave->FrameCount);
            Assert.Equal(Tone(1000, 48000, 48000), Samples(wave, 0));
        }

        [Fact]
        public void ReverseTwiceIsIdentityAndTouchesOnlyTheSelection()
        {
            WaveFileDef* wave = MakeWave(48000, Ramp(10), Ramp(10));
            // The selection starts at index 2 and spans 5 samples, so indices 2 to 6 ({2,3,4,5,6})
            // become {6,5,4,3,2}. Both channels change: channel 1 is checked here and channel 0
            // after the second reverse.
            Module1.EditReverse(wave, 2, 5);
            Assert.Equal(new double[] { 0, 1, 6, 5, 4, 3, 2, 7, 8, 9 }, Samples(wave, 1));
            Module1.EditReverse(wave, 2, 5);
            Assert.Equal(Ramp(10), Samples(wave, 0));
        }

        [Fact]
        public void AmplifyAndSilenceChangeOnlyTheSelection()
        {
            WaveFileDef* wave = MakeWave(48000, Ramp(6));
            // Amplify halves indices 1 and 2 (1 becomes 0.5 and 2 becomes 1), and Silence zeroes
            // indices 4 and 5. Sample 3 is in neither selection and keeps its value.
            Module1.EditAmplify(wave, 1, 2, 0.5f);
            Module1.EditSilence(wave, 4, 2);
            Assert.Equal(new double[] { 0, 0.5, 1, 3, 0, 0 }, Samples(wave, 0));
        }

        [Fact]
        public void DeleteRemovesAndTrimKeepsTheSelection()
        {
            WaveFileDef* wave = MakeWave(48000, Ramp(10), Ramp(10));
            // Delete removes the 3 samples from index 2 (values 2, 3 and 4). Trim then keeps
            // indices 1 to 3 of the 7 that remain, {1, 5, 6}, and the header shrinks to match.
            Module1.EditDelete(wave, 2, 3);
            Assert.Equal(new double[] { 0, 1, 5, 6, 7, 8, 9 }, Samples(wave, 1));
            Module1.EditTrim(wave, 1, 3);
            Assert.Equal(new double[] { 1, 5, 6 }, Samples(wave, 0));
            Assert.Equal(3, wave->FrameCount);
        }

        [Fact]
        public void RotateBringsStartSampleToFront()
        {
            WaveFileDef* wave = MakeWave(48000, Ramp(6));
            // Sample 4 moves to the front, and the first four samples follow the tail in order.
            Module1.EditRotate(wave, 4);
            Assert.Equal(new double[] { 4, 5, 0, 1, 2, 3 }, Samples(wave, 0));
        }

        [Fact]
        public void TimeWindowShapesOnlyTheSelection()
        {
            // Constant channels of 1 and 2 make each output the window's own shape, doubled on the
            // right.
            WaveFileDef* wave = MakeWave(8000, Enumerable.Repeat(1.0, 8).ToArray(), Enumerable.Repeat(2.0, 8).ToArray());
            // Window type 1 over the 5 samples from index 2 gives them the factors 0, 0.5, 1, 0.5,
            // 0. Samples outside the selection keep 1.
            Assert.Equal(0, Module1.EditWindow(wave, 2, 5, 1));
            double[] expected = { 1, 1, 0, 0.5, 1, 0.5, 0, 1 };
            double[] left = Samples(wave, 0), right = Samples(wave, 1);
            for (int i = 0; i < 8; i++)
            {
                Assert.InRange(left[i] - expected[i], -1e-12, 1e-12);
                Assert.InRange(right[i] - 2 * expected[i], -1e-12, 1e-12);
            }
        }

        [Fact]
        public void SelectionOutsideTheWaveIsRefused()
        {
            WaveFileDef* wave = MakeWave(48000, Ramp(6));
            // Start 4 with 3 samples would reach index 6, one past the end of a 6-frame wave, so
            // the call throws.
            Assert.Throws<ArgumentOutOfRangeException>(() => Module1.EditSilence(wave, 4, 3));
        }

        [Fact]
        public void AlignChannelsMovesSecondPeakOntoFirst()
        {
            // The left peak is at 2 and the right peak at 5 with value -2. Alignment moves the
            // right channel 3 frames earlier, and the sign of its peak is kept.
            double[] left = new double[8], right = new double[8];
            left[2] = 1;
            right[5] = -2;
            WaveFileDef* stereo = MakeWave(48000, left, right);
            Assert.Equal(0, Module1.EditAlignChannels(stereo));
            Assert.Equal(-2, Samples(stereo, 1)[2]);
            // A mono wave returns 300 instead of 0.
            Assert.Equal(300, Module1.EditAlignChannels(MakeWave(48000, left)));
        }

        [Fact]
        public void AddSumsMonoIntoBothChannelsOverTheShorterLength()
        {
            WaveFileDef* wave = MakeWave(48000, Ramp(4), Ramp(4));
            // The 3-frame mono wave is added to both channels over its length, e.g. channel 1
            // gives 0+10, 1+20, 2+30. The fourth frame keeps 3.
            Module1.Add(wave, MakeWave(48000, new double[] { 10, 20, 30 }));
            Assert.Equal(new double[] { 10, 21, 32, 3 }, Samples(wave, 1));
        }

        [Fact]
        public void SplitWaveGivesTheChannelGroups()
        {
            // The input is a hand-written PCM wave with a canonical 44-byte header.
            string name = Path.Combine(Path.GetTempPath(), "edit-split-test.wav");
            // Four 16-bit channels, three frames: sample value = 10 x frame + channel.
            using (var writer = new BinaryWriter(File.Create(name)))
            {
                // RIFF size 4 + 24 + 8 + 24 = 60 covers "WAVE", the 24-byte fmt chunk, the data
                // chunk header and 24 data bytes (3 frames x 4 channels x 2 bytes).
                writer.Write("RIFF".ToCharArray()); writer.Write(4 + 24 + 8 + 24);
                writer.Write("WAVEfmt ".ToCharArray()); writer.Write(16);
                // Format 1, 4 channels, 8000 Hz, byte rate 8000 x 8, block align 8 (4 channels x 2
                // bytes), and 16 bits.
                writer.Write((short)1); writer.Write((short)4); writer.Write(8000); writer.Write(8000 * 8); writer.Write((short)8); writer.Write((short)16);
                writer.Write("data".ToCharArray()); writer.Write(24);
                for (short frame = 0; frame < 3; frame++)
                    for (short channel = 0; channel < 4; channel++)
                        writer.Write((short)(10 * frame + channel));
            }

            // With 2 channels per part, the 4 channels give two files, and parts[1] holds channels
            // 2 and 3.
            var parts = FileSplitter.SplitWave(name, 2);

            Assert.Equal(2, parts.Count);
            byte[] second = File.ReadAllBytes(parts[1]);
            // In the 44-byte header, offset 22 is the channel count and offset 32 the block align.
            // Samples start at 44 and alternate the two channels, frame by frame: {2,3}, {12,13},
            // {22,23}.
            Assert.Equal(2, BitConverter.ToInt16(second, 22));
            Assert.Equal(4, BitConverter.ToInt16(second, 32));
            Assert.Equal(new short[] { 2, 3, 12, 13, 22, 23 }, Enumerable.Range(0, 6).Select(i => BitConverter.ToInt16(second, 44 + 2 * i)).ToArray());
        }

        [Fact]
        public void DitherStaysWithinItsAmplitude()
        {
            // A half-scale sine over 1000 samples; the call returns 1 here, and each short may
            // differ from input x 32767 by at most 2.
            double[] input = Enumerable.Range(0, 1000).Select(i => Math.Sin(i * 0.01) * 0.5).ToArray();
            var output = new short[input.Length];
            fixed (double* pIn = input)
            fixed (short* pOut = output)
                Assert.Equal(1d, Module1.DitherToInt16(pIn, pOut, input.Length, false));
            // Triangular dither spans one step either way, truncation adds less than one more.
            for (int i = 0; i < input.Length; i++)
                Assert.InRange(output[i] - input[i] * 32767, -2, 2);
        }

        /// <summary>
        /// Fixed names in the temp folder, so each run overwrites the files of the run before.
        /// </summary>
        private static string TempName(string name) => Path.Combine(Path.GetTempPath(), "edit-test-" + name + ".wav");

        /// <summary>
        /// Asserts that the file loads with 0 and returns one channel as doubles.
        /// </summary>
        private static double[] Load(string name, short channel)
        {
            var af = new AudioFile();
            Assert.Equal(0, af.Load(name));
            return af.get_Data(channel);
        }

        /// <summary>A 16-bit save of values beyond full scale scales them to their peak, which the file keeps; a reload gives them back.</summary>
        [Fact]
        public void SixteenBitSaveKeepsValuesBeyondFullScale()
        {
            // The value -3.0 is the peak and lies three times beyond full scale, as does 2.0.
            double[] values = { 0.25, -3.0, 2.0 };
            var af = new AudioFile { SampleRate = 48000, Channels = 1 };
            af.SetSampleCount(values.Length);
            af.set_Data(0, values);
            // Load() with no name reloads the file just saved. One 16-bit step at a scale of 3 is
            // 3/32767, which is the tolerance below.
            Assert.Equal(0, af.Save(TempName("beyond"), (short)AudioFile.FormatType.FORMAT_X16));
            Assert.Equal(0, af.Load());
            double[] loaded = af.get_Data(0);
            for (int i = 0; i < values.Length; i++)
                Assert.InRange(loaded[i] - values[i], -3.0 / 32767, 3.0 / 32767);
        }

        [Fact]
        public void FftFilterKeepsOnlyTheBand()
        {
            // 1000 Hz lies inside the 500 to 2000 Hz pass band and 6000 Hz outside it. Each tone
            // is mixed at half level, so the filtered file should match low / 2.
            double[] low = Tone(1000, 48000, 4800), high = Tone(6000, 48000, 4800);
            WaveFileDef* wave = MakeWave(48000, low.Zip(high, (a, b) => (a + b) / 2).ToArray());
            Assert.Equal(0, Module1.FFTFilter(wave, TempName("band"), 500, 2000));
            double[] output = Load(TempName("band"), 0);
            // The first and last 1000 samples are skipped.
            for (int i = 1000; i < 3800; i++)
                Assert.InRange(output[i] - low[i] / 2, -0.02, 0.02);
        }

        [Fact]
        public void CopyThenInsertFilePastesTheSelection()
        {
            CoreSettings.Set(21, (float)AudioFile.FormatType.FORMAT_F64);
            // EditCopy writes the 2 samples from index 1 (0.2 and 0.3) to the clip file.
            Assert.Equal(0, Module1.EditCopy(MakeWave(8000, new[] { 0.1, 0.2, 0.3, 0.4 }), 1, 2, TempName("clip")));
            WaveFileDef* wave = MakeWave(8000, new[] { -0.1, -0.2 }, new[] { -0.3, -0.4 });
            // Inserting the mono clip at frame 1 puts it into both channels, so the right channel
            // becomes -0.3, 0.2, 0.3, -0.4.
            Assert.Equal(0, Module1.EditInsertFile(wave, 1, TempName("clip")));
            Assert.Equal(new[] { -0.3, 0.2, 0.3, -0.4 }, Samples(wave, 1));
        }

        [Fact]
        public void ExtractedChannelsCombineInOtherOrder()
        {
            CoreSettings.Set(21, (float)AudioFile.FormatType.FORMAT_F64);
            WaveFileDef* wave = MakeWave(8000, new[] { 0.1, 0.2 }, new[] { 0.3, 0.4 });
            Module1.ExtractChannel(wave, 0, TempName("left"));
            Module1.ExtractChannel(wave, 1, TempName("right"));
            // CombineFiles takes its sources in argument order, so the right file becomes channel
            // 0 and the left file channel 1.
            Assert.Equal(0, Module1.CombineFiles(TempName("swapped"), TempName("right"), TempName("left")));
            Assert.Equal(new[] { 0.3, 0.4 }, Load(TempName("swapped"), 0));
            Assert.Equal(new[] { 0.1, 0.2 }, Load(TempName("swapped"), 1));
        }

        [Fact]
        public void AlignOverlayMovesTheWaveOntoTheReference()
        {
            // The moved pulse pair sits 15 frames after the reference pair (25 against 10).
            double[] reference = new double[64], moved = new double[64], other = new double[64];
            reference[10] = 1; reference[11] = 0.5;
            moved[25] = 1; moved[26] = 0.5;
            other[25] = 0.25;
            WaveFileDef* wave = MakeWave(8000, moved, other);
            // Both channels of the wave shift by 15 frames, so the 0.25 on the second channel
            // moves from 25 to 10.
            Assert.Equal(0, Module1.AlignOverlay(MakeWave(8000, reference), wave, false, 0));
            Assert.Equal(reference, Samples(wave, 0));
            Assert.Equal(0.25, Samples(wave, 1)[10]);
        }

        /// <summary>
        /// Builds a 48 kHz mono file of length samples, all zero except a 1 at position.
        /// </summary>
        private static AudioFile Delta(int length, int position)
        {
            var af = new AudioFile { SampleRate = 48000, Channels = 1 };
            af.SetSampleCount(length);
            var samples = new double[length];
            samples[position] = 1;
            af.set_Data(0, samples);
            return af;
        }

        [Fact]
        public void ConvolverWithDelayedDeltaDelaysTheSource()
        {
            CoreSettings.Set(21, (float)AudioFile.FormatType.FORMAT_F64);
            var random = new Random(7);
            // Seed 7 makes the 3000 noise samples in [-0.5, 0.5) the same on every run.
            double[] source = Enumerable.Range(0, 3000).Select(_ => random.NextDouble() - 0.5).ToArray();
            var src = new AudioFile { SampleRate = 48000, Channels = 1 };
            src.SetSampleCount(source.Length);
            src.set_Data(0, source);
            Assert.Equal(0, src.Save(TempName("source")));

            // A 500-sample IR with a delta at 37 gives 3000 + 500 = 3500 output samples, each
            // equal to the source sample 37 earlier and zero outside it.
            var convolver = new Convolver(Delta(500, 37), TempName("source"), null, TempName("convolved"), false);
            convolver.Start();
            Assert.Equal(0, convolver.WaitDone());

            double[] output = Load(TempName("convolved"), 0);
            Assert.Equal(source.Length + 500, output.Length);
            for (int i = 0; i < output.Length; i++)
                Assert.InRange(output[i] - (i >= 37 && i - 37 < source.Length ? source[i - 37] : 0), -1e-9, 1e-9);

            // With a filter, IR and filter start 1 ms (48 samples) before their onsets and the IR is filtered.
            Assert.Equal(0, Delta(1000, 300).Save(TempName("filter")));
            // The IR delta at 100 starts 48 samples before its onset, at 52, which leaves a delay
            // of 48. The filter delta at 300 adds another 48, so the total is 96.
            convolver = new Convolver(Delta(500, 100), TempName("source"), TempName("filter"), TempName("filtered"), false);
            convolver.Start();
            Assert.Equal(0, convolver.WaitDone());
            output = Load(TempName("filtered"), 0);
            for (int i = 0; i < output.Length; i++)
                Assert.InRange(output[i] - (i >= 96 && i - 96 < source.Length ? source[i - 96] : 0), -1e-9, 1e-9);
        }

        [Fact]
        public void NoiseFollowsTheBandLevels()
        {
            // Every band is at -60 except the 1 kHz octave at 0.
            var levels = Enumerable.Repeat(-60f, (int)FilterId.IdCount).ToArray();
            levels[(int)FilterId.Octave1k] = 0;
            fixed (float* pLevels = levels)
                Assert.Equal(0, Module1.GenerateNoise(TempName("noise"), pLevels, 8192, 8000));

            double[] noise = Load(TempName("noise"), 0);
            Assert.Equal(8192, noise.Length);
            // 8192 = 2^13, hence order 13. The power below reads bin k from x[k] and x[8192 - k].
            Module1.fht_real_complex_fft(ref noise, 13);
            double inBand = 0, outBand = 0;
            for (int k = 1; k < 4096; k++)
            {
                double power = noise[k] * noise[k] + noise[8192 - k] * noise[8192 - k];
                // Bins are 8000/8192 ≈ 0.977 Hz apart. Bins between 690-720 Hz and 1400-1430 Hz
                // count toward neither sum. Out-of-band power must stay under 1% of in-band power.
                double frequency = k * 8000.0 / 8192;
                if (frequency > 720 && frequency < 1400) inBand += power;
                else if (frequency < 690 || frequency > 1430) outBand += power;
            }
            Assert.True(outBand < 0.01 * inBand, $"{outBand} vs {inBand}");
        }

        [Fact]
        public void InverseFilterUndoesTheWave()
        {
            var echo = new double[16];
            echo[0] = 1;
            echo[1] = 0.5;
            // Circular wrap adds (-0.5)^(k+16m) over all m, and since (-0.5)^16 = 0.5^16 this sums
            // to (-0.5)^k / (1 - 0.5^16), e.g. about 1.0000153 at k = 0.
            Assert.Equal(0, Module1.CreateInversFilter(MakeWave(8000, echo), TempName("inverse")));
            double[] inverse = Load(TempName("inverse"), 0);
            // 1 / (1 + 0.5 z^-1) = sum (-0.5)^k z^-k, circular over 16 samples.
            for (int k = 0; k < 16; k++)
                Assert.InRange(inverse[k] - Math.Pow(-0.5, k) / (1 - Math.Pow(0.5, 16)), -1e-6, 1e-6);
        }

        [Fact]
        public void ModulationMultipliesByAmplitudeOrSquareRootOfIntensity()
        {
            CoreSettings.Set(21, (float)AudioFile.FormatType.FORMAT_F64);
            // The modulator file holds 0.25 and 1.0; the wave has 3 samples of 0.5.
            Module1.ExtractChannel(MakeWave(8000, new[] { 0.25, 1.0 }), 0, TempName("modulator"));
            WaveFileDef* wave = MakeWave(8000, new[] { 0.5, 0.5, 0.5 });
            Module1.ModulateWaveA(wave, TempName("modulator"), TempName("amplitude"));
            Module1.ModulateWaveI(wave, TempName("modulator"), TempName("intensity"));
            // The modulator repeats from its start, so sample 3 uses 0.25 again. Amplitude gives
            // 0.5 x 0.25 = 0.125, and intensity gives 0.5 x sqrt(0.25) = 0.25.
            Assert.Equal(new[] { 0.125, 0.5, 0.125 }, Load(TempName("amplitude"), 0));
            Assert.Equal(new[] { 0.25, 0.5, 0.25 }, Load(TempName("intensity"), 0));
        }
    }
}
