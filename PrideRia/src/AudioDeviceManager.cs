/*
 * Lets a setup dialog pick audio input and output devices, probe what each one supports, and save
 * the choice as a named device setup. Each manager works on its own SoundSystem, loaded from the
 * setup that the global SoundSystem.gSys uses, so edits stay local until ApplyDeviceSetup rebuilds
 * the global system from the saved name. Selecting a device writes its name, ID, type and format
 * into the setup, reloads it and probes the device. The probe results (channel count, rate and
 * format) are cached per device name in _ssDevices. GetCommonSampleRates and
 * SetBestFormatBySampleRate read only that cache, so a device has to be selected, and so probed,
 * before its rates appear or its format can be chosen. Probe progress reaches listeners through
 * OnLoadProgress.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using IxvoRix;
using PrideRia.Domain;
using PrideRia.Domain.Audio;
using PrideRia.Domain.Audio.Amphion;
using PrideRia.Domain.Audio.Aether;
using PrideRia.Domain.Audio.BkSlm;
using PrideRia.Domain.Audio.Core;
using PrideRia.Domain.Audio.None;
using PrideRia.Services;
using PrideRia.Services.UI;
using static IxvoRix.AudioFile;
using FormatType = IxvoRix.AudioFile.FormatType;
using CorePlayer = PrideRia.Domain.Audio.Core.CorePlayer;
using CoreRecorder = PrideRia.Domain.Audio.Core.CoreRecorder;

// ReSharper disable LocalizableElement
internal sealed partial class AudioDeviceManager : IDisposable {
    /// <summary>
    /// Set by ShowSetupDialog and released by ReleaseSettingsDialog.
    /// </summary>
    private DeviceSetupForm mDeviceSetupForm;
    /// <summary>
    /// Starts with a no-op handler that no caller holds a reference to, so removing every added
    /// handler still leaves the delegate non-null and OnProgress can call Invoke without a null
    /// check.
    /// </summary>
    private EventHandler<ProgressEventArgs> OnLoadProgress = (sender, args) => { };
    /// <summary>
    /// Every getter, setter, selection and probe in this class goes through this instance rather
    /// than the global SoundSystem.gSys.
    /// </summary>
    private SoundSystem mSys;
    /// <summary>
    /// Recreated and disposed inside each Probe call; it only supplies a token to the test
    /// playback.
    /// </summary>
    private CancellationTokenSource cts;
    /// <summary>
    /// Makes ReleaseSettingsDialog do its work once, so repeated Dispose calls have no further
    /// effect.
    /// </summary>
    private bool mDisposed;
    /// <summary>
    /// Copies of the device names taken when a setup is loaded or through the setters;
    /// SelectInputItem and SelectOutputItem change the DeviceSetup names but not these fields.
    /// </summary>
    private string mInputName;
    private string mOutputName;

    internal AudioDeviceManager() {
        mSys = new SoundSystem();
        // Loads the setup by the name the global sound system currently uses, giving this instance
        // an editable copy of the active configuration.
        mSys.DeviceSetup.Load(SoundSystem.gSys.DeviceSetup.Name);
        SetInputName(mSys.DeviceSetup.InputName);
        SetOutputName(mSys.DeviceSetup.OutputName);
        var driverIds = AsioAudio.GetDriverIDs();
        var driverCount = driverIds.Count;
    }

    internal void AddProgressHandler(EventHandler<ProgressEventArgs> handler) {
        OnLoadProgress += handler;
    }

    internal void RemoveProgressHandler(EventHandler<ProgressEventArgs> handler) {
        OnLoadProgress -= handler;
    }

    internal string GetDeviceSetupName() {
        return mSys.DeviceSetup.Name;
    }

    internal string GetInputName() {
        return mInputName;
    }

    internal void SetInputName(string name) {
        mInputName = name;
    }

    internal string GetOutputName() {
        return mOutputName;
    }

    internal void SetOutputName(string name) {
        mOutputName = name;
    }

    internal SSType GetInputType() {
        return mSys.DeviceSetup.InputType;
    }

    internal SSType GetOutputType() {
        return mSys.DeviceSetup.OutputType;
    }

    internal bool HasDeviceSetupName() { 
        // True when the loaded setup's name differs from DeviceSetup.DDS_DEFAULT.
        return GetDeviceSetupName() != PrideRia.Domain.Audio.DeviceSetup.DDS_DEFAULT;
    }

    internal bool HasExclusiveInput() { 
        // ASIO and Aether inputs count as exclusive here; every other input type returns false.
        return mSys.DeviceSetup.InputType == SSType.Asio || mSys.DeviceSetup.InputType == SSType.Aether;
    }

    internal bool HasAsioOutput() { 
        return mSys.DeviceSetup.OutputType == SSType.Asio;
    }

    internal short GetRecorderMaxChannels() {
        // Reports the recorder of this manager's own sound system, whose count SaveNewSetup also
        // copies into InputChannels.
        return mSys.Recorder.MaxChannels;
    }

    internal short GetPlayerMaxChannels() {
        return mSys.Player.MaxChannels;
    }

    internal RateType GetSampleRate() {
        return mSys.DeviceSetup.SampleRate;
    }

    internal void SetSampleRate(RateType rate) {
        // Changes only the setup's rate; mSys.SampleRate is brought in line later by
        // SetBestFormatBySampleRate when a new setup is saved.
        mSys.DeviceSetup.SampleRate = rate;
    }

    internal DialogResult ShowSetupDialog() {
        // The form receives this manager and drives the selection, probing and saving methods
        // through it.
        mDeviceSetupForm = new DeviceSetupForm(this);
        return mDeviceSetupForm.ShowDialog();
    }

    /// <summary>
    /// Runs on a worker thread and keeps only setups that validate (LoadAndValidate gives E_OK). An
    /// exception is handled and the names gathered so far are returned.
    /// </summary>
    internal static Task<List<string>> LoadCalibrationNamesAsync() {
        // Each candidate is validated by loading its setup through LoadAndValidate inside the
        // task, so the caller's thread is not blocked by that work.
        var task = Task.Run(() => {
            var cals = new List<string>();
            try {
                var calNames = PrideRia.Domain.Audio.DeviceSetup.GetCalibrations();
                // Where filters lazily, so an exception during validation stops the loop at that
                // name while the names already accepted stay in cals.
                foreach (var deviceName in calNames.Where(deviceName => PrideRia.Domain.Audio.DeviceSetup.LoadAndValidate(deviceName) == Error.E_OK)) {
                    cals.Add(deviceName);
                }
            } catch (Exception ex) {
                ExceptionHandler.HandleException(ex);
            }
            return cals;
        });
        return task;
    }

    internal void LoadSetup(string name) {
        // A null or empty name resets to a fresh DeviceSetup and leaves mInputName and mOutputName
        // unchanged.
        if (string.IsNullOrEmpty(name)) {
            mSys.DeviceSetup = new PrideRia.Domain.Audio.DeviceSetup();
            return;
        }
        Trace.TraceInformation(Messages.DEVICESETUP_LOADCAL, name);
        mSys.DeviceSetup.Load(name);
        // Refresh the cached names from the loaded setup so GetInputName and GetOutputName match
        // it.
        SetInputName(mSys.DeviceSetup.InputName);
        SetOutputName(mSys.DeviceSetup.OutputName);
    }

    internal void DeleteSetup() {
        // Deletes the stored setup, then replaces the in-memory one so later calls work on a fresh
        // object.
        mSys.DeviceSetup.Delete();
        mSys.DeviceSetup = new PrideRia.Domain.Audio.DeviceSetup();
    }

    internal void ApplyDeviceSetup() {
        // Disposes the local setup and records its name as the app-wide setting if it changed. It
        // then rebuilds the global sound system from the stored setup of that name, which is why
        // SaveNewSetup saves before calling this.
        mSys.DeviceSetup.Dispose();
        if (PrideRia.App.Settings.Settings.Instance().DeviceSetup != GetDeviceSetupName()) {
            PrideRia.App.Settings.Settings.Instance().DeviceSetup = GetDeviceSetupName();
        }
        SoundSystem.CreateSoundSystem(GetDeviceSetupName());
    }

    internal bool SaveNewSetup() {
        // True only when a name was entered, any overwrite was confirmed, and the setup was saved
        // and applied. On a declined overwrite the new name still stays assigned to the in-memory
        // setup.
        var result = false;
        var inputName = PromptForCalibrationName();
        if (!string.IsNullOrEmpty(inputName)) {
            mSys.DeviceSetup.Name = inputName;
            // Starts as Yes so a name that does not exist yet skips the question and goes straight
            // to saving.
            var dialogResult = DialogResult.Yes;
            if (mSys.DeviceSetup.Exists()) {
                dialogResult = MessageBox.Show(Resources2.StringResource241(), PrideRia.App.Settings.Settings.GetProductName(),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (dialogResult == DialogResult.Yes) {
                    mSys.DeviceSetup.Delete();
                }
            }
            if (dialogResult == DialogResult.Yes) {
                // Marks the setup asynchronous when input and output are separate devices as
                // judged by UsesDifferentDevices.
                mSys.DeviceSetup.Async = UsesDifferentDevices();
                // ToList snapshots the calibrations, here and in the loop below, so deleting them
                // does not modify the collection being enumerated.
                var lvcs = mSys.DeviceSetup.LevelCalibrations.ToList();
                foreach (var lvc in lvcs) {
                    mSys.DeviceSetup.DeleteLevelCalibration(lvc);
                }

                var syscs = mSys.DeviceSetup.SystemCalibrations.ToList();
                foreach (var syscal in syscs) {
                    mSys.DeviceSetup.DeleteSystemCalibration(syscal);
                }

                //
                // Set the sample rate
                //
                SetBestFormatBySampleRate();

                // Stores the maximum channel counts of the current recorder and player, not the
                // channel count found by probing.
                mSys.DeviceSetup.InputChannels = mSys.Recorder.MaxChannels;
                mSys.DeviceSetup.OutputChannels = mSys.Player.MaxChannels;
                // Save has to come before ApplyDeviceSetup because the rebuild loads the setup by
                // name.
                mSys.DeviceSetup.Save();
                ApplyDeviceSetup();
                result = true;
            }
        }
        return result;
    }

    internal bool UsesDifferentDevices() {
        // The test depends on the input type only; the output type matters only in the default
        // branch.
        bool result;
        switch (mSys.DeviceSetup.InputType) {
            case SSType.Asio:
                // ASIO counts as one device when both sides use the same driver ID, so one ASIO
                // driver chosen as both input and output gives false.
                result = mSys.DeviceSetup.InputID != mSys.DeviceSetup.OutputID;
                break;
            case SSType.Core:
                result = mSys.Recorder.Adapter != mSys.Player.Adapter;
                break;
            case SSType.Bk:
                // Bk and Aether inputs are always treated as separate from the output.
                result = true;
                break;
            case SSType.Aether:
                result = true;
                break;
            default:
                // Any other input type, None included, counts as different whenever the output
                // type differs.
                result = mSys.DeviceSetup.InputType != mSys.DeviceSetup.OutputType;
                break;
        }
        return result;
    }

    private string PromptForCalibrationName() {
        string result = null;
        try {
            // Suggests a name built from the recorder's text and the sample rate's integer value,
            // formatted invariantly and made into a valid file name; a loaded named setup offers
            // its own name instead.
            var defaultName = PathUtil.MakeValidFileName(mSys.Recorder + " " + ((int)GetSampleRate()).ToString(Cultures.InvariantCulture));
            if (mSys.DeviceSetup.Name != PrideRia.Domain.Audio.DeviceSetup.DDS_DEFAULT) {
                defaultName = mSys.DeviceSetup.Name;
            }
            using (var input = new frmInput(Resources2.StringResource262(), Resources2.StringResource261(), defaultName, null)) {
                // Leaves null when the dialog is cancelled, the text is empty, the name is not a
                // valid file name (reported as E_BAD_NAME), or anything throws.
                if (input.ShowDialog() == DialogResult.OK) {
                    var inputName = input.Input;
                    if (!string.IsNullOrEmpty(inputName)) {
                        if (PathUtil.IsValidFileName(inputName)) {
                            result = inputName;
                        } else {
                            ErrorHandler.HandleError(Error.E_BAD_NAME);
                        }
                    }
                }
            }
        } catch (Exception ex) {
            ExceptionHandler.HandleException(ex);
        }
        return result;
    }

    internal bool EditSetup() {
        var result = false;
        try {
            // The dialog edits mSys directly, so its changes land in the local setup; Save runs
            // only on OK, otherwise the edits stay in memory unsaved.
            using (var form = new CalibrationDialog(mSys)) {
                if (System.Windows.Forms.DialogResult.OK == form.ShowDialog()) {
                    mSys.DeviceSetup.Save();
                    result = true;
                }
            }
        } catch (Exception ex) {
            ExceptionHandler.HandleException(ex);
        }
        return result;
    }

    internal bool HasWorkingFormat() {
        // Reloads the setup into the sound system so the tests below use its current devices and
        // rate.
        mSys.LoadDeviceSetup();
        var result = false;
        // Tries formats in _formats order and stops at the first that both sides accept in one of
        // five channel pairings. The pairings are 1/1, 2/2, 1 out with 2 in, 2 out with 1 in, and
        // each side's maximum. The result is false only if every format fails all five.
        foreach (var format in _formats) {
            //
            // ... check for acceptance in any channel combination and test sample rate
            //
            if (mSys.Player.Test(1, (int)mSys.SampleRate, format) && mSys.Recorder.Test(1, (int)mSys.SampleRate, format)) {
                result = true;
                break;
            }
            if (mSys.Player.Test(2, (int)mSys.SampleRate, format) && mSys.Recorder.Test(2, (int)mSys.SampleRate, format)) {
                result = true;
                break;
            }
            if (mSys.Player.Test(1, (int)mSys.SampleRate, format) && mSys.Recorder.Test(2, (int)mSys.SampleRate, format)) {
                result = true;
                break;
            }
            if (mSys.Player.Test(2, (int)mSys.SampleRate, format) && mSys.Recorder.Test(1, (int)mSys.SampleRate, format)) {
                result = true;
                break;
            }                
            if (mSys.Player.Test(mSys.Player.MaxChannels, (int)mSys.SampleRate, format) && mSys.Recorder.Test(mSys.Recorder.MaxChannels, (int)mSys.SampleRate, format)) {
                result = true;
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// Sample formats in probe order; LoadDeviceProbe and HasWorkingFormat take the first one that
    /// works, so Float32 is tried before the integer formats.
    /// </summary>
    private readonly FormatType[] _formats = {
        FormatType.Float32, 
        FormatType.Int32, 
        FormatType.Int16, 
        FormatType.Int24,
        FormatType.UnSigned8Bit
    };

    //
    // Start searching with 48 and go past CD quality so we can support high sample rate 
    // devices in the future
    //
    private readonly int[] _sampleRates = {
        48000,
        44100,
        96000,
        192000,
        32000,
        22050
    };
    // List of input channels and output channels by sampleRate
    private readonly List<DeviceFormatCache> _ssDevices = new List<DeviceFormatCache>();

    //
    // an entry in _ssDevices
    //
    private struct DeviceFormatCache {
        /// <summary>
        /// The cache key is the device name plus direction, so an ASIO driver probed as input and
        /// as output gets two entries.
        /// </summary>
        public string DeviceName;
        public bool IsInput;
        /// <summary>
        /// One entry per supported rate, each with the single channel count and format chosen in
        /// the first probe pass.
        /// </summary>
        public List<StreamFormat> Formats;

        public DeviceFormatCache(string device, bool input, List<StreamFormat> formats) {
            DeviceName = device;
            IsInput = input;
            Formats = formats;
        }
    }

    //
    // holds the matching data
    //
    private struct StreamFormat {
        /// <summary>
        /// Channel count, rate in hertz as passed to Test, and sample format of one tested
        /// combination.
        /// </summary>
        public short Channels;
        public int SampleRate;
        public FormatType SampleFormat;

        public StreamFormat(short channels, int sRate, FormatType format) {
            SampleRate = sRate;
            Channels = channels;
            SampleFormat = format;
        }
    }

    //
    // Searches the _ssDevices for the sample rates that both the selected input
    // and the selected output device support
    //
    internal IEnumerable<int> GetCommonSampleRates() {
        var srs = new List<int>();
        var inputs = new List<StreamFormat>();
        var outputs = new List<StreamFormat>();
        // Takes the cached lists for the current input and output names; a device not yet probed
        // leaves its list empty and so the result empty.
        foreach (var data in _ssDevices) {
            if (data.IsInput && data.DeviceName == mSys.DeviceSetup.InputName) {
                inputs = data.Formats;
            } else if (!data.IsInput && data.DeviceName == mSys.DeviceSetup.OutputName) {
                outputs = data.Formats;
            }
        }
        // Cross-matches the lists by rate, then sorts and drops duplicates; input rates 44100 and
        // 48000 against output rates 48000 and 96000 give just 48000.
        foreach (var input in inputs) {
            foreach (var output in outputs) {
                if (input.SampleRate == output.SampleRate) {
                    srs.Add(input.SampleRate);
                }
            }
        }
        srs.Sort();
        return srs.Distinct();
    }

    private void SetBestFormatBySampleRate() {
        // Brings the sound system's rate in line with the setup's rate before formats are picked.
        mSys.DeviceSetup.SampleRate = GetSampleRate();
        mSys.SampleRate = GetSampleRate();
        var inputs = new List<StreamFormat>();
        var outputs = new List<StreamFormat>();
        foreach (var data in _ssDevices) {
            if (data.IsInput && data.DeviceName == mSys.DeviceSetup.InputName) {
                inputs = data.Formats;
            } else if (!data.IsInput && data.DeviceName == mSys.DeviceSetup.OutputName) {
                outputs = data.Formats;
            }
        }
        foreach (var input in inputs) {
            foreach (var output in outputs) {
                // Takes the formats cached for the chosen rate; each cached list holds one entry
                // per rate, so the first match is the only one. If either device lacks that rate,
                // the formats already in the setup are kept.
                if (input.SampleRate == (int)GetSampleRate() && output.SampleRate == (int)GetSampleRate()) {
                    mSys.DeviceSetup.InputFormat = input.SampleFormat;
                    mSys.DeviceSetup.OutputFormat = output.SampleFormat;
                    mSys.InputFormat = input.SampleFormat;
                    mSys.OutputFormat = output.SampleFormat;
                    return;
                }
            }
        }
    }

    private bool Probe(StreamFormat data) {
        var result = false;
        // Tries one combination for real: it starts recording with it, then starts a one-channel
        // test playback with it. The result is true only if both start without error.
        mSys.Recorder.SampleRate = FrequencyToRateType(data.SampleRate);
        mSys.Recorder.SampleFormat = data.SampleFormat;
        if (mSys.Recorder.Start() == SoundCode.NoErr) {
            cts = new CancellationTokenSource();
            if (mSys.Player.StartTestPlay(1, data.SampleRate, data.SampleFormat, cts.Token) == SoundCode.NoErr) {
                result = true;
                // Playback is stopped only if it started; recording is always stopped before
                // returning.
                mSys.Player.StopPlay();
            }
            mSys.Recorder.Stop();
            cts.Dispose();
        }
        return result;
    }

    internal void SelectInputItem(ListItemEx<object> item) {
        // Pattern order maps each device class to its SSType. ItemData must be one of these
        // classes, since the default branch casts to NoRecorder and any other type throws
        // InvalidCastException.
        switch (item.ItemData) {
            case BkRecorder bkRecorder:
                mSys.DeviceSetup.InputName = bkRecorder.Name;
                mSys.DeviceSetup.InputID = bkRecorder.ID;
                mSys.DeviceSetup.InputFormat = bkRecorder.SampleFormat;
                mSys.DeviceSetup.InputType = SSType.Bk;
                break;
            case AetherRecorder aetherRecorder:
                mSys.DeviceSetup.InputName = aetherRecorder.Name;
                mSys.DeviceSetup.InputID = aetherRecorder.ID;
                mSys.DeviceSetup.InputFormat = aetherRecorder.SampleFormat;
                mSys.DeviceSetup.InputType = SSType.Aether;
                break;
            case AsioDriver driver:
                mSys.DeviceSetup.InputName = driver.ToString();
                mSys.DeviceSetup.InputID = driver.ClsId;
                mSys.DeviceSetup.InputFormat = driver.SampleFormat;
                mSys.DeviceSetup.InputType = SSType.Asio;
                break;
            case CoreRecorder cr:
                mSys.DeviceSetup.InputName = cr.ToString();
                mSys.DeviceSetup.InputID = cr.Id;
                mSys.DeviceSetup.InputFormat = cr.GetDefaultFormat(FormatType.UnSigned8Bit);
                mSys.DeviceSetup.InputType = SSType.Core;
                break;
            default:
                // A None input sets no format, so the previous InputFormat stays in the setup.
                var nr = (NoRecorder)item.ItemData;
                mSys.DeviceSetup.InputName = nr.Name;
                mSys.DeviceSetup.InputID = nr.ID;
                mSys.DeviceSetup.InputType = SSType.None;
                break;
        }
        Trace.TraceInformation(ResourceStrings.GetString(-782331302), mSys.DeviceSetup.InputName);
        // Reloading first makes LoadDeviceProbe test the newly selected device; a device already
        // probed returns from the cache at once.
        mSys.LoadDeviceSetup();
        LoadDeviceProbe(true);
    }

    internal void SelectOutputItem(ListItemEx<object> item) {
        switch (item.ItemData) {
            case AsioDriver driver:
                mSys.DeviceSetup.OutputName = driver.ToString();
                mSys.DeviceSetup.OutputID = driver.ClsId;
                mSys.DeviceSetup.OutputFormat = driver.SampleFormat;
                mSys.DeviceSetup.OutputType = SSType.Asio;
                break;
            case CorePlayer cp:
                mSys.DeviceSetup.OutputName = cp.ToString();
                mSys.DeviceSetup.OutputID = cp.Id;
                mSys.DeviceSetup.OutputFormat = cp.GetDefaultFormat(FormatType.UnSigned8Bit);
                mSys.DeviceSetup.OutputType = SSType.Core;
                break;
            case AmphionPlayer player:
                mSys.DeviceSetup.OutputName = player.ToString();
                mSys.DeviceSetup.OutputID = player.Id;
                // Amphion output is fixed to Int32 rather than a format reported by the player.
                mSys.DeviceSetup.OutputFormat = FormatType.Int32;
                mSys.DeviceSetup.OutputType = SSType.Amphion;
                break;
            default:
                // Any ItemData other than the listed player classes reaches this cast and throws
                // InvalidCastException.
                var np = (NoPlayer)item.ItemData;
                mSys.DeviceSetup.OutputName = np.Name;
                mSys.DeviceSetup.OutputID = np.ID;
                mSys.DeviceSetup.OutputType = SSType.None;
                break;
        }
        Trace.TraceInformation(ResourceStrings.GetString(-782331515), mSys.DeviceSetup.OutputName);
        mSys.LoadDeviceSetup();
        LoadDeviceProbe(false);
    }

    //
    // Lists the available input devices on a background thread
    //
    internal Task<List<ListItemEx<object>>> GetInputItemsAsync() {
        // List order is ASIO drivers, core recorders, the loopback recorder, then the None entry.
        // A failure partway returns the items added so far, possibly without the None entry.
        var task = Task.Run(() => {
            var inputs = new List<ListItemEx<object>>();
            try {
                foreach (var driver in AsioAudio.GetDriverList()) {
                    // Each item carries the device object as ItemData, which SelectInputItem later
                    // matches by type.
                    inputs.Add(new ListItemEx<object>(Resources.msgasio + driver.Name, driver, driver.Name));
                }
                foreach (var recorder in DeviceLister.ListRecorders()) {
                    inputs.Add(new ListItemEx<object>(Resources.msgcore + recorder, recorder, recorder.ToString()));
                }
                var bkRecorder = BkAudio.GetRecorder();
                inputs.Add(new ListItemEx<object>(Resources.msgloopback + bkRecorder, bkRecorder, bkRecorder.ToString()));
                var none = new NoRecorder();
                inputs.Add(new ListItemEx<object>(none.ToString(), none, none.ToString()));
            } catch (Exception ex) {
                ExceptionHandler.HandleException(ex);
            }
            return inputs;
        });
        return task;
    }

    internal Task<List<ListItemEx<object>>> GetOutputItemsAsync() {
        // Same layout as GetInputItemsAsync, with core players and the player from PlayerHolder in
        // place of recorders.
        var task = Task.Run(() => {
            var outputs = new List<ListItemEx<object>>();
            try {
                foreach (var driver in AsioAudio.GetDriverList()) {
                    outputs.Add(new ListItemEx<object>(Resources.msgasio + driver.Name, driver, driver.Name));
                }
                foreach (var player in DeviceLister.ListPlayers()) {
                    outputs.Add(new ListItemEx<object> (Resources.msgcore + player, player, player.ToString()));
                }
                var player1 = PlayerHolder.CreatePlayer();
                outputs.Add(new ListItemEx<object>(Resources.msgloopback + player1, player1, player1.ToString()));
                var none = new NoPlayer();
                outputs.Add(new ListItemEx<object>(none.ToString(), none, none.ToString()));
            } catch (Exception ex) {
                ExceptionHandler.HandleException(ex);
            }
            return outputs;
        });
        return task;
    }

    internal string GetItemName(ListItemEx<object> item) {
        // Types not listed below give an empty string.
        var result = string.Empty;
        var obj = item.ItemData;
        switch (obj) {
            // ASIO uses the driver's Name, while SelectInputItem and SelectOutputItem store
            // driver.ToString() as the setup name.
            case AsioDriver driver:
                result = driver.Name;
                break;
            case CoreRecorder recorder:
                result = recorder.ToString();
                break;
            case CorePlayer player:
                result = player.ToString();
                break;
            case AmphionPlayer amphionPlayer1:
                result = amphionPlayer1.Name;
                break;
            case AetherRecorder aetherRecorder:
                result = aetherRecorder.Name;
                break;
            case BkRecorder bkRecorder:
                result = bkRecorder.Name;
                break;
            case NoRecorder recorder1:
                result = recorder1.Name;
                break;
            case NoPlayer noPlayer:
                result = noPlayer.Name;
                break;
        }
        return result;
    }

    //
    // Probes the sample rates and formats of the selected input or output
    // device and caches the results in _ssDevices
    // 
    private void LoadDeviceProbe(bool input) {
        // Probing takes two passes. The first walks rates in _sampleRates order and formats in
        // _formats order, testing 1, 2 and the maximum channel count. It stops at the first rate
        // and format where any count passes, and later passing counts overwrite earlier ones, so
        // the last passing count of the three wins. The second pass tests that count and format at
        // every rate and caches the rates that pass.
        SoundSystem ss = mSys;
        var results = new List<StreamFormat>();
        int probe = 0;
        bool found = false;
        // Defaults kept if the first pass finds nothing, so the second pass then tests one channel
        // of UnSigned8Bit.
        var pair_input = new StreamFormat(1, 48000, FormatType.UnSigned8Bit); 
        var pair_output = new StreamFormat(1, 48000, FormatType.UnSigned8Bit);

        Trace.TraceInformation(Messages.DEVICESETUP_LOADING, input ? mSys.DeviceSetup.InputName : mSys.DeviceSetup.OutputName);
        //
        // Incase we have cached this device already just return otherwise 
        // we need to probe this device
        //
        foreach (var data in _ssDevices) {
            if (input) {
                if (data.IsInput && data.DeviceName == mSys.DeviceSetup.InputName) {
                    Trace.TraceInformation(Messages.DEVICESETUP_USING_CACHED, data.Formats.Count);
                    return;
                }
            } else {
                if (data.IsInput || data.DeviceName != mSys.DeviceSetup.OutputName) continue;
                Trace.TraceInformation(Messages.DEVICESETUP_USING_CACHED_OUTPUT, data.Formats.Count);
                return;
            }
        }
        probe = 0;
        found = false;
        //
        // Probe each format, channel, sample rate. It's the only way to be sure
        // what the device can support                
        //
        foreach (var rate in _sampleRates) {
            foreach (var format in _formats) {
                if (input) {
                    //
                    // Get the highest channel count for this rate first
                    //
                    var chl = new short[] { 1, 2, ss.Recorder.MaxChannels };
                    foreach (var i in chl) {
                        if (ss.Recorder.Test(i, rate, format)) {
                            pair_input = new StreamFormat(i, rate, format);
                            found = true;
                            Trace.TraceInformation(Messages.DEVICESETUP_STATS_INPUT, i, rate, format);
                        }
                    }
                } else {
                    var chl = new short[] { 1, 2, ss.Player.MaxChannels };
                    foreach (var i in chl) {
                        if (ss.Player.Test(i, rate, format)) {
                            pair_output = new StreamFormat(i, rate, format);
                            found = true;
                            Trace.TraceInformation(Messages.DEVICESETUP_STATS_OUTPUT, i, rate, format);
                        }
                    }
                }
                probe++;
                // The first pass reports up to 50 percent over 6 rates times 5 formats; a hit at
                // the first combination gives 50 × 1 / 30, truncated to 1.
                OnProgress((short)Math.Min(100,(50.0 * probe / (_sampleRates.Length * _formats.Length))));
                if (found) break;
            }
            if (found) break;
        }

        //
        // Now probe again with this format to find every sample rate
        // the device supports
        //
        foreach (var rate in _sampleRates) {
            if (input) {
                if (ss.Recorder.Test(pair_input.Channels, rate, pair_input.SampleFormat)) {
                    results.Add(new StreamFormat(pair_input.Channels, rate, pair_input.SampleFormat));
                    Trace.TraceInformation(Messages.DEVICESETUP_TEST_INPUT, pair_input.Channels, rate, pair_input.SampleFormat);
                } else {
                    Trace.TraceInformation(Messages.DEVICESETUP_NOMATCH_INPUT, pair_input.Channels, rate, pair_input.SampleFormat);
                }
            } else {
                if (ss.Player.Test(pair_output.Channels, rate, pair_output.SampleFormat)) {
                    results.Add(new StreamFormat(pair_output.Channels, rate, pair_output.SampleFormat));
                    Trace.TraceInformation(Messages.DEVICESETUP_TEST_OUTPUT, pair_output.Channels, rate, pair_output.SampleFormat);
                } else {
                    Trace.TraceInformation(Messages.DEVICESETUP_NOMATCH_OUTPUT, pair_output.Channels, rate, pair_output.SampleFormat);
                }
            }

            probe++;
            // The second pass keeps counting from the first pass's total but divides by the 6
            // rates. After a hit at probe 1, the next six reports are 16, 25, 33, 41, 50 and 58.
            // Math.Min caps the value at 100, for example when the first pass ran all 30
            // combinations.
            OnProgress((short)Math.Min(100, (50.0 * probe / _sampleRates.Length)));
        }
        //
        // Cache the results as a new entry in the _ssDevices list
        //
        var dev = input ? mSys.DeviceSetup.InputName: mSys.DeviceSetup.OutputName;
        // Results are cached even when empty, so a device that failed every rate is not probed
        // again.
        _ssDevices.Add(new DeviceFormatCache(dev, input, results));
    }

    private void OnProgress(short percent) {
        // Handlers run synchronously on whatever thread is running the probe.
        OnLoadProgress.Invoke(this, new ProgressEventArgs(percent));
    }

    internal void DisposeAetherRecorder() {
        // Releases the Aether recorder only when the global sound system's recorder is not an
        // Aether one.
        if (!SoundSystem.gSys.Recorder.IsAether) {
            AetherAudio.DisposeRecorder();
        }
    }

    //Protected implementation of Dispose pattern. 
    protected void ReleaseSettingsDialog(bool disposing) {
        if (mDisposed) return;
        if (disposing) {
            // The form is disposed only on the disposing path, while the flag below is set either
            // way.
            mDeviceSetupForm?.Dispose();
            mDeviceSetupForm = null;
        }
        mDisposed = true;
    }

    public void Dispose() {
        ReleaseSettingsDialog(true);
        GC.SuppressFinalize(this);
    }
}
