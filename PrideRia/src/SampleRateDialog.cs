/*
 * Modal dialog that changes a wave's sample rate and sample format, optionally resampling the
 * audio to the new rate. On load it lists the rates from the RateType enum, fills the format list
 * with items carrying format codes and selects the current format. Each edit of the rate text runs
 * OnValueChanged, which enables OK only for integers from 1 to 999999 and enables the resample box
 * only when the rate differs from the file's. OK saves an undo step, may resample by polling the
 * processor while pumping messages, then writes rate and format back. m_Changing and m_Cancel are
 * shared by the OK loop, the Cancel button and the closing handler, so a close during work becomes
 * a cancel request.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PrideRia.Domain;
using PrideRia.Services;
using IxvoRix;
using PrideRia.Services.UI;
using LibResources = PrideRia.Domain.Resources;

// ==================================================================
//  class SampleRateDialog 
// ==================================================================
/// <summary>
/// Dialog to change the sample rate and sample format of a wave.
/// </summary>
internal sealed class SampleRateDialog : Form
{
	#region VARIABLES
	
	/// <summary>
	/// Wave passed to the constructor; read on load and changed by OK.
	/// </summary>
	private clsWave m_Wave;
	/// <summary>
	/// True while OK is working; Cancel and FormClosing then set m_Cancel instead of closing.
	/// </summary>
	private bool m_Changing = false;
	/// <summary>
	/// Passed to the processor on every progress poll so a cancel reaches the running resample.
	/// </summary>
	private bool m_Cancel = false;
    private System.ComponentModel.IContainer components;
    internal ToolTip toolTip;
    internal ProgressBar progressBar;
    internal CheckBox resampleCheckBox;
    internal ComboBox formatComboBox;
    internal ComboBox rateComboBox;
    internal Button cancelButton;
    internal Button okButton;
    internal Button helpButton;
    internal Label rateLabel;
    internal Label formatLabel;
    internal System.Windows.Forms.HelpProvider helpProvider;
    private System.Windows.Forms.ErrorProvider ErrorProvider;
	#endregion
	#region FUNCTIONS
	// --------------------------------------------------------------
	//  Function SampleRateDialog() Constructor
	// --------------------------------------------------------------
	/// <summary>Initializes a new instance of the SampleRateDialog class.</summary>
	/// <param name="wave">clsWave structure containing handle to open file.</param>
	internal SampleRateDialog(clsWave wave)
	{	
		// Required for Windows Form Designer support
		//
		InitializeComponent();
		m_Wave = wave;
	}	
	// --------------------------------------------------------------
	//  Function OnOKClick
	// --------------------------------------------------------------
	/// <summary>Handler for OKButton.Click event.</summary>
	private void OnOKClick(object sender, System.EventArgs e)
	{ 
		try
		{			
			// Set first and overwritten with Cancel on any resample failure.
			DialogResult = DialogResult.OK;
			Error err = Error.E_OK;

			m_Changing = true;
			m_Cancel = false;

			// Inputs are locked so rate and format cannot change while the work runs.
			okButton.Enabled = false;
			rateComboBox.Enabled = false;
			formatComboBox.Enabled = false; 
			resampleCheckBox.Enabled = false;		

			// create backup of signal
            m_Wave.UndoSave(Strings.getString(PrideRia.Domain.Resources.Strings.V_PROPERTIES));

			// resample file only if necessary
			if (resampleCheckBox.Checked == true)
			{
				Cursor = Cursors.AppStarting;

                // int.Parse throws on bad text; the catch below restores the controls.
                err = (Error)m_Wave.Processor.StartResampling(int.Parse(rateComboBox.Text));

				if (err == Error.E_OK)
			    {
				    bool resampleCompleted = false;
				    // Polls until the processor reports negative progress, meaning done; each pass
				    // sleeps 50 ms and pumps messages so Cancel clicks and bar updates are
				    // handled.
				    while (resampleCompleted == false)
				    {
					    float progress = 0.0F;
                        err = (Error)m_Wave.Processor.ResampleProgress(m_Cancel, ref progress);
					    if (progress < 0.0F) 
					    {
                            resampleCompleted = true;
					    }
					    else
					    {
						    // Fractional progress is truncated for the bar.
						    progressBar.Value = (int)progress;
					    }
                        // Gives the processor some time to finish 
                        System.Threading.Thread.Sleep(50);
					    //Give the progress bar a chance to be updated 
					    Application.DoEvents(); 
					}
					if (err != Error.E_OK)
					{
						// An error caused by the user's own cancel is not reported.
						if (m_Cancel == false)
							PrideRia.Services.ErrorHandler.HandleError(err);
						DialogResult = DialogResult.Cancel;
					}
				}
				else
				{
                    PrideRia.Services.ErrorHandler.HandleError(err);
					DialogResult = DialogResult.Cancel;
					m_Changing = false;
				}
				Cursor = Cursors.Default;
			}				 
			
			// With resampling unchecked err is still E_OK, so the new rate and format are written
			// without touching the samples.
			if (err == Error.E_OK)
			{
				m_Wave.AudioFile.SampleRate = int.Parse(rateComboBox.Text); 
                // The format code comes from the selected item's ItemData; with no selection the
                // cast throws and the catch handles it.
                m_Wave.SampleFormat = (AudioFile.FormatType)((ListItemEx<short>)formatComboBox.SelectedItem).ItemData;

				m_Wave.ResetFlags();

				// update all displays 
				m_Wave.Changed = true;
			}
			m_Changing = false;
			// m_Changing is cleared first so the FormClosing handler lets the dialog close.
			this.Close();
		}
		catch (Exception ex)
		{
			m_Changing = false;
			// None keeps the dialog open; the combo boxes are re-enabled and OnValueChanged
			// rebuilds the OK and resample states.
			DialogResult = DialogResult.None;
			Cursor = Cursors.Default;
			rateComboBox.Enabled = true;
			formatComboBox.Enabled = true;
			OnValueChanged();
            ExceptionHandler.HandleException(ex);
		}
	}
	// --------------------------------------------------------------
	//  Function OnCancelClick
	// --------------------------------------------------------------
	/// <summary>Handler for CancelClick event.</summary>
	private void OnCancelClick(object sender, System.EventArgs e)
	{
		DialogResult = DialogResult.Cancel;
		
		// During resampling only the flag is set; the polling loop passes it on and the dialog
		// stays open.
		if (m_Changing == false) 
			this.Close();
		else
			m_Cancel = true;
	}
	// --------------------------------------------------------------
	//  Function OnHelpClick
	// --------------------------------------------------------------
	/// <summary>Handler for HelpClick event.</summary>
	private void OnHelpClick(object sender, System.EventArgs e)
	{
		Help.ShowHelp(this, WinFormSupport.HelpUrl, HelpNavigator.Topic, helpProvider.GetHelpKeyword(this));
	}
	// --------------------------------------------------------------
	//  Function OnValueChanged
	// --------------------------------------------------------------
	/// <summary>Handler for OnValueChanged event.</summary>
	/// <remarks>Ensures that the resample checkbox is enabled only if
	/// the sample rate is different from the original.</remarks>
	private bool OnValueChanged()
	{
		bool bValid = true;

		try
		{
			// Disabled on each check and re-enabled only for a rate that differs from the current
			// one.
			resampleCheckBox.Enabled = false;  

			// Be sure it's only a Number they entered
            if (PrideRia.Services.Extensions.IsNumeric(rateComboBox.Text))
			{										
				int val; 
				if (int.TryParse(rateComboBox.Text, out val) == true)
				{
					// Check if sample rate has changed, so the user can resample the signal to the new sample rate only when the value has changed.
                    if (val != m_Wave.AudioFile.SampleRate)
					{
						// Unchecked whenever it becomes enabled, so resampling must be chosen
						// again after each edit.
						resampleCheckBox.CheckState = CheckState.Unchecked;
						resampleCheckBox.Enabled = true;	
					}
					
					// Sample rate in allowed range
					if ((val > 0) && (val < 1000000))
					{
						okButton.Enabled = true;
					}
					else
					{
						okButton.Enabled = false;
						bValid = false;
					}
				}
 				else  // Not an Integer value
				{
					okButton.Enabled = false;
					bValid = false;
				}
			}
			else // Entered string is not numeric 
			{
				okButton.Enabled = false;
				bValid = false;
			}
		}
		catch (Exception ex)
		{
            ExceptionHandler.HandleException(ex);
		}
		// False makes the Validating handler show an error and keep focus on the rate box.
		return bValid;
	}
	// --------------------------------------------------------------
	//  Function FillSampleFormatBox
	// --------------------------------------------------------------
	/// <summary>Fills up the sample format combo box.</summary>
	private void FillSampleFormatBox()
	{
		// The designer added plain strings; they are replaced by ListItemEx items because Load and
		// OK cast items to ListItemEx<short> to read the format code.
		formatComboBox.Items.Clear();

        formatComboBox.Items.Add(new ListItemEx<short>(Strings.getString(LibResources.Strings.FM_PCM16), (short)AudioFile.FormatType.PCM));
        formatComboBox.Items.Add(new ListItemEx<short>(Strings.getString(LibResources.Strings.FM_PCM32), (short)AudioFile.FormatType.PCM32));
        formatComboBox.Items.Add(new ListItemEx<short>(Strings.getString(LibResources.Strings.FM_FLOAT), (short)AudioFile.FormatType.IEEEF32));
        formatComboBox.Items.Add(new ListItemEx<short>(Strings.getString(LibResources.Strings.FM_DOUBLE), (short)AudioFile.FormatType.IEEEF64));
        formatComboBox.Items.Add(new ListItemEx<short>(Strings.getString(LibResources.Strings.FM_BIT24_FLAC), (short)AudioFile.FormatType.FLAC));
        formatComboBox.Items.Add(new ListItemEx<short>(Strings.getString(LibResources.Strings.FM_MP3), (short)AudioFile.FormatType.MP3));
		WinFormSupport.AdjustDropDownWidth(formatComboBox);
	}
	// --------------------------------------------------------------
	//  Function Dispose
	// --------------------------------------------------------------
	/// <summary>Disposes of SampleRateDialog resources.</summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			if (components != null) 
			{
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}
	#endregion
	#region DESIGNER CODE
	// --------------------------------------------------------------
	//  Function InitializeComponent
	// --------------------------------------------------------------
	/// <summary>Designer generated routine to initialize SampleRateDialog.</summary>
	private void InitializeComponent()
	{
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SampleRateDialog));
        this.toolTip = new ToolTip(this.components);
        this.progressBar = new ProgressBar();
        this.resampleCheckBox = new CheckBox();
        this.formatComboBox = new ComboBox();
        this.rateComboBox = new ComboBox();
        this.cancelButton = new Button();
        this.okButton = new Button();
        this.helpButton = new Button();
        this.rateLabel = new Label();
        this.formatLabel = new Label();
        this.helpProvider = new System.Windows.Forms.HelpProvider();
        this.ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
        ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
        this.SuspendLayout();
        // 
        // progressBar
        // 
        this.progressBar.Location = new System.Drawing.Point(17, 97);
        this.progressBar.Name = "ProgressBar";
        this.progressBar.Size = new System.Drawing.Size(217, 25);
        this.progressBar.TabIndex = 17;
        // 
        // resampleCheckBox
        // 
        this.resampleCheckBox.BackColor = System.Drawing.SystemColors.Control;
        this.resampleCheckBox.Cursor = System.Windows.Forms.Cursors.Default;
        this.resampleCheckBox.Enabled = false;
        this.resampleCheckBox.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.resampleCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
        this.resampleCheckBox.Location = new System.Drawing.Point(29, 66);
        this.resampleCheckBox.Name = "Resample_CheckBox";
        this.resampleCheckBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.resampleCheckBox.Size = new System.Drawing.Size(73, 17);
        this.resampleCheckBox.TabIndex = 2;
        this.resampleCheckBox.Text = "Resample";
        this.resampleCheckBox.UseVisualStyleBackColor = false;
        // 
        // formatComboBox
        // 
        this.formatComboBox.BackColor = System.Drawing.SystemColors.Window;
        this.formatComboBox.Cursor = System.Windows.Forms.Cursors.Default;
        this.formatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.formatComboBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.formatComboBox.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.formatComboBox.ForeColor = System.Drawing.SystemColors.WindowText;
        this.formatComboBox.Items.AddRange(new object[] {
        Strings.getString(LibResources.Strings.FM_PCM16),
        Strings.getString(LibResources.Strings.FM_PCM32),
        Strings.getString(LibResources.Strings.FM_FLOAT),
        Strings.getString(LibResources.Strings.FM_DOUBLE),
        Strings.getString(LibResources.Strings.FM_BIT24_FLAC),
        Strings.getString(LibResources.Strings.FM_MP3)});
        this.formatComboBox.Location = new System.Drawing.Point(133, 34);
        this.formatComboBox.Name = "SampleFormat_ComboBox";
        this.formatComboBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.formatComboBox.Size = new System.Drawing.Size(101, 22);
        this.formatComboBox.TabIndex = 1;
        // 
        // rateComboBox
        // 
        this.rateComboBox.BackColor = System.Drawing.SystemColors.Window;
        this.rateComboBox.Cursor = System.Windows.Forms.Cursors.Default;
        this.rateComboBox.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.rateComboBox.ForeColor = System.Drawing.SystemColors.WindowText;
        this.rateComboBox.Location = new System.Drawing.Point(17, 34);
        this.rateComboBox.Name = "SampleRate_ComboBox";
        this.rateComboBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.rateComboBox.Size = new System.Drawing.Size(101, 22);
        this.rateComboBox.TabIndex = 0;
        this.rateComboBox.Text = "SampleRate_ComboBox";
        this.rateComboBox.TextChanged += new System.EventHandler((a, b) => OnValueChanged());
        this.rateComboBox.Validating += new System.ComponentModel.CancelEventHandler((a,b) => 
        {
            if (OnValueChanged() == false)
            {
                this.ErrorProvider.SetError(rateComboBox, Resources2.StringResource363());	 
                b.Cancel = true;
            }
        });
        this.rateComboBox.Validated += new System.EventHandler((a, b) =>
        {
            this.ErrorProvider.SetError(rateComboBox, String.Empty);	 
        });
        // 
        // cancelButton
        // 
        this.cancelButton.BackColor = System.Drawing.SystemColors.Control;
        this.cancelButton.Cursor = System.Windows.Forms.Cursors.Default;
        this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.cancelButton.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.cancelButton.ForeColor = System.Drawing.SystemColors.ControlText;
        this.cancelButton.Location = new System.Drawing.Point(249, 70);
        this.cancelButton.Name = "Cancel_Button";
        this.cancelButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.cancelButton.Size = new System.Drawing.Size(74, 24);
        this.cancelButton.TabIndex = 4;
        this.cancelButton.Text = "Cancel";
        this.cancelButton.UseVisualStyleBackColor = false;
        this.cancelButton.Click += new System.EventHandler(this.OnCancelClick);
        // 
        // okButton
        // 
        this.okButton.BackColor = System.Drawing.SystemColors.Control;
        this.okButton.Cursor = System.Windows.Forms.Cursors.Default;
        this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.okButton.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.okButton.ForeColor = System.Drawing.SystemColors.ControlText;
        this.okButton.Location = new System.Drawing.Point(249, 42);
        this.okButton.Name = "OK_Button";
        this.okButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.okButton.Size = new System.Drawing.Size(74, 24);
        this.okButton.TabIndex = 3;
        this.okButton.Text = "OK";
        this.okButton.UseVisualStyleBackColor = false;
        this.okButton.Click += new System.EventHandler(this.OnOKClick);
        // 
        // helpButton
        // 
        this.helpButton.BackColor = System.Drawing.SystemColors.Control;
        this.helpButton.Cursor = System.Windows.Forms.Cursors.Default;
        this.helpButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.helpButton.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.helpButton.ForeColor = System.Drawing.SystemColors.ControlText;
        this.helpButton.Location = new System.Drawing.Point(249, 98);
        this.helpButton.Name = "Help_Button";
        this.helpButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.helpButton.Size = new System.Drawing.Size(74, 24);
        this.helpButton.TabIndex = 5;
        this.helpButton.Text = "Help";
        this.helpButton.UseVisualStyleBackColor = false;
        this.helpButton.Click += new System.EventHandler(this.OnHelpClick);
        // 
        // rateLabel
        // 
        this.rateLabel.BackColor = System.Drawing.SystemColors.Control;
        this.rateLabel.Cursor = System.Windows.Forms.Cursors.Default;
        this.rateLabel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.rateLabel.ForeColor = System.Drawing.SystemColors.ControlText;
        this.rateLabel.Location = new System.Drawing.Point(17, 18);
        this.rateLabel.Name = "SampleFormat_Label";
        this.rateLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.rateLabel.Size = new System.Drawing.Size(101, 13);
        this.rateLabel.TabIndex = 15;
        this.rateLabel.Text = "Samplerate:";
        // 
        // formatLabel
        // 
        this.formatLabel.BackColor = System.Drawing.SystemColors.Control;
        this.formatLabel.Cursor = System.Windows.Forms.Cursors.Default;
        this.formatLabel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.formatLabel.ForeColor = System.Drawing.SystemColors.ControlText;
        this.formatLabel.Location = new System.Drawing.Point(133, 18);
        this.formatLabel.Name = "SampleRate_Label";
        this.formatLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.formatLabel.Size = new System.Drawing.Size(101, 13);
        this.formatLabel.TabIndex = 16;
        this.formatLabel.Text = "Sampleformat:";
        // 
        // helpProvider
        // 
        this.helpProvider.HelpNamespace = WinFormSupport.HelpUrl;
        // 
        // ErrorProvider
        // 
        this.ErrorProvider.ContainerControl = this;
        // 
        // SampleRateDialog
        // 
        this.AcceptButton = this.okButton;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.cancelButton;
        this.ClientSize = new System.Drawing.Size(336, 137);
        this.Controls.Add(this.progressBar);
        this.Controls.Add(this.resampleCheckBox);
        this.Controls.Add(this.formatComboBox);
        this.Controls.Add(this.rateComboBox);
        this.Controls.Add(this.cancelButton);
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.helpButton);
        this.Controls.Add(this.rateLabel);
        this.Controls.Add(this.formatLabel);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.helpProvider.SetHelpKeyword(this, "Audio_properties.html");
        this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "PropertiesDialog";
        this.helpProvider.SetShowHelp(this, true);
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "File Properties";
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler((a,b) =>
        {
            if (m_Changing == true)
            {
                m_Cancel = true;
                b.Cancel = true;
            }
        });

        this.Load += new System.EventHandler((a,b) =>
        {
            try
            {
            m_Changing = false;

            // Fill in sample rate options
            foreach (int rate in Enum.GetValues(typeof(AudioFile.RateType)))
            {
                rateComboBox.Items.Add(rate.ToString());
            }
            rateComboBox.Text = m_Wave.AudioFile.SampleRate.ToString();

            // Fillin sample format options
            FillSampleFormatBox();

            for (short i = 0; i < formatComboBox.Items.Count; i++)
            {
                if ((int)m_Wave.SampleFormat == ((ListItemEx<short>)formatComboBox.Items[i]).ItemData)
                {
                    formatComboBox.SelectedIndex = i;
                }
            }

            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        });

        ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
        this.ResumeLayout(false);
    }
	#endregion
}
