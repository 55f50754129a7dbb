/*
 * Edits per-channel amplification settings held in an Amplifier and runs the amplification when OK
 * is pressed. Each handler writes one control's value into the amplifier, either the shared
 * LockChannels flag or a channel entry reached through amplifier[channel], and then calls
 * UpdateForm. UpdateForm copies the amplifier's whole state back into both tab pages, so the
 * amplifier, not the controls, is the source of truth. Left and right controls sit in parallel
 * two-element arrays indexed by channel, and each handler finds its channel from the tab page that
 * is the sender's parent. UpdateForm first runs when the form is shown, and the tab control snaps
 * back to the left page while the file is mono or the channels are locked.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using PrideRia.Services;
using PrideRia.Services.UI;
using PrideRia.App.Amplify;

#endregion

sealed internal class AmplifyDialog : Form
{
	#region Private Fields

	/// <summary>
	/// Holds every setting the dialog edits. UpdateForm reads it, the event handlers write to it,
	/// and okButton_Click runs it.
	/// </summary>
	Amplifier						amplifier;
	/// <summary>
	/// Each control array has the left-page control at index 0 and the right-page control at index
	/// 1, matching amplifier[0] and amplifier[1] in UpdateForm.
	/// </summary>
	TextBox[]						startBoxes;
	TextBox[]						endBoxes;
	CheckBox[]						endValueCheckBoxes;
	RadioButton[]					linRadioButtons;
	RadioButton[]					logRadioButtons;

	#pragma warning disable 0108

	private System.ComponentModel.IContainer
									components;

	internal System.Windows.Forms.Button
									cancelButton;

	internal System.Windows.Forms.Button
									okButton;

	internal System.Windows.Forms.Button
									helpButton;

	private System.Windows.Forms.ErrorProvider
									errorProvider;

	private System.Windows.Forms.HelpProvider
									helpProvider;

	private System.Windows.Forms.TabControl
									tab;

	private System.Windows.Forms.TabPage
									tabLeft;

	private System.Windows.Forms.TabPage
									tabRight;

	private System.Windows.Forms.CheckBox
									checkLockStereo;

	private System.Windows.Forms.TextBox
									textEndLeft;

	private System.Windows.Forms.Label
									labelEndLeft;

	private System.Windows.Forms.RadioButton
									radioLinLeft;

	private System.Windows.Forms.Label
									labelLinLeft;

	private System.Windows.Forms.RadioButton
									radioLogLeft;

	private System.Windows.Forms.TextBox
									textStartLeft;

	private System.Windows.Forms.Label
									labelStartLeft;

	private System.Windows.Forms.CheckBox
									checkUseEndLeft;

	private System.Windows.Forms.TextBox
									textEndRight;

	private System.Windows.Forms.Label
									labelEndRight;

	private System.Windows.Forms.RadioButton
									radioLinRight;

	private System.Windows.Forms.Label
									labelLinRight;

	private System.Windows.Forms.RadioButton
									radioLogRight;

	private System.Windows.Forms.TextBox
									textStartRight;

	private System.Windows.Forms.Label
									labelStartRight;

	private System.Windows.Forms.CheckBox
									checkUseEndRight;

	#pragma warning restore 0108

	#endregion

	#region Constructor

	internal AmplifyDialog(IxvoRix.AudioFile af, int focusChannel, int amplifierMode)
	{
		// Created before InitializeComponent because the handlers wired up there dereference the
		// amplifier.
		amplifier = new Amplifier(af, focusChannel, amplifierMode);
		// Required for Windows Form Designer support
		InitializeComponent();

	    // The arrays can only be filled after InitializeComponent has created the controls. Any
	    // handler that indexes them before this point would fail.
	    startBoxes = new []{ textStartLeft,		textStartRight };
        endBoxes = new[] { textEndLeft,			textEndRight };
		endValueCheckBoxes = new[] { checkUseEndLeft,		checkUseEndRight };
		linRadioButtons = new[] { radioLinLeft,		radioLinRight };
		logRadioButtons = new[] { radioLogLeft,		radioLogRight };
	}

	#endregion

	#region Event Handlers

	private void helpButton_Click(object sender, System.EventArgs e)
	{
	    // Opens the topic that the help provider stores as this form's keyword, which
	    // InitializeComponent sets.
	    Help.ShowHelp(this, WinFormSupport.HelpUrl, HelpNavigator.Topic, helpProvider.GetHelpKeyword(this));
	}

	private void okButton_Click(object sender, System.EventArgs e)
	{
		try
		{
			// All inputs are disabled before Amplify runs, so no edit or validation on either
			// channel can change the settings during the run.
			okButton.Enabled = false;
			cancelButton.Enabled = false;
			for (short i = 0; i < 2; ++i)
			{
				startBoxes[i].Enabled = false;
				endBoxes[i].Enabled = false;
				endValueCheckBoxes[i].Enabled = false;
				linRadioButtons[i].Enabled = false;
				logRadioButtons[i].Enabled = false;
			}
			using (new CursorKeeper(Cursors.WaitCursor))
			{
				amplifier.Amplify();
			}
			// On success the result is OK. On any exception the error is reported and the result
			// becomes Cancel. The finally block closes the form in both cases, so a failed run
			// cannot be retried from the same dialog.
			DialogResult = DialogResult.OK;
		}
		catch(Exception ex)
		{
			ExceptionHandler.HandleException(ex);
			DialogResult = DialogResult.Cancel;
		}
		finally
		{
			Close();
		}
	}

	private void checkLockStereo_CheckedChanged(object sender, System.EventArgs e)
	{
		// UpdateForm then forces the first tab when locked and refreshes both pages from the
		// amplifier.
		amplifier.LockChannels = checkLockStereo.Checked;
		UpdateForm();
	}

	private void radioLin_CheckedChanged(object sender, System.EventArgs e)
	{
		try
		{
			// Controls on tabLeft map to the left channel, and any other parent maps to the right
			// channel.
			short channel = (sender as Control).Parent == tabLeft
							? (short)Channel.Left
							: (short)Channel.Right;
			// CheckedChanged fires for both the button that became checked and the one that was
			// cleared. This guard acts only on the checked one, so each switch writes IsLinear
			// once.
			if (linRadioButtons[channel].Checked)
			{
				amplifier[channel].IsLinear = true;
				UpdateForm();
			}
		}
		catch(Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
	}

	private void radioLog_CheckedChanged(object sender, System.EventArgs e)
	{
		try
		{
			short channel = (sender as Control).Parent == tabLeft
							? (short)Channel.Left
							: (short)Channel.Right;
			if (logRadioButtons[channel].Checked)
			{
				amplifier[channel].IsLinear = false;
				UpdateForm();
			}
		}
		catch(Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
	}

	private void checkUseEnd_CheckedChanged(object sender, System.EventArgs e)
	{
		try
		{
			short channel = (sender as Control).Parent == tabLeft
							? (short)Channel.Left
							: (short)Channel.Right;
			// A checkbox has only one state to report, so its value is copied unconditionally.
			amplifier[channel].UseEndVolume = endValueCheckBoxes[channel].Checked;
			UpdateForm();
		}
		catch(Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
	}

	private void text_Validating(object sender, System.ComponentModel.CancelEventArgs e)
	{
		// Validation starts cancelled, so focus stays in the box unless the text parses as a
		// float. For example, "3.5" stores 3.5 as StartVolume and lets focus leave, while "abc"
		// shows the error icon and keeps focus.
		e.Cancel = true;
		short channel = (sender as Control).Parent == tabLeft
						? (short)Channel.Left
						: (short)Channel.Right;
		float val;
		if (Single.TryParse(startBoxes[channel].Text, out val))
		{
			amplifier[channel].StartVolume = val;
			e.Cancel = false;
		}
		if (e.Cancel)
		{
			errorProvider.SetError(startBoxes[channel], Resources2.StringResource222());
		}
	}

	private void textEnd_Validating(object sender, System.ComponentModel.CancelEventArgs e)
	{
		// Same rule as text_Validating, but a parsed value goes to EndVolume.
		e.Cancel = true;
		short channel = (sender as Control).Parent == tabLeft
						? (short)Channel.Left
						: (short)Channel.Right;
		float val;
		if (Single.TryParse(endBoxes[channel].Text, out val))
		{
			amplifier[channel].EndVolume = val;
			e.Cancel = false;
		}
		if (e.Cancel)
		{
			errorProvider.SetError(endBoxes[channel], Resources2.StringResource222());
		}
	}

	private void Text_Validated(object sender, System.EventArgs e)
	{
		Control control = sender as Control;
		// Validated fires only after Validating was not cancelled, so clearing the error icon here
		// removes a marker left by an earlier failed entry.
		this.errorProvider.SetError(control, string.Empty);
	}

	private void textBox_Enter(object sender, System.EventArgs e)
	{
		TextBox textBox = sender as TextBox;
		// Selecting all the text means typing replaces the old value instead of appending to it.
		textBox.SelectAll();
	}

	#endregion

	#region Private methods

	/// <summary>
	/// Rebuilds every control from the amplifier, so whatever the amplifier holds after a change is
	/// exactly what both pages show.
	/// </summary>
	void UpdateForm()
	{
		checkLockStereo.Enabled = !amplifier.IsMono;
		checkLockStereo.Checked = amplifier.LockChannels;
		// While the channels are locked, only the first tab is selected; otherwise the current
		// selection is kept.
		tab.SelectedIndex = amplifier.LockChannels ? 0 : tab.SelectedIndex;
        tabRight.Text = amplifier.IsMono ? "" : Res.RightChannelName;

		for (short i = 0; i < 2; ++i)
		{
			linRadioButtons[i].Checked = amplifier[i].IsLinear;
			logRadioButtons[i].Checked = !amplifier[i].IsLinear;
			// ToString and the Single.TryParse calls in the validators both use the current
			// culture, so a displayed value parses back unchanged.
			startBoxes[i].Text = amplifier[i].StartVolume.ToString();
			endBoxes[i].Text = amplifier[i].EndVolume.ToString();
			endValueCheckBoxes[i].Checked = amplifier[i].UseEndVolume;
			// The end box is editable only while the end volume is used for that channel.
			endBoxes[i].Enabled = amplifier[i].UseEndVolume;
		}

        labelEndLeft.Enabled = amplifier[0].UseEndVolume;
        // In logarithmic mode the labels beside the start and end boxes show Res.Ampl_dB; in
        // linear mode they are cleared.
        var text = amplifier[0].IsLinear ? string.Empty : Res.Ampl_dB;
        labelLinLeft.Text = text;
        labelEndLeft.Text = text;			
        
        
        labelEndRight.Enabled = amplifier[1].UseEndVolume;
        text = amplifier[1].IsLinear ? string.Empty : Res.Ampl_dB;
        labelLinRight.Text = text;
        labelEndRight.Text = text;			
	}

	#endregion

	#region Overriden form methods

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		// The designer's components container is disposed only when called through Dispose(), not
		// from a finalizer.
		if( disposing )
		{
			if (components != null) 
			{
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}

	#endregion

	#region Windows Form Designer generated code

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AmplifyDialog));
		this.cancelButton = new System.Windows.Forms.Button();
		this.okButton = new System.Windows.Forms.Button();
		this.helpButton = new System.Windows.Forms.Button();
		this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
		this.helpProvider = new System.Windows.Forms.HelpProvider();
		this.tab = new System.Windows.Forms.TabControl();
		this.tabLeft = new System.Windows.Forms.TabPage();
		this.textEndLeft = new System.Windows.Forms.TextBox();
		this.labelEndLeft = new System.Windows.Forms.Label();
		this.radioLinLeft = new System.Windows.Forms.RadioButton();
		this.labelLinLeft = new System.Windows.Forms.Label();
		this.radioLogLeft = new System.Windows.Forms.RadioButton();
		this.textStartLeft = new System.Windows.Forms.TextBox();
		this.labelStartLeft = new System.Windows.Forms.Label();
		this.checkUseEndLeft = new System.Windows.Forms.CheckBox();
		this.tabRight = new System.Windows.Forms.TabPage();
		this.textEndRight = new System.Windows.Forms.TextBox();
		this.labelEndRight = new System.Windows.Forms.Label();
		this.radioLinRight = new System.Windows.Forms.RadioButton();
		this.labelLinRight = new System.Windows.Forms.Label();
		this.radioLogRight = new System.Windows.Forms.RadioButton();
		this.textStartRight = new System.Windows.Forms.TextBox();
		this.labelStartRight = new System.Windows.Forms.Label();
		this.checkUseEndRight = new System.Windows.Forms.CheckBox();
		this.checkLockStereo = new System.Windows.Forms.CheckBox();
		((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
		this.tab.SuspendLayout();
		this.tabLeft.SuspendLayout();
		this.tabRight.SuspendLayout();
		this.SuspendLayout();
		// 
		// cancelButton
		// 
		this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
		this.cancelButton.BackColor = System.Drawing.SystemColors.Control;
		this.cancelButton.Cursor = System.Windows.Forms.Cursors.Default;
		this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.cancelButton.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.cancelButton.ForeColor = System.Drawing.SystemColors.ControlText;
		this.cancelButton.Location = new System.Drawing.Point(101, 185);
		this.cancelButton.Name = "cancelButton";
		this.cancelButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.cancelButton.Size = new System.Drawing.Size(81, 25);
		this.cancelButton.TabIndex = 1;
		this.cancelButton.Text = Res.Cancel;
		this.cancelButton.UseVisualStyleBackColor = false;
		// 
		// okButton
		// 
		this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
		this.okButton.BackColor = System.Drawing.SystemColors.Control;
		this.okButton.Cursor = System.Windows.Forms.Cursors.Default;
		this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.okButton.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.okButton.ForeColor = System.Drawing.SystemColors.ControlText;
		this.okButton.Location = new System.Drawing.Point(11, 185);
		this.okButton.Name = "okButton";
		this.okButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.okButton.Size = new System.Drawing.Size(81, 25);
		this.okButton.TabIndex = 0;
		this.okButton.Text = Res.OK;
		this.okButton.UseVisualStyleBackColor = false;
		this.okButton.Click += new System.EventHandler(this.okButton_Click);
		// 
		// helpButton
		// 
		this.helpButton.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
		this.helpButton.BackColor = System.Drawing.SystemColors.Control;
		this.helpButton.Cursor = System.Windows.Forms.Cursors.Default;
		this.helpButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.helpButton.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.helpButton.ForeColor = System.Drawing.SystemColors.ControlText;
		this.helpButton.Location = new System.Drawing.Point(191, 185);
		this.helpButton.Name = "helpButton";
		this.helpButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.helpButton.Size = new System.Drawing.Size(81, 25);
		this.helpButton.TabIndex = 2;
		this.helpButton.Text = Res.Help;
		this.helpButton.UseVisualStyleBackColor = false;
		this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
		// 
		// errorProvider
		// 
		this.errorProvider.ContainerControl = this;
		// 
		// helpProvider
		// 
		this.helpProvider.HelpNamespace = "amplify.html";
		// 
		// tab
		// 
		this.tab.Controls.Add(this.tabLeft);
		this.tab.Controls.Add(this.tabRight);
		this.tab.Location = new System.Drawing.Point(11, 35);
		this.tab.Name = "tab";
		this.tab.SelectedIndex = 0;
		this.tab.Size = new System.Drawing.Size(261, 139);
		this.tab.TabIndex = 4;
		this.tab.SelectedIndexChanged += new System.EventHandler((object sender, EventArgs e) => {
		    if (amplifier.IsMono || amplifier.LockChannels)
		        tab.SelectedIndex = (int)Channel.Left;
		});
		// 
		// tabLeft
		// 
		this.tabLeft.Controls.Add(this.textEndLeft);
		this.tabLeft.Controls.Add(this.labelEndLeft);
		this.tabLeft.Controls.Add(this.radioLinLeft);
		this.tabLeft.Controls.Add(this.labelLinLeft);
		this.tabLeft.Controls.Add(this.radioLogLeft);
		this.tabLeft.Controls.Add(this.textStartLeft);
		this.tabLeft.Controls.Add(this.labelStartLeft);
		this.tabLeft.Controls.Add(this.checkUseEndLeft);
		this.tabLeft.Location = new System.Drawing.Point(4, 22);
		this.tabLeft.Name = "tabLeft";
		this.tabLeft.Padding = new System.Windows.Forms.Padding(3);
		this.tabLeft.Size = new System.Drawing.Size(253, 113);
		this.tabLeft.TabIndex = 0;
		this.tabLeft.Text = "Left/Right";
		this.tabLeft.UseVisualStyleBackColor = true;
		// 
		// textEndLeft
		// 
		this.textEndLeft.Enabled = false;
		this.textEndLeft.Location = new System.Drawing.Point(90, 75);
		this.textEndLeft.Name = "textEndLeft";
		this.textEndLeft.Size = new System.Drawing.Size(91, 20);
		this.textEndLeft.TabIndex = 5;
		this.textEndLeft.Enter += new System.EventHandler(this.textBox_Enter);
		this.textEndLeft.Validating += new System.ComponentModel.CancelEventHandler(this.textEnd_Validating);
		this.textEndLeft.Validated += new System.EventHandler(this.Text_Validated);
		// 
		// labelEndLeft
		// 
		this.labelEndLeft.AutoSize = true;
		this.labelEndLeft.Location = new System.Drawing.Point(187, 78);
		this.labelEndLeft.Name = "labelEndLeft";
		this.labelEndLeft.Size = new System.Drawing.Size(0, 13);
		this.labelEndLeft.TabIndex = 18;
		// 
		// radioLinLeft
		// 
		this.radioLinLeft.AutoSize = true;
		this.radioLinLeft.Checked = true;
		this.radioLinLeft.Location = new System.Drawing.Point(79, 17);
		this.radioLinLeft.Name = "radioLinLeft";
		this.radioLinLeft.Size = new System.Drawing.Size(54, 17);
		this.radioLinLeft.TabIndex = 2;
		this.radioLinLeft.TabStop = true;
		this.radioLinLeft.Text = "Linear";
		this.radioLinLeft.UseVisualStyleBackColor = true;
		this.radioLinLeft.CheckedChanged += new System.EventHandler(this.radioLin_CheckedChanged);
		// 
		// labelLinLeft
		// 
		this.labelLinLeft.AutoSize = true;
		this.labelLinLeft.Location = new System.Drawing.Point(187, 52);
		this.labelLinLeft.Name = "labelLinLeft";
		this.labelLinLeft.Size = new System.Drawing.Size(0, 13);
		this.labelLinLeft.TabIndex = 17;
		// 
		// radioLogLeft
		// 
		this.radioLogLeft.AutoSize = true;
		this.radioLogLeft.Location = new System.Drawing.Point(139, 17);
		this.radioLogLeft.Name = "radioLogLeft";
		this.radioLogLeft.Size = new System.Drawing.Size(79, 17);
		this.radioLogLeft.TabIndex = 3;
		this.radioLogLeft.Text = "Logarithmic";
		this.radioLogLeft.UseVisualStyleBackColor = true;
		this.radioLogLeft.CheckedChanged += new System.EventHandler(this.radioLog_CheckedChanged);
		// 
		// textStartLeft
		// 
		this.textStartLeft.Location = new System.Drawing.Point(90, 49);
		this.textStartLeft.Name = "textStartLeft";
		this.textStartLeft.Size = new System.Drawing.Size(91, 20);
		this.textStartLeft.TabIndex = 4;
		this.textStartLeft.Enter += new System.EventHandler(this.textBox_Enter);
		this.textStartLeft.Validating += new System.ComponentModel.CancelEventHandler(this.text_Validating);
		this.textStartLeft.Validated += new System.EventHandler(this.Text_Validated);
		// 
		// labelStartLeft
		// 
		this.labelStartLeft.AutoSize = true;
		this.labelStartLeft.Location = new System.Drawing.Point(53, 52);
		this.labelStartLeft.Name = "labelStartLeft";
		this.labelStartLeft.Size = new System.Drawing.Size(29, 13);
		this.labelStartLeft.TabIndex = 11;
		this.labelStartLeft.Text = "Start";
		// 
		// checkUseEndLeft
		// 
		this.checkUseEndLeft.AutoSize = true;
		this.checkUseEndLeft.Location = new System.Drawing.Point(39, 77);
		this.checkUseEndLeft.Name = "checkUseEndLeft";
		this.checkUseEndLeft.Size = new System.Drawing.Size(45, 17);
		this.checkUseEndLeft.TabIndex = 13;
		this.checkUseEndLeft.Text = "End";
		this.checkUseEndLeft.UseVisualStyleBackColor = true;
		this.checkUseEndLeft.CheckedChanged += new System.EventHandler(this.checkUseEnd_CheckedChanged);
		// 
		// tabRight
		// 
		this.tabRight.Controls.Add(this.textEndRight);
		this.tabRight.Controls.Add(this.labelEndRight);
		this.tabRight.Controls.Add(this.radioLinRight);
		this.tabRight.Controls.Add(this.labelLinRight);
		this.tabRight.Controls.Add(this.radioLogRight);
		this.tabRight.Controls.Add(this.textStartRight);
		this.tabRight.Controls.Add(this.labelStartRight);
		this.tabRight.Controls.Add(this.checkUseEndRight);
		this.tabRight.Location = new System.Drawing.Point(4, 22);
		this.tabRight.Name = "tabRight";
		this.tabRight.Padding = new System.Windows.Forms.Padding(3);
		this.tabRight.Size = new System.Drawing.Size(253, 113);
		this.tabRight.TabIndex = 1;
		this.tabRight.Text = Res.RightChannelName;
		this.tabRight.UseVisualStyleBackColor = true;
		// 
		// textEndRight
		// 
		this.textEndRight.Enabled = false;
		this.textEndRight.Location = new System.Drawing.Point(90, 75);
		this.textEndRight.Name = "textEndRight";
		this.textEndRight.Size = new System.Drawing.Size(91, 20);
		this.textEndRight.TabIndex = 23;
		this.textEndRight.Enter += new System.EventHandler(this.textBox_Enter);
		this.textEndRight.Validating += new System.ComponentModel.CancelEventHandler(this.textEnd_Validating);
		this.textEndRight.Validated += new System.EventHandler(this.Text_Validated);
		// 
		// labelEndRight
		// 
		this.labelEndRight.AutoSize = true;
		this.labelEndRight.Location = new System.Drawing.Point(187, 78);
		this.labelEndRight.Name = "labelEndRight";
		this.labelEndRight.Size = new System.Drawing.Size(0, 13);
		this.labelEndRight.TabIndex = 26;
		// 
		// radioLinRight
		// 
		this.radioLinRight.AutoSize = true;
		this.radioLinRight.Checked = true;
		this.radioLinRight.Location = new System.Drawing.Point(79, 17);
		this.radioLinRight.Name = "radioLinRight";
		this.radioLinRight.Size = new System.Drawing.Size(54, 17);
		this.radioLinRight.TabIndex = 19;
		this.radioLinRight.TabStop = true;
		this.radioLinRight.Text = "Linear";
		this.radioLinRight.UseVisualStyleBackColor = true;
		this.radioLinRight.CheckedChanged += new System.EventHandler(this.radioLin_CheckedChanged);
		// 
		// labelLinRight
		// 
		this.labelLinRight.AutoSize = true;
		this.labelLinRight.Location = new System.Drawing.Point(187, 52);
		this.labelLinRight.Name = "labelLinRight";
		this.labelLinRight.Size = new System.Drawing.Size(0, 13);
		this.labelLinRight.TabIndex = 25;
		// 
		// radioLogRight
		// 
		this.radioLogRight.AutoSize = true;
		this.radioLogRight.Location = new System.Drawing.Point(139, 17);
		this.radioLogRight.Name = "radioLogRight";
		this.radioLogRight.Size = new System.Drawing.Size(79, 17);
		this.radioLogRight.TabIndex = 20;
		this.radioLogRight.Text = "Logarithmic";
		this.radioLogRight.UseVisualStyleBackColor = true;
		this.radioLogRight.CheckedChanged += new System.EventHandler(this.radioLog_CheckedChanged);
		// 
		// textStartRight
		// 
		this.textStartRight.Location = new System.Drawing.Point(90, 49);
		this.textStartRight.Name = "textStartRight";
		this.textStartRight.Size = new System.Drawing.Size(91, 20);
		this.textStartRight.TabIndex = 21;
		this.textStartRight.Enter += new System.EventHandler(this.textBox_Enter);
		this.textStartRight.Validating += new System.ComponentModel.CancelEventHandler(this.text_Validating);
		this.textStartRight.Validated += new System.EventHandler(this.Text_Validated);
		// 
		// labelStartRight
		// 
		this.labelStartRight.AutoSize = true;
		this.labelStartRight.Location = new System.Drawing.Point(53, 52);
		this.labelStartRight.Name = "labelStartRight";
		this.labelStartRight.Size = new System.Drawing.Size(29, 13);
		this.labelStartRight.TabIndex = 22;
		this.labelStartRight.Text = "Start";
		// 
		// checkUseEndRight
		// 
		this.checkUseEndRight.AutoSize = true;
		this.checkUseEndRight.Location = new System.Drawing.Point(39, 77);
		this.checkUseEndRight.Name = "checkUseEndRight";
		this.checkUseEndRight.Size = new System.Drawing.Size(45, 17);
		this.checkUseEndRight.TabIndex = 24;
		this.checkUseEndRight.Text = "End";
		this.checkUseEndRight.UseVisualStyleBackColor = true;
		this.checkUseEndRight.CheckedChanged += new System.EventHandler(this.checkUseEnd_CheckedChanged);
		// 
		// checkLockStereo
		// 
		this.checkLockStereo.AutoSize = true;
		this.checkLockStereo.Location = new System.Drawing.Point(12, 12);
		this.checkLockStereo.Name = "checkLockStereo";
		this.checkLockStereo.Size = new System.Drawing.Size(97, 17);
		this.checkLockStereo.TabIndex = 3;
		this.checkLockStereo.Text = Res.LockStereoChannels;
		this.checkLockStereo.UseVisualStyleBackColor = true;
		this.checkLockStereo.CheckedChanged += new System.EventHandler(this.checkLockStereo_CheckedChanged);
		// 
		// AmplifyDialog
		// 
		this.AcceptButton = this.okButton;
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.CancelButton = this.cancelButton;
		this.ClientSize = new System.Drawing.Size(284, 222);
		this.Controls.Add(this.checkLockStereo);
		this.Controls.Add(this.tab);
		this.Controls.Add(this.helpButton);
		this.Controls.Add(this.cancelButton);
		this.Controls.Add(this.okButton);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.helpProvider.SetHelpKeyword(this, "amplify.html");
		this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
		this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "AmplifyForm";
		this.helpProvider.SetShowHelp(this, true);
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = Res.Ampl_Caption;
		this.Shown += new System.EventHandler((object sender, EventArgs e) => { 
		    try
		    {
		        UpdateForm();
		    }
		    catch(Exception ex)
		    {
		        ExceptionHandler.HandleException(ex);
		    }
		});
		((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
		this.tab.ResumeLayout(false);
		this.tabLeft.ResumeLayout(false);
		this.tabLeft.PerformLayout();
		this.tabRight.ResumeLayout(false);
		this.tabRight.PerformLayout();
		this.ResumeLayout(false);
		this.PerformLayout();

	}

	#endregion
}
