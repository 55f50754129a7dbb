/*
 * Static helpers that turn recordings into measurement data. They save raw two-channel buffers as
 * an audio file, choose the filter for energy checks, build a flat two-channel filter and multiply
 * microphone corrections into it, shape a spectrum to a pass band, and rotate a signal in time.
 * The routines share no state. PassBand, MicrophoneFilter and FixDelay change the Sequence they
 * are given in place, and the caller keeps every buffer and sequence it passes in.
 */
namespace IxvoRix
{
    using global::System;
    using global::System.Runtime.CompilerServices;
    using global::System.Runtime.InteropServices;

    public partial class ProcHelper
    {
        /// <summary>
        /// pRecording must hold two channel pointers, because slots 0 and 1 are both attached
        /// whatever Channels says.
        /// </summary>
        private static unsafe short SaveRecording(AudioFile proto, string FileName, double** pRecording, int SampleRate, int SampleCount, short Channels)
        {
            // Header fields come from proto; the channel count, rate and length are then
            // overwritten with the recording's own.
            AudioFile audioFile = new AudioFile(proto);
            audioFile.Channels = Channels;
            audioFile.SampleRate = SampleRate;
            audioFile.set_DataPtr(0, pRecording[0]);
            audioFile.set_DataPtr(1, pRecording[1]);
            audioFile.SampleCount = SampleCount;
            short result = audioFile.Save(FileName);
            // Both data pointers are detached after saving, so the file object no longer refers to
            // the caller's buffers; the Save result is returned whether or not it succeeded.
            audioFile.set_DataPtr(0, null);
            audioFile.set_DataPtr(1, null);
            return result;
        }

        private static FilterId GetEnergyFilter(AudioFile.StimulusType stimulus, [MarshalAs(UnmanagedType.U1)] bool bSkipDeconvolution)
        {
            FilterId result;
            // The third-octave 1 kHz filter is used only when deconvolution runs and the stimulus
            // is either a user stimulus or one IsPinkStimulus accepts with no source filter; all other cases
            // get an all-pass filter.
            if ((Module1.IsPinkStimulus(stimulus, AudioFile.SourceFilterType.FILT_NONE) || stimulus == AudioFile.StimulusType.STIM_INT_USER || stimulus == AudioFile.StimulusType.STIM_EXT_USER) && !bSkipDeconvolution)
            {
                result = FilterId.Terts1k;
            }
            else
            {
                result = FilterId.AllPass;
            }
            return result;
        }

        /// <summary>
        /// Every frame in both channels is set to 1.0, the neutral value for the multiplications in
        /// MicrophoneFilter; logN = 12 gives 4096 frames.
        /// </summary>
        private static Sequence MakeUnityFilter(int logN, int sampleRate)
        {
            Sequence sequence = new Sequence(FormatType.FORMAT_F32, 2, 1 << logN, sampleRate);
            {
                int i;
                for (i = 0; i < sequence.FrameCount; i++)
                {
                    sequence.SetValue(0, i, 1.0);
                    sequence.SetValue(1, i, 1.0);
                }
            }
            return sequence;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private static bool MicrophoneFilter(Sequence pFilter, string[] Microphone)
        {
            int frame;
            // A null array leaves pFilter untouched and reports false.
            if (Microphone is null)
            {
                return false;
            }
            bool result = false;
            {
                short channel;
                // Microphone needs an entry for each channel of pFilter. Null or empty entries
                // skip that channel, and each loaded file's channel 0 is multiplied frame by frame
                // into the matching filter channel.
                for (channel = 0; channel < pFilter.Channels; channel += 1)
                {
                    if (!string.IsNullOrEmpty(Microphone[channel]))
                    {
                        Sequence sequence = new Sequence(FormatType.FORMAT_F32, 1);
                        if (sequence.Load(Microphone[channel]) == 0)
                        {
                            // The loop runs over the shorter of the loaded file and pFilter.
                            for (frame = 0; frame < sequence.FrameCount && frame < pFilter.FrameCount; frame += 1)
                            {
                                double value = pFilter.GetValue(channel, frame) * sequence.GetValue(0, frame);
                                pFilter.SetValue(channel, frame, value);
                            }
                            // Becomes true once any channel was corrected; a file whose Load
                            // returns non-zero is skipped without error.
                            result = true;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Frequencies become bins as f·FrameCount/SampleRate, truncated. Example with 65536 frames
        /// at 48000 Hz, flo = 100 and fhi = 10000: loBin = 136, loWidth (a quarter of flo) = 34,
        /// hiBin = 13653 and hiWidth (half of fhi) = 6826. The low ramp then spans bins 102..135
        /// and the high ramp 13653..20478, and bins 136..13652 are left unchanged.
        /// </summary>
        private static void PassBand(Sequence spectrum, float flo, float fhi)
        {
            int frame;
            int rampStart;
            int rampOffset;
            int phase;
            int hiEnd;
            int loStart;
            double hiStep;
            int zeroBin;
            int bin;
            short channel;
            double value;
            double zeroStart;
            int zeroLimit;
            int hiLimit;
            int rampFirst;
            int stopEnd;
            double loStep;
            double floor;
            double hiWidthCount;
            double hiCount;
            double loWidthCount;
            double loCount = (double)spectrum.FrameCount * flo;
            int loBin = (int)(loCount / spectrum.SampleRate);
            loWidthCount = spectrum.FrameCount * 0.25 * flo;
            int loWidth = (int)(loWidthCount / spectrum.SampleRate);
            hiCount = (double)spectrum.FrameCount * fhi;
            int hiBin = (int)(hiCount / spectrum.SampleRate);
            hiWidthCount = spectrum.FrameCount * 0.5 * fhi;
            int hiWidth = (int)(hiWidthCount / spectrum.SampleRate);
            int halfCount = spectrum.FrameCount / 2;
            // Bins below the low ramp are capped at this floor of about 3.2e-5 rather than zeroed:
            // a value above it becomes the floor, while smaller values and negatives are kept.
            floor = Math.Pow(10.0, -4.5);
            channel = 0;
            if (0 < spectrum.Channels)
            {
                // Each step spreads half a cosine period over the ramp width, so the gain 0.5 -
                // 0.5·cos runs from 0 up to 1 across loWidth bins and from 1 down to 0 across
                // hiWidth bins.
                loStep = 3.1415926535897922 / (double)loWidth;
                loStart = loBin - loWidth;
                hiStep = 3.1415926535897922 / (double)hiWidth;
                hiEnd = hiBin + hiWidth;
                do
                {
                    {
                        int clampedStart;
                        if (loStart >= 0)
                        {
                            clampedStart = loStart;
                        }
                        else
                        {
                            clampedStart = 0;
                        }
                        stopEnd = clampedStart;
                        for (frame = 0; frame < stopEnd; frame += 1)
                        {
                            if (floor < spectrum.GetValue(channel, frame))
                            {
                                value = floor;
                            }
                            else
                            {
                                value = spectrum.GetValue(channel, frame);
                            }
                            spectrum.SetValue(channel, frame, value);
                        }
                    }
                    {
                        double step = loStep;
                        if (loStart >= 0)
                        {
                            rampStart = loStart;
                        }
                        else
                        {
                            rampStart = 0;
                        }
                        rampFirst = rampStart;
                        frame = rampFirst;
                        if (rampFirst < loBin)
                        {
                            // The phase index is loWidth - loBin + frame, which is 0 at loStart
                            // and loWidth - 1 at loBin - 1. The gain therefore rises from 0
                            // towards 1, and loBin itself is not scaled.
                            rampOffset = loWidth - loBin;
                            do
                            {
                                spectrum.SetValue(channel, frame, spectrum.GetValue(channel, frame) * (0.5 - Math.Cos((rampOffset + frame) * step) * 0.5));
                                frame += 1;
                            }
                            while (frame < loBin);
                        }
                        step = hiStep;
                        bin = hiBin;
                        // The high ramp counts phase down from hiWidth, giving gain 1 at hiBin and
                        // falling towards 0; it stops at halfCount when hiEnd lies beyond it.
                        phase = hiWidth;
                        int limit;
                        while (true)
                        {
                            if (halfCount < hiEnd)
                            {
                                limit = halfCount;
                            }
                            else
                            {
                                limit = hiEnd;
                            }
                            hiLimit = limit;
                            if (bin >= hiLimit)
                            {
                                break;
                            }
                            spectrum.SetValue(channel, bin, spectrum.GetValue(channel, bin) * (0.5 - Math.Cos(phase * step) * 0.5));
                            bin++;
                            phase--;
                        }
                        if (halfCount < hiEnd)
                        {
                            zeroLimit = halfCount;
                        }
                        else
                        {
                            zeroLimit = hiEnd;
                        }
                        // Every frame from the end of the high ramp, or from halfCount, up to the
                        // last frame is set to 0, so the upper half of the sequence is always
                        // cleared.
                        zeroStart = zeroLimit;
                        zeroBin = (int)zeroStart;
                        if (zeroStart < spectrum.FrameCount)
                        {
                            do
                            {
                                spectrum.SetValue(channel, zeroBin, 0.0);
                                zeroBin++;
                            }
                            while (zeroBin < spectrum.FrameCount);
                        }
                    }
                    channel += 1;
                }
                while (channel < spectrum.Channels);
            }
        }

        /// <summary>
        /// Rotates every channel circularly by Delay frames. A positive Delay moves samples later
        /// and wraps the tail to the front; a negative one moves them earlier and wraps the head to
        /// the end. With 8 frames abcdefgh, Delay 3 gives fghabcde and Delay -3 gives defghabc.
        /// Delay is reduced modulo FrameCount, so a multiple of it changes nothing, and FrameCount
        /// must not be 0 when Delay is non-zero. The result is always 0.
        /// </summary>
        private static short FixDelay(Sequence Signal, int Delay)
        {
            int sample;
            short channel;
            int sample2;
            short channel2;
            int sample3;
            short channel3;
            int sample4;
            int sample5;
            short channel4;
            int sample6;
            short channel5;
            int sample7;
            if (Delay > 0)
            {
                Delay %= Signal.FrameCount;
                // Holds the Delay frames that the shift overwrites, so they can be written back at
                // the other end.
                Sequence sequence = new Sequence(Signal.Format, Signal.Channels, Delay, Signal.SampleRate);
                for (channel = 0; channel < Signal.Channels; channel += 1)
                {
                    sample = Signal.FrameCount - Delay;
                    for (sample2 = 0; sample2 < Delay; sample2 += 1)
                    {
                        sequence.SetValue(channel, sample2, Signal.GetValue(channel, sample + sample2));
                    }
                }
                for (channel2 = 0; channel2 < Signal.Channels; channel2 += 1)
                {
                    // Copies from the back, so each frame is read before the shift by Delay
                    // overwrites it.
                    for (sample3 = Signal.FrameCount - Delay - 1; sample3 >= 0; sample3 = sample3 - 1)
                    {
                        Signal.SetValue(channel2, sample3 + Delay, Signal.GetValue(channel2, sample3));
                    }
                }
                for (channel3 = 0; channel3 < Signal.Channels; channel3 += 1)
                {
                    for (sample4 = 0; sample4 < Delay; sample4 += 1)
                    {
                        Signal.SetValue(channel3, sample4, sequence.GetValue(channel3, sample4));
                    }
                }
                if (sequence != null) ((IDisposable)sequence).Dispose();
                sequence = null;
            }
            else if (Delay < 0)
            {
                Delay = -Delay % Signal.FrameCount;
                Sequence sequence2 = new Sequence(Signal.Format, Signal.Channels, Delay, Signal.SampleRate);
                for (channel4 = 0; channel4 < Signal.Channels; channel4 += 1)
                {
                    for (sample5 = 0; sample5 < Delay; sample5 += 1)
                    {
                        sequence2.SetValue(channel4, sample5, Signal.GetValue(channel4, sample5));
                    }
                }
                for (channel5 = 0; channel5 < Signal.Channels; channel5 += 1)
                {
                    // Copies from the front here, because moving towards lower indexes reads each
                    // frame before it is overwritten.
                    for (sample6 = 0; sample6 < Signal.FrameCount - Delay; sample6 += 1)
                    {
                        Signal.SetValue(channel5, sample6, Signal.GetValue(channel5, sample6 + Delay));
                    }
                }
                // Here the channel loop sits inside the frame loop, unlike the positive case; the
                // order does not change the result.
                for (sample7 = Signal.FrameCount - Delay; sample7 < Signal.FrameCount; sample7 += 1)
                {
                    for (short channel6 = 0; channel6 < Signal.Channels; channel6 += 1)
                    {
                        Signal.SetValue(channel6, sample7, sequence2.GetValue(channel6, sample7 - (Signal.FrameCount - Delay)));
                    }
                }
                if (sequence2 != null) ((IDisposable)sequence2).Dispose();
                sequence2 = null;
            }

            return 0;
        }
    }
}
