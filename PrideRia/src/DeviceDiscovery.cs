/*
 * Keeps a single process-wide registry of mDNS service types, each with its callbacks, and runs
 * one discovery loop that resolves all registered types together through Zeroconf. Register adds a
 * type and starts the loop when it is idle. Unregister reports every host of that type through
 * SingleHandler, drops the type, and stops the loop once no types remain. Each resolve pass either
 * adds newly seen address/type pairs that WirelessAccessStore allows and calls PairHandler, or
 * refreshes LastSeen for pairs already known. PingFoundServices then pings hosts unseen for 90
 * seconds and drops the ones that fail. lockObject guards both lists across the loop and the
 * public calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Net;

using Zeroconf;
using System.Diagnostics;

using PrideRia.Services;

/*
 * listens to a service e.g.  "_http._tcp.local." by Zeroconf
 * it will callback a hook() for each service found
 */
sealed class DeviceDiscovery
{
    /// <summary>
    /// Created lazily by GetInstance, and the constructor is private, so GetInstance is the only
    /// way to obtain the object.
    /// </summary>
    private static DeviceDiscovery staticInstance = null;
    private Thread runThread = null;
    /// <summary>
    /// Set by StartListenAggregated and cleared by StopListenAggregated; Register checks it to
    /// decide whether to start the loop.
    /// </summary>
    private bool isRunning = false;
    private CancellationTokenSource runAsyncCancellation = null;
    /// <summary>
    /// Registered service types with their hooks, matched by exact key string; the loop resolves
    /// them in this list's order.
    /// </summary>
    private List<CallbackSet> lookupServices;
    /// <summary>
    /// Hosts currently reported as found, one entry per address and service type pair, so the same
    /// IP can appear once under each of several types.
    /// </summary>
    private List<DiscoveredHost> foundServices;
    /// <summary>
    /// Guards lookupServices and foundServices. Monitor locks are reentrant, so Register can call
    /// Unregister while already holding it.
    /// </summary>
    private object lockObject = new object();

    private DeviceDiscovery()
    {
        Trace.TraceInformation(ResourceStrings.GetString(-782291531));

        lookupServices = new List<CallbackSet>();
        foundServices = new List<DiscoveredHost>();

        // idle
        isRunning = false;
    }

    internal static DeviceDiscovery GetInstance()
    {
        if (staticInstance == null)
        {
            staticInstance = new DeviceDiscovery();
        }
        return staticInstance;
    }

    /// <summary>
    /// Creates a fresh cancellation source and thread on each start, so a start after a stop does
    /// not reuse a cancelled token. The token is passed as the thread argument and unboxed in
    /// RunDiscovery.
    /// </summary>
    void StartListenAggregated()
    {
        this.runThread = new Thread(RunDiscovery);
        this.runThread.Priority = ThreadPriority.Normal;
        this.runThread.Name = ResourceStrings.GetString(-782291505);

        this.runAsyncCancellation = new CancellationTokenSource();

        // call RunDiscovery()
        runThread.Start(this.runAsyncCancellation.Token);
        isRunning = true;
    }

    void StopListenAggregated()
    {
        // Cancels the token that the loop checks at the top of each pass and that ResolveAsync
        // receives, then waits on Join.
        this.runAsyncCancellation.Cancel();
        // wait to stop
        this.runThread.Join();
        isRunning = false;
    }

    /// <summary>
    /// If lookupServices already contains an equal CallbackSet, the old entry is unregistered
    /// first, which reports its hosts as lost. When it was the only registration, Unregister also
    /// stops the loop, and the isRunning check below starts it again.
    /// </summary>
    internal void Register(string serviceType, Action<string, string> foundHook, Action<string> lostHook)
    {
        Trace.TraceInformation(ResourceStrings.GetString(-782291489) + serviceType);

        CallbackSet lookup = new CallbackSet(serviceType, foundHook, lostHook);
        lock (this.lockObject)
        {
            if (lookupServices.Contains(lookup))
            {
                Unregister(serviceType);
            }
            this.lookupServices.Add(lookup);
        }

        // start thread if idle
        if (!isRunning)
        {
            StartListenAggregated();
        }
    }

    /// <summary>
    /// Does nothing for an unknown type. Otherwise it calls the set's SingleHandler with the
    /// address of each found host of that type, removing each host, and then removes the
    /// registration itself.
    /// </summary>
    internal void Unregister(string serviceType)
    {
        int index;
        Trace.TraceInformation(ResourceStrings.GetString(-782291466) + serviceType);

        lock (this.lockObject)
        {
            index = lookupServices.FindIndex(x => x.Key == serviceType);
            if (index == -1)
            {
                return;
            }

            CallbackSet lookup = lookupServices[index];

            // call this for each DiscoveredHost of removed CallbackSet
            bool more = true;
            // Searches again from the start after each removal, because RemoveAt shifts the later
            // indices.
            while (more)
            {
                index = this.foundServices.FindIndex(x => x.ServiceName == serviceType);
                if (index >= 0)
                {
                    DiscoveredHost found = this.foundServices[index];
                    String hostName = found.Address;

                    lookup.SingleHandler(hostName);
                    foundServices.RemoveAt(index); // force-remove DiscoveredHost in list
                    more = true;
                }
                else
                {
                    more = false; // no DiscoveredHost left with open connection
                }
            }

            index = this.lookupServices.FindIndex(x => x.Key == serviceType);
            if (index >= 0)
            {
                this.lookupServices.RemoveAt(index);
            }
        }

        // stop thread if idle
        if (lookupServices.Count == 0)
        {
            // Runs after the lock is released; once no types remain, the loop is cancelled and
            // joined.
            StopListenAggregated();
        }
    }

    /// <summary>
    /// Drops only the first found entry whose address text equals ip.ToString(), then calls
    /// SingleHandler of the matching registration. If that type is no longer registered, the host
    /// is dropped without a callback.
    /// </summary>
    internal void RemoveHostByAddress(IPAddress ip)
    {
        int index;

        lock (this.lockObject)
        {
            index = this.foundServices.FindIndex(x => x.Address == ip.ToString());
            if (index >= 0)
            {
                Trace.TraceInformation(ResourceStrings.GetString(-782291697) + foundServices[index].Address);
                string serviceName = foundServices[index].ServiceName;
                string hostName = foundServices[index].Address;
                foundServices.RemoveAt(index);

                // tell lost function
                int lookupIndex = lookupServices.FindIndex(x => x.Key == serviceName);
                if (lookupIndex != -1)
                {
                    lookupServices[lookupIndex].SingleHandler(hostName);
                }
            }
        }
    }

    /// <summary>
    /// Each pass copies the registered keys, resolves them, merges the responses into foundServices
    /// and then prunes stale hosts, repeating until the token is cancelled.
    /// </summary>
    internal async void RunDiscovery(object data)
    {
        int index;
        List<String> serviceTypes = new List<String>(); // service categories

        Trace.TraceInformation(ResourceStrings.GetString(-782291387));
        CancellationToken cancel = (CancellationToken)data;

        while (!cancel.IsCancellationRequested)
        {
            // The type list is rebuilt whenever the registered types differ from it.
            lock (lockObject)
            {
                // SequenceEqual is order-sensitive, so a reordering also triggers a rebuild.
                // Working from the copy lets ResolveAsync run outside the lock.
                if (!lookupServices.Select(x => x.Key).SequenceEqual(serviceTypes))
                {
                    serviceTypes.Clear();
                    foreach (CallbackSet item in lookupServices)
                    {
                        serviceTypes.Add(item.Key);
                    }
                }
            }

            try
            {
                // Uses the default scan time, two retries, a 1000 ms retry delay and no per-host
                // callback; the token lets StopListenAggregated cut a resolve short.
                var responses = await ZeroconfResolver.ResolveAsync(serviceTypes, default(TimeSpan), 2, 1000, null, cancel);
                foreach (var resp in responses)
                {
                    // Responses without an IP address are skipped.
                    if (!string.IsNullOrEmpty(resp.IPAddress))
                    {
                        lock (lockObject)
                        {
                            // Picks the first registration whose key equals any service name in
                            // the response, so at most one type is handled per response.
                            index = this.lookupServices.FindIndex(x =>
                            {
                                bool b = false;
                                foreach (var z in resp.Services.Values)
                                {
                                    b |= z.Name == x.Key;
                                }
                                return b;
                            });
                            if (index != -1)
                            {
                                CallbackSet lookup = this.lookupServices[index];
                                // Matches on both address and key, so an IP already found under
                                // another type still counts as new for this one.
                                int foundIndex = this.foundServices.FindIndex(x => x.Address == resp.IPAddress && x.ServiceName == lookup.Key);
                                // check if service match
                                if (foundIndex == -1)
                                {
                                    // list doesn't include IP or service type (same IP can appear for different types)
                                    if (WirelessAccessStore.GetInstance().IsAllowed(lookup.Key, resp.DisplayName, resp.IPAddress))
                                    {
                                        // Reached only when the access store allows the type,
                                        // display name and address. A rejected host is not
                                        // recorded and is checked again on every later pass.
                                        Console.WriteLine(ResourceStrings.GetString(-782291359) + lookup.Key + ResourceStrings.GetString(-782291341) + resp.DisplayName + ResourceStrings.GetString(-782291580) + resp.IPAddress);
                                        this.foundServices.Add(new DiscoveredHost(resp.IPAddress, resp.DisplayName, lookup.Key, DateTime.Now));
                                        // tell foundHook function
                                        lookup.PairHandler(resp.IPAddress, resp.DisplayName);
                                    }
                                }
                                else
                                {
                                    // IP is already in list
                                    DiscoveredHost found = this.foundServices[foundIndex];
                                    // DiscoveredHost is a struct, so the changed copy must be
                                    // written back into the list.
                                    found.LastSeen = DateTime.Now;
                                    this.foundServices[foundIndex] = found;
                                }
                            }
                        } // lock
                    }
                }
            }
            catch (Exception exc)
            {
                // A failure anywhere in the pass is logged, and the loop still goes on to the ping
                // step.
                Trace.TraceWarning(ResourceStrings.GetString(-782291573) + exc.Message);
            }

            PingFoundServices();
        }
    }

    /// <summary>
    /// Repeatedly takes the first host whose LastSeen is over 90 seconds old. If it answers a ping,
    /// LastSeen is refreshed and the scan ends for this pass, leaving any other stale hosts for
    /// later. If it does not answer, it is removed and its SingleHandler is called, and the scan
    /// repeats until no stale host remains.
    /// </summary>
    void PingFoundServices()
    {
        int index;

        bool more = true;
        while (more)
        {
            lock (lockObject)
            {
                // remove unreachables
                index = this.foundServices.FindIndex(
                    x => x.LastSeen < DateTime.Now - TimeSpan.FromSeconds(90)
                );
                if (index != -1 && NetworkUtil.PingHost(foundServices[index].Address))
                {
                    DiscoveredHost found = this.foundServices[index];
                    found.LastSeen = DateTime.Now;
                    this.foundServices[index] = found;

                    more = false;
                    continue;
                }

                if (index != -1)
                {
                    Trace.TraceInformation(ResourceStrings.GetString(-782291697) + foundServices[index].Address);

                    string serviceName = foundServices[index].ServiceName;
                    string hostName = foundServices[index].Address;
                    foundServices.RemoveAt(index);

                    // tell lost function
                    int lookupIndex = lookupServices.FindIndex(x => x.Key == serviceName);
                    if (lookupIndex != -1)
                    {
                        lookupServices[lookupIndex].SingleHandler(hostName);
                    }
                }
                else
                {
                    more = false;
                }
            }
        }
    }
}

/// <summary>
/// One found host for one service type. Address and ServiceName together identify the entry, and
/// LastSeen drives the pruning.
/// </summary>
struct DiscoveredHost
{
    internal string Address;
    internal string DisplayName;
    internal string ServiceName;
    internal DateTime LastSeen;

    internal DiscoveredHost(string address, string displayName, string serviceName, DateTime lastSeen)
    {
        Address = address;
        DisplayName = displayName;
        ServiceName = serviceName;
        LastSeen = lastSeen;
    }
}
