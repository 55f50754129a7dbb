namespace LicenseUpdaterStandard.Properties
{
    using System.Configuration;

    /// <summary>
    /// Application settings: the addresses of the licence web service and of the internet check.
    /// Both point at this machine unless the program's configuration file sets them.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)SettingsBase.Synchronized(new Settings());

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("http://localhost:47311/BKUpdaterWebService.asmx")]
        public string BKUpdaterWebServiceSoapAddress
        {
            get
            {
                return (string)this["BKUpdaterWebServiceSoapAddress"];
            }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("http://localhost:47311/BKUpdaterWebService.asmx")]
        public string InternetCheckAddress
        {
            get
            {
                return (string)this["InternetCheckAddress"];
            }
        }
    }
}
