using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using IxvoRix;

/// <summary>
/// Core Audio render and capture objects over the device (the loopback stand-in here), and the
/// trigger filter of a recording.
/// CoreRender (208 bytes): 0 id, 8 name (string handles), 16 endpoint number (1-based, 0 = none),
/// 24 thread handle, 32 device frame of the loop start, 40 next loop frame, 44 playback position,
/// 56 sequence, 64 fader (handles), 72 saved priority class, 80 software volume, 84 channels,
/// 88 rate, 96 stop request, 112 bits per sample, 128 playing, 144 next device frame to render,
/// 160 state, 176 ramp active, 184 ramp start volume, 200 ramp index.
/// CoreCapture (336 bytes): 0 name, 8 id, 16 endpoint number, 24 thread handle, 32 next device
/// frame to capture, 40 format, 48 complete and 56 position handler handles, 68 stop request,
/// 72 status, 96 saved priority class, 104 capturing, 128 rate, 136 maximum channels, 140
/// channels, 152 queue on, 160 queue, 168 queue event, 176 trigger filter, 184 recording, 208
/// frames to record, 224 passes, 232 done event, 248 stop event, 264 frames recorded, 288 frame
/// position and 304 device time of the recording start, 320 recording on.
/// </summary>
internal unsafe partial class Module1
{
    private const short E_NO_DEVICE = 184;
    /// <summary>The callers retry a refused format with fewer channels on this code.</summary>
    private const short E_RENDER_FORMAT = 18;
    private const int PeriodMs = 10;
    private const int LeadMs = 100;

    private static CoreLoopbackEndpoint Endpoint(void* a)
    {
        uint number = *(uint*)((byte*)a + 16);
        return number == 0 ? null : CoreLoopback.Endpoints[number - 1];
    }

    private static void* NewCoreObject(uint size, string id, bool capture)
    {
        byte* a = (byte*)@new(size);
        for (int i = 0; i < size; i++)
            a[i] = 0;
        cgv((adt*)a);
        cgv((adt*)(a + 8));
        int index = Array.FindIndex(CoreLoopback.Endpoints, e => e.Id == id && e.Capture == capture);
        *(uint*)(a + 16) = (uint)(index + 1);
        // The priority class a stop restores, also when nothing was started.
        *(int*)(a + (capture ? 96 : 72)) = (int)Process.GetCurrentProcess().PriorityClass;
        return a;
    }

    internal static CoreRender* CoreRenderConstruct(string id)
    {
        byte* a = (byte*)NewCoreObject(208, id, false);
        cgj((adq*)(a + 56));
        cgj((adq*)(a + 64));
        *(float*)(a + 80) = 1f;
        return (CoreRender*)a;
    }

    internal static CoreCapture* CoreCaptureConstruct(string id)
    {
        byte* a = (byte*)NewCoreObject(336, id, true);
        CoreLoopbackEndpoint endpoint = Endpoint(a);
        *(short*)(a + 136) = endpoint != null ? endpoint.Channels : (short)0;
        cgr((ads*)(a + 160));
        cgn((adr*)(a + 168));
        cgj((adq*)(a + 184));
        cgl((adr*)(cgn((adr*)(a + 232))), new AutoResetEvent(false));
        cgl((adr*)(cgn((adr*)(a + 248))), new AutoResetEvent(false));
        return (CoreCapture*)a;
    }

    private static Thread StartThread(void* a, ThreadStart proc, string name)
    {
        var thread = new Thread(proc) { Name = name, IsBackground = true, Priority = ThreadPriority.Highest };
        *(IntPtr*)((byte*)a + 24) = GCHandle.ToIntPtr(GCHandle.Alloc(thread));
        thread.Start();
        return thread;
    }

    private static void JoinThread(void* a)
    {
        IntPtr handle = *(IntPtr*)((byte*)a + 24);
        if (handle == IntPtr.Zero)
            return;
        GCHandle h = GCHandle.FromIntPtr(handle);
        ((Thread)h.Target).Join();
        h.Free();
        *(IntPtr*)((byte*)a + 24) = IntPtr.Zero;
    }

    // ---- Render ----

    internal static short CorePlayer_MaxChannels_get(CoreRender* a) => Endpoint(a)?.Channels ?? 0;
    // The software volume is given in dB (as AsioPlayer's) and held as a linear gain.
    internal static float CorePlayer_SoftwareVolume_get(CoreRender* a) => (float)Math.Log10(*(float*)((byte*)a + 80)) * 20;
    internal static void CorePlayer_SoftwareVolume_set(CoreRender* a, float value) => *(float*)((byte*)a + 80) = (float)Math.Pow(10, value / 20);

    internal static bool CorePlayer_Test(CoreRender* a, short channels, int rate, AudioFile.FormatType format)
    {
        CoreLoopbackEndpoint endpoint = Endpoint(a);
        return endpoint != null && channels > 0 && channels <= endpoint.Channels && CoreLoopback.Supports(rate) && format < AudioFile.FormatType.FORMAT_UNKNOWN;
    }

    /// <summary>A float format (double first), else an integer one (wider first).</summary>
    internal static AudioFile.FormatType CorePlayer_GetBestFormat(CoreRender* a, int sampleRate, short channels)
    {
        foreach (var format in new[] { AudioFile.FormatType.FORMAT_F64, AudioFile.FormatType.FORMAT_F32, AudioFile.FormatType.FORMAT_X32, AudioFile.FormatType.FORMAT_X24, AudioFile.FormatType.FORMAT_X16 })
        {
            if (CorePlayer_Test(a, channels, sampleRate, format))
                return format;
        }
        return AudioFile.FormatType.FORMAT_UNKNOWN;
    }

    /// <summary>
    /// Plays pSeq in a loop from its first frame, faded in by fader when there is one. Returns 0,
    /// 184 without a device, or E_RENDER_FORMAT when the device refuses the format.
    /// </summary>
    internal static short CorePlayer_LoopPlayStart(CoreRender* a, Sequence pSeq, Sequence fader)
    {
        if (Endpoint(a) == null)
            return E_NO_DEVICE;
        if (IsPlaying(a))
            ReleasePlayback(a);
        if (!CorePlayer_Test(a, pSeq.Channels, pSeq.SampleRate, (AudioFile.FormatType)pSeq.Format))
            return E_RENDER_FORMAT;
        byte* r = (byte*)a;
        long start = CoreLoopback.Start(pSeq.SampleRate);
        if (start < 0)
            return E_RENDER_FORMAT;
        cgh((adq*)(r + 56), pSeq);
        cgh((adq*)(r + 64), fader);
        *(r + 176) = (byte)(fader != null ? 1 : 0);
        *(float*)(r + 184) = 0f;
        *(int*)(r + 200) = 0;
        *(short*)(r + 84) = pSeq.Channels;
        *(int*)(r + 88) = pSeq.SampleRate;
        *(short*)(r + 112) = pSeq.GetBitsPerSample();
        *(long*)(r + 32) = start;
        *(long*)(r + 144) = start;
        *(int*)(r + 40) = 0;
        *(r + 96) = 0;
        *(int*)(r + 72) = (int)Process.GetCurrentProcess().PriorityClass;
        *(r + 128) = 1;
        *(int*)(r + 160) = 1;
        StartThread(a, () => ProcessThreadProc(a), "CoreRender");
        return 0;
    }

    /// <summary>
    /// Render thread: keeps the device LeadMs ahead of its clock with the looped sequence, scaled
    /// by the software volume and the fader ramp. Returns 0 when asked to stop.
    /// </summary>
    internal static short RenderThread(CoreRender* a)
    {
        byte* r = (byte*)a;
        Sequence seq = cgg((adq*)(r + 56));
        short channels = *(short*)(r + 84);
        int rate = *(int*)(r + 88);
        int period = rate * PeriodMs / 1000;
        double scale = seq.GetScale();
        double* frames = (double*)newArray((uint)(period * channels * 8));
        float* volumes = (float*)newArray((uint)(period * channels * 4));
        while (*(r + 96) == 0)
        {
            while (*(long*)(r + 144) < CoreLoopback.Now + rate * LeadMs / 1000)
            {
                FillVolumes(a, volumes, *(float*)(r + 80), period, channels);
                for (int i = 0; i < period; i++)
                {
                    int index = *(int*)(r + 40);
                    for (short ch = 0; ch < channels; ch++)
                        frames[i * channels + ch] = seq.GetValue(ch, index) / scale * volumes[i * channels + ch];
                    *(int*)(r + 40) = (index + 1) % seq.FrameCount;
                }
                CoreLoopback.Write(*(long*)(r + 144), frames, period, channels);
                *(long*)(r + 144) += period;
            }
            Thread.Sleep(PeriodMs / 2);
        }
        deleteArray(frames);
        deleteArray(volumes);
        return 0;
    }

    /// <summary>Stops the render thread and leaves the device.</summary>
    internal static void StopRenderThread(CoreRender* a)
    {
        if (*((byte*)a + 128) == 0)
            return;
        *((byte*)a + 96) = 1;
        JoinThread(a);
        CoreLoopback.Stop();
        *(int*)((byte*)a + 160) = 0;
    }

    /// <summary>Releases the render object's playback and handles.</summary>
    internal static void CoreRenderDestruct(CoreRender* a)
    {
        if (IsPlaying(a))
            ReleasePlayback(a);
        cgu((adt*)a);
        cgu((adt*)((byte*)a + 8));
        cgi((adq*)((byte*)a + 56));
        cgi((adq*)((byte*)a + 64));
    }

    /// <summary>The frame of the loop that played at a device time, kept for GetPlaybackPosition.</summary>
    internal static void CorePlayer_MeasurePlaybackPosition(CoreRender* a, ulong deviceTime)
    {
        byte* r = (byte*)a;
        Sequence seq = cgg((adq*)(r + 56));
        if (seq == null || *(r + 128) == 0)
            return;
        long played = CoreLoopback.Frame(deviceTime) - *(long*)(r + 32);
        *(int*)(r + 44) = (int)(((played % seq.FrameCount) + seq.FrameCount) % seq.FrameCount);
    }

    internal static int CorePlayer_GetPlaybackPosition(CoreRender* a) => *(int*)((byte*)a + 44);

    // ---- Capture ----

    internal static bool CoreRecorder_Test(CoreCapture* a, short channels, int rate, AudioFile.FormatType format)
    {
        CoreLoopbackEndpoint endpoint = Endpoint(a);
        return endpoint != null && channels > 0 && channels <= endpoint.Channels && CoreLoopback.Supports(rate) && format < AudioFile.FormatType.FORMAT_UNKNOWN;
    }

    /// <summary>
    /// Starts capturing channels channels at sampleRate. Returns 0, 184 without a device, or
    /// E_RENDER_FORMAT when the device refuses the format.
    /// </summary>
    internal static short CoreRecorder_StartCapture(CoreCapture* a, FormatType format, int sampleRate, short channels)
    {
        if (Endpoint(a) == null)
            return E_NO_DEVICE;
        if (CoreRecorder_Capturing_get(a))
            CoreRecorder_StopCapture(a);
        if (!CoreRecorder_Test(a, channels, sampleRate, (AudioFile.FormatType)format))
            return E_RENDER_FORMAT;
        byte* c = (byte*)a;
        long start = CoreLoopback.Start(sampleRate);
        if (start < 0)
            return E_RENDER_FORMAT;
        *(long*)(c + 32) = start;
        *(int*)(c + 40) = (int)format;
        *(int*)(c + 128) = sampleRate;
        *(short*)(c + 140) = channels;
        *(c + 68) = 0;
        *(int*)(c + 96) = (int)Process.GetCurrentProcess().PriorityClass;
        *(c + 104) = 1;
        StartThread(a, () => CaptureThreadProc(a), "CoreCapture");
        return 0;
    }

    /// <summary>
    /// Starts a recording of samples frames, averaged over avgCount passes, on the running capture
    /// (started at the device's rate when it is not). A positive trigger level holds the recording
    /// back until a sample reaches it, keeping preTrigger milliseconds before it. The handles are
    /// those of the recorder's completion and position callbacks. Returns 0 or 184.
    /// </summary>
    internal static short CoreRecorder_StartRecording(CoreCapture* a, int samples, short avgCount, float triggerLevel, int preTrigger, IntPtr complete, IntPtr position)
    {
        if (Endpoint(a) == null)
            return E_NO_DEVICE;
        byte* c = (byte*)a;
        short ret = 0;
        if (!CoreRecorder_Capturing_get(a))
            ret = CoreRecorder_StartCapture(a, FormatType.FORMAT_F64, *(int*)(c + 128) != 0 ? *(int*)(c + 128) : 48000, CoreRecorder_MaxChannels_get(a));
        if (ret != 0)
            return ret;
        if (*(int*)(c + 320) != 0)
            CoreRecorder_StopRecording(a);
        short channels = *(short*)(c + 140);
        int rate = *(int*)(c + 128);
        if (avgCount < 1)
            avgCount = 1;
        cgh((adq*)(c + 184), new Sequence(FormatType.FORMAT_F64, channels, samples, rate));
        *(int*)(c + 208) = samples * avgCount;
        *(int*)(c + 224) = avgCount;
        *(int*)(c + 264) = 0;
        var trigger = (TriggerFilter*)@new(40);
        *(void**)(c + 176) = TriggerFilterConstruct(trigger, triggerLevel, rate * preTrigger / 1000, channels * rate * PeriodMs / 1000, channels);
        *(IntPtr*)(c + 48) = complete;
        *(IntPtr*)(c + 56) = position;
        cgk((adr*)(c + 248)).Reset();
        cgk((adr*)(c + 232)).Reset();
        *(int*)(c + 320) = 1;
        return 0;
    }

    /// <summary>
    /// Capture thread: takes each period from the device as its clock passes, feeds the queue
    /// (RTA) and adds it to the running recording, through the trigger filter when there is one.
    /// Returns 0 when asked to stop.
    /// </summary>
    internal static short CaptureThread(CoreCapture* a)
    {
        byte* c = (byte*)a;
        short channels = *(short*)(c + 140);
        int rate = *(int*)(c + 128);
        int period = rate * PeriodMs / 1000;
        var format = (FormatType)(*(int*)(c + 40));
        double* frames = (double*)newArray((uint)(period * channels * 8));
        while (*(c + 68) == 0)
        {
            while (*(long*)(c + 32) + period <= CoreLoopback.Now)
            {
                long first = *(long*)(c + 32);
                CoreLoopback.Read(first, frames, period, channels);
                *(long*)(c + 32) += period;
                if (*(c + 152) != 0)
                {
                    var block = new Sequence(format, channels, period, rate);
                    for (int i = 0; i < period; i++)
                        for (short ch = 0; ch < channels; ch++)
                            block.SetValue(ch, i, frames[i * channels + ch] * block.GetScale());
                    cgo((ads*)(c + 160)).Enqueue(block);
                    cgk((adr*)(c + 168)).Set();
                }
                if (*(int*)(c + 320) != 0 && cgk((adr*)(c + 248)).WaitOne(0))
                {
                    *(int*)(c + 320) = 0;
                    cgk((adr*)(c + 232)).Set();
                }
                if (*(int*)(c + 320) != 0)
                    Record(a, frames, period, first);
            }
            Thread.Sleep(PeriodMs / 2);
        }
        deleteArray(frames);
        return 0;
    }

    /// <summary>Adds count captured frames (starting at device frame first) to the recording.</summary>
    private static void Record(CoreCapture* a, double* frames, int count, long first)
    {
        byte* c = (byte*)a;
        short channels = *(short*)(c + 140);
        double* data = frames;
        var trigger = (TriggerFilter*)(*(void**)(c + 176));
        if (trigger != null)
        {
            int ready = TriggerFilterExec(trigger, frames, count * channels) / channels;
            data = *(double**)((byte*)trigger + 32);
            first += count - ready;
            count = ready;
        }
        Sequence seq = cgf((adq*)(c + 184));
        int total = *(int*)(c + 208);
        for (int i = 0; i < count && *(int*)(c + 264) < total; i++)
        {
            int done = *(int*)(c + 264);
            if (done == 0)
            {
                *(long*)(c + 288) = first + i;
                *(ulong*)(c + 304) = CoreLoopback.DeviceTime(first + i);
                IntPtr position = *(IntPtr*)(c + 56);
                if (position != IntPtr.Zero)
                    ((PositionHandler)GCHandle.FromIntPtr(position).Target)(*(ulong*)(c + 304));
            }
            int frame = done % seq.FrameCount;
            for (short ch = 0; ch < channels; ch++)
                seq.SetValue(ch, frame, seq.GetValue(ch, frame) + data[i * channels + ch]);
            *(int*)(c + 264) = done + 1;
        }
        if (*(int*)(c + 264) >= total)
        {
            *(int*)(c + 320) = 0;
            cgk((adr*)(c + 232)).Set();
            IntPtr complete = *(IntPtr*)(c + 48);
            if (complete != IntPtr.Zero)
                ((CompleteHandler)GCHandle.FromIntPtr(complete).Target)(true);
        }
    }

    /// <summary>Stops the capture thread and leaves the device.</summary>
    internal static void StopCaptureThread(CoreCapture* a)
    {
        if (*((byte*)a + 104) == 0)
            return;
        *((byte*)a + 68) = 1;
        JoinThread(a);
        CoreLoopback.Stop();
    }

    /// <summary>Releases the capture object's capture, recording and handles.</summary>
    internal static void CoreCaptureDestruct(CoreCapture* a)
    {
        byte* c = (byte*)a;
        if (*(int*)(c + 320) != 0)
            CoreRecorder_StopRecording(a);
        if (CoreRecorder_Capturing_get(a))
            CoreRecorder_StopCapture(a);
        cgu((adt*)c);
        cgu((adt*)(c + 8));
        cgq((ads*)(c + 160));
        cgm((adr*)(c + 168));
        cgi((adq*)(c + 184));
        cgk((adr*)(c + 232)).Dispose();
        cgm((adr*)(c + 232));
        cgk((adr*)(c + 248)).Dispose();
        cgm((adr*)(c + 248));
    }

    // ---- Trigger filter ----

    /// <summary>
    /// Passes count interleaved samples through the trigger. Until a frame has a sample of at least
    /// the trigger level, the last pre-trigger samples are kept and 0 is returned; from that frame
    /// on the samples, led by the kept ones at the trigger, stand in the filter's buffer (offset 32)
    /// and their number is returned.
    /// </summary>
    internal static int TriggerFilterExec(TriggerFilter* a, double* buffer, int count)
    {
        byte* t = (byte*)a;
        double level = *(double*)(t + 8);
        int pre = *(int*)(t + 16);
        int channels = *(int*)(t + 28);
        double* kept = *(double**)(t + 32);
        if (*t != 0)
        {
            for (int i = 0; i < count; i++)
                kept[i] = buffer[i];
            return count;
        }
        int start = -1;
        for (int i = 0; i < count && start < 0; i++)
        {
            if (Math.Abs(buffer[i]) >= level)
                start = i - i % channels;
        }
        if (start < 0)
        {
            // Keep the newest pre samples of history and block.
            for (int i = 0; i < pre; i++)
            {
                int from = i + count;
                kept[i] = from < pre ? kept[from] : buffer[from - pre];
            }
            return 0;
        }
        *t = 1;
        for (int i = start; i < count; i++)
            kept[pre + i - start] = buffer[i];
        return pre + count - start;
    }
}
