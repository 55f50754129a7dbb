using System;
using System.Threading;
using IxvoRix;
using Xunit;

namespace IxvoRix.Measure.Tests
{
    /// <summary>
    /// Impulse responses made by ProcHelper.ProcessMeasurement from recordings made here, and the
    /// Core Audio path through the loopback stand-in.
    /// </summary>
    public class MeasureTests
    {
        private const int Rate = 8000;
        private const short LogN = 12;

        private static Sequence Stimulus(AudioFile.StimulusType stimulus)
        {
            var seq = new Sequence(FormatType.FORMAT_F64, 1, 1 << LogN, Rate);
            if (stimulus == AudioFile.StimulusType.STIM_INT_MLS)
                Assert.Equal(0, Mls.GenerateMLS(seq));
            else
                Assert.Equal(0, Sweep.GenerateSweep(stimulus, seq));
            return seq;
        }

        /// <summary>The looped stimulus as heard through a path that delays it by delay samples.</summary>
        private static Sequence Heard(Sequence stimulus, int delay)
        {
            int period = stimulus.FrameCount;
            var seq = new Sequence(FormatType.FORMAT_F64, 1, stimulus.FrameCount, Rate);
            for (int i = 0; i < seq.FrameCount; i++)
                seq.SetValue(0, i, stimulus.GetValue(0, ((i - delay) % period + period) % period));
            return seq;
        }

        private static double[] Response(Sequence recording, AudioFile.StimulusType stimulus, int delay)
        {
            using (var proto = new AudioFile())
            {
                proto.Stimulus = stimulus;
                proto.Channels = 1;
                var po = new ProcOpts { LogN = LogN, Delay = delay, InputChannels = 1, LoopbackChannel = -1 };
                Assert.Equal(0, ProcHelper.ProcessMeasurement(recording, null, proto, po));
                using (var ir = new AudioFile())
                {
                    Assert.Equal(0, ir.Load(proto.FileName));
                    Assert.Equal(1 << LogN, ir.SampleCount);
                    return ir.get_Data(0);
                }
            }
        }

        private static void AssertSinglePeakAt(double[] ir, int at)
        {
            int peak = 0;
            for (int i = 1; i < ir.Length; i++)
                if (Math.Abs(ir[i]) > Math.Abs(ir[peak]))
                    peak = i;
            Assert.Equal(at, peak);
            Assert.InRange(Math.Abs(ir[peak]), 0.9, 1.1);
            for (int i = 0; i < ir.Length; i++)
                if (i != peak)
                    Assert.True(Math.Abs(ir[i]) < 0.05, $"sample {i}: {ir[i]}");
        }

        [Theory]
        [InlineData(AudioFile.StimulusType.STIM_INT_ESWEEP)]
        [InlineData(AudioFile.StimulusType.STIM_INT_MLS)]
        public void ADirectPathGivesADeltaAndADelayedPathMovesItByTheDelay(AudioFile.StimulusType type)
        {
            using (var stimulus = Stimulus(type))
            {
                AssertSinglePeakAt(Response(Heard(stimulus, 0), type, 0), 0);
                AssertSinglePeakAt(Response(Heard(stimulus, 37), type, 0), 37);
                // A synchronous measurement takes the system's own delay off again.
                AssertSinglePeakAt(Response(Heard(stimulus, 37), type, -37), 0);
            }
        }

        [Theory]
        [InlineData(AudioFile.StimulusType.STIM_INT_ESWEEP)]
        [InlineData(AudioFile.StimulusType.STIM_INT_MLS)]
        public void AMeasurementThroughTheLoopbackGivesASinglePeakAtItsDelay(AudioFile.StimulusType type)
        {
            CoreLoopback.DelayFrames = 100;
            using (var player = new CorePlayer(CoreAudio.GetDefaultRenderId()))
            using (var recorder = new CoreRecorder(CoreAudio.GetDefaultCaptureId()))
            {
                // As SoundSystem joins them: the recording start tells the player where its loop stood.
                recorder.GetPositionEvent += player.MeasurePlaybackPosition;
                Assert.Equal(0, recorder.StartCapture(AudioFile.FormatType.FORMAT_F64, Rate));
                Assert.Equal(0, player.LoopPlayStart(Stimulus(type), null));
                Thread.Sleep(1000 * (1 << LogN) / Rate);
                Assert.Equal(0, recorder.StartRecording(1 << LogN, 1, 0f, 0));
                Sequence recording = null;
                Assert.Equal(0, recorder.GetRecording(ref recording));
                // The delay 004's Core recorder hands on, with no calibrated system delay.
                int delay = -recorder.GetDelay(player, 1 << LogN);
                player.LoopPlayStop();
                recorder.StopCapture();
                AssertSinglePeakAt(Response(recording, type, delay), 100);
            }
        }

        [Fact]
        public void AMeasurementWithNoDeviceIsRefused()
        {
            using (var player = new CorePlayer("{no such endpoint}"))
            using (var recorder = new CoreRecorder("{no such endpoint}"))
            {
                Assert.Equal(184, recorder.StartCapture(AudioFile.FormatType.FORMAT_F64, Rate));
                Assert.Equal(184, recorder.StartRecording(1 << LogN, 1, 0f, 0));
                Assert.Equal(184, player.LoopPlayStart(Stimulus(AudioFile.StimulusType.STIM_INT_ESWEEP), null));
                Assert.Equal(0, player.MaxChannels);
            }
        }
    }
}
