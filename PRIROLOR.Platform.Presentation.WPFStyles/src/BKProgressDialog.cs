using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using PRIROLOR.Platform.Presentation.WPFStyles.Views;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    /// A window that shows progress while work runs on a background thread. Every public entry
    /// point goes through the full Execute overload.
    /// </summary>
    public class BKProgressDialog : BKWindow
    {
        #region Public API

        /// <summary>
        /// Executes the specified operation while displaying a
        /// progress dialog to the user.
        /// </summary>
        /// <param name="owner">Owner window.</param>
        /// <param name="dlgTitle">Dialog Title.</param>
        /// <param name="taskText">Text to be displayed as task description.</param>
        /// <param name="progressText">Progress Text.</param>
        /// <param name="cancelProcessText">Cancel Process Text.</param>
        /// <param name="operation">The operation to execute.  This operation 
        /// will be executed on a background thread.</param>
        /// <returns>Dialog result.</returns>
        public static BKProgressDialogResult Execute(System.Windows.Window owner, string dlgTitle, string taskText,
            string progressText, string cancelProcessText, Action operation)
        {
            // The short overloads always pass modal = true. They differ only in allowCancel and in
            // the callbacks they pass.
            return Execute(owner, dlgTitle, taskText, progressText,
                cancelProcessText, true, false, operation, null, null, null);
        }

        /// <summary>
        /// Executes the specified operation while displaying a
        /// progress dialog to the user.
        /// </summary>
        /// <param name="owner">Owner window.</param>
        /// <param name="dlgTitle">Dialog Title.</param>
        /// <param name="taskText">Text to be displayed as task description.</param>
        /// <param name="progressText">Progress Text.</param>
        /// <param name="cancelProcessText">Cancel Process Text.</param>
        /// <param name="operation">The operation to execute.  This operation 
        /// will be executed on a background thread.</param>
        /// <param name="successOperation">The operation to execute on successful termination.</param>
        /// <param name="failureOperation">The operation to execute on unsuccessful termination.</param>
        /// <param name="cancelledOperation">The operation to execute on cancellation.</param>
        /// <returns>Dialog result.</returns>
        public static BKProgressDialogResult Execute(System.Windows.Window owner, string dlgTitle, string taskText,
            string progressText, string cancelProcessText, Action operation, Action<BKProgressDialogResult> successOperation,
            Action<BKProgressDialogResult> failureOperation = null, Action<BKProgressDialogResult> cancelledOperation = null)
        {
            return Execute(owner, dlgTitle, taskText, progressText,
                cancelProcessText, true, false, operation, successOperation, failureOperation, cancelledOperation);
        }

        /// <summary>
        /// Executes the specified operation while displaying a
        /// progress dialog to the user. Provides an ability to Cancel Process on demand.
        /// </summary>
        /// <param name="owner">Owner window.</param>
        /// <param name="dlgTitle">Dialog Title.</param>
        /// <param name="taskText">Text to be displayed as task description.</param>
        /// <param name="progressText">Progress Text.</param>
        /// <param name="cancelProcessText">Cancel Process Text.</param>
        /// <param name="operation">The operation to execute.  This operation 
        /// will be executed on a background thread.</param>
        /// <returns>Dialog result.</returns>
        public static BKProgressDialogResult ExecuteWithCancel(System.Windows.Window owner, string dlgTitle, string taskText,
            string progressText, string cancelProcessText, Action operation)
        {
            return Execute(owner, dlgTitle, taskText, progressText,
                cancelProcessText, true, true, operation, null, null, null);
        }

        /// <summary>
        /// Executes the specified operation while displaying a
        /// progress dialog to the user. Provides an ability to Cancel Process on demand.
        /// </summary>
        /// <param name="owner">Owner window.</param>
        /// <param name="dlgTitle">Dialog Title.</param>
        /// <param name="taskText">Text to be displayed as task description.</param>
        /// <param name="progressText">Progress Text.</param>
        /// <param name="cancelProcessText">Cancel Process Text.</param>
        /// <param name="operation">The operation to execute.  This operation 
        /// will be executed on a background thread.</param>
        /// <param name="successOperation">The operation to execute on successful termination.</param>
        /// <param name="failureOperation">The operation to execute on unsuccessful termination.</param>
        /// <param name="cancelledOperation">The operation to execute on cancellation.</param>
        /// <returns>Dialog result.</returns>
        public static BKProgressDialogResult ExecuteWithCancel(System.Windows.Window owner, string dlgTitle, string taskText,
            string progressText, string cancelProcessText, Action operation, Action<BKProgressDialogResult> successOperation,
            Action<BKProgressDialogResult> failureOperation = null, Action<BKProgressDialogResult> cancelledOperation = null)
        {
            return Execute(owner, dlgTitle, taskText, progressText,
                cancelProcessText, true, true, operation, successOperation, failureOperation, cancelledOperation);
        }

        /// <summary>
        /// Method for execution of the Progress Dialog.
        /// </summary>
        /// <param name="owner">Owner window.</param>
        /// <param name="dlgTitle">Dialog Title.</param>
        /// <param name="taskText">Text to be displayed as task description.</param>
        /// <param name="progressText">Progress Text.</param>
        /// <param name="cancelProcessText">Cancel Process Text.</param>
        /// <param name="modal">Determines whether to lock all other main parent windows.</param>
        /// <param name="allowCancel">Determines whether the dialog provides an ability to cancel the operation.</param>
        /// <param name="operation">The operation to execute.  This operation 
        /// will be executed on a background thread.</param>
        /// <param name="successOperation">The operation to execute on successful termination.</param>
        /// <param name="failureOperation">The operation to execute on unsuccessful termination.</param>
        /// <param name="cancelledOperation">The operation to execute on cancellation.</param>
        /// <returns>Dialog result.</returns>
        public static BKProgressDialogResult Execute(System.Windows.Window owner, string dlgTitle, string taskText,
            string progressText, string cancelProcessText, bool modal, bool allowCancel, Action operation,
            Action<BKProgressDialogResult> successOperation, Action<BKProgressDialogResult> failureOperation = null, Action<BKProgressDialogResult> cancelledOperation = null)
        {
            // Execute blocks until ProgressDialog.Execute returns a result. The callback then runs
            // on the calling thread, not on the worker thread.
            BKProgressDialogResult result = null;
            var dialog = new ProgressDialog()
            {
                Owner = owner,
                Title = dlgTitle,
                TaskText = taskText,
                ProgressText = progressText,
                CancelProgressText = cancelProcessText,
                AllowCancel = allowCancel
            };
            result = dialog.Execute(modal, operation);

            // At most one callback runs, checked in order: cancelled, failed, success. If the
            // matching callback is null, the chain falls through to successOperation. For example,
            // a failure with no failureOperation still calls successOperation, so success handlers
            // must check result.OperationFailed.
            if(result.Cancelled && cancelledOperation != null)
            {
                cancelledOperation(result);
            }
            else if(result.OperationFailed && failureOperation != null)
            {
                failureOperation(result);
            }
            else if(successOperation != null)
            {
                successOperation(result);
            }

            return result;
        }
        #endregion
    }

    /// <summary>
    /// Exception type for cancelling the progress dialog. The protected serialization constructor
    /// lets [Serializable] round-trip it.
    /// </summary>
    [Serializable]
    public class BKProgressDialogCancellationExcpetion : Exception
    {
        //
        // For guidelines regarding the creation of new exception types, see
        //    http://msdn.microsoft.com/library/default.asp?url=/library/en-us/cpgenref/html/cpconerrorraisinghandlingguidelines.asp
        // and
        //    http://msdn.microsoft.com/library/default.asp?url=/library/en-us/dncscol/html/csharp07192001.asp
        //

        public BKProgressDialogCancellationExcpetion() : base() { }
        public BKProgressDialogCancellationExcpetion(string message) : base(message) { }
        public BKProgressDialogCancellationExcpetion(string message, Exception innerException) : base(message, innerException) { }
        protected BKProgressDialogCancellationExcpetion(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        { }
    }

    /// <summary>
    /// Snapshot of a BackgroundWorker completion. At most one of Cancelled, Error and Result is
    /// set.
    /// </summary>
    public class BKProgressDialogResult
    {
        public Object Result { get; private set; }
        public bool Cancelled { get; private set; }
        public Exception Error { get; private set; }

        public bool OperationFailed { get { return this.Error != null; } }

        /// <summary>
        /// Cancelled is checked before Error because RunWorkerCompletedEventArgs.Result throws when
        /// the work was cancelled or failed. For the same reason Result is read only in the last
        /// branch.
        /// </summary>
        public BKProgressDialogResult(RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
                this.Cancelled = true;

            else if (e.Error != null)
                this.Error = e.Error;
            else
                this.Result = e.Result;
        }
    }
}
