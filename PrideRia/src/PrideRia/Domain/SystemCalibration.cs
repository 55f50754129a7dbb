/*
 * Holds system-calibration gains for two channels across the FilterId range, together with a name,
 * a stimulus type and a receiver type. It can be filled from an AudioFile header or from a
 * DataStore, and written back to either. CopyToFile writes only the name and the gains, while Save
 * also stores the stimulus and the receiver as enum names.
 */
using System;
using IxvoRix;
using System.Windows.Forms;
using static IxvoRix.AudioFile;
using PrideRia.Services;

namespace PrideRia.Domain
{
    public class SystemCalibration
    {
        /// <summary>
        /// Indexed as [channel, (int)FilterId]. The loops only touch ids from BASE_FILTER to
        /// ARTIFICIAL_EAR_FILTER, and any other slot stays 0.
        /// </summary>
        private float[,] _gains;

        private string _name;

        private StimulusType _stimulus;

        private ReceiverType _receiver;

        /// <summary>
        /// Defaults are a resource name, no stimulus, a calculated receiver and all gains at zero.
        /// </summary>
        public SystemCalibration()
        {
            _gains = new float[2, 49];
            Name = Resources2.StringResource321();
            Stimulus = StimulusType.NONE;
            Receiver = ReceiverType.CALCULATE;
        }

        public SystemCalibration(AudioFile af)
        {
            _gains = new float[2, 49];
            Name = af.SysCalID;
            Stimulus = af.Stimulus;
            Receiver = af.Receiver;
            for (short ch = 0; ch < 2; ch++)
            {
                for (FilterId i = FilterId.BASE_FILTER; i <= FilterId.ARTIFICIAL_EAR_FILTER; i++)
                {
                    _gains[ch, (int) i] = af.get_GainSysCal(ch, i);
                }
            }
        }

        public void CopyToFile(AudioFile af)
        {
            af.SysCalID = Name;
            for (short ch = 0; ch < 2; ch++)
            {
                for (FilterId i = FilterId.BASE_FILTER; i <= FilterId.ARTIFICIAL_EAR_FILTER; i++)
                {
                    af.set_GainSysCal(ch, i, _gains[ch, (int) i]);
                }
            }
        }
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public StimulusType Stimulus
        {
            get { return _stimulus; }
            set { _stimulus = value; }
        }
        public ReceiverType Receiver
        {
            get { return _receiver; }
            set { _receiver = value; }
        }

        public void Load(DataStore ds, string Id)
        {
            // With Id "1", a gain key becomes "SysCal 1\GainSysCal/channel0/filterID3", mixing the
            // backslash prefix with slash-separated parts.
            string prefix = "SysCal " + Id + @"\";

            // A missing key falls back to the same defaults as the parameterless constructor, and
            // a missing gain falls back to 0.
            Name = ds.GetValue(prefix + "Name", Resources2.StringResource321());
            Stimulus = ds.GetValue(prefix + "Stimulus", StimulusType.NONE);
            Receiver = ds.GetValue(prefix + "Receiver", ReceiverType.CALCULATE);
            for (short ch = 0; ch < 2; ch++)
            {
                for (FilterId i = FilterId.BASE_FILTER; i <= FilterId.ARTIFICIAL_EAR_FILTER; i++)
                {
                    string sKey = String.Format("channel{0}/filterID{1}", ch, (int)i);
                    _gains[ch, (int)i] = ds.GetValue(prefix + "GainSysCal/" + sKey, 0.0F);
                }
            }
        }

        public void Save(DataStore ds, string Id)
        {
            string prefix = "SysCal " + Id + @"\";

            ds.SetValue(prefix + "Name", Name);
            ds.SetValue(prefix + "Stimulus", Stimulus.ToString());
            ds.SetValue(prefix + "Receiver", Receiver.ToString());
            for (short ch = 0; ch < 2; ch++)
            {
                for (FilterId i = FilterId.BASE_FILTER; i <= FilterId.ARTIFICIAL_EAR_FILTER; i++)
                {
                    string sKey = String.Format("channel{0}/filterID{1}", ch, (int)i);
                    ds.SetValue(prefix + "GainSysCal/" + sKey, _gains[ch, (int)i]);
                }
            }
        }

        /// <summary>
        /// There is no range check, so a channel outside 0–1 or a filter index of 49 or more throws
        /// IndexOutOfRangeException.
        /// </summary>
        public float GetValue(short channel, FilterId filterIndex)
        {
            return _gains[channel, (int)filterIndex];
        }

        public void SetValue(short channel, FilterId filterIndex, float value)
        {
            _gains[channel, (int)filterIndex] = value;
        }

        /// <summary>
        /// Returns the name so the calibration shows up as its name wherever it is turned into
        /// text.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }
    }

}
