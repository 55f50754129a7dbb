/*
 * Plays audio through the Windows PlaySoundA call. Play starts the file at SoundLocation, and
 * PlayWave renders part of a native wave (band-filtered and normalised as configured) to a
 * temporary file and plays that asynchronously. StopWave stops playback, deletes the file and
 * clears the flags. The Busy flag and the PlayerBusy event are static, so they are shared by all
 * instances, and the event is raised both when PlayWave starts and when StopWave stops.
 */
using System;
using System.IO;

namespace IxvoRix
{
    public partial class SoundPlayer : IDisposable
    {
        #region public members

        /// <summary>
        /// Raised with the player as sender both when playback starts and when it stops; handlers
        /// read Busy to tell the two apart.
        /// </summary>
        public static event EventHandler PlayerBusy;

        #endregion

        #region private members

        /// <summary>
        /// The temporary file that PlayWave wrote; StopWave deletes it.
        /// </summary>
        private string _tempPlayName;

        /// <summary>
        /// Static, so it reflects the last PlayWave or StopWave of any player.
        /// </summary>
        private static bool _bBusy;
        private bool _bPlaying;
        private bool _bNormalize;

        #endregion

        #region public methods

        /// <summary>
        /// Default empty constructor for Sound player
        /// </summary>
        public SoundPlayer()
        {
            // Default values
            _bPlaying = false;
            // Playback is normalised to full peak level unless this is turned off.
            _bNormalize = true;
        }

        ~SoundPlayer()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // Stops any PlayWave playback, which raises PlayerBusy, on both the Dispose and the
            // finaliser path.
            if (_bPlaying)
                StopWave();
        }

        /// <summary>
        /// Public static operations for player
        /// </summary>
        public static bool Busy
        {
            get => _bBusy;
            set => _bBusy = value;
        }

        public bool Playing
        {
            get => _bPlaying;
            set => _bPlaying = value;
        }

        public bool Normalized
        {
            get => _bNormalize;
            set => _bNormalize = value;
        }
        #endregion

        #region private methods
        public void StopWave()
        {
            if (_bPlaying)
            {
                unsafe
                {
                    // A null sound name stops the sound currently played by PlaySound, so the
                    // temporary file can then be deleted.
                    Module1.PlaySoundA(null, null, 0);    // stop current external playback
                }
                File.Delete(_tempPlayName);
                _bPlaying = false;
                _bBusy = false;

                // Reports the end of playback in the same way as OnBusy.
                EventHandler? busyEvent = PlayerBusy;
                EventArgs e = new EventArgs();
                if (busyEvent != null)
                {
                    busyEvent(this, e);
                }
            }
        }

        private void OnBusy()
        {
            EventHandler busyEvent = PlayerBusy;
            EventArgs e = new EventArgs();
            if (busyEvent != null)
            {
                busyEvent(this, e);
            }
        }
        #endregion
        /// <summary>
        /// Win32 PlaySound flags: SND_ASYNC returns at once, SND_NODEFAULT plays no fallback sound
        /// when the file cannot be played, and SND_FILENAME treats the name as a file path.
        /// </summary>
        private const uint SND_ASYNC = 0x1;
        private const uint SND_NODEFAULT = 0x2;
        private const uint SND_FILENAME = 0x20000;

        /// <summary>
        /// Path of the wave file Play plays.
        /// </summary>
        public string SoundLocation { get; set; }

        /// <summary>
        /// Plays the wave file at SoundLocation in the background.
        /// </summary>
        public void Play()
        {
            // Play does not set Playing or Busy, so StopWave and Dispose do not stop sound started
            // here.
            unsafe
            {
                // PlaySoundA takes an ANSI name, so the path is converted to unmanaged memory,
                // which is freed after the call.
                IntPtr name = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(SoundLocation);
                Module1.PlaySoundA((sbyte*)name, null, SND_FILENAME | SND_ASYNC | SND_NODEFAULT);
                System.Runtime.InteropServices.Marshal.FreeHGlobal(name);
            }
        }

        /// <summary>
        /// Plays count samples of the wave from start, through the band filter filter (bands below
        /// AllPass) and, when Normalized, scaled to a peak of full level, from a temporary file;
        /// StopWave ends it. Returns 0, or the status of the save.
        /// </summary>
        public unsafe short PlayWave(IntPtr wave, FilterId filter, uint start, uint count)
        {
            // Any earlier PlayWave playback is stopped first, and its temporary file is deleted.
            if (_bPlaying)
                StopWave();
            using (AudioFile clip = new AudioFile())
            {
                // Copies the native wave header into clip, so clip starts with the source's format
                // and data pointers.
                Buffer.MemoryCopy((void*)wave, (void*)clip.AudioHandle, sizeof(WaveFileDef), sizeof(WaveFileDef));
                // At most two channels are played.
                short channels = Math.Min(clip.Channels, (short)2);
                double*[] source = new double*[channels];
                for (short ch = 0; ch < channels; ch++)
                {
                    source[ch] = clip.get_DataPtr(ch);
                    // The source pointers are kept for reading, and clip's pointers are cleared
                    // before SetSampleCount sizes clip to count samples.
                    clip.set_DataPtr(ch, null);
                }
                clip.SetSampleCount((int)count);
                double peak = 0.0;
                for (short ch = 0; ch < channels; ch++)
                {
                    double* data = clip.get_DataPtr(ch);
                    // A band filter is constructed for each channel, so filter state does not
                    // carry over from one channel to the next.
                    IEC1260Filter band;
                    if (filter < FilterId.AllPass)
                        Module1.IEC1260FilterConstruct(&band, filter, (uint)clip.SampleRate);
                    for (uint i = 0; i < count; i++)
                    {
                        // Reads source samples start..start+count−1, so start + count must not
                        // exceed the wave's length. The peak is taken over all played channels.
                        data[i] = filter < FilterId.AllPass ? Module1.IEC1260FilterExec(&band, source[ch][start + i]) : source[ch][start + i];
                        peak = Math.Max(peak, Math.Abs(data[i]));
                    }
                }
                // Every channel is divided by the one common peak, which keeps the balance between
                // channels. For example, a peak of 0.25 scales all samples by 4. Silence (peak 0)
                // is left as it is.
                for (short ch = 0; ch < channels && _bNormalize && peak > 0.0; ch++)
                {
                    double* data = clip.get_DataPtr(ch);
                    for (uint i = 0; i < count; i++)
                        data[i] /= peak;
                }
                _tempPlayName = Path.GetTempFileName();
                short ret = clip.Save(_tempPlayName);
                // If the save fails, its status is returned, and nothing is played and no flags
                // are set.
                if (ret != 0)
                    return ret;
            }
            IntPtr name = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(_tempPlayName);
            Module1.PlaySoundA((sbyte*)name, null, SND_FILENAME | SND_ASYNC | SND_NODEFAULT);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(name);
            // The flags are set and PlayerBusy is raised only after PlaySoundA has been started.
            _bPlaying = true;
            _bBusy = true;
            OnBusy();
            return 0;
        }
    }
}
