using BELROFEN.Insight.ViewModel;

namespace BELROFEN.Insight.ApplicationUpdater.UI
{
    /// <summary>
    /// This class contains static references to all the view models in the
    /// application and provides an entry point for the bindings.
    /// </summary>
    public class ViewModelLocator
    {
        /// <summary>
        /// Static, so every locator instance and the static properties share one container and its
        /// registrations.
        /// </summary>
        internal static readonly ResourceContainer _viewModelContainer = new ResourceContainer();
        public ViewModelLocator()
        {
        }

        public SoftwareUpdateViewModel SoftwareUpdateViewModel => _viewModelContainer.SoftwareUpdateViewModel;
        public NotifyDialogViewModel NotifyDialogViewModel => _viewModelContainer.NotifyDialogViewModel;
        /// <summary>
        /// Static accessors let code-behind reach view models without a locator instance; each read
        /// still yields a new instance.
        /// </summary>
        public static SoftwareUpdateViewModel ApplicationUpdater => _viewModelContainer.SoftwareUpdateViewModel;
        public static NotifyDialogViewModel NotifyDialog => _viewModelContainer.NotifyDialogViewModel;

        public static void Cleanup()
        {
            ResourceContainer.Cleanup();
        }
    }
}
