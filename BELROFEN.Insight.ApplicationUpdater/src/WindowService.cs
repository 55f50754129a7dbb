/*
 * Implements window operations over the windows currently open in the WPF application, logging
 * through the injected logger. CloseWindow finds an open BKWindow by its Name, closes it, and then
 * calls Environment.ExitApplication(0); it does nothing if there is no match. ShowWindow opens a
 * new NotifyDialogView only when the view-model type name matches the notify-dialog token. The
 * parameterless overload maps the NotifyDialogViewModel type to an instance from ViewModelLocator.
 */
using BELROFEN.Insight.Common;
using BELROFEN.Insight.Core.Environment;
using BELROFEN.Insight.Core.Services;
using BELROFEN.Insight.ViewModel;
using System.Linq;
using System.Windows;

namespace BELROFEN.Insight.ApplicationUpdater.UI
{
    public class WindowService : IWindowService
    {
        private readonly ILogger _logger;

        public WindowService(ILogger logger)
        {
            _logger = logger;
        }

        public void CloseWindow<TViewModel>(string windowName)
        {
            var window = Application.Current.Windows.OfType<PRIROLOR.Platform.Presentation.WPFStyles.BKWindow>().FirstOrDefault(x => x.Name == windowName);
            if (window == null)
                return;

            window.Close();
            _logger.Log($"Closing Window [{windowName}]");
            // The exit follows the close and the log entry, so closing a matching window also ends
            // the application.
            Environment.ExitApplication(0);
        }

        public void ShowWindow<TViewModel>(TViewModel viewModel)
        {
            if (typeof(TViewModel).Name == WindowServiceTokens.NotifyDialog)
            {
                var window = Application.Current.Windows.OfType<PRIROLOR.Platform.Presentation.WPFStyles.BKWindow>().FirstOrDefault(x => x.Content?.GetType() == viewModel.GetType());
                var notifyDialogView = new NotifyDialogView();
                notifyDialogView.Show();

                _logger.Log($"Showing window [{typeof(TViewModel).Name}] | Loading [{WindowServiceTokens.NotifyDialog}]");
            }
        }

        public void ShowWindow<TViewModel>()
        {
            var typeName = typeof(TViewModel).Name;

            switch (typeName)
            {
                // Any other type name falls through the switch, and nothing is shown.
                case string s when s == nameof(NotifyDialogViewModel):
                    ShowWindow(ViewModelLocator.NotifyDialog);
                    break;
            }
        }
    }
}
