using System.Net.NetworkInformation;

namespace PrideRia.Services
{
    /// <summary>
    /// A utility class that provides some common network functions.
    /// </summary>
    public static class NetworkUtil
    {
        /// <summary>
        /// Pings the specified host name or IP address.
        /// </summary>
        /// <param name="nameOrAddress">The host name or IP address of the remote host</param>
        /// <returns>true if the ping is successful, false otherwise</returns>
        public static bool PingHost(string nameOrAddress)
        {
            // Returns false for a non-success status or a PingException. Other exceptions, such as
            // for a null host, propagate. The Ping is disposed in every case.
            bool pingable = false;
            Ping pinger = null;

            try
            {
                pinger = new Ping();
		        PingReply reply = pinger.Send(nameOrAddress);
                pingable = reply.Status == IPStatus.Success;
            }
            catch (PingException)
            {
                // Discard PingExceptions and return false;
            }
            finally
            {
                if (pinger != null)
                {
                    pinger.Dispose();
                }
            }

            return pingable;
        }
    }
}
