/// <summary>
/// The trace texts and device-list prefixes of AudioDeviceManager. No text for them is in the
/// sources: each member gives a placeholder made from its own name.
/// </summary>
internal sealed partial class AudioDeviceManager
{
    private static class Messages
    {
        internal const string DEVICESETUP_LOADCAL = nameof(DEVICESETUP_LOADCAL);
        internal const string DEVICESETUP_LOADING = nameof(DEVICESETUP_LOADING);
        internal const string DEVICESETUP_NOMATCH_INPUT = nameof(DEVICESETUP_NOMATCH_INPUT);
        internal const string DEVICESETUP_NOMATCH_OUTPUT = nameof(DEVICESETUP_NOMATCH_OUTPUT);
        internal const string DEVICESETUP_STATS_INPUT = nameof(DEVICESETUP_STATS_INPUT);
        internal const string DEVICESETUP_STATS_OUTPUT = nameof(DEVICESETUP_STATS_OUTPUT);
        internal const string DEVICESETUP_TEST_INPUT = nameof(DEVICESETUP_TEST_INPUT);
        internal const string DEVICESETUP_TEST_OUTPUT = nameof(DEVICESETUP_TEST_OUTPUT);
        internal const string DEVICESETUP_USING_CACHED = nameof(DEVICESETUP_USING_CACHED);
        internal const string DEVICESETUP_USING_CACHED_OUTPUT = nameof(DEVICESETUP_USING_CACHED_OUTPUT);
    }

    private static class Resources
    {
        internal const string msgasio = nameof(msgasio);
        internal const string msgcore = nameof(msgcore);
        internal const string msgloopback = nameof(msgloopback);
    }

    /// <summary>Result codes of the recorder and player start calls.</summary>
    private static class SoundCode
    {
        internal const short NoErr = 0;
    }
}
