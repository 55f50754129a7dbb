/*
 * Meters one manifold channel. Start subscribes a queue and semaphore to the manifold and runs a
 * background thread. Once per interval, that thread turns samples into an RMS level and a held
 * peak, both in dB minus a calibration offset. Stop cancels the subscription, joins the thread and
 * empties the queue. Interval, overload limit, peak hold and wait timeout come from settings and
 * VU options. Because the interval and filter use the global sound system's rate, gSys must be
 * usable when a meter is created.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using PrideRia.App.Measurement;
using PrideRia.App.Settings;
using PrideRia.Domain.Filter;
using PrideRia.Services;

namespace PrideRia.Domain.Audio
{
	public class VUMeter : IDisposable
	{
		#region Member Functions

		protected object _lock = new object();

		protected readonly PrideRia.App.Measurement.VUOptions _vuOptions;
		/// <summary>
		/// A-weighting filter at the global rate, applied before squaring only when _vuOptions.Peak
		/// is set.
		/// </summary>
		protected readonly PrideRia.Domain.Filter.AWeightedFilter _filter;
		protected Manifold _manifold;

		#endregion

		#region Constructors

		public VUMeter(Manifold manifold, short channel, PrideRia.App.Measurement.VUOptions vuOptions)
		{
			_manifold = manifold;
			Channel = channel;
			_vuOptions = vuOptions;

			_filter = new PrideRia.Domain.Filter.AWeightedFilter((int)SoundSystem.gSys.SampleRate);

			Active = false;
			SetCalibrationOffset(0.0f);
			Sensitivity = 0.0f;

			DroppedBuffers = 0;
			RmsValue = float.NegativeInfinity;
			PeakValue = float.NegativeInfinity;
			Overload = false;

			SetHasSensitivity(false);

			ApplyMeasurementOptions();
		}
		#endregion Constructors

		#region Methods
		internal void ApplyMeasurementOptions()
		{
			int mInterval = PrideRia.App.Settings.Settings.Instance().ReadSetting("VUInterval", 100);
			// _interval is in samples; with VUInterval 100 and a rate whose integer value is
			// 48000, it is 100 * 48000 / 1000 = 4800.
			_interval = (int)(mInterval * (int)SoundSystem.gSys.SampleRate / 1000.0);

			// Overload limit is the linear amplitude for Scale dB; for example Scale 0 gives 1.0
			// and Scale -6 about 0.5.
			_olLimit = (float)Math.Pow(10d, _vuOptions.Scale / 20f);

			_eventTimeout = PrideRia.App.Settings.Settings.Instance().ReadSetting("RecorderTimeout", 250);

			// Peak hold in intervals, by integer division; Range 1000 with VUInterval 100 holds
			// for 10 intervals.
			_peakHoldCnt = _vuOptions.Range / mInterval;
		}

		#endregion Methods

		#region Properties
		public short Channel { get; protected set; }
		public string Label
		{
			get { return _manifold.Label(Channel); }
		}

		public bool Active { get; protected set; }

		public int DroppedBuffers { get; protected set; }

		public float RmsValue { get; protected set; }
		/// <summary>
		/// Without sensitivity this is RmsValue, which already has the offset removed; with
		/// sensitivity, both sensitivity and offset are subtracted from RmsValue.
		/// </summary>
		public virtual float CalibratedValue
		{
			get
			{
				if (HasSensitivity())
				{
					return RmsValue - Sensitivity - GetCalibrationOffset();
				}
				else
				{
					return RmsValue;
				}
			}
		}


		public float PeakValue { get; protected set; }

		public bool Overload { get; protected set; }
		#endregion Properties

		#region Protected variables - Sensitivity calibration
		protected float Sensitivity { get; set; }
		private bool _hasSensitivity;
		private float _calibrationOffset;
		// status flag: calibration
		internal bool HasSensitivity() { return _hasSensitivity; }
		internal void SetHasSensitivity(bool value) { _hasSensitivity = value; }
		internal float GetCalibrationOffset() { return _calibrationOffset; }
		internal void SetCalibrationOffset(float value) { _calibrationOffset = value; }

		// update calibration information
		internal virtual void UpdateCalibration(LevelCalibration lc)
		{
			SetHasSensitivity(false);

			if (lc == null)
				return;

			if (lc.IsValid && (lc.Channels >= Channel) && (lc.GetSensitivity(Channel) > -1000.0))
			{
				Sensitivity = lc.GetSensitivity(Channel);
				SetHasSensitivity(true);
			}
		}
		#endregion Protected variables	- Sensitivity calibration

		#region Worker thread
		protected CancellationTokenSource _cts;
		protected int _interval;
		protected float _olLimit;
		protected int _peakHoldCnt;
		protected int _peakCnt;
		protected int _eventTimeout;
		internal void ClearOverload()
		{
			Overload = false;
		}

		/// <summary>
		/// Restarts if already active, and each start gets a fresh queue, semaphore, subscription
		/// id and cancellation source. An exception goes to ExceptionHandler and Active then stays
		/// false.
		/// </summary>
		internal virtual void Start()
		{
			try
			{
				// clean up existing worker thread
				if (Active)
				{
					Stop();
				}

				// enqueue for data reception
				_sema = new SemaphoreSlim(0);
				_queue = new ConcurrentQueue<float[]>();
				_guid = _manifold.Subscribe(Channel, _queue, _sema);

				// now start separate data processing thread
				_procThread = new Thread(ProcessLoop);
				_procThread.Priority = ThreadPriority.AboveNormal;

				// give it a name (helps with debugging)
				_procThread.Name = "VUMeter" + Channel.ToString();

				_cts = new CancellationTokenSource();
				_procThread.Start(_cts.Token);

				Active = true;
			}
			catch (Exception ex)
			{
				ExceptionHandler.HandleException(ex);
			}
		}

		/// <summary>
		/// Order matters. Cancelling the subscription stops new buffers, and cancelling the token
		/// ends the wait in ProcessLoop. Join then ensures the thread is gone before the queue is
		/// drained and dropped.
		/// </summary>
		internal virtual void Stop()
		{
			if (!Active)
				return;

			// cancel data pull as soon as possible
			_manifold.Cancel(_guid);

			// signal to thread to quit
			_cts.Cancel();
			_procThread.Join();

			// drain remaining queue - IMPORTANT!
			while (_queue.TryDequeue(out float[] data)) ;
			_queue = null;

			Active = false;
		}

		protected SemaphoreSlim _sema;
		protected Guid _guid;
		protected ConcurrentQueue<float[]> _queue;
		protected Thread _procThread;

		internal virtual void ProcessLoop(Object obj)
		{
			CancellationToken ct = (CancellationToken)obj;
			// level, max and ol accumulate across buffers until lvlCnt samples have been counted
			// down.
			double level = 0;
			float max = 0;
			bool ol = false;
			int lvlCnt = _interval;

			while (!ct.IsCancellationRequested)
			{
				try
				{
					// pull out buffer
					if (_sema.Wait(_eventTimeout, ct))
					{
						// keep 2 buffers in the queue
						while (_queue.Count > 2)
						{
							_queue.TryDequeue(out float[] buffer);
							DroppedBuffers++;
						}

						if (_queue.TryDequeue(out float[] data))
						{
							for (int n = 0; n < data.Length; n++)
							{
								// get value
								float y = data[n];

								// remember peak
								max = Math.Max(max, Math.Abs(y));
								// remember overload
								if (max >= _olLimit)
									ol = true;

								// With Peak set, the RMS uses A-weighted samples, while peak and
								// overload still use the raw samples.
								if (_vuOptions.Peak)
									y = (float)_filter.Exec(y);

								// update running square sum
								level += y * y;

								// finished with this interval?
								if (--lvlCnt <= 0)
								{
									// update overload before resetting it
									if (ol)
									{
										Overload = true;
										ol = false;
									}

									// take average
									level /= _interval;

									// calculate final dB level
									if (level > double.Epsilon)
									{
										RmsValue = (float)(10.0 * Math.Log10(level) - GetCalibrationOffset());
									}
									else
									{
										RmsValue = float.NegativeInfinity;
									}

									// max is reset after an interval, so the next interval
									// starts again from a linear amplitude.
									if (max > float.Epsilon)
									{
										// convert to dB
										max = (float)(20.0 * Math.Log10(max) - GetCalibrationOffset());

										// update peak
										if ((max >= PeakValue) || (_peakCnt == 0))
										{
											PeakValue = max;
											_peakCnt = _peakHoldCnt;
										}
										else
										{
											_peakCnt--;
										}
									}
									else
									{
										PeakValue = float.NegativeInfinity;
									}

									// and restart measurement
									max = 0;
									lvlCnt = _interval;
								}
							}
						}
					}
				}
				catch (OperationCanceledException)
				{
					// Cancellation during the wait is logged, and the loop condition then ends the
					// thread.
					System.Diagnostics.Trace.TraceError(_procThread.Name + " has been stopped on O/C exception");
				}
			}
		}
		#endregion Member Functions

		#region IDisposable Support
		// To detect redundant calls
		private bool _isDisposed;
		/// <summary>
		/// On the first explicit disposal an active meter is stopped; later calls do nothing.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!_isDisposed)
			{
				if (disposing)
				{
					// dispose managed state (managed objects).
					if (Active)
					{
						Stop();
					}
				}

				// detect redundant calls
				_isDisposed = true;
			}
		}

		public void Dispose()
		{
			// Do not change this code. Put cleanup code in Dispose(bool disposing) above.
			Dispose(true);
		}
		#endregion
	}
}
