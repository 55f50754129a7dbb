/*
 * Code-behind for the notification dialog; its only logic forwards the close-button click as a
 * null MvvmLight message under a dedicated token, so listeners can react.
 */
using GalaSoft.MvvmLight.Messaging;
using BELROFEN.Insight.Common;
using BELROFEN.Insight.ViewModel;
using SimpleInjector;
using System.Windows;

namespace BELROFEN.Insight.ApplicationUpdater.UI
{
    /// <summary>
    /// Interaction logic for NotifyDialogView.xaml
    /// </summary>
    public partial class NotifyDialogView
    {
        public NotifyDialogView()
        {
            InitializeComponent();
        }

        private void Name_NotifyDialogView_CloseButtonClick(object sender, RoutedEventArgs e)
        {
            Messenger.Default.Send<object>(null, PublicTokens.Name_NotifyDialogView_CloseButtonClick);
        }
    }
}
