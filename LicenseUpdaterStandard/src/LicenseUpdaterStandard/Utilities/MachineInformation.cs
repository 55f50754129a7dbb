namespace LicenseUpdaterStandard.Utilities
{
    using Microsoft.Win32;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.NetworkInformation;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Methods for getting information about this machine: Hosts ID, ipaddress
    /// </summary>
    public class MachineInformation
    {
        #region HostID

        /// <summary>
        /// Gets a list of KeyValue pairs containing all the HostIds this machine has license for. (Excluding USE_SERVER licenses).
        /// Key: HostId
        /// Value: Latest date of issue
        /// </summary>
        public static List<KeyValuePair<String, DateTime>> GetHostIds()
        {
            List<KeyValuePair<String, DateTime>> HostIdKeyValuePairs = new List<KeyValuePair<String, DateTime>>();

            DirectoryInfo licenseDirectory = new DirectoryInfo(GetApplicationLicenseDirectory());

            foreach (FileInfo file in licenseDirectory.GetFiles())
            {
                if (file.Extension == ".lic")
                {
                    String[] licenseSplit = License.SplitLicense(File.ReadAllText(file.FullName));

                    // Don't use "USE_SERVER" license files - they are not associate with a specific hostId.
                    if (licenseSplit.Where(p => p.Contains("USE_SERVER")).Count() == 0)
                    {
                        // Possibly more than one "ISSUED=" and take __the latest__ date.
                        List<DateTime> issuedDates = new List<DateTime>();
                        foreach (string onlyIssuedDates in licenseSplit.Where(p => p.Contains("ISSUED=")))
                        {
                            // Substring(7) drops the 7-character "ISSUED=" prefix, so
                            // "ISSUED=05-03-2021" parses as day-first "05-03-2021" under the da-DK
                            // culture (5 March, not 3 May).
                            issuedDates.Add(Convert.ToDateTime(onlyIssuedDates.Substring(7), new CultureInfo("da-DK")));
                        }

                        // Substring(12) drops the 12-character "HOSTID=BKID=" prefix. A file with
                        // no ISSUED= entry makes Max() throw on the empty list, and so does a file
                        // with no HOSTID=BKID= token, so one such file aborts the whole scan.
                        HostIdKeyValuePairs.Add(new KeyValuePair<String, DateTime>(licenseSplit.FirstOrDefault(p => p.Contains("HOSTID=BKID=")).Substring(12), issuedDates.Max()));
                    }
                }
            }

            return HostIdKeyValuePairs;
        }

        #endregion

        #region Connection Utilities

        /// <summary>
        /// Tests whether the machine is currently connected to the internet.
        /// </summary>
        public static bool IsMachineConnectedToInternet()
        {
            // First, check Network Interface (fast).
            if (!NetworkInterface.GetIsNetworkAvailable())
            {
                return false;
            }

            // Make sure internet access is truely available.
            // Reference: https://blogs.technet.microsoft.com/netgeeks/2010/08/16/there-is-internet-access-dude-why-lie/
            try
            {
                using (WebClient client = new WebClient { Proxy = null })
                using (client.OpenRead(Properties.Settings.Default.InternetCheckAddress))
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }

        }

        #endregion

        #region Registry

        /// <summary>
        /// Get the Application Path/Directory from the Registry.
        /// </summary>
        public static String GetApplicationLicenseDirectory()
        {
            string licenseDirectory = "";

            // On any platform other than Windows, the empty path makes later directory lookups
            // fail.
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                // On Windows
                using (RegistryKey OBLAVELInsight = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\Lorvinia and Drabera"))
                {
                    // The value is read under WOW6432Node, the registry view of 32-bit
                    // applications. If the key is missing, the result is null and this line
                    // throws.
                    licenseDirectory = (string)OBLAVELInsight.GetValue("License Directory");
                    OBLAVELInsight.Dispose();
                }

                return licenseDirectory;
            }

            return licenseDirectory;
        }
        #endregion
    }

}
