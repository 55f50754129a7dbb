/*
 * Builds the SimpleInjector container holding the updater's services and its two view models. It
 * exposes the view models as properties that resolve them on each read.
 */
using BELROFEN.Insight.Core.Communication;
using BELROFEN.Insight.Core.Services;
using BELROFEN.Insight.ViewModel;
using SimpleInjector;

namespace BELROFEN.Insight.ApplicationUpdater.UI
{
    public class ResourceContainer
    {
        /// <summary>
        /// Internal so App's exception logging can resolve services from it directly.
        /// </summary>
        internal readonly Container _container;

        public ResourceContainer()
        {
            // Registrations use SimpleInjector's default transient lifestyle. Each GetInstance,
            // including the ones behind the properties below, therefore builds a new object, with
            // its dependencies injected through its constructor.
            _container = new Container();

            // Services
            _container.Register<INewsFeedService, NewsFeedService>();
            _container.Register<INetworkService, NetworkService>();
            _container.Register<ICommandController, CommandController>();
            _container.Register<IWindowService, WindowService>();
            _container.Register<IArgumentService, ArgumentService>();
            _container.Register<ILogger, LoggerService>();

            // View Models
            _container.Register<SoftwareUpdateViewModel>();
            _container.Register<NotifyDialogViewModel>();
        }

        public SoftwareUpdateViewModel SoftwareUpdateViewModel => _container.GetInstance<SoftwareUpdateViewModel>();
        public NotifyDialogViewModel NotifyDialogViewModel => _container.GetInstance<NotifyDialogViewModel>();

        public static void Cleanup()
        {
        }
    }
}
