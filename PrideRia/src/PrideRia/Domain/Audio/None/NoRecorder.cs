/*
 * Recorder for when there is no measurement device. Activation, start, stop and all queue and VU
 * recording calls do nothing, and the ones that return a status return 0. Completed and Triggered
 * are always true. GetDelay is always 0, and Test accepts any format. The only state it keeps is
 * the sample total from StartRecording. GetRecording uses that total to build a new one-channel
 * Real32 sequence at 48000 Hz.
 */
using IxvoRix;
using FormatType = IxvoRix.AudioFile.FormatType;
using PrideRia.Services;
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace PrideRia.Domain.Audio.None
{
    public class NoRecorder : Recorder
	{
        short _channels;
        /// <summary>
        /// Used only as the sample rate of the sequence that GetRecording creates.
        /// </summary>
        int _rate = 48000;
        int _samples;
        string _id;
        
        public event EventHandler<PositionEventArgs> GetPositionEvent = delegate { };
        public event EventHandler CalibrationEndEvent = delegate { };

        public NoRecorder()
        { }

        public override string ID { get { return _id; } set { _id = value; } }
        public string Name { get { return "No measurement device"; } }

        public override string ToString() { return Name; }

        /// <summary>
        /// _channels is never assigned in this class, so MaxChannels reads 0. ChannelLabel then
        /// returns an empty string for every channel from 0 up.
        /// </summary>
        public override short MaxChannels { get { return _channels; } }
        public override string ChannelLabel(short channel)
        {
            if (channel >= MaxChannels)
                return string.Empty;

            return channel.ToString();
        }
        public override int GetDelay(Player player, int calDelay)
        {
            return 0;
        }

        public override bool Completed { get { return true; } }
        public override bool Triggered { get { return true; } }

        public override void Activate()
		{}
		public override void DeActivate()
		{}
		public override short Start()
		{
			return 0;
		}

        public override short Stop()
        {
            return 0;
        }
        public short StartVU( bool filter )
        {
            return 0;
        }
        public void StopVU()
		{}


		protected override short StartRecording(int samples, short avgCount, float triggerLevel, int preTrigger)
		{
            // Stores the total sample count across all averages; for example, 4096 samples with
            // avgCount 8 make GetRecording build a 32768-sample sequence.
            _samples = samples * avgCount;
			return 0;
		}

		/// <summary>
		/// Returns E_OK in every case. If creating the sequence throws, the exception goes to
		/// ExceptionHandler and recording keeps the value it came in with.
		/// </summary>
		public override Error GetRecording(ref Sequence recording)
		{
			Error ret = Error.E_OK;

			try
			{
                recording = new Sequence(IxvoRix.FormatType.Real32, 1, _samples, _rate);
            }
            catch (Exception e)
			{
                ExceptionHandler.HandleException(e);
			}
			return ret;
		}
		public override void StartQueueRecording(ConcurrentQueue<Sequence> queue, AutoResetEvent qevent)
        {}

        public override void StartQueueRecording(ConcurrentQueue<float[]> queue, AutoResetEvent qevent, short channel)
        {}
        public override void StopQueueRecording()
        { }
        public override void StopQueueRecording(short channel)
        { }
        public void StartVURecording(ConcurrentQueue<float[]> queue, AutoResetEvent qevent, short channel)
        { }
        public void StopVURecording(short channel)
        { }
        public override bool Test(short channels, int rate, FormatType format)
        {
            return true;
        }

        void OnGetPosition(ulong position)
        {
            GetPositionEvent(this, new PositionEventArgs(position));
        }
        
        protected override void Dispose(bool disposing)
        {
            // No resources to free; it only marks the inherited flag.
            _isDisposed = true;
        }
    }
}
