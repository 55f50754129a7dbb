/*
 * Shows the compressor's settings in a property grid and, on OK, compresses the given sample range
 * of the audio file under a wait cursor; the dialog closes with OK only when Compress returns
 * E_OK, otherwise the error or exception is reported and the dialog stays open.
 */
using System;
using System.Windows.Forms;
using IxvoRix;
using PrideRia.Services;
using PrideRia.Services.UI;

namespace PrideRia.App.Compress
{
    /// <summary>
    /// Compresses a part of a wave (Compressor): the compressor's settings in a property grid; OK
    /// compresses the audio file and closes with OK when that succeeds.
    /// </summary>
    internal sealed class frmCompress : Form
    {
        private readonly AudioFile audioFile;
        private readonly int startSample;
        private readonly int sampleCount;
        /// <summary>
        /// The grid edits this same instance, so OnOkClick compresses with whatever the user set,
        /// starting from these defaults.
        /// </summary>
        internal readonly Compressor Compressor = new Compressor { Threshold = -20.0, Knee = 6.0, Ratio = 4.0, Attack = 10.0, Release = 100.0, Lookahead = 5.0 };

        internal frmCompress(AudioFile audioFile, int startSample, int sampleCount)
        {
            this.audioFile = audioFile;
            this.startSample = startSample;
            this.sampleCount = sampleCount;
            // The OK button gets no DialogResult, so it never closes the form by itself; only
            // OnOkClick does, after success, while Cancel closes directly.
            Button okButton = new Button { Text = "OK", Dock = DockStyle.Bottom };
            Button cancelButton = new Button { Text = "Cancel", Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel };
            okButton.Click += OnOkClick;
            Controls.Add(new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = Compressor, ToolbarVisible = false });
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            AcceptButton = okButton;
            CancelButton = cancelButton;
            Text = ResourceStrings.GetString(-782344465);
            StartPosition = FormStartPosition.CenterParent;
        }

        internal void OnOkClick(object sender, EventArgs e)
        {
            try
            {
                Error error;
                // The cursor is restored when the using block ends, even if Compress throws.
                using (new CursorKeeper(Cursors.WaitCursor))
                {
                    error = Compressor.Compress(audioFile, startSample, sampleCount);
                }
                if (error == Error.E_OK)
                    DialogResult = DialogResult.OK;
                else
                    ErrorHandler.HandleError(error);
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        }
    }
}
