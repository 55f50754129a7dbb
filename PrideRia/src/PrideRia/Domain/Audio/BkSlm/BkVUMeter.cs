/*
 * Turns level buffers from a recording manifold subscription into meter readings on a dedicated
 * thread. Start subscribes a queue and semaphore for the channel, starts ProcessLoop and reads the
 * channel's sensitivity from the recorder. The manifold signals the semaphore, and the loop takes
 * only the newest buffer, shifts its first value down by _offset into RmsValue and updates the
 * overload and peak-hold state. Stop has to cancel the subscription before cancelling and joining
 * the thread, and then empties the queue.
 */
namespace PrideRia.Domain.Audio.BkSlm
{
	using System;
	using System.Collections.Concurrent;
	using System.Diagnostics;
	using System.Threading;
	using PrideRia.App.Measurement;
	using PrideRia.Services;

	public class BkVUMeter : VUMeter
	{
		/// <summary>
		/// RmsValue is the first buffer value minus this, and CalibratedValue adds it back: a
		/// buffer value of 94 gives an RmsValue of -50 and a CalibratedValue of 94.
		/// </summary>
		private float _offset = 144;

		public BkVUMeter(Manifold manifold, short channel, VUOptions vuOptions) : base(manifold, channel, vuOptions)
		{
			SetHasSensitivity(true);
		}

		internal override void UpdateCalibration(LevelCalibration lc)
		{
			SetHasSensitivity(true);
		}

		internal override void Start()
		{
			try
			{
				if (Active)
				{
					Stop();
				}

				_sema = new SemaphoreSlim(0);
				_queue = new ConcurrentQueue<float[]>();
				_guid = ((RecordingManifold)_manifold).SubscribeVu(Channel, _queue, _sema);

				// An empty guid means the subscription failed, so the meter stays inactive and no
				// thread is started.
				if (_guid != Guid.Empty)
				{
					// Start VUMeter Thread
					_procThread = new Thread(ProcessLoop)
					{
						// Note that thread priority can affect performance significantly
						Priority = ThreadPriority.AboveNormal, Name = "VUMeterPN" + Channel.ToString(Cultures.InvariantCulture)
					};
					_cts = new CancellationTokenSource();
					_procThread.Start(_cts.Token);

					Active = true;
					// The global recorder is cast to BkRecorder to fetch this channel's
					// sensitivity.
					Sensitivity = ((BkRecorder)SoundSystem.gSys.Recorder).Sensitivity(Channel);
					Trace.TraceInformation(string.Format("Channel {0} Sensitivity - {1}", Channel, Sensitivity));
				}
				else
				{
					_sema = null;
					_queue = null;
				}
			}
			catch (Exception e)
			{
				ExceptionHandler.HandleException(e);
			}
		}

		internal override void Stop()
		{
			if (!Active)
			{
				return;
			}

			// The subscription is cancelled first so that no new buffers arrive while the thread
			// winds down.
			_manifold.Cancel(_guid);

			_cts.Cancel();

			// Wait for the processing thread to end.
			_procThread.Join();

			// Since VU-Meter isn't running anymore we need to clean the queue
			while (_queue.TryDequeue(out float[] _))
			{
			}

			_queue = null;

			Active = false;
		}

		public override float CalibratedValue => RmsValue + _offset;

		internal override void ProcessLoop(object ct)
		{
			float localPeakValue;

			var cancelToken = (CancellationToken)ct;
			// localPeakValue is never raised, so currentPeakValue below is RmsValue floored at
			// -_offset.
			localPeakValue = -_offset;

			while (!cancelToken.IsCancellationRequested)
			{
				// A timed-out wait returns false and simply loops back to the cancellation check.
				try
				{
					// Wait for UI VUMeter
					if (_sema.Wait(_eventTimeout, cancelToken))
					{
						// Remove extra items from the queue
						while (_queue.Count > 1)
						{
							// Older buffers are discarded so the meter shows the latest level, and
							// each discarded buffer is counted in DroppedBuffers.
							_queue.TryDequeue(out var rms);
							DroppedBuffers += 1;
						}

						if (_queue.TryDequeue(out var rmsValues))
						{
							RmsValue = rmsValues[0] - _offset;

							var currentPeakValue = Math.Max(localPeakValue, RmsValue);

							// The limit is compared in decibel form, so an _olLimit of 1.0 would
							// give 0. Overload is only ever set here and never cleared.
							if (currentPeakValue >= 20 * Math.Log10(_olLimit))
							{
								Overload = true;
							}

							// A higher level, or a counter that has reached zero, takes the new
							// peak and reloads the counter. With a _peakHoldCnt of 3, a peak
							// survives three lower buffers and is replaced on the fourth.
							if (currentPeakValue >= PeakValue || _peakCnt == 0)
							{
								PeakValue = (float)currentPeakValue;
								_peakCnt = _peakHoldCnt;
							}
							else
							{
								_peakCnt--;
							}
						}
					}
				}
				catch (OperationCanceledException)
				{
					// Cancellation during Wait lands here, and because the token is now set the
					// loop exits.
					Trace.TraceInformation("Cancel - " + _procThread.Name);
				}
			}
		}
	}
}
