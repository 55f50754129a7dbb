using System;
using System.ComponentModel;

using PrideRia.Domain.Filter;
using IxvoRix;
using PrideRia.Services;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using PrideRia.Domain.Stimulus;

namespace PrideRia.Domain.Parameters
{
	#region Class Parameter
	/// <summary>
	/// Base class for parameter on one Filter
	/// </summary>
	public abstract class Parameter : IDisposable
	{
    #region Events

        /// <summary>
        /// the delegate for single filter progress
        /// </summary>
        public event EventHandler<ProgressChangedEventArgs> CalculationProgressEvent;

        /// <summary>
        /// the delegate for single filter calculation complete
        /// </summary>
        public event EventHandler<RunWorkerCompletedEventArgs> CalculationCompleteEvent;

        #endregion

        #region MemberData
        protected const Int16 CH1 = 0;
        protected const Int16 CH2 = 1;
	
        protected int _channels = 1;
        protected int _decimals;
		
        protected const float DEF_CAL1 = 100.0f;
		
        protected AudioFile _af;
		
        protected double[,] _value;
        protected bool[,] _valid;
        protected bool[,] _avail;
		
        protected CancellationTokenSource _cts;
        protected bool _isBusy;

        bool _lastAuthenticated;
        bool _isdisposed;
		Guid      _guid;
		bool      _knownParameter;
		ParamType _type;
		ParamClass _class;
		DateTime  _lastAuthenticate = new DateTime(0);
		string    _shortName;
		string    _longName;
		string    _unit;
		bool      _scientificNotation=false;
		bool      _isFrequencyIndependent;
		bool      _isDistanceIndependent;
		bool      _isDualChannel;
		bool      _isIrNoise;
        bool      _isOctaveOnly;
        bool      _isGroup;
		bool      _requiresExpAvg;
        bool      _isParamValid = false;

    #endregion MemberData
		
    #region PROPERTIES
    public ParamType Type
		{
			get { return _type; }
			protected set { _type = value; }
		}

        /// <summary>
        /// returns a 'code' that identifies the parameter, i.e. the name of the enum value
        /// </summary>
        public string ParamCode
        {
            get { return Enum.GetName(typeof(ParamType), Type); }
        }

		public ParamClass Class
		{
			get { return _class; }
			protected set { _class = value; }
		}

        /// <summary>
        /// returns a 'code' that identifies the parameter class, i.e. the name of the enum value
        /// </summary>
        public string ClassCode
        {
            get { return Enum.GetName(typeof(ParamClass), Class); }
        }

        public string ShortName
		{
			get { return _shortName; }
			protected set { _shortName = value; }
		}

		public string LongName
		{
			get { return _longName; }
			protected set { _longName = value; }
		}

		public string Unit
		{
			get { return _unit; }
			protected set { _unit = value; }
		}

		public int Decimals
		{
			get { return _decimals; }
			set { _decimals = value; }
		}

		public bool ScientificNotation
		{
			get { return _scientificNotation; }
			protected set { _scientificNotation = value; }
		}

		public bool IsFrequencyIndependent
		{
			get { return _isFrequencyIndependent; }
			protected set { _isFrequencyIndependent = value; }
		}

		public bool IsDistanceIndependent
		{
			get { return _isDistanceIndependent; }
			protected set { _isDistanceIndependent = value; }
		}

		public bool IsDualChannel
		{
			get { return _isDualChannel; }
			protected set { _isDualChannel = value; }
		}

		public bool IsIrNoise
		{
			get { return _isIrNoise; }
			protected set { _isIrNoise = value; }
		}

        public bool IsOctaveOnly
        {
            get { return _isOctaveOnly; }
            protected set { _isOctaveOnly = value; }
        }
        
        public bool IsGroup
        {
            get { return _isGroup; }
            protected set { _isGroup = value; }
        }

		public bool RequiresExpAvg
		{
			get { return _requiresExpAvg; }
			protected set { _requiresExpAvg = value; }
		}

        public virtual bool IsParamValid
        {
            get { return _isParamValid; }
            protected set { _isParamValid = value; }
        }

        /// <summary>
        /// get whether this parameter is currently calculating or not
        /// </summary>
        public bool IsBusy
        {
            get { return _isBusy; }
        }

        /// <summary>
        /// check whether the calculation is cancelled or not
        /// </summary>
        protected bool IsCancelled
        {
            get
            {
                if (_cts != null)
                    return _cts.IsCancellationRequested;

                return false;
            }
        }

			
    #endregion PROPERTIES

    #region CONSTRUCTOR

		protected Parameter(AudioFile af)
		{
			_af = af;

	        if (_af != null)
	        {
	            // The channel count is fixed here; storage built later in CreateStorage is not
	            // resized when the file changes.
	            _channels = _af.Channels;
	            _af.Change += OnAudioFileChange;
	            _af.Exit += OnAudioFileExit;
	        }

	        _isBusy = false;
	        _isdisposed = false;
	        if (_af != null)
	        {
	            _guid = _af.GUID;
	        }
	        // With no AudioFile, _guid stays Guid.Empty and that value is still looked up in the
	        // store.
	        _knownParameter = ParamDB.Instance.IsKnown(_guid);

	        IsFrequencyIndependent = false;
	        IsDistanceIndependent = false;
	        IsDualChannel = false;
	        IsIrNoise = false;
	        IsOctaveOnly = false;
	        IsGroup = false;
	        RequiresExpAvg = false;
		}
    #endregion CONSTRUCTOR

    #region PUBLIC METHODS

        /// <summary>
        /// Order matters: ReadProperties may set Decimals and notation, CreateStorage sizes the
        /// arrays by _channels, and Clear needs the arrays to exist. Accessors throw until this has
        /// run.
        /// </summary>
        internal void InitializeParameter()
        {
            IsParamValid = true;
            ReadProperties();
            CreateStorage();
            Clear();
        }

		/// <summary>
		/// returns the value for the given parameter
		/// </summary>
		public virtual double GetValue(Int16 channel, FilterId filterIndex)
		{
		    // A frequency-independent parameter keeps only one value per channel, in the Allpass
		    // slot; every accessor must remap the same way, or reads and writes go to different
		    // slots.
		    if (IsFrequencyIndependent)
            {
                // All other filter indices are treated as 'allpass'
                filterIndex = FilterId.Allpass;
            }

            // Lookup order: memory cache, then parameter store, then a synchronous Calculate.
            // After Calculate the slot is read as is, so if DoCalculate did not call SetValue for
            // this band, the stale or default value in _value is returned.
            if (!_avail[channel, (int)filterIndex])
            {
                // retrieve the value for the parameter from the db
                if (_knownParameter)
                {
                    var result = ParamDB.Instance.GetValue(_guid, Type, channel, (int)filterIndex);
                    bool found = result.Item1;
                    bool isValid = result.Item2;
                    double value = result.Item3;

                    if (found)
                    {
                        _value[channel, (int)filterIndex] = value;
                        _valid[channel, (int)filterIndex] = isValid; 
                        _avail[channel, (int)filterIndex] = true;
                    }
                    else
                    {
                        // The store knows this file but not this value, so it is computed and,
                        // through SetValue, written back to the store.
                        Calculate( new List<FilterId> { filterIndex } );
                    }
                }
                else
                {
                    // needs to be recalculated
                    Calculate(new List<FilterId> { filterIndex });
                }
            }
			
			return _value[channel, (int)filterIndex];
		}

		/// <summary>
		/// stores a parameter. Also sends it to the DB if necessary
		/// </summary>
        protected void SetValue(int channel, FilterId filterIndex, double value, bool valid)
		{
            if (IsFrequencyIndependent)
            {
                // All other filter indices are treated as 'allpass'
                filterIndex = FilterId.Allpass;
            }

            _value[channel, (int)filterIndex] = value;
            _valid[channel, (int)filterIndex] = valid; 
			_avail[channel, (int)filterIndex] = true;

			// Values are written through to the store only for files it knows; otherwise they live
			// in memory until Clear.
			if (_knownParameter)
			{
				ParamDB.Instance.SetValue(_guid, Type, (short)channel, (int)filterIndex, (Int16)(valid ? 1 : 0), value);
			}
		}

        /// <summary>
        /// check whether parameter values for a single channel and filter are valid or not
        /// </summary>
        public virtual bool IsValueValid(Int16 channel, FilterId filterIndex)
		{
            if (IsFrequencyIndependent)
            {
                // All other filter indices are treated as 'allpass'
                filterIndex = FilterId.Allpass;
            }

			return _valid[channel,(int)filterIndex];
		}

		/// <summary>
		/// returns true when the value is available in memory
		/// </summary>
        public virtual bool IsValueAvailable(Int16 channel, FilterId filterIndex)
		{
            if (IsFrequencyIndependent)
            {
                // All other filter indices are treated as 'allpass'
                filterIndex = FilterId.Allpass;
            }

			return _avail[channel,(int)filterIndex];
		}

        public virtual void Clear()
		{
		    for (int j = 0; j < _channels; j++)
            {
                for (int i = 0; i < (int) FilterId.NumCompleteLimits; i++)
                {
                    _valid[j, i] = false;
                    _avail[j, i] = false;
                }
            }
		}

        /// <summary>
        /// calculate the parameter for a single filter
        /// </summary>
        public void Calculate(FilterId filter)
        {
            try
            {
                List<FilterId> filterList = new List<FilterId>() {filter};
                Calculate(filterList);
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        }

        /// <summary>
        /// calculate the parameter for a band width type
        /// </summary>
        public void Calculate(BandWidthType bw)
        {
            try
            {
                var filterList = BandWidthToFilterList(bw);
                Calculate(filterList);
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        }

        /// <summary>
        /// calculate the parameter, synchronously
        /// </summary>
        public void Calculate(List<FilterId> filterList)
        {
            // Only group parameters may calculate without an AudioFile, either before construction
            // or after the file's Exit event has cleared _af.
            if (_af == null && !IsGroup)
                throw new InvalidOperationException("Parameter has an invalid AudioFile");

            try
            {
                // _isBusy is set only on the synchronous path; CalculateAsync never sets it, so
                // IsBusy is false during background runs.
                _isBusy = true;

                // a normal progress object that will raise an event on progress
                IProgress<int> pr = new Progress<int>(OnCalculationProgress);

                // will run calculation synchronously
                DoCalculate( filterList, CancellationToken.None, pr );
            }
            finally
            {
                _isBusy = false;
            }
        }

        /// <summary>
        /// calculate the parameter for a single filter, asynchronously
        /// </summary>
        public Task CalculateAsync(FilterId filter, CancellationToken ct, IProgress<int> progress)
        {
            var filterList = new List<FilterId> { filter };
            return CalculateAsync(filterList, ct, progress);
            
        }

        /// <summary>
        /// calculate the parameter for a band width type
        /// </summary>
        public Task CalculateAsync(BandWidthType bw, CancellationToken ct, IProgress<int> progress)
        {
            var filterList = BandWidthToFilterList(bw);
            return CalculateAsync(filterList, ct, progress);
        }

        /// <summary>
        /// calculate the parameter
        /// </summary>
        public Task CalculateAsync(List<FilterId> filterList, CancellationToken ct, IProgress<int> progress)
        {
            if (_af == null && !IsGroup)
                throw new InvalidOperationException("Parameter has an invalid AudioFile");

            // CPU intensive work is delegated to background thread
            return Task.Run(() => DoCalculate(filterList, ct, progress), ct);
        }

        /// <summary>
        /// cancel an ongoing calculation
        /// </summary>
        public void Cancel()
        {
            // Nothing shown here assigns _cts, so this only does something if a derived class sets
            // it.
            if (_cts != null)
                _cts.Cancel();
        }

        #endregion   --- PUBLIC METHODS ---      

    #region PROTECTED METHODS

        /// <summary>
        /// create storage arrays
        /// </summary>
        protected virtual void CreateStorage()
        {
            _value = new double[_channels, (int)FilterId.NumCompleteLimits];
            _valid = new bool[_channels, (int)FilterId.NumCompleteLimits];
            _avail = new bool[_channels, (int)FilterId.NumCompleteLimits];
        }

        protected virtual void ReadProperties()
        {
            // Current values are passed as defaults, so a missing property leaves them unchanged.
            // A stored value that does not parse throws from here.
            Decimals = Int16.Parse(ParamSupport.ReadParamProperty(Class, Type, "Decimals", Decimals.ToString()));
            ScientificNotation = Boolean.Parse(ParamSupport.ReadParamProperty(Class, Type, "ScientificNotation", ScientificNotation.ToString()));
        }

        /// <summary>
        /// calculate the parameter
        /// </summary>
        protected abstract void DoCalculate(List<FilterId> filterList, CancellationToken ct, IProgress<int> progress);

        /// <summary>
        /// get a set of filters by band width type
        /// </summary>
        private static List<FilterId> BandWidthToFilterList(BandWidthType bw)
        {
            var filterList = new List<FilterId>();

            // Fractional selects the octave bands Oct_31..Oct_16K; an unknown bandwidth gives an
            // empty list, and Calculate then does nothing.
            if (bw == BandWidthType.Fractional)
            {
                // octave bandwidth
                for (FilterId filterId = FilterId.Oct_31; filterId <= FilterId.Oct_16K; filterId++)
                {
                    filterList.Add(filterId);
                }
            }
            else if (bw == BandWidthType.ThirdOctave)
            {
                // 1/3 octave bandwidth
                for (FilterId filterId = FilterId.Third_25; filterId <= FilterId.Third_20K; filterId++)
                {
                    filterList.Add(filterId);
                }
            }
            else if (bw == BandWidthType.Allpass)
            {
                // allpass
                filterList.Add(FilterId.Allpass);
            }

            return filterList;
        }

        /// <summary>
        /// Handle a change in the base settings. In this case we need to recaluclate.
        /// </summary>
        internal virtual void NotifyBaseSettingChanged(string key)
        {
            OnBaseSettingChanged(key);
        }

        protected void OnBaseSettingChanged(string key)
        {
            // Both caches are dropped and the store entry for this type is cleared when the reverb
            // cache reports the key as relevant or it is the one specific setting compared here.
            if (ReverbTimeCache.GetForFile(_af).OnSettingChanged(key) || key == ResourceStrings.GetString(-782335034))
            {
                // clear cached results and mark data for recalc
                SpeechIndexCache.GetInstance(_af).ResetCache();
                Clear();
                if (_knownParameter)
                    ParamDB.Instance.Clear(_guid, Type);
            }
        }

        private void OnAudioFileChange(object sender, EventArgs e)
        {
            Clear();
            // The file may have moved into or out of the store, so the known state is checked
            // again before the stored values are cleared.
            _knownParameter = ParamDB.Instance.IsKnown(_guid);
            if (_knownParameter)
                ParamDB.Instance.Clear(_guid, Type);
        }

        private void OnAudioFileExit(object sender, EventArgs e)
        {
            // A calculation running on the file is stopped before the reference is dropped; later
            // Calculate calls throw unless IsGroup.
            if (IsBusy)
                Cancel();

            // no further use
            _af = null;
        }

        internal static double ApplyEchoOrPinkCorrection(AudioFile af, Int16 channel, FilterId filter, double value)
        {
            // Echo correction wins over pink correction; at most one of the two is applied.
            if (NeedsEchoCorrection(af, channel))
            {
                return AddEchoCorrection(af.EchoId, filter, value);
            }
            if (NeedsPinkCorrection(af, channel))
            {
                return PinkCorrection(filter, value);
            }
            return value;
        }

        internal static double ApplyEchoOrBlueCorrection(AudioFile af, Int16 channel, FilterId filter, double value)
        {
            if (NeedsEchoCorrection(af, channel))
            {
                return SubtractEchoCorrection(af.EchoId, filter, value);
            }
            if (NeedsPinkCorrection(af, channel))
            {
                return BlueCorrection(filter, value);
            }
            return value;
        }

        internal static bool NeedsEchoCorrection(AudioFile af, Int16 channel)
        {
            bool result = false;

            if (clsStimulus.IsEcho(af.Stimulus))
            {
                // The Midter channel of an IR-magnitude measurement is never corrected, and
                // RTA-time measurements are never corrected on any channel.
                if (channel != (Int16)Const.Channel.Midter ||
                    af.MeasType != AudioFile.MeasurementType.teIrMagnitude)
                {
                    result = af.MeasType != AudioFile.MeasurementType.teRtaTime;
                }
            }

            return result;
        }

        internal static double AddEchoCorrection(AudioFile.EchoType echoId, FilterId filter, double value)
        {
            // pivot point for Pannekoek groups
            // pink noise above 1K and blue noise below 1K

            if (filter.IsOctaveFilter())
            {
                // Pink/blue tilt around the 1 kHz band: each octave step from Oct_1K adds 3, each
                // third-octave step adds 1, so both scales give about 1 per third-octave. Assuming
                // consecutive enum values, Oct_250 is two below Oct_1K and gets +6; Oct_4K is two
                // above and gets -6.
                value += 3 * (Int32)(FilterId.Oct_1K - filter);
            }
            else
            {
                value += (Int32)(FilterId.Third_1K - filter);
            }

            // The echo stimulus's own spectrum for this band is added after the tilt, so echo
            // correction is the pink tilt plus a per-echo, per-band offset.
            value += (EchoConfig.Instance.Spectrum(echoId, filter));

            return value;
        }

        internal static double SubtractEchoCorrection(AudioFile.EchoType echoId, FilterId filter, double value)
        {
            // pivot point for Pannekoek groups
            // pink noise above 1K and blue noise below 1K

            if (filter.IsOctaveFilter())
            {
                // Exact mirror of AddEchoCorrection: tilt and spectrum are both subtracted, so
                // applying Add then Subtract with the same echo and band returns the original
                // value.
                value -= 3 * (Int32)(FilterId.Oct_1K - filter);
            }
            else
            {
                value -= (Int32)(FilterId.Third_1K - filter);
            }

            value -= (EchoConfig.Instance.Spectrum(echoId, filter));

            return value;
        }

        public static bool NeedsPinkCorrection(AudioFile af, Int16 channel)
		{
			bool result = false;
 
			if (clsStimulus.IsPink(af.Stimulus, af.SourceFilter))
			{
				if (channel != (Int16)Const.Channel.Midter ||
					af.MeasType != AudioFile.MeasurementType.teIrMagnitude)
				{
					result = af.MeasType != AudioFile.MeasurementType.teRtaTime;
				}
			}

			return result;
		}

		public static double PinkCorrection(FilterId filter, double value)
		{
			// pivot point for Pannekoek groups
			// pink noise above 1K and blue noise below 1K

			if (filter.IsOctaveFilter() )
			{
				// Same tilt as in AddEchoCorrection, without an echo spectrum term. For a
				// third-octave filter two steps below Third_1K, 2 is added.
				value += 3 * ((int)FilterId.Oct_1K - (int)filter);
			}
			else
			{
				value += ((int)FilterId.Third_1K - (int)filter);
			}

			return value;
		}

		public static double BlueCorrection(FilterId filter, double value)
		{
			// pivot point for Pannekoek groups
			// pink noise above 1K and blue noise below 1K

			if (filter.IsOctaveFilter() )
			{
				// Inverse of PinkCorrection; BlueCorrection(f, PinkCorrection(f, v)) == v for any
				// band.
				value -= 3 * ((int)FilterId.Oct_1K - (int)filter);
			}
			else
			{
				value -= ((int)FilterId.Third_1K - (int)filter);
			}

			return value;
		}

		#region Licensing
		/// <summary>
		/// licence check before a calculation, with a grace period between checks
		/// </summary>
        protected virtual bool Authenticate(Int16 MySeed = 100)
        {
            bool result = false;

            // When the verified flag is already set, the result is false without any check, and it
            // stays false until something clears the flag.
            if (ProtectionGuard.GetVerified())
            {
                result = false;
            }
            else
            {
                if (_lastAuthenticated)
                {
                    // Give grace period to services that are called many times in succession
                    TimeSpan span = DateTime.Now.Subtract(_lastAuthenticate);

                    // A success within the guard's interval skips the full check, so repeated
                    // calculations do not pay for it each time.
                    if (span.TotalSeconds < ProtectionGuard.GetIntervalSeconds())
                        return true;
                }

                // If Validate or Activate throws, Exit is never reached and the lock stays held.
                slocker.Instance().Enter();

                if (ProtectionGuard.ValidateRegistration(false))
                {
                    result = ProtectionGuard.IsStateActive();
                }
                else if (ProtectionGuard.ActivateLicense())
                {
                    result = ProtectionGuard.IsActivated();
                }
                slocker.Instance().Exit();

                // One failed check sets the verified flag, so from then on every call fails at the
                // first branch.
                if (!result)
                    ProtectionGuard.SetVerifiedState(true);

                _lastAuthenticated = result;
                _lastAuthenticate = DateTime.Now;
            }

            return result;
        }
		#endregion --License --

        #region DISPOSE
        protected virtual void Dispose(bool disposing)
        {
            if (!_isdisposed)
            {
                if (disposing)
                {
                    // Stops a running calculation and unhooks the file events so the AudioFile
                    // does not keep this parameter alive.
                    if (IsBusy)
                        Cancel();

                    if (_af != null)
                    {
                        _af.Change -= OnAudioFileChange;
                        _af.Exit -= OnAudioFileExit;
                    }

                }
            }
            // Set outside the check, so repeated Dispose calls are harmless no-ops.
            _isdisposed = true;
        }

        // This code added to allow proper disposal.
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion --- DISPOSE ---

        #endregion  --- PROTECTED METHODS
        private void OnCalculationProgress(int progress)
        {
            // if progress event handler is null, no one is going to handle it anyways, so don't bother sending it
            if (CalculationProgressEvent != null)
                CalculationProgressEvent(this, new ProgressChangedEventArgs(progress, null));
        }
    }
	#endregion Class Parameter
}
