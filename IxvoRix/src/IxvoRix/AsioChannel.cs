using System;
using System.Linq;

namespace IxvoRix
{
    /// <summary>
    /// Wrapper for a single ASIO channel on an audio interface
    /// </summary>
    public partial class AsioChannel : IDisposable
    {
        
        /// <summary>
        /// Unmanaged interface to the ASIO driver is held is the ASIO object
        /// </summary>
        unsafe IAsio* _pDriver;
        int _channel;           //!< Index of this channel
        bool _input;            //!< Input or output channel
        unsafe ASIOChannelInfo* _pInfo;    //!< Pointer to CPP channel info object

        /// <summary>
        /// GC wrapper for ASIO Channel
        /// </summary>
        /// <param name="pDriver">Driver to wrap</param>
        /// <param name="channel">Device channel for which the instance is to be created</param>
        /// <param name="input">Defines if the channel is the input or output of the device</param>
        public unsafe AsioChannel(IAsio* pDriver, int channel, bool input) {
            _pDriver = pDriver;
            _channel = channel;
            _input = input;
            _pInfo = null;
            // The channel info is read here, so Name and ToString work without reading it again;
            // they use whatever UpdateChannelInfo last filled in.
            UpdateChannelInfo();
        }

        /// <summary>
        /// Name of the device channel represented by the object
        /// </summary>
        /// <value> Name Of The Channel </value>
        public unsafe String Name {
            get {
                // Reads the name as a null-terminated char buffer from the native info; no refresh
                // is done, so this relies on the constructor having filled _pInfo.
                return new string(_pInfo->name);
            }
        }

        /// <summary>
        /// The sample format used by the channel
        /// </summary>
        /// <value> Sample Format Type </value>
        public unsafe AudioFile.FormatType Format {
            get {
                // Refreshes from the driver on every read, so the format follows any change the
                // driver reports.
                UpdateChannelInfo();
                AudioFile.FormatType fmt = AudioFile.FormatType.FORMAT_UNKNOWN;
                // Only little-endian types with a matching file format are mapped; every
                // big-endian, padded or 24-in-32 MSB type falls through and returns
                // FORMAT_UNKNOWN.
                switch (_pInfo->type) {
                    case AsioSampleType.ASIOSTInt16LSB:
                        fmt = AudioFile.FormatType.FORMAT_X16;
                        break;

                    case AsioSampleType.ASIOSTInt24LSB:		// used for 20 bits as well
                        fmt = AudioFile.FormatType.FORMAT_X24;
                        break;

                    case AsioSampleType.ASIOSTInt32LSB:
                        fmt = AudioFile.FormatType.FORMAT_X32;
                        break;

                    case AsioSampleType.ASIOSTFloat32LSB:		// IEEE 754 32 bit float, as found on Intel x86 architecture
                        fmt = AudioFile.FormatType.FORMAT_F32;
                        break;

                    case AsioSampleType.ASIOSTFloat64LSB: 		// IEEE 754 64 bit double float, as found on Intel x86 architecture
                        fmt = AudioFile.FormatType.FORMAT_F64;
                        break;

                    // these are used for 32 bit data, buffer size must be twice as large as the
                    // other sample type. eg. 24 bit sample in 32 bits is put in 3 LSBs, the
                    // order is LSB-aligned in buffer.
                    case AsioSampleType.ASIOSTInt32LSB16:		// 32 bit data with 16 bit alignment
                    case AsioSampleType.ASIOSTInt32LSB18:		// 32 bit data with 18 bit alignment
                    case AsioSampleType.ASIOSTInt32LSB20:		// 32 bit data with 20 bit alignment
                    case AsioSampleType.ASIOSTInt32LSB24:		// 32 bit data with 24 bit alignment
                        break;

                    // these buffer formats are bit-order (MSB-aligned in buffer) reversed.
                    case AsioSampleType.ASIOSTInt16MSB:
                        break;

                    case AsioSampleType.ASIOSTInt24MSB:		// used for 20 bits as well
                        break;

                    case AsioSampleType.ASIOSTInt32MSB:
                        break;

                    case AsioSampleType.ASIOSTFloat32MSB:
                        break;

                    case AsioSampleType.ASIOSTFloat64MSB:
                        break;

                    // these are used for 32 bit data buffer with non lsb-aligned samples, as specified
                    // but padded by to 32 bits with zero.
                    case AsioSampleType.ASIOSTInt32MSB16:		// 32 bit data with 16 bit alignment
                    case AsioSampleType.ASIOSTInt32MSB18:		// 32 bit data with 18 bit alignment
                    case AsioSampleType.ASIOSTInt32MSB20:		// 32 bit data with 20 bit alignment
                    case AsioSampleType.ASIOSTInt32MSB24:		// 32 bit data with 24 bit alignment
                        break;

                    case AsioSampleType.ASIOSTInt24LSBra:		// Left-Aligned 24 bits in 32 bit word
                        // Only the 24-bits-in-32 LSB layout maps to FORMAT_X24B, the four-byte
                        // 24-bit container.
                        fmt = AudioFile.FormatType.FORMAT_X24B;
                        break;

                    case AsioSampleType.ASIOSTInt24MSBra:		// Right-Aligned 24 bits in 32 bit word
                        break;

                    default:
                        break;
                }
                return fmt;
            }
        }

        /// <summary>
        /// Defines if the Channel is the input or output of the device
        /// </summary>
        /// <value> true for an input channel </value>
        public bool IsInput {
            get {
                return _input;
            }
        }

        /// <summary>
        /// Defines if the Channel is active or not
        /// </summary>
        /// <value> true if the channel is active </value>
        public unsafe bool IsActive {
            get {
                UpdateChannelInfo();
                // The driver reports activity as an integer flag; only exactly 1 counts as active.
                return _pInfo->isActive == 1;
            }
        }

        /// <summary>
        /// Converts the channel to a printable string.
        /// </summary>
        /// <returns> Channel Name </returns>
        public override unsafe string ToString() {
            return new string(_pInfo->name);
        }

        /// <summary>
        /// Release the unmanaged channel information
        /// </summary>
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Release the unmanaged channel information
        /// </summary>
        /// <param name="disposing">True when called from Dispose</param>
        protected virtual unsafe void Dispose(bool disposing) {
            // Native info is released only on an explicit Dispose; a finalizer run does nothing
            // here.
            if (disposing) {
                if (_pInfo != null)
                    Module1.delete(_pInfo);
                _pInfo = null;
            }
        }
        private void UpdateChannelInfo() { throw new NotImplementedException(); }
    }
}
