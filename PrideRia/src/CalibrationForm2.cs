/*
 * A dialog that turns a list of WAV measurement files into a named system calibration of
 * per-channel, per-band levels. The user adds files, types a name and picks one of two windowing
 * modes. GetNumbers checks the input boxes and copies the accepted values into the float fields,
 * and it decides whether Calculate is enabled. Calculate then runs three steps in order. LoadWaves
 * checks that every file matches the first file's stimulus and receiver. CalibrateAccumulate sums,
 * averages and converts the band energies into fLeltemp. FillIRCalibrateCombo stores the result in
 * the device setup under the typed name. fIsInit mutes validation while the form is built and
 * loaded. fIsRunning is both the busy marker and the cancel flag, shared by Stop, Form_Closing and
 * the calculation loop. The fields are read from Settings on load and written back on close.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using IxvoRix;
using PrideRia.App.Settings;
using PrideRia.Domain;
using PrideRia.Domain.Audio;
using PrideRia.Domain.Parameters;
using PrideRia.Services;
using PrideRia.Services.UI;
using static PrideRia.Services.ErrorHandler;
using static PrideRia.Services.ExceptionHandler;

internal sealed class CalibrationForm2 : Form
{
	/// <summary>
	/// Set from the first file in LoadWaves and compared against every later file; copied into the
	/// saved calibration.
	/// </summary>
	AudioFile.StimulusType fStimulus;
	/// <summary>
	/// Same origin as fStimulus; in fixed-start mode it also chooses the extra figure-of-eight
	/// correction on channel 1.
	/// </summary>
	AudioFile.ReceiverType fReceiver;
	/// <summary>
	/// Last accepted value from IrLengthBox; it only feeds the 0.16 * value / RT term in IR-length
	/// mode.
	/// </summary>
	float fArrivalTime;
	/// <summary>
	/// Last accepted value from WindowMsBox, in milliseconds; each file turns it into samples as ms
	/// * rate / 1000, so 50 ms at 48000 Hz gives 2400 samples.
	/// </summary>
	float fReverbInputStartTime;
	/// <summary>
	/// Last accepted value from IrStartBox; a positive value replaces the per-channel arrival
	/// distance, and zero means the detected arrival is used.
	/// </summary>
	float fRemoveSoundBeforeArrival;

	/// <summary>
	/// True only while CalibrateAccumulate is looping; Stop clears it to ask the loop to cancel.
	/// </summary>
	bool fIsRunning;
	bool fIsInit;

	IContainer components;

	#region Windows Form Designer generated code
	internal System.Windows.Forms.ToolTip toolTip;
	internal System.Windows.Forms.TextBox WindowMsBox;
	internal System.Windows.Forms.RadioButton FixedStartRadio;
	internal System.Windows.Forms.RadioButton IrLengthRadio;
	internal System.Windows.Forms.Button DeleteButton;
	internal System.Windows.Forms.GroupBox ProgressGroup;
	internal System.Windows.Forms.ProgressBar CalcProgress;
	internal System.Windows.Forms.Label CurrentFileLabel;
	internal System.Windows.Forms.Label StatusLabel;
	internal System.Windows.Forms.OpenFileDialog AddFilesDialog;
	/// <summary>
	/// Sorted is true, so the files are processed in alphabetical order and the first file after
	/// sorting sets the stimulus, receiver and channel count.
	/// </summary>
	internal System.Windows.Forms.ListBox FileList;
	internal System.Windows.Forms.Button HelpButton;
	internal System.Windows.Forms.ComboBox CalibrationBox;
	internal System.Windows.Forms.TextBox IrLengthBox;
	internal System.Windows.Forms.Button CalculateButton;
	internal System.Windows.Forms.Button StopButton;
	internal System.Windows.Forms.Button RemoveFileButton;
	internal System.Windows.Forms.Label Separator;
	internal System.Windows.Forms.Button AddFilesButton;
	internal System.Windows.Forms.Label WindowMsLabel;
	internal System.Windows.Forms.Label LowerSeparator;
	internal System.Windows.Forms.Label CalibrationLabel;
	internal System.Windows.Forms.HelpProvider ContextHelp;
	internal System.Windows.Forms.Label IrLengthLabel;
	internal System.Windows.Forms.TextBox IrStartBox;
	internal System.Windows.Forms.Label IrStartLabel;
	#endregion

	/// <summary>
	/// Holds the final per-channel, per-band corrections that FillIRCalibrateCombo saves; rows 0
	/// and 1 are used, indexed by FilterId.
	/// </summary>
	float[,] fLeltemp = new float[3, 49];

	#region Designer generated code
	/// <summary>
	/// Three text boxes share InputBox_TextChanged and InputBox_Enter. Setting
	/// IrLengthRadio.Checked here raises its event while fIsInit is still true, so the event does
	/// nothing.
	/// </summary>
	void InitializeComponent()
	{
		components = new System.ComponentModel.Container();
		var resources = new System.ComponentModel.ComponentResourceManager(typeof(CalibrationForm2));
		toolTip = new System.Windows.Forms.ToolTip(components);
		WindowMsBox = new System.Windows.Forms.TextBox();
		FixedStartRadio = new System.Windows.Forms.RadioButton();
		IrLengthRadio = new System.Windows.Forms.RadioButton();
		DeleteButton = new System.Windows.Forms.Button();
		ProgressGroup = new System.Windows.Forms.GroupBox();
		CalcProgress = new System.Windows.Forms.ProgressBar();
		CurrentFileLabel = new System.Windows.Forms.Label();
		StatusLabel = new System.Windows.Forms.Label();
		AddFilesDialog = new System.Windows.Forms.OpenFileDialog();
		FileList = new System.Windows.Forms.ListBox();
		HelpButton = new System.Windows.Forms.Button();
		CalibrationBox = new System.Windows.Forms.ComboBox();
		IrLengthBox = new System.Windows.Forms.TextBox();
		CalculateButton = new System.Windows.Forms.Button();
		StopButton = new System.Windows.Forms.Button();
		RemoveFileButton = new System.Windows.Forms.Button();
		Separator = new System.Windows.Forms.Label();
		AddFilesButton = new System.Windows.Forms.Button();
		WindowMsLabel = new System.Windows.Forms.Label();
		LowerSeparator = new System.Windows.Forms.Label();
		CalibrationLabel = new System.Windows.Forms.Label();
		ContextHelp = new System.Windows.Forms.HelpProvider();
		IrLengthLabel = new System.Windows.Forms.Label();
		IrStartBox = new System.Windows.Forms.TextBox();
		IrStartLabel = new System.Windows.Forms.Label();

		ProgressGroup.SuspendLayout();
		SuspendLayout();
		//
		//WindowMsBox
		//
		WindowMsBox.AcceptsReturn = true;
		WindowMsBox.BackColor = System.Drawing.SystemColors.Window;
		WindowMsBox.Cursor = System.Windows.Forms.Cursors.IBeam;
		WindowMsBox.Enabled = false;
		WindowMsBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		WindowMsBox.ForeColor = System.Drawing.SystemColors.WindowText;
		WindowMsBox.Location = new System.Drawing.Point(298, 288);
		WindowMsBox.MaxLength = 0;
		WindowMsBox.Name = "txtReverbStartTime_0";
		WindowMsBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
		WindowMsBox.Size = new System.Drawing.Size(51, 20);
		WindowMsBox.TabIndex = 5;
		WindowMsBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		WindowMsBox.TextChanged += new System.EventHandler(InputBox_TextChanged);
		WindowMsBox.Enter += new System.EventHandler(InputBox_Enter);
		//
		//FixedStartRadio
		//
		FixedStartRadio.BackColor = System.Drawing.SystemColors.Control;
		FixedStartRadio.Cursor = System.Windows.Forms.Cursors.Default;
		FixedStartRadio.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		FixedStartRadio.ForeColor = System.Drawing.SystemColors.ControlText;
		FixedStartRadio.Location = new System.Drawing.Point(79, 288);
		FixedStartRadio.Name = "rbRemSoundBeforeArrival";
		FixedStartRadio.RightToLeft = System.Windows.Forms.RightToLeft.No;
		FixedStartRadio.Size = new System.Drawing.Size(96, 17);
		FixedStartRadio.TabIndex = 4;
		FixedStartRadio.TabStop = true;
		FixedStartRadio.Text = "Remove sound before arrival:";
		FixedStartRadio.UseVisualStyleBackColor = false;
		FixedStartRadio.CheckedChanged += new System.EventHandler(FixedStartRadio_CheckedChanged);
		//
		//IrLengthRadio
		//
		IrLengthRadio.Checked = true;
		IrLengthRadio.BackColor = System.Drawing.SystemColors.Control;
		IrLengthRadio.Cursor = System.Windows.Forms.Cursors.Default;
		IrLengthRadio.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		IrLengthRadio.ForeColor = System.Drawing.SystemColors.ControlText;
		IrLengthRadio.Location = new System.Drawing.Point(79, 264);
		IrLengthRadio.Name = "rbReverbStartTime";
		IrLengthRadio.RightToLeft = System.Windows.Forms.RightToLeft.No;
		IrLengthRadio.Size = new System.Drawing.Size(121, 17);
		IrLengthRadio.TabIndex = 2;
		IrLengthRadio.TabStop = true;
		IrLengthRadio.Text = "Remove pre-arrival (ms):";
		IrLengthRadio.UseVisualStyleBackColor = false;
		IrLengthRadio.CheckedChanged += new System.EventHandler(IrLengthRadio_CheckedChanged);
		//
		//DeleteButton
		//
		DeleteButton.BackColor = System.Drawing.SystemColors.Control;
		DeleteButton.Cursor = System.Windows.Forms.Cursors.Default;
		DeleteButton.Enabled = false;
		DeleteButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		DeleteButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		DeleteButton.ForeColor = System.Drawing.SystemColors.ControlText;
		DeleteButton.Location = new System.Drawing.Point(7, 392);
		DeleteButton.Name = "cmdSCClr";
		DeleteButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
		DeleteButton.Size = new System.Drawing.Size(97, 24);
		DeleteButton.TabIndex = 7;
		DeleteButton.Text = "Delete";
		DeleteButton.UseVisualStyleBackColor = false;
		DeleteButton.Click += new System.EventHandler(DeleteButton_Click);
		//
		//ProgressGroup
		//
		ProgressGroup.BackColor = System.Drawing.SystemColors.Control;
		ProgressGroup.Controls.Add(CalcProgress);
		ProgressGroup.Controls.Add(CurrentFileLabel);
		ProgressGroup.Controls.Add(StatusLabel);
		ProgressGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		ProgressGroup.ForeColor = System.Drawing.SystemColors.ControlText;
		ProgressGroup.Location = new System.Drawing.Point(7, 6);
		ProgressGroup.Name = "GroupBox1";
		ProgressGroup.Padding = new System.Windows.Forms.Padding(0);
		ProgressGroup.RightToLeft = System.Windows.Forms.RightToLeft.No;
		ProgressGroup.Size = new System.Drawing.Size(405, 203);
		ProgressGroup.TabIndex = 12;
		ProgressGroup.TabStop = false;
		ProgressGroup.Visible = false;
		//
		//CalcProgress
		//
		CalcProgress.Location = new System.Drawing.Point(12, 172);
		CalcProgress.Name = "prbCalibrate";
		CalcProgress.Size = new System.Drawing.Size(381, 19);
		CalcProgress.TabIndex = 17;
		//
		//CurrentFileLabel
		//
		CurrentFileLabel.BackColor = System.Drawing.SystemColors.Control;
		CurrentFileLabel.Cursor = System.Windows.Forms.Cursors.Default;
		CurrentFileLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		CurrentFileLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		CurrentFileLabel.Location = new System.Drawing.Point(8, 100);
		CurrentFileLabel.Name = "lblWork";
		CurrentFileLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
		CurrentFileLabel.Size = new System.Drawing.Size(389, 49);
		CurrentFileLabel.TabIndex = 15;
		CurrentFileLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
		//
		//StatusLabel
		//
		StatusLabel.BackColor = System.Drawing.SystemColors.Control;
		StatusLabel.Cursor = System.Windows.Forms.Cursors.Default;
		StatusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		StatusLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		StatusLabel.Location = new System.Drawing.Point(8, 52);
		StatusLabel.Name = "lblCalibrate";
		StatusLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
		StatusLabel.Size = new System.Drawing.Size(387, 33);
		StatusLabel.TabIndex = 14;
		StatusLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
		//
		//AddFilesDialog
		//
		AddFilesDialog.DefaultExt = "wav";
		AddFilesDialog.Filter = "WAV-files (*.wav)|*.wav";
		AddFilesDialog.Title = "Select measurement files";
		//
		//FileList
		//
		FileList.BackColor = System.Drawing.SystemColors.Window;
		FileList.Cursor = System.Windows.Forms.Cursors.Default;
		FileList.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		FileList.ForeColor = System.Drawing.SystemColors.WindowText;
		FileList.ItemHeight = 14;
		FileList.Location = new System.Drawing.Point(7, 8);
		FileList.Name = "lbFilenames";
		FileList.RightToLeft = System.Windows.Forms.RightToLeft.No;
		FileList.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
		FileList.Size = new System.Drawing.Size(405, 200);
		FileList.Sorted = true;
		FileList.TabIndex = 21;
		FileList.SelectedIndexChanged += new System.EventHandler(FileList_SelectedIndexChanged);
		//
		//HelpButton
		//
		HelpButton.BackColor = System.Drawing.SystemColors.Control;
		HelpButton.Cursor = System.Windows.Forms.Cursors.Default;
		HelpButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		HelpButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		HelpButton.ForeColor = System.Drawing.SystemColors.ControlText;
		HelpButton.Location = new System.Drawing.Point(339, 392);
		HelpButton.Name = "btnSystemCalibrationHelp";
		HelpButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
		HelpButton.Size = new System.Drawing.Size(74, 24);
		HelpButton.TabIndex = 10;
		HelpButton.Text = "&Help";
		HelpButton.UseVisualStyleBackColor = false;
		HelpButton.Click += new System.EventHandler(HelpButton_Click);
		//
		//CalibrationBox
		//
		CalibrationBox.BackColor = System.Drawing.SystemColors.Window;
		CalibrationBox.Cursor = System.Windows.Forms.Cursors.Default;
		CalibrationBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
		CalibrationBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		CalibrationBox.ForeColor = System.Drawing.SystemColors.WindowText;
		CalibrationBox.Location = new System.Drawing.Point(103, 358);
		CalibrationBox.Name = "cbSystemCalibration";
		CalibrationBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
		CalibrationBox.Size = new System.Drawing.Size(309, 22);
		CalibrationBox.TabIndex = 6;
		CalibrationBox.SelectedIndexChanged += new System.EventHandler(CalibrationBox_SelectedIndexChanged);
		CalibrationBox.TextChanged += new System.EventHandler(CalibrationBox_TextChanged);
		CalibrationBox.Enter += new System.EventHandler(CalibrationBox_Enter);
		//
		//IrLengthBox
		//
		IrLengthBox.AcceptsReturn = true;
		IrLengthBox.BackColor = System.Drawing.SystemColors.Window;
		IrLengthBox.Cursor = System.Windows.Forms.Cursors.IBeam;
		IrLengthBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		IrLengthBox.ForeColor = System.Drawing.SystemColors.WindowText;
		IrLengthBox.Location = new System.Drawing.Point(298, 262);
		IrLengthBox.MaxLength = 0;
		IrLengthBox.Name = "txtTimeVector";
		IrLengthBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
		IrLengthBox.Size = new System.Drawing.Size(51, 20);
		IrLengthBox.TabIndex = 3;
		IrLengthBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		IrLengthBox.TextChanged += new System.EventHandler(InputBox_TextChanged);
		IrLengthBox.Enter += new System.EventHandler(InputBox_Enter);
		//
		//CalculateButton
		//
		CalculateButton.BackColor = System.Drawing.SystemColors.Control;
		CalculateButton.Cursor = System.Windows.Forms.Cursors.Default;
		CalculateButton.Enabled = false;
		CalculateButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		CalculateButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		CalculateButton.ForeColor = System.Drawing.SystemColors.ControlText;
		CalculateButton.Location = new System.Drawing.Point(179, 392);
		CalculateButton.Name = "btnCalculate";
		CalculateButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
		CalculateButton.Size = new System.Drawing.Size(74, 24);
		CalculateButton.TabIndex = 8;
		CalculateButton.Text = "&Calculate";
		CalculateButton.UseVisualStyleBackColor = false;
		CalculateButton.Click += new System.EventHandler(CalculateButton_Click);
		//
		//StopButton
		//
		StopButton.BackColor = System.Drawing.SystemColors.Control;
		StopButton.Cursor = System.Windows.Forms.Cursors.Default;
		StopButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		StopButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		StopButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		StopButton.ForeColor = System.Drawing.SystemColors.ControlText;
		StopButton.Location = new System.Drawing.Point(259, 392);
		StopButton.Name = "btnCancel";
		StopButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
		StopButton.Size = new System.Drawing.Size(74, 24);
		StopButton.TabIndex = 9;
		StopButton.Text = "&Cancel";
		StopButton.UseVisualStyleBackColor = false;
		StopButton.Click += new System.EventHandler(StopButton_Click);
		//
		//RemoveFileButton
		//
		RemoveFileButton.BackColor = System.Drawing.SystemColors.Control;
		RemoveFileButton.Cursor = System.Windows.Forms.Cursors.Default;
		RemoveFileButton.Enabled = false;
		RemoveFileButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		RemoveFileButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		RemoveFileButton.ForeColor = System.Drawing.SystemColors.ControlText;
		RemoveFileButton.Location = new System.Drawing.Point(88, 218);
		RemoveFileButton.Name = "cmdUnload";
		RemoveFileButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
		RemoveFileButton.Size = new System.Drawing.Size(74, 24);
		RemoveFileButton.TabIndex = 1;
		RemoveFileButton.Text = "&Delete  ->>";
		RemoveFileButton.UseVisualStyleBackColor = false;
		RemoveFileButton.Click += new System.EventHandler(RemoveFileButton_Click);
		//
		//Separator
		//
		Separator.BackColor = System.Drawing.SystemColors.Control;
		Separator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
		Separator.Cursor = System.Windows.Forms.Cursors.Default;
		Separator.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		Separator.ForeColor = System.Drawing.SystemColors.ControlText;
		Separator.Location = new System.Drawing.Point(7, 344);
		Separator.Name = "_lblAudioFragmentMeasurementFiles_3";
		Separator.RightToLeft = System.Windows.Forms.RightToLeft.No;
		Separator.Size = new System.Drawing.Size(405, 4);
		Separator.TabIndex = 38;
		//
		//AddFilesButton
		//
		AddFilesButton.BackColor = System.Drawing.SystemColors.Control;
		AddFilesButton.Cursor = System.Windows.Forms.Cursors.Default;
		AddFilesButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		AddFilesButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		AddFilesButton.ForeColor = System.Drawing.SystemColors.ControlText;
		AddFilesButton.Location = new System.Drawing.Point(9, 218);
		AddFilesButton.Name = "btnAdd";
		AddFilesButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
		AddFilesButton.Size = new System.Drawing.Size(74, 24);
		AddFilesButton.TabIndex = 0;
		AddFilesButton.Text = "&Add  <<-";
		AddFilesButton.UseVisualStyleBackColor = false;
		AddFilesButton.Click += new System.EventHandler(AddFilesButton_Click);
		//
		//WindowMsLabel
		//
		WindowMsLabel.BackColor = System.Drawing.SystemColors.Control;
		WindowMsLabel.Cursor = System.Windows.Forms.Cursors.Default;
		WindowMsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		WindowMsLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		WindowMsLabel.Location = new System.Drawing.Point(197, 290);
		WindowMsLabel.Name = "lblMeasurementReceiver";
		WindowMsLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
		WindowMsLabel.Size = new System.Drawing.Size(99, 17);
		WindowMsLabel.TabIndex = 37;
		WindowMsLabel.Text = "Sampling rate (Hz):";
		WindowMsLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
		//
		//LowerSeparator
		//
		LowerSeparator.BackColor = System.Drawing.SystemColors.Control;
		LowerSeparator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
		LowerSeparator.Cursor = System.Windows.Forms.Cursors.Default;
		LowerSeparator.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		LowerSeparator.ForeColor = System.Drawing.SystemColors.ControlText;
		LowerSeparator.Location = new System.Drawing.Point(7, 248);
		LowerSeparator.Name = "lblMeasurementSource";
		LowerSeparator.RightToLeft = System.Windows.Forms.RightToLeft.No;
		LowerSeparator.Size = new System.Drawing.Size(405, 4);
		LowerSeparator.TabIndex = 36;
		//
		//CalibrationLabel
		//
		CalibrationLabel.BackColor = System.Drawing.SystemColors.Control;
		CalibrationLabel.Cursor = System.Windows.Forms.Cursors.Default;
		CalibrationLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		CalibrationLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		CalibrationLabel.Location = new System.Drawing.Point(7, 362);
		CalibrationLabel.Name = "lblSystemCalibrationName";
		CalibrationLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
		CalibrationLabel.Size = new System.Drawing.Size(90, 17);
		CalibrationLabel.TabIndex = 35;
		CalibrationLabel.Text = "Name:";
		CalibrationLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
		//
		//ContextHelp
		//
		ContextHelp.HelpNamespace = "Calvevan3.chm";
		//
		//IrLengthLabel
		//
		IrLengthLabel.BackColor = System.Drawing.SystemColors.Control;
		IrLengthLabel.Cursor = System.Windows.Forms.Cursors.Default;
		IrLengthLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		IrLengthLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		IrLengthLabel.Location = new System.Drawing.Point(203, 264);
		IrLengthLabel.Name = "lblReverbStartTime";
		IrLengthLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
		IrLengthLabel.Size = new System.Drawing.Size(93, 17);
		IrLengthLabel.TabIndex = 33;
		IrLengthLabel.Text = "Sample vector:";
		IrLengthLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
		//
		//IrStartBox
		//
		IrStartBox.AcceptsReturn = true;
		IrStartBox.BackColor = System.Drawing.SystemColors.Window;
		IrStartBox.Cursor = System.Windows.Forms.Cursors.IBeam;
		IrStartBox.Enabled = false;
		IrStartBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		IrStartBox.ForeColor = System.Drawing.SystemColors.WindowText;
		IrStartBox.Location = new System.Drawing.Point(298, 314);
		IrStartBox.MaxLength = 0;
		IrStartBox.Name = "txtReverbStartTime_1";
		IrStartBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
		IrStartBox.Size = new System.Drawing.Size(51, 20);
		IrStartBox.TabIndex = 39;
		IrStartBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		IrStartBox.TextChanged += new System.EventHandler(InputBox_TextChanged);
		IrStartBox.Enter += new System.EventHandler(InputBox_Enter);
		//
		//IrStartLabel
		//
		IrStartLabel.BackColor = System.Drawing.SystemColors.Control;
		IrStartLabel.Cursor = System.Windows.Forms.Cursors.Default;
		IrStartLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		IrStartLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		IrStartLabel.Location = new System.Drawing.Point(137, 316);
		IrStartLabel.Name = "Label28";
		IrStartLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
		IrStartLabel.Size = new System.Drawing.Size(159, 17);
		IrStartLabel.TabIndex = 40;
		IrStartLabel.Text = "Remove earlier part of impulse:";
		IrStartLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
		//
		//CalibrationForm2
		//
		AcceptButton = CalculateButton;
		AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		CancelButton = StopButton;
		ClientSize = new System.Drawing.Size(421, 426);

		Controls.Add(IrStartBox);
		Controls.Add(IrStartLabel);
		Controls.Add(WindowMsBox);
		Controls.Add(FixedStartRadio);
		Controls.Add(IrLengthRadio);
		Controls.Add(DeleteButton);
		Controls.Add(ProgressGroup);
		Controls.Add(FileList);
		Controls.Add(HelpButton);
		Controls.Add(CalibrationBox);
		Controls.Add(IrLengthBox);
		Controls.Add(CalculateButton);
		Controls.Add(StopButton);
		Controls.Add(RemoveFileButton);
		Controls.Add(Separator);
		Controls.Add(AddFilesButton);
		Controls.Add(WindowMsLabel);
		Controls.Add(LowerSeparator);
		Controls.Add(CalibrationLabel);
		Controls.Add(IrLengthLabel);
		FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		ContextHelp.SetHelpKeyword(this, "Calvevan_3.htm#System_Calibration.htm");
		ContextHelp.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
		Icon = (System.Drawing.Icon)resources.GetObject("Sc.ico");
		MaximizeBox = false;
		MinimizeBox = false;
		Name = "Form_SystemCalibration";
		ContextHelp.SetShowHelp(this, true);
		ShowInTaskbar = false;
		StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		Text = "System calibration";
		FormClosing += new System.Windows.Forms.FormClosingEventHandler(Form_Closing);
		FormClosed += new System.Windows.Forms.FormClosedEventHandler(Form_Closed);
		Load += new System.EventHandler(Form_Load);

		ProgressGroup.ResumeLayout(false);
		ResumeLayout(false);
		PerformLayout();
	}
	#endregion

	#region UI event handling
	internal CalibrationForm2()
	{
		// Set before the designer code so that events raised while building and loading do not run
		// validation; Form_Load clears it.
		fIsInit = true;
		InitializeComponent();
	}

	/// <summary>
	/// Selects the whole name so that typing replaces it instead of adding to it.
	/// </summary>
	void CalibrationBox_Enter(object sender, EventArgs e)
	{
		CalibrationBox.SelectionStart = 0;
		CalibrationBox.SelectionLength = CalibrationBox.Text.Length;
	}

	void CalculateButton_Click(object sender, EventArgs e)
	{
		try
		{
			// After a run the Add button stays disabled, so a second click on Calculate closes the
			// dialog instead of calculating again.
			if (!AddFilesButton.Enabled)
			{
				Close();
				return;
			}
			// Every input is locked before the run, because CalibrateAccumulate pumps messages and
			// a change in the middle of a run would alter the fields it reads.
			AddFilesButton.Enabled = false;
			RemoveFileButton.Enabled = false;
			DeleteButton.Enabled = false;
			StopButton.Enabled = false;
			CalculateButton.Enabled = false;
			IrLengthBox.Enabled = false;
			WindowMsBox.Enabled = false;
			IrStartBox.Enabled = false;
			IrLengthLabel.Enabled = false;
			WindowMsLabel.Enabled = false;
			IrStartLabel.Enabled = false;
			IrLengthRadio.Enabled = false;
			FixedStartRadio.Enabled = false;
			CalibrationBox.Enabled = false;
			FileList.Visible = false;
			ProgressGroup.Visible = true;

			// LoadWaves must succeed first, because it sets fStimulus and fReceiver, which the
			// save step relies on.
			if (LoadWaves())
			{
				if (CalibrateAccumulate())
				{
					StatusLabel.Text = ResourceStrings.GetString(-782351448);
					// Saving happens only after a run that neither failed nor was stopped, since
					// fLeltemp is valid only then.
					FillIRCalibrateCombo();
					StatusLabel.Text = ResourceStrings.GetString(-782351404);
				}
				else
				{
					// After a failed calculation the inputs stay locked; only Calculate comes back
					// (in finally), and a click on it then closes the dialog.
					StatusLabel.Text = ResourceStrings.GetString(-782351363);
				}
			}
			else
			{
				// When a file fails to load, the form returns to its editing state; EnableControls
				// restores which input group is usable for the current radio choice.
				AddFilesButton.Enabled = true;
				RemoveFileButton.Enabled = true;
				DeleteButton.Enabled = true;
				StopButton.Enabled = true;
				CalculateButton.Enabled = true;
				EnableControls(IrLengthRadio.Checked);
				IrLengthRadio.Enabled = true;
				FixedStartRadio.Enabled = true;
				CalibrationBox.Enabled = true;
				FileList.Visible = true;
				ProgressGroup.Visible = false;
			}
			// The progress bar is hidden on both result paths, while the status text stays
			// visible.
			CalcProgress.Visible = false;
			CurrentFileLabel.Text = string.Empty;
		}
		catch (Exception ex)
		{
			HandleException(ex);
		}
		finally
		{
			// Calculate is re-enabled on every path, so after success it acts as the close action
			// described above.
			CalculateButton.Enabled = true;
		}
	}

	void StopButton_Click(object sender, EventArgs e)
	{
		// During a run Stop only raises the cancel flag; the calculation loop notices it and
		// closes the form itself.
		if (fIsRunning)
		{
			fIsRunning = false;
			return;
		}
		Close();
	}

	void HelpButton_Click(object sender, EventArgs e)
	{
		// Looks up the topic keyword that was set on the form and opens it from
		// WinFormSupport.HelpUrl.
		Help.ShowHelp(this, WinFormSupport.HelpUrl, HelpNavigator.Topic, ContextHelp.GetHelpKeyword(this));
	}

	/// <summary>
	/// Appends the chosen files to the list without checking for duplicates, so a file picked twice
	/// is averaged in twice.
	/// </summary>
	void AddFilesButton_Click(object sender, EventArgs e)
	{
		try
		{
			AddFilesDialog.InitialDirectory = Settings.Instance().DataDir;
			AddFilesDialog.AddExtension = true;
			AddFilesDialog.AutoUpgradeEnabled = true;
			AddFilesDialog.DefaultExt = "wav";
			AddFilesDialog.Filter = "WAV-files (*.wav)|*.wav";
			AddFilesDialog.FilterIndex = 1;
			AddFilesDialog.RestoreDirectory = true;
			AddFilesDialog.CheckFileExists = true;
			AddFilesDialog.CheckPathExists = true;
			AddFilesDialog.Multiselect = true;

			// The name is cleared so the dialog does not prefill the previous selection.
			AddFilesDialog.FileName = "";

			if (AddFilesDialog.ShowDialog() == DialogResult.OK)
			{
				foreach (string name in AddFilesDialog.FileNames)
				{
					// The data directory ends up as the folder of the last chosen file, so the
					// next dialog opens there.
					Settings.Instance().DataDir = Path.GetDirectoryName(name);
					if ((!string.IsNullOrEmpty(name)))
					{
						FileList.Items.Add(name);
					}
				}
			}
		}
		catch (Exception ex)
		{
			HandleException(ex);
		}
		finally
		{
			// Runs in finally, so Calculate is reassessed even when the dialog was cancelled or an
			// exception was thrown.
			GetNumbers();
			RemoveFileButton.Enabled = (FileList.Items.Count > 0) && (FileList.SelectedIndex != -1);
		}
	}

	void DeleteButton_Click(object sender, EventArgs e)
	{
		try
		{
			// The prompt is a resource string followed by the typed name, but the item deleted is
			// the selected combo item.
			string s = ResourceStrings.GetString(-782351560);
			s += CalibrationBox.Text;
			if (DialogResult.Yes == MessageBox.Show(s, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
			{
				// Delete stays disabled after refilling, because clearing the items drops the
				// selection; GetNumbers enables it again once an item is selected.
				DeleteButton.Enabled = false;
				SystemCalibration sc = (SystemCalibration)CalibrationBox.SelectedItem;
				if (sc != null)
				{
					SoundSystem.gSys.DeviceSetup.DeleteSystemCalibration(sc);
				}

				FillSystemCalibrationCombo();
			}
		}
		catch (Exception ex)
		{
			HandleException(ex);
		}
	}

	void FixedStartRadio_CheckedChanged(object sender, EventArgs e)
	{
		RadioButton radio = (RadioButton)sender;
		// Only the radio that becomes checked acts, so each switch runs EnableControls and
		// GetNumbers once rather than twice.
		if (!fIsInit && radio.Checked)
		{
			EnableControls(false);
			GetNumbers();
		}
	}

	void IrLengthRadio_CheckedChanged(object sender, EventArgs e)
	{
		RadioButton radio = (RadioButton)sender;
		if (!fIsInit && radio.Checked)
		{
			EnableControls(true);
			GetNumbers();
		}
	}

	void CalibrationBox_SelectedIndexChanged(object sender, EventArgs e)
	{
		if (!fIsInit)
		{
			GetNumbers();
		}
	}

	void CalibrationBox_TextChanged(object sender, EventArgs e)
	{
		if (!fIsInit)
		{
			GetNumbers();
		}
	}

	void InputBox_TextChanged(object sender, EventArgs e)
	{
		if (!fIsInit)
		{
			GetNumbers();
		}
	}

	void InputBox_Enter(object sender, EventArgs e)
	{
		// Only the three text boxes are wired to this handler, so the cast is always to a TextBox.
		TextBox box = sender as TextBox;
		box.SelectionStart = 0;
		box.SelectionLength = box.Text.Length;
	}

	void RemoveFileButton_Click(object sender, EventArgs e)
	{
		// Removes from the end backwards so deleting an item does not shift the indices still to
		// be checked.
		for (int i = FileList.Items.Count - 1; i >= 0; i--)
		{
			if (FileList.GetSelected(i))
			{
				FileList.Items.RemoveAt(i);
			}
		}
		// Nothing stays selected after removal, so Remove is disabled until a new selection is
		// made.
		RemoveFileButton.Enabled = false;
		GetNumbers();
	}

	void Form_Load(object eventSender, EventArgs eventArgs)
	{
		try
		{
			fIsRunning = false;
			// Missing settings default to 0 for the three numbers and to true for the radio
			// choice.
			fArrivalTime = Settings.Instance().ReadSetting("COMBOSCARID3", 0.0f);
			fReverbInputStartTime = Settings.Instance().ReadSetting("COMBOSCARTIME3", 0.0f);
			fRemoveSoundBeforeArrival = Settings.Instance().ReadSetting("COMBOSCARVALUE3", 0.0f);
			IrLengthBox.Text = fArrivalTime.ToString("0.0");
			WindowMsBox.Text = fReverbInputStartTime.ToString("0.0");
			// A distance of zero is shown as an empty box, meaning the detected arrival time is
			// used instead.
			IrStartBox.Text = fRemoveSoundBeforeArrival > 0.0f ? fRemoveSoundBeforeArrival.ToString("0.0") : string.Empty;
			bool isChecked = Settings.Instance().ReadSetting("COMBOSCARRADIO3", true);
			// These assignments raise CheckedChanged while fIsInit is still true, so
			// EnableControls is called explicitly on the next lines.
			IrLengthRadio.Checked = isChecked;
			FixedStartRadio.Checked = !isChecked;
			EnableControls(isChecked);
			FillSystemCalibrationCombo();
			// Cleared last, so filling the combo does not trigger GetNumbers; Calculate stays
			// disabled until a file is added or an input changes.
			fIsInit = false;
		}
		catch (Exception ex)
		{
			HandleException(ex);
		}
	}

	void Form_Closed(object eventSender, FormClosedEventArgs eventArgs)
	{
		// Stores the fields, which hold the last values GetNumbers accepted, not whatever text is
		// currently in the boxes.
		Settings.Instance().WriteSetting("COMBOSCARID3", fArrivalTime);
		Settings.Instance().WriteSetting("COMBOSCARTIME3", fReverbInputStartTime);
		Settings.Instance().WriteSetting("COMBOSCARVALUE3", fRemoveSoundBeforeArrival);
		Settings.Instance().WriteSetting("COMBOSCARRADIO3", IrLengthRadio.Checked);
	}

	void FileList_SelectedIndexChanged(object sender, EventArgs e)
	{
		if (!fIsInit)
		{
			RemoveFileButton.Enabled = FileList.Items.Count > 0 && (FileList.SelectedIndex != -1);
		}
	}

	private void Form_Closing(Object sender, FormClosingEventArgs e)
	{
		// While a calculation has the controls locked, closing by the user is refused as long as
		// the calculation loop is still running.
		if (e.CloseReason == CloseReason.UserClosing && !AddFilesButton.Enabled)
		{
			if (fIsRunning)
			{
				e.Cancel = true;
			}
		}
	}
	#endregion

	/// <summary>
	/// IR-length input and fixed-start inputs are mutually exclusive: enabling one group disables
	/// the other.
	/// </summary>
	void EnableControls(bool enable)
	{
		IrLengthBox.Enabled = enable;
		IrLengthLabel.Enabled = enable;
		WindowMsBox.Enabled = !enable;
		WindowMsLabel.Enabled = !enable;
		IrStartBox.Enabled = !enable;
		IrStartLabel.Enabled = !enable;
	}

	/// <summary>
	/// Calculate needs at least one file and a non-empty name. If IR-length mode is on but its box
	/// is not numeric, neither branch runs, and Calculate keeps its previous state.
	/// </summary>
	void GetNumbers()
	{
		try
		{
			if ((FileList.Items.Count > 0) && !string.IsNullOrEmpty(CalibrationBox.Text))
			{
				if (IrLengthRadio.Checked && (IrLengthBox.Text.IsNumeric()))
				{
					float newA = InputParser.UIParseFloat(IrLengthBox.Text, fArrivalTime);
					// Only a positive IR length is accepted and enables Calculate; zero or
					// negative input leaves both the button and the stored value unchanged.
					if (newA > 0.0f)
					{
						CalculateButton.Enabled = newA > 0.0f;
						fArrivalTime = newA;
					}
				}
				else if ((FixedStartRadio.Checked))
				{
					float number;
					if (IrStartBox.Text.IsNumeric())
					{
						number = InputParser.UIParseFloat(IrStartBox.Text, fRemoveSoundBeforeArrival);
					}
					else
					{
						number = 0f;
					}
					// The fixed-start distance is stored only together with a numeric window
					// length; a non-numeric distance counts as zero, which means use the detected
					// arrival.
					if (WindowMsBox.Text.IsNumeric())
					{
						float tmp = InputParser.UIParseFloat(WindowMsBox.Text, fReverbInputStartTime);
						CalculateButton.Enabled = tmp > 0.0f;
						fReverbInputStartTime = tmp;
						fRemoveSoundBeforeArrival = number;
					}
				}
			}
			else
			{
				CalculateButton.Enabled = false;
			}
			// Depends only on a selected existing calibration; a newly typed name never enables
			// Delete.
			DeleteButton.Enabled = CalibrationBox.SelectedIndex != -1;
		}
		catch (Exception ex)
		{
			HandleException(ex);
		}
	}

	bool LoadWaves()
	{
		bool Result = true;
		try
		{
			// Opens every file once only to validate it; the energies are read later in
			// CalibrateAccumulate.
			StatusLabel.Text = ResourceStrings.GetString(-782351497);
			CalcProgress.Minimum = 0;
			// The bar ends at Count - 1 because Value is set to the index before each file; a
			// single file still needs a nonzero Maximum.
			CalcProgress.Maximum = FileList.Items.Count <= 1 ? 1 : FileList.Items.Count - 1;

			for (short i = 0; i < FileList.Items.Count; i++)
			{
				CurrentFileLabel.Text = FileList.Items[i].ToString();
				CalcProgress.Value = i;
				Refresh();
				// Each wave comes from the shared Waves instance and is closed on every path that
				// does not throw, including the mismatch break.
				clsWave tW = Waves.Instance().NewWave();
				tW.LoadFile(FileList.Items[i].ToString(), string.Empty);
				if (i == 0)
				{
					fStimulus = tW.AudioFile.Stimulus;
					fReceiver = tW.AudioFile.Receiver;
				}
				else
				{
					// Every file must share the stimulus and receiver of the first, because they
					// are saved once for the whole calibration.
					if (fStimulus != tW.AudioFile.Stimulus || fReceiver != tW.AudioFile.Receiver)
					{
						ErrorHandler.HandleError(Error.E_CAL_MISMATCH);
						tW.Close();
						Result = false;
						break;
					}
				}
				tW.Close();
			}
		}
		catch (Exception ex)
		{
			ExceptionHandler.HandleException(ex);
			Result = false;
		}
		return Result;
	}

	bool CalibrateAccumulate()
	{
		bool Result = true;

		try
		{
			fIsRunning = true;
			StopButton.Enabled = true;

			// Arrays are indexed by the FilterId value cast to int; only rows 0 to channels are
			// used.
			float[,] leltemp = new float[3, 49];
			float[] rt = new float[49];
			FilterId ff;
			short w;
			short t;
			for (t = 0; t <= 1; t++)
			{
				for (ff = FilterId.F125; ff <= FilterId.F16000; ff++)
				{
					leltemp[t, (int)ff] = 0.0f;
					// fLeltemp is reset as well, so a run that fails or is stopped leaves zeros
					// rather than the previous result.
					fLeltemp[t, (int)ff] = 0.0f;
					rt[(int)ff] = 0.0f;
				}
			}
			clsWave tW = Waves.Instance().NewWave();
			tW.LoadFile(FileList.Items[0].ToString(), string.Empty);
			// Channel count is taken from the first file only; channels is the highest channel
			// index, 0 for mono and 1 otherwise.
			short channels = tW.AudioFile.Channels == 1 ? (short)0 : (short)1;
			tW.Close();

			StatusLabel.Text = ResourceStrings.GetString(-782351729);

			CalcProgress.Minimum = 0;
			// One progress step per band per channel per file; the 8 steps match the bands F125 to
			// F16000 that the loops run through.
			CalcProgress.Maximum = ((channels + 1) * 8 * FileList.Items.Count);
			// A stereo run over 3 files has a Maximum of (1 + 1) * 8 * 3 = 48 steps.
			CalcProgress.Value = 0;
			float energy = 0.0f;
			int sampleRate = 0;
			clsWave tWave;
			for (short Measurement = 0; Measurement < FileList.Items.Count; Measurement++)
			{
				CurrentFileLabel.Text = FileList.Items[Measurement].ToString();
				Refresh();
				tWave = Waves.Instance().NewWave();
				tWave.LoadFile(FileList.Items[Measurement].ToString(), string.Empty);
				sampleRate = tWave.AudioFile.SampleRate;
				float windowSamples = fReverbInputStartTime * sampleRate / 1000f;
				for (t = 0; t <= channels; t++)
				{
					for (ff = FilterId.F125; ff <= FilterId.F16000; ff++)
					{
						if (IrLengthRadio.Checked)
						{
							Parameter irLength = ParameterFactory.Instance().Create(ParamType.PAR_IRLENGTH, tWave.AudioFile);
							// In IR-length mode, each channel and band uses the integration length
							// that the PAR_IRLENGTH parameter gives for that file.
							energy = Iso3382.CalcLE(tWave.AudioFile, t, ff, (int)irLength.GetValue(t, ff), tWave.TotalGain(t));
						}
						else
						{
							// The window in samples is truncated to an int, so 10.5 ms at 44100 Hz
							// (463.05 samples) becomes 463.
							energy = Iso3382.CalcLE(tWave.AudioFile, t, ff, (int)windowSamples, tWave.TotalGain(t));
						}

						// A non-positive energy in the lowest band is reported but neither fails
						// the run nor adds to the sum; in any other band it stops the calculation.
						if (energy <= 0.0f && ff == FilterId.F125)
						{
							ErrorHandler.HandleError(Error.E_CAL_CALC4);
						}
						else
						{
							if (energy <= 0.0f)
							{
								ErrorHandler.HandleError(Error.E_CAL_CALC1);
								Result = false;
							}
							else if (IrLengthRadio.Checked)
							{
								leltemp[t, (int)ff] = leltemp[t, (int)ff] + energy;
							}
							else if (fRemoveSoundBeforeArrival <= 0.0f && tWave.IRStart(t) <= 0.0f)
							{
								ErrorHandler.HandleError(Error.E_CAL_IRSTART_ERROR);
							}
							else
							{
								// A positive value typed in IrStartBox overrides the per-channel
								// arrival; otherwise distance is the arrival time times the speed
								// of sound from settings.
								float distance = fRemoveSoundBeforeArrival > 0.0f ? fRemoveSoundBeforeArrival : tWave.IRStart(t) * Settings.Instance().Vsound;
								// Scales the energy to a 10-unit reference distance: level +
								// 20*log10(distance/10). At distance 20 this adds about 6.02 dB;
								// the next line turns the level back into linear energy so it can
								// be summed.
								energy = (float)(10.0 * Math.Log10(energy) + 20.0 * Math.Log10(distance / 10f));
								energy = (float)Math.Pow(10.0, energy / 10f);
								leltemp[t, (int)ff] = leltemp[t, (int)ff] + energy;
							}

							// Reverberation time is collected only from channel 0 and only in
							// IR-length mode, since only that mode uses it afterwards.
							if (IrLengthRadio.Checked && t == 0)
							{
								Parameter rtParam = ParameterFactory.Instance().Create(ParamType.PAR_RT, tWave.AudioFile);
								float value = (float)rtParam.GetValue(0, ff);
								if (rtParam.IsValueValid(0, ff))
								{
									rt[(int)ff] = rt[(int)ff] + value;
								}
								else if (ff == 0)
								{
									ErrorHandler.HandleError(Error.E_CAL_CALC3);
								}
								else
								{
									ErrorHandler.HandleError(Error.E_CAL_CALC2);
									Result = false;
								}
							}
						}
						// The bar advances after every band, including bands that reported an
						// error.
						CalcProgress.Value = CalcProgress.Value + 1;
						// Pumps messages so a Stop click can clear fIsRunning mid-run; the three
						// break checks then unwind band, channel and file loops.
						Application.DoEvents();
						if (Result == false | !fIsRunning)
						{
							break;
						}
					}
					if (Result == false | !fIsRunning)
					{
						break;
					}
				}

				tWave.Close();
				tWave = null;
				if (Result == false | !fIsRunning)
				{
					break;
				}
			}

			for (ff = FilterId.F125; ff <= FilterId.F16000; ff++)
			{
				for (w = 0; w <= channels; w++)
				{
					// Averages by the full file count even when the loop broke early, so partial
					// sums are divided by files that were never read; the results are only used
					// when Result and fIsRunning are both still true.
					leltemp[w, (int)ff] = leltemp[w, (int)ff] / FileList.Items.Count;
				}

				rt[(int)ff] = rt[(int)ff] / FileList.Items.Count;
			}
			float[,] leu = new float[3, 49];
			// If the run failed or was stopped, nothing is converted and fLeltemp keeps the zeros
			// written at the start.
			if (Result && fIsRunning)
			{
				for (w = 0; w <= channels; w++)
				{
					for (ff = FilterId.F125; ff <= FilterId.F16000; ff++)
					{
						energy = leltemp[w, (int)ff];
						try
						{
							// The averaged linear energy becomes a level; for example, 0.01 gives
							// -20 dB.
							leu[w, (int)ff] = (float)(10.0 * Math.Log10(energy));
							// Corrects for sample rate against a 22050 Hz reference; a 44100 Hz
							// file lowers the level by 10*log10(2), about 3.01 dB. The rate used
							// is the one from the last file loaded, so all files are assumed to
							// share it.
							leu[w, (int)ff] = leu[w, (int)ff] - (float)(10.0 * Math.Log10(sampleRate / 22050f));
							if (w == 0)
							{
								if (IrLengthRadio.Checked)
								{
									// With the IR-length option, energy is replaced by 0.16 *
									// fArrivalTime / averaged RT before the log. If the RT sum for
									// a band stayed zero, this division gives infinity and the
									// band keeps an infinite value.
									energy = 0.16f * fArrivalTime / rt[(int)ff];
								}
								if (IrLengthRadio.Checked)
								{
									// The -37 offset and the energy term are applied only to
									// channel 0 in IR-length mode; in fixed-start mode channel 0
									// keeps the rate-corrected level.
									fLeltemp[0, (int)ff] = leu[0, (int)ff] + (float)(10.0 * Math.Log10(energy)) - 37f;
								}
								else
								{
									fLeltemp[0, (int)ff] = leu[0, (int)ff];
								}
							}
							else
							{
								// Channel 1 is stored relative to channel 0, so the loop must
								// handle w == 0 before w == 1 within each band's leu.
								fLeltemp[1, (int)ff] = leu[1, (int)ff] - leu[0, (int)ff];
								if (FixedStartRadio.Checked)
								{
									if (fReceiver == AudioFile.ReceiverType.FIGURE_OF8 || fReceiver == AudioFile.ReceiverType.DOUBLE_8)
									{
										// For figure-of-eight receivers in fixed-start mode, the
										// relative value is lowered by a further 10*log10(3),
										// about 4.77 dB.
										fLeltemp[1, (int)ff] = fLeltemp[1, (int)ff] - (float)(10.0 * Math.Log10(3.0));
									}
								}
							}
						}
						catch
						{
							// Whatever the exception, the current band's value is set to zero and
							// the loop goes on with the next band.
							fLeltemp[w, (int)ff] = 0.0f;
						}
					}
				}
			}
		}
		catch (Exception ex)
		{
			ExceptionHandler.HandleException(ex);
			Result = false;
		}
		finally
		{
			// fIsRunning false here means the user pressed Stop during the run, so the dialog is
			// closed rather than reset.
			if (!fIsRunning)
			{
				//User pressed cancel button
				Close();
			}
			else
			{
				// A normal finish clears the flag, so a later Stop click closes the dialog right
				// away.
				StopButton.Enabled = false;
				fIsRunning = false;
			}
		}
		return Result;
	}

	void FillIRCalibrateCombo()
	{
		try
		{
			// Saves the result rather than filling the combo: it builds a calibration named by the
			// combo text, with an exact, case-sensitive name match.
			SystemCalibration S = new SystemCalibration();
			S.Name = CalibrationBox.Text;

			// An existing calibration with the same name is reused and removed first, so saving
			// replaces it instead of adding a duplicate.
			foreach (SystemCalibration deviceCalibration in CalibrationBox.Items)
			{
				// If several items share the name, each one is deleted and the last match is the
				// object that is reused.
				if ((CalibrationBox.Text == deviceCalibration.Name))
				{
					S = deviceCalibration;
					SoundSystem.gSys.DeviceSetup.DeleteSystemCalibration(deviceCalibration);
				}
			}
			S.Stimulus = fStimulus;
			S.Receiver = fReceiver;
			// Both rows are always written; for a mono run row 1 is still the zero set at the
			// start of CalibrateAccumulate.
			for (short s = 0; s <= 1; s++)
			{
				for (FilterId ff = FilterId.F125; ff <= FilterId.F16000; ff++)
				{
					S.SetValue(s, ff, fLeltemp[s, (int)ff]);
				}
			}

			// The combo is not refilled here; the dialog is expected to close on the next
			// Calculate click.
			SoundSystem.gSys.DeviceSetup.AddSystemCalibration(S);
		}
		catch (Exception ex)
		{
			HandleException(ex);
		}
	}

	void FillSystemCalibrationCombo()
	{
		// Rebuilds the list from the device setup. BeginUpdate and EndUpdate stop the combo from
		// repainting for each item, and clearing the list also drops the current selection.
		CalibrationBox.BeginUpdate();
		CalibrationBox.Items.Clear();
		foreach (SystemCalibration deviceCalibration in SoundSystem.gSys.DeviceSetup.SystemCalibrations)
		{
			CalibrationBox.Items.Add(deviceCalibration);
		}
		CalibrationBox.EndUpdate();
	}

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		// The designer container, which owns the tooltip, is disposed only on an explicit Dispose;
		// the base call always runs.
		if (disposing)
		{
			if (components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}
}
