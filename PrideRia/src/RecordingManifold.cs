/*
 * Fans live meter data out to subscribers. Each subscription names a channel and a buffer type: 0
 * for levels, 1 for VU. The recorder fills one queue per channel and type and signals that
 * channel's event. One background thread per buffer type then moves the signalled queue's buffers
 * into every matching subscriber's queue and releases its semaphore. Subscribe and SubscribeVu
 * start the recorder for a channel when it is first needed. Cancel stops it when the last
 * subscriber for that channel and type leaves, and ends the thread when none of that type remain.
 * Added meters grow the per-channel arrays under _lock.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using PrideRia.App.Measurement;
using PrideRia.Domain.Audio;
using PrideRia.Services;
using PrideRia.Domain.Audio.BkSlm;
using BkSlm = PrideRia.Domain.Audio.BkSlm.SoundLevelMeter;

sealed class RecordingManifold : Manifold, IDisposable
{
	/// <summary>
	/// Indexed [channel, buffer type]; the recorder enqueues into these and the processing threads
	/// dequeue from them.
	/// </summary>
	private ConcurrentQueue<float[]>[,]	_queues;
	/// <summary>
	/// True while the recorder feeds the matching queue; StartRecording and StopRecording check it
	/// so a channel and type is started or stopped only once.
	/// </summary>
	private bool[,]						_isRecording;
	/// <summary>
	/// Per-channel events handed to the recorder together with the level queue; ProcessLevels waits
	/// on them, as ProcessVuLevels does on _haveVuData.
	/// </summary>
	private AutoResetEvent[]			_haveData;
	private AutoResetEvent[]			_haveVuData;

	/// <summary>
	/// Both arrays are indexed by buffer type, so there is at most one processing thread per type;
	/// a null thread slot means it has to be created again.
	/// </summary>
	private CancellationTokenSource[]	_cancelTokens= new CancellationTokenSource[2];
	private Thread[]					_tasks		= new Thread[2];
	/// <summary>
	/// Guards the resizing in QueueSizeChanged against the processing threads, which copy and index
	/// the same arrays under this lock.
	/// </summary>
	private readonly object				_lock		= new object();
	/// <summary>
	/// Set once resources are released, so later Dispose calls do nothing.
	/// </summary>
	private bool						_isKilled;

	public RecordingManifold(Recorder recorder) : base(recorder)
	{
		((BkRecorder)recorder).RecorderUpdateEvent += QueueSizeChanged;

		// Sized from the recorder's channel count at construction; QueueSizeChanged grows them
		// later when meters are added.
		_queues		= new ConcurrentQueue<float[]>[_recorder.MaxChannels, 2];
		_haveData	= new AutoResetEvent[_recorder.MaxChannels];
		_haveVuData	= new AutoResetEvent[_recorder.MaxChannels];
		_isRecording= new bool[_recorder.MaxChannels, 2];

		// The queues have to be initialized
		for (short chnl = 0; chnl < _recorder.MaxChannels; ++chnl)
		{
			foreach (int bufType in new[] { 0, 1 })
				_queues[chnl, bufType] = new ConcurrentQueue<float[]>();
			_haveData[chnl] = new AutoResetEvent(false);
			_haveVuData[chnl] = new AutoResetEvent(false);
		}
	}

	private void QueueSizeChanged(object sender, CollectionEventArgs e)
	{
		Trace.TraceInformation("[PGM] QueueSizeChanged. A change in the class 'BkSlm' dictionary has happened. It's SerialNumber: " + ((BkSlm)sender).Name);
		// The old length is read before resizing so that only slots from oldSize upward receive
		// new queues and events.
		int oldSize		= _haveData.Length;
		int maxChannels	= _recorder.MaxChannels;
		lock (_lock)
		{
			if (e.Added)
			{
				Array.Resize(ref _haveData, maxChannels);
				Array.Resize(ref _haveVuData, maxChannels);
				_isRecording = (bool[,])System.ArrayExtensions.ArrayExtensions.ResizeArray(_isRecording, new[] { maxChannels, 2 });
				_queues = (ConcurrentQueue<float[]>[,])System.ArrayExtensions.ArrayExtensions.ResizeArray(_queues, new[] { maxChannels, 2 });
				// The new queues have to be initialized
				for (int s = oldSize; s < maxChannels; s++)
				{
					foreach (int bufType in new[] { 0, 1 })
						_queues[s, bufType] = new ConcurrentQueue<float[]>();
					_haveData[s] = new AutoResetEvent(false);
					_haveVuData[s] = new AutoResetEvent(false);
				}
			}
		}

		if (e.Added)
		{
			var ss = (BkSlm)sender;
			if(ss.Connected)
			{
				// Every subscriber already waiting on this channel is restarted so recording binds
				// to the newly connected meter, for levels and VU alike.
				var subs = _qlist.FindAll(s => (s.GetChannel() == ss.Channel));
				foreach (Subscription sub in subs)
					StopRecording(sub);
				foreach (Subscription sub in subs)
					StartRecording(sub);
			}

			// Raised for every added meter, connected or not, carrying its connection state.
			OnConnectionEvent(sender, new ConnectionEventArgs(ss.Connected));
		}
	}

	public override VUMeter CreateVUMeter(short chnl, VUOptions opts)
	{
		return new BkVUMeter(this, chnl, opts);
	}

	public override Guid Subscribe(
		short						channel,
		ConcurrentQueue<float[]>	queue,
		SemaphoreSlim				semaphore)
	{
		try
		{
			Trace.TraceInformation(string.Format("[PGM] -> Subscribe for levels from channel {0}", channel));

			var subscription = new Subscription(
				0,
				Guid.NewGuid(),
				channel,
				queue,
				semaphore);

			lock (_qlist)
			{
				_qlist.Add(subscription);
			}

			// A channel beyond the current arrays still gets a registered subscription and a GUID,
			// but no recording is started for it.
			if (_isRecording.GetLength(0) > channel && !_isRecording[channel, 0])
				StartRecording(subscription);

			return subscription.GetGuid();
		}
		catch (Exception e)
		{
			ExceptionHandler.HandleException(e);
		}

		// Guid.Empty tells the caller the subscription failed after the exception went to the
		// handler.
		return Guid.Empty;
	}

	public Guid SubscribeVu(
		short						channel,
		ConcurrentQueue<float[]>	queue,
		SemaphoreSlim				semaphore)
	{
		try
		{
			Trace.TraceInformation(string.Format("[PGM] -> Subscribe for VU levels from channel {0}", channel));

			// Unlike Subscribe, an out-of-range channel is refused before anything is registered.
			if (channel >= _recorder.MaxChannels) return Guid.Empty;

			var subscription = new Subscription(
				1,
				Guid.NewGuid(),
				channel,
				queue,
				semaphore);

			lock(_qlist) _qlist.Add(subscription);

			if (!_isRecording[channel, 1])
				StartRecording(subscription);

			return subscription.GetGuid();
		}
		catch (Exception e)
		{
			ExceptionHandler.HandleException(e);
		}

		return Guid.Empty;
	}


	public override void Cancel(Guid id)
	{
		// An unknown id does nothing.
		int i = _qlist.FindIndex(s => s.GetGuid() == id);
		if (i != -1)
		{
			var sub = _qlist[i];
			Trace.TraceInformation(
				string.Format("[PGM] Cancelling subscription for levels from channel {0}",
				sub.GetChannel()));

			// The count is taken before removal, so 1 means this is the last subscription for its
			// channel and type and the recorder feed can stop.
			if (_qlist.FindAll(
				s => s.GetChannel() == sub.GetChannel() && s.GetIndex() == sub.GetIndex())
				.Count == 1)
			{
				StopRecording(sub);
			}

			lock (_qlist)
			{
				_qlist.Remove(sub);

				// all users of this buffer type gone - kill its thread
				if (!_qlist.Exists(s => s.GetIndex() == sub.GetIndex()))
				{
					if (_tasks[sub.GetIndex()] != null)
					{
						_cancelTokens[sub.GetIndex()].Cancel();
						// Clearing the slot lets the next StartRecording of this type create a
						// fresh thread with a new token.
						_tasks[sub.GetIndex()] = null;
					}
				}
			}

			while (sub.GetQueue().TryDequeue(out _)) ;
		}
	}

	private void StartRecording(Subscription subscription)
	{
		// The thread for a buffer type serves all channels and is created only when none is
		// running; it receives the token of its own CancellationTokenSource.
		if (_tasks[subscription.GetIndex()] == null)
		{
			_tasks[subscription.GetIndex()] = subscription.GetIndex()==0
				            ? new Thread(new ParameterizedThreadStart(ProcessLevels))
				            : new Thread(new ParameterizedThreadStart(ProcessVuLevels));
			_tasks[subscription.GetIndex()].Priority = ThreadPriority.AboveNormal;
			_tasks[subscription.GetIndex()].Name = "Online Plot Thread";
			_cancelTokens[subscription.GetIndex()] = new CancellationTokenSource();
			_tasks[subscription.GetIndex()].Start(_cancelTokens[subscription.GetIndex()].Token);
		}

		// The recorder is started once per channel and type, and later subscribers share the
		// running feed; levels signal _haveData, VU data _haveVuData.
		if (!_isRecording[subscription.GetChannel(), subscription.GetIndex()])
		{
			Trace.TraceInformation(
				string.Format(
					"[PGM] Need to start recording for channel {0}",
					subscription.GetChannel()));
			var bkRecorder = _recorder as BkRecorder;
			
			if (subscription.GetIndex() == 0)
			{
				bkRecorder.StartQueueRecording(
					_queues[subscription.GetChannel(), subscription.GetIndex()],
					_haveData[subscription.GetChannel()],
					subscription.GetChannel());
			}
			else
			{
				bkRecorder.StartVURecording(
					_queues[subscription.GetChannel(), subscription.GetIndex()],
					_haveVuData[subscription.GetChannel()],
					subscription.GetChannel());
			}

			_isRecording[subscription.GetChannel(), subscription.GetIndex()] = true;
		}
	}

	private void StopRecording(Subscription subscription)
	{
		// Channels at or beyond MaxChannels have no _isRecording slot and are skipped.
		if (subscription.GetChannel() < _recorder.MaxChannels)
		{
			if (_isRecording[subscription.GetChannel(), subscription.GetIndex()])
			{
				Trace.TraceInformation(
					string.Format("[PGM] Need to stop recording for channel {0}",
						subscription.GetChannel()));
				var bkRecorder = _recorder as BkRecorder;
				if (subscription.GetIndex() == 0)
				{
					bkRecorder.StopQueueRecording(subscription.GetChannel());
				}
				else
				{
					bkRecorder.StopVURecording(subscription.GetChannel());
				}

				_isRecording[subscription.GetChannel(), subscription.GetIndex()] = false;
			}
		}
	}

	/// <summary>
	/// Waits on each channel's data event plus the cancel handle; a hit on a channel moves every
	/// queued buffer to every level subscriber of that channel.
	/// </summary>
	private void ProcessLevels(object token)
	{
		var cancelToken = (CancellationToken)token;
		// One slot per channel event plus the cancel handle at the end, so WaitAny returning the
		// last index means cancellation.
		WaitHandle[] waitHandles = new WaitHandle[_haveData.Length + 1];

		lock (_lock)
		{
			Array.Copy(_haveData, waitHandles, _haveData.Length);
			waitHandles[_haveData.Length] = cancelToken.WaitHandle;
		}

		while (!cancelToken.IsCancellationRequested)
		{
			// The one-second timeout lets the loop recheck cancellation and the channel count even
			// when no data arrives.
			int trigger = WaitHandle.WaitAny(waitHandles, 1000);
			// A timeout returns WaitTimeout, which the inner loop's first test filters out, so
			// only the array refresh runs.
			if (trigger != waitHandles.Length - 1)
			{
				lock (_lock)
				{
					while (trigger != WaitHandle.WaitTimeout && _queues[trigger, 0] != null && !_queues[trigger, 0].IsEmpty)
					{
						float[] values;
						// Every queued buffer is taken per signal, and the same array instance goes to
						// every matching subscriber.
						_queues[trigger, 0].TryDequeue(out values);

						// Place data in the queues of the subscribed clients...
						lock (_qlist)
						{
							foreach (Subscription sub in _qlist)
							{
								if (trigger == sub.GetChannel() && sub.GetIndex() == 0)
								{
									sub.GetQueue().Enqueue(values);
									// One Release per enqueued buffer lets the subscriber wait
									// once for each buffer it receives.
									sub.semaphore.Release();
								}
							}
						}
					}

					// Update array size if channels have been added
					if (waitHandles.Length != _haveData.Length)
					{
						// Rebuilding copies in any events added by QueueSizeChanged and puts the
						// cancel handle back in the last slot.
						Array.Resize(ref waitHandles, _haveData.Length + 1);
						Array.Copy(_haveData, waitHandles, _haveData.Length);
						waitHandles[_haveData.Length] = cancelToken.WaitHandle;
					}
				}
			}
		}
	}

	/// <summary>
	/// Same loop as ProcessLevels, driven by the VU events, the type 1 queues and the VU
	/// subscribers.
	/// </summary>
	private void ProcessVuLevels(object token)
	{
		var cancelToken = (CancellationToken)token;
		WaitHandle[] waitHandles = new WaitHandle[_haveVuData.Length + 1];

		lock (_lock)
		{
			Array.Copy(_haveVuData, waitHandles, _haveVuData.Length);
			waitHandles[_haveVuData.Length] = cancelToken.WaitHandle;
		}

		while (!cancelToken.IsCancellationRequested)
		{
			int trigger = WaitHandle.WaitAny(waitHandles, 1000);
			if (trigger != waitHandles.Length - 1)
			{
				lock (_lock)
				{
					while (trigger != WaitHandle.WaitTimeout && _queues[trigger, 1] != null && !_queues[trigger, 1].IsEmpty)
					{
						float[] values;
						_queues[trigger, 1].TryDequeue(out values);

						// Place data in the queues of the subscribed clients...
						lock (_qlist)
						{
							foreach (Subscription sub in _qlist)
							{
								if (trigger == sub.GetChannel() && 1 == sub.GetIndex())
								{
									sub.GetQueue().Enqueue(values);
									sub.semaphore.Release();
								}
							}
						}
					}

					// The array size is updated...
					if (waitHandles.Length != _haveVuData.Length)
					{
						Array.Resize(ref waitHandles, _haveVuData.Length + 1);
						Array.Copy(_haveVuData, waitHandles, _haveVuData.Length);
						waitHandles[_haveVuData.Length] = cancelToken.WaitHandle;
					}
				}
			}
		}
	}

	#region IDisposable implementation

	protected void ReleaseResources(bool disposing)
	{
		if (!_isKilled)
		{
			if (disposing)
			{
				// Cancel removes the first subscription each pass, so the loop ends once the list
				// is empty; along the way it stops the recorder feeds and cancels the threads.
				while (_qlist.Count > 0)
				{
					Subscription sub = _qlist[0];
					Cancel(sub.GetGuid());
				}
			}

			_isKilled = true;
		}
	}

	public override void Dispose()
	{
		ReleaseResources(true);
	}
	#endregion
}
