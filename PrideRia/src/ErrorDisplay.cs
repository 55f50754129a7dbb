using PrideRia.Services;

/// <summary>
/// Carries a device error from the measurement controller to the UI thread, where ReportError
/// shows it.
/// </summary>
internal sealed class ErrorDisplay
{
    internal CalvevanErrorEventArgs Info;

    internal void ReportError()
    {
        ErrorHandler.HandleError(Info.error);
    }
}
