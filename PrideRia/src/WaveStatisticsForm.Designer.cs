internal sealed partial class WaveStatisticsForm : System.Windows.Forms.Form
{
	private System.ComponentModel.IContainer components = null;
	internal System.Windows.Forms.DataGridView statisticsGrid;
	internal System.Windows.Forms.Button closeButton;

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
			components.Dispose();
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.statisticsGrid = new System.Windows.Forms.DataGridView();
		this.closeButton = new System.Windows.Forms.Button();
		((System.ComponentModel.ISupportInitialize)(this.statisticsGrid)).BeginInit();
		this.SuspendLayout();
		//
		//statisticsGrid
		//
		this.statisticsGrid.AllowUserToAddRows = false;
		this.statisticsGrid.AllowUserToDeleteRows = false;
		this.statisticsGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
		this.statisticsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
		this.statisticsGrid.Name = "statisticsGrid";
		this.statisticsGrid.ReadOnly = true;
		this.statisticsGrid.RowHeadersWidth = 200;
		this.statisticsGrid.TabIndex = 0;
		//
		//closeButton
		//
		this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.closeButton.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.closeButton.Name = "closeButton";
		this.closeButton.TabIndex = 1;
		this.closeButton.Text = "OK";
		this.closeButton.Click += (sender, e) => this.Close();
		//
		//WaveStatisticsForm
		//
		this.CancelButton = this.closeButton;
		this.ClientSize = new System.Drawing.Size(420, 180);
		this.Controls.Add(this.statisticsGrid);
		this.Controls.Add(this.closeButton);
		this.Name = "WaveStatisticsForm";
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = ResourceStrings.GetString(-782276769);
		((System.ComponentModel.ISupportInitialize)(this.statisticsGrid)).EndInit();
		this.ResumeLayout(false);
	}
}
