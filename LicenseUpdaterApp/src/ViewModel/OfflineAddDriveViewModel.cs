/*
 * First offline screen, which lists the removable drives that report ready and lets the user pick
 * one. Choosing a drive navigates to step one with the drive's name and clears the WndProcService
 * first-time flag, so a later drive arrival goes to step two instead of step one. CloseApp shuts
 * the application down.
 */
namespace LicenseUpdaterApp.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Windows.Input;

    /// <summary>
    /// View model for adding license updates
    /// </summary>
    internal class OfflineAddDriveViewModel : ObservableObject
    {
        private readonly Action<object> _navigate;
        private DriveInfo selectedDrive;

        public ICommand SelectDrive { get; set; }

        public ICommand CloseApp { get; set; }

        /// <inheritdoc />
        public OfflineAddDriveViewModel(Action<object> navigate)
        {
            // SelectDrive stays disabled until a drive is selected; WPF re-queries CanExecute
            // through CommandManager, so no explicit notification is needed.
            SelectDrive = new RelayCommand(() => this.SelectDriveToUse(), () => this.SelectedDrive != null);
            CloseApp = new RelayCommand(() => this.CloseApplication());
            this._navigate = navigate;

            this.LoadDrives();
        }

        private void SelectDriveToUse()
        {
            this._navigate(new KeyValuePair<string, string>("1", this.SelectedDrive.Name));
            // Cleared after navigating so that any later DBT_DEVICEARRIVAL message routes to step
            // two.
            WndProcService.UpdateFirstTime();
        }

        private void CloseApplication()
        {
            System.Windows.Application.Current.Shutdown();
        }

        public ObservableCollection<DriveInfo> DrivesList { get; set; }

        private void LoadDrives()
        {
            ObservableCollection<DriveInfo> driveList = new ObservableCollection<DriveInfo>();

            DriveInfo[] allDrives = DriveInfo.GetDrives();
            foreach (DriveInfo d in allDrives)
            {
                if (d.DriveType == DriveType.Removable)
                {
                    if (d.IsReady)
                    {
                        driveList.Add(d);
                    }
                }
            }

            // An empty result is stored as null rather than an empty collection; DrivesList is
            // assigned only here, in the constructor, and raises no change notification.
            if (driveList.Count > 0)
            {
                this.DrivesList = driveList;
            }
            else
            {
                this.DrivesList = null;
            }
        }

        public DriveInfo SelectedDrive
        {
            get
            {
                return this.selectedDrive;
            }
            set
            {
                // Assigning the drive that is already selected raises no notification.
                if (this.selectedDrive != value)
                {
                    this.selectedDrive = value;
                    this.RaisePropertyChanged("SelectedDrive");
                }
            }
        }
    }
}
