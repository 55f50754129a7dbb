/*
 * Holds one process-wide audio system: a recorder and a player built from a device setup, plus a
 * manifold over the recorder that passes its data on to subscribers. CreateSoundSystem finds a
 * setup name, trying the argument, then the settings, then a freshly saved default. It then
 * creates or reinitialises the shared instance and assigns a loaded DeviceSetup. That assignment
 * rebuilds recorder, manifold and player in LoadDeviceSetup and decides the calibrated flag.
 * Sample rate and formats are cached in fields and pushed to the devices only when they change.
 * Process and Import walk recorded or imported channels in groups of po.InputChannels, copy each
 * microphone's data into the prototype audio file, and hand each group to
 * ProcHelper.ProcessMeasurement, collecting output file names on success.
 */
using IxvoRix;
using CalibrationType = IxvoRix.AudioFile.CalibrationType;
using FormatType = IxvoRix.AudioFile.FormatType;
using RateType = IxvoRix.AudioFile.RateType;
using System;
using PrideRia.App.Measurement;
using PrideRia.App.Settings;
using PrideRia.Domain.Audio.Core;
using PrideRia.Domain.Audio.Asio;
using PrideRia.Domain.Audio.Aether;
using PrideRia.Domain.Audio.BkSlm;
using PrideRia.Domain.Audio.None;
using PrideRia.Services;
using System.Collections.Generic;
using PrideRia.Domain.Audio.Amphion;
using AsioPlayer = PrideRia.Domain.Audio.Asio.AsioPlayer;
using AsioRecorder = PrideRia.Domain.Audio.Asio.AsioRecorder;
using CorePlayer = PrideRia.Domain.Audio.Core.CorePlayer;
using CoreRecorder = PrideRia.Domain.Audio.Core.CoreRecorder;

namespace PrideRia.Domain.Audio
{
	public class SoundSystem : IDisposable
	{
		#region Fields, Events
		/// <summary>
		/// Name of the fallback device setup; a setup with this name is never reported as
		/// calibrated.
		/// </summary>
		public const string DDS_DEFAULT = "default";
		public event EventHandler Busy;
		/// <summary>
		/// Re-raised from the current device setup through HandleLevelCalUpdate, keeping the setup
		/// as sender; SystemCalUpdate is re-raised with this object as sender.
		/// </summary>
		public event EventHandler LevelCalUpdate;
		public event EventHandler SystemCalUpdate;
		public event EventHandler RecordingComplete;

		protected Recorder _recorder;
		protected Player _player;
		protected Manifold _manifold;
		protected DeviceSetup _devicesetup;
		protected RateType _sampleRate;
		protected FormatType _inputFormat;
		protected FormatType _outputFormat;
		protected bool _calibrated;
		#endregion Fields, Events

		#region Constructors
		/// <summary>
		/// Internal, so callers get the shared instance through gSys or CreateSoundSystem.
		/// Initialize assigns an empty DeviceSetup, and that setter already builds recorder,
		/// manifold and player.
		/// </summary>
		internal SoundSystem() : base()
		{
			_isDisposed = false;
			Initialize();
		}
		#endregion Constructors

		#region Menu functions
		/// <summary>
		/// Shared instance that gSys reads and writes and CreateSoundSystem creates or
		/// reinitialises; only the lazy creation in gSys takes myLock.
		/// </summary>
		private static SoundSystem instance = null;
		private static readonly object myLock = new object();

		/// <summary>
		/// Returns E_OK or the error from validating the requested setup. Exceptions go to
		/// ExceptionHandler and the return keeps its last value. Example: with an empty argument
		/// and an empty Settings.DeviceSetup, a default setup is saved, the name becomes
		/// DDS_DEFAULT, and that setup is loaded.
		/// </summary>
		public static Error CreateSoundSystem(string deviceSetup)
		{
			Error err = Error.E_OK;

			try
			{
				// check if device setup to activate is set
				if (string.IsNullOrEmpty(deviceSetup))
				{
					deviceSetup = PrideRia.App.Settings.Settings.Instance().DeviceSetup;
				}

				if (string.IsNullOrEmpty(deviceSetup))
				{
					// no device setup defined create and save default
					CreateDefaultDeviceSetup();
					deviceSetup = PrideRia.App.Settings.Settings.Instance().DeviceSetup;
				}

				// An existing instance keeps its identity, so holders of the reference see the new
				// devices; ReInit first disposes the old devices and setup.
				if (instance != null)
				{
					// reinit soundsystem if already created
					instance.ReInit();
				}
				else
				{
					// create a new one
					instance = new SoundSystem();
				}

				// When validation fails, the settings switch to a newly saved default setup and
				// the name is re-read. err still holds the failure code, so the caller learns of
				// the fallback while the instance is configured anyway.
				err = DeviceSetup.LoadAndValidate(deviceSetup);
				if (err != Error.E_OK)
				{
					if (PrideRia.App.Settings.Settings.Instance().DeviceSetup == DDS_DEFAULT)
					{
						CreateDefaultDeviceSetup();
					}
					else
					{
						CreateDefaultDeviceSetup();
					}
					deviceSetup = PrideRia.App.Settings.Settings.Instance().DeviceSetup;
				}

				// Loaded by the resolved name, which CreateDefaultDeviceSetup may have
				// replaced with the default.
				DeviceSetup DSet = new DeviceSetup();
				DSet.Load(deviceSetup);
				instance.DeviceSetup = DSet;
			}
			catch (Exception ex)
			{
				ExceptionHandler.HandleException(ex);
			}

			return err;
		}

		/// <summary>
		/// Points the application settings at DDS_DEFAULT and saves a fresh DeviceSetup; the object
		/// is disposed right after, so only the saved result remains.
		/// </summary>
		private static void CreateDefaultDeviceSetup()
		{
			PrideRia.App.Settings.Settings.Instance().DeviceSetup = DDS_DEFAULT;

			DeviceSetup devSetup = new DeviceSetup();
			devSetup.Save();
			devSetup.Dispose();
		}

		public static SoundSystem gSys
		{
			get
			{
				// Lazy creation under myLock, so concurrent first readers build the instance once.
				// The setter replaces the reference without locking and without disposing the
				// previous instance.
				lock (myLock)
				{
					if (instance == null)
					{
						// no global devicesetup supplied: create default
						CreateSoundSystem(null);
					}
				}

				return instance;
			}
			set
			{
				instance = value;
			}
		}
		#endregion Menu functions

		#region Soundsystem functions
		internal void Initialize()
		{
			// Cleared before the DeviceSetup setter, which sets it again for a setup that
			// validates and is not the default.
			_calibrated = false;
			DeviceSetup = new DeviceSetup();
		}

		internal int GetRecordingDelay()
		{
			// The delay is derived from the current player together with the setup's configured
			// delay, so player and setup must both exist.
			return Recorder.GetDelay(Player, DeviceSetup.Delay);
		}

		/// <summary>
		/// Disposes player, recorder and device setup in that order, unhooking the calibration
		/// handlers before the setup is disposed.
		/// </summary>
		protected virtual void Cleanup()
		{
			if (Player != null)
			{
				Player.Dispose();
				Player = null;
			}
			if (Recorder != null)
			{
				Recorder.Dispose();
				Recorder = null;
			}

			if (_devicesetup != null)
			{
				_devicesetup.LevelCalUpdate -= HandleLevelCalUpdate;
				_devicesetup.SystemCalUpdate -= HandleSystemCalUpdate;
				_devicesetup.Dispose();
				_devicesetup = null;
			}
		}

		public void ReInit()
		{
			// Cleanup then Initialize leaves an empty DeviceSetup with devices built from it;
			// CreateSoundSystem then assigns the real setup.
			Cleanup();
			Initialize();
		}

		public Recorder Recorder
		{
			get { return _recorder; }
			private set { _recorder = value; }
		}

		public Player Player
		{
			get { return _player; }
			private set { _player = value; }
		}

		public Manifold Manifold
		{
			get { return _manifold; }
			private set { _manifold = value; }
		}

		public RateType SampleRate
		{
			get { return _sampleRate; }
			set
			{
				// An unchanged value does nothing; a new one is pushed to both player and
				// recorder, so both must exist.
				if (value != _sampleRate)
				{
					_sampleRate = value;
					Player.SampleRate = _sampleRate;
					Recorder.SampleRate = _sampleRate;
				}
			}
		}

		public FormatType InputFormat
		{
			get { return _inputFormat; }
			set
			{
				if (value != _inputFormat)
				{
					_inputFormat = value;
					Recorder.SampleFormat = _inputFormat;
				}
			}
		}

		public FormatType OutputFormat
		{
			get { return _outputFormat; }
			set
			{
				if (value != _outputFormat)
				{
					_outputFormat = value;
					Player.SampleFormat = _outputFormat;
				}
			}
		}

		public DeviceSetup DeviceSetup
		{
			get { return _devicesetup; }
			// Disposes the current setup before storing the new one, so callers must not keep
			// using the old object. LoadDeviceSetup then rebuilds all devices from the new value.
			// A setup that fails validation returns early with the flag false and with no
			// calibration handlers attached, so its updates are not forwarded.
			set
			{
				if (_devicesetup != null)
				{
					_devicesetup.Dispose();
					_devicesetup = null;
				}

				_devicesetup = value;
				LoadDeviceSetup();

				if (_devicesetup == null)
				{
					_calibrated = false;
				}
				else
				{
					// Validation looks the setup up by its name, not by this object's contents.
					if (DeviceSetup.LoadAndValidate(_devicesetup.Name) != Error.E_OK)
					{
						// First time
						_calibrated = false;
						return;
					}
					else
					{
						// calibrated flag is only false for default setup
						_calibrated = _devicesetup.Name != DDS_DEFAULT;
					}

					// listen for onupdate events
					_devicesetup.LevelCalUpdate += HandleLevelCalUpdate;
					_devicesetup.SystemCalUpdate += HandleSystemCalUpdate;
				}
			}
		}

		public bool IsCalibrated
		{
			get { return _calibrated; }
		}
		#endregion Soundsystem functions

		#region Activation functions
		/// <summary>
		/// Player is activated before recorder; if either throws, the exception goes to
		/// ExceptionHandler and the rest is skipped.
		/// </summary>
		public void Activate()
		{
			try
			{
				Player.Activate();
				Recorder.Activate();
			}
			catch (Exception e)
			{
				ExceptionHandler.HandleException(e);
			}
		}

		/// <summary>
		/// Playback is stopped before the player is deactivated. Stop is repeated while the
		/// recorder reports busy, so this call waits until recording ends.
		/// </summary>
		public void DeActivate()
		{
			try
			{
				if (Player.Busy)
				{
					Player.StopPlay();
				}
				Player.DeActivate();
				while (Recorder.Busy)
				{
					Recorder.Stop();
				}
				Recorder.DeActivate();
			}
			catch (Exception e)
			{
				ExceptionHandler.HandleException(e);
			}
		}
		#endregion Activation functions

		#region Initialization functions
		/// <summary>
		/// Builds the recorder first, because the manifold wraps it, then the player. Any
		/// exception, for example from a null setup, goes to ExceptionHandler and the remaining
		/// steps are skipped.
		/// </summary>
		public virtual void LoadDeviceSetup()
		{
			try
			{
				if (Recorder != null)
				{
					Recorder.Dispose();
				}
				if (Player != null)
				{
					Player.Dispose();
				}

				// get format settings from devicesetup
				_sampleRate = _devicesetup.SampleRate;
				_inputFormat = _devicesetup.InputFormat;
				_outputFormat = _devicesetup.OutputFormat;

				switch (_devicesetup.InputType)
				{
					case SSType.ASIO:
						Recorder = new AsioRecorder(_devicesetup.InputID);

						(Recorder as AsioRecorder).GetPositionEvent += (HandleGetPositionEvent);
						Recorder.SampleRate = _sampleRate;
						// For ASIO the input format is read back from the device after the rate is
						// set, replacing the setup's value.
						_inputFormat = Recorder.SampleFormat;
						break;
					case SSType.CORE:
						// The setup's InputID is overwritten with the ID that CoreAudio returns
						// for the stored name and ID.
						_devicesetup.InputID = CoreAudio.GetDeviceId(_devicesetup.InputName, _devicesetup.InputID);
						Recorder = new CoreRecorder(_devicesetup.InputID);
						(Recorder as CoreRecorder).GetPositionEvent += HandleGetPositionEvent;
						Recorder.SampleRate = _sampleRate;
						Recorder.SampleFormat = _inputFormat;
						break;
					case SSType.AETHER:
						Recorder = new AetherRecorder();
						Recorder.SampleRate = _sampleRate;
						Recorder.SampleFormat = _inputFormat;

						// AETHER and SLM recorders each get a new signal-type level calibration at
						// 1000 Hz covering all recorder channels, added to the setup and made its
						// default.
						LevelCalibration lc = new LevelCalibration(Resources2.StringResource216());
						lc.Type = CalibrationType.SIGNAL;
						lc.IsDefault = true;
						lc.CalibrationDate = DateTime.Now;
						lc.Frequency = 1000.0f;
						lc.Channels = Recorder.MaxChannels;

						_devicesetup.AddLevelCalibration(lc, true);
						_devicesetup.SetDefaultLevelCalibration(lc);

						break;
					case SSType.SLM:
						Recorder = new BkRecorder();
						// The SLM recorder is fixed at SR_65KHZ whatever the setup says, while
						// _sampleRate keeps the setup value that the player uses.
						Recorder.SampleRate = RateType.SR_65KHZ;
						Recorder.SampleFormat = _inputFormat;

						LevelCalibration lc2 = new LevelCalibration(Resources2.StringResource226());
						lc2.Type = CalibrationType.SIGNAL;
						lc2.IsDefault = true;
						lc2.CalibrationDate = System.DateTime.Now;
						lc2.Frequency = 1000.0f;
						lc2.Channels = Recorder.MaxChannels;

						_devicesetup.AddLevelCalibration(lc2, true);
						_devicesetup.SetDefaultLevelCalibration(lc2);

						break;
					case SSType.NONE:
						Recorder = new NoRecorder();
						Recorder.SampleRate = _sampleRate;
						break;
				}
				Recorder.Async = _devicesetup.Async;

				if (Manifold != null)
				{
					Manifold.Dispose();
				}

				// Manifold type follows the recorder kind: Aether, SLM, or otherwise the ASIO/Core
				// manifold, which also wraps NoRecorder.
				if (Recorder.IsAether)
				{
					Manifold = new AetherManifold(Recorder);
				}
				else if (Recorder.IsSlm)
				{
					Manifold = new RecordingManifold(Recorder);
				}
				else
				{
					Manifold = new AsioCoreManifold(Recorder);
				}

				switch (_devicesetup.OutputType)
				{
					case SSType.ASIO:
						Player = new AsioPlayer(_devicesetup.OutputID);
						break;
					case SSType.CORE:
						_devicesetup.OutputID = CoreAudio.GetDeviceId(_devicesetup.OutputName, _devicesetup.OutputID);
						Player = new CorePlayer(_devicesetup.OutputID);
						break;
					case SSType.AETHER:
						_devicesetup.OutputID = AetherAudio.GetDeviceId(_devicesetup.OutputName, _devicesetup.OutputID);
						Player = new AetherPlayer(_devicesetup.OutputID);
						break;
					case SSType.AMPION:
						Player = new AmphionPlayer();
						break;
					case SSType.NONE:
						Player = new NoPlayer();
						break;
				}
				// Every player type takes the setup's rate and output format, with Manual cleared.
				Player.SampleRate = _sampleRate;
				Player.SampleFormat = _outputFormat;
				Player.Manual = false;
			}
			catch (Exception e)
			{
				ExceptionHandler.HandleException(e);
			}
		}
		#endregion Initialization functions

		#region Process functions
		/// <summary>
		/// Returns the error of the last group processed, or E_NOK after an exception. Per-group
		/// fields come from loC, the first selected channel of each group.
		/// </summary>
		public Error Process(Sequence recording, ref AudioFile proto, ref ProcOpts po, LevelCalibration lc, MeasurementSetup setup, ref List<string> FileNames)
		{
			short loC, curC;
			int inC;

			Error err = Error.E_OK;

			try
			{
				// Example: SelectedChannels [0,1,2,3] with InputChannels 2 gives groups at index 0
				// and 2, so loC is 0 then 2. A trailing incomplete group fails the loop bound and
				// is skipped.
				for (inC = 0; inC <= setup.SelectedChannels.Count - po.InputChannels; inC += po.InputChannels)
				{
					loC = setup.SelectedChannels[inC];

					for (curC = 0; curC < po.InputChannels; curC++)
					{
						// derive channel number
						short mappedC = setup.SelectedChannels[inC + curC];
						// transfer data to proto
						string mikType = setup.Microphone(mappedC).Response;

						proto.set_Microphone(curC, mikType);

						proto.set_GainExtCha(curC, setup.Microphone(mappedC).Gain);
						if (null != lc)
						{
							proto.set_GainLvlCal(curC, lc.GetSensitivity(mappedC));
						}

						// A level gain at or below -1000 marks the channel uncalibrated and forces
						// CalType to NONE; the gain checked is the one just set or the one already
						// in proto.
						proto.CalType = (proto.get_GainLvlCal(curC) > -1000.0 ? proto.CalType : CalibrationType.NONE);

						Microphone mt = new Microphone(mikType);
						// The response transform has 1 << Player.Length points at the recorder's
						// rate; for example Length 16 gives 65536 points.
						po.Microphone[curC] = mt.Transform(1 << Player.Length, (int)Recorder.SampleRate);
						proto.ProbeDist = setup.Microphone(loC).ProbeDist;
					}

					if (Recorder.IsAether)
					{
						AetherRecorder rec = (Recorder as AetherRecorder);

						// A group with an invalid Aether recording is skipped entirely: no file
						// name is added and ReceiverNo is not advanced.
						if (!rec.IsValidRecording(loC))
						{
							continue;
						}

						// climate data
						(float temp, float pres, float humi) = rec.Climate(loC);
						proto.Temperature = temp;
						proto.Pressure = pres;
						proto.Humidity = humi;

						// level calibration
						proto.CalType = CalibrationType.SIGNAL;
						// The Aether calibration level for this group is stored negated in channel
						// 0's gain.
						proto.set_GainLvlCal(0, -rec.CalLevel(loC));
					}
					else if (Recorder.IsSlm)
					{
						// SLM gains of 0 pass the -1000 check, so the signal calibration type
						// stands.
						proto.CalType = CalibrationType.SIGNAL;
						proto.set_GainLvlCal(0, 0);
						proto.set_GainLvlCal(1, 0);
					}

					// transfer other remaining audio file items
					proto.Device = Recorder.ChannelName(loC);
					proto.ReceiverNo = setup.Microphone(loC).ReceiverNo;
					proto.Rotation = setup.Microphone(loC).Angle;

					// send correct recording distance
					if (setup.Microphone(loC).SRDist > 0.0 || po.Async)
					{
						po.SRDist = Math.Abs(setup.Microphone(loC).SRDist);
					}

					// slice recording if necessary
					Sequence input = (po.InputChannels == recording.Channels ? recording :
						recording.ExtractChannels(loC, po.InputChannels));
					// The loopback channel is extracted anew for each group and disposed after
					// processing.
					Sequence loopback = recording.ExtractChannels(po.LoopbackChannel, 1);

					err = (Error)ProcHelper.ProcessMeasurement(input, loopback, proto, po);
					if (input != recording)
					{
						input?.Dispose();
					}
					loopback?.Dispose();

					// update PLATO index file list
					if (err == Error.E_OK)
					{
						FileNames.Add(proto.FileName);
					}
					// ReceiverNo advances after every processed group, whether or not processing
					// succeeded.
					proto.ReceiverNo += 1;
				}
			}
			catch (Exception e)
			{
				ExceptionHandler.HandleException(e);
				err = Error.E_NOK;
			}
			return err;
		}

		/// <summary>
		/// Reads the WAV header of proto.FileName for rate and level calibration, then splits the
		/// file into pieces of po.InputChannels channels. Each piece is processed like a group in
		/// Process, and the loop stops after the first failure. Returns that error, or E_NOK on an
		/// exception.
		/// </summary>
		public Error Import(ref AudioFile proto, ref ProcOpts po, LevelCalibration lc, MeasurementSetup setup, ref List<string> fileNames)
		{
			AudioFile af;
			short curC, recC;
			Error err = Error.E_OK;

			try
			{
				af = new AudioFile();
				af.FileName = proto.FileName;
				// read header of WAV file for loopback information
				NativeMethods.GetWaveHeader(af.AudioHandle);
				proto.SampleRate = af.SampleRate;
				// Calibration stored in the file takes precedence over lc for gains and
				// calibration type.
				if (af.IsLevelCalibrated)
				{
					proto.CalType = af.CalType;
					proto.CalConversion = af.CalConversion;
					proto.CalUnit = af.CalUnit;
					proto.LevelCalID = af.LevelCalID;
				}

				var lf = FileSplitter.SplitWave(proto.FileName, po.InputChannels);

				Sequence loopback;
				short chan;
				Sequence recording;
				string mikType;
				int numRecordings = lf.Count * po.InputChannels;
				loopback = null;
				// LoopbackChannel counts across all pieces. Example: InputChannels 2 and
				// LoopbackChannel 3 load piece 3 / 2 = 1 and take its channel 3 % 2 = 1; an index
				// out of range leaves loopback null.
				if (po.LoopbackChannel >= 0 && po.LoopbackChannel < numRecordings)
				{

					// take channel from separate recording
					Sequence input = new Sequence(IxvoRix.FormatType.FMT_32F, po.InputChannels, af.SampleCount, af.SampleRate);
					input.Load(lf[po.LoopbackChannel / po.InputChannels]);
					loopback = input.ExtractChannels((short)(po.LoopbackChannel % po.InputChannels), 1);
					input.Dispose();
				}

				// start processing
				for (recC = 0; recC < lf.Count && err == Error.E_OK; recC++)
				{
					recording = new Sequence(IxvoRix.FormatType.FMT_32F, po.InputChannels, af.SampleCount, af.SampleRate);
					recording.Load(lf[recC]);
					for (curC = 0; curC < po.InputChannels; curC++)
					{
						// derive channel number
						chan = (short)(recC * po.InputChannels + curC);
						// transfer data to proto
						mikType = setup.Microphone(chan).Response;

						proto.set_Microphone(curC, mikType);

						proto.set_GainExtCha(curC, setup.Microphone(chan).Gain);
						if (af.IsLevelCalibrated)
						{
							// The file's gain is used with its sign inverted, as with the Aether
							// level in Process.
							proto.set_GainLvlCal(curC, -af.get_GainLvlCal(chan));
						}
						else if (null != lc)
						{
							proto.set_GainLvlCal(curC, lc.GetSensitivity(chan));
						}

						proto.CalType = (proto.get_GainLvlCal(curC) > -1000.0 ? proto.CalType : CalibrationType.NONE);

						Microphone mt = new Microphone(mikType);
						// Here the transform uses the file's sample rate rather than the
						// recorder's.
						po.Microphone[curC] = mt.Transform(1 << Player.Length, af.SampleRate);
						proto.ProbeDist = setup.Microphone(chan).ProbeDist;

					}

					err = (Error)ProcHelper.ProcessMeasurement(recording, loopback, proto, po);
					if (err == Error.E_OK)
					{
						// update PLATO index file list
						fileNames.Add(proto.FileName);
					}
					proto.ReceiverNo += 1;

					// clean up sequences
					recording.Dispose();

					// kill wave file
					PathUtil.SafeKill(lf[recC]);
				}
				if (null != loopback)
				{
					// only delete if non-null
					loopback.Dispose();
				}
				af.Dispose();
			}
			catch (Exception e)
			{
				ExceptionHandler.HandleException(e);
				err = Error.E_NOK;
			}
			return err;
		}
		#endregion Process functions

		#region Event Handlers
		private void HandleGetPositionEvent(object sender, PositionEventArgs e)
		{
			// Each recorder position report is passed to the player as its device time.
			Player.MeasurePlaybackPosition(e.DeviceTime);
		}

		private void HandleLevelCalUpdate(object sender, EventArgs e)
		{
			LevelCalUpdate?.Invoke(sender, new EventArgs());
		}

		private void HandleSystemCalUpdate(Object sender, EventArgs e)
		{
			SystemCalUpdate?.Invoke(this, new EventArgs());
		}

		private void HandleRecorderBusy(object sender, EventArgs e)
		{
			Busy?.Invoke(this, new EventArgs());
		}

		private void HandlePlayerBusy(object sender, EventArgs e)
		{
			Busy?.Invoke(this, new EventArgs());
		}

		private void HandleRecordingComplete(object sender, EventArgs e)
		{
			RecordingComplete?.Invoke(this, new EventArgs());
		}
		#endregion Event Handlers

		#region IDisposable Support
		// To detect redundant calls
		private bool _isDisposed;

		/// <summary>
		/// Cleanup runs once and only on the Dispose() path; the flag is set in any case.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!_isDisposed)
			{
				if (disposing)
				{
					// dispose managed state(managed objects).
					Cleanup();
				}
			}
			
			_isDisposed = true;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	}
}
