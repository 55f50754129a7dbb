using MP3Sharp;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Handlers;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using WebSocket4Net;
using ErrorEventArgs = SuperSocket.ClientEngine.ErrorEventArgs;

namespace PrideRia.Domain.Audio.Amphion
{
    using PrideRia.App.Settings;
    using System.Diagnostics;
    using Domain.Audio;
    using PrideRia.Services;

    /// <summary>
    ///  Represents Amphion speaker.
    /// </summary>
    public class Amphion : IDisposable
    {
        /// <summary>
        /// Hosts of known Amphion devices whose certificates are accepted.
        /// </summary>
        private static readonly HashSet<string> DeviceHosts = new HashSet<string>();

        /// <summary>
        /// HTTP REST client.
        /// </summary>
        private HttpClient httpClient;

        /// <summary>
        ///  IP adress.
        /// </summary>
        private  IPAddress ip;

        /// <summary>
        ///  Websocket.
        /// </summary>
        private WebSocket websocket;

        /// <summary>
        ///  Watchdog timer.
        /// </summary>
        private Timer watchdogTimer;

        /// <summary>
        ///  Label update timer.
        /// </summary>
        private Timer pingTimer;

        /// <summary>
        ///  Protocol prefix of the REST uris.
        /// </summary>
        private string protocolURI;

        /// <summary>
        ///  Connection flag.
        /// </summary>
        private bool connected;

        /// <summary>
        ///  Selection flag.
        /// </summary>
        private bool selected;

        /// <summary>
        ///  Playing flag.
        /// </summary>
        private bool playing;

        /// <summary>
        ///  Disposed flag.
        /// </summary>
        private bool disposed;

        /// <summary>
        ///  Init flag.
        /// </summary>
        private bool init;

        /// <summary>
        ///  Upload flag.
        /// </summary>
        private bool upload;

        /// <summary>
        ///  Dirty flag.
        /// </summary>
        private bool dirty;

        /// <summary>
        ///  Amphion alias REST resource, e.g. "Kitchen".
        /// </summary>
        private string label;

        /// <summary>
        /// Semaphore to guard websocket.
        /// </summary>
        private SemaphoreSlim semaphoreSlim = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Websocket openend event.
        /// </summary>
        private ManualResetEventSlim openEvent = new ManualResetEventSlim(false);

        /// <summary>
        /// OpenWebSocket timeout value.
        /// </summary>
        private int socketTimeout = 20000;

        /// <summary>
        /// Gain value local.
        /// </summary>
        private float gain = -30.0f;

        /// <summary>
        /// Gain value set from GUI.
        /// </summary>
        private float gainSet = -30.0f;

        /// <summary>
        ///  Creates an Amphion object for the given address.
        /// </summary>
        /// <param name="address"> IP address of the Amphion. </param>
        public Amphion(string address)
        {
            if (!IPAddress.TryParse(address, out this.ip))
            {
                Trace.TraceError("Amphion IP address format error: " + address);
            }

            if (this.ip != null)
            {
                lock (DeviceHosts)
                {
                    DeviceHosts.Add(this.ip.ToString());
                }
            }

            bool useHttps = Settings.Instance().ReadSetting("UseHttps", true);
            protocolURI = useHttps ? "https://" : "http://";

            httpClient = new HttpClient();

            // http://www.howsmyssl.com/s/api.html?py=csharp
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            ServicePointManager.ServerCertificateValidationCallback += AcceptDeviceCertificate;
        }

        /// <summary>
        /// Selected event handler.
        /// </summary>
        public event EventHandler<BooleanEventArgs> SelectedEvent = new EventHandler<BooleanEventArgs>((_, __) => { });

        /// <summary>
        /// Gain event handler.
        /// </summary>
        public event EventHandler<GainEventArgs> GainEvent = new EventHandler<GainEventArgs>((_, __) => { });

        /// <summary>
        /// Play event handler.
        /// </summary>
        public event EventHandler<BooleanEventArgs> PlayEvent = new EventHandler<BooleanEventArgs>((_, __) => { });

        /// <summary>
        /// Progress event handler.
        /// </summary>
        public event EventHandler<ProgressEventArgs> ProgressEvent = new EventHandler<ProgressEventArgs>((_, __) => { });

        /// <summary>
        /// Connection event handler.
        /// </summary>
        public event EventHandler<ConnectionEventArgs> ConnectionEvent = new EventHandler<ConnectionEventArgs>((_, __) => { });

        /// <summary>
        /// Forget event handler.
        /// </summary>
        public event EventHandler ForgetEvent = new EventHandler((_, __) => { });

        /// <summary>
        /// Gets the IP address.
        /// </summary>
        public IPAddress Address
        {
            get { return this.ip; }
        }

        /// <summary>
        /// Gets or sets the Amphion label, e.g. Kitchen.
        /// </summary>
        public string Label { get => label; set => label = value; }

        /// <summary>
        ///  Gets or sets the selected status.
        /// </summary>
        public bool Selected
        {
            get
            {
                return this.selected;
            }

            set
            {
                this.selected = value;
                this.SelectedEvent(this, new BooleanEventArgs(this.selected));
            }
        }

        /// <summary>
        /// Gets or sets the gain.
        /// </summary>
        public float Gain
        {
            get => gain;

            set
            {
                SetGain(value);
            }
        }

        /// <summary>
        ///  Gets a value indicating whether connected or not.
        /// </summary>
        public bool Connected
        {
            get
            {
                return this.connected;
            }
        }

        /// <summary>
        ///  Gets a value indicating whether the Amphion is playing or not.
        /// </summary>
        public bool Playing
        {
            get => this.playing;
        }

        /// <summary>
        /// Accepts certificates that validate, and those of known Amphion devices.
        /// </summary>
        private static bool AcceptDeviceCertificate(object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            if (sslPolicyErrors == SslPolicyErrors.None)
            {
                return true;
            }

            HttpWebRequest request = sender as HttpWebRequest;
            if (request == null || request.RequestUri == null)
            {
                return false;
            }

            lock (DeviceHosts)
            {
                return DeviceHosts.Contains(request.RequestUri.Host);
            }
        }

        private void SetConnected(bool status)
        {
            if (status != this.connected)
            {
                this.connected = status;
                this.ConnectionEvent(this, new ConnectionEventArgs(this.connected));
                Trace.TraceInformation(string.Format("AMPHION[{0}]: Connected = {1}", Label, this.connected));
                if (!this.connected)
                {
                    pingTimer?.Dispose();
                    watchdogTimer?.Dispose();
                    watchdogTimer = null;
                }
            }
        }

        /// <summary>
        /// Opens websocket.
        /// </summary>
        /// <returns> True if success, otherwise false. </returns>
        public bool OpenWebSocket()
        {
            if (WebsocketOpen(websocket))
            {
                Trace.TraceWarning(string.Format("AMPHION[{0}]: Websocket open already", ip));
                return true;
            }

            bool ret = false;

            if (this.semaphoreSlim.Wait(0))
            {
                try
                {
                    /// Amphion websocket needs to be in open state on connection < 70 secs
                    /// or websocket server closes the socket proactively.
                    Trace.TraceInformation(this.Label + ": Open websocket");

                    bool useHttps = Settings.Instance().ReadSetting("UseHttps", true);
                    string protocol = useHttps ? "wss://" : "ws://";
                    Trace.TraceInformation(string.Format("AMPHION[{0}] protocol={1}; url={2};", this.Label, protocol, ip));
                    this.websocket = new WebSocket(string.Format("{0}{1}:80/", protocol, ip));

                    this.websocket.Opened += this.Opened;
                    this.websocket.Closed += this.Closed;
                    this.websocket.DataReceived += (_, __) => { Trace.TraceInformation(this.Label + ": Data received"); };
                    this.websocket.MessageReceived += this.MessageReceived;
                    this.websocket.Error += this.OnError;

                    this.websocket.EnableAutoSendPing = false;
                    this.websocket.AutoSendPingInterval = 10;
                    this.websocket.NoDelay = true;

                    // Open is asynchronous method
                    this.openEvent.Reset();
                    this.websocket.Open();

                    // Wait websocket to go open, but limit wait time
                    // so that the opening thread does not get stuck indefinitely.
                    this.openEvent.Wait(this.socketTimeout);

                    if (!WebsocketOpen(this.websocket))
                    {
                        Trace.TraceError(this.Label + ": Not possible to open websocket");
                        this.ConnectionEvent(this, new ConnectionEventArgs(false));
                    }
                    else
                    {
                        ret = true;
                    }
                }
                catch (Exception exception)
                {
                    Trace.TraceError(this.Label + ": " + exception.Message);
                }
                finally
                {
                    this.semaphoreSlim.Release();
                    Trace.TraceInformation(this.Label + ": Websocket released");
                }
            }
            else
            {
                Trace.TraceInformation(this.Label + ": Failed to take Websocket semaphore");
            }

            return ret;
        }

        /// <summary>
        /// Closes websocket.
        /// </summary>
        public void CloseWebSocket()
        {
            Trace.TraceInformation(this.Label + ": Closing websocket");

            this.semaphoreSlim.Wait(socketTimeout);

            if (this.websocket != null)
            {
                this.websocket.Close();
                this.websocket = null;
            }
            else
            {
                Trace.TraceWarning(this.Label + ": CloseWebSocket, websocket is already null");
            }

            this.semaphoreSlim.Release();

            this.SetConnected(false);
        }

        /// <summary>
        /// Handles WS messages from Amphion websocket server.
        /// </summary>
        /// <param name="sender"> Object that sent the event method. </param>
        /// <param name="e"> Received message. </param>
        private void MessageReceived(object sender, WebSocket4Net.MessageReceivedEventArgs e)
        {
            try
            {
                // Reicevd message defer's watchdog timer start by change to default (watchdog timeout)
                this.watchdogTimer?.Change(20000, 20000);

                // Json is used as data envelope. Parse gain and play values and pass evet to view or presenter.
                JObject jsonMessage = JObject.Parse(e.Message);
                JToken jToken = jsonMessage.SelectToken("gain");

                if (jToken != null)
                {
                    float tempGain = jToken.Value<float>();

                    if (!this.dirty)
                    {
                        // If gain message arrives before 'UI set' gain value has changed, sending coming value back
                        if (gainSet != tempGain)
                        {
                            string sendMessage = "{\"gain\" :" + gainSet.ToString(Cultures.InvariantCulture) + "}";
                            this.websocket.Send(sendMessage);
                        }
                        else
                        {
                            UpdateGain(tempGain);
                        }
                    }
                    else
                    {
                        UpdateGain(tempGain);
                    }
                    this.dirty = true;
                }

                jToken = jsonMessage.SelectToken("play");

                if (jToken != null)
                {
                    this.playing = jToken.Value<bool>();
                    this.PlayEvent(this, new BooleanEventArgs(this.playing));
                }
            }
            catch (Exception exception)
            {
                Trace.TraceError(this.Label + ": " + exception.Message + ": Message from Amphion: " + e.Message + "{keepalive:58419}");
            }
        }

        /// <summary>
        /// Websocket closed event handler.
        /// </summary>
        /// <param name="sender">  The source of the event. </param>
        /// <param name="e">  An System.EventArgs that contains no event data. </param>
        private void Closed(object sender, System.EventArgs e)
        {
            try
            {
                Trace.TraceInformation(this.Label + ": Websocket has been closed");

                this.websocket = null;

                this.SetConnected(false);

                this.openEvent.Set();
            }
            catch (Exception exception)
            {
                Trace.TraceError(this.Label + ": " + exception.Message);
            }
        }

        /// <summary>
        /// Websocket opened event handler.
        /// </summary>
        /// <param name="sender"> The source of the event. </param>
        /// <param name="e"> An System.EventArgs that contains no event data. </param>
        private void Opened(object sender, System.EventArgs e)
        {
            try
            {
                Trace.TraceInformation(this.Label + ": Websocket has been opened");

                this.SetConnected(true);

                // Signal that websocket is opened.
                this.openEvent.Set();

                // Start watchdog timer to poll amphion availablilty periodically.
                this.watchdogTimer = new Timer(this.PingAmphion, null, 20000, 20000);
                this.pingTimer = new Timer(this.UpdateLabel, null, 0, 5000);

                this.dirty = true;
            }
            catch (Exception exception)
            {
                Trace.TraceError(this.Label + ": " + exception.Message);
            }
        }

        /// <summary>
        /// Error event handler.
        /// </summary>
        /// <param name="sender"> The source of the event. </param>
        /// <param name="e"> An System.EventArgs that contains a message. </param>
        private void OnError(object sender, ErrorEventArgs e)
        {
            Trace.TraceWarning(this.Label + ": " + e.Exception.Message);
        }

        /// <summary>
        /// Pings Amphion periodically and close websocket if required.
        /// </summary>
        /// <param name="state">  An object containing application-specific information relevant to the method invoked by this delegate,
        /// or null. </param>
        private void PingAmphion(object state)
        {
            if (this.upload)
            {
                return;
            }

            int i = 3;
            for (; i > 0; i--)
            {
                // Ping up to 3 times; on the first reply extend the watchdog timer.
                if (NetworkUtil.PingHost(this.ip.ToString()))
                {
                    Trace.TraceWarning(this.Label + ": Ping target reached, extend watchdog timer");

                    this.watchdogTimer?.Change(20000, 20000);
                    break;
                }
            }

            if (i <= 0)
            {
                try
                {
                    Trace.TraceWarning(this.Label + ": No target reached, close websocket");

                    if (this.watchdogTimer != null)
                        this.watchdogTimer.Dispose();

                    this.watchdogTimer = null;

                    if (this.pingTimer != null)
                        this.pingTimer.Dispose();

                    this.pingTimer = null;

                    this.websocket?.Close();
                }
                catch (Exception exception)
                {
                    Trace.TraceError(this.Label + ": PingAmphion." + exception.Message);
                }
            }
        }

        /// <summary>
        /// Updates Amphion label once and informs listeners.
        /// </summary>
        /// <param name="state"> An object containing application-specific information relevant to the method invoked by this delegate,
        /// or null. </param>
        private async void UpdateLabel(object state)
        {
            try
            {
                if (!this.init)
                {
                    string newLabel = await this.FetchNameAsync();

                    if (!string.IsNullOrEmpty(newLabel))
                    {
                        // Inform everyone about new label once.
                        this.Label = newLabel;
                        this.init = true;

                        if (this.pingTimer != null)
                            this.pingTimer.Dispose();
                        this.pingTimer = null;

                        this.ConnectionEvent(this, new ConnectionEventArgs(this.connected));
                    }
                }
            }
            catch (Exception exception)
            {
                Trace.TraceError(this.Label + ": UpdateLabel failed: " + exception.Message);
            }
        }

        /// <summary>
        /// Sets the local gain value received from the Amphion.
        /// </summary>
        /// <param name="value"> Value of gain. </param>
        private void UpdateGain(float value)
        {
            this.gain = value;
            if (this.gain != gainSet)
            {
                this.GainEvent(this, new GainEventArgs(this.gain));
            }
        }

        /// <summary>
        /// Sets the gain.
        /// </summary>
        /// <param name="gain"> Value of gain. </param>
        public void SetGain(float gain)
        {
            try
            {
                gainSet = gain;

                // Websocket gain change have to be initialized with local websocket notify msg.
                if (this.dirty && this.websocket != null && gain != this.gain)
                {
                    this.dirty = false;

                    string msg = "{\"gain\" :" + gain.ToString(Cultures.InvariantCulture) + "}";
                    gainSet = gain;
                    this.websocket.Send(msg);
                }
            }
            catch (Exception exception)
            {
                Trace.TraceWarning(this.Label + ": SetGain.exception:" + exception.Message);
            }
        }

        /// <summary>
        /// Checks does signal exist from the Amphion server.
        /// </summary>
        /// <param name="name"> Filename without path. </param>
        /// <returns> True if file exists, otherwise false. </returns>
        public bool SignalExists(string name)
        {
            try
            {
                Uri gitHubUrl = new Uri(this.protocolURI + this.Address.ToString() + "/signals");

                string file = Task.Run(async () =>
                {
                    return await this.httpClient.GetStringAsync(gitHubUrl);
                }).Result;

                JArray stuff = JArray.Parse(file);

                for (int i = 0; i < stuff.Count; i++)
                {
                    if (stuff[i].ToObject<string>() == name)
                    {
                        return true;
                    }
                }

                return false;
            }
            catch (Exception exception)
            {
                Trace.TraceWarning(this.Label + ": SignalExist." + exception.Message);
                return false;
            }
        }

        /// <summary>
        /// Uploads wav file.
        /// </summary>
        /// <param name="path"> The wav file path with extension. </param>
        /// <param name="token"> A cancellation token.</param>
        /// <returns> Error code of the upload. </returns>
        public async Task<Error> SendSignalAsync(string path, CancellationToken token)
        {
            Error ret = Error.E_OK;

            try
            {
                using (ProgressMessageHandler ph = new ProgressMessageHandler())
                {
                    using (HttpClient httpClient = HttpClientFactory.Create(ph))
                    {
                        using (FileStream fileStream = new FileStream(path, FileMode.Open,
                                                                      FileAccess.Read,
                                                                      FileShare.Read,
                                                                      2048))
                        {
                            using (StreamContent stream = new StreamContent(fileStream, 2048))
                            {
                                this.upload = true;

                                // Add progress bar handler for stream in buffered mode.
                                ph.HttpSendProgress += ProgressEventForUploadCB;

                                string name = Path.GetFileNameWithoutExtension(path);

                                Uri uri = new Uri(this.protocolURI + this.Address.ToString() + "/signals/" + name);

                                httpClient.Timeout = TimeSpan.FromMinutes(30.0);

                                HttpResponseMessage response = await httpClient.PostAsync(uri, stream, token);

                                if (response.StatusCode != HttpStatusCode.Created)
                                {
                                    Trace.TraceWarning(string.Format("AMPHION[{0}]: Upload error={1}", this.Label, response.StatusCode));

                                    ret = Error.E_UPLOAD;
                                }

                                ph.HttpSendProgress -= ProgressEventForUploadCB;
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Trace.TraceWarning(this.Label + ": SendSignalAsync: " + exception.Message);
                ret = Error.E_UPLOAD;
            }
            finally
            {
                this.watchdogTimer?.Change(20000, 20000);
                this.upload = false;

                // Clear progress bar
                this.ProgressEvent(this, new ProgressEventArgs(0));

                // Cache goes full and things start to fail, remove not selected event slot
                if (ret != Error.E_OK)
                {
                    this.RemoveSignalSlot(path);
                }
            }

            return ret;
        }

        /// <summary>
        /// Deletes not selected signal from stack. Workaround for Amphion extension slot problem.
        /// </summary>
        /// <param name="path"> Full path to file. </param>
        private async void RemoveSignalSlot(string path)
        {
            try
            {
                string name = Path.GetFileNameWithoutExtension(path);

                Uri uri = new Uri(this.protocolURI + this.Address.ToString() + "/signals/_stack/" + name);

                if (this.httpClient != null)
                {
                    await this.httpClient.DeleteAsync(uri);
                }
            }
            catch (Exception exception)
            {
                Trace.TraceError(this.Label + ": " + "RemoveSignalSlot:" + exception.Message);
            }
        }

        /// <summary>
        /// A Progress delegate for Amphion upload events.
        /// </summary>
        /// <param name="sender"> Event sender. </param>
        /// <param name="e"> Event args includes amount of progess.</param>
        private void ProgressEventForUploadCB(object sender, System.Net.Http.Handlers.HttpProgressEventArgs e)
        {
            this.ProgressEvent(this, new ProgressEventArgs(e.ProgressPercentage));
        }

        /// <summary>
        /// Event driven async method to start playing.
        /// </summary>
        /// <param name="name"> Signal alias to play.</param>
        /// <returns> Error code of the request. </returns>
        public async Task<Error> PlayAsync(string name)
        {
            try
            {
                StringContent content = new StringContent("play=" + name + "&sl=1");
                Uri uri = new Uri(this.protocolURI + this.Address.ToString() + "/play");

                using (content)
                {
                    HttpResponseMessage response = await this.httpClient.PutAsync(uri, content);

                    if (response.StatusCode != HttpStatusCode.OK)
                    {
                        Trace.TraceWarning(string.Format("AMPHION: [{0}] play {1} failed {2}",
                                                       this.Label,
                                                        name,
                                                        response.StatusCode));

                        return Error.E_NOK;
                    }
                }

                content = null;

                this.websocket.Send("{\"playlistState\" : { \"reload\" : true } }");

                return Error.E_OK;
            }
            catch (Exception exception)
            {
                Trace.TraceWarning(this.Label + ": PlayAsync." + exception.Message);
                return Error.E_NOK;
            }
        }

        /// <summary>
        /// Stops playing.
        /// </summary>
        public void Stop()
        {
            // Amphion require websocket connection to control REST player
            try
            {
                this.websocket.Send("{\"playlistState\" : { \"reset\" : true } }");
            }
            catch (Exception ex)
            {
                Trace.TraceWarning(this.Label + ": Stop." + ex.Message);
            }
        }

        /// <summary>
        /// Get the Amphion status from the server.
        /// </summary>
        /// <returns> Value of the status flag. </returns>
        private async Task<bool> WebsocketIsConnected()
        {
            Uri gitHubUrl = new Uri(this.protocolURI + this.Address.ToString() + "/status");

            string file = await this.httpClient.GetStringAsync(gitHubUrl);

            JObject stuff = JObject.Parse(file);

            bool ret = (bool)stuff.SelectToken("Connected");

            return ret;
        }

        /// <summary>
        /// Check websocket status.
        /// </summary>
        /// <param name="ws"> WebSocket to be checked. </param>
        /// <returns> True if the websocket is open. </returns>
        private static bool WebsocketOpen(WebSocket ws)
        {
            return ws != null && ws.State == WebSocketState.Open;
        }

        /// <summary>
        /// Get the Amphion label from the server.
        /// </summary>
        /// <returns> Label string. </returns>
        private async Task<string> FetchNameAsync()
        {
            Uri gitHubUrl = new Uri(this.protocolURI + this.Address.ToString() + "/settings/label");

            string file = await httpClient.GetStringAsync(gitHubUrl);

            JObject stuff = JObject.Parse(file);

            string label = (string)stuff.SelectToken("value.replace");

            return label;
        }

        /// <summary>
        /// Raises the forget event.
        /// </summary>
        internal void RaiseForget()
        {
            this.ForgetEvent(this, new EventArgs());
        }

        /// <summary>
        /// Releases timers, websocket and HTTP client.
        /// </summary>
        /// <param name="disposing"> True when called from Dispose. </param>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    if (this.pingTimer != null)
                        this.pingTimer.Dispose();
                    this.pingTimer = null;

                    if (this.watchdogTimer != null)
                        this.watchdogTimer.Dispose();
                    this.watchdogTimer = null;

                    if (WebsocketOpen(this.websocket))
                    {
                        this.websocket.Close();
                        this.websocket = null;
                    }

                    this.httpClient.Dispose();
                    this.httpClient = null;
                }

                this.disposed = true;
            }
        }

        /// <summary>
        /// Disposes resources held by this class instance. Standard dispose pattern.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
