/*
 * Event data pairing an integer charge value with a charging flag; both are set in the constructor
 * and can be changed later.
 */
namespace PrideRia.Domain.Audio
{
	using System;

	public class ChargeEventArgs : EventArgs
	{
		private int _charge;
		private bool _charging;

		public ChargeEventArgs(int charge, bool charging)
		{
			Charge = charge;
			Charging = charging;
		}

		public int Charge
		{
			get => _charge;

			set => _charge = value;
		}

		public bool Charging
		{
			get => _charging;

			set => _charging = value;
		}
	}
}
