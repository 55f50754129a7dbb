using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using PrideRia.App.Updates;
using PrideRia.Services;
using PrideRia.Services.UI;

internal sealed class ProxyDialog : Form
{
	#region Fields
	private string LastDownloadUrl;
	private string LastInstaller;
    private UpdateChecker updateChecker;
    private int heightSmall;
    private ProxyConfig proxyConfig;

    private IContainer components;
    private Label lblMessage;
    internal HelpProvider contextHelp;
    private LinkLabel lnkDownload;
    internal Button helpButton;
    private CheckBox cbUseProxy;
    private TextBox txtProxyPort;
    private Label lblProxyPort;
    private Label labelP;
    internal Button cancelButton;
    internal Button okButton;
    private MoreHide moreHide;
    private GroupBox groupBox1;
    private Panel panel1;
    private ToolTip toolTip1;
    private LinkLabel lnkInstaller;
    private Label lblProxyPortIndividual;
    private TextBox txtProxyPortIndividual;
    private TextBox txtProxyUrl;
    private CheckBox cbIndividualProxy;
    #endregion

    #region Events
    private event EventHandler Confirmed = (sender, e) => { };

    internal void AddConfirmed(EventHandler handler)
    {
        Confirmed += handler;
    }

    internal void RemoveConfirmed(EventHandler handler)
    {
        Confirmed -= handler;
    }

    #endregion

    internal ProxyDialog()
    {
        InitializeComponent();
    }

    #region Methods
    private void frmUpdate_Load(object sender, EventArgs e)
    {
        proxyConfig = ProxyConfig.Instance();

        updateChecker = new UpdateChecker();
        if (updateChecker.GetIntervalDays() >= 0)
        {
            cbUseProxy.Checked = true;
            txtProxyPort.Text = updateChecker.GetIntervalDays().ToString();

            lblProxyPort.Enabled = true;
            txtProxyPort.Enabled = true;
            labelP.Enabled = true;
        }

        cbIndividualProxy.Checked = proxyConfig.UseProxy;
        txtProxyUrl.Text = proxyConfig.ProxyAddress;
        txtProxyPortIndividual.Text = proxyConfig.ProxyPort.ToString();
        
        heightSmall = panel1.Top - groupBox1.Top;

        moreHide_Click(this, new EventArgs());
    }

    internal void SetDescription(string message)
    {
        lblMessage.Text = message;
    }

    internal void SetLinkUrl(string downloadUrl)
    {
        LastDownloadUrl = downloadUrl;
    }

    internal void SetLinkText(string linkText)
    {
        lnkDownload.Text = linkText;
        lnkDownload.Visible = !string.IsNullOrEmpty(linkText);
    }

    internal void SetFilePath(string pathToFile)
    {
        LastInstaller = pathToFile;
        lnkInstaller.Visible = File.Exists(LastInstaller);
    }

    private void helpButton_Click(object sender, EventArgs e)
    {
        Help.ShowHelp(this, WinFormSupport.HelpUrl, HelpNavigator.Topic, contextHelp.GetHelpKeyword(this));
    }

    private void moreHide_Click(object sender, EventArgs e)
    {
        try
        {
            if (moreHide.PointDown) this.Height -= heightSmall;
            else this.Height += heightSmall;
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }

    }

    private void lnkDownload_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        try
        {
            System.Diagnostics.Process.Start(LastDownloadUrl);
        }
        catch { /* Can't do much here... */ }
    }

    private void lnkInstaller_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        try
        {
            if (System.Diagnostics.Process.Start(LastInstaller) != null)
            {
                Application.ExitThread();
                Application.Exit();
            }
        }
        catch { /* Can't do much here... */ }
    }

    private void txtProxyPort_Enter(object sender, EventArgs e)
    {
        txtProxyPort.SelectAll();
    }

    private void txtProxyUrl_Enter(object sender, EventArgs e)
    {
        txtProxyUrl.SelectAll();
    }

    private void txtProxyPortIndividual_Enter(object sender, EventArgs e)
    {
        txtProxyPortIndividual.SelectAll();
    }

    private void txtProxyPort_Validating(object sender, CancelEventArgs e)
    {
        try
        {
            int value = int.Parse(txtProxyPort.Text);
            if (value < 0) e.Cancel = true;
        }
        catch
        {
            e.Cancel = true;
        }
    }

    private void txtProxyPortIndividual_Validating(object sender, CancelEventArgs e)
    {
        try
        {
            if (Extensions.IsNumeric(txtProxyPortIndividual.Text))
            {
                int port = int.Parse(txtProxyPortIndividual.Text);
                if (port < 0) e.Cancel = true;
            }
            else
            {
                e.Cancel = true;
            }
        }
        catch
        {
            e.Cancel = true;
        }
    }

    private void cbIndividualProxy_CheckedChanged(object sender, EventArgs e)
    {
        txtProxyUrl.Enabled = cbIndividualProxy.Checked;
        txtProxyPortIndividual.Enabled = cbIndividualProxy.Checked;
        lblProxyPortIndividual.Enabled = cbIndividualProxy.Checked;
    }

    private void cbUseProxy_CheckedChanged(object sender, EventArgs e)
    {
        lblProxyPort.Enabled = cbUseProxy.Checked;
        txtProxyPort.Enabled = cbUseProxy.Checked;
        labelP.Enabled = cbUseProxy.Checked;
    }

    private void cancelButton_Click(object sender, EventArgs e)
    {
        Confirmed.Invoke(this, new EventArgs());
        Close();
    }

    private void okButton_Click(object sender, EventArgs e)
    {
        if (cbUseProxy.Checked) updateChecker.SetIntervalDays(DataStore.ParseInt(txtProxyPort.Text, -1));
        else updateChecker.SetIntervalDays(-1);

        proxyConfig.UseProxy = cbIndividualProxy.Checked;
        if (cbIndividualProxy.Checked)
        {
            proxyConfig.ProxyAddress = txtProxyUrl.Text;
            proxyConfig.ProxyPort = DataStore.ParseInt(txtProxyPortIndividual.Text, proxyConfig.ProxyPort);
        }

        Confirmed.Invoke(this, new EventArgs());
        Close();
    }

    #endregion

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.components = new Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(ProxyDialog));
        this.groupBox1 = new GroupBox();
        this.lblProxyPortIndividual = new Label();
        this.txtProxyPortIndividual = new TextBox();
        this.txtProxyUrl = new TextBox();
        this.cbIndividualProxy = new CheckBox();
        this.labelP = new Label();
        this.lblProxyPort = new Label();
        this.txtProxyPort = new TextBox();
        this.cbUseProxy = new CheckBox();
        this.lnkDownload = new LinkLabel();
        this.panel1 = new Panel();
        this.cancelButton = new Button();
        this.okButton = new Button();
        this.moreHide = new MoreHide();
        this.helpButton = new Button();
        this.lblMessage = new Label();
        this.contextHelp = new HelpProvider();
        this.toolTip1 = new ToolTip(this.components);
        this.lnkInstaller = new LinkLabel();
        this.groupBox1.SuspendLayout();
        this.panel1.SuspendLayout();
        this.SuspendLayout();
        // 
        // groupBox1
        // 
        this.groupBox1.Controls.Add(this.lblProxyPortIndividual);
        this.groupBox1.Controls.Add(this.txtProxyPortIndividual);
        this.groupBox1.Controls.Add(this.txtProxyUrl);
        this.groupBox1.Controls.Add(this.cbIndividualProxy);
        this.groupBox1.Controls.Add(this.labelP);
        this.groupBox1.Controls.Add(this.lblProxyPort);
        this.groupBox1.Controls.Add(this.txtProxyPort);
        this.groupBox1.Controls.Add(this.cbUseProxy);
        this.groupBox1.Location = new Point(12, 92);
        this.groupBox1.Name = ResourceStrings.GetString(-782320780);
        this.groupBox1.Size = new Size(326, 147);
        this.groupBox1.TabIndex = 2;
        this.groupBox1.TabStop = false;
        this.groupBox1.Text = ResourceStrings.GetString(-782331170);
        // 
        // lblProxyPortIndividual
        // 
        this.lblProxyPortIndividual.AutoSize = true;
        this.lblProxyPortIndividual.Enabled = false;
        this.lblProxyPortIndividual.Location = new Point(229, 117);
        this.lblProxyPortIndividual.Name = ResourceStrings.GetString(-782321019);
        this.lblProxyPortIndividual.Size = new Size(29, 13);
        this.lblProxyPortIndividual.TabIndex = 21;
        this.lblProxyPortIndividual.Text = ResourceStrings.GetString(-782321001);
        // 
        // txtProxyPortIndividual
        // 
        this.txtProxyPortIndividual.Enabled = false;
        this.txtProxyPortIndividual.Location = new Point(264, 114);
        this.txtProxyPortIndividual.Name = ResourceStrings.GetString(-782320997);
        this.txtProxyPortIndividual.Size = new Size(48, 20);
        this.txtProxyPortIndividual.TabIndex = 20;
        this.txtProxyPortIndividual.Enter += new EventHandler(this.txtProxyPortIndividual_Enter);
        this.txtProxyPortIndividual.Validating += new CancelEventHandler(this.txtProxyPortIndividual_Validating);
        // 
        // txtProxyUrl
        // 
        this.txtProxyUrl.Enabled = false;
        this.txtProxyUrl.Location = new Point(15, 114);
        this.txtProxyUrl.Name = ResourceStrings.GetString(-782320970);
        this.txtProxyUrl.Size = new Size(201, 20);
        this.txtProxyUrl.TabIndex = 19;
        this.txtProxyUrl.Enter += new EventHandler(this.txtProxyUrl_Enter);
        // 
        // cbIndividualProxy
        // 
        this.cbIndividualProxy.AutoSize = true;
        this.cbIndividualProxy.Location = new Point(15, 91);
        this.cbIndividualProxy.Name = ResourceStrings.GetString(-782320960);
        this.cbIndividualProxy.Size = new Size(85, 17);
        this.cbIndividualProxy.TabIndex = 18;
        this.cbIndividualProxy.Text = ResourceStrings.GetString(-782320941);
        this.cbIndividualProxy.UseVisualStyleBackColor = true;
        this.cbIndividualProxy.CheckedChanged += new EventHandler(this.cbIndividualProxy_CheckedChanged);
        // 
        // labelP
        // 
        this.labelP.AutoSize = true;
        this.labelP.Enabled = false;
        this.labelP.Location = new Point(198, 60);
        this.labelP.Name = ResourceStrings.GetString(-782320914);
        this.labelP.Size = new Size(29, 13);
        this.labelP.TabIndex = 17;
        this.labelP.Text = ResourceStrings.GetString(-782320912);
        // 
        // lblProxyPort
        // 
        this.lblProxyPort.AutoSize = true;
        this.lblProxyPort.Enabled = false;
        this.lblProxyPort.Location = new Point(71, 60);
        this.lblProxyPort.Name = ResourceStrings.GetString(-782321145);
        this.lblProxyPort.Size = new Size(67, 13);
        this.lblProxyPort.TabIndex = 16;
        this.lblProxyPort.Text = ResourceStrings.GetString(-782321130);
        // 
        // txtProxyPort
        // 
        this.txtProxyPort.Enabled = false;
        this.txtProxyPort.Location = new Point(144, 57);
        this.txtProxyPort.Name = ResourceStrings.GetString(-782321116);
        this.txtProxyPort.Size = new Size(48, 20);
        this.txtProxyPort.TabIndex = 1;
        this.txtProxyPort.Enter += new EventHandler(this.txtProxyPort_Enter);
        this.txtProxyPort.Validating += new CancelEventHandler(this.txtProxyPort_Validating);
        // 
        // cbUseProxy
        // 
        this.cbUseProxy.AutoSize = true;
        this.cbUseProxy.Location = new Point(74, 28);
        this.cbUseProxy.Name = ResourceStrings.GetString(-782321098);
        this.cbUseProxy.Size = new Size(177, 17);
        this.cbUseProxy.TabIndex = 0;
        this.cbUseProxy.Text = ResourceStrings.GetString(-782321096);
        this.cbUseProxy.UseVisualStyleBackColor = true;
        this.cbUseProxy.CheckedChanged += new EventHandler(this.cbUseProxy_CheckedChanged);
        // 
        // lnkDownload
        // 
        this.lnkDownload.AutoSize = true;
        this.lnkDownload.Font = new Font(ResourceStrings.GetString(-782339354), 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.lnkDownload.Location = new Point(12, 35);
        this.lnkDownload.Name = ResourceStrings.GetString(-782321054);
        this.lnkDownload.Size = new Size(182, 16);
        this.lnkDownload.TabIndex = 0;
        this.lnkDownload.TabStop = true;
        this.lnkDownload.Text = ResourceStrings.GetString(-782321040);
        this.lnkDownload.Visible = false;
        this.lnkDownload.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkDownload_LinkClicked);
        // 
        // panel1
        // 
        this.panel1.BackColor = SystemColors.Control;
        this.panel1.Controls.Add(this.cancelButton);
        this.panel1.Controls.Add(this.okButton);
        this.panel1.Controls.Add(this.moreHide);
        this.panel1.Controls.Add(this.helpButton);
        this.panel1.Dock = DockStyle.Bottom;
        this.panel1.Location = new Point(0, 252);
        this.panel1.Name = ResourceStrings.GetString(-782321251);
        this.panel1.Size = new Size(351, 51);
        this.panel1.TabIndex = 3;
        // 
        // cancelButton
        // 
        this.cancelButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
        this.cancelButton.DialogResult = DialogResult.OK;
        this.cancelButton.Location = new Point(199, 16);
        this.cancelButton.Name = ResourceStrings.GetString(-782321238);
        this.cancelButton.Size = new Size(67, 23);
        this.cancelButton.TabIndex = 2;
        this.cancelButton.Text = ResourceStrings.GetString(-782341728);
        this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
        // 
        // okButton
        // 
        this.okButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
        this.okButton.DialogResult = DialogResult.OK;
        this.okButton.Location = new Point(126, 16);
        this.okButton.Name = ResourceStrings.GetString(-782321222);
        this.okButton.Size = new Size(67, 23);
        this.okButton.TabIndex = 1;
        this.okButton.Text = ResourceStrings.GetString(-782339045);
        this.okButton.Click += new EventHandler(this.okButton_Click);
        // 
        // moreHide
        // 
        this.moreHide.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.moreHide.BackColor = Color.Transparent;
        this.moreHide.DownText = ResourceStrings.GetString(-782321202);
        this.moreHide.Location = new Point(15, 16);
        this.moreHide.Name = ResourceStrings.GetString(-782321185);
        this.moreHide.Size = new Size(83, 23);
        this.moreHide.TabIndex = 0;
        this.moreHide.Click += new EventHandler(this.moreHide_Click);
        // 
        // helpButton
        // 
        this.helpButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
        this.helpButton.Location = new Point(272, 16);
        this.helpButton.Name = ResourceStrings.GetString(-782321172);
        this.helpButton.Size = new Size(67, 23);
        this.helpButton.TabIndex = 3;
        this.helpButton.Text = ResourceStrings.GetString(-782321154);
        this.helpButton.Click += new EventHandler(this.helpButton_Click);
        // 
        // lblMessage
        // 
        this.lblMessage.AutoSize = true;
        this.lblMessage.Font = new Font(ResourceStrings.GetString(-782339354), 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.lblMessage.Location = new Point(12, 9);
        this.lblMessage.Name = ResourceStrings.GetString(-782351819);
        this.lblMessage.Size = new Size(216, 16);
        this.lblMessage.TabIndex = 5;
        this.lblMessage.Text = ResourceStrings.GetString(-782321403);
        // 
        // contextHelp
        // 
        this.contextHelp.HelpNamespace = ResourceStrings.GetString(-782348361);
        // 
        // lnkInstaller
        // 
        this.lnkInstaller.AutoSize = true;
        this.lnkInstaller.Font = new Font(ResourceStrings.GetString(-782339354), 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.lnkInstaller.Location = new Point(12, 62);
        this.lnkInstaller.Name = ResourceStrings.GetString(-782321365);
        this.lnkInstaller.Size = new Size(207, 16);
        this.lnkInstaller.TabIndex = 1;
        this.lnkInstaller.TabStop = true;
        this.lnkInstaller.Text = ResourceStrings.GetString(-782321352);
        this.lnkInstaller.Visible = false;
        this.lnkInstaller.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkInstaller_LinkClicked);
        // 
        // ProxyDialog
        // 
        this.AcceptButton = this.okButton;
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.BackColor = SystemColors.Window;
        this.CancelButton = this.cancelButton;
        this.ClientSize = new Size(351, 303);
        this.Controls.Add(this.lnkInstaller);
        this.Controls.Add(this.lnkDownload);
        this.Controls.Add(this.lblMessage);
        this.Controls.Add(this.panel1);
        this.Controls.Add(this.groupBox1);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.contextHelp.SetHelpKeyword(this, ResourceStrings.GetString(-782321311));
        this.contextHelp.SetHelpNavigator(this, HelpNavigator.Topic);
        this.Icon = ((Icon)(resources.GetObject(ResourceStrings.GetString(-782348694))));
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = ResourceStrings.GetString(-782321526);
        this.contextHelp.SetShowHelp(this, true);
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = ResourceStrings.GetString(-782321509);
        this.Load += new EventHandler(this.frmUpdate_Load);
        this.groupBox1.ResumeLayout(false);
        this.groupBox1.PerformLayout();
        this.panel1.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
