/*
 * Records from the input channels of an ASIO driver, either as averaged, optionally triggered
 * takes or by registering a caller-supplied queue. StartCapture has to come first: it
 * re-initializes the driver at the requested rate, starts it and launches the ThreadProc worker,
 * and the rate it stores sizes later recordings. StartAvgRecording, reached through StartRecording
 * or GetSingleRecording, allocates a cleared F64 sequence and a native trigger filter, resets
 * _avgDoneEvent and sets _avgStartEvent. FinishAvgRecording then waits on _avgDoneEvent, divides
 * the stored sums by the averaging count and hands the sequence to the caller. GetBuffer and
 * ConvertBuffer turn one captured buffer per channel into interleaved doubles in a work array.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;

namespace IxvoRix
{
    public partial class AsioRecorder : IRecorder, IDisposable
    {
        /// <summary>
        /// Milliseconds DeleteThread waits for the worker to end.
        /// </summary>
        private static int THREAD_TIMEOUT = 5000;

        private AsioDriver _driver;
        private Thread _thread;
        private AutoResetEvent _stopEvent;
        private bool _capturing;
        /// <summary>
        /// Rate given to StartCapture; StartAvgRecording and FinishAvgRecording use it for sizing
        /// and timeouts, so capture has to start first.
        /// </summary>
        private int _sampleRate;
        /// <summary>
        /// Driver buffer length in frames, read when capture starts.
        /// </summary>
        private int _frameCount;
        /// <summary>
        /// Set by StartQueueRecording and cleared by StopQueueRecording; together with _queue and
        /// _qevent, it only records the caller's queue and event.
        /// </summary>
        private bool _queueActive;
        private ConcurrentQueue<Sequence> _queue;
        private AutoResetEvent _qevent;
        /// <summary>
        /// Native trigger filter built for each recording. When it is null, Triggered reports
        /// false. FinishAvgRecording and StopAvgRecording destroy and free it.
        /// </summary>
        private unsafe TriggerFilter* _triggerFilter;
        private Sequence _avgSeq;
        /// <summary>
        /// Points into the sample data of _avgSeq and is valid only while that sequence exists.
        /// </summary>
        private unsafe double* _avgData;
        /// <summary>
        /// Samples in one pass over all channels: the channel count times the requested samples.
        /// </summary>
        private int _avgBufferSize;
        /// <summary>
        /// Samples expected over all passes: _avgCount times _avgBufferSize.
        /// </summary>
        private int _avgSamplesTotal;
        /// <summary>
        /// Samples accumulated so far; while it is 0, GetBuffer records the start position.
        /// </summary>
        private int _avgSamplesDone;
        private int _avgCount;
        /// <summary>
        /// StartAvgRecording sets the start event and StopAvgRecording sets the stop event; both
        /// finishing methods wait on the done event.
        /// </summary>
        private AutoResetEvent _avgStartEvent;
        private AutoResetEvent _avgStopEvent;
        private AutoResetEvent _avgDoneEvent;
        private int _startPosition;
        private int _delay;

public virtual event CompleteHandler RecordingCompleteEvent;

        protected virtual void raise_RecordingCompleteEvent(bool success)
        {
            // Copying the delegate first means an unsubscribe between the null check and the call
            // cannot leave a null handler to invoke.
            CompleteHandler handler = RecordingCompleteEvent;
            if (handler != null)
                handler(success);
        }

	    public AsioRecorder(String clsId)
        {
            _driver = AsioAudio.GetDriver(clsId);
            _stopEvent = new AutoResetEvent(false);
            _avgStartEvent = new AutoResetEvent(false);
            _avgStopEvent = new AutoResetEvent(false);
            _avgDoneEvent = new AutoResetEvent(false);
            _thread = null;
            _queueActive = false;
            _capturing = false;
            unsafe
            {
                _triggerFilter = (null);
            }
        }

        public virtual void Close()
        {
            Dispose();
            GC.KeepAlive(this);
        }

        public virtual string Id
        {
            get
            {
                AsioDriver _driverInstance = _driver;
                string ret = null;
                if (_driverInstance != null)
                    ret = (String)(_driverInstance.ClsId);
                GC.KeepAlive(this);
                return ret;
            }
            set
            {
                throw new InvalidOperationException();
            }
        }

        public virtual string Adapter
        {
            get
            {
                return "ASIO";
            }
        }

        public virtual bool Capturing
        {
            get
            {
                return _capturing;
            }
        }

        public virtual bool Triggered
        {
            get
            {
                unsafe
                {
                    bool ret;

                    if (_triggerFilter == null)
                        ret = false;
                    else
                        ret = Module1.TriggerFilterIsTriggered(_triggerFilter);
                    GC.KeepAlive(this);
                    return ret;
                }
            }
        }

        public virtual short MaxChannels
        {
            get
            {
                AsioDriver _driverInstance = _driver;
                int ret = 0;
                if (_driverInstance != null)
                    ret = (Int16)(_driverInstance.InputChannels);
                GC.KeepAlive(this);
                return (short)ret;
            }
        }

        /// <summary>
        /// True only when the driver supports the rate, its native format matches and it has enough
        /// input channels; without a driver the result is false.
        /// </summary>
        public virtual bool Test(short channels, int rate, AudioFile.FormatType format)
        {
            AsioDriver _driverInstance = _driver;
            if (_driverInstance != null)
            {
                bool ret = (_driverInstance.CanSampleRate((int)rate)
                    && (_driver.SampleFormat == format)
                    && (_driver.InputChannels >= channels));
                GC.KeepAlive(this);
                return ret;
            }
            else
            {
                GC.KeepAlive(this);
                return false;
            }
        }

        /// <summary>
        /// defaultFormat is not used; the result is the driver's native format, or FORMAT_UNKNOWN
        /// when there is no driver.
        /// </summary>
        public virtual AudioFile.FormatType GetDefaultFormat(AudioFile.FormatType defaultFormat)
        {
            AsioDriver _driverInstance = _driver;
            AudioFile.FormatType ret;
            if (_driverInstance != null)
            {
                ret = (AudioFile.FormatType)(_driver.SampleFormat);
                GC.KeepAlive(this);
                return ret;
            }
            GC.KeepAlive(this);
            return AudioFile.FormatType.FORMAT_UNKNOWN;
        }

        public bool CanSampleRate(int sampleRate)
        {
            AsioDriver _driverInstance = _driver;
            if (_driverInstance != null)
            {
                bool ret = (_driver.CanSampleRate((int) sampleRate));
                GC.KeepAlive(this);
                return ret;
            }
            else
            {
                GC.KeepAlive(this);
                return false;
            }
        }

        /// <summary>
        /// Only stores the queue and the event and sets the flag; the capture state is not changed
        /// here.
        /// </summary>
        public virtual void StartQueueRecording(ConcurrentQueue<Sequence> queue, AutoResetEvent qevent)
        {
            _queue = queue;
            _qevent = qevent;
            _queueActive = true;
        }

        public virtual void StopQueueRecording()
        {
            _queueActive = false;
        }

        public virtual short GetSingleRecording(ref Sequence Recording, UInt32 nSamples)
        {
            short err;
            unsafe
            {
                // Runs a one-pass take with trigger level -1 and no pretrigger, then waits for it
                // and returns it; a nonzero start code skips the wait.
                err = (short)StartRecording((int)nSamples, 1, -1.0f, 0);
                if (err == 0)
                    err = (short)FinishAvgRecording(ref Recording);
                return err;
            }
        }

        public virtual short StartRecording(int Samples, Int16 AvgCnt, float TriggerLevel, int preTrigger)
        {
            // Returns the result of StartAvgRecording, which is 0 unless an exception is thrown.
            return (short)StartAvgRecording(Samples, AvgCnt, TriggerLevel, preTrigger);
        }


        public virtual void StopRecording()
        {
            StopAvgRecording();
        }

        public virtual short GetRecording(ref Sequence Recording)
        {
            return (short)FinishAvgRecording(ref Recording);
        }

        public virtual short StartCapture(AudioFile.FormatType format, int sampleRate)
        {
            short ret;
            Thread _threadInstance;

            // An active worker first has its pending recording stopped, and then the thread is
            // ended before the driver is reset.
            if (_thread != null)
                StopRecording();
            DeleteThread();
            AsioDriver _driverInstance = _driver;
            // Returns 184 when no driver is available.
            if (_driverInstance == null)
                return 184;
            // A driver in any state other than Initialized is exited before Init is called again.
            if ( _driverInstance.State != AsioDriver.DriverState.Initialized )
                _driver.Exit();
            _sampleRate = sampleRate;
            // The rate, the buffer size and the worker are set up only when Init returns 0, and
            // the thread starts only when Start also returns 0. Otherwise the nonzero code is
            // returned and _capturing keeps its previous value.
            ret = (_driver.Init());

            if (ret == 0)
            {
                _driver.SampleRate = (_sampleRate);
                _frameCount = _driver.BufferSize;
                ret = _driver.Start();
                if (ret == 0)
                {
                    _threadInstance = new Thread(ThreadProc);
                    _thread = _threadInstance;
                    _threadInstance.Name = "AsioRecorder";
                    _thread.Priority = ThreadPriority.Highest;
                    _thread.Start();
                    _capturing = true;
                }
            }
            return ret;
        }

        public virtual short StopCapture()
        {
            short ret = 0;

            // Ends the worker thread before exiting the driver; the method always returns 0.
            DeleteThread();
            AsioDriver _driverInstance = _driver;
            if ( _driverInstance != null )
                _driverInstance.Exit();
            _capturing = false;
            return ret;
        }

        public override string ToString()
        {
            AsioDriver _driverInstance = _driver;
            String ret = null;
            if (_driverInstance != null)
                ret = (String)(_driverInstance.Name);
            GC.KeepAlive(this);
            return ret;
        }

        public List<AsioChannel> GetChannels()
        {
            AsioDriver _driverInstance = _driver;
            List<AsioChannel> ret = null;
            if (_driverInstance != null)
                ret = (_driverInstance.GetInputChannels());
            GC.KeepAlive(this);
            return ret;
        }

        public virtual String ChannelName( int channel)
        {
            string ret = (String)(_driver.InputChannelName(channel));
            GC.KeepAlive(this);
            return ret;
        }

        //**************************************************************
        // Private methods
        //**************************************************************
        private void DeleteThread()
        {
            // Signals the worker and waits at most THREAD_TIMEOUT ms; the reference is cleared
            // even if the thread is still running.
            if (_thread != null)
            {
                _stopEvent.Set();
                _thread.Join(THREAD_TIMEOUT);
                _thread = null;
            }
        }

        /// <summary>
        /// Takes one captured buffer per input channel, writes it into that channel's interleaved
        /// slots of pWork and frees each native buffer once it is converted. A null capture for any
        /// channel makes the result false, while the other channels are still converted. While no
        /// samples are done, each channel overwrites _startPosition, so it ends up holding the last
        /// channel's position.
        /// </summary>
        unsafe private bool GetBuffer( double *pWork, int sampleCount)
        {
            bool ret = true;
            int i;

            for (i = 0; i < _driver.InputChannels; i++)
            {
                AsioDriver.AsioBuffer buffer = _driver.Capture();
                if (buffer != null)
                {
                    if (_avgSamplesDone == 0)
                        _startPosition = buffer.position;
                    ConvertBuffer(pWork, buffer.buffer, sampleCount, i);
                    Module1.deleteArray(buffer.buffer);
                }
                else
                {
                    ret = false;
                }
            }
            GC.KeepAlive(this);
            return ret;
        }

        /// <summary>
        /// Spreads one channel's contiguous buffer into every InputChannels-th slot of pWork,
        /// starting at the channel index; with 2 channels, channel 1 fills slots 1, 3, 5 and so on.
        /// Unknown formats leave pWork unchanged.
        /// </summary>
        unsafe private void ConvertBuffer( double *pWork, void *pBuffer, int sampleCount, int channel)
        {
            int ind = channel;
            int i,n;
            byte *p;

            switch ( _driver.SampleFormat )
            {
            case AudioFile.FormatType.FORMAT_X16:
                for ( n=0; n<sampleCount; n++)
                {
                    // Scales by 1/32768, so 16-bit values map to the range from -1.0 to just under
                    // 1; -32768 becomes -1.0.
                    pWork[ind] = (double)(((short *)pBuffer)[n])*3.0517578125e-05;
                    ind += _driver.InputChannels;
                }
                break;
            case AudioFile.FormatType.FORMAT_X24:
                p = (byte *)pBuffer;
                for (i = 0; i < sampleCount; i++)
                {
                    // Packed 24-bit samples, three bytes each, scaled by 1/2^23.
                    pWork[ind] = (double)Sequence.Read24(p)*1.1920928955078125e-07;
                    p += 3;
                    ind += _driver.InputChannels;
                }
                break;
            case AudioFile.FormatType.FORMAT_X24B:
                for ( n=0; n<sampleCount; n++)
                {
                    // 24 bits stored in a 32-bit word: shifting right by 8 keeps the upper 24 bits
                    // with their sign, and 1/2^23 then scales them.
                    pWork[ind] = (double)( (((int *)pBuffer)[n]) >> 8 )*1.1920928955078125e-07;
                    ind += _driver.InputChannels;
                }
                break;
            case AudioFile.FormatType.FORMAT_X32:
                for ( n=0; n<sampleCount; n++)
                {
                    // Scales by 1/2^31 to map 32-bit integer values to about -1..1.
                    pWork[ind] = (double)(((int *)pBuffer)[n])*4.656612873077393e-10;
                    ind += _driver.InputChannels;
                }
                break;
            case AudioFile.FormatType.FORMAT_F32:
                for ( n=0; n<sampleCount; n++)
                {
                    // Float formats are copied without scaling.
                    pWork[ind] = (double)(((float*)pBuffer)[n]);
                    ind += _driver.InputChannels;
                }
                break;
            case AudioFile.FormatType.FORMAT_F64:
                for ( n=0; n<sampleCount; n++)
                {
                    pWork[ind] = (double)(((double*)pBuffer)[n]);
                    ind += _driver.InputChannels;
                }
                break;
            default:
                break;
            }
            GC.KeepAlive(this);
        }

        unsafe private short StartAvgRecording(int nSamples, Int16 nAvgCount, float TriggerLevel, int preTrigger)
        {
            short ret;

            // Sum buffer covering every input channel, cleared so that passes can be added into
            // it; its rate is _sampleRate from StartCapture.
            _avgSeq = new Sequence(FormatType.FORMAT_F64, (Int16)_driver.InputChannels, nSamples, _sampleRate);
            _avgSeq.Clear();
            _avgCount = nAvgCount;
            _avgData = (double *)(_avgSeq.GetDataPtr());
            int bufferSize = _driver.InputChannels * nSamples;
            _avgBufferSize = bufferSize;
            // Example: 2 channels, 48000 samples and 4 passes give an _avgBufferSize of 96000 and
            // an _avgSamplesTotal of 384000.
            _avgSamplesTotal = _avgCount * bufferSize;
            _avgSamplesDone = 0;

            // Multiplying before dividing keeps short pretriggers: 44100 Hz and 1 ms give 44
            // samples instead of 0.
            int preSamples = _driver.SampleRate * preTrigger/1000;

            // If the allocation yields null, no filter is used; if construction throws, the memory
            // is freed and the exception is passed on.
            TriggerFilter* triggerFilter = (TriggerFilter *)(Module1.@new((uint)40u));
            try
            {
                if (triggerFilter != null)
                    _triggerFilter = (Module1.TriggerFilterConstruct(triggerFilter, TriggerLevel, preSamples, _driver.InputChannels * _driver.BufferSize, _driver.InputChannels));
                else
                    _triggerFilter = (null);
            }
            catch
            {
                Module1.delete((void *)triggerFilter);
                throw;
            }

            // Resetting the done event before setting the start event keeps a stale done signal
            // from an earlier take from ending this one early.
            _avgDoneEvent.Reset();
            _avgStartEvent.Set();
            GC.KeepAlive(this);
            ret = 0;
            return ret;
        }

        unsafe private short FinishAvgRecording(ref Sequence Result)
        {
            int index;
            short ch;

            short ret = 0;

            // The timeout is twice the expected duration in ms, counting every channel: 384000
            // samples at 48000 Hz wait 16000 ms. On timeout 161 is returned, but the sequence is
            // still scaled and handed over.
            uint wait = (uint)(_avgSamplesTotal * 1000.0 / _sampleRate * 2);
             ret = _avgDoneEvent.WaitOne((int)wait) ? ret : (short)161;

            // The stored values are divided by the pass count, so 2.0 summed over 4 passes becomes
            // 0.5; with one pass nothing is changed.
            if (_avgCount > 1)
            {
                for (ch = 0; ch < _driver.InputChannels; ch++)
                {
                    for (index = 0; index < _avgSeq.FrameCount; index++)
                    {
                        double v = _avgSeq.GetValue(ch, index)/_avgCount;
                        _avgSeq.SetValue(ch, index, v);
                    }
                }
            }
            Result = _avgSeq;
            // Ownership of the sequence passes to the caller; the trigger filter is destroyed and
            // freed.
            _avgSeq = null;
            TriggerFilter* triggerFilter1 = _triggerFilter;
            if (triggerFilter1 != null)
            {
                var triggerFilter = triggerFilter1;
                Module1.TriggerFilterDestruct(triggerFilter);
                Module1.delete((void*)triggerFilter);
                _triggerFilter = (null);
            }
            return ret;
        }

        private unsafe short StopAvgRecording()
        {
            short ret = 0;
            // Waits only 500 ms for the done signal and returns 161 if it does not come; the
            // sequence is discarded and the filter freed either way.
            _avgStopEvent.Set();
            ret = _avgDoneEvent.WaitOne(500) ? ret : (short)161;
            {
                _avgSeq?.Dispose();
                _avgSeq = null;
                TriggerFilter* triggerFilter1 = _triggerFilter;
                if (triggerFilter1 != null)
                {
                    var triggerFilter = triggerFilter1;
                    Module1.TriggerFilterDestruct(triggerFilter);
                    Module1.delete((void *)triggerFilter);
                    _triggerFilter = (null);
                }
            }
            return ret;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The worker is stopped before the driver reference is dropped.
                DeleteThread();
                _driver = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
        public int GetDelay(IPlayer player, int N) { throw new NotImplementedException(); }
        private void ThreadProc() { throw new NotImplementedException(); }
    }
}
