using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Diagnostics;
using System.Linq.Expressions;
using PrideRia.App.Settings;
using PrideRia.Services;
using System.Net.Http;
using System.Net.Http.Headers;

namespace PrideRia.Domain.Audio.Aether
{
    /// <summary>
    /// Class to hold AUDIO wide utility functions
    /// </summary>
    public static class AetherAudio
    {
        /// <summary>
        /// Fixed at 48000 samples per second. Nothing shown here changes it.
        /// </summary>
        internal static int SampleRate = 48000;
        internal static string DefaultDevice = "AetherLab";
        private static AetherRecorder m_Recorder = null;

        /// <summary>
        /// Utility function to validate a device name
        /// </summary>
        /// <param name="Name">Name to validate</param>
        /// <returns>True is name matches the preferred device name</returns>
        /// 
        public static bool IsValidDeviceName( string Name )
        {
            // Exact, case-sensitive match against DefaultDevice. A null Name returns false.
            return Name == DefaultDevice;
        }

        public static string GetDeviceId( string Name, string Id )
        {
            return null;
        }

        public static string GetDefaultCaptureId()
        {
            return DefaultDevice;
        }

        public static string GetDefaultRenderId()
        {
            return DefaultDevice;
        }

        public static AetherRecorder GetRecorder()
        {
            // Only one recorder is kept. Asking for a new one disposes the one handed out before,
            // so a caller still holding it is left with a disposed object.
            if( m_Recorder != null )
                m_Recorder.Dispose();
            m_Recorder = new AetherRecorder();
            return m_Recorder;
        }

        public static void DisposeRecorder()
        {
            // Safe to call more than once. After the first call m_Recorder is null and nothing
            // further happens.
            if( m_Recorder != null )
            {
                m_Recorder.Dispose();
                m_Recorder = null;
            }
        }
    }

    /// <summary>
    /// Aether audio device collection
    /// </summary>
    public class AetherCollector : IDisposable, IEnumerable<Aether>
    {
        List<Aether> m_Collection;
        /// <summary>
        /// Each handler starts as an empty delegate, so it can be invoked without a null check even
        /// when nobody has subscribed.
        /// </summary>
        EventHandler<CollectionEventArgs> m_CollectionUpdate_EventHandler = delegate ( object sender, CollectionEventArgs e ) { };
        EventHandler<StateEventArgs<Aether.State_t>> m_States_EventHandler = delegate ( object sender, StateEventArgs<Aether.State_t> e ) { };
        EventHandler<ConnectionEventArgs> m_Connections_EventHandler = delegate ( object sender, ConnectionEventArgs e ) { };
        Thread m_Collector;
        object m_SyncLock = new object();
        CancellationTokenSource m_cancellationSource = new CancellationTokenSource();
        /// <summary>
        /// Announcements arrive on this port. Discovery replies use ListenPort + 2 (30002 with the
        /// default).
        /// </summary>
        internal static int ListenPort = 30000;

        int m_DefaultTimeout = 5;

        /// <summary>
        /// An auto-reset event: one Set wakes the collector for one pass, then it clears itself.
        /// </summary>
        AutoResetEvent m_Signal = new AutoResetEvent( false );

        public AetherCollector()
        {
            m_Collection = new List<Aether>();
            
            //  create our collection maintenance thread
            m_Collector = new Thread( new ParameterizedThreadStart( CollectorThread ) );
            m_Collector.Priority = ThreadPriority.Normal;
            m_Collector.Name = "AetherCollection";
            // Replaces the source created by the field initializer. The thread and the listener
            // must both get a token from this one source, so that Stop and Dispose cancel both.
            m_cancellationSource = new CancellationTokenSource();
            m_Collector.Start( m_cancellationSource.Token );

            //  listen for new announcements
            Task.Run(() => LocalNetworkListenerAsync( m_Signal, m_cancellationSource.Token ));

        }

        /// <summary>
        /// Event to notify subscriber of collection changes
        /// </summary>
        public event EventHandler<CollectionEventArgs> CollectionUpdateEvent
        {
            // Add and remove take the lock, but the handlers are invoked without it.
            add { lock( m_SyncLock ) m_CollectionUpdate_EventHandler += value; }
            remove { lock( m_SyncLock ) m_CollectionUpdate_EventHandler -= value; }
        }

        /// <summary>
        /// Event to notify subscriber of aether state changes
        /// </summary>
        public event EventHandler<StateEventArgs<Aether.State_t>> StateChangeEvent
        {
            add { lock( m_SyncLock ) m_States_EventHandler += value; }
            remove { lock( m_SyncLock ) m_States_EventHandler -= value; }
        }

        /// <summary>
        /// Event to notify subscriber of aether connection state changes
        /// </summary>
        public event EventHandler<ConnectionEventArgs> ConnectionEvent
        {
            add { lock( m_SyncLock ) m_Connections_EventHandler += value; }
            remove { lock( m_SyncLock ) m_Connections_EventHandler -= value; }
        }

        /// <summary>
        /// Stops the collector thread from processing any more device announcements
        /// </summary>
        public void Stop()
        {
            m_cancellationSource.Cancel();
        }

        /// <summary>
        /// Number of Aether devices we have found and are currently tracking
        /// </summary>
        public int Count
        {
            get
            {
                lock( m_SyncLock ) return m_Collection.Count;
            }
        }

        /// <summary>
        /// Index accesser for getting a specific aether by the collector's channel assignment
        /// </summary>
        /// <param name="i">Channel to locate</param>
        public Aether this[int i]
        {
            get
            {
                // Only indexes past the end return null. A negative i still throws from List.
                lock( m_SyncLock )
                {
                    if( i >= m_Collection.Count )
                        return null;
                    return m_Collection[i];
                }
            }
        }

        /// <summary>
        /// Implementation of IEnumerable interface
        /// </summary>
        /// <returns>Enumerator</returns>
        public IEnumerator<Aether> GetEnumerator()
        {
            lock( m_SyncLock ) return m_Collection.ToList().GetEnumerator();
        }

        /// <summary>
        /// Implementation of IEnumerable interface
        /// </summary>
        /// <returns>Enumerator</returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            lock( m_SyncLock ) return m_Collection.ToList().GetEnumerator();
        }

        /// <summary>
        /// Thread to keep the local device collection up to date.  
        /// Discovers new devices on the network.  Manages removal of non-responding devices.
        /// </summary>
        /// <param name="a">Cancellation token</param>
        private void CollectorThread( object a )
        {
            // The thread is started with a boxed CancellationToken, so this cast must match what
            // Start is passed.
            CancellationToken cancel = (CancellationToken)a;

            //  main thread loop, 
            try
            {
                while( !cancel.IsCancellationRequested )
                {
                    bool notify = false;

                    //  new networked device discovery
                    List<Aether> ittr = DiscoverDeviceCollection( );
                    // Null or an empty list means nothing new, so subscribers are not notified.
                    if( ittr?.Count > 0 )
                    {
                        AddDevices( ittr );
                        notify = true;
                    }
                        

                    //  local device discovery
                    ittr = DiscoverLocalDeviceCollection( );
                    if( ittr?.Count > 0 )
                    {
                        AddDevices( ittr );
                        notify = true;
                    }

                    //  notify collection change subscribers
                    if( notify )
                    {
                        m_CollectionUpdate_EventHandler( this, new CollectionEventArgs( 0, true ) );
                        // Runs after the first pass that finds devices. Later passes run at lower
                        // priority.
                        m_Collector.Priority = ThreadPriority.BelowNormal;
                    }

                    //  wait for an LAN Audio Module to Network Announcement signal, or timeout or cancel and repeat
                    WaitHandle.WaitAny( new WaitHandle[] { cancel.WaitHandle, m_Signal }, new TimeSpan( 0, 0, 30 ) );
                }
            }
            catch( Exception e )
            {
                Trace.TraceError( "Aether Collector(thread-terminal): " + e.Message );
            }
        }

        private void AddDevices( List<Aether> ittr )
        {
            lock( m_SyncLock )
            foreach( Aether entry in ittr )
            {
                // The channel equals the list index, and that is what the indexer relies on.
                // Entries are only appended, and are removed only in Dispose.
                entry.Channel = m_Collection.Count;
                entry.SetTime();
                entry.StateChange += Entry_StateChange;
                entry.ConnectionEvent += Entry_ConnectionEvent;
                // Handlers are attached before the timer starts, so the first state or connection
                // event is not missed.
                entry.StartConnectionTimer();
                m_Collection.Add( entry );
            }
        }

        /// <summary>
        /// UDP-based LAN Audio Module announcement listener for LAN-based Audio Module Device Announcements.  
        /// Devices should subscribe if they are open for access.
        /// </summary>
        /// <param name="Signal">Signal set when a device announces itself</param>
        /// <param name="Cancellation">Cancellation signaler from the parent tread</param>
        private async Task LocalNetworkListenerAsync( AutoResetEvent Signal, CancellationToken Cancellation )
        {
            try
            {
                //  create the UDP listener
                UdpClient listener = new UdpClient( ListenPort );

                //  infinite loop, until cancel
                while( !Cancellation.IsCancellationRequested )
                {
                    UdpReceiveResult ppp = await listener.ReceiveAsync().WaitOrCancel( Cancellation );
                    string json = Encoding.UTF8.GetString( ppp.Buffer );
                    var deviceData = JsonConvert.DeserializeObject<Dictionary<string, string>>( json );
                    // Only messages carrying DeviceName wake the collector. Any other JSON object
                    // is ignored. Input that isn't JSON ends the listener through the catch.
                    if( deviceData.ContainsKey( "DeviceName" ) )
                    {
                        Signal.Set();
                        Trace.TraceInformation("AetherAudio: New device announcement");
                    }
                }
                listener.Dispose( );
                listener = null;
            }
            catch( Exception e )
            {
                Trace.TraceError( "Aether Collector(udp-terminal): " + e.Message );
            }
        }


        private List<Aether> DiscoverDeviceCollection()
        {
            // The discovery payload broadcast on every usable interface.
            byte[] hello = Encoding.UTF8.GetBytes( "HELLO" );

            //  bucket to hold the devices we find for the caller to add into the 
            //  cannonical list
            List<Aether> possibles = new List<Aether>();

            //  how long to wait for devices to report in
            DateTime now = DateTime.Now.AddSeconds( PrideRia.App.Settings.Settings.Instance().ReadSetting("AetherAudio.BroadcastTimeoutSeconds", m_DefaultTimeout) );

            int threadCount = 0;
            Thread[] adapterThreads;
            NetworkInterface[] adapters = NetworkInterface.GetAllNetworkInterfaces( );
            // The first guess is one thread per adapter. It can grow, because an adapter may have
            // several IPv4 addresses.
            adapterThreads = new Thread[ adapters.Length ];

            //  find our network adapters that support broadcast and are not the loop-back device
            foreach( NetworkInterface adain in adapters )
            {
                // Only IPv4 interfaces that are up and support multicast are used. The loopback
                // interface is skipped just below.
                if( adain.Supports( NetworkInterfaceComponent.IPv4 ) && adain.OperationalStatus == OperationalStatus.Up && adain.SupportsMulticast )
                {
                    int OperationIndex = adain.GetIPProperties().GetIPv4Properties().Index;
                    if( NetworkInterface.LoopbackInterfaceIndex != OperationIndex )
                    {
                        foreach( UnicastIPAddressInformation uip in adain.GetIPProperties().UnicastAddresses )
                        {
                            if( uip.Address.AddressFamily == AddressFamily.InterNetwork )
                            {

                                
                                //  lambda capture
                                IPEndPoint localIP = new IPEndPoint( uip.Address.MapToIPv4(), 0 );

                                if( threadCount == adapterThreads.Length )
                                    Array.Resize( ref adapterThreads, threadCount * 2 + 1 );

                                adapterThreads[threadCount] = new Thread( new ThreadStart(() =>
                                {
                                    UdpClient caster = null;
                                    //  関連付けられたUDPネットワークインタフェースを取得して
                                    //  ブロードキャストで探索データを投げる、応答を待って



                                    try
                                    {
                                    caster = new UdpClient( localIP );
                                    caster.Client.SetSocketOption( SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1 );
                                    caster.Client.SetSocketOption( SocketOptionLevel.Socket, SocketOptionName.DontRoute, 1 );
                                    IPEndPoint bcast = new IPEndPoint( IPAddress.Broadcast, ListenPort + 2 );
                                    caster.Send( hello, hello.Length, bcast );

                                    //  loop, accepting UDP packets back from the wire, in the form of JSON encoded packets that
                                    //  describe an LAN Audio Module supported device and what capabilities it has.  
                                    Task<UdpReceiveResult> future = null;
                                    while( DateTime.Now.CompareTo( now ) < 0 )
                                    {
                                        if( future == null )
                                            future = caster.ReceiveAsync();
                                        // Waits at most 500 ms per pass, keeping an unfinished receive
                                        // for the next pass, so the deadline is
                                        // checked at least twice a second. A receive left pending
                                        // when the socket closes ends up in the empty catch.
                                        if( future.Wait( 500 ) )
                                            try   // when we're finished and close the endpoint, this is where it unwinds.  
                                            {
                                                UdpReceiveResult incoming = future.Result;
                                                future = null;
                                                
                                                Aether newEntry = BuildSubscriber( incoming );

                                                if( newEntry != null )
                                                {
                                                    //  lock our possibles list and add it for the broadcast timeout period
                                                    lock( m_SyncLock )
                                                        possibles.Add( newEntry );
                                                }
                                            }
                                            catch( Exception )
                                            {
                                            }
                                    }
                                    //  end the socket, we're done processing
                                    caster.Close( );
                                    }
                                    catch( Exception e )
                                    {
                                        Trace.TraceError( "Aether Collector(adapter): " + e.Message );
                                        caster?.Close( );
                                    }
                                }));
                                
                                //  start the thread and increment to the next item in the pool
                                adapterThreads[threadCount++].Start();
                            }
                        }
                    }
                }

            }

            //  wait aggregate for all threads to complete
            for( int i = 0; i < threadCount; i++ )
                adapterThreads[i].Join();

            possibles.Sort((Aether a, Aether b)=>
            {
                // Sorting by Label gives a stable order before channels are assigned, so channel
                // numbers follow label order within one pass.
                return a.Label.CompareTo(b.Label);
            });
            
            //  return the result to the caller.  
            return possibles;
        }

        private List<Aether> DiscoverLocalDeviceCollection()
        {
            return null;
        }

        private Aether BuildSubscriber( UdpReceiveResult incoming )
        {
            IPEndPoint listener = incoming.RemoteEndPoint;

            //  first find out if this is already in one of our 2 lists; we don't need another object
            //  for an existing listener; this only seems possible in testing when we have multiple 
            //  network adapters on the same subnet; this doesn't solve that case; IP addresses across
            //  segments should not overlap.
            if( m_Collection.Find( (Aether i) => { return i.Address.ToString() == listener.Address.ToString(); } ) != null )
                return null;

            Aether newEntry = new Aether( listener.Address.ToString( ) );
            Trace.TraceInformation("New Device " + listener.Address.ToString());
            string json = Encoding.UTF8.GetString( incoming.Buffer );
            var deviceData = JsonConvert.DeserializeObject<Dictionary<string, string>>( json );

            // Label is optional and is copied when present.
            if( deviceData.ContainsKey( "Label" ) )
                newEntry.Label = deviceData["Label"];

            // DeviceName is what marks a reply as a real device. Replies without it are disposed
            // and dropped.
            if( deviceData.ContainsKey( "DeviceName" ) )
            {
                //  set the device details
                newEntry.Name = deviceData["DeviceName"];

                //  return it to be sorted into the list
                return newEntry;
            }
            //  cleanup, invalid device
            newEntry.Dispose();
            return null;
        }

        /// <summary>
        /// State Event handler for Connectivity events to deliver to the UX and callers
        /// </summary>
        /// <param name="sender">Who sent it</param>
        /// <param name="e">All the event details: Address, Video Source, Audio Source</param>
        private void Entry_ConnectionEvent( object sender, ConnectionEventArgs e )
        {
            // The original sender is passed on, so subscribers see which device raised the event.
            m_Connections_EventHandler( sender, e );
        }

        /// <summary>
        /// State Event handler for State events to deliver to the UX and callers
        /// </summary>
        /// <param name="sender">Who sent it</param>
        /// <param name="e">All the event details: Source, Channel, State</param>
        private void Entry_StateChange( object sender, StateEventArgs<Aether.State_t> e )
        {
            m_States_EventHandler( sender, e );
        }

        #region IDisposable Support
        private bool disposedValue = false; // To detect redundant calls

        protected virtual void Dispose( bool disposing )
        {
            if( !disposedValue )
            {
                if( disposing )
                {
                    // Cancel first, so the collector and listener stop adding devices while the
                    // list is emptied.
                    m_cancellationSource.Cancel();

                    while( m_Collection.Count > 0 )
                    {
                        // Each item is taken out of the list before it is disconnected and
                        // disposed, so the collection never holds a disposed device.
                        Aether item;
                        lock( m_SyncLock )
                        {
                            item = m_Collection[0];
                            m_Collection.RemoveAt( 0 );
                        }
                        item.Disconnect();
                        item.Dispose();
                    }
                    // Disposed after the items, once nothing more needs the token or the signal.
                    m_cancellationSource.Dispose();
                    m_Signal.Dispose();
                }

                // Set whether or not disposing, so later calls do nothing.
                disposedValue = true;
            }
        }

        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            // Do not change this code.  Put cleanup code in Dispose(bool disposing) above.
            Dispose( true );
        }
        #endregion
    }
}
