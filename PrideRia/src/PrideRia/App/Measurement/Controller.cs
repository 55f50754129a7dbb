/*
 * Runs the measurement workflow: it owns the sound system and the current MeasurementSetup, and
 * drives recording, import, level and delay calibration, and test and speech playback. Most entry
 * points first push the setup into the recorder and player, then run the blocking device work on
 * pool threads through Task.Run. The resulting file names go to LoadMeasuredWave, which either
 * shows them or auto-saves them. Progress and the current state reach the UI through the private
 * event delegates, and SetState is the only place the state changes. Each run creates a new
 * cancellationSource, and Stop cancels it. A single instance is kept under instanceLock: Instance
 * creates it lazily, NewInstance replaces it, and Dispose clears it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Media;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using PrideRia.App.Project;
using PrideRia.App.RTA;
using PrideRia.Domain;
using PrideRia.Domain.Audio;
using PrideRia.Domain.Audio.Aether;
using PrideRia.Domain.Parameters;
using PrideRia.Domain.Stimulus;
using PrideRia.Services;
using PrideRia.Services.UI;

namespace PrideRia.App.Measurement
{
  /// <summary>
  /// "Controller" for the dll. Singleton.
  /// </summary>
  public class Controller : IDisposable
  {
    #region Fields
    /// <summary>
    /// Changed only through SetState, so stateChanged fires only on a real transition.
    /// </summary>
    private MeasurementState state;
    /// <summary>
    /// Replaced at the start of every run; the old source is disposed first. Stop cancels whichever
    /// source is current, and the worker loops poll its token.
    /// </summary>
    private CancellationTokenSource cancellationSource;
    private bool disposed = false;
    /// <summary>
    /// Set only by the RecordAsync call that starts a run. A second call made while it is set stops
    /// the run instead of starting another.
    /// </summary>
    private bool measureRunning = false;

    /// <summary>
    /// Created by BeginSessionAsync, stopped by CloseSession, and stopped if needed and disposed in
    /// Dispose.
    /// </summary>
    private RecordingSession session;

    /// <summary>
    /// Timer for showing plot window in fullscreen mode
    /// </summary>
    private System.Windows.Forms.Timer fullScreenTimer;

    /// <summary>
    /// UserControl für Metermeter
    /// </summary>
    private VuMeterPresenter vuMeter = null;

    /// <summary>
    /// Manager für das automatisches Speichern
    /// </summary>
    private SessionLogger sessionLogger = new SessionLogger();
    /// <summary>
    /// These two fields cache the outcome of Authenticate. A true result is reused until
    /// ProtectionGuard's interval has passed since lastAuthentication.
    /// </summary>
    private DateTime lastAuthentication = new DateTime(0);
    private bool authenticated = false;

    /// <summary>
    /// Event für Statusänderungen
    /// </summary>
    private EventHandler<MeasurementStateEventArgs> stateChanged = delegate { };

    /// <summary>
    /// Event für Kommunikations-Fehler
    /// </summary>
    private EventHandler<CalvevanErrorEventArgs> errorOccurred = delegate { };

    /// <summary>
    /// Event für Progress Meldungen
    /// </summary>
    private EventHandler<ProgressEventArgs> progressChanged = delegate { };

    /// <summary>
    /// Event für Fullscreen Plot show
    /// </summary>
    private EventHandler<BoolEventArgs> plotRequested = delegate { };

    /// <summary>
    /// Like the other event fields, this starts as an empty delegate, so raising it needs no null
    /// check. BeginSessionAsync adds it to the fullscreen timer's Tick.
    /// </summary>
    private EventHandler measurementTick = delegate { };
    /// <summary>
    /// Raised by OnAetherCalibrationEnd when the Aether recorder reports that calibration has
    /// finished.
    /// </summary>
    private EventHandler calibrationEnded = delegate { };

    /// <summary>
    /// Raised through OnSetupChanged whenever the current setup fires its ChangedEvent.
    /// </summary>
    private EventHandler setupChanged = delegate { };

    private MeasurementSetup setup = null;

    /// <summary>
    /// Der momentan im Controller gültige MeasurmentSetup
    /// </summary>
    public MeasurementSetup Setup
    {
      get { return (this.setup); }
      set
      {
        // Each non-null setup assigned here gets its ChangedEvent hooked, so edits reach
        // setupChanged subscribers. A null setup is stored without any hook.
        this.setup = value;
        if (this.setup != null)
          this.setup.ChangedEvent += (sender, e) => OnSetupChanged(sender, e);
      }
    }

    /// <summary>
    /// Assigned once in the constructor from the static SoundSystem.gSys. It stays null if
    /// construction throws before that line.
    /// </summary>
    private readonly SoundSystem soundSystem = null;

    #endregion Fields

    #region Constructors

    /// <summary>
    /// Creates and activates the sound system.
    /// </summary>
    private Controller(MeasurementSetup measurementSetup)
    {
      // Exceptions are handed to ExceptionHandler and not rethrown, so a failed construction still
      // produces an instance, possibly without a sound system and with its state not yet Ready.
      try
      {
        // With no setup given, the default setup is used, and its device setup is taken from the
        // global settings.
        if (measurementSetup == null)
        {
          this.Setup = MeasurementSetup.GetDefaultSetup();
          this.Setup.DeviceSetup = Settings.Settings.Instance().DeviceSetup;
        }
        else
          this.Setup = measurementSetup;

        // CreateSoundSystem publishes the new system through the static gSys field, which is read
        // on the next line and then activated.
        SoundSystem.CreateSoundSystem(this.Setup.DeviceSetup);
        soundSystem = SoundSystem.gSys;
        this.Sys.Activate();

        // Pushes the setup into the recorder and player so the devices match it before the state
        // becomes Ready.
        this.ApplySettings();

        // No handler can have subscribed yet, so this call only records the state.
        this.SetState(MeasurementState.Ready);
      }
      catch (Exception e)
      {
        ExceptionHandler.HandleException(e);
      }
    }

    #endregion Constructors

    #region Event-Accessor

    // Singleton-Instanz
    private static Controller instance = null;
    /// <summary>
    /// Guards the instance field in NewInstance, in Instance and in Dispose.
    /// </summary>
    private static object instanceLock = new object();

    /// <summary>
    /// The Subscribe/Unsubscribe pairs give internal callers access to the private delegates. Only
    /// this class raises them.
    /// </summary>
    internal void SubscribeStateChanged(EventHandler<MeasurementStateEventArgs> handler)
    { this.stateChanged += handler; }

    internal void UnsubscribeStateChanged(EventHandler<MeasurementStateEventArgs> handler)
    { this.stateChanged -= handler; }

    internal void SubscribeError(EventHandler<CalvevanErrorEventArgs> handler)
    { this.errorOccurred += handler; }

    internal void UnsubscribeError(EventHandler<CalvevanErrorEventArgs> handler)
    { this.errorOccurred -= handler; }

    internal void SubscribeProgress(EventHandler<ProgressEventArgs> handler)
    { this.progressChanged += handler; }

    internal void UnsubscribeProgress(EventHandler<ProgressEventArgs> handler)
    { this.progressChanged -= handler; }

    /// <summary>
    /// Handlers added here receive plotRequested: true when a countdown pass runs without
    /// fullscreen, false when LoadMeasuredWave closes the previous wave.
    /// </summary>
    internal void SubscribeBool(EventHandler<BoolEventArgs> handler)
    { this.plotRequested += handler; }

    internal void UnsubscribeBool(EventHandler<BoolEventArgs> handler)
    { this.plotRequested -= handler; }

    internal void SubscribeTick(EventHandler handler)
    { this.measurementTick += handler; }

    internal void UnsubscribeTick(EventHandler handler)
    { this.measurementTick -= handler; }

    internal void SubscribeCalibrationEnd(EventHandler handler)
    { this.calibrationEnded += handler; }

    internal void UnsubscribeCalibrationEnd(EventHandler handler)
    { this.calibrationEnded -= handler; }

    internal void SubscribeSetupChanged(EventHandler handler)
    { this.setupChanged += handler; }

    internal void UnsubscribeSetupChanged(EventHandler handler)
    { this.setupChanged -= handler; }

    #endregion Event-Accessor

    #region Properties

    /// <summary>
    /// Gets the instance of the Controller singleton.
    /// </summary>
    public static Controller NewInstance(MeasurementSetup setup)
    {
      // Disposing the old instance re-enters instanceLock on the same thread, which Monitor
      // allows, and sets instance to null. The new controller then replaces it while the lock is
      // still held.
      lock (instanceLock)
      {
        // first kill the measurement
        if (instance != null)
          instance.Dispose();

        //  then create a new instance
        instance = new Controller(setup);
      }
      return (instance);
    }

    /// <summary>
    /// Gets the instance of the Controller singleton.
    /// </summary>
    public static Controller Instance()
    {
      // Creates the controller lazily with a null setup, so the first call builds the default
      // setup.
      lock (instanceLock)
      {
        if (instance == null)
        {
          instance = new Controller(null);
        }
      }
      return (instance);
    }

    /// <summary>
    /// Gets the sound system object.
    /// </summary>
    public SoundSystem Sys => this.soundSystem;

    /// <summary>
    /// Holds the temporary file name of the last loaded wave, or the auto-save name when that save
    /// was attempted.
    /// </summary>
    public string LastMeasuredName { get; private set; }

    private void SetLastMeasuredName(string name)
    { this.LastMeasuredName = name; }

    /// <summary>
    /// The zero-based pass number inside RunMeasurementSequenceAsync; the countdown form shows it
    /// plus one.
    /// </summary>
    private int measurementIndex;

    internal int GetMeasurementIndex()
    { return this.measurementIndex; }

    private void SetMeasurementIndex(int index)
    { this.measurementIndex = index; }

    /// <summary>
    /// Gets or sets the receiver type. Use in AUDIO interface only, but not in Wireless!
    /// <seealso cref="IxvoRix.AudioFile.ReceiverType"/>
    /// </summary>
    public IxvoRix.AudioFile.ReceiverType Receiver
    {
      // The getter reads straight from Setup. The setter acts only on a change and updates an
      // existing VU meter; the recorder picks up the new receiver only at the next
      // ConfigureRecorder.
      get => Setup.Receiver;
      set
      {
        if (value != Setup.Receiver)
        {
          Setup.Receiver = value;
          if (vuMeter != null)
            vuMeter.SetReceiverType(value);
        }
      }
    }

    /// <summary>
    /// Returns true if a measurement is going on.
    /// </summary>
    public bool IsMeasuring
    {
      get
      {
        // Ready, Upload, Playing, Retrieving and Import do not count as measuring. Stop handles
        // Upload and Playing on their own branches.
        return State == MeasurementState.Measure
          || State == MeasurementState.Buildup
          || State == MeasurementState.Paused
          || State == MeasurementState.Processing
          || State == MeasurementState.Recording
          || State == MeasurementState.Trigger;
      }
    }

    /// <summary>
    /// Gets the Measurement state.
    /// </summary>
    public MeasurementState State => this.state;

    /// <summary>
    /// Runs on whichever thread calls it, including pool threads from Record and PlayTest, so
    /// stateChanged handlers may run off the UI thread.
    /// </summary>
    private void SetState(MeasurementState newState)
    {
      if (newState != state)
      {
        Trace.TraceInformation("MeasurementState changed {0}-->{1}", state, newState);
        state = newState;
        this.stateChanged(this, new MeasurementStateEventArgs(newState));
      }
    }

    /// <summary>
    /// Because &amp;&amp; binds tighter than ||, this is (internal stimulus and synchronous
    /// recorder) or SkipDeconvolution. An external stimulus with SkipDeconvolution set still gives
    /// true.
    /// </summary>
    public bool SyncMeasurement => clsStimulus.IsInternal(this.Setup.Stimulus) && !SoundSystem.gSys.Recorder.Async || this.Setup.SkipDeconvolution;

    /// <summary>
    /// Set by LoadMeasuredWave when an auto-saved measurement is added to a project.
    /// </summary>
    private frmParameters projectForm;

    public frmParameters ProjectForm
    {
      get { return (this.projectForm); }
      set { this.projectForm = value; }
    }

    #endregion Properties

    #region Public methods

    /// <summary>
    /// Make a playback test
    /// </summary>
    public Task<Error> TestAsync()
    {
      // Subscribers see Playing, then Upload while the stimulus is sent. ConfigurePlayer applies
      // the current setup first, and PlayTest removes the progress forwarder again.
      this.SetState(MeasurementState.Playing);
      this.ConfigurePlayer();
      Sys.Player.ProgressEvent += OnPlayerProgress;

      this.SetState(MeasurementState.Upload);
      if (this.cancellationSource != null)
        this.cancellationSource.Dispose();
      // PlayTest reads this token on a pool thread, so it must exist before Task.Run starts.
      this.cancellationSource = new CancellationTokenSource();

      // PlayTest sets the state back to Playing once StartPlay returns.
      var t = Task.Run<Error>(this.PlayTest);
      return t;
    }

    /// <summary>
    /// Play the speech file (s. Play Hall)
    /// </summary>
    public Task<Error> SpeechAsync()
    {
      // Follows the same sequence as TestAsync, but plays speech through StartSpeech. The lambda
      // detaches the progress forwarder and sets Playing once the upload returns.
      this.SetState(MeasurementState.Playing);
      this.ConfigurePlayer();
      Sys.Player.ProgressEvent += OnPlayerProgress;

      this.SetState(MeasurementState.Upload);
      if (this.cancellationSource != null)
        this.cancellationSource.Dispose();
      this.cancellationSource = new CancellationTokenSource();

      var t = Task.Run(() =>
      {
        var ret = Sys.Player.StartSpeech(this.cancellationSource.Token);
        Sys.Player.ProgressEvent -= OnPlayerProgress;
        this.SetState(MeasurementState.Playing);
        return ret;
      });
      return t;
    }

    /// <summary>
    /// Stoppen der laufenden Messung
    /// </summary>
    public void Stop()
    {
      try
      {
        Trace.TraceInformation("Stopping");

        // Ready needs nothing. Upload and Playing cancel the token and stop the player directly.
        // For the measuring states only the token is cancelled, and the waiting loops notice it.
        // States such as Retrieving or Import are left untouched.
        if (this.State != MeasurementState.Ready)
        {
          if (this.State == MeasurementState.Upload)
          {
            // Messung wurde gerade beendet, auch Wiedergabe beenden
            if (this.cancellationSource != null)
              this.cancellationSource.Cancel();
            Sys.Player.StopPlay();
          }
          else if (this.State == MeasurementState.Playing)
          {
            // Wiedergabe auf Aufforderung beenden
            if (this.cancellationSource != null)
              this.cancellationSource.Cancel();
            Sys.Player.StopPlay();
          }
          else if (this.IsMeasuring)
          {
            // Messung auf Aufforderung beenden
            if (this.cancellationSource != null)
              this.cancellationSource.Cancel();
          }
        }
        Trace.TraceInformation("Ready");
      }
      catch (Exception e)
      {
        ExceptionHandler.HandleException(e);
      }
    }
    #endregion Public methods

    #region Interne Methoden im Auftrag des Users

    /// <summary>
    /// Builds an impulse-type audio file template from the setup and starts a 500 ms UI timer that
    /// raises measurementTick. It then hands the folder, project and template to a new
    /// RecordingSession.
    /// </summary>
    internal async Task BeginSessionAsync()
    {
      try
      {
        try
        {
          Trace.TraceInformation(ResourceStrings.GetString(-782336975));
          this.ApplySettings();

          var bfile_p = this.CreateAudioFile();
          bfile_p.MeasType = IxvoRix.AudioFile.MeasurementType.mtImpulse;
          // Flips the sign of each channel's level-calibration gain unless it is at or below
          // -1000; for example, 3.5 becomes -3.5 and -1000 stays as it is.
          if (bfile_p.get_GainLvlCal(0) > -1000)
            bfile_p.set_GainLvlCal(0, -bfile_p.get_GainLvlCal(0));
          if (bfile_p.get_GainLvlCal(1) > -1000)
            bfile_p.set_GainLvlCal(1, -bfile_p.get_GainLvlCal(1));

          // Show on fullscreen
          fullScreenTimer = new System.Windows.Forms.Timer();
          // This adds the delegate measurementTick holds right now. Handlers added later through
          // SubscribeTick do not reach this timer.
          fullScreenTimer.Tick += measurementTick;
          fullScreenTimer.Interval = 500; // ms
          // A Windows Forms timer raises Tick through the message loop of the thread that started
          // it.
          fullScreenTimer.Start();

          session = new RecordingSession(Setup.Folder, Setup.Project, bfile_p);
          await session.Start();
        }
        catch (Exception e)
        {
          // The exception is handled here and not rethrown, so an awaiting caller sees normal
          // completion.
          ExceptionHandler.HandleException(e);
        }
      }
      finally
      {
        Trace.TraceInformation(@"Exit");
      }
    }

    /// <summary>
    /// Needs session and fullScreenTimer to have been set by BeginSessionAsync; the session is
    /// stopped before the timer.
    /// </summary>
    internal void CloseSession()
    {
      session.Stop();

      fullScreenTimer.Stop();
      fullScreenTimer.Dispose();
    }

    #endregion Interne Methoden im Auftrag des Users

    #region automatisches Abspeichern
    /// <summary>
    /// Shows a file picker for the Aether device, with recorder progress forwarded while the dialog
    /// is open. Each selected file is then imported in turn, tagged with the device name and
    /// channel, and loaded as a wave. The state returns to Ready in the finally block.
    /// </summary>
    internal async Task ImportAetherFilesAsync(Aether aether)
    {
      try
      {
        try
        {
          this.ApplySettings();
          this.SetState(MeasurementState.Retrieving);

          List<string> mlocalFileNames = null;
          List<string> selectedFiles;

          using (FileSelectionForm frm = new FileSelectionForm(aether))
          {
            // The forwarder is removed before the form is disposed, so progress reaches
            // subscribers only while the dialog exists.
            frm.AddProgress(OnRecorderProgress);
            frm.ShowDialog();
            selectedFiles = frm.GetSelectedFiles();
            frm.RemoveProgress(OnRecorderProgress);
          }

          this.SetState(MeasurementState.Import);

          foreach (string s in selectedFiles)
          {
            // Files are imported one after another, each on a pool thread; a file that produces
            // nothing is skipped.
            var myr = await ImportFileAsync(s);
            mlocalFileNames = myr;
            // Only the first file produced by each import gets the device tag, is saved and is
            // loaded.
            if (mlocalFileNames.Count > 0)
            {
              using (var myAf1 = new IxvoRix.AudioFile())
              {
                myAf1.Load(mlocalFileNames[0]);
                myAf1.Device = aether.Name;
                myAf1.ReceiverNo = aether.Channel;
                myAf1.Save();
              }

              // Passed as keepWindows: with two or more selected files, every wave keeps its own
              // window instead of replacing the previous one.
              bool useCrLf = selectedFiles.Count > 1;
              // Imports log in verbose mode; recordings in MeasureConfirmAsync switch it off.
              this.sessionLogger.SetVerbose(true);
              this.LoadMeasuredWave(mlocalFileNames[0], useCrLf);
            }
          }
        }
        catch (Exception e)
        {
          ExceptionHandler.HandleException(e);
        }
      }
      finally
      {
        // Runs even after a handled exception, so the controller always leaves Import/Retrieving.
        this.SetState(MeasurementState.Ready);
      }
    }

    /// <summary>
    /// Imports files chosen by the user. For binaural, a test file and a reference file are
    /// combined channel by channel. For any other receiver, several files can be picked, with a
    /// sample-rate check before each. Every resulting file is loaded as a wave.
    /// </summary>
    public async Task ImportAsync()
    {
      try
      {
        try
        {
          this.SetState(MeasurementState.Import);
          this.ApplySettings();

          var localWaveNames = new List<string>();
          string filter = Resources2.StringResource284();

          // Binaural data comes as two single-channel imports that are merged into temporary
          // files.
          if (this.Setup.Receiver == IxvoRix.AudioFile.ReceiverType.Binaural)
          {
            string s = PathUtil.FileOpenDialog(Resources2.StringResource287(), filter);
            // A cancelled dialog returns an empty name, which skips the whole binaural path.
            if (!string.IsNullOrEmpty(s) && ConfirmSampleRate(s))
            {
              List<string> localWaveNameTest = await ImportFileAsync(s);
              if (localWaveNameTest.Count > 0)
              {
                s = PathUtil.FileOpenDialog(Resources2.StringResource286(), filter);
                if (ConfirmSampleRate(s))
                {
                  List<string> localWaveNameRef = await ImportFileAsync(s);
                  if (localWaveNameRef.Count > 0)
                  {
                    // Pairs the i-th test result with the i-th reference result into a new
                    // temporary file.
                    for (int i = 0; i < localWaveNameTest.Count; i++)
                    {
                      string myTmp = PathUtil.NewTempName();
                      NativeMethods.CombineFiles(myTmp, localWaveNameTest[i], localWaveNameRef[i]);
                      localWaveNames.Add(myTmp);
                    }
                  }
                }
              }
            }
          }
          else
          {
            // Starts true so the first file with a mismatching rate prompts. After that prompt
            // CheckSampleRate clears it. Example: with A matching, B mismatching (answered Yes)
            // and C mismatching, C is imported without a question; answering No at B stops the
            // loop, while A stays imported.
            bool askFirst = true;
            string[] files = PathUtil.FilesOpenDialog(Resources2.StringResource285(), filter);
            foreach (string file in files)
            {
              if (!CheckSampleRate(file, ref askFirst))
                break;
              List<string> imported = await ImportFileAsync(file);
              localWaveNames.AddRange(imported);
            }
          }

          // More than one file sets keepWindows, so every imported wave keeps its own window.
          if (localWaveNames.Count > 0)
          {
            bool useCrLf = localWaveNames.Count > 1;
            this.sessionLogger.SetVerbose(true);
            foreach (string LocalWaveName in localWaveNames)
              this.LoadMeasuredWave(LocalWaveName, useCrLf);
          }
        }
        catch (Exception e)
        {
          ExceptionHandler.HandleException(e);
        }
      }
      finally
      {
        this.SetState(MeasurementState.Ready);
      }
    }

    /// <summary>
    /// Runs on a pool thread. It builds a template from the setup, import-mode processing options
    /// and the selected level calibration, and Sys.Import fills the list. An empty name gives an
    /// empty list. A non-OK result raises errorOccurred from the pool thread, and exceptions are
    /// handled, returning whatever the list holds.
    /// </summary>
    private Task<List<string>> ImportFileAsync(string fileName)
    {
      var t = Task.Run(() =>
      {
        Error myRet;
        var myReturnValue = new List<string>();

        try
        {
          if (!string.IsNullOrEmpty(fileName))
          {
            IxvoRix.AudioFile bfile_p = CreateAudioFile();
            bfile_p.FileName = fileName;

            var opts = CreateProcOptions(true);

            var cal = Sys.DeviceSetup.GetLevelCalibration(Setup.LevelCal);
            myRet = Sys.Import(ref bfile_p, ref opts, cal, Setup, ref myReturnValue);

            if (myRet != Error.E_OK)
            {
              this.errorOccurred(this, new CalvevanErrorEventArgs(myRet));
            }
          }
        }
        catch (Exception e)
        {
          ExceptionHandler.HandleException(e);
        }
        return myReturnValue;
      });
      return t;
    }

    /// <summary>
    /// Single-file check that always prompts on a mismatch, because its flag starts as true.
    /// </summary>
    private bool ConfirmSampleRate(string fileName)
    {
      bool bFirst = true;
      return this.CheckSampleRate(fileName, ref bFirst);
    }

    /// <summary>
    /// Reads only the wave header to get the rate. With SkipDeconvolution set, or once askFirst is
    /// false, it returns true without prompting. On a mismatch it returns the Yes/No answer.
    /// </summary>
    private bool CheckSampleRate(string fileName, ref bool askFirst)
    {
      if (!askFirst) return true; // erst nachfragen wenn mehr als 1 Datei gewählt
      bool answer = true;
      int sampleRate = 0;
      using (IxvoRix.AudioFile bfile_p = new IxvoRix.AudioFile())
      {
        bfile_p.FileName = fileName;
        NativeMethods.GetWaveHeader(bfile_p.AudioHandle);
        sampleRate = bfile_p.SampleRate;
      }

      if (!this.Setup.SkipDeconvolution && sampleRate != (int)Sys.Recorder.SampleRate)
      {
        // Imported file as the wrong samplerate
        DialogResult mrYesNo;
        mrYesNo = MessageBox.Show(string.Format(Resources2.StringResource335(), Path.GetFileName(fileName)), Resources2.StringResource316(), MessageBoxButtons.YesNo, MessageBoxIcon.Question);

        answer = DialogResult.Yes == mrYesNo;
        // Cleared after the first prompt whatever the answer, so later files in the same batch are
        // not checked.
        askFirst = false;
      }
      return answer;
    }

    #endregion automatisches Abspeichern

    #region on user demand

    /// <summary>
    /// Synchronous wrapper: when called on the UI thread, the awaits inside RecordAsync resume
    /// through this thread's message loop. Pumping with DoEvents lets them run, where a blocking
    /// Wait would deadlock.
    /// </summary>
    public void Measure()
    {
      Task task = RecordAsync();
      while (!task.IsCompleted)
      {
        Application.DoEvents();
      }
    }

    /// <summary>
    /// Acts as a toggle: while a run or measuring state is active, a call stops it instead.
    /// Otherwise it configures the devices, creates a fresh token and runs either the automatic
    /// sequence or one confirmed pass.
    /// </summary>
    public async Task RecordAsync()
    {
      bool ownsRun = false;
      try
      {
        try
        {
          if (this.IsMeasuring || this.measureRunning)
          {
            Trace.TraceInformation(ResourceStrings.GetString(-782336845));
            this.Stop();
            return;
          }

          // ownsRun records that this call set the flag, so the early-return path never clears a
          // flag belonging to the running call.
          this.measureRunning = ownsRun = true;
          Trace.TraceInformation(ResourceStrings.GetString(-782336794));
          this.SetState(MeasurementState.Measure);
          this.ApplySettings();
          if (this.vuMeter != null)
            this.vuMeter.ClearOverloads();

          if (this.cancellationSource != null)
            this.cancellationSource.Dispose();
          this.cancellationSource = new CancellationTokenSource();

          // AutoMeasure runs MeasurementCount countdown passes. Otherwise the condition returns
          // false, so a binaural second pass waits for the OK/Cancel message box.
          if (this.Setup.AutoMeasure)
            await this.RunMeasurementSequenceAsync(this.cancellationSource.Token);
          else
            await this.MeasureConfirmAsync(this.cancellationSource.Token, () => false);
        }
        catch (Exception e)
        {
          ExceptionHandler.HandleException(e);
        }
      }
      finally
      {
        if (ownsRun)
          this.measureRunning = false;
        this.SetState(MeasurementState.Ready);
        Trace.TraceInformation(ResourceStrings.GetString(-782337014));
      }
    }

    /// <summary>
    /// Binaural: records a test pass without the ready beep and confirms, by message box unless
    /// condition() returns true. It then records the reference pass with the beep and combines the
    /// two pairwise. A declined or cancelled confirmation deletes the test files. Other receivers
    /// record one pass. Files are loaded only if the run was not cancelled.
    /// </summary>
    private async Task MeasureConfirmAsync(CancellationToken token, Func<bool> condition)
    {
      Trace.TraceInformation(ResourceStrings.GetString(-782336414));

      List<string> filesList = new List<string>();
      if (this.Setup.Receiver == IxvoRix.AudioFile.ReceiverType.Binaural)
      {
        var testResult = await this.RecordInBackground(token, false);

        if (!token.IsCancellationRequested)
        {
          DialogResult doIt = DialogResult.OK;

          // A true condition skips the message box; in the fullscreen sequence the condition
          // itself waits for the countdown form.
          if (!condition())
          {
            doIt = MessageBox.Show(Resources2.StringResource409(), ResourceStrings.GetString(-782336615), MessageBoxButtons.OKCancel);
          }

          if (doIt == DialogResult.OK && !token.IsCancellationRequested)
          {
            List<string> arrays_recording = await this.RecordInBackground(token, true);
            short i;

            for (i = 0; i < testResult.Count; i++)
            {
              string s;
              s = PathUtil.NewTempName();
              filesList.Add(s);
              NativeMethods.CombineFiles(s, testResult[i], arrays_recording[i]);
            }
          }
          else
            PathUtil.SafeKill(testResult);
        }
      }
      else
      {
        // May be null, because Record returns null on cancellation or a device error.
        filesList = await this.RecordInBackground(token, true);
      }

      if (filesList != null)
      {
        if (!token.IsCancellationRequested && filesList.Count > 0)
        {
          bool useCrLf = filesList.Count > 1;
          // Recordings are logged non-verbosely, while imports switch verbose on.
          this.sessionLogger.SetVerbose(false);
          foreach (string s in filesList)
            this.LoadMeasuredWave(s, useCrLf);
        }
        Trace.TraceInformation("Done");
      }
    }
    #endregion

    #region Internals of Controller

    /// <summary>
    /// Restarts the recorder on the calling thread before the blocking Record runs on a pool
    /// thread.
    /// </summary>
    private Task<List<string>> RecordInBackground(CancellationToken token, bool signalReady)
    {
      Sys.Recorder.Restart();
      var t = Task.Run(() => this.Record(token, signalReady));
      return t;
    }

    /// <summary>
    /// Order: the stimulus starts first, then the recorder is armed. Record then waits for the
    /// trigger and for the recording, stops the player, optionally beeps, and collects the
    /// processed files. It returns null when cancelled or when the recorder fails.
    /// </summary>
    private List<string> Record(CancellationToken token, bool signalReady)
    {
      Trace.TraceInformation("Recording");
      this.StartPlayback(token);
      Error ret = Error.E_OK;
      if (!token.IsCancellationRequested)
        ret = (Error)Sys.Recorder.Record(
          this.Setup.Stimulus,
          (short)this.Setup.Length,
          this.Setup.SkipDeconvolution
          );
      // A failed Record is reported and skips both waits and the retrieval.
      if (ret != Error.E_OK)
        errorOccurred(this, new CalvevanErrorEventArgs(ret));

      else if (!token.IsCancellationRequested)
        this.WaitForTrigger(token);

      // Skipped after a recorder error or cancellation, so no state change to Recording happens
      // then.
      if (!token.IsCancellationRequested && ret == Error.E_OK)
        this.WaitForRecording(token);

      // clean up gracefully
      if (clsStimulus.IsInternal(this.Setup.Stimulus) || this.Setup.PlayStimulus || Sys.Player.Busy)
      {
        // The player is stopped only after a successful recording; after an error it is left as it
        // is.
        if (ret == Error.E_OK)
          Sys.Player.StopPlay();
      }

      // Only the passes that signal readiness beep, and the setting defaults to true when it is
      // absent.
      if (signalReady && Settings.Settings.Instance().ReadSetting("MeasurementBeepEnabled", true))
      {
        using (IxvoRix.SoundPlayer reader = new IxvoRix.SoundPlayer())
        {
          // The sound file is expected next to the executable.
          reader.SoundLocation = Path.GetDirectoryName(Application.ExecutablePath) + @"\Ready.wav";
          reader.Play();
        }
      }

      List<string> ret_2 = null;

      // Retrieval happens only for an uncancelled, successful recording; otherwise null is
      // returned.
      if (!token.IsCancellationRequested && ret == Error.E_OK)
        ret_2 = this.RetrieveRecording();

      Trace.TraceInformation("Recorded");
      return (ret_2);
    }

    /// <summary>
    /// Fetches the raw sequence (state Retrieving, with recorder progress forwarded only during
    /// GetRecording). It then has Sys.Process turn it into measurement files (state Processing). It
    /// returns their names, or null after raising errorOccurred for either failure.
    /// </summary>
    private List<string> RetrieveRecording()
    {
      Trace.TraceInformation("Get data");
      List<string> ret = null;
      this.SetState(MeasurementState.Retrieving);
      IxvoRix.Sequence Data = null;
      Sys.Recorder.ProgressEvent += OnRecorderProgress;
      Error iRet = Sys.Recorder.GetRecording(ref Data);
      Sys.Recorder.ProgressEvent -= OnRecorderProgress;
      if (iRet == Error.E_OK)
      {
        this.SetState(MeasurementState.Processing);
        var bfile_p = this.CreateAudioFile();
        var cal = Sys.DeviceSetup.GetLevelCalibration(this.Setup.LevelCal);
        // The recorded data's rate replaces the recorder rate that CreateAudioFile put into the
        // template.
        bfile_p.SampleRate = Data.SampleRate;
        var opts = this.CreateProcOptions(false);
        var myMeasNames = new List<string>();
        Error iRet2 = Sys.Process(Data, ref bfile_p, ref opts, cal, this.Setup, ref myMeasNames);
        if (iRet2 != Error.E_OK)
          errorOccurred(this, new CalvevanErrorEventArgs(iRet2));
        else
          ret = myMeasNames;

        // The template is disposed whether or not processing succeeded.
        bfile_p.Dispose();
      }
      else
      {
        this.errorOccurred(this, new CalvevanErrorEventArgs(iRet));
      }

      Trace.TraceInformation("Data ready");
      return (ret);
    }

    /// <summary>
    /// Forwarder für das Ereignis des Players
    /// </summary>
    private void OnPlayerProgress(object sender, ProgressEventArgs e)
    { progressChanged(this, e); }

    /// <summary>
    /// Forwarder für das Ereignis des Recorders
    /// </summary>
    private void OnRecorderProgress(object sender, ProgressEventArgs e)
    { this.progressChanged(this, e); }

    /// <summary>
    /// Plays when an internal stimulus is used with deconvolution, or when PlayStimulus forces
    /// playback (&amp;&amp; binds first). StartPlay blocks during the upload. For short internal
    /// stimuli it then waits 2^Length / SampleRate seconds; for example, Length 16 at 48000 Hz
    /// waits 65536/48000 ≈ 1.37 s.
    /// </summary>
    private void StartPlayback(CancellationToken token)
    {
      if (clsStimulus.IsInternal(Sys.Player.Stimulus) && !this.Setup.SkipDeconvolution || this.Setup.PlayStimulus)
      {
        // A player still busy from an earlier run is stopped before the new upload.
        if (Sys.Player.Busy)
          Sys.Player.StopPlay();
        Sys.Player.ProgressEvent += OnPlayerProgress;
        this.SetState(MeasurementState.Upload);
        Sys.Player.StartPlay(token);
        Sys.Player.ProgressEvent -= OnPlayerProgress;
        this.SetState(MeasurementState.Playing);

        // Long sweeps skip the buildup wait.
        if (!clsStimulus.IsLongSweep(this.Setup.Stimulus, (short)this.Setup.Length, (int)Sys.Player.SampleRate))
        {
          // zur Sicherheit warten bis der Playerpuffer durchgelaufen ist.
          if (clsStimulus.IsInternal(Sys.Player.Stimulus))
          {
            this.SetState(MeasurementState.Buildup);
            var time = (float)(Math.Pow(2, this.Setup.Length) / (int)Sys.SampleRate);
            this.WaitBuildup(time, token);
          }
        }
      }
    }

    /// <summary>
    /// For each pass it labels the countdown form with the next file name and page number and sets
    /// the delay and state Paused. It then waits for the countdown, or for the form to report done,
    /// and runs a confirmed measurement. The loop ends after MeasurementCount passes or on
    /// cancellation.
    /// </summary>
    private async Task RunMeasurementSequenceAsync(CancellationToken token)
    {
      using (CountdownForm form = new CountdownForm())
      {
        // Dismissing the form calls Stop, which cancels the token and ends the loop after the
        // current step.
        form.AddDismissed((sender, e) => this.Stop());
        this.SetMeasurementIndex(0);

        while (this.GetMeasurementIndex() < this.Setup.MeasurementCount && !token.IsCancellationRequested)
        {
          form.SetLabel(this.CreateMeasurementFileName());
          form.SetPageNumber(this.GetMeasurementIndex() + 1);
          form.SetDelay((short)this.Setup.CountDown);
          form.SetState(0);
          this.SetState(MeasurementState.Paused);
          form.Start();
          if (this.Setup.FullScreen)
          {
            form.Visible = true;
            form.BringToFront();
          }
          else
            this.plotRequested(this, new BoolEventArgs(true));

          // Ends after the countdown time, when the form state reaches 2 or more, or on
          // cancellation.
          await this.RunProgressAsync(this.Setup.CountDown, () => form.GetState() >= 2, token);

          await this.MeasureConfirmAsync(token, () =>
          {
            if (this.Setup.FullScreen)
            {
              form.SetState(4);
              form.BringToFront();
              // Windows messages are pumped while waiting, so the form's preview runs on and the
              // binaural second pass starts only once it ends in done or abort (or on cancel).
              Task wait = this.WaitUntilAsync(() => form.GetState() == 2 || form.GetState() == 3, token);
              while (!wait.IsCompleted)
                Application.DoEvents();
              return true;
            }
            return false;
          });

          // Advances one pass. Example: with MeasurementCount 3 the passes use indexes 0, 1 and 2,
          // shown as pages 1 to 3.
          this.SetMeasurementIndex(this.Setup.MeasurementCount > 0 ? this.GetMeasurementIndex() + 1 : -1);
        }

        // In fullscreen mode an uncancelled sequence waits until the user hides the form.
        if (this.Setup.FullScreen && !token.IsCancellationRequested)
        {
          form.SetState(6);
          await this.WaitUntilAsync(() => !form.Visible, token);
        }

        // Closed inside the using block, then the state returns to Ready.
        form.Close();
        this.SetState(MeasurementState.Ready);
      }
    }

    /// <summary>
    /// Swaps in a temporary setup for mono, no stimulus and no deconvolution, and records one pass
    /// with the beep. It shows the recordings in CalibrationForm, deletes them, and then restores
    /// the old setup and device configuration.
    /// </summary>
    public async Task CalibrateLevelAsync()
    {
      List<string> ret;

      Trace.TraceInformation("Calibrate Start");
      MeasurementSetup temp_setup = CreateLevelCalibrationSetup(this.Setup);

      MeasurementSetup old_setup = this.Setup;
      // Assigning through the property hooks the temporary setup's ChangedEvent as well.
      this.Setup = temp_setup;
      ConfigureRecorder();
      ConfigurePlayer();

      if (this.cancellationSource != null)
        this.cancellationSource.Dispose();
      this.cancellationSource = new CancellationTokenSource();

      var myr = await RecordInBackground(cancellationSource.Token, true);
      ret = myr;
      this.SetState(MeasurementState.Ready);

      // Delete recordings
      if (ret != null)
      {
        CalibrationForm fa;

        fa = new CalibrationForm(ret, Setup.SelectedChannels);
        try
        {
          fa.ShowDialog();
        }
        finally { if (fa != null) fa.Dispose(); }

        PathUtil.SafeKill(ret);
      }

      // Restore setup
      string mic = Setup.LevelCal;
      // The LevelCal value held by the temporary setup, read just above, is carried into the
      // restored setup; every other field of the old setup is restored as it was.
      Setup = old_setup;
      Setup.LevelCal = mic;
      this.ConfigureRecorder();
      this.ConfigurePlayer();

      Trace.TraceInformation("Calibrate End");
    }

    /// <summary>
    /// Length is the rounded base-2 logarithm of five seconds of samples. At 48000 Hz, 240000
    /// samples gives log2 ≈ 17.87, which rounds to 18, or 262144 samples ≈ 5.46 s. Only the
    /// source's selected channels and their gains are copied.
    /// </summary>
    private MeasurementSetup CreateLevelCalibrationSetup(MeasurementSetup source)
    {
      MeasurementSetup result;
      result = new MeasurementSetup();
      result.GainExternalOut = source.GainExternalOut;
      result.Receiver = IxvoRix.AudioFile.ReceiverType.Mono;
      result.Stimulus = IxvoRix.AudioFile.StimulusType.None;
      result.Length = (int)Math.Round(Math.Log((double)(5f * (int)Sys.Recorder.SampleRate)) / Math.Log(2));
      result.SkipDeconvolution = true;
      result.TriggerStart = false;
      foreach (short i in source.SelectedChannels)
      {
        result.Microphone(i).Selected = true;
        result.Microphone(i).Gain = source.Microphone(i).Gain;
      }

      return result;
    }

    /// <summary>
    /// Asks for a distance and records a sweep on a temporary setup. It takes the impulse start
    /// from a recording whose INR on the 1 kHz octave exceeds 20, and adjusts the device delay. A
    /// non-numeric input or no usable recording raises E_NOK.
    /// </summary>
    public async Task CalibrateDelayAsync()
    {
      Trace.TraceInformation(ResourceStrings.GetString(-782336543));
      using (frmInput input = new frmInput(Resources2.StringResource259(), Resources2.StringResource258(), ResourceStrings.GetString(-782349584), null))
      {
        if (input.ShowDialog() == DialogResult.OK)
        {
          if (Extensions.IsNumeric(input.Input))
          {
            float distance = InputParser.UIParseFloat(input.Input, 0f);
            MeasurementSetup temp_setup = CreateDelayCalibrationSetup(this.Setup);
            MeasurementSetup old_setup = this.Setup;
            this.Setup = temp_setup;
            ConfigureRecorder();
            ConfigurePlayer();

            if (this.cancellationSource != null)
              this.cancellationSource.Dispose();
            this.cancellationSource = new CancellationTokenSource();

            List<string> recordings = await RecordInBackground(cancellationSource.Token, true);
            this.SetState(MeasurementState.Ready);

            bool found = false;
            float irStart = 0f;
            foreach (string fileName in recordings)
            {
              clsWave wave = Waves.Instance().NewWave(fileName);
              clsParams parameters = new clsParams(wave);
              if (parameters.ValidFile)
              {
                float inr = parameters.Value(ParamType.PAR_INR, 0, IxvoRix.FilterId.Oct1000);
                if (inr > 20f)
                {
                  irStart = parameters.Value(ParamType.PAR_IRSTART, 0, IxvoRix.FilterId.Linear);
                  // When several recordings qualify, the last one in the list sets irStart.
                  found = true;
                }
              }
              wave.Close();
            }

            // Example: irStart 150.4 rounds to 150; at 48000 Hz with 3 m and Vsound 343,
            // 48000*3/343 ≈ 419.8 truncates to 419, so Delay changes by 150 - 419 = -269 samples.
            if (!found)
              ErrorHandler.HandleError(Error.E_NOK);
            else
              // The recording was already moved by the stored delay: the impulse start (samples),
              // less the travel time over the entered distance (m), is added to it.
              Sys.DeviceSetup.Delay += (int)Math.Round(irStart) - (int)((int)Sys.Recorder.SampleRate * distance / Settings.Settings.Instance().Vsound);

            // The recordings are deleted and the old setup is restored in full, including
            // LevelCal, unlike the level calibration.
            PathUtil.SafeKill(recordings);
            this.Setup = old_setup;
            this.ConfigureRecorder();
            this.ConfigurePlayer();
          }
          else
          {
            ErrorHandler.HandleError(Error.E_NOK);
          }
        }
      }
      Trace.TraceInformation(ResourceStrings.GetString(-782336739));
    }

    /// <summary>
    /// Length is the rounded log2 of one second of samples: at 48000 Hz, log2 ≈ 15.55 rounds to 16,
    /// or 65536 samples. LoopbackChannel -1 keeps CreateProcOptions from forcing Delay to zero, so
    /// the measured start includes the stored delay.
    /// </summary>
    private MeasurementSetup CreateDelayCalibrationSetup(MeasurementSetup source)
    {
      MeasurementSetup result = new MeasurementSetup()
      {
        Receiver = source.Receiver,
        Stimulus = IxvoRix.AudioFile.StimulusType.Sweep,
        PlayBackVolume = -15F,
        Length = (int)Math.Round(Math.Log((float)(int)Sys.Recorder.SampleRate) / Math.Log(2)),
        PlayStimulus = true,
        SkipDeconvolution = false,
        LoopbackChannel = -1
      };
      // The source's selected channels are recorded, as in the level calibration; with none
      // selected no recording is processed.
      foreach (short i in source.SelectedChannels)
        result.Microphone(i).Selected = true;
      return result;
    }

    /// <summary>
    /// Wartet bis der Recorder das Triggersignal detektiert hat.
    /// </summary>
    private void WaitForTrigger(CancellationToken token)
    {
      // Polls every 50 ms with no timeout; only the trigger or cancellation ends the wait.
      this.SetState(MeasurementState.Trigger);
      while (!Sys.Recorder.Triggered && !token.IsCancellationRequested)
      { Thread.Sleep(50); }
    }

    /// <summary>
    /// Expected length in samples is 2^Length × (PreAverage + asyncFactor), where asyncFactor is 0
    /// without deconvolution. Example: Length 16, PreAverage 2, factor 1 at 48000 Hz gives 196608
    /// samples ≈ 4.1 s, after which the wait ends even if the recorder has not reported Completed.
    /// </summary>
    private void WaitForRecording(CancellationToken token)
    {
      // Pause, bis Aufname zu Ende
      this.SetState(MeasurementState.Recording);
      float asyncFactor = this.Setup.SkipDeconvolution ? 0F : Sys.Recorder.AsyncFactor(this.Setup.Stimulus);
      var Measurement_Length = (int)(Math.Pow(2, this.Setup.Length) * (this.Setup.PreAverage + asyncFactor));
      var time = (float)(Measurement_Length / (float)(int)(Sys.SampleRate));
      this.WaitWithProgress(time, new Func<bool>(() => (token.IsCancellationRequested || Sys.Recorder.Completed)));
    }

    private void WaitBuildup(float seconds, CancellationToken token)
    {
      WaitWithProgress(seconds, new Func<bool>(() => token.IsCancellationRequested));
    }

    /// <summary>
    /// A System.Timers timer ticks every seconds/100 and reports progress capped at 100. It ticks
    /// on pool threads, hence the Interlocked counter. The loop ends when the count passes 100
    /// (about the given time plus one tick) or when the condition holds. Example: 4.096 s gives
    /// 40.96 ms ticks.
    /// </summary>
    private void WaitWithProgress(float seconds, Func<bool> condition)
    {
      // Zero or negative time returns at once without checking the condition or logging.
      if (seconds > 0)
      {
        long Count = 0;
        var endTime = new System.Timers.Timer();
        endTime.AutoReset = true;
        endTime.Interval = seconds * 1000d / 100d;
        endTime.Elapsed += (lo, le) =>
        {
          var Slocal_Count = Interlocked.Read(ref Count);
          this.progressChanged(this, new ProgressEventArgs((short)Math.Min(Slocal_Count, 100)));
          Interlocked.Increment(ref Count);
        };

        // progress updates while waiting
        endTime.Enabled = true;
        // Polled every 50 ms, so the loop can notice the end up to 50 ms after the count or
        // condition changes.
        while (Interlocked.Read(ref Count) <= 100 && !condition())
        {
          Thread.Sleep(50);
        }

        endTime.Enabled = false;
        endTime.Dispose();
        // A condition still false here means the time ran out; for WaitBuildup this is the normal
        // outcome unless it was cancelled.
        if (!condition())
          Trace.TraceError("Timeout instead of Sequence Finished!");
      }
    }

    /// <summary>
    /// Same progress scheme as WaitWithProgress, but on a pool thread and also ending on
    /// cancellation; zero or negative time completes immediately.
    /// </summary>
    private Task RunProgressAsync(float seconds, Func<bool> condition, CancellationToken token)
    {
      var t = Task.Run(() =>
      {
        if (seconds > 0f)
        {
          long myCount = 0;
          var myVirtualHourGlass = new System.Timers.Timer();
          myVirtualHourGlass.AutoReset = true;
          myVirtualHourGlass.Interval = (seconds * 1000f) / 100f;
          myVirtualHourGlass.Elapsed += (lo, le) =>
          {
            long myCountNow = Interlocked.Read(ref myCount);
            this.progressChanged(this, new ProgressEventArgs((short)Math.Min(myCountNow, 100)));
            Interlocked.Increment(ref myCount);
          };

          // progress updates while waiting
          myVirtualHourGlass.Enabled = true;
          while (Interlocked.Read(ref myCount) <= 100 && !condition() && !token.IsCancellationRequested)
          {
            Thread.Sleep(50);
          }

          myVirtualHourGlass.Enabled = false;
          myVirtualHourGlass.Dispose();
        }

      });
      return t;
    }

    /// <summary>
    /// Polls every 50 ms on a pool thread with no timeout; only the condition or cancellation
    /// completes it.
    /// </summary>
    private Task WaitUntilAsync(Func<bool> condition, CancellationToken token)
    {
      var t = Task.Run(() =>
      {
        while (!condition() && !token.IsCancellationRequested)
        {
          Thread.Sleep(50);
        }
      });
      return t;
    }

    /// <summary>
    /// Fills a new AudioFile with metadata from the setup and from the current player and recorder
    /// settings; the caller owns and disposes it. Exceptions are handled, and the possibly partly
    /// filled object is still returned.
    /// </summary>
    internal IxvoRix.AudioFile CreateAudioFile()
    {
      IxvoRix.AudioFile ret;

      ret = new IxvoRix.AudioFile();
      var myLocalRes = ret;
      try
      {
        myLocalRes.Project = Setup.Project;
        myLocalRes.Position = Setup.Position;
        myLocalRes.Engineer = Setup.Engineer;
        myLocalRes.Copyright = Setup.Copyright;
        myLocalRes.Comments = Setup.Comments;
        // Depends on the recorder's receiver, so ConfigureRecorder must have run for the count to
        // match the setup.
        myLocalRes.Channels = GetInputChannelCount();
        myLocalRes.SampleRate = (int)Sys.Recorder.SampleRate;
        myLocalRes.Stimulus = Setup.Stimulus;
        myLocalRes.Intermittent = Setup.Intermittent;

        myLocalRes.Receiver = Setup.Receiver;

        // Priority: Intermittent gives a level measurement; otherwise no stimulus or skipped
        // deconvolution gives impulse; otherwise normal.
        if (Setup.Intermittent)
          myLocalRes.MeasType = IxvoRix.AudioFile.MeasurementType.mtLevel;
        else if (clsStimulus.IsNone(Setup.Stimulus) || Setup.SkipDeconvolution)
          myLocalRes.MeasType = IxvoRix.AudioFile.MeasurementType.mtImpulse;
        else
          myLocalRes.MeasType = IxvoRix.AudioFile.MeasurementType.mtNormal;

        if (clsStimulus.IsUser(Setup.Stimulus))
          myLocalRes.UserStimulus = Setup.UserDefinedStimulus;

        // The averaging count is stored for every stimulus except Music, None and Pink.
        if (Setup.Stimulus != IxvoRix.AudioFile.StimulusType.Music
          && Setup.Stimulus != IxvoRix.AudioFile.StimulusType.None
          && Setup.Stimulus != IxvoRix.AudioFile.StimulusType.Pink
          )
          myLocalRes.AvgCount = (short)Setup.PreAverage;

        myLocalRes.Temperature = Setup.Temperature;
        myLocalRes.Humidity = Setup.Humidity;
        myLocalRes.Pressure = Setup.Pressure;
        myLocalRes.XYZ = new Tuple<float, float, float>(Setup.PosX, Setup.PosY, Setup.PosZ);
        myLocalRes.SourceNo = Setup.SourceNo;
        myLocalRes.ReceiverNo = Setup.ReceiverNo;
        myLocalRes.Rotation = Setup.Rotation;

        // Output gains are written only when a stimulus is actually played.
        if (clsStimulus.IsInternal(Setup.Stimulus) || Setup.PlayStimulus)
        {
          myLocalRes.GainIntOut = Sys.Player.SoftwareVolume;
          myLocalRes.GainExtOut = Setup.GainExternalOut;
        }

        myLocalRes.set_GainIntCha(0, 0f);
        myLocalRes.set_GainIntCha(1, 0f);

        var cal = Sys.DeviceSetup.GetLevelCalibration(Setup.LevelCal);
        // An existing calibration is kept as it is when deconvolution is skipped. In every other
        // case, a missing calibration or a stimulus that cannot be calibrated with a wave filter
        // gets a new LevelCalibration named by the same resource string used below.
        if (cal == null || !Setup.SkipDeconvolution)
        {
          if (cal == null || !clsStimulus.CanCalibrate(myLocalRes.Stimulus, IxvoRix.AudioFile.SourceFilterType.Wave))
          {
            cal = new LevelCalibration(Resources2.StringResource321());
          }
        }
        myLocalRes.CalType = cal.Type;
        myLocalRes.CalUnit = cal.Unit;
        myLocalRes.CalConversion = cal.Conversion;

        // A system calibration is copied into the file unless it is missing or carries that
        // reserved name.
        SystemCalibration shi = Sys.DeviceSetup.GetSystemCalibration(Setup.SystemCal);
        if (shi != null && shi.Name != Resources2.StringResource321())
        {
          shi.CopyToFile(myLocalRes);
        }
      }
      catch (Exception e)
      {
        ExceptionHandler.HandleException(e);
      }

      return myLocalRes;
    }

    /// <summary>
    /// Alle Processing Optionen abfragen
    /// </summary>
    /// <param name="isImport">Import-Fall</param>
    internal IxvoRix.ProcOpts CreateProcOptions(bool isImport)
    {
      // Derives processing options from the setup and from the player and recorder. isImport is
      // passed through unchanged. Later rules override earlier ones, and a loopback channel has
      // the last word.
      IxvoRix.ProcOpts result;

      result = new IxvoRix.ProcOpts();
      result.Import = isImport;
      var myLocalRes = result;
      myLocalRes.SkipDeconvolution = Setup.SkipDeconvolution;
      myLocalRes.LogN = Sys.Player.Length;
      // A channel shift applies only to wireless receivers.
      myLocalRes.Shift = Sys.Recorder.Receiver == IxvoRix.AudioFile.ReceiverType.Wireless ? (int)Sys.DeviceSetup.Channel2Shift : 0;
      // Synchronous when an internal stimulus meets a synchronous recorder, when deconvolution is
      // skipped, or for pink noise; otherwise asynchronous. A recording delay applies only when
      // synchronous with deconvolution.
      myLocalRes.Async = ((clsStimulus.IsInternal(Sys.Player.Stimulus) && !Sys.Recorder.Async) || myLocalRes.SkipDeconvolution || (Sys.Player.Stimulus == IxvoRix.AudioFile.StimulusType.Pink)) ? false : true;
      myLocalRes.Delay = (myLocalRes.Async || myLocalRes.SkipDeconvolution) ? 0 : Sys.GetRecordingDelay();

      // Impulse or no stimulus always forces synchronous processing, and a triggered start removes
      // the delay.
      if (clsStimulus.IsImpuls(Sys.Player.Stimulus) || clsStimulus.IsNone(Sys.Player.Stimulus))
      {
        myLocalRes.Async = false;
        if (Sys.Recorder.TriggerStart)
          myLocalRes.Delay = 0;
      }

      myLocalRes.LoopbackChannel = Setup.LoopbackChannel;
      // Any loopback channel, 0 or higher, forces synchronous processing without delay.
      if (myLocalRes.LoopbackChannel >= 0)
      {
        myLocalRes.Async = false;
        myLocalRes.Delay = 0;
      }

      myLocalRes.InputChannels = GetInputChannelCount();
      return result;
    }

    /// <summary>
    /// Gets number of input channels
    /// </summary>
    internal short GetInputChannelCount()
    {
      // Mono, Binaural, Coupler and Acoustical count as one input channel; every other receiver
      // counts as two.
      short result = 2;

      if (Sys.Recorder.Receiver == IxvoRix.AudioFile.ReceiverType.Mono
        || Sys.Recorder.Receiver == IxvoRix.AudioFile.ReceiverType.Binaural
        || Sys.Recorder.Receiver == IxvoRix.AudioFile.ReceiverType.Coupler
        || Sys.Recorder.Receiver == IxvoRix.AudioFile.ReceiverType.Acoustical
        )
        result = 1;

      return (result);
    }

    /// <summary>
    /// Fügt das Wave in die globale clsWaveVerwaltungsList ein. Nimmt gegebenenfalls architekturabhängige messkettenspezifische Manipulationen vor.
    /// </summary>
    internal bool LoadMeasuredWave(string fileName, bool keepWindows)
    {
      // Loads the file as a new wave marked as a new recording. With AutoSave and a successful
      // Authenticate, it saves under a generated name and either adds it to the project or reopens
      // and shows it. Otherwise it shows the temporary wave. A previous wave remembered for window
      // reuse is then closed.
      try
      {
        Trace.TraceInformation("Attach wave to list of objects");
        // man merkt sich den letzten Schlüssel, wird am Ende der Funktion abgearbeitet
        clsWave w;
        string myPreviousKey = string.Empty;
        // The previous wave is remembered only when windows are reused and the caller did not ask
        // to keep them.
        if (Settings.Settings.Instance().ReuseWindows && !keepWindows)
          myPreviousKey = Waves.Instance().GetPreviousKey();

        bool DoCloseHelperWin = !string.IsNullOrEmpty(myPreviousKey);

        w = Waves.Instance().NewWave();
        var myLocalWave = w;
        myLocalWave.LoadFile(fileName, string.Empty);
        myLocalWave.Changed = true;
        myLocalWave.NewRecording = true;
        // The wave counts as changed, but its audio file starts unmodified.
        myLocalWave.AudioFile.Modified = false;

        Waves.Instance().LastMeasuredKey = myLocalWave.Key;
        this.SetLastMeasuredName(fileName);
        DateTime myFileDateTime = myLocalWave.AudioFile.DateTimeEx;

        if (Setup.AutoSave && this.Authenticate(300))
        {
          // von Controller vorbereiteter Dateinamen!
          string s;
          s = this.CreateFileName(myLocalWave.Project, myLocalWave.Position, myLocalWave.AudioFile.SourceNo, myLocalWave.AudioFile.ReceiverNo, myLocalWave.AudioFile.Rotation, myLocalWave.Device);
          this.SetLastMeasuredName(s);
          // A failed save returns false before logging, so the previous wave is not closed either.
          if (!myLocalWave.SaveAs(s))
            return false;
          sessionLogger.Log(myFileDateTime, s);
          // das neue Wave öffnen und anzeigen

          myLocalWave.Changed = false;
          // The unsaved object is closed. Adding to the project leaves myLocalWave null, so the
          // final SetFocus is skipped; otherwise the saved file is reopened and shown.
          myLocalWave.Close();
          myLocalWave = null;

          if (Setup.AddToProject)
          {
            ProjectForm = ProjectHelper.AddToProject(Setup.Project, Setup.Group, s);
          }
          else
          {
            myLocalWave = Waves.Instance().NewWave();
            myLocalWave.LoadFile(s, string.Empty);
            myLocalWave.Show(true);
          }
        }
        else
        {
          sessionLogger.Log(myFileDateTime, fileName);
          // The temporary name is logged, and the window is shown with the flag that says whether
          // a previous wave is about to be closed.
          myLocalWave.Show(DoCloseHelperWin);
        }

        // gegebenenfalls das RTA-Fenster schließen
        if (!string.IsNullOrEmpty(myPreviousKey))
        {
          // Hides the plot, then quits and closes the previous wave before focusing the new one.
          clsWave myOldPreviousWave = Waves.Instance()[myPreviousKey];
          this.plotRequested(this, new BoolEventArgs(false));
          myOldPreviousWave.SetFocus();
          myOldPreviousWave.QuitFile();
          myOldPreviousWave.Close();
          myOldPreviousWave = null;
          //wenn wir das RTA-Fenster vorher auf volle Bildschirmgröße geschaltet hatten, ein Wave auf vollen Bildschirm schalten
          if (myLocalWave != null) myLocalWave.SetFocus();
        }
      }
      catch (Exception e)
      {
        ExceptionHandler.HandleException(e);
      }

      // Also returns true after a handled exception; only a failed auto-save returns false.
      return true;
    }

    /// <summary>
    /// Dateinamen für Messungen erzeugen.
    /// </summary>
    private string CreateMeasurementFileName()
    {
      return this.CreateFileName(Setup.Project, Setup.Position, Setup.SourceNo, Setup.ReceiverNo, Setup.Rotation, string.Empty);
    }

    /// <summary>
    /// Joins the folder and the formatted label, adding a backslash when the folder lacks one. A
    /// "_NNN" postfix is added when the file exists, in AutoMeasure mode, or when
    /// MeasurementIndexEnabled is on (true by default). Example: a postfix of 7 gives
    /// label_007.cda, and 1234 gives label_1234.cda.
    /// </summary>
    private string CreateFileName(string project, string position, int sourceNo, int receiverNo, int rotation, string device)
    {
      LabelFormatOptions h;
      string lc, ld;
      string result;

      h = new LabelFormatOptions();
      var myLocalNamer = h;
      lc = myLocalNamer.FormatLabel(project, position, sourceNo, receiverNo, rotation, device);

      // Pfadangabe zusammensetzen
      ld = Setup.Folder.EndsWith(@"\") ? string.Empty : @"\";
      result = Setup.Folder + ld + lc;

      // Wenn die Datei bereits existiert '_#' anhängen
      if (File.Exists(result + ".cda") || this.Setup.AutoMeasure || Settings.Settings.Instance().ReadSetting("MeasurementIndexEnabled", true))
      {
        var myLocalFilePostFix = PathUtil.GetFilePostfix(Setup.Folder + ld + lc, 1).ToString("000");
        result = result + "_" + myLocalFilePostFix;
      }

      return (result + ".cda");
    }

    /// <summary>
    /// Initialisiert die UserControl für die visuelle Pegelmessung.
    /// </summary>
    internal void InitVuMeter(MainForm2 form)
    {
      // The presenter is created once; later calls only refresh the channels and gains.
      if (vuMeter == null)
      {
        vuMeter = new VuMeterPresenter(form, this.Setup.SelectedChannels, this.Receiver, this.Setup.VuOptions);
        // Changing the layout opens the options dialog and stores the result in the setup.
        vuMeter.AddLayoutChanged((sender, e) => { this.UpdateVuOptions(); });
        vuMeter.BuildDisplays();
      }
      // A wireless recorder shows every channel up to MaxChannels instead of only the selected
      // ones.
      if (Sys.Recorder.IsWireless)
      {
        var selection = new List<short>();
        for (short i = 0; i < Sys.Recorder.MaxChannels; i++)
          selection.Add(i);
        vuMeter.SetChannels(selection);
      }
      else
        vuMeter.SetChannels(this.Setup.SelectedChannels);
      // Reapplies each shown channel's microphone gain from the setup.
      foreach (short c in vuMeter.GetChannels())
        this.SetVuChannelGain(c, this.Setup.Microphone(c).Gain);
    }

    /// <summary>
    /// VUMT entladen
    /// </summary>
    internal void DisposeVuMeter()
    {
      if (vuMeter != null)
      {
        vuMeter.Dispose();
        vuMeter = null;
      }
    }

    /// <summary>
    /// Setzt die Empfindlichkeit eines Kanals der Pegelanzeige.
    /// </summary>
    /// <param name="channel">Kanalnummer</param>
    /// <param name="gain">Empfindlichkeit</param>
    internal void SetVuChannelGain(short channel, float gain)
    {
      if (vuMeter != null)
      {
        vuMeter.ApplyGain(channel, gain);
      }
    }

    internal void SetVuCalibration(LevelCalibration calibration)
    {
      if (vuMeter != null)
        vuMeter.ApplyCalibration(calibration);
    }

    /// <summary>
    /// Requires an existing vuMeter; it is called from the layout handler registered in
    /// InitVuMeter.
    /// </summary>
    internal void UpdateVuOptions()
    {
      // für SLM und Aether gilt Level immer an
      bool isAether = Sys.Recorder.IsAether || Sys.Recorder.IsSlm;

      vuMeter.ShowOptionsDialog(isAether);
      Setup.VuOptions = vuMeter.GetOptions();
    }

    /// <summary>
    /// Start calibration mode of Aether. Get the input level.
    /// </summary>
    internal bool StartAetherCalibration()
    {
      // Asks for the calibration level, defaulting to the stored Aether180 setting (94 when
      // absent), and starts calibration on the recorder. If the recorder is not an AetherRecorder,
      // the cast throws, the catch handles it, and false is returned.
      bool ret = false;
      try
      {
        float myAether180 = Settings.Settings.Instance().ReadSetting("Aether180", 94F);
        using (frmInput y = new frmInput(Resources2.StringResource217(), Resources2.StringResource396(), myAether180.ToString(ResourceStrings.GetString(-782349498)), null))
        {
          if (y.ShowDialog() == DialogResult.OK && Extensions.IsNumeric(y.Input))
          {
            // An unparsable entry keeps the previous value.
            myAether180 = InputParser.UIParseFloat(y.Input, myAether180);
            AetherRecorder aether = (AetherRecorder)Sys.Recorder;
            aether.CalibrationEndEvent += OnAetherCalibrationEnd;
            aether.CalibrateStart(myAether180);
            ret = true;
          }
        }
      }
      catch (Exception e)
      {
        ExceptionHandler.HandleException(e);
      }

      return ret;
    }

    /// <summary>
    /// stop calibration mode of Aether
    /// </summary>
    internal void StopAetherCalibration()
    {
      // Casts without a check, so this works only when the recorder is an AetherRecorder.
      AetherRecorder aether = (AetherRecorder)Sys.Recorder;
      if (aether.IsCalibrating())
        aether.CalibrateStop();
    }

    /// <summary>
    /// Forwards the recorder's sender and unsubscribes, so each StartAetherCalibration produces one
    /// calibrationEnded.
    /// </summary>
    private void OnAetherCalibrationEnd(object sender, EventArgs e)
    {
      this.calibrationEnded(sender, e);
      AetherRecorder aether = (AetherRecorder)Sys.Recorder;
      aether.CalibrationEndEvent -= OnAetherCalibrationEnd;
    }

    /// <summary>
    /// Ermittelt die im globalen Setup definierten usergeäderten Messgeräte und hängt Sie in das Formular ein.
    /// </summary>
    internal void PopulateDeviceControls(MainForm2 form)
    {
      Trace.TraceInformation(string.Format("recorder channels {1}", Sys.Player.MaxDevices, Sys.Recorder.MaxChannels));
      // The panel is rebuilt from scratch: player display controls come first, then one recorder
      // control per channel.
      form.SaveButtonPanel.Controls.Clear();
      for (int i = 0; i < Sys.Player.MaxDevices; i++)
      {
        form.SaveButtonPanel.Controls.Add(Sys.Player.GetDisplayControl(i));
      }
      for (int i = 0; i < Sys.Recorder.MaxChannels; i++)
      {
        form.SaveButtonPanel.Controls.Add(Sys.Recorder.GetControlHook(i));
      }
    }

    /// <param name="enable">Aktivierung ein/ausschalten</param>
    internal void SetRecorderMode(bool enable)
    {
      Sys.Recorder.ApplyFlagHook(enable);
    }

    internal void ResetRecorderState()
    {
      Sys.Recorder.InitializeHook();
    }

    /// <summary>
    /// The address goes to the recorder only when the player does not allow it.
    /// </summary>
    internal void ApplyNetworkAddress(IPAddress address)
    {
      bool DoOwnWlan = false;
      DoOwnWlan = Sys.Player.IsAddressAllowed(address);
      if (DoOwnWlan == false)
      {
        Sys.Recorder.SetAddressHook(address);
      }
    }

    /// <summary>
    /// Wählt eine von außen fertig vorliegende User Stimulus Datei aus.
    /// </summary>
    internal void OpenUserStimulusDialog()
    {
      // Starts in the current stimulus folder when that file exists, otherwise in the data folder.
      // It stores the chosen folder as the new data folder. It accepts the file only if its wave
      // header reads without error and then checks its sample levels.
      OpenFileDialog Od;
      try
      {
        Od = new OpenFileDialog();
        var myLocalOpenFileDialog = Od;

        if (File.Exists(Setup.UserDefinedStimulus))
        {
          myLocalOpenFileDialog.FileName = Setup.UserDefinedStimulus;
          myLocalOpenFileDialog.InitialDirectory = Path.GetDirectoryName(Setup.UserDefinedStimulus);
        }
        else
          myLocalOpenFileDialog.InitialDirectory = Settings.Settings.Instance().DataDir;

        myLocalOpenFileDialog.Title = Resources2.StringResource382();
        myLocalOpenFileDialog.Filter = Resources2.StringResource284();
        myLocalOpenFileDialog.FilterIndex = 1;
        myLocalOpenFileDialog.CheckFileExists = true;
        myLocalOpenFileDialog.CheckPathExists = true;
        myLocalOpenFileDialog.AutoUpgradeEnabled = true;
        myLocalOpenFileDialog.DefaultExt = "cda";
        myLocalOpenFileDialog.Multiselect = false;
        myLocalOpenFileDialog.RestoreDirectory = true;
        if (myLocalOpenFileDialog.ShowDialog() == DialogResult.OK)
        {
          Settings.Settings.Instance().DataDir = Path.GetDirectoryName(myLocalOpenFileDialog.FileName);

          // test whether a valid file
          if (!string.IsNullOrEmpty(myLocalOpenFileDialog.FileName))
          {
            Error ret;
            using (IxvoRix.AudioFile bfile = new IxvoRix.AudioFile())
            {
              bfile.FileName = myLocalOpenFileDialog.FileName;
              // The header read's result is treated as an Error code; anything other than E_OK is
              // reported and the file is not used.
              ret = (Error)NativeMethods.GetWaveHeader(bfile.AudioHandle);
            }

            if (ret != Error.E_OK)
            {
              ErrorHandler.HandleError(ret);
            }
            else
            {
              Setup.UserDefinedStimulus = myLocalOpenFileDialog.FileName;
              this.CheckUserStimulusLevel(Setup.UserDefinedStimulus);
            }
          }
        }
      }
      catch (Exception e)
      {
        ExceptionHandler.HandleException(e);
      }
    }

    /// <summary>
    /// Scans every sample of every channel through a raw pointer. A single sample above 1 or below
    /// -1 (for example 1.02) raises the user-level warning; exactly ±1 does not.
    /// </summary>
    private unsafe void CheckUserStimulusLevel(string fileName)
    {
      bool b;
      using (IxvoRix.AudioFile c = new IxvoRix.AudioFile())
      {
        c.Load(fileName);
        b = false;
        short ch;
        for (ch = 0; ch < c.Channels; ch++)
        {
          double* x = c.get_DataPtr(ch);
          for (int i = 0; i < c.SampleCount; i++)
          {
            b |= x[i] > 1;
            b |= x[i] < -1;
          }
        }

        if (b)
          ErrorHandler.HandleWarning(Warning.W_USER_LEVEL);
      }
    }

    /// <summary>
    /// Speichert das Setup unter dem Standardnamen.
    /// </summary>
    private void SaveDefaultPreset()
    {
      // The default preset is saved on Dispose under the reserved default name.
      Setup.SaveAs(Resources2.StringResource256());
    }

    /// <summary>
    /// Zeigt den Dialog für den Preset-Beschreibungstext an.
    /// </summary>
    internal bool SavePresetAs(string description)
    {
      // The reserved default name is shown as empty. An invalid file name raises E_BAD_FILE_NAME,
      // and an empty or reserved name raises E_INVALID_PRESET. Only a valid name saves the setup
      // with the given description and clears Changed.
      bool result = false;
      var name = Setup.Name;
      if (name == Resources2.StringResource256())
        name = string.Empty;

      frmInput input;
      input = new frmInput(Resources2.StringResource305(), Resources2.StringResource304(), name, null);

      try
      {
        if (input.ShowDialog() == DialogResult.OK)
        {
          name = input.Input;
          if (!PathUtil.IsValidFileName(name))
          {
            ErrorHandler.HandleError(Error.E_BAD_FILE_NAME);
          }
          else
          {

            // test whether valid
            if (string.IsNullOrEmpty(name) || name == Resources2.StringResource256())
            {
              ErrorHandler.HandleError(Error.E_INVALID_PRESET);
            }
            else
            {

              Setup.Name = input.Input;
              Setup.Description = description;
              Setup.Changed = false;
              Setup.Save();

              result = true;
            }
          }
        }
      }
      finally { if (input != null) input.Dispose(); }

      return result;
    }

    internal void DeletePreset(string name)
    {
      PathUtil.SafeKill(MeasurementSetup.GetSetupPath(name));
    }

    /// <summary>
    /// Copies the climate values into the global settings before configuring the recorder and the
    /// player.
    /// </summary>
    private void ApplySettings()
    {
      Settings.Settings.Instance().Temperature = Setup.Temperature;
      Settings.Settings.Instance().Humidity = Setup.Humidity;
      Settings.Settings.Instance().Pressure = Setup.Pressure;
      ConfigureRecorder();
      ConfigurePlayer();
    }

    /// <summary>
    /// Mono or Binaural with a stimulus other than Speech or Pink records one channel. Otherwise
    /// two channels are recorded when the device has them; a one-channel device falls back to Mono.
    /// Only the recorder's receiver changes, never Setup.Receiver.
    /// </summary>
    private void ConfigureRecorder()
    {
      Sys.Recorder.Receiver = Setup.Receiver;
      if ((Sys.Recorder.Receiver == IxvoRix.AudioFile.ReceiverType.Mono
          || Sys.Recorder.Receiver == IxvoRix.AudioFile.ReceiverType.Binaural)
        && Setup.Stimulus != IxvoRix.AudioFile.StimulusType.Speech
        && Setup.Stimulus != IxvoRix.AudioFile.StimulusType.Pink)
      {
        Sys.Recorder.ChannelCount = 1;
      }
      else if (Sys.Recorder.MaxChannels >= 2)
      {
        Sys.Recorder.ChannelCount = 2;
      }
      else
      {
        Sys.Recorder.Receiver = IxvoRix.AudioFile.ReceiverType.Mono;
        Sys.Recorder.ChannelCount = 1;
      }

      Sys.Recorder.PreAvgCount = (short)Setup.PreAverage;
      Sys.Recorder.TriggerStart = Setup.TriggerStart;
      Sys.Recorder.TriggerLevel = Setup.TriggerLevel;
      Sys.Recorder.PreTrigger = Setup.PreTrigger;
    }

    /// <summary>
    /// Also publishes the user stimulus path through the global settings.
    /// </summary>
    private void ConfigurePlayer()
    {
      Settings.Settings.Instance().UserStimulus = Setup.UserDefinedStimulus;
      Sys.Player.SoftwareVolume = Setup.PlayBackVolume;
      Sys.Player.Length = (short)Setup.Length;
      Sys.Player.Stimulus = Setup.Stimulus;
      Sys.Player.Intermittent = Setup.Intermittent;
    }

    /// <summary>
    /// Returns false without checking while ProtectionGuard reports the verified state. A cached
    /// success is reused within the interval; otherwise validation runs between slocker Enter and
    /// Exit. A failure sets the verified state, so later calls return false while it stays set.
    /// </summary>
    protected virtual bool Authenticate(short MySeed)
    {
      bool result = false;
      if (ProtectionGuard.GetVerified())
      {
        result = false;
      }
      else
      {
        if (authenticated && DateTime.Now.Subtract(lastAuthentication).TotalSeconds < ProtectionGuard.GetIntervalSeconds())
          return true;

        IxvoRix.slocker.Instance().Enter();
        if (ProtectionGuard.ValidateRegistration(false))
          result = ProtectionGuard.IsStateActive();
        else if (ProtectionGuard.ActivateLicense())
          result = ProtectionGuard.IsActivated();
        IxvoRix.slocker.Instance().Exit();

        if (!result)
          ProtectionGuard.SetVerifiedState(true);

        authenticated = result;
        lastAuthentication = DateTime.Now;
      }
      return result;
    }

    protected virtual void Dispose(bool disposing)
    {
      // Only the first Dispose(true) does the cleanup: it flushes the log, saves the default
      // preset, closes the RTA window, releases the VU meter and the session, and deactivates the
      // sound system.
      if (!disposed && disposing)
      {
        sessionLogger.Flush();
        SaveDefaultPreset();

        foreach (Form form in Application.OpenForms)
        {
          if (form.GetType() == typeof(frmRTA))
          {
            form.Close();
            // Leaving right after Close also avoids enumerating OpenForms after it has changed.
            break;
          }
        }

        if (vuMeter != null)
          vuMeter.Dispose();

        if (session != null)
        {
          if (session.IsRecording())
            session.Stop();
          session.Dispose();
        }

        Sys.DeActivate();
        Trace.Flush();
      }

      // Runs on every call, so a disposed controller always stops being the current instance;
      // NewInstance re-enters this lock.
      lock (instanceLock)
      {
        instance = null;
      }
      disposed = true;
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Forwards the setup's own sender to setupChanged subscribers.
    /// </summary>
    private void OnSetupChanged(object sender, EventArgs e)
    {
      this.setupChanged(sender, e);
    }

    /// <summary>
    /// Runs on a pool thread from TestAsync, blocking while the stimulus uploads. It then detaches
    /// the progress forwarder and reports Playing.
    /// </summary>
    private Error PlayTest()
    {
      Error ret = Sys.Player.StartPlay(this.cancellationSource.Token);
      Sys.Player.ProgressEvent -= OnPlayerProgress;
      this.SetState(MeasurementState.Playing);
      return ret;
    }

    #endregion Internals of Controller
  }
}
