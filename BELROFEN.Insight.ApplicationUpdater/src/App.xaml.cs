/*
 * Hooks the updater's application-wide exception events and runs startup argument handling. The
 * constructor subscribes three handlers (AppDomain, dispatcher, task scheduler) and the finalizer
 * removes them. All three funnel into LogUnhandledException, which pulls the logger and window
 * service from the static container behind ViewModelLocator, logs the message and stack trace, and
 * then asks the window service to close the main view. At startup the command-line arguments go
 * through the update view model, and the result is kept in AppState.Arguments.
 */
using BELROFEN.Insight.Core.Services;
using BELROFEN.Insight.ViewModel;
using System;
using System.Windows;

namespace BELROFEN.Insight.ApplicationUpdater.UI
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App: Application
    {
        public App()
        {
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            this.DispatcherUnhandledException += new System.Windows.Threading.DispatcherUnhandledExceptionEventHandler(App_DispatcherUnhandledException);
            System.Threading.Tasks.TaskScheduler.UnobservedTaskException += TaskScheduler_UnobservedTaskException;
        }

        /// <summary>
        /// Removal works with new delegate instances because delegates compare equal when their
        /// target and method match.
        /// </summary>
        ~App()
        {
            AppDomain.CurrentDomain.UnhandledException -= new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            this.DispatcherUnhandledException -= new System.Windows.Threading.DispatcherUnhandledExceptionEventHandler(App_DispatcherUnhandledException);
            System.Threading.Tasks.TaskScheduler.UnobservedTaskException -= TaskScheduler_UnobservedTaskException;
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // Reading ViewModelLocator.ApplicationUpdater first touches the locator's static
            // container, which runs all registrations. The view model resolved here is transient,
            // so it is a different instance from the one XAML bindings receive.
            AppState.Arguments = ViewModelLocator.ApplicationUpdater.ApplicationStartupCommandAction(e.Args);
        }

        private void TaskScheduler_UnobservedTaskException(object sender, System.Threading.Tasks.UnobservedTaskExceptionEventArgs e)
        {
            LogUnhandledException(e.Exception, "TaskScheduler.UnobservedTaskException");
        }

        private void App_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            LogUnhandledException(e.Exception, "Application.Current.DispatcherUnhandledException");
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            LogUnhandledException((Exception)e.ExceptionObject, "AppDomain.CurrentDomain.UnhandledException");
        }

        private void LogUnhandledException(Exception exception, string @event)
        {
            var container = ViewModelLocator._viewModelContainer._container;

            var logger = container.GetInstance<ILogger>();
            logger.Log($"Unhandled exception\nEvent: {@event}, \nException message: {exception.Message}, \nStack Trace: {exception.StackTrace}");

            var windowService = container.GetInstance<IWindowService>();
            // If no window named name_MainView is open, CloseWindow returns without logging or
            // calling the exit.
            windowService.CloseWindow<SoftwareUpdateViewModel>("name_MainView");
        }
    }
}
