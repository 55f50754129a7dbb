/*
 * Carries a single boolean as event data, which can be changed after construction.
 */
namespace PrideRia.Domain.Audio
{
	using System;

	public class BooleanEventArgs : EventArgs
	{
		private bool _value;

		public BooleanEventArgs(bool value)
		{
			Value = value;
		}

		public bool Value
		{
			get => _value;

			set => _value = value;
		}
	}
}
