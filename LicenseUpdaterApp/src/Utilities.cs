/*
 * Runs NotificationWindow.Show on the UI dispatcher so that callers on background threads, such as
 * the upgrade task, can raise notifications.
 */
namespace LicenseUpdaterApp
{
    using System.Windows;

    public class Utilities
    {
        public static void Notification(string title, string msg)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                NotificationWindow.Show(title, msg);
            });
        }
    }
}
