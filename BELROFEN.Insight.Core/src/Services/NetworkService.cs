/*
 * Wraps network access for the application: it opens web addresses with the system's default
 * handler, probes a URL with one HTTP request, and decides whether the machine is online. The
 * parameterless IsNetworkAvailable first applies its overload's adapter filter with no speed floor
 * and only then pings a host, so a machine without a qualifying adapter sends no ping. Most errors
 * are logged and turned into false, or dropped, rather than thrown.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading.Tasks;

namespace BELROFEN.Insight.Core.Services
{
    public class NetworkService : INetworkService
    {
        #region Fields

        /// <summary>
        /// This one message is used for every rejected status, and it reaches the log through the
        /// catch in ValidateUri.
        /// </summary>
        private const string WebPageNotFoundMessage = "Webpage not found!";

        private readonly ILogger _logger;
        private readonly IWindowService _windowService;

        #endregion

        #region Constructors

        public NetworkService(ILogger logger, IWindowService windowService)
        {
            _logger = logger;
            _windowService = windowService;
        }

        #endregion

        #region Methods

        /// <inheritdoc />
        public void NavigateTo(string path)
        {
            // Any failure, from a malformed path to a failed launch, is swallowed without being
            // logged, so callers get no signal that nothing opened.
            try
            {
                _logger.Log("Navigating to [" + path + "]");
                // UriBuilder adds the http scheme when the path has none, so a bare host name is
                // treated as an http address.
                var uri = new UriBuilder(path).Uri;
                // Only http and https pass; any other scheme, such as file or mailto, is logged
                // and dropped, so only web addresses reach Process.Start.
                if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps)
                {
                    _logger.Log("Unsupported address scheme [" + uri.Scheme + "]");
                    return;
                }

                var startInfo = new ProcessStartInfo(uri.AbsoluteUri);

                // Process.Start can return null when no new process is started, so the result is
                // disposed only when present; disposing releases the handle without stopping the
                // opened program.
                Process.Start(startInfo)?.Dispose();
            }
            catch (Exception)
            {
                // Ignore
            }
        }

        /// <inheritdoc />
        public async Task NavigateToAsync(string path)
        {
            // Runs the synchronous NavigateTo on a separate task; because NavigateTo swallows its
            // own exceptions, the awaited task completes normally.
            await Task.Factory.StartNew(() => NavigateTo(path));
        }

        /// <inheritdoc />
        public bool ValidateUri(string uri = "")
        {
            // A null or empty uri skips the request and falls through to return true.
            _logger.Log("Validating URI [" + uri + "]");
            try
            {
                if (!string.IsNullOrEmpty(uri))
                {
                    var uriBuilder = new UriBuilder(uri);
                    // WebRequest.Create yields an HttpWebRequest only for http and https URIs; any
                    // other scheme makes the cast fail, and the catch returns false.
                    var webRequest = (HttpWebRequest)WebRequest.Create(uriBuilder.Uri);

                    // With redirects disabled, a 3xx reply comes back as the response itself, so
                    // the redirect codes in the switch can be seen and rejected instead of
                    // followed.
                    webRequest.AllowAutoRedirect = false;
                    // GetResponse throws WebException for 4xx and 5xx replies, so those reach the
                    // catch before the switch, and the switch mostly sorts 2xx and 3xx replies.
                    using (var response = (HttpWebResponse)webRequest.GetResponse())
                    {
                        _logger.Log(string.Format("Response from web request was [{0}]", response.StatusCode));
                        // Unlisted statuses fall through to true: among 2xx codes only 200 OK and
                        // 202 Accepted pass, because 201 and 203 to 206 are listed; among
                        // redirects, 302 is unlisted and also passes.
                        switch (response.StatusCode)
                        {
                            case HttpStatusCode.NoContent:
                                throw new WebException(WebPageNotFoundMessage);
                            case HttpStatusCode.ResetContent:
                                throw new WebException(WebPageNotFoundMessage);
                            case HttpStatusCode.NotFound:
                                throw new WebException(WebPageNotFoundMessage);
                            case HttpStatusCode.Ambiguous:
                                throw new WebException(WebPageNotFoundMessage);
                            case HttpStatusCode.BadGateway:
                                throw new WebException(WebPageNotFoundMessage);
                            case HttpStatusCode.BadRequest:
                                throw new WebException(WebPageNotFoundMessage);
                            case HttpStatusCode.Conflict:
                                throw new WebException(WebPageNotFoundMessage);
                            case HttpStatusCode.Created:
                                throw new WebException(WebPageNotFoundMessage);
                            case HttpStatusCode.ExpectationFailed:
                                throw new WebException(WebPageNotFoundMessage);
                            case HttpStatusCode.Forbidden:
                                throw new WebException(WebPageNotFoundMessage);
                            case HttpStatusCode.GatewayTimeout:
                                throw new WebException(WebPageNotFoundMessage);
                            case HttpStatusCode.Gone:
                                throw new WebException(WebPageNotFoundMessage);
                            case HttpStatusCode.HttpVersionNotSupported:
                                throw new WebException(WebPageNotFoundMessage);
                            case HttpStatusCode.InternalServerError:
                                throw new WebException(WebPageNotFoundMessage);
                            case HttpStatusCode.LengthRequired:
                                throw new WebException(WebPageNotFoundMessage);
                            case HttpStatusCode.MethodNotAllowed:
                                throw new WebException(WebPageNotFoundMessage);
                            case HttpStatusCode.Moved:
                                throw new WebException(WebPageNotFoundMessage);
                            case HttpStatusCode.NonAuthoritativeInformation:
                                throw new WebException(WebPageNotFoundMessage);
                            case HttpStatusCode.NotAcceptable:
                                throw new WebException(WebPageNotFoundMessage);
                            case HttpStatusCode.NotImplemented:
                                throw new WebException(WebPageNotFoundMessage);
                            case HttpStatusCode.NotModified:
                                throw new WebException(WebPageNotFoundMessage);
                            case HttpStatusCode.PartialContent:
                                throw new WebException(WebPageNotFoundMessage);
                            case HttpStatusCode.PaymentRequired:
                                throw new WebException(WebPageNotFoundMessage);
                            case HttpStatusCode.PreconditionFailed:
                                throw new WebException(WebPageNotFoundMessage);
                            case HttpStatusCode.ProxyAuthenticationRequired:
                                throw new WebException(WebPageNotFoundMessage);
                            case HttpStatusCode.RedirectKeepVerb:
                                throw new WebException(WebPageNotFoundMessage);
                            case HttpStatusCode.RedirectMethod:
                                throw new WebException(WebPageNotFoundMessage);
                            case HttpStatusCode.RequestedRangeNotSatisfiable:
                                throw new WebException(WebPageNotFoundMessage);
                            case HttpStatusCode.RequestEntityTooLarge:
                                throw new WebException(WebPageNotFoundMessage);
                            case HttpStatusCode.RequestTimeout:
                                throw new WebException(WebPageNotFoundMessage);
                            case HttpStatusCode.RequestUriTooLong:
                                throw new WebException(WebPageNotFoundMessage);
                            case HttpStatusCode.ServiceUnavailable:
                                throw new WebException(WebPageNotFoundMessage);
                            case HttpStatusCode.Unauthorized:
                                throw new WebException(WebPageNotFoundMessage);
                            case HttpStatusCode.UnsupportedMediaType:
                                throw new WebException(WebPageNotFoundMessage);
                            case HttpStatusCode.Unused:
                                throw new WebException(WebPageNotFoundMessage);
                            case HttpStatusCode.UpgradeRequired:
                                throw new WebException(WebPageNotFoundMessage);
                            case HttpStatusCode.UseProxy:
                                throw new WebException(WebPageNotFoundMessage);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Thrown status messages and request, cast or network errors all end here; each is
                // logged and reports the URI as invalid.
                _logger.Log(exception.Message);
                return false;
            }
            return true;
        }

        /// <inheritdoc />
        public bool IsNetworkAvailable()
        {
            // The adapter check runs first with a floor of 0, so no minimum speed applies; a false
            // result returns before any ping is sent.
            if (!IsNetworkAvailable(0))
            {
                return false;
            }

            var result = false;
            try
            {
                var ping = new Ping();
                var options = new PingOptions 
                {
                    DontFragment = true
                };
                
                // Host: the appSetting "InsightPingHost" when it is set.
                var host = System.Configuration.ConfigurationManager.AppSettings["InsightPingHost"] ?? "172.217.17.67";

                // Ping.Send uses its default timeout, and any reply status other than Success,
                // such as TimedOut, leaves the result false.
                result = ping.Send(host).Status == IPStatus.Success;
                _logger.Log($"Sending a ping request to {host} width the result [{result}]");
            }
            catch (PingException pingException)
            {
                // Only PingException is caught, for example when the host can't be resolved; other
                // exception types propagate to the caller.
                _logger.Log(pingException.Message);
            }
            
            return result;
        }

        /// <inheritdoc />
        public bool IsNetworkAvailable(long minimumSpeed)
        {
            // This is only a quick first gate; the loop below applies stricter rules to each
            // adapter.
            if (!NetworkInterface.GetIsNetworkAvailable())
            {
                _logger.Log("No network connection is available!");
                return false;
            }

            // Returns true at the first adapter that passes the filter, so one qualifying adapter
            // is enough. Speed is in bits per second. Example: with minimumSpeed 10000000, an up
            // Ethernet adapter that reports 100000000 passes, but an adapter whose name or
            // description contains virtual, in any casing, is skipped whatever its speed.
            foreach (var networkInterface in NetworkInterface.GetAllNetworkInterfaces())
            {
                // discard because of standard reasons
                if ((networkInterface.OperationalStatus != OperationalStatus.Up) ||
                    (networkInterface.NetworkInterfaceType == NetworkInterfaceType.Loopback) ||
                    (networkInterface.NetworkInterfaceType == NetworkInterfaceType.Tunnel) || 
                    (networkInterface.Speed < minimumSpeed) ||
                    (networkInterface.Description.IndexOf("virtual", StringComparison.OrdinalIgnoreCase) >= 0) ||
                    (networkInterface.Name.IndexOf("virtual", StringComparison.OrdinalIgnoreCase) >= 0) ||
                    networkInterface.Description.Equals("Microsoft Loopback Adapter", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                _logger.Log("A network connection was found!");
                return true;
            }
            // Reached when every adapter was discarded or the adapter list was empty.
            _logger.Log("No network connection was found!");
            return false;
        }

        #endregion
    }
}
