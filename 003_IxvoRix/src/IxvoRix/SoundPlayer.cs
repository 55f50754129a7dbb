using System;
using System.IO;

namespace IxvoRix
{
    public partial class SoundPlayer : IDisposable
    {
        #region public members

        /// <summary>
        /// Static, so handlers hear every SoundPlayer instance. It is raised when playback stops.
        /// </summary>
        public static event EventHandler PlayerBusy;

        #endregion

        #region private members

        private string _tempPlayName;

        /// <summary>
        /// Shared by all instances, since PlaySound plays only one sound per process at a time.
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
            // The finalizer path calls this too, so a sound still playing is stopped and its temp
            // file deleted even without Dispose.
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
        /// <summary>
        /// Does nothing unless this instance is playing. Otherwise it stops any PlaySound output,
        /// deletes the temp file, clears both busy flags and notifies listeners.
        /// </summary>
        public void StopWave()
        {
            if (_bPlaying)
            {
                unsafe
                {
                    // PlaySound with all-zero arguments stops whatever sound is currently playing.
                    Module1.PlaySoundA(null, null, 0);    // stop current external playback
                }
                File.Delete(_tempPlayName);
                _bPlaying = false;
                _bBusy = false;

                // The handler is copied to a local first, so one unsubscribing between the null
                // check and the call cannot cause a null call.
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
        public string SoundLocation { get; set; }
        public void Play() { throw new NotImplementedException(); }
        public short PlayWave(IntPtr wave, FilterId filter, uint start, uint count) { throw new NotImplementedException(); }
    }
}
