/*
 * Holds a named, two-colored group of wave files (clsParams objects) that belongs to a project,
 * and computes acoustic parameters and per-band statistics across those files. Files enter through
 * Add or Load, which recompute the band range each bandwidth type spans and mark earlier results
 * stale. Init must run before settings are read, because it supplies the project and the ID. A
 * calculation runs either on the caller's thread through CalcSync or on a BackgroundWorker through
 * StartCalcWorker; both paths go through calcParameter, which fills per-wave values or a group
 * parameter, then the statistics arrays, and report progress through setProgress. Flags indexed by
 * parameter and bandwidth type let repeated calls skip finished work until Add, Remove,
 * SetReference or a reset clears them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PrideRia.Domain;
using IxvoRix;
using PrideRia.Domain.Filter;
using PrideRia.Domain.Parameters;
using PrideRia.Services;

namespace PrideRia.App.Project {
  /// <summary>
  /// Enumerating a group yields its clsParams objects in list order. Dispose releases the
  /// BackgroundWorker left by the last StartCalcWorker call.
  /// </summary>
  public class clsGroup : System.Collections.IEnumerable, IDisposable {
    #region Public Events
    /// <summary>
    /// Each event starts with an empty delegate, so raising it with no subscribers does not throw.
    /// Progress is raised by worker_ProgressChanged on both the synchronous and the worker path.
    /// </summary>
    public event EventHandler<ProgressChangedEventArgs> Progress = delegate {};
    /// <summary>
    /// Completed is raised only while a worker exists; see worker_RunWorkerCompleted.
    /// </summary>
    public event EventHandler<RunWorkerCompletedEventArgs> Completed = delegate {};
    #endregion
    #region Protected Fields
    /// <summary>
    /// List order is the display and save order; MoveWaveUp and MoveWaveDown change it, and Save
    /// numbers the files in this order.
    /// </summary>
    protected List<clsParams> _waves = new List<clsParams>();
    /// <summary>
    /// Caches one parameter object per group parameter type, created by ParameterFactory on first
    /// calculation and reused afterwards.
    /// </summary>
    protected Dictionary<ParamType, Parameter> _groupParams = new Dictionary<ParamType,Parameter>();
    #endregion
    #region Private Fields
    private string _name;
    private clsProject _project;
    private bool _visible = false;
    private bool _disposed = false;
    private BackgroundWorker _worker;
    private short _calcProgress = 0;
    private bool _calcCanceled = false;
    private short _id;
    private bool _expanded = false;
    private Image _img;
    private bool _isReference;
    /// <summary>
    /// Index 0 holds the color of channel 0 and index 1 the color of channel 1. _defColor supplies
    /// the fallback when settings or the data store have no stored color.
    /// </summary>
    private Color[] _defColor = new Color[2];
    private Color[] _colors = new Color[2]; 	
    // Statistical aggregates:
    private FilterId[] _frstBand = new FilterId[Enum.GetValues(typeof(BandWidthType)).Length];
    /// <summary>
    /// These two arrays are indexed by BandWidthType and hold the first and last FilterId that the
    /// statistics and group-parameter loops cover for that bandwidth.
    /// </summary>
    private FilterId[] _lstBand = new FilterId[Enum.GetValues(typeof(BandWidthType)).Length];
    /// <summary>
    /// Every statistics array is laid out as [parameter, channel 0 or 1, FilterId band index
    /// 0..NrOfBands].
    /// </summary>
    private int[,,] _valueCount = new int[Enum.GetValues(typeof(ParamType)).Length, 2, (int)FilterId.NrOfBands + 1];
    private double[,,] _avg = new double[Enum.GetValues(typeof(ParamType)).Length, 2, (int)FilterId.NrOfBands + 1]; //Average
    private double[,,] _std = new double[Enum.GetValues(typeof(ParamType)).Length, 2, (int)FilterId.NrOfBands + 1]; //Standard deviation
    /// <summary>
    /// Clear and CalcStatistics start _max at float.MinValue and _min at float.MaxValue, so the
    /// first valid value always replaces both.
    /// </summary>
    private double[,,] _max = new double[Enum.GetValues(typeof(ParamType)).Length, 2, (int)FilterId.NrOfBands + 1]; 
    private double[,,] _min = new double[Enum.GetValues(typeof(ParamType)).Length, 2, (int)FilterId.NrOfBands + 1]; 		
    /// <summary>
    /// Each flag pair is indexed by [parameter, bandwidth type]. A pair counts as finished only
    /// when both the values flag and the statistics flag are true (see Done).
    /// </summary>
    private bool[,] _calculatedValues = new bool[Enum.GetValues(typeof(ParamType)).Length, Enum.GetValues(typeof(BandWidthType)).Length];
    private bool[,] _calculatedStatistics = new bool[Enum.GetValues(typeof(ParamType)).Length, Enum.GetValues(typeof(BandWidthType)).Length];
    #endregion
    #region Constructor
    /// <summary>
    /// The caller must pass at least two colors, since both entries are read without a length
    /// check.
    /// </summary>
    public clsGroup(Color[] defColor) {
      _defColor[0] = defColor[0];
      _defColor[1] = defColor[1];
    }
    #endregion
    #region Public Properties
    #region ID
    public short ID {
      get { return _id; }
    }
    private void setID(short val) {
      _id = val;
    }
    #endregion
    #region IsExpanded
    public bool IsExpanded {
      get { return _expanded; }
      set { _expanded = value; }
    }
    #endregion
    #region ColorImage
    public Image ColorImage {
      get { return _img; }
    }
    private void setColorImage(Image img) {
      _img = img;
    }
    #endregion
    #region Name
    /// <summary>
    /// The project is marked changed only when the name really differs, so setting the same name
    /// leaves the project clean.
    /// </summary>
    public string Name {
      get { return _name; }
      set {
        if (_name != value) {
          _name = value;
          if (_project != null) {
            _project.Changed = true;
          }
        }
      }
    }    
    #endregion
    #region VisibleFiles
    /// <summary>
    /// Wie viele Dateien in der Gruppe sind sichtbar?
    /// </summary>
    public short VisibleFiles {
      // Counts the waves whose own Visible flag is true. This does not depend on the group's
      // Visible property.
      get {
        short val = 0;
        foreach (clsParams curWave in _waves) {
          if (curWave.Visible == true) { val++; }
        }
        return val;
      }
    }
    #endregion
    #region Visible
    /// <summary>
    /// Gibt zurück ob die Gruppe sichtbar ist.
    /// </summary>
    public bool Visible {
      get { return _visible; }
      set {
        if (_visible != value) {
          _visible = value;
          if (_project != null) {
            _project.Changed = true;
          }
        }
      }
    }
    #endregion
    #region FileCount
    /// <summary>
    /// Gibt die Anzahl der Dateien in der Gruppe zurück.
    /// </summary>
    public int FileCount {
      get {
        return _waves.Count;
      }
    }
    #endregion
    #region MaxChannel
    /// <summary>
    /// Returns the maximum number of channels of any wave in the group.
    /// </summary>    
    public short MaxChannels() {
      // The result is 1 or 2, and an empty group yields 1.
      short ch = 1;
      foreach (clsParams curwave in _waves) {
        if (curwave.AfInfo.Channels == 2) {
          ch = 2; // Gruppe hat nur Mono und/oder Stereo-Wellen
          break;
        }
      }
      return ch;
    }
    public short MaxChannels(ParamType param) {
      short ch = 1;
      // Stereo waves raise the count to 2 only if the parameter is not dual-channel and, for
      // impulse-response or noise parameters, only if the measurement is not synchronous. A
      // dual-channel parameter therefore always yields 1.
      bool irNoise = ParamSupport.IsIrNoiseParameter(param);
      bool dualCh = ParamSupport.IsDualChannelParameter(param);
      foreach (clsParams curWave in _waves) {
        if (curWave.AfInfo.Channels == 2) {
          // stereo impulse responses do not count for impulse response/noise parameters
          if (!irNoise || curWave.AfInfo.MeasType != AudioFile.MeasurementType.Synchronous) {
            if (!dualCh) {
              ch = 2;
              break;
            }
          }
        }
      }
      return ch;
    }
    #endregion
    #region MaxSampleRate
    /// <summary>
    /// Returns the maximum sample rate of any wave in the group.
    /// </summary>    
    public int MaxSampleRate() {
      // The result never falls below 22050, which is also what an empty group returns.
      int sr = 22050;
      foreach (clsParams curWave in _waves) {
        sr = Math.Max(sr, curWave.AfInfo.SampleRate);
      }
      return sr;
    }
    #endregion
    #region Busy
    public bool Busy {
      get {
        bool busy = false;
        // There is no worker on the synchronous path or before the first StartCalcWorker call, so
        // Busy is false in those cases.
        if (_worker != null) {
          busy = _worker.IsBusy;
        }
        return busy;
      }
    }
    #endregion
    #region CalcProgress
    /// <summary>
    /// Holds the last percentage passed through worker_ProgressChanged. It is not reset when a new
    /// calculation starts.
    /// </summary>
    public short CalcProgress {
      get { return _calcProgress; }
    }
    #endregion
    #region IsReference
    public bool IsReference {
      get { return _isReference; } 
      set { _isReference = value; }
    }
    #endregion
    #endregion
    #region Constructor/Destructor
    /// <summary>
    /// Builds a group holding the same waves with freshly widened band ranges. Init is not called,
    /// so the result has no project, ID 0, no name and empty colors until the caller sets them.
    /// </summary>
    internal clsGroup Duplicate() {
      clsGroup result = new clsGroup(_defColor);
      // Empties the new group's wave list and resets all statistics and flags before the waves are
      // added.
      result.Clear();
      foreach (clsParams curWave in _waves) {
        result._waves.Add(curWave);
      }
      // Recomputes the band ranges for the copied waves, which replaces the narrower starting
      // ranges that Clear set.
      result.initChannelsBands();
      return result;
    }
    /// <summary>
    /// Diese Methode baut die Gruppe auf (Vergiss nie!).
    /// </summary>
    public void Init(clsProject project, short id) {
      // Project and ID must be set before init(), because init builds its settings path from the
      // ID.
      _project = project;
      setID(id);
      init();
      // Clear runs after init, so a freshly initialised group always starts without waves, while
      // the name and colors read from settings are kept.
      Clear();
      setColorImage(colorImage());
    }
    /// <summary>
    /// Assigns the reference to each wave and marks only the statistics stale. The per-wave values
    /// stay marked computed, so the next calculation only reruns CalcStatistics, which reads Value
    /// or ValueNoRef per wave.
    /// </summary>
    public void SetReference(clsReference reference) {
      foreach (clsParams curWave in _waves) {
        curWave.Reference = reference;
      }
      ClearStatisticsCalculated();
    }    
    /// <summary>
    /// Clears the per-wave flags and both group flag arrays, forcing a full recalculation next
    /// time.
    /// </summary>
    internal void ResetAllFlags() {
      ResetWaveFlags();
      ClearValuesCalculated();
      ClearStatisticsCalculated();
    }
    internal void ResetWaveFlags() {
      foreach (clsParams curWave in _waves) {
        curWave.ResetFlags();
      }
    }
    internal void ClearValuesCalculated() {
      // The loop walks ParamType from PAR_EDT to PAR_SD by incrementing, which relies on those
      // enum values being contiguous. The same range bounds every statistics accessor.
      for (ParamType param = ParamType.PAR_EDT; param <= ParamType.PAR_SD; param++) {
        foreach (BandWidthType band in  Enum.GetValues(typeof(BandWidthType))) {
          _calculatedValues[(short) param,(short)band] = false;
        }
      }
    }
    internal void ClearStatisticsCalculated() {
      for (ParamType param = ParamType.PAR_EDT; param <= ParamType.PAR_SD; param++) {
        foreach (BandWidthType band in Enum.GetValues(typeof(BandWidthType))) {
          _calculatedStatistics[(short)param,(short)band] = false;
        }
      }
    }
    /// <summary>
    /// Resets all group parameters.
    /// </summary>
    public void Clear() {      
      // Errors are passed to ExceptionHandler and not rethrown, so a failure can leave the arrays
      // only partly reset.
      try {
        _waves.Clear();
        // These starting ranges differ from initChannelsBands, which is what Add, Remove and
        // Duplicate use. There each range begins at YO_1000 or TO_1250 and widens with the waves
        // in the group.
        _lstBand[(short)BandWidthType.Allpass] = FilterId.YO_Allp_Impi;
        _frstBand[(short)BandWidthType.Allpass] = FilterId.YO_Allp_Impi;
        _lstBand[(short)BandWidthType.FullOctave] = FilterId.YO_63;
        _frstBand[(short)BandWidthType.FullOctave] = FilterId.YO_1000;
        _lstBand[(short)BandWidthType.ThirdOctave] = FilterId.TO_800;
        _frstBand[(short)BandWidthType.ThirdOctave] = FilterId.TO_1250;
        for (ParamType paramType = ParamType.PAR_EDT; paramType <= ParamType.PAR_SD; paramType++) {
          for (short curChannel = 0 ; curChannel <= 1 ; curChannel++) {
            for (FilterId curBand = 0; curBand <= FilterId.NrOfBands; curBand++) {
              _valueCount[(short)paramType, curChannel, (int)curBand] = 0;
              _avg[(short)paramType, curChannel, (int)curBand] = 0;
              _std[(short)paramType, curChannel, (int)curBand] = 0;
              // These are the same sentinels CalcStatistics uses, so Minimum and Maximum return
              // float.MaxValue and float.MinValue for a band that has no calculated data.
              _max[(short)paramType, curChannel, (int)curBand] = float.MinValue;
              _min[(short)paramType, curChannel, (int)curBand] = float.MaxValue;
            }
          }
          foreach (PrideRia.Domain.Filter.BandWidthType curBand in Enum.GetValues(typeof(PrideRia.Domain.Filter.BandWidthType))) {
            _calculatedValues[(short)paramType, (short)curBand] = false;
            _calculatedStatistics[(short)paramType, (short)curBand] = false;
          }
        }
      }
      catch (Exception ex) {
        ExceptionHandler.HandleException(ex);
      }
    }
    #endregion
    #region Public Methods
    #region ToString
    public override string ToString() {
      return Name;
    }
    #endregion
    #region GetColor/SetColor
    /// <summary>
    /// A channel other than 0 or 1 yields Color.Black.
    /// </summary>
    public Color GetColor(short channel) {
      if (channel == 0 || channel == 1) {
        return _colors[channel];
      }
      else {
        return Color.Black;
      }
    }
    public void SetColor(short channel, Color value) {
      if (channel == 0 || channel == 1) {
        if (_colors[channel] != value) {
          _colors[channel] = value;
          if (_project != null) {
            _project.Changed = true;
          }
        }
      }
      // The icon is redrawn on every call, including calls with an out-of-range channel or an
      // unchanged color.
      setColorImage(colorImage());
    }
    #endregion
    #region ValueCount
    /// <summary>
    /// Returns 0 when the parameter lies outside PAR_EDT..PAR_SD or the channel is not 0 or 1. The
    /// stored int count is narrowed to short.
    /// </summary>
    public short ValueCount(ParamType param, short channel, FilterId band) {
      short val = 0;
      if ((short)param >= (short)ParamType.PAR_EDT && (short)param <= (short)ParamType.PAR_SD) {
        if (channel == 0 || channel == 1) {
          val = (short)_valueCount[(short)param, channel, (int)band];
        }
      }
      return val;
    }
    #endregion
    #region Minimum
    /// <summary>
    /// Gibt das Minimum des akt. Parameters zurück.
    /// </summary>
    public double Minimum(ParamType param, short channel, FilterId band) {
      // Returns 0 for an out-of-range parameter or channel.
      double val = 0;
      if ((short)param >= (short)ParamType.PAR_EDT && (short)param <= (short)ParamType.PAR_SD) {
        if (channel == 0 || channel == 1) {
          val = _min[(short)param, channel, (int)band];
        }
      }
      return val;
    }
    #endregion
    #region Maximum
    /// <summary>
    /// Gibt das Maximum des akt. Parameters zurück.
    /// </summary>
    public double Maximum(ParamType param, short channel, FilterId band) {
      double val = 0;
      if ((short)param >= (short)ParamType.PAR_EDT && (short)param <= (short)ParamType.PAR_SD) {
        if (channel == 0 || channel == 1) {
          val = _max[(short)param, channel, (int)band];
        }
      }
      return val;
    }
    #endregion
    #region Average
    /// <summary>
    /// Gibt das arithmetische Mittel des akt. Parameters zurück.
    /// </summary>
    public double Average(ParamType param, short channel, FilterId band) {
      double val = 0;
      if ((short)param >= (short)ParamType.PAR_EDT && (short)param <= (short)ParamType.PAR_SD) {
        if (channel == 0 || channel == 1) {
          val = _avg[(short)param, channel, (int)band];
        }
      }
      return val;
    }
    #endregion
    #region Deviation
    /// <summary>
    /// Gibt die Standardabweichung des akt. Parameters zurück.
    /// </summary>
    public double Deviation(ParamType param, short channel, FilterId band) {
      double val = 0;
      if ((short)param >= (short)ParamType.PAR_EDT && (short)param <= (short)ParamType.PAR_SD) {
        if (channel == 0 || channel == 1) {
          val = _std[(short)param, channel, (int)band];
        }
      }
      return val;
    }
    #endregion
    #region Done
    /// <summary>
    /// True only when both the values and the statistics for this parameter and bandwidth are
    /// marked calculated.
    /// </summary>
    public bool Done(ParamType param, short bandWidth) {
      return _calculatedValues[(short)param, (short)bandWidth] && _calculatedStatistics[(short)param, (short)bandWidth];
    }
    #endregion
    #region ValidParam
    public bool ValidParam(ParamType param) {
      bool valid = true;
      // For a group parameter, validity comes from a new parameter object that the factory creates
      // for this group; the cached object in _groupParams is not used.
      if (ParamSupport.IsGroupParameter(param)) { // prevent some special ms waves to lead to umatched format errors with full and third octaves respectively in the group
        valid = ParameterFactory.Instance().Create(param, this).IsParamValid;
      }
      else {
        // For a per-wave parameter, a single invalid wave makes the whole group invalid. An empty
        // group is valid.
        foreach (clsParams curWave in _waves) {
          if (curWave.ParamValid(param) == false) {
            valid = false;
            break;
          }
        }
      }
      return valid;
    }
    #endregion
    #region ValidFileCount
    /// <summary>
    /// Gibt die Anzahl von Dateien zurück die auch gezeichnet werden können
    /// (bei der alle Parameter gültig sind).
    /// </summary>
    public int ValidFileCount(ParamType param) {
      // Group parameters count every file in the group; per-wave parameters count only the waves
      // for which ParamValid is true.
      int validFileCount = 0;
      if (ParamSupport.IsGroupParameter(param)) { 
        validFileCount = FileCount; 
      }
      else {
        foreach (clsParams curWave in _waves) {
          if (curWave.ParamValid(param)) { validFileCount++; }
        }
      }
      return validFileCount;
    }
    #endregion
    #region CalcSync
    /// <summary>
    /// Runs the whole calculation on the calling thread. With _worker null, setProgress calls
    /// worker_ProgressChanged directly, and calcCanceled reads only _calcCanceled, which Cancel can
    /// set from a Progress handler.
    /// </summary>
    public void CalcSync(ParamType param, BandWidthType bandWidth) {
      _calcCanceled = false;
      _worker = null;
      calcParameter(param, bandWidth);
      // worker_RunWorkerCompleted raises Completed only when _worker is set. Because _worker was
      // set to null above, the synchronous path raises no Completed event.
      worker_RunWorkerCompleted(this, new RunWorkerCompletedEventArgs(null, null, _calcCanceled));
    }
    #endregion
    #region StartCalcWorker
    /// <summary>
    /// Creates a new worker on every call and passes the parameter and the bandwidth as an object
    /// array that worker_DoWork unpacks.
    /// </summary>
    public void StartCalcWorker(ParamType param, BandWidthType bandWidth) {
      try {
        _calcCanceled = false;
        _worker = new BackgroundWorker();
        _worker.WorkerReportsProgress = true;
        _worker.WorkerSupportsCancellation = true;
        _worker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
        _worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
        _worker.DoWork += new DoWorkEventHandler(worker_DoWork);
        // In WinForms, ProgressChanged and RunWorkerCompleted are raised through the
        // synchronization context of the thread that calls RunWorkerAsync, usually the UI thread.
        _worker.RunWorkerAsync(new object[] { param, bandWidth });
      }
      catch (Exception ex) {
        ExceptionHandler.HandleException(ex);
      }
    }
    #endregion
    #region Cancel
    /// <summary>
    /// With a worker, cancellation is requested through CancellationPending, which calcCanceled
    /// polls. Without one, the flag is set directly, but CalcSync resets it at its start, so the
    /// call has an effect only during a running synchronous calculation.
    /// </summary>
    public void Cancel() {
      if (_worker != null) {
        _worker.CancelAsync();
      }
      else {
        _calcCanceled = true; 
      }
    }    
    #endregion
    #region Worker events
    /// <summary>
    /// Runs on a thread-pool thread and unpacks the array that StartCalcWorker packed, in the same
    /// order.
    /// </summary>
    private void worker_DoWork(object sender, DoWorkEventArgs e) {
      var args = (object[])e.Argument;
      var param = (ParamType)args[0];
      var band = (BandWidthType)args[1];
      calcParameter(param, band);
      // Passes any cancellation request on, so that RunWorkerCompletedEventArgs.Cancelled reports
      // it to Completed handlers.
      e.Cancel = _worker.CancellationPending;
    }
    private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e) {
      // Stores the percentage for CalcProgress before raising the event.
      _calcProgress = (short)e.ProgressPercentage;
      Progress(this, e);
    }
    void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
      // Completed is raised for worker runs only, because CalcSync clears _worker before it calls
      // this method.
      if (_worker != null) {
        Completed(this, e);
      }
    }
    #endregion
    #region CalcParameter
    /// <summary>
    /// Berechnet einen Parameter für alle Wellen in der Gruppe.
    /// </summary>
    private void calcParameter(ParamType param, BandWidthType bandWidth) {
      try {
        // With no parameter or no waves there is nothing to do, but progress is still driven to
        // 100 so listeners finish.
        if (param == ParamType.PAR_NONE || _waves.Count == 0) {
          setProgress(100); return;
        }
        // Values already marked calculated are skipped, so calling again for the same parameter
        // and bandwidth only fills the missing statistics.
        if (_calculatedValues[(int)param, (int)bandWidth] == false) { 
          if (ParamSupport.IsGroupParameter(param)) { 
            calcGroupParameter(param, bandWidth); 
          }
          else { 
            calcIndividualParameter(param, bandWidth); 
          }
        }
        // calcGroupParameter marks the statistics as calculated itself, so this branch is skipped
        // for group parameters. Otherwise CalcStatistics would overwrite the group value with
        // per-wave statistics.
        if (calcCanceled == false && _calculatedStatistics[(int)param, (int)bandWidth] == false) {
          CalcStatistics(param, bandWidth);
          _calculatedStatistics[(int)param, (int)bandWidth] = true;
        }
      }
      catch (Exception ex) {
        ExceptionHandler.HandleException(ex);
      }
    }
    private void calcIndividualParameter(ParamType param, BandWidthType bandWidth) {
      try {
        // The running band range starts at YO_63..YO_1000, or TO_800..TO_1250 for third octaves,
        // and only widens with each wave. n is derived from this range.
        FilterId startBand = FilterId.YO_63;
        FilterId endBand = FilterId.YO_1000;
        if (bandWidth == BandWidthType.ThirdOctave) {
          startBand = FilterId.TO_800;
          endBand = FilterId.TO_1250;
        }
        FilterId firstBand, lastBand, j;
        int o = 0;
        foreach (clsParams wave in _waves) {
          wave.Attach();
          // firstBand and lastBand are the bands computed for this wave: from the lowest band of
          // the bandwidth up to the highest band the wave's sample rate allows.
          firstBand = FilterSupport.GetMinBand(bandWidth);
          lastBand  = FilterSupport.GetMaxBand(wave.AfInfo.SampleRate, bandWidth);
          startBand = (int)startBand < (int)firstBand ? startBand : firstBand;
          endBand = (int)endBand > (int)lastBand ? endBand : lastBand;
          int n = (int)endBand - (int)startBand + 1;
          // For Allpass only the single YO_Allp_Impi band is computed, so the inner loop runs
          // exactly once per wave.
          if(bandWidth == BandWidthType.Allpass) {
            int Allpass = (int)FilterId.YO_Allp_Impi;
            lastBand = (FilterId)Allpass;
            firstBand = (FilterId)Allpass;
          }
          for (j = firstBand ; j <= lastBand; j++) {
            wave.CalcParameters(param, j);
            // curStep counts the bands finished across all waves. Example: with 2 waves and n = 8,
            // the fourth band of the second wave (o = 1) gives curStep = 8 + 4 = 12 and p = 12 ×
            // 100 / 16 = 75.
            var curStep = o * n + (int)j - (int)firstBand + 1;
            var p = (short)(curStep * (100.0 / (n * _waves.Count)));
            setProgress(p);
            if (calcCanceled) { 
              break;
            }
          }
          wave.Detach();
          // The flag is rewritten after each wave; only a run that finishes every wave without
          // cancellation leaves it true.
          _calculatedValues[(int)param, (int)bandWidth] = !calcCanceled;
          if (calcCanceled) {
            break; 
          }
          o++;
        }
      }
      catch (Exception ex) {
        ExceptionHandler.HandleException(ex);
      }
    }
    /// <summary>
    /// Calculates group parameters.
    /// </summary>
    private void calcGroupParameter(ParamType param, BandWidthType bandWidth) {
      try {
        // The parameter object is created once per type and kept in _groupParams for later calls.
        if (_groupParams.ContainsKey(param) == false) { _groupParams.Add(param, ParameterFactory.Instance().Create(param, this)); }
        // The handler is attached only for the duration of Calculate, so progress from this object
        // is forwarded just while this group computes it.
        _groupParams[param].CalculationProgressEvent += onGroupParameterProgress;
        _groupParams[param].Calculate(bandWidth);
        _groupParams[param].CalculationProgressEvent -= onGroupParameterProgress;
        // The group result is copied into the statistics arrays for each channel that
        // MaxChannels(param) allows and each band in the group's current range.
        for (short channel = 0 ; channel <= MaxChannels(param) - 1 ; channel++) {
          for (FilterId curFilter = _frstBand[(short) bandWidth]; curFilter <= _lstBand[(short) bandWidth] ; curFilter++) {
            if (_groupParams[param].IsParamValid) {
              // A valid group value is stored as a single sample: count 1, average equal to the
              // value, minimum and maximum equal to it, and deviation 0. An invalid result stores
              // count 0 and average 0.
              _valueCount[(int)param, channel, (int)curFilter] = 1;
              _avg[(int)param, channel, (int)curFilter] = _groupParams[param].GetValue(channel, curFilter);     
            }
            else {
              _valueCount[(int)param, channel, (int)curFilter] = 0;
              _avg[(int)param, channel, (int)curFilter] = 0;
            }
            _std[(int)param, channel, (int)curFilter] = 0;
            _max[(int)param, channel, (int)curFilter] = _avg[(int)param, channel, (int)curFilter];
            _min[(int)param, channel, (int)curFilter] = _avg[(int)param, channel, (int)curFilter];
          }
        }
        // Both flags are set here, which is why calcParameter skips CalcStatistics for group
        // parameters.
        _calculatedValues[(int)param, (short) bandWidth] = true;
        _calculatedStatistics[(int)param, (int)bandWidth] = true;
      }
      catch (Exception ex) {
        ExceptionHandler.HandleException(ex);
      }
    }
    void onGroupParameterProgress(object sender, ProgressChangedEventArgs e) {
      setProgress((short)e.ProgressPercentage);
    }
    #endregion
    #region CalcStatistics
    /// <summary>
    /// Per channel, CalcStatistics resets the band range, sums the valid per-wave values to get the
    /// average, then sums squared deviations from that average to get the sample standard
    /// deviation. Only bands in _frstBand.._lstBand for this bandwidth are touched.
    /// </summary>
    public void CalcStatistics(ParamType param, BandWidthType bandWidth) {
      try {
        FilterId firstBand = _frstBand[(short) bandWidth];
        FilterId lastBand = _lstBand[(short) bandWidth];
	      for (short channel = 0; channel <= MaxChannels(param) - 1; channel++) {
          for (FilterId j = firstBand; j <= lastBand; j++) {
            _valueCount[(int)param, channel, (int)j] = 0;
            _avg[(int)param, channel, (int)j] = 0;
            _std[(int)param, channel, (int)j] = 0;
            _max[(int)param, channel, (int)j] = Single.MinValue;
            _min[(int)param, channel, (int)j] = Single.MaxValue;
          }
          foreach (clsParams wave in _waves) {
            for (FilterId j = firstBand; j <= lastBand; j++) {
              // A reference group reads the values without reference correction; any other group
              // reads the corrected values.
              bool valid = _isReference ? wave.ValidNoRef(param, channel, j) : wave.Valid(param, channel, j);
              if(valid) {
                var value = _isReference ? wave.ValueNoRef(param, channel, j) : wave.Value(param, channel, j);
                // Level-type parameters are averaged as energies. Example: 10 dB and 20 dB give 10
                // + 100 = 110, divided by 2 is 55, and 10·log10(55) ≈ 17.4 dB. A plain arithmetic
                // mean would give 15.
                if (ParamSupport.RequiresExpAvg(param) == true) {
                  _avg[(int)param, channel, (int)j] = _avg[(int)param, channel, (int)j] + Math.Pow(10, value / 10d);
                }
                else {
                  _avg[(int)param, channel, (int)j] = _avg[(int)param, channel, (int)j] + value;
                }                
                _valueCount[(int)param, channel, (int)j]++;
                if (value > _max[(int)param, channel, (int)j]) {
                  _max[(int)param, channel, (int)j] = value;
                }
                if (value < _min[(int)param, channel, (int)j]) {
                  _min[(int)param, channel, (int)j] = value;
                }
              }
            } // for all filters
          } // iterate all waves
          for (FilterId j = firstBand; j <= lastBand; j++) {
            var count = _valueCount[(int)param, channel, (int)j];
            if (count > 0) {
              // Bands without a valid value keep average 0, and their min and max keep the
              // sentinels.
              _avg[(int)param, channel, (int)j] = _avg[(int)param, channel, (int)j] / count;
              if (ParamSupport.RequiresExpAvg(param) == true) {
                try {
                  _avg[(int)param, channel, (int)j] = 10 * Math.Log10(_avg[(int)param, channel, (int)j]); // Quick hack to avoid exception which occurs sometimes with a receiver lab
                }
                catch {
                  _avg[(int)param, channel, (int)j] = -1000;
                }
              }
            }
          }
          // The second pass needs the finished average, so it cannot be merged with the first.
          // Deviations are taken from the averaged value, which for energy-averaged parameters is
          // in dB.
          foreach (clsParams wave in _waves) {
            for (FilterId j = firstBand; j <= lastBand; j++) {
              bool valid = _isReference ? wave.ValidNoRef(param, channel, j) : wave.Valid(param, channel, j);
              if (valid == true) {
                var value = _isReference ? wave.ValueNoRef(param, channel, j) : wave.Value(param, channel, j);
                // The difference is narrowed to float before squaring.
                value = (float)(value - _avg[(int)param, channel, (int)j]);
                _std[(int)param, channel, (int)j] = _std[(int)param, channel, (int)j] + value * value;
              }
            } // for all filters
          }// iterate all waves
          for (FilterId j = firstBand; j <= lastBand; j++) {
            var curCount = _valueCount[(int)param, channel, (int)j];
            var curStd = (float)_std[(int)param, channel, (int)j];
            // This is the sample standard deviation with n − 1. Example: values 2 and 4 give an
            // average of 3, squared deviations of 1 + 1 = 2, and √(2 / 1) ≈ 1.41. With one value
            // the sum is already 0; with none it stays 0.
            if (curCount > 1) {
              _std[(int)param, channel, (int)j] = Math.Sqrt(curStd / (curCount - 1));
            }
          }
        } // iterate both channels        
      }
      catch (Exception ex) {
        ExceptionHandler.HandleException(ex);
      }
    }
    #endregion
    #region setProgress
    /// <summary>
    /// Without a worker, the event is raised directly on the calling thread. With a worker,
    /// ReportProgress marshals it through the worker.
    /// </summary>
    private void setProgress(short value) {
      if (_worker == null) {
        worker_ProgressChanged(this, new ProgressChangedEventArgs(value, null));
      }
      else {
        _worker.ReportProgress(value);
      }
    }
    #endregion
    #region calcCanceled
    /// <summary>
    /// Combines the manual flag with a pending worker cancellation, so both CalcSync and worker
    /// runs can be stopped at the same check points.
    /// </summary>
    private bool calcCanceled {
      get {
        var result = _calcCanceled;
        if (_worker !=null) {
          result = _calcCanceled || _worker.CancellationPending;
        }
        return result;
      }
    }
    #endregion
    #region init
    /// <summary>
    /// Gruppe mit Settings verbinden.
    /// </summary>
    private void init() {
      try {
        // Settings keys take the form "Gruppe<ID>\Name" and so on. When no value is stored, the
        // default name is "Gruppe" followed by the ID.
        var path = "Gruppe" + ID.ToString() + "\\";
        _name = Settings.Settings.Instance().ReadSetting(path + "Name", "Gruppe" + ID.ToString());
        // Colors are stored as OLE color integers in string form. A value that does not parse goes
        // to ExceptionHandler and leaves the remaining colors unchanged.
        _colors[0] = ColorTranslator.FromOle(int.Parse(Settings.Settings.Instance().ReadSetting(path + "Farbe1", ColorTranslator.ToOle(_defColor[0]).ToString())));
        _colors[1] = ColorTranslator.FromOle(int.Parse(Settings.Settings.Instance().ReadSetting(path + "Farbe2", ColorTranslator.ToOle(_defColor[1]).ToString())));
        setColorImage(colorImage());
      }
      catch (Exception ex) {
        ExceptionHandler.HandleException(ex);
      }
    }
    #endregion
    #region Save
    /// <summary>
    /// Diese Methode schreibt die Gruppendaten in ein Settings-Objekt.
    /// </summary>
    public void Save(DataStore ds, string rootFolder) {
      try {
        // Group data is written under the project's groups key in the form "Group<ID>\", not under
        // the settings path that init reads.
        string path = Constants.Project + Constants.Groups + "\\Group" + ID.ToString() + "\\";
        ds.SetValue(path + "Sichtbar", _visible);
        ds.SetValue(path + "Name", _name);
        ds.SetValue(path + "Farbe1", ColorTranslator.ToOle(_colors[0]));
        ds.SetValue(path + "Farbe2", ColorTranslator.ToOle(_colors[1]));
        path = path + "Dateien\\Datei";
        // File entries are numbered from 1 (Datei1, Datei2, ...) and stored relative to
        // rootFolder. Load depends on this contiguous numbering.
        for (short i = 0; i <= _waves.Count - 1; i++) {
          var relPath = PathUtil.GetRelativePath(_waves[i].FileName, rootFolder);
          ds.SetValue(path + (i + 1).ToString(), relPath);
        }
      }
      catch (Exception ex) {
        ExceptionHandler.HandleException(ex);
      }
    }
    #endregion
    #region Load
    /// <summary>
    /// Lädt einen Settings-Datenbaum in die Gruppe.
    /// </summary>
    public bool Load(DataStore ds, string rootFolder) {
      var result = true;
      try {
        Clear();
        string path = Constants.Project + Constants.Groups + "\\Group" + ID.ToString() + "\\";
        // When nothing is stored, only group 1 defaults to visible and expanded.
        _visible = ds.GetValue(path + "Sichtbar", ID == 1 ? true : false);
        _expanded = ds.GetValue(path + "Expanded", (ID == 1 ? true : false));
        _name = ds.GetValue(path + "Name", "Gruppe" + ID.ToString());
        _colors[0] = ColorTranslator.FromOle(ds.GetValue(path + "Farbe1", ColorTranslator.ToOle(_defColor[0])));
        _colors[1] = ColorTranslator.FromOle(ds.GetValue(path + "Farbe2", ColorTranslator.ToOle(_defColor[1])));
        setColorImage(colorImage());
        path = path + "Dateien\\Datei";
        short curnum = 1;
        var curFile = ds.GetValue(path + curnum.ToString(), String.Empty);
        // Reading stops at the first missing number, so any file after a gap in the numbering is
        // not loaded.
        while (curFile != String.Empty) {
          var waveFileName = PathUtil.GetCanonicalPath(curFile, rootFolder);
          if (System.IO.File.Exists(waveFileName)) {
            // Files are added hidden. A missing file or a failed Add sets the result to false, but
            // a later successful Add sets it back to true.
            var resultAdd = Add(waveFileName, false) < 0 ? 0 : 1;
            result = resultAdd == 1;
          }
          else {
            result = false;
          }
          curnum++;
          curFile = ds.GetValue(path + curnum.ToString(), String.Empty);
        }
      }
      catch (Exception ex) {
        ExceptionHandler.HandleException(ex);
        result = false;
      }
      return result;
    }
    #endregion
    #region Add
    /// <summary>
    /// Fügt eine wave Datei am Ende der Liste hinzu.
    /// </summary>
    public short Add(string name, bool visible = false) {
      // Returns the new index, or -1 when clsParams rejects the file. A rejected file leaves the
      // group, its flags and the project untouched.
      short result = -1;
      var wave = new clsParams();
      wave.FileName = name;
      if (wave.ValidFile) {       
        wave.Visible = visible; // Setzen der Sichtbarkeit
        if (_project != null) {
          wave.Reference = _project.Reference;
          _project.Changed = true;
        }
        _waves.Add(wave); // Hinzufügen in den Datenabter
        // A new wave can widen the band range and changes every statistic, so the ranges are
        // recomputed and all results are marked stale.
        initChannelsBands();
        ClearValuesCalculated();
        ClearStatisticsCalculated();
        result = (short)(_waves.Count - 1);
      }
      return result;
    }
    #endregion
    #region Remove
    /// <summary>
    /// Entfernt eine wave Datei aus der Liste
    /// </summary>
    public void Remove(short index) {
      // The index is passed to the List indexer, so an out-of-range index throws
      // ArgumentOutOfRangeException.
      Remove(_waves[index]);
    }
    public void Remove(clsParams file) {
      _waves.Remove(file);
      if (_project != null) {
        _project.Changed = true;
      }
      initChannelsBands();
      // After Remove the values and the statistics are marked stale, so group parameters are
      // worked out again for the remaining waves.
      ClearValuesCalculated();
      ClearStatisticsCalculated();
    }
    #endregion
    #region FileName
    /// <summary>
    /// Returns an empty string for an index outside the list.
    /// </summary>
    public string FileName(short index) {
      var result = String.Empty;
      if (index >= 0 && index < _waves.Count) {
        result = _waves[index].FileName;
      }
      return result;
    }
    #endregion
    #region WaveChanged
    /// <summary>
    /// True when any wave has exactly this file name; the comparison is ordinal and case-sensitive.
    /// </summary>
    public bool WaveChanged(string name) {
      bool result = false;
      try {
        foreach (clsParams curWave in _waves) {
          if (curWave.FileName == name) {
            result = true;
            break;
          }
        }
      }
      catch (Exception ex) {
        ExceptionHandler.HandleException(ex);
      }
      return result;
    }
    #endregion
    /// <summary>
    /// Calls Clear on every cached group parameter. The entries stay in the dictionary and are
    /// reused by the next calcGroupParameter call.
    /// </summary>
    internal void ClearGroupParams() {
      foreach (var keyPair in _groupParams) {
        keyPair.Value.Clear();
      }
    }
    #region MaxFilenameLength
    /// <summary>
    /// Gibt die maximale Länge des Dateinamens in einem zeichenbaren Zeichensatz zurück.
    /// </summary>
    public short MaxFilenameLength() {
      // Measures the character length of the full stored path of each wave. A hidden group always
      // reports 0.
      short maxLength = 0;
      if (Visible) {
        foreach (clsParams curWave in _waves) {
          if (curWave.FileName.Length > maxLength) {
            maxLength = (short)curWave.FileName.Length;
          }
        }
      }
      return maxLength;
    }
    #endregion
    #region ShowProperties
    public DialogResult ShowProperties(IWin32Window parentWnd) {
      // Returns Cancel when the dialog could not be created or shown.
      DialogResult dr = DialogResult.Cancel;
      try {
        GroupSettingsDialog dlg = new GroupSettingsDialog(this);
        dr = dlg.ShowDialog(parentWnd);
      }
      catch (Exception ex) {
        ExceptionHandler.HandleException(ex);
      }
      return dr;
    }
    #endregion
    #region MoveUp
    /// <summary>
    /// Verschiebt eine Datei in der Gruppe nach oben.
    /// </summary>
    internal void MoveWaveUp(clsParams wave) {
      var index = _waves.IndexOf(wave);
      if (index > 0) {
        // Reversing the two-element range that starts at the previous position swaps the wave with
        // its predecessor. The first wave stays in place.
        _waves.Reverse(index - 1, 2);
      }
    }
    #endregion
    #region MoveDown
    /// <summary>
    /// Verschiebt eine Datei in der Gruppe nach unten.
    /// </summary>
    internal void MoveWaveDown(clsParams file) {
      var index = _waves.IndexOf(file);
      if (index < _waves.Count - 1) {
        // Swaps the wave with its successor. The last wave stays in place.
        _waves.Reverse(index, 2);
      }
    }
    #endregion
    #region GetEnumerator
    /// <summary>
    /// Diese Methode gibt einen Aufzähler für die Gruppe zurück.
    /// </summary>
    public System.Collections.IEnumerator GetEnumerator() {
      // Enumerates the live list, so adding or removing waves during enumeration makes the
      // enumerator throw.
      return _waves.GetEnumerator();
    }
    #endregion
    #endregion
    #region Private methods
    #region colorImage
    private Image colorImage() {
      // Draws a 16×16 icon whose upper half shows the channel 0 color and whose lower half shows
      // the channel 1 color, inside a gray frame with a gray divider line.
      Bitmap result = new Bitmap(16, 16);
      try {
        using (Graphics drg = Graphics.FromImage(result)) {
          int curHeight = result.Height / 2;
          SolidBrush brush = new SolidBrush(_colors[0]);// Channel 1 = Channel 0
          // With a height of 16, curHeight is 8: the upper fill starts at y = 2 and the lower at y
          // = 8, each 5 pixels high.
          RectangleF rect = new RectangleF(2, 2, result.Width - 2, curHeight - 3);
          drg.FillRectangle(brush, rect);
          brush.Color = _colors[1]; // Channel 2 = Channel 1
          rect.Y = curHeight;
          drg.FillRectangle(brush, rect);
          drg.DrawRectangle(Pens.Gray, new Rectangle(2, 1, result.Width - 3, result.Height - 4));
          drg.DrawLine(Pens.Gray, 2, curHeight - 1, result.Width - 2, curHeight - 1);
        }
      }
      catch (Exception ex) {
        ExceptionHandler.HandleException(ex);
      }
      return result;
    }
    #endregion
    #region initChannelsBands
    private void initChannelsBands() {
      try {
        // Allpass always covers only YO_Allp_Impi. Full and third octaves start at a single band,
        // YO_1000 and TO_1250, so an empty group covers just that one band.
        _lstBand[(short)BandWidthType.Allpass] = FilterId.YO_Allp_Impi;
        _frstBand[(short)BandWidthType.Allpass] = FilterId.YO_Allp_Impi;
        _lstBand[(short)BandWidthType.FullOctave] = FilterId.YO_1000;
        _frstBand[(short)BandWidthType.FullOctave] = FilterId.YO_1000;
        _lstBand[(short)BandWidthType.ThirdOctave] = FilterId.TO_1250;
        _frstBand[(short)BandWidthType.ThirdOctave] = FilterId.TO_1250;
        // The loop steps from FullOctave to ThirdOctave by incrementing, which relies on their
        // enum order. Allpass is outside this range and keeps its fixed band.
        for (BandWidthType band = BandWidthType.FullOctave; band <= BandWidthType.ThirdOctave; band++) {
          foreach (clsParams curWave in _waves) {
            FilterId checkBand = FilterSupport.GetMaxBand(curWave.AfInfo.SampleRate, band);
            // The last band only widens, to the highest band that the sample rate of any wave in
            // the group allows. The first band widens down to the lowest band.
            _lstBand[(short)band] = (int)checkBand > (int)_lstBand[(short)band] ? checkBand : _lstBand[(short)band];
            FilterId minBand = FilterSupport.GetMinBand(band);
            _frstBand[(short)band] = (int)minBand < (int)_frstBand[(short)band] ? minBand : _frstBand[(short)band];
          }
        }
      }
      catch (Exception ex) {
        ExceptionHandler.HandleException(ex);
      }
    }
    #endregion 
    #endregion
    #region IDisposable Members
    /// <summary>
    /// Only the worker is released, and only when called through Dispose, not during finalization.
    /// </summary>
    protected virtual void Dispose(bool disposing) {
      if (!_disposed) {
        if (disposing) {
          if (_worker != null) {
            _worker.Dispose();
          }
        }
      }
      _disposed = true;
    }

    /// <summary>
    /// Suppressing finalization is harmless even though the class declares no finalizer; a derived
    /// class may add one.
    /// </summary>
    public void Dispose() {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
    #endregion
  }
}
