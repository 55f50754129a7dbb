/*
 * Gives the application its per-user environment: it maps the operating system's installed UI
 * culture to one of three supported values, ensures a two-level folder under the user's local
 * application data, and creates or overwrites a small XML settings file there. Every settings path
 * comes from GetLocalUserSettingsFile, which creates missing folders first, so they exist before
 * the XML writer opens the file. ExitApplication ends the process, so callers do not resume after
 * it.
 */
using System.Globalization;
using System.IO;
using System.Xml;
using BELROFEN.Insight.Common;
using BELROFEN.Insight.Core.Services;

namespace BELROFEN.Insight.Core.Environment
{
    public class Environment
    {
        #region Fields

        private static readonly LoggerService _logger = new LoggerService();

        #endregion

        #region Methods

        // Culture
        public static EnvironmentCulture GetSystemCulture()
        {
            // InstalledUICulture is the culture the operating system was installed with, so a
            // culture changed later for the thread or the user does not change the result.
            var cultureInfo = CultureInfo.InstalledUICulture;
            _logger.Log("Installed culture info [" + cultureInfo + "]");

            var cultureName = cultureInfo.Name;
            _logger.Log("Culture name [" + cultureName + "]");

            if (cultureName == DefinitionsTable.CultureNameEnglishUnitedKingdom)
            {
                return EnvironmentCulture.en_GB;
            }

            if (cultureName == DefinitionsTable.CultureNameEnglighUnitedStates)
            {
                return EnvironmentCulture.en_US;
            }

            if (cultureName == DefinitionsTable.CultureNameEnglighDanish)
            {
                return EnvironmentCulture.en_DK;
            }

            // Any name that doesn't exactly match one of the three constants above ends in this
            // exception, which callers must catch.
            throw new CultureNotFoundException(cultureName);
        }

        // Settings
        public static string GetLocalUserSettingsFile()
        {
            var settingsFileName = DefinitionsTable.SettingsXmlFileName;
            // Plain concatenation works because the folder path always ends with a backslash.
            var settingsFilePath = GetLocalUserAppDataPath() + settingsFileName;
            _logger.Log("Settings filename path [" + settingsFilePath + "]");

            return settingsFilePath;
        }

        public static string GetLocalUserAppDataPath()
        {
            var directoryPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) +
                                "\\Example Vendor\\";
            _logger.Log("Local user application data path [" + directoryPath + "]");
            // These existence checks only decide whether a creation is logged;
            // Directory.CreateDirectory also succeeds when the folder already exists.
            if (!Directory.Exists(directoryPath))
            {
                _logger.Log("Creating directory [" + directoryPath + "]");
                Directory.CreateDirectory(directoryPath);
            }

            var appDirectoryPath = directoryPath + "BELROFEN Insight\\";
            _logger.Log("Full local user application data path [" + appDirectoryPath + "]");
            if (!Directory.Exists(appDirectoryPath))
            {
                _logger.Log("Creating directory [" + appDirectoryPath + "]");
                Directory.CreateDirectory(appDirectoryPath);
            }

            return appDirectoryPath;
        }

        public static void InitializeSettingsFile()
        {
            var settingsFilePath = GetLocalUserSettingsFile();
            _logger.Log("Initializing settings file [" + settingsFilePath + "]");
            // An existing file is left untouched so saved values survive restarts; only a missing
            // file gets the default content.
            if (File.Exists(settingsFilePath))
            {
                return;
            }


            CreateOrWriteToXml(settingsFilePath);
        }

        /// <summary>
        /// XmlWriter.Create truncates an existing file, so every call replaces the whole file with
        /// one element carrying the two attributes.
        /// </summary>
        private static void CreateOrWriteToXml(string settingsFilePath, string InfoDigest = "",string language = "English")
        {
            var settings = new XmlWriterSettings {Indent = true, OmitXmlDeclaration = true, NewLineOnAttributes = true};

            using (var writer = XmlWriter.Create(settingsFilePath, settings))
            {
                writer.WriteStartElement(DefinitionsTable.PULSELabShopSettingsElementName);
                writer.WriteAttributeString(DefinitionsTable.LanguageSettingsElementName, language);
                writer.WriteAttributeString(DefinitionsTable.InfoDigestSettingsElementName, InfoDigest);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Both attributes are rewritten together, so a caller changing only the language must pass
        /// the current digest too, or it resets to empty.
        /// </summary>
        public static void WriteToSettingsFile(string InfoDigest = "",string language = "English")
        {
            CreateOrWriteToXml(GetLocalUserSettingsFile(), InfoDigest, language);
        }

        #endregion

        public static void ExitApplication(int exitCode = 0)
        {
            // Environment.Exit ends the process with this code, so nothing after a call to this
            // method runs.
            System.Environment.ExitCode = exitCode;
            System.Environment.Exit(System.Environment.ExitCode);
        }
    }
}
