using System;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics;
using PrideRia.Domain.Parameters;
using PrideRia.Domain.Filter;

using IxvoRix;
using PrideRia.App.Project;
using PrideRia.Services;

namespace PrideRia.Domain
{
    /// <summary>
    /// clsParams encapsulates all basic information on a wave file and provides access to all analysis parameters
    /// </summary>
    public class clsParams
    {
        #region private members
        private object _lock = new object();

        /// <summary>
        /// Arrays are sized PAR_RESERVED + 1 so every ParamType up to and including PAR_RESERVED
        /// can be used as an index; the middle dimension is the channel (0 or 1) and the last
        /// covers the filter bands.
        /// </summary>
        private bool[] _paramValid = new bool[(int)ParamType.PAR_RESERVED + 1];
        private string _internalName;
        private Color[] _iDChannelColors;
        private bool _standardsSameAsRT;
        private bool _validFile;
        private bool _newRecording;
        private int _sampleCount;
        private string _fileName = string.Empty;
        private clsWave _currentWave = null;
        private AudioFile _afInfo = null;
        private clsReference _reference;
        private bool _visible;
        private float[, , ] _values = new float[(int)ParamType.PAR_RESERVED + 1, 2, 49];
        private bool[, , ] _valid = new bool[(int)ParamType.PAR_RESERVED + 1, 2, 49];
        private bool[, , ] _valueAvailable = new bool[(int)ParamType.PAR_RESERVED + 1, 2, 49];

        private System.Collections.Generic.List<ParamType> _listOfStandardRTParams = new System.Collections.Generic.List<ParamType>
        {
            ParamType.PAR_MTI,      ParamType.PAR_STIUSER,
            ParamType.PAR_STIFEMALE,ParamType.PAR_STIFEMALE_ALC,
            ParamType.PAR_STIMALE,  ParamType.PAR_STIMALE_ALC,
            ParamType.PAR_STIPA,    ParamType.PAR_STIPA_ALC,
            ParamType.PAR_STITEL,   ParamType.PAR_STITEL_ALC,
            ParamType.PAR_RASTI,    ParamType.PAR_RASTI_ALC,
            ParamType.PAR_NOISE,    ParamType.PAR_SPEECH,
            ParamType.PAR_SSNR
        };

        private System.Collections.Generic.List<ParamType> _listOfOctaveBandParams = new System.Collections.Generic.List<ParamType>
        {
            ParamType.PAR_EDT,      ParamType.PAR_T10,
            ParamType.PAR_T20,      ParamType.PAR_T30,
            ParamType.PAR_TX,       ParamType.PAR_TXY,
            ParamType.PAR_RT,       ParamType.PAR_EDT_CC,
            ParamType.PAR_T10_CC,   ParamType.PAR_T20_CC,
            ParamType.PAR_T30_CC,   ParamType.PAR_TX_CC,
            ParamType.PAR_TXY_CC,   ParamType.PAR_RT_CC,
            ParamType.PAR_INR,      ParamType.PAR_PNR,
            ParamType.PAR_SNR,
            ParamType.PAR_IRLENGTH, ParamType.PAR_IRNTAIL,
            ParamType.PAR_SNRIR
        };
        #endregion
        #region public methods
        public clsParams()
        {
            ResetParams();
            _reference = new clsReference(null);
            this.Visible = false;

            _iDChannelColors = new Color[2];
            _iDChannelColors[0] = Color.Black;
            _iDChannelColors[1] = Color.Black;
        }
        public clsParams(string fileName) : this()
        {
            this.FileName = fileName;
        }
        public clsParams(clsWave wave) : this()
        {
            this.FileName = wave.AudioFile.FileName;
        }

        private void ResetParams()
        {
            _fileName = string.Empty;
            SetValidFile(false);

            _standardsSameAsRT = false;

            DetachWaveEvents();
            _currentWave = null;

            if (this._afInfo != null)
            {
                this._afInfo.Dispose();
                this._afInfo = null;
            }

            ResetValues();
        }

        /// <summary>
        /// Reset all values and make all params invalid
        /// </summary>
        private void ResetValues()
        {
            ParamType param;
            short channel;
            FilterId fIndex;

            // PAR_RESERVED itself is excluded here, while LoadFromWave copies _paramValid up to
            // and including it.
            for (param = ParamType.PAR_EDT; param < ParamType.PAR_RESERVED; param++)
            {
                for (channel = 0; channel < 2; channel++)
                {
                    for (fIndex = 0; 
                         fIndex < FilterId.FILTER_RESERVED;
                         fIndex ++)
                    {
                        _values[(short)param, channel, (int)fIndex] = 0;
                        _valid[(short)param, channel, (int)fIndex] = false;
                        _valueAvailable[(short)param, channel, (int)fIndex] = false;
                    }
                }
            }
        }

        /// <summary>
        /// Reset all values and make all params invalid
        /// </summary>
        public void ResetFlags()
        {
            ResetValues();
        }

        public string FileName
        {
            get { return _fileName; }
            set 
            {
                try
                {
                    if (_fileName != string.Empty)
                    {
                        // Setting a new name on an already named object first discards the old
                        // wave, audio info and all cached values.
                        ResetParams();
                    }
                    _fileName = value;
                    // Attach must run before LoadFromWave because LoadFromWave reads _currentWave,
                    // which is null until a wave is found or created.
                    this.Attach();       //  The wave seems to be an essential part of the parameters.
                    LoadFromWave();      // Update from wave to the parameters
                    this.Detach();
                }
                catch (Exception exc)
                {
                    ExceptionHandler.HandleException(exc);
                }
            }
        }

        public clsReference Reference
        {
            get { return _reference; }
            set { _reference = value; }
        }
        public bool ValidFile
        {
            get { return _validFile; }
        }

        private void SetValidFile(bool valid)
        {
            _validFile = valid;
        }

        public bool NewRecording
        {
            get { return _newRecording; }
        }
        private void SetNewRecording(bool newRecording)
        {
            _newRecording = newRecording;
        }
        public int SampleCount
        {
            get { return _sampleCount; }
        }

        private void SetSampleCount(int _count)
        {
            _sampleCount = _count;
        }
        /// <summary>
        /// If true the parameters will be displayed in the list of parameters
        /// </summary>
        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; }
        }
        /// <summary>Get the AudioFile Structure.</summary>
        public AudioFile AfInfo
        {
            get { return _afInfo; }
        }
        /// <summary>The time windows of the file per channel (rise, flat part, fall, position), in ms as stored.</summary>
        public float[] WndRiseMs { get { return new[] { _afInfo.get_WndRise(0), _afInfo.get_WndRise(1) }; } }
        public float[] WndFlatMs { get { return new[] { _afInfo.get_WndFlat(0), _afInfo.get_WndFlat(1) }; } }
        public float[] WndFallMs { get { return new[] { _afInfo.get_WndFall(0), _afInfo.get_WndFall(1) }; } }
        public float[] WndPosMs { get { return new[] { _afInfo.get_WndPos(0), _afInfo.get_WndPos(1) }; } }
        /// <summary>true if the parameter has ever been calculated</summary>
        public bool ParamValid(ParamType param)
        {
            return _paramValid[(short)param];
        }

        /// <summary>
        /// Return the calculated reference paramter value of a specific parameter/channel.
        /// </summary>
        /// <param name="param">The parameter identifier.</param>
        /// <param name="channel">The channel.</param>
        /// <param name="filterIndex">The filter identifier.</param>
        /// <returns>The value</returns>
        public float Value(ParamType param, short channel, FilterId filterIndex)
        {
            // The result is the own value minus the reference value, e.g. 1.8 with a reference of
            // 1.5 gives 0.3; it is only meaningful when Valid also reports the reference as valid.
            return ValueNoRef(param, channel, filterIndex) - _reference.Value(param, channel, filterIndex);
        }

        /// <summary>
        /// Return the calculated parameter value of a specific parameter/channel.
        /// No reference calculation.
        /// </summary>
        /// <param name="param">The parameter identifier.</param>
        /// <param name="channel">The channel.</param>
        /// <param name="filterIndex">The filter identifier.</param>
        /// <returns>The value</returns>
        public float ValueNoRef(ParamType param, short channel, FilterId filterIndex)
        {
            // Reading a value that is not yet available triggers a synchronous calculation of its
            // whole group for this band.
            if(!_valueAvailable[(short)param, channel, (int)filterIndex]) 
                CalcParameters(param, filterIndex);

            return _values[(short)param, channel, (int)filterIndex];
        }

        /// <summary>
        /// Returns calculation validity of the corresponding parameter
        /// </summary>
        /// <param name="param">The parameter identifier.</param>
        /// <param name="channel">The channel.</param>
        /// <param name="filterIndex">The filter identifier.</param>
        /// <returns>if true</returns>
        public bool Valid(ParamType param, short channel, FilterId filterIndex)
        {
            return (ValidNoRef(param, channel, filterIndex) == true) && (_reference.Valid(param, channel, filterIndex) == true);
        }

        public bool ValidNoRef(ParamType param, short channel, FilterId filterIndex)
        {
            // Calculation is only attempted for an existing channel and a filter the sample rate
            // supports; otherwise the stored flag, false after a reset, is returned unchanged.
            if (channel < AfInfo.Channels
                && FilterSupport.IsValidFilter(filterIndex, AfInfo.SampleRate)
                && _valueAvailable[(short)param, channel, (int)filterIndex] == false)
            {
                CalcParameters(param, filterIndex);
            }
            return _valid[(short)param, channel, (int)filterIndex];
        }


        /// <summary>
        /// Synchronize parameter object from wave object
        /// </summary>
        internal void LoadFromWave()
        {
            SetValidFile(_currentWave.Valid);
            SetNewRecording(_currentWave.NewRecording);
            SetSampleCount(_currentWave.AudioFile.SampleCount);
            // A separate AudioFile copy is kept so AfInfo stays usable after the wave is detached
            // or closed.
            _afInfo = new AudioFile(_currentWave.AudioFile);

            if (_afInfo != null)
            {
                // update access time for filter database cache

                Guid guid = _afInfo.GUID;
                // Touching only known GUIDs refreshes the access time in the filter database cache
                // without adding new entries.
                if (Domain.Parameters.ParamDB.Instance.IsKnown(guid))
                {
                    Domain.Parameters.ParamDB.Instance.Touch(guid);  // Update access timestamp
                }
            }

            for (ParamType i = ParamType.PAR_EDT; i <= ParamType.PAR_RESERVED; i++)
            {
                _paramValid[(short)i] = _currentWave.ParamValid(i);
            }
            // The source to receiver distance is computed right away at the 1000 Hz octave band,
            // while the wave is still attached.
            CalcParameters(ParamType.PAR_SRDIST, FilterId.OCT_1000);
        }

        /// <summary>
        /// Ensure that the associated object of type clsWave exists
        /// Ensure that the name of the associated object of type clsWave properly refers to the file specified by 'this.fileName'
        /// </summary>
        public void Show()
        {
            if (FindWave() == false)
            {
                // A new wave is only created when no loaded wave already refers to this file name.
                _currentWave = Waves.Instance().NewWave();       //  sets _current to a new instance of clsWave
                _internalName = _currentWave.Key;
                _currentWave.LoadFile(FileName, string.Empty);  //  sets _current.fileName=filename

                AttachWaveEvents();
            }
            else if (_currentWave == null)
            {
                _currentWave = Waves.Instance()[_internalName];
                AttachWaveEvents();
            }
            _currentWave.Show(false); // false: hide settings menu
        }

        /// <summary>
        /// Ensure that a wave is assigned (attach) and 
        /// Synchronize local parameters from wave
        /// </summary>
        /// <param name="ptype">Parameter type e.g PAR_EDT</param>
        /// <param name="band">FilterIndex</param>
        public void CalcParameters(ParamType ptype, FilterId band)
        {
            try
            {
                // Only channel 0 is checked as a cache marker; a parameter counts as computed for
                // a band when channel 0 has a value, so a second channel is never computed on its
                // own.
                if ( _valueAvailable[(short)ptype, 0, (int) band] == false )
                {
                    // Checking ContainsKey first matters because indexing Waves.Instance() with an
                    // unknown key adds an empty entry, so a missing wave silently leaves all
                    // values unavailable instead of creating one.
                    if (Waves.Instance().ContainsKey(_internalName) == false)
                        return; // Otherwise Waves.Instance()[_internalName]; creates a new empty element in the Waves dictionary list

                    clsWave currentWave = Waves.Instance()[_internalName];
                    currentWave.Attach();
                    System.Collections.Generic.List<ParamType> paramList = GetParamList(ptype);

                    // One request fills the whole group from GetParamList, so asking for EDT also
                    // stores T10, T20, RT and the rest for the same band and all channels in a
                    // single pass.
                    foreach (ParamType pType in paramList) // enumerate all parameters such as EDT1, EDT2, ... 
                    {
                        Parameter param = ParameterFactory.Instance().Create(pType, currentWave.AudioFile);
                        for (short channel = 0; channel < AfInfo.Channels; channel++)
                        {
                            _values[(short)pType, channel, (int)band] = (float)param.GetValue(channel, band);

                            _valid[(short)pType, channel, (int)band] = param.IsValueValid(channel, band);
                            _valueAvailable[(short)pType, channel, (int)band] = param.IsValueAvailable(channel, band);
                        }
                    }

                    currentWave.Detach();
                }
            }
            catch (Exception exc)
            {
                ExceptionHandler.HandleException(exc);
            }
        }

        /// <summary>
        /// Asynchronously calculates acoustic parameters for a given parameter type and frequency band.
        /// </summary>
        /// <param name="ptype">The type of parameter to calculate</param>
        /// <param name="band">The frequency band for the calculation</param>
        /// <param name="ct">Cancellation token to enable operation cancellation</param>
        /// <param name="progress">Progress reporting interface</param>
        /// <returns>Task representing the asynchronous operation</returns>
        public async Task CalcParametersAsync(ParamType ptype, FilterId band, CancellationToken ct, IProgress<int> progress)
        {
            try
            {
                if (_valueAvailable[(short)ptype, 0, (int)band] == false)
                {
                    if (Waves.Instance().ContainsKey(_internalName) == false)
                        return;

                    clsWave currentWave = Waves.Instance()[_internalName];

                    var paramList = GetParamList(ptype);
                    var factory = ParameterFactory.Instance();

                    foreach (var pType in paramList)
                    {
                        var param = factory.Create(pType, currentWave.AudioFile);
                        // The value is only computed when channel 0 is not yet available for this
                        // band; otherwise the stored result is copied directly.
                        if (!param.IsValueAvailable(0, band))
                        {
                            try
                            {
                                // Cancellation is swallowed here so the loop continues; the copy
                                // below then stores whatever the parameter reports, and since its
                                // availability flag is copied too, a cancelled band can be
                                // requested again later.
                                await param.CalculateAsync(band, ct, progress);
                            }
                            catch (OperationCanceledException) { }
                        }

                        for (short channel = 0; channel < AfInfo.Channels; channel++)
                        {
                            _values[(short)pType, channel, (int)band] = (float)param.GetValue(channel, band);
                            _valid[(short)pType, channel, (int)band] = param.IsValueValid(channel, band);
                            _valueAvailable[(short)pType, channel, (int)band] = param.IsValueAvailable(channel, band);
                        }

                        param = null;
                    }

                    // Unlike CalcParameters this path never attaches the wave, so the wave's
                    // attach count is left unchanged.
                    currentWave = null; // do not call Detach() since no Attach() was made
                }
            }
            catch (Exception exc)
            {
                ExceptionHandler.HandleException(exc);
            }
        }


        private System.Collections.Generic.List<ParamType> GetParamList(ParamType a)
        {
            ParameterFactory pf = ParameterFactory.Instance();
            System.Collections.Generic.List<ParamType> paramList = new System.Collections.Generic.List<ParamType>();

            // Grouping means a request for any member returns the complete list, e.g. PAR_T20
            // yields all twenty octave band parameters and PAR_STIPA yields all fifteen speech
            // parameters; a type in neither list is computed alone.
            if (_listOfOctaveBandParams.Contains(a)) // some parameters (e.g EDT) need to be handled together as one parameter
            {
                paramList.AddRange(_listOfOctaveBandParams);
            }
            else if (_listOfStandardRTParams.Contains(a))
            {
                paramList.AddRange(_listOfStandardRTParams);
            }
            else
            {
                paramList.Add(a);
            }
            return paramList;
        }

        #endregion
        #region private methods
        private void DisplayNewRecordingChanged(object sender, EventArgs e)
        {
            // A new recording invalidates every cached value before the wave data is read again.
            ResetValues();
            LoadFromWave();
        }

        private void WaveAnalysisChanged(object sender, EventArgs e)
        {
            // When the wave exits, the reference to it is dropped so it is never closed twice or
            // used after exit.
            DetachWaveEvents();
            _currentWave = null;
            _standardsSameAsRT = false;
        }

        /// <summary>
        /// Attach this object to a suitable wave object in a multiuse environment.
        /// </summary>
        /// <returns>true iff a valid wave object is available</returns>
        public bool Attach()
        {
            DetachWaveEvents();
            _currentWave = null;
            // Lookup and creation run under the lock so two calls on this object cannot both
            // create a wave for the same file.
            lock (_lock)
            {
                if (FindWave())
                {
                    _currentWave = Waves.Instance()[_internalName];
                    _currentWave.Attach();
                }
                else
                {
                    _currentWave = Waves.Instance().NewWave();
                    _internalName = _currentWave.Key;
                    _currentWave.LoadFile(FileName, string.Empty);
                    // A wave created here is marked as owned, so Detach closes it; a wave that was
                    // found already is only detached.
                    _standardsSameAsRT = _currentWave.Valid;
                }
                Trace.TraceInformation("clsParams.Attach(): " + _currentWave.AudioFile.FileName);
            }

            AttachWaveEvents();
            return _currentWave.Valid;
        }


        /// <summary>
        /// Disconnect this object from the associated wave object and destroy the wave object if possible.
        /// </summary>
        public void Detach()
        {
            try
            {
                lock (_lock)
                {
                    if (_currentWave != null)
                    {
                        Trace.TraceInformation("clsParams.Detach(): " + _currentWave.AudioFile.FileName);
                        // An owned wave is closed and forgotten, and its events are unsubscribed
                        // first so no handler fires during Close.
                        if (_standardsSameAsRT)
                        {
                            DetachWaveEvents();
                            _currentWave.Close();
                            _currentWave = null;
                            _standardsSameAsRT = false;
                        }
                        else if (_currentWave != null)
                        {
                            _currentWave.Detach();
                        }
                    }
                    if (_afInfo == null)
                    {
                        Trace.TraceInformation("clsParams.Detach(): AudioFile Structure not yet known.");
                    }
                    else
                    {
                        Trace.TraceInformation("clsParams.Detach(): " + _afInfo.FileName);
                    }
                }
            }
            catch (Exception exc)
            {
                ExceptionHandler.HandleException(exc);
            }
        }

        /// <summary>
        /// Find the wave object for this parameters object
        /// </summary>
        /// <returns>true iff only one corresponding wave was found</returns>
        private bool FindWave()
        {
            bool retVal = false;
            try
            {
                _internalName = Waves.Instance().FindFile(FileName);
                // FindFile signals a missing file with an empty string; _internalName keeps that
                // empty value, so a later CalcParameters finds no matching key and returns.
                if (_internalName != string.Empty)
                {
                    retVal = true;
                }
            }
            catch (Exception exc)
            {
                ExceptionHandler.HandleException(exc);
            }
            return retVal;
        }

        /// <summary>
        /// Find a wave object for a file name
        /// </summary>
        /// <returns>true iff only one corresponding wave was found</returns>
        private bool FindWave(string s)
        {
            return (!string.IsNullOrEmpty(Waves.Instance().FindFile(s)));
        }

        /// <summary>
        /// Attach WaveChange and WaveExit events
        /// </summary>
        private void AttachWaveEvents()
        {
            // Both methods are no-ops while no wave is assigned, which lets ResetParams and Attach
            // call DetachWaveEvents unconditionally.
            if (_currentWave != null)
            {
                _currentWave.WaveChange += new EventHandler(DisplayNewRecordingChanged);
                _currentWave.WaveExit += new EventHandler(WaveAnalysisChanged);
            }
        }
        /// <summary>
        /// Detach WaveChange and WaveExit events
        /// </summary>
        private void DetachWaveEvents()
        {
            if (_currentWave != null)
            {
                // Removing a new delegate instance works because delegate equality compares target
                // and method, so the same handlers subscribed earlier are removed.
                _currentWave.WaveChange -= new EventHandler(DisplayNewRecordingChanged);
                _currentWave.WaveExit -= new EventHandler(WaveAnalysisChanged);
            }
        }

        #endregion

    }
}
