/*
 * Lets the user pick a sample rate, mono or stereo, and a bit depth, and writes them into the
 * AudioFile of the clsWave given to the constructor. On load, the rate list is filled from the
 * RateType values and the last choices are restored from Settings. The stored bits map to the
 * combo index as bits/8-1, so 16 gives index 1. On OK, the rate text is parsed with 48000 as the
 * fallback, bits become (index+1)*8, and the values are saved back to Settings. Any exception goes
 * to ExceptionHandler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PrideRia.App.Settings;
using PrideRia.Domain;
using static IxvoRix.AudioFile;
using PrideRia.Services;

/// <summary>
/// Dialog for choosing the sample rate, channels and bit depth.
/// </summary>
sealed class AudioFormatDialog : System.Windows.Forms.Form
{
    /// <summary>
    /// Receives the chosen format when OK is pressed.
    /// </summary>
    clsWave waveDll;
	private System.ComponentModel.IContainer components;
	internal System.Windows.Forms.Button helpButton;
	internal System.Windows.Forms.ToolTip toolTip;
	internal System.Windows.Forms.RadioButton monoRadio;
	internal System.Windows.Forms.Button okButton;
	internal System.Windows.Forms.GroupBox bitDepthGroup;
	internal System.Windows.Forms.ListBox rateList;
	internal System.Windows.Forms.TextBox rateTextBox;
	internal System.Windows.Forms.RadioButton stereoRadio;
	internal System.Windows.Forms.Button cancelButton;
	internal System.Windows.Forms.GroupBox channelGroup;
	internal System.Windows.Forms.HelpProvider helpProvider;
	internal System.Windows.Forms.GroupBox rateGroup;
    private ComboBox comboBits;

    internal AudioFormatDialog(clsWave data)
	{
		waveDll=data;
		InitializeComponent();
	}

	private void button2_Click(object sender, System.EventArgs e)
	{
		DialogResult=System.Windows.Forms.DialogResult.Cancel;
		Close();
	}

	private void helpButton_Click(object sender, System.EventArgs e)
	{
		Help.ShowHelp(this, WinFormSupport.HelpUrl, HelpNavigator.Topic, helpProvider.GetHelpKeyword(this));
	}

	private void rateList_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		if (!String.IsNullOrEmpty(rateList.Text))
		{
			// An empty selection leaves the typed rate unchanged.
			rateTextBox.Text = rateList.Text;
		}
	}

	private void rateTextBox_Enter(object sender, System.EventArgs e)
	{
		// Selects all the text so that typing replaces the rate.
		rateTextBox.SelectionStart = 0;
		rateTextBox.SelectionLength = rateTextBox.Text.Length;
	}

	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			if (components != null) 
				components.Dispose();
		}
		base.Dispose( disposing );
	}
	#region Windows Form Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AudioFormatDialog));
        this.helpButton = new System.Windows.Forms.Button();
        this.toolTip = new System.Windows.Forms.ToolTip(this.components);
        this.monoRadio = new System.Windows.Forms.RadioButton();
        this.okButton = new System.Windows.Forms.Button();
        this.bitDepthGroup = new System.Windows.Forms.GroupBox();
        this.rateList = new System.Windows.Forms.ListBox();
        this.rateTextBox = new System.Windows.Forms.TextBox();
        this.stereoRadio = new System.Windows.Forms.RadioButton();
        this.cancelButton = new System.Windows.Forms.Button();
        this.channelGroup = new System.Windows.Forms.GroupBox();
        this.helpProvider = new System.Windows.Forms.HelpProvider();
        this.rateGroup = new System.Windows.Forms.GroupBox();
        this.comboBits = new System.Windows.Forms.ComboBox();
        this.bitDepthGroup.SuspendLayout();
        this.channelGroup.SuspendLayout();
        this.rateGroup.SuspendLayout();
        this.SuspendLayout();
        // 
        // helpButton
        // 
        this.helpButton.BackColor = System.Drawing.SystemColors.Control;
        this.helpButton.Cursor = System.Windows.Forms.Cursors.Default;
        this.helpButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.helpButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.helpButton.ForeColor = System.Drawing.SystemColors.ControlText;
        this.helpButton.Location = new System.Drawing.Point(234, 136);
        this.helpButton.Name = ResourceStrings.GetString(-782349004);
        this.helpButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.helpButton.Size = new System.Drawing.Size(74, 24);
        this.helpButton.TabIndex = 2;
        this.helpButton.Text = ResourceStrings.GetString(-782348986);
        this.helpButton.UseVisualStyleBackColor = false;
        this.helpButton.Click += new System.EventHandler(helpButton_Click);
        // 
        // monoRadio
        // 
        this.monoRadio.BackColor = System.Drawing.SystemColors.Control;
        this.monoRadio.Checked = true;
        this.monoRadio.Cursor = System.Windows.Forms.Cursors.Default;
        this.monoRadio.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.monoRadio.ForeColor = System.Drawing.SystemColors.ControlText;
        this.monoRadio.Location = new System.Drawing.Point(20, 22);
        this.monoRadio.Name = ResourceStrings.GetString(-782356552);
        this.monoRadio.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.monoRadio.Size = new System.Drawing.Size(57, 21);
        this.monoRadio.TabIndex = 0;
        this.monoRadio.TabStop = true;
        this.monoRadio.Text = ResourceStrings.GetString(-782356534);
        this.monoRadio.UseVisualStyleBackColor = false;
        // 
        // okButton
        // 
        this.okButton.BackColor = System.Drawing.SystemColors.Control;
        this.okButton.Cursor = System.Windows.Forms.Cursors.Default;
        this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.okButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.okButton.ForeColor = System.Drawing.SystemColors.ControlText;
        this.okButton.Location = new System.Drawing.Point(234, 80);
        this.okButton.Name = ResourceStrings.GetString(-782348493);
        this.okButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.okButton.Size = new System.Drawing.Size(74, 24);
        this.okButton.TabIndex = 0;
        this.okButton.Text = ResourceStrings.GetString(-782348473);
        this.okButton.UseVisualStyleBackColor = false;
        this.okButton.Click += new System.EventHandler(delegate(object sender, System.EventArgs e)
        {
            try
            {
                waveDll.AudioFile.SampleRate = DataStore.ParseInt(rateTextBox.Text, 48000);
                waveDll.AudioFile.Channels = (short)(stereoRadio.Checked ? 2 : 1);
                waveDll.AudioFile.BitsPerSample=(short)((comboBits.SelectedIndex+1)*8);


				Settings.Instance().WriteSetting(ResourceStrings.GetString(-782364549), DataStore.ParseInt(rateTextBox.Text,48000));
				Settings.Instance().WriteSetting(ResourceStrings.GetString(-782356588), stereoRadio.Checked);
				Settings.Instance().WriteSetting(ResourceStrings.GetString(-782356561), (int)waveDll.AudioFile.BitsPerSample);

				DialogResult=DialogResult.OK;
				Close();
			}
			catch(Exception ex)
			{
				ExceptionHandler.HandleException(ex);
			}
		});
		// 
		// bitDepthGroup
		// 
		this.bitDepthGroup.BackColor = System.Drawing.SystemColors.Control;
		this.bitDepthGroup.Controls.Add(this.comboBits);
		this.bitDepthGroup.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.bitDepthGroup.ForeColor = System.Drawing.SystemColors.ControlText;
		this.bitDepthGroup.Location = new System.Drawing.Point(122, 88);
		this.bitDepthGroup.Name = ResourceStrings.GetString(-782356527);
		this.bitDepthGroup.Padding = new System.Windows.Forms.Padding(0);
		this.bitDepthGroup.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.bitDepthGroup.Size = new System.Drawing.Size(106, 72);
		this.bitDepthGroup.TabIndex = 18;
		this.bitDepthGroup.TabStop = false;
		this.bitDepthGroup.Text = ResourceStrings.GetString(-782356499);
		// 
		// rateGroup
		// 
		this.rateGroup.BackColor = System.Drawing.SystemColors.Control;
		this.rateGroup.Controls.Add(this.rateList);
		this.rateGroup.Controls.Add(this.rateTextBox);
		this.rateGroup.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.rateGroup.ForeColor = System.Drawing.SystemColors.ControlText;
		this.rateGroup.Location = new System.Drawing.Point(10, 8);
		this.rateGroup.Name = ResourceStrings.GetString(-782356643);
		this.rateGroup.Padding = new System.Windows.Forms.Padding(0);
		this.rateGroup.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.rateGroup.Size = new System.Drawing.Size(105, 152);
		this.rateGroup.TabIndex = 16;
		this.rateGroup.TabStop = false;
		this.rateGroup.Text = ResourceStrings.GetString(-782356625);
		// 
		// rateList
		// 
		this.rateList.BackColor = System.Drawing.SystemColors.Window;
		this.rateList.Cursor = System.Windows.Forms.Cursors.Default;
		this.rateList.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.rateList.ForeColor = System.Drawing.SystemColors.WindowText;
		this.rateList.ItemHeight = 14;
		this.rateList.Location = new System.Drawing.Point(12, 48);
		this.rateList.Name = ResourceStrings.GetString(-782356731);
		this.rateList.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.rateList.Size = new System.Drawing.Size(81, 88);
		this.rateList.TabIndex = 1;
		this.rateList.SelectedIndexChanged += new System.EventHandler(rateList_SelectedIndexChanged);
		// 
		// rateTextBox
		// 
		this.rateTextBox.AcceptsReturn = true;
		this.rateTextBox.BackColor = System.Drawing.SystemColors.Window;
		this.rateTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.rateTextBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.rateTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
		this.rateTextBox.Location = new System.Drawing.Point(12, 24);
		this.rateTextBox.MaxLength = 0;
		this.rateTextBox.Name = ResourceStrings.GetString(-782356716);
		this.rateTextBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.rateTextBox.Size = new System.Drawing.Size(81, 20);
		this.rateTextBox.TabIndex = 0;
		this.rateTextBox.Text = ResourceStrings.GetString(-782356698);
		this.rateTextBox.Enter += new System.EventHandler(rateTextBox_Enter);
		// 
		// stereoRadio
		// 
		this.stereoRadio.BackColor = System.Drawing.SystemColors.Control;
		this.stereoRadio.Cursor = System.Windows.Forms.Cursors.Default;
		this.stereoRadio.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.stereoRadio.ForeColor = System.Drawing.SystemColors.ControlText;
		this.stereoRadio.Location = new System.Drawing.Point(20, 42);
		this.stereoRadio.Name = ResourceStrings.GetString(-782356694);
		this.stereoRadio.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.stereoRadio.Size = new System.Drawing.Size(57, 21);
		this.stereoRadio.TabIndex = 1;
		this.stereoRadio.TabStop = true;
		this.stereoRadio.Text = ResourceStrings.GetString(-782356678);
		this.stereoRadio.UseVisualStyleBackColor = false;
		// 
		// cancelButton
		// 
		this.cancelButton.BackColor = System.Drawing.SystemColors.Control;
		this.cancelButton.Cursor = System.Windows.Forms.Cursors.Default;
		this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.cancelButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.cancelButton.ForeColor = System.Drawing.SystemColors.ControlText;
		this.cancelButton.Location = new System.Drawing.Point(234, 108);
		this.cancelButton.Name = ResourceStrings.GetString(-782348982);
		this.cancelButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.cancelButton.Size = new System.Drawing.Size(74, 24);
		this.cancelButton.TabIndex = 1;
		this.cancelButton.Text = ResourceStrings.GetString(-782348966);
		this.cancelButton.UseVisualStyleBackColor = false;
		this.cancelButton.Click += new System.EventHandler(button2_Click);
		// 
		// channelGroup
		// 
		this.channelGroup.BackColor = System.Drawing.SystemColors.Control;
		this.channelGroup.Controls.Add(this.stereoRadio);
		this.channelGroup.Controls.Add(this.monoRadio);
		this.channelGroup.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.channelGroup.ForeColor = System.Drawing.SystemColors.ControlText;
		this.channelGroup.Location = new System.Drawing.Point(122, 8);
		this.channelGroup.Name = ResourceStrings.GetString(-782356657);
		this.channelGroup.Padding = new System.Windows.Forms.Padding(0);
		this.channelGroup.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.channelGroup.Size = new System.Drawing.Size(106, 74);
		this.channelGroup.TabIndex = 17;
		this.channelGroup.TabStop = false;
		this.channelGroup.Text = ResourceStrings.GetString(-782368504);
		// 
		// helpProvider
		// 
		this.helpProvider.HelpNamespace = ResourceStrings.GetString(-782348361);
		// 
		// comboBits
		// 
		this.comboBits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.comboBits.FormattingEnabled = true;
		this.comboBits.Items.AddRange(new object[] {
        ResourceStrings.GetString(-782348106),
        ResourceStrings.GetString(-782348000),
        ResourceStrings.GetString(-782347761),
        ResourceStrings.GetString(-782347296)});
		this.comboBits.Location = new System.Drawing.Point(14, 31);
		this.comboBits.Name = ResourceStrings.GetString(-782356611);
		this.comboBits.Size = new System.Drawing.Size(79, 22);
		this.comboBits.TabIndex = 19;
		// 
		// AudioFormatDialog
		// 
		this.AcceptButton = this.okButton;
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.CancelButton = this.cancelButton;
		this.ClientSize = new System.Drawing.Size(316, 166);
		this.Controls.Add(this.helpButton);
		this.Controls.Add(this.okButton);
		this.Controls.Add(this.bitDepthGroup);
		this.Controls.Add(this.cancelButton);
		this.Controls.Add(this.channelGroup);
		this.Controls.Add(this.rateGroup);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.helpProvider.SetHelpKeyword(this, ResourceStrings.GetString(-782356855));
		this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
		this.Icon = ((System.Drawing.Icon)(resources.GetObject(ResourceStrings.GetString(-782348694))));
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = ResourceStrings.GetString(-782356823);
		this.helpProvider.SetShowHelp(this, true);
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = ResourceStrings.GetString(-782356796);
		this.Load += new System.EventHandler(delegate(object aa, System.EventArgs ee)
		{
			try
			{
			   
				foreach (int rate in Enum.GetValues(typeof(RateType)))
				{
					rateList.Items.Add(rate.ToString());
				}
				rateTextBox.Text = Settings.Instance().ReadSetting(ResourceStrings.GetString(-782364549), 48000).ToString();

				this.stereoRadio.Checked=Settings.Instance().ReadSetting(ResourceStrings.GetString(-782356588), true);
                


				short bitsSettings = (short)Settings.Instance().ReadSetting(ResourceStrings.GetString(-782356561), 16);



                comboBits.SelectedIndex = (bitsSettings / 8) - 1;


				// select the rate that matches the text.
				if (!String.IsNullOrEmpty(rateTextBox.Text))
				{
					for(short i=0;i<rateList.Items.Count;i++)
					{                            
						if (Int32.Parse(rateList.Items[i].ToString())==Int32.Parse(rateTextBox.Text))
						{
							this.rateList.SelectedIndex=i;
						}
					}
				}
			}
			catch(Exception ex)
			{
				ExceptionHandler.HandleException(ex);
			}
		});
        this.bitDepthGroup.ResumeLayout(false);
        this.channelGroup.ResumeLayout(false);
        this.rateGroup.ResumeLayout(false);
        this.rateGroup.PerformLayout();
        this.ResumeLayout(false);

	}
	#endregion
}
