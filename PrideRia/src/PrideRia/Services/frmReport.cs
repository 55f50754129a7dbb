using System;
using System.IO;
using System.Windows.Forms;

namespace PrideRia.Services
{
    /// <summary>
    /// Lets the user add a note to a problem report. OK writes the note to the given path, where
    /// ExceptionHandler picks it up; an empty note writes no file.
    /// </summary>
    public partial class frmReport : Form
    {
        private readonly string notePath;

        public frmReport(string notePath, string reportType, string reportSubject)
        {
            InitializeComponent();
            this.notePath = notePath;
            this.Text = reportType;
            this.subjectLabel.Text = reportSubject;
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            if (noteBox.Text.Length > 0)
                File.WriteAllText(notePath, noteBox.Text);
        }
    }
}
