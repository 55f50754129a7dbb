using System;
using PrideRia.App.Measurement;

/// <summary>
/// Carries a measurement state change to the measurement window on the UI thread, where
/// ApplySource applies it. Its behaviour comes with the measure job.
/// </summary>
internal sealed class SettingApplier
{
    internal MainForm2 Owner;
    internal MeasurementStateEventArgs Source;

    internal void ApplySource()
    {
        throw new NotImplementedException();
    }
}
