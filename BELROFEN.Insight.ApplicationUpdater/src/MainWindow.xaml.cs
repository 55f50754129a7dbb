/*
 * Code-behind for the updater's main window that turns WPF events into MvvmLight messages. The
 * window's loaded, close-button, closing and closed events each broadcast a null message under
 * their own token. Incoming Uri messages under the web-view token set the embedded browser's
 * source.
 */
using System;
using System.ComponentModel;
using System.Windows;
using GalaSoft.MvvmLight.Messaging;
using BELROFEN.Insight.Common;

namespace BELROFEN.Insight.ApplicationUpdater.UI
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {
        public MainWindow()
        {
            Messenger.Default.Register<Uri>(this, PublicTokens.WebView_SourceUpdated, e => WebBrowserSourceUpdated(e), true);
            InitializeComponent();
        }

        void WebBrowserSourceUpdated(Uri source)
        {
            this.frameworkBrowser.Source = source;
        }

        private void BKWindow_Loaded(object sender, RoutedEventArgs e)
        {
            Messenger.Default.Send<object>(null, PublicTokens.SoftwareUpdaterWindowLoaded);
        }

        private void Name_MainView_CloseButtonClick(object sender, RoutedEventArgs e)
        {
            Messenger.Default.Send<object>(null, PublicTokens.BKWindow_CloseButtonClick);
        }

        private void Name_MainView_Closed(object sender, EventArgs e)
        {
            Messenger.Default.Send<object>(null, PublicTokens.BKWindow_Closed);
        }

        private void Name_MainView_Closing(object sender, CancelEventArgs e)
        {
            // The CancelEventArgs are not passed on, so receivers of this message cannot cancel
            // the close through it.
            Messenger.Default.Send<object>(null, PublicTokens.BKWindow_Closing);
        }
    }
}
