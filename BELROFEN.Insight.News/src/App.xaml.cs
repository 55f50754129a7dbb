using System.Windows;
using BELROFEN.Insight.News.UI;
using BELROFEN.Insight.ViewModel;
using GalaSoft.MvvmLight.CommandWpf;

namespace BELROFEN.Insight.News
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Re-direct the arguments to the view model.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // WPF raises Startup before it creates the StartupUri window, so any message sent
            // during this call reaches no MainWindow yet.
            AppState.Arguments = 
                ViewModelLocator.NewsViewModel.ApplicationStartupCommandAction(e.Args);
        }
    }
}
