/*
 * Static Show creates a new non-modal window, sets its title and message text, and displays it;
 * the window's button closes it.
 */
namespace LicenseUpdaterApp
{
    using System.Windows;
    using PRIROLOR.Platform.Presentation.WPFStyles;

    public partial class NotificationWindow : BKWindow
    {
        /// <summary>
        /// Holds only the most recently shown window, because each Show call replaces it.
        /// </summary>
        static NotificationWindow _notificationWindow;
        public NotificationWindow()
        {
            this.InitializeComponent();
        }

        public static void Show(string title, string msg)
        {
            _notificationWindow = new NotificationWindow();
            _notificationWindow.Title = title;
            _notificationWindow.NotificationMessage.Text = msg;
            _notificationWindow.Show();
        }

        private void BKButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
