/*
 * Step one of the offline flow. It lists host IDs with their dates from MachineInformation, and
 * for the selected rows writes an Internet shortcut file named LicenseDownload.url to the root of
 * the chosen drive. The selected IDs and dates are packed into the URL fragment after '#'. A
 * notification then reports the file path.
 */
namespace LicenseUpdaterApp.ViewModel
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Windows.Input;
    using LicenseUpdaterStandard.Utilities;

    /// <summary>
    /// View model for offline upgrade step 1
    /// </summary>
    internal class OfflineStepOneViewModel : ObservableObject
    {
        private readonly DriveInfo _selectedDrive;
        private readonly Action<object> _navigate;
        private IList selectedHostIds;

        public ICommand GenerateHostFile { get; set; }

        public ICommand CloseApp { get; set; }

        /// <inheritdoc />
        public OfflineStepOneViewModel(Action<object> navigate, string driveLetter)
        {
            // GenerateHostFile is enabled once the grid has supplied a non-null SelectedHostIds
            // list.
            GenerateHostFile = new RelayCommand(() => this.GenerateHostFileToDrive(), () => this.SelectedHostIds != null);
            CloseApp = new RelayCommand(() => this.CloseApplication());
            this._navigate = navigate;
            this._selectedDrive = new DriveInfo(driveLetter);
            this.LoadHostIDs();
        }

        private void GenerateHostFileToDrive()
        {
            string hostIDnDate = "";
            // The selection list is untyped, so each item is cast to the same pair type that
            // HostIdList holds.
            foreach (KeyValuePair<string, DateTime> host in this.SelectedHostIds)
            {
                // Each host adds "id&date&", where the date is the first ten characters of
                // DateTime.ToString() in the current culture; for hosts A1 and B2 this gives
                // "A1&d1&B2&d2&".
                hostIDnDate += host.Key + "&" + host.Value.ToString().Substring(0, 10) + "&";
            }

            // Drops the trailing '&', so the example becomes "A1&d1&B2&d2".
            hostIDnDate = hostIDnDate.Substring(0, hostIDnDate.Length - 1);
            // File.Create overwrites any existing shortcut of the same name in the drive root.
            string filePath = new DirectoryInfo(
                this._selectedDrive.RootDirectory.ToString()) + "\\LicenseDownload.url";
            using (StreamWriter sw = new StreamWriter(File.Create(filePath)))
            {
                sw.Write(
                    "[InternetShortcut]" +
                    "\n\nURL=https://update.example/licenseupdater/#" + 
                    hostIDnDate);
            }

            Utilities.Notification(Properties.Resources.Title, filePath + Properties.Resources.URLCreated + "\n" + Properties.Resources.URLCreatedUnplug);
        }

        private void CloseApplication()
        {
            System.Windows.Application.Current.Shutdown();
        }

        public ObservableCollection<KeyValuePair<string, DateTime>> HostIdList { get; set; }

        private void LoadHostIDs()
        {
            ObservableCollection<KeyValuePair<string, DateTime>>
                hostIDsList = new ObservableCollection<KeyValuePair<string, DateTime>>();

            // Copies each pair into a collection owned by this view model, which the grid then
            // binds to.
            foreach (KeyValuePair<string, DateTime> id in MachineInformation.GetHostIds())
            {
                hostIDsList.Add(new KeyValuePair<string, DateTime>(id.Key, id.Value));
            }

            this.HostIdList = hostIDsList;
        }

        public IList SelectedHostIds
        {
            get
            {
                return this.selectedHostIds;
            }
            set
            {
                if (this.selectedHostIds != value)
                {
                    this.selectedHostIds = value;
                    this.RaisePropertyChanged("SelectedHostIds");
                }
            }
        }
    }
}
