// STAND-IN for the Windows Core Audio device (the MMDevice endpoints with their audio, render and
// capture clients), which is not here. It offers one render endpoint and one capture endpoint joined
// by a buffer on one device clock that runs in real time: what is rendered at device frame f is
// captured at frame f + DelayFrames (a loopback), so what the program plays is what it records.
// The delay is set by DelayFrames, or at start by the environment variable IXVORIX_LOOPBACK_DELAY
// (frames; default 0). It also stands in for winmm's PlaySound, which plays a wave file on this device.
// IxvoRix's own Core Audio code (CoreAudio, CoreSupport, CorePlayer, CoreRecorder
// and Module1's CoreRender/CoreCapture functions) drives it.
using System;
using System.Diagnostics;
using System.Threading;

namespace IxvoRix
{
    /// <summary>One endpoint of the stand-in device.</summary>
    public sealed class CoreLoopbackEndpoint
    {
        public string Id;
        public string Name;
        public string Adapter;
        public bool Capture;
        public short Channels;
        public AudioFile.FormatType Format;
    }

    /// <summary>The loopback device: endpoints, device clock and the buffer between them.</summary>
    public static unsafe class CoreLoopback
    {
        /// <summary>Frames between rendering a frame and capturing it.</summary>
        public static int DelayFrames = int.TryParse(Environment.GetEnvironmentVariable("IXVORIX_LOOPBACK_DELAY"), out int d) ? d : 0;

        public static readonly CoreLoopbackEndpoint[] Endpoints =
        {
            new CoreLoopbackEndpoint { Id = "{0.0.0.00000000}.{loopback-render}", Name = "Loopback Output", Adapter = "Loopback", Capture = false, Channels = 2, Format = AudioFile.FormatType.FORMAT_F32 },
            new CoreLoopbackEndpoint { Id = "{0.0.1.00000000}.{loopback-capture}", Name = "Loopback Input", Adapter = "Loopback", Capture = true, Channels = 2, Format = AudioFile.FormatType.FORMAT_F32 },
        };

        private const int RingFrames = 1 << 20;
        private static readonly object _lock = new object();
        private static readonly double[] _ring = new double[RingFrames * 2];
        private static readonly long[] _stamp = new long[RingFrames];
        private static readonly Stopwatch _clock = new Stopwatch();
        private static int _rate;
        private static int _clients;

        /// <summary>Rates the device runs at.</summary>
        public static bool Supports(int rate)
        {
            return rate == 8000 || rate == 16000 || rate == 22050 || rate == 32000 || rate == 44100 || rate == 48000 || rate == 96000 || rate == 192000;
        }

        /// <summary>
        /// Starts a client at rate; the device runs at the rate of its first client. Returns the
        /// device frame the client starts at, or -1 when the device runs at another rate.
        /// </summary>
        public static long Start(int rate)
        {
            lock (_lock)
            {
                if (_clients > 0 && rate != _rate)
                    return -1;
                if (_clients++ == 0)
                {
                    _rate = rate;
                    _clock.Restart();
                    Array.Clear(_stamp, 0, _stamp.Length);
                }
                return Now;
            }
        }

        public static void Stop()
        {
            lock (_lock)
            {
                if (_clients > 0)
                    _clients--;
            }
        }

        /// <summary>The device frame now.</summary>
        public static long Now => _clock.ElapsedTicks * _rate / Stopwatch.Frequency + 1;

        /// <summary>Device time of a frame, in 100 ns units.</summary>
        public static ulong DeviceTime(long frame) => (ulong)(frame * 10000000L / Math.Max(_rate, 1));

        /// <summary>The device frame at a device time.</summary>
        public static long Frame(ulong deviceTime) => ((long)deviceTime * _rate + 5000000L) / 10000000L;

        /// <summary>Renders count interleaved frames of channels channels from device frame frame on.</summary>
        public static void Write(long frame, double* data, int count, short channels)
        {
            lock (_lock)
            {
                for (int i = 0; i < count; i++)
                {
                    long f = frame + i;
                    int slot = (int)(f & (RingFrames - 1));
                    _stamp[slot] = f;
                    for (int ch = 0; ch < 2; ch++)
                        _ring[slot * 2 + ch] = ch < channels ? data[i * channels + ch] : 0.0;
                }
            }
        }

        private static Thread _sound;
        private static volatile bool _soundStop;

        /// <summary>
        /// winmm's PlaySound: plays the wave file name once on the device, in the background with
        /// SND_ASYNC (1); a null name stops the sound playing. Returns 1, or 0 when the file cannot
        /// be read.
        /// </summary>
        public static int PlaySound(string name, uint flags)
        {
            if (_sound != null)
            {
                _soundStop = true;
                _sound.Join();
                _sound = null;
            }
            if (name == null)
                return 1;
            var af = new AudioFile();
            if (af.Load(name) != 0)
            {
                af.Dispose();
                return 0;
            }
            _soundStop = false;
            _sound = new Thread(() => { RenderSound(af); af.Dispose(); }) { IsBackground = true };
            _sound.Start();
            if ((flags & 1) == 0)
            {
                _sound.Join();
                _sound = null;
            }
            return 1;
        }

        private static void RenderSound(AudioFile af)
        {
            int rate = af.SampleRate;
            long frame = Start(rate);
            if (frame < 0)
                return;
            short channels = Math.Min(af.Channels, (short)2);
            var data = new double[channels][];
            for (short ch = 0; ch < channels; ch++)
                data[ch] = af.get_Data(ch);
            int period = rate / 100;
            var block = new double[period * channels];
            for (int done = 0; done < af.SampleCount && !_soundStop; Thread.Sleep(5))
            {
                while (frame < Now + rate / 10 && done < af.SampleCount)
                {
                    for (int i = 0; i < period; i++)
                        for (int ch = 0; ch < channels; ch++)
                            block[i * channels + ch] = done + i < af.SampleCount ? data[ch][done + i] : 0.0;
                    fixed (double* p = block)
                        Write(frame, p, period, channels);
                    frame += period;
                    done += period;
                }
            }
            Stop();
        }

        /// <summary>Captures count interleaved frames from device frame frame on: what was rendered DelayFrames before, else silence.</summary>
        public static void Read(long frame, double* data, int count, short channels)
        {
            lock (_lock)
            {
                for (int i = 0; i < count; i++)
                {
                    long f = frame + i - DelayFrames;
                    int slot = (int)(f & (RingFrames - 1));
                    bool heard = f > 0 && _stamp[slot] == f;
                    for (int ch = 0; ch < channels; ch++)
                        data[i * channels + ch] = heard && ch < 2 ? _ring[slot * 2 + ch] : 0.0;
                }
            }
        }
    }
}
