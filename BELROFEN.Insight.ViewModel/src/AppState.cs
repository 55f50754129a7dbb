/*
 * Holds process-wide static state that the view models share: the startup arguments, the installed
 * and available version strings with their digest forms, and the news ID digests from the feed and
 * from the registry. The string setters are internal, so only this assembly writes them; Arguments
 * has a public setter.
 */
using BELROFEN.Insight.Models;

namespace BELROFEN.Insight.ViewModel
{
    public static class AppState
    {
        private static InputArgumentModel _arguments;

        public static string InfoDigestWebApplicationVersionSHA256 { get; internal set; }
        public static string InfoDigestLocalApplicationVersionSHA256 { get; internal set; }
        public static string InfoDigestInstalledApplicationVersionSHA256 { get; internal set; }

        public static string InstalledApplicationVersion { get; internal set; }
        public static string AvailableApplicationVersion { get; internal set; }

        public static string InfoDigestWebNewsID { get; internal set; }
        public static string InfoDigestLocalNewsID { get; internal set; }

        public static InputArgumentModel Arguments
        {
            get => _arguments;
            set => _arguments = value;
        }
    }
}
