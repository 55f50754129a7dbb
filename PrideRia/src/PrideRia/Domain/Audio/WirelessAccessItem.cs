/*
 * Serializable record pairing a service with its display name and an allow flag, and shown by its
 * display name.
 */
using System;

namespace PrideRia.Domain.Audio
{
	[Serializable]
	sealed internal class WirelessAccessItem
	{
		internal WirelessAccessItem(string a, string b, bool e)
		{
			service = a;
			displayName = b;
			allow = e;
		}

		internal string service;
		internal string displayName;
		internal bool allow;

		public override string ToString()
		{
			return displayName;
		}
	}
}
