/*
 * Event data with public writable fields for a channel and an added flag.
 */
namespace PrideRia.Domain.Audio
{
	using System;

	public class CollectionEventArgs : EventArgs
	{
		public bool Added;
		public int Channel;

		public CollectionEventArgs(int channel, bool added)
		{
			Channel = channel;
			Added = added;
		}
	}
}
