using System;
using System.IO;
using IxvoRix;
using PrideRia.App.Measurement;
using PrideRia.Domain.Audio;
using PrideRia.Services;
using Xunit;
using Settings = PrideRia.App.Settings.Settings;

namespace PrideRia.Measure.Tests
{
    /// <summary>
    /// Measurements as the measurement window makes them: Measurement.Controller over the SoundSystem
    /// built from the device setup, with the Core Audio loopback stand-in chosen in that setup.
    /// </summary>
    public class MeasureTests
    {
        static MeasureTests()
        {
            SettingsStore.Ensure();
            // The controller keeps its setup as the default preset when it closes.
            SettingsStore.Ensure(MeasurementSetup.GetSetupPath(Resources2.StringResource256()));
        }

        /// <summary>The loopback as the sound system, and a 5 s file of a 1 kHz tone at half full scale; returns its path.</summary>
        private static string LoopbackAndTone()
        {
            CoreLoopback.DelayFrames = 0;
            SelectLoopback("Loopback Input", "Loopback Output");
            Assert.Equal(Error.E_OK, SoundSystem.CreateSoundSystem("Loopback"));
            string file = Path.GetTempFileName();
            TestWave.WritePcm16(file, 48000, 1, 5 * 48000, (i, c) => (short)(16384 * Math.Sin(2 * Math.PI * 1000 * i / 48000.0)));
            return file;
        }

        /// <summary>Saves a device setup with the loopback (Core Audio) as input and output and makes it current.</summary>
        private static void SelectLoopback(string input, string output)
        {
            SettingsStore.Ensure(PathUtil.GetDeviceSetupFolder() + "Loopback.xml");
            using (var ds = new DeviceSetup())
            {
                ds.Name = "Loopback";
                ds.InputType = SSType.CORE;
                ds.OutputType = SSType.CORE;
                ds.InputName = input;
                ds.OutputName = output;
                ds.InputChannels = 2;
                ds.OutputChannels = 2;
                // The loopback's own format, as the device setup dialog chooses it.
                ds.InputFormat = AudioFile.FormatType.IEEEF32;
                ds.OutputFormat = AudioFile.FormatType.IEEEF32;
                ds.Save();
            }
            Settings.Instance().DeviceSetup = "Loopback";
        }

        [Fact]
        public void ASweepMeasurementOverTheLoopbackGivesASinglePeakAtItsDelay()
        {
            CoreLoopback.DelayFrames = 100;
            SelectLoopback("Loopback Input", "Loopback Output");
            var setup = new MeasurementSetup();
            setup.DeviceSetup = "Loopback";
            // A sweep of the measurement window's stimulus list.
            setup.Stimulus = AudioFile.StimulusType.Pwr_Stim_48;
            setup.Receiver = AudioFile.ReceiverType.Mono;
            setup.Length = 14;
            // The measurement window's channel grid makes the microphone of each input channel.
            setup.Microphone(0);
            // As on the measurement window's thread: the measurement's steps come back to it.
            System.Threading.SynchronizationContext.SetSynchronizationContext(new System.Windows.Forms.WindowsFormsSynchronizationContext());
            using (var controller = Controller.NewInstance(setup))
            {
                controller.Measure();
                string ir = controller.LastMeasuredName;
                Assert.NotNull(ir);
                using (var af = new AudioFile())
                {
                    Assert.Equal(0, af.Load(ir));
                    double[] data = af.get_Data(0);
                    int peak = 0;
                    for (int i = 1; i < data.Length; i++)
                        if (Math.Abs(data[i]) > Math.Abs(data[peak]))
                            peak = i;
                    Assert.Equal(100, peak);
                    // Played at the setup's volume (dB) through a loopback of unit gain.
                    Assert.InRange(data[peak], 0.9 * Math.Pow(10, setup.PlayBackVolume / 20), 1.1 * Math.Pow(10, setup.PlayBackVolume / 20));
                    for (int i = 0; i < data.Length; i++)
                        if (i != peak)
                            Assert.True(Math.Abs(data[i]) < 0.05 * data[peak], $"sample {i}: {data[i]}");
                }
            }
        }

        [Fact]
        public void ADeviceSetupNamingADeviceThatIsNotThereFallsBackToNoDevice()
        {
            SelectLoopback("Missing Input", "Loopback Output");
            Assert.Equal(Error.E_DEVICE_SETUP_INPUT_NOK, SoundSystem.CreateSoundSystem("Loopback"));
            Assert.IsType<PrideRia.Domain.Audio.None.NoRecorder>(SoundSystem.gSys.Recorder);
            Assert.Equal(SoundSystem.DDS_DEFAULT, Settings.Instance().DeviceSetup);
        }

        [Fact]
        public void TheRtaShowsTheLevelOfATonePlayedIntoTheLoopback()
        {
            // 1 kHz at half full scale, played as the wave window plays it without auto-scale.
            string file = LoopbackAndTone();
            var analyzer = new SpectrumAnalyzer(new MeasurementSetup());
            var frame = new System.Threading.AutoResetEvent(false);
            analyzer.AddFrameReady((s, e) => frame.Set());
            using (var af = new AudioFile())
            using (var player = new SoundPlayer { Normalized = false })
            using (var graph = new PrideRia.Services.UI.AEGraph())
            {
                Assert.Equal(0, af.Load(file));
                analyzer.Start();
                Assert.Equal(0, player.PlayWave(af.AudioHandle, FilterId.AllPass, 0, (uint)af.SampleCount));
                System.Threading.Thread.Sleep(1000);
                Assert.True(frame.WaitOne(2000));
                analyzer.UpdateDisplay(graph, null);
                player.StopWave();
                analyzer.Stop();
                // The narrow-band trace of the window's graph: its peak is the tone, at its RMS level in dB re full scale.
                var trace = graph.GetTrace(0);
                int peak = 0;
                for (int i = 1; i < trace.Count; i++)
                    if (trace[i].y > trace[peak].y)
                        peak = i;
                Assert.InRange(trace[peak].x, 1000 - 48000.0 / analyzer.GetFftSize(), 1000 + 48000.0 / analyzer.GetFftSize());
                Assert.InRange(trace[peak].y, 20 * Math.Log10(0.5 / Math.Sqrt(2)) - 1.5, 20 * Math.Log10(0.5 / Math.Sqrt(2)) + 0.1);
            }
            File.Delete(file);
        }

        [Fact]
        public void TheLevelMeterOfAToneReadsItsPeakWithoutOverloadUnderANegativeChannelGain()
        {
            // 1 kHz at half full scale, played into the loopback while its input's meter runs.
            string file = LoopbackAndTone();
            VUMeter meter = SoundSystem.gSys.Manifold.CreateVUMeter(0, new MeasurementSetup().VuOptions);
            // A channel gain of -20 dB, as the measurement window passes a channel's gain: the meter reads 20 dB higher.
            meter.SetCalibrationOffset(-20);
            using (var af = new AudioFile())
            using (var player = new SoundPlayer { Normalized = false })
            {
                Assert.Equal(0, af.Load(file));
                meter.Start();
                Assert.Equal(0, player.PlayWave(af.AudioHandle, FilterId.AllPass, 0, (uint)af.SampleCount));
                System.Threading.Thread.Sleep(1500);
                player.StopWave();
                meter.Stop();
            }
            // Half full scale is -6 dB, 14 dB with the gain; the tone stays below the overload limit (full scale).
            Assert.False(meter.Overload);
            Assert.InRange(meter.PeakValue, 14 - 0.5, 14 + 0.5);
            meter.Dispose();
            File.Delete(file);
        }

        [Fact]
        public void ALevelCalibrationOfAWaveMakesItsCalibratorToneReadTheCalibratorLevel()
        {
            string file = Path.GetTempFileName();
            // A calibrator's 1 kHz tone, recorded at half full scale.
            TestWave.WritePcm16(file, 48000, 1, 48000, (i, c) => (short)(16384 * Math.Sin(2 * Math.PI * 1000 * i / 48000.0)));
            PrideRia.Domain.clsWave wave = PrideRia.Domain.Waves.Instance().NewWave();
            wave.LoadFile(file);
            using (var form = new CalibrationForm(wave))
            {
                form.Show();
                form.ReferenceBox.Value = 94;
                form.OkButton.PerformClick();
            }
            double sum = 0.0;
            foreach (double v in wave.AudioFile.get_Data(0))
                sum += v * v;
            // 94 dB SPL is 1.0 Pa (re 20 uPa): the calibrated scale turns the tone's RMS into it.
            Assert.InRange(Math.Sqrt(sum / wave.AudioFile.SampleCount) * wave.AudioFile.get_Scale(0), 0.99 * 1.0024, 1.01 * 1.0024);
            File.Delete(file);
        }
    }
}
