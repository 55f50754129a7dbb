using System.Drawing;
using System.Windows.Forms;

internal sealed partial class CalibrationForm
{
    private System.ComponentModel.IContainer components;
    internal ListView LevelList;
    private ColumnHeader ChannelColumn;
    private ColumnHeader LevelColumn;
    private Label ReferenceLabel;
    internal NumericUpDown ReferenceBox;
    private Label NameLabel;
    internal TextBox NameBox;
    internal Button OkButton;
    internal Button CancelButton2;

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        LevelList = new ListView();
        ChannelColumn = new ColumnHeader();
        LevelColumn = new ColumnHeader();
        ReferenceLabel = new Label();
        ReferenceBox = new NumericUpDown();
        NameLabel = new Label();
        NameBox = new TextBox();
        OkButton = new Button();
        CancelButton2 = new Button();
        SuspendLayout();
        // 
        // LevelList
        // 
        LevelList.Columns.AddRange(new ColumnHeader[] { ChannelColumn, LevelColumn });
        LevelList.FullRowSelect = true;
        LevelList.Location = new Point(12, 12);
        LevelList.Name = "LevelList";
        LevelList.Size = new Size(236, 120);
        LevelList.TabIndex = 0;
        LevelList.View = View.Details;
        ChannelColumn.Text = "Channel";
        ChannelColumn.Width = 80;
        LevelColumn.Text = "Level (dB)";
        LevelColumn.Width = 120;
        // 
        // ReferenceLabel / ReferenceBox
        // 
        ReferenceLabel.AutoSize = true;
        ReferenceLabel.Location = new Point(12, 144);
        ReferenceLabel.Name = "ReferenceLabel";
        ReferenceLabel.Text = "Calibrator (dB SPL)";
        ReferenceBox.DecimalPlaces = 1;
        ReferenceBox.Maximum = 200;
        ReferenceBox.Location = new Point(148, 142);
        ReferenceBox.Name = "ReferenceBox";
        ReferenceBox.Size = new Size(100, 20);
        ReferenceBox.TabIndex = 1;
        ReferenceBox.Value = 94;
        // 
        // NameLabel / NameBox
        // 
        NameLabel.AutoSize = true;
        NameLabel.Location = new Point(12, 172);
        NameLabel.Name = "NameLabel";
        NameLabel.Text = "Name";
        NameBox.Location = new Point(148, 170);
        NameBox.Name = "NameBox";
        NameBox.Size = new Size(100, 20);
        NameBox.TabIndex = 2;
        // 
        // OkButton
        // 
        OkButton.DialogResult = DialogResult.OK;
        OkButton.Location = new Point(92, 202);
        OkButton.Name = "OkButton";
        OkButton.Size = new Size(75, 23);
        OkButton.TabIndex = 3;
        OkButton.Text = "OK";
        OkButton.Click += OnOkClick;
        // 
        // CancelButton2
        // 
        CancelButton2.DialogResult = DialogResult.Cancel;
        CancelButton2.Location = new Point(173, 202);
        CancelButton2.Name = "CancelButton2";
        CancelButton2.Size = new Size(75, 23);
        CancelButton2.TabIndex = 4;
        CancelButton2.Text = "Cancel";
        // 
        // CalibrationForm
        // 
        AcceptButton = OkButton;
        CancelButton = CancelButton2;
        ClientSize = new Size(260, 237);
        Controls.Add(LevelList);
        Controls.Add(ReferenceLabel);
        Controls.Add(ReferenceBox);
        Controls.Add(NameLabel);
        Controls.Add(NameBox);
        Controls.Add(OkButton);
        Controls.Add(CancelButton2);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "CalibrationForm";
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "Level calibration";
        ResumeLayout(false);
        PerformLayout();
    }
}
