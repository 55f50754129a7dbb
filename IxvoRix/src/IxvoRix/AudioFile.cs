using System;
using System.Runtime.InteropServices;

namespace IxvoRix
{
    /// <summary>
    /// Encapsulated class for audio data, wrapping an unmanaged WaveFileDef object.  
    /// </summary>
    public partial class AudioFile : IDisposable
    {
        #region Event declarations

        /// <summary>
        /// Raised when the data of this file has changed.
        /// </summary>
        public virtual event EventHandler Change;
        
        /// <summary>
        /// Raised when the unmanaged wave data is released.
        /// </summary>
        public virtual event EventHandler Exit;

        #endregion

        #region Event raisers

        /// <summary>
        /// Safely raise the Change event.  Must only be raised on the Rack thread.
        /// </summary>
        protected virtual void raise_Change(Object value0, EventArgs value1)
        {
            EventHandler temp;
            temp = Change;
            if (temp != null)
                temp(value0, value1);
        }

        /// <summary>
        /// Safely raise the Exit event.  Must only be raised on the Rack thread.
        /// </summary>
        protected virtual void raise_Exit(Object value0, EventArgs value1)
        {
            EventHandler temp;
            temp = Exit;
            if (temp != null)
                temp(value0, value1);
        }

        /// <summary>
        /// Raises the change event.
        /// </summary>
        public void RaiseChangeEvent()
        {
            raise_Change(this,new EventArgs());
        }

        #endregion

        #region Constructor and destructor

        #region Finalize

        void Destroy()
        {
            ReleaseWave();
        }

        unsafe void ReleaseWave()
        {
            if(_wave != null)
            {
                // Exit is raised while the header and buffers are still valid, so handlers can
                // still read the data before it is freed.
                raise_Exit(this, new System.EventArgs());

                // Channels is read through _wave, so this loop must run before the header is
                // deleted; at most two channels are visited whatever the header claims.
                for(short i = 0; i < System.Math.Min((ushort)Channels, (ushort)2); i++)
                {

                int offset = i * sizeof(IntPtr) + 260;
                // Each channel's sample buffer pointer sits at 260 + channel * pointer size; only
                // the first two channels have a slot.
                void* t2 =  (void*)System.Runtime.InteropServices.Marshal.ReadIntPtr((System.IntPtr)(((byte*)_wave) + offset));
                
                // A zero slot means no buffer, so it is skipped; after release the slot is zeroed
                // so a second pass cannot free the same buffer twice.
                if (t2 != null)
                {
                   Module1.deleteArray(t2);
                    System.Runtime.InteropServices.Marshal.WriteIntPtr((System.IntPtr)(((byte*)_wave) + offset),  IntPtr.Zero);
                }
                }

                // The sample buffers are released before the header, because their pointers live
                // inside the header and cannot be read once it is deleted.
                Module1.delete(_wave);
                // Clearing the pointer makes ReleaseWave idempotent, so Dispose followed by the
                // finalizer, or a second Dispose, does nothing further.
                _wave = null;
            }
        }

        /// <summary>
        /// Release the unmanaged wave data.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            // KeepAlive stops the finalizer from running while the native release is still in
            // progress.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Release the unmanaged wave data, either explicitly or from the finalizer.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if(disposing)
            {
                // Destroy and ReleaseWave do the same release, so explicit disposal and
                // finalization free the data identically; only explicit disposal raises Exit, as
                // the finalizer thread is not the Rack thread.
                Destroy();
            }
            else
            {
                Exit = null;
                ReleaseWave();
            }
        }

        /// <summary>
        /// Releases the unmanaged wave data if Dispose was not called.
        /// </summary>
        ~AudioFile()
        {
            Dispose(false);
        }

        #endregion
        #endregion

        #region Data

        /// <summary>
        /// Pointer to the WaveFileDef structure.
        /// </summary>
        protected unsafe WaveFileDef* _wave;

        /// <summary>
        /// Flag for data changed.
        /// </summary>
        protected bool _changed = false;

        /// <summary>
        /// Assign a new GUID to this file.
        /// </summary>
        public unsafe void UpdateGuid()
        {
            System.IntPtr address = (System.IntPtr)((byte*)_wave + 1460/*offset of GUID*/);
            System.Guid guid = System.Guid.NewGuid();
            System.Runtime.InteropServices.Marshal.Copy(guid.ToByteArray(), 0, address, 16);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Reset the GUID of this file to the empty GUID.
        /// </summary>
        public unsafe void ClearGuid()
        {
            System.Guid guid = System.Guid.Empty;
            System.IntPtr address = (System.IntPtr)((byte*)_wave + 1460/*offset of GUID*/);
            System.Runtime.InteropServices.Marshal.Copy(guid.ToByteArray(), 0, address, 16);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Load the wave data from the specified file.
        /// </summary>
        public unsafe short Load(string name)
        {
            // The GUID is emptied before reading, so a file that stores no GUID is left with the
            // empty GUID rather than the previous one.
            ClearGuid();
            FileName = name;
            short retVal = Module1.OpenWave(_wave);
            GC.KeepAlive(this);
            return retVal;
        }

        /// <summary>
        /// Load the wave data from the current file name.
        /// </summary>
        public unsafe short Load()
        {
            ClearGuid();
            short retVal = Module1.OpenWave(_wave);
            GC.KeepAlive(this);
            return retVal;
        }

        /// <summary>
        /// Save the wave data to the specified file in the specified format.
        /// </summary>
        public unsafe short Save(string name, short format)
        {
            FileName = name;
            WaveFileDef* wave = _wave;
            // The header itself is passed as the file name argument; FileName lives at offset 0 of
            // the header, so the path just stored is the one used.
            short retVal = Module1.SaveWaveAs(wave, (sbyte*)wave, format);
            GC.KeepAlive(this);
            return retVal;
        }

        /// <summary>
        /// Save the wave data to the specified file.
        /// </summary>
        public unsafe short Save(string name)
        {
            FileName = name;
            WaveFileDef* wave = _wave;
            // As with Save(name, format), the header start doubles as the path string, so FileName
            // must be set before this call.
            short retVal = Module1.SaveWave(wave, (sbyte*)wave);
            GC.KeepAlive(this);
            return retVal;
        }

        /// <summary>
        /// Save the wave data to the current file name.
        /// </summary>
        public unsafe short Save()
        {
            WaveFileDef* wave = _wave;
            short retVal = Module1.SaveWave(wave, (sbyte*)wave);
            GC.KeepAlive(this);
            return retVal;
        }

        /// <summary>
        /// Save a copy of the wave data to the specified file in the specified format without changing the file name.
        /// </summary>
        public unsafe short SaveAs(string name, short format)
        {
            short retVal;
            // SaveAs passes a separate ANSI copy of the name, so the stored FileName stays
            // unchanged; the copy is freed after the native call returns.
            System.IntPtr text = System.Runtime.InteropServices.Marshal.StringToCoTaskMemAnsi(name);
            retVal = Module1.SaveWaveAs(_wave, (sbyte*)text, format);
            System.Runtime.InteropServices.Marshal.FreeCoTaskMem(text);
            GC.KeepAlive(this);
            return retVal;
        }

        /// <summary>
        /// Reset the GUID when marked as changed.
        /// </summary>
        public unsafe bool Changed { get { return _changed; } set 
        { 
            if(value)
            {
                int i;
                for(i = 0; i < System.Math.Min((ushort)Channels, (ushort)2); i++)
				{
					// Reset the channel start offsets
					int offset = i * sizeof(int) + 1392/*offsetof(WaveFileDef, start)*/;
					// A start offset of -1 marks the channel's IR start as not yet found; edited
					// data invalidates any earlier start position.
					System.Runtime.InteropServices.Marshal.WriteInt32((System.IntPtr)((byte*)_wave + offset), -1);
				}
                
				// Changed data gets a fresh GUID, so anything keyed on the old GUID no longer
				// matches this file; ClearGuid and UpdateGuid both write the same 16 bytes at
				// offset 1460.
				UpdateGuid();
                // Setting Changed to true also sets the persistent Modified byte; setting it to
                // false only clears _changed and leaves Modified as it is.
                Modified = true;
            }
            _changed = value;
        } }
        
        /// <summary>
        /// Get or set the modified flag when data is edited.
        /// </summary>
        public unsafe bool Modified { get { return System.Runtime.InteropServices.Marshal.ReadByte((IntPtr)((byte*)_wave + 1456/*offsetof(WaveFileDef, modified)*/)) != 0; } set { System.Runtime.InteropServices.Marshal.WriteByte((IntPtr)((byte*)_wave + 1456/*offsetof(WaveFileDef, modified)*/), (byte)(value ? 1 : 0)); } }

        /// <summary>
        /// Get this file's globally unique ID (GUID)
        /// </summary>
        public unsafe System.Guid GUID { get { var ba = new byte[16]; System.Runtime.InteropServices.Marshal.Copy((IntPtr)((byte*)_wave + 1460/*offset of GUID*/), ba, 0, 16); var retVal = new System.Guid(ba); GC.KeepAlive(this); return retVal; } }

        /// <summary>
        /// Get the WaveFileDef header address.
        /// </summary>
        public unsafe System.IntPtr AudioHandle { get { var retVal = (IntPtr)_wave; GC.KeepAlive(this); return retVal; } }

        /// <summary>
        /// Returns the version of the WAV file
        /// </summary>
        public unsafe int FileVersion { get { return *(int*) ((byte*)_wave + 320/*offsetof(WaveFileDef, version)*/) ; } }

        /// <summary>
        /// Get the sample data for the specified channel.
        /// </summary>
        public unsafe double[] get_Data(short channel) { double[] data; data = new double[*(int*) ((byte*)_wave + 276/*offsetof(WaveFileDef, samples)*/) ]; Marshal.Copy(System.Runtime.InteropServices.Marshal.ReadIntPtr((IntPtr)((byte*)_wave + channel * sizeof(IntPtr) + 260/*offsetof(WaveFileDef, rawsamples)*/)), data, 0, this.SampleCount); GC.KeepAlive(this); return data; }

        /// <summary>
        /// Set the sample data for the specified channel.
        /// </summary>
        public unsafe void set_Data(short channel, double[] data) { IntPtr offset = System.Runtime.InteropServices.Marshal.ReadIntPtr((IntPtr)((byte*)_wave + channel * sizeof(IntPtr) + 260/*offsetof(WaveFileDef, rawsamples)*/)); Marshal.Copy(data , 0, (IntPtr)offset, this.SampleCount); GC.KeepAlive(this); }

        /// <summary>
        /// Get the sample data pointer for the specified channel.
        /// </summary>
        public unsafe double* get_DataPtr(short channel) { return (double*)System.Runtime.InteropServices.Marshal.ReadIntPtr((IntPtr)((byte*)_wave + channel * sizeof(IntPtr) + 260/*offsetof(WaveFileDef, rawsamples)*/)); }

        /// <summary>
        /// Set the sample data pointer for the specified channel.
        /// </summary>
        public unsafe void set_DataPtr(short channel, double* data) { Marshal.WriteIntPtr((IntPtr)((byte*)_wave + channel * sizeof(IntPtr) + 260/*offsetof(WaveFileDef, rawsamples)*/), (IntPtr)data); }


        /// <summary>
        /// Returns or sets the filename of this file.
        /// </summary>
        public string FileName
        {
            get
            { unsafe{ return new System.String((sbyte*) _wave); } }
            set
            {
                unsafe
                {
                    System.IntPtr text = System.Runtime.InteropServices.Marshal.StringToCoTaskMemAnsi(value);
                    // The destination holds 260 bytes; passing the largest count asks strncpy_s to
                    // copy the whole string, so a name of 260 or more characters does not fit in
                    // the buffer.
                    Module1.strncpy_s((sbyte*)_wave, (uint)260/*MAX_PATH*/, (sbyte*)text, 4294967295);
					System.Runtime.InteropServices.Marshal.FreeCoTaskMem(text);

                    GC.KeepAlive(this); 
                }
            }
        }

        /// <summary>
        /// Returns or sets the number of samples in each channel.
        /// </summary>
        public unsafe int SampleCount {
            get { return System.Runtime.InteropServices.Marshal.ReadInt32((IntPtr)((byte*)_wave + 276/*offsetof(WaveFileDef, samples)*/)); }
            set { Marshal.WriteInt32((IntPtr)((byte*)_wave + 276/*offsetof(WaveFileDef, samples)*/), value); }
        }

        /// <summary>
        /// Returns or sets the number of bits for each sample. Recognized values are 16, 24, and 32.
        /// </summary>
        public unsafe short BitsPerSample
        {
            get{ return (short)System.Runtime.InteropServices.Marshal.ReadInt16((IntPtr)((byte*)_wave + 280/*offsetof(WaveFileDef, waveFormat)*/ + 14/*offsetof(WAVEFORMATEX, wBitsPerSample)*/)); }
            set
            { 
                System.Runtime.InteropServices.Marshal.WriteInt16((IntPtr)((byte*)_wave + 280/*offsetof(WaveFileDef, waveFormat)*/ + 14/*offsetof(WAVEFORMATEX, wBitsPerSample)*/), (Int16)value); 
                // nBlockAlign = bits * channels / 8, e.g. 24 bits * 2 channels / 8 = 6 bytes. It
                // must be recomputed before nAvgBytesPerSec, which reads it back.
                System.Runtime.InteropServices.Marshal.WriteInt16((IntPtr)((byte*)_wave + 280/*offsetof(WaveFileDef, waveFormat)*/ + 12/*offsetof(WAVEFORMATEX, nBlockAlign)*/), (Int16)((ushort)System.Runtime.InteropServices.Marshal.ReadInt16((IntPtr)((byte*)_wave + 280/*offsetof(WaveFileDef, waveFormat)*/ + 14/*offsetof(WAVEFORMATEX, wBitsPerSample)*/)) * (ushort)System.Runtime.InteropServices.Marshal.ReadInt16((IntPtr)((byte*)_wave + 280 + 2/*offsetof(WAVEFORMATEX, nChannels)*/))/8)); 
                // nAvgBytesPerSec = nBlockAlign * nSamplesPerSec, e.g. 6 * 48000 = 288000.
                System.Runtime.InteropServices.Marshal.WriteInt32((IntPtr)((byte*)_wave + 280/*offsetof(WaveFileDef, waveFormat)*/ + 8/*offsetof(WAVEFORMATEX, nAvgBytesPerSec)*/), (ushort)System.Runtime.InteropServices.Marshal.ReadInt16((IntPtr)((byte*)_wave + 280/*offsetof(WaveFileDef, waveFormat)*/ + 12/*offsetof(WAVEFORMATEX, nBlockAlign)*/)) * System.Runtime.InteropServices.Marshal.ReadInt32((IntPtr)((byte*)_wave + 280 + 4/*offsetof(WAVEFORMATEX, nSamplesPerSec)*/)));
            }
        }

        public enum FormatType
        {
            FORMAT_X16,
            FORMAT_X24,
            FORMAT_X24B,
            FORMAT_X32,
            FORMAT_F32,
            FORMAT_F64,
            FORMAT_UNKNOWN,
            S16 = FORMAT_X16, SHORT = FORMAT_X16, WAV16 = FORMAT_X16, Int16 = FORMAT_X16, PCM = FORMAT_X16,
            Int24 = FORMAT_X24, MEAS_PCM = FORMAT_X24, FLAC = FORMAT_X24B,
            Int32 = FORMAT_X32, PCM32 = FORMAT_X32, Integer = FORMAT_X32,
            Float32 = FORMAT_F32, FMT_32F = FORMAT_F32, FORMAT_FLOAT32 = FORMAT_F32, IEEE_FLOAT_32 = FORMAT_F32,
            IEEEF32 = FORMAT_F32, Real32 = FORMAT_F32, RIFF_FLOAT = FORMAT_F32, Raw = FORMAT_F32,
            DOUBLE = FORMAT_F64, Real = FORMAT_F64, IEEEF64 = FORMAT_F64,
            UnSigned8Bit = FORMAT_UNKNOWN, MP3 = FORMAT_UNKNOWN,
        }

        /// <summary>
        /// Get or set the sample format. Recognized values are WAVE_X16, WAVE_X24, WAVE_X24B, WAVE_X32, WAVE_F32, WAVE_F64. (WAVE_X24B shows as 24 bit integers, WAVE_X24 as 24 bit padded to 32 bit.)
        /// </summary>
        public unsafe AudioFile.FormatType SampleFormat
        {
            get{ FormatType retVal = Module1.WaveFormatExtensible2Format((WAVEFORMATEXTENSIBLE*)((byte*)_wave + 280/*offsetof(WaveFileDef, waveFormat)*/) ); GC.KeepAlive(this); return retVal; } 
            set { Module1.Format2WaveFormatExtensible(value, (WAVEFORMATEXTENSIBLE*)((byte*)_wave + 280/*offsetof(WaveFileDef, waveFormat)*/) ); GC.KeepAlive(this); } 
        }

        public enum RateType
        {
            FREQ192 = 192000,
            FREQ96 = 96000,
            FREQ65 = 65536,
            FREQ48 = 48000,
            FREQ44 = 44100,
            FREQ32 = 32000,
            FREQ22 = 44100 / 2,
            FS22 = FREQ22, FS32 = FREQ32, FS441 = FREQ44, FS48 = FREQ48, FS65536 = FREQ65, FS96 = FREQ96, FS192 = FREQ192,
            RATE_48000 = FREQ48, S48000 = FREQ48, SR_65KHZ = FREQ65, Rate_48000Hz = FREQ48,
        }

        /// <summary>
        /// Get or set the samples per second for this data.
        /// </summary>
        public unsafe System.Int32 SampleRate
        {
            get { return (Int32)System.Runtime.InteropServices.Marshal.ReadInt32((IntPtr)((byte*)_wave + 280 + 4/*offsetof(WAVEFORMATEX, nSamplesPerSec)*/)); }
            set 
            { 
                System.Runtime.InteropServices.Marshal.WriteInt32((IntPtr)((byte*)_wave + 280 + 4/*offsetof(WAVEFORMATEX, nSamplesPerSec)*/), (Int32)value);
                // The rate change must be written first, since nAvgBytesPerSec is computed from
                // the stored rate, e.g. block align 4 at 44100 Hz gives 176400.
                System.Runtime.InteropServices.Marshal.WriteInt32((IntPtr)((byte*)_wave + 280/*offsetof(WaveFileDef, waveFormat)*/ + 8/*offsetof(WAVEFORMATEX, nAvgBytesPerSec)*/), (ushort)System.Runtime.InteropServices.Marshal.ReadInt16((IntPtr)((byte*)_wave + 280/*offsetof(WaveFileDef, waveFormat)*/ + 12/*offsetof(WAVEFORMATEX, nBlockAlign)*/)) * System.Runtime.InteropServices.Marshal.ReadInt32((IntPtr)((byte*)_wave + 280 + 4/*offsetof(WAVEFORMATEX, nSamplesPerSec)*/)));
            }
        }
        
        /// <summary>
        /// Convert a frequency to a valid wave rate.
        /// </summary>
        public static RateType FrequencyToRateType(int sampleRate)
        {
            RateType retVal;

            // Each threshold is the midpoint between neighbouring rates, so an input maps to the
            // nearest listed rate, e.g. 27025 or below gives 22050 and 27026 gives 32000.
            if (sampleRate <= (22050 + 32000) / 2)
                retVal = RateType.FREQ22;
            else if (sampleRate <= (32000 + 44100) / 2)
                retVal = RateType.FREQ32;
            else if (sampleRate <= (44100 + 48000) / 2)
                retVal = RateType.FREQ44;
            else if (sampleRate <= (48000 + 65536) / 2)
                retVal = RateType.FREQ48;
            else if (sampleRate <= (65536 + 96000) / 2)
                retVal = RateType.FREQ65;
            else if (sampleRate <= (96000 + 192000) / 2)
                retVal = RateType.FREQ96;
            else
                retVal = RateType.FREQ192;

            // Any rate above 144000 maps to 192000; zero and negative inputs fall into the first
            // branch and give 22050.
            return retVal;
        }

        /// <summary>
        /// Returns or sets the number of channels.
        /// </summary>
        public unsafe System.Int16 Channels
        {
            get { return (Int16)System.Runtime.InteropServices.Marshal.ReadInt16((IntPtr)((byte*)_wave + 280 + 2/*offsetof(WAVEFORMAT, nChannels)*/)); }
            set
            { 
                System.Runtime.InteropServices.Marshal.WriteInt16((IntPtr)((byte*)_wave + 280 + 2/*offsetof(WAVEFORMAT, nChannels)*/), (Int16)value);
                // The channel count is stored first, because block align is derived from the
                // stored value, e.g. 16 bits * 1 channel / 8 = 2.
                System.Runtime.InteropServices.Marshal.WriteInt16((IntPtr)((byte*)_wave + 280/*offsetof(WaveFileDef, waveFormat)*/ + 12/*offsetof(WAVEFORMATEX, nBlockAlign)*/), (Int16)((ushort)System.Runtime.InteropServices.Marshal.ReadInt16((IntPtr)((byte*)_wave + 280/*offsetof(WaveFileDef, waveFormat)*/ + 14/*offsetof(WAVEFORMATEX, wBitsPerSample)*/)) * (ushort)System.Runtime.InteropServices.Marshal.ReadInt16((IntPtr)((byte*)_wave + 280 + 2/*offsetof(WAVEFORMATEX, nChannels)*/))/8)); 
                System.Runtime.InteropServices.Marshal.WriteInt32((IntPtr)((byte*)_wave + 280/*offsetof(WaveFileDef, waveFormat)*/ + 8/*offsetof(WAVEFORMATEX, nAvgBytesPerSec)*/), (ushort)System.Runtime.InteropServices.Marshal.ReadInt16((IntPtr)((byte*)_wave + 280/*offsetof(WaveFileDef, waveFormat)*/ + 12/*offsetof(WAVEFORMATEX, nBlockAlign)*/)) * System.Runtime.InteropServices.Marshal.ReadInt32((IntPtr)((byte*)_wave + 280 + 4/*offsetof(WAVEFORMATEX, nSamplesPerSec)*/)));
            }
        }

        /// <summary>
        /// Gets or sets the time of last modification. Not typically needed. Default is the current time when the file is open.
        /// </summary>
        public unsafe Int32 DateTime{ get { return System.Runtime.InteropServices.Marshal.ReadInt32((IntPtr)((byte*)_wave + 324/*offsetof(WaveFileDef, date)*/)  ); } set { System.Runtime.InteropServices.Marshal.WriteInt32((IntPtr)((byte*)_wave + 324/*offsetof(WaveFileDef, date)*/), value); } }

        /// <summary>
        /// Gets or sets the last modified file time as a System.DateTime object.
        /// </summary>
        public unsafe System.DateTime DateTimeEx { get { if(DateTime == 0) {var retValA = System.DateTime.Now; GC.KeepAlive(this); return retValA;} System.DateTime start = System.DateTime.Parse("1/1/1980"); var retVal = start.AddSeconds(DateTime); GC.KeepAlive(this); return retVal; } set { Int32 retVal; System.DateTime start = new System.DateTime(1980, 1, 1, 0, 0, 0, 0); var ts = value.Subtract(start); retVal = (Int32)ts.TotalSeconds; System.Runtime.InteropServices.Marshal.WriteInt32((IntPtr)((byte*)_wave + 324/*offsetof(WaveFileDef, date)*/), retVal); GC.KeepAlive(this); } }
        
        /// <summary>
        /// Returns the version numbers of the project that wrote this file. (Read-only)
        /// </summary>
        public unsafe string CalvevanVersion { get { string retVal = String.Format("{0}.{1}.{2}", CalvevanMajor, CalvevanMinor, CalvevanRevision); GC.KeepAlive(this); return retVal; } }
        
        /// <summary>
        /// Returns or sets the major version number of the project that wrote this file.
        /// </summary>
        public unsafe Int16 CalvevanMajor{ get { return *(Int16*) ((byte*)_wave + 328/*offsetof(WaveFileDef, major)*/); } set { *(Int16*) ((byte*)_wave + 328/*offsetof(WaveFileDef, major)*/) = value; } }
        
        /// <summary>
        /// Returns or sets the minor version number of the project that wrote this file.
        /// </summary>
        public unsafe Int16 CalvevanMinor{ get { return *(Int16*) ((byte*)_wave + 330/*offsetof(WaveFileDef, minor)*/); } set { *(Int16*) ((byte*)_wave + 330/*offsetof(WaveFileDef, minor)*/) = value; } }
        
        /// <summary>
        /// Returns or sets the revision number of the project that wrote this file.
        /// </summary>
        public unsafe int CalvevanRevision{ get { return (Int16) System.Runtime.InteropServices.Marshal.ReadInt16((IntPtr)((byte*)_wave + 332/*offsetof(WaveFileDef, revision)*/)); } set { System.Runtime.InteropServices.Marshal.WriteInt16((IntPtr)((byte*)_wave + 332/*offsetof(WaveFileDef, revision)*/), (Int16)value); } }
        
        public enum MeasurementType
        {
            MEAS_IR,
            MEAS_SIGNAL,
            MEAS_IR_NOISE,
            MT_IMPULSE = MEAS_SIGNAL, mtSIMULATION = MEAS_SIGNAL, teRtaTime = MEAS_SIGNAL, MEAS_RESPONSE = MEAS_SIGNAL,
            MEAS_SET_IMPULSE = MEAS_IR,
            MEAS_IRNOISE = MEAS_IR_NOISE, teIrMagnitude = MEAS_IR_NOISE, MEAS_DROP = MEAS_IR_NOISE,
            IMT_DUAL = MEAS_IR_NOISE, DUAL_CHANNEL = MEAS_IR_NOISE, MEAS_DUAL_RIR = MEAS_IR_NOISE, MT_3D = MEAS_IR_NOISE,
            MONO = MEAS_IR_NOISE, MONAURAL = MEAS_IR_NOISE, Cleaning = MEAS_IR_NOISE, mtREF = MEAS_IR_NOISE, mtProbeMic = MEAS_IR_NOISE,
            Measurement = MEAS_IR, Intermittent = MEAS_SIGNAL, RampedOff = MEAS_IR_NOISE,
            mtImpulse = MEAS_IR, mtNormal = MEAS_IR, Real = MEAS_IR, Synchronous = MEAS_IR, Through = MEAS_IR,
            mtLevel = MEAS_SIGNAL, TimeDomain = MEAS_SIGNAL, OFFLINE = MEAS_SIGNAL, One_Channel_Data = MEAS_SIGNAL,
            Reflection = MEAS_IR_NOISE, INVERTED = MEAS_IR_NOISE,
        }

        public enum EchoType
        {
            none,
            contlow,
            conthigh,
            interlow,
            interhigh,
            NONE = none, IRESS_IS_DIRECT = none,
            ECHO_SEQ = contlow, Met = contlow, OMNI = conthigh,
            ECHO_ISEQ = interlow, etIrEchogram = interlow, STFT = interhigh,
        }

        public enum ReceiverType
        {
            RCVR_Omni,
            RCVR_SwitchedEight,
            RCVR_OmniOmni,
            RCVR_OmniEight,
            RCVR_Head,
            RCVR_Probe,
            RCVR_Reflection,
            RCVR_Transmission,
            RT_MONO = RCVR_Omni, MEAS_MIC = RCVR_Omni, CALCULATE = RCVR_Omni,
            rtFigureOfEight = RCVR_SwitchedEight, RT_FIGURE_OF_8 = RCVR_SwitchedEight,
            Soundfield = RCVR_OmniOmni,
            OmniFig8 = RCVR_OmniEight, rtOmniFigureOfEight = RCVR_OmniEight,
            ArtificalHead = RCVR_Head, Binaural = RCVR_Head, BINAURAL = RCVR_Head,
            DIR_PHONE_LEFT = RCVR_Head, DIR_PHONE_RIGHT = RCVR_Head,
            rtProbeMic = RCVR_Probe, Intensity = RCVR_Probe, IntensityProbe = RCVR_Probe, ZIRCON_IE = RCVR_Probe, ZIRCON_SE = RCVR_Probe,
            Ind = RCVR_Transmission, BIN = RCVR_Transmission, RT_BINAURAL = RCVR_Reflection,
            Mono1 = RCVR_Omni, Mono2 = RCVR_SwitchedEight, Stereo1 = RCVR_OmniOmni, Stereo2 = RCVR_OmniEight, LeftRight = RCVR_Head, LeftRightSweep = RCVR_Probe,
            Mono = RCVR_Omni, Monaural_1 = RCVR_Omni, Omnidirectional = RCVR_Omni, Free = RCVR_Omni, Acoustical = RCVR_Omni, Wireless = RCVR_Omni,
            FIGURE_OF8 = RCVR_SwitchedEight, DOUBLE_8 = RCVR_SwitchedEight,
            Artificial = RCVR_Head, Headrest_with_CubeCorrection = RCVR_Head, Headrest_wo_CubeCorrection = RCVR_Head,
            InEar = RCVR_Probe, InEarReceiver = RCVR_Probe, Earpiece_IS156 = RCVR_Probe, Coupler = RCVR_Probe, Zircon_Physical = RCVR_Probe,
        }

        /// <summary>
        /// Returns or sets the number of iterations for averaging.
        /// </summary>
        public unsafe Int16 AvgCount{ get { return *(Int16*) ((byte*)_wave + 334/*offsetof(WaveFileDef, avgcount)*/); } set { *(Int16*) ((byte*)_wave + 334/*offsetof(WaveFileDef, avgcount)*/) = value; } }

        /// <summary>
        /// Get or set whether this file was captured using a continuous or intermittent type stimulus.
        /// </summary>
        public unsafe bool Intermittent{ get { return System.Runtime.InteropServices.Marshal.ReadByte((IntPtr)((byte*)_wave + 1457/*offsetof(WaveFileDef, active)*/)) != 0; } set { System.Runtime.InteropServices.Marshal.WriteByte((IntPtr)((byte*)_wave + 1457/*offsetof(WaveFileDef, active)*/), (byte)(value ? 1 : 0)); } }
        
        /// <summary>
        /// Get or set the receiver type for the file.
        /// </summary>
        public unsafe AudioFile.ReceiverType Receiver{ get { return (AudioFile.ReceiverType)(*(Int16*) ((byte*)_wave + 338/*offsetof(WaveFileDef, receiver)*/)); } set { *(Int16*) ((byte*)_wave + 338/*offsetof(WaveFileDef, receiver)*/) = (short)value; } }
        
        /// <summary>
        /// Get the microphone type and sensitivity information for the specified channel.
        /// </summary>
        public unsafe string get_Microphone(short channel) { return new System.String((sbyte*) ((byte*)_wave + 344 + channel * 256/*sizeof(WaveFileDef::MicData)*/)); }

        /// <summary>
        /// Set the microphone type and sensitivity information for the specified channel.
        /// </summary>
        public unsafe void set_Microphone(short channel, string value) { System.IntPtr text = System.Runtime.InteropServices.Marshal.StringToCoTaskMemAnsi(value); Module1.strncpy_s((sbyte*) ((byte*)_wave + 344 + channel * 256/*sizeof(WaveFileDef::MicData)*/), (uint)256/*sizeof(WaveFileDef::MicData::microphone)*/, (sbyte*)text, /*try to copy everything*/ 4294967295); System.Runtime.InteropServices.Marshal.FreeCoTaskMem(text); GC.KeepAlive(this); }

        /// <summary>
        /// Get or set the filter for the source.
        /// </summary>
        public unsafe SourceFilterType SourceFilter { get { return (SourceFilterType)(*(Int16*) ((byte*)_wave + 340/*offsetof(WaveFileDef, filter)*/)); } set { *(Int16*) ((byte*)_wave + 340/*offsetof(WaveFileDef, filter)*/) = (short)value; } }
        
        /// <summary>
        /// Get or set the measurement type for this file.
        /// </summary>
        public unsafe MeasurementType MeasType { get { return (MeasurementType)(*(Int16*) ((byte*)_wave + 342/*offsetof(WaveFileDef, meas)*/)); } set { *(Int16*) ((byte*)_wave + 342/*offsetof(WaveFileDef, meas)*/) = (short)value; } }
        
        public enum StimulusType
        {
            STIM_NONE,
            STIM_INT_MLS,
            STIM_EXT_MLS,
            STIM_EXT_NOISE,
            STIM_EXT_IMPULS,
            STIM_INT_LSWEEP,
            STIM_EXT_LSWEEP,
            STIM_INT_ESWEEP,
            STIM_EXT_ESWEEP,
            STIM_INT_USER,
            STIM_EXT_USER,
            STIM_INT_IMPULS,
            STIM_INT_NOISE,
            STIM_INT_ECHO,
            STIM_EXT_ECHO,
            STIM_INT_PMLS,
            STIM_EXT_PMLS,
            STIM_INT_BLPINK,
            STIM_EXT_BLPINK,
            STIM_INT_ESWP_AUDIO,
            STIM_EXT_ESWP_AUDIO,
            STIM_INT_ESWP_RA,
            STIM_EXT_ESWP_RA,
            STIM_INT_ESWP_SCALE,
            STIM_EXT_ESWP_SCALE,
            STIM_INT_SPEECH,
            STIM_INT_WIDENING_L,
            STIM_EXT_WIDENING_L,
            STIM_INT_WIDENING_H,
            STIM_EXT_WIDENING_H,
            NONE = STIM_NONE, STIM_DROP = STIM_NONE,
            WHITE = STIM_INT_MLS, WHITE_CH2 = STIM_EXT_MLS,
            MERSENNE = STIM_EXT_NOISE, TENT = STIM_INT_NOISE,
            IMPULS = STIM_EXT_IMPULS, IMPULSE = STIM_INT_IMPULS,
            SWEEP = STIM_INT_LSWEEP, SWEEP_CH2 = STIM_EXT_LSWEEP,
            PSWEEP = STIM_INT_ESWEEP, PSWEEP_SILENT = STIM_EXT_ESWEEP,
            USER = STIM_INT_USER, USER_CH2 = STIM_EXT_USER,
            ECHO = STIM_INT_ECHO, IECHO = STIM_EXT_ECHO,
            PINK = STIM_INT_PMLS, PINK_CH2 = STIM_EXT_PMLS,
            IPINK = STIM_INT_BLPINK, IPINK_CH2 = STIM_EXT_BLPINK,
            ICHIRP = STIM_INT_WIDENING_L, ICHIRP_SILENT = STIM_EXT_WIDENING_L,
            ISWEEP = STIM_INT_WIDENING_H, ISWEEP_SILENT = STIM_EXT_WIDENING_H,
            DIF_SWEEP = STIM_INT_ESWP_SCALE, IDIF_SWEEP = STIM_EXT_ESWP_SCALE,
            WAVE = STIM_INT_SPEECH,
            // used by 004 Player/Recorder as IxvoRix.AudioFile.StimulusType.X
            Impulse = STIM_INT_IMPULS, SquarePulse = STIM_INT_IMPULS, Burst = STIM_INT_WIDENING_H,
            WhiteNoise = STIM_INT_NOISE, Noise = STIM_INT_NOISE, TimedNoise = STIM_INT_NOISE,
            Chirp = STIM_INT_ESWEEP, TestCertificateChirp = STIM_EXT_ESWEEP,
            TestCertificateNoise = STIM_EXT_NOISE, TestCertificateTimedNoise = STIM_EXT_NOISE,
            Impedance = STIM_INT_USER, TestCertificateImpedance = STIM_EXT_USER,
            BurstBackground = STIM_EXT_WIDENING_H,
            Burst_1kHz_0_100_NRZ = STIM_INT_USER,
            Burst_1kHz_NRZ = STIM_INT_MLS,
            Burst_3kHz_0_100_NRZ = STIM_EXT_MLS,
            Burst_3kHz_NRZ = STIM_EXT_NOISE,
            CalvevanLive = STIM_INT_MLS,
            CalvevanLive_Prestige_Average = STIM_EXT_MLS,
            Click_0_25_4 = STIM_EXT_IMPULS,
            Click_1kHz_NRZ = STIM_INT_LSWEEP,
            Click_4kHz_NRZ = STIM_EXT_LSWEEP,
            Click_NRZ = STIM_INT_IMPULS,
            DPOAE_1kHz = STIM_INT_ESWEEP,
            DPOAE_2Dot5kHz = STIM_EXT_ESWEEP,
            DPOAE_2kHz = STIM_EXT_USER,
            DPOAE_3Dot5kHz = STIM_INT_NOISE,
            DPOAE_3kHz = STIM_INT_ECHO,
            DPOAE_4kHz = STIM_EXT_ECHO,
            DPOAE_5kHz = STIM_INT_PMLS,
            DPOAE_6kHz = STIM_EXT_PMLS,
            DPOAE_Chirp = STIM_INT_ESWP_AUDIO,
            DPOAE_Sweep = STIM_INT_BLPINK,
            Delta = STIM_INT_IMPULS,
            DualTone20k = STIM_INT_LSWEEP,
            DualTone20k_Prestige_Average = STIM_EXT_LSWEEP,
            Hilbert = STIM_INT_WIDENING_L,
            HilbertBackground = STIM_EXT_WIDENING_L,
            LevelNoise = STIM_INT_NOISE,
            LevelTone = STIM_INT_USER,
            Log_chirp = STIM_INT_ESWEEP,
            MLS_16 = STIM_INT_MLS,
            MultiTone = STIM_INT_USER,
            Music = STIM_INT_USER,
            None = STIM_NONE,
            Pink = STIM_INT_PMLS,
            Pwr_Rumble = STIM_INT_PMLS,
            Pwr_Rumble_Mk2 = STIM_INT_BLPINK,
            Pwr_Rumble_Mk2_Prestige_Average = STIM_EXT_BLPINK,
            Pwr_Rumble_Prestige_Average = STIM_EXT_PMLS,
            Pwr_Stim = STIM_INT_ESWP_SCALE,
            Pwr_Stim_44_1 = STIM_INT_WIDENING_L,
            Pwr_Stim_44_1_Prestige_Average = STIM_EXT_WIDENING_L,
            Pwr_Stim_48 = STIM_INT_WIDENING_H,
            Pwr_Stim_48_Prestige_Average = STIM_EXT_WIDENING_H,
            Pwr_Stim_Prestige_Average = STIM_EXT_ESWP_SCALE,
            SilenceDuration = STIM_EXT_IMPULS,
            Snap = STIM_INT_ECHO,
            SnapBackground = STIM_EXT_ECHO,
            Speech = STIM_INT_SPEECH,
            Spot_1kHz = STIM_EXT_BLPINK,
            Spot_3kHz = STIM_EXT_ESWP_AUDIO,
            Sweep = STIM_INT_LSWEEP,
            SweepBackground = STIM_EXT_LSWEEP,
            SweepDownDeep = STIM_EXT_MLS,
            SweepDownInsert = STIM_EXT_PMLS,
            SweepDownSuppress = STIM_EXT_BLPINK,
            SweepUpDeep = STIM_INT_MLS,
            SweepUpInsert = STIM_INT_PMLS,
            SweepUpSuppress = STIM_INT_BLPINK,
            Sweep_Freefieldmic = STIM_INT_ESWP_RA,
            Sweep_Freefieldmic_comp = STIM_EXT_ESWP_RA,
            Sweep_NRZ = STIM_INT_ESWP_SCALE,
            Sweep_RP = STIM_EXT_ESWP_SCALE,
            Sweep_ZW = STIM_INT_SPEECH,
            TriTone = STIM_INT_IMPULS,
            TriTone_Prestige_Average = STIM_EXT_IMPULS,
            WhiteNoiseFilter = STIM_INT_ESWP_SCALE,
            Xo8192 = STIM_INT_ECHO,
            Xo8192_Prestige_Average = STIM_EXT_ECHO,
            XoCrawly = STIM_INT_USER,
            XoCrawly_Prestige_Average = STIM_EXT_USER,
        }

        public enum SourceFilterType
        {
            FILT_NONE,
            FILT_PINK,
            /// <summary>
            /// P50 Female
            /// </summary>
            FILT_FEMALE,
            /// <summary>
            /// P50 Male
            /// </summary>
            FILT_MALE,
            FILT_RASTI,
            FLAT = FILT_NONE, PINK = FILT_PINK,
            Wave = FILT_NONE,
        }

        /// <summary>
        /// Get or set the information for the originating stimulus.
        /// </summary>
        public unsafe StimulusType Stimulus { get { return (StimulusType)(*(Int16*) ((byte*)_wave + 336/*offsetof(WaveFileDef, stimulus)*/)); } set { *(Int16*) ((byte*)_wave + 336/*offsetof(WaveFileDef, stimulus)*/) = (short)value;  } }
        
        /// <summary>
        /// Get or set the string identifying the User stimulus file.
        /// </summary>
        public unsafe string UserStimulus {get { return new System.String((sbyte*)((byte*)_wave + 856/*offsetof(WaveFileDef, userstimname)*/)); } set { System.IntPtr text = System.Runtime.InteropServices.Marshal.StringToCoTaskMemAnsi(value); Module1.strncpy_s((sbyte*)((byte*)_wave + 856/*offsetof(WaveFileDef, userstimname)*/), (uint)260/*MAX_PATH*/, (sbyte*)text, /*try to copy everything*/ 4294967295); System.Runtime.InteropServices.Marshal.FreeCoTaskMem(text); GC.KeepAlive(this); } }

        /// <summary>
        /// Get or set the string identifying the device.
        /// </summary>
        public unsafe string Device{get { return new System.String((sbyte*)((byte*)_wave + 1116/*offsetof(WaveFileDef, device)*/)); } set { System.IntPtr text = System.Runtime.InteropServices.Marshal.StringToCoTaskMemAnsi(value); Module1.strncpy_s((sbyte*)((byte*)_wave + 1116/*offsetof(WaveFileDef, device)*/), (uint)256/*sizeof(WaveFileDef::device)*/, (sbyte*)text, /*try to copy everything*/ 4294967295); System.Runtime.InteropServices.Marshal.FreeCoTaskMem(text); GC.KeepAlive(this); } }
        
        public unsafe EchoType EchoId{ get { return (EchoType)(*(Int16*) ((byte*)_wave + 1372/*offsetof(WaveFileDef, echoid)*/)); } set { *(Int16*) ((byte*)_wave + 1372/*offsetof(WaveFileDef, echoid)*/) = (short)value;  } }
        
        public unsafe float ProbeDist{ get { return *(float*) ((byte*)_wave + 1376/*offsetof(WaveFileDef, probedist)*/ ); } set { *(float*) ((byte*)_wave + 1376/*offsetof(WaveFileDef, probedist)*/ ) = (float)value; } }

        /// <summary>
        /// Get or set the ambient temperature at the time of recording.
        /// </summary>
        public unsafe float Temperature{ get { return *(float*) ((byte*)_wave + 1380/*offsetof(WaveFileDef, AmbientData)*/ + 0/*offsetof(ACOUSTICPARMS, temperature)*/ ); } set { *(float*) ((byte*)_wave + 1380/*offsetof(WaveFileDef, AmbientData)*/ + 0/*offsetof(ACOUSTICPARMS, temperature)*/ ) = (float)value; } }
        
        /// <summary>
        /// Get or set the ambient pressure at the time of recording.
        /// </summary>
        public unsafe float Pressure { get { return *(float*) ((byte*)_wave + 1380/*offsetof(WaveFileDef, AmbientData)*/ + 4/*offsetof(ACOUSTICPARMS, pressure)*/ ); } set { *(float*) ((byte*)_wave + 1380/*offsetof(WaveFileDef, AmbientData)*/ + 4/*offsetof(ACOUSTICPARMS, pressure)*/ ) = (float)value; } }
        
        /// <summary>
        /// Get or set the ambient humidity at the time of recording.
        /// </summary>
        public unsafe float Humidity{ get { return *(float*) ((byte*)_wave + 1380/*offsetof(WaveFileDef, AmbientData)*/ + 8/*offsetof(ACOUSTICPARMS, humidity)*/ ); } set { *(float*) ((byte*)_wave + 1380/*offsetof(WaveFileDef, AmbientData)*/ + 8/*offsetof(ACOUSTICPARMS, humidity)*/ ) = (float)value; } }

        /// <summary>
        /// Get or set the project information field.
        /// </summary>
        public unsafe string Project{ get { return new System.String((sbyte*)((byte*)_wave + 1476/*offsetof(WaveFileDef, project)*/)); } set { System.IntPtr text = System.Runtime.InteropServices.Marshal.StringToCoTaskMemAnsi(value); Module1.strncpy_s((sbyte*)((byte*)_wave + 1476/*offsetof(WaveFileDef, project)*/), (uint)256/*sizeof(WaveFileDef::project)*/, (sbyte*)text, /*try to copy everything*/ 4294967295); System.Runtime.InteropServices.Marshal.FreeCoTaskMem(text); GC.KeepAlive(this); } }
        
        /// <summary>
        /// Get or set the location information field.
        /// </summary>
        public unsafe string Position{ get { return new System.String((sbyte*)((byte*)_wave + 1732/*offsetof(WaveFileDef, position)*/)); } set { System.IntPtr text = System.Runtime.InteropServices.Marshal.StringToCoTaskMemAnsi(value); Module1.strncpy_s((sbyte*)((byte*)_wave + 1732/*offsetof(WaveFileDef, position)*/), (uint)256/*sizeof(WaveFileDef::position)*/, (sbyte*)text, /*try to copy everything*/ 4294967295); System.Runtime.InteropServices.Marshal.FreeCoTaskMem(text); GC.KeepAlive(this); } }
        
        /// <summary>
        /// Get or set the engineer information field.
        /// </summary>
        public unsafe string Engineer{ get { return new System.String((sbyte*)((byte*)_wave + 1988/*offsetof(WaveFileDef, engineer)*/)); } set { System.IntPtr text = System.Runtime.InteropServices.Marshal.StringToCoTaskMemAnsi(value); Module1.strncpy_s((sbyte*)((byte*)_wave + 1988/*offsetof(WaveFileDef, engineer)*/), (uint)256/*sizeof(WaveFileDef::engineer)*/, (sbyte*)text, /*try to copy everything*/ 4294967295); System.Runtime.InteropServices.Marshal.FreeCoTaskMem(text); GC.KeepAlive(this); } }


        /// <summary>
        /// Get or set the copyright information field.
        /// </summary>
        public unsafe string Copyright{ get { return new System.String((sbyte*)((byte*)_wave + 2244/*offsetof(WaveFileDef, copyright)*/)); } set { System.IntPtr text = System.Runtime.InteropServices.Marshal.StringToCoTaskMemAnsi(value); Module1.strncpy_s((sbyte*)((byte*)_wave + 2244/*offsetof(WaveFileDef, copyright)*/), (uint)256/*sizeof(WaveFileDef::copyright)*/, (sbyte*)text, /*try to copy everything*/ 4294967295); System.Runtime.InteropServices.Marshal.FreeCoTaskMem(text); GC.KeepAlive(this); } }

        public unsafe string Comments { get { return new System.String((sbyte*)((byte*)_wave + 2500/*offsetof(WaveFileDef, comments)*/)); } set { System.IntPtr text = System.Runtime.InteropServices.Marshal.StringToCoTaskMemAnsi(value); Module1.strncpy_s((sbyte*)((byte*)_wave + 2500/*offsetof(WaveFileDef, comments)*/), (uint)256/*sizeof(WaveFileDef::comments)*/, (sbyte*)text, /*try to copy everything*/ 4294967295); System.Runtime.InteropServices.Marshal.FreeCoTaskMem(text); GC.KeepAlive(this); } }

        /// <summary>
        /// True when level calibration was performed during recording.
        /// </summary>
        public bool IsLevelCalibrated { get { return CalType != CalibrationType.CAL_NONE; } }
       
        /// <summary>
        /// Get or set the system calibration file path.
        /// </summary>
        public unsafe string SysCalID{ get { return new System.String((sbyte*)((byte*)_wave + 2860/*offsetof(WaveFileDef, syscalparms.sysid)*/)); } set { System.IntPtr text = System.Runtime.InteropServices.Marshal.StringToCoTaskMemAnsi(value); Module1.strncpy_s((sbyte*)((byte*)_wave + 2860/*offsetof(WaveFileDef, syscalparms.sysid)*/), (uint)256/*sizeof(WaveFileDef::syscalparms::sysid)*/, (sbyte*)text, /*try to copy everything*/ 4294967295); System.Runtime.InteropServices.Marshal.FreeCoTaskMem(text); GC.KeepAlive(this); } }
        
        /// <summary>
        /// Get or set the level calibration file path.
        /// </summary>
        public unsafe string LevelCalID{ get { return new System.String((sbyte*)((byte*)_wave + 3116/*offsetof(WaveFileDef, syscalparms.lvl_calid)*/)); } set { System.IntPtr text = System.Runtime.InteropServices.Marshal.StringToCoTaskMemAnsi(value); Module1.strncpy_s((sbyte*)((byte*)_wave + 3116/*offsetof(WaveFileDef, syscalparms.lvl_calid)*/), (uint)256/*sizeof(WaveFileDef::syscalparms::lvl_calid)*/, (sbyte*)text, /*try to copy everything*/ 4294967295); System.Runtime.InteropServices.Marshal.FreeCoTaskMem(text); GC.KeepAlive(this); } }

        /// <summary>
        /// Get or set the internal gain of the device.
        /// </summary>
        public unsafe float GainIntOut{ get { return *(float*) ((byte*)_wave + 2764/*offsetof(WaveFileDef, gainint)*/ + 0/*left*/ * 4/*sizeof(float)*/ ); } set { *(float*) ((byte*)_wave + 2764/*offsetof(WaveFileDef, gainint)*/ + 0/*left*/ * 4/*sizeof(float)*/ ) = value; } }
        
        /// <summary>
        /// Get or set the external gain of the device.
        /// </summary>
        public unsafe float GainExtOut{ get { return *(float*) ((byte*)_wave + 2764/*offsetof(WaveFileDef, gainint)*/ + 1/*right*/ * 4/*sizeof(float)*/ ); } set { *(float*) ((byte*)_wave + 2764/*offsetof(WaveFileDef, gainint)*/ + 1/*right*/ * 4/*sizeof(float)*/ ) = value; } }
        
        /// <summary>
        /// Get the internal gain of the specified channel.
        /// </summary>
        public unsafe float get_GainIntCha(short channel) { return *(float*) ((byte*)_wave + 2764/*offsetof(WaveFileDef, gainint)*/ + 2/*left*/ * 4/*sizeof(float)*/ + channel * 4/*sizeof(float)*/ ); }
        
        /// <summary>
        /// Set the internal gain of the channel.
        /// </summary>
        public unsafe void set_GainIntCha(short channel, float value) { *(float*) ((byte*)_wave + 2764/*offsetof(WaveFileDef, gainint)*/ + 2/*left*/ * 4/*sizeof(float)*/ + channel * 4/*sizeof(float)*/ ) = (float)value; }


        /// <summary>
        /// Get the external gain of the left or right channel.
        /// </summary>
        public unsafe float get_GainExtCha(short channel) { return *(float*) ((byte*)_wave + 2764/*offsetof(WaveFileDef, gainint)*/ + 4/*left*/ * 4/*sizeof(float)*/ + channel * 4/*sizeof(float)*/ ); }
        
        /// <summary>
        /// Set the external gain of the channel.
        /// </summary>
        public unsafe void set_GainExtCha(short channel, float value) { *(float*) ((byte*)_wave + 2764/*offsetof(WaveFileDef, gainint)*/ + 4/*left*/ * 4/*sizeof(float)*/ + channel * 4/*sizeof(float)*/ ) = (float)value; }


        /// <summary>
        /// Get the level calibration of the specified channel.
        /// </summary>
        public unsafe float get_GainLvlCal(short channel) { return *(float*) ((byte*)_wave + 2764/*offsetof(WaveFileDef, gainint)*/ + 6/*left*/ * 4/*sizeof(float)*/ + channel * 4/*sizeof(float)*/ ); }
        
        /// <summary>
        /// Set the level calibration for the specified channel.
        /// </summary>
        public unsafe void set_GainLvlCal(short channel, float value) { *(float*) ((byte*)_wave + 2764/*offsetof(WaveFileDef, gainint)*/ + 6/*left*/ * 4/*sizeof(float)*/ + channel * 4/*sizeof(float)*/ ) = (float)value; }


        /// <summary>
        /// Get the system calibration for the specified channel and frequency band.
        /// </summary>
        public unsafe float get_GainSysCal(short channel, FilterId band) { return *(float*) ((byte*)_wave + 2764/*offsetof(WaveFileDef, gainint)*/ + (channel==0 ? 6 : 14)/*left*/ * 4/*sizeof(float)*/ + (int)band * 4/*sizeof(float)*/ ); }
        
        /// <summary>
        /// Set the system calibration for the specified channel and frequency band.
        /// </summary>
        public unsafe void set_GainSysCal(short channel, FilterId band, float value) { *(float*) ((byte*)_wave + 2764/*offsetof(WaveFileDef, gainint)*/ + (channel==0 ? 6 : 14) * 4/*sizeof(float)*/ + (int)band * 4/*sizeof(float)*/ ) = (float)value; }

        public enum CalibrationType
        {
            CAL_NONE,
            CAL_SPL,
            CAL_VOLT,
            NONE = CAL_NONE, Unknown = CAL_NONE,
            SIGNAL = CAL_SPL, SPEECH = CAL_SPL, CTR_BIPHONAL = CAL_SPL, CT_REF = CAL_SPL, CT_OMNI = CAL_SPL,
            QUICK = CAL_SPL, FULLTRACK = CAL_SPL, Specified = CAL_SPL, Additive = CAL_SPL,
            // SpectrumAnalyzer switches over Unit/Voltage/Sound (distinct); DeviceSetup skips Undefined
            Unit = CAL_NONE, Undefined = CAL_NONE, Sound = CAL_SPL, Voltage = CAL_VOLT,
        }

        /// <summary>
        /// Get or set the level calibration state or type.
        /// </summary>
        public unsafe CalibrationType CalType{ get { return (CalibrationType)(*(Int16*) ((byte*)_wave + 3372/*offsetof(WaveFileDef, caltype)*/ + 0/*offsetof(WaveFileDef, caltype)*/)); } set { *(Int16*) ((byte*)_wave + 3372/*offsetof(WaveFileDef, caltype)*/ + 0/*offsetof(WaveFileDef, caltype)*/) = (short)value;  } }
        
        /// <summary>
        /// Get or set the calibration factor applied to the level calibrated signal.
        /// </summary>
        public unsafe float CalConversion{ get { return *(float*) ((byte*)_wave + 3372/*offsetof(WaveFileDef, caltype)*/ + 4/*offsetof(WaveFileDef, reference)*/ ); } set { *(float*) ((byte*)_wave + 3372/*offsetof(WaveFileDef, caltype)*/ + 4/*offsetof(WaveFileDef, reference)*/ ) = (float)value; } }
        
        /// <summary>
        /// Get or set the standard unit of measurement.
        /// </summary>
        public unsafe string CalUnit{ get { return new System.String((char*)((byte*)_wave + 3372/*offsetof(WaveFileDef, caltype)*/ + 4 + 4/*offsetof(WaveFileDef, unit)*/)); } set { System.IntPtr text = System.Runtime.InteropServices.Marshal.StringToCoTaskMemUni(value); Module1.wcsncpy_s((char*)((byte*)_wave + 3372/*offsetof(WaveFileDef, caltype)*/ + 4 + 4/*offsetof(WaveFileDef, unit)*/), (uint)4/*wcslen(WaveFileDef::unit) = offsetof(BasicCalibrationData, scalefactors) - offsetof(BasicCalibrationData, unit)*/, (char*)text, /*try to copy everything*/ 4294967295); System.Runtime.InteropServices.Marshal.FreeCoTaskMem(text); GC.KeepAlive(this); } }

        /// <summary>
        /// Gets the preamp gain + microphone sensitivity for one channel.
        /// </summary>
        public float get_TotalGain(short channel)
        {
                // A switched-eight receiver records through one input, so channel 0 gains are used
                // for both channels.
                if(Receiver == ReceiverType.RCVR_SwitchedEight)
                    channel = 0;

                    switch (Stimulus)
                    {
                        case StimulusType.STIM_INT_ESWEEP:
                        case StimulusType.STIM_INT_LSWEEP:
                        case StimulusType.STIM_INT_ESWP_AUDIO:
                        case StimulusType.STIM_INT_ESWP_RA:
                        case StimulusType.STIM_INT_ESWP_SCALE:
                        case StimulusType.STIM_INT_MLS:
                        case StimulusType.STIM_INT_PMLS:
                        case StimulusType.STIM_INT_BLPINK:
                        case StimulusType.STIM_INT_ECHO:
                        case StimulusType.STIM_INT_USER:
                        case StimulusType.STIM_INT_IMPULS:
                        case StimulusType.STIM_INT_NOISE:
                            // Internal stimulus: output gains plus input gains
                            return (float)(get_GainIntCha(channel) +
                                (get_GainExtCha(channel) + ((double)GainIntOut + GainExtOut)));
                        case StimulusType.STIM_EXT_NOISE:
                            // External noise gives channel 0 gain minus channel 1 gain for either
                            // channel, e.g. (10 + 20) - 5 - 10 = 15 dB.
                            return (float)(
                                ((double)get_GainIntCha(0) + get_GainExtCha(0)) -
                                get_GainExtCha(1) - get_GainIntCha(1));
                        default:
					        return (float)
						        ((double)get_GainIntCha(channel) + get_GainExtCha(channel));
                    }
        }

        /// <summary>
        /// Gets the total input gain including microphone sensitivity for one channel.
        /// </summary>
        public float get_InputGain(short channel)
        {
            return (float)((double)get_GainIntCha(channel) + get_GainExtCha(channel));
        }

        /// <summary>
        /// Gets the calibrated linear amplitude scaling for one channel from db microphone relative voltage to linear amplitude. 
        /// </summary>
        public float get_Scale(short channel)
        {
            double scale = 1.0;
            
            float gainInput = get_InputGain(channel);
            
            float gainLvlCal = get_GainLvlCal(channel);

            switch (CalType)
            {
                case CalibrationType.CAL_NONE:
                    // Without calibration the input gain in dB is undone, e.g. 20 dB gives 10^-1 =
                    // 0.1.
                    scale = Math.Pow(10, -((double)gainInput / 20));
                    break;
                case CalibrationType.CAL_SPL:
                    // The SPL reference is 20 µPa, e.g. level cal 94 and input 0 give 10^4.7 *
                    // 0.00002 ≈ 1.0.
                    scale = Math.Pow(10, ((double)gainLvlCal - (double)gainInput) / 20) * 0.00002;
                    break;
                case CalibrationType.CAL_VOLT:
                    // For voltage calibration CalConversion scales the dB difference, e.g. a
                    // difference of 20 dB gives CalConversion * 10.
                    scale = (CalConversion * Math.Pow(10, ((double)gainLvlCal - (double)gainInput) / 20));
                    break;
            }

            return (float)scale;
        }

        /// <summary>
        /// Get whether to include IR for computing speech levels.
        /// </summary>
        public unsafe bool get_SpeechDelta(short channel){ return System.Runtime.InteropServices.Marshal.ReadByte((IntPtr)((byte*)_wave + 3388/*offsetof(WaveFileDef, speechdelta)*/ + channel * 1/*sizeof(bool)*/)) != 0; }

        /// <summary>
        /// Set whether to include IR for computing speech levels.
        /// </summary>
        public unsafe void set_SpeechDelta(short channel, bool value) { System.Runtime.InteropServices.Marshal.WriteByte((IntPtr)((byte*)_wave + 3388/*offsetof(WaveFileDef, speechdelta)*/ + channel * 1/*sizeof(bool)*/), (byte)(value ? 1 : 0)); }

        /// <summary>
        /// Get the calculated speech levels for the signal for the specified channel and frequency band.
        /// </summary>
        public unsafe float get_SpeechSignal(short channel, FilterId band){ return *(float*) ((byte*)_wave + 3380/*offsetof(WaveFileDef, speech)*/ + 0/*offsetof(RSLMarks, signal)*/ + (channel==0 ? 0 : 7) * sizeof(float) + (int)band * sizeof(float) ); }

        /// <summary>
        /// Set the calculated speech levels for the signal for the specified channel and frequency band.
        /// </summary>
        public unsafe void set_SpeechSignal(short channel, FilterId band, float value) { *(float*) ((byte*)_wave + 3380/*offsetof(WaveFileDef, speech)*/ + 0/*offsetof(RSLMarks, signal)*/ + (channel==0 ? 0 : 7) * sizeof(float) + (int)band * sizeof(float) ) = value; }

        /// <summary>
        /// Get the calculated speech levels for the noise for the specified channel and frequency band.
        /// </summary>
        public unsafe float get_SpeechNoise(short channel, FilterId band){ return *(float*) ((byte*)_wave + 3380/*offsetof(WaveFileDef, speech)*/ + 56/*offsetof(RSLMarks, noise)*/ + (channel==0 ? 0 : 7) * sizeof(float) + (int)band * sizeof(float) ); }

        /// <summary>
        /// Set the calculated speech levels for the noise for the specified channel and frequency band.
        /// </summary>
        public unsafe void set_SpeechNoise(short channel, FilterId band, float value) { *(float*) ((byte*)_wave + 3380/*offsetof(WaveFileDef, speech)*/ + 56/*offsetof(RSLMarks, noise)*/ + (channel==0 ? 0 : 7) * sizeof(float) + (int)band * sizeof(float) ) = value; }

        /// <summary>
        /// Gets or sets the (x,y,z) position of the source relative to the receiver.
        /// </summary>
        public unsafe Tuple<float, float, float> XYZ{ get { var retVal = Tuple.Create( *(float*) ((byte*)_wave + 1400/*offsetof(WaveFileDef, x)*/), *(float*) ((byte*)_wave + 1404/*offsetof(WaveFileDef, y)*/), *(float*) ((byte*)_wave + 1408/*offsetof(WaveFileDef, z)*/)); GC.KeepAlive(this); return retVal; } set { *(float*) ((byte*)_wave + 1400/*offsetof(WaveFileDef, x)*/) = value.Item1; *(float*) ((byte*)_wave + 1404/*offsetof(WaveFileDef, y)*/) = value.Item2; *(float*) ((byte*)_wave + 1408/*offsetof(WaveFileDef, z)*/) = value.Item3; GC.KeepAlive(this); } }
        
        /// <summary>
        /// Gets or sets the ordinal number of the source.
        /// </summary>
        public unsafe int SourceNo{ get { return System.Runtime.InteropServices.Marshal.ReadInt32((IntPtr)((byte*)_wave + 1412/*offsetof(WaveFileDef, srcnum)*/)  ); } set { System.Runtime.InteropServices.Marshal.WriteInt32((IntPtr)((byte*)_wave + 1412/*offsetof(WaveFileDef, srcnum)*/), value); } }

        /// <summary>
        /// Gets or sets the ordinal number of the receiver.
        /// </summary>
        public unsafe int ReceiverNo{ get { return System.Runtime.InteropServices.Marshal.ReadInt32((IntPtr)((byte*)_wave + 1416/*offsetof(WaveFileDef, recnum)*/)  ); } set { System.Runtime.InteropServices.Marshal.WriteInt32((IntPtr)((byte*)_wave + 1416/*offsetof(WaveFileDef, recnum)*/), value); } }

        /// <summary>
        /// Gets or sets the rotation angle of the source about the reference point (for receivers with multiple orientations).
        /// </summary>
        public unsafe int Rotation { get { return System.Runtime.InteropServices.Marshal.ReadInt32((IntPtr)((byte*)_wave + 1420/*offsetof(WaveFileDef, rotate)*/)  ); } set { System.Runtime.InteropServices.Marshal.WriteInt32((IntPtr)((byte*)_wave + 1420/*offsetof(WaveFileDef, rotate)*/), value); } }

        /// <summary>
        /// Get the window rise in sample-equivalent time for the specified channel.
        /// </summary>
        public unsafe float get_WndRise(short channel){ return *(float*) ((byte*)_wave + 1424/*offsetof(WaveFileDef, wndrise)*/ + channel * 4/*sizeof(float)*/ ); }

        /// <summary>
        /// Set the window rise in sample-equivalent time for the specified channel.
        /// </summary>
        public unsafe void set_WndRise(short channel, float value) { *(float*) ((byte*)_wave + 1424/*offsetof(WaveFileDef, wndrise)*/ + channel * 4/*sizeof(float)*/ ) = (float)value; }
        
        /// <summary>
        /// Get the flat window time in sample-equivalent time for the specified channel.
        /// </summary>
        public unsafe float get_WndFlat(short channel){ return *(float*) ((byte*)_wave + 1432/*offsetof(WaveFileDef, wndflat)*/ + channel * 4/*sizeof(float)*/ ); }

        /// <summary>
        /// Set the flat window time in sample-equivalent time for the specified channel.
        /// </summary>
        public unsafe void set_WndFlat(short channel, float value) { *(float*) ((byte*)_wave + 1432/*offsetof(WaveFileDef, wndflat)*/ + channel * 4/*sizeof(float)*/ ) = (float)value; }
        
        /// <summary>
        /// Get the window fall time in sample-equivalent time for the specified channel.
        /// </summary>
        public unsafe float get_WndFall(short channel) { return *(float*) ((byte*)_wave + 1440/*offsetof(WaveFileDef, wndfall)*/ + channel * 4/*sizeof(float)*/ ); }

        /// <summary>
        /// Set the window fall time in sample-equivalent time for the specified channel.
        /// </summary>
        public unsafe void set_WndFall(short channel, float value) { *(float*) ((byte*)_wave + 1440/*offsetof(WaveFileDef, wndfall)*/ + channel * 4/*sizeof(float)*/ ) = (float)value; }
        
        /// <summary>
        /// Get the center of the window in sample-equivalent time for the specified channel.
        /// </summary>
        public unsafe float get_WndPos(short channel){ return *(float*) ((byte*)_wave + 1448/*offsetof(WaveFileDef, wndpos)*/ + channel * 4/*sizeof(float)*/ ); }

        /// <summary>
        /// Set the center of the window in sample-equivalent time for the specified channel.
        /// </summary>
        public unsafe void set_WndPos(short channel, float value) { *(float*) ((byte*)_wave + 1448/*offsetof(WaveFileDef, wndpos)*/ + channel * 4/*sizeof(float)*/ ) = (float)value; }

        /// <summary>
        /// Get or set the channel starting offset in the array of samples.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("IRStart")]
        public unsafe int this[System.Int16 channel] { get { return (Int32)System.Runtime.InteropServices.Marshal.ReadInt32((IntPtr)((byte*)_wave + channel * sizeof(int) + 1392/*offsetof(WaveFileDef, start)*/)); } set { System.Runtime.InteropServices.Marshal.WriteInt32((IntPtr)((byte*)_wave + channel * sizeof(int) + 1392/*offsetof(WaveFileDef, start)*/), (Int32)value); } }
        
        #endregion Properties
        /// <summary>
        /// Create an empty audio file: a header of one channel with no samples and no speech levels,
        /// its other fields zero (no sample format: Save writes the default format, setting 21).
        /// </summary>
        public unsafe AudioFile()
        {
            _wave = (WaveFileDef*)Module1.@new((uint)sizeof(WaveFileDef));
            for (int i = 0; i < sizeof(WaveFileDef); i++)
                ((byte*)_wave)[i] = 0;
            Channels = 1;
            // The speech levels start as not set (-1000 or below), as their readers take them.
            for (short ch = 0; ch < 2; ch++)
                for (FilterId band = FilterId.Octave125; band <= FilterId.Octave8k; band++)
                {
                    set_SpeechSignal(ch, band, -1000f);
                    set_SpeechNoise(ch, band, -1000f);
                }
        }

        /// <summary>
        /// Create a copy of another file's header, without its samples: the callers give the copy
        /// its own buffers (SetSampleCount, set_DataPtr) and fill them.
        /// </summary>
        public unsafe AudioFile(AudioFile af) : this()
        {
            for (int i = 0; i < sizeof(WaveFileDef); i++)
                ((byte*)_wave)[i] = ((byte*)af._wave)[i];
            set_DataPtr(0, null);
            set_DataPtr(1, null);
            GC.KeepAlive(af);
        }

        /// <summary>
        /// Give each channel a buffer of count samples, keeping the samples it had up to count.
        /// Returns 0.
        /// </summary>
        public unsafe short SetSampleCount(int count)
        {
            int old = SampleCount;
            for (short ch = 0; ch < System.Math.Min((ushort)Channels, (ushort)2); ch++)
            {
                double* data = (double*)Module1.newArray((uint)(count * sizeof(double)));
                double* previous = get_DataPtr(ch);
                for (int i = 0; i < count; i++)
                    data[i] = (previous != null && i < old) ? previous[i] : 0.0;
                if (previous != null)
                    Module1.deleteArray(previous);
                set_DataPtr(ch, data);
            }
            SampleCount = count;
            GC.KeepAlive(this);
            return 0;
        }
        /// <summary>
        /// True when the file carries a system calibration (a system calibration id is set).
        /// </summary>
        public bool IsSystemCalibrated { get { return !String.IsNullOrEmpty(SysCalID); } }
    }
}
