using BELROFEN.Insight.ViewModel;

namespace BELROFEN.Insight.News.UI
{
    /// <summary>
    /// Defines the ViewModelLocator which is responsible for returning a view models which are configured in the simple injector container
    /// </summary>
    public class ViewModelLocator
    {
        /// <summary>
        /// Defines the view model container
        /// </summary>
        private static readonly ResourceContainer _viewModelContainer = new ResourceContainer();

        /// <summary>
        /// Initialize the view model locator
        /// </summary>
        public ViewModelLocator()
        {
        }

        /// <summary>
        /// Gets the news view model
        /// </summary>
        public static NewsViewModel NewsViewModel => _viewModelContainer.NewsViewModel;

        /// <summary>
        /// Returns the Marketing Notifications View Model
        /// </summary>
        public NewsViewModel MarketingNotificationsViewModel => _viewModelContainer.NewsViewModel;
    }
}
