/*
 * Describes one available software update: application name, version, download and information
 * links and a dialog title, set one by one or all at once through the five-argument constructor,
 * with IsValid checking completeness.
 */
namespace BELROFEN.Insight.Models
{
    // Model to define the toplevel properties of a JSON Assets item
    public class SoftwareUpdateItemModel
    {
        // Attributenames for requesting XML
        public const string NAME = "Name";
        public const string SOFTWARE = "Software";
        public const string VERSION = "Version";
        public const string INFORMATION_URL = "InfoURL";
        public const string DOWNLOAD_URL = "DownloadUrl";
        public const string DIALOG_TITLE = "DialogTitle";

        public string ApplicationName { get; set; }
        public string ApplicationVersion { get; set; }
        public string DownloadUrl { get; set; }
        public string InformationUrl { get; set; }
        public string DialogTitle { get; set; }

        /// <summary>
        /// Leaves all five properties null, so IsValid returns false until each is set.
        /// </summary>
        public SoftwareUpdateItemModel()
        {
        }

        public SoftwareUpdateItemModel(string applicationName, string applicationVersion, string downloadUrl, string informationUrl, string dialogTitle)
        {
            this.ApplicationName = applicationName;
            this.ApplicationVersion = applicationVersion;
            this.DownloadUrl = downloadUrl;
            this.InformationUrl = informationUrl;
            this.DialogTitle = dialogTitle;
        }

        /// <summary>
        /// Requires all five properties to be non-null and non-empty; for example, an item with
        /// every field filled but DownloadUrl "" is invalid. Versions are not parsed or compared
        /// here.
        /// </summary>
        public bool IsValid()
        {
            return !string.IsNullOrEmpty(ApplicationName) &
                !string.IsNullOrEmpty(ApplicationVersion) &
                !string.IsNullOrEmpty(DownloadUrl) &
                !string.IsNullOrEmpty(InformationUrl) &
                !string.IsNullOrEmpty(DialogTitle);
        }
    }
}
