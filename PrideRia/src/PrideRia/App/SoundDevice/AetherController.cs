/*
 * Keeps one shared controller, created lazily under a lock, that backs the Aether options form. It
 * fills a list box with one entry per recorder channel, remembers the entry the user picks and
 * makes that device blink, and builds the web address the form then opens. A device must be picked
 * before the address is asked for.
 */
using System;
using System.Windows.Forms;
using PrideRia.Domain;
using PrideRia.Domain.Audio.Aether;
using PrideRia.Services;
using PrideRia.Services.UI;

namespace PrideRia.App.SoundDevice
{
    public class AetherController : IDisposable
    {
        AetherController() { }

        #region Factory Implementation

        static AetherController _instance = null;
        static object _instance_lock_object = new Object();

        /// <summary>
        /// Creation happens inside the lock, so threads calling at the same time get the same
        /// instance; later calls return it unchanged.
        /// </summary>
        public static AetherController Instance()
        {
            lock (_instance_lock_object)
            {
                if (_instance == null)
                {
                    _instance = new AetherController();
                }
            }
            return _instance;
        }

        #endregion Factory Implementation
        #region Public Methods

        /// <summary>
        /// Displays the Aether options form
        /// </summary>  
        public void Show()
        {
            frmAetherOptions f = new frmAetherOptions(this);
            f.Show();
        }

        internal void PopulateList(ListBox list)
        {
            list.Items.Clear();
            AetherRecorder recorder = AetherAudio.GetRecorder();
            // Adds one entry per channel index from 0 to MaxChannels - 1, shown as label, a dash,
            // then name, with the Aether object kept as the item data.
            for (int i = 0; i < recorder.MaxChannels; i++)
            {
                Aether server = recorder.GetAether(i);
                list.Items.Add(new ListItemEx<Aether>(server.Label + " - " + server.Name, server));
            }
        }

        #endregion Public Methods

        #region Private methods

        Aether selectedAether;
        internal void SelectAether(object listItem)
        {
            selectedAether = (listItem as ListItemEx<Aether>).ItemData;
            selectedAether.Blink();
        }

        /// <summary>
        /// Reads the device stored by SelectAether, so that call must come first; port 8080 is
        /// fixed in the result.
        /// </summary>
        internal Uri GetAddressUri()
        {
            return new Uri(@"http://" + selectedAether.Address?.ToString() + @":8080/");
        }
        #endregion Private methods

        bool _is_disposed;

        /// <summary>
        /// Only records that disposal happened; nothing is released here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_is_disposed == false)
            {
                _is_disposed = true;

            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
    }
}
