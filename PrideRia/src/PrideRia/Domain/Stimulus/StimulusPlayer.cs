/*
 * Plays a generated stimulus in a loop through an injected IPlayer and stops it again.
 * PlayStimulus builds a power-of-two-length Sequence, fills it through clsStimulus.Generate, and
 * can add a raised-cosine fader from MakeFader before starting looped playback. The current
 * stimulus and fader are kept in fields until StopStimulus or Dispose stops the player and
 * releases them. With a null player both play and stop do nothing, and play reports E_OK.
 */
using System;
using System.Diagnostics;
using System.IO;
using IxvoRix;

using static IxvoRix.AudioFile;
using static IxvoRix.FilterId;

using PrideRia.App;
using PrideRia.Services;
using FormatType = IxvoRix.AudioFile.FormatType;
using Settings = PrideRia.App.Settings;

namespace PrideRia.Domain.Stimulus
{
    public class StimulusPlayer : IDisposable
    {
        protected Sequence _playSeq;
        protected Sequence _fader;
        protected bool _isDisposed;
        protected IPlayer _player;

        public StimulusPlayer(IPlayer player)
        {
            _player = player;
        }

        public virtual Error PlayStimulus(StimulusType stimulus, bool intermittent, FormatType format, short channels, short logN,
            int sampleRate, System.Threading.CancellationToken ct)
        {
            Error err = Error.E_OK;

            if (_player == null)
            {
                return Error.E_OK;
            }

            try
            {
                Trace.TraceInformation("StimulusPlayer::PlayStimulus()");

                // Any sequence left from an earlier call is disposed before it is replaced.
                _playSeq?.Dispose();
                // 1 << logN gives the length as a power of two; logN 16 gives 65536.
                _playSeq = new Sequence((IxvoRix.FormatType)format, channels, (1 << logN), sampleRate);

                if (err == Error.E_OK)
                {
                    err = clsStimulus.Generate(stimulus, intermittent, _playSeq);

                    if (err == Error.E_OK)
                    {
                        // When the FilterTestWave setting is on (it is off by default), the
                        // generated stimulus is also written to test.wav in the temp folder.
                        if (Settings.Settings.Instance().ReadSetting("FilterTestWave", false))
                            _playSeq.Save(Path.GetTempPath() + @"\test.wav");

                        _fader?.Dispose();
                        // The fader is on by default. It stays null when the setting is off or
                        // when MakeFader returns null, and the player is then started with no
                        // fader.
                        _fader = Settings.Settings.Instance().ReadSetting("FilterTestFader", true) ? MakeFader(sampleRate) : null;

                        err = (Error) _player.LoopPlayStart(_playSeq, _fader);
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception is logged and turned into E_RENDER instead of being passed to the
                // caller.
                Trace.TraceError("PlayStimulus::Exception: " + e.Message + @" in: " + e.StackTrace);
                err = Error.E_RENDER;
            }

            return err;
        }

        public virtual void StopStimulus()
        {
            if (_player == null)
            {
                return;
            }

            _player.LoopPlayStop();
            // Playback is stopped first so that the sequences it loops over are no longer in use
            // when they are disposed.
            DisposeSequences();
        }

        protected void DisposeSequences()
        {
            if (_playSeq != null)
            {
                _playSeq.Dispose();
                _playSeq = null;
            }

            if (_fader != null)
            {
                _fader.Dispose();
                _fader = null;
            }
        }
        
        protected static Sequence MakeFader(int sampleRate)
        {
            // The fade time is read in seconds (default 0.1) and rounded to frames: 0.1 × 44100 +
            // 0.5 = 4410.5, which truncates to 4410.
            int faderFrames = (int) (Settings.Settings.Instance().ReadSetting("FilterTestFaderTime", 0.1F) * sampleRate + 0.5);

            // A fade time that rounds to zero frames gives no fader at all.
            if (faderFrames == 0)
            {
                return null;
            }

            Sequence fader = new Sequence(IxvoRix.FormatType.SHORT, 1, faderFrames, sampleRate);

            for (int i = 0; i < faderFrames; i++)
            {
                // Half a cosine period rises from 0 at the first frame to 1 at the last; with 4410
                // frames, i = 2205 gives about 0.5.
                double value = 0.5 - 0.5 * Math.Cos(Math.PI * i / (faderFrames - 1));
                fader.SetValue(0, i, value);
            }

            if (Settings.Settings.Instance().ReadSetting("FilterTestWave", false))
                fader.Save(Path.GetTempPath() + @"\faders.wav");

            return fader;
        }

        #region Dispose pattern

        protected virtual void Dispose(bool disposing)
        {
            // The guard makes StopStimulus run only on the first Dispose(true) call.
            if (!_isDisposed)
            {
                if (disposing)
                {
                    StopStimulus();
                }
            }

            _isDisposed = true;
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
