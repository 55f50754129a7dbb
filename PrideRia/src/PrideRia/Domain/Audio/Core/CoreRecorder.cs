/*
 * Adapts an IxvoRix CoreRecorder to the Recorder base class. The constructor hooks up the
 * completion and position callbacks and takes the library's default sample format, with the
 * current SampleFormat as the fallback. Most other members forward to the wrapped recorder.
 * Position callbacks are raised again as GetPositionEvent until Dispose unsubscribes them.
 */
namespace PrideRia.Domain.Audio.Core
{
	using System;
	using CoreAPI = IxvoRix;

	public class CoreRecorder : Recorder
	{
		public CoreRecorder(string Id)
		{
			_recorder = new CoreAPI.CoreRecorder(Id);
			_recorder.RecordingCompleteEvent += _completeHandler;
			((CoreAPI.CoreRecorder)_recorder).GetPositionEvent += OnRecorderGetPositionEvent;
			SampleFormat = ((CoreAPI.CoreRecorder)_recorder).GetDefaultFormat(SampleFormat);
		}

		/// <summary>
		/// The empty delegate lets the event be raised without a null check.
		/// </summary>
		public event EventHandler<PositionEventArgs> GetPositionEvent = delegate { };
		public string Id => _recorder.Id;

		/// <summary>
		/// Channels are zero-based in code and one-based in the label, so channel 0 gives "Channel
		/// 1".
		/// </summary>
		public override string ChannelName(short channel)
		{
			return string.Format(string.Format("Channel {0}", channel + 1));
		}

		public CoreAPI.AudioFile.FormatType GetDefaultFormat(CoreAPI.AudioFile.FormatType defaultFormat)
		{
			return _recorder.GetDefaultFormat(defaultFormat);
		}

		public override void Activate()
		{
			//CoreAudio has no activation function
		}

		public override void DeActivate()
		{
			//CoreAudio has no deactivation function
		}

		public override bool Test(short channels, int rate, CoreAPI.AudioFile.FormatType format)
		{
			return _recorder.Test(channels, rate, format);
		}

		private void OnRecorderGetPositionEvent(ulong pos)
		{
			GetPositionEvent(this, new PositionEventArgs(pos));
		}

		protected override void Dispose(bool disposing)
		{
			if (!_isDisposed)
			{
				// Only the first call with disposing set unsubscribes; the base Dispose always
				// runs.
				if (disposing)
				{
					((CoreAPI.CoreRecorder)_recorder).GetPositionEvent -= OnRecorderGetPositionEvent;
				}
			}

			base.Dispose(disposing);
		}

		public override Services.Error GetRecording(ref CoreAPI.Sequence recording)
		{
			return (Services.Error)_recorder.GetRecording(ref recording);
		}

		public override int GetDelay(Player player, int calDelay)
		{
			// The second argument is 2 to the power of player.Length, so a Length of 16 gives
			// 65536. The total is negated: a recorder delay of 500 plus a calDelay of 20 returns
			// -520.
			int delay = _recorder.GetDelay(player.player, 1 << player.Length) + calDelay;
			return -delay;
		}

		public override string ToString()
		{
			if (_recorder != null)
			{
				return _recorder.ToString();
			}

			return base.ToString();
		}
	}
}
