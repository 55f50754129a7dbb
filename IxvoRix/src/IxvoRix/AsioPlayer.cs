/*
 * Plays a Sequence in a loop through an ASIO driver on a dedicated worker thread, scaling every
 * sample by a per-frame gain that can ramp along a fader curve. LoopPlayStart stores the sequence
 * and fader, clears the driver's render queue and starts ThreadProc, then blocks until the worker
 * sets _playEvent after its first rounds of buffers. The worker waits on two handles:
 * RenderBufferReady makes it refill the render queue with one block per channel, and _stopEvent,
 * set by DeleteThread, starts a ramp to silence, drains the queue and ends the thread. The
 * SoftwareVolume setter on the caller's side and NextVolumes on the worker share the volume and
 * ramp fields.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Diagnostics;

namespace IxvoRix
{
    public partial class AsioPlayer: IPlayer, IDisposable
    {
        /// <summary>
        /// Milliseconds DeleteThread waits for the worker to end before it drops its reference to
        /// the thread.
        /// </summary>
        private static int THREAD_TIMEOUT = 5000;
        private static float _rampTime = 0.2f;

        /// <summary>
        /// Driver resolved from the class id; it is null after Dispose, and public members then
        /// report no device.
        /// </summary>
        private AsioDriver _driver;
        /// <summary>
        /// Linear gain, where 1.0 is 0 dB; SoftwareVolume converts it to and from decibels.
        /// </summary>
        private float _softVolume;
        /// <summary>
        /// True while NextVolumes is still walking the fader curve; a ramp only takes effect when a
        /// fader is set.
        /// </summary>
        private bool _bRamp;
        /// <summary>
        /// Gain at the start and at the end of the current ramp; NextVolumes interpolates between
        /// them, using the fader values as weights.
        /// </summary>
        private float _startVolume;
        private float _targetVolume;
        /// <summary>
        /// Next fader frame to read; it is reset to 0 whenever a new ramp begins.
        /// </summary>
        private int _volumeIndex;
        private Thread _thread;
        private Sequence _sequence;
        private Sequence _fader;
        /// <summary>
        /// Read position in _sequence for the next block; it wraps at the sequence length so that
        /// playback loops.
        /// </summary>
        private int _srcFrameIndex;
        /// <summary>
        /// Set by DeleteThread; because it is auto-reset, the worker's WaitAny consumes it once.
        /// </summary>
        private AutoResetEvent _stopEvent;
        /// <summary>
        /// Set by the worker after its fifth render-ready round, so LoopPlayStart can tell that
        /// playback is running.
        /// </summary>
        private AutoResetEvent _playEvent;

        public AsioPlayer(String clsId)
        {
            _driver = AsioAudio.GetDriver(clsId);
            _softVolume = 1.0f;
            _bRamp = false;
            _stopEvent = new AutoResetEvent(false);
            _playEvent = new AutoResetEvent(false);
            _thread = null;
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
                // The class id can only be read; setting it throws.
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

        public virtual short MaxChannels
        {
            get
            {
                AsioDriver _driverInstance = _driver;
                int ret = 0;
                if (_driverInstance != null)
                    ret = (Int16)(_driverInstance.OutputChannels);
                GC.KeepAlive(this);
                return (short)ret;
            }
        }

        public virtual float SoftwareVolume
        {
            get
            {
                // Reports the linear gain in decibels: 0.5 gives about -6.02 dB, and a gain of 0
                // gives negative infinity.
                return (float)Math.Log10(_softVolume) * 20;
            }
            set
            {
                // The ramp starts from the previous gain. With a fader set, the change is faded
                // over the fader's length; without one, NextVolumes jumps straight to the target.
                _startVolume = _softVolume;
                _volumeIndex = 0;
                // Converts decibels to linear gain: -6 dB gives 10^-0.3, about 0.501.
                float volume = (float)Math.Pow(10.0, value/20.0);
                _softVolume = volume;
                _targetVolume = volume;
                _bRamp = true;
            }
        }

        /// <summary>
        /// True only if the driver accepts the rate, its single native sample format equals the
        /// requested one and it has at least the requested number of output channels; a mismatch is
        /// traced. Without a driver the result is false and nothing is traced.
        /// </summary>
        public virtual bool Test(short channels, int rate, AudioFile.FormatType format)
        {
            bool ret = false;
            AsioDriver _driverInstance = _driver;
            if ( _driverInstance != null )
            {
                ret = (_driver.CanSampleRate((int)rate) 
                    && _driver.SampleFormat == format
                    && _driver.OutputChannels >= channels);
                if (!ret)
                    Trace.TraceError( "AsioPlayer::Test - format not supported: channels={0}, rate={1}, format={2}",
                        channels, rate, format );
            }
            GC.KeepAlive(this);
            return ret;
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

        /// <summary>
        /// The arguments are not consulted: the result is the driver's native format, or FORMAT_X16
        /// when no driver is present.
        /// </summary>
        public virtual AudioFile.FormatType GetBestFormat(int sampleRate, short channels)
        {
            AsioDriver _driverInstance = _driver;
            AudioFile.FormatType ret;

            if (_driverInstance != null)
                ret = (AudioFile.FormatType)(_driver.SampleFormat);
            else
                ret = (AudioFile.FormatType)(AudioFile.FormatType.FORMAT_X16);
            GC.KeepAlive(this);
            return ret;
        }

        public virtual short LoopPlayStart(Sequence pSeq, Sequence fader)
        {
            short ret;

            // Returns 184 without touching any state when no driver is available.
            if (_driver == null)
                return 184;
            // A running worker is stopped first, so two threads never feed the same render queue.
            if (_thread != null)
                LoopPlayStop();
            if ( _driver.State != AsioDriver.DriverState.Running )
                _driver.Start();
            // Clearing leftover buffers and resetting _playEvent keeps a previous run's output or
            // signal from being taken as this run's start.
            _driver.ClearRenderQueue();
            _playEvent.Reset();
            // Both must be set before the thread starts, because ThreadProc reads them during its
            // setup.
            _fader = (fader);
            _sequence = (pSeq);
            _thread = new Thread(ThreadProc);
            _thread.Name = "AsioPlayer";
            _thread.Priority = ThreadPriority.Highest;
            _thread.Start();
            Trace.TraceInformation("AsioPlayer: Start\n");
            // Waits up to one second for the worker's _playEvent; if the event does not arrive,
            // the call returns 176.
            if (!_playEvent.WaitOne(1000))
            {
                GC.KeepAlive(this);
                return 176;
            }
            ret = 0;
            return ret;
        }

        public virtual short LoopPlayStop()
        {
            short ret = 0;

            // Always returns 0; the fade-out and the queue drain happen on the worker, and the
            // wait for them is bounded by THREAD_TIMEOUT.
            DeleteThread();
            return ret;
        }

        public virtual void MeasurePlaybackPosition( UInt64 deviceTime )
        {
        }

        public int GetPlaybackPosition()
        {
            return 0;
        }

        public override string ToString()
        {
            AsioDriver _driverInstance = _driver;
            String ret = null;
            if ( _driverInstance != null )
                ret = (String)(_driverInstance.Name);
            GC.KeepAlive(this);
            return ret;
        }

        public List<AsioChannel> GetChannels()
        {
            var _driverInstance = _driver;
            List<AsioChannel> ret = null;
            if (_driverInstance != null )
                ret = (_driverInstance.GetOutputChannels());
            GC.KeepAlive(this);
            return ret;
        }

        //*********************************************************
        // Private members
        //*********************************************************
        private void ThreadProc()
        {
            int status;
            int numChannels;
            short ch;
            unsafe
            {
                sbyte* pBuffer;
                int frameCount;
                int bufferSize;
                // WaitAny reports the lowest signaled index, so a stop request is seen before a
                // pending render-ready signal.
                WaitHandle[] waitHandles = { _stopEvent, _driver.RenderBufferReady };
                float* volumes = null;
                bool bDoRampdown = false;
                bool bExit = false;
                // Counts the render-ready rounds left before _playEvent is set; after five rounds
                // LoopPlayStart is released and the counter stays at 0.
                int bufferCount = 5;

                numChannels = _driver.OutputChannels;
                frameCount =  _driver.BufferSize;
                // Bytes per channel buffer: one block of frameCount frames at the driver's sample
                // size.
                bufferSize = _driver.SampleSize * frameCount;
                _srcFrameIndex = 0;
                // Holds one float gain per frame of a block, 4 bytes each.
                volumes = (float*)Module1.newArray(1u * (uint)frameCount * 4);
                // With a fader, playback fades in from silence to the current gain; without one,
                // _bRamp is false and NextVolumes starts at the full gain.
                _targetVolume = _softVolume;
                _startVolume = 0.0f;
                _volumeIndex = 0;
                _bRamp = ( _fader != null );
                try
                {
                    while (!bExit)
                    {
                        status = WaitHandle.WaitAny(waitHandles);
                        switch(status)
                        {
                        case 0: // stop signal
                            // On a stop request the gain ramps from its current value to 0.
                            // Without a fader _bRamp is false, so the next render-ready event
                            // exits at once instead of rendering a fade.
                            _startVolume = _softVolume;
                            _targetVolume = 0.0f;
                            _volumeIndex = 0;
                            _bRamp = ( _fader != null );
                            bDoRampdown = true;
                            break;

                        case 1: // render buffer ready
                            // Only after the fade-out has finished does the worker wait for the
                            // queued buffers to play, polling every 10 ms; it then disables
                            // rendering and leaves the loop.
                            if( bDoRampdown && !_bRamp )
                            {
                                // sequence has stopped, wait for all buffers to play
                                while( !_driver.RenderQueueEmpty )
                                {
                                    Thread.Sleep(10);
                                }
                                _driver.RenderEnabled = false;
                                bExit = true;
                            }
                            else
                            {
                                _driver.RenderEnabled = true;
                                // Keeps adding blocks while the queue has room for one buffer per
                                // channel; each pass renders the same frame range for every
                                // channel with one shared gain curve.
                                while( _driver.RenderQueueFree >= numChannels )
                                {
                                    NextVolumes(volumes, _targetVolume, frameCount);
                                    for (ch = 0; ch < numChannels; ch++)
                                    {
                                        // Each channel gets a newly allocated buffer, which is
                                        // handed to Render together with the source position; it
                                        // is not freed here.
                                        pBuffer = (sbyte*)Module1.newArray(1u * (uint)bufferSize);
                                        FillBuffer(pBuffer, _srcFrameIndex, ch, frameCount, volumes);
                                        _driver.Render(new AsioDriver.AsioBuffer(ch, (void*)pBuffer, _srcFrameIndex));
                                    }
                                    // Example: with 1000 frames in the sequence and 256-frame
                                    // blocks, the positions run 0, 256, 512, 768, then 24.
                                    _srcFrameIndex = (_srcFrameIndex + frameCount) % _sequence.FrameCount;
                                }
                                if (bufferCount > 0)
                                {
                                    bufferCount = bufferCount-1;
                                    if (bufferCount == 0)
                                        _playEvent.Set();
                                }
                            }
                            break;
                        }
                    }
                }
                catch( System.Runtime.InteropServices.SEHException e)
                {
                    // Exceptions, including native SEH faults, are traced and end the thread.
                    Trace.TraceError("ASIOPlayer thread SEH exception:" + e.Message + "\n" + e.StackTrace);
                }
                catch (Exception e)
                {
                    Trace.TraceError("ASIOPlayer thread exception:" + e.Message + "\n" + e.StackTrace);
                }
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Fills in one gain per frame. While ramping, each value is start + (target - start) * the
        /// fader value at _volumeIndex, read from fader channel 0; for example, start 0, target 1
        /// and a fader value of 0.25 give 0.25. When _volumeIndex reaches the fader's length, the
        /// ramp ends mid-block and the rest of the block holds the target.
        /// </summary>
        private unsafe void NextVolumes(float* volumes, float target, int frameCount)
        {
            int i;

            if ( ( _fader != null ) && _bRamp )
            {
                for (i = 0; i < frameCount; i++)
                {
                    if (_bRamp)
                    {
                        volumes[i] = (float)(((double)target - _startVolume) * (float)_fader.GetValue( 0, _volumeIndex ) + _startVolume);
                        if ((_volumeIndex += 1) >= _fader.FrameCount)
                            _bRamp = false;
                    }
                    else
                    {
                        volumes[i] = target;
                    }
                }
            }
            else
            {
                for ( i=0; i<frameCount; i++ )
                {
                    volumes[i] = target;
                }
            }
        }

        /// <summary>
        /// Signals the worker and waits at most THREAD_TIMEOUT ms; the reference is cleared even if
        /// the thread has not ended by then.
        /// </summary>
        private void DeleteThread()
        {
            if (_thread != null)
            {
                _stopEvent.Set();
                _thread.Join(THREAD_TIMEOUT);
                _thread = null;
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The thread is stopped before the driver field is cleared, since the worker uses
                // the driver until it exits; public members report no device from then on.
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
        private unsafe void FillBuffer(sbyte* pBuffer, int srcFrameIndex, short ch, int frameCount, float* volumes) { throw new NotImplementedException(); }
    }
}
