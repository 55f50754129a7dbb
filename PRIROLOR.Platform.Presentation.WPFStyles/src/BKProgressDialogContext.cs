using System.ComponentModel;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    /// The worker and work arguments of the operation a progress dialog runs, reached by the
    /// operation through ProgressDialog.Current.
    /// </summary>
    public class BKProgressDialogContext
    {
        public BackgroundWorker Worker { get; private set; }
        public DoWorkEventArgs Arguments { get; private set; }

        public BKProgressDialogContext(BackgroundWorker worker, DoWorkEventArgs arguments)
        {
            Worker = worker;
            Arguments = arguments;
        }

        /// <summary>
        /// Marks the work as cancelled once a cancellation is pending, and tells whether it is.
        /// </summary>
        public bool CheckCancellationPending()
        {
            if (Worker.CancellationPending)
            {
                Arguments.Cancel = true;
            }
            return Arguments.Cancel;
        }
    }
}
