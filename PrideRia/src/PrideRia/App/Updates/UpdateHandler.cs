/*
 * Runs an update check on a background worker and reports the result in a ProxyDialog. A manual
 * check shows the dialog straight away with a waiting message, while an automatic check runs only
 * when UpdateChecker reports that one is due and opens the dialog only after a successful check.
 * The completion handler fills in the dialog, and confirming the dialog asks the worker to cancel
 * so the completion handler leaves the dialog as it is.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

namespace PrideRia.App.Updates
{
    public class UpdateHandler : IDisposable
    {
        /// <summary>
        /// Chooses between the manual and automatic paths in the completion handler.
        /// </summary>
        private bool _fromMainForm;
        /// <summary>
        /// Set on the worker thread and read afterwards in the completion handler.
        /// </summary>
        private bool _connectionEstablished;
        private ProxyDialog _frmUpdate;
        private UpdateChecker _updates;
        private BackgroundWorker _backgroundWorker;
        public UpdateHandler()
        {
        }

        public void ManualCheckForUpdates()
        {
            CheckForUpdates(true);
        }

        /// <summary>
        /// Each call creates a new worker and replaces the reference to any earlier one.
        /// </summary>
        private void CheckForUpdates(bool fromMainForm)
        {
            _fromMainForm = fromMainForm;

            if (_fromMainForm)
            {
                ShowUpdateForm();
            }

            _backgroundWorker = new BackgroundWorker();
            _backgroundWorker.DoWork += CheckForUpdatesBackgroundDoWork;
            _backgroundWorker.RunWorkerCompleted += CheckForUpdatesRunWorkerCompleted;
            _backgroundWorker.WorkerSupportsCancellation = true;
            _backgroundWorker.RunWorkerAsync();
        }

        private void ShowUpdateForm()
        {
            _frmUpdate = new ProxyDialog();
            // Confirming the dialog routes to OnCancelUpdate.
            _frmUpdate.AddConfirmed(OnCancelUpdate);
            _frmUpdate.SetDescription(Resources2.StringResource249());

            _frmUpdate.Show();
            _frmUpdate.Refresh();
        }

        /// <summary>
        /// Runs on the worker thread and touches no form; copying CancellationPending into e.Cancel
        /// makes the completion handler see the run as cancelled.
        /// </summary>
        private void CheckForUpdatesBackgroundDoWork(object sender, DoWorkEventArgs e)
        {
            _updates = new UpdateChecker();
            _connectionEstablished = _updates.CheckForUpdates();
            e.Cancel = _backgroundWorker.CancellationPending;
        }

        private void CheckForUpdatesRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Both flags are checked so that a cancel requested after the work finished still
            // suppresses the dialog updates.
            if (e.Cancelled != true && _backgroundWorker.CancellationPending != true)
            {
                if (_connectionEstablished)
                {
                    if (!_fromMainForm)
                    {
                        ShowUpdateForm();
                    }

                    FileVersionInfo version = FileVersionInfo.GetVersionInfo(Application.ExecutablePath);
                    // Takes the major part from the running executable and the minor and build
                    // parts from the checker, so major 7 with available minor 3 and build 12 gives
                    // 7.3.12.
                    string currentVersion = string.Format("{0}.{1}.{2}", version.FileMajorPart,
                                                          _updates.GetAvailableMinor(), _updates.GetAvailableBuild());
                    _frmUpdate.SetDescription(string.Format(Resources2.StringResource422(), currentVersion));
                    _frmUpdate.SetLinkText(Resources2.StringResource424());
                    _frmUpdate.SetLinkUrl(_updates.GetUpdateUrl());
                    _frmUpdate.SetFilePath(Application.StartupPath + @"\updatecheck.cmd");
                }
                else
                {
                    // After a failed manual check, the checker's message is shown when it is
                    // non-empty and a generic resource text is used otherwise; a failed automatic
                    // check shows nothing.
                    if (_fromMainForm && !string.IsNullOrEmpty(_updates.GetUpdateMessage()))
                    {
                        _frmUpdate.SetDescription(_updates.GetUpdateMessage());
                    }
                    else
                    {
                        if (_fromMainForm)
                        {
                            _frmUpdate.SetDescription(Resources2.StringResource322());
                        }
                    }
                }
            }
        }

        private void OnCancelUpdate(object sender, EventArgs e)
        {
            // A cancel is requested only while the worker is still running.
            if (_backgroundWorker.IsBusy)
            {
                _backgroundWorker.CancelAsync();
            }
        }

        public void AutoCheckForUpdates()
        {
            UpdateChecker u = new UpdateChecker();
            if (u.IsCheckDue())
                CheckForUpdates(false);
        }

        #region IDisposable Members

        private bool disposed;

        /// <summary>
        /// Disposes the worker and the dialog when they exist, and marks the handler disposed even
        /// when called with disposing false.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    if (_backgroundWorker != null)
                    {
                        _backgroundWorker.Dispose();
                    }

                    if (_frmUpdate != null)
                    {
                        _frmUpdate.Dispose();
                    }
                }
            }

            disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion IDisposable Members
    }
}
