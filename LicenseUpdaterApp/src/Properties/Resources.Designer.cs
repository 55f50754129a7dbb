namespace LicenseUpdaterApp.Properties
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Strongly typed access to the localized strings
    /// </summary>
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [DebuggerNonUserCode]
    public class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("LicenseUpdaterApp.Properties.Resources", typeof(Resources).Assembly);
                }

                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        public static string Back_Button => ResourceManager.GetString("Back_Button", resourceCulture);

        public static string Cancel_Button => ResourceManager.GetString("Cancel_Button", resourceCulture);

        public static string Close_Button => ResourceManager.GetString("Close_Button", resourceCulture);

        public static string FileExplorerUpgradeTitle => ResourceManager.GetString("FileExplorerUpgradeTitle", resourceCulture);

        public static string Generate_Button => ResourceManager.GetString("Generate_Button", resourceCulture);

        public static string GeneratedOn => ResourceManager.GetString("GeneratedOn", resourceCulture);

        public static string GenerateText => ResourceManager.GetString("GenerateText", resourceCulture);

        public static string HostID => ResourceManager.GetString("HostID", resourceCulture);

        public static string InsertDrive => ResourceManager.GetString("InsertDrive", resourceCulture);

        public static string Next_Button => ResourceManager.GetString("Next_Button", resourceCulture);

        public static string Ok_Button => ResourceManager.GetString("Ok_Button", resourceCulture);

        public static string OlderOrSame => ResourceManager.GetString("OlderOrSame", resourceCulture);

        public static string SelectedLicensesUpgraded => ResourceManager.GetString("SelectedLicensesUpgraded", resourceCulture);

        public static string SelectedLicenseUpgraded => ResourceManager.GetString("SelectedLicenseUpgraded", resourceCulture);

        public static string SelectedZipInstalled => ResourceManager.GetString("SelectedZipInstalled", resourceCulture);

        public static string Title => ResourceManager.GetString("Title", resourceCulture);

        public static string UpgradeLicenses_Button => ResourceManager.GetString("UpgradeLicenses_Button", resourceCulture);

        public static string UpgradeOfflineText => ResourceManager.GetString("UpgradeOfflineText", resourceCulture);

        public static string UpgradeText => ResourceManager.GetString("UpgradeText", resourceCulture);

        public static string URLCreated => ResourceManager.GetString("URLCreated", resourceCulture);

        public static string URLCreatedUnplug => ResourceManager.GetString("URLCreatedUnplug", resourceCulture);

        public static string WrongFileFormat => ResourceManager.GetString("WrongFileFormat", resourceCulture);
    }
}
