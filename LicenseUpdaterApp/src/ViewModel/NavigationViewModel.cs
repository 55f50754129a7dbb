/*
 * Drives the offline flow by swapping SelectedViewModel. ChangeView is handed to each child view
 * model and to WndProcService as their navigation callback. They pass a string pair: key "1" opens
 * step one and "2" opens step two for the drive named in the value, while "NoUSB" returns to drive
 * selection.
 */
namespace LicenseUpdaterApp.ViewModel
{
    using System.Collections.Generic;

    /// <summary>
    /// View model for navigation
    /// </summary>
    internal class NavigationViewModel : ObservableObject
    {
        /// <summary>
        /// Keeping this field holds the device-change listener and its hidden window for as long as
        /// this view model lives.
        /// </summary>
        private WndProcService wndProcService;
        private object selectedViewModel;
     
        public object SelectedViewModel
        {
            get
            {
                return this.selectedViewModel;
            }

            set
            {
                this.selectedViewModel = value;
                RaisePropertyChanged("SelectedViewModel");
            }
        }

        /// <inheritdoc />
        public NavigationViewModel()
        {
            this.wndProcService = new WndProcService(this.ChangeView);
            this.SelectedViewModel = new OfflineAddDriveViewModel(this.ChangeView);
        }

        private void ChangeView(object obj)
        {
            // Keys not handled below leave the current view unchanged; the cast throws if obj is
            // not a string pair.
            var value = (KeyValuePair<string, string>)obj;
            if (value.Key == "1")
            {
                this.SelectedViewModel = new OfflineStepOneViewModel(this.ChangeView, value.Value);
            }
            else if (value.Key == "2")
            {
                this.SelectedViewModel = new OfflineStepTwoViewModel(this.ChangeView, value.Value);
            }
            else if (value.Key == "NoUSB")
            {
                this.SelectedViewModel = new OfflineAddDriveViewModel(this.ChangeView);
            }
        }
    }
}
