/*
 * Plays a generated stimulus on the selected Amphion device instead of through a local audio
 * player. PlayStimulus renders the stimulus into a sequence and uploads it as a WAV file only when
 * the device lacks a file of that name. It then asks the device to play that file by name.
 * StopStimulus stops the device and disposes the sequences.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using IxvoRix;
using static IxvoRix.AudioFile;
using PrideRia.App.Settings;
using PrideRia.Domain.Stimulus;
using PrideRia.Services;
using FormatType = IxvoRix.AudioFile.FormatType;
using StimulusPlayer = PrideRia.Domain.Stimulus.StimulusPlayer;

namespace PrideRia.Domain.Audio.Amphion
{
    public class AmphionStimulusPlayer : StimulusPlayer
    {
        private AmphionPlayer _amphionPlayer;

        public AmphionStimulusPlayer(AmphionPlayer player) : base(null)
        {
            _amphionPlayer = player;
        }

        public override Error PlayStimulus(StimulusType stimulus, bool intermittent, FormatType format, short channels,
            short logN, int sampleRate, CancellationToken ct)
        {
            Error error = Error.E_OK;

            try
            {
                Trace.TraceInformation(
                    "Amphion Player Can Generate Stimulus Directly. Rendering will be skipped else wise.");

                if (_playSeq != null)
                {
                    _playSeq.Dispose();
                }

                // The format and channels arguments are not used. The sequence is always WAV16,
                // sized 1 << logN, so logN 16 gives 65536.
                _playSeq = new Sequence(IxvoRix.FormatType.WAV16, 2, 1 << logN, sampleRate);

                error = clsStimulus.Generate(stimulus, intermittent, _playSeq);

                if (error == Error.E_OK)
                {
                    if (Settings.Instance().ReadSetting("SaveGeneratedSignalOnCreation", false))
                    {
                        _playSeq.Save(Path.GetTempPath() + "CONV.wav");
                    }

                    // logN is appended in the invariant culture, so stimuli of different lengths
                    // get distinct device file names that do not depend on the locale.
                    string stimName = clsStimulus.ShortName(stimulus, intermittent) +
                                      logN.ToString(Cultures.InvariantCulture);

                    if (_amphionPlayer.Connected)
                    {
                        if (!_amphionPlayer.FileExists(stimName))
                        {
                            // The temporary upload copy is deleted once SendSignal returns,
                            // whatever its result.
                            string path = Path.GetTempPath() + "upload_stim/" + stimName + ".wav";

                            _playSeq.Save(path);
                            error = _amphionPlayer.SendSignal(path, ct);

                            PathUtil.SafeKill(path);
                        }

                        // A cancellation during upload skips playback but still returns E_OK if
                        // the upload itself succeeded.
                        if (error == Error.E_OK && !ct.IsCancellationRequested)
                        {
                            error = _amphionPlayer.Play(stimName);
                        }
                    }
                    else
                    {
                        error = Error.E_RENDER;
                    }

                }
            }
            catch (Exception e)
            {
                Trace.TraceError("VMATrial.ThreadProc(Exception) => " + e.Message + " ; " + e.StackTrace);

                // Any exception, including one from the blocking upload or play, is reported as
                // E_RENDER.
                error = Error.E_RENDER;
            }

            return (error);
        }

        public override void StopStimulus()
        {
            _amphionPlayer.Stop();
            DisposeSequences();
        }
    }
}
