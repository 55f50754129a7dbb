namespace PrideRia.App.StimuliPresenter
{
    /// <summary>
    /// Texts and formats of the stimuli presenter's dialogs and log. The texts are not part of the
    /// sources: each gives a placeholder made from its name alone.
    /// </summary>
    internal static class StimuliPresenterText
    {
        /// <summary>Date and time to the millisecond.</summary>
        internal const string FullTimestampFormat = "yyyy-MM-dd HH:mm:ss.fff";

        internal static string DialogOKButton { get { return "DialogOKButton"; } }
        internal static string CancelButton { get { return "CancelButton"; } }
        internal static string HelpButton { get { return "HelpButton"; } }
        internal static string CalibDelayTestVSound { get { return "CalibDelayTestVSound"; } }
        internal static string CalibDelayTestVSoundDialogTitle { get { return "CalibDelayTestVSoundDialogTitle"; } }
    }
}
