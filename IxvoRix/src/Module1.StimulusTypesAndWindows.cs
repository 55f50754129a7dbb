/*
 * Gives access to fields of a native CoreRender block at fixed byte offsets, classifies
 * AudioFile.StimulusType values (some together with a source filter), and shapes double sample
 * buffers in place. The window routines share one numeric code, which WindowSamples maps to a
 * full, rising-half or falling-half window. EditWindow and ApplyRiseWindow dispatch through that
 * code, while ApplyTimeWindow calls the Blackman-Harris halves directly. ApplySpectrumShape scales
 * octave bands of a Sequence between a forward and an inverse transform. SaveWithLevel and
 * MatchShapeToLevels reload a saved file and measure its per-band SPL, either to set a level
 * calibration or to adjust a per-band dB shape.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Xml;
using IxvoRix;

internal partial class Module1
{
    /// <summary>
    /// Returns the name cached in the adt field at offset 8, filling it on first use: when the
    /// cache is empty and the device id at offset 16 is nonzero, the friendly name for that id is
    /// stored and then read back. With id 0 the cached value is returned as it is, whether empty or
    /// null.
    /// </summary>
    internal static unsafe string GetDeviceName(CoreRender* render)
    {
        var deviceName = (adt*)((byte*)render + 8);
        if (string.IsNullOrEmpty(cgs(deviceName)))
        {
            // The id is stored as a signed int and reinterpreted as unsigned, so a negative stored
            // value becomes a large id rather than zero.
            var deviceId = (uint)*(int*)((byte*)render + 16);
            if (deviceId != 0)
            {
                cgt(deviceName, CoreSupport.GetFriendlyName(deviceId));
            }
        }

        return cgs(deviceName);
    }

    /// <summary>
    /// Unlike GetDeviceName, nothing is cached here: each call looks up the adapter from the raw
    /// int at offset 16, and a zero id is not checked.
    /// </summary>
    internal static unsafe string GetAdapterName(CoreRender* render)
    {
        return CoreSupport.AudioAdapterNameFromEndpoint(*(int*)((byte*)render + 16));
    }

    /// <summary>
    /// Stores size multiplied by 10000 at offset 136, so 20 becomes 200000; sizes above
    /// int.MaxValue / 10000 wrap in an unchecked context.
    /// </summary>
    internal static unsafe void SetBufferSize(CoreRender* render, int size)
    {
        *(int*)((byte*)render + 136) = size * 10000;
    }

    internal static unsafe short GetBitsPerSample(CoreRender* render)
    {
        return *(short*)((byte*)render + 112);
    }

    /// <summary>
    /// Asks CoreSupport for the format only when the id at offset 16 is nonzero; otherwise the
    /// caller's default is returned unchanged.
    /// </summary>
    internal static unsafe AudioFile.FormatType GetDeviceFormat(CoreRender* render, AudioFile.FormatType defaultFormat)
    {
        var deviceId = (uint)*(int*)((byte*)render + 16);
        if (deviceId != 0)
        {
            return CoreSupport.GetDeviceFormat(deviceId, defaultFormat);
        }

        return defaultFormat;
    }

    /// <summary>
    /// Restores the saved process priority class before tearing down and disposing the playback
    /// sequence, then clears the flag at offset 128.
    /// </summary>
    internal static unsafe void ReleasePlayback(CoreRender* render)
    {
        // The saved priority class is kept as an int at offset 72 and is restored before the
        // render thread is stopped.
        Process.GetCurrentProcess().PriorityClass = (ProcessPriorityClass)(*(int*)((byte*)render + 72));
        StopRenderThread(render);
        var sequenceField = (adq*)((byte*)render + 56);
        var sequence = cgg(sequenceField);
        if (sequence != null)
        {
            ((IDisposable)sequence).Dispose();
            // Clearing the field after disposal means a repeated call finds null and does not
            // dispose the same sequence twice.
            cgh(sequenceField, null);
        }

        *((byte*)render + 128) = 0;
    }

    /// <summary>
    /// This is a plain read of the int at offset 160; no synchronization is done here.
    /// </summary>
    internal static unsafe int GetState(CoreRender* render)
    {
        return *(int*)((byte*)render + 160);
    }

    /// <summary>
    /// Serves as a thread entry: the context pointer must be the CoreRender block, and
    /// RenderThread's int result is reinterpreted as the uint exit code.
    /// </summary>
    internal static unsafe uint ProcessThreadProc(void* context)
    {
        return (uint)RenderThread((CoreRender*)context);
    }

    /// <summary>
    /// Fills an interleaved buffer of frameCount frames times channels values, one gain per frame.
    /// While a ramp sequence is present at offset 64 and the flag at offset 176 is set, each frame
    /// gets start + (target - start) * ramp, with start read from offset 184 and the ramp sample
    /// read from channel 0 at the running index at offset 200. Otherwise every value is target.
    /// </summary>
    internal static unsafe void FillVolumes(CoreRender* render, float* volumes, float target, int frameCount, int channels)
    {
        var rampField = (adq*)((byte*)render + 64);
        var rampActive = (byte*)render + 176;
        var rampIndex = (int*)((byte*)render + 200);
        if (cgg(rampField) != null && *rampActive != 0)
        {
            if (0 < frameCount)
            {
                var startVolume = (float*)((byte*)render + 184);
                var frame = volumes;
                var remainingFrames = frameCount;
                do
                {
                    // Example: start 0.2, target 1.0 and ramp value 0.25 give 0.2 + 0.8 * 0.25 =
                    // 0.4.
                    double rampValue = (float)cgf(rampField).GetValue(0, *rampIndex);
                    var previous = *startVolume;
                    var volume = (float)(((double)target - previous) * rampValue + previous);
                    // When the ramp ends partway through a call the flag is already clear, so the
                    // remaining frames of that call get target exactly.
                    if (*rampActive == 0)
                        volume = target;
                    if (0 < channels)
                    {
                        var channelVolume = frame;
                        var remainingChannels = channels;
                        do
                        {
                            *channelVolume = volume;
                            channelVolume++;
                            remainingChannels = remainingChannels - 1;
                        } while ((uint)remainingChannels > 0U);
                    }

                    *rampIndex = *rampIndex + 1;
                    // The index lives in the render block across calls, so a ramp can span several
                    // buffers; reaching the ramp's FrameCount clears the active flag.
                    if (*rampIndex >= cgf(rampField).FrameCount)
                        *rampActive = 0;
                    // Frames are interleaved, so the next frame starts channels values later.
                    frame += channels;
                    remainingFrames = remainingFrames - 1;
                } while ((uint)remainingFrames > 0U);
            }
        }
        else if (0 < frameCount)
        {
            // With no active ramp, every channel of every frame is set to target.
            var frame = volumes;
            var remainingFrames = frameCount;
            do
            {
                if (0 < channels)
                {
                    var channelVolume = frame;
                    var remainingChannels = channels;
                    do
                    {
                        *channelVolume = target;
                        channelVolume++;
                        remainingChannels = remainingChannels - 1;
                    } while ((uint)remainingChannels > 0U);
                }

                frame += channels;
                remainingFrames = remainingFrames - 1;
            } while ((uint)remainingFrames > 0U);
        }
    }

    /// <summary>
    /// Returns the constant 0 whatever filter is passed.
    /// </summary>
    internal static unsafe uint GetLowPassLatency(LowPass* filter)
    {
        return 0U;
    }

    /// <summary>
    /// Only the eleven STIM_EXT_ values listed return true; every other value returns false.
    /// </summary>
    internal static bool IsExternalStimulus(AudioFile.StimulusType Stimulus)
    {
        var result = 0;
        switch (Stimulus)
        {
            case AudioFile.StimulusType.STIM_EXT_MLS:
            case AudioFile.StimulusType.STIM_EXT_PMLS:
            case AudioFile.StimulusType.STIM_EXT_BLPINK:
            case AudioFile.StimulusType.STIM_EXT_LSWEEP:
            case AudioFile.StimulusType.STIM_EXT_ESWEEP:
            case AudioFile.StimulusType.STIM_EXT_ESWP_AUDIO:
            case AudioFile.StimulusType.STIM_EXT_ESWP_RA:
            case AudioFile.StimulusType.STIM_EXT_ESWP_SCALE:
            case AudioFile.StimulusType.STIM_EXT_IMPULS:
            case AudioFile.StimulusType.STIM_EXT_USER:
            case AudioFile.StimulusType.STIM_EXT_ECHO:
                result = 1;
                break;
        }

        return (byte)result != 0;
    }

    /// <summary>
    /// Linear sweeps, MLS and impulses, internal or external, count as white only with the
    /// zero-valued filter. Any other stimulus counts only when both it and the filter are their
    /// enums' zero values.
    /// </summary>
    internal static bool IsWhiteStimulus(AudioFile.StimulusType Stimulus, AudioFile.SourceFilterType Filter)
    {
        var flag = false;
        switch (Stimulus)
        {
            case AudioFile.StimulusType.STIM_INT_LSWEEP:
            case AudioFile.StimulusType.STIM_EXT_LSWEEP:
            case AudioFile.StimulusType.STIM_INT_MLS:
            case AudioFile.StimulusType.STIM_EXT_MLS:
            case AudioFile.StimulusType.STIM_INT_IMPULS:
            case AudioFile.StimulusType.STIM_EXT_IMPULS:
                if (Filter == default(AudioFile.SourceFilterType))
                {
                    flag = true;
                }

                break;
            default:
                if (Stimulus == default(AudioFile.StimulusType) && Filter == default(AudioFile.SourceFilterType))
                {
                    flag = true;
                }

                break;
        }

        return flag;
    }

    /// <summary>
    /// Exponential-sweep variants, PMLS and band-limited pink are pink whatever the filter. Linear
    /// sweeps, MLS, the internal impulse and internal noise count as pink only with FILT_PINK, and
    /// any other value gives false.
    /// </summary>
    internal static bool IsPinkStimulus(AudioFile.StimulusType Stimulus, AudioFile.SourceFilterType Filter)
    {
        var flag = false;
        switch (Stimulus)
        {
            case AudioFile.StimulusType.STIM_INT_ESWEEP:
            case AudioFile.StimulusType.STIM_EXT_ESWEEP:
            case AudioFile.StimulusType.STIM_INT_ESWP_AUDIO:
            case AudioFile.StimulusType.STIM_EXT_ESWP_AUDIO:
            case AudioFile.StimulusType.STIM_INT_ESWP_RA:
            case AudioFile.StimulusType.STIM_EXT_ESWP_RA:
            case AudioFile.StimulusType.STIM_INT_ESWP_SCALE:
            case AudioFile.StimulusType.STIM_EXT_ESWP_SCALE:
            case AudioFile.StimulusType.STIM_INT_PMLS:
            case AudioFile.StimulusType.STIM_EXT_PMLS:
            case AudioFile.StimulusType.STIM_INT_BLPINK:
            case AudioFile.StimulusType.STIM_EXT_BLPINK:
                flag = true;
                break;
            case AudioFile.StimulusType.STIM_INT_LSWEEP:
            case AudioFile.StimulusType.STIM_EXT_LSWEEP:
            case AudioFile.StimulusType.STIM_INT_MLS:
            case AudioFile.StimulusType.STIM_EXT_MLS:
            case AudioFile.StimulusType.STIM_INT_IMPULS:
            case AudioFile.StimulusType.STIM_INT_NOISE:
                if (Filter == AudioFile.SourceFilterType.FILT_PINK)
                {
                    flag = true;
                }

                break;
        }

        return flag;
    }

    internal static bool IsImpulseStimulus(AudioFile.StimulusType Stimulus)
    {
        return Stimulus == AudioFile.StimulusType.STIM_INT_IMPULS || Stimulus == AudioFile.StimulusType.STIM_EXT_IMPULS;
    }

    internal static bool IsNoStimulus(AudioFile.StimulusType Stimulus)
    {
        return (byte)(Stimulus == AudioFile.StimulusType.STIM_NONE ? 1 : 0) != 0;
    }

    internal static bool IsEchoStimulus(AudioFile.StimulusType Stimulus)
    {
        return Stimulus == AudioFile.StimulusType.STIM_INT_ECHO || Stimulus == AudioFile.StimulusType.STIM_EXT_ECHO;
    }

    internal static bool IsUserStimulus(AudioFile.StimulusType Stimulus)
    {
        return Stimulus == AudioFile.StimulusType.STIM_INT_USER || Stimulus == AudioFile.StimulusType.STIM_EXT_USER;
    }

    /// <summary>
    /// A stimulus is supported when it is white or pink for the given filter, is an impulse or echo
    /// of either kind, or is STIM_NONE.
    /// </summary>
    internal static bool IsSupportedStimulus(AudioFile.StimulusType Stimulus, AudioFile.SourceFilterType Filter)
    {
        var result = 0;
        if (IsWhiteStimulus(Stimulus, Filter) ||
            IsPinkStimulus(Stimulus, Filter) ||
            Stimulus == AudioFile.StimulusType.STIM_INT_IMPULS ||
            Stimulus == AudioFile.StimulusType.STIM_EXT_IMPULS ||
            Stimulus == AudioFile.StimulusType.STIM_INT_ECHO ||
            Stimulus == AudioFile.StimulusType.STIM_EXT_ECHO ||
            IsNoStimulus(Stimulus))
        {
            result = 1;
        }

        return (byte)result != 0;
    }

    /// <summary>
    /// Thin wrapper over the C runtime _time64, which returns the current time and also stores it
    /// through _Time when that pointer is non-null.
    /// </summary>
    internal static unsafe long GetTime64(long* _Time)
    {
        return _time64(_Time);
    }

    internal static unsafe uint GetHighPassLatency(HighPass* filter)
    {
        return 0U;
    }

    /// <summary>
    /// Returns the constant 100 whatever filter is passed.
    /// </summary>
    internal static unsafe uint GetPinkFilterLatency(BLPinkFilter* filter)
    {
        return 100U;
    }

    /// <summary>
    /// True for the four exponential-sweep kinds in both internal and external form; linear sweeps
    /// are not counted.
    /// </summary>
    internal static bool IsSweepStimulus(AudioFile.StimulusType Stimulus)
    {
        var result = 0;
        switch (Stimulus)
        {
            case AudioFile.StimulusType.STIM_INT_ESWEEP:
            case AudioFile.StimulusType.STIM_EXT_ESWEEP:
            case AudioFile.StimulusType.STIM_INT_ESWP_AUDIO:
            case AudioFile.StimulusType.STIM_EXT_ESWP_AUDIO:
            case AudioFile.StimulusType.STIM_INT_ESWP_RA:
            case AudioFile.StimulusType.STIM_EXT_ESWP_RA:
            case AudioFile.StimulusType.STIM_INT_ESWP_SCALE:
            case AudioFile.StimulusType.STIM_EXT_ESWP_SCALE:
                result = 1;
                break;
        }

        return (byte)result != 0;
    }

    /// <summary>
    /// Clamps into 0..1, so 1.3 gives 1 and -0.2 gives 0; NaN fails both comparisons and comes back
    /// as NaN.
    /// </summary>
    internal static float ClampUnit(double value)
    {
        return (float)(value > 1.0 ? 1.0 : (value < 0.0 ? 0.0 : value));
    }

    /// <summary>
    /// Returns the Win32 DeleteFileA result unchanged, where nonzero means the file was deleted.
    /// </summary>
    internal static unsafe int DeleteFile(sbyte* lpFileName)
    {
        return DeleteFileA(lpFileName);
    }

    /// <summary>
    /// Applies window code WindowType, using the codes of WindowSamples, to Count samples from
    /// StartSample in every channel. The sample count is the int at offset 276 and the channel
    /// count is the ushort at offset 282. With 1000 samples, StartSample 900 and Count 100 pass,
    /// Count 101 throws for Count, and StartSample 1000 throws for StartSample.
    /// </summary>
    internal static unsafe short EditWindow(WaveFileDef* Wave, uint StartSample, uint Count, short WindowType)
    {
        var sampleCount = (uint)*(int*)((byte*)Wave + 276);
        if (StartSample < sampleCount)
        {
            if (StartSample + Count <= sampleCount)
            {
                short channel = 0;
                var channelCount = (ushort*)((byte*)Wave + 282);
                if (0U < *channelCount)
                {
                    // Samples are doubles, so the byte offset into each channel is StartSample *
                    // 8.
                    var offset = (int)StartSample * 8;
                    do
                    {
                        // Channel buffer addresses are pointer-sized, one slot per channel.
                        var channelData = (byte*)((void**)((byte*)Wave + 260))[channel];
                        WindowSamples((double*)(channelData + offset), Count, WindowType);
                        channel++;
                    } while (channel < *channelCount);
                }

                // Also returns 0 when the channel count is zero and nothing was windowed.
                return 0;
            }

            throw new ArgumentOutOfRangeException("Count");
        }

        throw new ArgumentOutOfRangeException("StartSample");
    }

    /// <summary>
    /// Shapes seq.dData in place: forward transform, band-limit, scale each octave band by a dB
    /// gain from shape, inverse transform, then normalize. shape is indexed by the FilterId value
    /// itself, so it must have entries up to Octave16k. Always returns 0.
    /// </summary>
    internal static unsafe short ApplySpectrumShape(Sequence seq, float* shape)
    {
        var frameCount = seq.FrameCount;
        // The transform order passed is FloorLog2 of the frame count.
        fht_real_complex_fft(seq.dData, (uint)FloorLog2((uint)frameCount));
        double lowFrequency = BandLowFrequency(FilterId.MinOctave);
        double highFrequency = BandHighFrequency(FilterId.Octave16k);
        var bin = 1;
        double length = frameCount;
        // Bin k stands for k * SampleRate / length Hz; for example, length 65536 at 48000 Hz gives
        // about 0.73 Hz per bin.
        var lowLimit = length * lowFrequency;
        // Clears bins below the lowest band edge. Bin k and its partner frameCount - k are always
        // handled together, and nothing is cleared when the edge falls at or below bin 1.
        if (1.0 < lowLimit / seq.SampleRate)
        {
            var mirror = frameCount - 1;
            do
            {
                seq.dData[bin] = 0.0;
                seq.dData[mirror] = 0.0;
                bin++;
                mirror--;
            } while (bin < lowLimit / seq.SampleRate);
        }

        // Clears bins from the rounded upper edge of the 16k band up to half; for example,
        // frameCount 8 and highBin 3 clear bins 3 and 5.
        var highBin = RoundToInt(length * highFrequency / seq.SampleRate);
        var half = frameCount / 2;
        if (highBin < half)
        {
            var upper = highBin;
            var mirror = frameCount - highBin;
            do
            {
                seq.dData[upper] = 0.0;
                seq.dData[mirror] = 0.0;
                upper++;
                mirror--;
            } while (upper < half);
        }

        *seq.dData = 0.0;
        // The bins at index 0 and at index half are zeroed outright.
        seq.dData[half] = 0.0;
        var filterId = FilterId.MinOctave;
        do
        {
            // Converts dB to a linear gain: 6 dB gives 10^0.3 ≈ 1.995 and -6 dB gives about 0.501.
            var gain = Math.Pow(10.0, shape[(int)filterId] / 20.0);
            lowFrequency = BandLowFrequency(filterId);
            highFrequency = BandHighFrequency(filterId);
            var bandLow = length * lowFrequency;
            int firstBin;
            // Band edges are rounded to bins and clamped to half, so a band beyond half scales
            // nothing. Each band covers the half-open range firstBin..lastBin-1.
            if (half < RoundToInt(bandLow / seq.SampleRate))
            {
                firstBin = half;
            }
            else
            {
                firstBin = RoundToInt(bandLow / seq.SampleRate);
            }

            var bandHigh = length * highFrequency;
            int lastBin;
            if (half < RoundToInt(bandHigh / seq.SampleRate))
            {
                lastBin = half;
            }
            else
            {
                lastBin = RoundToInt(bandHigh / seq.SampleRate);
            }

            var current = firstBin;
            var mirror = frameCount - firstBin;
            if (firstBin < lastBin)
            {
                do
                {
                    seq.dData[current] *= gain;
                    seq.dData[mirror] *= gain;
                    current++;
                    mirror--;
                } while (current < lastBin);
            }

            filterId++;
        } while (filterId <= FilterId.Octave16k);

        // After the inverse transform, every value is multiplied by 1/length, walking from the
        // last index down to 0.
        fht_complex_real_fft(seq.dData, (uint)FloorLog2((uint)frameCount));
        var scale = 1.0 / length;
        var index = frameCount;
        var data = seq.dData;
        if (frameCount != 0)
        {
            do
            {
                index--;
                data[index] = scale * data[index];
            } while (index != 0);
        }

        return 0;
    }

    /// <summary>
    /// Saves seq to tempName, and only when that returns 0 reopens the file to calibrate channel 0.
    /// A nonzero code is returned at once and the file stays as saved.
    /// </summary>
    internal static unsafe short SaveWithLevel(Sequence seq, sbyte* tempName, float level)
    {
        var specifiedFormat = seq.Save(tempName);
        if (specifiedFormat == 0)
        {
            var audioFile = new AudioFile();
            audioFile.Load(new string(tempName));
            // The gain is reset to 0 before measuring, so the SPL reflects the raw data and not an
            // earlier calibration.
            audioFile.set_GainLvlCal(0, 0.0f);
            audioFile.CalType = AudioFile.CalibrationType.CAL_SPL;
            double splValue = Iso3382.CalcSPL(audioFile, 0, FilterId.Octave1k);
            // Example: level 94 and a measured 80.5 give a channel-0 gain of 13.5, so the 1k
            // octave then reads at the requested level.
            audioFile.set_GainLvlCal(0, (float)(level - splValue));
            // The sample rate written to the file is taken from seq.
            audioFile.SampleRate = seq.SampleRate;
            specifiedFormat = audioFile.Save();
            if (audioFile != null)
            {
                ((IDisposable)audioFile).Dispose();
            }
        }

        return specifiedFormat;
    }

    /// <summary>
    /// Measures the channel-0 SPL of each octave band from MinOctave to Octave16k in the file at
    /// tempName, and adds level minus measured to the matching shape entry. shape and levels are
    /// read from element 1 onward, one element per band. maxDif is only raised here, never reset,
    /// so the caller sets its starting value. Returns Load's result.
    /// </summary>
    internal static unsafe short MatchShapeToLevels(sbyte* tempName, float* shape, float* levels, float* maxDif)
    {
        var audioFile = new AudioFile();
        var specifiedFormat = audioFile.Load(new string(tempName));
        var filterId = FilterId.MinOctave;
        var shapeValue = shape + 1;
        var levelValue = levels + 1;
        do
        {
            var splValue = Iso3382.CalcSPL(audioFile, 0, filterId);
            var difference = (float)((double)*levelValue - (double)splValue);
            var absDifference = Math.Abs((double)difference);
            var currentMax = *maxDif;
            // Example: target 70 and measured 67.5 give a difference of 2.5; the shape entry rises
            // by 2.5, and maxDif becomes 2.5 if it was smaller.
            var newMax = absDifference > currentMax ? absDifference : currentMax;

            *maxDif = (float)newMax;
            *shapeValue = (float)((double)(*shapeValue) + difference);
            filterId++;
            shapeValue++;
            levelValue++;
        } while (filterId <= FilterId.Octave16k);

        if (audioFile != null) ((IDisposable)audioFile).Dispose();
        return specifiedFormat;
    }

    /// <summary>
    /// Overwrites pData in place with a running mean square from a one-pole smoother with time
    /// constant τ = Fs * RmsTime samples and decay τ/(τ+1). For example, Fs 48000 and RmsTime 0.001
    /// give τ 48, decay ≈ 0.9796 and weight ≈ 0.0204.
    /// </summary>
    internal static unsafe short ComputeRunningMeanSquare(double* pData, int SampleCount, int Fs, double RmsTime)
    {
        var timeConstant = Fs * RmsTime;
        var decay = timeConstant / (timeConstant + 1.0);
        // The warm-up length is round(max(τ, 1)), capped at SampleCount.
        var window = timeConstant > 1.0 ? timeConstant : 1.0;
        var windowLength = RoundToInt(Math.Abs(window));
        int warmupLength;
        if (windowLength <= SampleCount)
        {
            warmupLength = windowLength;
        }
        else
        {
            warmupLength = SampleCount;
        }

        double power = 0;
        // The smoother is first run over the buffer's last warmupLength samples without writing.
        // Output at index 0 therefore continues from the tail, as if the signal repeated, instead
        // of starting from zero power.
        var warmupIndex = SampleCount - warmupLength;
        if (warmupIndex < SampleCount)
        {
            var weight = 1.0 - decay;
            do
            {
                var sample = pData[warmupIndex];
                power = weight * sample * sample + power * decay;
                warmupIndex++;
            } while (warmupIndex < SampleCount);
        }

        var index = 0;
        if (0 < SampleCount)
        {
            var weight = 1.0 - decay;
            do
            {
                var sample = pData[index];
                power = weight * sample * sample + power * decay;
                pData[index] = power;
                index++;
            } while (index < SampleCount);
        }

        // Always returns 0; a SampleCount of 0 leaves the buffer untouched.
        return 0;
    }

    /// <summary>
    /// Rises over the first riseLength samples, then applies the matching fall half to the rest:
    /// types 1, 4, 7 and 10 pair with fall codes 3, 6, 9 and 12. riseLength is Tr divided by a
    /// per-type constant and rounded, so Tr 48.2 with type 1 gives 100 samples.
    /// </summary>
    internal static unsafe void ApplyRiseWindow(double* pData, uint Count, short WindowType, float Tr)
    {
        switch (WindowType)
        {
            case 1:
            {
                var riseLength = (uint)RoundToInt(Tr / 0.482);
                uint index = 0;
                while (index < riseLength && index < Count)
                {
                    // position runs from 0 toward 1. The gain p - sin(2πp)/(2π) is 0 at p = 0 and
                    // 1 at p = 1, with a slope of 1 - cos(2πp).
                    var position = (double)index / (double)riseLength;
                    pData[index] = (position - Math.Sin(position * 6.2831853071795845) * 0.5 / 3.1415926535897922) * pData[index];
                    index++;
                }

                // When riseLength is at least Count, only the partial rise is applied; when it is
                // 0, the whole buffer gets the fall window.
                if (riseLength < Count)
                {
                    WindowSamples(pData + riseLength, Count - riseLength, 3);
                }

                break;
            }
            case 4:
            {
                var riseLength = (uint)RoundToInt(Tr / 0.53);
                uint index = 0;
                while (index < riseLength && index < Count)
                {
                    var position = (double)index / (double)riseLength;
                    // Same form as type 1, with 0.852 on the sine term; the gain still runs from 0
                    // to 1.
                    pData[index] = (position - Math.Sin(position * 6.2831853071795845) * 0.852 * 0.5 / 3.1415926535897922) * pData[index];
                    index++;
                }

                if (riseLength < Count)
                {
                    WindowSamples(pData + riseLength, Count - riseLength, 6);
                }

                break;
            }
            case 7:
            {
                var riseLength = (uint)RoundToInt(Tr / 0.418);
                uint index = 0;
                while (index < riseLength && index < Count)
                {
                    var position = (double)index / (double)riseLength;
                    // Adds a second-harmonic sine term; both sines vanish at p = 1, so the gain
                    // still ends at 1.
                    pData[index] = (position - Math.Sin(position * 6.2831853071795845) * 1.19 * 0.5 / 3.1415926535897922 + Math.Sin(position * 12.566370614359169) * 0.19 * 0.25 / 3.1415926535897922) * pData[index];
                    index++;
                }

                if (riseLength < Count)
                {
                    WindowSamples(pData + riseLength, Count - riseLength, 9);
                }

                break;
            }
            // Uses the same rise as type 7 but ends in the Blackman-Harris fall.
            case 10:
            {
                var riseLength = (uint)RoundToInt(Tr / 0.418);
                uint index = 0;
                while (index < riseLength && index < Count)
                {
                    var position = (double)index / (double)riseLength;
                    pData[index] = (position - Math.Sin(position * 6.2831853071795845) * 1.19 * 0.5 / 3.1415926535897922 + Math.Sin(position * 12.566370614359169) * 0.19 * 0.25 / 3.1415926535897922) * pData[index];
                    index++;
                }

                if (riseLength < Count)
                {
                    WindowSamples(pData + riseLength, Count - riseLength, 12);
                }

                break;
            }
            default:
            {
                // Any other type gets a linear ramp, index / riseLength.
                var riseLength = (uint)RoundToInt(Tr / 0.8);
                // Code 0 matches no case in WindowSamples, so the samples after the ramp are left
                // unchanged.
                WindowType = 0;
                uint index = 0;
                while (index < riseLength && index < Count)
                {
                    pData[index] = index * pData[index] / riseLength;
                    index++;
                }

                if (riseLength < Count)
                {
                    WindowSamples(pData + riseLength, Count - riseLength, WindowType);
                }

                break;
            }
        }
    }

    /// <summary>
    /// Codes 1–3 select the full, rising-half and falling-half Hann windows, 4–6 Hamming, 7–9
    /// Blackman and 10–12 Blackman-Harris. Any other code, including 0, leaves the data untouched.
    /// </summary>
    internal static unsafe void WindowSamples(double* pData, uint Count, short WindowType)
    {
        switch (WindowType - 1)
        {
            case 0:
                HannWindow(pData, Count);
                break;
            case 1:
                HannRiseWindow(pData, Count);
                break;
            case 2:
                HannFallWindow(pData, Count);
                break;
            case 3:
                HammingWindow(pData, Count);
                break;
            case 4:
                HammingRiseWindow(pData, Count);
                break;
            case 5:
                HammingFallWindow(pData, Count);
                break;
            case 6:
                BlackmanWindow(pData, Count);
                break;
            case 7:
                BlackmanRiseWindow(pData, Count);
                break;
            case 8:
                BlackmanFallWindow(pData, Count);
                break;
            case 9:
                BlackmanHarrisWindow(pData, Count);
                break;
            case 10:
                BlackmanHarrisRiseWindow(pData, Count);
                break;
            case 11:
                BlackmanHarrisFallWindow(pData, Count);
                break;
        }
    }

    /// <summary>
    /// Symmetric window: step spreads 2π over N-1 intervals, so the first and last samples both get
    /// gain 0.
    /// </summary>
    internal static unsafe void HannWindow(double* Data, uint N)
    {
        var step = 6.2831853071795845 / (N - 1U);
        uint index = 0;
        if (0U < N)
        {
            do
            {
                Data[index] = (0.5 - Math.Cos(index * step) * 0.5) * Data[index];
                index++;
            } while (index < N);
        }
    }

    internal static unsafe void HannRiseWindow(double* Data, uint N)
    {
        // Rising half of a 2N-sample window: step spreads 2π over 2N-1 intervals, so the gain goes
        // from 0 at index 0 to just below 1 at index N-1.
        var step = 6.2831853071795845 / (N * 2U - 1U);
        uint index = 0;
        if (0U < N)
        {
            do
            {
                Data[index] = (0.5 - Math.Cos(index * step) * 0.5) * Data[index];
                index++;
            } while (index < N);
        }
    }

    internal static unsafe void HannFallWindow(double* Data, uint N)
    {
        var step = 6.2831853071795845 / (N * 2U - 1U);
        uint index = 0;
        if (0U < N)
        {
            do
            {
                // Evaluated at N-1-index, this mirrors the rising half: the gain starts just below
                // 1 and reaches 0 at the last sample.
                Data[index] = (0.5 - Math.Cos((N - index - 1U) * step) * 0.5) * Data[index];
                index++;
            } while (index < N);
        }
    }

    internal static unsafe void HammingWindow(double* Data, uint N)
    {
        var step = 6.2831853071795845 / (N - 1U);
        uint index = 0;
        if (0U < N)
        {
            do
            {
                // 0.54 - 0.46 cos leaves 0.08 at the end samples rather than 0.
                Data[index] = (0.54 - Math.Cos(index * step) * 0.46) * Data[index];
                index++;
            } while (index < N);
        }
    }

    internal static unsafe void HammingRiseWindow(double* Data, uint N)
    {
        // Uses the same 2N-1 spacing as HannRiseWindow.
        var step = 6.2831853071795845 / (N * 2U - 1U);
        uint index = 0;
        if (0U < N)
        {
            do
            {
                Data[index] = (0.54 - Math.Cos(index * step) * 0.46) * Data[index];
                index++;
            } while (index < N);
        }
    }

    internal static unsafe void HammingFallWindow(double* Data, uint N)
    {
        var step = 6.2831853071795845 / (N * 2U - 1U);
        uint index = 0;
        if (0U < N)
        {
            do
            {
                // Mirrored at N-1-index like HannFallWindow, ending at 0.08.
                Data[index] = (0.54 - Math.Cos((N - index - 1U) * step) * 0.46) * Data[index];
                index++;
            } while (index < N);
        }
    }

    internal static unsafe void BlackmanWindow(double* Data, uint N)
    {
        var step = 6.2831853071795845 / (N - 1U);
        uint index = 0;
        if (0U < N)
        {
            var doubleStep = step * 2.0;
            do
            {
                double position = index;
                // 0.42 - 0.5 cos x + 0.08 cos 2x evaluates to 0 at both ends.
                Data[index] = (0.42 - Math.Cos(position * step) * 0.5 + Math.Cos(doubleStep * position) * 0.08) * Data[index];
                index++;
            } while (index < N);
        }
    }

    internal static unsafe void BlackmanRiseWindow(double* Data, uint N)
    {
        var step = 6.2831853071795845 / (N * 2U - 1U);
        uint index = 0;
        if (0U < N)
        {
            var doubleStep = step * 2.0;
            do
            {
                double position = index;
                Data[index] = (0.42 - Math.Cos(position * step) * 0.5 + Math.Cos(doubleStep * position) * 0.08) * Data[index];
                index++;
            } while (index < N);
        }
    }

    internal static unsafe void BlackmanFallWindow(double* Data, uint N)
    {
        var step = 6.2831853071795845 / (N * 2U - 1U);
        uint index = 0;
        if (0U < N)
        {
            var doubleStep = step * 2.0;
            do
            {
                double position = N - index - 1U;
                Data[index] = (0.42 - Math.Cos(position * step) * 0.5 + Math.Cos(doubleStep * position) * 0.08) * Data[index];
                index++;
            } while (index < N);
        }
    }

    internal static unsafe void BlackmanHarrisWindow(double* Data, uint N)
    {
        var step = 6.2831853071795845 / (N - 1U);
        uint index = 0;
        if (0U < N)
        {
            var doubleStep = step * 2.0;
            var tripleStep = step * 3.0;
            do
            {
                double position = index;
                // At the ends the four terms sum to 0.35875 - 0.48829 + 0.14128 - 0.01168 =
                // 0.00006.
                Data[index] = (0.35875 - Math.Cos(position * step) * 0.48829 + Math.Cos(doubleStep * position) * 0.14128 - Math.Cos(tripleStep * position) * 0.01168) * Data[index];
                index++;
            } while (index < N);
        }
    }

    internal static unsafe void BlackmanHarrisRiseWindow(double* Data, uint N)
    {
        var step = 6.2831853071795845 / (N * 2U - 1U);
        uint index = 0;
        if (0U < N)
        {
            var doubleStep = step * 2.0;
            var tripleStep = step * 3.0;
            do
            {
                double position = index;
                Data[index] = (0.35875 - Math.Cos(position * step) * 0.48829 + Math.Cos(doubleStep * position) * 0.14128 - Math.Cos(tripleStep * position) * 0.01168) * Data[index];
                index++;
            } while (index < N);
        }
    }

    internal static unsafe void BlackmanHarrisFallWindow(double* Data, uint N)
    {
        var step = 6.2831853071795845 / (N * 2U - 1U);
        uint index = 0;
        if (0U < N)
        {
            var doubleStep = step * 2.0;
            var tripleStep = step * 3.0;
            do
            {
                double position = N - index - 1U;
                Data[index] = (0.35875 - Math.Cos(position * step) * 0.48829 + Math.Cos(doubleStep * position) * 0.14128 - Math.Cos(tripleStep * position) * 0.01168) * Data[index];
                index++;
            } while (index < N);
        }
    }

    /// <summary>
    /// Builds a rise, flat and fall time window over N samples in place. Example: Fs 1000, WndPos
    /// 0.1, IRStart 20, RiseTime 0.01, FlatTime 0.05, FallTime 0.02 and N 500 zero samples 0–109,
    /// rise over 110–119, keep 120–169 untouched, fall over 170–189 and zero 190–499.
    /// </summary>
    internal static unsafe void ApplyTimeWindow(double* Data, int IRStart, float WndPos, float RiseTime, float FlatTime, float FallTime, int N, int Fs)
    {
        float rate = Fs;
        var windowPosition = (double)rate * (double)WndPos;
        int start;
        // The window start, round(Fs * WndPos) + IRStart, is clamped at 0.
        if (0 > RoundToInt(windowPosition) + IRStart)
        {
            start = 0;
        }
        else
        {
            start = RoundToInt(windowPosition) + IRStart;
        }

        var riseStart = start - RoundToInt((double)rate * (double)RiseTime);
        int clampedRiseStart;
        if (0 <= riseStart)
        {
            clampedRiseStart = riseStart;
        }
        else
        {
            clampedRiseStart = 0;
        }

        int windowStart;
        // The rise start, RiseTime before the window start, is clamped into 0..N-1.
        if (clampedRiseStart < N - 1)
        {
            int positiveRiseStart;
            if (0 <= riseStart)
            {
                positiveRiseStart = riseStart;
            }
            else
            {
                positiveRiseStart = 0;
            }

            windowStart = positiveRiseStart;
        }
        else
        {
            windowStart = N - 1;
        }

        var riseLength = start - windowStart;
        var index = 0;
        // Everything before the rise is zeroed.
        if (0 < windowStart)
        {
            do
            {
                Data[index] = 0.0;
                index++;
            } while (index < windowStart);
        }

        // The rise spans start - windowStart samples and ends where the flat part begins.
        BlackmanHarrisRiseWindow(Data + windowStart, (uint)riseLength);
        var fallLength = RoundToInt((double)rate * (double)FallTime);
        var flatLength = (double)rate * (double)FlatTime;
        int flatEnd;
        // The flat end is capped at N-1, and flatStop is then pulled back so that a full fall
        // still fits before N.
        if (RoundToInt(flatLength) + start < N - 1)
        {
            flatEnd = start + RoundToInt(flatLength);
        }
        else
        {
            flatEnd = N - 1;
        }

        var latestFallStart = N - fallLength;
        int flatStop;
        if (latestFallStart >= flatEnd)
        {
            flatStop = flatEnd;
        }
        else
        {
            flatStop = latestFallStart;
        }

        // The fall never begins before the window start.
        var fallStart = start > flatStop ? start : flatStop;

        var remaining = N - fallStart - 1;
        int fallCount;
        // The fall length is capped so that the fall ends no later than index N-1.
        if (fallLength >= remaining)
        {
            fallCount = remaining;
        }
        else
        {
            fallCount = fallLength;
        }

        BlackmanHarrisFallWindow(Data + fallStart, (uint)fallCount);
        // Zeroes every sample from the end of the fall through N-1.
        var tail = fallCount + fallStart;
        if (tail < N)
        {
            do
            {
                Data[tail] = 0.0;
                tail++;
            } while (tail < N);
        }
    }

    /// <summary>
    /// Decodes buffer as UTF-8 and parses it as XML; malformed XML throws from LoadXml before wave
    /// is touched. The value returned is ReadSettingsXml's result.
    /// </summary>
    internal static unsafe short LoadWaveDefinition(byte[] buffer, WaveFileDef* wave)
    {
        var xmlDocument = new XmlDocument();
        xmlDocument.LoadXml(Encoding.UTF8.GetString(buffer));
        return ReadSettingsXml(xmlDocument, wave);
    }
}
