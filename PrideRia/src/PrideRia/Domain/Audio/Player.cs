/*
 * Base for output devices that play test stimuli. It holds the play settings (stimulus type,
 * length, rate, format, intermittent, manual) and sends StartPlay, StartTestPlay and StartSpeech
 * through PlayStimulus to the StimulusPlayer in _stimPlayer. The device-specific IPlayer in
 * _player supplies channel count, id, adapter and volume. IsPlaying is the busy flag: each start
 * method refuses with E_BUSY while it is set, sets it before playing and clears it when playback
 * reports an error, and StopPlay clears it. OutputBusy fires both on start and on stop, so
 * handlers read Busy for the new state.
 */
using System;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using IxvoRix;
using FormatType = IxvoRix.AudioFile.FormatType;
using RateType = IxvoRix.AudioFile.RateType;
using StimulusType = IxvoRix.AudioFile.StimulusType;
using PrideRia.Domain.Stimulus;
using PrideRia.Services;
using StimulusPlayer = PrideRia.Domain.Stimulus.StimulusPlayer;

namespace PrideRia.Domain.Audio
{
    public abstract class Player : IDisposable
	{
        public event EventHandler OutputBusy = delegate { };
		/// <summary>
		/// Unlike the other events, this one starts without an empty delegate, which is why
		/// OnPlayerUpdate checks it for null.
		/// </summary>
		public event EventHandler PlayerUpdateEvent;
		public event EventHandler<GainEventArgs> GainEvent = delegate { };
		public event EventHandler<ProgressEventArgs> ProgressEvent = delegate { };
        
        /// <summary>
        /// Can be null, as with a player without a device. The virtual members that reach it
        /// directly must then be overridden, and Dispose checks it before Close.
        /// </summary>
        protected IPlayer _player;
        protected StimulusPlayer _stimPlayer;
        bool _isDisposed = false;

        short _length;
        StimulusType _stimulus;
        bool _intermittent;
        RateType _rate;
        FormatType _format;
        bool _manual;

        public abstract void Activate();
		public abstract void DeActivate();
        public abstract bool Test(short channels, int rate, FormatType format);

        /// <summary>
        /// Defaults are an impulse at FS48 with that rate's minimum length (14 from MinLength), S16
        /// samples, not intermittent, and Manual on.
        /// </summary>
        public Player()
        {
            IsPlaying = false;
            Stimulus = StimulusType.Impulse;
            Length = MinLength(RateType.FS48);
            SampleRate = RateType.FS48;
            SampleFormat = FormatType.S16;
            Manual = true;
        }

        public short Length
        {
            set { _length = value; }
            get { return _length; }
        }
        public StimulusType Stimulus
        {
            set { _stimulus = value; }
            get { return _stimulus; }
        }
        public bool Intermittent
        {
            set { _intermittent = value; }
            get { return _intermittent; }
        }

        public virtual short MaxChannels { get { return _player.MaxChannels; } }

        /// <summary>
        /// Maps each rate to its smallest allowed Length: 13 for FS22 and FS32, 14 for FS441, FS48
        /// and FS65536, 15 for FS96 and 16 for FS192.
        /// </summary>
        public static short MinLength(RateType sampleRate)
        {
            switch (sampleRate)
            {
                // The default label shares the FS22 branch, so any rate not listed gets 13.
                default:
                case RateType.FS22:
                    return 13;

                case RateType.FS32:
                    return 13;

                case RateType.FS441:
                    return 14;

                case RateType.FS48:
                    return 14;

                case RateType.FS65536:
                    return 14;

                case RateType.FS96:
                    return 15;

                case RateType.FS192:
                    return 16;
            }
        }

        /// <summary>
        /// Returns 24 for every rate; the argument does not change the result.
        /// </summary>
        public static short MaxLength(RateType sampleRate)
        {
            return 24;
        }       

        public RateType SampleRate
        {
            set { _rate = value; }
            get { return _rate; }
        }
        public FormatType SampleFormat
        {
            set { _format = value; }
            get { return _format; }
        }

        public bool Manual
        {
            set { _manual = value; }
            get { return _manual; }
        }

        /// <summary>
        /// Reads and writes go straight to _player, so a class whose _player is null must override
        /// this.
        /// </summary>
        public virtual string ID { get { return _player.Id; } set { _player.Id = value; } }
        public virtual string Adapter { get { return _player.Adapter; } }

        /// <summary>
        /// Volume control for power driver player
        /// </summary>
        public virtual float SoftwareVolume
        {
            get { return _player.SoftwareVolume; }
            set { _player.SoftwareVolume = value; }
        }

        /// <summary>
        /// Same value as IsPlaying, exposed read-only for OutputBusy handlers.
        /// </summary>
        public bool Busy
        {
            get { return IsPlaying; }
        }

        public IPlayer player
        {
            get { return _player; }
        }
        public bool IsPlaying { get; set; }

        public virtual bool IsWireless
        {
            get { return false; }
        }
        public virtual int MaxDevices { get { return 0; } }

        protected void OnPlayerUpdate()
        {
            System.Diagnostics.Trace.TraceInformation("OnPlayerUpdate");
            if (PlayerUpdateEvent != null)
                PlayerUpdateEvent(this, new EventArgs());
        }

        protected virtual void OnGainUpdate(float gain)
        {
            GainEvent(this, new GainEventArgs(gain));
        }

        /// <summary>
        /// Always plays an impulse and ignores the Stimulus and Length settings. It uses the
        /// caller's channels, format and rate, and the rate in Hz is converted to a RateType only
        /// to look up the minimum length.
        /// </summary>
        public Error StartTestPlay(short channels, int rate, FormatType format, CancellationToken ct)
        {
            System.Diagnostics.Trace.TraceInformation("Player:StartTestPlay");
			Error error = Error.E_OK;
			
            try
            {
                // A second start while playing returns E_BUSY without touching the current
                // playback or the flag.
                if (IsPlaying)
                    error = Error.E_BUSY;
                else
                {
                    IsPlaying = true;

                    error = PlayStimulus(StimulusType.Impulse, Intermittent, format, channels, MinLength(IxvoRix.AudioFile.FrequencyToRateType(rate)), rate, ct);
                    if( error == Error.E_OK )
                        OnBusy();
                    else
                    { 
                        // The error is reported here and IsPlaying is cleared, so a later start is
                        // not refused as busy.
                        ErrorHandler.HandleError(error);
                        IsPlaying = false;
                    }
                }
            }
            catch (Exception ex)
			{
                ExceptionHandler.HandleException(ex);
                // Any exception from playback or event handlers is reported and turned into E_NOK.
                error = Error.E_NOK;
			}
            System.Diagnostics.Trace.TraceInformation("Player:StartTestPlay Done");

            return error;
		}
		public Error StartPlay( CancellationToken ct)
		{
            System.Diagnostics.Trace.TraceInformation("Player:StartPlay");
            Error error = Error.E_OK;
			
            try
            {
				if (IsPlaying)
					error = Error.E_BUSY;
				else
                {
                    IsPlaying = true;
                    // Uses every stored setting, with the device's full MaxChannels as the first
                    // channel count tried.
                    error = PlayStimulus(Stimulus, Intermittent, SampleFormat, MaxChannels, Length, (int)SampleRate, ct);
                    if (error == Error.E_OK)
                        OnBusy();
                    else
                    {
                        ErrorHandler.HandleError(error);
                        IsPlaying = false;
                    }
                }
            }
            catch (Exception ex)
			{
                ExceptionHandler.HandleException(ex);
                error = Error.E_NOK;
			}
            System.Diagnostics.Trace.TraceInformation("Player:StartPlay Done");

            return error;
		}
    
        public Error StartSpeech(CancellationToken ct)
        {
            System.Diagnostics.Trace.TraceInformation("Player:StartSpeech");
            Error error = Error.E_OK;

            try
            {
                if (IsPlaying)
                    error = Error.E_BUSY;
                else
                {
                    IsPlaying = true;

                    // Continuous white noise with a fixed length of 19, whatever Length holds, at
                    // the stored format and rate.
                    error = PlayStimulus(StimulusType.WhiteNoise, false, SampleFormat, MaxChannels, 19, (int)SampleRate, ct);

                    if (error == Error.E_OK)
                        OnBusy();
                    else
                    {
                        ErrorHandler.HandleError(error);
                        IsPlaying = false;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
                error = Error.E_NOK;
            }
            System.Diagnostics.Trace.TraceInformation("Player:StartSpeech Done");

            return error;
        }

        /// <summary>
        /// Falls back on channel count when the device rejects the format: first the requested
        /// count, then 2, then 1. For example, 8 channels are tried as 8, 2, 1. A request of 2 is
        /// tried as 2, 2, 1. Errors other than E_RENDER_FORMAT end the attempts at once.
        /// </summary>
        Error PlayStimulus(StimulusType stimType, bool intermittent, FormatType format, short channels, short length, int rate, CancellationToken ct)
        {
            Error error = _stimPlayer.PlayStimulus(stimType, intermittent, format, channels, length, rate, ct);

            if (error == Error.E_RENDER_FORMAT)
            {
                System.Diagnostics.Trace.TraceInformation("RetryPlayStimulus");
                error = _stimPlayer.PlayStimulus(stimType, intermittent, format, 2, length, rate, ct);

                if (error == Error.E_RENDER_FORMAT)
                {
                    System.Diagnostics.Trace.TraceInformation("RetryPlayStimulus");
                    error = _stimPlayer.PlayStimulus(stimType, intermittent, format, 1, length, rate, ct);
                }
            }
            return error;
        }

        public void StopPlay()
		{
            System.Diagnostics.Trace.TraceInformation("Player:StopPlay");
            // Does nothing unless playing. The flag is cleared only after StopStimulus returns, so
            // an exception there leaves IsPlaying set.
            if (IsPlaying)
            {
                try
                {
                    _stimPlayer.StopStimulus();
                    IsPlaying = false;
                    OnBusy();
                }
                catch (Exception ex)
                {
                    ExceptionHandler.HandleException(ex);
                }
            }
            System.Diagnostics.Trace.TraceInformation("Player:StopPlay Done");
        }

        /// <summary>
        /// One event for both transitions; it is raised after IsPlaying has its new value.
        /// </summary>
        void OnBusy()
        {
            OutputBusy(this, new EventArgs());
        }

        /// <summary>
        /// Goes through the player property to _player, so it needs a device unless overridden.
        /// </summary>
        public virtual void MeasurePlaybackPosition(ulong deviceTime)
        {
            player.MeasurePlaybackPosition(deviceTime);
        }

        /// <summary>
        /// Default for players with nothing to display; derived classes override to return a
        /// control per index.
        /// </summary>
        internal virtual Control GetDisplayControl(int index)
        {
            return null;
        }

        protected void OnProgress( short progress )
        {
            ProgressEvent(this, new ProgressEventArgs( progress ));
        }

        /// <summary>
        /// Default refuses every address; derived classes override to allow some.
        /// </summary>
        internal virtual bool IsAddressAllowed(IPAddress ip)
        {
            return false;
        }

        #region IDisposable Members

        // Implement IDisposable.
        // Do not make this method virtual. A derived class should not be able to override this method.
        public void Dispose()
        {
            // After this, Dispose(bool) sees _isDisposed set, so repeated calls do no further
            // work.
            Dispose(true);
            
            // Take yourself off the Finalization queue to prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }
        // Dispose(bool disposing) executes in two distinct scenarios.
        // If disposing equals true, the method has been called directly or indirectly by a user's code. Managed and unmanaged resources can be disposed.
        // If disposing equals false, the method has been called by the runtime from inside the finalizer and you should not reference other objects. Only unmanaged resources can be disposed.
        protected virtual void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!_isDisposed)
            {
                // If disposing equals true, dispose all managed and unmanaged resources.
                if (disposing)
                {
                    // Dispose managed resources.
                    StopPlay();
                    // _stimPlayer is released and cleared, so no start or stop call can be used on
                    // this object afterwards.
                    _stimPlayer.Dispose();
                    _stimPlayer = null;
                    if(_player != null)
                        _player.Close();

                    _player = null;
                }
            }
            // Note disposing has been done.
            _isDisposed = true;
        }
        #endregion
    }

    /// <summary>
    /// Carries a device time value from the recorder's position notifications to GetPositionEvent
    /// handlers.
    /// </summary>
    public class PositionEventArgs : EventArgs
    {
        private readonly ulong deviceTime;
        public PositionEventArgs(ulong deviceTime)
        {
            this.deviceTime = deviceTime;
        }

        public ulong DeviceTime
        {
            get { return deviceTime; }
        }
    }
}
