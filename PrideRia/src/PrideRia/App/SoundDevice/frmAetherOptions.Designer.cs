namespace PrideRia.App.SoundDevice
{
    using System;
    using System.Windows.Forms;
    using PrideRia.Services;

    public class frmAetherOptions : Form
    {
        private ListBox listServer;
        private AetherController _ctrl;
        private System.ComponentModel.IContainer components = null;
        internal Button helpButton;
        internal Button closeButton;
        private WebBrowser webBrowser;
        private HelpProvider HelpProv;
        #region Construction and destruction

        /// <summary>
        /// Create the form
        /// </summary>
        public frmAetherOptions(AetherController ctrl)
        {
            _ctrl = ctrl;
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        // Fill the server list when the form loads
        private void frmDvdOptions_Load(object sender, EventArgs e)
        {
            _ctrl.PopulateList(listServer);
            if (listServer.Items.Count > 0)
            {
                listServer.SelectedIndex = 0;
            }
        }

        // Select the chosen server and show its web page
        private void listServer_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listServer.SelectedItem == null)
            {
                return;
            }
            _ctrl.SelectAether(listServer.SelectedItem);
            webBrowser.Navigate(_ctrl.GetAddressUri().ToString());
        }

        // The Cancel button was clicked, clear the device list and close down
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            listServer.Items.Clear();
            Close();
        }

        #region Landing Page

        private void helpProvider1_HelpRequested(object sender, EventArgs e)
        {
            Help.ShowHelp(this, WinFormSupport.HelpUrl, HelpNavigator.Topic, HelpProv.GetHelpKeyword(this));
        }

        #endregion

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAetherOptions));
            this.listServer = new ListBox();
            this.helpButton = new Button();
            this.closeButton = new Button();
            this.webBrowser = new WebBrowser();
            this.HelpProv = new HelpProvider();
            this.SuspendLayout();
            // 
            // listServer
            // 
            this.listServer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.listServer.Font = new System.Drawing.Font(ResourceStrings.GetString(-782339354), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.listServer.FormattingEnabled = true;
            this.listServer.IntegralHeight = false;
            this.listServer.ItemHeight = 16;
            this.listServer.Location = new System.Drawing.Point(12, 12);
            this.listServer.Name = ResourceStrings.GetString(-782331806);
            this.listServer.ScrollAlwaysVisible = true;
            this.listServer.Size = new System.Drawing.Size(171, 614);
            this.listServer.TabIndex = 0;
            this.listServer.SelectedIndexChanged += new EventHandler(this.listServer_SelectedIndexChanged);
            // 
            // helpButton
            // 
            this.helpButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.helpButton.BackColor = System.Drawing.SystemColors.Control;
            this.helpButton.Cursor = Cursors.Default;
            this.helpButton.FlatStyle = FlatStyle.System;
            this.helpButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.helpButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.helpButton.Location = new System.Drawing.Point(102, 638);
            this.helpButton.Name = ResourceStrings.GetString(-782349004);
            this.helpButton.RightToLeft = RightToLeft.No;
            this.helpButton.Size = new System.Drawing.Size(81, 25);
            this.helpButton.TabIndex = 8;
            this.helpButton.Text = ResourceStrings.GetString(-782348986);
            this.helpButton.UseVisualStyleBackColor = false;
            this.helpButton.Click += new EventHandler(this.helpProvider1_HelpRequested);
            // 
            // closeButton
            // 
            this.closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.closeButton.BackColor = System.Drawing.SystemColors.Control;
            this.closeButton.Cursor = Cursors.Default;
            this.closeButton.FlatStyle = FlatStyle.System;
            this.closeButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.closeButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.closeButton.Location = new System.Drawing.Point(12, 638);
            this.closeButton.Name = ResourceStrings.GetString(-782365843);
            this.closeButton.RightToLeft = RightToLeft.No;
            this.closeButton.Size = new System.Drawing.Size(81, 25);
            this.closeButton.TabIndex = 7;
            this.closeButton.Text = ResourceStrings.GetString(-782344053);
            this.closeButton.UseVisualStyleBackColor = false;
            this.closeButton.Click += new EventHandler(this.cmdCancel_Click);
            // 
            // webBrowser
            // 
            this.webBrowser.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.webBrowser.Location = new System.Drawing.Point(199, 12);
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = ResourceStrings.GetString(-782331789);
            this.webBrowser.Size = new System.Drawing.Size(551, 651);
            this.webBrowser.TabIndex = 9;
            // 
            // HelpProv
            // 
            this.HelpProv.HelpNamespace = ResourceStrings.GetString(-782348361);
            // 
            // frmAetherOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(763, 675);
            this.Controls.Add(this.webBrowser);
            this.Controls.Add(this.helpButton);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.listServer);
            this.HelpProv.SetHelpKeyword(this, ResourceStrings.GetString(-782323840));
            this.HelpProv.SetHelpNavigator(this, HelpNavigator.Topic);
            this.Icon = (System.Drawing.Icon)resources.GetObject(ResourceStrings.GetString(-782348694));
            this.Name = ResourceStrings.GetString(-782323795);
            this.HelpProv.SetShowHelp(this, true);
            this.Text = ResourceStrings.GetString(-782323772);
            this.Load += new EventHandler(this.frmDvdOptions_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
