/*
 * Event data carrying a float gain value that can be changed after construction.
 */
namespace PrideRia.Domain.Audio
{
	using System;

	public class GainEventArgs : EventArgs
	{
		private float _gain;

		public GainEventArgs(float gain)
		{
			Gain = gain;
		}

		public float Gain
		{
			get => _gain;

			set => _gain = value;
		}
	}
}
