using System;
using System.Windows.Forms;

namespace PrideRia.Services
{
    /// <summary>
    /// Exception dialog of ExceptionHandler. Continue returns OK, Quit returns Abort (the caller
    /// then exits), and Report sends a problem report through ExceptionHandler.ReportException.
    /// </summary>
    public partial class frmException : Form
    {
        private readonly ExceptionInfo exInfo;

        public frmException(ExceptionInfo exInfo)
        {
            InitializeComponent();
            this.exInfo = exInfo;
            this.messageBox.Text = exInfo.Ex.GetType().Name + ": " + exInfo.Ex.Message + Environment.NewLine + Environment.NewLine + exInfo.Ex.StackTrace;
        }

        private void ReportButton_Click(object sender, EventArgs e)
        {
            ExceptionHandler.ReportException(exInfo);
        }
    }
}
