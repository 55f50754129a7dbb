/*
 * Shows text written by a running script in a read-only window and can mirror the same text to a
 * log file. Write and WriteLine append to the text box, scroll to the caret and, while a log
 * writer is open, write and flush the same text to it. StartLog opens the writer and StopLog
 * closes it; the form closing for real also closes it. A user close is turned into a hide that
 * sets Stopped, unless ForceClose has set its flag first. The window's size and position are saved
 * to settings on each closing attempt and read back when the form is first shown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PrideRia.App.Settings;
using PrideRia.Services;

namespace PrideRia.App.Scripting {
    /// <summary>
    /// Form to output from script
    /// </summary>
    public class ScriptOutput : Form {
        /// <summary>
        /// Null means no logging; Write and WriteLine check it before mirroring text, and StopLog
        /// sets it back to null.
        /// </summary>
        private StreamWriter mLogFile;
        /// <summary>
        /// Set only by ForceClose; once true, form_Closing no longer cancels a user close, so the
        /// form really closes.
        /// </summary>
        private bool mCloseNow;
        private bool mStopped;
        private IContainer components;
        private RichTextBox txtOut;
        private Button btnClose;

        public ScriptOutput() {
            InitializeComponent();
            // Each new window starts in the not-stopped state; only a hide by the user sets it
            // true.
            Stopped = false;
        }

        private void this_FormClosed(object sender, FormClosedEventArgs e) {
            // Runs only when a close was not cancelled, so the log file is released when the form
            // really closes and stays open when it is merely hidden.
            StopLog();
        }

        /// <summary>
        /// Wired to the Close button in InitializeComponent, so that button hides the window and
        /// never closes it.
        /// </summary>
        internal void OnHideButtonClick(object sender, EventArgs e) {
            Hide();
            Stopped = true;
        }

        /// <summary>
        /// Set to true by both hide paths, the Close button and a cancelled user close; the
        /// constructor clears it, and the public setter lets other code reset it.
        /// </summary>
        public bool Stopped {
            get { return mStopped; }
            set { mStopped = value; }
        }

        /// <summary>
        /// A hidden form is closed at once. A visible one stays open, but the flag makes its next
        /// user close go through instead of only hiding it.
        /// </summary>
        internal void ForceClose() {
            mCloseNow = true;
            if (!Visible) {
                Close();
            }
        }

        /// <summary>
        /// Start logging
        /// </summary>

        public void StartLog(string fileName) {
            // Passing false overwrites any existing file. If opening fails, the exception goes to
            // the handler and mLogFile keeps its previous value, so a failed call leaves logging
            // off when none was open.
            try {
                mLogFile = new StreamWriter(fileName, false);
            } catch (Exception ex) {
                ExceptionHandler.HandleException(ex);
            }
        }

        /// <summary>
        /// Stop logging
        /// </summary>
        public void StopLog() {
            // After the first call mLogFile is null, so repeated calls and the call from
            // FormClosed do nothing.
            if (mLogFile != null) {
                mLogFile.Close();
                mLogFile = null;
            }
        }

        /// <summary>
        /// Write text to output
        /// </summary>
        public void Write(string text) {
            // Appending and then scrolling to the caret keeps the newest text in view.
            txtOut.AppendText(text);
            txtOut.ScrollToCaret();
            if (mLogFile != null) {
                mLogFile.Write(text);
                // Flushing after every write means the file already holds all output so far if the
                // program stops before StopLog is called.
                mLogFile.Flush();
            }

            // Force an update of form - this stops blank sections in output sometimes when drawing graphics
            // Needs toggling of TopMost or the output window will appear underneath and disappear sometimes
            TopMost = true;
            Refresh();
            TopMost = false;
        }

        /// <summary>
        /// Write text to output appanding newline
        /// </summary>
        public void WriteLine(string text) {
            // The box gets Environment.NewLine, and the log gets the writer's own line ending from
            // StreamWriter.WriteLine.
            txtOut.AppendText(text + Environment.NewLine);
            txtOut.ScrollToCaret();
            if (mLogFile != null) {
                mLogFile.WriteLine(text);
                mLogFile.Flush();
            }

            // Force an update of form - this stops blank sections in output sometimes when drawing graphics
            // Needs toggling of TopMost or the output window will appear underneath and disappear sometimes
            TopMost = true;
            Refresh();
            TopMost = false;
        }

        private void form_Closing(object sender, FormClosingEventArgs e) {
            // Bounds are saved on every closing attempt, including the ones below that are
            // cancelled and only hide the window.
            SaveWindowBounds();

            // Only a user close without ForceClose is cancelled. Other close reasons, such as
            // application exit or a Windows shutdown, pass through and end in FormClosed.
            if (!mCloseNow && e.CloseReason == CloseReason.UserClosing) {
                // dont really close as it can be shown again used to clear contents of window
                // stop users closing form
                e.Cancel = true;
                Stopped = true;
                Hide();
            }
        }

        private void Form_Shown(object sender, EventArgs e) {
            // Shown fires only the first time the form is displayed, so the saved bounds are
            // applied once, not on each re-show after a hide.
            LoadWindowBounds();
        }

        internal void SaveWindowBounds() {
            // store the size and position of form
            if (WindowState == FormWindowState.Normal) {
                Settings.Settings.Instance().WriteSetting("ScriptOutput:Height", Height);
                Settings.Settings.Instance().WriteSetting("ScriptOutput:Width", Width);
                Settings.Settings.Instance().WriteSetting("ScriptOutput:Top", Top);
                Settings.Settings.Instance().WriteSetting("ScriptOutput:Left", Left);
            }
        }

        internal void LoadWindowBounds() {
            // The current values act as defaults. An exception skips the remaining reads but keeps
            // the values already applied; for example, if Width fails, Height has still been set.
            try {
                Height = Settings.Settings.Instance().ReadSetting("ScriptOutput:Height", Height);
                Width = Settings.Settings.Instance().ReadSetting("ScriptOutput:Width", Width);
                Top = Settings.Settings.Instance().ReadSetting("ScriptOutput:Top", Top);
                Left = Settings.Settings.Instance().ReadSetting("ScriptOutput:Left", Left);
            } catch {
                // ignored
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Disposes the designer's component container, if there is one, before the base form
        /// releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the text box anchored on all four sides and the Close button anchored
        /// bottom-right. It starts the form centred and TopMost, and wires the closing, closed and
        /// shown handlers.
        /// </summary>
        private void InitializeComponent() {
            var resources = new ComponentResourceManager(typeof(ScriptOutput));
            txtOut = new RichTextBox();
            btnClose = new Button();
            SuspendLayout();
            // 
            // txtOut
            // 
            txtOut.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right;
            txtOut.BackColor = SystemColors.Window;
            txtOut.Location = new Point(0, 0);
            txtOut.Name = "txtOut";
            txtOut.ReadOnly = true;
            txtOut.Size = new Size(456, 417);
            txtOut.TabIndex = 0;
            txtOut.Text = string.Empty;
            // 
            // btnClose
            // 
            btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnClose.Location = new Point(370, 423);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(75, 23);
            btnClose.TabIndex = 1;
            btnClose.Text = "&Close";
            btnClose.UseVisualStyleBackColor = true;
            btnClose.Click += OnHideButtonClick;
            // 
            // ScriptOutput
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(457, 458);
            Controls.Add(btnClose);
            Controls.Add(txtOut);
            Icon = (Icon) resources.GetObject("$this.Icon");
            Name = "ScriptOutput";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Script Output";
            TopMost = true;
            FormClosing += form_Closing;
            FormClosed += this_FormClosed;
            Shown += Form_Shown;
            ResumeLayout(false);

        }
        #endregion
    }
}
