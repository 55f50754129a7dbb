/*
 * Fills Sequence buffers with the stimulus chosen by type and stops loop playback through an
 * IPlayer. GenerateStimulus sends each type to its generator; its intermittent overload renders
 * into a half-length buffer and pads the rest with silence. An unmanaged per-channel RMS array is
 * written by CalcRefVol, read by GetRefVol and freed on dispose. MakeFader builds a raised-cosine
 * curve from a timing setting. TRACE is defined so the Trace call in StopStimulus is compiled in.
 */
#define TRACE

using System;
using System.Runtime.InteropServices;

namespace IxvoRix
{
    public unsafe partial class StimulusPlayer : IDisposable
    {
        IPlayer _player;
        Sequence _playSeq;
        Sequence _fader;

        double* _refVol;


        public StimulusPlayer(IPlayer player)
        {
            _player = player;

            _refVol = null;
            _playSeq = null;
        }



        /// <summary>
        /// Acts only with a player attached, and releases the sequences only when a play sequence
        /// exists.
        /// </summary>
        public void StopStimulus()
        {
            if (_player != null)
            {
                _player.LoopPlayStop();

                if (_playSeq != null)
                {
                     System.Diagnostics.Trace.TraceInformation("StopStimulus - delete sequence");

                    DeleteSequence();
                }
            }
        }

        /// <summary>
        /// GC.KeepAlive(this), here and in the other methods, keeps the instance reachable until
        /// that point in the call.
        /// </summary>
        public void DeleteSequence()
        {
            _playSeq?.Dispose();
            _playSeq = null;

            _fader?.Dispose();

            GC.KeepAlive(this);
        }

        /// <summary>
        /// Types come in internal and external pairs that share one generator, and speech exists
        /// only as internal. An unlisted type leaves pSeq untouched and returns 0.
        /// </summary>
        public short GenerateStimulus(AudioFile.StimulusType Stimulus, Sequence pSeq)
        {
            short result = 0;

            switch (Stimulus)
            {
                case AudioFile.StimulusType.STIM_INT_MLS:
                case AudioFile.StimulusType.STIM_EXT_MLS:
                    result = Mls.GenerateMLS(pSeq);
                    break;
                case AudioFile.StimulusType.STIM_INT_PMLS:
                case AudioFile.StimulusType.STIM_EXT_PMLS:
                    result = Mls.GeneratePinkMLS(pSeq, false);
                    break;
                case AudioFile.StimulusType.STIM_INT_BLPINK:
                case AudioFile.StimulusType.STIM_EXT_BLPINK:
                    result = Mls.GeneratePinkMLS(pSeq, true);
                    break;
                case AudioFile.StimulusType.STIM_INT_ECHO:
                case AudioFile.StimulusType.STIM_EXT_ECHO:
                    result = EchoStimulus.GetStimulus(1.0f, pSeq);
                    break;
                case AudioFile.StimulusType.STIM_INT_USER:
                case AudioFile.StimulusType.STIM_EXT_USER:
                    result = pSeq.Load(Module1.GetUserStimulus());
                    break;
                case AudioFile.StimulusType.STIM_INT_NOISE:
                case AudioFile.StimulusType.STIM_EXT_NOISE:
                    result = Impuls.GenerateMersenneNoise(pSeq);
                    break;
                case AudioFile.StimulusType.STIM_INT_IMPULS:
                case AudioFile.StimulusType.STIM_EXT_IMPULS:
                    result = Impuls.GenerateImpuls(pSeq);
                    break;
                case AudioFile.StimulusType.STIM_INT_ESWEEP:
                case AudioFile.StimulusType.STIM_EXT_ESWEEP:
                case AudioFile.StimulusType.STIM_INT_LSWEEP:
                case AudioFile.StimulusType.STIM_EXT_LSWEEP:
                case AudioFile.StimulusType.STIM_INT_ESWP_AUDIO:
                case AudioFile.StimulusType.STIM_EXT_ESWP_AUDIO:
                case AudioFile.StimulusType.STIM_INT_ESWP_RA:
                case AudioFile.StimulusType.STIM_EXT_ESWP_RA:
                case AudioFile.StimulusType.STIM_INT_ESWP_SCALE:
                case AudioFile.StimulusType.STIM_EXT_ESWP_SCALE:
                    result = Sweep.GenerateSweep(Stimulus, pSeq);
                    break;
                case AudioFile.StimulusType.STIM_INT_SPEECH:
                    result = pSeq.Load(GetSpeechSignal());
                    break;
                default:
                    break;
            }

            GC.KeepAlive(this);
            return result;
        }

        public short GenerateStimulus(AudioFile.StimulusType Stimulus,
                                        [MarshalAs(UnmanagedType.U1)]
                                        bool intermittent,
                                        Sequence pSeq)
        {
            Sequence helper;
            short ret, ch;
            int i, h;
            if (intermittent)
            {
                // The helper gets half the frames, rounded down: 9 frames give 4 stimulus frames
                // and 5 zero frames. On a nonzero result pSeq keeps its old contents, and the
                // helper is disposed either way.
                helper = new Sequence(pSeq.Format, pSeq.Channels, pSeq.FrameCount / 2, pSeq.SampleRate);
                ret = GenerateStimulus(Stimulus, helper);
                if (ret == 0)
                {
                    for (ch = 0; ch < pSeq.Channels; ch++)
                    {
                        for (i = 0; i < helper.FrameCount; i++)
                        {
                            pSeq.SetValue(ch, i, helper.GetValue(ch, i));
                        }

                        for (h = helper.FrameCount; h < pSeq.FrameCount; h++)
                        {
                            pSeq.SetValue(ch, h, 0.0);
                        }
                    }
                }
                helper?.Dispose();
            }
            else
            {
                ret = GenerateStimulus(Stimulus, pSeq);
            }

            return ret;
        }

        /// <summary>
        /// Stores each channel's RMS, the root of the mean square over all frames, in a fresh
        /// unmanaged array that replaces and frees the previous one. Example: samples 1, −1, 1, −1
        /// give 4/4 and an RMS of 1. A sequence with no frames gives NaN.
        /// </summary>
        private void CalcRefVol(Sequence pSeq)
        {
            int i;
            uint m = 8, j;
            double temp;
            short ch;

            if (_refVol != null)
            {
                Module1.deleteArray(_refVol);
            }

            j = unchecked((uint)pSeq.Channels);
            // Eight bytes per double. Channel counts above 536870911 would overflow, so the byte
            // count saturates at uint.MaxValue.
            m = ((j <= 536870911U) ? (unchecked(j * m)) : uint.MaxValue);

            _refVol = (double*)Module1.newArray(m);

            for (ch = 0; ch < pSeq.Channels; ch++)
            {
                temp = 0.0;

                for (i = 0; i < pSeq.FrameCount; i++)
                {
                    var vol = pSeq.GetValue(ch, i);
                    temp = vol * vol + temp;
                }

                var te = Math.Sqrt(temp / pSeq.FrameCount);
                _refVol[ch] = te;
            }

            GC.KeepAlive(this);
        }

        /// <summary>
        /// Reads without a bounds check, so CalcRefVol must have run for a sequence with more than
        /// Channel channels.
        /// </summary>
        private double GetRefVol(short Channel)
        {
            return _refVol[Channel];
        }

        /// <summary>
        /// Every sample of every channel is scaled by Volume, and only after a successful load.
        /// </summary>
        private short LoadUserStimulus(float Volume, Sequence pSeq)
        {
            int i;
            short ch;

            var ret = pSeq.Load(Module1.GetUserStimulus());

            if (ret == 0)
            {
                for (ch = 0; ch < pSeq.Channels; ch++)
                {
                    for (i = 0; i < pSeq.FrameCount; i++)
                    {
                        pSeq.SetValue(ch, i, pSeq.GetValue(ch, i) * Volume);
                    }
                }
            }

            GC.KeepAlive(this);
            return ret;
        }

        /// <summary>
        /// The length is the DeltaT setting in seconds times the rate, rounded half up: 0.01 s at
        /// 48000 Hz gives 480 samples. Values rise from 0 to 1 as 0.5 − 0.5·cos(πi/(L−1)). A zero
        /// length returns null, which callers must check.
        /// </summary>
        private Sequence MakeFader(int sampleRate)
        {
            int i;
            double theta;

            int faderLength = (int)((double)Module1.GetSetting(Setting.enskDeltaT) * (float)sampleRate + 0.5);

            if (faderLength == 0)
            {
                GC.KeepAlive(this);
                return null;
            }

            Sequence fader = new Sequence(FormatType.FORMAT_F32, 1, faderLength, sampleRate);

            for (i = 0; i < faderLength; i++)
            {
                theta = (i * Math.PI) / (faderLength - 1);
                fader.SetValue(0, i, 0.5 - Math.Cos(theta) * 0.5);
            }

            GC.KeepAlive(this);
            return fader;
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]
                                        bool disposing)
        {
            if (disposing)
            {
                ReleaseResources();
            }
        }

        /// <summary>
        /// Releases through Dispose(true) and then suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Drops the player reference and frees the RMS array; the play sequence and fader are left
        /// to DeleteSequence.
        /// </summary>
        private void ReleaseResources()
        {
            _player = null;
            double* ptr = _refVol;
            if (ptr != null)
            {
                Module1.deleteArray(_refVol);
            }
            GC.KeepAlive(this);
        }
        /// <summary>
        /// The speech stimulus file, in the install folder beside the echo stimuli.
        /// </summary>
        private string GetSpeechSignal() => new string(Module1.GetInstallDir()) + "speech.wav";
    }
}
