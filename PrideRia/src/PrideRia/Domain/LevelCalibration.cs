using System;
using System.Text;
using IxvoRix;
using PrideRia.Services;

namespace PrideRia.Domain
{
    public class LevelCalibration
    {
        private const float invalid_channel = -1000f;

        private float[] _Sens;
        private short _Channels;
        private string _Name;
        private AudioFile.CalibrationType _Type;
        private float _Frequency;
        private DateTime _CalDate;
        private bool _isDefault;
        private string _unit;
        private float _conversion;

        /// <summary>
        /// A standard update event - which if needed will tell the user interface to update itself.
        /// </summary>
        public event System.EventHandler Update = delegate { };

        /// <summary>
        /// This date has no meaning, and is returned as the date when a calibration is not valid.
        /// </summary>
        private DateTime really_old_date = new DateTime(1900, 1, 1);

        /// <summary>
        /// A Description of the Calibration - used as a title
        /// </summary>
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LevelCalibration"/> class.
        /// </summary>
        public LevelCalibration()
        {
            // ClearCalibration must run after Channels is set so that both channel slots start
            // invalid and the date starts at the sentinel.
            Name = Resources2.StringResource321();
            Type = AudioFile.CalibrationType.Unknown;
            Unit = string.Empty;
            Conversion = 1.0f;
            Channels = 2;
            ClearCalibration();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LevelCalibration"/> class.
        /// </summary>
        /// <param name="af">The af.</param>
        public LevelCalibration(AudioFile af)
        {
            Name = af.LevelCalID;
            Type = af.CalType;
            Unit = af.CalUnit;
            Conversion = af.CalConversion;
            Channels = af.Channels;
            // The date is set to the sentinel, so a calibration read from a file reports IsValid
            // as false until SetSensitivity stamps a real date.
            CalibrationDate = really_old_date;

            // Sensitivity is stored as the negated file gain, and CopyToFile negates it again, so
            // a gain of 12 is held as -12 and written back as 12.
            for (short i = 0; i < Channels; i++)
                _Sens[i] = -af.get_GainLvlCal(i);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LevelCalibration"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        public LevelCalibration(string name)
            : this()
        {
            Name = name;
        }

        /// <summary>
        /// Copies to file.
        /// </summary>
        /// <param name="af">The af.</param>
        public void CopyToFile(AudioFile af)
        {
            // Returning here keeps the modulo below from dividing by zero.
            if (this.Channels == 0)
                return;

            af.LevelCalID = Name;
            af.CalType = Type;
            af.CalUnit = Unit;
            af.CalConversion = Conversion;

            // The file may have more channels than this calibration; i % Channels reuses the
            // stored channels in turn, so with 2 stored and 4 in the file, file channels 2 and 3
            // take channels 0 and 1.
            for (short i = 0; i < af.Channels; i++)
                af.set_GainLvlCal(i, -this.GetSensitivity((short)(i % Channels)));
        }

        /// <summary>
        /// Gets or sets the channels.
        /// </summary>
        /// <value>The channels.</value>
        public short Channels
        {
            get { return _Channels; }
            set
            {
                // The first assignment allocates a fresh array sized to the new count, so no slots
                // are marked invalid here; callers that need invalid slots run ClearCalibration
                // afterwards, as the default constructor does.
                if (_Channels == 0)
                    _Sens = new float[value];
                else if (value != _Channels)
                {
                    // Array.Resize keeps the existing values; only the slots added beyond the old
                    // count are set to the invalid value below, and shrinking drops the highest
                    // channels.
                    Array.Resize<float>(ref _Sens, value);
                    for (short i = _Channels; i < value; i++)
                        this._Sens[i] = invalid_channel;
                }
                // This must come after the resize so the loop above can still read the old count
                // as its starting index.
                _Channels = value;
            }
        }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        public AudioFile.CalibrationType Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        /// <summary>
        /// Gets or sets the frequency.
        /// </summary>
        /// <value>The frequency.</value>
        public float Frequency
        {
            get { return _Frequency; }
            set { _Frequency = value; }
        }

        /// <summary>
        /// Gets or sets the calibration date.
        /// </summary>
        /// <value>The calibration date.</value>
        public DateTime CalibrationDate
        {
            get { return _CalDate; }
            set { _CalDate = value; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is valid.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is valid; otherwise, <c>false</c>.
        /// </value>
        public bool IsValid
        {
            // Validity depends only on the date, not on the sensitivity values, so a calibration
            // with every channel invalid still counts as valid if its date is recent.
            get { return (CalibrationDate > really_old_date); }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is default.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is default; otherwise, <c>false</c>.
        /// </value>
        public bool IsDefault
        {
            get { return _isDefault; }
            set { _isDefault = value; }
        }

        /// <summary>
        /// Gets or sets the unit.
        /// </summary>
        /// <value>The unit.</value>
        public string Unit
        {
            get
            {
                return _unit;
            }
            set
            {
                _unit = value;
            }
        }

        /// <summary>
        /// Gets or sets the conversion.
        /// </summary>
        /// <value>The conversion.</value>
        public float Conversion
        {
            get
            {
                return _conversion;
            }
            set
            {
                _conversion = value;
            }
        }

        #region Methods

        /// <summary>
        /// Gets the sensitivity.
        /// </summary>
        /// <param name="channel">The channel.</param>
        /// <returns></returns>
        public float GetSensitivity(short channel)
        {
            // Asking for a channel past the count returns the invalid value instead of throwing; a
            // negative channel is not caught here.
            if (channel >= Channels)
                return invalid_channel;
            else
                return _Sens[channel];
        }

        /// <summary>
        /// Sets the sensitivity.
        /// </summary>
        /// <param name="channel">The channel.</param>
        /// <param name="value">The value.</param>
        public void SetSensitivity(short channel, float value)
        {
            // Setting a channel beyond the count grows the array to fit it, and the channels in
            // between become invalid; setting channel 3 on a 2-channel calibration leaves channel
            // 2 at the invalid value.
            if (channel >= Channels)
                Channels = (short)(channel + 1);

            _Sens[channel] = value;
            // Any single set makes the whole calibration valid, because validity follows the date.
            CalibrationDate = DateTime.Now;
        }

        /// <summary>
        /// Clears the calibration.
        /// </summary>
        public void ClearCalibration()
        {
            CalibrationDate = really_old_date;
            for (short i = 0; i < Channels; i++)
                this._Sens[i] = invalid_channel;
        }

        /// <summary>
        /// Saves the specified ds.
        /// </summary>
        /// <param name="ds">The ds.</param>
        public void Save(DataStore ds, string Id)
        {
            // Load builds the same key path and must stay in step with Save, or saved values will
            // not be found again.
            string path = ResourceStrings.GetString(-782292790) + Id + ResourceStrings.GetString(-782348853);

            ds.SetValue(path + ResourceStrings.GetString(-782337777), Name);
            ds.SetValue(path + ResourceStrings.GetString(-782368504), (int)Channels);
            for (short i = 0; i < Channels; i++)
                ds.SetValue(path + ResourceStrings.GetString(-782292765) + i.ToString(ResourceStrings.GetString(-782349584), Cultures.InvariantCulture), _Sens[i]);
            ds.SetValue(path + ResourceStrings.GetString(-782292751), CalibrationDate);
            ds.SetValue(path + ResourceStrings.GetString(-782341548), Type.ToString());
            ds.SetValue(path + ResourceStrings.GetString(-782292981), Conversion);
            ds.SetValue(path + ResourceStrings.GetString(-782292968), Unit);
            ds.SetValue(path + ResourceStrings.GetString(-782292945), IsDefault);
            ds.SetValue(path + ResourceStrings.GetString(-782341602), Frequency);

        }

        /// <summary>
        /// Loads the specified ds.
        /// </summary>
        /// <param name="ds">The ds.</param>
        public void Load(DataStore ds, string Id)
        {
            string path = ResourceStrings.GetString(-782292790) + Id + ResourceStrings.GetString(-782348853);

            Name = ds.GetValue(path + ResourceStrings.GetString(-782337777), Resources2.StringResource321());
            // A missing channel count loads as zero, which leaves a zero-length array so the loop
            // below reads nothing and CopyToFile does nothing.
            Channels = (short)ds.GetValue(path + ResourceStrings.GetString(-782368504), 0);
            // Channels that are missing from the store come back as the invalid value.
            for (short i = 0; i < Channels; i++)
                _Sens[i] = ds.GetValue(path + ResourceStrings.GetString(-782292765) + i.ToString(ResourceStrings.GetString(-782349584), Cultures.InvariantCulture), invalid_channel);
            CalibrationDate = ds.GetValue(path + ResourceStrings.GetString(-782292751), really_old_date);
            // A missing type falls back to Unknown and a missing conversion to 1, the same values
            // the default constructor uses.
            Type = ds.GetValue<AudioFile.CalibrationType>(path + ResourceStrings.GetString(-782341548), AudioFile.CalibrationType.Unknown);
            Conversion = ds.GetValue<float>(path + ResourceStrings.GetString(-782292981), 1.0f);
            Unit = ds.GetValue(path + ResourceStrings.GetString(-782292968), string.Empty);
            IsDefault = ds.GetValue(path + ResourceStrings.GetString(-782292945), false);
            // A missing frequency defaults to 1000, while the default constructor leaves it at
            // zero.
            Frequency = ds.GetValue(path + ResourceStrings.GetString(-782341602), 1000.0f);
        }

        #endregion

        public override string ToString()
        {
            return Name;
        }

        public void OnUpdate()
        {
            Update(this, new EventArgs());
        }
    }
}
