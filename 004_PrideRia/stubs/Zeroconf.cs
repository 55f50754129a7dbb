// STAND-IN (Zeroconf): the part of the Zeroconf mDNS discovery library that DeviceDiscovery
// (MessageServices.cs) calls. The library is not served for .NET Framework 4.8.
using System;
using System.Collections.Generic;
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
        public static Task<IReadOnlyList<IZeroconfHost>> ResolveAsync(IEnumerable<string> protocols, TimeSpan scanTime, int retries, int retryDelayMilliseconds, Action<IZeroconfHost> callback, CancellationToken cancellationToken)
        {
            throw new NotImplementedException();
        }
    }
}
