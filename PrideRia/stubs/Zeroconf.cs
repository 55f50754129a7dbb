// STAND-IN (Zeroconf): the part of the Zeroconf mDNS discovery library that DeviceDiscovery
// (DeviceDiscovery.cs) calls; the library is not served for .NET Framework 4.8. ResolveAsync
// sends a DNS PTR query for each service type to port 5353 of the address set as ZeroconfQueryAddress
// in the program's configuration (this machine; mDNS's own group 224.0.0.251 otherwise), listens for the
// scan time, and returns one host per answering address, with its instance name and the
// queried service types it answered for.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Zeroconf
{
    public interface IService
    {
        string Name { get; }
    }

    public interface IZeroconfHost
    {
        string DisplayName { get; }
        string IPAddress { get; }
        IReadOnlyDictionary<string, IService> Services { get; }
    }

    public static class ZeroconfResolver
    {
        /// <summary>
        /// The address is read once, when the type is first used, and a value that IPAddress.Parse
        /// cannot read makes every later call fail. Port 5353 is always used.
        /// </summary>
        private static readonly IPEndPoint MulticastEndPoint = new IPEndPoint(System.Net.IPAddress.Parse(System.Configuration.ConfigurationManager.AppSettings["ZeroconfQueryAddress"] ?? "224.0.0.251"), 5353);

        private sealed class Service : IService
        {
            public string Name { get; set; }
        }

        private sealed class Host : IZeroconfHost
        {
            public string DisplayName { get; set; }
            public string IPAddress { get; set; }
            public Dictionary<string, IService> ServiceMap = new Dictionary<string, IService>();
            public IReadOnlyDictionary<string, IService> Services { get { return ServiceMap; } }
        }

        /// <summary>
        /// Queries each service type (e.g. "_http._tcp.local.") retries + 1 times, waiting the scan
        /// time (2 s when zero) for answers after each query and retryDelayMilliseconds between tries.
        /// </summary>
        public static async Task<IReadOnlyList<IZeroconfHost>> ResolveAsync(IEnumerable<string> protocols, TimeSpan scanTime, int retries, int retryDelayMilliseconds, Action<IZeroconfHost> callback, CancellationToken cancellationToken)
        {
            List<string> types = protocols.ToList();
            if (scanTime == TimeSpan.Zero)
                scanTime = TimeSpan.FromSeconds(2);
            var hosts = new Dictionary<string, Host>();
            // Only IPv4 is set up here, and ReadAnswer only takes A records, so answers that carry
            // only IPv6 addresses yield no host.
            using (var client = new UdpClient(AddressFamily.InterNetwork))
            {
                client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                // Binding to a random local port instead of 5353 makes this a one-shot query under
                // the mDNS standard, so responders send their answers by unicast back to this
                // port.
                client.Client.Bind(new IPEndPoint(System.Net.IPAddress.Any, 0));
                // Attempts stop after the first one that finds any host, so there are at most
                // retries + 1 queries. A negative retries value sends no query and returns an
                // empty list.
                for (int attempt = 0; attempt <= retries && hosts.Count == 0; attempt++)
                {
                    if (attempt > 0)
                        await Task.Delay(retryDelayMilliseconds, cancellationToken);
                    byte[] query = BuildQuery(types);
                    await client.SendAsync(query, query.Length, MulticastEndPoint);
                    DateTime end = DateTime.UtcNow + scanTime;
                    while (DateTime.UtcNow < end)
                    {
                        Task<UdpReceiveResult> receive = client.ReceiveAsync();
                        // A cancelled token ends the Delay, and the next line then throws
                        // OperationCanceledException. Without that check, cancellation would only
                        // end the current attempt's listening.
                        Task finished = await Task.WhenAny(receive, Task.Delay(end - DateTime.UtcNow, cancellationToken));
                        cancellationToken.ThrowIfCancellationRequested();
                        // When the time runs out, the pending ReceiveAsync is left behind, and
                        // disposing the client ends it.
                        if (finished != receive)
                            break;
                        ReadAnswer(receive.Result.Buffer, types, hosts, callback);
                    }
                }
            }
            // Every Host is created with its address, so the filter keeps all of them.
            return hosts.Values.Where(h => h.IPAddress != null).ToList<IZeroconfHost>();
        }

        private static byte[] BuildQuery(List<string> types)
        {
            // The header has ID 0 and flags 0 (a standard query). QDCOUNT is the type count,
            // big-endian: 2 types give bytes 0, 2. The answer, authority and additional counts
            // stay 0.
            var message = new List<byte>(new byte[] { 0, 0, 0, 0, (byte)(types.Count >> 8), (byte)types.Count, 0, 0, 0, 0, 0, 0 });
            foreach (string type in types)
            {
                // "_http._tcp.local." becomes 5 "_http" 4 "_tcp" 5 "local", and the root label
                // follows.
                foreach (string label in type.TrimEnd('.').Split('.'))
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(label);
                    message.Add((byte)bytes.Length);
                    message.AddRange(bytes);
                }
                // Root label, type PTR (12), class IN (1).
                message.AddRange(new byte[] { 0, 0, 12, 0, 1 });
            }
            return message.ToArray();
        }

        /// <summary>
        /// Reads the answer and additional records: PTR (service type -> instance), SRV (instance
        /// -> target host) and A (host -> address).
        /// </summary>
        private static void ReadAnswer(byte[] data, List<string> types, Dictionary<string, Host> hosts, Action<IZeroconfHost> callback)
        {
            // Anything shorter than the 12-byte header, or without the QR (response) bit, is
            // ignored. This includes our own query, if it is looped back.
            if (data.Length < 12 || (data[2] & 0x80) == 0)
                return;
            int questions = data[4] << 8 | data[5];
            // The answer, authority and additional sections are read as one list of records.
            int records = (data[6] << 8 | data[7]) + (data[8] << 8 | data[9]) + (data[10] << 8 | data[11]);
            int pos = 12;
            for (int i = 0; i < questions; i++)
            {
                ReadName(data, ref pos);
                // This skips the QTYPE and QCLASS of each echoed question.
                pos += 4;
            }
            var instanceTypes = new Dictionary<string, string>();
            var instanceTargets = new Dictionary<string, string>();
            var addresses = new Dictionary<string, string>();
            // A record needs 10 bytes after its name: type (2), class (2), TTL (4) and data length
            // (2).
            for (int i = 0; i < records && pos + 10 <= data.Length; i++)
            {
                string name = ReadName(data, ref pos);
                int type = data[pos] << 8 | data[pos + 1];
                int length = data[pos + 8] << 8 | data[pos + 9];
                int rdata = pos + 10;
                if (type == 12)
                {
                    int p = rdata;
                    // The map is keyed by instance name, and its value is the service type that
                    // owns the record.
                    instanceTypes[ReadName(data, ref p)] = name;
                }
                else if (type == 33)
                {
                    // SRV data starts with priority, weight and port, 2 bytes each, and the target
                    // name follows them.
                    int p = rdata + 6;
                    instanceTargets[name] = ReadName(data, ref p);
                }
                else if (type == 1 && length == 4)
                {
                    addresses[name] = new IPAddress(new[] { data[rdata], data[rdata + 1], data[rdata + 2], data[rdata + 3] }).ToString();
                }
                // The next record is found from the data length, whether or not this record was
                // read.
                pos = rdata + length;
            }
            foreach (KeyValuePair<string, string> instance in instanceTypes)
            {
                // An instance is kept only if its type was queried and its SRV and A records
                // arrived in this same packet.
                string serviceType = types.FirstOrDefault(t => string.Equals(t.TrimEnd('.'), instance.Value, StringComparison.OrdinalIgnoreCase));
                string target, address;
                if (serviceType == null || !instanceTargets.TryGetValue(instance.Key, out target) || !addresses.TryGetValue(target, out address))
                    continue;
                Host host;
                // Hosts are keyed by address, so several instances on one machine merge. The name
                // of the first instance seen becomes the display name.
                if (!hosts.TryGetValue(address, out host))
                {
                    host = new Host { IPAddress = address, DisplayName = instance.Key.Split('.')[0] };
                    hosts[address] = host;
                }
                host.ServiceMap[serviceType] = new Service { Name = serviceType };
                // The callback runs once for each matched instance, so it can get the same host
                // more than once.
                callback?.Invoke(host);
            }
        }

        /// <summary>A domain name without its trailing dot; follows compression pointers.</summary>
        private static string ReadName(byte[] data, ref int pos)
        {
            var labels = new List<string>();
            int p = pos;
            bool jumped = false;
            // The guard caps the steps, so a loop of pointers or a malformed name always ends.
            for (int guard = 0; p < data.Length && guard < 128; guard++)
            {
                int length = data[p];
                if (length == 0)
                {
                    p++;
                    break;
                }
                // When the top two bits are set, this is a compression pointer with a 14-bit
                // offset: 0xC0 0x0C points to offset 12.
                if ((length & 0xC0) == 0xC0)
                {
                    // Only the first pointer moves the caller's position, to just past its 2
                    // bytes. Later jumps happen elsewhere in the packet.
                    if (!jumped)
                        pos = p + 2;
                    jumped = true;
                    p = (length & 0x3F) << 8 | data[p + 1];
                    continue;
                }
                labels.Add(Encoding.UTF8.GetString(data, p + 1, length));
                p += length + 1;
            }
            if (!jumped)
                pos = p;
            return string.Join(".", labels);
        }
    }
}
