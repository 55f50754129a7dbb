using PrideRia.App.Measurement;

/// <summary>
/// Carries a measurement state change to the measurement window on the UI thread, where
/// ApplySource applies it.
/// </summary>
internal sealed class SettingApplier
{
    internal MainForm2 Owner;
    internal MeasurementStateEventArgs Source;

    internal void ApplySource()
    {
        Owner.UpdateStatus(Source.state);
    }
}
