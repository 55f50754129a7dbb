using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using IxvoRix;

namespace IxvoRix
{
    /// <summary>
    /// Kaiser windowed sinc resampler with a look-up table (004's SincResampler is its managed
    /// twin). GetResamplerStatus reads the status (percent while running, -1 when done) at 68, the
    /// abort flag at 70 and its lock at 72.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 80)]
    internal unsafe struct Resampler
    {
        [FieldOffset(0)] public double KaiserBeta;
        [FieldOffset(8)] public double Cutoff;
        [FieldOffset(16)] public double Ratio;
        [FieldOffset(24)] public int HalfWidth;
        [FieldOffset(28)] public int TableOversampling;
        [FieldOffset(32)] public int TableLength;
        [FieldOffset(40)] public double* Weights;
        [FieldOffset(48)] public double* WeightDeltas;
        [FieldOffset(68)] public short Status;
        [FieldOffset(70)] public bool Abort;
        [FieldOffset(72)] public _RTL_CRITICAL_SECTION* Lock;
    }
}

/// <summary>
/// The wave edits: resampling and the in-place edits of a wave's channel buffers (double samples,
/// allocated with newArray, freed with deleteArray).
/// </summary>
internal unsafe partial class Module1
{
    #region Resampler

    /// <summary>
    /// Builds the table of windowed sinc weights; ratio is the amount of upsampling (new rate / old
    /// rate), cutoff is relative to the input's Nyquist frequency.
    /// </summary>
    internal static Resampler* ResamplerConstruct(Resampler* resampler, double ratio, int halfWidth, double kaiserBeta, double cutoff)
    {
        resampler->Ratio = ratio;
        resampler->HalfWidth = halfWidth;
        resampler->KaiserBeta = kaiserBeta;
        resampler->Cutoff = cutoff;
        resampler->TableOversampling = 256;
        int length = resampler->TableLength = halfWidth * 256;
        resampler->Status = -1;
        resampler->Abort = false;
        resampler->Lock = null;
        double* weights = resampler->Weights = (double*)newArray((uint)(length * sizeof(double)));
        double* deltas = resampler->WeightDeltas = (double*)newArray((uint)(length * sizeof(double)));

        // sin(pi x cutoff) / (pi x) at x = i / 256 input samples, cutoff at x = 0.
        weights[0] = cutoff;
        for (int i = 1; i < length; i++)
        {
            double x = Math.PI * i / 256;
            weights[i] = Math.Sin(x * cutoff) / x;
        }
        // Kaiser window, its edge at the last table entry.
        double den = 1d / BesselI0(resampler, kaiserBeta);
        double mul = 1d / (length - 1);
        for (int i = 1; i < length; i++)
        {
            double arg = i * mul;
            arg = 1 - arg * arg;
            weights[i] *= BesselI0(resampler, kaiserBeta * Math.Sqrt(arg < 0 ? 0 : arg)) * den;
        }
        for (int i = 0; i < length - 1; i++)
            deltas[i] = weights[i + 1] - weights[i];
        deltas[length - 1] = -weights[length - 1];
        return resampler;
    }

    internal static void ResamplerDestruct(Resampler* resampler)
    {
        deleteArray(resampler->Weights);
        deleteArray(resampler->WeightDeltas);
        resampler->Weights = null;
        resampler->WeightDeltas = null;
    }

    /// <summary>
    /// Resamples inCount values to outCount: output i lies at input position i / ratio, made of
    /// 2 x halfWidth - 1 taps (taps outside the input count as zero). The status runs from 0 to 100
    /// and is -1 at the end, also after an abort.
    /// </summary>
    internal static void ResamplerExec(Resampler* resampler, double* input, double* output, int inCount, int outCount)
    {
        int halfWidth = resampler->HalfWidth;
        int oversampling = resampler->TableOversampling;
        double* weights = resampler->Weights;
        double* deltas = resampler->WeightDeltas;
        int step = Math.Max(1, outCount / 100);
        resampler->Status = 0;
        for (int i = 0; i < outCount && !resampler->Abort; i++)
        {
            double position = i / resampler->Ratio;
            long center = (long)Math.Floor(position);
            double fraction = position - center;
            double sum = 0;
            for (int k = -halfWidth + 1; k < halfWidth; k++)
            {
                long index = center + k;
                if (index >= 0 && index < inCount)
                {
                    double tablePos = Math.Abs(fraction - k) * oversampling;
                    int entry = (int)tablePos;
                    sum += input[index] * (weights[entry] + (tablePos - entry) * deltas[entry]);
                }
            }
            output[i] = sum;
            if (i % step == 0)
                resampler->Status = (short)(i * 100L / outCount);
        }
        resampler->Status = -1;
    }

    /// <summary>A resampling of a whole wave that runs on its own thread (ResampleStart/ResampleStatus).</summary>
    private sealed class ResampleJob
    {
        public IntPtr Wave;
        public IntPtr Resampler;
        public IntPtr[] Outputs;
        public int InCount;
        public int OutCount;
        public volatile int Channel;
        public volatile bool Done;
    }

    private static readonly Dictionary<int, ResampleJob> ResampleJobs = new Dictionary<int, ResampleJob>();
    private static int lastResampleId;

    /// <summary>
    /// Starts resampling every channel of the wave to newRate; id receives the job for
    /// ResampleStatus. The wave keeps its samples until ResampleStatus reports the end.
    /// </summary>
    internal static short ResampleStart(ref int id, WaveFileDef* wave, int newRate)
    {
        double ratio = (double)newRate / wave->SampleRate;
        var job = new ResampleJob { Wave = (IntPtr)wave, InCount = wave->FrameCount };
        job.OutCount = (int)Math.Round(job.InCount * ratio);
        // Below the old rate the cutoff follows the new Nyquist frequency, so nothing folds back.
        Resampler* resampler = (Resampler*)@new((uint)sizeof(Resampler));
        ResamplerConstruct(resampler, ratio, 64, 50d, 0.99 * Math.Min(1d, ratio));
        job.Resampler = (IntPtr)resampler;
        job.Outputs = new IntPtr[wave->NumChannels];
        for (int c = 0; c < job.Outputs.Length; c++)
            job.Outputs[c] = (IntPtr)newArray((uint)(job.OutCount * sizeof(double)));
        lock (ResampleJobs)
        {
            id = ++lastResampleId;
            ResampleJobs[id] = job;
        }
        new Thread(RunResampleJob) { Name = "Resampler", IsBackground = true }.Start(job);
        return 0;
    }

    private static void RunResampleJob(object state)
    {
        var job = (ResampleJob)state;
        var wave = (WaveFileDef*)job.Wave;
        var resampler = (Resampler*)job.Resampler;
        for (int c = 0; c < job.Outputs.Length && !resampler->Abort; c++)
        {
            job.Channel = c;
            ResamplerExec(resampler, ChannelData(wave, c), (double*)job.Outputs[c], job.InCount, job.OutCount);
        }
        job.Done = true;
    }

    /// <summary>
    /// Polls a resampling: percent is its progress, -1 once it has ended. At the end the wave takes
    /// the new samples (0 is returned), or after a cancel keeps its own (1 is returned).
    /// </summary>
    internal static short ResampleStatus(ref int id, short cancel, ref float percent)
    {
        ResampleJob job;
        lock (ResampleJobs)
        {
            if (!ResampleJobs.TryGetValue(id, out job))
            {
                percent = -1f;
                return 1;
            }
        }
        var resampler = (Resampler*)job.Resampler;
        if (cancel != 0)
            resampler->Abort = true;
        if (!job.Done)
        {
            percent = (job.Channel * 100f + Math.Max((short)0, resampler->Status)) / job.Outputs.Length;
            return 0;
        }
        lock (ResampleJobs)
            ResampleJobs.Remove(id);
        id = 0;
        percent = -1f;
        short result = 0;
        if (resampler->Abort)
        {
            foreach (IntPtr output in job.Outputs)
                deleteArray((void*)output);
            result = 1;
        }
        else
        {
            var wave = (WaveFileDef*)job.Wave;
            for (int c = 0; c < job.Outputs.Length; c++)
                SetChannelData(wave, c, (double*)job.Outputs[c]);
            wave->FrameCount = job.OutCount;
        }
        ResamplerDestruct(resampler);
        delete(resampler);
        return result;
    }

    #endregion

    #region Edits

    internal static double* ChannelData(WaveFileDef* wave, int channel) => ((double**)((byte*)wave + ChannelBuffersOffset))[channel];

    /// <summary>Frees a channel's buffer and puts another in its place.</summary>
    internal static void SetChannelData(WaveFileDef* wave, int channel, double* data)
    {
        double** slot = (double**)((byte*)wave + ChannelBuffersOffset) + channel;
        if (*slot != null)
            deleteArray(*slot);
        *slot = data;
    }

    /// <summary>
    /// The range must lie in the wave, as for EditWindow: else ArgumentOutOfRangeException.
    /// </summary>
    private static void CheckRange(WaveFileDef* wave, int startSample, int sampleCount)
    {
        if (startSample < 0 || startSample > wave->FrameCount)
            throw new ArgumentOutOfRangeException(nameof(startSample));
        if (sampleCount < 0 || startSample + sampleCount > wave->FrameCount)
            throw new ArgumentOutOfRangeException(nameof(sampleCount));
    }

    /// <summary>Multiplies the range by a factor (below 1 attenuates).</summary>
    internal static short EditAmplify(WaveFileDef* wave, int startSample, int sampleCount, float amplification)
    {
        CheckRange(wave, startSample, sampleCount);
        for (int c = 0; c < wave->NumChannels; c++)
        {
            double* data = ChannelData(wave, c) + startSample;
            for (int i = 0; i < sampleCount; i++)
                data[i] *= amplification;
        }
        return 0;
    }

    internal static short EditSilence(WaveFileDef* wave, int startSample, int sampleCount)
    {
        CheckRange(wave, startSample, sampleCount);
        for (int c = 0; c < wave->NumChannels; c++)
        {
            double* data = ChannelData(wave, c) + startSample;
            for (int i = 0; i < sampleCount; i++)
                data[i] = 0d;
        }
        return 0;
    }

    internal static short EditReverse(WaveFileDef* wave, int startSample, int sampleCount)
    {
        CheckRange(wave, startSample, sampleCount);
        for (int c = 0; c < wave->NumChannels; c++)
        {
            double* data = ChannelData(wave, c) + startSample;
            for (int i = 0, j = sampleCount - 1; i < j; i++, j--)
                Swap(data + i, data + j);
        }
        return 0;
    }

    /// <summary>Rotates every channel so that startSample becomes the first sample; what was before it moves to the end.</summary>
    internal static short EditRotate(WaveFileDef* wave, int startSample)
    {
        CheckRange(wave, startSample, 0);
        for (int c = 0; c < wave->NumChannels; c++)
            RotateSamples(ChannelData(wave, c), wave->FrameCount, startSample);
        return 0;
    }

    private static void RotateSamples(double* data, int count, int start)
    {
        // Three reversals: [0, start), [start, count), then the whole.
        for (int i = 0, j = start - 1; i < j; i++, j--) Swap(data + i, data + j);
        for (int i = start, j = count - 1; i < j; i++, j--) Swap(data + i, data + j);
        for (int i = 0, j = count - 1; i < j; i++, j--) Swap(data + i, data + j);
    }

    /// <summary>Keeps only the range.</summary>
    internal static short EditTrim(WaveFileDef* wave, int startSample, int sampleCount)
    {
        CheckRange(wave, startSample, sampleCount);
        for (int c = 0; c < wave->NumChannels; c++)
        {
            double* data = (double*)newArray((uint)(Math.Max(sampleCount, 1) * sizeof(double)));
            Buffer.MemoryCopy(ChannelData(wave, c) + startSample, data, (long)sampleCount * sizeof(double), (long)sampleCount * sizeof(double));
            SetChannelData(wave, c, data);
        }
        wave->FrameCount = sampleCount;
        return 0;
    }

    /// <summary>Removes the range; the samples after it move up.</summary>
    internal static short EditDelete(WaveFileDef* wave, int startSample, int sampleCount)
    {
        CheckRange(wave, startSample, sampleCount);
        int count = wave->FrameCount - sampleCount;
        int tail = count - startSample;
        for (int c = 0; c < wave->NumChannels; c++)
        {
            double* old = ChannelData(wave, c);
            double* data = (double*)newArray((uint)(Math.Max(count, 1) * sizeof(double)));
            Buffer.MemoryCopy(old, data, (long)count * sizeof(double), (long)startSample * sizeof(double));
            Buffer.MemoryCopy(old + startSample + sampleCount, data + startSample, (long)tail * sizeof(double), (long)tail * sizeof(double));
            SetChannelData(wave, c, data);
        }
        wave->FrameCount = count;
        return 0;
    }

    /// <summary>
    /// Moves channel 1 so that its peak falls on channel 0's peak (a circular shift); only for
    /// stereo waves, else 300 as SwapChannels.
    /// </summary>
    internal static short EditAlignChannels(WaveFileDef* wave)
    {
        if (wave->NumChannels != 2)
            return 300;
        int count = wave->FrameCount;
        int shift = PeakIndex(ChannelData(wave, 1), count) - PeakIndex(ChannelData(wave, 0), count);
        RotateSamples(ChannelData(wave, 1), count, (shift % count + count) % count);
        return 0;
    }

    private static int PeakIndex(double* data, int count)
    {
        int peak = 0;
        for (int i = 1; i < count; i++)
            if (Math.Abs(data[i]) > Math.Abs(data[peak]))
                peak = i;
        return peak;
    }

    /// <summary>
    /// Adds the other wave's samples into this wave, channel by channel (a mono wave feeds both
    /// channels), over the shorter length.
    /// </summary>
    internal static short Add(WaveFileDef* wave, WaveFileDef* other)
    {
        int count = Math.Min(wave->FrameCount, other->FrameCount);
        for (int c = 0; c < wave->NumChannels; c++)
        {
            double* data = ChannelData(wave, c);
            double* add = ChannelData(other, c % other->NumChannels);
            for (int i = 0; i < count; i++)
                data[i] += add[i];
        }
        return 0;
    }

    /// <summary>
    /// Shifts the wave (circularly, all channels) by the lag at which its channel 0 best matches
    /// the reference's channel 0 (the peak of their cross-correlation). With filter set, only
    /// frequencies up to the given one take part in the match.
    /// </summary>
    internal static short AlignOverlay(WaveFileDef* reference, WaveFileDef* wave, bool filter, float frequency)
    {
        int count = wave->FrameCount;
        uint ldn = (uint)FloorLog2((uint)(2 * Math.Max(reference->FrameCount, count)));
        int n = 1 << (int)++ldn;
        double* r = (double*)newArray((uint)(n * sizeof(double)));
        double* w = (double*)newArray((uint)(n * sizeof(double)));
        for (int i = 0; i < n; i++)
        {
            r[i] = i < reference->FrameCount ? ChannelData(reference, 0)[i] : 0d;
            w[i] = i < count ? ChannelData(wave, 0)[i] : 0d;
        }
        fht_real_complex_fft(r, ldn);
        fht_real_complex_fft(w, ldn);
        // Reference times the conjugate of the wave (f[n - k] holds minus the imaginary part).
        r[0] *= w[0];
        r[n / 2] *= w[n / 2];
        for (int k = 1, k2 = n - 1; k < k2; k++, k2--)
        {
            double re = r[k] * w[k] + r[k2] * w[k2];
            double im = r[k2] * w[k] - r[k] * w[k2];
            bool pass = !filter || (double)k * reference->SampleRate / n <= frequency;
            r[k] = pass ? re : 0d;
            r[k2] = pass ? im : 0d;
        }
        fht_complex_real_fft(r, ldn);
        int peak = 0;
        for (int i = 1; i < n; i++)
            if (r[i] > r[peak])
                peak = i;
        int lag = peak < n / 2 ? peak : peak - n;
        deleteArray(r);
        deleteArray(w);
        for (int c = 0; c < wave->NumChannels; c++)
            RotateSamples(ChannelData(wave, c), count, ((-lag) % count + count) % count);
        return 0;
    }

    #endregion

    #region Convolution

    /// <summary>
    /// Linear convolution by overlap-save: output[n] = sum ir[k] input[n - k] for n below
    /// outCount (at most irCount + inCount - 1 values are nonzero). Blocks of 2^ldn with
    /// 2^ldn >= 2 x irCount; progress (0..1) is reported after each block and abort is read there.
    /// </summary>
    internal static void OverlapSave(double* ir, int irCount, double* input, int inCount, double* output, int outCount, Action<float> progress, Func<bool> abort)
    {
        uint ldn = (uint)FloorLog2((uint)Math.Max(irCount, 1)) + 2;
        int n = 1 << (int)ldn;
        int hop = n - irCount + 1;
        double* h = (double*)newArray((uint)(n * sizeof(double)));
        double* block = (double*)newArray((uint)(n * sizeof(double)));
        try
        {
            for (int i = 0; i < n; i++)
                h[i] = i < irCount ? ir[i] : 0d;
            fht_real_complex_fft(h, ldn);
            for (int start = 0; start < outCount && !abort(); start += hop)
            {
                // The block holds input[start - irCount + 1 ...]; its first irCount - 1 outputs wrap and are dropped.
                for (int i = 0; i < n; i++)
                {
                    long index = (long)start - irCount + 1 + i;
                    block[i] = index >= 0 && index < inCount ? input[index] : 0d;
                }
                fht_real_complex_fft(block, ldn);
                block[0] *= h[0];
                block[n / 2] *= h[n / 2];
                for (int k = 1, k2 = n - 1; k < k2; k++, k2--)
                {
                    double re = block[k] * h[k] - block[k2] * h[k2];
                    double im = block[k] * h[k2] + block[k2] * h[k];
                    block[k] = re;
                    block[k2] = im;
                }
                fht_complex_real_fft(block, ldn);
                for (int i = 0; i < hop && start + i < outCount; i++)
                    output[start + i] = block[irCount - 1 + i] / n;
                progress((float)Math.Min(1d, (double)(start + hop) / outCount));
            }
        }
        finally
        {
            deleteArray(h);
            deleteArray(block);
        }
    }

    #endregion

    #region Results as new wave files

    /// <summary>A zeroed header with the file name at its start, where AudioFile keeps it.</summary>
    private static WaveFileDef* NewWave(string fileName)
    {
        var wave = (WaveFileDef*)@new((uint)sizeof(WaveFileDef));
        for (int i = 0; i < sizeof(WaveFileDef); i++)
            ((byte*)wave)[i] = 0;
        SetWaveName(wave, fileName);
        return wave;
    }

    private static void SetWaveName(WaveFileDef* wave, string fileName)
    {
        IntPtr text = Marshal.StringToCoTaskMemAnsi(fileName);
        strncpy_s((sbyte*)wave, 260u, (sbyte*)text, uint.MaxValue);
        Marshal.FreeCoTaskMem(text);
    }

    /// <summary>Reads a wave file into a new header; null when it cannot be read.</summary>
    private static WaveFileDef* OpenWaveFile(string fileName, out short result)
    {
        WaveFileDef* wave = NewWave(fileName);
        result = OpenWave(wave);
        if (result == 0)
            return wave;
        FreeWave(wave);
        return null;
    }

    /// <summary>A copy of the header (its metadata) under another name, with channels zeroed buffers of count samples.</summary>
    private static WaveFileDef* CopyWave(WaveFileDef* wave, string fileName, int channels, int count)
    {
        var copy = (WaveFileDef*)@new((uint)sizeof(WaveFileDef));
        Buffer.MemoryCopy(wave, copy, sizeof(WaveFileDef), sizeof(WaveFileDef));
        SetWaveName(copy, fileName);
        copy->NumChannels = (short)channels;
        copy->FrameCount = count;
        for (int c = 0; c < 2; c++)
        {
            double* data = null;
            if (c < channels)
            {
                data = (double*)newArray((uint)(Math.Max(count, 1) * sizeof(double)));
                for (int i = 0; i < count; i++)
                    data[i] = 0d;
            }
            ((double**)((byte*)copy + ChannelBuffersOffset))[c] = data;
        }
        return copy;
    }

    private static void FreeWave(WaveFileDef* wave)
    {
        for (int c = 0; c < 2; c++)
            SetChannelData(wave, c, null);
        delete(wave);
    }

    /// <summary>
    /// Saves a result under its own name, in its wave's format or as float samples (transforms,
    /// whose values are not bounded by full scale), then frees it.
    /// </summary>
    private static short SaveResult(WaveFileDef* result, bool asFloat = false)
    {
        short rc = asFloat ? SaveWaveAs(result, (sbyte*)result, (short)AudioFile.FormatType.FORMAT_F32) : SaveWave(result, (sbyte*)result);
        FreeWave(result);
        return rc;
    }

    /// <summary>Writes the selection as a wave file (the clip that a paste inserts).</summary>
    internal static short EditCopy(WaveFileDef* wave, int startSample, int sampleCount, string fileName)
    {
        CheckRange(wave, startSample, sampleCount);
        WaveFileDef* clip = CopyWave(wave, fileName, wave->NumChannels, sampleCount);
        for (int c = 0; c < wave->NumChannels; c++)
            Buffer.MemoryCopy(ChannelData(wave, c) + startSample, ChannelData(clip, c), (long)sampleCount * sizeof(double), (long)sampleCount * sizeof(double));
        return SaveResult(clip);
    }

    /// <summary>Inserts a wave file's samples before startSample (a mono file feeds both channels).</summary>
    internal static short EditInsertFile(WaveFileDef* wave, int startSample, string fileName)
    {
        CheckRange(wave, startSample, 0);
        WaveFileDef* insert = OpenWaveFile(fileName, out short rc);
        if (insert == null)
            return rc;
        int length = insert->FrameCount, count = wave->FrameCount + length;
        for (int c = 0; c < wave->NumChannels; c++)
        {
            double* old = ChannelData(wave, c);
            double* data = (double*)newArray((uint)(Math.Max(count, 1) * sizeof(double)));
            Buffer.MemoryCopy(old, data, (long)count * sizeof(double), (long)startSample * sizeof(double));
            Buffer.MemoryCopy(ChannelData(insert, c % insert->NumChannels), data + startSample, (long)length * sizeof(double), (long)length * sizeof(double));
            Buffer.MemoryCopy(old + startSample, data + startSample + length, (long)(count - startSample - length) * sizeof(double), (long)(count - startSample - length) * sizeof(double));
            SetChannelData(wave, c, data);
        }
        wave->FrameCount = count;
        FreeWave(insert);
        return 0;
    }

    /// <summary>One channel of the wave as a mono wave file.</summary>
    internal static short ExtractChannel(WaveFileDef* wave, short channel, string newName)
    {
        WaveFileDef* result = CopyWave(wave, newName, 1, wave->FrameCount);
        Buffer.MemoryCopy(ChannelData(wave, channel), ChannelData(result, 0), (long)wave->FrameCount * sizeof(double), (long)wave->FrameCount * sizeof(double));
        return SaveResult(result);
    }

    /// <summary>
    /// A stereo wave file of two mono waves: the first as channel 0, the second as channel 1, over
    /// the first one's length.
    /// </summary>
    private static short JoinChannels(WaveFileDef* first, WaveFileDef* second, string newName)
    {
        int count = first->FrameCount;
        WaveFileDef* result = CopyWave(first, newName, 2, count);
        Buffer.MemoryCopy(ChannelData(first, 0), ChannelData(result, 0), (long)count * sizeof(double), (long)count * sizeof(double));
        int length = Math.Min(count, second->FrameCount);
        Buffer.MemoryCopy(ChannelData(second, 0), ChannelData(result, 1), (long)count * sizeof(double), (long)length * sizeof(double));
        return SaveResult(result);
    }

    /// <summary>The wave (channel 0) joined with a mono wave file as channel 1.</summary>
    internal static short MergeChannel(WaveFileDef* wave, string fileName, string newName)
    {
        WaveFileDef* other = OpenWaveFile(fileName, out short rc);
        if (other == null)
            return rc;
        rc = JoinChannels(wave, other, newName);
        FreeWave(other);
        return rc;
    }

    /// <summary>A test and a reference recording joined as one stereo wave file (test in channel 0).</summary>
    internal static short CombineFiles(string newName, string testName, string referenceName)
    {
        WaveFileDef* test = OpenWaveFile(testName, out short rc);
        if (test == null)
            return rc;
        WaveFileDef* reference = OpenWaveFile(referenceName, out rc);
        if (reference != null)
        {
            rc = JoinChannels(test, reference, newName);
            FreeWave(reference);
        }
        FreeWave(test);
        return rc;
    }

    /// <summary>Adds the wave file mixName into the wave file fileName and saves the sum there.</summary>
    internal static short Mix(string mixName, string fileName)
    {
        WaveFileDef* wave = OpenWaveFile(fileName, out short rc);
        if (wave == null)
            return rc;
        WaveFileDef* mix = OpenWaveFile(mixName, out rc);
        if (mix != null)
        {
            Add(wave, mix);
            FreeWave(mix);
            rc = SaveWave(wave, (sbyte*)wave);
        }
        FreeWave(wave);
        return rc;
    }

    /// <summary>
    /// Runs a transform over every channel in a power-of-two buffer of at least minLength
    /// (zero-padded) and saves the first count values of each as a new wave file.
    /// </summary>
    private static short TransformWave(WaveFileDef* wave, string newName, int minLength, int count, Action<IntPtr, uint> transform)
    {
        uint ldn = (uint)FloorLog2((uint)Math.Max(minLength, 1));
        if ((1 << (int)ldn) < minLength)
            ldn++;
        int n = 1 << (int)ldn;
        WaveFileDef* result = CopyWave(wave, newName, wave->NumChannels, count);
        double* f = (double*)newArray((uint)(n * sizeof(double)));
        for (int c = 0; c < wave->NumChannels; c++)
        {
            double* data = ChannelData(wave, c);
            for (int i = 0; i < n; i++)
                f[i] = i < wave->FrameCount ? data[i] : 0d;
            transform((IntPtr)f, ldn);
            Buffer.MemoryCopy(f, ChannelData(result, c), (long)count * sizeof(double), (long)Math.Min(count, n) * sizeof(double));
        }
        deleteArray(f);
        return SaveResult(result, true);
    }

    private static int PowerOfTwo(int count) => 1 << (FloorLog2((uint)Math.Max(count - 1, 1)) + (count > 1 ? 1 : 0));

    /// <summary>
    /// Band-pass as a new wave: the bins outside loFreq..hiFreq are cleared in a zero-padded
    /// spectrum of at least twice the length, so nothing wraps around into the result.
    /// </summary>
    internal static short FFTFilter(WaveFileDef* wave, string newName, float loFreq, float hiFreq)
    {
        int rate = wave->SampleRate;
        return TransformWave(wave, newName, 2 * wave->FrameCount, wave->FrameCount, (f, ldn) =>
        {
            double* p = (double*)f;
            int n = 1 << (int)ldn;
            fht_real_complex_fft(p, ldn);
            for (int k = 0; k <= n / 2; k++)
            {
                double frequency = (double)k * rate / n;
                if (frequency < loFreq || frequency > hiFreq)
                {
                    p[k] = 0d;
                    if (k > 0 && k < n / 2)
                        p[n - k] = 0d;
                }
            }
            fht_complex_real_fft(p, ldn);
            for (int i = 0; i < n; i++)
                p[i] /= n;
        });
    }

    /// <summary>
    /// White noise with a level in dB for each octave band (levels indexed by FilterId, as
    /// ApplySpectrumShape takes them), saved as a mono wave file of sampleCount samples.
    /// </summary>
    internal static short GenerateNoise(string fileName, float* levels, int sampleCount, int sampleRate)
    {
        var noise = new Sequence(FormatType.FORMAT_F64, 1, PowerOfTwo(sampleCount), sampleRate);
        short rc = Impuls.GenerateMersenneNoise(noise);
        if (rc == 0)
            rc = ApplySpectrumShape(noise, levels);
        if (rc == 0)
        {
            WaveFileDef* wave = NewWave(fileName);
            wave->NumChannels = 1;
            wave->SampleRate = sampleRate;
            wave->FrameCount = sampleCount;
            double* data = (double*)newArray((uint)(Math.Max(sampleCount, 1) * sizeof(double)));
            Buffer.MemoryCopy(noise.dData, data, (long)sampleCount * sizeof(double), (long)sampleCount * sizeof(double));
            SetChannelData(wave, 0, data);
            rc = SaveResult(wave, true);
        }
        noise.Dispose();
        return rc;
    }

    /// <summary>
    /// The inverse filter as a new wave: 1 / H of the wave's spectrum (bins where H is zero stay
    /// zero), over the power-of-two length that holds the wave.
    /// </summary>
    internal static short CreateInversFilter(WaveFileDef* wave, string newName)
    {
        return TransformWave(wave, newName, wave->FrameCount, PowerOfTwo(wave->FrameCount), (f, ldn) =>
        {
            double* p = (double*)f;
            int n = 1 << (int)ldn;
            fht_real_complex_fft(p, ldn);
            p[0] = p[0] != 0d ? 1d / p[0] : 0d;
            if (n > 1)
                p[n / 2] = p[n / 2] != 0d ? 1d / p[n / 2] : 0d;
            // 1 / (a + jb) = (a - jb) / (a^2 + b^2); f[n - k] holds minus the imaginary part.
            for (int k = 1, k2 = n - 1; k < k2; k++, k2--)
            {
                double power = p[k] * p[k] + p[k2] * p[k2];
                p[k] = power != 0d ? p[k] / power : 0d;
                p[k2] = power != 0d ? -p[k2] / power : 0d;
            }
            fht_complex_real_fft(p, ldn);
            for (int i = 0; i < n; i++)
                p[i] /= n;
        });
    }

    /// <summary>
    /// The wave modulated by a wave file as a new wave: amplitude modulation multiplies each sample
    /// by the modulator's, intensity modulation by its square root (the modulator taken as
    /// intensity, negative values as zero). A short or mono modulator repeats.
    /// </summary>
    private static short ModulateWave(WaveFileDef* wave, string modName, string newName, bool intensity)
    {
        WaveFileDef* modulator = OpenWaveFile(modName, out short rc);
        if (modulator == null)
            return rc;
        int count = wave->FrameCount;
        WaveFileDef* result = CopyWave(wave, newName, wave->NumChannels, count);
        for (int c = 0; c < wave->NumChannels; c++)
        {
            double* data = ChannelData(wave, c), target = ChannelData(result, c);
            double* mod = ChannelData(modulator, c % modulator->NumChannels);
            for (int i = 0; i < count; i++)
            {
                double m = mod[i % modulator->FrameCount];
                target[i] = data[i] * (intensity ? Math.Sqrt(Math.Max(m, 0d)) : m);
            }
        }
        FreeWave(modulator);
        return SaveResult(result);
    }

    internal static short ModulateWaveA(WaveFileDef* wave, string modName, string newName) => ModulateWave(wave, modName, newName, false);

    internal static short ModulateWaveI(WaveFileDef* wave, string modName, string newName) => ModulateWave(wave, modName, newName, true);

    #endregion
}
