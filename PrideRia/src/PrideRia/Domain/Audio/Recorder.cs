/*
 * Defines an abstract base that wraps an IRecorder device and adds reference-counted capture,
 * trigger and length setup for recordings, and completion and busy events. Start and Stop share
 * _busyCount, so only the first Start opens capture and only the last Stop closes it. Record
 * converts the trigger level and block length into a sample count and passes it to StartRecording.
 * When the device reports the end of a recording through HandleCaptureComplete, Completed becomes
 * true and RecordingComplete is raised. Derived classes supply device-specific activation, delay
 * and retrieval, and may override the no-op hooks.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using PrideRia.Services;
using System.Diagnostics;
using System.Net;
using System.Windows.Forms;
using IxvoRix;
using PrideRia.Domain.Stimulus;
using PrideRia.App.Settings;



namespace PrideRia.Domain.Audio
{
	public abstract class Recorder : IDisposable
	{
        protected IRecorder _recorder;
		protected CompleteHandler _completeHandler;
        private short m_channelCount;
        /// <summary>
        /// Volatile so that a read through Completed sees the write made in HandleCaptureComplete,
        /// which may run on another thread.
        /// </summary>
        private volatile bool m_completed;
        
        /// <summary>
        /// Counts outstanding Start calls; Busy is true while it is above zero.
        /// </summary>
        protected int _busyCount;
        protected bool _isDisposed;
        
        private short m_preAvgCount;
        private AudioFile.ReceiverType m_receiver;
        private float m_triggerLevel;
        private int m_preTrigger;
        private bool m_triggerStart;
        private AudioFile.RateType m_sampleRate;
        private AudioFile.FormatType m_sampleFormat;
        private bool m_async;
        
        public abstract void Activate();
        public abstract void DeActivate();
        public abstract Services.Error GetRecording(ref Sequence recording);
        
        public abstract int GetDelay(Domain.Audio.Player player, int calDelay);

        
        public abstract bool Test (short channels, int rate, IxvoRix.AudioFile.FormatType format);

        /// <summary>
        /// Each event starts with an empty delegate, so the On* raisers can invoke it without a
        /// null check even when nothing has subscribed.
        /// </summary>
        public event System.EventHandler InputBusy = new System.EventHandler(delegate { return; });
        public event System.EventHandler RecordingComplete = new System.EventHandler(delegate { return; });
		public event System.EventHandler<ProgressEventArgs> ProgressEvent = delegate { };
        public event System.EventHandler<CollectionEventArgs> RecorderUpdateEvent = delegate { };

        protected Recorder()
        {
            this.m_channelCount = 1;
            this.m_completed = false;
            this.SampleRate = IxvoRix.AudioFile.RateType.S48000;
            this.SampleFormat = Settings.Instance().ReadSetting(ID + "_FormatType", IxvoRix.AudioFile.FormatType.MEAS_PCM);
            this.PreAvgCount = 1;
            this.Receiver = IxvoRix.AudioFile.ReceiverType.MEAS_MIC;
            this.TriggerLevel = 0;
            this.PreTrigger = 0;
            this.TriggerStart = false;
            this.Async = false;
            // Dispose detaches this same delegate instance from _recorder.RecordingCompleteEvent,
            // so it is kept in a field rather than recreated.
            _completeHandler = new IxvoRix.CompleteHandler(HandleCaptureComplete);
        }

		public virtual bool Triggered{
			get{return _recorder.Triggered;}
		}

		public virtual bool Completed{
			get{return m_completed;}
		}
        public short ChannelCount
        {
            get{ return m_channelCount;}
            set
            {
                if (m_channelCount != value)
                {
                    // Requests above the device limit are clamped, so asking for 8 channels on a
                    // 2-channel device stores 2.
                    if (value > MaxChannels)
                        value = MaxChannels;
                    // Rechecked after clamping, because the clamped value can equal the current
                    // count; a running capture is restarted only when the count really changes.
                    if ((m_channelCount != value) && Busy)
                    {
                        m_channelCount = value;
                        Restart();
                    }
                    else
                        m_channelCount = value;
                }
            }
        }

		public virtual short MaxChannels{
			get{return _recorder.MaxChannels;}
		}

        public virtual string ChannelLabel(short channel)
        {
            return (channel + 1).ToString ();
        }

        public virtual string ChannelName(short channel)
        {
            return string.Format(string.Format("ActiveRecorder_ChannelLabel", (channel + 1)), System.Array.Empty<object>());
        }

        public short PreAvgCount
        {
            get{ return m_preAvgCount;}
            set{ m_preAvgCount = value;}
        }
        public IxvoRix.AudioFile.ReceiverType Receiver
        {
            get{ return m_receiver;}
            set{ m_receiver = value;}
        }
        public float TriggerLevel
        {
            get{ return m_triggerLevel;}
            set{ m_triggerLevel = value;}
        }
        public int PreTrigger
        {
            get{ return m_preTrigger;}
            set{ m_preTrigger = value;}
        }
        public bool TriggerStart
        {
            get{ return m_triggerStart;}
            set{ m_triggerStart = value;}
        }
        public IxvoRix.AudioFile.RateType SampleRate
        {
            get{ return m_sampleRate;}
            set{ m_sampleRate = value;}
        }
        public IxvoRix.AudioFile.FormatType SampleFormat
        {
            get{ return m_sampleFormat;}
            set{ m_sampleFormat = value;}
        }

        public virtual string ID
        {
            set{ _recorder.Id = value;}
            get{ return _recorder?.Id;}
        }
        public virtual string Adapter{
            get{ return _recorder.Adapter;}
        }
        
        public IRecorder recorder{
            get { return _recorder;}
        }
        
        public bool Busy{
            get{ return (_busyCount > 0);}
        }
        
        public bool Async{
            get{ return m_async;}
            set{ m_async = value;}
        }

        /// <summary>
        /// Both flags are false here, so IsWireless is false unless a derived class overrides one
        /// of them.
        /// </summary>
        public virtual bool IsAether{
            get {return false;}
        }

        public virtual bool IsSlm{
            get {return false;}
        }

        public virtual bool IsWireless{
            get {return (IsAether || IsSlm);}
        }

        protected virtual void OnRecorderUpdate (object sender, CollectionEventArgs e)
        {
            Trace.TraceInformation("Recorder.OnRecorderUpdate");
            RecorderUpdateEvent (sender, e);
        }

        public virtual short Start()
        {
            // A nested Start only bumps the counter and reports success without touching the
            // device.
            if (Busy)
            {
                _busyCount++;
                return 0;
            }
            // The counter is raised only when the device returns 0, so a failed start leaves Busy
            // unchanged.
            short retval = _recorder.StartCapture (SampleFormat, (int)SampleRate);
            if (retval == 0)
            {
                _busyCount++;
                OnInputBusy();
            }
            return retval;
        }
        
        public virtual short Stop()
        {
            // Decrements first, so the device is stopped only when the final matching Stop brings
            // the count to zero or below.
            if (--_busyCount > 0)
            {
                return 0;
            }
            short retval = _recorder.StopCapture();
            if (retval == 0)
            {
                OnInputBusy();
            }
            return retval;
        }

        public short Record (IxvoRix.AudioFile.StimulusType Stimulus, short Length, bool noAsync)
        {
            short retval = 0;
            try
            {
                float triglev = 0;
                // The trigger level is treated as decibels and converted to a linear amplitude:
                // TriggerLevel -20 gives 10^(-1) = 0.1. Without TriggerStart the threshold passed
                // on stays 0.
                if (m_triggerStart)
                    triglev = (float)Math.Pow (10, m_triggerLevel/20);
                // Length is a power-of-two exponent: Length 16 gives 65536 samples.
                int samples = 1 << Length;
                // Cleared before starting so Completed reports false until the device signals the
                // end of this recording.
                m_completed = false;
                // External stimuli or async mode record a single longer block instead of
                // averaging. The extra length comes from AsyncFactor: 65536 samples with
                // PreAvgCount 1 and factor 0.2 give 65536 * 1.2 = 78643.2, truncated to 78643. The
                // noAsync flag forces the averaging path.
                if ((clsStimulus.IsExternal (Stimulus) || m_async) && !noAsync)
                    retval = StartRecording ((int)((float)(samples * (this.PreAvgCount + AsyncFactor(Stimulus)))), 1, triglev, m_preTrigger);
                else
                    retval = StartRecording (samples, this.PreAvgCount, triglev, m_preTrigger);
            }
            catch(Exception ex)
            {
                // Exceptions are handled here and retval stays 0.
                ExceptionHandler.HandleException(ex);
            }
            return retval;
        }

        protected virtual short StartRecording (int samples, short avgCount, float triggerLevel, int preTrigger)
        {
            try
            {
                return _recorder.StartRecording(samples, avgCount, triggerLevel, preTrigger);
            }
            catch(Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
            // Reached only after an exception, so -1 marks the failure to the caller.
            return -1;
        }

        /// <summary>
        /// The success flag is ignored, so a failed capture still sets Completed and raises
        /// RecordingComplete.
        /// </summary>
        internal void HandleCaptureComplete(bool success)
        {
            m_completed = true;
            OnRecordingComplete();
        }

        public void Abort()
        {
            _recorder.StopRecording();
        }

        public void Restart()
        {
            try
            {
                // With _busyCount above 1, Stop only decrements and Start only increments again,
                // so the device is actually stopped and restarted only when this is the sole user.
                Stop();
                // Start's short result is read as a Services.Error code, and any nonzero code is
                // passed to the error handler.
                Services.Error retval = (Services.Error)Start();
                if (retval != Services.Error.NO_ERROR)
                    ErrorHandler.HandleError(retval);
            }
            catch(Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        }

        public virtual void StartQueueRecording (ConcurrentQueue<Sequence> queue, AutoResetEvent qevent)
        {
            _recorder.StartQueueRecording(queue, qevent);
        }

        /// <summary>
        /// The per-channel queue overloads do nothing in this base class; only the single-queue
        /// versions forward to the device.
        /// </summary>
        public virtual void StartQueueRecording (ConcurrentQueue<float[]> queue, AutoResetEvent qevent, short channel)
        {
        }

        public virtual void StopQueueRecording () 
        {
            _recorder.StopQueueRecording ();
        }

        public virtual void StopQueueRecording (short channel)
        {
        }
        
        public float AsyncFactor(IxvoRix.AudioFile.StimulusType Stimulus)
        {
            float retval = 0;
            try
            {
                // Any averaging (PreAvgCount above 1) gives no extra length. Otherwise the extra
                // fraction depends on the stimulus and is read from settings.
                if (this.PreAvgCount > 1)
                    retval = 0;
                else
                if (Stimulus == IxvoRix.AudioFile.StimulusType.Burst || 
                    (m_async && (Stimulus == IxvoRix.AudioFile.StimulusType.Chirp || Stimulus == IxvoRix.AudioFile.StimulusType.TestCertificateChirp)))
                    retval = Settings.Instance().ReadSetting(Recorder.QS_BURST_TIME_EXTRA, 0.2f);
                else
                if (Stimulus == IxvoRix.AudioFile.StimulusType.TestCertificateNoise || 
                    Stimulus == IxvoRix.AudioFile.StimulusType.TestCertificateTimedNoise || 
                    Stimulus == IxvoRix.AudioFile.StimulusType.TestCertificateImpedance || 
                    (m_async && (Stimulus == IxvoRix.AudioFile.StimulusType.TimedNoise || 
                                 Stimulus == IxvoRix.AudioFile.StimulusType.Noise ||
                                 Stimulus == IxvoRix.AudioFile.StimulusType.Impedance)))
                    retval = Settings.Instance().ReadSetting(Recorder.QS_NOISE_TIME_EXTRA, 0.75f);
                else
                if (Stimulus == IxvoRix.AudioFile.StimulusType.SquarePulse) 
                    retval = Settings.Instance().ReadSetting(Recorder.QS_PULSE_TIME_EXTRA, 0.75f);
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
            return retval;
        }

        public override string ToString()
        {
            return _recorder.ToString();
        }

        protected void OnInputBusy()
        {
            InputBusy(this, new System.EventArgs());
        }

        protected void OnRecordingComplete()
        {
            RecordingComplete(this, new System.EventArgs());
        }

		protected void OnProgress(short progress)
		{
			ProgressEvent(this, new ProgressEventArgs(progress));
		}

        /// <summary>
        /// The internal hooks below are empty defaults that a derived recorder can override.
        /// </summary>
        internal virtual void InitializeHook()
        {
        }

        internal virtual void SetAddressHook(IPAddress address)
        {
        }

        internal virtual void ApplyFlagHook(bool flag)
        {
        }

        internal virtual Control GetControlHook(int index)
        {
            return null;
        }

		#region Dispose
		protected virtual void Dispose(bool disposing)
		{
			// Release happens once; later calls only set the flag again.
			if (!this._isDisposed)
			{
				// Only an explicit Dispose detaches the handler, closes the device and drops the
				// reference.
				if (disposing)
				{
					_recorder.RecordingCompleteEvent -= _completeHandler;
                    _recorder.Close();
					_recorder = null;
				}
			}
			// Set even when disposing is false, so a later call does not try to release the
			// device.
			_isDisposed = true;
		}

		public void Dispose()
		{
			Dispose(true);
			// Dispose(true) has already released the device, so any finalizer in a derived class
			// does not need to run.
			GC.SuppressFinalize(this);
		}
        #endregion

        /// <summary>
        /// These are settings keys for the extra-length fractions that AsyncFactor reads.
        /// </summary>
        private const string QS_NOISE_TIME_EXTRA = "NoiseTimeExtra";
        private const string QS_BURST_TIME_EXTRA = "BurstTimeExtra";
        private const string QS_PULSE_TIME_EXTRA = "PulseTimeExtra";
	}
}
