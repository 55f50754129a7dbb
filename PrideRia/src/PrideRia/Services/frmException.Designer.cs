namespace PrideRia.Services
{
    partial class frmException
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox messageBox;
        private System.Windows.Forms.Button continueButton;
        private System.Windows.Forms.Button quitButton;
        private System.Windows.Forms.Button reportButton;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.messageBox = new System.Windows.Forms.TextBox();
            this.continueButton = new System.Windows.Forms.Button();
            this.quitButton = new System.Windows.Forms.Button();
            this.reportButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // messageBox
            // 
            this.messageBox.Location = new System.Drawing.Point(12, 12);
            this.messageBox.Multiline = true;
            this.messageBox.Name = "messageBox";
            this.messageBox.ReadOnly = true;
            this.messageBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.messageBox.Size = new System.Drawing.Size(460, 200);
            this.messageBox.TabIndex = 0;
            // 
            // continueButton
            // 
            this.continueButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.continueButton.Location = new System.Drawing.Point(391, 222);
            this.continueButton.Name = "continueButton";
            this.continueButton.Size = new System.Drawing.Size(81, 25);
            this.continueButton.TabIndex = 1;
            this.continueButton.Text = "Continue";
            // 
            // quitButton
            // 
            this.quitButton.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.quitButton.Location = new System.Drawing.Point(304, 222);
            this.quitButton.Name = "quitButton";
            this.quitButton.Size = new System.Drawing.Size(81, 25);
            this.quitButton.TabIndex = 2;
            this.quitButton.Text = "Quit";
            // 
            // reportButton
            // 
            this.reportButton.Location = new System.Drawing.Point(12, 222);
            this.reportButton.Name = "reportButton";
            this.reportButton.Size = new System.Drawing.Size(81, 25);
            this.reportButton.TabIndex = 3;
            this.reportButton.Text = "Report";
            this.reportButton.Click += new System.EventHandler(this.ReportButton_Click);
            // 
            // frmException
            // 
            this.AcceptButton = this.continueButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 259);
            this.Controls.Add(this.reportButton);
            this.Controls.Add(this.quitButton);
            this.Controls.Add(this.continueButton);
            this.Controls.Add(this.messageBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmException";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Exception";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
