/*
 * Fans audio buffers from an AetherRecorder out to subscriber queues, for two kinds of stream per
 * channel: kind 0 carries samples and kind 1 carries VU data. For each channel and kind, one
 * recorder stream fills a shared queue in _multiQueue and is given that channel's event for the
 * kind. One worker thread per kind waits on all those channel events, drains the signalled
 * channel's queue and enqueues each buffer into every matching subscriber's queue, releasing that
 * subscriber's semaphore. Subscribe and SubscribeVU add to _qlist and start a stream for its first
 * subscriber; Cancel stops the stream when the last subscriber of that channel and kind leaves,
 * and stops the worker when none of that kind remain. _lock guards the arrays, which
 * RecorderIsUpdated replaces when the channel count changes.
 */
using PrideRia.App.Measurement;
using PrideRia.Services;
using System;
using System.ArrayExtensions;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;

namespace PrideRia.Domain.Audio.Aether
{
    public class AetherManifold : Manifold, IDisposable
    {
        /// <summary>
        /// Indexed [channel, kind]; the recorder fills these and the worker for the kind drains
        /// them.
        /// </summary>
        private ConcurrentQueue<float[]>[,] _multiQueue;
        /// <summary>
        /// True for a [channel, kind] pair from StartRecording until StopRecording, so the recorder
        /// start call is issued only once per pair.
        /// </summary>
        private bool[,] _recording;
        /// <summary>
        /// One event per channel for kind 0, handed to the recorder with the matching queue; the
        /// kind 0 worker wakes when it is set.
        /// </summary>
        private AutoResetEvent[] _queueEvents;
        /// <summary>
        /// Same as _queueEvents but for kind 1, waited on by VUThread.
        /// </summary>
        private AutoResetEvent[] _vuEvents;
        private bool disposedValue = false;

        /// <summary>
        /// Slot n holds the token source and worker thread for kind n; a null thread slot means no
        /// worker is running for that kind.
        /// </summary>
        private CancellationTokenSource[] _cts = { null, null };
        private Thread[] _procThread = { null, null };
        private object _lock = new object();

        public AetherManifold(Recorder recorder) : base(recorder)
        {
            (recorder as AetherRecorder).RecorderUpdateEvent += RecorderIsUpdated;
            (recorder as AetherRecorder).ConnectionEvent += (s, e) =>
            {
                // On reconnect every subscription on the channel is stopped before any is started,
                // so _recording is cleared and the first StartRecording per kind issues the
                // recorder start again while later ones find it already set.
                Aether aether = (Aether)s;
                if (aether.Connected)
                {
                    // Every subscription on the channel is restarted, so both kinds resume.
                    var subs = _qlist.FindAll(g => g.GetChannel() == aether.Channel);
                    foreach (Subscription sub in subs)
                        StopRecording(sub);
                    foreach (Subscription sub in subs)
                        StartRecording(sub);
                }
                OnConnectionEvent(s, e);
            };
            // Sized from the recorder's channel count at construction; the second dimension of 2
            // holds the two kinds.
            _multiQueue = new ConcurrentQueue<float[]>[_recorder.MaxChannels, 2];
            _queueEvents = new AutoResetEvent[_recorder.MaxChannels];
            _vuEvents = new AutoResetEvent[_recorder.MaxChannels];
            _recording = new bool[_recorder.MaxChannels, 2];
            for (short ch = 0; ch < _recorder.MaxChannels; ch++)
            {
                foreach (int n in new int[] { 0, 1 })
                {
                    _multiQueue[ch, n] = new ConcurrentQueue<float[]>();
                }
                _queueEvents[ch] = new AutoResetEvent(false);
                _vuEvents[ch] = new AutoResetEvent(false);
            }
        }

        private void RecorderIsUpdated(object sender, EventArgs e)
        {
            lock (_lock)
            {
                // Only channels from the old length upward get new queues and events; for 2
                // growing to 4, channels 2 and 3 are filled, and a shrink leaves the loop empty.
                int oldLen = _queueEvents.Length;
                int len = (_recorder as AetherRecorder).MaxChannels;
                Array.Resize(ref _queueEvents, len);
                Array.Resize(ref _vuEvents, len);
                _recording = (bool[,])_recording.ResizeArray(len, 2);
                _multiQueue = (ConcurrentQueue<float[]>[,])_multiQueue.ResizeArray(len, 2);
                for (int ch = oldLen; ch < len; ch++)
                {
                    foreach (int n in new int[] { 0, 1 })
                    {
                        _multiQueue[ch, n] = new ConcurrentQueue<float[]>();
                    }
                    _queueEvents[ch] = new AutoResetEvent(false);
                    _vuEvents[ch] = new AutoResetEvent(false);
                }
            }
        }

        public override VUMeter CreateVUMeter(short channel, VUOptions options)
        {
            return new AetherVUMeter(this, channel, options);
        }

        /// <summary>
        /// Returns Guid.Empty when the channel is beyond the recorder's count or when an exception
        /// is handled; otherwise the new kind 0 subscription's id.
        /// </summary>
        public override Guid Subscribe(short channel, ConcurrentQueue<float[]> queue, SemaphoreSlim sema)
        {
            try
            {
                Trace.TraceInformation($"Aether channel {channel} subscribe");
                if (channel >= _recorder.MaxChannels)
                    return Guid.Empty;
                Subscription subscription = new Subscription(0, Guid.NewGuid(), channel, queue, sema);
                lock (_qlist)
                    _qlist.Add(subscription);
                if (!_recording[channel, 0])
                {
                    StartRecording(subscription);
                }
                return subscription.GetGuid();
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e);
            }
            return Guid.Empty;
        }

        public Guid SubscribeVU(short channel, ConcurrentQueue<float[]> queue, SemaphoreSlim sema)
        {
            try
            {
                Trace.TraceInformation($"Aether channel {channel} subscribe VU");
                if (channel >= _recorder.MaxChannels)
                    return Guid.Empty;
                Subscription subscription = new Subscription(1, Guid.NewGuid(), channel, queue, sema);
                lock (_qlist)
                    _qlist.Add(subscription);
                // The device VU stream is started only for the first VU subscriber on the channel,
                // and later subscribers share it.
                if (!_recording[channel, 1])
                {
                    StartRecording(subscription);
                }
                return subscription.GetGuid();
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e);
            }
            return Guid.Empty;
        }

        public override void Cancel(Guid guid)
        {
            // An unknown guid is ignored.
            int index = _qlist.FindIndex(a => a.GetGuid() == guid);
            if (index != -1)
            {
                Subscription sub = _qlist[index];
                Trace.TraceInformation($"Aether channel {sub.GetChannel()} cancel");

                // Counted before the removal below, so a count of 1 means this is the last
                // subscriber for that channel and kind and the recorder stream can stop.
                if (_qlist.FindAll(a => a.GetChannel() == sub.GetChannel() && a.GetIndex() == sub.GetIndex()).Count == 1)
                    StopRecording(sub);

                lock (_qlist)
                {
                    _qlist.Remove(sub);
                    // The worker thread for this kind is cancelled only when no subscriptions of
                    // this kind remain.
                    if (!_qlist.Exists(a => a.GetIndex() == sub.GetIndex()) && _procThread[sub.GetIndex()] != null)
                    {
                        // The worker sees this through the token's wait handle at the end of its
                        // wait array; clearing the slot lets the next StartRecording create a
                        // fresh thread and token source.
                        _cts[sub.GetIndex()].Cancel();
                        _procThread[sub.GetIndex()] = null;
                    }
                }
                // Discards buffers still queued for the removed subscriber.
                while (sub.GetQueue().TryDequeue(out float[] remains))
                {
                    ;
                }
            }
        }

        private void StartRecording(Subscription sub)
        {
            // Workers are created lazily, one per kind, the first time a stream of that kind is
            // started.
            if (_procThread[sub.GetIndex()] == null)
            {
                _procThread[sub.GetIndex()] = (sub.GetIndex() == 0) ?
                    new Thread(o =>
                    {
                        CancellationToken ct = (CancellationToken)o;
                        WaitHandle[] waMaster;
                        lock (_lock)
                        {
                            // Channel events come first and the token handle last, so a WaitAny
                            // result below Length-1 is a channel number and Length-1 means
                            // cancellation.
                            waMaster = new WaitHandle[_queueEvents.Length + 1];
                            Array.Copy(_queueEvents, waMaster, _queueEvents.Length);
                            waMaster[_queueEvents.Length] = ct.WaitHandle;
                        }
                        while (!ct.IsCancellationRequested)
                        {
                            // The one second timeout returns WaitTimeout, which the checks below
                            // skip, so the loop rechecks the token and the channel count at least
                            // once a second.
                            int signaledHandle = WaitHandle.WaitAny(waMaster, 1000);
                            if (signaledHandle != waMaster.Length - 1)
                            {
                                lock (_lock)
                                {
                                    // The index is checked against the current queue array, which
                                    // may have shrunk since waMaster was built.
                                    if (signaledHandle != WaitHandle.WaitTimeout &&
                                        signaledHandle < _multiQueue.GetLength(0) &&
                                        _multiQueue[signaledHandle, 0]?.IsEmpty == false)
                                    {
                                        // Each signal drains every queued buffer, since
                                        // AutoResetEvent signals can coalesce.
                                        while (_multiQueue[signaledHandle, 0].TryDequeue(out float[] buffer))
                                        {
                                            lock (_qlist)
                                            {
                                                foreach (Subscription s in _qlist)
                                                {
                                                    if (signaledHandle == s.GetChannel() && s.GetIndex() == 0)
                                                    {
                                                        s.GetQueue().Enqueue(buffer);
                                                        s.semaphore.Release();
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Rebuilds the wait array after any non-cancel wake, including
                                    // a timeout, so channels added by RecorderIsUpdated are waited
                                    // on within about a second.
                                    if (waMaster.Length != _queueEvents.Length)
                                    {
                                        Array.Resize(ref waMaster, _queueEvents.Length + 1);
                                        Array.Copy(_queueEvents, waMaster, _queueEvents.Length);
                                        waMaster[_queueEvents.Length] = ct.WaitHandle;
                                    }
                                }
                            }
                        }
                    }) :
                    new Thread(VUThread);

                _procThread[sub.GetIndex()].Priority = ThreadPriority.AboveNormal;
                _procThread[sub.GetIndex()].Name = "Queue";
                // Each started worker gets its own token source, replacing the one a Cancel left
                // behind.
                _cts[sub.GetIndex()] = new CancellationTokenSource();
                _procThread[sub.GetIndex()].Start(_cts[sub.GetIndex()].Token);
            }
            // Runs even when the worker already exists, so a new channel of an existing kind still
            // gets its recorder stream.
            if (!_recording[sub.GetChannel(), sub.GetIndex()])
            {
                Trace.TraceInformation($"Aether channel {sub.GetChannel()} start recording");
                AetherRecorder rec = _recorder as AetherRecorder;
                if (sub.GetIndex() == 0)
                    rec.StartQueueRecording(_multiQueue[sub.GetChannel(), sub.GetIndex()], _queueEvents[sub.GetChannel()], sub.GetChannel());
                else // == 1
                    rec.StartVURecording(_multiQueue[sub.GetChannel(), sub.GetIndex()], _vuEvents[sub.GetChannel()], sub.GetChannel());
                _recording[sub.GetChannel(), sub.GetIndex()] = true;
            }
        }

        private void StopRecording(Subscription sub)
        {
            // Subscriptions on channels beyond the current count are skipped, and a pair not
            // marked as recording is left alone.
            if (sub.GetChannel() < _recorder.MaxChannels && _recording[sub.GetChannel(), sub.GetIndex()])
            {
                Trace.TraceInformation($"Aether channel {sub.GetChannel()} stop recording");
                AetherRecorder rec = _recorder as AetherRecorder;
                if (sub.GetIndex() == 0)
                    rec.StopQueueRecording(sub.GetChannel());
                else // == 1
                    rec.StopVURecording(sub.GetChannel());
                _recording[sub.GetChannel(), sub.GetIndex()] = false;
            }
        }

        /// <summary>
        /// Kind 1 worker: same wait, drain and rebuild cycle as the kind 0 worker, but over
        /// _vuEvents and the kind 1 queues.
        /// </summary>
        private void VUThread(object o)
        {
            CancellationToken ct = (CancellationToken)o;
            WaitHandle[] waMaster;
            lock (_lock)
            {
                waMaster = new WaitHandle[_vuEvents.Length + 1];
                Array.Copy(_vuEvents, waMaster, _vuEvents.Length);
                waMaster[_vuEvents.Length] = ct.WaitHandle;
            }
            while (!ct.IsCancellationRequested)
            {
                int signaledHandle = WaitHandle.WaitAny(waMaster, 1000);
                if (signaledHandle != waMaster.Length - 1)
                {
                    lock (_lock)
                    {
                        if (signaledHandle != WaitHandle.WaitTimeout &&
                            signaledHandle < _multiQueue.GetLength(0) &&
                            _multiQueue[signaledHandle, 1]?.IsEmpty == false)
                        {
                            while (_multiQueue[signaledHandle, 1].TryDequeue(out float[] buffer))
                            {
                                lock (_qlist)
                                {
                                    foreach (Subscription s in _qlist)
                                    {
                                        if (signaledHandle == s.GetChannel() && 1 == s.GetIndex())
                                        {
                                            s.GetQueue().Enqueue(buffer);
                                            s.semaphore.Release();
                                        }
                                    }
                                }
                            }
                        }
                        if (waMaster.Length != _vuEvents.Length)
                        {
                            Array.Resize(ref waMaster, _vuEvents.Length + 1);
                            Array.Copy(_vuEvents, waMaster, _vuEvents.Length);
                            waMaster[_vuEvents.Length] = ct.WaitHandle;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Cancel removes each found subscription from _qlist, so the loop ends once every
        /// subscription has been cancelled, which stops their streams and workers.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    while (_qlist.Count > 0)
                    {
                        var sub = _qlist[0];
                        Cancel(sub.GetGuid());
                    }
                }

                disposedValue = true;
            }
        }

        public override void Dispose()
        {
            Dispose(true);
        }
    }
}
