/*
 * Manages the Amphion network speakers found by DeviceDiscovery and exposes the selected one as a
 * Player. Activate registers callbacks with discovery. A found host goes through DiscoveryUpdate
 * into AddIP, which lists a device only after its web socket opens. A lost host goes through
 * RemoveDevice into DiscoveryRemove. Device events keep selection exclusive and forward gain and
 * progress to the base Player. Upload, play, gain and file checks act on the selected device,
 * which is looked up on each access, and fall back to a default or an error code when none is
 * selected.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Windows.Forms;
using static IxvoRix.AudioFile;
using PrideRia.Domain.Stimulus;
using PrideRia.Services;
using FormatType = IxvoRix.AudioFile.FormatType;

namespace PrideRia.Domain.Audio.Amphion
{
    public class AmphionPlayer : Player
    {
        private List<Amphion> _list = new List<Amphion>();
        private DeviceDiscovery _discoverer;
        private string _selectedID = null;

        public AmphionPlayer() : base()
        {
            _discoverer = DeviceDiscovery.GetInstance();

            _player = null;
            _stimPlayer = new AmphionStimulusPlayer(this);
        }

        private void DiscoveryUpdate(string ipString, string label)
        {
            // Strings that do not parse as an IP address are dropped without notice.
            if (IPAddress.TryParse(ipString, out IPAddress ip))
            {
                AddIP(ip, label);
            }
        }
        internal override bool IsAddressAllowed(IPAddress address)
        {
            // Returns true when the address was already listed or has just been connected, with
            // its text form used as the label.
            return AddIP(address, address?.ToString());
        }

        public bool AddIP(IPAddress address, string label)
        {
            // Devices are matched by the text form of their address, so the same host is listed at
            // most once.
            var found = (_list.Find(x => x.Address.ToString() == address.ToString()) != null);

            if (!found)
            {
                var a = new Amphion(address?.ToString())
                {
                    Label = label,
                };

                // A disconnect only tells discovery to forget the host; the list entry itself is
                // removed in DiscoveryRemove.
                a.ConnectionEvent += (xxx, e) =>
                {
                    if (!e.Connected)
                    {
                        _discoverer.RemoveHostByAddress(((Amphion)xxx).Address);
                    }
                };
                a.SelectedEvent += A_SelectedChangedEvent;
                a.GainEvent += A_GainEvent;
                a.ProgressEvent += A_ProgressEvent;

                if (a.OpenWebSocket())
                {
                    Trace.TraceInformation($"ADDED TVMC-8: {a.Label} ({a.Address}) to list");

                    _list.Add(a);

                    // The first device to join becomes selected, so a single speaker works without
                    // any user choice.
                    if (_list.Count == 1)
                    {
                        _list[0].Selected = true;
                    }

                    Trace.TraceInformation($"FINISHED WITH NEW AMPHION");

                    this.OnPlayerUpdate();
                    found = true;
                }
                else
                {
                    Trace.TraceInformation($"FAILED TO OPEN WEBSOCKET {a.Label} ({a.Address}). REMOVING THIS DEVICE.");
                    // A device whose socket fails to open is disposed and not listed; found stays
                    // false, so the caller sees the address as rejected.
                    a.Dispose();
                }
            }

            return found;
        }

        private void DiscoveryRemove(string ip)
        {
            var lastIdx = _list.FindIndex(x => x.Address.ToString() == ip);
            if (lastIdx >= 0)
            {
                var a = _list[lastIdx];

                // The socket is closed and the handlers are detached before disposal, so events
                // from the closing device no longer reach this player.
                a.CloseWebSocket();

                a.SelectedEvent -= A_SelectedChangedEvent;
                a.GainEvent -= A_GainEvent;
                a.ProgressEvent -= A_ProgressEvent;

                a.Dispose();

                if (_list.Remove(a))
                {
                    this.OnPlayerUpdate();
                }
            }
        }

        #region Event Handlers
        private void A_SelectedChangedEvent(object sender, BooleanEventArgs e)
        {
            // Only a selection spreads to the others. Deselecting a device leaves the rest alone,
            // so no device may end up selected.
            if (e.Value)
            {
                var sel = (Amphion)sender;
                foreach (var a in _list)
                {
                    if (a != sel)
                    {
                        a.Selected = false;
                    }
                }
            }
        }

        private void A_GainEvent(object sender, GainEventArgs e)
        {
            var a = (Amphion)sender;
            // Gain changes from devices that are not selected are ignored.
            if (a.Selected)
            {
                this.OnGainUpdate(e.Gain);
            }
        }
        private void A_ProgressEvent(object sender, ProgressEventArgs e)
        {
            // Progress from any listed device is forwarded, not only from the selected one.
            this.OnProgress((short)e.Percent);
        }

        #endregion

        #region Properties

        public string Id
        {
            get => _selectedID;
            set => _selectedID = value;
        }

        public override string Adapter => PlayerHolder.DefaultKey;

        public string Name => _selectedAmphion != null ? _selectedAmphion.Label : PlayerHolder.DefaultKey;

        public override short MaxChannels => 2;

        public override int MaxDevices => _list.Count;

        public bool Connected => _selectedAmphion?.Connected ?? false;

        public override bool IsWireless => true;

        #endregion

        #region Interface Implementation

        public override void Activate()
        {
            string ip = Resources2.StringResource221();
            // The discovery key comes from a resource string, and DeActivate must pass the same
            // key to Unregister.
            _discoverer.Register(ip, DiscoveryUpdate, RemoveDevice);
        }

        public override void DeActivate()
        {
            string ip = Resources2.StringResource221();
            _discoverer.Unregister(ip);

            //Remove all tvmc8 devices and dispose them
            foreach (var a in _list)
            {
                a.Dispose();
            }
            _list.Clear();
        }

        public bool FileExists(string name)
        {
            if (_selectedAmphion?.SignalExists(name) ?? false)
            {
                return (true);
            }
            return (false);
        }

        public Error SendSignal(string path, System.Threading.CancellationToken token)
        {
            // Task.Run with Result blocks the caller until the upload finishes while keeping the
            // async continuations off its synchronization context, so a UI-thread caller does not
            // deadlock; E_UPLOAD when no device is selected.
            return _selectedAmphion != null ? System.Threading.Tasks.Task.Run(async () => await _selectedAmphion.SendSignalAsync(path, token)).Result : Error.E_UPLOAD;
        }

        public Error Play(string name)
        {
            return _selectedAmphion != null ? System.Threading.Tasks.Task.Run(async () => await _selectedAmphion.PlayAsync(name)).Result : Error.E_NOK;
        }

        public void Stop()
        {
            _selectedAmphion?.Stop();
        }

        #endregion

        #region Properties

        public override float SoftwareVolume
        {
            get => (float)(_selectedAmphion == null ? 0f : _selectedAmphion.Gain);
            set
            {
                if (_selectedAmphion != null)
                {
                    _selectedAmphion.Gain = value;
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Scans the list on each use, so it follows the current selection; A_SelectedChangedEvent
        /// keeps at most one device selected.
        /// </summary>
        private Amphion _selectedAmphion => _list.Find(x => x.Selected);

        private void RemoveDevice(string ip)
        {
            DiscoveryRemove(ip);
        }

        #endregion

        public override bool Test(short channels, int rate, FormatType format)
        {
            // The format is not checked. Two channels at exactly PlayerHolder.SampleRate pass, and
            // three channels fail.
            return (channels <= 2 && rate == PlayerHolder.SampleRate);
        }

        internal override Control GetDisplayControl(int index)
        {
            // A new control is built on each call, and the index must be below MaxDevices.
            return new AmphionControl(_list[index]);
        }

        #region Overrides

        public override string ToString()
        {
            return this.Name;
        }

        protected override void Dispose(bool disposing)
        {
            // From a finalizer only the base runs, and the device list is left alone.
            if (!disposing)
            {
                Trace.TraceInformation("NOT IMPLEMENTED CORRECTLY");
                base.Dispose(false);
                return;
            }

            DeActivate();
            base.Dispose(true);
        }

        #endregion
    }
}
