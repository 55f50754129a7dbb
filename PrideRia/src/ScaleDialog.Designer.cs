internal sealed partial class ScaleDialog : System.Windows.Forms.Form
{
	private System.ComponentModel.IContainer components = null;
	internal System.Windows.Forms.TextBox scaleFactorBox;
	internal System.Windows.Forms.TextBox modelTempBox;
	internal System.Windows.Forms.TextBox modelHumidityBox;
	internal System.Windows.Forms.TextBox modelPressureBox;
	internal System.Windows.Forms.TextBox actualTempBox;
	internal System.Windows.Forms.TextBox actualHumidityBox;
	internal System.Windows.Forms.TextBox actualPressureBox;
	internal System.Windows.Forms.CheckBox absorptionCheckBox;
	internal System.Windows.Forms.CheckBox overrideCheckBox;
	internal System.Windows.Forms.CheckBox octavesCheckBox;
	internal System.Windows.Forms.ComboBox algorithmComboBox;
	internal System.Windows.Forms.ProgressBar progressBar;
	internal System.Windows.Forms.Button okButton;
	internal System.Windows.Forms.Button cancelButton;

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
			components.Dispose();
		base.Dispose(disposing);
	}

	/// <summary>One row of a label and its box, 26 pixels apart.</summary>
	private System.Windows.Forms.TextBox AddRow(int row, string label, int column = 0)
	{
		this.Controls.Add(new System.Windows.Forms.Label { Text = label, Location = new System.Drawing.Point(12 + column * 200, 15 + row * 26), Size = new System.Drawing.Size(124, 20) });
		var box = new System.Windows.Forms.TextBox { Location = new System.Drawing.Point(138 + column * 200, 12 + row * 26), Size = new System.Drawing.Size(56, 20), TabIndex = row + column * 4 };
		this.Controls.Add(box);
		return box;
	}

	private void InitializeComponent()
	{
		this.SuspendLayout();
		this.scaleFactorBox = AddRow(0, "Scale factor");
		this.scaleFactorBox.Text = "10";
		this.modelTempBox = AddRow(1, "Model: temperature °C");
		this.modelHumidityBox = AddRow(2, "Model: humidity %");
		this.modelPressureBox = AddRow(3, "Model: pressure hPa");
		this.actualTempBox = AddRow(1, "Full: temperature °C", 1);
		this.actualHumidityBox = AddRow(2, "Full: humidity %", 1);
		this.actualPressureBox = AddRow(3, "Full: pressure hPa", 1);
		this.absorptionCheckBox = new System.Windows.Forms.CheckBox { Name = "absorptionCheckBox", Text = "Air absorption", Checked = true, Location = new System.Drawing.Point(12, 120), Size = new System.Drawing.Size(130, 20), TabIndex = 10 };
		this.overrideCheckBox = new System.Windows.Forms.CheckBox { Name = "overrideCheckBox", Text = "Model air as entered", Location = new System.Drawing.Point(150, 120), Size = new System.Drawing.Size(150, 20), TabIndex = 11 };
		this.octavesCheckBox = new System.Windows.Forms.CheckBox { Name = "octavesCheckBox", Text = "Octaves", Location = new System.Drawing.Point(310, 120), Size = new System.Drawing.Size(90, 20), TabIndex = 12 };
		this.algorithmComboBox = new System.Windows.Forms.ComboBox { Name = "algorithmComboBox", DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList, Location = new System.Drawing.Point(212, 12), Size = new System.Drawing.Size(182, 21), TabIndex = 13 };
		this.algorithmComboBox.Items.AddRange(new object[] { "ISO 9613-1", "Humidity only", "ISO 9613-1 by reverberation" });
		this.progressBar = new System.Windows.Forms.ProgressBar { Name = "progressBar", Location = new System.Drawing.Point(12, 148), Size = new System.Drawing.Size(382, 12) };
		this.okButton = new System.Windows.Forms.Button { Name = "okButton", Text = "OK", Location = new System.Drawing.Point(240, 168), Size = new System.Drawing.Size(74, 24), TabIndex = 14 };
		this.okButton.Click += this.OkButton_Click;
		this.cancelButton = new System.Windows.Forms.Button { Name = "cancelButton", Text = "Cancel", Location = new System.Drawing.Point(320, 168), Size = new System.Drawing.Size(74, 24), TabIndex = 15 };
		this.cancelButton.Click += this.CancelButton_Click;
		this.Controls.AddRange(new System.Windows.Forms.Control[] { this.absorptionCheckBox, this.overrideCheckBox, this.octavesCheckBox, this.algorithmComboBox, this.progressBar, this.okButton, this.cancelButton });
		this.AcceptButton = this.okButton;
		this.ClientSize = new System.Drawing.Size(406, 204);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "ScaleDialog";
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "Scale";
		this.ResumeLayout(false);
	}
}
