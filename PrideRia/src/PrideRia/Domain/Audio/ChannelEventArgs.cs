/*
 * Event data carrying a channel number that cannot change after construction.
 */
namespace PrideRia.Domain.Audio
{
	using System;

	public class ChannelEventArgs : EventArgs
	{
		private readonly int _channel;

		public ChannelEventArgs(int channel)
		{
			_channel = channel;
		}

		public int Channel => _channel;
	}
}
