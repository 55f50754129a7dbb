/*
 * Event data carrying a connected flag, which is set in the constructor and can be rewritten by
 * handlers.
 */
namespace PrideRia.Domain.Audio
{
	using System;

	public class ConnectionEventArgs : EventArgs
	{
		private bool _connected;

		public ConnectionEventArgs(bool connected)
		{
			Connected = connected;
		}

		public bool Connected
		{
			get => _connected;

			set => _connected = value;
		}
	}
}
