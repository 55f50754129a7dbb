/*
 * Step two of the offline flow: the user picks a downloaded .lic or .zip file and Updater installs
 * it. For a .lic file the notification reflects Updater's boolean result. For a .zip it lists the
 * names Updater returns, or shows the older-or-same message when none were installed. After either
 * kind is handled the application shuts down. Unlike the other view models, this one raises no
 * property-change notifications.
 */
namespace LicenseUpdaterApp.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using LicenseUpdaterStandard.LicenseManagement;
    using Microsoft.Win32;

    /// <summary>
    /// View model for offline upgrade step 2
    /// </summary>
    internal class OfflineStepTwoViewModel
    {
        private readonly Action<object> _navigate;
        private DriveInfo _selectedDrive;

        public ICommand Previous { get; set; }

        public ICommand Upgrade { get; set; }

        public ICommand CloseApp { get; set; }

        /// <inheritdoc />
        public OfflineStepTwoViewModel(Action<object> navigate, string driveLetter)
        {
            Previous = new RelayCommand(() => this.OnPrevious());
            Upgrade = new RelayCommand(() => this.UpgradeLicense());
            CloseApp = new RelayCommand(() => this.CloseApplication());
            this._navigate = navigate;
            this._selectedDrive = new DriveInfo(driveLetter);
        }

        private void OnPrevious()
        {
            // Navigating with key "1" builds a new step-one view model, which reloads the host IDs
            // for the same drive.
            this._navigate(new KeyValuePair<string, string>("1", this._selectedDrive.Name));
        }

        private void UpgradeLicense()
        {
            OpenFileDialog fileOpenDialog = new OpenFileDialog();
            fileOpenDialog.Multiselect = false;
            fileOpenDialog.Title = Properties.Resources.FileExplorerUpgradeTitle;
            // The filter offers only the two handled extensions, but a typed file name can still
            // bypass it, and the final branch handles that case.
            fileOpenDialog.Filter = "License file (*.lic)|*.lic|Zip archive (*.zip)|*.zip";

            if (fileOpenDialog.ShowDialog() == true)
            {
                FileInfo file = new FileInfo(fileOpenDialog.FileName);
                if (file.Extension == ".lic")
                {
                    // A false result is reported with the OlderOrSame message.
                    if (Updater.InstallLicenseUpdateFile(file))
                    {
                        Utilities.Notification(
                            Properties.Resources.Title,
                            Properties.Resources.SelectedLicenseUpgraded);
                    }
                    else
                    {
                        Utilities.Notification(
                            Properties.Resources.Title,
                            Properties.Resources.OlderOrSame);
                    }
                }
                else if (file.Extension == ".zip")
                {
                    List<string> installedUpdates = Updater.InstallLicenseUpdateZipFile(file);
                    if (installedUpdates.Count > 0)
                    {
                        // Starts with two line breaks so that the names appear below the resource
                        // text, one per line; names a and b give "\n\na\nb\n".
                        string notificationMessage = "\n\n";
                        foreach (string name in installedUpdates)
                        {
                            notificationMessage += name + "\n";
                        }

                        Utilities.Notification(
                            Properties.Resources.Title,
                            Properties.Resources.SelectedZipInstalled + notificationMessage);
                    }
                    else
                    {
                        Utilities.Notification(
                            Properties.Resources.Title,
                            Properties.Resources.OlderOrSame);
                    }
                }
                else
                {
                    // After the warning, the dialog reopens; the return skips the shutdown below,
                    // so only a successful pick in that retry ends the app.
                    Utilities.Notification(Properties.Resources.Title, Properties.Resources.WrongFileFormat);
                    this.UpgradeLicense();
                    return;
                }

                // Reached after any .lic or .zip has been processed, whether or not anything was
                // installed; cancelling the dialog leaves the window open.
                System.Windows.Application.Current.Shutdown();
            }
        }

        private void CloseApplication()
        {
            System.Windows.Application.Current.Shutdown();
        }
    }
}
