/*
 * Measures the delay between playing and recording sound on the current device setup and stores it
 * as that setup's Delay. Loading the form opens a log file for the setup. Pressing OK reads the
 * text box value and calls MeasureDelay, which runs the calibrator five times, removes two
 * outlying results with DropOutlier and averages the rest with Mean. It then subtracts a travel
 * delay before storing the result. Every step goes through WriteLog, and Dispose closes the log.
 */
using IxvoRix;
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using PrideRia.Domain.Audio;
using PrideRia.Services;
using PrideRia.Services.UI;

internal sealed class CalibrationDialog : Form
{
	/// <summary>
	/// Supplies the player, recorder, output format and sample rate used for measuring, and the
	/// device setup that receives the result.
	/// </summary>
	private SoundSystem soundSystem;
	/// <summary>
	/// Null until the form loads and again after CloseLog; WriteLog skips the file while it is
	/// null.
	/// </summary>
	private StreamWriter logWriter;

	private IContainer components;
	internal ToolTip toolTip;
	internal Button okButton;
	internal Button cancelButton;
	internal Button helpButton;
	internal ImageList normalImages;
	internal ImageList hoverImages;
	internal ImageList disabledImages;
	internal HelpProvider helpProvider;
	private GroupBox algorithmGroup;
	private TextBox testValueTextBox;
	private Label testValueLabel;
	private ProgressBar progressBar;
	private ErrorProvider errorProvider;

	internal CalibrationDialog(SoundSystem soundSystem)
	{
		this.soundSystem = soundSystem;
		this.InitializeComponent();
	}

	private void OnCancelButtonClick(object sender, EventArgs e)
	{
		Close();
	}

	private void OnTestValueValidating(object sender, CancelEventArgs e)
	{
		// Starts cancelled, so focus stays in the box and the error icon is shown unless the text
		// parses as a float.
		e.Cancel = true;
		float value;
		if (float.TryParse(this.testValueTextBox.Text, out value))
		{
			e.Cancel = false;
		}
		if (e.Cancel)
		{
			this.errorProvider.SetError(this.testValueTextBox, Resources2.StringResource428());
		}
	}

	private void OnTestValueValidated(object sender, EventArgs e)
	{
		this.errorProvider.SetError(this.testValueTextBox, string.Empty);
	}

	private PrideRia.Services.Error MeasureDelay(float testValue)
	{
		PrideRia.Services.Error result;
		try
		{
			this.WriteLog(ResourceStrings.GetString(-782350282) + DateTime.Now.ToString(PrideRia.App.StimuliPresenter.StimuliPresenterText.FullTimestampFormat));
			IxvoRix.Calibrator calibrator = new IxvoRix.Calibrator(this.soundSystem.Player.player, this.soundSystem.Recorder.recorder, this.soundSystem.DeviceSetup.InputType);
			PrideRia.Services.Error status = PrideRia.Services.Error.E_OK;
			short repetitions = 5;
			int[] delays = new int[(int)repetitions];
			for (short i = 0; i < repetitions; i += 1)
			{
				// Runs 0 to 4 map to 0, 25, 50, 75 and 100 percent; Refresh repaints because the
				// loop runs on the UI thread.
				this.progressBar.Value = (int)(i * 100 / (repetitions - 1));
				base.Refresh();
				this.soundSystem.Recorder.ChannelCount = this.soundSystem.Recorder.MaxChannels;
				this.soundSystem.Recorder.Start();
				int measuredDelay = 0;
				// The status of the first failing run is returned; every run is logged with its
				// delay.
				PrideRia.Services.Error runStatus = (PrideRia.Services.Error)calibrator.GetDelay(this.soundSystem.OutputFormat, (int)this.soundSystem.SampleRate, ref measuredDelay);
				if (status == PrideRia.Services.Error.E_OK)
				{
					status = runStatus;
				}
				this.soundSystem.Recorder.Stop();
				this.WriteLog(i.ToString() + " " + measuredDelay.ToString());
				delays[(int)i] = measuredDelay;
			}
			short sampleCount = repetitions;
			// Five delays shrink to four and then to three, so repetitions ends at 3, the count
			// passed to Mean.
			repetitions = (short)(sampleCount - 1);
			int[] reduced = this.DropOutlier(delays, (int)sampleCount);
			short reducedCount = repetitions;
			repetitions = (short)(reducedCount - 1);
			int[] twiceReduced = this.DropOutlier(reduced, (int)reducedCount);
			int meanDelay = (int)Math.Round((double)this.Mean(twiceReduced, (int)repetitions));
			// Travel delay in samples, truncated: sample rate times test value over the Vsound
			// setting, e.g. 44100 × 1.7 / 340 = 220.5, which becomes 220.
			int travelDelay = (int)((int)this.soundSystem.SampleRate * testValue / PrideRia.App.Settings.Settings.Instance().Vsound);
			this.WriteLog("meanDelay: " + meanDelay + ", total estimateddelay = " + travelDelay);
			if (status == PrideRia.Services.Error.E_OK)
			{
				// The device delay changes only when every run succeeded; otherwise the old delay
				// is kept and the failing status is returned.
				this.soundSystem.DeviceSetup.Delay = meanDelay - travelDelay;
			}
			calibrator.Dispose();
			this.progressBar.Value = 100;
			this.Refresh();
			result = status;
		}
		catch
		{
			// Stops the recorder so that a failed run does not leave it recording, then rethrows
			// to the OK handler.
			this.soundSystem.Recorder.Stop();
			throw;
		}
		return result;
	}

	/// <summary>
	/// Sorts values in place, then returns the first count elements minus whichever end lies
	/// farther from their mean; on a tie the largest value goes. E.g. 10,11,12,13,30 (mean 15.2)
	/// drops 30; then 10,11,12,13 (mean 11.5) ties and drops 13.
	/// </summary>
	private int[] DropOutlier(int[] values, int count)
	{
		Array.Sort<int>(values);
		float mean = this.Mean(values, count);
		int[] array = new int[count - 1];
		if (Math.Abs((float)values[0] - mean) > Math.Abs((float)values[count - 1] - mean))
		{
			for (int i = 1; i < count; i++)
			{
				array[i - 1] = values[i];
			}
		}
		else
		{
			for (int j = 0; j < count - 1; j++)
			{
				array[j] = values[j];
			}
		}
		return array;
	}

	private float Mean(int[] values, int count)
	{
		float sum = 0f;
		for (int i = 0; i < count; i++)
		{
			sum += (float)values[i];
		}
		return sum / (float)count;
	}

	private void OpenLog()
	{
		string logPath = PathUtil.GetDeviceSetupFolder() + this.soundSystem.DeviceSetup.Name + ".log";
		PathUtil.SafeKill(logPath);
		this.logWriter = new StreamWriter(logPath);
		this.WriteLog("******************************************************");
		this.WriteLog(string.Concat(new object[]
		{
			"StimuliPresenter v",
			ExceptionHandler.GetVersionString(),
			" ",
			DateTime.Now.ToString(PrideRia.App.StimuliPresenter.StimuliPresenterText.FullTimestampFormat)
		}));
		OperatingSystem oSVersion = Environment.OSVersion;
		this.WriteLog(oSVersion.VersionString);
		this.WriteLog("******************************************************");
		this.logWriter.Close();
		this.logWriter = new StreamWriter(logPath);
	}

	/// <summary>
	/// Write failures go to ExceptionHandler instead of being thrown, so logging does not interrupt
	/// a measurement.
	/// </summary>
	private void WriteLog(string message)
	{
		try
		{
			if (this.logWriter != null)
			{
				this.logWriter.WriteLine(message);
			}
			Trace.TraceInformation(message);
		}
		catch (Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
	}

	private void CloseLog()
	{
		if (this.logWriter != null)
		{
			this.logWriter.Close();
			this.logWriter = null;
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		if (disposing && this.logWriter != null)
		{
			this.CloseLog();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// The OK handler measures synchronously with the group and OK button disabled. On success it
	/// closes with DialogResult.OK; on a failing status it reports the error and closes; on an
	/// exception it restores the cursor, reports it and leaves the dialog open.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new Container();
		ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(CalibrationDialog));
		this.toolTip = new ToolTip(this.components);
		this.okButton = new Button();
		this.cancelButton = new Button();
		this.helpButton = new Button();
		this.algorithmGroup = new GroupBox();
		this.testValueTextBox = new TextBox();
		this.testValueLabel = new Label();
		this.normalImages = new ImageList(this.components);
		this.hoverImages = new ImageList(this.components);
		this.disabledImages = new ImageList(this.components);
		this.helpProvider = new HelpProvider();
		this.progressBar = new ProgressBar();
		this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
		this.algorithmGroup.SuspendLayout();
		((ISupportInitialize)this.errorProvider).BeginInit();
		base.SuspendLayout();
		this.okButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
		this.okButton.BackColor = SystemColors.Control;
		this.okButton.Cursor = Cursors.Default;
		this.okButton.FlatStyle = FlatStyle.System;
		this.okButton.Font = new Font(Fonts.MSSansSerifFontFamily, 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.okButton.ForeColor = SystemColors.ControlText;
		this.okButton.Location = new System.Drawing.Point(122, 132);
		this.okButton.Name = "cmdOK";
		this.okButton.RightToLeft = RightToLeft.No;
		this.okButton.Size = new Size(74, 24);
		this.okButton.TabIndex = 0;
		this.okButton.Text = PrideRia.App.StimuliPresenter.StimuliPresenterText.DialogOKButton;
		this.okButton.UseVisualStyleBackColor = false;
		this.okButton.Click += delegate(object sender, EventArgs e)
		{
			try
			{
				this.progressBar.Visible = true;
				this.algorithmGroup.Enabled = false;
				this.okButton.Enabled = false;
				PrideRia.Services.Error @error = PrideRia.Services.Error.E_OK;
				CursorKeeper cursorKeeper = new CursorKeeper(Cursors.WaitCursor);
				try
				{
					this.Refresh();
					float testValue = InputParser.UIParseFloat(this.testValueTextBox.Text, 0f);
					@error = this.MeasureDelay(testValue);
				}
				finally
				{
					((IDisposable)cursorKeeper).Dispose();
				}
				if (@error == PrideRia.Services.Error.E_OK)
				{
					DialogResult = DialogResult.OK;
					Close();
				}
				else
				{
					ErrorHandler.HandleError(@error);
					Close();
				}
			}
			catch (Exception ex)
			{
				this.Cursor = Cursors.Default;
				ExceptionHandler.HandleException(ex);
			}
		};
		this.cancelButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
		this.cancelButton.BackColor = SystemColors.Control;
		this.cancelButton.Cursor = Cursors.Default;
		this.cancelButton.DialogResult = DialogResult.Cancel;
		this.cancelButton.FlatStyle = FlatStyle.System;
		this.cancelButton.Font = new Font(Fonts.MSSansSerifFontFamily, 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.cancelButton.ForeColor = SystemColors.ControlText;
		this.cancelButton.Location = new System.Drawing.Point(202, 132);
		this.cancelButton.Name = "cmdCancel";
		this.cancelButton.RightToLeft = RightToLeft.No;
		this.cancelButton.Size = new Size(74, 24);
		this.cancelButton.TabIndex = 1;
		this.cancelButton.Text = PrideRia.App.StimuliPresenter.StimuliPresenterText.CancelButton;
		this.cancelButton.UseVisualStyleBackColor = false;
		this.cancelButton.Click += new EventHandler(this.OnCancelButtonClick);
		this.helpButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
		this.helpButton.BackColor = SystemColors.Control;
		this.helpButton.Cursor = Cursors.Default;
		this.helpButton.FlatStyle = FlatStyle.System;
		this.helpButton.Font = new Font(Fonts.MSSansSerifFontFamily, 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.helpButton.ForeColor = SystemColors.ControlText;
		this.helpButton.Location = new System.Drawing.Point(281, 132);
		this.helpButton.Name = "cmdHelp";
		this.helpButton.RightToLeft = RightToLeft.No;
		this.helpButton.Size = new Size(74, 24);
		this.helpButton.TabIndex = 2;
		this.helpButton.Text = PrideRia.App.StimuliPresenter.StimuliPresenterText.HelpButton;
		this.helpButton.UseVisualStyleBackColor = false;
		this.helpButton.Click += delegate(object sender, EventArgs e)
		{
			Help.ShowHelp(this, WinFormSupport.HelpUrl, HelpNavigator.Topic, this.helpProvider.GetHelpKeyword(this));
		};
		this.algorithmGroup.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
		this.algorithmGroup.Controls.Add(this.testValueTextBox);
		this.algorithmGroup.Controls.Add(this.testValueLabel);
		this.algorithmGroup.Location = new System.Drawing.Point(12, 12);
		this.algorithmGroup.Name = "grpAlgorithm";
		this.algorithmGroup.Size = new Size(342, 88);
		this.algorithmGroup.TabIndex = 11;
		this.algorithmGroup.TabStop = false;
		this.testValueTextBox.Location = new System.Drawing.Point(269, 51);
		this.testValueTextBox.Name = "txtTestVSound";
		this.testValueTextBox.Size = new Size(62, 20);
		this.testValueTextBox.TabIndex = 3;
		this.testValueTextBox.Text = "340";
		this.testValueTextBox.Validating += new CancelEventHandler(this.OnTestValueValidating);
		this.testValueTextBox.Validated += new EventHandler(this.OnTestValueValidated);
		this.testValueLabel.Font = new Font(Fonts.MSSansSerifFontFamily, 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.testValueLabel.Location = new System.Drawing.Point(7, 16);
		this.testValueLabel.Name = "lblTestVSound";
		this.testValueLabel.Size = new Size(256, 53);
		this.testValueLabel.TabIndex = 2;
		this.testValueLabel.Text = PrideRia.App.StimuliPresenter.StimuliPresenterText.CalibDelayTestVSound;
		this.testValueLabel.TextAlign = ContentAlignment.BottomLeft;
		this.normalImages.ImageStream = (ImageListStreamer)componentResourceManager.GetObject("cmdOK.ImageStream");
		this.normalImages.TransparentColor = Color.Fuchsia;
		this.normalImages.Images.SetKeyName(0, "");
		this.normalImages.Images.SetKeyName(1, "");
		this.normalImages.Images.SetKeyName(2, "");
		this.normalImages.Images.SetKeyName(3, "");
		this.normalImages.Images.SetKeyName(4, "");
		this.normalImages.Images.SetKeyName(5, "");
		this.normalImages.Images.SetKeyName(6, "");
		this.normalImages.Images.SetKeyName(7, "");
		this.normalImages.Images.SetKeyName(8, "");
		this.normalImages.Images.SetKeyName(9, "");
		this.normalImages.Images.SetKeyName(10, "");
		this.normalImages.Images.SetKeyName(11, "");
		this.normalImages.Images.SetKeyName(12, "");
		this.normalImages.Images.SetKeyName(13, "");
		this.normalImages.Images.SetKeyName(14, "");
		this.normalImages.Images.SetKeyName(15, "");
		this.hoverImages.ImageStream = (ImageListStreamer)componentResourceManager.GetObject("cmdOK.ImageStream1");
		this.hoverImages.TransparentColor = Color.Fuchsia;
		this.hoverImages.Images.SetKeyName(0, "");
		this.hoverImages.Images.SetKeyName(1, "");
		this.hoverImages.Images.SetKeyName(2, "");
		this.hoverImages.Images.SetKeyName(3, "");
		this.hoverImages.Images.SetKeyName(4, "");
		this.hoverImages.Images.SetKeyName(5, "");
		this.hoverImages.Images.SetKeyName(6, "");
		this.hoverImages.Images.SetKeyName(7, "");
		this.hoverImages.Images.SetKeyName(8, "");
		this.hoverImages.Images.SetKeyName(9, "");
		this.hoverImages.Images.SetKeyName(10, "");
		this.hoverImages.Images.SetKeyName(11, "");
		this.hoverImages.Images.SetKeyName(12, "");
		this.hoverImages.Images.SetKeyName(13, "");
		this.disabledImages.ImageStream = (ImageListStreamer)componentResourceManager.GetObject("cmdOK.ImageStream2");
		this.disabledImages.TransparentColor = Color.Fuchsia;
		this.disabledImages.Images.SetKeyName(0, "");
		this.disabledImages.Images.SetKeyName(1, "");
		this.disabledImages.Images.SetKeyName(2, "");
		this.disabledImages.Images.SetKeyName(3, "");
		this.disabledImages.Images.SetKeyName(4, "");
		this.disabledImages.Images.SetKeyName(5, "");
		this.disabledImages.Images.SetKeyName(6, "");
		this.disabledImages.Images.SetKeyName(7, "");
		this.disabledImages.Images.SetKeyName(8, "");
		this.disabledImages.Images.SetKeyName(9, "");
		this.disabledImages.Images.SetKeyName(10, "");
		this.disabledImages.Images.SetKeyName(11, "");
		this.disabledImages.Images.SetKeyName(12, "");
		this.disabledImages.Images.SetKeyName(13, "");
		this.disabledImages.Images.SetKeyName(14, "");
		this.helpProvider.HelpNamespace = "StimuliPresenter.chm";
		this.progressBar.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)
		| AnchorStyles.Right)));
		this.progressBar.Location = new System.Drawing.Point(12, 106);
		this.progressBar.Name = "prgProgressbar";
		this.progressBar.Size = new System.Drawing.Size(342, 15);
		this.progressBar.TabIndex = 12;
		this.progressBar.Visible = false;
		this.errorProvider.ContainerControl = this;
		base.AcceptButton = this.okButton;
		this.AutoScaleDimensions = new SizeF(6f, 13f);
		this.AutoScaleMode = AutoScaleMode.Font;
		base.CancelButton = this.cancelButton;
		this.ClientSize = new System.Drawing.Size(367, 168);
		this.Controls.Add(this.progressBar);
		this.Controls.Add(this.algorithmGroup);
		this.Controls.Add(this.okButton);
		this.Controls.Add(this.cancelButton);
		this.Controls.Add(this.helpButton);
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.helpProvider.SetHelpKeyword(this, "stimuli_delay_3_0.htm");
		this.helpProvider.SetHelpNavigator(this, HelpNavigator.Topic);
		base.Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
		base.KeyPreview = true;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "frmDelay";
		this.helpProvider.SetShowHelp(this, true);
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		this.Text = PrideRia.App.StimuliPresenter.StimuliPresenterText.CalibDelayTestVSoundDialogTitle;
		base.Load += delegate(object sender, EventArgs e)
		{
			this.progressBar.Visible = false;
			this.OpenLog();
		};
		this.algorithmGroup.ResumeLayout(false);
		this.algorithmGroup.PerformLayout();
		((ISupportInitialize)this.errorProvider).EndInit();
		base.ResumeLayout(false);
	}
}
