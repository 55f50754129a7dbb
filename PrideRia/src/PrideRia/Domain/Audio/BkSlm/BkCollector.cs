/*
 * Tracks the sound level meters found on the network and hands each one a channel number. Start
 * registers callbacks with the DeviceDiscovery singleton, and those callbacks add or remove meters
 * by IP string. Adding is asynchronous: a meter joins the list only after it reports ready, and it
 * is announced only after its label is read and status polling has started. Each meter's state and
 * connection events are forwarded through this collector's own events, and a reported disconnect
 * also asks discovery to drop that host. Writes to the list are made under a shared lock.
 */
using PrideRia.Domain;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;

namespace PrideRia.Domain.Audio.BkSlm
{
    public class BkCollector : IDisposable, IEnumerable<SoundLevelMeter>
    {
        /// <summary>
        /// Holds only meters that passed WaitReady, each with a channel that no other entry uses.
        /// </summary>
        List<SoundLevelMeter> _collection;
        bool _disposed = false;
        /// <summary>
        /// The event delegates start as empty delegates, so they can be invoked without a null
        /// check even when there are no subscribers.
        /// </summary>
        private EventHandler<CollectionEventArgs> CollectionUpdate = delegate { };

        EventHandler<StateEventArgs<SoundLevelMeter.SlmState>> _stateChange = delegate { };
        EventHandler<ConnectionEventArgs> _connectionEvent = delegate { };

        object _synlocker = new object();

        public event EventHandler<CollectionEventArgs> CollectionUpdateEvent
        {
            add { CollectionUpdate += value; }
            remove { CollectionUpdate -= value; }
        }

        public event EventHandler<StateEventArgs<SoundLevelMeter.SlmState>> StateChangeEvent
        {
            add { _stateChange += value; }
            remove { _stateChange -= value; }
        }

        public event EventHandler<ConnectionEventArgs> ConnectionEvent
        {
            add { _connectionEvent += value; }
            remove { _connectionEvent -= value; }
        }

        public BkCollector()
        {

            Trace.TraceInformation("SlmBkCollector Constructed");
            _collection = new List<SoundLevelMeter>();
        }

        /// <summary>
        /// Discovery callback for a newly seen host. An IP string that does not parse is ignored.
        /// </summary>
        private void GetIPFromZeroconf(string ip, string label)
        {
            IPAddress address;

            if (IPAddress.TryParse(ip, out address))
            {
                AddIP(address, label);  
            }
        }

        /// <summary>
        /// Looks up the meter by comparing its address as a string. It unhooks the forwarding
        /// handlers before removing the meter, then raises CollectionUpdate with false and the
        /// freed channel. An IP with no match does nothing.
        /// </summary>
        private void RemoveIPFromZeroconf(string ip)
        {
            var fnd = _collection.FindIndex(c => c.Address.ToString() == ip);

            if (fnd != -1)
            {
                var bkSlm = _collection[fnd];
                Trace.TraceInformation($"Remove BkSLM as label:{bkSlm.Label}, channel{bkSlm.Channel}");
                bkSlm.StateChange -= _bkSlm_StateChange;
                bkSlm.ConnectionEvent -= _bkSlm_ConnectionEvent;
                lock (_synlocker)
                {
                    _collection.RemoveAt(fnd);
                }
                Trace.TraceInformation("Update UI");
                CollectionUpdate(bkSlm, new CollectionEventArgs(bkSlm.Channel, false));
            }
        }

        public void RemoveIP(IPAddress address)
        {
            RemoveIPFromZeroconf(address.ToString());
        }

        public void AddIP(IPAddress address)
        {
            AddIP(address, address?.ToString());
        }

        /// <summary>
        /// Skips any address already in the list, compared by string. Otherwise it returns at once,
        /// because AddMeters is async void, so the meter appears later or not at all.
        /// </summary>
        public void AddIP(IPAddress address, string label)
        {
            if (_collection.Find(c => c.Address.ToString() == address.ToString()) == null)
            {
                Trace.TraceInformation("Start to add ip on BKSLMCollection: " + address.ToString());
                var bkSlm = new SoundLevelMeter(address?.ToString());
                bkSlm.Label = label;

                Trace.TraceInformation($"Start to add to BKSlm as label:{bkSlm.Label}, ip:{bkSlm.Address}");

                AddMeters(new List<SoundLevelMeter>() { bkSlm });
            }
        }

        /// <summary>
        /// Fire-and-forget. A meter whose WaitReady yields false is skipped and never joins the
        /// list.
        /// </summary>
        private async void AddMeters(List<SoundLevelMeter> meters)
        {
            foreach (SoundLevelMeter item in meters)
            {
                if (!await item.WaitReady())
                    continue;

                lock (_synlocker)
                {
                    // Picks the lowest free channel from 0 upward. For example, with channels 0, 1
                    // and 3 taken, the loop tries 0, 1 and 2 and stops at 2. The check runs under
                    // the lock, so two adds cannot take the same number.
                    if (_collection.Count > 0)
                    {
                        item.Channel = 0;
                        while (_collection.FindIndex(c => c.Channel == item.Channel) != -1)
                        {
                            item.Channel++;
                        }
                    }
                    else
                        item.Channel = 0;
                    Trace.TraceInformation($"Start to add BKStereoSLM, label:{item.Label}, channel:{item.Channel}");
                    _collection.Add(item);
                }

                // Handlers are attached only after the meter is in the list, which is the state
                // that RemoveIPFromZeroconf expects when it detaches them.
                item.StateChange += _bkSlm_StateChange;
                item.ConnectionEvent += _bkSlm_ConnectionEvent;
                item.Name = item.Label;
                item.NickName = await item.GetLabelOfBkSlm();

                await item.StartStatusAsync();

                Trace.TraceInformation("Update UI: " + item.Label);
                // Subscribers learn of the meter only after its nickname is set and status polling
                // has begun.
                CollectionUpdate(item, new CollectionEventArgs(item.Channel, true));
            }
        }

        /// <summary>
        /// Registers the discovery pattern along with the add and remove callbacks. Any exception
        /// is traced and not rethrown, so Start never fails to its caller.
        /// </summary>
        public void Start()
        {
            try
            {
                string jsonPattern = Resources2.StringResource388();
                DeviceDiscovery.GetInstance().Register(jsonPattern, GetIPFromZeroconf, RemoveIPFromZeroconf);
            }
            catch(Exception e)
            {
                Trace.TraceError("SlmBkCollector StartUpdate error: " + e.Message);
            }
        }

        /// <summary>
        /// Unregisters the same pattern that Start used. Errors are traced in the same way.
        /// </summary>
        public void Stop()
        {
            try
            {
                string jsonPattern = Resources2.StringResource388();
                DeviceDiscovery.GetInstance().Unregister(jsonPattern);
            }
            catch (Exception e)
            {
                Trace.TraceError("SlmBkCollector StartUpdate error: " + e.Message);
            }
        }

        /// <summary>
        /// A disconnect is passed to discovery as a host removal before the event is forwarded to
        /// subscribers.
        /// </summary>
        void _bkSlm_ConnectionEvent(object sender, ConnectionEventArgs e)
        {
            if (e.Connected == false)
                DeviceDiscovery.GetInstance().RemoveHostByAddress(((SoundLevelMeter)sender).Address);
            _connectionEvent(sender, e);
        }


        void _bkSlm_StateChange(object sender, StateEventArgs<SoundLevelMeter.SlmState> e)
        {
            _stateChange(sender, e);
        }

        #region IDisposable Members

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                _disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
        #endregion


        #region IEnumerable Members

        /// <summary>
        /// Enumerates a copy of the list taken under the lock, so an add or remove from the async
        /// path during enumeration does not affect it.
        /// </summary>
        public IEnumerator<SoundLevelMeter> GetEnumerator()
        {
            lock (_synlocker)
            {
                return new List<SoundLevelMeter>(_collection).GetEnumerator();
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        public int Count { get { return _collection.Count; } }

        /// <summary>
        /// Returns null instead of throwing when i is at or beyond Count.
        /// </summary>
        public SoundLevelMeter this[int i]
        {
            get
            {
                if (i < _collection.Count)
                    return _collection[i];
                else
                    return null;
            }
        }
    }
}
