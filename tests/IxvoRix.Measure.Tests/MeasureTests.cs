/*
 * Runs measurements end to end and checks each impulse response for a single unit peak at the
 * expected sample. Response passes a shifted copy of an MLS or sweep stimulus, with ProcOpts, to
 * ProcHelper.ProcessMeasurement, then loads and deletes the file named in proto.FileName. Other
 * tests drive CorePlayer and CoreRecorder on the default endpoints, where CoreLoopback.DelayFrames
 * sets how far capture lags playback. Those tests cover delay calibration, wave playback, queued
 * capture and triggered recording. Tests that depend on the static DelayFrames or on CoreSettings
 * set them first.
 */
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
        /// <summary>
        /// LogN 12 at 8000 Hz gives 4096-frame stimuli, 0.512 s per loop.
        /// </summary>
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
            // Builds a circular shift, so the result still holds one full period, as a looped
            // stimulus does. The double modulo keeps the index non-negative, e.g. i = 0 with delay
            // 37 reads frame 4059.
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
                // po.Delay is applied by the processing: the theory below expects -37 to cancel a
                // 37-frame shift.
                var po = new ProcOpts { LogN = LogN, Delay = delay, InputChannels = 1, LoopbackChannel = -1 };
                // Processing writes the IR to a file and sets proto.FileName, which is deleted
                // once loaded. The IR always has 2^LogN samples.
                Assert.Equal(0, ProcHelper.ProcessMeasurement(recording, null, proto, po));
                using (var ir = new AudioFile())
                {
                    Assert.Equal(0, ir.Load(proto.FileName));
                    System.IO.File.Delete(proto.FileName);
                    Assert.Equal(1 << LogN, ir.SampleCount);
                    return ir.get_Data(0);
                }
            }
        }

        private static void AssertSinglePeakAt(double[] ir, int at)
        {
            // The strict > keeps the first of equal maxima. The peak must lie within 0.9 to 1.1 in
            // magnitude, and every other sample below 0.05.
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
        [InlineData(AudioFile.StimulusType.STIM_INT_WIDENING_H)]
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

        [Fact]
        public void AnAsynchronousRecordingPutsTheArrivalAtTheTravelTimeOfTheDistance()
        {
            // 3.43 m at 343 m/s: 10 ms, 80 samples.
            CoreSettings.Set(2, 343f);
            // The 4096-frame sweep is placed at frame 1000 of a 6144-frame recording. With Async
            // set, the arrival lands at SRDist / 343 = 10 ms, or 80 samples.
            using (var stimulus = Stimulus(AudioFile.StimulusType.STIM_INT_ESWEEP))
            using (var recording = new Sequence(FormatType.FORMAT_F64, 1, 3 * (1 << LogN) / 2, Rate))
            using (var proto = new AudioFile())
            {
                for (int i = 0; i < stimulus.FrameCount; i++)
                    recording.SetValue(0, 1000 + i, stimulus.GetValue(0, i));
                proto.Stimulus = AudioFile.StimulusType.STIM_INT_ESWEEP;
                var po = new ProcOpts { LogN = LogN, Async = true, SRDist = 3.43f, InputChannels = 1, LoopbackChannel = -1 };
                Assert.Equal(0, ProcHelper.ProcessMeasurement(recording, null, proto, po));
                using (var ir = new AudioFile())
                {
                    Assert.Equal(0, ir.Load(proto.FileName));
                    System.IO.File.Delete(proto.FileName);
                    AssertSinglePeakAt(ir.get_Data(0), 80);
                }
            }
        }

        [Theory]
        [InlineData(AudioFile.StimulusType.STIM_INT_ESWEEP)]
        [InlineData(AudioFile.StimulusType.STIM_INT_MLS)]
        public void AMeasurementThroughTheLoopbackGivesASinglePeakAtItsDelay(AudioFile.StimulusType type)
        {
            // The loopback delays what is captured by 100 frames relative to what is played.
            CoreLoopback.DelayFrames = 100;
            using (var player = new CorePlayer(CoreAudio.GetDefaultRenderId()))
            using (var recorder = new CoreRecorder(CoreAudio.GetDefaultCaptureId()))
            {
                // As SoundSystem joins them: the recording start tells the player where its loop stood.
                recorder.GetPositionEvent += player.MeasurePlaybackPosition;
                // Recorder.Restart stops before it starts.
                Assert.Equal(0, recorder.StopCapture());
                Assert.Equal(0, recorder.StartCapture(AudioFile.FormatType.FORMAT_F64, Rate));
                Assert.Equal(0, player.LoopPlayStart(Stimulus(type), null));
                // Waits one stimulus period, 1000 x 4096 / 8000 = 512 ms, before recording starts.
                Thread.Sleep(1000 * (1 << LogN) / Rate);
                // Records 4096 frames on 1 channel, with trigger level 0 and no pre-trigger time.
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
                // All three calls return 184 for an endpoint id that does not exist, and
                // MaxChannels stays 0.
                Assert.Equal(184, recorder.StartCapture(AudioFile.FormatType.FORMAT_F64, Rate));
                Assert.Equal(184, recorder.StartRecording(1 << LogN, 1, 0f, 0));
                Assert.Equal(184, player.LoopPlayStart(Stimulus(AudioFile.StimulusType.STIM_INT_ESWEEP), null));
                Assert.Equal(0, player.MaxChannels);
            }
        }

        [Fact]
        public void TheDelayCalibrationFindsTheLoopbackDelay()
        {
            CoreLoopback.DelayFrames = 100;
            using (var player = new CorePlayer(CoreAudio.GetDefaultRenderId()))
            using (var recorder = new CoreRecorder(CoreAudio.GetDefaultCaptureId()))
            using (var calibrator = new Calibrator(player, recorder, SSType.wasapi))
            {
                recorder.GetPositionEvent += player.MeasurePlaybackPosition;
                Assert.Equal(0, recorder.StartCapture(AudioFile.FormatType.FORMAT_F64, Rate));
                int delay = 0;
                // Calibration returns 0 and fills delay with the 100 frames the loopback adds.
                Assert.Equal(0, calibrator.GetDelay(AudioFile.FormatType.FORMAT_F64, Rate, ref delay));
                recorder.StopCapture();
                Assert.Equal(100, delay);
            }
        }

        [Fact]
        public void PlaybackOfAWaveReachesTheDeviceWithTheWavesSamples()
        {
            CoreLoopback.DelayFrames = 0;
            var wave = new double[2000];
            for (int i = 0; i < wave.Length; i++)
                wave[i] = 0.5 * Math.Sin(2 * Math.PI * 440 * (i + 0.5) / Rate);
            using (var af = new AudioFile())
            using (var recorder = new CoreRecorder(CoreAudio.GetDefaultCaptureId()))
            using (var player = new SoundPlayer())
            {
                af.SampleRate = Rate;
                af.Channels = 1;
                af.SetSampleCount(wave.Length);
                af.set_Data(0, wave);
                Assert.Equal(0, recorder.StartCapture(AudioFile.FormatType.FORMAT_F64, Rate));
                // One second of recording, 8000 frames, has room for the 2000-frame wave.
                Assert.Equal(0, recorder.StartRecording(Rate, 1, 0f, 0));
                Assert.Equal(0, player.PlayWave(af.AudioHandle, FilterId.AllPass, 0, (uint)wave.Length));
                Sequence recording = null;
                Assert.Equal(0, recorder.GetRecording(ref recording));
                player.StopWave();
                recorder.StopCapture();
                int start = 0;
                // The start of the wave is taken as the first frame whose magnitude reaches 1e-6.
                while (start < recording.FrameCount && Math.Abs(recording.GetValue(0, start)) < 1e-6)
                    start++;
                Assert.True(start + wave.Length <= recording.FrameCount, "the wave was not heard whole");
                // Played normalized to full level: the recording is the wave scaled by 1 / its peak.
                double peak = 0.0;
                foreach (double v in wave)
                    peak = Math.Max(peak, Math.Abs(v));
                for (int i = 0; i < wave.Length; i++)
                    Assert.True(Math.Abs(wave[i] / peak - recording.GetValue(0, start + i)) < 1e-3, $"sample {i}");
            }
        }

        [Fact]
        public void TheInputQueueCarriesTheLevelOfATonePlayedIntoTheLoopback()
        {
            CoreLoopback.DelayFrames = 0;
            // 800 frames of 1000 Hz at 8000 Hz make exactly 100 cycles of 8 samples each. An
            // amplitude of 0.5 has an RMS of 0.5/√2, about -9.03 dB, and the check allows ±0.1 dB.
            var tone = new Sequence(FormatType.FORMAT_F64, 1, 800, Rate);
            for (int i = 0; i < tone.FrameCount; i++)
                tone.SetValue(0, i, 0.5 * Math.Sin(2 * Math.PI * 1000 * i / Rate));
            using (var player = new CorePlayer(CoreAudio.GetDefaultRenderId()))
            using (var recorder = new CoreRecorder(CoreAudio.GetDefaultCaptureId()))
            {
                var queue = new System.Collections.Concurrent.ConcurrentQueue<Sequence>();
                var ready = new AutoResetEvent(false);
                Assert.Equal(0, player.LoopPlayStart(tone, null));
                Assert.Equal(0, recorder.StartCapture(AudioFile.FormatType.FORMAT_F64, Rate));
                // Lets playback and capture run for 300 ms, waits up to 1 s for the queue's ready
                // event, then collects 300 ms more.
                Thread.Sleep(300);
                recorder.StartQueueRecording(queue, ready);
                Assert.True(ready.WaitOne(1000));
                Thread.Sleep(300);
                recorder.StopQueueRecording();
                recorder.StopCapture();
                player.LoopPlayStop();
                double sum = 0.0;
                int n = 0;
                // Drains every queued block and accumulates the mean square over all their frames.
                while (queue.TryDequeue(out Sequence block))
                {
                    for (int i = 0; i < block.FrameCount; i++, n++)
                        sum += block.GetValue(0, i) * block.GetValue(0, i);
                }
                Assert.InRange(10 * Math.Log10(sum / n), 20 * Math.Log10(0.5 / Math.Sqrt(2)) - 0.1, 20 * Math.Log10(0.5 / Math.Sqrt(2)) + 0.1);
            }
        }

        [Fact]
        public void ATriggeredRecordingStartsThePreTriggerTimeBeforeTheFirstLoudSample()
        {
            CoreLoopback.DelayFrames = 0;
            // One second of signal: silence for the first Rate/10 = 800 frames, then 0.5.
            var signal = new Sequence(FormatType.FORMAT_F64, 1, Rate, Rate);
            for (int i = Rate / 10; i < Rate; i++)
                signal.SetValue(0, i, 0.5);
            using (var player = new CorePlayer(CoreAudio.GetDefaultRenderId()))
            using (var recorder = new CoreRecorder(CoreAudio.GetDefaultCaptureId()))
            {
                Assert.Equal(0, recorder.StartCapture(AudioFile.FormatType.FORMAT_F64, Rate));
                Assert.Equal(0, player.LoopPlayStart(signal, null));
                // Trigger at -12 dB, 10 ms (80 samples) kept before it.
                Assert.Equal(0, recorder.StartRecording(4000, 1, 0.25f, 10));
                Sequence recording = null;
                Assert.Equal(0, recorder.GetRecording(ref recording));
                player.LoopPlayStop();
                recorder.StopCapture();
                for (int i = 0; i < 4000; i++)
                    Assert.Equal(i < 80 ? 0.0 : 0.5, recording.GetValue(0, i));
            }
        }
    }
}
