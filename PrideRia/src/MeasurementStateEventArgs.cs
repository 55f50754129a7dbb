using PrideRia.App.Measurement;
using System;

/// <summary>
/// EventArgs that are passed with measurement events.
/// </summary>
/// <seealso cref="T:System.EventArgs" />
internal sealed class MeasurementStateEventArgs : EventArgs
{
	/// <summary>
	/// Returns the measurement state.
	/// </summary>
	internal MeasurementState state;

	/// <summary>
	/// Basic Constructor.
	/// </summary>
	/// <param name="measurementState">The measurement state.</param>
	internal MeasurementStateEventArgs(MeasurementState measurementState)
	{
		// Carries the measurement state from the raiser to the handlers.
		state = measurementState;
	}
}
