/*
 * Wraps one native capture object behind the IRecorder interface. Each property and method passes
 * the held pointer to a Module1 function and then calls GC.KeepAlive, so the wrapper cannot be
 * collected while that call is still using its pointer. StartRecording wraps the two callback
 * delegates in GCHandles and hands their addresses to the native recording, GetRecording fills the
 * caller's Sequence, and StopRecording ends the recording and frees the handles. The callbacks
 * only raise RecordingCompleteEvent and GetPositionEvent. Dispose frees any remaining handles,
 * then destructs and deletes the native object and leaves the pointer null.
 */
namespace IxvoRix
{
    using global::System;
    using global::System.Collections.Concurrent;
    using global::System.Runtime.CompilerServices;
    using global::System.Runtime.InteropServices;
    using global::System.Runtime.InteropServices.ComTypes;
    using global::System.Runtime.Versioning;
    using global::System.Threading;

    public partial class CoreRecorder : IRecorder, IDisposable
    {
        /// <summary>
        /// Owned native capture object, set by a constructor and cleared by Cleanup; after that the
        /// forwarding members pass null to Module1.
        /// </summary>
        private unsafe CoreCapture* _input;
        /// <summary>
        /// Created once per instance, so every GCHandle that StartRecording allocates wraps the
        /// same delegate, which forwards to RecCompleteCallBack.
        /// </summary>
        private CompleteHandler _completeHandler;
        private PositionHandler _positionHandler;
        /// <summary>
        /// Allocated lazily by StartRecording and freed by StopRecording or Cleanup; the
        /// IsAllocated checks let either path run without freeing a handle twice.
        /// </summary>
        private GCHandle _gchComplete;
        private GCHandle _gchPosition;

        public virtual event CompleteHandler RecordingCompleteEvent
        {
            // Synchronized locks on the instance, so concurrent add and remove calls cannot lose a
            // subscriber while the delegate list is rebuilt.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this._recordingCompleteEvent = (CompleteHandler)Delegate.Combine(this._recordingCompleteEvent, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this._recordingCompleteEvent = (CompleteHandler)Delegate.Remove(this._recordingCompleteEvent, value);
                GC.KeepAlive(this);
            }
        }

        [SpecialName]
        protected virtual void raise_RecordingCompleteEvent([MarshalAs(UnmanagedType.U1)] bool value0)
        {
            // Reads the field once, so a handler removed on another thread between the null check
            // and the call cannot cause a null invocation.
            var handler = _recordingCompleteEvent;
            if (handler != null)
            {
                handler(value0);
            }
        }

        private CompleteHandler _recordingCompleteEvent;
        /// <summary>
        /// Uses the same synchronized add and remove pattern as RecordingCompleteEvent, here for
        /// the device-time notifications.
        /// </summary>
        public virtual event PositionHandler GetPositionEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this._getPositionEvent = (PositionHandler)Delegate.Combine(this._getPositionEvent, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this._getPositionEvent = (PositionHandler)Delegate.Remove(this._getPositionEvent, value);
                GC.KeepAlive(this);
            }
        }

        [SpecialName]
        protected virtual void raise_GetPositionEvent(ulong value0)
        {
            var handler = _getPositionEvent;
            if (handler != null)
            {
                handler(value0);
            }
        }

        private PositionHandler _getPositionEvent;
        /// <summary>
        /// Takes ownership of the pointer: Cleanup later passes it to CoreCaptureDestruct and delete, so the caller
        /// must not release it too.
        /// </summary>
        public unsafe CoreRecorder(CoreCapture* ci)
        {
            this._input = ci;
            this._completeHandler = new CompleteHandler(RecCompleteCallBack);
            this._positionHandler = new PositionHandler(GetPositionCallBack);
        }

        public unsafe CoreRecorder(string Id)
        {
            // The pointer from GetCapture is owned the same way as one passed in: Cleanup
            // destructs and deletes it.
            this._input = CoreAudio.GetCapture(Id);
            this._completeHandler = new CompleteHandler(RecCompleteCallBack);
            this._positionHandler = new PositionHandler(GetPositionCallBack);
        }

        private unsafe void Cleanup()
        {
            // Frees the handles first and then the native object; because the pointer is nulled at
            // the end, a second Cleanup does nothing.
            if (this._gchComplete.IsAllocated)
            {
                _gchComplete.Free();
            }
            if (this._gchPosition.IsAllocated)
            {
                _gchPosition.Free();
            }
            var value = this._input;
            if (value != null)
            {
                Module1.CoreCaptureDestruct((CoreCapture*)value);
                Module1.delete((void*)value, 168u);
            }
            this._input = null;
        }

        public virtual void Close()
        {
            if (!(this is null)) Dispose();
            GC.KeepAlive(this);
        }

        public virtual unsafe global::System.String Id
        {
            get
            {
                var result = Module1.CoreRecorder_Id_get(this._input);
                GC.KeepAlive(this);
                return result;
            }
            set
            {
                // Every assignment to Id throws, with the assigned text as the exception message.
                throw new InvalidOperationException(value);
            }
        }

        public virtual unsafe global::System.String Adapter
        {
            get
            {
                var result = Module1.CoreRecorder_Adapter_get(this._input);
                GC.KeepAlive(this);
                return result;
            }
        }

        public virtual unsafe global::System.Int16 MaxChannels
        {
            get
            {
                var result = Module1.CoreRecorder_MaxChannels_get(this._input);
                GC.KeepAlive(this);
                return result;
            }
        }

        public virtual unsafe global::System.Boolean Capturing
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                var result = Module1.CoreRecorder_Capturing_get(this._input);
                GC.KeepAlive(this);
                return result;
            }
        }

        public virtual unsafe global::System.Boolean Triggered
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                var result = Module1.CoreRecorder_Triggered_get(this._input);
                GC.KeepAlive(this);
                return result;
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe global::System.Boolean Test(global::System.Int16 channels, global::System.Int32 rate, AudioFile.FormatType format)
        {
            var result = Module1.CoreRecorder_Test(this._input, channels, rate, format);
            GC.KeepAlive(this);
            return result;
        }

        public virtual unsafe AudioFile.FormatType GetDefaultFormat(AudioFile.FormatType defaultFormat)
        {
            var result = Module1.CoreRecorder_GetDefaultFormat(this._input, defaultFormat);
            GC.KeepAlive(this);
            return result;
        }

        public virtual unsafe void StartQueueRecording(ConcurrentQueue<Sequence> queue, AutoResetEvent qevent)
        {
            Module1.CoreRecorder_StartQueueRecording(this._input, queue, qevent);
            GC.KeepAlive(this);
        }

        public virtual unsafe void StopQueueRecording()
        {
            Module1.CoreRecorder_StopQueueRecording(this._input);
            GC.KeepAlive(this);
        }

        public virtual unsafe global::System.Int16 GetSingleRecording(ref Sequence Recording, global::System.UInt32 nSamples)
        {
            // Records nSamples frames in one pass with trigger level -1, which is not above 0 and
            // so does not hold the recording back, and with no pretrigger. The result is fetched
            // only if the start returned 0, and the callback handles stay allocated until
            // StopRecording or Dispose.
            var result = this.StartRecording((global::System.Int32)nSamples, 1, -1f, 0);
            if (result == 0) result = Module1.CoreRecorder_GetRecording(this._input, ref Recording);
            GC.KeepAlive(this);
            return result;
        }

        public virtual unsafe void StopRecording()
        {
            Module1.CoreRecorder_StopRecording(this._input);
            // The handles are freed only after the native stop call returns; a later
            // StartRecording allocates new ones.
            if (this._gchComplete.IsAllocated) _gchComplete.Free();
            if (this._gchPosition.IsAllocated) _gchPosition.Free();
            GC.KeepAlive(this);
        }

        public void GetPositionCallBack(UInt64 deviceTime)
        {
            raise_GetPositionEvent(deviceTime);
        }

        public void RecCompleteCallBack([MarshalAs(UnmanagedType.U1)] Boolean flag)
        {
            raise_RecordingCompleteEvent(flag);
        }

        public virtual unsafe global::System.Int16 GetRecording(ref Sequence Recording)
        {
            var result = Module1.CoreRecorder_GetRecording(this._input, ref Recording);
            GC.KeepAlive(this);
            return result;
        }

        public virtual unsafe global::System.Int16 StartCapture(AudioFile.FormatType format, global::System.Int32 sampleRate)
        {
            // Captures on as many channels as MaxChannels reports, itself a native call; the
            // AudioFile format is cast to the native FormatType enum.
            var result = Module1.CoreRecorder_StartCapture(this._input, (FormatType)format, sampleRate, this.MaxChannels);
            GC.KeepAlive(this);
            return result;
        }

        public virtual unsafe global::System.Int16 StopCapture()
        {
            var result = Module1.CoreRecorder_StopCapture(this._input);
            GC.KeepAlive(this);
            return result;
        }

        public virtual string ChannelName(int channel)
        {
            // Returns null for every channel.
            return null;
        }

        public override unsafe global::System.String ToString()
        {
            var result = Module1.CoreRecorder_ToString(this._input);
            GC.KeepAlive(this);
            return result;
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] global::System.Boolean disposing)
        {
            // Native resources are released only on the disposing path; a call with false releases
            // nothing.
            if (disposing)
            {
                this.Cleanup();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Where the player's loop (of N frames) stood when the recording started, negated: the
        /// recording holds the loop from that frame on.
        /// </summary>
        public int GetDelay(IPlayer player, int N)
        {
            // Players that are not CorePlayer give 0. Example with N = 1000 and playback position
            // 2500: 2500 % 1000 = 500, so the delay is -500. N must not be 0, or the modulo throws
            // DivideByZeroException.
            return player is CorePlayer corePlayer ? -(corePlayer.GetPlaybackPosition() % N) : 0;
        }

        /// <summary>
        /// Starts a recording of Samples frames averaged over AvgCnt passes; a TriggerLevel above 0
        /// holds it back until the input reaches it, keeping PreTrigger ms before. The completion
        /// and position callbacks stay pinned until the recording stops.
        /// </summary>
        public virtual unsafe short StartRecording(int Samples, short AvgCnt, float TriggerLevel, int PreTrigger)
        {
            // While a handle is still allocated, repeated starts reuse it; only the IntPtr form of
            // each handle reaches the native call.
            if (!this._gchComplete.IsAllocated) this._gchComplete = GCHandle.Alloc(this._completeHandler);
            if (!this._gchPosition.IsAllocated) this._gchPosition = GCHandle.Alloc(this._positionHandler);
            var result = Module1.CoreRecorder_StartRecording(this._input, Samples, AvgCnt, TriggerLevel, PreTrigger, GCHandle.ToIntPtr(this._gchComplete), GCHandle.ToIntPtr(this._gchPosition));
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>A recorder for every capture endpoint.</summary>
        public static global::System.Collections.Generic.List<CoreRecorder> GetRecorders()
        {
            var recorders = new global::System.Collections.Generic.List<CoreRecorder>();
            foreach (var endpoint in CoreLoopback.Endpoints)
            {
                // Only endpoints flagged for capture get a recorder, and each recorder owns a new
                // native capture object that its Dispose releases.
                if (endpoint.Capture)
                    recorders.Add(new CoreRecorder(endpoint.Id));
            }
            return recorders;
        }
    }
}
