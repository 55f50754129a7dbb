using System;
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Messaging;
using BELROFEN.Insight.Common;
using BELROFEN.Insight.Core.Services;
using PRIROLOR.Platform.Presentation.WPFStyles;
namespace BELROFEN.Insight.News
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : BKWindow
    {
        /// <summary>
        /// Initializes a new instance of the MainWindow class.
        /// </summary>
        public MainWindow() 
        {
            // Register for source updates from the view model
            Messenger.Default.Register(this, PublicTokens.WebView_SourceUpdated, (Uri e) => WebBrowserSourceUpdated(e), true);

            // The source handler is registered before InitializeComponent. Passing true keeps this
            // window alive through the messenger's reference, even with no other reference to it.
            InitializeComponent();
        }

        /// <summary>
        /// Updates the source of the web browser if the source has been updated in the view model
        /// </summary>
        private void WebBrowserSourceUpdated(Uri source) =>
            frameworkBrowser.Source = source;

        /// <summary>
        /// Defines the event that should occur once the web browser is loaded
        /// </summary>
        private void Name_MainView_Loaded(object sender, RoutedEventArgs e)
        {
            // The token alone carries the signal. The payload is null and typed as object, so
            // recipients must register for object with this token.
            Messenger.Default.Send<object>(null, PublicTokens.NewsWindowLoaded);
        }
    }
}
