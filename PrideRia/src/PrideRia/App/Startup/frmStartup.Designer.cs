namespace PrideRia.App.Startup
{
    using System;
    using System.Timers;
    using System.Windows.Forms;
    using PrideRia.Services;

    partial class frmStartup
    {
        private System.ComponentModel.IContainer components = null;
        internal Label overlayLabel;
        private PictureBox pic;
        internal Label warningLabel;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmStartup));
            this.overlayLabel = new Label();
            this.pic = new PictureBox();
            this.warningLabel = new Label();
            ((System.ComponentModel.ISupportInitialize)this.pic).BeginInit();
            this.SuspendLayout();
            // 
            // overlayLabel
            // 
            this.overlayLabel.BackColor = System.Drawing.Color.Transparent;
            this.overlayLabel.Cursor = Cursors.Default;
            this.overlayLabel.Dock = DockStyle.Fill;
            this.overlayLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.overlayLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.overlayLabel.Location = new System.Drawing.Point(0, 0);
            this.overlayLabel.Name = ResourceStrings.GetString(-782324786);
            this.overlayLabel.RightToLeft = RightToLeft.No;
            this.overlayLabel.Size = new System.Drawing.Size(630, 431);
            this.overlayLabel.TabIndex = 1;
            this.overlayLabel.Click += new EventHandler(this.PictureBox1_Click);
            // 
            // pic
            // 
            this.pic.Location = new System.Drawing.Point(246, 108);
            this.pic.Name = ResourceStrings.GetString(-782324769);
            this.pic.Size = new System.Drawing.Size(355, 237);
            this.pic.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pic.TabIndex = 3;
            this.pic.TabStop = false;
            this.pic.Click += new EventHandler(this.PictureBox1_Click);
            // 
            // warningLabel
            // 
            this.warningLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.warningLabel.AutoSize = true;
            this.warningLabel.BackColor = System.Drawing.Color.Transparent;
            this.warningLabel.Cursor = Cursors.Default;
            this.warningLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.warningLabel.ForeColor = System.Drawing.Color.FromArgb(192, 0, 0);
            this.warningLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.warningLabel.Location = new System.Drawing.Point(516, 374);
            this.warningLabel.Name = ResourceStrings.GetString(-782348590);
            this.warningLabel.RightToLeft = RightToLeft.No;
            this.warningLabel.Size = new System.Drawing.Size(85, 29);
            this.warningLabel.TabIndex = 31;
            this.warningLabel.Text = ResourceStrings.GetString(-782348572);
            this.warningLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.warningLabel.Visible = false;
            // 
            // frmStartup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = (System.Drawing.Image)resources.GetObject(ResourceStrings.GetString(-782324753));
            this.BackgroundImageLayout = ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(630, 431);
            this.ControlBox = false;
            this.Controls.Add(this.warningLabel);
            this.Controls.Add(this.pic);
            this.Controls.Add(this.overlayLabel);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = (System.Drawing.Icon)resources.GetObject(ResourceStrings.GetString(-782348694));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = ResourceStrings.GetString(-782324989);
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.Load += new EventHandler(this.FrmStartup_Load);
            this.Shown += new EventHandler(this.FrmStartup_Shown);
            ((System.ComponentModel.ISupportInitialize)this.pic).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region form events

        private void FrmStartup_Load(object sender, EventArgs e)
        {
            this.TopMost = (!System.Diagnostics.Debugger.IsAttached) && NativeMethods.MapSmokeEnabled() != 1;

            this.Width = BackgroundImage.Width + 2;
            this.Height = BackgroundImage.Height + 2;

            this.overlayLabel.Width = this.ClientRectangle.Width;
            this.overlayLabel.Height = this.ClientRectangle.Height;
            make_visible = (i, n) =>
            {
                try
                {
                    if (make_visible_once == false)
                    {
                        make_visible_once = true;
                        System.Timers.Timer t = new System.Timers.Timer(3000);
                        t.AutoReset = false;
                        t.Elapsed += this.Timer_Elapsed;
                        t.Start();
                        AppLifecycle.CheckLicenseAndUpdates();
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHandler.HandleException(ex);
                }
            };

            int rand = 0;
            Random rnd = new Random();
            if (rnd.NextDouble() > 0.9)
            {
                rand = (int)Math.Round(rnd.NextDouble() * 3) + 1;
            }

            switch (rand)
            {
                case 1:
                    this.pic.Image = Resources2.BitmapResource04();
                    break;

                case 2:
                    this.pic.Image = Resources2.BitmapResource05();
                    break;

                case 3:
                    this.pic.Image = Resources2.BitmapResource06();
                    break;

                case 4:
                    this.pic.Image = Resources2.BitmapResource07();
                    break;

                default:
                    this.pic.Image = Resources2.BitmapResource08();
                    break;
            }
        }

        #region private local event handlers

        private void FrmStartup_Shown(object sender, EventArgs e)
        {
            try
            {
                Application.DoEvents();
                AppLifecycle.StartApplication(
                    this);
                if (!VerifyMemoryFile(100))
                {
                    this.warningLabel.Visible = true;
                }
                Refresh();
                AppLifecycle.OpenFromCommandLine(
                    make_visible);
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
                Application.Exit();
            }
        }

        private void Timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            this.Invoke(() =>
            {
                {
                    this.Hide();
                }
            });
        }
        #endregion private local event handlers
        #endregion
    }
}
