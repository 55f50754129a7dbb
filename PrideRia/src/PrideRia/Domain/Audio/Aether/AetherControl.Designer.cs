using System.Drawing;
using System.Windows.Forms;
using PrideRia.Services;

namespace PrideRia.Domain.Audio.Aether
{
    public partial class AetherControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox Conn;
        private System.Windows.Forms.Label NameLabel;
        private System.Windows.Forms.ToolTip Tooltip;
        private System.Windows.Forms.Timer Timer;
        private System.Windows.Forms.ContextMenuStrip BaseMenu;
        private System.Windows.Forms.ToolStripMenuItem BaseReset;
        private System.Windows.Forms.ToolStripMenuItem BaseBright;
        private System.Windows.Forms.ToolStripMenuItem BaseBrightBright;
        private System.Windows.Forms.ToolStripMenuItem BaseBrightNormal;
        private System.Windows.Forms.ToolStripMenuItem BaseBrightDim;
        private System.Windows.Forms.ToolStripMenuItem BaseBrightOff;
        private System.Windows.Forms.ToolStripMenuItem BaseOTA;
        private System.Windows.Forms.ImageList ConnIcon;
        private System.Windows.Forms.ProgressBar BaseProgress;
        private System.Windows.Forms.Label Charge;
        private System.Windows.Forms.ImageList BatIcon;
        private System.Windows.Forms.ToolStripMenuItem BaseOff;
        private PrideRia.Services.UI.RoundButton State;
        private System.Windows.Forms.ImageList StateIcon;
        private System.Windows.Forms.ToolStripMenuItem BaseBlink;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AetherControl));
            this.Conn = new System.Windows.Forms.PictureBox();
            this.BaseMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.BaseBright = new System.Windows.Forms.ToolStripMenuItem();
            this.BaseBrightBright = new System.Windows.Forms.ToolStripMenuItem();
            this.BaseBrightNormal = new System.Windows.Forms.ToolStripMenuItem();
            this.BaseBrightDim = new System.Windows.Forms.ToolStripMenuItem();
            this.BaseBrightOff = new System.Windows.Forms.ToolStripMenuItem();
            this.BaseOTA = new System.Windows.Forms.ToolStripMenuItem();
            this.BaseReset = new System.Windows.Forms.ToolStripMenuItem();
            this.BaseOff = new System.Windows.Forms.ToolStripMenuItem();
            this.NameLabel = new System.Windows.Forms.Label();
            this.Tooltip = new System.Windows.Forms.ToolTip(this.components);
            this.Timer = new System.Windows.Forms.Timer(this.components);
            this.ConnIcon = new System.Windows.Forms.ImageList(this.components);
            this.BaseProgress = new System.Windows.Forms.ProgressBar();
            this.Charge = new System.Windows.Forms.Label();
            this.BatIcon = new System.Windows.Forms.ImageList(this.components);
            this.State = new PrideRia.Services.UI.RoundButton();
            this.StateIcon = new System.Windows.Forms.ImageList(this.components);
            this.BaseBlink = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.Conn)).BeginInit();
            this.BaseMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // Conn
            // 
            this.Conn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Conn.BackColor = System.Drawing.SystemColors.Control;
            this.Conn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.Conn.ContextMenuStrip = this.BaseMenu;
            this.Conn.Image = (System.Drawing.Image)Resources2.BitmapResource02();
            this.Conn.Location = new System.Drawing.Point(134, 3);
            this.Conn.Margin = new System.Windows.Forms.Padding(0);
            this.Conn.Name = "Conn";
            this.Conn.Size = new System.Drawing.Size(36, 18);
            this.Conn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.Conn.TabIndex = 0;
            this.Conn.TabStop = false;
            // 
            // BaseMenu
            // 
            this.BaseMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BaseBright,
            this.BaseBlink,
            this.BaseOTA,
            this.BaseReset,
            this.BaseOff});
            this.BaseMenu.Name = "BaseMenu";
            this.BaseMenu.Size = new System.Drawing.Size(214, 136);
            // 
            // BaseBright
            // 
            this.BaseBright.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BaseBrightBright,
            this.BaseBrightNormal,
            this.BaseBrightDim,
            this.BaseBrightOff});
            this.BaseBright.Name = "BaseBright";
            this.BaseBright.Size = new System.Drawing.Size(213, 22);
            this.BaseBright.Text = "Brightness";
            // 
            // BaseBrightBright
            // 
            this.BaseBrightBright.Name = "BaseBrightBright";
            this.BaseBrightBright.Size = new System.Drawing.Size(114, 22);
            this.BaseBrightBright.Text = "Bright";
            this.BaseBrightBright.Click += new System.EventHandler(BaseBrightBright_Click);
            // 
            // BaseBrightNormal
            // 
            this.BaseBrightNormal.Name = "BaseBrightNormal";
            this.BaseBrightNormal.Size = new System.Drawing.Size(114, 22);
            this.BaseBrightNormal.Text = "Normal";
            this.BaseBrightNormal.Click += new System.EventHandler(BaseBrightNormal_Click);
            // 
            // BaseBrightDim
            // 
            this.BaseBrightDim.Name = "BaseBrightDim";
            this.BaseBrightDim.Size = new System.Drawing.Size(114, 22);
            this.BaseBrightDim.Text = "Dim";
            this.BaseBrightDim.Click += new System.EventHandler((a, b) => app.SetBrightness(Aether.Bright_t.dim));
            // 
            // BaseBrightOff
            // 
            this.BaseBrightOff.Name = "BaseBrightOff";
            this.BaseBrightOff.Size = new System.Drawing.Size(114, 22);
            this.BaseBrightOff.Text = ResourceStrings.GetString(-782367188);
            this.BaseBrightOff.Click += new System.EventHandler(BaseBrightOff_Click);
            // 
            // BaseOTA
            // 
            this.BaseOTA.Name = "BaseOTA";
            this.BaseOTA.Size = new System.Drawing.Size(213, 22);
            this.BaseOTA.Text = "Check for software update…";
            this.BaseOTA.Click += new System.EventHandler(async (a, b) =>
            {
                BaseOTA.Enabled = false;
                var (result, build) = await app.CheckUpdateAsync();
                switch (result) {
                case 0:
                    ErrorHandler.HandleWarning(Warning.W_AETHER_UPDATE);
                    break;
                case 1:
                    ErrorHandler.HandleMessage(Messages.M_AETHER_LATEST);
                    break;
                case 2:
                    var res = MessageBox.Show(Resources2.StringResource218(), Resources2.StringResource219(), MessageBoxButtons.YesNo);

                    if (res == DialogResult.Yes)
                        app.UpdateSoftware();
                    break;
                }

                BaseOTA.Enabled = true;
            });
            // 
            // BaseReset
            // 
            this.BaseReset.Name = "BaseReset";
            this.BaseReset.Size = new System.Drawing.Size(213, 22);
            this.BaseReset.Text = "Reset";
            this.BaseReset.Click += new System.EventHandler(BaseReset_Click);
            // 
            // BaseOff
            // 
            this.BaseOff.Name = "BaseOff";
            this.BaseOff.Size = new System.Drawing.Size(213, 22);
            this.BaseOff.Text = ResourceStrings.GetString(-782367188);
            this.BaseOff.Click += new System.EventHandler(BaseOff_Click);
            // 
            // NameLabel
            // 
            this.NameLabel.AutoSize = true;
            this.NameLabel.ContextMenuStrip = this.BaseMenu;
            this.NameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NameLabel.Location = new System.Drawing.Point(3, 3);
            this.NameLabel.Name = "Name";
            this.NameLabel.Size = new System.Drawing.Size(58, 16);
            this.NameLabel.TabIndex = 1;
            this.NameLabel.Text = ResourceStrings.GetString(-782301782);
            // 
            // ConnIcon
            // 
            this.ConnIcon.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ConnIcon.ImageStream")));
            this.ConnIcon.TransparentColor = System.Drawing.Color.Transparent;
            this.ConnIcon.Images.SetKeyName(0, ResourceStrings.GetString(-782301734));
            // 
            // BaseProgress
            // 
            this.BaseProgress.ContextMenuStrip = this.BaseMenu;
            this.BaseProgress.Location = new System.Drawing.Point(3, 22);
            this.BaseProgress.Name = "BaseProgress";
            this.BaseProgress.Size = new System.Drawing.Size(85, 17);
            this.BaseProgress.TabIndex = 3;
            // 
            // Charge
            // 
            this.Charge.Location = new System.Drawing.Point(134, 24);
            this.Charge.Name = "Charge";
            this.Charge.Size = new System.Drawing.Size(36, 12);
            this.Charge.TabIndex = 4;
            this.Charge.Text = ResourceStrings.GetString(-782301947);
            this.Charge.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // BatIcon
            // 
            this.BatIcon.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("BatIcon.ImageStream")));
            this.BatIcon.TransparentColor = System.Drawing.Color.Transparent;
            this.BatIcon.Images.SetKeyName(0, ResourceStrings.GetString(-782301415));
            this.BatIcon.Images.SetKeyName(1, ResourceStrings.GetString(-782301431));
            this.BatIcon.Images.SetKeyName(2, ResourceStrings.GetString(-782301191));
            this.BatIcon.Images.SetKeyName(3, ResourceStrings.GetString(-782301207));
            this.BatIcon.Images.SetKeyName(4, ResourceStrings.GetString(-782301223));
            this.BatIcon.Images.SetKeyName(5, ResourceStrings.GetString(-782301239));
            this.BatIcon.Images.SetKeyName(6, ResourceStrings.GetString(-782301255));
            this.BatIcon.Images.SetKeyName(7, ResourceStrings.GetString(-782301271));
            this.BatIcon.Images.SetKeyName(8, ResourceStrings.GetString(-782301287));
            this.BatIcon.Images.SetKeyName(9, ResourceStrings.GetString(-782301303));
            this.BatIcon.Images.SetKeyName(10, ResourceStrings.GetString(-782301064));
            this.BatIcon.Images.SetKeyName(11, ResourceStrings.GetString(-782301006));
            this.BatIcon.Images.SetKeyName(12, ResourceStrings.GetString(-782301080));
            this.BatIcon.Images.SetKeyName(13, ResourceStrings.GetString(-782301093));
            this.BatIcon.Images.SetKeyName(14, ResourceStrings.GetString(-782301110));
            this.BatIcon.Images.SetKeyName(15, ResourceStrings.GetString(-782301123));
            this.BatIcon.Images.SetKeyName(16, ResourceStrings.GetString(-782301140));
            this.BatIcon.Images.SetKeyName(17, ResourceStrings.GetString(-782301153));
            this.BatIcon.Images.SetKeyName(18, ResourceStrings.GetString(-782301170));
            this.BatIcon.Images.SetKeyName(19, ResourceStrings.GetString(-782300943));
            this.BatIcon.Images.SetKeyName(20, ResourceStrings.GetString(-782300960));
            this.BatIcon.Images.SetKeyName(21, ResourceStrings.GetString(-782300973));
            this.BatIcon.Images.SetKeyName(22, ResourceStrings.GetString(-782300987));
            // 
            // State
            // 
            this.State.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.State.ContextMenuStrip = this.BaseMenu;
            this.State.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.State.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.State.Location = new System.Drawing.Point(91, 0);
            this.State.Margin = new System.Windows.Forms.Padding(0);
            this.State.Name = "State";
            this.State.Size = new System.Drawing.Size(41, 41);
            this.State.TabIndex = 5;
            this.State.UseVisualStyleBackColor = false;
            this.State.Click += new System.EventHandler(State_Click);
            // 
            // StateIcon
            // 
            this.StateIcon.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("StateIcon.ImageStream")));
            this.StateIcon.TransparentColor = System.Drawing.Color.Transparent;
            this.StateIcon.Images.SetKeyName(0, ResourceStrings.GetString(-782301035));
            // 
            // BaseBlink
            // 
            this.BaseBlink.Name = "BaseBlink";
            this.BaseBlink.Size = new System.Drawing.Size(213, 22);
            this.BaseBlink.Text = "Blink";
            this.BaseBlink.Click += new System.EventHandler(BaseBlink_Click);
            // 
            // AetherControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ContextMenuStrip = this.BaseMenu;
            this.Controls.Add(this.State);
            this.Controls.Add(this.Charge);
            this.Controls.Add(this.BaseProgress);
            this.Controls.Add(this.NameLabel);
            this.Controls.Add(this.Conn);
            this.Name = "AetherControl";
            this.Size = new System.Drawing.Size(175, 44);
            ((System.ComponentModel.ISupportInitialize)(this.Conn)).EndInit();
            this.BaseMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
