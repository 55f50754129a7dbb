using System.Drawing;
using System.Windows.Forms;

namespace PrideRia.App.Measurement
{
    internal sealed partial class frmVuOptions
    {
        private System.ComponentModel.IContainer components;
        internal NumericUpDown ScaleBox;
        private Label ScaleLabel;
        internal NumericUpDown AttackBox;
        private Label AttackLabel;
        internal NumericUpDown ThresholdBox;
        private Label ThresholdLabel;
        internal NumericUpDown HoldBox;
        private Label HoldLabel;
        internal NumericUpDown RangeBox;
        private Label RangeLabel;
        internal CheckBox PeakCheck;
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
            ScaleBox = new NumericUpDown();
            ScaleLabel = new Label();
            AttackBox = new NumericUpDown();
            AttackLabel = new Label();
            ThresholdBox = new NumericUpDown();
            ThresholdLabel = new Label();
            HoldBox = new NumericUpDown();
            HoldLabel = new Label();
            RangeBox = new NumericUpDown();
            RangeLabel = new Label();
            PeakCheck = new CheckBox();
            OkButton = new Button();
            CancelButton2 = new Button();
            SuspendLayout();
            // 
            // ScaleLabel / ScaleBox
            // 
            ScaleLabel.AutoSize = true;
            ScaleLabel.Location = new Point(12, 14);
            ScaleLabel.Name = "ScaleLabel";
            ScaleLabel.Text = "Overload (dBFS)";
            ScaleBox.DecimalPlaces = 3;
            ScaleBox.Minimum = -20;
            ScaleBox.Maximum = 0;
            ScaleBox.Location = new Point(130, 12);
            ScaleBox.Name = "ScaleBox";
            ScaleBox.Size = new Size(80, 20);
            ScaleBox.TabIndex = 0;
            // 
            // AttackLabel / AttackBox
            // 
            AttackLabel.AutoSize = true;
            AttackLabel.Location = new Point(12, 42);
            AttackLabel.Name = "AttackLabel";
            AttackLabel.Text = "Peak band (dB)";
            AttackBox.DecimalPlaces = 0;
            AttackBox.Minimum = -60;
            AttackBox.Maximum = 0;
            AttackBox.Location = new Point(130, 40);
            AttackBox.Name = "AttackBox";
            AttackBox.Size = new Size(80, 20);
            AttackBox.TabIndex = 1;
            // 
            // ThresholdLabel / ThresholdBox
            // 
            ThresholdLabel.AutoSize = true;
            ThresholdLabel.Location = new Point(12, 70);
            ThresholdLabel.Name = "ThresholdLabel";
            ThresholdLabel.Text = "Level band (dB)";
            ThresholdBox.DecimalPlaces = 0;
            ThresholdBox.Minimum = -120;
            ThresholdBox.Maximum = 0;
            ThresholdBox.Location = new Point(130, 68);
            ThresholdBox.Name = "ThresholdBox";
            ThresholdBox.Size = new Size(80, 20);
            ThresholdBox.TabIndex = 2;
            // 
            // HoldLabel / HoldBox
            // 
            HoldLabel.AutoSize = true;
            HoldLabel.Location = new Point(12, 98);
            HoldLabel.Name = "HoldLabel";
            HoldLabel.Text = "Range (dB)";
            HoldBox.DecimalPlaces = 0;
            HoldBox.Minimum = 10;
            HoldBox.Maximum = 200;
            HoldBox.Location = new Point(130, 96);
            HoldBox.Name = "HoldBox";
            HoldBox.Size = new Size(80, 20);
            HoldBox.TabIndex = 3;
            // 
            // RangeLabel / RangeBox
            // 
            RangeLabel.AutoSize = true;
            RangeLabel.Location = new Point(12, 126);
            RangeLabel.Name = "RangeLabel";
            RangeLabel.Text = "Peak hold (ms)";
            RangeBox.DecimalPlaces = 0;
            RangeBox.Minimum = 0;
            RangeBox.Maximum = 10000;
            RangeBox.Location = new Point(130, 124);
            RangeBox.Name = "RangeBox";
            RangeBox.Size = new Size(80, 20);
            RangeBox.TabIndex = 4;
            // 
            // PeakCheck
            // 
            PeakCheck.AutoSize = true;
            PeakCheck.Location = new Point(12, 152);
            PeakCheck.Name = "PeakCheck";
            PeakCheck.Text = "A-weighted level";
            PeakCheck.TabIndex = 5;
            // 
            // OkButton
            // 
            OkButton.DialogResult = DialogResult.OK;
            OkButton.Location = new Point(54, 184);
            OkButton.Name = "OkButton";
            OkButton.Size = new Size(75, 23);
            OkButton.TabIndex = 6;
            OkButton.Text = "OK";
            // 
            // CancelButton2
            // 
            CancelButton2.DialogResult = DialogResult.Cancel;
            CancelButton2.Location = new Point(135, 184);
            CancelButton2.Name = "CancelButton2";
            CancelButton2.Size = new Size(75, 23);
            CancelButton2.TabIndex = 7;
            CancelButton2.Text = "Cancel";
            // 
            // frmVuOptions
            // 
            AcceptButton = OkButton;
            CancelButton = CancelButton2;
            ClientSize = new Size(222, 219);
            Controls.Add(ScaleLabel);
            Controls.Add(ScaleBox);
            Controls.Add(AttackLabel);
            Controls.Add(AttackBox);
            Controls.Add(ThresholdLabel);
            Controls.Add(ThresholdBox);
            Controls.Add(HoldLabel);
            Controls.Add(HoldBox);
            Controls.Add(RangeLabel);
            Controls.Add(RangeBox);
            Controls.Add(PeakCheck);
            Controls.Add(OkButton);
            Controls.Add(CancelButton2);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmVuOptions";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Level meter";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
