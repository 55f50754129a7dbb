/*
 * Holds one named set of measurement options and per-channel microphone settings, keeps a dirty
 * flag for them, and stores them as ".dms" files in the measurement setup folder. Each setter
 * writes only when the value differs, then sets Changed, which raises ChangedEvent; MicSetup
 * entries forward their own change events into that same flag. Load builds a default instance and
 * overlays stored keys; SaveAs writes the same keys back. DeviceSetup has to be known before the
 * channel loops run, because the channel count is read from the named device setup. VUOptions
 * equality decides whether assigning VuOptions counts as a change.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using static IxvoRix.AudioFile;
using PrideRia.Domain.Audio;
using PrideRia.Services;

namespace PrideRia.App.Measurement
{
    /// <summary>
    /// Settings container whose constructor fills every field with defaults through the property
    /// setters, then clears the dirty flag.
    /// </summary>
    public class MeasurementSetup
    {
        /// <summary>
        /// Starts with an empty delegate so Changed can invoke it without a null check while no one
        /// has subscribed.
        /// </summary>
        public event EventHandler ChangedEvent = delegate { };

        private bool changed;
        private string name;
        private string description;
        private StimulusType stimulus;
        private string userDefinedStimulus;
        private bool intermittent;
        private bool playStimulus;
        private int length;
        private ReceiverType receiver;
        private short loopbackChannel;
        private float playBackVolume;
        private int preAverage;
        private string deviceSetup;
        private float gainExternalOut;
        private VUOptions vuOptions;
        private string levelCal;
        private string systemCal;
        private float temperature;
        private float humidity;
        private float pressure;
        private string project;
        private string group;
        private string position;
        private string engineer;
        private string copyright;
        private string comments;
        private int sourceNo;
        private int receiverNo;
        private int rotation;
        private int rotationStep;
        private float posX;
        private float posY;
        private float posZ;
        private bool skipDeconvolution;
        private bool autoMeasure;
        private bool triggerStart;
        private bool fullScreen;
        private bool autoSave;
        private float triggerLevel;
        private int preTrigger;
        private float countDown;
        private int measurementCount;
        private string folder;
        private bool addToProject;

        /// <summary>
        /// Per-channel microphone settings keyed by input channel number, filled lazily by
        /// Microphone(short).
        /// </summary>
        private readonly Dictionary<short, MicSetup> microphones = new Dictionary<short, MicSetup>();
        /// <summary>
        /// Guards only the lookup-or-create in Microphone; other members read the dictionary
        /// without taking it.
        /// </summary>
        private readonly object Lock = new object();

        public MeasurementSetup()
        {
            Initialize();
        }

        #region Properties

        /// <summary>
        /// Dirty flag: assigning true raises ChangedEvent, even when it was already true, while
        /// assigning false is silent, so clearing it never notifies listeners.
        /// </summary>
        public bool Changed
        {
            get => changed;
            set
            {
                changed = value;
                if (changed) ChangedEvent(this, new EventArgs());
            }
        }

        public string Name { get => name; set { if (name != value) { name = value; Changed = true; } } }
        public string Description { get => description; set { if (description != value) { description = value; Changed = true; } } }
        public StimulusType Stimulus { get => stimulus; set { if (stimulus != value) { stimulus = value; Changed = true; } } }
        public string UserDefinedStimulus { get => userDefinedStimulus; set { if (userDefinedStimulus != value) { userDefinedStimulus = value; Changed = true; } } }
        public bool Intermittent { get => intermittent; set { if (intermittent != value) { intermittent = value; Changed = true; } } }
        public bool PlayStimulus { get => playStimulus; set { if (playStimulus != value) { playStimulus = value; Changed = true; } } }
        public int Length { get => length; set { if (length != value) { length = value; Changed = true; } } }
        public ReceiverType Receiver { get => receiver; set { if (receiver != value) { receiver = value; Changed = true; } } }
        public short LoopbackChannel { get => loopbackChannel; set { if (loopbackChannel != value) { loopbackChannel = value; Changed = true; } } }
        public float PlayBackVolume { get => playBackVolume; set { if (playBackVolume != value) { playBackVolume = value; Changed = true; } } }
        public int PreAverage { get => preAverage; set { if (preAverage != value) { preAverage = value; Changed = true; } } }
        public string DeviceSetup { get => deviceSetup; set { if (deviceSetup != value) { deviceSetup = value; Changed = true; } } }
        public float GainExternalOut { get => gainExternalOut; set { if (gainExternalOut != value) { gainExternalOut = value; Changed = true; } } }
        /// <summary>
        /// Builds a new list on each read, holding the keys of the selected microphones sorted
        /// ascending, because dictionary order is not guaranteed; for example, selected channels 2
        /// and 0 give [0, 2]. Channels that have never been created through Microphone are not
        /// listed.
        /// </summary>
        public List<short> SelectedChannels
        {
            get
            {
                List<short> yd = new List<short>();
                foreach (KeyValuePair<short, MicSetup> kvp in microphones)
                {
                    if (kvp.Value.Selected) yd.Add(kvp.Key);
                }
                yd.Sort();
                return yd;
            }
        }
        /// <summary>
        /// VUOptions is a struct, so this comparison uses its overloaded != over all six fields,
        /// and a copy with equal fields does not mark the setup changed.
        /// </summary>
        public VUOptions VuOptions { get => vuOptions; set { if (vuOptions != value) { vuOptions = value; Changed = true; } } }
        public string LevelCal { get => levelCal; set { if (levelCal != value) { levelCal = value; Changed = true; } } }
        public string SystemCal { get => systemCal; set { if (systemCal != value) { systemCal = value; Changed = true; } } }
        public float Temperature { get => temperature; set { if (temperature != value) { temperature = value; Changed = true; } } }
        public float Humidity { get => humidity; set { if (humidity != value) { humidity = value; Changed = true; } } }
        public float Pressure { get => pressure; set { if (pressure != value) { pressure = value; Changed = true; } } }
        public string Project { get => project; set { if (project != value) { project = value; Changed = true; } } }
        public string Group { get => group; set { if (group != value) { group = value; Changed = true; } } }
        public string Position { get => position; set { if (position != value) { position = value; Changed = true; } } }
        public string Engineer { get => engineer; set { if (engineer != value) { engineer = value; Changed = true; } } }
        public string Copyright { get => copyright; set { if (copyright != value) { copyright = value; Changed = true; } } }
        public string Comments { get => comments; set { if (comments != value) { comments = value; Changed = true; } } }
        public int SourceNo { get => sourceNo; set { if (sourceNo != value) { sourceNo = value; Changed = true; } } }
        public int ReceiverNo { get => receiverNo; set { if (receiverNo != value) { receiverNo = value; Changed = true; } } }
        public int Rotation { get => rotation; set { if (rotation != value) { rotation = value; Changed = true; } } }
        public int RotationStep { get => rotationStep; set { if (rotationStep != value) { rotationStep = value; Changed = true; } } }
        public float PosX { get => posX; set { if (posX != value) { posX = value; Changed = true; } } }
        public float PosY { get => posY; set { if (posY != value) { posY = value; Changed = true; } } }
        public float PosZ { get => posZ; set { if (posZ != value) { posZ = value; Changed = true; } } }
        public bool SkipDeconvolution { get => skipDeconvolution; set { if (skipDeconvolution != value) { skipDeconvolution = value; Changed = true; } } }
        public bool AutoMeasure { get => autoMeasure; set { if (autoMeasure != value) { autoMeasure = value; Changed = true; } } }
        public bool TriggerStart { get => triggerStart; set { if (triggerStart != value) { triggerStart = value; Changed = true; } } }
        public bool FullScreen { get => fullScreen; set { if (fullScreen != value) { fullScreen = value; Changed = true; } } }
        public bool AutoSave { get => autoSave; set { if (autoSave != value) { autoSave = value; Changed = true; } } }
        public float TriggerLevel { get => triggerLevel; set { if (triggerLevel != value) { triggerLevel = value; Changed = true; } } }
        public int PreTrigger { get => preTrigger; set { if (preTrigger != value) { preTrigger = value; Changed = true; } } }
        public float CountDown { get => countDown; set { if (countDown != value) { countDown = value; Changed = true; } } }
        public int MeasurementCount { get => measurementCount; set { if (measurementCount != value) { measurementCount = value; Changed = true; } } }
        public string Folder { get => folder; set { if (folder != value) { folder = value; Changed = true; } } }
        public bool AddToProject { get => addToProject; set { if (addToProject != value) { addToProject = value; Changed = true; } } }

        /// <summary>
        /// Creates a DeviceSetup, loads the one named by DeviceSetup and disposes it on every read,
        /// so repeated reads repeat the load; the result follows whatever that named setup reports
        /// at the time of the read.
        /// </summary>
        public int InputChannels
        {
            get
            {
                int inputChannels = 0;
                using (DeviceSetup devSetup = new DeviceSetup())
                {
                    devSetup.Load(DeviceSetup);
                    inputChannels = devSetup.InputChannels;
                }
                return inputChannels;
            }
        }
        /// <summary>
        /// Same load-read-dispose pattern as InputChannels, returning the output channel count
        /// instead.
        /// </summary>
        public int OutputChannels
        {
            get
            {
                int outputChannels = 0;
                using (DeviceSetup devSetup = new DeviceSetup())
                {
                    devSetup.Load(DeviceSetup);
                    outputChannels = devSetup.OutputChannels;
                }
                return outputChannels;
            }
        }

        #endregion

        /// <summary>
        /// Returns the settings for a channel, creating and registering them on first request. A
        /// new entry is wired to set this setup's Changed before its ReceiverNo and Angle are
        /// assigned, so creating a channel whose computed values differ from the MicSetup defaults
        /// marks the setup changed.
        /// </summary>
        public MicSetup Microphone(short channel)
        {
            lock (Lock)
            {
                if (!microphones.TryGetValue(channel, out MicSetup mic))
                {
                    mic = new MicSetup();
                    mic.ChangedEvent += (_, __) => Changed = true;
                    // Channels are grouped by how many fit one receiver display; this count is
                    // used as a divisor, so it has to be nonzero.
                    int receiverChannels = VuMeterPresenter.GetChannelsPerDisplay(Receiver);
                    // Integer division assigns consecutive receiver numbers per group; with 2
                    // channels per display and ReceiverNo 1, channel 3 gives 1 + 3 / 2 = 2.
                    mic.ReceiverNo = ReceiverNo + channel / receiverChannels;
                    // Evaluated as (channel / receiverChannels) * RotationStep, so every channel
                    // in one group shares an angle; with Rotation 0, RotationStep 15 and 2
                    // channels per display, channel 3 gets 0 + 1 * 15 = 15.
                    mic.Angle = Rotation + channel / receiverChannels * RotationStep;
                    Trace.TraceInformation("adding mic with channel = " + channel);
                    try
                    {
                        // The add failure is logged with the current count and not rethrown, and
                        // the new mic is returned anyway.
                        microphones.Add(channel, mic);
                    }
                    catch (Exception e)
                    {
                        Trace.TraceInformation("MicSetup count add " + microphones.Count);
                        Trace.TraceError(e.Message);
                    }
                }
                return mic;
            }
        }

        /// <summary>
        /// Recomputes receiver numbers and/or angles for all channels with the same grouping
        /// formula Microphone uses, for example after ReceiverNo, Rotation, RotationStep or
        /// Receiver change. It indexes keys 0 to Count-1, so it relies on the channels being
        /// numbered contiguously from zero, as the Load loop creates them.
        /// </summary>
        public void RenumberMics(bool rcvr, bool angle)
        {
            int receiverChannels = VuMeterPresenter.GetChannelsPerDisplay(Receiver);
            for (int i = 0; i < microphones.Count; i++)
            {
                // Each assignment raises the mic's change event, which marks the whole setup
                // changed whenever a value actually moves.
                if (rcvr) microphones[(short)i].ReceiverNo = ReceiverNo + i / receiverChannels;
                if (angle) microphones[(short)i].Angle = Rotation + i / receiverChannels * RotationStep;
            }
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Setup files live in the measurement setup folder under the setup name plus ".dms"; the
        /// default setup uses the name "&lt;Default Setup&gt;".
        /// </summary>
        internal static string GetSetupPath(string name) => Path.Combine(PathUtil.GetMeasurementSetupFolder(), name + ".dms");
        /// <summary>
        /// Loads every ".dms" file in the setup folder as a preset, leaving out the default setup
        /// by both its stored name and its file path. An exception while enumerating is passed to
        /// ExceptionHandler, and the presets gathered before it are still returned.
        /// </summary>
        public static List<MeasurementSetup> GetPresets()
        {
            List<MeasurementSetup> setupList = new List<MeasurementSetup>();
            try
            {
                IEnumerable<string> fileList = Directory.EnumerateFiles(PathUtil.GetMeasurementSetupFolder(), "*.dms");
                foreach (string file in fileList)
                {
                    // Load swallows its own errors, so a file that fails before its name is read
                    // comes back named "<Default Setup>" and is filtered out by the name test
                    // below.
                    MeasurementSetup ms = MeasurementSetup.Load(file);
                    // Both checks are needed because SaveAs stores the current Name rather than
                    // the file name, so the file name and the stored name can differ; the matching
                    // file is loaded a second time to produce the instance that is added.
                    if (ms.Name != "<Default Setup>" && file != GetSetupPath("<Default Setup>")) setupList.Add(MeasurementSetup.Load(file));
                }
            }
            catch (Exception exception)
            {
                ExceptionHandler.HandleException(exception);
            }
            return setupList;
        }

        /// <summary>
        /// Reads the stored default setup if its file exists, otherwise returns a fresh instance
        /// with the Initialize defaults and Changed false.
        /// </summary>
        public static MeasurementSetup GetDefaultSetup()
        {
            MeasurementSetup setup;
            string setupPath = GetSetupPath("<Default Setup>");
            if (File.Exists(setupPath)) setup = Load(setupPath);
            else setup = new MeasurementSetup();
            return setup;
        }

        /// <summary>
        /// Starts from Initialize defaults and replaces each value found in the file, passing the
        /// current value as the fallback for missing keys, so older files without newer keys still
        /// load. Any failure is wrapped in a FileLoadException naming the path and passed to
        /// ExceptionHandler, and the partly filled setup is still returned. SourceNo, ReceiverNo,
        /// Rotation and the PosX/PosY/PosZ values are neither read here nor written by SaveAs, so
        /// they keep their defaults.
        /// </summary>
        public static MeasurementSetup Load(string path)
        {
            MeasurementSetup setup = new MeasurementSetup();
            try
            {
                using DataStore dataStore = new DataStore(path);
                setup.Name = dataStore.GetValue("MS_Name", setup.Name);
                setup.Description = dataStore.GetValue("MS_Description", setup.Description);
                // The enum type is inferred from the fallback argument; SaveAs stores the enum as
                // its string name.
                setup.Stimulus = dataStore.GetValue("MS_Stimulus", setup.Stimulus);
                setup.UserDefinedStimulus = dataStore.GetValue("MS_UserDefinedStimulus", setup.UserDefinedStimulus);
                setup.Intermittent = dataStore.GetValue("MS_Intermittent", setup.Intermittent);
                setup.PlayStimulus = dataStore.GetValue("MS_PlayStimulus", setup.PlayStimulus);
                setup.Length = dataStore.GetValue("MS_Length", setup.Length);
                setup.Receiver = dataStore.GetValue<ReceiverType>("MS_Receiver", setup.Receiver);
                setup.LoopbackChannel = dataStore.GetValue("MS_LoopbackChannel", setup.LoopbackChannel);
                setup.PlayBackVolume = dataStore.GetValue("MS_PlayBackVolume", setup.PlayBackVolume);
                setup.PreAverage = dataStore.GetValue("MS_PreAvg", setup.PreAverage);
                // Must be read before the channel loop, because InputChannels loads the device
                // setup named here to decide how many channels to read.
                setup.DeviceSetup = dataStore.GetValue("MS_DeviceSetup", setup.DeviceSetup);
                setup.GainExternalOut = dataStore.GetValue("MS_GainExternalOut", setup.GainExternalOut);
                int inputChannels = setup.InputChannels;
                for (short i = 0; i < inputChannels; i++)
                {
                    // Keys are built with the invariant culture so the channel digits match what
                    // SaveAs wrote, e.g. channel 3 gives "MS_Ch3_Gain".
                    string MS = "MS_Ch" + i.ToString(Cultures.InvariantCulture) + "_";
                    // Creating each mic here assigns its ReceiverNo and Angle from the grouping
                    // formula first; the stored values read below override them when present.
                    MicSetup mic = setup.Microphone(i);
                    mic.Selected = dataStore.GetValue(MS + "Selected", mic.Selected);
                    mic.Gain = dataStore.GetValue(MS + "Gain", mic.Gain);
                    mic.SRDist = dataStore.GetValue(MS + "SRDist", mic.SRDist);
                    mic.Response = dataStore.GetValue(MS + "Response", mic.Response);
                    mic.ProbeDist = dataStore.GetValue(MS + "ProbeDist", mic.ProbeDist);
                    mic.ReceiverNo = dataStore.GetValue(MS + "ReceiverNo", mic.ReceiverNo);
                    mic.Angle = dataStore.GetValue(MS + "Angle", mic.Angle);
                }
                setup.LevelCal = dataStore.GetValue("MS_LevelCal", setup.LevelCal);
                setup.SystemCal = dataStore.GetValue("MS_SystemCal", setup.SystemCal);
                // Rebuilt as a whole struct because its fields can only be set together here; the
                // stored key names do not follow the field names (MS_VURate to Scale, MS_VUHold to
                // Attack, and so on), and this mapping has to stay the same as in SaveAs.
                setup.VuOptions = new VUOptions
                {
                    Scale = dataStore.GetValue("MS_VURate", setup.VuOptions.Scale),
                    Attack = dataStore.GetValue("MS_VUHold", setup.VuOptions.Attack),
                    Threshold = dataStore.GetValue("MS_VUWidth", setup.VuOptions.Threshold),
                    Hold = dataStore.GetValue("MS_VUHeight", setup.VuOptions.Hold),
                    Range = dataStore.GetValue("MS_VUAvg", setup.VuOptions.Range),
                    Peak = dataStore.GetValue("MS_ShowVU", setup.VuOptions.Peak)
                };
                setup.Temperature = dataStore.GetValue("MS_Temperature", setup.Temperature);
                setup.Humidity = dataStore.GetValue("MS_Humidity", setup.Humidity);
                setup.Pressure = dataStore.GetValue("MS_Pressure", setup.Pressure);
                setup.Project = dataStore.GetValue("MS_Project", setup.Project);
                setup.Group = dataStore.GetValue("MS_Group", setup.Group);
                setup.Position = dataStore.GetValue("MS_Position", setup.Position);
                setup.Engineer = dataStore.GetValue("MS_Engineer", setup.Engineer);
                setup.Copyright = dataStore.GetValue("MS_Copyright", setup.Copyright);
                setup.Comments = dataStore.GetValue("MS_Comments", setup.Comments);
                setup.RotationStep = dataStore.GetValue("MS_RotationStep", setup.RotationStep);
                setup.SkipDeconvolution = dataStore.GetValue("MS_SkipDECONV", setup.SkipDeconvolution);
                setup.AutoMeasure = dataStore.GetValue("MS_AutoMeasure", setup.AutoMeasure);
                setup.TriggerStart = dataStore.GetValue("MS_TriggerStart", setup.TriggerStart);
                setup.FullScreen = dataStore.GetValue("MS_FullScreen", setup.FullScreen);
                setup.AutoSave = dataStore.GetValue("MS_AutoSave", setup.AutoSave);
                setup.AddToProject = dataStore.GetValue("MS_AddToProject", setup.AddToProject);
                setup.TriggerLevel = dataStore.GetValue("MS_TriggerLevel", setup.TriggerLevel);
                setup.PreTrigger = dataStore.GetValue("MS_PreTrigger", setup.PreTrigger);
                setup.CountDown = dataStore.GetValue("MS_CountDown", setup.CountDown);
                setup.MeasurementCount = dataStore.GetValue("MS_Count", setup.MeasurementCount);
                setup.Folder = dataStore.GetValue("MS_Folder", setup.Folder);
                // A stored folder that no longer exists falls back to the user's personal folder.
                if (!Directory.Exists(setup.Folder)) setup.Folder = PathUtil.GetPersonalPath();
                // Read last on purpose: every setter above may have set Changed, and this line
                // replaces that with the flag stored in the file, defaulting to false.
                setup.Changed = dataStore.GetValue("MS_Changed", false);
            }
            catch (Exception exception)
            {
                ExceptionHandler.HandleException(new FileLoadException("unable to load measurementSetup", path, exception));
            }
            return setup;
        }

        /// <summary>
        /// Writes to the file named after the current Name, replacing the preset of that name if it
        /// exists.
        /// </summary>
        public void Save()
        {
            SaveAs(Name);
        }

        /// <summary>
        /// Writes every persisted setting to the file for the given name. The stored MS_Name is the
        /// current Name, not the name argument, so saving under a new name does not rename the
        /// setup itself. Keys have to match those read in Load.
        /// </summary>
        public void SaveAs(string name)
        {
            using DataStore dataStore = new DataStore(GetSetupPath(name));
            dataStore.SetValue("MS_Name", Name);
            dataStore.SetValue("MS_Description", Description);
            // MS_Changed is written before the channel loop, where Microphone(i) can still create
            // entries and set Changed on this instance.
            dataStore.SetValue("MS_Changed", Changed);
            // Enums are stored by name, which Load turns back into the enum value.
            dataStore.SetValue("MS_Stimulus", Stimulus.ToString());
            dataStore.SetValue("MS_UserDefinedStimulus", UserDefinedStimulus);
            dataStore.SetValue("MS_Intermittent", Intermittent);
            dataStore.SetValue("MS_PlayStimulus", PlayStimulus);
            dataStore.SetValue("MS_Length", Length);
            dataStore.SetValue("MS_Receiver", Receiver.ToString());
            dataStore.SetValue("MS_LoopbackChannel", LoopbackChannel);
            dataStore.SetValue("MS_PlayBackVolume", PlayBackVolume);
            dataStore.SetValue("MS_PreAvg", PreAverage);
            dataStore.SetValue("MS_DeviceSetup", DeviceSetup);
            dataStore.SetValue("MS_GainExternalOut", GainExternalOut);
            // The loop condition reads InputChannels on every pass, and each read loads the device
            // setup again.
            for (short i = 0; i < InputChannels; i++)
            {
                string MS = "MS_Ch" + i.ToString(Cultures.InvariantCulture) + "_";
                MicSetup mics = Microphone(i);
                dataStore.SetValue(MS + "Selected", mics.Selected);
                dataStore.SetValue(MS + "Gain", mics.Gain);
                dataStore.SetValue(MS + "SRDist", mics.SRDist);
                dataStore.SetValue(MS + "Response", mics.Response);
                dataStore.SetValue(MS + "ProbeDist", mics.ProbeDist);
                dataStore.SetValue(MS + "ReceiverNo", mics.ReceiverNo);
                dataStore.SetValue(MS + "Angle", mics.Angle);
            }

            dataStore.SetValue("MS_LevelCal", LevelCal);
            dataStore.SetValue("MS_SystemCal", SystemCal);
            // Same field-to-key mapping as in Load: Scale to MS_VURate, Attack to MS_VUHold,
            // Threshold to MS_VUWidth, Hold to MS_VUHeight, Range to MS_VUAvg and Peak to
            // MS_ShowVU.
            dataStore.SetValue("MS_VURate", VuOptions.Scale);
            dataStore.SetValue("MS_VUHold", VuOptions.Attack);
            dataStore.SetValue("MS_VUWidth", VuOptions.Threshold);
            dataStore.SetValue("MS_VUHeight", VuOptions.Hold);
            dataStore.SetValue("MS_VUAvg", VuOptions.Range);
            dataStore.SetValue("MS_ShowVU", VuOptions.Peak);
            dataStore.SetValue("MS_Temperature", Temperature);
            dataStore.SetValue("MS_Humidity", Humidity);
            dataStore.SetValue("MS_Pressure", Pressure);
            dataStore.SetValue("MS_Project", Project);
            dataStore.SetValue("MS_Group", Group);
            dataStore.SetValue("MS_Position", Position);
            dataStore.SetValue("MS_Engineer", Engineer);
            dataStore.SetValue("MS_Copyright", Copyright);
            dataStore.SetValue("MS_Comments", Comments);
            dataStore.SetValue("MS_RotationStep", RotationStep);
            dataStore.SetValue("MS_SkipDECONV", SkipDeconvolution);
            dataStore.SetValue("MS_AutoMeasure", AutoMeasure);
            dataStore.SetValue("MS_TriggerStart", TriggerStart);
            dataStore.SetValue("MS_FullScreen", FullScreen);
            dataStore.SetValue("MS_AutoSave", AutoSave);
            dataStore.SetValue("MS_AddToProject", AddToProject);
            dataStore.SetValue("MS_TriggerLevel", TriggerLevel);
            dataStore.SetValue("MS_PreTrigger", PreTrigger);
            dataStore.SetValue("MS_CountDown", CountDown);
            dataStore.SetValue("MS_Count", MeasurementCount);
            dataStore.SetValue("MS_Folder", Folder);
        }

        /// <summary>
        /// Assigns defaults through the property setters, so each differing value raises
        /// ChangedEvent, which at construction time reaches only the empty delegate; the last step
        /// clears the flag so a new setup starts unchanged.
        /// </summary>
        private void Initialize()
        {
            // This name is the marker GetPresets and GetDefaultSetup use to recognise the default
            // setup.
            Name = "<Default Setup>";
            Description = string.Empty;
            Stimulus = StimulusType.MLS_16;
            UserDefinedStimulus = string.Empty;
            Intermittent = false;
            PlayStimulus = true;
            Length = 17;
            Receiver = ReceiverType.Monaural_1;
            LoopbackChannel = -1;
            PlayBackVolume = -30;
            PreAverage = 1;
            // Reads the global sound system's current device setup, so constructing a
            // MeasurementSetup needs that global to be in place.
            DeviceSetup = SoundSystem.gSys.DeviceSetup.Name;
            GainExternalOut = 0;
            LevelCal = null;
            SystemCal = null;
            Temperature = 20;
            Humidity = 60;
            Pressure = 1013;
            Project = "Measurement #";
            Position = string.Empty;
            Engineer = string.Empty;
            Copyright = string.Empty;
            Comments = string.Empty;
            Group = "MyTests";
            SourceNo = 1;
            ReceiverNo = 1;
            Rotation = 0;
            RotationStep = 0;
            PosX = 0;
            PosY = 0;
            PosZ = 0;
            SkipDeconvolution = false;
            AutoMeasure = false;
            TriggerStart = false;
            FullScreen = false;
            AutoSave = false;
            AddToProject = false;
            TriggerLevel = -20f;
            PreTrigger = 0;
            CountDown = 0;
            MeasurementCount = 5;
            Folder = PathUtil.GetPersonalPath();
            VUOptions vuOptions = new VUOptions()
            {
                Scale = -.001f,
                Attack = -3,
                Threshold = -20,
                Hold = 60,
                Range = 250,
                Peak = false
            };
            VuOptions = vuOptions;
            // Must stay last so the changes raised by the assignments above do not leave the new
            // setup marked dirty.
            Changed = false;
        }
    }

    /// <summary>
    /// Per-channel microphone settings. Each setter raises ChangedEvent only when the value
    /// differs; the class keeps no dirty flag of its own and relies on the owning MeasurementSetup
    /// subscribing in Microphone. The field initialisers are the defaults a newly created channel
    /// starts from.
    /// </summary>
    public class MicSetup
    {
        /// <summary>
        /// Empty delegate lets the setters invoke the event before any subscriber is attached.
        /// </summary>
        public event EventHandler ChangedEvent = delegate { };
        /// <summary>
        /// New channels start selected, so every created channel shows in SelectedChannels until it
        /// is deselected.
        /// </summary>
        private bool selected = true;
        private int receiverNo;
        private int angle;
        private float gain;
        private float srDist = -1;
        private float probDist = 12;
        private string response = string.Empty;

        public bool Selected
        {
            get => selected;
            set { if (selected != value) { selected = value; ChangedEvent(this, new EventArgs()); } }
        }
        public int ReceiverNo
        {
            get => receiverNo;
            set { if (receiverNo != value) { receiverNo = value; ChangedEvent(this, new EventArgs()); } }
        }
        public int Angle
        {
            get => angle;
            set { if (angle != value) { angle = value; ChangedEvent(this, new EventArgs()); } }
        }
        public float Gain
        {
            get => gain;
            set { if (gain != value) { gain = value; ChangedEvent(this, new EventArgs()); } }
        }
        public float SRDist
        {
            get => srDist;
            set { if (srDist != value) { srDist = value; ChangedEvent(this, new EventArgs()); } }
        }
        public float ProbeDist
        {
            get => probDist;
            set { if (probDist != value) { probDist = value; ChangedEvent(this, new EventArgs()); } }
        }
        public string Response
        {
            get => response;
            set { if (response != value) { response = value; ChangedEvent(this, new EventArgs()); } }
        }
    }

    /// <summary>
    /// Display options for the level meter, compared field by field so the VuOptions setter can
    /// tell whether a new value differs.
    /// </summary>
    public struct VUOptions : IEquatable<VUOptions>
    {
        internal float Scale;
        internal int Attack;
        internal int Threshold;
        internal int Hold;
        internal int Range;
        internal bool Peak;

        /// <summary>
        /// Two options are equal only when all six fields match; float Scale is compared exactly.
        /// </summary>
        public bool Equals(VUOptions obj) => Scale == obj.Scale && Attack == obj.Attack && Threshold == obj.Threshold &&
            Hold == obj.Hold && Range == obj.Range && Peak == obj.Peak;

        /// <summary>
        /// Used by the VuOptions setter through !=; it routes through the field-by-field Equals
        /// above.
        /// </summary>
        public static bool operator ==(VUOptions left, VUOptions right) => left.Equals(right);

        public static bool operator !=(VUOptions left, VUOptions right) => !(left == right);

        public override bool Equals(object obj) => base.Equals(obj);

        public override int GetHashCode() => base.GetHashCode();
    }
}
