/*
 * Generates a test signal or a measurement stimulus in the format of a given AudioFile and places
 * the result on the clipboard as audio. The properties hold the generator choice, length, volume
 * and frequency settings. The constructor loads these from the settings store, and each Generate
 * call saves them back before it starts. Both Generate methods follow the same path: fill a double
 * array from a source, scale it in VolumeAdjust, copy it into every channel of a temporary
 * AudioFile, save that file under a temporary name, copy the file's bytes to the clipboard and
 * then call SafeKill on it. The unit of Length and of the volumes depends on LengthInSamples and
 * LinearVolume, whose setters convert the stored values when switched.
 */
using System;
using IxvoRix;
using System.IO;
using PrideRia.Services;
using PrideRia.Domain.Stimulus;
using System.Windows.Forms;
using PrideRia.App.Settings;

namespace PrideRia.App.Generate
{
    public class Controller
    {
        /// <summary>
        /// Each Generate method builds its temporary file from this object, and the LengthInSamples
        /// setter converts with its SampleRate.
        /// </summary>
        private AudioFile m_af;

        // Type of signal
        private SignalType m_signal;

        // Length of the signal in seconds or samples
        private float m_length;

        // Start and end volume. The start volume is used also for a constant level
        private float m_startVolume;
        private float m_endVolume;

        // Use a constant or a changing volume
        private bool m_useEndvolume                 = false;
        
        // Start and end frequency of a sweep. Start frequency is also used for other single purpose signals
        private float m_startFrequency;
        private float m_endFrequency;

        // In the case of a sweep, linear or logarithmic sweeping?
        private bool m_linSweep;

        // The exponent n of the stimuluslength 2^n
        private short m_order;

        // Is this a signal (waveform) or a stimulus
        private bool m_isSignal;

        // When the stimulus is created this tells what kind of stimulus to create
        private AudioFile.StimulusType m_stimulus;

        // Stimulus intermittend
        private bool m_bIntermittend                = false;

        /// <summary>
        /// True means Length counts samples and false means seconds. The setter rescales Length
        /// when this value changes.
        /// </summary>
        private bool m_LengthInSamples              = true;

        // Are the volumes given in linear scale or in dB
        private bool m_linearVolume                 = true;

        /// <summary>
        /// m_af is assigned before LoadSetup runs because the LengthInSamples setter that LoadSetup
        /// calls can read m_af.SampleRate.
        /// </summary>
        public Controller( AudioFile af )
        {
            m_af = af;

            // Initialize with saved parameters
            LoadSetup();
        }

        #region Properties

        public SignalType Signal
        {
            get
            {
                return m_signal;
            }
            set
            {
                m_signal = value;
            }
        }

        public float Length
        {
            get
            {
                return m_length;
            }
            set
            {
                m_length = value;
            }
        }

        public float StartVolume
        {
            get
            {
                return m_startVolume;
            }
            set
            {
                m_startVolume = value;
            }
        }

        public float EndVolume
        {
            get
            {
                return m_endVolume;
            }
            set
            {
                m_endVolume = value;
            }
        }

        public bool UseEndVolume
        {
            get
            {
                return m_useEndvolume;
            }
            set
            {
                m_useEndvolume = value;
            }
        }

        public float StartFrequency
        {
            get
            {
                return m_startFrequency;
            }
            set
            {
                m_startFrequency = value;
            }
        }

        public float EndFrequency
        {
            get
            {
                return m_endFrequency;
            }
            set
            {
                m_endFrequency = value;
            }
        }

        public bool LinSweep
        {
            get
            {
                return m_linSweep;
            }
            set
            {
                m_linSweep = value;
            }
        }

        public short Order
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

        public AudioFile.StimulusType Stimulus
        {
            get
            {
                return m_stimulus;
            }
            set
            {
                m_stimulus = value;
            }
        }

        public bool Intermittent
        {
            get
            {
                return m_bIntermittend;
            }
            set
            {
                m_bIntermittend = value;
            }
        }

        public bool IsSignal
        {
            get
            {
                return m_isSignal;
            }
            set
            {
                m_isSignal = value;
            }
        }

        public bool LengthInSamples
        {
            get
            {
                return m_LengthInSamples;
            }
            set
            {
                // Switching units rescales the stored Length so it keeps the same duration. For
                // example, 1.5 s at 48000 Hz becomes 72000 samples, and switching back divides
                // again. Setting the current value again does nothing, so no double conversion
                // happens.
                if( value != m_LengthInSamples )
                {
                    if( value )
                        Length *= m_af.SampleRate;
                    else
                        Length /= m_af.SampleRate;

                    m_LengthInSamples = value;
                }
            }
        }

        public bool LinearVolume
        {
            get
            {
                return m_linearVolume;
            }
            set
            {
                // Switching scales converts both volumes in place. To dB it uses 20·log10(v), so
                // 0.5 becomes about -6.02. Back to linear it uses 10^(v/20). A linear value of 0
                // becomes negative infinity in dB.
                if( value != m_linearVolume )
                {
                    if( value )
                    {
                        StartVolume = (float)Math.Pow( 10, StartVolume / 20 );
                        EndVolume = (float)Math.Pow( 10, EndVolume / 20 );
                    }
                    else
                    {
                        StartVolume = (float)( 20.0 * Math.Log10( (double)this.StartVolume ) );
                        EndVolume = (float)( 20.0 * Math.Log10( (double)this.EndVolume ) );
                    }
                    m_linearVolume = value;
                }
            }
        }

        #endregion

        public bool GenerateSignal()
        {
            AudioFile temp;

            try
            {
                // The settings are saved before anything is generated, so they persist even when a
                // later step fails.
                SaveSetup();

                // Create an 1 sec temp file
                temp = new AudioFile( m_af );

                short channel;

                // Length is either a sample count or a number of seconds. For example, 0.5 s at
                // 44100 Hz gives 22050 samples. The cast truncates any fraction.
                int sampleCount                     = (int)( ( LengthInSamples ? Length : Length * temp.SampleRate ) );
                // Only the branch for the chosen SignalType assigns a source. A type not listed
                // leaves it null, so GetValues below throws and the outer catch returns false.
                ResultSource generator              = null;

                switch( Signal )
                {
                    // The periodic waveforms read only StartFrequency. EndFrequency and LinSweep
                    // are read only by the sweep branch. The noise, silence and pulse sources take
                    // no frequency.
                    case SignalType.Sine:
                        SineWaveGenerator sineGenerator = new SineWaveGenerator( temp.SampleRate );
                        sineGenerator.SetFrequency( StartFrequency );
                        generator                   = sineGenerator;
                        break;

                    case SignalType.Sweep:
                        SweepSignalGenerator sweepGenerator = new SweepSignalGenerator( temp.SampleRate );
                        sweepGenerator.SetStartFrequency( StartFrequency );
                        sweepGenerator.SetEndFrequency( EndFrequency );
                        sweepGenerator.SetLinearSweep( LinSweep );
                        generator                       = sweepGenerator;
                        break;

                    case SignalType.WhiteNoise:
                        generator = new UniformNoiseSource( temp.SampleRate );
                        break;

                    case SignalType.PinkNoise:
                        generator = new FilteredNoiseSource( temp.SampleRate );
                        break;

                    case SignalType.Silence:
                        generator = new ZeroArrayAllocator();
                        break;

                    case SignalType.Pulse:
                        generator = new ImpulseKernel();
                        break;

                    case SignalType.Sawtooth:
                        SawtoothSignalGenerator sw = new SawtoothSignalGenerator( temp.SampleRate );
                        sw.SetFrequency( StartFrequency );
                        generator = sw;
                        break;

                    case SignalType.Triangle:
                        TriangleWaveGenerator tg = new TriangleWaveGenerator( temp.SampleRate );
                        tg.SetFrequency( StartFrequency );
                        generator = tg;
                        break;

                    case SignalType.Block:
                        SquareWaveGenerator bg = new SquareWaveGenerator( temp.SampleRate );
                        bg.SetFrequency( StartFrequency );
                        generator = bg;
                        break;
                }

                // Create the output array filled with 0
                double[] output = null;

                try
                {
                    // OutOfMemoryException is caught separately so that a request that is too long
                    // is reported as E_MEMORY and the temporary file is disposed. Other failures
                    // go to the outer catch.
                    output = generator.GetValues( sampleCount );
                }
                catch( OutOfMemoryException )
                {
                    ErrorHandler.HandleError( Error.E_MEMORY );

                    // Temporaere Datei schliessen, damit alles freigegeben wird
                    temp.Dispose();

                    return false;
                }
     
                // Scaling is done once on the shared array before it is copied into the channels,
                // so every channel gets the same levels.
                VolumeAdjust( ref output );

                // The file is sized to the array length before the data is set. Any result other
                // than E_OKAY is reported, the temporary file is disposed and the call returns
                // false.
                Error err = (Error)temp.SetSampleCount( sampleCount );

                if( err != Error.E_OKAY )
                {
                    ErrorHandler.HandleError( err );

                    // Temporaere Datei schliessen, damit alles freigegeben wird
                    temp.Dispose();

                    return false;
                }

                // create the data on the channels from output
                for( channel = 0; channel < temp.Channels; channel++ )
                {
                    // The same array is passed to every channel.
                    temp.set_Data( channel, output );
                }

                temp.MeasType       = AudioFile.MeasurementType.One_Channel_Data;

                // create a temporary file name
                temp.FileName       = Path.GetTempFileName();

                // save the audiofile
                temp.Save();

                // save this file in the clipboard
                using( FileStream fs = new FileStream( temp.FileName, FileMode.Open ) )
                {
                    // The clipboard receives the saved file's bytes, not the sample array, so Save
                    // must come first. The using block closes the stream before SafeKill is called
                    // on the path.
                    Clipboard.Clear();
                    // Reads the whole file in one call. The length is cast to int, which limits a
                    // single read to the int range.
                    Clipboard.SetAudio( new BinaryReader( fs ).ReadBytes( (int)fs.Length ) );
                }

                PathUtil.SafeKill( temp.FileName );

                // Delete this file
                temp.Dispose();
            }

            catch( Exception ex )
            {
                ExceptionHandler.HandleException( ex );

                return false;
            }

            return true;
        }        
        
        public bool GenerateStimulus()
        {            
            AudioFile temp;
            
            try
            {
                SaveSetup();

                // Create an temp file
                temp = new AudioFile( m_af );                

                // The stimulus length is a power of two and ignores Length and LengthInSamples.
                // For example, Order 18, the default in LoadSetup, gives 1 << 18 = 262144 samples.
                int sampleCount = 1 << Order;
                double[] output = null;

                try
                {
                    // Create the stimulus
                    using( Sequence stimulus = new Sequence( FormatType.Raw, 1, sampleCount, m_af.SampleRate ) )
                    {
                        // Fills the one-channel sequence in place. The values are copied out of
                        // channel 0 inside the using block, before the sequence is disposed.
                        clsStimulus.Generate( Stimulus, Intermittent, stimulus );
                        output = new double[ stimulus.FrameCount ];

                        for( int i = 0; i < sampleCount; i++ )
                        {
                            output[ i ] = stimulus.GetValue( 0, i );
                        }
                    }
                }
                catch( OutOfMemoryException )
                {
                    ErrorHandler.HandleError( Error.E_MEMORY );

                    temp.Dispose();

                    return false;
                }

                VolumeAdjust( ref output );
                
                // Same sizing rule as in GenerateSignal: the file length must match the array
                // before set_Data is called.
                Error err = (Error)temp.SetSampleCount( sampleCount );

                if( err != Error.E_OKAY )
                {
                    ErrorHandler.HandleError( err );

                    // Close the temporary file in order to free
                    temp.Dispose();

                    return false;
                }

                // create the data on the channels from output
                for( short channel = 0; channel < temp.Channels; channel++ )
                {
                    temp.set_Data( channel, output );
                }

                temp.MeasType = AudioFile.MeasurementType.One_Channel_Data;

                // create a temporary file name
                temp.FileName = Path.GetTempFileName();

                // save the audiofile
                temp.Save();

                // save this file in the clipboard 
                using( FileStream fs = new FileStream( temp.FileName, FileMode.Open ) )
                {
                    Clipboard.Clear();
                    Clipboard.SetAudio( new BinaryReader( fs ).ReadBytes( (int)fs.Length ) );
                }

                PathUtil.SafeKill( temp.FileName );

                // close the streaming process and delete this file
                temp.Dispose();
            }

            catch( Exception ex )
            {
                ExceptionHandler.HandleException( ex );

                return false;
            }

            return true;
        }

        /// <summary>
        /// Maps a SignalType to its display text from the resources. Any value not listed returns
        /// an empty string.
        /// </summary>
        public static string SignalName( SignalType signal )
        {
            switch( signal )
            {
                case SignalType.Block:

                    return CalvevanResources.GENERATE_BLOCK;

                case SignalType.PinkNoise:

                    return CalvevanResources.GENERATE_PINK;

                case SignalType.Pulse:

                    return CalvevanResources.GENERATE_PULSE;

                case SignalType.Sawtooth:

                    return CalvevanResources.GENERATE_SAWTOOTH;

                case SignalType.Silence:

                    return CalvevanResources.GENERATE_SILENCE;

                case SignalType.Sine:

                    return CalvevanResources.GENERATE_SINE;

                case SignalType.Sweep:

                    return CalvevanResources.GENERATE_SWEEP;

                case SignalType.Triangle:

                    return CalvevanResources.GENERATE_TRIANGLE;

                case SignalType.WhiteNoise:

                    return CalvevanResources.GENERATE_WHITE;

                default:

                    return String.Empty;
            }
        }

        /// <summary>
        /// Scales the array in place. With UseEndVolume off, every sample is multiplied by one
        /// factor, converted from dB first if needed. With it on, the factor moves from StartVolume
        /// toward EndVolume in steps of sample/length and stops one step short of EndVolume. For
        /// example, 4 samples ramped from 0 to 1 get 0, 0.25, 0.5 and 0.75.
        /// </summary>
        private void VolumeAdjust( ref double[] output )
        {            
            // no volumes are needed, if there is only an on-off
            // because all sequences of PrideRia are
            // normalized to [-1 1]
            if( !UseEndVolume )
            {
                double volume = StartVolume;

                // A dB value is converted once, so -6 dB gives a factor of about 0.501.
                if( !LinearVolume )
                    volume = Math.Pow( 10, volume / 20 );

                for( int sample = 0; sample < output.Length; sample++ )
                    output[ sample ] *= volume;
            }

            else
            {
                double actValue  = 1.0;

                if( LinearVolume )
                {
                    for( int sample=0; sample<output.Length; sample++ )
                    {
                        actValue = StartVolume + ( ( EndVolume - StartVolume ) * ( sample / (double)output.Length ) );

                        output[ sample ] *= actValue;
                    }
                }
                else
                {
                    for( int sample=0; sample<output.Length; sample++ )
                    {
                        // In dB mode the ramp is linear in dB and is converted for each sample.
                        // For example, from -20 to 0 dB over 2 samples gives -20 dB (0.1) and -10
                        // dB (about 0.316).
                        actValue = StartVolume + ( ( EndVolume - StartVolume ) * ( sample / (double)output.Length ) );
                        actValue = Math.Pow( 10, actValue / 20.0 );

                        output[ sample ] *= actValue;
                    }
                }
            }
        }

        /// <summary>
        /// The unit flags LengthInSamples and LinearVolume are set before Length and the volumes.
        /// Their setters therefore convert only the initial field values, and the loaded values are
        /// kept in the unit they were saved in. Swapping this order would convert the loaded values
        /// a second time. Any exception, such as a stored enum name that Enum.Parse does not know,
        /// skips the remaining settings and is passed to ExceptionHandler.
        /// </summary>
        private void LoadSetup()
        {
            try
            {
                Settings.Settings settings = Settings.Settings.Instance();

                Signal = (SignalType)Enum.Parse( typeof( SignalType ), settings.ReadSetting( CalvevanResources.SETTING_GENERATE_SIGNAL, SignalType.Sine.ToString() ) );
                LengthInSamples = settings.ReadSetting( CalvevanResources.SETTING_GENERATE_SAMPLES, true );
                Length = settings.ReadSetting( CalvevanResources.SETTING_GENERATE_LENGTH, 48000.0f );
                LinearVolume = settings.ReadSetting( CalvevanResources.SETTING_GENERATE_LINEAR, true );
                StartVolume = settings.ReadSetting( CalvevanResources.SETTING_GENERATE_STARTVOLUME, 1.0f );
                EndVolume = settings.ReadSetting( CalvevanResources.SETTING_GENERATE_ENDVOLUTME, 1.0f );
                UseEndVolume = settings.ReadSetting( CalvevanResources.SETTING_GENERATE_USEENDVOLUME, false );
                StartFrequency = settings.ReadSetting( CalvevanResources.SETTING_GENERATE_STARTFREQUENCY, 1000.0f );
                EndFrequency = settings.ReadSetting( CalvevanResources.SETTING_GENERATE_ENDFREQUENCY, 10000.0f );
                LinSweep = settings.ReadSetting( CalvevanResources.SETTING_GENERATE_LINSWEEP, true );
                Order = (short)settings.ReadSetting( CalvevanResources.SETTING_GENERATE_ORDER, 18 );
                // IsSignal is read and written under the SETTING_GENERATE_SILENCE key, and
                // LoadSetup and SaveSetup must use the same key.
                IsSignal = settings.ReadSetting( CalvevanResources.SETTING_GENERATE_SILENCE, true );
                Stimulus = (AudioFile.StimulusType)Enum.Parse( typeof( AudioFile.StimulusType ), settings.ReadSetting( CalvevanResources.SETTING_GENERATE_STIMULUS, AudioFile.StimulusType.MultiTone.ToString() ) );
                Intermittent = settings.ReadSetting( CalvevanResources.SETTING_GENERATE_INTERMITTEND, false );
            }
            catch( Exception ex )
            {
                ExceptionHandler.HandleException( ex );
            }
        }

        /// <summary>
        /// Unlike LoadSetup, this method has no catch, so a failure here propagates to the calling
        /// Generate method, whose catch returns false. Enums are stored as names so that LoadSetup
        /// can parse them with Enum.Parse, and Order is widened to int to match the int that
        /// LoadSetup reads back.
        /// </summary>
        private void SaveSetup()
        {
            Settings.Settings settings = Settings.Settings.Instance();

            settings.WriteSetting( CalvevanResources.SETTING_GENERATE_SIGNAL, Signal.ToString() );
            settings.WriteSetting( CalvevanResources.SETTING_GENERATE_SAMPLES, LengthInSamples );
            settings.WriteSetting( CalvevanResources.SETTING_GENERATE_LENGTH, Length );
            settings.WriteSetting( CalvevanResources.SETTING_GENERATE_LINEAR, LinearVolume );
            settings.WriteSetting( CalvevanResources.SETTING_GENERATE_STARTVOLUME, StartVolume );
            settings.WriteSetting( CalvevanResources.SETTING_GENERATE_ENDVOLUTME, EndVolume );
            settings.WriteSetting( CalvevanResources.SETTING_GENERATE_USEENDVOLUME, UseEndVolume );
            settings.WriteSetting( CalvevanResources.SETTING_GENERATE_STARTFREQUENCY, StartFrequency );
            settings.WriteSetting( CalvevanResources.SETTING_GENERATE_ENDFREQUENCY, EndFrequency );
            settings.WriteSetting( CalvevanResources.SETTING_GENERATE_LINSWEEP, LinSweep );
            settings.WriteSetting( CalvevanResources.SETTING_GENERATE_ORDER, (int)Order );
            settings.WriteSetting( CalvevanResources.SETTING_GENERATE_SILENCE, IsSignal );
            settings.WriteSetting( CalvevanResources.SETTING_GENERATE_STIMULUS, Stimulus.ToString() );
            settings.WriteSetting( CalvevanResources.SETTING_GENERATE_INTERMITTEND, Intermittent );
        }
    }
}
