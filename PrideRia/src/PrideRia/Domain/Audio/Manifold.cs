/*
 * Base for per-channel hand-off of float sample blocks. A caller registers a
 * ConcurrentQueue<float[]> and a SemaphoreSlim for one channel through Subscribe, which derived
 * classes implement. They keep each registration as a Subscription in the shared _qlist and remove
 * it again when Cancel is given the returned Guid. Channel labels come from the Recorder passed to
 * the constructor. Derived classes report connection changes to listeners through
 * OnConnectionEvent.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Collections.Generic;

namespace PrideRia.Domain.Audio
{
	public abstract class Manifold
	{
        protected const int _STREAM = 0;
        protected const int _VU = 1;

        /// <summary>
        /// Starts with an empty delegate, so OnConnectionEvent can raise it without a null check
        /// even when nobody has subscribed.
        /// </summary>
        public event EventHandler<ConnectionEventArgs> ConnectionEvent = delegate { };
        /// <summary>
        /// Filled and emptied by derived classes; the Guid stored in each Subscription is the key
        /// that Cancel receives.
        /// </summary>
        protected List<Subscription> _qlist = new List<Subscription>();
        
        protected Recorder _recorder;

		public Manifold( Recorder recorder )
		{
			_recorder = recorder;
		}
        
        /// <summary>
        /// The returned Guid is the only handle a caller gets, and the only thing Cancel accepts to
        /// undo this registration.
        /// </summary>
        public abstract Guid Subscribe(short channel, ConcurrentQueue<float[]> queue, SemaphoreSlim sema);
		public abstract void Cancel(Guid guid);
        public abstract VUMeter CreateVUMeter(short channel, App.Measurement.VUOptions vuOptions);
        public string Label(short channel)
        {
            return _recorder.ChannelLabel(channel);
        }

        protected void OnConnectionEvent(object sender, ConnectionEventArgs e)
        {
            ConnectionEvent(sender, e);
        }

        public abstract void Dispose();

        /// <summary>
        /// Plain record of one registration; the second constructor first runs the four-argument
        /// one for guid, channel, queue and semaphore, then stores the count as the index.
        /// </summary>
        protected class Subscription
        {
            Guid _guid;
            short _channel;
            int _count;
            ConcurrentQueue<float[]> _queue;
            internal SemaphoreSlim semaphore;

            internal Subscription(Guid guid, short channel, ConcurrentQueue<float[]>queue, SemaphoreSlim sema)
            {
                SetGuid(guid);
                SetChannel(channel);
                SetQueue(queue);
                semaphore = sema;
            }
            internal Subscription(int count, Guid guid, short channel, ConcurrentQueue<float[]> queue, SemaphoreSlim sema) : this(guid, channel, queue, sema)
            {
                SetIndex(count);
            }
            internal Guid GetGuid()
            {
                return _guid;
            }
            internal void SetGuid(Guid guid)
            {
                _guid = guid;
            }
            internal short GetChannel()
            {
                return _channel;
            }
            internal void SetChannel(short channel)
            {
                _channel = channel;
            }
            internal int GetIndex()
            {
                return _count;
            }
            internal void SetIndex(int count)
            {
                _count = count;
            }
            internal ConcurrentQueue<float[]> GetQueue()
            {
                return _queue;
            }
            internal void SetQueue(ConcurrentQueue<float[]> queue)
            {
                _queue = queue;
            }
        }
	}
}
