/*
 * Shares one ASIO capture stream among per-channel subscribers. The first Subscribe starts the
 * recorder, which fills an internal queue with interleaved Sequence blocks. It also starts a
 * worker thread that splits each block into one float array per subscriber, enqueues it and
 * releases that subscriber's semaphore. Cancel removes a subscriber and stops capture when none
 * remain. Dispose stops capture and drains both subscriber queues and unprocessed blocks. Every
 * access to _qlist here holds its lock.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using IxvoRix;
using PrideRia.App.Measurement;

namespace PrideRia.Domain.Audio
{
    public class AsioCoreManifold : Manifold, IDisposable
    {
        #region Private Vars

        private CancellationTokenSource _cancelToken;
        private Thread _thread;
        private bool _active;
        private bool _disposedValue;

        private ConcurrentQueue<Sequence> _queue = new ConcurrentQueue<Sequence>();
        private AutoResetEvent _pulseEvent = new AutoResetEvent(false);

        #endregion

        #region Con/Destructors

        public AsioCoreManifold(Recorder recorder) : base(recorder)
        {
        }

        #endregion

        #region Public Methods

        public override Guid Subscribe(short channel, ConcurrentQueue<float[]> queue, SemaphoreSlim sema)
        {
            var entry = new Subscription(Guid.NewGuid(), channel, queue, sema);
            lock (_qlist)
            {
                _qlist.Add(entry);
            }

            // Capture starts only with the first subscriber, and later subscribers join the
            // running stream.
            if (!_active)
            {
                Start();
            }

            return entry.GetGuid();
        }

        public override void Cancel(Guid guid)
        {
            lock (_qlist)
            {
                var idx = _qlist.FindIndex(x => x.GetGuid() == guid);
                if (idx != -1)
                {
                    var entry = _qlist[idx];
                    // The subscriber's queue is drained so no stale blocks are left for its
                    // consumer.
                    while (entry.GetQueue().TryDequeue(out _)) { }

                    _qlist.RemoveAt(idx);
                }

                // Capture stops once no subscriber remains, even when the guid was not found.
                if (_qlist.Count == 0)
                {
                    Stop();
                }
            }
        }

        public override VUMeter CreateVUMeter(short channel, VUOptions options)
        {
            return new VUMeter(this, channel, options);
        }

        #endregion

        #region Private Methods

        private void Start()
        {
            if (!_active)
            {
                _thread = new Thread((ctkn) =>
                 {
                     while (!((CancellationToken)ctkn).IsCancellationRequested)
                     {
                         // Polls every 50 ms while idle, so a new block may wait up to that long
                         // before it is handed out.
                         if (_queue.IsEmpty)
                         {
                             Thread.Sleep(50);
                         }
                         else
                         {
                             if (_queue.TryDequeue(out Sequence sequence))
                             {
                                 lock (_qlist)
                                 {
                                     //Data in Sequence is stored Interleaved, must be seperated into different channels.
                                     foreach (var entry in _qlist)
                                     {
                                         short chan = entry.GetChannel();
                                         // Each subscriber gets its own array; a 256-frame block
                                         // with subscribers on channels 0 and 1 yields two
                                         // 256-element arrays, one per channel.
                                         float[] data = new float[sequence.FrameCount];
                                         for (int i = 0; i < sequence.FrameCount; i++)
                                         {
                                             data[i] = (float)(sequence.GetValue(chan, i));
                                         }

                                         entry.GetQueue().Enqueue(data);
                                         // One release per enqueued array lets a consumer wait
                                         // once for each block.
                                         entry.semaphore.Release();
                                     }
                                 }

                                 // The block is disposed only after every subscriber has its copy.
                                 sequence.Dispose();
                             }
                         }
                     }
                 });

                _thread.Priority = ThreadPriority.Highest;
                _thread.Name = "Manifold_ASIO";
                // The token source must exist before the thread starts, because its token is the
                // thread's start argument.
                _cancelToken = new CancellationTokenSource();
                _thread.Start(_cancelToken.Token);

                _recorder.Start();
                _recorder.StartQueueRecording(_queue, _pulseEvent);

                _active = true;
            }
        }

        private void Stop()
        {
            if (_active)
            {
                _recorder.StopQueueRecording();
                _recorder.Stop();
                _active = false;
                // Cancelling only signals the worker, which leaves its loop at the next check and
                // is not joined here.
                _cancelToken.Cancel();
            }
        }

        #endregion

        #region IDisposable

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                if (disposing)
                {
                    Stop();
                    lock (_qlist)
                    {
                        foreach (var entry in _qlist)
                        {
                            while (entry.GetQueue().TryDequeue(out _)) { }
                        }

                        _qlist.Clear();
                    }

                    // Blocks still queued from the recorder are disposed here, since the worker no
                    // longer takes them.
                    while (_queue.TryDequeue(out Sequence sequence))
                    {
                        sequence.Dispose();
                    }
                }

                _disposedValue = true;
            }
        }

        public override void Dispose()
        {
            // Do not change this code.Put cleanup code in 'Dispose(bool disposing)' method
            Dispose(true);
        }

        #endregion
    }
}
