/*
 * Keeps updater and news-reminder state in the current user's registry under one root key, and
 * reads the product versions of installed applications from the local machine hive. Public readers
 * and setters map an ApplicationName or a flag to a fixed value name, then go through shared
 * helpers that open, read or create keys. CreateDefaultDirectoryAndEntries creates the root key
 * and seeds any missing values, and it should run before the flag, ID and date readers: the object
 * and date readers throw when the root key is missing, and the int casts throw on absent values.
 * Most setters write only when the same root path is absent under the local machine hive. Methods
 * with a platform check throw NotImplementedException on macOS and NotSupportedException on Linux,
 * and fall through to a default result on any other non-Windows platform.
 */
using BELROFEN.Insight.Common;
using Microsoft.Win32;
using System;
using System.Runtime.InteropServices;

namespace BELROFEN.Insight.Core.Environment
{
    public static class RegistryEditor
    {
        /// <summary>
        /// Root key under HKEY_CURRENT_USER that holds every per-user value this class reads or
        /// writes. The setters also open the same path under HKEY_LOCAL_MACHINE to decide whether
        /// to write.
        /// </summary>
        private static readonly string BELROFENInsightRootRegistrationKey = "Software\\\\Lorvinia and Drabera\\\\BELROFEN Insight";
        /// <summary>
        /// Value names below are names inside the root key, not subkeys. They are seeded by
        /// CreateDefaultDirectoryAndEntries and then read or written by the flag, date and version
        /// methods.
        /// </summary>
        private static readonly string BELROFENInsightApplicationUpdaterTimeBeforeNextReminderRegistrationKey = "TimeBeforeNextReminder";
        private static readonly string BELROFENInsightNewsTimeBeforeNextReminderRegistrationKey = "NewsTimeBeforeNextReminder";
        private static readonly string BELROFENInsightRemindMeLaterRegistrationKey = "RemindLater";
        private static readonly string BELROFENInsightSkipThisVersionRegistrationKey = "SkipThisVersion";
        private static readonly string BELROFENInsightNewsUpdateEvaluatedRegistrationKey = "NewsUpdateValidated";
        private static readonly string BELROFENInsightNewsUpdateVersionRegistrationKey = "NewsUpdatedVersion";
        private static readonly string BELROFENInsightSoftwareUpdateStateRegistrationKey = "SoftwareUpdateState";
        /// <summary>
        /// Joined with a backslash to the WOW6432 base path below. IsApplicationInTestMode tests
        /// only whether that subkey exists.
        /// </summary>
        private static readonly string BELROFENInsightSoftwareUpdateCheckDisable = "HBKSWUpdateCheckDisable";
        private static readonly string BELROFENInsightRegistrationBasePath_WOW6432 = "SOFTWARE\\WOW6432Node\\Lorvinia and Drabera";

        /// <summary>
        /// The DAQH version is read from HKEY_LOCAL_MACHINE at this path, while the registered DAQH
        /// version sits under the per-user root.
        /// </summary>
        private static readonly string DAQHVersionRegistrationKey = "Software\\Wow6432Node\\Lorvinia and Drabera\\DAQH";
        private static readonly string DAQHVersionRegistrationKeyValue = "ProductVersion";
        private static readonly string DAQHRegisteredVersionRegistrationKey = "RegisteredVersionDAQH";
        #region REGISTRY KEYS

        /// <summary>
        /// Each product has three names: the machine-wide install path, the value name holding its
        /// installed version there, and the value name under the per-user root holding the version
        /// recorded by this program.
        /// </summary>
        private static readonly string BKConnectVersionRegistrationKey = "Software\\Lorvinia and Drabera\\BK Connect";

        private static readonly string BKConnectVersionRegistrationKeyValue = "ProductVersion";

        private static readonly string BKConnectRegisteredVersionRegistrationKey = "RegisteredVersionBKConnect";

        private static readonly string LabShopVersionRegistrationKey = "Software\\Wow6432Node\\Lorvinia and Drabera\\PULSE";

        private static readonly string LabShopVersionRegistrationKeyValue = "ProductVersion";

        private static readonly string LabShopRegisteredVersionRegistrationKey = "RegisteredVersionLabShop";
        #endregion

        /// <summary>
        /// Returns the version string of an installed product, read from HKEY_LOCAL_MACHINE. A
        /// missing key or value, or an ApplicationName with no install path (such as
        /// ApplicationUpdater or News), gives an empty string.
        /// </summary>
        public static string ReadInstalledApplicationVersion(ApplicationName appName)
        {
            string result = string.Empty;

            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                // ReadRegistryKeyFromLocalMachine converts whatever value type is stored to a
                // string with ToString, so a numeric ProductVersion comes back as its decimal
                // text.
                if (appName == ApplicationName.PulseLabShop) result = ReadRegistryKeyFromLocalMachine(RegistryEditor.LabShopVersionRegistrationKey, RegistryEditor.LabShopVersionRegistrationKeyValue);
                else if (appName == ApplicationName.BKConnect) result = ReadRegistryKeyFromLocalMachine(RegistryEditor.BKConnectVersionRegistrationKey, RegistryEditor.BKConnectVersionRegistrationKeyValue);
                else if (appName == ApplicationName.DAQH) result = ReadRegistryKeyFromLocalMachine(RegistryEditor.DAQHVersionRegistrationKey, RegistryEditor.DAQHVersionRegistrationKeyValue);                
                else result = string.Empty;
            }
            else if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                // macOS and Linux throw different exception types, so callers catching one will
                // not catch the other.
                throw new NotImplementedException(DefinitionsTable.OSXPlatformNotSupportedYet);
            }
            else if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Linux))
            {
                throw new NotSupportedException(DefinitionsTable.LinuxPlatformNotSupportedYet);
            }

            return result;
        }

        /// <summary>
        /// Reads the version recorded for a product under the per-user root. This reader returns an
        /// empty string, not null, when the key or value is missing, unlike
        /// ReadRegisteredVersionToSkip, which reads the same values.
        /// </summary>
        public static string ReadRegisteredApplicationVersion(ApplicationName appName)
        {
            string result = string.Empty;

            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            { 
                if (appName == ApplicationName.PulseLabShop) result = ReadRegistryKeyFromCurrentUser(BELROFENInsightRootRegistrationKey, LabShopRegisteredVersionRegistrationKey);
                else if (appName == ApplicationName.BKConnect) result = ReadRegistryKeyFromCurrentUser(BELROFENInsightRootRegistrationKey, BKConnectRegisteredVersionRegistrationKey);
                else if (appName == ApplicationName.DAQH) result = ReadRegistryKeyFromCurrentUser(BELROFENInsightRootRegistrationKey, DAQHRegisteredVersionRegistrationKey);
                else result = string.Empty;
            }
            else if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                throw new NotImplementedException(DefinitionsTable.OSXPlatformNotSupportedYet);
            }
            else if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Linux))
            {
                throw new NotSupportedException(DefinitionsTable.LinuxPlatformNotSupportedYet);
            }

            return result;
        }

        /// <summary>
        /// Writes the RemindLater value under the per-user root. The write happens only when the
        /// root path does not exist under HKEY_LOCAL_MACHINE, and the method returns false on each
        /// path that does not throw, so the result does not report whether anything was written.
        /// </summary>
        public static bool SetRemindMeLaterFlag(int keyValue)
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            { 
                // ReadRegistryKeyFromLocalMachine(string) returns null when the subkey is absent.
                // Only that null test is used here.
                using (RegistryKey key = RegistryEditor.ReadRegistryKeyFromLocalMachine(BELROFENInsightRootRegistrationKey))
                {
                    if (key == null)
                    {
                        // An int argument is stored as a DWORD, which is what
                        // ReadRemindMeLaterFlag unboxes with its (int) cast.
                        RegistryEditor.CreateRegistryKeyInCurrentUser(BELROFENInsightRootRegistrationKey, BELROFENInsightRemindMeLaterRegistrationKey, keyValue);
                    }
                }
            }
            else if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                throw new NotImplementedException(DefinitionsTable.OSXPlatformNotSupportedYet);
            }
            else if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Linux))
            {
                throw new NotSupportedException(DefinitionsTable.LinuxPlatformNotSupportedYet);
            }

            // Also reached on non-Windows platforms other than macOS and Linux.
            return false;
        }

        /// <summary>
        /// Stores the news identifier as a string value under the per-user root, with the same
        /// local-machine condition as the other setters. ReadLocalNewsID reads it back. A null
        /// keyValue writes nothing, because CreateRegistryKeyInCurrentUser returns at once on null.
        /// </summary>
        public static bool SetNewsID(string keyValue)
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                using (RegistryKey key = RegistryEditor.ReadRegistryKeyFromLocalMachine(BELROFENInsightRootRegistrationKey))
                {
                    if (key == null)
                    {
                        RegistryEditor.CreateRegistryKeyInCurrentUser(BELROFENInsightRootRegistrationKey, BELROFENInsightNewsUpdateVersionRegistrationKey, keyValue);
                    }
                }
            }
            else if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                throw new NotImplementedException(DefinitionsTable.OSXPlatformNotSupportedYet);
            }
            else if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Linux))
            {
                throw new NotSupportedException(DefinitionsTable.LinuxPlatformNotSupportedYet);
            }

            return false;
        }

        /// <summary>
        /// Records the version of a product under the per-user root. Unlike the flag setters, this
        /// one writes regardless of the local machine hive. The returned string is empty on each
        /// path that does not throw.
        /// </summary>
        public static string SetRegisteredApplicationVersion(ApplicationName appName, string keyValue)
        {
            string result = string.Empty;

            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            { 
                // CreateSubKey opens the root key if it exists and creates it otherwise, so no
                // prior call to CreateDefaultDirectoryAndEntries is needed here. SetValue with a
                // string keyValue stores a string value.
                using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(BELROFENInsightRootRegistrationKey))
                {
                    if (appName == ApplicationName.PulseLabShop) key.SetValue(LabShopRegisteredVersionRegistrationKey, keyValue);
                    else if (appName == ApplicationName.BKConnect) key.SetValue(BKConnectRegisteredVersionRegistrationKey, keyValue);
                    else if (appName == ApplicationName.DAQH) key.SetValue(DAQHRegisteredVersionRegistrationKey, keyValue);
                    else result = string.Empty;
                }
            }
            else if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                throw new NotImplementedException(DefinitionsTable.OSXPlatformNotSupportedYet);
            }
            else if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Linux))
            {
                throw new NotSupportedException(DefinitionsTable.LinuxPlatformNotSupportedYet);
            }

            return result;
        }

        /// <summary>
        /// Stores the next-reminder time for the updater or for news, chosen by applicationName.
        /// Any other name writes nothing. The DateTime is passed as an object, so
        /// CreateRegistryKeyInCurrentUser stores it as text formatted with the current culture.
        /// </summary>
        public static bool SetTimeBeforeNextReminder(ApplicationName applicationName, DateTime dateTime)
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                using (RegistryKey key = RegistryEditor.ReadRegistryKeyFromLocalMachine(BELROFENInsightRootRegistrationKey))
                {
                    if (key == null)
                    {
                        switch (applicationName)
                        {
                            case ApplicationName.ApplicationUpdater:
                                RegistryEditor.CreateRegistryKeyInCurrentUser(BELROFENInsightRootRegistrationKey, BELROFENInsightApplicationUpdaterTimeBeforeNextReminderRegistrationKey, dateTime);
                                break;
                            case ApplicationName.News:
                                RegistryEditor.CreateRegistryKeyInCurrentUser(BELROFENInsightRootRegistrationKey, BELROFENInsightNewsTimeBeforeNextReminderRegistrationKey, dateTime);
                                break;
                            // Product names such as BKConnect have no reminder value and fall here
                            // without a write.
                            default:
                                break;
                        }
                    }
                }
            }
            else if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                throw new NotImplementedException(DefinitionsTable.OSXPlatformNotSupportedYet);
            }
            else if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Linux))
            {
                throw new NotSupportedException(DefinitionsTable.LinuxPlatformNotSupportedYet);
            }

            return false;
        }

        /// <summary>
        /// Reads the next-reminder time for the updater or for news. An empty stored string or a
        /// missing value gives DateTime.MinValue. Other names, and platforms other than Windows,
        /// macOS and Linux, get the current time. The return type is nullable, but no path here
        /// returns null.
        /// </summary>
        public static DateTime? ReadTimeBeforeNextReminder(ApplicationName applicationName)
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                switch (applicationName)
                {
                    case ApplicationName.ApplicationUpdater:
                        return ReadRegistryKeyValueInCurrentUserAsDateTime(BELROFENInsightRootRegistrationKey, BELROFENInsightApplicationUpdaterTimeBeforeNextReminderRegistrationKey);
                    case ApplicationName.News:
                        return ReadRegistryKeyValueInCurrentUserAsDateTime(BELROFENInsightRootRegistrationKey, BELROFENInsightNewsTimeBeforeNextReminderRegistrationKey);
                    default:
                        break;
                }
            }
            else if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                throw new NotImplementedException(DefinitionsTable.OSXPlatformNotSupportedYet);
            }
            else if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Linux))
            {
                throw new NotSupportedException(DefinitionsTable.LinuxPlatformNotSupportedYet);
            }

            // Reached after the default case breaks out of the switch, so an unmatched
            // ApplicationName yields DateTime.Now rather than MinValue.
            return DateTime.Now;
        }

        /// <summary>
        /// True when the SkipThisVersion value is nonzero. The value must be a DWORD:
        /// CreateDefaultDirectoryAndEntries seeds 0d, which is stored as DWORD 0 and read back as a
        /// boxed int.
        /// </summary>
        public static bool ReadSkipThisVersionFlag()
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                // Unboxing with (int) throws NullReferenceException if the value is absent and
                // InvalidCastException if it is stored as a string. The helper itself throws when
                // the root key is missing.
                if ((int)ReadRegistryKeyValueInCurrentUserAsObject(BELROFENInsightRootRegistrationKey, BELROFENInsightSkipThisVersionRegistrationKey) != 0)
                    return true;

                return false;
            }
            else if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                throw new NotImplementedException(DefinitionsTable.OSXPlatformNotSupportedYet);
            }
            else if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Linux))
            {
                throw new NotSupportedException(DefinitionsTable.LinuxPlatformNotSupportedYet);
            }

            return false;
        }

        /// <summary>
        /// Generic string reader under HKEY_CURRENT_USER. It returns an empty string when either
        /// the subkey or the value is missing, and otherwise returns the value's ToString text.
        /// </summary>
        public static string ReadRegistryKeyFromCurrentUser(string subKey, string subKeyValue)
        {
            string result = string.Empty;

            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(subKey))
                {
                    if (key == null)
                        return result = string.Empty;

                    // GetValue is called twice, once for the null test and once for the text, so
                    // the value is read from the registry two times.
                    result = key.GetValue(subKeyValue) == null ? string.Empty : key.GetValue(subKeyValue).ToString();
                }
            }
            else if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                throw new NotImplementedException(DefinitionsTable.OSXPlatformNotSupportedYet);
            }
            else if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Linux))
            {
                throw new NotSupportedException(DefinitionsTable.LinuxPlatformNotSupportedYet);
            }

            return result;
        }

        /// <summary>
        /// Writes a string value at any per-user path, but gates the write on the fixed per-user
        /// root's path being absent under HKEY_LOCAL_MACHINE, not on keyFolderName. Like the other
        /// setters it returns false on each path that does not throw.
        /// </summary>
        public static bool SetRegistryKeyFromCurrentUser(string keyFolderName, string keyName, string keyValue)
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                using (RegistryKey key = RegistryEditor.ReadRegistryKeyFromLocalMachine(BELROFENInsightRootRegistrationKey))
                {
                    if (key == null)
                    {
                        RegistryEditor.CreateRegistryKeyInCurrentUser(keyFolderName, keyName, keyValue);
                    }
                }
            }
            else if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                throw new NotImplementedException(DefinitionsTable.OSXPlatformNotSupportedYet);
            }
            else if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Linux))
            {
                throw new NotSupportedException(DefinitionsTable.LinuxPlatformNotSupportedYet);
            }

            return false;
        } 

        /// <summary>
        /// Writes SkipThisVersion as a DWORD when given an int, under the same local-machine
        /// condition. ReadSkipThisVersionFlag then treats any nonzero number as set, so 1 and -1
        /// both read as true.
        /// </summary>
        public static bool SetSkipThisVersionFlag(int keyValue)
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                using (RegistryKey key = RegistryEditor.ReadRegistryKeyFromLocalMachine(BELROFENInsightRootRegistrationKey))
                {
                    if (key == null)
                    {
                        RegistryEditor.CreateRegistryKeyInCurrentUser(BELROFENInsightRootRegistrationKey, BELROFENInsightSkipThisVersionRegistrationKey, keyValue);
                    }
                }
            }
            else if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                throw new NotImplementedException(DefinitionsTable.OSXPlatformNotSupportedYet);
            }
            else if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Linux))
            {
                throw new NotSupportedException(DefinitionsTable.LinuxPlatformNotSupportedYet);
            }

            return false;
        } 

        /// <summary>
        /// Mirror of ReadSkipThisVersionFlag for the RemindLater value, with the same null and type
        /// rules for the cast.
        /// </summary>
        public static bool ReadRemindMeLaterFlag()
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                if ((int)ReadRegistryKeyValueInCurrentUserAsObject(BELROFENInsightRootRegistrationKey, BELROFENInsightRemindMeLaterRegistrationKey) != 0)
                    return true;

                return false; 
            }
            else if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                throw new NotImplementedException(DefinitionsTable.OSXPlatformNotSupportedYet);
            }
            else if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Linux))
            {
                throw new NotSupportedException(DefinitionsTable.LinuxPlatformNotSupportedYet);
            }

            return false;
        }

        /// <summary>
        /// Returns the stored news identifier. The cast gives null when the value is missing, and
        /// throws InvalidCastException if a non-string value was stored under that name.
        /// </summary>
        public static string ReadLocalNewsID()
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                return (string)ReadRegistryKeyValueInCurrentUserAsObject(BELROFENInsightRootRegistrationKey, BELROFENInsightNewsUpdateVersionRegistrationKey);
            }
            else if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                throw new NotImplementedException(DefinitionsTable.OSXPlatformNotSupportedYet);
            }
            else if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Linux))
            {
                throw new NotSupportedException(DefinitionsTable.LinuxPlatformNotSupportedYet);
            }

            return string.Empty;
        }

        /// <summary>
        /// Reads SoftwareUpdateState under the per-user root as a boolean, where zero is false and
        /// anything else is true. Convert.ToInt32 turns a missing value (null) into 0, so an absent
        /// entry reads as false. A string such as "1" is parsed to 1, and a non-numeric string
        /// throws FormatException.
        /// </summary>
        public static bool ReadSoftwareTestStateFromCurrentUser()
        {
            bool result;

            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(BELROFENInsightRootRegistrationKey))
                {
                    // A missing root key is reported as an exception here, not as false.
                    if (key == null)
                        throw new NullReferenceException("Key could not be found!");

                    result = Convert.ToInt32(key.GetValue(BELROFENInsightSoftwareUpdateStateRegistrationKey)) == 0 ? false : true;
                }
            }
            else if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                throw new NotImplementedException(DefinitionsTable.OSXPlatformNotSupportedYet);
            }
            else if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Linux))
            {
                throw new NotSupportedException(DefinitionsTable.LinuxPlatformNotSupportedYet);
            }
            else
            {
                // This else branch makes every path assign or return before the final line, which
                // the definite-assignment rule for result requires.
                return false;
            }

            return result;
        }

        /// <summary>
        /// Returns the registered version for BKConnect, PulseLabShop or DAQH, read as an object
        /// and cast to string, so a missing value gives null rather than empty. ApplicationUpdater
        /// and any other name return an empty string without touching the registry.
        /// </summary>
        public static string ReadRegisteredVersionToSkip(ApplicationName applicationName)
        {
            string result = string.Empty;

            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                switch (applicationName)
                {
                    // The updater has no registered-version value, so it returns early.
                    case ApplicationName.ApplicationUpdater:
                        return string.Empty;
                    case ApplicationName.BKConnect:
                        result = (string)ReadRegistryKeyValueInCurrentUserAsObject(BELROFENInsightRootRegistrationKey, BKConnectRegisteredVersionRegistrationKey);
                        break;
                    case ApplicationName.PulseLabShop:
                        result = (string)ReadRegistryKeyValueInCurrentUserAsObject(BELROFENInsightRootRegistrationKey, LabShopRegisteredVersionRegistrationKey);
                        break;
                    case ApplicationName.DAQH:
                        result = (string)ReadRegistryKeyValueInCurrentUserAsObject(BELROFENInsightRootRegistrationKey, DAQHRegisteredVersionRegistrationKey);
                        break;
                    default:
                        return string.Empty;
                }
            }
            else if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                throw new NotImplementedException(DefinitionsTable.OSXPlatformNotSupportedYet);
            }
            else if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Linux))
            {
                throw new NotSupportedException(DefinitionsTable.LinuxPlatformNotSupportedYet);
            }

            return result;
        }

        /// <summary>
        /// Generic string reader under HKEY_LOCAL_MACHINE, with the same rules as
        /// ReadRegistryKeyFromCurrentUser: a missing subkey or value gives an empty string.
        /// </summary>
        public static string ReadRegistryKeyFromLocalMachine(string subKey, string subKeyValue)
        {
            string result = string.Empty;

            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            { 
                using (RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(subKey))
                {
                    if (key == null)                    
                        return result = string.Empty;

                    // A DWORD value of 5 would come back as "5", and a multi-string value as its
                    // type name, because ToString is applied to whatever object GetValue returns.
                    result = key.GetValue(subKeyValue) == null ? string.Empty : key.GetValue(subKeyValue).ToString();
                }
            }
            else if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                throw new NotImplementedException(DefinitionsTable.OSXPlatformNotSupportedYet);
            }
            else if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Linux))
            {
                throw new NotSupportedException(DefinitionsTable.LinuxPlatformNotSupportedYet);
            }

            return result;
        }

        /// <summary>
        /// Tests for a subkey under HKEY_LOCAL_MACHINE. The result is null when the subkey does not
        /// exist, and the callers in this class only compare it with null.
        /// </summary>
        public static RegistryKey ReadRegistryKeyFromLocalMachine(string subKey)
        {
            RegistryKey result = null;

            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                // OpenSubKey opens the key read-only, so nothing is written to the local machine
                // hive.
                using (RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(subKey))
                {
                    result = key;
                }
            }
            else if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                throw new NotImplementedException(DefinitionsTable.OSXPlatformNotSupportedYet);
            }
            else if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Linux))
            {
                throw new NotSupportedException(DefinitionsTable.LinuxPlatformNotSupportedYet);
            }

            return result;
        }

        /// <summary>
        /// Opens or creates keyFolderName under HKEY_CURRENT_USER and writes one value, choosing
        /// the storage form from the runtime type of keyValue. A null keyValue returns before any
        /// platform check, so it never throws.
        /// </summary>
        public static void CreateRegistryKeyInCurrentUser(string keyFolderName, string keyName, object keyValue = null)
        {
            // Callers pass DateTime and int values boxed as object, so this check only skips a
            // null string or an explicit null.
            if (keyValue == null)
                return;

            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            { 
                // CreateSubKey creates any missing parent keys on the path in one call.
                using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(keyFolderName))
                {
                    if (key == null)
                        throw new NullReferenceException(DefinitionsTable.KeyCouldNotBeCreated);

                    switch (keyValue)
                    {
                        // SetValue without a kind stores a DateTime as a string made by ToString
                        // under the current culture. ReadRegistryKeyValueInCurrentUserAsDateTime
                        // parses it back with Convert.ToDateTime, so writing and reading need the
                        // same culture.
                        case DateTime value:
                            key.SetValue(keyName, value);
                            break;
                        // An int is stored as a DWORD, the form the (int) casts in the flag
                        // readers expect.
                        case int value:
                            key.SetValue(keyName, value);
                            break;
                        case string value:
                            key.SetValue(keyName, value);
                            break;
                        // With an explicit DWord kind, SetValue converts the double to an int, so
                        // the 0d seeds become DWORD 0. A fractional value is rounded during this
                        // conversion.
                        case Double value:
                            key.SetValue(keyName, value, RegistryValueKind.DWord);
                            break;
                        default:
                            // Any other type, such as long or bool, is rejected instead of being
                            // written as text.
                            throw new NotSupportedException("Datatype <" + keyValue.GetType().ToString() + "> not supported yet!");
                    }
                }
            }
            else if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                throw new NotImplementedException(DefinitionsTable.OSXPlatformNotSupportedYet);
            }
            else if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Linux))
            {
                throw new NotSupportedException(DefinitionsTable.LinuxPlatformNotSupportedYet);
            }
        }

        /// <summary>
        /// Reads a value under the per-user key and converts it to a DateTime. An empty string
        /// gives DateTime.MinValue, and a missing key throws.
        /// </summary>
        public static DateTime ReadRegistryKeyValueInCurrentUserAsDateTime(string keyFolderName, string keyName)
        {
            DateTime result = DateTime.MinValue;
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyFolderName))
                {
                    if (key == null)
                        throw new NullReferenceException(DefinitionsTable.KeyCouldNotBeFound);

                    // The as-cast yields null for non-string values, so only a stored empty string
                    // takes this early return. A missing value falls through to the conversion
                    // below.
                    if (key.GetValue(keyName) as string == string.Empty)
                        return DateTime.MinValue;

                    // Convert.ToDateTime returns DateTime.MinValue for null, so an absent value
                    // also yields MinValue. A non-empty string is parsed with the current culture
                    // and throws FormatException if it does not parse.
                    result = Convert.ToDateTime(key.GetValue(keyName));
                }
            }
            else if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                throw new NotImplementedException(DefinitionsTable.OSXPlatformNotSupportedYet);
            }
            else if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Linux))
            {
                throw new NotSupportedException(DefinitionsTable.LinuxPlatformNotSupportedYet);
            }

            return result;
        }

        /// <summary>
        /// Returns the raw object stored under the value name, or null when the value is missing.
        /// It throws when the key itself is missing, which is why CreateDefaultDirectoryAndEntries
        /// creates the key before its first call here.
        /// </summary>
        public static object ReadRegistryKeyValueInCurrentUserAsObject(string keyFolderName, string keyName)
        {
            object result = null;

            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            { 
                using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyFolderName))
                {
                    if (key == null)
                        throw new NullReferenceException("Key could not be found!");


                    // Leaves the type as stored: an int for a DWORD and a string for a string
                    // value, so callers must cast to match how the value was written.
                    result = key.GetValue(keyName);
                }
            }
            else if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                throw new NotImplementedException(DefinitionsTable.OSXPlatformNotSupportedYet);
            }
            else if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Linux))
            {
                throw new NotSupportedException(DefinitionsTable.LinuxPlatformNotSupportedYet);
            }

            return result;
        }

        /// <summary>
        /// Creates the per-user root key if needed, then adds each listed value only when it is
        /// absent, so existing user settings survive repeated calls. Reminder times, registered
        /// versions and the news ID are seeded as empty strings, and the three flags and
        /// SoftwareUpdateState as DWORD 0. It has no platform check.
        /// </summary>
        public static void CreateDefaultDirectoryAndEntries()
        {
            // OpenSubKey returns null for a missing key, and CreateSubKey then creates it. The
            // inner block is empty because creating the key is all it has to do.
            using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(RegistryEditor.BELROFENInsightRootRegistrationKey))
            {
                if (key == null)
                    using (RegistryKey keyC = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(RegistryEditor.BELROFENInsightRootRegistrationKey))
                    {
                        //new directory
                    }
            }

            // An empty-string seed, rather than a date, makes ReadTimeBeforeNextReminder return
            // DateTime.MinValue until a real time is stored.
            if (RegistryEditor.ReadRegistryKeyValueInCurrentUserAsObject(RegistryEditor.BELROFENInsightRootRegistrationKey, RegistryEditor.BELROFENInsightApplicationUpdaterTimeBeforeNextReminderRegistrationKey) == null)
            {
                RegistryEditor.CreateRegistryKeyInCurrentUser(RegistryEditor.BELROFENInsightRootRegistrationKey, RegistryEditor.BELROFENInsightApplicationUpdaterTimeBeforeNextReminderRegistrationKey, string.Empty);
            }

            if (RegistryEditor.ReadRegistryKeyValueInCurrentUserAsObject(RegistryEditor.BELROFENInsightRootRegistrationKey, RegistryEditor.BELROFENInsightRemindMeLaterRegistrationKey) == null)
            {
                // 0d goes down the Double branch of CreateRegistryKeyInCurrentUser and is stored
                // as DWORD 0, so ReadRemindMeLaterFlag can unbox it as an int and return false.
                RegistryEditor.CreateRegistryKeyInCurrentUser(RegistryEditor.BELROFENInsightRootRegistrationKey, RegistryEditor.BELROFENInsightRemindMeLaterRegistrationKey, 0d);
            }

            if (RegistryEditor.ReadRegistryKeyValueInCurrentUserAsObject(RegistryEditor.BELROFENInsightRootRegistrationKey, RegistryEditor.BELROFENInsightSkipThisVersionRegistrationKey) == null)
            {
                RegistryEditor.CreateRegistryKeyInCurrentUser(RegistryEditor.BELROFENInsightRootRegistrationKey, RegistryEditor.BELROFENInsightSkipThisVersionRegistrationKey, 0d);
            }

            if (RegistryEditor.ReadRegistryKeyValueInCurrentUserAsObject(RegistryEditor.BELROFENInsightRootRegistrationKey, RegistryEditor.BELROFENInsightSoftwareUpdateStateRegistrationKey) == null)
            {
                RegistryEditor.CreateRegistryKeyInCurrentUser(RegistryEditor.BELROFENInsightRootRegistrationKey, RegistryEditor.BELROFENInsightSoftwareUpdateStateRegistrationKey, 0d);
            }

            // Seeded as empty strings, so ReadRegisteredApplicationVersion and
            // ReadRegisteredVersionToSkip return an empty string for these products.
            if (RegistryEditor.ReadRegistryKeyValueInCurrentUserAsObject(RegistryEditor.BELROFENInsightRootRegistrationKey, RegistryEditor.LabShopRegisteredVersionRegistrationKey) == null) 
            {
                RegistryEditor.CreateRegistryKeyInCurrentUser(RegistryEditor.BELROFENInsightRootRegistrationKey, RegistryEditor.LabShopRegisteredVersionRegistrationKey, string.Empty);
            }

            if (RegistryEditor.ReadRegistryKeyValueInCurrentUserAsObject(RegistryEditor.BELROFENInsightRootRegistrationKey, RegistryEditor.BKConnectRegisteredVersionRegistrationKey) == null)
            {
                RegistryEditor.CreateRegistryKeyInCurrentUser(RegistryEditor.BELROFENInsightRootRegistrationKey, RegistryEditor.BKConnectRegisteredVersionRegistrationKey, string.Empty);
            }

            // NewsUpdateValidated is seeded as DWORD 0 in the same way as the flags above.
            var entry = RegistryEditor.ReadRegistryKeyValueInCurrentUserAsObject(RegistryEditor.BELROFENInsightRootRegistrationKey, RegistryEditor.BELROFENInsightNewsUpdateEvaluatedRegistrationKey);
            if (entry == null)
            {
                RegistryEditor.CreateRegistryKeyInCurrentUser(RegistryEditor.BELROFENInsightRootRegistrationKey, RegistryEditor.BELROFENInsightNewsUpdateEvaluatedRegistrationKey, 0d);
            }

            entry = RegistryEditor.ReadRegistryKeyValueInCurrentUserAsObject(RegistryEditor.BELROFENInsightRootRegistrationKey, RegistryEditor.BELROFENInsightNewsUpdateVersionRegistrationKey);
            if (entry == null)
            {
                RegistryEditor.CreateRegistryKeyInCurrentUser(RegistryEditor.BELROFENInsightRootRegistrationKey, RegistryEditor.BELROFENInsightNewsUpdateVersionRegistrationKey, string.Empty);
            }

            if (RegistryEditor.ReadRegistryKeyValueInCurrentUserAsObject(RegistryEditor.BELROFENInsightRootRegistrationKey, RegistryEditor.BELROFENInsightNewsTimeBeforeNextReminderRegistrationKey) == null)
            {
                RegistryEditor.CreateRegistryKeyInCurrentUser(RegistryEditor.BELROFENInsightRootRegistrationKey, RegistryEditor.BELROFENInsightNewsTimeBeforeNextReminderRegistrationKey, string.Empty);
            }
        }

        /// <summary>
        /// Returns true when the update-check-disable subkey exists under the WOW6432 path in
        /// HKEY_LOCAL_MACHINE, whatever values it holds. It has no platform check.
        /// </summary>
        public static bool IsApplicationInTestMode()
        {
            // The path is the base path, a backslash, then the subkey name, opened read-only.
            using (RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(BELROFENInsightRegistrationBasePath_WOW6432 + "\\" + BELROFENInsightSoftwareUpdateCheckDisable))
            {
                return key == null ? false : true;
            }
        }
    }
}
