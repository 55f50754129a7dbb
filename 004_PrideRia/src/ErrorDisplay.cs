using System;
using PrideRia.Services;

/// <summary>
/// Carries a device error from the measurement controller to the UI thread, where ReportError
/// shows it. Its behaviour comes with the measure job.
/// </summary>
internal sealed class ErrorDisplay
{
    internal CalvevanErrorEventArgs Info;

    internal void ReportError()
    {
        throw new NotImplementedException();
    }
}
