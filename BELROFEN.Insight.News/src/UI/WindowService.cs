using System.Linq;
using System.Windows;
using BELROFEN.Insight.Core.Environment;
using BELROFEN.Insight.Core.Services;
using PRIROLOR.Platform.Presentation.WPFStyles;

namespace BELROFEN.Insight.News.UI
{
    /// <summary>
    /// Defines a service used for handling translating view models back to windows
    /// </summary>
    public class WindowService : IWindowService
    {
        /// <summary>
        /// Closes the specified window and exits the application
        /// </summary>
        /// <typeparam name="TViewModel">Defines a reference to the view model used for the 
        /// window that is to be closed</typeparam>
        /// <param name="windowName">Defines the identification of the window to be killed</param>
        public void CloseWindow<TViewModel>(string windowName)
        {
            // This matches the WPF Name of the window; MainWindow sets it as name_MainView, so
            // callers must pass that exact string.
            BKWindow window = Application.Current.Windows.OfType<BKWindow>().FirstOrDefault(x => x.Name == windowName);

            // If no open window has that name, the method returns without exiting, and the program
            // keeps running.
            if (window == null)
                return;

            window.Close();
            // The process exits only after this window has closed.
            Environment.ExitApplication(0);
        }

        public void ShowWindow<TViewModel>(TViewModel viewModel)
        {
        }

        public void ShowWindow<TViewModel>()
        {
        }
    }
}
