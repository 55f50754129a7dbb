using PrideRia.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace PrideRia.Domain
{
    /// <summary>
    /// Process-wide registry of open waves keyed by a counter string, plus the recent-files list
    /// and notification events; get it only through Instance().
    /// </summary>
    public class Waves : IDisposable
    {
        private bool disposedValue = false;

        private Waves()
        { }
        static private Waves instance = null;
        static private object lockobj = new object();
        /// <summary>
        /// Next key to hand out; only ever incremented, so keys of removed waves are never reused
        /// within a run.
        /// </summary>
        static private int unique = 0;
        /// <summary>
        /// Waves is a singleton class
        /// Do not allow instances outside of the class
        /// </summary>
        /// <returns></returns>
        public static Waves Instance()
        {
            // Lazy creation under the shared lock so concurrent first calls cannot build two
            // registries.
            lock (lockobj)
            {
                if (instance == null)
                {
                    instance = new Waves();
                }
            }
            // After Dispose clears the instance, the next call builds a fresh registry.
            return instance;
        }

        // dictionary of waves
        private Dictionary<string, clsWave> waves = new Dictionary<string, clsWave>();
        /// <summary>
        /// Return clsWave object of key
        /// </summary>
        /// <param name="key">wave key</param>
        /// <returns>clsWave</returns>
        public clsWave this[string key]
        { get { return waves[key]; } }

        /// <summary>
        /// Return the number of waves in the dictionary
        /// </summary>
        public int Count
        { get { return waves.Count; } }

        /// <summary>
        /// document memory in use
        /// </summary>
        WaveTracker docMem = new WaveTracker();
        /// <summary>
        /// the MRU list
        /// </summary>
        MRUlist mruList = new MRUlist(Properties.Settings.Default.max_documents);
        /// <summary>
        /// Make the MRUList public
        /// </summary>
        public MRUlist MruList
        { get { return this.mruList;  } }
        /// <summary>
        /// track last wave in focus
        /// </summary>
        public string LastActiveKey;
        /// <summary>
        /// Track last measurement created
        /// </summary>
        public string LastMeasuredKey;

        /// <summary>
        /// Create new wave from a filename
        /// </summary>
        /// <param name="fileName">filename</param>
        /// <returns>clsWave</returns>
        public clsWave NewWave(string fileName)
        {
            // Unlike LoadWave, this does not check that the file exists and lets LoadFile
            // exceptions reach the caller, after taking the wave out of the registry.
            clsWave wave = NewWave();
            try
            {
                wave.LoadFile(fileName, string.Empty);
            }
            catch
            {
                RemoveKey(wave.Key);
                throw;
            }
            return wave;
        }

        /// <summary>
        /// Creates a new undefined wave object
        /// Returns new key
        /// </summary>
        /// <returns>clsWave</returns>
        public clsWave NewWave()
        {
            clsWave wave = null;
            // mutual exclusion
            lock (lockobj)
            {
                // Key assignment, insertion and counter increment happen under one lock, so two
                // callers never get the same key.
                wave = new clsWave();
                // Key becomes unique at creation
                wave.Key = unique.ToString();
                waves.Add(wave.Key, wave);
                unique++;
                // increment doc memory refcount
                docMem.increment();
            }
            return wave;
        }

        /// <summary>
        /// Load a wave from filename
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns>clsWave</returns>
        public clsWave LoadWave(string fileName)
        {
            clsWave wave = null;
            try
            {
                // A missing file yields null with nothing registered; callers must check for null.
                if (System.IO.File.Exists(fileName))
                {
                    // The wave is registered before LoadFile runs, so if loading throws, the
                    // entry is removed from the dictionary, the handler reports it and null is
                    // returned.
                    wave = NewWave();
                    wave.LoadFile(fileName, string.Empty);
                }
            }
            catch (Exception ex)
            {
                if (wave != null)
                {
                    RemoveKey(wave.Key);
                    wave = null;
                }
                ExceptionHandler.HandleException(ex);
            }
            return wave;
        }

        /// <summary>
        /// Returns the Key of the most recently measured
        /// wave (the favored key IF both exist) or
        /// returns the key of the most recently active wave.
        /// Returns a blank string if no such wave exists
        /// Used as an output generator part
        /// </summary>
        /// <returns>string</returns>
        public string GetPreviousKey()
        {
            // Empty string, not null, signals that neither remembered key still names a registered
            // wave.
            string key = string.Empty;
            lock (lockobj)
            {
                // check in this order because we favor measured over active
                if (!string.IsNullOrEmpty(LastMeasuredKey) && waves.ContainsKey(LastMeasuredKey))
                {
                    key = LastMeasuredKey;
                }
                else if (!string.IsNullOrEmpty(LastActiveKey) && waves.ContainsKey(LastActiveKey))
                {
                    key = LastActiveKey;
                }
            }
            return key;
        }

        /// <summary>
        /// Returns whether a key exists
        /// It is a non-existent key if the dictionary does't have it
        /// </summary>
        /// <param name="key">key of clsWave</param>
        /// <returns>true if key exists
        /// false otherwise</returns>
        public bool ContainsKey(string key)
        {
            // Null is rejected here because Dictionary.ContainsKey throws on a null key.
            if (string.IsNullOrEmpty(key))
            {
                return false;
            }
            return waves.ContainsKey(key);
        }

        /// <summary>
        /// Return keys as a list
        /// </summary>
        /// <returns></returns>
        public string[] KeyList()
        {
            // Snapshot copy: callers may remove keys while walking the returned array.
            string[] keylist = new string[waves.Count];
            waves.Keys.CopyTo(keylist, 0);
            return keylist;
        }

        /// <summary>
        /// Return the wave key of a filename
        /// </summary>
        /// <param name="fileName">filename</param>
        /// <returns>key or empty string</returns>
        public string FindFile(string fileName)
        {
            string key = string.Empty;
            // mutual exclusion
            lock (lockobj)
            {
                // First match wins; waves with no AudioFile are skipped by the null-conditional
                // and only match a null fileName. Comparison is exact and case-sensitive.
                foreach (clsWave w in waves.Values)
                {
                    if (w.AudioFile?.FileName == fileName)
                    {
                        key = w.Key;
                        break;
                    }
                }
            }
            return key;
        }

        /// <summary>
        /// Remove a wave entry as specified by its key
        /// </summary>
        /// <param name="key"></param>
        public void RemoveKey(string key)
        {
            // Removing an absent key is a no-op.
            if (waves.ContainsKey(key))
            {
                lock (lockobj)
                {
                    waves.Remove(key);
                }
            }
        }
        /// <summary>
        /// Allow users of this class to hook into events
        /// </summary>
        public event EventHandler<WaveEventArgs> WaveChangedEvent = delegate { };
        /// <summary>
        /// Each event starts with an empty delegate so raising it never needs a null check, even
        /// with no subscribers.
        /// </summary>
        public event EventHandler<WaveEventArgs> WaveExitEvent = delegate { };
        public event EventHandler<WaveEventArgs> WaveResetEvent = delegate { };
        public event EventHandler ViewShownEvent = delegate { };
        public event EventHandler ViewCreateEvent = delegate { };
        public event EventHandler ViewDeleteEvent = delegate { };

        /// <summary>
        /// Provide a way to raise the event exported by this class
        /// </summary>
        /// <param name="fileName">Filename of changed document</param>
        public void OnWaveChange(string fileName)
        {
            // Handlers run synchronously on the caller's thread, outside the registry lock.
            WaveChangedEvent(this, new WaveEventArgs(fileName));
        }

        public void OnWaveExit(string fileName)
        {
            WaveExitEvent(this, new WaveEventArgs(fileName));
        }

        public void OnWaveReset(string fileName)
        {
            WaveResetEvent(this, new WaveEventArgs(fileName));
        }

        public void OnViewShown()
        {
            ViewShownEvent(this, new EventArgs());
        }
        public void OnViewCreate()
        {
            ViewCreateEvent(this, new EventArgs());
        }
        public void OnViewDelete()
        {
            ViewDeleteEvent(this, new EventArgs());
        }
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    mruList.Dispose();
                    mruList = null;
                    waves.Clear();
                    waves = null;
                    // Clearing the static instance lets Instance() create a new registry
                    // afterwards; this object's dictionary and MRU list are null from here on.
                    instance = null;
                    docMem.Dispose();
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Declare a foreach enumeration
        /// </summary>
        /// <returns>IEnumerator of waves</returns>
        public IEnumerator<clsWave> GetEnumerator()
        {
            // ElementAt makes each step walk the dictionary from the start, so a full pass over n
            // waves costs about n squared over two steps; adding or removing waves during the loop
            // shifts positions.
            for (int i = 0; i < waves.Count; i++)
            {
                yield return waves.ElementAt(i).Value;
            }
        }
    }
}
