using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Diagnostics;
using System.Collections.Concurrent;

namespace IxvoRix
{
    /// <summary>
    /// ASIO driver implementation
    /// </summary>
    public partial class AsioDriver : IDisposable
    {
        /// <summary>
        /// Host version number
        /// </summary>
        static private int HOST_VERSION = 2;
        
        /// <summary>
        /// Number of Render buffers per Channel
        /// </summary>
        static int R_QUEUE_BUFFERS_PER_CHANNEL = 8;
        /// <summary>
        /// Number of Capture buffers per Channel
        /// </summary>
        static int C_QUEUE_BUFFERS_PER_CHANNEL = 64;

        /// <summary>
        /// Container for a buffer and channel
        /// </summary>
        public class AsioBuffer
        {
            /// <summary>
            /// Pairs a driver channel index with a raw sample block and a position; the block is
            /// freed with Module1.FreeMemory when a queue is emptied.
            /// </summary>
            public unsafe AsioBuffer(Int16 channel, void* buffer, int position)
            {
                this.channel = channel;
                this.buffer = buffer;
                this.position = position;
            }
            public Int16 channel;
            public unsafe void* buffer;
            public int position;
        }

        /// <summary>
        /// Delegate for ASIO buffer callback
        /// </summary>
        private BufferSwitchDelegate _bufferSwitch = null;
        /// <summary>
        /// Delegate for ASIO sample rate change
        /// </summary>
        private SampleRateChangeDelegate _sampleRateChange = null;
        /// <summary>
        /// Delegate For ASIO message recipt
        /// </summary>
        private AsioMessageDelegate _asioMessage = null;
        /// <summary>
        /// Delagate for ASIO Time Info
        /// </summary>
        private TimeInfoDelegate _timeInfo = null;

        /// <summary>
        /// Buffer structure Information for all channels
        /// </summary>
        unsafe ASIOBufferInfo* _pBuffers = null;
        /// <summary>
        /// Buffer structure Information for input channels
        /// </summary>
        unsafe ASIOBufferInfo* _pIBuffers = null;
        /// <summary>
        /// Buffer structure information for output channels
        /// </summary>
        unsafe ASIOBufferInfo* _pOBuffers = null;

        /// <summary>
        /// The class ID of the driver
        /// </summary>
        string _clsId;
        /// <summary>
        /// The name of the driver
        /// </summary>
        string _name;


        /// <summary>
        /// Driver state type
        /// </summary>
        public enum DriverState
        {
            Idle,           //!< Not started
            Initialized,    //!< Initalized, but not running or ready to start
            Prepared,       //!< Buffers allocated and Callbacks set, but not started
            Running         //!< Current Running
        }

        /// <summary>
        /// Current driver state
        /// </summary> 
        DriverState _state = DriverState.Idle;

       
        /// <summary>
        /// Driver Interface for CPP
        /// </summary>
        unsafe IAsio* _pDriver = null;

        /// <summary>
        /// buffer switch callback information
        /// </summary>
        unsafe ASIOCallbacks* _pCallbacks = null;
        /// <summary>
        /// Render buffer avaialble event
        /// </summary>
        public AutoResetEvent RenderBufferReady;
        /// <summary>
        /// Capture Buffer available event
        /// </summary>
        public AutoResetEvent CaptureBufferReady;

        /// <summary>
        /// Number of Input channels available
        /// </summary>
        int _numInputChannels;
        /// <summary>
        /// Number of Output channels available
        /// </summary>
        int _numOutputChannels;

        /// <summary>
        /// Time in samples for a data buffer transfer
        /// </summary>
        int _bufferSize;

        /// <summary>
        /// True if the driver supports OutputReady command
        /// </summary>
        bool _hasOutputReady;

        /// <summary>
        /// Default sample format of the Driver
        /// </summary>
        AudioFile.FormatType _sampleFormat = AudioFile.FormatType.FORMAT_UNKNOWN;
        /// <summary>
        /// Input to output latency
        /// </summary>
        int _latency;
        /// <summary>
        /// Maximum number of render buffers before stating to drop
        /// </summary>
        int _maxRQueueSize;
        /// <summary>
        /// Maximum number of capture buffers before stating to drop
        /// </summary>
        int _maxCQueueSize;

        /// <summary>
        /// True if driver successfully instantiated
        /// </summary>
        bool _valid;

        /// <summary>
        /// True to enable rendering on next buffer switch
        /// </summary>
        bool _renderEnabled;

        /// <summary>
        /// Render buffer list
        /// </summary>
        ConcurrentQueue<AsioBuffer> _renderQueue;

        /// <summary>
        /// Capture buffer list
        /// </summary>
        ConcurrentQueue<AsioBuffer> _captureQueue;

        /// <summary>
        /// Empty the render buffer list
        /// </summary>
        public void ClearRenderQueue()
        {
            // Frees each queued block as it is removed, so callers must not keep pointers taken
            // from this queue.
            EmptyQueue(_renderQueue);
        }

        /// <summary>
        /// Request a capture buffer
        /// </summary>
        /// <returns>Capture buffer class</returns>
        public AsioBuffer Capture()
        {
            AsioBuffer buffer = null;

            // Nothing is handed out unless the driver is running; a null return means either
            // stopped or no captured block waiting.
            if ((_state == DriverState.Running) && (_captureQueue.Count > 0))
            {
                // TryDequeue can still fail if another thread took the last item after the Count
                // check, leaving buffer null.
                _captureQueue.TryDequeue(out buffer);
            }

            return buffer;
        }
        /// <summary>
        /// List of input channels for this interface
        /// </summary>
        /// <returns>List of Channels</returns>
        unsafe public List<AsioChannel> GetInputChannels()
        {
            List<AsioChannel> clist = new List<AsioChannel>();

            int i;
            for (i = 0; i < _numInputChannels; i++)
            {
                clist.Add(new AsioChannel(_pDriver, i, true));
            }
            return clist;
        }

        /// <summary>
        /// Get a list of all output channels
        /// </summary>
        /// <returns>List of Channels</returns>
        unsafe public List<AsioChannel> GetOutputChannels() {
            List<AsioChannel> clist = new List<AsioChannel>();
            for (int i = 0; i < _numOutputChannels; i++){
                clist.Add(new AsioChannel(_pDriver, i, false));
            }
            return clist;
        }

        /// <summary>
        /// Read the name of an input channel
        /// </summary>
        /// <param name="channel">Channel index for the channel of interest</param>
        /// <returns>Channel Name</returns>
        unsafe public string InputChannelName(int channel)
        {
            string n=null;
            // Only the upper bound is checked; a negative index is passed on to the driver as
            // given.
            if (channel < _numInputChannels){ 
                IAsio* ptr = _pDriver;

                if (ptr != null){
                    AsioChannel c = new AsioChannel(ptr, channel, true);     
                    n = c.Name;
                    // The channel is disposed straight away because only its name is needed; c is
                    // never null at this point.
                    if (c != null) ((IDisposable)c).Dispose();
                }
            }
            return n;
        }

        /// <summary>
        /// Number of buffer message avaialble in queue
        /// </summary>
        public int RenderQueueFree{
             // Can go negative if more than _maxRQueueSize blocks are queued, since nothing here
             // caps the queue.
             get { return _maxRQueueSize - _renderQueue.Count; }
        }
        /// <summary>
        /// True if the render queue holds no buffers
        /// </summary>
        public bool RenderQueueEmpty {
            get { return _renderQueue.Count == 0; }
        }

        /// <summary>
        /// Set to true to start the driver rendering
        /// </summary>
        public bool RenderEnabled {
            get { return _renderEnabled; }
            set { _renderEnabled = value; }
        }

        /// <summary>
        /// The default sample time of the driver
        /// </summary>
        public int BufferSize {
            get { return _bufferSize; }
        }

        /// <summary>
        /// Sample type of the driver
        /// </summary>
        public AudioFile.FormatType SampleFormat {
            get { return _sampleFormat; }
        }

        /// <summary>
        /// Size of sample in bytes
        /// </summary>
        public int SampleSize {
            get{
                // Unknown formats fall to the default case and count as two bytes, the same as
                // 16-bit.
                int size=2;
                switch(_sampleFormat) {
                    default:
                    case AudioFile.FormatType.FORMAT_X16:
                        size=2;
                        break;
                    case AudioFile.FormatType.FORMAT_X24:
                        size = 3;
                        break;
                    case AudioFile.FormatType.FORMAT_X24B:
                        size = 4;
                        break;
                    case AudioFile.FormatType.FORMAT_X32:
                        size = 4;
                        break;
                    case AudioFile.FormatType.FORMAT_F32:
                        size = 4;
                        break;
                    case AudioFile.FormatType.FORMAT_F64:
                        size = 8;
                        break;
                }

                return size;
            }
        }

        /// <summary>
        /// Return the number of Input Channels
        /// </summary>
        public int InputChannels {
            get { return _numInputChannels; }
        }

        /// <summary>
        /// The number of Output channels
        /// </summary>
        public int OutputChannels {
            get { return _numOutputChannels; }
        }

        /// <summary>
        /// Round trip latnecy time in samples
        /// </summary>
        public int Latency {
            get { return _latency; }
        }
        /// <summary>
        /// The current State of the driver
        /// </summary>
        public DriverState State {
            get { return _state; }
        }
        /// <summary>
        /// Class Id (registry key) of the driver
        /// </summary>
        public string ClsId {
            get { return _clsId; }
        }
        /// <summary>
        /// The name of the driver
        /// </summary>
        public string Name {
            get { return _name; }
        }
        /// <summary>
        /// True if the driver created successfully
        /// </summary>
        public bool Valid {
            get { return _valid; }
        }

        /// <summary>
        /// String representation of the class
        /// </summary>
        /// <returns>Driver Name</returns>
        public override string ToString()
        {
            return _name;
        }

        /// <summary>
        /// Get the size of the samples in the device format
        /// </summary>
        /// <param name="format">Sample Format</param>
        /// <returns>Size in bytes</returns>
        int GetSampleSize(AudioFile.FormatType format)
        {
            // Formats not listed keep the two-byte default.
            int size = 2; 
            switch (format)
            {
                case AudioFile.FormatType.FORMAT_X16:
                    size = 2;
                    break;

                case AudioFile.FormatType.FORMAT_X24:
                    size = 3;
                    break;

                case AudioFile.FormatType.FORMAT_X24B:
                    size = 4;
                    break;

                case AudioFile.FormatType.FORMAT_X32:
                    size = 4;
                    break;

                case AudioFile.FormatType.FORMAT_F32:
                    size = 4;
                    break;

                case AudioFile.FormatType.FORMAT_F64:
                    size = 8;
                    break;
            }

            return size;
        }

        /// <summary>
        /// Driver notification of a sample rate change
        /// </summary>
        /// <param name="sRate">New sample rate</param>
        void SampleRateChange(double sRate)
        {
            System.Diagnostics.Trace.TraceInformation("ASIODriver SampleRateChange\n");
        }
 
        /// <summary>
        /// Driver message interface
        /// </summary>
        /// <param name="selector">Message selector</param>
        /// <param name="value">Message value</param>
        /// <param name="message">Message data</param>
        /// <param name="opt">Optional data</param>
        /// <returns>Reply to the driver</returns>
        unsafe int AsioMessage(int selector, int value, void* message, double* opt)
        {
            int ret = 0;
            switch (selector)
            {
                // The driver asks whether a selector is handled; 1 means yes for each selector the
                // switch below answers.
                case AsioMessageSelector.kAsioSelectorSupported:
                    switch (value)
                    {
                        case AsioMessageSelector.kAsioSelectorSupported:
                        case AsioMessageSelector.kAsioEngineVersion:
                        case AsioMessageSelector.kAsioResetRequest:
                        case AsioMessageSelector.kAsioBufferSizeChange:
                        case AsioMessageSelector.kAsioResyncRequest:
                        case AsioMessageSelector.kAsioLatenciesChanged:
                        case AsioMessageSelector.kAsioSupportsTimeInfo:
                        case AsioMessageSelector.kAsioSupportsTimeCode:
                            ret = 1;
                            break;
                        default:
                            ret = 0;

                            break;
                    }
                    break;
                case AsioMessageSelector.kAsioEngineVersion:
                    // Reports host engine version 2 to the driver.
                    ret = 2;

                    break;
                case AsioMessageSelector.kAsioResetRequest:

                    ret = 1;

                    break;
                case AsioMessageSelector.kAsioBufferSizeChange:
                    // A new buffer size is taken only when neither initialized nor running; in
                    // those states the change is refused with 0.
                    if ((_state != DriverState.Running) && (_state != DriverState.Initialized))
                    {
                        _bufferSize = value;
                        ret = 1;
                    }
                    else
                        ret = 0;

                    break;
                case AsioMessageSelector.kAsioResyncRequest:
                    // This informs the application, that the driver
                    // encountered some non fatal data loss. It is used
                    // for synchronization purposes of different media.
                    // Added mainly to work around the Win16Mutex problems
                    // in Windows 95/98 with the Windows Multimedia system,
                    // which could loose data, because the Mutex was hold
                    // too long by another thread.
                    // However a driver can issue it in other situations, too.

                    ret = 1;

                    break;
                case AsioMessageSelector.kAsioLatenciesChanged:
                    // This will inform the host application that the drivers
                    // were have a latency change.
                    // Beware, it this does not mean that the buffer sizes have changed!
                    // You might need to update internal delay data.

                    ret = 1;

                    break;
                case AsioMessageSelector.kAsioSupportsTimeInfo:
                    // informs whether the driver supports the AsioIOTime
                    // structure as specified in the asio specification. In
                    // this case timeInfo() will be called instead of
                    // bufferSwitch().

                    ret = 1;

                    break;
                case AsioMessageSelector.kAsioSupportsTimeCode:
                    // informs whether the driver supports the AsioIOTime
                    // structure as specified in the asio specification. In
                    // this case the time code callback timeCode() is prefered
                    // over bufferSwitch() or timeInfo(), which it would otherwise
                    // be callbacks.
                    ret = 0;

                    break;
            }
            return ret;
        }

        /// <summary>
        /// Utility function - empty captured and render queues
        /// </summary>
        /// <param name="queue">Queue to empty</param>
        unsafe void EmptyQueue(ConcurrentQueue<AsioDriver.AsioBuffer> queue) {
            AsioDriver.AsioBuffer first = null;

            if (queue != null){
                first = null;
                // Loops on Count and frees each block it manages to dequeue; a null or empty queue
                // is left as is.
                while (queue.Count>0){
                    if (queue.TryDequeue(out first)){
                        Module1.FreeMemory(first.buffer);
                    }
                }
            }
        }

        /// <summary>
        /// Stop the driver and release the callbacks and queued buffers
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Stop the driver and release the callbacks and queued buffers
        /// </summary>
        /// <param name="disposing">True when called from Dispose</param>
        protected virtual unsafe void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The driver is shut down before the callback block is freed, so no callback can
                // still point into freed memory.
                if (_state != DriverState.Idle)
                    Exit();

                if (_pCallbacks != null)
                    Module1.delete(_pCallbacks);
                _pCallbacks = null;

                // Queues are emptied and then dropped; later calls that touch them would see null.
                EmptyQueue(_renderQueue);
                _renderQueue = null;

                EmptyQueue(_captureQueue);
                _captureQueue = null;
            }
        }
        public AsioDriver(string name, string clsid) { throw new NotImplementedException(); }
        public bool CanSampleRate(int sampleRate) { throw new NotImplementedException(); }
        public short Init() { throw new NotImplementedException(); }
        public short Start() { throw new NotImplementedException(); }
        public void Exit() { throw new NotImplementedException(); }
        public int SampleRate { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public void Render(AsioBuffer buffer) { throw new NotImplementedException(); }
        public void ShowControlPanel() { throw new NotImplementedException(); }
    }
}
