using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Collections.Specialized;
using System.Text.RegularExpressions;
using PrideRia.App.Settings;

namespace PrideRia.Services
{
    /// <summary>
    /// Various utility functions providing path translation between absolute and relative
    /// and providing conformity support and User Interface support
    /// </summary>
    public static class PathUtil
    {
        #region Default Paths
        /// <summary>
        /// Errors are swallowed. Null or empty names are ignored.
        /// </summary>
        public static void SafeKill(string FileName)
        {
            if (FileName == null)
            {
                return;
            }
            try
            {
                if (!string.IsNullOrEmpty(FileName))
                {
                    File.Delete(FileName);
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Each file is tried on its own, so one failure does not stop the rest.
        /// </summary>
        public static void SafeKill(List<string> fileNames)
        {
            if (fileNames == null)
            {
                return;
            }
            foreach (string FileName in fileNames)
            {
                try
                {
                    File.Delete(FileName);
                }
                catch
                { }
            }
        }

        /// <summary>
        /// GetTempFileName creates an empty file, so the returned name already exists and must be
        /// deleted later.
        /// </summary>
        public static string NewTempName()
        {
            return Path.GetTempFileName();
        }

        /// <summary>
        /// Shared by all users. The resource suffix is appended by plain concatenation, so it must
        /// start with a separator. Returns an empty string on failure.
        /// </summary>
        public static string GetAppDataPath()
        {
            string sPath = string.Empty;
            try
            {
                string dir = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                dir += Resources2.StringResource223();

                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);
                sPath = dir;
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e);
            }
            return sPath;
        }

        /// <summary>
        /// Per-user counterpart of GetAppDataPath, with the same suffix and failure behavior.
        /// </summary>
        public static string GetUserDataPath()
        {
            string sPath = string.Empty;
            try
            {
                string dir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                dir += Resources2.StringResource223();

                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);
                sPath = dir;
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e);
            }
            return sPath;
        }

        public static string GetPersonalPath()
        {
            string sPath = string.Empty;
            try
            {
                sPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                // SPath is set before the folder is created, so if creation fails the path is
                // still returned.
                sPath += @"\Calvevan";
                if (!Directory.Exists(sPath))
                    Directory.CreateDirectory(sPath);
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e);
            }
            return sPath;
        }

        public static string GetReportFolder()
        {
            try
            {
                // If GetUserDataPath failed, only the resource suffix is left. The same holds for
                // the folder methods below.
                string sPath = GetUserDataPath() + Resources2.StringResource349();
                if (!Directory.Exists(sPath))
                    Directory.CreateDirectory(sPath);
                return sPath;
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e);
                return string.Empty;
            }
        }

        public static string GetMeasurementSetupFolder()
        {
            try
            {
                string sPath = GetUserDataPath() + Resources2.StringResource307();
                if (!Directory.Exists(sPath))
                    Directory.CreateDirectory(sPath);
                return sPath;
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e);
                return string.Empty;
            }
        }

        /// <summary>
        /// Below the shared folder; report and setup folders are per user.
        /// </summary>
        public static string GetMicrophoneFolder()
        {
            try
            {
                string sPath = GetAppDataPath() + Resources2.StringResource313();
                if (!Directory.Exists(sPath))
                    Directory.CreateDirectory(sPath);
                return sPath;
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e);
                return string.Empty;
            }
        }

        public static string GetDeviceSetupFolder()
        {
            try
            {
                string sPath = GetAppDataPath() + Resources2.StringResource263();
                if (!Directory.Exists(sPath))
                    Directory.CreateDirectory(sPath);
                return sPath;
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e);
                return string.Empty;
            }
        }
        #endregion

        #region Relative Path Functions
        /// <summary>
        /// Creates a relative path from one file or folder to another. 
        /// </summary>
        /// <param name="fromDirectory">Contains the directory that defines the start of the relative path.</param>
        /// <param name="toPath">Contains the path that defines the endpoint of the relative path.</param>
        /// <returns>The relative path from the start directory to the end path.</returns>
        public static string RelativePathTo(string fromDirectory, string toPath)
        {
            if (fromDirectory == null)
                throw new ArgumentNullException("fromDirectory");

            if (toPath == null)
                throw new ArgumentNullException("toPath");

            // Only when both paths are rooted are the roots compared. Different roots such as C:\
            // and D:\ cannot be bridged, so toPath is returned.
            bool isRooted = (Path.IsPathRooted(fromDirectory) && Path.IsPathRooted(toPath));

            if (isRooted)
            {
                bool isDifferentRoot = (string.Compare(Path.GetPathRoot(fromDirectory), Path.GetPathRoot(toPath), true) != 0);

                if (isDifferentRoot)
                    return toPath;
            }

            var relativePath = new StringCollection();
            // Splits only on DirectorySeparatorChar, so '/' stays inside a segment.
            string[] fromDirectories = fromDirectory.Split(Path.DirectorySeparatorChar);

            string[] toDirectories = toPath.Split(Path.DirectorySeparatorChar);

            int length = Math.Min(fromDirectories.Length, toDirectories.Length);

            int lastCommonRoot = -1;

            // find common root
            int x;
            for (x = 0; x < length; x++)
            {
                // Case-insensitive, as for Windows paths.
                if (string.Compare(fromDirectories[x], toDirectories[x], true) != 0)
                    break;

                lastCommonRoot = x;
            }

            // No common first segment returns toPath unchanged, and so does an empty toPath (a
            // rooted Unix path starts with an empty segment that an empty toPath would match).
            if (lastCommonRoot == -1 || toPath.Length == 0)
                return toPath;

            // add up directories
            for (int i = lastCommonRoot + 1; i < fromDirectories.Length; i++)
            {
                // Empty segments from a trailing separator add no "..". Example: from
                // C:\Data\Setups to C:\Data\Mics\a.xml gives ..\Mics\a.xml. Identical paths give
                // an empty string.
                if (fromDirectories[i].Length > 0)
                    relativePath.Add("..");
            }

            // add down directories
            for (int i = lastCommonRoot + 1; i < toDirectories.Length; i++)
            {
                if (!string.IsNullOrEmpty(toDirectories[i]))
                    relativePath.Add(toDirectories[i]);
            }

            var relativeParts = new string[relativePath.Count];

            relativePath.CopyTo(relativeParts, 0);

            string newPath = string.Join(Path.DirectorySeparatorChar.ToString(), relativeParts);

            return newPath;
        }

        /// <summary>
        /// Create a relative path to a specified file
        /// </summary>
        /// <param name="FilePath">File Path to relate to the folder path</param>
        /// <param name="FolderPath">User Data Folder to relate the file path to</param>
        /// <returns>A relative path to the file relative from the program's user data folder</returns>
        public static string GetRelativePath(string FilePath, string FolderPath)
        {
            string path = string.Empty;
            try
            {
                // Argument order is swapped here: the folder is the start, the file is the target.
                // On an exception the result is empty.
                path = RelativePathTo(FolderPath, FilePath);
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
            return path;
        }

        /// <summary>
        /// Create a canonincal (absolute) path from a relative file name
        /// </summary>
        /// <param name="FilePath">Relative or Canonical File Path</param>
        /// <param name="FolderPath">Path to the relative root folder</param>
        /// <returns>Full file path canonical</returns>
        public static string GetCanonicalPath(string FilePath, string FolderPath)
        {
            string path = FilePath;
            try
            {
                // Rooted paths are returned as given. Path.Combine does not resolve ".." segments.
                if (!Path.IsPathRooted(FilePath))
                {
                    path = Path.Combine(FolderPath, FilePath);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
            return path;
        }
        #endregion

        #region File Support

        /// <summary>
        /// Check if a file exists and provide a postfix if it does override is not permitted in the settings
        /// </summary>
        /// <param name="Prefix">Prefix of the filename to provide</param>
        /// <param name="DefaultName">Default filename to provide</param>
        /// <returns>A filename that does not exist in the setup folder</returns>
        public static string NewFileName(string Prefix, string DefaultName)
        {
            return NewFileName(Prefix, DefaultName, ".xml");
        }

        /// <summary>
        /// Check if a file exists and provide a postfix if it does override is not permitted in the settings
        /// </summary>
        /// <param name="Prefix">Prefix of the filename to provide</param>
        /// <param name="DefaultName">Default filename to provide</param>
        /// <param name="Extension">File extension to search for like .txt .dmd .hpt which must be there to avoid false positive detection</param>
        /// <returns>A filename that does not exist in the setup folder</returns>
        public static string NewFileName(string Prefix, string DefaultName, string Extension)
        {
            string NewName = DefaultName;
            try
            {
                string SavePrefix = Prefix;
                // An empty prefix falls back to DefaultName, which is not validated.
                if (string.IsNullOrWhiteSpace(SavePrefix))
                {
                    SavePrefix = DefaultName;
                }
                else if (!IsValidFileName(SavePrefix))
                {
                    SavePrefix = MakeValidFileName(SavePrefix);
                }
                // With alwaysOverride at its default of true, a postfix is added even if the plain
                // name is free. The result has no folder and no extension.
                if (File.Exists(Settings.Instance().DataDir + "\\" + SavePrefix + Extension) ||
                    Settings.Instance().ReadSetting("alwaysOverride", true))
                {
                    int i = GetFilePostfix(SavePrefix, 1, Extension);
                    NewName = string.Format("{0}_{1:D3}", SavePrefix, i);
                }
                else
                {
                    NewName = SavePrefix;
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e);
            }
            return NewName;
        }

        /// <summary>
        /// Get a file Postfix from the FileName String
        /// Uses the default extension for searching the file existance
        /// </summary>
        /// <param name="FileName">Filename to search</param>
        /// <param name="StartNo">Starting Postfix number</param>
        /// <returns>The End Postfix number to be used</returns>
        public static int GetFilePostfix(string FileName, int StartNo)
        {
            return GetFilePostfix(FileName, StartNo, ".xml");
        }

        /// <summary>
        /// Get a file Postfix from the FileName String
        /// </summary>
        /// <param name="FileName">Filename to search</param>
        /// <param name="StartNo">Starting Postfix number</param>
        /// <param name="Extension">File extension to search for like .txt .dmd .hpt which must be there to avoid false positive detection</param>
        /// <returns>The End Postfix number to be used</returns>
        public static int GetFilePostfix(string FileName, int StartNo, string Extension)
        {
            // Probes FileName_NNN plus Extension from StartNo upward. If name_001.xml and
            // name_002.xml exist, this returns 3. D3 is a minimum width, so 1000 prints four
            // digits.
            int RetVal = StartNo;
            try
            {
                string dirPath = string.Empty;
                //Check if the path is already included in the file name
                if (!FileName.Contains("\\"))
                    dirPath = Settings.Instance().DataDir + "\\";

                // Stops at the first gap: with _001 and _003 present, this returns 2.
                while (File.Exists(dirPath + FileName + "_" + RetVal.ToString("D3") + Extension))
                {
                    RetVal++;
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e);
            }
            return RetVal;
        }
        #endregion

        #region User Interface Support
        /// <summary>
        /// Shows an Open file Dialog
        /// </summary>
        /// <param name="Title">Title to show in the dialog</param>
        /// <param name="Filter">Filter to apply e.g. "Wave files (*.wav)|*.wav"</param>
        /// <returns>Selected file name</returns>
        public static string FileOpenDialog(string Title, string Filter = "Wave files (*.wav)|*.wav")
        {
            string sFileName = string.Empty;
            try
            {
                using (OpenFileDialog OpenDialog = new OpenFileDialog())
                {
                    OpenDialog.Title = Title;
                    OpenDialog.Filter = Filter;
                    OpenDialog.InitialDirectory = Settings.Instance().DataDir;
                    OpenDialog.CheckFileExists = true;
                    OpenDialog.CheckPathExists = true;
                    OpenDialog.AddExtension = true;
                    OpenDialog.AutoUpgradeEnabled = true;
                    // Wav stays the default extension even when another filter is passed.
                    OpenDialog.DefaultExt = "wav";
                    OpenDialog.Multiselect = false;
                    // The process current directory is restored after the dialog, while DataDir is
                    // updated below.
                    OpenDialog.RestoreDirectory = true;
                    OpenDialog.SupportMultiDottedExtensions = true;
                    OpenDialog.FileName = string.Empty;
                    DialogResult result = OpenDialog.ShowDialog();
                    if (result == DialogResult.OK)
                    {
                        // The next dialog then opens in the folder last used. Cancel returns an
                        // empty string.
                        Settings.Instance().DataDir = Path.GetDirectoryName(OpenDialog.FileName);
                        sFileName = OpenDialog.FileName;
                    }
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e);
            }
            return sFileName;
        }

        /// <summary>
        /// Shows an Save file Dialog
        /// </summary>
        /// <param name="Title">Title to show in the dialog</param>
        /// <param name="DefaultName">File name suggestion</param>
        /// <param name="Filter">Filter to apply e.g. "Wave files (*.wav)|*.wav"</param>
        /// <returns>Selected file name</returns>
        public static string FileSaveDialog(string Title, string DefaultName, string Filter = "Wave files (*.wav)|*.wav")
        {
            string sFileName = string.Empty;
            try
            {
                using (SaveFileDialog SaveFileDlg = new SaveFileDialog())
                {
                    SaveFileDlg.Title = Title;
                    SaveFileDlg.Filter = Filter;
                    SaveFileDlg.FilterIndex = 1;
                    // This removes "File does not exist" errors for the file dialog when using 
                    // Default file names with full path in them
                    string dir = Path.GetDirectoryName(DefaultName);
                    // A folder inside DefaultName takes priority over DataDir.
                    SaveFileDlg.InitialDirectory = !string.IsNullOrEmpty(dir) ? dir : Settings.Instance().DataDir;
                    SaveFileDlg.RestoreDirectory = true;
                    SaveFileDlg.AddExtension = true;
                    SaveFileDlg.AutoUpgradeEnabled = true;
                    SaveFileDlg.DefaultExt = "wav";
                    SaveFileDlg.OverwritePrompt = true;
                    SaveFileDlg.FileName = DefaultName;

                    DialogResult result = SaveFileDlg.ShowDialog();
                    if (result == DialogResult.OK)
                    {
                        // DataDir is updated before the empty-name check.
                        Settings.Instance().DataDir = Path.GetDirectoryName(SaveFileDlg.FileName);
                        if (SaveFileDlg.FileName != string.Empty)
                        {
                            sFileName = SaveFileDlg.FileName;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e);
            }
            return sFileName;
        }

        /// <summary>
        /// Shows a multiple file open Dialog
        /// </summary>
        /// <param name="Title">Title to show in the dialog</param>
        /// <param name="Filter">Filter to apply e.g. "Wave files (*.wav)|*.wav"</param>
        /// <returns>Selected file name</returns>
        public static string[] FilesOpenDialog(string Title, string Filter = "Wave files (*.wav)|*.wav")
        {
            // Cancel returns an empty array, not null.
            string[] sFileName = new string[0];
            try
            {
                using (OpenFileDialog OpenDialog = new OpenFileDialog())
                {
                    OpenDialog.Title = Title;
                    OpenDialog.Filter = Filter;
                    OpenDialog.InitialDirectory = Settings.Instance().DataDir;
                    OpenDialog.CheckFileExists = true;
                    OpenDialog.CheckPathExists = true;
                    OpenDialog.AddExtension = true;
                    OpenDialog.AutoUpgradeEnabled = true;
                    OpenDialog.DefaultExt = "wav";
                    OpenDialog.Multiselect = true;
                    OpenDialog.RestoreDirectory = true;
                    OpenDialog.SupportMultiDottedExtensions = true;
                    OpenDialog.FileName = string.Empty;
                    DialogResult result = OpenDialog.ShowDialog();
                    if (result == DialogResult.OK)
                    {
                        // FileName is the first selected file; all files come from one folder.
                        Settings.Instance().DataDir = Path.GetDirectoryName(OpenDialog.FileName);
                        sFileName = OpenDialog.FileNames;
                    }
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e);
            }
            return sFileName;
        }

        /// <summary>
        /// Shows a folder search Dialog
        /// </summary>
        /// <param name="Title">Title to show in the dialog</param>
        /// <returns>Selected folder name</returns>
        public static string GetFolder(string Title)
        {
            string sFileName = string.Empty;
            try
            {
                FolderBrowserDialog FolderDlg = new FolderBrowserDialog();
                FolderDlg.SelectedPath = Settings.Instance().DataDir;
                FolderDlg.ShowNewFolderButton = true;
                FolderDlg.Description = Title;
                // Cancel returns an empty string, and DataDir is not changed here.
                DialogResult result = FolderDlg.ShowDialog();
                if (result == DialogResult.OK)
                {
                    sFileName = FolderDlg.SelectedPath;
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e);
            }
            return sFileName;
        }
        #endregion

        #region File Name Helper Functions
        /// <summary>
        /// Check if the filename is a valid filename for use
        /// </summary>
        /// <param name="Name">File Name to check</param>
        /// <returns>Returns true if it is valid</returns>
        public static bool IsValidFileName(string Name)
        {
            // Also rejects '&' and ','. Reserved names must match the whole name,
            // case-insensitive: "con" fails, "con.txt" passes, and "." and ".." fail.
            string invalidChars = new string(Path.GetInvalidFileNameChars());
            string reservedWords = @"^(CON|PRN|AUX|CLOCK\$|NUL|COM\d|LPT\d|\.\.?)$";
            bool valid = true;
            if (string.IsNullOrEmpty(Name))
            {
                valid = false;
            }
            else if (Regex.IsMatch(Name, @"[\&," + invalidChars + @"]+"))
            {
                valid = false;
            }
            else if (Regex.IsMatch(Name, reservedWords, RegexOptions.IgnoreCase))
            {
                valid = false;
            }
            return valid;
        }
        /// <summary>
        /// Correct the filename to be a valid format
        /// </summary>
        /// <param name="Name">File Name to check</param>
        /// <returns>Returns a valid file name, it there was an invalid part this is now surrounded by "-part-"</returns>
        public static string MakeValidFileName(string Name)
        {
            string invalidChars = new string(Path.GetInvalidFileNameChars());
            string reservedWords = @"^(CON|PRN|AUX|CLOCK\$|NUL|COM\d|LPT\d|\.\.?)$";

            string validName = Name;

            try
            {
                // Only one rule applies. Each run of bad characters becomes one "-part-", so
                // "a/b:c" gives "a-part-b-part-c". "CON" gives "-part-CON", and empty gives
                // "unnamed".
                if (string.IsNullOrEmpty(validName))
                {
                    validName = "unnamed";
                }
                else if (Regex.IsMatch(Name, @"[\&," + invalidChars + @"]+"))
                {
                    validName = Regex.Replace(validName, @"[\&," + invalidChars + @"]+", "-part-");
                }
                else if (Regex.IsMatch(Name, reservedWords, RegexOptions.IgnoreCase))
                {
                    validName = "-part-" + validName;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
            return validName;
        }

        /// <summary>
        /// Check the file extension of a filename
        /// </summary>
        /// <param name="FileName">File Name to check</param>
        /// <returns>Returns true if the file extenstion is valid</returns>
        public static bool HasValidExtension(string FileName)
        {
            bool validExt = false;
            // The comparison ignores case. No extension gives false.
            string ext = Path.GetExtension(FileName);
            if (!string.IsNullOrEmpty(ext))
            {
                if (ext.ToLower() == ".wav" || ext.ToLower() == ".wave" || ext.ToLower() == ".log" || ext.ToLower() == ".dbl")
                {
                    validExt = true;
                }
            }
            return validExt;
        }
        #endregion
    }
}
