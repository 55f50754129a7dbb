using System.Drawing;
using System.Windows.Forms;

internal sealed partial class DriverTestForm
{
    private System.ComponentModel.IContainer components;
    internal FlowLayoutPanel MeterPanel;
    internal Button PlayButton;
    internal Button CloseButton;

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        MeterPanel = new FlowLayoutPanel();
        PlayButton = new Button();
        CloseButton = new Button();
        SuspendLayout();
        // 
        // MeterPanel
        // 
        MeterPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        MeterPanel.Location = new Point(12, 12);
        MeterPanel.Name = "MeterPanel";
        MeterPanel.Size = new Size(176, 240);
        MeterPanel.TabIndex = 0;
        // 
        // PlayButton
        // 
        PlayButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        PlayButton.Location = new Point(32, 262);
        PlayButton.Name = "PlayButton";
        PlayButton.Size = new Size(75, 23);
        PlayButton.TabIndex = 1;
        PlayButton.Text = "Play";
        PlayButton.Click += OnPlayClick;
        // 
        // CloseButton
        // 
        CloseButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        CloseButton.DialogResult = DialogResult.Cancel;
        CloseButton.Location = new Point(113, 262);
        CloseButton.Name = "CloseButton";
        CloseButton.Size = new Size(75, 23);
        CloseButton.TabIndex = 2;
        CloseButton.Text = "Close";
        // 
        // DriverTestForm
        // 
        CancelButton = CloseButton;
        ClientSize = new Size(200, 297);
        Controls.Add(MeterPanel);
        Controls.Add(PlayButton);
        Controls.Add(CloseButton);
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "DriverTestForm";
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "Driver test";
        FormClosing += OnFormClosing;
        ResumeLayout(false);
    }
}
