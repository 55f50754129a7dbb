/*
 * Event data holding a busy flag, which can be set again after construction.
 */
namespace PrideRia.Domain.Audio
{
	using System;

	public class BusyEventArgs : EventArgs
	{
		private bool _busy;

		public BusyEventArgs(bool busy)
		{
			Busy = busy;
		}

		public bool Busy
		{
			get => _busy;

			set => _busy = value;
		}
	}
}
