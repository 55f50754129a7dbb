/*
 * Models one networked audio unit, reached by IP address, over three WebSocket channels, plain
 * HTTP requests and one UDP datagram. A status socket at the unit's root receives JSON text and
 * feeds the state, battery, trigger and progress setters, and each setter raises its event only
 * when the value changes. While that socket is down, a two-second timer posts to /internal and
 * sets Connected from the reply. Becoming connected opens the status socket, which also stops the
 * timer; losing the connection closes it, and the socket's Closed handler starts polling again.
 * The stream and VU sockets turn binary frames into float arrays and queue them for the caller. A
 * recording runs as StartRecording, then WaitForTrigger, then GetRecordingName, which downloads
 * the file to a temporary path.
 */
using PrideRia.App.Settings;
using PrideRia.Domain.Audio;
using PrideRia.Services;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using WebSocket4Net;

namespace PrideRia.Domain.Audio.Aether
{
    /// <summary>
    /// One instance per unit. Network work happens only when a caller or a socket or timer callback
    /// asks for it; the constructor opens nothing.
    /// </summary>
    public class Aether : IDisposable
    {
        #region Enumerations
        /// <summary>
        /// Each member's number must match the integer the unit sends in the "state" field, because
        /// that integer is cast straight to this type in the status handler and in the poll. A
        /// number with no member here still casts without error and just compares unequal to every
        /// named state.
        /// </summary>
        public enum State_t
        {
            boot = 0,
            connect = 1,
            station = 2,
            ap = 3,
            calsearch = 4,
            calibrate = 5,
            stream = 6,
            attention = 7,
            record = 8,
            report = 9,
            ota = 10,
            lowbat = 11,
            altboot = 12,
            poweroff = 13,
        };

        /// <summary>
        /// The integer value of a member is what SetBrightness sends as display_mode, so dim goes
        /// out as "2" and off as "3".
        /// </summary>
        public enum Bright_t
        {
            bright = 0,
            normal = 1,
            dim = 2,
            off = 3,
        };
        #endregion

        #region Events and Related Properties
        /// <summary>
        /// Each public event only adds to or removes from a private delegate field below. Those
        /// fields start with an empty delegate, so the setters can invoke them without a null check
        /// even when nobody has subscribed.
        /// </summary>
        public event EventHandler RecordingComplete
        {
            add { recordingComplete += value; }
            remove { recordingComplete -= value; }
        }

        /// <summary>
        /// Raised by SetHasTrigger whenever the trigger flag changes in either direction, so a
        /// subscriber must read IsTriggered to know which way it went.
        /// </summary>
        public event EventHandler RecordingTrigger
        {
            add { recordingTrigger += value; }
            remove { recordingTrigger -= value; }
        }

        public event EventHandler<ProgressEventArgs> ProgressEvent
        {
            add { progressChanged += value; }
            remove { progressChanged -= value; }
        }

        /// <summary>
        /// Raised when either the battery level or the charging flag changes, and it carries both
        /// values each time.
        /// </summary>
        public event EventHandler<ChargeEventArgs> ChargeChange
        {
            add { chargeChanged += value; }
            remove { chargeChanged -= value; }
        }

        public event EventHandler<StateEventArgs<State_t>> StateChange
        {
            add { stateChanged += value; }
            remove { stateChanged -= value; }
        }

        /// <summary>
        /// Raised in SetConnected before the status channel is opened or closed. A handler
        /// therefore sees the new Connected value while the status socket still has its old state.
        /// </summary>
        public event EventHandler<ConnectionEventArgs> ConnectionEvent
        {
            add { connectionChanged += value; }
            remove { connectionChanged -= value; }
        }
        #endregion

        #region External Properties
        /// <summary>
        /// False when the constructor's string did not parse as an IP address. In that case Address
        /// is null and every HTTP helper fails inside its own try block and only logs.
        /// </summary>
        public bool Valid
        {
            get { return (valid); }
        }

        public string Name
        {
            get { return (name); }
            set { name = value; }
        }

        public string Label
        {
            get { return (label); }
            set { label = value; }
        }

        /// <summary>
        /// Zero from construction until StartStreaming or StartVUStream reads /sensitivity. It
        /// falls back to zero whenever that read fails.
        /// </summary>
        public float Sensitivity
        {
            get { return (sensitivity); }
        }

        /// <summary>
        /// Maintains last known values
        /// </summary>
        public (float Temperature, float Pressure, float Humidity) Climate
        {
            // Written only at the end of a StartRecording request that did not throw. GetClimate
            // hands back the values from the app settings for any field it could not read from the
            // unit.
            get { return (climate); }
            private set { climate = value; }
        }

        public float CalLevel
        {
            get { return (calLevel); }
            set { calLevel = value; }
        }

        public IPAddress Address
        {
            get { return (ipAddress); }
        }

        public int Channel
        {
            get { return channel; }
            set { channel = value; }
        }
        #endregion

        #region External Getters/Setters
        /// <summary>
        /// Updated from status socket messages. While the status socket is null, the connection
        /// poll updates it instead.
        /// </summary>
        public State_t State
        {
            get { return (state); }
        }

        /// <summary>
        /// IsCalibrating is a convenience method. A general system should be able to displatch based on the state
        /// to a state-specific UI. This is used when we do not want to do that in the calibration dialog, e.g. to
        /// support multiple Aether(s) in a singe dialog.
        /// </summary>
        public bool IsCalibrating
        {
            // True in either calibration state, so a search that turns into calibration keeps this
            // true throughout.
            get { return (State == State_t.calibrate || State == State_t.calsearch); }
        }

        /// <summary>
        /// Battery level
        /// </summary>
        public int ChargeLevel
        {
            // Stays at -1 until the first status message or poll reply reports a battery value.
            get { return (chargeLevel); }
        }

        public bool Charging
        {
            get { return (charging); }
        }

        public bool Connected
        {
            get { return (connected); }
        }
        #endregion

        #region State Variables
        /// <summary>
        /// Set once in the constructor from IPAddress.TryParse and never changed afterwards.
        /// </summary>
        private readonly bool valid;
        private readonly IPAddress ipAddress;
        private string name;     // Name
        private string label;    // Label
        private float sensitivity;      // Sensitivity setting
        private (float, float, float) climate;      // Temperature, Pressure, Humidity
        private float calLevel;  // Calibration Level Setting (dBFS)
        private int channel;     // Channel (aka .wav file channel index)
        /// <summary>
        /// Read by WaitForIdle, which keeps waiting while this is true.
        /// </summary>
        private bool isBusy;     // CompleteDispatch
        #endregion

        #region Procedures
        private void SetSensitivity(float value) { sensitivity = value; }

        internal bool IsRecording()
        { return (isRecording); }

        /// <summary>
        /// Raises RecordingComplete on any change, including the reset to false at the start of
        /// StartRecording. Setting the same value again raises nothing.
        /// </summary>
        private void SetIsRecording(bool value)
        {
            if (value != isRecording)
            {
                isRecording = value;
                recordingComplete(this, new EventArgs());
            }
        }

        internal bool IsTriggered()
        { return (isTriggered); }

        /// <summary>
        /// Raises RecordingTrigger on any change, including the reset to false at the start of
        /// StartRecording. Setting the same value again raises nothing.
        /// </summary>
        private void SetHasTrigger(bool value)
        {
            if (value != isTriggered)
            {
                isTriggered = value;
                recordingTrigger(this, new EventArgs());
            }
        }

        internal bool IsBusy()
        { return (isBusy); }

        private void SetCompleteDispatch(bool value) { isBusy = value; }

        internal int GetProgress()
        { return (progress); }

        /// <summary>
        /// Raises ProgressEvent only when the percentage differs from the stored one. For example,
        /// a status message repeating elapsed=40 raises nothing the second time.
        /// </summary>
        private void SetProgress(int value)
        {
            if (value != progress)
            {
                progress = value;
                progressChanged(this, new ProgressEventArgs(progress));
            }
        }

        /// <summary>
        /// The status handler compares the state before and after this call to detect that a
        /// recording has ended. An event is raised only on a real change.
        /// </summary>
        private void SetState(State_t value)
        {
            if (value != state)
            {
                state = value;
                stateChanged(this, new StateEventArgs<State_t>(state));
            }
        }
        private State_t state;      // State of the aether
        private int progress;       // For reporting progress
        private bool isRecording;   // Recording in process
        private bool isTriggered;   // Trigger received (means recording in process)
        private string recordingName;   // Name of new wav file to be recorded on the Aether
        /// <summary>
        /// Set in StartRecording to duration × channels, for example 480000 × 1 = 480000. The
        /// request sends it as file_count, and WaitForIdle turns it into a timeout.
        /// </summary>
        private int recordingLength;    // Duration times channels of the recording
        /// <summary>
        /// -1 means no battery reading has been received yet.
        /// </summary>
        private int chargeLevel = -1;   // Battery level
        private bool charging;      // Battery charging
        private bool disposed;
        #endregion

        #region Events
        /// <summary>
        /// The empty initial delegates let the setters invoke these fields directly, because a
        /// field never holds null until someone assigns it.
        /// </summary>
        private EventHandler recordingComplete = delegate(object sender, EventArgs e) { };
        private EventHandler recordingTrigger = delegate(object sender, EventArgs e) { };
        private EventHandler<ProgressEventArgs> progressChanged = delegate(object sender, ProgressEventArgs e) { };
        private EventHandler<ChargeEventArgs> chargeChanged = delegate(object sender, ChargeEventArgs e) { };
        private EventHandler<StateEventArgs<State_t>> stateChanged = delegate (object sender, StateEventArgs<State_t> e) { };
        private EventHandler<ConnectionEventArgs> connectionChanged = delegate (object sender, ConnectionEventArgs e) { };
        #endregion

        #region Objects
        /// <summary>
        /// Numbers sent to the unit are formatted with the invariant culture, so 0.5 always goes
        /// out as "0.5" and never as "0,5" on a machine with a comma locale.
        /// </summary>
        private readonly CultureInfo culture = CultureInfo.InvariantCulture;
        #endregion

        #region Status Streaming
        /// <summary>
        /// Lets only one caller at a time open or close the status socket. StartStatus tries
        /// Wait(0), so a second concurrent call returns at once instead of queueing behind the
        /// first.
        /// </summary>
        private SemaphoreSlim statusLock = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Set by either the Opened or the Closed handler, so StartStatus stops waiting as soon as
        /// the open succeeds or fails, or after connectTimeout.
        /// </summary>
        private ManualResetEventSlim statusOpened = new ManualResetEventSlim(false);
        // Websocket connection to the Aether's status endpoint. The Aether reports its state
        // on this endpoint as JSON text.
        private WebSocket statusSocket;
        #endregion

        #region Connect/Disconnect
        /// <summary>
        /// Makes a timer tick skip its poll while an earlier poll is still awaiting its HTTP reply.
        /// </summary>
        private bool connectionTestRunning;       // Connection test is currently running
        private bool connected;       // The Aether client is connected
        // This timer polls the Aether for its state while the status channel is down.
        private Timer connectionTimer;
        // Aether is connected to our Wi-Fi
        private int wifiClient;
        #endregion

        #region Private Timeouts
        /// <summary>
        /// requestTimeout is in milliseconds and applies to every HTTP request. The download also
        /// uses it as the stream read timeout.
        /// </summary>
        private int requestTimeout = 5000;
        /// <summary>
        /// Counted in seconds: WaitForRecordingStart passes it to WaitForTrigger, which builds a
        /// TimeSpan of that many seconds.
        /// </summary>
        private int triggerTimeout = 10;
        /// <summary>
        /// In milliseconds. It caps both the wait for a socket to open and the wait for a socket
        /// lock in the Stop methods.
        /// </summary>
        private int connectTimeout = 5000;
        /// <summary>
        /// Both data handlers stop adding blocks once a caller's queue already holds this many, so
        /// a slow consumer loses new blocks instead of letting the queue grow.
        /// </summary>
        private int maxQueueLength = 5;
        #endregion
        
        #region Vu Meter Streaming
        /// <summary>
        /// Same gate-and-wait pair as the status channel, applied to the VU socket.
        /// </summary>
        private SemaphoreSlim vuLock = new SemaphoreSlim(1, 1);
        private ManualResetEventSlim vuOpened = new ManualResetEventSlim(false);
        private WebSocket vuSocket;
        /// <summary>
        /// Owned by the caller of StartVU. This class only adds blocks to it and never takes any
        /// out.
        /// </summary>
        private ConcurrentQueue<float[]> vuQueue;
        private AutoResetEvent vuEvent;
        #endregion

        #region Recording Streaming
        /// <summary>
        /// Same gate-and-wait pair, applied to the recording stream socket.
        /// </summary>
        private SemaphoreSlim streamLock = new SemaphoreSlim(1, 1);
        private ManualResetEventSlim streamOpened = new ManualResetEventSlim(false);
        private WebSocket streamSocket;
        /// <summary>
        /// Owned by the caller of StartStreaming, who removes blocks after StreamEvent is
        /// signalled.
        /// </summary>
        private ConcurrentQueue<float[]> streamQueue;   // Audio stream
        private AutoResetEvent streamEvent;
        #endregion
        #region Functions
        /// <summary>
        /// A bad address string only clears Valid; it does not throw. The setter calls pass the
        /// values the fields already hold, so none of them raises an event here.
        /// </summary>
        public Aether(string address)
        {
            valid = IPAddress.TryParse(address, out ipAddress);
            SetSensitivity(0);
            SetIsRecording(false);
            SetHasTrigger(false);
            SetCompleteDispatch(false);
            SetProgress(0);
            SetState(State_t.boot);
            SetChargeLevel(-1);
            SetCharging(false);
            SetConnected(false);
        }
        #endregion

        #region Query Properties
        /// <summary>
        /// On the false-to-true edge it reads sensitivity and opens the status socket. On the
        /// true-to-false edge it closes the status socket and forces the trigger and recording
        /// flags to true, so any WaitForTrigger loop ends early. Calling it with the current value
        /// does nothing. This makes the repeated call from the status socket's Closed handler
        /// harmless after an earlier call has already cleared the flag.
        /// </summary>
        private void SetConnected(bool value)
        {
            if (value != connected)
            {
                connected = value;
                connectionChanged(this, new ConnectionEventArgs(connected));
                if (connected)
                {
                    GetSensitivity();
                    StartStatus();
                }
                else
                {
                    StopStatus();
                    // Force the trigger and recording events on disconnect
                    SetHasTrigger(true);
                    SetIsRecording(true);
                }
            }
        }

        /// <summary>
        /// Raises ChargeChange with the current level and the new charging flag.
        /// </summary>
        private void SetCharging(bool value)
        {
            if (value != charging)
            {
                charging = value;
                chargeChanged(this, new ChargeEventArgs(chargeLevel, charging));
            }
        }

        /// <summary>
        /// Raises ChargeChange with the new level and the current charging flag.
        /// </summary>
        private void SetChargeLevel(int value)
        {
            if (value != chargeLevel)
            {
                chargeLevel = value;
                chargeChanged(this, new ChargeEventArgs(chargeLevel, charging));
            }
        }
        #endregion

        #region Lifecycle Management
        /// <summary>
        /// Drops our connection ...
        /// </summary>
        public void Disconnect()
        {
            // Closes only channels whose socket is currently Open. It leaves Connected and the
            // poll timer alone, although closing the status socket starts the timer again through
            // its Closed handler.
            if (IsWebSocketActive(statusSocket))
                StopStatus();
            if (IsWebSocketActive(streamSocket))
                StopStreaming();
            if (IsWebSocketActive(vuSocket))
                StopVU();
        }

        /// <summary>
        /// A socket that is still Connecting or Closing counts as inactive here, so callers may
        /// start a second open during an open that is still in progress.
        /// </summary>
        private bool IsWebSocketActive(WebSocket ws)
        {
            return (ws != null && ws.State == WebSocketState.Open);
        }
        #endregion

        #region Status Webserver Interface
        /// <summary>
        /// Opens the status socket and blocks for up to connectTimeout until it opens or closes. If
        /// it has not opened by then, polling resumes so the unit can be found again.
        /// </summary>
        public void StartStatus()
        {
            // Is status channel already running
            if (IsWebSocketActive(statusSocket)) return;

            try
            {
                // Begin the Acquire Thread
                if (statusLock.Wait(0))
                {
                    Trace.TraceInformation($"{Name} ConnectStatus ENTRY");

                    // Polling stops before the socket opens, so the timer and the socket do not
                    // both feed state updates at once.
                    StopConnectionTimer();

                    // A socket object that exists but is not Open, for example one still
                    // connecting, means another attempt owns the channel. The gate is released
                    // before returning so later calls are not locked out.
                    if (statusSocket != null) { statusLock.Release(); return; }

                    // The path needs to be "/." so we will send to the root service
                    statusSocket = new WebSocket($"ws://{ipAddress}/.",
                                            string.Empty,
                                            null,
                                            null,
                                            string.Empty,
                                            string.Empty,
                                            WebSocketVersion.None);

                    statusSocket.Opened += (sender, args) =>
                    {
                        try
                        {
                            Trace.TraceInformation($"{Name} ConnectStatus CONNECTED");
                            statusOpened.Set();
                        }
                        catch (Exception e)
                        {
                            Trace.TraceError($"{Name} ConnectStatus (Opened) {e.Message}");
                        }
                    };

                    // Clearing the field lets the poll take over state and battery updates again.
                    // Setting statusOpened releases a StartStatus that is still waiting on this
                    // attempt, and the timer restarts so the unit can be found again.
                    statusSocket.Closed += (sender, args) =>
                    {
                        try
                        {
                            Trace.TraceInformation($"{Name} ConnectStatus DISCONNECTED");
                            statusSocket = null;
                            SetConnected(false);
                            statusOpened.Set();
                            StartConnectionTimer();
                        }
                        catch (Exception e) { Trace.TraceError($"{Name} ConnectStatus (Closed) {e.Message}"); }
                    };

                    // Receive data stream
                    statusSocket.DataReceived += DataReceivedStatus;

                    // Receive text stream
                    statusSocket.MessageReceived += (sender, args) =>
                    {
                        try
                        {
                            // A message that is not valid JSON, or that lacks a field read below,
                            // makes the parse or a cast throw. Fields already applied before that
                            // point keep their new values, and the rest of the message is ignored.
                            var jObj = JObject.Parse(args.Message);
                            // The state is captured before the update so the end of this handler
                            // can tell that the unit has just left record.
                            State_t s = State;

                            // The unit's integer is cast straight to State_t, with no range check.
                            SetState((State_t)(int)jObj.SelectToken("state"));
                            SetChargeLevel((int)jObj.SelectToken("battery"));
                            SetCharging((bool)jObj.SelectToken("battery_charging"));
                            // triggered and elapsed are read only in record, and elapsed only in
                            // record or ota, so messages in other states need not carry them.
                            if (State == State_t.record)
                            {
                                SetHasTrigger((bool)jObj.SelectToken("triggered"));
                                SetProgress((int)jObj.SelectToken("elapsed"));
                            }
                            else if (State == State_t.ota)
                            {
                                SetProgress((int)jObj.SelectToken("elapsed"));
                            }
                            else if (State == State_t.poweroff)
                            {
                                // A unit reporting poweroff has its open sockets closed and is
                                // marked disconnected. The Closed handler then starts polling
                                // again.
                                Disconnect();
                                SetConnected(false);
                            }

                            // Change from record to some other state indicates some kind of error condition
                            if (State != s && s == State_t.record)
                                SetIsRecording(true);
                        }
                        catch (Exception e)
                        {
                            Trace.TraceError($"{Name} ConnectStatus DataMessage Exception {e.Message} (likely Aether server app is newer than this client)");
                        }
                    };

                    // Only logs. Tearing down the socket and restarting polling happen in the
                    // Closed handler.
                    statusSocket.Error += (sender, args) =>
                    {
                        Trace.TraceInformation($"{Name} ConnectStatus ERROR {args.Exception.Message}");
                    };

                    // Connect ...
                    statusSocket.EnableAutoSendPing = true;
                    // Keep-alive pings run on the status socket only; the stream and VU sockets
                    // turn them off.
                    statusSocket.AutoSendPingInterval = 10;
                    statusSocket.NoDelay = true;
                    // The reset must come before Open. Otherwise a Set left over from an earlier
                    // attempt would end the wait below at once.
                    statusOpened.Reset();
                    statusSocket.Open();

                    // Wait for OnOpen or Timer
                    statusOpened.Wait(connectTimeout);

                    // After connectTimeout (5000 ms) with no open, the attempt counts as failed
                    // and polling restarts. The socket object stays in the field.
                    if (!IsWebSocketActive(statusSocket))
                    {
                        Trace.TraceWarning($"{Name} ConnectStatus CONNECTING TIMEOUT");
                        StartConnectionTimer();
                    }

                    // Release Access, Start Thread ...
                    statusLock.Release();
                }
            }
            catch (Exception e)
            {
                Trace.TraceError($"{Name} ConnectStatus Exception {e.Message}"); 
            }
        }

        /// <summary>
        /// Waits up to connectTimeout for the gate, so a StartStatus in progress can finish its
        /// open before the socket is closed. Closing leads to the Closed handler, which restarts
        /// polling.
        /// </summary>
        public void StopStatus()
        {
            Trace.TraceInformation($"{Name} DisconnectStatus ENTRY");

            // Wait for other threads to end
            statusLock.Wait(connectTimeout);

            if (statusSocket != null)
            {
                statusSocket.Close();
                statusSocket = null;
            }
            else
            {
                Trace.TraceWarning($"{Name} not connected");
            }

            // Open for more thread access ...
            statusLock.Release();
        }

        /// <summary>
        /// The Aether never transmits data on status
        /// </summary>
        private void DataReceivedStatus(object sender, WebSocket4Net.DataReceivedEventArgs e)
        {
            Trace.TraceInformation($"{Name} DataReceivedStatusE");
        }
        #endregion

        #region Streaming (Transmit) Webserver Interface
        /// <summary>
        /// Null until StartStreaming stores the caller's queue.
        /// </summary>
        public ConcurrentQueue<float[]> StreamQueue
        {
            get { return (streamQueue); }
        }

        private void SetStreamQueue(ConcurrentQueue<float[]> queue)
        {
            streamQueue = queue;
        }

        public AutoResetEvent StreamEvent
        {
            get { return (streamEvent); }
        }

        private void SetStreamEvent(AutoResetEvent qevent)
        {
            streamEvent = qevent;
        }

        /// <summary>
        /// Does nothing unless Connected is true and the stream socket is not already Open. The
        /// queue and event are stored before the socket opens, so the data handler has somewhere to
        /// put the first frame.
        /// </summary>
        public void StartStreaming(ConcurrentQueue<float[]> queue, AutoResetEvent qevent)
        {
            if (!Connected) return;

            // Is streaming channel already running
            if (IsWebSocketActive(streamSocket)) return;

            try
            {
                Trace.TraceInformation($"{Name} StartStreaming ENTRY");

                // Begin the Connect Thread
                if (streamLock.Wait(0)) // <--------------------------------------------- BEGIN Semaphore
                {
                    SetStreamQueue(queue);
                    SetStreamEvent(qevent);

                    // Blocks on an HTTP request to /sensitivity before the socket is opened.
                    SetSensitivity(GetSensitivity());

                    // Get a new Websocket to work with
                    streamSocket = new WebSocket($"ws://{ipAddress}/7",
                                            string.Empty,
                                            null,
                                            null,
                                            string.Empty,
                                            string.Empty,
                                            WebSocketVersion.None);

                    streamSocket.Opened += (sender, args) =>
                    {
                        try
                        {
                            Trace.TraceInformation($"{Name} ConnectStreaming CONNECTED");
                            streamOpened.Set();
                        }
                        catch (Exception e)
                        {
                            Trace.TraceError($"{Name} ConnectStreaming (Opened) {e.Message}");
                        }
                    };

                    // Unlike the status channel, closing leaves streamSocket set and starts
                    // nothing. It only releases the wait in StartStreaming.
                    streamSocket.Closed += (sender, args) =>
                    {
                        try
                        {
                            Trace.TraceInformation($"{Name} ConnectStreaming DISCONNECTED");
                            streamOpened.Set();
                        }
                        catch (Exception e)
                        {
                            Trace.TraceError($"{Name} ConnectStreaming (Closed) {e.Message}");
                        }
                    };

                    // Audio sample blocks from the Aether
                    streamSocket.DataReceived += DataReceivedStreaming;

                    // Text messages from the Aether
                    streamSocket.MessageReceived += DataMessageReceivedStreaming;

                    streamSocket.Error += ErrorReceivedStreaming;

                    // No keep-alive pings are sent on this data socket.
                    streamSocket.EnableAutoSendPing = false;
                    streamSocket.NoDelay = true;
                    streamOpened.Reset();           // Make sure wait times correlate to new attempt
                    streamSocket.Open();

                    // Wait for OnOpen or Timer
                    streamOpened.Wait(connectTimeout);

                    // A timeout is only logged here. Nothing retries, and the caller learns of it
                    // only because no data arrives.
                    if (!IsWebSocketActive(streamSocket))
                    {
                        Trace.TraceWarning($"{Name} ConnectStreaming CONNECTING TIMEOUT");
                    }

                    // Release Access, Start Thread ...
                    streamLock.Release(); // <--------------------END Semaphore
                }
            }
            catch (Exception e)
            {
                Trace.TraceError($"{Name} ConnectStreaming Exception {e.Message}");
            }
        }

        /// <summary>
        /// Disconnect a possibly existing audio connection ...
        /// </summary>
        public void StopStreaming()
        {
            Trace.TraceInformation($"{Name} DisconnectStreaming ENTRY");

            // Wait for other threads to end
            streamLock.Wait(connectTimeout);

            if (streamSocket != null)
            {
                streamSocket.Close();
                streamSocket = null;
            }
            else
            {
                Trace.TraceWarning($"{Name} not streaming");
            }

            // Open for more thread access ...
            streamLock.Release();
        }

        /// <summary>
        /// Each frame is read as packed 4-byte floats in the machine's byte order through
        /// BitConverter. A 1024-byte frame gives 256 samples, and a 1026-byte frame also gives 256
        /// because the two extra bytes are ignored.
        /// </summary>
        private void DataReceivedStreaming(object sender, WebSocket4Net.DataReceivedEventArgs e)
        {
            int numSamples = e.Data.Length / 4;
            float[] sampleBlock = new float[numSamples];
            int byteOffset;

            for (int i = 0; i < numSamples; i++)
            {
                byteOffset = i * 4;
                sampleBlock[i] = System.BitConverter.ToSingle(e.Data, byteOffset);
            }

            // Enqueue to Aurora parent
            if (StreamQueue.Count < maxQueueLength)
                StreamQueue.Enqueue(sampleBlock);

            // Event to parent that data has been enqueued
            StreamEvent.Set();
        }

        /// <summary>
        /// Text messages on the stream socket are only logged.
        /// </summary>
        private void DataMessageReceivedStreaming(object sender, MessageReceivedEventArgs e)
        {
            Trace.TraceInformation($"{Name} MessageReceivedStreaming ENTRY Message: " + e.Message);
        }

        private void ErrorReceivedStreaming(object sender, SuperSocket.ClientEngine.ErrorEventArgs e)
        {
            Trace.TraceInformation($"{Name} ConnectStreaming ERROR {e.Exception.Message}");
        }
        #endregion

        #region Symmetric Vu Meter Mode
        public ConcurrentQueue<float[]> VUQueue
        {
            get { return (vuQueue); }
        }

        private void SetVUQueue(ConcurrentQueue<float[]> queue)
        {
            vuQueue = queue;
        }

        public AutoResetEvent VUEvent
        {
            get { return (vuEvent); }
        }

        private void SetVUEvent(AutoResetEvent qevent)
        {
            vuEvent = qevent;
        }

        /// <summary>
        /// The queue and event are stored even when the unit is not connected, so a later
        /// StartVUStream, for example after a failed update, reuses them.
        /// </summary>
        public void StartVU(ConcurrentQueue<float[]> queue, AutoResetEvent qevent)
        {
            SetVUQueue(queue);
            SetVUEvent(qevent);

            StartVUStream();
        }

        /// <summary>
        /// Same open-and-wait sequence as StartStreaming, against the VU path and with named
        /// handlers. It returns at once if the unit is not connected or the VU socket is already
        /// Open.
        /// </summary>
        private void StartVUStream()
        {
            Trace.TraceInformation($"{Name} ConnectVUStreaming ENTRY");

            if (!Connected)
                return;

            // Is streaming channel already running
            if (IsWebSocketActive(vuSocket)) return;

            try
            {
                // Begin the Connect Thread
                if (vuLock.Wait(0)) // <--------------------------------------------- BEGIN Semaphore
                {
                    // Refreshes Sensitivity over HTTP before the socket opens.
                    SetSensitivity(GetSensitivity());

                    // Get a new Websocket to work with
                    vuSocket = new WebSocket($"ws://{ipAddress}/8",
                                            string.Empty,
                                            null,
                                            null,
                                            string.Empty,
                                            string.Empty,
                                            WebSocketVersion.None);

                    vuSocket.Opened += ConnectVuOpened;
                    vuSocket.Closed += ConnectVuClosed;

                    // Level sample blocks from the Aether
                    vuSocket.DataReceived += DataReceivedVu;

                    // Text messages from the Aether
                    vuSocket.MessageReceived += DataMessageReceivedVu;

                    vuSocket.Error += ErrorReceivedVu;

                    vuSocket.EnableAutoSendPing = false;
                    vuSocket.NoDelay = true;
                    vuOpened.Reset();           // Make sure wait times correlate to new attempt
                    vuSocket.Open();

                    // Wait for OnOpen or Timer
                    vuOpened.Wait(connectTimeout);

                    if (!IsWebSocketActive(vuSocket))
                    {
                        Trace.TraceWarning($"{Name} ConnectVuStreaming CONNECTING TIMEOUT");
                    }

                    // Release Access, Start Thread ...
                    vuLock.Release(); // <--------------------END Semaphore
                }
            }
            catch (Exception e)
            {
                Trace.TraceError($"{Name} ConnectVuStreaming Exception {e.Message}");
            }
        }

        /// <summary>
        /// Disconnect a possibly existing audio connection ...
        /// </summary>
        public void StopVU()
        {
            Trace.TraceInformation($"{Name} DisconnectVuStreaming ENTRY");

            // Wait for other threads to end
            vuLock.Wait(connectTimeout);

            // Unlike StopStreaming, a VU socket that exists but is not Open is neither closed nor
            // cleared here.
            if (IsWebSocketActive(vuSocket))
            {
                vuSocket.Close();
                vuSocket = null;
            }
            else
            {
                Trace.TraceWarning($"{Name} not streaming");
            }

            // Open for more thread access ...
            vuLock.Release();
        }

        /// <summary>
        /// Turns a binary frame into floats the same way as DataReceivedStreaming: 4 bytes per
        /// sample, with leftover bytes ignored.
        /// </summary>
        private void DataReceivedVu(object sender, WebSocket4Net.DataReceivedEventArgs e)
        {
            int numSamples = e.Data.Length / 4;
            float[] sampleBlock = new float[numSamples];
            int byteOffset;

            for (int i = 0; i < numSamples; i++)
            {
                byteOffset = i * 4;
                sampleBlock[i] = System.BitConverter.ToSingle(e.Data, byteOffset);
            }

            // Enqueue to Aurora parent
            if (VUQueue?.Count < (maxQueueLength))
                VUQueue.Enqueue(sampleBlock);

            // Event to parent that data has been enqueued
            VUEvent.Set();
        }

        private void DataMessageReceivedVu(object sender, MessageReceivedEventArgs e)
        {
            Trace.TraceInformation($"{Name} MessageReceivedVU ENTRY Message: {e.Message}");
        }

        /// <summary>
        /// Setting vuOpened on close as well as on open makes a failed connect end StartVUStream's
        /// wait early.
        /// </summary>
        private void ConnectVuClosed(object sender, EventArgs args)
        {
            try
            {
                Trace.TraceInformation($"{Name} VU Stream closed");
                vuOpened.Set();
            }
            catch (Exception e)
            {
                Trace.TraceError($"{Name} ConnectVU (Closed) {e.Message}");
            }
        }

        /// <summary>
        /// Releases StartVUStream's wait as soon as the socket is open.
        /// </summary>
        private void ConnectVuOpened(object sender, EventArgs args)
        {
            try
            {
                Trace.TraceInformation($"{Name} VU Stream opened");
                vuOpened.Set();
            }
            catch (Exception e)
            {
                Trace.TraceError($"{Name} ConnectVU (Open) {e.Message}");
            }
        }

        /// <summary>
        /// Only logs the error.
        /// </summary>
        private void ErrorReceivedVu(object sender, SuperSocket.ClientEngine.ErrorEventArgs e)
        {
            Trace.TraceWarning($"{Name} ConnectStreamingVU ERROR {e.Exception.Message}");
        }
        #endregion

        #region HTTP Network Udpates
        /// <summary>
        /// Send Test tone settings to an Aether through its HTTP REST
        /// interface.
        /// </summary>
        internal Error StartRecording(int duration, short channels, float level, int sequence)
        {
            Error error = Error.E_OK;
            SetIsRecording(false);
            SetHasTrigger(false);
            SetCompleteDispatch(false);
            Trace.Assert(channels == 1);    // Test tone is built for one channel
            recordingLength = duration * channels;
            // The timestamp is the 14 digits year, month, day, hour, minute and second in
            // invariant digits. Two calls within the same second therefore produce the same name.
            recordingName = "STTRM" + DateTime.Now.ToString("yyyyMMddHHmmss", culture);
            try
            {
                Uri uri = new Uri("http://" + Address.ToString() + "/internal?v=");
                WebRequest req = WebRequest.Create(uri);

                req.ContentType = "text/html";
                req.Method = "POST";
                req.Timeout = requestTimeout;
                int sensitivity = PrideRia.App.Settings.Settings.Instance().ReadSetting("ConnectCalibrateSensitivity", 3);
                // A form-style body, sent as ASCII with each number in the invariant culture.
                // recordingLength goes out as file_count.
                string json  = $"country_code=00&file_name={recordingName}&file_count=" + recordingLength.ToString(culture) +
                                $"&test_tone_level_dbfs=" + level.ToString(culture) + 
                                $"&sensitivity=" + sensitivity.ToString(culture) +
                                $"&num_hipass_fc=3&hipass_fc=90&is_calibrating=false";
                byte[] bytes = Encoding.ASCII.GetBytes(json);

                req.ContentLength = bytes.Length;
                Stream os = req.GetRequestStream();
                os.Write(bytes, 0, bytes.Length);       // Send this via post to Aether
                os.Close();

                // Returns the underlying HttpWebResponse to req
                HttpWebResponse response = (HttpWebResponse)req.GetResponse();

                // If the web response is not "ok" then log a warning
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    Trace.TraceWarning($"{Name} SendTestToneRequest bad response {response.StatusCode.ToString()}");
                    error = Error.E_AETHER_NOT_OK;
                }
                response.Close();

                // Update climate properties
                Climate = GetClimate();
            }
            catch (Exception e)
            {
                Trace.TraceError($"{Name} SendTestToneRequest {e.Message}");
                error = Error.E_AETHER_NOT_OK;
            }
            return (error);
        }

        /// <summary>
        /// Downloads the file named by the last StartRecording and returns the local temporary
        /// path, or null if the download failed.
        /// </summary>
        internal string GetRecordingName()
        {
            return (DownloadRecording(recordingName + ".wav"));
        }

        /// <summary>
        /// Download a recording from the Aether into a temporary file
        /// </summary>
        internal string DownloadRecording(string fileName)
        {
            SetProgress(0);

            HttpWebResponse response = null;
            string tempFileName = PathUtil.NewTempName();
            Stream responseStream = null;
            Stream localStream = null;

            Uri uri = new Uri("http://" + Address.ToString() + "/wave?filename=" + fileName);
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(uri);
            httpWebRequest.Method = "GET";
            httpWebRequest.Timeout = requestTimeout;

            try
            {
                response = (HttpWebResponse)httpWebRequest.GetResponse();
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    responseStream = response.GetResponseStream();
                    try
                    {
                        // ReadTimeout is a property of the stream (not of the request)
                        responseStream.ReadTimeout = requestTimeout;
                        localStream = new FileStream(tempFileName, FileMode.Create);
                        int bytesRead;
                        int bufferSize = 16 * 1024;
                        byte[] buffer = new byte[bufferSize];
                        Trace.TraceInformation($"{Name} RecordStart getting {fileName}");
                        bool isRunning = true;
                        // The loop ends only when a Read returns 0 bytes, meaning the response
                        // body is finished. A read that stalls longer than requestTimeout throws
                        // and is caught below.
                        while (isRunning)
                        {
                            bytesRead = responseStream.Read(buffer, 0, bufferSize);

                            // Continue copying the bytes to disk
                            if (bytesRead > 0)
                                localStream.Write(buffer, 0, bytesRead);
                            else
                                isRunning = false;

                            // Deliver progress to callee
                            if (response.ContentLength > 0)
                            {
                                short progress = (short)((100 * localStream.Position) / response.ContentLength);
                                if (progress != GetProgress())
                                {
                                    SetProgress(progress);
                                    progressChanged(this, new ProgressEventArgs(progress));
                                }
                            }
                        }
                        Trace.TraceInformation($"{Name} RecordStart complete");
                    }
                    finally
                    {
                        localStream?.Dispose();
                        responseStream?.Dispose();
                    }
                    DeleteFile(recordingName + ".wav");
                }
                else
                {
                    Trace.TraceWarning($"{Name} RecordStart bad response {response.StatusCode}");
                    tempFileName = null;
                }
            }
            catch (System.Exception e)
            {
                tempFileName = null;
                Trace.TraceError($"{Name} RecordStart {e.Message}");
            }
            return (tempFileName);
        }
        
        /// <summary>
        /// Waits for the trigger for triggerTimeout, which is 10 seconds.
        /// </summary>
        internal void WaitForRecordingStart()
        {
            WaitForTrigger(triggerTimeout);
        }

        /// <summary>
        /// Waits for the Aether to report a trigger.
        /// Does NOT clear state required for the callee to handle recording download.
        /// </summary>
        internal bool WaitForTrigger(int delay)
        {
            DateTime t0 = DateTime.Now + new TimeSpan(0, 0, 0, delay, 0);
            while (!IsTriggered() && DateTime.Compare(DateTime.Now, t0) < 0)
                Thread.Sleep(200);

            // Failure could have many causes, so we log it as a warning.
            if (!IsTriggered())
                Trace.TraceWarning($"{Name} RecordFinish TIMEOUT");

            return (IsTriggered());
        }

        /// <summary>
        /// Polls the busy flag every 200 ms until it clears or the computed timeout passes. It
        /// returns true once the flag is clear.
        /// </summary>
        internal bool WaitForIdle()
        {
            // Calculate a timeout based on worst case, which is transfer of all audio at 1x.
            int timeout = (int)((float)recordingLength / (float)(AetherAudio.SampleRate));
            DateTime expiry = DateTime.Now + new TimeSpan(0, 0, 0, timeout, 0);
            while (IsBusy() && DateTime.Compare(DateTime.Now, expiry) < 0)
                Thread.Sleep(200);

            // As with other cases, we will warn if failure occurs
            if (IsBusy())
                Trace.TraceWarning("CompleteDispatch TIMEOUT");

            return (!IsBusy());
        }

        /// <summary>
        /// Posts the local clock's fields to /time. Failures are only logged.
        /// </summary>
        public void SetTime()
        {
            try
            {
                Uri uri = new Uri("http://" + Address.ToString() + "/time");
                WebRequest req = WebRequest.Create(uri);

                req.ContentType = "text/html";
                req.Method = "POST";
                req.Timeout = requestTimeout;
                var timeUtcNow = DateTime.Now;
                DateTime.SpecifyKind(timeUtcNow, DateTimeKind.Utc);
                string json = "country_code=00" + 
                                $"&year="   + timeUtcNow.Year.ToString() +
                                $"&month="  + (timeUtcNow.Month-1).ToString() +   // 0-11
                                $"&day="    + timeUtcNow.Day.ToString() +
                                $"&hour="   + timeUtcNow.Hour.ToString() +
                                $"&minute=" + timeUtcNow.Minute.ToString() +
                                $"&second=" + timeUtcNow.Second.ToString() +
                                "&is_calibrating=false";

                byte[] bytes = Encoding.ASCII.GetBytes(json);
                req.ContentLength = bytes.Length;
                Stream os = req.GetRequestStream();
                os.Write(bytes, 0, bytes.Length);       // Post this to Aether
                os.Close();

                // Returns the underlying HttpWebResponse to req
                HttpWebResponse response = (HttpWebResponse)req.GetResponse();

                // If the web response is not "ok" then log a warning
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    Trace.TraceWarning($"{Name} SetTime bad response {response.StatusCode.ToString()}");
                }
                response.Close();
            }
            catch (System.Exception e)
            {
                Trace.TraceError($"{Name} SetTime {e.Message}");
            }
        }

        /// <summary>
        /// GETs /storage, expects a JSON array of objects with file_name and file_size, and keeps
        /// entries whose name ends with extension, ignoring case. For example, ".WAV" matches
        /// "take1.wav". On any error it returns the entries collected so far, which may be none.
        /// </summary>
        public async Task<List<(string, int)>> GetFileListAsync(string extension)
        {
            List<(string, int)> filelist = new List<(string, int)>();

            try
            {
                HttpWebResponse response = await GetMessageResponseAsync("/storage");

                if (response != null && response.StatusCode == HttpStatusCode.OK)
                {
                    using (StreamReader responseReader = new StreamReader(response.GetResponseStream()))
                    {
                        string jsonRead = await responseReader.ReadToEndAsync();
                        JArray jObj = JArray.Parse(jsonRead);
                        for (int i = 0; i < jObj.Count; i++)
                        {
                            JToken jToken = jObj[i];
                            var filename = (string)jToken.SelectToken("file_name");
                            if (!string.IsNullOrEmpty(extension))
                            {
                                if (filename.EndsWith(extension, true, culture))
                                filelist.Add(((string)jToken.SelectToken("file_name"), (int)jToken.SelectToken("file_size")));
                            }
                        }
                    }
                }
                else
                    Trace.TraceWarning($"{Name} GetFileList bad response {response?.StatusCode}");
            }
            catch (Exception e)
            {
                Trace.TraceError($"{Name} GetFileList {e.Message}");
            }

            return (filelist);
        }

        /// <summary>
        /// Posts a delete action for the named file to /storage. A failure is only logged, and the
        /// caller gets no result.
        /// </summary>
        public void DeleteFile(string fileName)
        {
            try
            {
                Uri uri = new Uri("http://" + Address.ToString() + "/storage");
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(uri);

                httpWebRequest.Method = "POST";
                httpWebRequest.Timeout = requestTimeout;
                httpWebRequest.ContentType = "text/html";
                string json = "country_code=00&action=delete&file_name=" + fileName + "&is_calibrating=false";
                byte[] bytes = Encoding.ASCII.GetBytes(json);
                httpWebRequest.ContentLength = bytes.Length;
                Stream os = httpWebRequest.GetRequestStream();
                os.Write(bytes, 0, bytes.Length);       // Post this to Aether
                os.Close();

                HttpWebResponse response = (HttpWebResponse)httpWebRequest.GetResponse();
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    Trace.TraceWarning($"{Name} DeleteFile bad response {response.StatusCode.ToString()}");
                }
                response.Close();
            }
            catch (Exception e)
            {
                Trace.TraceError($"{Name} DeleteFile {e.Message}");
            }
        }

        /// <summary>
        /// Starts from the temperature, pressure and humidity stored in the app settings and
        /// replaces them with the unit's /climate values. If a read fails partway, for example
        /// after temperature, the fields already read keep the unit's values and the rest stay at
        /// the settings values.
        /// </summary>
        public (float Temperature, float Pressure, float Humidity) GetClimate()
        {
            HttpWebResponse response;
            HttpWebRequest httpWebRequest;
            JObject jObj;

            float t = PrideRia.App.Settings.Settings.Instance().Temperature;
            float p = PrideRia.App.Settings.Settings.Instance().Pressure;
            float h = PrideRia.App.Settings.Settings.Instance().Humidity;

            try
            {
                Uri uri = new Uri("http://" + Address.ToString() + "/climate");
                httpWebRequest = (HttpWebRequest)WebRequest.Create(uri);
                httpWebRequest.Method = "GET";
                httpWebRequest.Timeout = requestTimeout;
                response = (HttpWebResponse)httpWebRequest.GetResponse();
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    using (StreamReader responseReader = new StreamReader(response.GetResponseStream()))
                    {
                        string json = responseReader.ReadToEnd();
                        jObj = JObject.Parse(json);
                        t = (float)jObj.SelectToken("temperature");
                        p = (float)jObj.SelectToken("pressure");
                        h = (float)jObj.SelectToken("humidity");
                    }
                }
                else
                {
                    Trace.TraceWarning($"{Name} GetClimate bad response {response.StatusCode.ToString()}");
                }
                response.Close();
            }
            catch (Exception e)
            {
                Trace.TraceError($"{Name} GetClimate {e.Message}");
            }
            return ((t, p, h));
        }

        /// <summary>
        /// Blocking GET of /sensitivity. It returns 0 on any failure, and the callers cannot tell
        /// that apart from a real reading of 0.
        /// </summary>
        private float GetSensitivity()
        {
            Trace.TraceInformation($"{Name} GetSensitivity ENTRY");
            HttpWebResponse response;
            HttpWebRequest httpWebRequest;
            float s = 0;

            try
            {
                Uri uri = new Uri("http://" + Address.ToString() + "/sensitivity");
                httpWebRequest = (HttpWebRequest)WebRequest.Create(uri);
                httpWebRequest.Method = "GET";
                httpWebRequest.Timeout = requestTimeout;
                response = (HttpWebResponse)httpWebRequest.GetResponse();
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    using (StreamReader responseReader = new StreamReader(response.GetResponseStream()))
                    {
                        string json = responseReader.ReadToEnd();
                        JObject jObj = JObject.Parse(json);
                        s = (float)jObj.SelectToken("sensitivity");
                    }
                }
                else
                {
                    Trace.TraceWarning($"{Name} GetSensitivity bad response {response.StatusCode.ToString()}");
                }
                response.Close();
            }
            catch (Exception e)
            {
                Trace.TraceError($"{Name} GetSensitivity {e.Message}");
            }
            Trace.TraceInformation($"{Name} GetSensitivity EXIT");
            return (s);
        }
        #endregion

        #region Task-related methods
        /// <summary>
        /// Blink and the other async void commands below are fire-and-forget. PostMessageAsync
        /// already turns failures into false, and these callers ignore that result, so a failed
        /// command shows only in the trace log.
        /// </summary>
        public async void Blink()
        {
            try
            {
                await PostMessageAsync("/internal", "country_code=00&blink=true");
            }
            catch (Exception e)
            {
                Trace.TraceError($"{Name} Blink {e.Message}");
            }
        }

        /// <summary>
        /// Once the post completes, whatever its result, the open sockets are closed and Connected
        /// is cleared. The status socket's Closed handler then starts polling again, so the unit is
        /// picked up if it comes back.
        /// </summary>
        public async void PowerOff()
        {
            try
            {
                await PostMessageAsync("/internal", "country_code=00&power_off=true");
                Disconnect();
                SetConnected(false);
            }
            catch (Exception e)
            {
                Trace.TraceError($"{Name} PowerOff {e.Message}");
            }
        }

        /// <summary>
        /// level is formatted with the invariant culture before being posted to /internal.
        /// </summary>
        public async void CalibrateStart(float level)
        {
            try
            {
                string json = "country_code=00&is_calibrating=true&test_tone_level_dbfs=" + level.ToString(culture) + "&is_calibrating=false";
                await PostMessageAsync("/internal", json);
            }
            catch (Exception e)
            {
                Trace.TraceError($"{Name} CalibrateStart {e.Message}");
            }
        }

        public async void CalibrateStop()
        {
            try
            {
                await PostMessageAsync("/internal", "country_code=00&is_calibrating=false");
            }
            catch (Exception e)
            {
                Trace.TraceError($"{Name} CalibrateStop {e.Message}");
            }
        }

        public async void Attention(bool value)
        {
            try
            {
                // bool.ToString gives "True" or "False", and lowering it gives the "true" or
                // "false" the form expects.
                string json = "country_code=00&attention=" + value.ToString(culture).ToLower(culture) + "&is_calibrating=false";
                await PostMessageAsync("/internal", json);
            }
            catch (Exception e)
            {
                Trace.TraceError($"{Name} Attention {e.Message}");
            }
        }

        /// <summary>
        /// GetMessageAsync returns an empty object on failure. The first cast of a missing field
        /// then throws, so this method returns (0, "") whenever the unit cannot be reached.
        /// </summary>
        public async Task<(int RunningVersionFwVersion, string FileName)> CheckUpdateAsync()
        {
            int otaAvailable = 0;
            string fileName = string.Empty;

            try
            {
                JObject jObj = await GetMessageAsync("/internal?v=");
                otaAvailable = (int)jObj.SelectToken("ota_available");
                fileName = (string)jObj.SelectToken("launch_file");
            }
            catch (Exception e)
            {
                Trace.TraceError($"{Name} CheckForUpdate {e.Message}");
            }
            return ((otaAvailable, fileName));
        }

        /// <summary>
        /// The VU stream is stopped before the update request. If the post fails, the stream is
        /// reopened with the queue and event stored by the last StartVU, and a warning is raised.
        /// On success it stays closed.
        /// </summary>
        public async void UpdateSoftware()
        {
            StopVU();
            bool result = await PostMessageAsync("/firmware?v=", "country_code=00&ota=true&is_calibrating=false");
            if (!result)
            {
                StartVUStream();
                ErrorHandler.HandleWarning(Warning.W_AETHER_UPDATE_ERROR);
            }
        }

        /// <summary>
        /// Sends one fixed JSON datagram by UDP to the unit's address on the given port, then posts
        /// power_off=false to /internal. UDP gives no confirmation that the datagram arrived.
        /// </summary>
        public async void Reset()
        {
            try
            {
                Trace.TraceInformation($"{Name} Reset ENTRY");
                using (UdpClient udpClient = new UdpClient())
                {
                    udpClient.Connect(ipAddress, 30002);
                    string rqst = "{\"remote_cmd\":1}";
                    byte[] bytes = Encoding.ASCII.GetBytes(rqst);
                    await udpClient.SendAsync(bytes, bytes.Length);
                    udpClient.Close();
                }

                await PostMessageAsync("/internal", "country_code=00&power_off=false");
            }
            catch (Exception e)
            {
                Trace.TraceError($"{Name} Reset {e.Message}");
            }
        }

        /// <summary>
        /// Sends the brightness enum's integer as display_mode.
        /// </summary>
        public async void SetBrightness(Bright_t brightness)
        {
            try
            {
                string json = "country_code=00&display_mode=" + ((int)brightness).ToString(culture) + "&is_calibrating=false";
                await PostMessageAsync("/internal", json);
            }
            catch (Exception e)
            {
                Trace.TraceError($"{Name} SetBrightness {e.Message}");
            }
        }

        /// <summary>
        /// Start Response Timer
        /// </summary>
        public void StartConnectionTimer()
        {
            if (connectionTimer == null)
            {
                connectionTimer = new Timer(async timerState =>
                {
                    if (!connectionTestRunning) // Poor mans lock
                    {
                        try
                        {
                            connectionTestRunning = true;
                            string api = "/internal";
                            // The poll only asks for the unit's state; it sets nothing on the unit.
                            string json = "country_code=00";
                            // A null response means the request failed. Connected is then left
                            // unchanged and the flag is cleared for the next tick.
                            HttpWebResponse response = await PostMessageResponseAsync(api, json);
                            if (response != null)
                            {
                                if (response.StatusCode == HttpStatusCode.OK)
                                {
                                    using (StreamReader responseReader = new StreamReader(response.GetResponseStream()))
                                    {
                                        var responseText = responseReader.ReadToEnd();
                                        JObject jObj = JObject.Parse(responseText);

                                        // While the status channel is down, take state, battery and charging from this response
                                        if (statusSocket == null)
                                        {
                                            SetState((State_t)(int)jObj.SelectToken("state"));
                                            SetChargeLevel((int)jObj.SelectToken("battery"));
                                            SetCharging((bool)jObj.SelectToken("battery_charging"));
                                        }

                                        // The unit's link state, as it reports it.
                                        wifiClient = (int)jObj.SelectToken("wifi_client");
                                        if (wifiClient != 0)
                                        {
                                            // A nonzero wifi_client reported on the false-to-true
                                            // edge makes SetConnected open the status socket.
                                            // StartStatus then disposes this same timer while this
                                            // tick is still running.
                                            SetConnected(true);
                                        }
                                        else
                                        {
                                            SetConnected(false);
                                        }
                                    }
                                }
                                else
                                {
                                    // A reply that is not OK, or a failed parse or cast in the
                                    // catch below, marks the unit disconnected.
                                    SetConnected(false);
                                    Trace.TraceWarning($"{Name} GetStatus bad response {response.StatusCode.ToString()}");
                                }
                                response.Close();
                            }

                            connectionTestRunning = false;    // Release for next time
                        }
                        catch (Exception e)
                        {
                            Trace.TraceError($"{Name} GetStatus {e.Message}");
                            SetConnected(false);
                            connectionTestRunning = false;
                        }
                    }
                }, null, 0, 2000);
            }
        }

        /// <summary>
        /// Stop Connection Timer
        /// </summary>
        public void StopConnectionTimer()
        {
            if (connectionTimer != null)
            {
                connectionTimer.Dispose();
                connectionTimer = null;
            }
        }

        /// <summary>
        /// Issue Get to API and Return a JObject of the Results
        /// </summary>
        public async Task<JObject> GetMessageAsync(string api)
        {
            var jObj = new JObject();
            try
            {
                HttpWebResponse response = await GetMessageResponseAsync(api);
                if (response?.StatusCode == HttpStatusCode.OK)
                {
                    using (StreamReader responseReader = new StreamReader(response.GetResponseStream()))
                    {
                        string responseText = await responseReader.ReadToEndAsync();
                        jObj = JObject.Parse(responseText);
                        Trace.TraceInformation($"{Name} {api} {responseText}");
                    }
                }
                else
                    Trace.TraceWarning($"{Name} {api} bad response {response?.StatusCode}");
                response?.Close();
            }
            catch (Exception e)
            {
                Trace.TraceError($"{Name} {api} {e.Message}");
            }
            return (jObj);
        }

        /// <summary>
        /// Returns null on any failure. HttpWebRequest raises error statuses as a WebException, so
        /// a 4xx or 5xx reply also ends up as null. On success the caller owns the response and
        /// must close it.
        /// </summary>
        public async Task<HttpWebResponse> GetMessageResponseAsync(string api)
        {
            HttpWebResponse response;
            try
            {
                Uri uri = new Uri("http://" + Address.ToString() + api);
                WebRequest req = WebRequest.Create(uri);
                req.Method = "GET";
                req.Timeout = requestTimeout;
                response = (HttpWebResponse)await req.GetResponseAsync();
            }
            catch (Exception e)
            {
                Trace.TraceError($"{Name} {api} {e.Message}");
                response = null;
            }
            return (response);
        }

        /// <summary>
        /// True only for a 200 reply. The response is always closed here, so callers get nothing
        /// but the flag.
        /// </summary>
        public async Task<bool> PostMessageAsync(string api, string json = "{}")
        {
            bool success = false;
            try
            {
                HttpWebResponse response = await PostMessageResponseAsync(api, json);
                if (response != null)
                {
                    success = (response.StatusCode == HttpStatusCode.OK);
                    response.Close();
                }
            }
            catch (Exception e)
            {
                Trace.TraceError($"{Name} {api} {json} {e.Message}");
            }
            return (success);
        }

        /// <summary>
        /// The body is sent as ASCII only when json is non-empty. An empty string sends a POST with
        /// no body. Callers must close the returned response, and on failure they get null.
        /// </summary>
        public async Task<HttpWebResponse> PostMessageResponseAsync(string api, string json = "{}")
        {
            HttpWebResponse response;
            try
            {
                Trace.TraceInformation($"{Name} {api} {json}");
                Uri uri = new Uri("http://" + Address.ToString() + api);
                WebRequest req = WebRequest.Create(uri);
                req.Method = "POST";
                req.Timeout = requestTimeout;
                req.ContentType = "text/html";
                if (!string.IsNullOrEmpty(json))
                {
                    byte[] bytes = Encoding.ASCII.GetBytes(json);
                    req.ContentLength = bytes.Length;
                    Stream os = await req.GetRequestStreamAsync();
                    await os.WriteAsync(bytes, 0, bytes.Length);
                    os.Close();
                }

                response = (HttpWebResponse)await req.GetResponseAsync();
            }
            catch (Exception e)
            {
                Trace.TraceError($"{Name} {api} {json} {e.Message}");
                response = null;
            }
            return (response);
        }
        #endregion

        #region Lifecycle Management
        /// <summary>
        /// When disposing, it stops the poll timer and then closes any open sockets. The disposed
        /// flag turns a second call into a no-op.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    StopConnectionTimer();
                    Disconnect();
                }
                disposed = true;
            }
        }

        /// <summary>
        /// Runs the managed cleanup exactly once, however many times it is called.
        /// </summary>
        public void Dispose()
        {
            Dispose(disposing: true);
        }
        #endregion
    }
}
