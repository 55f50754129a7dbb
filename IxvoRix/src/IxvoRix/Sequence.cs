using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace IxvoRix
{
    /// <summary>
    /// This is unit that manages data movement between software code and ASIO interface
    /// </summary>
    public unsafe partial class Sequence : IDisposable
    {
        /// <summary>
        /// Only the pointer for the current format is used; the others stay null.
        /// </summary>
        public short* sData = null;   //!< short data pointer
        public byte* bData = null;    //!< byte data pointer
        public int* lData = null;     //!< 32 bit data pointer
        public float* fData = null;   //!< float data pointer
        public double* dData = null;  //!< double data pointer

        FormatType _format;     //!< Sample format
        short _channels;        //!< Number of channels
        int _frameCount;        //!< Frames per channel
        int _sampleRate;        //!< Sample rate

        /// <summary>
        /// Create a sequence
        /// </summary>
        /// <param name="Format">Format - enum AudioFormat</param>
        /// <param name="Channels">Number of Channels</param>
        public Sequence(FormatType Format, short Channels)
        {
            _format = Format;
            _channels = Channels;
            _frameCount = 0;
            // Defaults to 48000 until a load or caller sets the rate.
            _sampleRate = 48000;

            sData = null;
            bData = null;
            lData = null;
            fData = null;
            dData = null;
        }

        /// <summary>
        /// Create a sequence with data assigned to externally allocated space
        /// </summary>
        /// <param name="Format">Format - enum Aud_Format</param>
        /// <param name="Channels">Number of Channels</param>
        /// <param name="FrameCount">Frames per channel</param>
        /// <param name="SampleRate">Sample rate </param>
        /// <param name="Ptr">Assign Sequence to a pointer</param>
        public Sequence(FormatType Format, Int16 Channels, Int32 FrameCount, Int32 SampleRate, void* Ptr)
        {
            _format = Format;
            _channels = Channels;
            _frameCount = FrameCount;
            _sampleRate = SampleRate;

            this.sData = null;
            this.bData = null;
            this.lData = null;
            this.fData = null;
            this.dData = null;

            // Takes over the given block, so Free and Dispose will later release it with
            // Module1.FreeMemory.
            SetDataPtr(Ptr);
        }

        /// <summary>
        /// Free allocated buffer space
        /// </summary>
        void Free()
        {
            // Releases only the pointer belonging to the format; nulling it makes a second call
            // harmless.
            switch (_format)
            {
                case FormatType.FORMAT_X16:
                    if (sData != null)
                    {
                        Module1.FreeMemory(sData);
                        sData = null;
                    }
                    break;

                case FormatType.FORMAT_X24:
                    if (bData != null)
                    {
                        Module1.FreeMemory(bData);
                        bData = null;
                    }
                    break;

                case FormatType.FORMAT_X24B:
                case FormatType.FORMAT_X32:
                    if (lData != null)
                    {
                        Module1.FreeMemory(lData);
                        lData = null;
                    }
                    break;

                case FormatType.FORMAT_F32:
                    if (fData != null)
                    {
                        Module1.FreeMemory(fData);
                        fData = null;
                    }
                    break;

                case FormatType.FORMAT_F64:
                    if (dData != null)
                    {
                        Module1.FreeMemory(dData);
                        dData = null;
                    }
                    break;
            }
        }

        /// <summary>
        /// Return/Set sample value for a given channel and sample
        /// </summary>
        /// <param name="channel">Max size = size of channel</param>
        /// <param name="sample">Max size = sample count</param>
        public double this[Int16 channel, Int32 sample] {
            get { return GetValue(channel, sample); }
            set { SetValue(channel, sample, value); }
        }

        /// <summary>
        /// Return Key for the format of the sequence. Must be a valid audio_Format
        /// </summary>
        /// <value>Key for the format of the sequence</value>
        public FormatType Format {
            get { return _format; }
        }

        /// <summary>
        /// Frames per channel
        /// </summary>
        public Int32 FrameCount {
            get { return _frameCount; }
        }

        /// <summary>
        /// Sample Rate
        /// </summary>
        public Int32 SampleRate {
            get { return _sampleRate;}
            set { _sampleRate = value;}
        }

        /// <summary>
        /// Number Of Channels
        /// </summary>
        public Int16 Channels {
            get { return _channels; }
        }

        /// <summary>
        /// Return Log<2>(FrameCount)
        /// </summary>
        /// <returns>Log<2>(FrameCount)</returns>
        public Int16 GetLogN()
        {
            Int16 a;
            if (FrameCount == 0)
                a = 0;
            else
                a = (Int16)((int)((Math.Log((float)FrameCount) / Math.Log(2.0))));
            return a;
        }

        /// <summary>
        /// Return the number of bytes in eachs sample container (round up)
        /// </summary>
        /// <returns>No. Of Bytes Per Sample</returns>
        public Int16 GetBitsPerSample(){
            return BytesInFormat(this._format);
        }

        /// <summary>
        /// Return the bit count in the range -1..1
        /// </summary>
        /// <returns>Valid Bits in the Sequence</returns>
        public Int16 GetValidBitsPerSample()
        {
            return ValidBitsInFormat(this._format);
        }

        /// <summary>
        /// Return the scale to convert floats to integer format
        /// </summary>
        /// <param name="Format">Audio Format</param>
        /// <returns>Scale factor</returns>
        public static double GetScale(FormatType Format)
        {
            double a = 0.0;
            switch (Format)
            {
                // Full-scale value for each integer format, e.g. 16-bit gives 32767 so 1.0 maps to
                // 32767; float formats use 1.0 and unknown gives 0.
                case FormatType.FORMAT_X16: a = 32767.0; break;
                case FormatType.FORMAT_X24: a = 8388607.0; break;
                case FormatType.FORMAT_X24B: a = 8388607.0; break;
                case FormatType.FORMAT_X32: a = 2147483647.0; break;
                case FormatType.FORMAT_F32: a = 1.0; break;
                case FormatType.FORMAT_F64: a = 1.0; break;
            }
            return a;
        }

        /// <summary>
        /// Return the scale to convert floats to integer format
        /// </summary>
        /// <returns>Scale factor for current sequence format</returns>
        public double GetScale(){
            return GetScale(_format);
        }

        /// <summary>
        /// Set the Sequence to zeros
        /// </summary>
        public void Clear()
        {
            for (Int16 ch = 0; ch < this.Channels; ch++){
                for (Int32 index = 0; index < this.FrameCount; index++){
                    SetValue(ch, index, 0.0);
                }
            }
        }

        /// <summary>
        /// Save the Sequence to a file
        /// </summary>
        /// <param name="Name">File Name to Write</param>
        /// <returns>Error Code</returns>
        public Int16 Save(SByte* Name)
        {
            AudioFile out_file = new AudioFile();
            out_file.FileName = new String(Name);
            return Save(out_file);
        }

        /// <summary>
        /// Save the Sequence to a file
        /// </summary>
        /// <param name="Name">File Name to Write</param>
        /// <returns>Error Code</returns>
        public Int16 Save(String Name)
        {
            AudioFile out_file = new AudioFile();
            out_file.FileName = Name;
            return Save(out_file);
        }

        /// <summary>
        /// Load the sequence from a file
        /// </summary>
        /// <param name="InFile">Ixlezo AudioFile holder</param>
        /// <returns>Error Code</returns>
        unsafe public Int16 Load(WaveFileDef* InFile)
        {
            Int16 err = Module1.OpenWave(InFile);
            if (err == 0) {
                // With no frames yet, size and rate are taken from the file; otherwise the
                // existing length is kept and filled.
                if (this.FrameCount == 0)
                {
                    _frameCount = InFile->FrameCount;
                    this.SampleRate=InFile->SampleRate;
                    err = Allocate();
                }

                if (err == 0) {
                    double * ptr;
                    Int16 ch;
                    double s=GetScale();
                    Int32 i;
                    for (ch = 0;ch<this.Channels;ch++)	{
                        // File channels and frames repeat by modulo, so a mono file fills every
                        // channel and a short file loops, e.g. 100 frames into 250 repeats the
                        // data.
                        ptr=(double*)InFile->data[ch % InFile->NumChannels];
                        
                        for (i=0;i<this.FrameCount;i++){
                            // File data is read as doubles and scaled to this format's full-scale
                            // value before storing.
                            SetValue(ch,i,ptr[i % InFile->FrameCount] * s);
                        }
                    }
                }
                
                // The wave is closed after any successful open, even if allocation failed.
                Module1.CloseWave(InFile);
            }

            return err;
        }

        /// <summary>
        /// Load the sequence from a file
        /// </summary>
        /// <param name="Name">File Name to Read</param>
        /// <returns>Error Code</returns>
        unsafe public Int16 Load(String Name)
        {
            IntPtr name=Marshal.StringToCoTaskMemAnsi(Name);
            var a= Load((SByte*)name.ToPointer());
            // The ANSI copy is freed only after Load returns, since Load reads through the
            // pointer.
            Marshal.FreeCoTaskMem(name);
            return a;
        }

        /// <summary>
        /// Return maximum sample value for a channel
        /// </summary>
        /// <param name="Channel">Channel</param>
        /// <returns>Maximum Sample Value in Channel </returns>
        public double GetMaximum(Int16 Channel)
        {
            // Starts from frame 0, so a sequence with no frames still reads sample 0.
            double m = GetValue(Channel, 0);
            for (Int32 i = 1; i < this.FrameCount; i++)
                m = m > GetValue(Channel, i) ? m : GetValue(Channel, i);

            return m;
        }

        /// <summary>
        /// Return minimum sample value for a channel
        /// </summary>
        /// <param name="Channel">Channel</param>
        /// <returns>Minimum Sample Value in Channel </returns>
        public double GetMinimum(Int16 Channel)
        {
            double m = GetValue(Channel, 0);
            for (Int32 i = 1; i < this.FrameCount; i++)
                m = m < GetValue(Channel, i) ? m : GetValue(Channel, i);
            return m;
        }

        /// <summary>
        /// Return maximum absolute sample value for a channel
        /// </summary>
        /// <param name="Channel">Channel</param>
        /// <returns>Absolute value of max from the channel</returns>
        public double GetAbsMaximum(Int16 Channel)
        {
            double m = Math.Abs(GetValue(Channel, 0));
            for (Int32 i = 1; i < this.FrameCount; i++)
                m = m > Math.Abs(GetValue(Channel, i)) ? m : Math.Abs(GetValue(Channel, i));
            return m;
        }
        
        /// <summary>
        /// Copy a range of channels into a new sequence
        /// </summary>
        /// <param name="channel">First channel to copy</param>
        /// <param name="channels">Number of channels to copy</param>
        /// <returns>New sequence, or null if the first channel is out of range</returns>
        public Sequence ExtractChannels(Int16 channel, Int16 channels)
        {
            if ((channel >= 0) && (channel < this.Channels))
            {
                Int16 n = channels;
                // Caps the new channel count at the total count, not at the channels left after
                // the start.
                if (n > this.Channels)
                    n = Channels;

                Sequence a = new Sequence(this.Format, n, this.FrameCount, this.SampleRate);

                // Copies only source channels that exist; channels past the end stay as the new
                // sequence was created.
                for (Int16 ch = 0; ch < channels; ch++){
                    int i = channel + ch;
                    if (i < this.Channels){
                        for (int j = 0; j < this.FrameCount; j++){
                            a.SetValue(ch, j, this.GetValue((Int16)i, j));
                        }
                    }
                }

                return a;
            }

            return null;
        }


        /// <summary>
        /// Return a pointer to the data element of the Sequence
        /// </summary>
        /// <returns>Pointer to the data buffer</returns>
        public void* GetDataPtr()
        {
            void* Ptr = null;
            switch (_format)
            {
                case FormatType.FORMAT_X16: Ptr = (void*)sData; break;
                case FormatType.FORMAT_X24: Ptr = (void*)bData; break;
                case FormatType.FORMAT_X24B: Ptr = (void*)lData; break;
                case FormatType.FORMAT_X32: Ptr = (void*)lData; break;
                case FormatType.FORMAT_F32: Ptr = (void*)fData; break;
                case FormatType.FORMAT_F64: Ptr = (void*)dData; break;
            }
            return Ptr;
        }

        /// <summary>
        /// Set the data pointer and clean up previously allocated memory
        /// </summary>
        /// <param name="Ptr">Buffer to attach to the sequence</param>
        public void SetDataPtr(void* Ptr)
        {
            switch (_format)
            {
                case FormatType.FORMAT_X16:
                    // Any block already held is freed before the new pointer is taken, so the
                    // sequence owns exactly one block.
                    if (sData != null)
                        Module1.FreeMemory(sData);

                    sData = (short*)Ptr;
                    break;

                case FormatType.FORMAT_X24:
                    if (bData != null)
                        Module1.FreeMemory(bData);

                    bData = (byte*)Ptr;
                    break;

                case FormatType.FORMAT_X24B:
                    if (lData != null)
                        Module1.FreeMemory(lData);

                    lData = (int*)Ptr;
                    break;

                case FormatType.FORMAT_X32:
                    if (lData != null)
                        Module1.FreeMemory(lData);

                    lData = (int*)Ptr;
                    break;


                case FormatType.FORMAT_F32:
                    if (fData != null)
                        Module1.FreeMemory(fData);

                    fData = (float*)Ptr;
                    break;

                case FormatType.FORMAT_F64:
                    if (dData != null)
                        Module1.FreeMemory(dData);

                    dData = (double*)Ptr;
                    break;
            }
        }


        /// <summary>
        /// Return the number of bytes in eachs sample container (round up)
        /// </summary>
        /// <param name="Format">Sample format</param>
        /// <returns>Bytes In Format</returns>
        public static Int16 BytesInFormat(FormatType Format)
        {
            Int16 a = 0;
            switch (Format)
            {
                case FormatType.FORMAT_X16: a = 2; break; 
                case FormatType.FORMAT_X24: a = 3; break;
                case FormatType.FORMAT_X24B: a = 4; break;	//  24 bits in a 32-bit frame
                case FormatType.FORMAT_X32: a = 4; break;
                case FormatType.FORMAT_F32: a = 4; break;
                case FormatType.FORMAT_F64: a = 8; break;
            }
            return a;
        }

        /// <summary>
        /// Return the bit count in the range -1..1
        /// </summary>
        /// <param name="Format">Sample format</param>
        /// <returns>Valid Bits For Format</returns>
        public static Int16 ValidBitsInFormat(FormatType Format)
        {
            Int16 a = 0;
            switch (Format)
            {
                case FormatType.FORMAT_X16: a = 16; break;
                case FormatType.FORMAT_X24: a = 24; break;
                case FormatType.FORMAT_X24B: a = 24; break;
                case FormatType.FORMAT_X32: a = 32; break;
                case FormatType.FORMAT_F32: a = 32; break;
                case FormatType.FORMAT_F64: a = 64; break;
            }
            return a;
        }

        /// <summary>
        /// Convert a 24-bit value to an int
        /// </summary>
        /// <param name="Ptr">Pointer to the start of the sample</param>
        /// <returns>32 bit value for 24 bit sample</returns>
        public static Int32 Read24(byte* Ptr)
        {
            // Builds the 24-bit little-endian value in the low bits, then the left and arithmetic
            // right shift sign-extend it, e.g. bytes FF FF FF give -1.
            return ((Ptr[2] << 8 | Ptr[1]) << 8 | Ptr[0]) << 8 >> 8;
        }

        /// <summary>
        /// Write an int as a 24-bit value
        /// </summary>
        /// <param name="Ptr">Pointer to the start of the sample</param>
        /// <param name="Value">Value of the sample</param>
        public static void Write24(byte* Ptr, Int32 Value)
        {
            // Stores the low three bytes little-endian; bits above bit 23 are dropped.
            Ptr[0] = (byte)(Value & 0xff);
            Ptr[1] = (byte)((Value >> 8) & 0xff);
            Ptr[2] = (byte)((Value >> 16) & 0xff);
        }

        /// <summary>
        /// Save buffer Content in a wav file
        /// </summary>
        /// <param name="buffer">Pointer to a buffer of doubles</param>
        /// <param name="size">Number of double-value samples in the buffer (in samples, NOT IN BYTES!)</param>
        /// <param name="fileName">File name to create</param>
        public static void SaveBuffer(double * buffer, int size, SByte* fileName)
        {
            // Saved as one-channel 32-bit float at 48000 Hz whatever the buffer held.
            Sequence s = new Sequence(FormatType.FORMAT_F32, 1, size, 48000);
            for (int ic=0;ic<size;ic++) {
                s.SetValue(0,ic,buffer[ic]); 
            }
            s.Save(fileName);
        }

        /// <summary>
        /// Release the sample buffer
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Release the sample buffer
        /// </summary>
        /// <param name="disposing">True when called from Dispose</param>
        protected virtual void Dispose(bool disposing)
        {
            // Runs from the finalizer too, so the native block is released even if Dispose is
            // never called.
            Free();
        }

        /// <summary>
        /// Release the sample buffer when not disposed
        /// </summary>
        ~Sequence()
        {
            Dispose(false);
        }

    }
}
