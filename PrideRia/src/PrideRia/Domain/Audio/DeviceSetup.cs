/*
 * Holds one named audio device configuration and saves it as an XML file named after the setup in
 * the device setup folder, through DataStore. The configuration covers the sample rate, the input
 * and output device type, ID, name, format and channel count, the delay, the channel-2 shift and
 * the async flag, plus lists of level and system calibrations. Load(name) reads the file or falls
 * back to defaults, Save writes the scalar settings and then both calibration lists, and an
 * explicit Dispose saves when there are unsaved changes. The name, rate, format, delay, shift and
 * async setters, together with calibration changes, set the dirty flag that Dispose checks.
 */
namespace PrideRia.Domain.Audio
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using IxvoRix;
	using static IxvoRix.AudioFile;
	using Services;
	using CoreAPI = IxvoRix;
	using FormatType = IxvoRix.AudioFile.FormatType;

	public class DeviceSetup : IDisposable
	{
		/// <summary>
		/// Both events start with an empty delegate, so they can be raised without a null check.
		/// </summary>
		public event EventHandler LevelCalUpdate = delegate { };
		public event EventHandler SystemCalUpdate = delegate { };
		public const string DDS_DEFAULT = "default";

		public const string NOT_CALIBRATED = "Not Calibrated";

		//member vars
		protected string _name;

		private RateType _sampleRate;
		private FormatType _inFormat;
		private FormatType _outFormat;
		private int _delay;
		private float _channel2Shift;
		private bool _async;

		protected string _inputName;

		protected string _outputName;

		//list of calibrations
		private List<LevelCalibration> _levelCalibrations;
		private List<SystemCalibration> _systemCalibrations;

		//dirty flag
		protected bool _isDirty;

		//global
		private bool _disposed;

		private string _inputId;
		private string _outputId;
		private CoreAPI.SSType _inputType;
		private CoreAPI.SSType _outputType;
		private int _inputChannels;
		private int _outputChannels;

		//constructor
		internal DeviceSetup()
		{
			_disposed = false;
			_isDirty = false;

			// SetDefaults also creates the calibration lists that every other member relies on.
			SetDefaults();
		}

		//properties
		public string Name
		{
			get => _name;

			// Null or empty becomes "default". Unlike the settings setters, this one does not mark
			// the setup dirty, even though it changes the file that Load, Save and Delete use.
			set
			{
				if (value != _name)
				{
					if (string.IsNullOrEmpty(value))
					{
						_name = "default";
					}
					else
					{
						_name = value;
					}
				}
			}
		}

		//level cal properties
		public string InputName
		{
			get => _inputName;

			// Each settings setter marks the setup dirty only when the value actually changes, so
			// assigning the same value leaves nothing for Dispose to save.
			set
			{
				if (value != _inputName)
				{
					_inputName = value;
					_isDirty = true;
				}
			}
		}

		public string OutputName
		{
			get => _outputName;

			set
			{
				if (value != _outputName)
				{
					_outputName = value;
					_isDirty = true;
				}
			}
		}

		/// <summary>
		/// The ID, type and channel properties are plain fields and never mark the setup dirty.
		/// </summary>
		public string InputID { get => _inputId; set => _inputId = value; }

		public string OutputID { get => _outputId; set => _outputId = value; }

		public CoreAPI.SSType InputType { get => _inputType; set => _inputType = value; }

		public CoreAPI.SSType OutputType { get => _outputType; set => _outputType = value; }

		public int InputChannels { get => _inputChannels; set => _inputChannels = value; }

		public int OutputChannels { get => _outputChannels; set => _outputChannels = value; }

		public RateType SampleRate
		{
			get => _sampleRate;

			set
			{
				if (value != _sampleRate)
				{
					_sampleRate = value;
					_isDirty = true;
				}
			}
		}

		public FormatType InputFormat
		{
			get => _inFormat;

			set
			{
				if (value != _inFormat)
				{
					_inFormat = value;
					_isDirty = true;
				}
			}
		}

		public FormatType OutputFormat
		{
			get => _outFormat;

			set
			{
				if (value != _outFormat)
				{
					_outFormat = value;
					_isDirty = true;
				}
			}
		}

		public int Delay
		{
			get => _delay;

			set
			{
				if (value != _delay)
				{
					_delay = value;
					_isDirty = true;
				}
			}
		}

		public float Channel2Shift
		{
			get => _channel2Shift;

			set
			{
				if (value != _channel2Shift)
				{
					_channel2Shift = value;
					_isDirty = true;
				}
			}
		}

		public bool Async
		{
			get => _async;

			set
			{
				if (value != _async)
				{
					_async = value;
					_isDirty = true;
				}
			}
		}

		//methods
		public void SetDefaults()
		{
			//set defaults
			_name = "default";
			// Resetting also puts the name back to "default". The IDs, device names, channel
			// counts and the dirty flag keep their previous values.
			_sampleRate = RateType.Rate_48000Hz;
			_inputType = CoreAPI.SSType.NoDevice;
			_inFormat = FormatType.Int24;
			_outputType = CoreAPI.SSType.NoDevice;
			_outFormat = FormatType.Int24;
			_delay = 0;
			_channel2Shift = 0;
			_async = false;

			// New lists replace the old ones without raising any update events.
			_levelCalibrations = new List<LevelCalibration>();
			_systemCalibrations = new List<SystemCalibration>();
		}

		public void Load()
		{
			Load(_name);
		}

		public void Load(string name)
		{
			try
			{
				// _name is set first so that FileName points at the requested file. When that file
				// is missing, SetDefaults resets Name to "default" again.
				_name = name;
				var settingsPath = FileName;
				if (File.Exists(settingsPath))
				{
					var ds = new DataStore(settingsPath);

					//first level node
					Load(ds);

					//detach the file
					ds.Detach();
				}
				else
				{
					SetDefaults();
				}
			}
			catch (Exception e)
			{
				ExceptionHandler.HandleException(e);
			}
		}

		private void Load(DataStore ds)
		{
			try
			{
				//load first because it may update version number
				ds.GetValue("Version", 0);

				//audio
				_sampleRate = ds.GetValue("SampleRate", RateType.Rate_48000Hz);
				_delay = ds.GetValue("Delay", 0);
				_channel2Shift = ds.GetValue("Channel2Shift", 0f);
				_async = ds.GetValue("Async", false);
				// Calibrations are loaded before the device fields. AddSystemCalibration marks the
				// setup dirty for each item, and the reset at the end undoes that.
				LoadLevelCalibration(ds);

				//input
				LoadSystemCalibration(ds);

				var defaultStr = string.Empty;
				_inputType = ds.GetValue("InputType", CoreAPI.SSType.NoDevice);
				// The fallback ID depends on the stored type: the default capture device for
				// CoreAudio, the default driver for ASIO, "DEFAULT" for the BK types, and empty
				// otherwise. A stored InputId overrides the fallback.
				switch (_inputType)
				{
					case CoreAPI.SSType.CoreAudio:
						var core = new CoreAudio();
						defaultStr = CoreAudio.GetDefaultCaptureId();
						break;

					case CoreAPI.SSType.ASIO:
						defaultStr = AsioAudio.GetDefaultDriverId();
						break;

					case CoreAPI.SSType.BK8000:
						defaultStr = "DEFAULT";
						break;

					case CoreAPI.SSType.BK8010:
						defaultStr = "DEFAULT";
						break;

					case CoreAPI.SSType.NoDevice:
						defaultStr = string.Empty;
						break;
				}
				_inputId = ds.GetValue("InputId", defaultStr);
				_inputName = ds.GetValue("InputName", string.Empty);
				_inFormat = ds.GetValue("InputFormat", IxvoRix.AudioFile.FormatType.Int24);
				_inputChannels = ds.GetValue("InputChannels", 0);

				//output
				defaultStr = string.Empty;
				_outputType = ds.GetValue("OutputType", CoreAPI.SSType.NoDevice);
				// The output switch differs from the input one: ClioSoft and BK8000 get "DEFAULT",
				// while BK8010 falls through to an empty fallback.
				switch (_outputType)
				{
					case CoreAPI.SSType.CoreAudio:
						var core = new CoreAudio();
						defaultStr = CoreAudio.GetDefaultRenderId();
						break;

					case CoreAPI.SSType.ASIO:
						defaultStr = AsioAudio.GetDefaultDriverId();
						break;

					case CoreAPI.SSType.ClioSoft:
						defaultStr = "DEFAULT";
						break;

					case CoreAPI.SSType.BK8000:
						defaultStr = "DEFAULT";
						break;

					case CoreAPI.SSType.NoDevice:
						defaultStr = string.Empty;
						break;
				}
				_outputId = ds.GetValue("OutputId", defaultStr);
				_outputName = ds.GetValue("OutputName", string.Empty);
				_outFormat = ds.GetValue("OutputFormat", IxvoRix.AudioFile.FormatType.Int24);
				_outputChannels = ds.GetValue("OutputChannels", 0);

				// This line is reached only if every read succeeded; an exception leaves the flag
				// as the partial load set it.
				_isDirty = false;
			}
			catch (Exception e)
			{
				ExceptionHandler.HandleException(e);
			}
		}

		public void Save()
		{
			try
			{
				var ds = new DataStore(FileName);
				Save(ds);
				ds.Detach(); //this saves the attached file
				// Save(ds) handles its own exceptions, so a failure partway through still reaches
				// Detach and clears the flag.
				_isDirty = false;
			}
			catch (Exception e)
			{
				ExceptionHandler.HandleException(e);
			}
		}

		private void Save(DataStore ds)
		{
			try
			{
				ds.SetValue("Version", "1.0.0");
				//audio
				ds.SetValue("SampleRate", _sampleRate.ToString("d"));
				ds.SetValue("Delay", _delay);
				ds.SetValue("Channel2Shift", _channel2Shift);
				ds.SetValue("Async", _async);
				// Enums are stored by name, except SampleRate, which is stored as its numeric
				// value through the "d" format.
				ds.SetValue("InputType", _inputType.ToString());
				ds.SetValue("InputId", _inputId);
				ds.SetValue("InputName", _inputName);
				ds.SetValue("InputFormat", _inFormat.ToString());
				ds.SetValue("InputChannels", _inputChannels.ToString(Cultures.InvariantCulture));
				ds.SetValue("OutputType", _outputType.ToString());
				ds.SetValue("OutputId", _outputId);
				ds.SetValue("OutputName", _outputName);
				ds.SetValue("OutputFormat", _outFormat.ToString());
				ds.SetValue("OutputChannels", _outputChannels.ToString(Cultures.InvariantCulture));

				SaveLevelCalibration(ds);

				SaveSystemCalibration(ds);
			}
			catch (Exception e)
			{
				ExceptionHandler.HandleException(e);
			}
		}

		/// <summary>
		/// For example, a setup named Lab maps to the device setup folder path followed directly by
		/// Lab.xml.
		/// </summary>
		private string FileName => GetFileFromName(_name);

		private static string GetFileFromName(string name)
		{
			return PathUtil.GetDeviceSetupFolder() + name + ".xml";
		}

		public virtual void Delete()
		{
			try
			{
				// The default setup file is never deleted; this comparison is case-sensitive.
				if (_name == "default")
				{
					return;
				}

				var fileName = FileName;
				if (File.Exists(fileName))
				{
					File.Delete(fileName);
				}

				// Clearing the flag stops Dispose from writing the deleted file back. The
				// in-memory settings are left as they were.
				_isDirty = false;
			}
			catch (Exception e)
			{
				ExceptionHandler.HandleException(e);
			}
		}

		public bool Exists()
		{
			return File.Exists(FileName);
		}

		public Error CheckValid()
		{
			Error retVal = Error.E_OK;
			try
			{
				retVal = CheckValidInput();
				// The output is checked only when the input check returns the zero value.
				if (retVal == 0)
				{
					retVal = CheckValidOutput();
				}
			}
			catch (Exception e)
			{
				ExceptionHandler.HandleException(e);
				retVal = Error.E_NOK;
			}

			return retVal;
		}

		protected Error CheckValidInput()
		{
			var valid = false;
			// BK and NoDevice inputs are accepted without probing. ASIO is checked by ID and
			// CoreAudio by device name, and any other type stays invalid.
			switch (InputType)
			{
				case CoreAPI.SSType.BK8000:
				case CoreAPI.SSType.BK8010:
					valid = true;
					break;

				case CoreAPI.SSType.ASIO:
					valid = AsioAudio.IsValidDevice(InputID);
					break;

				case CoreAPI.SSType.CoreAudio:
					valid = CoreAudio.IsValidInputDeviceName(InputName);
					break;

				case CoreAPI.SSType.NoDevice:
					valid = true;
					break;
			}

			if (!valid)
			{
				return Error.E_DEVICE_SETUP_INPUT_NOK;
			}

			return Error.E_OK;
		}

		/// <summary>
		/// Validates a saved setup on a separate instance. A missing file gives
		/// E_DEVICE_SETUP_NOEXIST; otherwise the result is CheckValid on the loaded copy.
		/// </summary>
		internal static Error LoadAndValidate(string deviceSetup)
		{
			var retVal = Error.E_OK;

			try
			{
				var ds = new DeviceSetup();

				ds.Name = deviceSetup;
				if (ds.Exists())
				{
					ds.Load();
					retVal = ds.CheckValid();
				}
				else
				{
					retVal = Error.E_DEVICE_SETUP_NOEXIST;
				}
			}
			catch (Exception e)
			{
				ExceptionHandler.HandleException(e);
				retVal = Error.E_NOK;
			}

			return retVal;
		}

		protected Error CheckValidOutput()
		{
			var valid = false;
			// Unlike the input check, BK8010 is not accepted here and ClioSoft is.
			switch (OutputType)
			{
				case CoreAPI.SSType.BK8000:
					valid = true;
					break;

				case CoreAPI.SSType.ASIO:
					valid = AsioAudio.IsValidDevice(OutputID);
					break;

				case CoreAPI.SSType.CoreAudio:
					valid = CoreAudio.IsValidOutputDeviceName(OutputName);
					break;

				case CoreAPI.SSType.ClioSoft:
				case CoreAPI.SSType.NoDevice:
					valid = true;
					break;
			}

			if (!valid)
			{
				return Error.E_DEVICE_SETUP_OUTPUT_NOK;
			}

			return Error.E_OK;
		}

		/// <summary>
		/// Returns the names of saved setup files, skipping "default" in any letter case. If an
		/// exception occurs, the list holds whatever was collected before it.
		/// </summary>
		public static List<string> GetCalibrations()
		{
			var fileList = new List<string>();

			try
			{
				var files = Directory.GetFiles(PathUtil.GetDeviceSetupFolder(), "*.xml", SearchOption.TopDirectoryOnly);
				foreach (var path in files)
				{
					var name = Path.GetFileNameWithoutExtension(path);
					if (string.Compare(name, "default", true) != 0)
					{
						fileList.Add(name);
					}
				}
			}
			catch (Exception e)
			{
				ExceptionHandler.HandleException(e);
			}

			return fileList;
		}

		public override string ToString()
		{
			return Name;
		}

		#region Level Calibration

		/// <summary>
		/// Select keeps callers from reaching the list itself. The result is lazy, so enumerating
		/// it while calibrations are added or removed throws.
		/// </summary>
		public IEnumerable<LevelCalibration> LevelCalibrations => _levelCalibrations.Select(a => a);

		/// <summary>
		/// Never returns null: an unknown name yields a new LevelCalibration that is not added to
		/// the list.
		/// </summary>
		public LevelCalibration GetLevelCalibration(string name)
		{
			var cal = _levelCalibrations.Find(a => a.Name == name);
			if (cal == null)
			{
				cal = new LevelCalibration();
			}

			return cal;
		}

		public bool LevelCalibrationExists(string name)
		{
			var lc = _levelCalibrations.Find(a => a.Name == name);

			return lc != null;
		}

		public bool LevelCalibrationExists(LevelCalibration lc)
		{
			// A null lc searches for a calibration whose name is null.
			return LevelCalibrationExists(lc?.Name);
		}

		/// <summary>
		/// lc must not be null. A calibration with the same name is replaced, and that removal
		/// raises LevelCalUpdate and marks the setup dirty even when makeDirty is false.
		/// </summary>
		public void AddLevelCalibration(LevelCalibration lc, bool makeDirty = true)
		{
			var last = _levelCalibrations.Find(a => a.Name == lc.Name);
			if (last != null)
			{
				DeleteLevelCalibration(last);
			}

			// Later Update events from this calibration are forwarded as LevelCalUpdate and mark
			// the setup dirty.
			lc.Update += Lc_Event;
			_levelCalibrations.Add(lc);
			if (makeDirty)
			{
				_isDirty = true;
			}
		}

		public void DeleteLevelCalibration(LevelCalibration lc)
		{
			_levelCalibrations.Remove(lc);
			Lc_Event(lc, new EventArgs());
		}

		public void SetDefaultLevelCalibration(LevelCalibration lc)
		{
			// Equals decides which entry is the default, so passing a calibration that is not in
			// the list clears the flag on every entry.
			foreach (var cal in _levelCalibrations)
			{
				cal.IsDefault = cal.Equals(lc);
			}
		}

		public LevelCalibration GetDefaultLevelCalibration()
		{
			// Returns null when no calibration is flagged; if several are flagged, the first in
			// list order wins.
			return _levelCalibrations.Find(a => a.IsDefault);
		}

		private void Lc_Event(object sender, EventArgs e)
		{
			LevelCalUpdate(sender, e);
			_isDirty = true;
		}

		private void LoadLevelCalibration(DataStore ds)
		{
			_levelCalibrations.Clear();
			var list = ds.GetList("LevelCalibrations");
			foreach (var item in list)
			{
				var newCal = new LevelCalibration();
				newCal.Load(ds, item);
				AddLevelCalibration(newCal, false);
			}
		}

		private void SaveLevelCalibration(DataStore ds)
		{
			// The old section is removed first, so calibrations deleted since the last save also
			// disappear from the file.
			ds.DeleteValue("LevelCalibrations");
			var i = 0;
			foreach (var item in _levelCalibrations)
			{
				//if Calibration type is unknown, don't save
				if (item.Type != CalibrationType.Undefined)
				{
					// The index counts only saved items, which keeps the keys contiguous. With
					// three calibrations where the middle one is Undefined, the file gets
					// LevelCalibration_0 and LevelCalibration_1.
					item.Save(ds, "LevelCalibration_" + i);
					i += 1;
				}
			}
		}

		#endregion Level Calibration

		#region System Calibration

		public IEnumerable<SystemCalibration> SystemCalibrations => _systemCalibrations.Select(a => a);

		/// <summary>
		/// Unlike GetLevelCalibration, this returns null for an unknown name.
		/// </summary>
		public SystemCalibration GetSystemCalibration(string name)
		{
			var sc = _systemCalibrations.Find(a => a.Name == name);
			return sc;
		}

		/// <summary>
		/// There is no duplicate check, so a second calibration with the same name is simply
		/// appended.
		/// </summary>
		public void AddSystemCalibration(SystemCalibration sc)
		{
			_systemCalibrations.Add(sc);
			// The setup itself is passed as the sender, not the calibration.
			Sc_Event(this, new EventArgs());
		}

		public void DeleteSystemCalibration(SystemCalibration sc)
		{
			_systemCalibrations.Remove(sc);
			Sc_Event(this, new EventArgs());
		}

		private void Sc_Event(object sender, EventArgs e)
		{
			SystemCalUpdate(sender, e);
			_isDirty = true;
		}

		private void LoadSystemCalibration(DataStore ds)
		{
			_systemCalibrations.Clear();
			var list = ds.GetList("SystemCalibrations");
			foreach (string item in list)
			{
				var newCal = new SystemCalibration();
				newCal.Load(ds, item);
				AddSystemCalibration(newCal);
			}
		}

		private void SaveSystemCalibration(DataStore ds)
		{
			ds.DeleteValue("SystemCalibrations");
			var i = 0;
			foreach (var item in _systemCalibrations)
			{
				// Every system calibration is saved; unlike level calibrations, there is no type
				// filter.
				item.Save(ds, "SystemCalibration_" + i);
				i++;
			}
		}

		#endregion System Calibration

		//IDispose
		protected virtual void Dispose(bool disposing)
		{
			if (!_disposed)
			{
				if (disposing)
				{
					// Only an explicit Dispose saves unsaved changes; the path with disposing
					// false writes nothing.
					if (_isDirty)
					{
						Save();
					}
				}
			}

			_disposed = true;
		}

		public void Dispose()
		{
			// Do not change this code. Put cleanup code in Dispose(bool disposing) above.
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
