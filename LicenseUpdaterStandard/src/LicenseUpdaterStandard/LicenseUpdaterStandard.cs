namespace LicenseUpdaterStandard
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;
    using LicenseManagement;
    using LicenseUpdaterStandard.Utilities;
    using System.IO.Compression;
    using System.IO;
    using System.Globalization;
    using System.Collections;
    using LicenseUpdateWebServiceProd;

    namespace LicenseManagement
    {
        /// <summary>
        /// Class that contains methods for checking for new licenses for the current machine.
        /// </summary>
        public class Checker
        {
            /// <summary>
            /// See if there are licenses that are newer than the currently used ones and available for download.
            /// </summary>
            /// <returns>Collection of KeyValuePairs where
            /// Key: HostId of the license
            /// Value: The date of the license.</returns>
            public static ObservableCollection<KeyValuePair<string, DateTime>> CheckLicensesForUpdates()
            {
                // Asynchronous Tasks
                List<Task> allUpdateChecks = new List<Task>();

                // Client for calling the webservice.
                BKUpdaterWebServiceSoapClient webService = new BKUpdaterWebServiceSoapClient(BKUpdaterWebServiceSoapClient.EndpointConfiguration.BKUpdaterWebServiceSoap);

                // Collection of HostIds that need updating.
                ObservableCollection<KeyValuePair<string, DateTime>> updatesForHostID = new ObservableCollection<KeyValuePair<string, DateTime>>();

                foreach (KeyValuePair<string, DateTime> hostId in MachineInformation.GetHostIds())
                {
                    Task task = Task.Run(async () =>
                    {
                        try
                        {
                            // The pair captured here is this loop iteration's own copy, so each
                            // task sends its own HostId and date.
                            if (await webService.CheckForLicenseUpdateAsync(hostId.Key, hostId.Value))
                            {
                                // The tasks run on thread-pool threads and may finish at the same
                                // time, so adding to the shared collection is serialized on the
                                // collection itself.
                                lock (updatesForHostID)
                                {
                                    updatesForHostID.Add(hostId);
                                }
                            }
                        }
                        catch (Exception)
                        {
                            // Ignore the relevant HostID and continue checking the others.
                        }
                    });
                    allUpdateChecks.Add(task);
                }

                // Wait until all webservice calls are done.
                Task.WaitAll(allUpdateChecks.ToArray());

                return updatesForHostID;
            }
        }

        /// <summary>
        /// Class containing method for compare license date of a current license with an available license for a HostID
        /// </summary>
        public class Comparer
        {
            /// <summary>
            /// Determine if the new license has a later date than current one.
            /// </summary>
            /// <param name="newLicense">The Downloaded license</param>
            /// <param name="hostId">The HostId to compare (also the filename of the license).</param>
            public static bool CompareVersionMove(string newLicense, string hostId)
            {
                bool updated = false;

                string appLicDir = MachineInformation.GetApplicationLicenseDirectory();

                DirectoryInfo applicationLicenseDirectory = new DirectoryInfo(appLicDir);
                // Plain string concatenation, so the registry path must end with a backslash for
                // the archive to land inside the license directory.
                DirectoryInfo archiveLicenseDirectory = new DirectoryInfo(appLicDir + @"Archive\");

                List<DateTime> newLicIssueDates = new List<DateTime>();
                foreach (string onlyIssuedDates in License.SplitLicense(newLicense).Where(p => p.Contains("ISSUED=")))
                {
                    newLicIssueDates.Add(Convert.ToDateTime(onlyIssuedDates.Substring(7), new CultureInfo("da-DK")));
                }

                // Loop through all licenses.
                foreach (FileInfo file in applicationLicenseDirectory.GetFiles())
                {
                    if (file.Extension == ".lic")
                    {
                        String[] curLicenseSplit = License.SplitLicense(File.ReadAllText(file.FullName));

                        bool hostIdMatch = curLicenseSplit.Contains("HOSTID=BKID=" + hostId);

                        List<DateTime> curLicIssueDates = new List<DateTime>();
                        foreach (string onlyIssuedDates in curLicenseSplit.Where(p => p.Contains("ISSUED=")))
                        {
                            curLicIssueDates.Add(Convert.ToDateTime(onlyIssuedDates.Substring(7), new CultureInfo("da-DK")));
                        }

                        // Both dates are the latest ISSUED= date of their file. Non-short-circuit
                        // & means Max() runs even for files of other HostIds, so any .lic file
                        // without ISSUED= throws here. Equal dates do not count as newer.
                        if (newLicIssueDates.Max() > curLicIssueDates.Max() & hostIdMatch)
                        {
                            updated = true;
                            // The archive folder is named by today's date, for example
                            // "07-11-2024", and is created once per day. CreateSubdirectory does
                            // nothing if the folder already exists.
                            archiveLicenseDirectory.CreateSubdirectory(DateTime.Now.ToString("dd-MM-yyyy"));
                            // Prefixing the time down to fractions of a second, for example
                            // "142305" followed by five digits, keeps two archivings of the same
                            // file name on one day from colliding.
                            file.MoveTo(appLicDir + @"Archive\" + DateTime.Now.ToString("dd-MM-yyyy") + @"\" + DateTime.Now.ToString("HHmmssfffff") + " - " + file.Name);
                        }
                    }
                }

                return updated;
            }
        }

        /// <summary>
        /// Class containing methods to update licenses for current machine.
        /// </summary>
        public class Updater
        {
            /// <summary>
            /// Contact FNOC to get the newest licenses for the machine.
            /// </summary>
            /// <param name="hostIds">All the licenses for this machine.</param>
            /// <returns>True if licenses has been updated.</returns>
            public static bool GetLicensesFromFNOC(IList hostIds)
            {
                // Asynchronous Tasks
                List<Task> allUpdateChecks = new List<Task>();

                // Client for calling the webservice.
                BKUpdaterWebServiceSoapClient webService = new BKUpdaterWebServiceSoapClient(BKUpdaterWebServiceSoapClient.EndpointConfiguration.BKUpdaterWebServiceSoap);

                foreach (KeyValuePair<string, DateTime> hostId in hostIds)
                {
                    Task task = Task.Run(async () =>
                    {
                        try
                        {
                            fulfillmentDataType[] result = await webService.GetFulfillmentsAsync(hostId.Key, hostId.Value);

                            // No Update files available.
                            if (result is null) { return; }

                            List<fulfillmentIdentifierType> fulfillIdentifiers = new List<fulfillmentIdentifierType>();
                            foreach (fulfillmentDataType serverResult in result)
                            {
                                fulfillIdentifiers.Add(serverResult.fulfillmentIdentifier);
                            }

                            // Several fulfillments are merged into one license text by the
                            // service, and only the first consolidated result is installed. A
                            // single fulfillment is installed as it is.
                            if (fulfillIdentifiers.Count > 1)
                            {
                                InstallLicenseUpdateFile((await webService.GetConsolidatedLicensesAsync(fulfillIdentifiers.ToArray()))[0].licenseText, hostId.Key);
                            }
                            else
                            {
                                InstallLicenseUpdateFile(result[0].licenseText, hostId.Key);
                            }
                        }
                        catch (Exception)
                        {
                            // Ignore the relevant HostID and continue checking the others.
                        }
                    });
                    allUpdateChecks.Add(task);
                }

                // Wait until all webservice calls are done.
                Task.WaitAll(allUpdateChecks.ToArray());

                // Always true, even when every HostId failed or had nothing to download.
                return true;
            }

            #region Install License Files

            /// <summary>
            /// Install a license file certain machine. Sets up the directory and archiving.
            /// </summary>
            /// <param name="licenseText">The actual license string</param>
            /// <param name="hostId">The HostID</param>
            private static void InstallLicenseUpdateFile(string licenseText, string hostId)
            {
                string appLicDir = MachineInformation.GetApplicationLicenseDirectory();

                DirectoryInfo applicationLicenseDirectory = new DirectoryInfo(appLicDir);
                DirectoryInfo archiveLicenseDirectory = new DirectoryInfo(appLicDir + @"Archive\");

                // Check for old license files.
                foreach (FileInfo file in applicationLicenseDirectory.GetFiles())
                {
                    // Matches the HostId as a plain substring of the file text, so every .lic file
                    // that mentions it is archived, whatever its name.
                    if (file.Extension == ".lic" && File.ReadAllText(file.FullName).Contains("HOSTID=BKID=" + hostId))
                    {
                        archiveLicenseDirectory.CreateSubdirectory(DateTime.Now.ToString("dd-MM-yyyy"));
                        file.MoveTo(appLicDir + @"Archive\" + DateTime.Now.ToString("dd-MM-yyyy") + @"\" + DateTime.Now.ToString("HHmmssfffff") + " - " + file.Name);
                    }
                }

                // The new file is always named after the HostId, replacing any file with that name
                // that was not archived above.
                using (StreamWriter licenseFileWriter = new StreamWriter(File.Create(appLicDir + hostId + ".lic")))
                {
                    licenseFileWriter.Write(licenseText);
                }
            }

            /// <summary>
            /// Install a new licensefile, specified by FileInfo, if the license is a newer one than the one currently in use.
            /// </summary>
            /// <param name="file">FileInfo of the new license</param>
            /// <returns>True if installed.</returns>
            public static bool InstallLicenseUpdateFile(FileInfo file)
            {
                try
                {
                    if (file.Extension != ".lic") { return false; }

                    string newLicense = File.ReadAllText(file.FullName);
                    // Single() throws unless exactly one token holds "HOSTID=BKID=". The catch
                    // then turns that into false.
                    string hostID = License.SplitLicense(newLicense).Where(p => p.Contains("HOSTID=BKID=")).Single().Substring(12);

                    if (Comparer.CompareVersionMove(newLicense, hostID)) // There is a new license update available!
                    {
                        // The copy keeps the supplied file name. It runs after the older license
                        // was archived, so if the copy fails the HostId is left without an
                        // installed license.
                        file.CopyTo(MachineInformation.GetApplicationLicenseDirectory() + file.Name);
                    }
                    else
                    {
                        return false;
                    }

                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }

            /// <summary>
            /// Installs a license zip-file, specified by a FileInfo. In case the FileInfo isn't a zip-file, nothing will happen.
            /// </summary>
            /// <param name="file">FileInfo of the license update zip file.</param>
            /// <returns>List of HostIds on which licenses updates has been installed.</returns>
            public static List<string> InstallLicenseUpdateZipFile(FileInfo file)
            {
                List<string> updatedHostIds = new List<string>();

                try
                {
                    ZipFile.ExtractToDirectory(file.FullName, file.FullName.Substring(0, file.FullName.Length - 4));
                    DirectoryInfo extractedDirectory = new DirectoryInfo(file.FullName.Substring(0, file.FullName.Length - 4));

                    foreach (FileInfo extractedFile in extractedDirectory.GetFiles())
                    {
                        if (InstallLicenseUpdateFile(extractedFile))
                        {
                            // The returned id is the extracted file name minus its 4-character
                            // extension, not the HostId read from the file.
                            updatedHostIds.Add(extractedFile.Name.Substring(0, extractedFile.Name.Length - 4));
                        }
                        // Each extracted file is deleted whether or not it was installed, so the
                        // folder is empty for the Delete below. Delete would throw on subfolders,
                        // since they are not removed.
                        extractedFile.Delete();
                    }

                    // Cleanup
                    extractedDirectory.Delete();

                    return updatedHostIds;
                }
                catch (Exception)
                {
                    // Any failure returns an empty list, even if some files were already
                    // installed.
                    return new List<string>();
                }
            }

            #endregion
        }
    }
}
