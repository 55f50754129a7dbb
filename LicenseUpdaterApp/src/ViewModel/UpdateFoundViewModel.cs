/*
 * Online-mode screen listing the host IDs for which updates were found. Upgrade, enabled once rows
 * are selected, runs Updater.GetLicensesFromFNOC on a background task under a wait cursor. On
 * success it notifies the user, removes every row from the list on the UI thread, and clears the
 * selection.
 */
namespace LicenseUpdaterApp.ViewModel
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using LicenseUpdaterApp.Views;
    using LicenseUpdaterStandard.LicenseManagement;
    using LicenseUpdaterStandard.Utilities;

    /// <summary>
    /// View model for showing found upgrades
    /// </summary>
    internal class UpdateFoundViewModel : ObservableObject
    {
        private IList selectedHostIds;

        public ObservableCollection<KeyValuePair<string, DateTime>> HostIdList { get; set; }

        public ICommand CloseApp { get; set; }

        public ICommand Upgrade { get; set; }

        /// <inheritdoc />
        public UpdateFoundViewModel(ObservableCollection<KeyValuePair<string, DateTime>> updatesForHostID)
        {
            CloseApp = new RelayCommand(() => this.CloseApplication());
            // The async lambda becomes an async void Action inside RelayCommand, so Execute
            // returns before the upgrade finishes.
            Upgrade = new RelayCommand(async () => await this.UpgradeLicenses(), () => this.SelectedHostIds != null);

            this.HostIdList = updatesForHostID;
        }

        private void CloseApplication()
        {
            System.Windows.Application.Current.Shutdown();
        }

        private async Task UpgradeLicenses()
        {
            await Task.Factory.StartNew(() =>
            {
                using (new WaitCursor())
                {
                    // Runs on a thread-pool thread, which is why the notification and the cursor
                    // change both go through the dispatcher.
                    bool updated = Updater.GetLicensesFromFNOC(this.SelectedHostIds);

                    if (updated)
                    {
                        Utilities.Notification(Properties.Resources.Title, Properties.Resources.SelectedLicensesUpgraded);

                        // Iterates over a copy because removing from HostIdList while enumerating
                        // it would throw; each removal is dispatched to the UI thread, which owns
                        // the bound collection.
                        var items = new List<KeyValuePair<string, DateTime>>(this.HostIdList);
                        foreach (var item in items)
                        {
                            System.Windows.Application.Current.Dispatcher.Invoke(() =>
                            {
                                this.HostIdList.Remove(item);
                            });
                        }

                        // Clearing the selection disables Upgrade again; when the update fails,
                        // the list and selection are left unchanged.
                        this.SelectedHostIds = null;
                    }
                }
            });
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
