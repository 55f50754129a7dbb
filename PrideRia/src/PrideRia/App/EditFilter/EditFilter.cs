/*
 * Applies one filter in place to a range of samples in an AudioFile. FilterType and its parameters
 * choose the filter. The constructor fixes the range, and the properties or LoadSetup set the
 * filter choice. Filter then builds a matching filter object, runs it over the range on each
 * channel and writes each channel's data back. LoadSetup and SaveSetup move the choice and its
 * parameters to and from the shared settings store, so the last used setup can be restored.
 * Exceptions in Filter, LoadSetup and SaveSetup go to ExceptionHandler and do not reach the
 * caller.
 */
using System;
using PrideRia.Services;
using PrideRia.App.Settings;
using IxvoRix;
using PrideRia.Domain;
using PrideRia.Domain.Filter;
using IEC1260Filter = PrideRia.Domain.Filter.IEC1260Filter;
using BlueFilter = PrideRia.Domain.Filter.BlueFilter;
using BLPinkFilter = PrideRia.Domain.Filter.BLPinkFilter;

namespace PrideRia.App.EditFilter
{
    public class EditFilter
    {
        private AudioFile m_af;
        /// <summary>
        /// First sample to filter. _maxsample is one past the last sample and never exceeds the
        /// file's sample count.
        /// </summary>
        private int _minsample;
        private int _maxsample;

        /// <summary>
        /// Selects the filter that Filter builds. SpeechType is read only when this is Speech.
        /// </summary>
        public EditFilter.EditFilterType FilterType;

        public EditFilter.SpeechFilterType SpeechType;

        // Lowpass, Highpass, Bandpass
        private float   m_frequency;
        /// <summary>
        /// Read only by the LowPass and HighPass types. The LPF and HPF biquads do not use it.
        /// </summary>
        private int     m_order;

        //Bandpass, Notch
        private float   m_bandwidth;

        // IEC1260
        private FilterId m_filterid;

        /// <summary>
        /// Constructor
        /// </summary>
        public EditFilter( AudioFile af, int startSample, int sampleCount )
        {
            this.m_af = af;
            this._minsample = startSample;            
            // The end is clamped to the file length. For example, start 1000 and count 5000 in a
            // 4000-sample file give an end of 4000, so samples 1000 to 3999 are filtered. A start
            // at or past the end leaves the range empty.
            this._maxsample = Math.Min( this._minsample + sampleCount, this.m_af.SampleCount );           
        }

        /// <summary>
        /// The frequency of the filtertype
        /// </summary>
        public float Frequency
        {
            get
            {
                return m_frequency;
            }
            set
            {
                m_frequency = value;
            }
        }

        /// <summary>
        /// The order of the lowpass or highpass filter
        /// </summary>
        public int Order
        {
            get
            {
                return m_order;
            }
            set
            {
                m_order = value;
            }
        }

        /// <summary>
        /// The bandwidth of this filter
        /// </summary>
        public float Bandwidth
        {
            get
            {
                return m_bandwidth;
            }
            set
            {
                m_bandwidth = value;
            }
        }

        /// <summary>
        /// Number of the IEC1260 filter
        /// </summary>
        public FilterId FilterIndex
        {
            get
            {
                return m_filterid;
            }
            set
            {
                m_filterid = value;
            }
        }

        /// <summary>
        /// Sampling rate of the file
        /// </summary>
        public int Samplerate
        {
            get
            {
                // Read from the file on every access, not cached.
                return this.m_af.SampleRate;
            }
        }

        public void Filter()
        {
            try
            {                
                IFilter _filter = null;
             
                // Frequency is read by LPF, HPF, BandPass, Notch, IEC1260, LowPass and HighPass.
                // Bandwidth is read by BandPass, Notch and IEC1260. FilterIndex is read only by
                // Octave and Terts.
                switch( FilterType )
                {
                    case EditFilterType.LPF:

                        // LPF and HPF pass a fixed 0.9 in the argument slot where BandPass and
                        // Notch pass Bandwidth.
                        _filter = new BiQuadFilter( BiQuadType.LPF, Frequency, m_af.SampleRate, 0.9, 0, false );
                        break;

                    case EditFilterType.HPF:

                        _filter = new BiQuadFilter( BiQuadType.HPF, Frequency, m_af.SampleRate, 0.9, 0, false );
                        break;

                    case EditFilterType.BandPass:

                        _filter = new BiQuadFilter( BiQuadType.BPCS, Frequency, m_af.SampleRate, Bandwidth, 0, true );
                        break;

                    case EditFilterType.Notch:

                        _filter = new BiQuadFilter( BiQuadType.NOTCH, Frequency, m_af.SampleRate, Bandwidth, 0, true );
                        break;

                    case EditFilterType.Pink:

                        _filter = new CascadedBiquadFilter( m_af.SampleRate );
                        break;

                    case EditFilterType.Blue:

                        _filter = new BlueFilter( m_af.SampleRate );
                        break;

                    case EditFilterType.Octave:

                        // Octave and Terts build the same filter type, so which band is used
                        // depends only on the FilterId in FilterIndex.
                        _filter = new IEC1260Filter( FilterIndex, (uint)m_af.SampleRate );
                        break;

                    case EditFilterType.Terts:

                        _filter = new IEC1260Filter( FilterIndex, (uint)m_af.SampleRate );
                        break;

                    case EditFilterType.IEC1260:

                        // Here the band comes from Frequency and Bandwidth instead of from an
                        // index.
                        _filter = new IEC1260Filter( Frequency, Bandwidth, (uint)m_af.SampleRate );
                        break;

                    case EditFilterType.Speech:

                        // A SpeechType not listed here leaves _filter null, and the null check
                        // below then skips filtering entirely.
                        switch( SpeechType )
                        {
                            case SpeechFilterType.Female:

                                _filter = new PassFilterCascade( m_af.SampleRate );
                                break;

                            case SpeechFilterType.Male:

                                _filter = new ResonatorFilter( m_af.SampleRate );
                                break;

                            case SpeechFilterType.RASTI:

                                _filter = new FilterChain( m_af.SampleRate );
                                break;
                        }
                        break;

                    case EditFilterType.AWeighting:

                        _filter = new AWeightedFilter( m_af.SampleRate );
                        break;

                    case EditFilterType.Wideband:

                        // Uses a fixed FilterId cast from an integer instead of FilterIndex.
                        _filter = FilterFactory2.CreateFilter( (FilterId)45, m_af.SampleRate );
                        break;

                    case EditFilterType.LowPass:

                        _filter = new LowPassFilter( m_af.SampleRate, Frequency, Order );
                        break;

                    case EditFilterType.HighPass:

                        _filter = new HighPassFilter( m_af.SampleRate, Frequency, Order );
                        break;

                    case EditFilterType.BLPink:

                        _filter = new BLPinkFilter( m_af.SampleRate );
                        break;
                }

                // If no filter was built, the file is left unchanged.
                if( _filter != null )
                {
                    // One filter instance runs over every channel in turn. Its state is cleared
                    // before each channel, so every channel starts from rest.
                    for( short channel = 0; channel < m_af.Channels; channel++ )
                    {
                        _filter.Clear();

                        // Fetches the channel's whole sample array. Only the chosen range is
                        // changed, but the whole array is handed back with set_Data.
                        var data = m_af.get_Data( channel );

                        // Filter ueber den Audiobereich
                        for( var sample = this._minsample; sample < _maxsample; sample++ )
                        {
                            // Each output depends on the filter state left by the earlier samples
                            // of this channel, so the samples must be processed in ascending
                            // order.
                            data[ sample ] = _filter.Exec( data[ sample ] );
                        }

                        m_af.set_Data( channel, data );
                    }
                }
            }
            catch( Exception ex )
            {
                // An exception stops the channel loop, and channels already written back stay
                // filtered.
                ExceptionHandler.HandleException( ex );
            }
        }

        public void LoadSetup()
        {
            try
            {
                Settings.Settings settings = Settings.Settings.Instance();

                // When no entry is stored, the defaults are LPF, Male speech, 500 Hz, bandwidth 1,
                // FilterIEC19 and order 8.
                FilterType = settings.ReadSetting<EditFilterType>( CalvevanResources.SETTING_FILTEREDIT_TYPE, EditFilterType.LPF );
                SpeechType = settings.ReadSetting<SpeechFilterType>( CalvevanResources.SETTING_FILTEREDIT_SPEECH_TYPE, SpeechFilterType.Male );
                Frequency = settings.ReadSetting( CalvevanResources.SETTING_FILTEREDIT_FREQUENCY, 500.0f );
                Bandwidth = settings.ReadSetting( CalvevanResources.SETTING_FILTEREDIT_BANDWIDTH, 1.0f );
                FilterIndex = settings.ReadSetting<FilterId>( CalvevanResources.SETTING_FILTEREDIT_IEC1260_INDEX, FilterId.FilterIEC19 );
                Order = settings.ReadSetting( CalvevanResources.SETTING_FILTEREDIT_ORDER, 8 );
            }
            catch( Exception ex )
            {
                ExceptionHandler.HandleException( ex );
            }
        }

        public void SaveSetup()
        {
            try
            {
                Settings.Settings settings = Settings.Settings.Instance();

                // Enum choices are stored as their names via ToString, and LoadSetup reads them
                // back as the matching enum type.
                settings.WriteSetting( CalvevanResources.SETTING_FILTEREDIT_TYPE, FilterType.ToString() );
                settings.WriteSetting( CalvevanResources.SETTING_FILTEREDIT_SPEECH_TYPE, SpeechType.ToString() );
                settings.WriteSetting( CalvevanResources.SETTING_FILTEREDIT_FREQUENCY, Frequency );
                settings.WriteSetting( CalvevanResources.SETTING_FILTEREDIT_BANDWIDTH, Bandwidth );
                settings.WriteSetting( CalvevanResources.SETTING_FILTEREDIT_IEC1260_INDEX, FilterIndex.ToString() );
                settings.WriteSetting( CalvevanResources.SETTING_FILTEREDIT_ORDER, Order );
            }
            catch( Exception ex )
            {
                ExceptionHandler.HandleException( ex );
            }
        }

        /// <summary>
        /// LPF and HPF build a single biquad with a fixed 0.9 parameter, while LowPass and HighPass
        /// build filters whose order comes from Order.
        /// </summary>
        public enum EditFilterType
        {
            LPF,
            HPF,
            BandPass,
            Notch,
            Pink,
            Blue,
            Octave,
            Terts,
            IEC1260,
            Speech,
            AWeighting,
            Wideband,
            LowPass,
            HighPass,
            BLPink
        }

        /// <summary>
        /// In Filter, Male builds a ResonatorFilter, Female builds a PassFilterCascade and RASTI
        /// builds a FilterChain.
        /// </summary>
        public enum SpeechFilterType
        {
            Male,
            Female,
            RASTI
        }
    }
}
