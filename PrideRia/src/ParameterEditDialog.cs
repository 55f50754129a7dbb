/*
 * Shows the results of a PeakBandAnalyzer run as ten label and value rows in a grid, where only
 * the threshold value can be edited. When the form is first shown, Analyze(0) fills the rows.
 * Editing the threshold cell goes through CellValidating, which accepts only positive numbers.
 * CellValidated then calls AnalyzeAtLevel with the new value and rewrites every row from the
 * result.
 */
using System;
using System.Windows.Forms;
using PrideRia.Services.UI;
using PrideRia.Services;
using Properties = PrideRia.Properties;

internal sealed class ParameterEditDialog : Form
{
	/// <summary>
	/// Created once per dialog from the audio file, so every recalculation runs against the same
	/// recording.
	/// </summary>
	private PeakBandAnalyzer oRateLimitCtrl;

	private System.ComponentModel.IContainer components;
	internal System.Windows.Forms.Button applyButton;
	internal System.Windows.Forms.Button cancelButton;
	internal System.Windows.Forms.Button okButton;
	private System.Windows.Forms.DataGridView grdRateLimit;
	private System.Windows.Forms.DataGridViewTextBoxColumn Param;
	private System.Windows.Forms.DataGridViewTextBoxColumn Speed;
	private System.Windows.Forms.ErrorProvider ErrorProvider1;

	internal ParameterEditDialog(IxvoRix.AudioFile af)
	{
		InitializeComponent();
		oRateLimitCtrl = new PeakBandAnalyzer(af);
	}

	/// <summary>
	/// Rows 0 to 9 are filled by fixed index; row 5 must stay the threshold row, because the
	/// validation handlers and the read-only setup address it by that index.
	/// </summary>
	private void SetDataGridViewValues(PeakBandAnalyzer.PeakBandResult oLimitSet)
	{
		// Because AllowUserToAddRows is false, this gives exactly rows 0 to 9; with fewer rows,
		// the fixed-index writes below would throw on the Rows indexer.
		grdRateLimit.RowCount = 10;
		// "f0" rounds to a whole number in the current culture, so a value of 440.6 is shown as
		// "441".
		SetDataGridViewRow(0, Properties.Strings.FFT_Length, oLimitSet.PeakFrequency.ToString("f0"));
		SetDataGridViewRow(1, Properties.Strings.Lower_Frequency_Of_Wobble, oLimitSet.LowerEdge.ToString("f0"));
		SetDataGridViewRow(2, Properties.Strings.Upper_Frequency_Of_Wobble, oLimitSet.UpperEdge.ToString("f0"));
		SetDataGridViewRow(3, Properties.Strings.Average_Amplitude, oLimitSet.CenterFrequency.ToString("f0"));
		SetDataGridViewRow(4, Properties.Strings.Amplitude_to_Rate_Slope, oLimitSet.PeakLevel.ToString("f0"));
		SetDataGridViewRow(5, Properties.Strings.Limit_Frequency, oLimitSet.Threshold.ToString("f0"));
		SetDataGridViewRow(6, Properties.Strings.Offset_1, oLimitSet.Ratio.ToString("f0"));
		SetDataGridViewRow(7, Properties.Strings.Factor_1, oLimitSet.BandwidthHz.ToString("f0"));
		SetDataGridViewRow(8, Properties.Strings.Offset_2, oLimitSet.SpreadFactor.ToString("f0"));
		SetDataGridViewRow(9, Properties.Strings.Factor_2, oLimitSet.QualityFactor.ToString("f0"));
	}

	private void SetDataGridViewRow(int rowIndex, string sParam, string sSpeed)
	{
		// Cell 0 is the Param label column and cell 1 is the Speed value column, in the order the
		// columns were added to the grid.
		grdRateLimit.Rows[rowIndex].Cells[0].Value = sParam;
		grdRateLimit.Rows[rowIndex].Cells[1].Value = sSpeed;
	}

	/// <summary>
	/// Runs only after validation has accepted the value, so row 5 holds a positive number here;
	/// editing it re-runs the analysis at that level and refreshes all ten rows.
	/// </summary>
	private void GrdRateLimit_CellValidated(object sender, DataGridViewCellEventArgs e)
	{
		try
		{
			if (e.RowIndex == 5 && e.ColumnIndex == 1)
			{
				grdRateLimit.Rows[e.RowIndex].ErrorText = null;

				// Parsing falls back to 0 when the text cannot be read as a number.
				float limitFrequency = InputParser.UIParseFloat(grdRateLimit.Rows[5].Cells[1].Value.ToString(), 0);
				PeakBandAnalyzer.PeakBandResult oLimitSet = oRateLimitCtrl.AnalyzeAtLevel(limitFrequency, 0);
				SetDataGridViewValues(oLimitSet);
			}
		}
		catch (Exception ex)
		{
			// A failure in parsing or analysis is reported here instead of escaping the grid
			// event, and the rows keep their previous values.
			ExceptionHandler.HandleException(ex);
		}
	}

	/// <summary>
	/// Only the threshold cell is checked; a value that is zero, negative or not a number cancels
	/// the edit and keeps focus in the cell until it is corrected.
	/// </summary>
	private void GrdRateLimit_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
	{
		if (e.RowIndex == 5 && e.ColumnIndex == 1)
		{
			grdRateLimit.Rows[e.RowIndex].ErrorText = string.Empty;

			float Speed;
			// Parsing uses the current culture. "abc" falls through to the else branch, while "-3"
			// parses and is rejected by the check below.
			if (float.TryParse(e.FormattedValue.ToString(), out Speed))
			{
				if (Speed <= 0)
				{
					// Cancelling keeps the cell in edit mode, so CellValidated does not run for
					// the rejected value.
					e.Cancel = true;
					grdRateLimit.Rows[e.RowIndex].ErrorText = Properties.Strings.Value_must_not_be_greater_than_0;
					return;
				}
			}
			else
			{
				e.Cancel = true;
				grdRateLimit.Rows[e.RowIndex].ErrorText = Properties.Strings.Value_must_be_a_number;
			}
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null) 
		{
			// components owns ErrorProvider1, so disposing the container also releases it.
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	
	/// <summary>
	/// The Shown handler wired here must set the read-only flags after SetDataGridViewValues,
	/// because the ten rows exist only once RowCount has been set.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParameterEditDialog));
		this.applyButton = new System.Windows.Forms.Button();
		this.cancelButton = new System.Windows.Forms.Button();
		this.okButton = new System.Windows.Forms.Button();
		this.grdRateLimit = new System.Windows.Forms.DataGridView();
		this.Param = new System.Windows.Forms.DataGridViewTextBoxColumn();
		this.Speed = new System.Windows.Forms.DataGridViewTextBoxColumn();
		this.ErrorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
		((System.ComponentModel.ISupportInitialize)(this.grdRateLimit)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.ErrorProvider1)).BeginInit();
		this.SuspendLayout();
		this.applyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.applyButton.BackColor = System.Drawing.SystemColors.Control;
		this.applyButton.Cursor = System.Windows.Forms.Cursors.Default;
		this.applyButton.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.applyButton.Enabled = true;
		this.applyButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.applyButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.applyButton.ForeColor = System.Drawing.SystemColors.ControlText;
		this.applyButton.Location = new System.Drawing.Point(277, 289);
		this.applyButton.Name = "btnOk";
		this.applyButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.applyButton.Size = new System.Drawing.Size(81, 25);
		this.applyButton.TabIndex = 11;
		this.applyButton.Text = "OK";
		this.applyButton.UseVisualStyleBackColor = false;
		this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.cancelButton.BackColor = System.Drawing.SystemColors.Control;
		this.cancelButton.Cursor = System.Windows.Forms.Cursors.Default;
		this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.None;
		this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.cancelButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.cancelButton.ForeColor = System.Drawing.SystemColors.ControlText;
		this.cancelButton.Location = new System.Drawing.Point(187, 289);
		this.cancelButton.Name = "btnHelp";
		this.cancelButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.cancelButton.Size = new System.Drawing.Size(81, 25);
		this.cancelButton.TabIndex = 10;
		this.cancelButton.Text = "Help";
		this.cancelButton.UseVisualStyleBackColor = false;
		this.cancelButton.Click += (sender, e) => Help.ShowHelp(this, WinFormSupport.HelpUrl);
		this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.okButton.BackColor = System.Drawing.SystemColors.Control;
		this.okButton.Cursor = System.Windows.Forms.Cursors.Default;
		this.okButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.okButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.okButton.ForeColor = System.Drawing.SystemColors.ControlText;
		this.okButton.Location = new System.Drawing.Point(97, 289);
		this.okButton.Name = "btnCancel";
		this.okButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.okButton.Size = new System.Drawing.Size(81, 25);
		this.okButton.TabIndex = 9;
		this.okButton.Text = "Cancel";
		this.okButton.UseVisualStyleBackColor = false;
		this.grdRateLimit.AllowUserToAddRows = false;
		this.grdRateLimit.AllowUserToDeleteRows = false;
		this.grdRateLimit.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
		dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
		dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
		dataGridViewCellStyle1.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
		dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
		dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
		dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
		this.grdRateLimit.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
		this.grdRateLimit.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
		this.grdRateLimit.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
        this.Param,
        this.Speed});
		this.grdRateLimit.Location = new System.Drawing.Point(12, 12);
		this.grdRateLimit.Name = "grdRateLimit";
		this.grdRateLimit.ScrollBars = System.Windows.Forms.ScrollBars.None;
		this.grdRateLimit.Size = new System.Drawing.Size(346, 262);
		this.grdRateLimit.TabIndex = 12;
		this.grdRateLimit.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.GrdRateLimit_CellValidated);
		this.grdRateLimit.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.GrdRateLimit_CellValidating);
		this.Param.HeaderText = "Param";
		this.Param.Name = "Param";
		this.Speed.HeaderText = "Value";
		this.Speed.Name = "Speed";
		this.ErrorProvider1.ContainerControl = this;
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(370, 326);
		this.Controls.Add(this.grdRateLimit);
		this.Controls.Add(this.applyButton);
		this.Controls.Add(this.cancelButton);
		this.Controls.Add(this.okButton);
		this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "MusicModulationRateLimitForm";
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "Test Form Prototype";
		this.Shown += (sender, e) => 
		{
			try
			{
				using (var oCursorKeeper = new CursorKeeper(Cursors.AppStarting))
				{
					PeakBandAnalyzer.PeakBandResult oLimitSet = oRateLimitCtrl.Analyze(0);
					SetDataGridViewValues(oLimitSet);

					for (int i = 0; i < 10; i++)
					{
						grdRateLimit.Rows[i].Cells[0].ReadOnly = true;
						grdRateLimit.Rows[i].Cells[1].ReadOnly = true;
					}

					grdRateLimit.Rows[5].Cells[1].ReadOnly = false;
				}
			}
			catch (Exception ex)
			{
				ExceptionHandler.HandleException(ex);
			}
		};
		((System.ComponentModel.ISupportInitialize)(this.grdRateLimit)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.ErrorProvider1)).EndInit();
		this.ResumeLayout(false);
	}
}
