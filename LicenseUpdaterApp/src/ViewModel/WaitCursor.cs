/*
 * Sets the application-wide override cursor to the wait cursor for the span of a using block and
 * restores the previous override on Dispose.
 */
namespace LicenseUpdaterApp.ViewModel
{
    using System;
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// Wait cursor for long-running tasks
    /// </summary>
    public class WaitCursor : IDisposable
    {
        private Cursor _previouseCursor;

        /// <inheritdoc />
        public WaitCursor()
        {
            // Both cursor changes go through the dispatcher so the class works from background
            // threads, as it does in UpdateFoundViewModel.
            Application.Current.Dispatcher.Invoke(() =>
            {
                this._previouseCursor = Mouse.OverrideCursor;
                Mouse.OverrideCursor = Cursors.Wait;
            });
        }

        /// <inheritdoc />
        public void Dispose()
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                Mouse.OverrideCursor = this._previouseCursor;
            });
        }
    }
}
