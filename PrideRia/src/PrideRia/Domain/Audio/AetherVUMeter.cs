/*
 * VU meter for one channel that subscribes to the manifold's VU stream and runs its own thread to
 * turn each incoming buffer into RMS and peak levels in dB. Start subscribes with a fresh queue
 * and semaphore and starts the thread; Stop cancels the subscription, ends the thread and empties
 * the queue. Each buffer's first two floats are read as a power value and a signed maximum sample,
 * which drive the RMS value, the overload flag and a held peak.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using PrideRia.Services;

namespace PrideRia.Domain.Audio
{
    public class AetherVUMeter : VUMeter
    {
        public AetherVUMeter(Manifold manifold, short channel, App.Measurement.VUOptions vuOptions) : base(manifold, channel, vuOptions)
        {
            // Sensitivity is reported as available here and after every calibration update,
            // whatever the calibration holds.
            SetHasSensitivity(true);
        }

        internal override void UpdateCalibration(LevelCalibration cal)
        {
            SetHasSensitivity(true);
        }

        internal override void Start()
        {
            try
            {
                // A restart stops the running subscription and thread first so they are not left
                // behind.
                if (Active)
                {
                    Stop();
                }
                _sema = new SemaphoreSlim(0);
                _queue = new ConcurrentQueue<float[]>();
                _guid = (_manifold as Aether.AetherManifold).SubscribeVU(Channel, _queue, _sema);
                // An empty guid means the manifold refused or failed the subscription; the meter
                // stays inactive and its queue and semaphore are dropped.
                if (_guid != Guid.Empty)
                {
                    _procThread = new Thread(ProcessLoop);
                    _procThread.Priority = ThreadPriority.AboveNormal;
                    _procThread.Name = "VU" + Channel.ToString();
                    _cts = new CancellationTokenSource();
                    _procThread.Start(_cts.Token);
                    Active = true;
                    Sensitivity = (SoundSystem.gSys.Recorder as Aether.AetherRecorder).Sensitivity(Channel);
                    Trace.TraceInformation($"Aether channel {Channel} created, Sensitivity {Sensitivity}"); 
                }
                else
                {
                    _sema = null;
                    _queue = null;
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e);
            }
        }

        internal override void Stop()
        {
            if (!Active)
                return;
            // The subscription is cancelled before the thread is stopped so the manifold stops
            // feeding this queue, then the thread is joined before the queue is emptied and
            // released.
            _manifold.Cancel(_guid);
            _cts.Cancel();
            _procThread.Join();
            while(_queue.TryDequeue(out float[] remains))
            {
                ; 
            }
            _queue = null;
            Active = false;
        }

        internal override void ProcessLoop(object o)
        {
            CancellationToken ct = (CancellationToken)o;
            float peak = 0;
            while (!ct.IsCancellationRequested)
            {
                try
                {
                    // A timeout just repeats the loop; cancellation during the wait throws
                    // OperationCanceledException, caught below, after which the loop condition
                    // ends the thread.
                    if (_sema.Wait(_eventTimeout, ct))
                    {
                        // At most two buffers stay queued so the meter shows recent levels; with 5
                        // queued, 3 are dropped and counted, then one is read.
                        while (_queue.Count > 2)
                        {
                            _queue.TryDequeue(out float[] remains);
                            DroppedBuffers++;
                        }
                        if (_queue.TryDequeue(out float[] buffer))
                        {
                            // RMS is 10·log10(power): a power of 0.01 gives -20 dB, and power at
                            // or below double.Epsilon gives negative infinity.
                            var (power, max) = (buffer[0], buffer[1]);
                            RmsValue = (power > double.Epsilon) ?
                                (float)(10.0 * Math.Log10((double)power)) :
                                float.NegativeInfinity;

                            // Uses this buffer's linear peak; the held value is kept in dB
                            // below.
                            float m = Math.Abs(max);
                            if (m >= _olLimit)
                            {
                                Overload = true;
                            }
                            if (m > float.Epsilon)
                            {
                                // Peak is 20·log10 of the magnitude: 0.5 gives about -6.02 dB.
                                peak = (float)(20.0 * Math.Log10((double)m));
                                // A new peak at or above the held value, or an expired hold
                                // counter, replaces PeakValue and reloads the counter; each lower
                                // peak counts the hold down by one.
                                if (peak >= PeakValue || _peakCnt == 0)
                                {
                                    PeakValue = peak;
                                    _peakCnt = _peakHoldCnt;
                                }
                                else
                                {
                                    _peakCnt--;
                                }
                            }
                            else
                            {
                                // A near-zero maximum resets the held peak at once, without
                                // waiting for the hold count.
                                PeakValue = float.NegativeInfinity;
                            }
                        }
                    }
                }
                catch (OperationCanceledException)
                {
                    Trace.TraceError(_procThread.Name + " was cancelled");
                }
            }
        }
    }
}
