using SimpleInjector;
using BELROFEN.Insight.ViewModel;
using BELROFEN.Insight.Core.Services;
using BELROFEN.Insight.Core.Communication;

namespace BELROFEN.Insight.News.UI
{
    /// <summary>
    /// Provides a container for accessing resources from the simple injector container.
    /// </summary>
    public class ResourceContainer
    {
        /// <summary>
        /// Define the resource container used in the assembly
        /// </summary>
        private readonly Container _container;

        /// <summary>
        /// Initialize the resource container registering the appropriate types
        /// </summary>
        public ResourceContainer()
        {
            // Every registration has to happen here, because SimpleInjector locks the container on
            // the first GetInstance and rejects later registrations.
            _container = new Container();
            _container.Register<IArgumentService, ArgumentService>();
            _container.Register<ICommandController, CommandController>();
            _container.Register<INewsFeedService, NewsFeedService>();

            _container.Register<IWindowService, WindowService>();
            _container.Register<ILogger, LoggerService>();
            _container.Register<INetworkService, NetworkService>();
            // These registrations use SimpleInjector's default transient lifestyle, so each read
            // of the NewsViewModel property builds a new view model and new services, and state
            // set on one instance is not shared with another.
            _container.Register<NewsViewModel>();
        }

        /// <summary>
        /// Initialize the news view model
        /// </summary>
        public NewsViewModel NewsViewModel => _container.GetInstance<NewsViewModel>();

        /// <summary>
        /// Destroy the ResourceContainer
        /// </summary>
        public static void Cleanup()
        {
        }
    }
}
