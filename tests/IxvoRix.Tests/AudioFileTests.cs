/*
 * Exercises an in-memory AudioFile through its public surface only: per-channel sample buffers
 * written with set_Data and read back with get_Data, header text properties, resizing with
 * SetSampleCount, the copy constructor, the static frequency-to-rate mapping and collection
 * through the finalizer. Each test sets Channels, then SetSampleCount, then set_Data, and reads
 * results back with get_Data and the header properties.
 */
using System;
using IxvoRix;
using Xunit;

namespace IxvoRix.Tests
{
    /// <summary>
    /// The library under Mono (64-bit): an in-memory AudioFile as 004 builds one, its channel
    /// buffers and its header texts.
    /// </summary>
    public class AudioFileTests
    {
        [Fact]
        public void SamplesAndTextsOfBothChannelsStandApart()
        {
            using (var af = new AudioFile())
            {
                af.Channels = 2;
                af.SampleRate = 44100;
                af.SetSampleCount(3);
                af.set_Data(0, new[] { 0.5, -0.25, 0.125 });
                af.set_Data(1, new[] { -1.0, 1.0, 0.0 });
                af.Project = "Hall A";
                af.Engineer = "K.";

                Assert.Equal(new[] { 0.5, -0.25, 0.125 }, af.get_Data(0));
                Assert.Equal(new[] { -1.0, 1.0, 0.0 }, af.get_Data(1));
                Assert.Equal(3, af.SampleCount);
                Assert.Equal(44100, af.SampleRate);
                Assert.Equal("Hall A", af.Project);
                Assert.Equal("K.", af.Engineer);
            }
        }

        [Fact]
        public void SetSampleCountKeepsSamplesAndZeroFillsTheRest()
        {
            using (var af = new AudioFile())
            {
                af.Channels = 1;
                af.SetSampleCount(2);
                af.set_Data(0, new[] { 0.75, -0.5 });

                // Growing from 2 to 4 samples: the two written values must stay in place and the
                // two new slots read 0.0.
                af.SetSampleCount(4);

                Assert.Equal(new[] { 0.75, -0.5, 0.0, 0.0 }, af.get_Data(0));
            }
        }

        [Fact]
        public void CopyTakesTheHeaderAndLeavesTheSourceSamples()
        {
            using (var af = new AudioFile())
            {
                af.Channels = 1;
                af.SampleRate = 8000;
                af.Project = "Room 1";
                af.SetSampleCount(2);
                af.set_Data(0, new[] { 0.25, 0.5 });

                using (var copy = new AudioFile(af))
                {
                    copy.SetSampleCount(4);

                    Assert.Equal(8000, copy.SampleRate);
                    Assert.Equal("Room 1", copy.Project);
                    Assert.Equal(new[] { 0.0, 0.0, 0.0, 0.0 }, copy.get_Data(0));
                }
                Assert.Equal(new[] { 0.25, 0.5 }, af.get_Data(0));
            }
        }

        [Fact]
        public void TooLongFileNameIsCutToTheHeaderField()
        {
            using (var af = new AudioFile())
            {
                af.FileName = new string('a', 300);

                // A 300-character name must come back as its first 259 characters.
                Assert.Equal(new string('a', 259), af.FileName);
            }
        }

        /// <summary>
        /// Each case expects the closer standard rate: 56000 is 8000 from 48000 but 9536 from
        /// 65536, and 80000 is 14464 from 65536 but 16000 from 96000.
        /// </summary>
        [Theory]
        [InlineData(56000, 48000)]
        [InlineData(60000, 65536)]
        [InlineData(65536, 65536)]
        [InlineData(80000, 65536)]
        [InlineData(90000, 96000)]
        public void FrequencyToRateTypeGivesTheNearestRate(int frequency, int rate)
        {
            Assert.Equal((AudioFile.RateType)rate, AudioFile.FrequencyToRateType(frequency));
        }

        [Fact]
        public void ACollectedFileRaisesNoExitOnTheFinalizerThread()
        {
            bool raised = false;
            WeakReference collected = null;
            // The file is made on a separate thread so that nothing on the test thread's stack
            // keeps it reachable when collection is forced.
            var t = new System.Threading.Thread(() =>
            {
                var af = new AudioFile();
                af.Exit += (s, e) => raised = true;
                // trackResurrection is true, so the weak reference keeps following the object
                // through finalization and IsAlive turns false only once it is really gone.
                collected = new WeakReference(af, true);
            });
            t.Start();
            t.Join();
            // Several collect-and-wait rounds give the finalizer time to run before the two
            // asserts.
            for (int i = 0; i < 3; i++)
            {
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }

            Assert.False(collected.IsAlive);
            Assert.False(raised);
        }
    }
}
