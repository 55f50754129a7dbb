using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace PRIROLOR.Platform.Presentation.WPFStyles.Views
{
    /// <summary>
    /// ProgressDialog
    /// </summary>
    public partial class ProgressDialog : BKDialog
    {
        #region Fields (6) 

        /// <summary>
        /// Volatile because it is set when work starts and read when a close is attempted. It stays
        /// true from the start of Execute until the completion handler clears it.
        /// </summary>
        private volatile bool _isBusy;
        private BackgroundWorker _worker;
        private BKProgressDialogResult _result;

        /// <summary>
        /// Allow Cancel.
        /// </summary>
        public static readonly DependencyProperty AllowCancelProperty
            = DependencyProperty.Register("AllowCancel", typeof(bool),
                typeof(ProgressDialog), new PropertyMetadata(false, OnAllowCancelPropertyChanged));

        /// <summary>
        /// Cancel Progress Text.
        /// </summary>
        public static readonly DependencyProperty CancelProgressTextProperty
            = DependencyProperty.Register("CancelProgressText", typeof(string),
                typeof(ProgressDialog), new PropertyMetadata("Please wait while process will be cancelled..."));

        #endregion Fields 

        #region Properties (4) 
        internal BKProgressDialogResult Result
        {
            get { return _result; }
            private set { _result = value; }
        }

        #endregion Properties 
        #region Constructors (1) 

        public ProgressDialog()
        {
            InitializeComponent();
        }

        #endregion Constructors 
        #region Properties (4) 

        /// <summary>
        /// Gets or sets the current instance.
        /// </summary>
        /// <value>The current.</value>
        public static BKProgressDialogContext Current { get; set; }

        /// <summary>
        /// Get or set task text. The task 
        /// text is the large text in the dialog.
        /// </summary>
        public string TaskText
        {
            get { return this.txtTask.Text; }
            set { this.txtTask.Text = value; }
        }

        /// <summary>
        /// Gets or sets the progress text.
        /// </summary>
        /// <value>The progress text.</value>
        public string ProgressText
        {
            get { return this.txtProgress.Text; }
            set { this.txtProgress.Text = value; }
        }

        /// <summary>
        /// Gets or sets the progress.
        /// </summary>
        /// <value>The progress.</value>
        public double Progress
        {
            get { return this.prgBar.Value; }
            set { this.prgBar.Value = value; }
        }

        /// <summary>
        /// Gets or sets the allow cancel flag.
        /// </summary>
        /// <value>The AllowCancel Property value.</value>
        public bool AllowCancel
        {
            get { return (bool)this.GetValue(AllowCancelProperty); }
            set { this.SetValue(AllowCancelProperty, value); }
        }

        /// <summary>
        /// Handles changes to the AllowCancel Property.
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void OnAllowCancelPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ProgressDialog).btnCancel.Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Gets or sets the CancelProgressText Property.
        /// This dependency property indicates the text 
        /// to display when cancellation of work is in progress.
        /// </summary>
        /// <value>The CancelProgressText.</value>
        public string CancelProgressText
        {
            get { return (string)this.GetValue(CancelProgressTextProperty); }
            set { this.SetValue(CancelProgressTextProperty, value); }
        }

        #endregion Properties 
        #region Methods (4) 
        // Private Methods (2) 

        /// <summary>
        /// Handles the Click event of the _cancelButton control.
        /// Responsible for cancelling the Async operation.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void OnCancelButtonClick(object sender, RoutedEventArgs e)
        {
            // Does nothing until Execute has created the worker.
            if (this._worker != null && this._worker.WorkerSupportsCancellation)
            {
                this.txtProgress.Text = this.CancelProgressText;
                // Disabled so that cancellation is requested only once. The cancel text replaces
                // the progress text until the run ends.
                this.btnCancel.IsEnabled = false;
                this._worker.CancelAsync();
            }
        }

        /// <summary>
        /// Handles the Closing event of the Window control.
        /// Responsible for avoiding the user to close the dialog.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void OnClosing(object sender, CancelEventArgs e)
        {
            // Every close attempt is refused while work runs. The only way out is the completion
            // handler, which clears the flag before calling Close.
            e.Cancel = this._isBusy;
        }

        // Internal Methods (2) 
        /// <summary>
        /// Executes the specified work.
        /// </summary>
        /// <param name="modal"></param>
        /// <param name="operation"></param>
        /// <returns></returns>
        internal BKProgressDialogResult Execute(Boolean modal, object operation)
        {
            // A null operation is rejected before the flag is set or a worker is started.
            if (operation == null)
            {
                throw new ArgumentNullException("operation");
            }

            BKProgressDialogResult result = null;
            // Set before the worker starts, so a close attempted during startup is already
            // refused.
            _isBusy = true;
            _worker = new BackgroundWorker();
            _worker.WorkerReportsProgress = true;
            _worker.WorkerSupportsCancellation = true;
            
            _worker.DoWork += (s, e) =>
            {
                try
                {
                    // Created on the worker thread so the running operation can reach this worker
                    // and its event arguments through the static ProgressDialog.Current. The
                    // finally block clears it again. Being static, it is shared by all dialogs.
                    ProgressDialog.Current = new BKProgressDialogContext(s as BackgroundWorker, e);
            
                    // Only Action and Func<object> are run. The return value of a Func<object>
                    // becomes the worker's Result, which BKProgressDialogResult receives through
                    // the completion arguments.
                    if (operation is Action)
                    {
                        (operation as Action)();
                    }
                    else if (operation is Func<object>)
                    {
                        e.Result = (operation as Func<object>)();
                    }
                    else
                    {
                        throw new InvalidOperationException("Operation type is not supoorted");
                    }
            
                    ProgressDialog.Current.CheckCancellationPending();
                }
                catch (BKProgressDialogCancellationExcpetion)
                {
                    // OP has been cancelled.
                }
                catch (Exception ex)
                {
                    if (!ProgressDialog.Current.CheckCancellationPending())
                    {
                        throw ex;
                    }
                }
                finally
                {
                    ProgressDialog.Current = null;
                }
            };

            _worker.RunWorkerCompleted += (s, e) =>
            {
                // The result is stored before Close is posted. In modal use, ShowDialog returns
                // only after that Close, so the result is set by the time it is returned.
                result = new BKProgressDialogResult(e);
                // The flag must be cleared before Close, or OnClosing would cancel the close.
                this.Dispatcher.BeginInvoke(DispatcherPriority.Send, new SendOrPostCallback((a) =>
                    {
                        _isBusy = false;
                        Close();
                    }), null);
            };

            _worker.ProgressChanged += (s, e) =>
            {
                // Reports arriving after a cancel request are dropped, so the cancel text stays
                // visible.
                if (!_worker.CancellationPending)
                {
                    // A UserState that is not a string shows as empty text.
                    this.txtProgress.Text = e.UserState as string ?? string.Empty;
                    this.prgBar.Value = e.ProgressPercentage;
                }
            };

            this._worker.RunWorkerAsync();

            if (modal)
            {
                this.ShowDialog();
            }

            return result;
        }
        #endregion Methods 
    }
}
