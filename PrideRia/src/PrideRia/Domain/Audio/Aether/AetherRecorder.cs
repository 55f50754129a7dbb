/*
 * Treats the devices held by an AetherCollector as recording channels, one per index. Collector
 * events drive the state: a collection change refreshes the channel count and raises the recorder
 * update, state changes raise CalibrationEndEvent when calibration ends, and connection changes
 * are passed on to ConnectionEvent. A recording is started on every connected device by
 * StartRecording, which stores the frame count. GetRecording then waits for each device, fetches
 * and loads its file, and merges the files into one Sequence. Streaming, VU and calibration calls
 * go to the device at the given channel index, and most failures go to ExceptionHandler instead of
 * being rethrown.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using IxvoRix;
using PrideRia.Services;

namespace PrideRia.Domain.Audio.Aether
{
    /// <summary>
    /// Treats each connected Aether device as one recording channel; the channel count follows the
    /// collector's device count.
    /// </summary>
    public class AetherRecorder : Recorder
    {
        /// <summary>
        /// The collector is indexed by channel number and also enumerated, so a channel number is a
        /// position in this collection.
        /// </summary>
        private AetherCollector _dirLink;
        /// <summary>
        /// No-op initial handlers keep the fields non-null, so events can be raised without a null
        /// check.
        /// </summary>
        private EventHandler _calibrationEndEvent = (s, a) => { return; };
        private EventHandler<ConnectionEventArgs> _connectionEvent = (s, a) => { return; };

        /// <summary>
        /// Null until the first GetRecording; an entry becomes true only when that channel's file
        /// loads without error.
        /// </summary>
        private bool[] _validRecording;
        /// <summary>
        /// Starts at 0, so MaxChannels is 0 until the collector raises its first update.
        /// </summary>
        private short _channels;
        /// <summary>
        /// Frame count from the last StartRecording; GetRecording uses it to size the Sequence and
        /// to bound how much of each file is copied.
        /// </summary>
        private int _samples;
        /// <summary>
        /// Set while any device is calibrating, and cleared once the end event has been raised.
        /// </summary>
        private bool _waitForDone;
        private string _id;
        /// <summary>
        /// Used only by GetRecording, to serialize writes to the file-name array from the parallel
        /// loop.
        /// </summary>
        private object _lock = new object();

        public AetherRecorder()
        {
            _dirLink = new AetherCollector();
            _dirLink.CollectionUpdateEvent += (s, a) =>
            {
                // The count is stored before OnRecorderUpdate, so handlers reading MaxChannels see
                // the new value, for example when the manifold resizes its queues.
                _channels = (short)_dirLink.Count;
                OnRecorderUpdate(s, a);
            };
            _dirLink.StateChangeEvent += (s, a) =>
            {
                // Raises CalibrationEndEvent once, on the first state change after every device
                // has stopped calibrating.
                if (IsCalibrating())
                    _waitForDone = true;
                else
                {
                    if (_waitForDone)
                    {
                        Trace.TraceInformation("AetherRecorder: Calibrate stop event");
                        _waitForDone = false;
                        _calibrationEndEvent(this, new EventArgs());
                    }
                }
            };
            // Raised through the field, which starts as a no-op handler and so needs no null
            // check.
            _dirLink.ConnectionEvent += (s, a) =>
            {
                _connectionEvent(s, a);
            };
        }

        public event EventHandler CalibrationEndEvent
        {
            // Lock-free subscribe: retries CompareExchange until no other thread has replaced the
            // delegate in between.
            add
            {
                EventHandler eh = _calibrationEndEvent;
                EventHandler eh2;
                do
                {
                    eh2 = eh;
                    EventHandler val = (EventHandler)Delegate.Combine(eh2, value);
                    eh = Interlocked.CompareExchange(ref _calibrationEndEvent, val, eh2);
                } while ((object)eh != eh2);
            }
            remove
            {
                EventHandler eh = _calibrationEndEvent;
                EventHandler eh2;
                do
                {
                    eh2 = eh;
                    EventHandler val = (EventHandler)Delegate.Remove(eh2, value);
                    eh = Interlocked.CompareExchange(ref _calibrationEndEvent, val, eh2);
                } while ((object)eh != eh2);
            }
        }

        public event EventHandler<ConnectionEventArgs> ConnectionEvent
        {
            add
            {
                // Same compare-exchange retry loop as CalibrationEndEvent, applied to the
                // connection handlers.
                EventHandler<ConnectionEventArgs> eh = _connectionEvent;
                EventHandler<ConnectionEventArgs> eh2;
                do
                {
                    eh2 = eh;
                    EventHandler<ConnectionEventArgs> val = (EventHandler<ConnectionEventArgs>)Delegate.Combine(eh2, value);
                    eh = Interlocked.CompareExchange(ref _connectionEvent, val, eh2);
                } while ((object)eh != eh2);
            }
            remove
            {
                EventHandler<ConnectionEventArgs> eh = _connectionEvent;
                EventHandler<ConnectionEventArgs> eh2;
                do
                {
                    eh2 = eh;
                    EventHandler<ConnectionEventArgs> val = (EventHandler<ConnectionEventArgs>)Delegate.Remove(eh2, value);
                    eh = Interlocked.CompareExchange(ref _connectionEvent, val, eh2);
                } while ((object)eh != eh2);
            }
        }

        public override string ID { get => _id; set => _id = value; }

        public string Name => AetherAudio.DefaultDevice;

        public override bool IsAether => true;

        public override string ToString() => Name;

        /// <summary>
        /// Updated from the collector count on every collection change.
        /// </summary>
        public override short MaxChannels => _channels;

        public override string ChannelName(short channel)
        {
            // A channel at or beyond MaxChannels gives an empty string and does not index the
            // collector.
            return (channel < MaxChannels) ? _dirLink[channel].Name : String.Empty;
        }

        public override string ChannelLabel(short channel)
        {
            return (channel < MaxChannels) ? _dirLink[channel].Label : String.Empty;
        }

        public bool IsValidRecording(short channel)
        {
            // Returns false before any GetRecording and for a channel past the device count of the
            // last fetch.
            bool valid = false;
            if (_validRecording != null && channel < _validRecording.Length)
                valid = _validRecording[channel];
            return valid;
        }

        public override int GetDelay(Player player, int calDelay)
        {
            // The delay is 0 for every player and calibration delay.
            return 0;
        }

        /// <summary>
        /// True only when every connected device reports IsRecording; disconnected devices are
        /// ignored.
        /// </summary>
        public override bool Completed
        {
            get
            {
                // With no devices the loop does not run, so the property returns true.
                foreach (Aether aether in _dirLink)
                {
                    if (aether.Connected && !aether.IsRecording())
                        return false;
                }
                Trace.TraceInformation("AetherRecorder Completed");
                return true;
            }
        }

        public override bool Triggered
        {
            get
            {
                // Same rule as Completed: disconnected devices are skipped, and an empty
                // collection counts as triggered.
                foreach (Aether aether in _dirLink)
                {
                    if (aether.Connected && !aether.IsTriggered())
                        return false;
                }
                Trace.TraceInformation("AetherRecorder Triggered");
                return true;
            }
        }

        public override void Activate()
        {
            try
            {
                // Only disconnected devices start their connection timer. Parallel.For wraps
                // errors from iterations in one AggregateException, which is handled once here.
                Parallel.For(0, _dirLink.Count, iC =>
                {
                    if (!_dirLink[iC].Connected)
                    {
                        _dirLink[iC].StartConnectionTimer();
                    }
                });
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e);
            }
        }

        public override void DeActivate()
        {
            try
            {
                // Every device is disconnected and then has its connection timer stopped, whether
                // or not it was connected.
                Parallel.For(0, _dirLink.Count, iC =>
                {
                    _dirLink[iC].Disconnect();
                    _dirLink[iC].StopConnectionTimer();
                });
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e);
            }
        }

        public override short Start()
        {
            // Returns 0 and starts nothing; recording begins through StartRecording instead.
            return 0;
        }

        public override short Stop()
        {
            // Resets the busy counter kept by the base class, and returns 0.
            _busyCount = 0;
            return 0;
        }

        /// <summary>
        /// Returns 0 and does nothing; level streaming is started per channel through
        /// StartVURecording.
        /// </summary>
        public short StartVU(bool filter)
        {
            return 0;
        }

        public void StopVU()
        {
        }

        protected override short StartRecording(int samples, short avgCount, float triggerLevel, int preTrigger)
        {
            // Averaging is not supported; only one pass per recording.
            Trace.Assert(avgCount == 1);
            // Stored before the devices start, so GetRecording has a frame count even if a device
            // start throws.
            _samples = samples;
            try
            {
                Parallel.For(0, _dirLink.Count,
                    iChannel =>
                    {
                        // Disconnected devices are skipped, and the method returns 0 whether or
                        // not a device threw.
                        if (_dirLink[iChannel].Connected)
                        {
                            _dirLink[iChannel].StartRecording(samples, avgCount, triggerLevel, preTrigger);
                        }
                    });
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e);
            }
            return 0;
        }

        /// <summary>
        /// Waits for every connected device, fetches its file, and merges the files into one
        /// Sequence with one channel per device; a channel with no file is zero-filled.
        /// </summary>
        public override Error GetRecording(ref Sequence recording)
        {
            string[] fileNames;
            short ch;
            AudioFile file;
            int n, m;
            Error error = Error.E_OK;

            try
            {
                // Reset here, so IsValidRecording reflects only this fetch.
                _validRecording = new bool[_dirLink.Count];
                fileNames = new string[_dirLink.Count];
                // IsCompleted is true when every iteration ran. An exception inside an iteration
                // is thrown out of Parallel.For and reaches the outer catch, which returns
                // E_AETHER_GETREC.
                if (Parallel.For(0, _dirLink.Count,
                    iChannel =>
                    {
                        Aether aether = _dirLink[iChannel];
                        string fileName = String.Empty;
                        _validRecording[iChannel] = false;
                        if (aether.Connected)
                        {
                            // The device is waited on until idle before its file is requested. The
                            // progress handler is attached only around the name fetch, so
                            // RecorderProgress reports during that time.
                            aether.WaitForIdle();
                            aether.ProgressEvent += RecorderProgress;
                            int tryCount = 3;
                            // Up to 3 attempts; a null name after the last attempt leaves the
                            // channel without a file.
                            do { fileName = aether.GetRecordingName(); } while (fileName == null && --tryCount > 0);
                            aether.ProgressEvent -= RecorderProgress;
                        }
                        // Each iteration writes only its own index; a disconnected device leaves
                        // an empty name here.
                        lock (_lock) { fileNames[iChannel] = fileName; }  // allow only one thread at a time
                    }).IsCompleted)
                {
                    // Float32 at the device sample rate, with _samples frames taken from the last
                    // StartRecording.
                    recording = new Sequence(IxvoRix.FormatType.FORMAT_FLOAT32, (short)_dirLink.Count, _samples,
                        AetherAudio.SampleRate);
                    // The channel index in the Sequence is the device's index in the collector.
                    for (ch = 0; ch < (short)_dirLink.Count; ch++)
                    {
                        if (!String.IsNullOrEmpty(fileNames[ch]))
                        {
                            file = new AudioFile();
                            try
                            {
                                file.Load(fileNames[ch]);
                                // Only the first channel of each file is read, so each device
                                // fills exactly one channel of the Sequence.
                                double[] data = file.get_Data(0);
                                // A shorter file leaves the tail at the Sequence's initial values;
                                // a longer one is truncated to _samples.
                                for (n = 0; n < Math.Min(file.SampleCount, _samples); n++)
                                {
                                    recording.SetValue(ch, n, data[n]);
                                }
                                // Each file carries its own calibration gain, which is copied back
                                // to the device.
                                _dirLink[ch].CalLevel = file.get_GainLvlCal(0);
                                _validRecording[ch] = true;
                            }
                            catch (Exception e)
                            {
                                // A load failure is traced and not rethrown. The channel stays
                                // marked invalid, and any values copied before the failure remain.
                                Trace.TraceError($"AetherRecorder channel {ch} file fetch error: {e.Message}");
                            }
                            file.Dispose();
                        }
                        else
                        {
                            // A channel with no file name gets every one of its _samples frames
                            // set to 0.0 explicitly.
                            for (m = 0; m < _samples; m++)
                            {
                                recording.SetValue(ch, m, 0.0);
                            }
                        }
                        // The fetched file is deleted whether or not loading succeeded.
                        PathUtil.SafeKill(fileNames[ch]);
                    }
                }
                else
                {
                    // Reached when the parallel loop did not complete; recording is then left
                    // unchanged.
                    error = Error.E_AETHER_GETREC;
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e);
                error = Error.E_AETHER_GETREC;
            }
            return error;
        }

        /// <summary>
        /// Reports the average progress of all devices, for example 100 + 50 + 0 over 3 devices
        /// gives 50.
        /// </summary>
        private void RecorderProgress(object sender, ProgressEventArgs e)
        {
            int percent = 0;
            foreach (Aether ae in _dirLink)
            {
                percent += ae.GetProgress();
            }
            percent /= _dirLink.Count;
            // Integer division truncates, for example 100 + 100 + 50 over 3 devices gives 83.
            OnProgress((short)percent);
        }

        public override void StartQueueRecording(ConcurrentQueue<float[]> queue, AutoResetEvent qevent, short channel)
        {
            try
            {
                // Errors, such as a bad channel index, go to ExceptionHandler and are not
                // rethrown, so the caller sees no failure.
                _dirLink[channel].StartStreaming(queue, qevent);
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e);
            }
        }

        public override void StopQueueRecording(short channel)
        {
            try
            {
                // Same handling as StartQueueRecording: a failure is reported, not thrown.
                _dirLink[channel].StopStreaming();
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e);
            }
        }

        public void StartVURecording(ConcurrentQueue<float[]> queue, AutoResetEvent qevent, short channel)
        {
            try
            {
                // Starts the device's level stream into the given queue and signals the given
                // event; failures are handled as for audio streaming.
                _dirLink[channel].StartVU(queue, qevent);
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e);
            }
        }

        public void StopVURecording(short channel)
        {
            try
            {
                // Stops the level stream for one device; a failure is reported, not thrown.
                _dirLink[channel].StopVU();
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e);
            }
        }

        public override bool Test(short channels, int rate, AudioFile.FormatType format)
        {
            // Only 48000 Hz float32 is accepted; the channel count is not checked.
            return (rate == 48000) && (format == AudioFile.FormatType.FORMAT_FLOAT32);
        }

        public (float temp, float hum, float tcomp) Climate(short channel)
        {
            return _dirLink[channel].Climate;
        }

        public float CalLevel(short channel)
        {
            return _dirLink[channel].CalLevel;
        }

        public float Sensitivity(short channel)
        {
            // A channel at or beyond MaxChannels gives 0; AetherVUMeter reads this value when it
            // starts.
            return (MaxChannels > channel) ? _dirLink[channel].Sensitivity : 0f;
        }

        public bool IsCalibrating()
        {
            // False when there are no devices; the loop does not stop early, so every device is
            // checked.
            bool cal = false;
            foreach (Aether aether in _dirLink)
            {
                // True if any device is calibrating.
                cal |= aether.IsCalibrating;
            }
            return cal;
        }

        public void CalibrateStart(float level)
        {
            Parallel.For(0, _dirLink.Count, a =>
            {
                // Devices already calibrating are skipped, so a second call does not restart their
                // calibration.
                if (!_dirLink[a].IsCalibrating)
                {
                    _dirLink[a].CalibrateStart(level);
                }
            });
        }

        public void CalibrateStop()
        {
            Parallel.For(0, _dirLink.Count, a =>
            {
                // Only devices that are calibrating are told to stop, so calling this when none
                // are calibrating sends no commands.
                if (_dirLink[a].IsCalibrating)
                {
                    _dirLink[a].CalibrateStop();
                }
            });
        }

        /// <summary>
        /// Exposes the device behind a channel index to other code in the assembly.
        /// </summary>
        internal Aether GetAether(int iChannel) => _dirLink[iChannel];

        #region SpeakerControl

        /// <summary>
        /// Initialization for this recorder powers off every device.
        /// </summary>
        internal override void InitializeHook()
        {
            Parallel.For(0, _dirLink.Count, a =>
             {
                 _dirLink[a].PowerOff();
             });
        }

        internal override void ApplyFlagHook(bool attention)
        {
            Parallel.For(0, _dirLink.Count, a =>
            {
                // Sets the same attention state on every device in parallel.
                _dirLink[a].Attention(attention);
            });
        }

        internal override Control GetControlHook(int channel)
        {
            // Each call creates a new control wrapping the device at that channel.
            return new AetherControl(_dirLink[channel]);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (!_isDisposed)
            {
                if (disposing)
                {
                    // Stop runs only while the recorder reports Busy, which resets the busy
                    // counter before the devices are disconnected.
                    if (Busy)
                    {
                        Stop();
                    }
                    DeActivate();
                    _dirLink.Stop();
                    // _dirLink was already used above, so this check comes after its first use.
                    if (_dirLink != null)
                    {
                        // Each device's streaming, VU and status activity is stopped before the
                        // collector is disposed.
                        foreach (var aether in _dirLink)
                        {
                            aether.StopStreaming();
                            aether.StopVU();
                            aether.StopStatus();
                        }
                    }
                    _dirLink.Dispose();
                }
            }
            // The disposed flag is set even when disposing is false, so a later call does nothing.
            _isDisposed = true;
        }
    }
}
