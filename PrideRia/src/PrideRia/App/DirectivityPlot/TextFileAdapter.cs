/*
 * Wraps a plain text file for callers that use the IFileAdapter interface. It never reports audio,
 * always reports one channel and a sample rate of 48000, and gives out its content only as a list
 * of curves. The constructor only stores the file name and creates a CurveFileReader. The file is
 * read when GetCurves is called, and it is read again on every call.
 */
#region Using

using System;
using System.Collections.Generic;
using PrideRia.Services;
using System.IO;


#endregion

namespace PrideRia.App.DirectivityPlot
{
    /// <summary>
    /// Diese Klasse kapselt das Lesen von reinen Textdateien
    /// Aus dieser Datei können nur Curven bezogen werden
    /// </summary>
    public class TextFileAdapter : IFileAdapter, IDisposable
    {
        private int m_result;
        private bool m_disposed = false;
        private string m_filename;
        /// <summary>
        /// Set to 48000 here and never assigned anywhere else in this class, so SampleRate always
        /// returns it.
        /// </summary>
        private int samplerate = 48000;
        private CurveFileReader m_peakloader;

        #region Event Stuff

        public event EventHandler Change = delegate { };
        public event EventHandler Exit = delegate { };

        #endregion Event Stuff


        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="file">Filename to load</param>
        internal TextFileAdapter( string file )
        {
            m_filename = file;
            m_peakloader = new CurveFileReader();
        }

        /// <summary>
        /// Has this file got an audio stream?
        /// </summary>
        public bool IsAudioFile
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// File has always one channel
        /// </summary>
        public short Channels
        {
            get
            {
                return 1;
            }
        }

        public string FileName
        {
            get
            {
                return m_filename;
            }
        }

        public int SampleRate
        {
            get
            {
                return samplerate;
            }
        }

        public int SampleCount
        {
            get
            {
                return m_result;
            }
        }

        public double[] Gain
        {
            get
            {
                // A new one-element array is built on every read, so its single entry is always 0,
                // and changing it has no effect on later reads.
                return new double[ 1 ];
            }
        }

        public double[] GetData( short channel )
        {
            throw new NotImplementedException();
        }

        internal List<Curve> GetCurves()
        {
            // Any problem with the file shows up only here and not when the adapter is built,
            // because the name goes to the reader unchecked on each call.
            return m_peakloader.ReadCurves( m_filename );
        }

        // Das Zerstoerungsmonster
        protected virtual void Dispose( bool disposing )
        {
            m_disposed = true;
        }

        public void Dispose()
        {
            Dispose( true );
            // Tells the runtime not to run a finalizer for this object once Dispose has been
            // called.
            GC.SuppressFinalize( this );
        }
    }
}
