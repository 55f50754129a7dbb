using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PrideRia.App.Settings;


namespace PrideRia.Services
{
    public class MRUlist : IDisposable
    {
        #region Members
        private List<string> _items;                  //MRU List 
        private string _section;               //Settings section
        private short _maxDepth;                      //MRU list items in MRU list (MRU.Depth)
        private bool m_bDisposed;
        #endregion

        #region Events
        public event EventHandler MRUlistChange = (a,b) => { };
        #endregion

        #region Constructors
        public MRUlist() : this("General")
        {
        }
        /// <summary>
        /// Loads slots 0..Depth from settings keys "MRU.&lt;section&gt;.&lt;i&gt;", which is
        /// Depth+1 entries including empty ones.
        /// </summary>
        public MRUlist(string section)
        {
            _section = section;
            _maxDepth = (short)Settings.Instance().ReadSetting("MRU.Depth", 10);
            _items = new List<string>(_maxDepth);

            //load from persitent storage
            read();
        }
        #endregion //Constructors

        #region Public Methods

        /// <summary>
        /// Moves or adds an item to the head. The list is never trimmed, so write() persists only
        /// the first Depth+1 entries.
        /// </summary>
        public string MRUitem
        {
            set
            {
                //if item exists, remove it
                if (_items.Contains(value))
                    _items.Remove(value);

                //add to the head of the list
                _items.Insert(0, value);

                //notify listeners
                onMRUchange();
            }
        }

        public string Section
        {
            get { return _section; }
            // Changing the section discards the current items without saving them and loads the
            // new section.
            set
            {
                _section = value;
                _items.Clear();
                read();
            }
        }
        public string GetMRUitem(short Index)
        {
            // Index may equal _maxDepth, the last of the Depth+1 slots loaded by read().
            if ((Index >= 0) && (Index <= _maxDepth))
                return _items[Index];
            else
                return string.Empty;
        }
        #endregion //Public Methods

        #region Private Methods

        /// <summary>
        /// Read MRU list from persistent storage
        /// </summary>
        private void read()
        {
            //Read storage entries
            for (short i = 0; i <= _maxDepth; i++)
                _items.Add(Settings.Instance().ReadSetting("MRU." + _section + "." + i.ToString(), string.Empty));
        }

        /// <summary>
        /// Write MRU list to storage
        /// </summary>
        private void write()
        {
            //Write MRU list to persistent storage
            for (int i = 0; i <= _maxDepth; i++)
                Settings.Instance().WriteSetting("MRU." + _section + "." + i.ToString(), _items[i]);
        }

        private void onMRUchange()
        {
            //Raise Event
            EventArgs e = new EventArgs();
            MRUlistChange(this, e);
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Writes the MRU list to storage and suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);

        }

        /// <summary>
        /// Writes the MRU list to storage when called from Dispose.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!m_bDisposed)
            {
                // Items are persisted only through Dispose(true); dropping the object without
                // Dispose loses changes.
                if (disposing)
                {
                    write();
                }
            }
            m_bDisposed = true;

        }
        #endregion

    }
}
