/*
 * Presents a collection of networked sound level meters as one recorder, with each meter serving
 * as one channel. The constructor subscribes to the collector's events. Collection updates refresh
 * the cached channel count, and connection events are passed on to this class's own subscribers. A
 * capture has two phases: StartRecording stores the sample count and starts every connected meter
 * in parallel, then GetRecording gathers one file path per meter, copies each file into one
 * channel of a 32-bit float sequence, and deletes the files. Streaming and VU calls reach a single
 * meter by channel index, and Dispose stops every meter's streams before disposing the collector.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using IxvoRix;

using PrideRia;
using PrideRia.Services;

namespace PrideRia.Domain.Audio.BkSlm
{
    public class BkRecorder : Recorder
    {
        BkCollector collector;
        /// <summary>
        /// Copied from the collector's count on each collection update, so MaxChannels, Sensitivity
        /// and Scale see zero channels until the first update arrives.
        /// </summary>
        short channelCount;
        /// <summary>
        /// Set by StartRecording. GetRecording uses it both as the sequence length and as the cap
        /// on samples copied from each file.
        /// </summary>
        int sampleCount;
        /// <summary>
        /// Guards writes into the paths array that the parallel loop in GetRecording fills.
        /// </summary>
        object syncLock = new object();

        string id;
        public BkRecorder()
        {
            collector = new BkCollector();
            collector.CollectionUpdateEvent += new EventHandler<CollectionEventArgs>(OnCollectionUpdate);
            // State changes are received by an empty handler, so they have no effect in this
            // class.
            collector.StateChangeEvent += new EventHandler<StateEventArgs<SoundLevelMeter.SlmState>>(delegate(object a, StateEventArgs<SoundLevelMeter.SlmState> b)
            {
            });
            collector.ConnectionEvent += new EventHandler<ConnectionEventArgs>(OnCollectorConnection);
            // The 48 kHz rate matches Test, which accepts only 48000 with float data, and the
            // fixed rate of the Sequence built in GetRecording.
            SampleRate = IxvoRix.AudioFile.RateType.RATE_48000;
        }

        /// <summary>
        /// Starts with an empty delegate, so OnCollectorConnection can raise it without a null
        /// check when nobody has subscribed.
        /// </summary>
        public event EventHandler<ConnectionEventArgs> ConnectionEvent = delegate { };

        private void OnCollectorConnection(object a, ConnectionEventArgs b)
        {
            ConnectionEvent(a, b);
        }

        private void OnCollectionUpdate(object a, CollectionEventArgs b)
        {
            channelCount = (short)collector.Count;
            OnRecorderUpdate(a, b);
        }
        public override string ID
        {
            get { return id; }
            set { id = value; }
        }
        public string Name
        {
            get { return BkAudio.DefaultDeviceId; }
        }
        public override string ToString()
        {
            return Name;
        }
        public override bool IsSlm
        {
            get { return true; }
        }

        public override short MaxChannels
        {
            get { return channelCount; }
        }
        public override bool Triggered
        {
            get
            {
                // Meters that are not connected are skipped. With no connected meter the loop
                // never returns false and the property reports true, while any connected meter
                // failing its check makes the result false.
                foreach (SoundLevelMeter slm in collector)
                {
                    if (slm.Connected)
                    {
                        if (!slm.mjl())
                        {
                            return false;
                        }
                    }
                }
                Trace.TraceInformation("BkRecorder.Triggered!");
                return true;
            }
        }
        public override void Activate()
        {
            try
            {
                collector.Start();
            }
            catch (Exception err)
            {
                ExceptionHandler.HandleException(err);
            }
        }
        public override void DeActivate()
        {
            try
            {
                collector.Stop();
            }
            catch (Exception err)
            {
                ExceptionHandler.HandleException(err);
            }
        }
        public override  short Start()
        {
            // do nothing, channels are started individually later
            return 0;
        }
        public override short Stop()
        {
            // Only the base busy counter is reset here; no meter is told to stop.
            _busyCount = 0;
            return 0;
        }

        public override int  GetDelay(Player player, int calDelay)
        {
            return 0;
        }

        /// <summary>
        /// Only single-capture recordings are supported; each connected meter starts its own
        /// capture in parallel at the player's sample rate. Returns -1 when a meter's start
        /// throws, after the exception has been handled.
        /// </summary>
        protected override short StartRecording(int samples, short avgCount, float triggerLevel, int preTrigger)
        {
            // Callers must pass an avgCount of 1.
            Trace.Assert(avgCount == 1);
            // first save the sample count
            sampleCount = samples;
            try
            {
                // Parallel.For wraps a meter's exception in an AggregateException, which the catch
                // handles by returning -1, though other meters may already have started.
                Parallel.For(0 , collector.Count, delegate(int i)
                {
                    if (collector[i].Connected)
                    {
                        collector[i].mks(samples, avgCount, (int)SoundSystem.gSys.Player.SampleRate, preTrigger);
                    }
                });
            }
            catch (Exception err)
            {
                ExceptionHandler.HandleException(err);
                return -1;
            }
            return 0;
        }

        public override Error GetRecording(ref Sequence recording)
        {
            Error ret = Error.E_OK;

            try
            {
                // there's a queue per device, let's combine them..
                Trace.TraceInformation("Preparing to merge queues of {0} queues", collector.Count);
                // Has one slot per meter. Disconnected meters leave an empty string, which the
                // merge loop skips.
                string[] paths = new string[collector.Count];
                if (Parallel.For(0, this.collector.Count, delegate (int i)
                {
                    var slm = collector[i];
                    string a = string.Empty;
                    if (slm.Connected)
                    {
                        slm.mku();
                        // The progress handler is attached only for the duration of the fetch, so
                        // OnSlmProgress reports while meters deliver their files.
                        slm.ProgressEvent += new EventHandler<ProgressEventArgs>(OnSlmProgress);
                        // Result blocks this worker until the meter returns its path, and a
                        // failure there reaches the outer catch through Parallel.For.
                        a = slm.mkx((int)SoundSystem.gSys.Player.SampleRate).Result;
                        slm.ProgressEvent -= new EventHandler<ProgressEventArgs>(OnSlmProgress);
                    }
                    lock (syncLock)
                    {
                        paths[i] = a;
                    }
                })
                .IsCompleted)
                {
                    // The channel count includes disconnected meters, and their channels are never
                    // written.
                    recording = new Sequence(FormatType.IEEE_FLOAT_32, (short)collector.Count, sampleCount, 48000);
                    for (short j = 0; j < collector.Count; j++)
                    {
                        if (!string.IsNullOrEmpty(paths[j]))
                        {
                            var wf = new AudioFile();
                            try
                            {
                                wf.Load(paths[j]);
                                double[] d = wf.get_Data(0);
                                // With sampleCount 48000, a 50000-sample file copies 48000 values,
                                // while a 40000-sample file copies 40000 and leaves the rest of
                                // that channel unwritten.
                                for (int i = 0; i < Math.Min(wf.SampleCount, sampleCount); i++)
                                {
                                    // Only data channel 0 of each file is copied, and it goes into
                                    // channel j.
                                    recording.SetValue(j, i, d[i]);
                                }
                            }
                            catch (Exception e2)
                            {
                                Trace.TraceError("Recording from Channel " + $"{j}" + " not avail : " + e2.Message);
                            }
                            wf.Dispose();
                        }
                        // Runs for every slot, so each file is removed whether or not loading it
                        // succeeded.
                        PathUtil.SafeKill(paths[j]);
                    }
                }
                else
                {
                    ret = Error.E_AETHER_GETREC;
                }
            }
            catch (Exception err)
            {
                ExceptionHandler.HandleException(err);
                ret = Error.E_AETHER_GETREC;
            }
            return ret;
        }

        private void OnSlmProgress(object a, ProgressEventArgs b)
        {
            // Averages progress over all meters, connected or not. For example, meters at 100, 50
            // and 0 give 150 / 3 = 50.
            int  i = 0;
            foreach (var slm in collector)
            {
                i += slm.mjo();
            }
            i /= collector.Count;
            OnProgress((Int16)i);
        }

        public override void  StartQueueRecording(ConcurrentQueue<float[]> queue, AutoResetEvent qevent, Int16  channel)
        {
            try
            {
                // The channel indexes the collector directly. An out-of-range channel throws, and
                // the error goes to ExceptionHandler rather than to the caller.
                collector[channel].StartStreaming(queue, qevent);
            }
            catch (Exception err)
            {
                ExceptionHandler.HandleException(err);
            }
        }

        public override void  StopQueueRecording(Int16  channel)
        {
            try
            {
                collector[channel].StopStreaming();
            }
            catch (Exception err)
            {
                ExceptionHandler.HandleException(err);
            }
        }

        public void StartVURecording(ConcurrentQueue<float[]> queue, AutoResetEvent qevent, Int16 channel)
        {
            try
            {
                collector[channel].StartVU(queue, qevent);
            }
            catch (Exception err)
            {
                ExceptionHandler.HandleException(err);
            }
        }

        public void StopVURecording(Int16 channel)
        {
            try
            {
                collector[channel].StopVU();
            }
            catch (Exception err)
            {
                ExceptionHandler.HandleException(err);
            }
        }

        public override bool  Test(Int16  channels, int rate, AudioFile.FormatType format)
        {
            // The channel count is ignored, and only the rate and format decide the result.
            return (rate == 48000 && format == AudioFile.FormatType.IEEE_FLOAT_32);
        }

        public float Sensitivity(Int16 channel)
        {
            // Checks against the cached count and returns 0 for channels at or beyond it.
            if (MaxChannels > channel)
            {
                return collector[channel].Sensitivity;
            }
            return 0;
        }

        public float Scale(Int16 channel)
        {
            if (MaxChannels > channel)
            {
                // Falls back to a neutral scale of 1.0 for channels outside the cached count.
                return collector[channel].Scale;
            }
            return 1.0f;
        }

        public override string ChannelName(Int16  channel)
        {
            // Uses the live collector count rather than the cached channelCount.
            if (channel >= collector.Count)
            {
                return "N/A";
            }
            return collector[channel].Name;
        }

        internal override void  InitializeHook()
        {
            // Every meter is powered off in parallel, whether or not it is connected.
            Parallel.For(0 , collector.Count, delegate(int i)
            {
                collector[i].PowerOff();
            });
        }

        internal SoundLevelMeter GetChannel(int a)
        {
            return collector[a];
        }

        internal override void  SetAddressHook(IPAddress address)
        {
            collector.AddIP(address);
        }

        internal override void  ApplyFlagHook(bool activate)
        {
            if (activate)
            {
                // Every meter blinks in parallel when activating. A false flag does nothing.
                Parallel.For(0 , collector.Count, (i) =>
                {
                    collector[i].Blink();
                });
            }
        }

        internal override System.Windows.Forms.Control GetControlHook(int a)
        {
            // Each call builds a new control wrapping meter a.
            return new BkControl(collector[a]);
        }

        protected override void Dispose(bool disposing)
        {
            if (!_isDisposed)
            {
                if (disposing)
                {
                    Trace.TraceInformation("Disposing of BkRecorder..");
                    // Stop resets the busy counter first. DeActivate then stops the collector and
                    // handles errors, and the direct Stop call after it is not guarded.
                    if (Busy)
                    {
                        Stop();
                    }
                    DeActivate();
                    collector.Stop();
                    // make sure all streams are really killed
                    if (collector != null)
                    {
                        // Stops streaming, VU and status on every meter before the collector
                        // itself is disposed.
                        foreach (SoundLevelMeter bkSlm in collector)
                        {
                            bkSlm.StopStreaming();
                            bkSlm.StopVU();
                            bkSlm.StopStatus();
                        } 
                    }

                    // dispose 
                    collector.Dispose();
                }
                _isDisposed = true;
            }
        }
    }
}
