/*
 * Shows a window of room-acoustic and speech-intelligibility results for one audio file. It can
 * save the results as text, copy them to the clipboard or print them. When the form is shown, and
 * again on each file change or settings change, Recalculate runs a cancellable async pass. It
 * computes six per-band parameters and then the speech parameters, and writes each result into
 * labels held in dictionaries that CollectLabels fills. BuildReport and OnPrintPage reread the
 * per-band values from ParameterFactory instances, but copy the speech lines from those labels, so
 * they reflect what is on screen. The flags closing and calculating, the CancellationTokenSource
 * and the busy gate coordinate recalculation, closing and the toolbar state.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Data;
using System.Text;
using System.Threading;

using IxvoRix;
using PrideRia;
using PrideRia.Domain;
using PrideRia.Domain.Filter;
using PrideRia.Domain.Parameters;
using PrideRia.Services;
using PrideRia.App.Settings;
using System.ComponentModel;

/// <summary>
/// The form subscribes to the audio file's Change and Exit events and to the Settings
/// SettingChanged event in OnFormLoad, and unsubscribes in OnFormClosing. Keep those two places in
/// step when adding handlers.
/// </summary>
internal sealed class ParameterReportForm : Form
{
	
	/// <summary>
	/// Set in the constructor and set to null in OnFormClosing, so code that runs after the first
	/// close attempt must tolerate null, as HasSpeechLevels does.
	/// </summary>
	private AudioFile audioFile;
	/// <summary>
	/// Built from the wave in the constructor and handed, inside a one-element list, to
	/// AudioParamsForm by the parameter-list button.
	/// </summary>
	clsParams parameterSet;
	
	/// <summary>
	/// Set once a close is wanted, either by OnFormClosing, OnAudioFileExit during a calculation,
	/// or a click on the status label. Recalculate then refuses new passes and calls Close when its
	/// loop ends.
	/// </summary>
	private bool closing;
	/// <summary>
	/// Display mode read by every GetValue and IsValueValid call here. The toolbar sets 0 for
	/// normal and 1 for detail, and printing shows it as mode + 1.
	/// </summary>
	private short mode;
	private bool firstShow;
	/// <summary>
	/// True from construction until the end of OnFormLoad, so the mode buttons ignore clicks before
	/// the labels are collected.
	/// </summary>
	private bool loading;
	
	/// <summary>
	/// Kept in fields so OnFormClosing can remove the very same delegate instances it added in
	/// OnFormLoad.
	/// </summary>
	private EventHandler changeHandler;
	private EventHandler exitHandler;
	private EventHandler<Settings.SettingChangedEventArgs> settingChangedHandler;

	private IContainer components;
	internal Label ChannelTitleLabel;
	internal ToolTip HintToolTip;
	internal Label ValueHeaderLabel;
	internal Label EndHeaderLabel;
	internal Label ShortLabelRight;
	internal Label FirstRowLabel;
	internal Panel ResultPanel;
	internal Label ColumnEndLabel;
	internal Label ColumnStartLabel;
	internal Label RowCaptionLabel;
	internal PrintDocument ReportDocument;
	internal PrintDialog PrintDialogBox;
	internal HelpProvider HelpProvider;
	internal Label FilterCaptionLabel;
	internal Label FilterCaptionLabel2;
	internal Label FilterCaptionLabel3;
	internal Label FilterCaptionLabel4;
	internal Label UnitLabelBlue;
	internal Label UnitLabelBlue2;
	internal Label UnitLabelBlue3;
	internal SaveFileDialog SaveReportDialog;
	internal Label UnitLabelBlue4;
	internal Label UnitLabelBlue5;
	internal Label UnitLabelBlue6;
	internal Label UnitLabelBlue7;
	internal Label FilterValueLabelA;
	internal Label FilterValueLabelB;
	internal Label FilterValueLabelC;
	internal Label RowCaptionCyan;
	internal Label RowCaptionCyan2;
	internal Label FilterValueLabelD;
	internal Label FilterValueLabelE;
	internal Label FilterValueLabelF;
	internal Label FilterValueLabelG;
	internal Panel ParameterGridPanel;
	internal Label FilterValueLabelH;
	internal Label FilterValueLabelI;
	internal Label FilterValueLabelJ;
	internal Label FilterValueLabelK;
	internal Label FilterValueLabelL;
	internal Label FilterValueLabelM;
	internal Label FilterValueLabelN;
	internal Label FilterValueLabelO;
	internal Label FilterValueLabelP;
	internal Label FilterValueLabelQ;
	internal Label ColumnHeaderR;
	internal Label ColumnHeaderS;
	internal Label ColumnHeaderT;
	internal Label ColumnHeaderU;
	internal Label ColumnHeaderV;
	internal Label ColumnHeaderW;
	internal Label ColumnHeaderX;
	internal Label ColumnHeaderY;
	internal Label RowCaptionZ;
	internal ToolStrip MainToolStrip;
	internal ToolStripButton SaveButton;
	internal ToolStripButton CopyButton;
	internal ToolStripButton PrintButton;
	internal ToolStripButton SeparatorButton;
	internal ToolStripButton NormalModeButton;
	internal ToolStripButton DetailModeButton;
	internal ToolStripButton SeparatorButton2;
	internal ToolStripButton SeparatorButton3;
	internal ToolStripButton ParameterListButton;
	internal StatusStrip StatusStrip;
	internal ToolStripStatusLabel StatusMessageLabel;
	internal ToolStripStatusLabel StatusFileLabel;
	internal ImageList NormalModeImages;
	internal ImageList DetailModeImages;
	internal ImageList ButtonImages;
	private ToolStripButton SpectrumButton;
	internal Label ValueCellR;
	internal Label ValueCellS;
	internal Label ValueCellT;
	internal Label ValueCellU;
	internal Label ValueCellV;
	internal Label ValueCellW;
	internal Label ValueCellX;
	internal Label RowCaptionY;
	internal Label ValueCellZ;
	internal Label ValueCellA2;
	internal Label ValueCellB2;
	internal Label ValueCellC2;
	internal Label ValueCellD2;
	internal Label ValueCellE2;
	internal Label ValueCellF2;
	internal Label RowCaptionG;
	private ToolStripStatusLabel WarningStatusLabel;
	internal Label ResultCellI;
	internal Label ResultCellJ;
	internal Label ResultCellK;
	internal Label ResultCellL;
	internal Label ResultCellM;
	internal Label ResultCellN;
	internal Label ResultCellO;
	internal Label ResultCellP;
	internal Label ResultCellQ;
	internal Label ResultCellR;
	internal Label ResultCellS;
	internal Label ResultCellT;

	/// <summary>
	/// Guards the test-and-set of calculating and restartRequested at the start of Recalculate, so
	/// two triggers cannot both start a pass.
	/// </summary>
	private object syncRoot = new object();
	/// <summary>
	/// Replaced with a fresh source after each cancelled pass, because a cancelled source cannot be
	/// reused for the next run.
	/// </summary>
	private CancellationTokenSource cancellation = new CancellationTokenSource();
	/// <summary>
	/// Starts signalled. BeginBusy takes it and EndBusy releases it, so each BeginBusy must be
	/// matched by exactly one EndBusy, or the next BeginBusy blocks its thread.
	/// </summary>
	private AutoResetEvent busyGate = new AutoResetEvent(true);
	/// <summary>
	/// Set while a Recalculate pass is running. It also blocks form closing and the Ctrl+C copy.
	/// </summary>
	private ManualResetEventSlim calculating = new ManualResetEventSlim();
	/// <summary>
	/// Set when a trigger arrives during a running pass, or when a pass is cancelled while the form
	/// stays open. The do-while in Recalculate then runs another pass.
	/// </summary>
	private ManualResetEventSlim restartRequested = new ManualResetEventSlim();
	
	/// <summary>
	/// Label grids indexed by column 0–6 for the six per-band parameters, and by row 0–4 for the
	/// speech lines. ClearValues indexes every one of these keys, so a missing label throws
	/// KeyNotFoundException.
	/// </summary>
	private Dictionary<short, Label> inrLabels = new Dictionary<short, Label>();
	private Dictionary<short, Label> d50Labels = new Dictionary<short, Label>();
	private Dictionary<short, Label> edtLabels = new Dictionary<short, Label>();
	private Dictionary<short, Label> snrLabels = new Dictionary<short, Label>();
	private Dictionary<short, Label> ssnrLabels = new Dictionary<short, Label>();
	private Dictionary<short, Label> mtiLabels = new Dictionary<short, Label>();
	private Dictionary<short, Label> speechValueLabels = new Dictionary<short, Label>();
	private Dictionary<short, Label> speechAlcLabels = new Dictionary<short, Label>();
	private Dictionary<short, Label> speechAlcCaptions = new Dictionary<short, Label>();
	private Dictionary<short, Label> speechNameLabels = new Dictionary<short, Label>();

	/// <summary>
	/// Only records state. Events are hooked and labels collected later in OnFormLoad, once the
	/// controls exist.
	/// </summary>
	internal ParameterReportForm(clsWave wave)
	{
		loading = true;
		closing = false;

		this.audioFile = wave.AudioFile;
		this.parameterSet = new clsParams(wave);

		InitializeComponent();
	}

	internal short CurrentMode()
	{
		return mode;
	}

	/// <summary>
	/// Applies the mode even when the value is unchanged, so the button check marks and images are
	/// always refreshed. The caller has to call RefreshDisplay afterwards to show the values for
	/// the new mode.
	/// </summary>
	internal void SetMode(short value)
	{
		try
		{
			if (value != mode)
			{
				mode = value;
			}

			bool normal = mode == 0;
			NormalModeButton.Checked = normal;
			DetailModeButton.Checked = !normal;

			// The two buttons take their images from opposite image lists depending on which one
			// is active, and the keys swap over in the else branch.
			if (normal)
			{
				NormalModeButton.Image = DetailModeImages.Images[ResourceStrings.GetString(-782346405)];
				DetailModeButton.Image = NormalModeImages.Images[ResourceStrings.GetString(-782346390)];
			}
			else
			{
				NormalModeButton.Image = NormalModeImages.Images[ResourceStrings.GetString(-782346405)];
				DetailModeButton.Image = DetailModeImages.Images[ResourceStrings.GetString(-782346390)];
			}
		}
		catch (Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
	}

	private void OnFormLoad(object sender, EventArgs e)
	{
		this.firstShow = true;

		this.mode = 0;

		// Detail mode stays disabled for omnidirectional, artificial and free receivers, and for
		// real measurements. For any other combination it is enabled.
		if (this.audioFile.Receiver == AudioFile.ReceiverType.Omnidirectional || this.audioFile.Receiver == AudioFile.ReceiverType.Artificial || this.audioFile.Receiver == AudioFile.ReceiverType.Free || this.audioFile.MeasType == AudioFile.MeasurementType.Real)
		{
			this.DetailModeButton.Enabled = false;
		}
		else
		{
			this.DetailModeButton.Enabled = true;
		}
		
		// Must run before the first Recalculate, which the Shown handler starts, because
		// ShowParameter and ClearValues look up labels in these dictionaries.
		this.CollectLabels();

		this.exitHandler = new EventHandler(this.OnAudioFileExit);
		// Change may be raised off the UI thread. The handler then marshals through
		// RecalculateOnUiThread, so Recalculate's label writes happen on the form's thread.
		this.changeHandler = ((object s, System.EventArgs args) =>
		{
			if (this.InvokeRequired)
			{
				ControlExtensions.Invoke(this, new Action(this.RecalculateOnUiThread));
				return;
			}
			this.Recalculate();
			return;
		});
		this.settingChangedHandler = new EventHandler<Settings.SettingChangedEventArgs>(this.OnSettingChanged);

		this.audioFile.Change += this.changeHandler;
		this.audioFile.Exit += this.exitHandler;
		Settings.Instance().SettingChanged += this.settingChangedHandler;

		Text = ResourceStrings.GetString(-782326358) + Path.GetFileName(this.audioFile.FileName);

		// Cleared last, so mode clicks that arrive while the handlers are still being wired are
		// ignored.
		this.loading = false;
	}

	private void OnFormClosing(object sender, FormClosingEventArgs e)
	{
		// While a pass runs, the close is cancelled. The lines below still mark closing and cancel
		// the token, so the pass stops and Recalculate calls Close again when its loop exits.
		// Handlers are detached on this first attempt.
		e.Cancel = this.calculating.IsSet;

		this.closing = true;
		this.cancellation.Cancel();

		Settings.Instance().SettingChanged -= this.settingChangedHandler;
		if (this.audioFile != null)
		{
			this.audioFile.Change -= this.changeHandler;
			this.audioFile.Exit -= this.exitHandler;

			// Dropping the file reference after detaching means that a second close attempt skips
			// the unsubscription. It also makes HasSpeechLevels report false.
			this.audioFile = null;
		}
	}

	private void OnSaveClick(object sender, EventArgs e)
	{
		try
		{
			// When ProtectionGuard.GetVerified returns true, saving is refused with the
			// unregistered message and no dialog opens.
			if (ProtectionGuard.GetVerified())
			{
				LicenseMenu.ShowUnregisteredError();
				return;
			}
			
			// When the upper-cased file name ends with either of the first two resource suffixes,
			// its last four characters are cut before the report suffix is appended. For a third
			// suffix, a fixed resource name is used instead. Any other name simply gets the suffix
			// added.
			if (this.audioFile.FileName.ToUpper().EndsWith(ResourceStrings.GetString(-782364180)))
			{
				this.SaveReportDialog.FileName = this.audioFile.FileName.Substring(0, this.audioFile.FileName.Length - 4) + ResourceStrings.GetString(-782326342);
			}
			else if (this.audioFile.FileName.ToUpper().EndsWith(ResourceStrings.GetString(-782364173)))
			{
				this.SaveReportDialog.FileName = this.audioFile.FileName.Substring(0, this.audioFile.FileName.Length - 4) + ResourceStrings.GetString(-782326342);
			}
			else if (this.audioFile.FileName.ToUpper().EndsWith(ResourceStrings.GetString(-782325403)))
			{
				this.SaveReportDialog.FileName = ResourceStrings.GetString(-782326328);
			}
			else
			{
				this.SaveReportDialog.FileName = this.audioFile.FileName + ResourceStrings.GetString(-782326342);
			}

			string directory = Path.GetDirectoryName(this.audioFile.FileName);
			// A file name without a directory part falls back to the configured data directory.
			this.SaveReportDialog.InitialDirectory = string.IsNullOrEmpty(directory) ? Settings.Instance().DataDir : directory;
			
			this.SaveReportDialog.Filter = ResourceStrings.GetString(-782364395);
			this.SaveReportDialog.FilterIndex = 1;
			this.SaveReportDialog.OverwritePrompt = true;
			this.SaveReportDialog.AddExtension = true;
			this.SaveReportDialog.AutoUpgradeEnabled = true;
			this.SaveReportDialog.DefaultExt = ResourceStrings.GetString(-782364364);
			this.SaveReportDialog.RestoreDirectory = true;

			if (this.SaveReportDialog.ShowDialog() == DialogResult.OK)
			{
				// The chosen folder becomes the new data directory before the report is built, so
				// the next dialog opens there.
				Settings.Instance().DataDir = Path.GetDirectoryName(SaveReportDialog.FileName);
				if (!string.IsNullOrEmpty(this.SaveReportDialog.FileName))
				{
					// BuildReport catches its own exceptions, so a failure part-way writes
					// whatever text it had gathered.
					string report = BuildReport();

					using (StreamWriter writer = new StreamWriter(this.SaveReportDialog.FileName))
						writer.Write(report);
				}
			}
		}
		catch (Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
	}

	private void OnCopyClick(object sender, EventArgs e)
	{
		try
		{
			string report = BuildReport();
			// Clipboard.SetText throws for null or empty text. That exception lands in the catch
			// below, after the clipboard has already been cleared.
			Clipboard.Clear();
			Clipboard.SetText(report);
		}
		catch (Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
	}

	private void OnPrintClick(object sender, EventArgs e)
	{
		this.PrintDialogBox.UseEXDialog = true;
		this.PrintDialogBox.AllowCurrentPage = false;
		this.PrintDialogBox.AllowPrintToFile = false;
		this.PrintDialogBox.AllowSelection = false;
		this.PrintDialogBox.AllowSomePages = false;
		this.PrintDialogBox.ShowNetwork = true;
		// PrintDialogBox is bound to ReportDocument so that the printer the user picks is the one
		// ReportDocument.Print uses.
		this.PrintDialogBox.Document = this.ReportDocument;

		if (this.PrintDialogBox.ShowDialog() == DialogResult.OK)
		{
			PrintPageEventHandler handler = new PrintPageEventHandler(this.OnPrintPage);
			this.ReportDocument.PrintPage += handler;
			this.ReportDocument.DocumentName = ResourceStrings.GetString(-782344763) + this.Text;

			// Print is called once; the printer settings supply the requested copies. The handler
			// is added only for this print and removed afterwards, so OnPrintPage never runs twice
			// for one page.
			this.ReportDocument.Print();

			this.ReportDocument.PrintPage -= handler;
		}
	}

	/// <summary>
	/// Uses the normal mode, 0, and redraws from existing values with RefreshDisplay instead of
	/// recalculating.
	/// </summary>
	private void OnNormalModeClick(object sender, EventArgs e)
	{
		if (!this.loading)
		{
			this.SetMode(0);
			this.RefreshDisplay();
		}
	}

	private void OnSpectrumClick(object sender, EventArgs e)
	{
		try
		{
			// Each click opens a new, non-modal graph window for the same audio file.
			SpectrumGraphForm graph = new SpectrumGraphForm(this.audioFile);
			graph.Show();
		}
		catch (Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
	}

	/// <summary>
	/// Stops a running pass. Because closing is now true, Recalculate refuses further passes and
	/// closes the form when its loop ends.
	/// </summary>
	private void OnStatusClick(object sender, EventArgs e)
	{
		this.closing = true;
		this.cancellation.Cancel();
	}

	/// <summary>
	/// If the file goes away during a calculation, the close is left to Recalculate. Otherwise the
	/// form closes at once, marshalled to the UI thread when needed.
	/// </summary>
	private void OnAudioFileExit(object sender, EventArgs e)
	{
		if (calculating.IsSet)
		{
			closing = true;
			this.cancellation.Cancel();
		}
		else if (InvokeRequired)
		{
			ControlExtensions.Invoke(this, new Action(() => {
				Close();
			}));
		}
		else
		{
			Close();
		}
	}

	/// <summary>
	/// Any setting change triggers a full recalculation, run on the UI thread.
	/// </summary>
	private void OnSettingChanged(object sender, Settings.SettingChangedEventArgs e)
	{
		try
		{
			if (this.InvokeRequired)
			{
				ControlExtensions.Invoke(this, new Action(() => {
					this.Recalculate();
				}));
			}
			else
			{
				this.Recalculate();
			}
		}
		catch (Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
	}

	/// <summary>
	/// The lock admits one pass at a time. A second caller only sets restartRequested, cancels the
	/// running pass and returns, so the running pass loops and starts over with current data.
	/// Example: a settings change during the SNR step cancels that step, and the catch leaves
	/// restartRequested set because closing is false. The finally resets calculating, so the next
	/// loop turn passes the lock check and begins again from INR.
	/// </summary>
	private async void Recalculate()
	{
		do
		{
			lock (this.syncRoot)
			{
				if (!this.calculating.IsSet && !this.closing)
				{
					this.calculating.Set();
					this.restartRequested.Reset();
				}
				else
				{
					this.restartRequested.Set();
					this.cancellation.Cancel();
					return;
				}
			}

			// BeginBusy disables the toolbar and shows the busy status until EndBusy runs in the
			// finally below.
			this.BeginBusy();
			this.ClearValues();

			FilterId first = FilterId.HalfKilo;
			FilterId last = FilterId.OneKilo;

			// When GetVerified returns true, only the HighPass filter is computed instead of the
			// HalfKilo to OneKilo range.
			if (ProtectionGuard.GetVerified())
			{
				first = FilterId.HighPass;
				last = FilterId.HighPass;
			}

			try
			{
				Parameter inr = ParameterFactory.Instance().Create(ParamType.PAR_INR, this.audioFile);
				Parameter edt = ParameterFactory.Instance().Create(ParamType.PAR_EDT, this.audioFile);
				Parameter d50 = ParameterFactory.Instance().Create(ParamType.PAR_D50, this.audioFile);
				Parameter snr = ParameterFactory.Instance().Create(ParamType.PAR_SNR, this.audioFile);
				Parameter ssnr = ParameterFactory.Instance().Create(ParamType.PAR_SSNR, this.audioFile);
				Parameter mti = ParameterFactory.Instance().Create(ParamType.PAR_MTI, this.audioFile);

				// Each band is computed in a fixed order: INR, EDT, D50, SNR, SSNR, then MTI. Each
				// value is shown as soon as it is ready, so a cancelled pass leaves earlier cells
				// filled and later ones cleared.
				for (FilterId filter = first; filter <= last; filter++)
				{
					await inr.CalculateAsync(filter, this.cancellation.Token, null);

					this.ShowParameter(inr, filter);

					await edt.CalculateAsync(filter, this.cancellation.Token, null);

					this.ShowParameter(edt, filter);

					await d50.CalculateAsync(filter, this.cancellation.Token, null);

					this.ShowParameter(d50, filter);

					await snr.CalculateAsync(filter, this.cancellation.Token, null);

					this.ShowParameter(snr, filter);

					await ssnr.CalculateAsync(filter, this.cancellation.Token, null);

					this.ShowParameter(ssnr, filter);

					await mti.CalculateAsync(filter, this.cancellation.Token, null);

					this.ShowParameter(mti, filter);
				}

				// row counts the speech lines actually shown. A parameter that ShowSpeechParameter
				// skips does not use a row, so later ones move up.
				short row = 0;

				Parameter stiMale = ParameterFactory.Instance().Create(ParamType.PAR_STIMALE, this.audioFile);
				await stiMale.CalculateAsync(FilterId.NOV, this.cancellation.Token, null);

				if (this.ShowSpeechParameter(row, ParamType.PAR_STIMALE, ParamType.PAR_STIMALE_ALC))
					row++;

				Parameter stiFemale = ParameterFactory.Instance().Create(ParamType.PAR_STIFEMALE, this.audioFile);
				await stiFemale.CalculateAsync(FilterId.NOV, this.cancellation.Token, null);

				if (this.ShowSpeechParameter(row, ParamType.PAR_STIFEMALE, ParamType.PAR_STIFEMALE_ALC))
					row++;

				Parameter stiPa = ParameterFactory.Instance().Create(ParamType.PAR_STIPA, this.audioFile);
				await stiPa.CalculateAsync(FilterId.NOV, this.cancellation.Token, null);

				if (this.ShowSpeechParameter(row, ParamType.PAR_STIPA, ParamType.PAR_STIPA_ALC))
					row++;

				Parameter stiTel = ParameterFactory.Instance().Create(ParamType.PAR_STITEL, this.audioFile);
				await stiTel.CalculateAsync(FilterId.NOV, this.cancellation.Token, null);

				if (this.ShowSpeechParameter(row, ParamType.PAR_STITEL, ParamType.PAR_STITEL_ALC))
					row++;

				Parameter rasti = ParameterFactory.Instance().Create(ParamType.PAR_RASTI, this.audioFile);
				await rasti.CalculateAsync(FilterId.NOV, this.cancellation.Token, null);

				if (this.ShowSpeechParameter(row, ParamType.PAR_RASTI, ParamType.PAR_RASTI_ALC))
					row++;

				// Hides the unused speech rows. With three enabled speech parameters, rows 3 and 4
				// are hidden.
				for (; row < 5; row++)
				{
					this.speechNameLabels[row].Visible = false;
					this.speechValueLabels[row].Visible = false;
					this.speechAlcCaptions[row].Visible = false;
					this.speechAlcLabels[row].Visible = false;
				}
			}
			catch (OperationCanceledException)
			{
				if (!closing)
					this.restartRequested.Set();

				// The cancelled source is disposed and replaced so the next pass gets a token that
				// is not already cancelled.
				this.cancellation.Dispose();
				this.cancellation = new CancellationTokenSource();
			}
			catch(Exception ex)
			{
				ExceptionHandler.HandleException(ex);
			}
			finally
			{
				this.EndBusy();

				this.calculating.Reset();
			}
		}
		while (restartRequested.IsSet);

		// Completes a close that was deferred because a pass was running.
		if (closing)
			Close();
	}

	/// <summary>
	/// Calculates nothing. It rereads values in the current mode from fresh ParameterFactory
	/// instances, after a mode switch. Bands whose centre frequency is more than 0.35 times the
	/// sample rate are skipped and keep their old text.
	/// </summary>
	private void RefreshDisplay()
	{
		FilterId first = FilterId.HalfKilo;
		FilterId last = FilterId.OneKilo;

		if (ProtectionGuard.GetVerified()) {
			first = FilterId.HighPass;
			last = FilterId.HighPass;
		}

		for (FilterId filter = first; filter <= last; filter++) {
			if (FilterSupport.Fc(filter) / this.audioFile.SampleRate <= 0.35 * 1.0f) {
				this.ShowParameter(ParameterFactory.Instance().Create(ParamType.PAR_INR, this.audioFile), filter);
				this.ShowParameter(ParameterFactory.Instance().Create(ParamType.PAR_EDT, this.audioFile), filter);
				this.ShowParameter(ParameterFactory.Instance().Create(ParamType.PAR_D50, this.audioFile), filter);
				this.ShowParameter(ParameterFactory.Instance().Create(ParamType.PAR_SNR, this.audioFile), filter);
				this.ShowParameter(ParameterFactory.Instance().Create(ParamType.PAR_SSNR, this.audioFile), filter);
				this.ShowParameter(ParameterFactory.Instance().Create(ParamType.PAR_MTI, this.audioFile), filter);
			}
		}

		short row = 0;

		if (this.ShowSpeechParameter(row, PrideRia.Domain.Parameters.ParamType.PAR_STIMALE, PrideRia.Domain.Parameters.ParamType.PAR_STIMALE_ALC)) row++;
		if (this.ShowSpeechParameter(row, PrideRia.Domain.Parameters.ParamType.PAR_STIFEMALE, PrideRia.Domain.Parameters.ParamType.PAR_STIFEMALE_ALC)) row++;
		if (this.ShowSpeechParameter(row, PrideRia.Domain.Parameters.ParamType.PAR_STIPA, PrideRia.Domain.Parameters.ParamType.PAR_STIPA_ALC)) row++;
		if (this.ShowSpeechParameter(row, PrideRia.Domain.Parameters.ParamType.PAR_STITEL, PrideRia.Domain.Parameters.ParamType.PAR_STITEL_ALC)) row++;
		if (this.ShowSpeechParameter(row, PrideRia.Domain.Parameters.ParamType.PAR_RASTI, PrideRia.Domain.Parameters.ParamType.PAR_RASTI_ALC)) row++;

		for (; row < 5; row++)
		{
			this.speechNameLabels[row].Visible = false;
			this.speechValueLabels[row].Visible = false;
			this.speechAlcCaptions[row].Visible = false;
			this.speechAlcLabels[row].Visible = false;
		}
	}
	
	/// <summary>
	/// Column is the filter's enum value minus 3, so a filter with value 3 fills column 0 and one
	/// with value 6 fills column 3. Each write goes through Invoke to reach the UI thread. Except
	/// for D50, a cell first gets the placeholder text and is overwritten only when the value is
	/// valid.
	/// </summary>
	private void ShowParameter(Parameter parameter, FilterId filter)
	{
		short column = (short)((int)filter - 3);
		bool valid = parameter.IsValueValid(this.mode, filter);
		double value = parameter.GetValue(this.mode, filter);

		switch(parameter.Type)
		{
			case ParamType.PAR_INR:
				{
					this.Invoke(delegate {
						this.inrLabels[column].Text = ResourceStrings.GetString(-782339427);
					});

					if(valid)
					{
						this.Invoke(delegate {
							this.inrLabels[column].Text = ParamSupport.ApplyParamFormat(value, parameter.Type);
						});
					}
				}
				break;
			case ParamType.PAR_EDT:
				{
					this.Invoke(delegate {
						this.edtLabels[column].Text = ResourceStrings.GetString(-782339427);
					});

					if(valid)
					{
						this.Invoke(delegate {
							this.edtLabels[column].Text = ParamSupport.ApplyParamFormat(value, parameter.Type);
						});
					}
				}
				break;
			case ParamType.PAR_D50:
				{
					this.Invoke(delegate {
						// D50 is written without checking the validity flag.
						this.d50Labels[column].Text = ParamSupport.ApplyParamFormat(value, parameter.Type);
					});
				}
				break;
			case ParamType.PAR_SNR:
				{
					this.Invoke(delegate {
						this.snrLabels[column].Text = ResourceStrings.GetString(-782339427);
					});

					if(valid)
					{
						this.Invoke(delegate {
							this.snrLabels[column].Text = ParamSupport.ApplyParamFormat(value, parameter.Type);
						});
					}
				}
				break;
			case ParamType.PAR_SSNR:
				{
					this.Invoke(delegate {
					this.ssnrLabels[column].Text = ResourceStrings.GetString(-782339427);
					});

					if(valid)
					{
						this.Invoke(delegate {
							this.ssnrLabels[column].Text = ParamSupport.ApplyParamFormat(value, parameter.Type);
						});
					}
				}
			break;
			case ParamType.PAR_MTI:
				{
					this.Invoke(delegate {
						this.mtiLabels[column].Text = ResourceStrings.GetString(-782339427);
					});

					if(valid)
					{
						this.Invoke(delegate {
							this.mtiLabels[column].Text = ParamSupport.ApplyParamFormat(value, parameter.Type);
						});
					}
				}
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Returns false without touching any label when the parameter is disabled; the default is
	/// enabled. The caller then keeps the same row for the next parameter. Otherwise the row is
	/// made visible and true is returned.
	/// </summary>
	private bool ShowSpeechParameter(short row, ParamType type, ParamType alcType)
	{
		if (!ParamSupport.IsParamEnabledWithDefault(type, true))
			return false;

		Parameter parameter = ParameterFactory.Instance().Create(type, this.audioFile);
		Parameter alcParameter = ParameterFactory.Instance().Create(alcType, this.audioFile);

		// Rounded to two decimals before formatting and rating, so 0.6349 is shown, rated and
		// interpreted as 0.63.
		float value = (float)Math.Round(parameter.GetValue(this.mode, FilterId.Invalid), 2);
		float alcValue = (float)alcParameter.GetValue(this.mode, FilterId.Invalid);
		bool valid = parameter.IsValueValid(this.mode, FilterId.Invalid);

		if (valid)
		{
			// The cast assumes every speech parameter passed here implements IRatingFormatter.
			// Gradation decides whether the text is black or greyed.
			IRatingFormatter rating = (IRatingFormatter)parameter;
			bool rated = rating.Gradation(this.mode);
			string formatted = ParamSupport.ApplyParamFormat(value, parameter.Type);
			string output = rating.Output(value);
			string interpretation = rating.Interpretation(value);

			this.Invoke(delegate {
				this.speechNameLabels[row].Visible = true;
			});
			this.Invoke(delegate {
				this.speechNameLabels[row].Text = parameter.ShortName;
			});

			this.Invoke(delegate {
				this.speechValueLabels[row].Visible = true;
			});
			this.Invoke(delegate {
				this.speechValueLabels[row].ForeColor = rated ? Color.Black : SystemColors.GrayText;
			});
			this.Invoke(delegate {
				// The value line joins the formatted number, the rating output and the
				// interpretation, with resource separators between them.
				this.speechValueLabels[row].Text = formatted + ResourceStrings.GetString(-782327912) + output + ResourceStrings.GetString(-782350405) + interpretation + ResourceStrings.GetString(-782358632);
			});
			this.Invoke(delegate {
				this.speechAlcCaptions[row].Visible = true;
			});
			this.Invoke(delegate {
				this.speechAlcLabels[row].Visible = true;
			});
			this.Invoke(delegate {
				this.speechAlcLabels[row].ForeColor = rated ? Color.Black : SystemColors.GrayText;
			});
			this.Invoke(delegate {
				this.speechAlcLabels[row].Text = ParamSupport.ApplyParamFormat(alcValue, alcParameter.Type);
			});
		}
		else
		{
			this.Invoke(delegate {
				this.speechNameLabels[row].Visible = true;
			});
			this.Invoke(delegate {
				this.speechValueLabels[row].Text = ResourceStrings.GetString(-782326361);
			});
			this.Invoke(delegate {
				this.speechAlcCaptions[row].Visible = true;
			});
			this.Invoke(delegate {
				this.speechAlcLabels[row].Text = ResourceStrings.GetString(-782350405);
			});
		}
		return true;
	}

	/// <summary>
	/// Draws a single page, because HasMorePages is never set. The per-band rows come from
	/// ParameterFactory values in the current mode, but the speech rows copy the on-screen label
	/// texts.
	/// </summary>
	private void OnPrintPage(object sender, PrintPageEventArgs e)
	{
		try
		{
			if (ProtectionGuard.GetVerified()) {
				LicenseMenu.ShowUnregisteredError();
				return;
			}

			this.BeginBusy();

			float y = 0;

			Graphics graphics = e.Graphics;
			RectangleF bounds = e.MarginBounds;

			SizeF textSize = new SizeF();
			string fileLine = ResourceStrings.GetString(-782324924) + audioFile.FileName.Trim();

			using (Font measureFont = new Font(ResourceStrings.GetString(-782348532), 10, FontStyle.Regular))
			{
				textSize = graphics.MeasureString(fileLine, measureFont);
			}

			// The header block starts at the x that would centre the file line within the margins.
			// The title and every header line use this same x.
			float x = bounds.X + (bounds.Width - textSize.Width) / 2;
			y = bounds.Y;

			using (Font titleFont = new Font(ResourceStrings.GetString(-782348532), 10, FontStyle.Bold))
				PrintSupport.PrintAlign(graphics, titleFont, Brushes.Black, ResourceStrings.GetString(-782326290), x, y, AlignType.Left);

			using (Font headerFont = new Font(ResourceStrings.GetString(-782348532), 10, FontStyle.Regular))
			{
				y += 2 * textSize.Height;
				PrintSupport.PrintAlign(graphics, headerFont, Brushes.Black, fileLine, x, y, AlignType.Left);
				y += 1.1f * textSize.Height;

				if (audioFile.Receiver == AudioFile.ReceiverType.InEar)
				{
					// Only in-ear files print the channel, shown as mode + 1, so normal mode
					// prints 1.
					PrintSupport.PrintAlign(graphics, headerFont, Brushes.Black, ResourceStrings.GetString(-782324906) + (mode + 1).ToString(), x, y, AlignType.Left);
					y += 1.1f * textSize.Height;
				}
				PrintSupport.PrintAlign(graphics, headerFont, Brushes.Black, ResourceStrings.GetString(-782324889) + audioFile.DateTimeEx.ToString(ResourceStrings.GetString(-782350249)), x, y, AlignType.Left);
				y += 50;
			}

			using (Font valueFont = new Font(ResourceStrings.GetString(-782343830), 10, FontStyle.Regular))
			using (Font boldFont = new Font(ResourceStrings.GetString(-782343830), 10, FontStyle.Bold))
			{
				x = bounds.X + 150;
				PrintSupport.PrintAlign(graphics, boldFont, Brushes.Black, ResourceStrings.GetString(-782325573), x, y, AlignType.Right);
				
				// Tracks the highest band whose centre frequency is within 0.35 of the sample
				// rate. The data rows below stop at that band.
				FilterId lastFilter = 0;
				for (FilterId filter = FilterId.HalfKilo; filter <= FilterId.OneKilo; filter++)
				{
					int column = (int)filter - 3;

					if (FilterSupport.Fc(filter) / this.audioFile.SampleRate <= 0.35f)
					{
						// Columns are 60 units apart, right-aligned from bounds.X + 200. Column 3,
						// for example, is at bounds.X + 380.
						x = bounds.X + 200 + (column * 60);
						// The header frequency doubles per column from 125: column 0 gives 125,
						// column 3 gives 1000, column 6 gives 8000.
						string text = (125 * Math.Pow(2, column)).ToString(ResourceStrings.GetString(-782349584));
						PrintSupport.PrintAlign(graphics, boldFont, Brushes.Black, text, x, y, AlignType.Right);
						lastFilter = filter;
					}
				}

				y += 1.1f * textSize.Height;

				Parameter inr = ParameterFactory.Instance().Create(ParamType.PAR_INR, this.audioFile);
				PrintSupport.PrintAlign(graphics, boldFont, Brushes.Black, ResourceStrings.GetString(-782326285), bounds.X + 150, y, AlignType.Right);

				for (FilterId filter = FilterId.HalfKilo; filter <= lastFilter; filter++)
				{
					int column = (int)filter - 3;
					x = bounds.X + 200 + (column * 60);

					if (inr.IsValueValid(this.mode, filter))
					{
						string text = ParamSupport.ApplyParamFormat(inr.GetValue(this.mode, filter), inr.Type);
						PrintSupport.PrintAlign(graphics, valueFont, Brushes.Black, text, x, y, AlignType.Right);
					} else
					{
						PrintSupport.PrintAlign(graphics, valueFont, Brushes.Black, ResourceStrings.GetString(-782326361), x, y, AlignType.Right);
					}
				}

				y += 1.1f * textSize.Height;

				Parameter edt = ParameterFactory.Instance().Create(ParamType.PAR_EDT, this.audioFile);
				PrintSupport.PrintAlign(graphics, boldFont, Brushes.Black, ResourceStrings.GetString(-782326525), bounds.X + 150, y, AlignType.Right);

				for (FilterId filter = FilterId.HalfKilo; filter <= lastFilter; filter++)
				{
					int column = (int)filter - 3;
					x = bounds.X + 200 + (column * 60);

					if (edt.IsValueValid(this.mode, filter))
					{
						string text = ParamSupport.ApplyParamFormat(edt.GetValue(this.mode, filter), edt.Type);
						PrintSupport.PrintAlign(graphics, valueFont, Brushes.Black, text, x, y, AlignType.Right);
					} else
					{
						PrintSupport.PrintAlign(graphics, valueFont, Brushes.Black, ResourceStrings.GetString(-782326361), x, y, AlignType.Right);
					}
				}

				y += 1.1f * textSize.Height;

				Parameter d50 = ParameterFactory.Instance().Create(ParamType.PAR_D50, this.audioFile);
				PrintSupport.PrintAlign(graphics, boldFont, Brushes.Black, ResourceStrings.GetString(-782326509), bounds.X + 150, y, AlignType.Right);

				for (FilterId filter = FilterId.HalfKilo; filter <= lastFilter; filter++)
				{
					int column = (int)filter - 3;
					x = bounds.X + 200 + (column * 60);

					string text = ParamSupport.ApplyParamFormat(d50.GetValue(this.mode, filter), d50.Type);
					PrintSupport.PrintAlign(graphics, valueFont, Brushes.Black, text, x, y, AlignType.Right);
				}

				y += 1.1f * textSize.Height;

				Parameter snr = ParameterFactory.Instance().Create(ParamType.PAR_SNR, this.audioFile);
				PrintSupport.PrintAlign(graphics, boldFont, Brushes.Black, ResourceStrings.GetString(-782326493), bounds.X + 150, y, AlignType.Right);

				for (FilterId filter = FilterId.HalfKilo; filter <= lastFilter; filter++)
				{
					int column = (int)filter - 3;
					x = bounds.X + 200 + (column * 60);

					if (snr.IsValueValid(this.mode, filter))
					{
						string text = ParamSupport.ApplyParamFormat(snr.GetValue(this.mode, filter), snr.Type);
						PrintSupport.PrintAlign(graphics, valueFont, Brushes.Black, text, x, y, AlignType.Right);
					} else
					{
						PrintSupport.PrintAlign(graphics, valueFont, Brushes.Black, ResourceStrings.GetString(-782326361), x, y, AlignType.Right);
					}
				}

				y += 1.1f * textSize.Height;

				Parameter ssnr = ParameterFactory.Instance().Create(ParamType.PAR_SSNR, this.audioFile);
				PrintSupport.PrintAlign(graphics, boldFont, Brushes.Black, ResourceStrings.GetString(-782326472), bounds.X + 150, y, AlignType.Right);

				for (FilterId filter = FilterId.HalfKilo; filter <= lastFilter; filter++)
				{
					int column = (int)filter - 3;
					x = bounds.X + 200 + (column * 60);

					if (ssnr.IsValueValid(this.mode, filter))
					{
						string text = ParamSupport.ApplyParamFormat(ssnr.GetValue(this.mode, filter), ssnr.Type);
						PrintSupport.PrintAlign(graphics, valueFont, Brushes.Black, text, x, y, AlignType.Right);
					} else
					{
						PrintSupport.PrintAlign(graphics, valueFont, Brushes.Black, ResourceStrings.GetString(-782326361), x, y, AlignType.Right);
					}
				}

				y += 1.1f * textSize.Height;

				Parameter mti = ParameterFactory.Instance().Create(ParamType.PAR_MTI, this.audioFile);
				PrintSupport.PrintAlign(graphics, boldFont, Brushes.Black, ResourceStrings.GetString(-782326445), bounds.X + 150, y, AlignType.Right);

				for (FilterId filter = FilterId.HalfKilo; filter <= lastFilter; filter++)
				{
					int column = (int)filter - 3;
					x = bounds.X + 200 + (column * 60);

					if (mti.IsValueValid(this.mode, filter))
					{
						string text = ParamSupport.ApplyParamFormat(mti.GetValue(this.mode, filter), mti.Type);
						PrintSupport.PrintAlign(graphics, valueFont, Brushes.Black, text, x, y, AlignType.Right);
					} else
					{
						PrintSupport.PrintAlign(graphics, valueFont, Brushes.Black, ResourceStrings.GetString(-782326361), x, y, AlignType.Right);
					}
				}

				y += 50;
				PrintSupport.PrintAlign(graphics, boldFont, Brushes.Black, ResourceStrings.GetString(-782326429), bounds.X + 200, y, AlignType.Right);
				// The speech values are drawn at an absolute x of 300, not offset from the margin
				// like the captions.
				PrintSupport.PrintAlign(graphics, valueFont, Brushes.Black, speechValueLabels[0].Text, 300, y, AlignType.Left);

				y += 1.1f * textSize.Height;
				PrintSupport.PrintAlign(graphics, boldFont, Brushes.Black, ResourceStrings.GetString(-782326402), bounds.X + 200, y, AlignType.Right);
				PrintSupport.PrintAlign(graphics, valueFont, Brushes.Black, speechAlcLabels[0].Text, 300, y, AlignType.Left);

				y += 2 * textSize.Height;
				PrintSupport.PrintAlign(graphics, boldFont, Brushes.Black, ResourceStrings.GetString(-782326645), bounds.X + 200, y, AlignType.Right);
				PrintSupport.PrintAlign(graphics, valueFont, Brushes.Black, speechValueLabels[1].Text, 300, y, AlignType.Left);

				y += 1.1f * textSize.Height;
				PrintSupport.PrintAlign(graphics, boldFont, Brushes.Black, ResourceStrings.GetString(-782326402), bounds.X + 200, y, AlignType.Right);
				PrintSupport.PrintAlign(graphics, valueFont, Brushes.Black, speechAlcLabels[1].Text, 300, y, AlignType.Left);

				y += 2 * textSize.Height;
				PrintSupport.PrintAlign(graphics, boldFont, Brushes.Black, ResourceStrings.GetString(-782326622), bounds.X + 200, y, AlignType.Right);
				PrintSupport.PrintAlign(graphics, valueFont, Brushes.Black, speechValueLabels[2].Text, 300, y, AlignType.Left);

				y += 1.1f * textSize.Height;
				PrintSupport.PrintAlign(graphics, boldFont, Brushes.Black, ResourceStrings.GetString(-782326402), bounds.X + 200, y, AlignType.Right);
				PrintSupport.PrintAlign(graphics, valueFont, Brushes.Black, speechAlcLabels[2].Text, 300, y, AlignType.Left);

				y += 2 * textSize.Height;
				PrintSupport.PrintAlign(graphics, boldFont, Brushes.Black, ResourceStrings.GetString(-782326593), bounds.X + 200, y, AlignType.Right);
				PrintSupport.PrintAlign(graphics, valueFont, Brushes.Black, speechValueLabels[3].Text, 300, y, AlignType.Left);

				y += 1.1f * textSize.Height;
				PrintSupport.PrintAlign(graphics, boldFont, Brushes.Black, ResourceStrings.GetString(-782326402), bounds.X + 200, y, AlignType.Right);
				PrintSupport.PrintAlign(graphics, valueFont, Brushes.Black, speechAlcLabels[3].Text, 300, y, AlignType.Left);

				y += 2 * textSize.Height;
				PrintSupport.PrintAlign(graphics, boldFont, Brushes.Black, ResourceStrings.GetString(-782326584), bounds.X + 200, y, AlignType.Right);
				PrintSupport.PrintAlign(graphics, valueFont, Brushes.Black, speechValueLabels[4].Text, 300, y, AlignType.Left);

				y += 1.1f * textSize.Height;
				PrintSupport.PrintAlign(graphics, boldFont, Brushes.Black, ResourceStrings.GetString(-782326402), bounds.X + 200, y, AlignType.Right);
				PrintSupport.PrintAlign(graphics, valueFont, Brushes.Black, speechAlcLabels[4].Text, 300, y, AlignType.Left);

				y += 2 * textSize.Height;
			}
		}
		catch (Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
		finally
		{
			this.EndBusy();
		}
	}

	/// <summary>
	/// Empties all seven columns of every per-band grid and all five speech rows before a pass. Row
	/// visibility is left for ShowSpeechParameter to set.
	/// </summary>
	private void ClearValues()
	{
		for (short column = 0; column < 7; column++)
		{
			this.inrLabels[column].Text = string.Empty;
			this.edtLabels[column].Text = string.Empty;
			this.d50Labels[column].Text = string.Empty;
			this.snrLabels[column].Text = string.Empty;
			this.ssnrLabels[column].Text = string.Empty;
			this.mtiLabels[column].Text = string.Empty;
		}

		for (short row = 0; row < 5; row++)
		{
			this.speechValueLabels[row].Text = string.Empty;
			this.speechAlcLabels[row].Text = string.Empty;
		}
	}

	/// <summary>
	/// The layout matches the printout: a frequency header for the bands within the sample-rate
	/// limit, six per-band rows, five speech blocks copied from the labels, and a closing line with
	/// the file name and current time. Invalid cells get a separate resource string instead of
	/// separator plus value.
	/// </summary>
	private string BuildReport()
	{
		StringBuilder report = new StringBuilder();
		
		try
		{
			this.BeginBusy();

			report.Append(ResourceStrings.GetString(-782325521));

			// Starts at 0, so the row loops below cover exactly the bands that were given a header
			// column.
			FilterId lastFilter = 0;
			for (FilterId filter = FilterId.HalfKilo; filter <= FilterId.OneKilo; filter++)
			{
				if (FilterSupport.Fc(filter) / this.audioFile.SampleRate <= 0.35 * 1.0f)
				{
					int column = (int)filter - 3;
					report.Append((125 * Math.Pow(2, column)).ToString(ResourceStrings.GetString(-782349584)) + ResourceStrings.GetString(-782344844));
					lastFilter = filter;
				}
			}

			report.AppendLine();
			report.AppendLine();

			Parameter inr = ParameterFactory.Instance().Create(ParamType.PAR_INR, this.audioFile);

			report.Append(ResourceStrings.GetString(-782326285));
			for (FilterId filter = FilterId.HalfKilo; filter <= lastFilter; filter++)
			{
				if (inr.IsValueValid(this.mode, filter))
				{
					report.Append(ResourceStrings.GetString(-782344844) + ParamSupport.ApplyParamFormat(inr.GetValue(this.mode, filter), inr.Type));
				}
				else
				{
					report.Append(ResourceStrings.GetString(-782326555));
				}
			}

			report.AppendLine();

			Parameter edt = ParameterFactory.Instance().Create(ParamType.PAR_EDT, this.audioFile);

			report.Append(ResourceStrings.GetString(-782326525));

			for (FilterId filter = FilterId.HalfKilo; filter <= lastFilter; filter++)
			{
				if (edt.IsValueValid(this.mode, filter))
				{
					report.Append(ResourceStrings.GetString(-782344844) + ParamSupport.ApplyParamFormat(edt.GetValue(this.mode, filter), edt.Type));
				}
				else
				{
					report.Append(ResourceStrings.GetString(-782326555));
				}
			}

			report.AppendLine();

			Parameter d50 = ParameterFactory.Instance().Create(ParamType.PAR_D50, this.audioFile);

			report.Append(ResourceStrings.GetString(-782326509));

			// D50 cells are written without a validity check, as on screen.
			for (FilterId filter = FilterId.HalfKilo; filter <= lastFilter; filter++)
			{
				report.Append(ResourceStrings.GetString(-782344844) + ParamSupport.ApplyParamFormat(d50.GetValue(this.mode, filter), d50.Type));
			}

			report.AppendLine();

			Parameter snr = ParameterFactory.Instance().Create(ParamType.PAR_SNR, this.audioFile);

			report.Append(ResourceStrings.GetString(-782326493));

			for (FilterId filter = FilterId.HalfKilo; filter <= lastFilter; filter++)
			{
				if (snr.IsValueValid(this.mode, filter))
				{
					report.Append(ResourceStrings.GetString(-782344844) + ParamSupport.ApplyParamFormat(snr.GetValue(this.mode, filter), snr.Type));
				}
				else
				{
					report.Append(ResourceStrings.GetString(-782326555));
				}
			}

			report.AppendLine();

			Parameter ssnr = ParameterFactory.Instance().Create(ParamType.PAR_SSNR, this.audioFile);

			report.Append(ResourceStrings.GetString(-782326472));

			for (FilterId filter = FilterId.HalfKilo; filter <= lastFilter; filter++)
			{
				if (ssnr.IsValueValid(this.mode, filter))
				{
					report.Append(ResourceStrings.GetString(-782344844) + ParamSupport.ApplyParamFormat(ssnr.GetValue(this.mode, filter), ssnr.Type));
				}
				else
				{
					report.Append(ResourceStrings.GetString(-782326555));
				}
			}

			report.AppendLine();

			Parameter mti = ParameterFactory.Instance().Create(ParamType.PAR_MTI, this.audioFile);

			report.Append(ResourceStrings.GetString(-782326445));

			for (FilterId filter = FilterId.HalfKilo; filter <= lastFilter; filter++)
			{
				if (mti.IsValueValid(this.mode, filter))
				{
					report.Append(ResourceStrings.GetString(-782344844) + ParamSupport.ApplyParamFormat(mti.GetValue(this.mode, filter), mti.Type));
				}
				else
				{
					report.Append(ResourceStrings.GetString(-782326555));
				}
			}
			
			report.AppendLine();
			report.AppendLine();

			report.Append(ResourceStrings.GetString(-782326549));
			report.AppendLine(ResourceStrings.GetString(-782344844) + this.speechValueLabels[0].Text);
			report.Append(ResourceStrings.GetString(-782326533));
			report.Append(ResourceStrings.GetString(-782344844) + this.speechAlcLabels[0].Text);

			report.AppendLine();
			report.AppendLine();

			report.Append(ResourceStrings.GetString(-782326772));
			report.AppendLine(ResourceStrings.GetString(-782344844) + this.speechValueLabels[1].Text);
			report.Append(ResourceStrings.GetString(-782326533));
			report.Append(ResourceStrings.GetString(-782344844) + this.speechAlcLabels[1].Text);

			report.AppendLine();
			report.AppendLine();

			report.Append(ResourceStrings.GetString(-782326758));
			report.AppendLine(ResourceStrings.GetString(-782344844) + this.speechValueLabels[2].Text);
			report.Append(ResourceStrings.GetString(-782326533));
			report.Append(ResourceStrings.GetString(-782344844) + this.speechAlcLabels[2].Text);

			report.AppendLine();
			report.AppendLine();

			report.Append(ResourceStrings.GetString(-782326737));
			report.AppendLine(ResourceStrings.GetString(-782344844) + this.speechValueLabels[3].Text);
			report.Append(ResourceStrings.GetString(-782326533));
			report.Append(ResourceStrings.GetString(-782344844) + this.speechAlcLabels[3].Text);

			report.AppendLine();
			report.AppendLine();

			report.Append(ResourceStrings.GetString(-782326735));
			report.AppendLine(ResourceStrings.GetString(-782344844) + this.speechValueLabels[4].Text);
			report.Append(ResourceStrings.GetString(-782326533));
			// Unlike the four blocks above, the last speech block ends with AppendLine, so two
			// line breaks follow it before the closing line.
			report.AppendLine(ResourceStrings.GetString(-782344844) + this.speechAlcLabels[4].Text);

			report.AppendLine();
			report.AppendLine();

			report.AppendLine(audioFile.FileName + ResourceStrings.GetString(-782344844) + DateTime.Now.ToString(ResourceStrings.GetString(-782350249)));
		}
		catch (Exception ex)
		{
			// Errors are reported here, and the text gathered so far is still returned.
			ExceptionHandler.HandleException(ex);
		}
		finally
		{
			this.EndBusy();
		}

		return report.ToString();
	}

	/// <summary>
	/// Fills each dictionary from the form's controls with WinFormSupport.CollectControls, using a
	/// resource name per group. Each dictionary is cleared first, so calling it again does not
	/// leave stale entries.
	/// </summary>
	private void CollectLabels()
	{
		try
		{
			inrLabels.Clear();
			WinFormSupport.CollectControls(inrLabels, Controls, ResourceStrings.GetString(-782326718));
			d50Labels.Clear();
			WinFormSupport.CollectControls(d50Labels, Controls, ResourceStrings.GetString(-782326699));
			edtLabels.Clear();
			WinFormSupport.CollectControls(edtLabels, Controls, ResourceStrings.GetString(-782326684));
			snrLabels.Clear();
			WinFormSupport.CollectControls(snrLabels, Controls, ResourceStrings.GetString(-782326665));
			ssnrLabels.Clear();
			WinFormSupport.CollectControls(ssnrLabels, Controls, ResourceStrings.GetString(-782326906));
			mtiLabels.Clear();
			WinFormSupport.CollectControls(mtiLabels, Controls, ResourceStrings.GetString(-782326890));
			speechValueLabels.Clear();
			WinFormSupport.CollectControls(speechValueLabels, Controls, ResourceStrings.GetString(-782326887));
			speechAlcLabels.Clear();
			WinFormSupport.CollectControls(speechAlcLabels, Controls, ResourceStrings.GetString(-782326872));
			speechAlcCaptions.Clear();
			WinFormSupport.CollectControls(speechAlcCaptions, Controls, ResourceStrings.GetString(-782326853));
			speechNameLabels.Clear();
			WinFormSupport.CollectControls(speechNameLabels, Controls, ResourceStrings.GetString(-782326835));
		} catch (Exception exception)
		{
			ExceptionHandler.HandleException(exception);
		}
	}

	/// <summary>
	/// Runs from the FormClosed handler. Afterwards the nulled dictionaries make any later label
	/// access throw, so nothing should update the display after the form closes.
	/// </summary>
	private void ReleaseLabels()
	{
		inrLabels.Clear();
		d50Labels.Clear();
		edtLabels.Clear();
		snrLabels.Clear();
		ssnrLabels.Clear();
		mtiLabels.Clear();
		speechValueLabels.Clear();
		speechAlcLabels.Clear();

		inrLabels = null;
		d50Labels = null;
		edtLabels = null;
		snrLabels = null;
		speechValueLabels = null;
		speechAlcLabels = null;
	}

	/// <summary>
	/// Blocks on busyGate until the previous holder calls EndBusy, then disables the toolbar, shows
	/// the busy texts and sets the wait cursor.
	/// </summary>
	private void BeginBusy()
	{
		this.busyGate.WaitOne();

		this.MainToolStrip.Enabled = false;

		this.StatusMessageLabel.Enabled = true;
		this.StatusMessageLabel.Text = Resources2.StringResource246();
		this.StatusFileLabel.Text = Resources2.StringResource331();
		this.Cursor = Cursors.WaitCursor;
	}

	/// <summary>
	/// Restores the toolbar and cursor. It shows the warning label only when HasSpeechLevels finds
	/// data, and releases busyGate last so a waiting BeginBusy sees the final state.
	/// </summary>
	private void EndBusy()
	{
		this.MainToolStrip.Enabled = true;

		this.StatusMessageLabel.Enabled = false;
		this.StatusMessageLabel.Text = string.Empty;
		this.StatusFileLabel.Text = Resources2.StringResource336();

		bool hasLevels = this.HasSpeechLevels();
		this.WarningStatusLabel.Text = hasLevels ? Resources2.StringResource319() : string.Empty;
		this.WarningStatusLabel.Visible = hasLevels;
		this.Cursor = Cursors.Default;

		this.busyGate.Set();
	}

	/// <summary>
	/// Stops at the first channel and band whose speech noise or speech signal is above -1000. It
	/// returns false for a null file, which is the state after OnFormClosing.
	/// </summary>
	private bool HasSpeechLevels()
	{
		bool found = false;

		for (short channel = 0; audioFile != null && channel < audioFile.Channels && !found; channel++)
		{
			for(FilterId filter = FilterId.HalfKilo; filter <= FilterId.OneKilo && !found; filter++)
			{
				found = audioFile.get_SpeechNoise(channel, filter) > -1000 || audioFile.get_SpeechSignal(channel, filter) > -1000;
			}
		}

		return found;
	}

	/// <summary>
	/// Also disposes the cancellation source and both ManualResetEventSlim instances, next to the
	/// designer components.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		if (disposing)
		{
			cancellation.Dispose();
			calculating.Dispose();
			restartRequested.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Builds the controls and wires the events. The detail button sets mode 1 and refreshes unless
	/// loading. Shown starts the first Recalculate only once, guarded by firstShow. KeyPress copies
	/// the report on character code 3, which Windows Forms delivers for Ctrl+C, but not while a
	/// pass runs. FormClosed disposes the synchronisation objects and releases the label
	/// dictionaries. The parameter-list button opens AudioParamsForm modally with parameterSet.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new Container();
		ComponentResourceManager resources = new ComponentResourceManager(typeof(ParameterReportForm));
		this.ChannelTitleLabel = new Label();
		this.HintToolTip = new ToolTip(this.components);
		this.ValueHeaderLabel = new Label();
		this.EndHeaderLabel = new Label();
		this.ShortLabelRight = new Label();
		this.FirstRowLabel = new Label();
		this.ResultPanel = new Panel();
		this.ResultCellI = new Label();
		this.ResultCellJ = new Label();
		this.ResultCellK = new Label();
		this.ResultCellL = new Label();
		this.ResultCellM = new Label();
		this.ResultCellN = new Label();
		this.ResultCellO = new Label();
		this.ResultCellP = new Label();
		this.ResultCellQ = new Label();
		this.ResultCellR = new Label();
		this.ResultCellS = new Label();
		this.ResultCellT = new Label();
		this.ColumnEndLabel = new Label();
		this.ColumnStartLabel = new Label();
		this.RowCaptionLabel = new Label();
		this.ReportDocument = new PrintDocument();
		this.PrintDialogBox = new PrintDialog();
		this.HelpProvider = new HelpProvider();
		this.FilterCaptionLabel = new Label();
		this.FilterCaptionLabel2 = new Label();
		this.FilterCaptionLabel3 = new Label();
		this.FilterCaptionLabel4 = new Label();
		this.UnitLabelBlue = new Label();
		this.UnitLabelBlue2 = new Label();
		this.UnitLabelBlue3 = new Label();
		this.SaveReportDialog = new SaveFileDialog();
		this.UnitLabelBlue4 = new Label();
		this.UnitLabelBlue5 = new Label();
		this.UnitLabelBlue6 = new Label();
		this.UnitLabelBlue7 = new Label();
		this.FilterValueLabelA = new Label();
		this.FilterValueLabelB = new Label();
		this.FilterValueLabelC = new Label();
		this.RowCaptionCyan = new Label();
		this.RowCaptionCyan2 = new Label();
		this.FilterValueLabelD = new Label();
		this.FilterValueLabelE = new Label();
		this.FilterValueLabelF = new Label();
		this.FilterValueLabelG = new Label();
		this.ParameterGridPanel = new Panel();
		this.ValueCellR = new Label();
		this.ValueCellS = new Label();
		this.ValueCellT = new Label();
		this.ValueCellU = new Label();
		this.ValueCellV = new Label();
		this.ValueCellW = new Label();
		this.ValueCellX = new Label();
		this.RowCaptionY = new Label();
		this.ValueCellZ = new Label();
		this.ValueCellA2 = new Label();
		this.ValueCellB2 = new Label();
		this.ValueCellC2 = new Label();
		this.ValueCellD2 = new Label();
		this.ValueCellE2 = new Label();
		this.ValueCellF2 = new Label();
		this.RowCaptionG = new Label();
		this.ColumnHeaderR = new Label();
		this.ColumnHeaderS = new Label();
		this.ColumnHeaderT = new Label();
		this.ColumnHeaderU = new Label();
		this.ColumnHeaderV = new Label();
		this.ColumnHeaderW = new Label();
		this.ColumnHeaderX = new Label();
		this.ColumnHeaderY = new Label();
		this.FilterValueLabelK = new Label();
		this.FilterValueLabelL = new Label();
		this.FilterValueLabelM = new Label();
		this.FilterValueLabelN = new Label();
		this.FilterValueLabelO = new Label();
		this.FilterValueLabelP = new Label();
		this.FilterValueLabelQ = new Label();
		this.RowCaptionZ = new Label();
		this.FilterValueLabelH = new Label();
		this.FilterValueLabelI = new Label();
		this.FilterValueLabelJ = new Label();
		this.MainToolStrip = new ToolStrip();
		this.SaveButton = new ToolStripButton();
		this.CopyButton = new ToolStripButton();
		this.PrintButton = new ToolStripButton();
		this.SeparatorButton = new ToolStripButton();
		this.NormalModeButton = new ToolStripButton();
		this.DetailModeButton = new ToolStripButton();
		this.SeparatorButton2 = new ToolStripButton();
		this.SpectrumButton = new ToolStripButton();
		this.SeparatorButton3 = new ToolStripButton();
		this.ParameterListButton = new ToolStripButton();
		this.StatusStrip = new StatusStrip();
		this.StatusMessageLabel = new ToolStripStatusLabel();
		this.StatusFileLabel = new ToolStripStatusLabel();
		this.WarningStatusLabel = new ToolStripStatusLabel();
		this.NormalModeImages = new ImageList(this.components);
		this.DetailModeImages = new ImageList(this.components);
		this.ButtonImages = new ImageList(this.components);
		this.ResultPanel.SuspendLayout();
		this.ParameterGridPanel.SuspendLayout();
		this.MainToolStrip.SuspendLayout();
		this.StatusStrip.SuspendLayout();
		this.SuspendLayout();

		this.ChannelTitleLabel.BackColor = Color.FromArgb(128, 128, 128);
		this.ChannelTitleLabel.Cursor = Cursors.Default;
		this.ChannelTitleLabel.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.ChannelTitleLabel.ForeColor = Color.Yellow;
		this.ChannelTitleLabel.Location = new Point(12, 6);
		this.ChannelTitleLabel.Name = ResourceStrings.GetString(-782326817);
		this.ChannelTitleLabel.RightToLeft = RightToLeft.No;
		this.ChannelTitleLabel.Size = new Size(66, 15);
		this.ChannelTitleLabel.TabIndex = 51;
		this.ChannelTitleLabel.Text = ResourceStrings.GetString(-782326802);
		this.ChannelTitleLabel.TextAlign = ContentAlignment.MiddleRight;
		this.ChannelTitleLabel.Visible = false;

		this.ValueHeaderLabel.BackColor = Color.White;
		this.ValueHeaderLabel.Cursor = Cursors.Default;
		this.ValueHeaderLabel.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.ValueHeaderLabel.ForeColor = SystemColors.ControlText;
		this.ValueHeaderLabel.Location = new Point(84, 24);
		this.ValueHeaderLabel.Name = ResourceStrings.GetString(-782326799);
		this.ValueHeaderLabel.RightToLeft = RightToLeft.No;
		this.ValueHeaderLabel.Size = new Size(128, 15);
		this.ValueHeaderLabel.TabIndex = 50;
		this.ValueHeaderLabel.Text = ResourceStrings.GetString(-782339427);
		this.ValueHeaderLabel.TextAlign = ContentAlignment.TopCenter;
		this.ValueHeaderLabel.Visible = false;

		this.EndHeaderLabel.BackColor = Color.White;
		this.EndHeaderLabel.Cursor = Cursors.Default;
		this.EndHeaderLabel.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.EndHeaderLabel.ForeColor = SystemColors.ControlText;
		this.EndHeaderLabel.Location = new Point(348, 24);
		this.EndHeaderLabel.Name = ResourceStrings.GetString(-782327039);
		this.EndHeaderLabel.RightToLeft = RightToLeft.No;
		this.EndHeaderLabel.Size = new Size(40, 15);
		this.EndHeaderLabel.TabIndex = 49;
		this.EndHeaderLabel.Text = ResourceStrings.GetString(-782339427);
		this.EndHeaderLabel.TextAlign = ContentAlignment.TopCenter;
		this.EndHeaderLabel.Visible = false;

		this.ShortLabelRight.BackColor = Color.FromArgb(128, 128, 128);
		this.ShortLabelRight.Cursor = Cursors.Default;
		this.ShortLabelRight.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.ShortLabelRight.ForeColor = Color.Yellow;
		this.ShortLabelRight.Location = new Point(298, 24);
		this.ShortLabelRight.Name = ResourceStrings.GetString(-782327023);
		this.ShortLabelRight.RightToLeft = RightToLeft.No;
		this.ShortLabelRight.Size = new Size(45, 15);
		this.ShortLabelRight.TabIndex = 48;
		this.ShortLabelRight.Text = ResourceStrings.GetString(-782327008);
		this.ShortLabelRight.TextAlign = ContentAlignment.TopRight;
		this.ShortLabelRight.Visible = false;

		this.FirstRowLabel.BackColor = Color.FromArgb(128, 128, 128);
		this.FirstRowLabel.Cursor = Cursors.Default;
		this.FirstRowLabel.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.FirstRowLabel.ForeColor = Color.Yellow;
		this.FirstRowLabel.Location = new Point(298, 6);
		this.FirstRowLabel.Name = ResourceStrings.GetString(-782326988);
		this.FirstRowLabel.RightToLeft = RightToLeft.No;
		this.FirstRowLabel.Size = new Size(45, 15);
		this.FirstRowLabel.TabIndex = 36;
		this.FirstRowLabel.Text = ResourceStrings.GetString(-782327008);
		this.FirstRowLabel.TextAlign = ContentAlignment.TopRight;
		this.FirstRowLabel.Visible = false;

		this.ResultPanel.BackColor = Color.FromArgb(128, 128, 128);
		this.ResultPanel.Controls.Add(this.ResultCellI);
		this.ResultPanel.Controls.Add(this.ResultCellJ);
		this.ResultPanel.Controls.Add(this.ResultCellK);
		this.ResultPanel.Controls.Add(this.ResultCellL);
		this.ResultPanel.Controls.Add(this.ResultCellM);
		this.ResultPanel.Controls.Add(this.ResultCellN);
		this.ResultPanel.Controls.Add(this.ResultCellO);
		this.ResultPanel.Controls.Add(this.ResultCellP);
		this.ResultPanel.Controls.Add(this.ResultCellQ);
		this.ResultPanel.Controls.Add(this.ResultCellR);
		this.ResultPanel.Controls.Add(this.ResultCellS);
		this.ResultPanel.Controls.Add(this.ResultCellT);
		this.ResultPanel.Controls.Add(this.ChannelTitleLabel);
		this.ResultPanel.Controls.Add(this.ValueHeaderLabel);
		this.ResultPanel.Controls.Add(this.EndHeaderLabel);
		this.ResultPanel.Controls.Add(this.ShortLabelRight);
		this.ResultPanel.Controls.Add(this.FirstRowLabel);
		this.ResultPanel.Controls.Add(this.ColumnEndLabel);
		this.ResultPanel.Controls.Add(this.ColumnStartLabel);
		this.ResultPanel.Controls.Add(this.RowCaptionLabel);
		this.ResultPanel.Cursor = Cursors.Default;
		this.ResultPanel.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.ResultPanel.ForeColor = SystemColors.WindowText;
		this.ResultPanel.Location = new Point(12, 185);
		this.ResultPanel.Name = ResourceStrings.GetString(-782326969);
		this.ResultPanel.RightToLeft = RightToLeft.No;
		this.ResultPanel.Size = new Size(403, 100);
		this.ResultPanel.TabIndex = 84;
		this.ResultPanel.Text = ResourceStrings.GetString(-782326968);

		this.ResultCellI.BackColor = Color.White;
		this.ResultCellI.Cursor = Cursors.Default;
		this.ResultCellI.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.ResultCellI.ForeColor = SystemColors.ControlText;
		this.ResultCellI.Location = new Point(348, 78);
		this.ResultCellI.Name = ResourceStrings.GetString(-782326947);
		this.ResultCellI.RightToLeft = RightToLeft.No;
		this.ResultCellI.Size = new Size(40, 15);
		this.ResultCellI.TabIndex = 101;
		this.ResultCellI.Text = ResourceStrings.GetString(-782339427);
		this.ResultCellI.TextAlign = ContentAlignment.TopCenter;
		this.ResultCellI.Visible = false;

		this.ResultCellJ.BackColor = Color.FromArgb(128, 128, 128);
		this.ResultCellJ.Cursor = Cursors.Default;
		this.ResultCellJ.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.ResultCellJ.ForeColor = Color.Yellow;
		this.ResultCellJ.Location = new Point(298, 78);
		this.ResultCellJ.Name = ResourceStrings.GetString(-782326931);
		this.ResultCellJ.RightToLeft = RightToLeft.No;
		this.ResultCellJ.Size = new Size(45, 15);
		this.ResultCellJ.TabIndex = 100;
		this.ResultCellJ.Text = ResourceStrings.GetString(-782327008);
		this.ResultCellJ.TextAlign = ContentAlignment.TopRight;
		this.ResultCellJ.Visible = false;

		this.ResultCellK.BackColor = Color.FromArgb(128, 128, 128);
		this.ResultCellK.Cursor = Cursors.Default;
		this.ResultCellK.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.ResultCellK.ForeColor = Color.Yellow;
		this.ResultCellK.Location = new Point(25, 79);
		this.ResultCellK.Name = ResourceStrings.GetString(-782326916);
		this.ResultCellK.RightToLeft = RightToLeft.No;
		this.ResultCellK.Size = new Size(53, 13);
		this.ResultCellK.TabIndex = 99;
		this.ResultCellK.Text = ResourceStrings.GetString(-782327153);
		this.ResultCellK.TextAlign = ContentAlignment.MiddleRight;
		this.ResultCellK.Visible = false;

		this.ResultCellL.BackColor = Color.White;
		this.ResultCellL.Cursor = Cursors.Default;
		this.ResultCellL.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.ResultCellL.ForeColor = SystemColors.ControlText;
		this.ResultCellL.Location = new Point(84, 78);
		this.ResultCellL.Name = ResourceStrings.GetString(-782327149);
		this.ResultCellL.RightToLeft = RightToLeft.No;
		this.ResultCellL.Size = new Size(128, 15);
		this.ResultCellL.TabIndex = 98;
		this.ResultCellL.Text = ResourceStrings.GetString(-782339427);
		this.ResultCellL.TextAlign = ContentAlignment.TopCenter;
		this.ResultCellL.Visible = false;

		this.ResultCellM.BackColor = Color.FromArgb(128, 128, 128);
		this.ResultCellM.Cursor = Cursors.Default;
		this.ResultCellM.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.ResultCellM.ForeColor = Color.Yellow;
		this.ResultCellM.Location = new Point(25, 60);
		this.ResultCellM.Name = ResourceStrings.GetString(-782327133);
		this.ResultCellM.RightToLeft = RightToLeft.No;
		this.ResultCellM.Size = new Size(53, 13);
		this.ResultCellM.TabIndex = 97;
		this.ResultCellM.Text = ResourceStrings.GetString(-782327118);
		this.ResultCellM.TextAlign = ContentAlignment.MiddleRight;
		this.ResultCellM.Visible = false;

		this.ResultCellN.BackColor = Color.White;
		this.ResultCellN.Cursor = Cursors.Default;
		this.ResultCellN.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.ResultCellN.ForeColor = SystemColors.ControlText;
		this.ResultCellN.Location = new Point(84, 60);
		this.ResultCellN.Name = ResourceStrings.GetString(-782327097);
		this.ResultCellN.RightToLeft = RightToLeft.No;
		this.ResultCellN.Size = new Size(128, 15);
		this.ResultCellN.TabIndex = 96;
		this.ResultCellN.Text = ResourceStrings.GetString(-782339427);
		this.ResultCellN.TextAlign = ContentAlignment.TopCenter;
		this.ResultCellN.Visible = false;

		this.ResultCellO.BackColor = Color.White;
		this.ResultCellO.Cursor = Cursors.Default;
		this.ResultCellO.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.ResultCellO.ForeColor = SystemColors.ControlText;
		this.ResultCellO.Location = new Point(348, 60);
		this.ResultCellO.Name = ResourceStrings.GetString(-782327081);
		this.ResultCellO.RightToLeft = RightToLeft.No;
		this.ResultCellO.Size = new Size(40, 15);
		this.ResultCellO.TabIndex = 95;
		this.ResultCellO.Text = ResourceStrings.GetString(-782339427);
		this.ResultCellO.TextAlign = ContentAlignment.TopCenter;
		this.ResultCellO.Visible = false;

		this.ResultCellP.BackColor = Color.FromArgb(128, 128, 128);
		this.ResultCellP.Cursor = Cursors.Default;
		this.ResultCellP.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.ResultCellP.ForeColor = Color.Yellow;
		this.ResultCellP.Location = new Point(298, 60);
		this.ResultCellP.Name = ResourceStrings.GetString(-782327065);
		this.ResultCellP.RightToLeft = RightToLeft.No;
		this.ResultCellP.Size = new Size(45, 15);
		this.ResultCellP.TabIndex = 94;
		this.ResultCellP.Text = ResourceStrings.GetString(-782327008);
		this.ResultCellP.TextAlign = ContentAlignment.TopRight;
		this.ResultCellP.Visible = false;

		this.ResultCellQ.BackColor = Color.FromArgb(128, 128, 128);
		this.ResultCellQ.Cursor = Cursors.Default;
		this.ResultCellQ.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.ResultCellQ.ForeColor = Color.Yellow;
		this.ResultCellQ.Location = new Point(28, 42);
		this.ResultCellQ.Name = ResourceStrings.GetString(-782327050);
		this.ResultCellQ.RightToLeft = RightToLeft.No;
		this.ResultCellQ.Size = new Size(50, 15);
		this.ResultCellQ.TabIndex = 93;
		this.ResultCellQ.Text = ResourceStrings.GetString(-782327047);
		this.ResultCellQ.TextAlign = ContentAlignment.MiddleRight;
		this.ResultCellQ.Visible = false;

		this.ResultCellR.BackColor = Color.White;
		this.ResultCellR.Cursor = Cursors.Default;
		this.ResultCellR.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.ResultCellR.ForeColor = SystemColors.ControlText;
		this.ResultCellR.Location = new Point(84, 42);
		this.ResultCellR.Name = ResourceStrings.GetString(-782327283);
		this.ResultCellR.RightToLeft = RightToLeft.No;
		this.ResultCellR.Size = new Size(128, 15);
		this.ResultCellR.TabIndex = 92;
		this.ResultCellR.Text = ResourceStrings.GetString(-782339427);
		this.ResultCellR.TextAlign = ContentAlignment.TopCenter;
		this.ResultCellR.Visible = false;

		this.ResultCellS.BackColor = Color.White;
		this.ResultCellS.Cursor = Cursors.Default;
		this.ResultCellS.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.ResultCellS.ForeColor = SystemColors.ControlText;
		this.ResultCellS.Location = new Point(348, 42);
		this.ResultCellS.Name = ResourceStrings.GetString(-782327267);
		this.ResultCellS.RightToLeft = RightToLeft.No;
		this.ResultCellS.Size = new Size(40, 15);
		this.ResultCellS.TabIndex = 91;
		this.ResultCellS.Text = ResourceStrings.GetString(-782339427);
		this.ResultCellS.TextAlign = ContentAlignment.TopCenter;
		this.ResultCellS.Visible = false;

		this.ResultCellT.BackColor = Color.FromArgb(128, 128, 128);
		this.ResultCellT.Cursor = Cursors.Default;
		this.ResultCellT.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.ResultCellT.ForeColor = Color.Yellow;
		this.ResultCellT.Location = new Point(298, 42);
		this.ResultCellT.Name = ResourceStrings.GetString(-782327251);
		this.ResultCellT.RightToLeft = RightToLeft.No;
		this.ResultCellT.Size = new Size(45, 13);
		this.ResultCellT.TabIndex = 90;
		this.ResultCellT.Text = ResourceStrings.GetString(-782327008);
		this.ResultCellT.TextAlign = ContentAlignment.TopRight;
		this.ResultCellT.Visible = false;

		this.ColumnEndLabel.BackColor = Color.White;
		this.ColumnEndLabel.Cursor = Cursors.Default;
		this.ColumnEndLabel.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.ColumnEndLabel.ForeColor = SystemColors.ControlText;
		this.ColumnEndLabel.Location = new Point(348, 6);
		this.ColumnEndLabel.Name = ResourceStrings.GetString(-782327236);
		this.ColumnEndLabel.RightToLeft = RightToLeft.No;
		this.ColumnEndLabel.Size = new Size(40, 15);
		this.ColumnEndLabel.TabIndex = 35;
		this.ColumnEndLabel.Text = ResourceStrings.GetString(-782339427);
		this.ColumnEndLabel.TextAlign = ContentAlignment.TopCenter;
		this.ColumnEndLabel.Visible = false;

		this.ColumnStartLabel.BackColor = Color.White;
		this.ColumnStartLabel.Cursor = Cursors.Default;
		this.ColumnStartLabel.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.ColumnStartLabel.ForeColor = SystemColors.ControlText;
		this.ColumnStartLabel.Location = new Point(84, 6);
		this.ColumnStartLabel.Name = ResourceStrings.GetString(-782327220);
		this.ColumnStartLabel.RightToLeft = RightToLeft.No;
		this.ColumnStartLabel.Size = new Size(128, 15);
		this.ColumnStartLabel.TabIndex = 26;
		this.ColumnStartLabel.Text = ResourceStrings.GetString(-782339427);
		this.ColumnStartLabel.TextAlign = ContentAlignment.TopCenter;
		this.ColumnStartLabel.Visible = false;

		this.RowCaptionLabel.BackColor = Color.FromArgb(128, 128, 128);
		this.RowCaptionLabel.Cursor = Cursors.Default;
		this.RowCaptionLabel.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.RowCaptionLabel.ForeColor = Color.Yellow;
		this.RowCaptionLabel.Location = new Point(12, 24);
		this.RowCaptionLabel.Name = ResourceStrings.GetString(-782327204);
		this.RowCaptionLabel.RightToLeft = RightToLeft.No;
		this.RowCaptionLabel.Size = new Size(66, 15);
		this.RowCaptionLabel.TabIndex = 25;
		this.RowCaptionLabel.Text = ResourceStrings.GetString(-782327185);
		this.RowCaptionLabel.TextAlign = ContentAlignment.MiddleRight;
		this.RowCaptionLabel.Visible = false;

		this.PrintDialogBox.UseEXDialog = true;

		this.HelpProvider.HelpNamespace = ResourceStrings.GetString(-782348361);

		this.FilterCaptionLabel.BackColor = Color.White;
		this.FilterCaptionLabel.Cursor = Cursors.Default;
		this.FilterCaptionLabel.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.FilterCaptionLabel.ForeColor = SystemColors.ControlText;
		this.FilterCaptionLabel.Location = new Point(84, 42);
		this.FilterCaptionLabel.Name = ResourceStrings.GetString(-782327172);
		this.FilterCaptionLabel.RightToLeft = RightToLeft.No;
		this.FilterCaptionLabel.Size = new Size(40, 15);
		this.FilterCaptionLabel.TabIndex = 72;
		this.FilterCaptionLabel.Text = ResourceStrings.GetString(-782339427);
		this.FilterCaptionLabel.TextAlign = ContentAlignment.TopCenter;

		this.FilterCaptionLabel2.BackColor = Color.White;
		this.FilterCaptionLabel2.Cursor = Cursors.Default;
		this.FilterCaptionLabel2.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.FilterCaptionLabel2.ForeColor = SystemColors.ControlText;
		this.FilterCaptionLabel2.Location = new Point(128, 42);
		this.FilterCaptionLabel2.Name = ResourceStrings.GetString(-782327412);
		this.FilterCaptionLabel2.RightToLeft = RightToLeft.No;
		this.FilterCaptionLabel2.Size = new Size(40, 15);
		this.FilterCaptionLabel2.TabIndex = 71;
		this.FilterCaptionLabel2.Text = ResourceStrings.GetString(-782339427);
		this.FilterCaptionLabel2.TextAlign = ContentAlignment.TopCenter;

		this.FilterCaptionLabel3.BackColor = Color.White;
		this.FilterCaptionLabel3.Cursor = Cursors.Default;
		this.FilterCaptionLabel3.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.FilterCaptionLabel3.ForeColor = SystemColors.ControlText;
		this.FilterCaptionLabel3.Location = new Point(172, 42);
		this.FilterCaptionLabel3.Name = ResourceStrings.GetString(-782327396);
		this.FilterCaptionLabel3.RightToLeft = RightToLeft.No;
		this.FilterCaptionLabel3.Size = new Size(40, 15);
		this.FilterCaptionLabel3.TabIndex = 70;
		this.FilterCaptionLabel3.Text = ResourceStrings.GetString(-782339427);
		this.FilterCaptionLabel3.TextAlign = ContentAlignment.TopCenter;

		this.FilterCaptionLabel4.BackColor = Color.White;
		this.FilterCaptionLabel4.Cursor = Cursors.Default;
		this.FilterCaptionLabel4.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.FilterCaptionLabel4.ForeColor = SystemColors.ControlText;
		this.FilterCaptionLabel4.Location = new Point(216, 42);
		this.FilterCaptionLabel4.Name = ResourceStrings.GetString(-782327380);
		this.FilterCaptionLabel4.RightToLeft = RightToLeft.No;
		this.FilterCaptionLabel4.Size = new Size(40, 15);
		this.FilterCaptionLabel4.TabIndex = 69;
		this.FilterCaptionLabel4.Text = ResourceStrings.GetString(-782339427);
		this.FilterCaptionLabel4.TextAlign = ContentAlignment.TopCenter;

		this.UnitLabelBlue.BackColor = SystemColors.Control;
		this.UnitLabelBlue.Cursor = Cursors.Default;
		this.UnitLabelBlue.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.UnitLabelBlue.ForeColor = Color.Blue;
		this.UnitLabelBlue.Location = new Point(184, 46);
		this.UnitLabelBlue.Name = ResourceStrings.GetString(-782364086);
		this.UnitLabelBlue.RightToLeft = RightToLeft.No;
		this.UnitLabelBlue.Size = new Size(40, 13);
		this.UnitLabelBlue.TabIndex = 86;
		this.UnitLabelBlue.Text = ResourceStrings.GetString(-782347616);
		this.UnitLabelBlue.TextAlign = ContentAlignment.TopCenter;

		this.UnitLabelBlue2.BackColor = SystemColors.Control;
		this.UnitLabelBlue2.Cursor = Cursors.Default;
		this.UnitLabelBlue2.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.UnitLabelBlue2.ForeColor = Color.Blue;
		this.UnitLabelBlue2.Location = new Point(96, 46);
		this.UnitLabelBlue2.Name = ResourceStrings.GetString(-782363936);
		this.UnitLabelBlue2.RightToLeft = RightToLeft.No;
		this.UnitLabelBlue2.Size = new Size(40, 13);
		this.UnitLabelBlue2.TabIndex = 92;
		this.UnitLabelBlue2.Text = ResourceStrings.GetString(-782347656);
		this.UnitLabelBlue2.TextAlign = ContentAlignment.TopCenter;

		this.UnitLabelBlue3.BackColor = SystemColors.Control;
		this.UnitLabelBlue3.Cursor = Cursors.Default;
		this.UnitLabelBlue3.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.UnitLabelBlue3.ForeColor = Color.Blue;
		this.UnitLabelBlue3.Location = new Point(140, 46);
		this.UnitLabelBlue3.Name = ResourceStrings.GetString(-782363919);
		this.UnitLabelBlue3.RightToLeft = RightToLeft.No;
		this.UnitLabelBlue3.Size = new Size(40, 13);
		this.UnitLabelBlue3.TabIndex = 91;
		this.UnitLabelBlue3.Text = ResourceStrings.GetString(-782347756);
		this.UnitLabelBlue3.TextAlign = ContentAlignment.TopCenter;

		this.SaveReportDialog.DefaultExt = ResourceStrings.GetString(-782364364);
		this.SaveReportDialog.Filter = ResourceStrings.GetString(-782364395);
		this.SaveReportDialog.Title = ResourceStrings.GetString(-782317389);

		this.UnitLabelBlue4.BackColor = SystemColors.Control;
		this.UnitLabelBlue4.Cursor = Cursors.Default;
		this.UnitLabelBlue4.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.UnitLabelBlue4.ForeColor = Color.Blue;
		this.UnitLabelBlue4.Location = new Point(228, 46);
		this.UnitLabelBlue4.Name = ResourceStrings.GetString(-782364146);
		this.UnitLabelBlue4.RightToLeft = RightToLeft.No;
		this.UnitLabelBlue4.Size = new Size(40, 13);
		this.UnitLabelBlue4.TabIndex = 90;
		this.UnitLabelBlue4.Text = ResourceStrings.GetString(-782347457);
		this.UnitLabelBlue4.TextAlign = ContentAlignment.TopCenter;

		this.UnitLabelBlue5.BackColor = SystemColors.Control;
		this.UnitLabelBlue5.Cursor = Cursors.Default;
		this.UnitLabelBlue5.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.UnitLabelBlue5.ForeColor = Color.Blue;
		this.UnitLabelBlue5.Location = new Point(272, 46);
		this.UnitLabelBlue5.Name = ResourceStrings.GetString(-782364129);
		this.UnitLabelBlue5.RightToLeft = RightToLeft.No;
		this.UnitLabelBlue5.Size = new Size(40, 13);
		this.UnitLabelBlue5.TabIndex = 89;
		this.UnitLabelBlue5.Text = ResourceStrings.GetString(-782347316);
		this.UnitLabelBlue5.TextAlign = ContentAlignment.TopCenter;

		this.UnitLabelBlue6.BackColor = SystemColors.Control;
		this.UnitLabelBlue6.Cursor = Cursors.Default;
		this.UnitLabelBlue6.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.UnitLabelBlue6.ForeColor = Color.Blue;
		this.UnitLabelBlue6.Location = new Point(316, 46);
		this.UnitLabelBlue6.Name = ResourceStrings.GetString(-782364116);
		this.UnitLabelBlue6.RightToLeft = RightToLeft.No;
		this.UnitLabelBlue6.Size = new Size(40, 13);
		this.UnitLabelBlue6.TabIndex = 88;
		this.UnitLabelBlue6.Text = ResourceStrings.GetString(-782347171);
		this.UnitLabelBlue6.TextAlign = ContentAlignment.TopCenter;

		this.UnitLabelBlue7.BackColor = SystemColors.Control;
		this.UnitLabelBlue7.Cursor = Cursors.Default;
		this.UnitLabelBlue7.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.UnitLabelBlue7.ForeColor = Color.Blue;
		this.UnitLabelBlue7.Location = new Point(360, 46);
		this.UnitLabelBlue7.Name = ResourceStrings.GetString(-782364099);
		this.UnitLabelBlue7.RightToLeft = RightToLeft.No;
		this.UnitLabelBlue7.Size = new Size(40, 13);
		this.UnitLabelBlue7.TabIndex = 87;
		this.UnitLabelBlue7.Text = ResourceStrings.GetString(-782347030);
		this.UnitLabelBlue7.TextAlign = ContentAlignment.TopCenter;

		this.FilterValueLabelA.BackColor = Color.White;
		this.FilterValueLabelA.Cursor = Cursors.Default;
		this.FilterValueLabelA.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.FilterValueLabelA.ForeColor = SystemColors.ControlText;
		this.FilterValueLabelA.Location = new Point(260, 42);
		this.FilterValueLabelA.Name = ResourceStrings.GetString(-782327364);
		this.FilterValueLabelA.RightToLeft = RightToLeft.No;
		this.FilterValueLabelA.Size = new Size(40, 15);
		this.FilterValueLabelA.TabIndex = 68;
		this.FilterValueLabelA.Text = ResourceStrings.GetString(-782339427);
		this.FilterValueLabelA.TextAlign = ContentAlignment.TopCenter;

		this.FilterValueLabelB.BackColor = Color.White;
		this.FilterValueLabelB.Cursor = Cursors.Default;
		this.FilterValueLabelB.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.FilterValueLabelB.ForeColor = SystemColors.ControlText;
		this.FilterValueLabelB.Location = new Point(304, 42);
		this.FilterValueLabelB.Name = ResourceStrings.GetString(-782327348);
		this.FilterValueLabelB.RightToLeft = RightToLeft.No;
		this.FilterValueLabelB.Size = new Size(40, 15);
		this.FilterValueLabelB.TabIndex = 67;
		this.FilterValueLabelB.Text = ResourceStrings.GetString(-782339427);
		this.FilterValueLabelB.TextAlign = ContentAlignment.TopCenter;

		this.FilterValueLabelC.BackColor = Color.White;
		this.FilterValueLabelC.Cursor = Cursors.Default;
		this.FilterValueLabelC.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.FilterValueLabelC.ForeColor = SystemColors.ControlText;
		this.FilterValueLabelC.Location = new Point(348, 42);
		this.FilterValueLabelC.Name = ResourceStrings.GetString(-782327332);
		this.FilterValueLabelC.RightToLeft = RightToLeft.No;
		this.FilterValueLabelC.Size = new Size(40, 15);
		this.FilterValueLabelC.TabIndex = 66;
		this.FilterValueLabelC.Text = ResourceStrings.GetString(-782339427);
		this.FilterValueLabelC.TextAlign = ContentAlignment.TopCenter;

		this.RowCaptionCyan.BackColor = Color.FromArgb(128, 128, 128);
		this.RowCaptionCyan.Cursor = Cursors.Default;
		this.RowCaptionCyan.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.RowCaptionCyan.ForeColor = Color.Cyan;
		this.RowCaptionCyan.Location = new Point(20, 42);
		this.RowCaptionCyan.Name = ResourceStrings.GetString(-782327316);
		this.RowCaptionCyan.RightToLeft = RightToLeft.No;
		this.RowCaptionCyan.Size = new Size(60, 15);
		this.RowCaptionCyan.TabIndex = 65;
		this.RowCaptionCyan.Text = ResourceStrings.GetString(-782364487);
		this.RowCaptionCyan.TextAlign = ContentAlignment.TopRight;

		this.RowCaptionCyan2.BackColor = Color.FromArgb(128, 128, 128);
		this.RowCaptionCyan2.Cursor = Cursors.Default;
		this.RowCaptionCyan2.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.RowCaptionCyan2.ForeColor = Color.Cyan;
		this.RowCaptionCyan2.Location = new Point(20, 24);
		this.RowCaptionCyan2.Name = ResourceStrings.GetString(-782327300);
		this.RowCaptionCyan2.RightToLeft = RightToLeft.No;
		this.RowCaptionCyan2.Size = new Size(60, 15);
		this.RowCaptionCyan2.TabIndex = 46;
		this.RowCaptionCyan2.Text = ResourceStrings.GetString(-782327539);
		this.RowCaptionCyan2.TextAlign = ContentAlignment.TopRight;

		this.FilterValueLabelD.BackColor = Color.White;
		this.FilterValueLabelD.Cursor = Cursors.Default;
		this.FilterValueLabelD.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.FilterValueLabelD.ForeColor = SystemColors.ControlText;
		this.FilterValueLabelD.Location = new Point(348, 24);
		this.FilterValueLabelD.Name = ResourceStrings.GetString(-782327521);
		this.FilterValueLabelD.RightToLeft = RightToLeft.No;
		this.FilterValueLabelD.Size = new Size(40, 15);
		this.FilterValueLabelD.TabIndex = 44;
		this.FilterValueLabelD.Text = ResourceStrings.GetString(-782339427);
		this.FilterValueLabelD.TextAlign = ContentAlignment.TopCenter;

		this.FilterValueLabelE.BackColor = Color.White;
		this.FilterValueLabelE.Cursor = Cursors.Default;
		this.FilterValueLabelE.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.FilterValueLabelE.ForeColor = SystemColors.ControlText;
		this.FilterValueLabelE.Location = new Point(304, 24);
		this.FilterValueLabelE.Name = ResourceStrings.GetString(-782327505);
		this.FilterValueLabelE.RightToLeft = RightToLeft.No;
		this.FilterValueLabelE.Size = new Size(40, 15);
		this.FilterValueLabelE.TabIndex = 43;
		this.FilterValueLabelE.Text = ResourceStrings.GetString(-782339427);
		this.FilterValueLabelE.TextAlign = ContentAlignment.TopCenter;

		this.FilterValueLabelF.BackColor = Color.White;
		this.FilterValueLabelF.Cursor = Cursors.Default;
		this.FilterValueLabelF.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.FilterValueLabelF.ForeColor = SystemColors.ControlText;
		this.FilterValueLabelF.Location = new Point(216, 24);
		this.FilterValueLabelF.Name = ResourceStrings.GetString(-782327489);
		this.FilterValueLabelF.RightToLeft = RightToLeft.No;
		this.FilterValueLabelF.Size = new Size(40, 15);
		this.FilterValueLabelF.TabIndex = 41;
		this.FilterValueLabelF.Text = ResourceStrings.GetString(-782339427);
		this.FilterValueLabelF.TextAlign = ContentAlignment.TopCenter;

		this.FilterValueLabelG.BackColor = Color.White;
		this.FilterValueLabelG.Cursor = Cursors.Default;
		this.FilterValueLabelG.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.FilterValueLabelG.ForeColor = SystemColors.ControlText;
		this.FilterValueLabelG.Location = new Point(260, 24);
		this.FilterValueLabelG.Name = ResourceStrings.GetString(-782327473);
		this.FilterValueLabelG.RightToLeft = RightToLeft.No;
		this.FilterValueLabelG.Size = new Size(40, 15);
		this.FilterValueLabelG.TabIndex = 42;
		this.FilterValueLabelG.Text = ResourceStrings.GetString(-782339427);
		this.FilterValueLabelG.TextAlign = ContentAlignment.TopCenter;

		this.ParameterGridPanel.BackColor = Color.FromArgb(128, 128, 128);
		this.ParameterGridPanel.Controls.Add(this.ValueCellR);
		this.ParameterGridPanel.Controls.Add(this.ValueCellS);
		this.ParameterGridPanel.Controls.Add(this.ValueCellT);
		this.ParameterGridPanel.Controls.Add(this.ValueCellU);
		this.ParameterGridPanel.Controls.Add(this.ValueCellV);
		this.ParameterGridPanel.Controls.Add(this.ValueCellW);
		this.ParameterGridPanel.Controls.Add(this.ValueCellX);
		this.ParameterGridPanel.Controls.Add(this.RowCaptionY);
		this.ParameterGridPanel.Controls.Add(this.ValueCellZ);
		this.ParameterGridPanel.Controls.Add(this.ValueCellA2);
		this.ParameterGridPanel.Controls.Add(this.ValueCellB2);
		this.ParameterGridPanel.Controls.Add(this.ValueCellC2);
		this.ParameterGridPanel.Controls.Add(this.ValueCellD2);
		this.ParameterGridPanel.Controls.Add(this.ValueCellE2);
		this.ParameterGridPanel.Controls.Add(this.ValueCellF2);
		this.ParameterGridPanel.Controls.Add(this.RowCaptionG);
		this.ParameterGridPanel.Controls.Add(this.ColumnHeaderR);
		this.ParameterGridPanel.Controls.Add(this.ColumnHeaderS);
		this.ParameterGridPanel.Controls.Add(this.ColumnHeaderT);
		this.ParameterGridPanel.Controls.Add(this.ColumnHeaderU);
		this.ParameterGridPanel.Controls.Add(this.ColumnHeaderV);
		this.ParameterGridPanel.Controls.Add(this.ColumnHeaderW);
		this.ParameterGridPanel.Controls.Add(this.ColumnHeaderX);
		this.ParameterGridPanel.Controls.Add(this.ColumnHeaderY);
		this.ParameterGridPanel.Controls.Add(this.FilterValueLabelK);
		this.ParameterGridPanel.Controls.Add(this.FilterValueLabelL);
		this.ParameterGridPanel.Controls.Add(this.FilterValueLabelM);
		this.ParameterGridPanel.Controls.Add(this.FilterValueLabelN);
		this.ParameterGridPanel.Controls.Add(this.FilterValueLabelO);
		this.ParameterGridPanel.Controls.Add(this.FilterValueLabelP);
		this.ParameterGridPanel.Controls.Add(this.FilterValueLabelQ);
		this.ParameterGridPanel.Controls.Add(this.RowCaptionZ);
		this.ParameterGridPanel.Controls.Add(this.FilterCaptionLabel);
		this.ParameterGridPanel.Controls.Add(this.FilterCaptionLabel2);
		this.ParameterGridPanel.Controls.Add(this.FilterCaptionLabel3);
		this.ParameterGridPanel.Controls.Add(this.FilterCaptionLabel4);
		this.ParameterGridPanel.Controls.Add(this.FilterValueLabelA);
		this.ParameterGridPanel.Controls.Add(this.FilterValueLabelB);
		this.ParameterGridPanel.Controls.Add(this.FilterValueLabelC);
		this.ParameterGridPanel.Controls.Add(this.RowCaptionCyan);
		this.ParameterGridPanel.Controls.Add(this.RowCaptionCyan2);
		this.ParameterGridPanel.Controls.Add(this.FilterValueLabelD);
		this.ParameterGridPanel.Controls.Add(this.FilterValueLabelE);
		this.ParameterGridPanel.Controls.Add(this.FilterValueLabelG);
		this.ParameterGridPanel.Controls.Add(this.FilterValueLabelF);
		this.ParameterGridPanel.Controls.Add(this.FilterValueLabelH);
		this.ParameterGridPanel.Controls.Add(this.FilterValueLabelI);
		this.ParameterGridPanel.Controls.Add(this.FilterValueLabelJ);
		this.ParameterGridPanel.Cursor = Cursors.Default;
		this.ParameterGridPanel.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.ParameterGridPanel.ForeColor = SystemColors.WindowText;
		this.ParameterGridPanel.Location = new Point(12, 62);
		this.ParameterGridPanel.Name = ResourceStrings.GetString(-782327457);
		this.ParameterGridPanel.RightToLeft = RightToLeft.No;
		this.ParameterGridPanel.Size = new Size(403, 117);
		this.ParameterGridPanel.TabIndex = 93;

		this.ValueCellR.BackColor = Color.White;
		this.ValueCellR.Cursor = Cursors.Default;
		this.ValueCellR.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.ValueCellR.ForeColor = SystemColors.ControlText;
		this.ValueCellR.Location = new Point(84, 96);
		this.ValueCellR.Name = ResourceStrings.GetString(-782327442);
		this.ValueCellR.RightToLeft = RightToLeft.No;
		this.ValueCellR.Size = new Size(40, 15);
		this.ValueCellR.TabIndex = 126;
		this.ValueCellR.Text = ResourceStrings.GetString(-782339427);
		this.ValueCellR.TextAlign = ContentAlignment.TopCenter;

		this.ValueCellS.BackColor = Color.White;
		this.ValueCellS.Cursor = Cursors.Default;
		this.ValueCellS.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.ValueCellS.ForeColor = SystemColors.ControlText;
		this.ValueCellS.Location = new Point(128, 96);
		this.ValueCellS.Name = ResourceStrings.GetString(-782327426);
		this.ValueCellS.RightToLeft = RightToLeft.No;
		this.ValueCellS.Size = new Size(40, 15);
		this.ValueCellS.TabIndex = 125;
		this.ValueCellS.Text = ResourceStrings.GetString(-782339427);
		this.ValueCellS.TextAlign = ContentAlignment.TopCenter;

		this.ValueCellT.BackColor = Color.White;
		this.ValueCellT.Cursor = Cursors.Default;
		this.ValueCellT.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.ValueCellT.ForeColor = SystemColors.ControlText;
		this.ValueCellT.Location = new Point(172, 96);
		this.ValueCellT.Name = ResourceStrings.GetString(-782327666);
		this.ValueCellT.RightToLeft = RightToLeft.No;
		this.ValueCellT.Size = new Size(40, 15);
		this.ValueCellT.TabIndex = 124;
		this.ValueCellT.Text = ResourceStrings.GetString(-782339427);
		this.ValueCellT.TextAlign = ContentAlignment.TopCenter;

		this.ValueCellU.BackColor = Color.White;
		this.ValueCellU.Cursor = Cursors.Default;
		this.ValueCellU.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.ValueCellU.ForeColor = SystemColors.ControlText;
		this.ValueCellU.Location = new Point(216, 96);
		this.ValueCellU.Name = ResourceStrings.GetString(-782327650);
		this.ValueCellU.RightToLeft = RightToLeft.No;
		this.ValueCellU.Size = new Size(40, 15);
		this.ValueCellU.TabIndex = 123;
		this.ValueCellU.Text = ResourceStrings.GetString(-782339427);
		this.ValueCellU.TextAlign = ContentAlignment.TopCenter;

		this.ValueCellV.BackColor = Color.White;
		this.ValueCellV.Cursor = Cursors.Default;
		this.ValueCellV.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.ValueCellV.ForeColor = SystemColors.ControlText;
		this.ValueCellV.Location = new Point(260, 96);
		this.ValueCellV.Name = ResourceStrings.GetString(-782327634);
		this.ValueCellV.RightToLeft = RightToLeft.No;
		this.ValueCellV.Size = new Size(40, 15);
		this.ValueCellV.TabIndex = 122;
		this.ValueCellV.Text = ResourceStrings.GetString(-782339427);
		this.ValueCellV.TextAlign = ContentAlignment.TopCenter;

		this.ValueCellW.BackColor = Color.White;
		this.ValueCellW.Cursor = Cursors.Default;
		this.ValueCellW.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.ValueCellW.ForeColor = SystemColors.ControlText;
		this.ValueCellW.Location = new Point(304, 96);
		this.ValueCellW.Name = ResourceStrings.GetString(-782327618);
		this.ValueCellW.RightToLeft = RightToLeft.No;
		this.ValueCellW.Size = new Size(40, 15);
		this.ValueCellW.TabIndex = 121;
		this.ValueCellW.Text = ResourceStrings.GetString(-782339427);
		this.ValueCellW.TextAlign = ContentAlignment.TopCenter;

		this.ValueCellX.BackColor = Color.White;
		this.ValueCellX.Cursor = Cursors.Default;
		this.ValueCellX.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.ValueCellX.ForeColor = SystemColors.ControlText;
		this.ValueCellX.Location = new Point(348, 96);
		this.ValueCellX.Name = ResourceStrings.GetString(-782327602);
		this.ValueCellX.RightToLeft = RightToLeft.No;
		this.ValueCellX.Size = new Size(40, 15);
		this.ValueCellX.TabIndex = 120;
		this.ValueCellX.Text = ResourceStrings.GetString(-782339427);
		this.ValueCellX.TextAlign = ContentAlignment.TopCenter;

		this.RowCaptionY.BackColor = Color.FromArgb(128, 128, 128);
		this.RowCaptionY.Cursor = Cursors.Default;
		this.RowCaptionY.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.RowCaptionY.ForeColor = Color.Cyan;
		this.RowCaptionY.Location = new Point(14, 96);
		this.RowCaptionY.Name = ResourceStrings.GetString(-782327586);
		this.RowCaptionY.RightToLeft = RightToLeft.No;
		this.RowCaptionY.Size = new Size(66, 15);
		this.RowCaptionY.TabIndex = 119;
		this.RowCaptionY.Text = ResourceStrings.GetString(-782325757);
		this.RowCaptionY.TextAlign = ContentAlignment.TopRight;

		this.ValueCellZ.BackColor = Color.White;
		this.ValueCellZ.Cursor = Cursors.Default;
		this.ValueCellZ.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.ValueCellZ.ForeColor = SystemColors.ControlText;
		this.ValueCellZ.Location = new Point(84, 78);
		this.ValueCellZ.Name = ResourceStrings.GetString(-782327581);
		this.ValueCellZ.RightToLeft = RightToLeft.No;
		this.ValueCellZ.Size = new Size(40, 15);
		this.ValueCellZ.TabIndex = 118;
		this.ValueCellZ.Text = ResourceStrings.GetString(-782339427);
		this.ValueCellZ.TextAlign = ContentAlignment.TopCenter;

		this.ValueCellA2.BackColor = Color.White;
		this.ValueCellA2.Cursor = Cursors.Default;
		this.ValueCellA2.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.ValueCellA2.ForeColor = SystemColors.ControlText;
		this.ValueCellA2.Location = new Point(128, 78);
		this.ValueCellA2.Name = ResourceStrings.GetString(-782327568);
		this.ValueCellA2.RightToLeft = RightToLeft.No;
		this.ValueCellA2.Size = new Size(40, 15);
		this.ValueCellA2.TabIndex = 117;
		this.ValueCellA2.Text = ResourceStrings.GetString(-782339427);
		this.ValueCellA2.TextAlign = ContentAlignment.TopCenter;

		this.ValueCellB2.BackColor = Color.White;
		this.ValueCellB2.Cursor = Cursors.Default;
		this.ValueCellB2.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.ValueCellB2.ForeColor = SystemColors.ControlText;
		this.ValueCellB2.Location = new Point(172, 78);
		this.ValueCellB2.Name = ResourceStrings.GetString(-782327807);
		this.ValueCellB2.RightToLeft = RightToLeft.No;
		this.ValueCellB2.Size = new Size(40, 15);
		this.ValueCellB2.TabIndex = 116;
		this.ValueCellB2.Text = ResourceStrings.GetString(-782339427);
		this.ValueCellB2.TextAlign = ContentAlignment.TopCenter;

		this.ValueCellC2.BackColor = Color.White;
		this.ValueCellC2.Cursor = Cursors.Default;
		this.ValueCellC2.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.ValueCellC2.ForeColor = SystemColors.ControlText;
		this.ValueCellC2.Location = new Point(216, 78);
		this.ValueCellC2.Name = ResourceStrings.GetString(-782327778);
		this.ValueCellC2.RightToLeft = RightToLeft.No;
		this.ValueCellC2.Size = new Size(40, 15);
		this.ValueCellC2.TabIndex = 115;
		this.ValueCellC2.Text = ResourceStrings.GetString(-782339427);
		this.ValueCellC2.TextAlign = ContentAlignment.TopCenter;

		this.ValueCellD2.BackColor = Color.White;
		this.ValueCellD2.Cursor = Cursors.Default;
		this.ValueCellD2.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.ValueCellD2.ForeColor = SystemColors.ControlText;
		this.ValueCellD2.Location = new Point(260, 78);
		this.ValueCellD2.Name = ResourceStrings.GetString(-782327761);
		this.ValueCellD2.RightToLeft = RightToLeft.No;
		this.ValueCellD2.Size = new Size(40, 15);
		this.ValueCellD2.TabIndex = 114;
		this.ValueCellD2.Text = ResourceStrings.GetString(-782339427);
		this.ValueCellD2.TextAlign = ContentAlignment.TopCenter;

		this.ValueCellE2.BackColor = Color.White;
		this.ValueCellE2.Cursor = Cursors.Default;
		this.ValueCellE2.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.ValueCellE2.ForeColor = SystemColors.ControlText;
		this.ValueCellE2.Location = new Point(304, 78);
		this.ValueCellE2.Name = ResourceStrings.GetString(-782327748);
		this.ValueCellE2.RightToLeft = RightToLeft.No;
		this.ValueCellE2.Size = new Size(40, 15);
		this.ValueCellE2.TabIndex = 113;
		this.ValueCellE2.Text = ResourceStrings.GetString(-782339427);
		this.ValueCellE2.TextAlign = ContentAlignment.TopCenter;

		this.ValueCellF2.BackColor = Color.White;
		this.ValueCellF2.Cursor = Cursors.Default;
		this.ValueCellF2.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.ValueCellF2.ForeColor = SystemColors.ControlText;
		this.ValueCellF2.Location = new Point(348, 78);
		this.ValueCellF2.Name = ResourceStrings.GetString(-782327731);
		this.ValueCellF2.RightToLeft = RightToLeft.No;
		this.ValueCellF2.Size = new Size(40, 15);
		this.ValueCellF2.TabIndex = 112;
		this.ValueCellF2.Text = ResourceStrings.GetString(-782339427);
		this.ValueCellF2.TextAlign = ContentAlignment.TopCenter;

		this.RowCaptionG.BackColor = Color.FromArgb(128, 128, 128);
		this.RowCaptionG.Cursor = Cursors.Default;
		this.RowCaptionG.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.RowCaptionG.ForeColor = Color.Cyan;
		this.RowCaptionG.Location = new Point(14, 78);
		this.RowCaptionG.Name = ResourceStrings.GetString(-782327718);
		this.RowCaptionG.RightToLeft = RightToLeft.No;
		this.RowCaptionG.Size = new Size(66, 15);
		this.RowCaptionG.TabIndex = 111;
		this.RowCaptionG.Text = ResourceStrings.GetString(-782327700);
		this.RowCaptionG.TextAlign = ContentAlignment.TopRight;

		this.ColumnHeaderR.BackColor = Color.FromArgb(128, 128, 128);
		this.ColumnHeaderR.Cursor = Cursors.Default;
		this.ColumnHeaderR.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.ColumnHeaderR.ForeColor = Color.Cyan;
		this.ColumnHeaderR.Location = new Point(20, 6);
		this.ColumnHeaderR.Name = ResourceStrings.GetString(-782327684);
		this.ColumnHeaderR.RightToLeft = RightToLeft.No;
		this.ColumnHeaderR.Size = new Size(60, 15);
		this.ColumnHeaderR.TabIndex = 110;
		this.ColumnHeaderR.Text = ResourceStrings.GetString(-782319743);
		this.ColumnHeaderR.TextAlign = ContentAlignment.TopRight;

		this.ColumnHeaderS.BackColor = Color.White;
		this.ColumnHeaderS.Cursor = Cursors.Default;
		this.ColumnHeaderS.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.ColumnHeaderS.ForeColor = SystemColors.ControlText;
		this.ColumnHeaderS.Location = new Point(348, 6);
		this.ColumnHeaderS.Name = ResourceStrings.GetString(-782319728);
		this.ColumnHeaderS.RightToLeft = RightToLeft.No;
		this.ColumnHeaderS.Size = new Size(40, 15);
		this.ColumnHeaderS.TabIndex = 109;
		this.ColumnHeaderS.Text = ResourceStrings.GetString(-782339427);
		this.ColumnHeaderS.TextAlign = ContentAlignment.TopCenter;

		this.ColumnHeaderT.BackColor = Color.White;
		this.ColumnHeaderT.Cursor = Cursors.Default;
		this.ColumnHeaderT.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.ColumnHeaderT.ForeColor = SystemColors.ControlText;
		this.ColumnHeaderT.Location = new Point(304, 6);
		this.ColumnHeaderT.Name = ResourceStrings.GetString(-782319712);
		this.ColumnHeaderT.RightToLeft = RightToLeft.No;
		this.ColumnHeaderT.Size = new Size(40, 15);
		this.ColumnHeaderT.TabIndex = 108;
		this.ColumnHeaderT.Text = ResourceStrings.GetString(-782339427);
		this.ColumnHeaderT.TextAlign = ContentAlignment.TopCenter;

		this.ColumnHeaderU.BackColor = Color.White;
		this.ColumnHeaderU.Cursor = Cursors.Default;
		this.ColumnHeaderU.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.ColumnHeaderU.ForeColor = SystemColors.ControlText;
		this.ColumnHeaderU.Location = new Point(260, 6);
		this.ColumnHeaderU.Name = ResourceStrings.GetString(-782319696);
		this.ColumnHeaderU.RightToLeft = RightToLeft.No;
		this.ColumnHeaderU.Size = new Size(40, 15);
		this.ColumnHeaderU.TabIndex = 107;
		this.ColumnHeaderU.Text = ResourceStrings.GetString(-782339427);
		this.ColumnHeaderU.TextAlign = ContentAlignment.TopCenter;

		this.ColumnHeaderV.BackColor = Color.White;
		this.ColumnHeaderV.Cursor = Cursors.Default;
		this.ColumnHeaderV.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.ColumnHeaderV.ForeColor = SystemColors.ControlText;
		this.ColumnHeaderV.Location = new Point(216, 6);
		this.ColumnHeaderV.Name = ResourceStrings.GetString(-782319680);
		this.ColumnHeaderV.RightToLeft = RightToLeft.No;
		this.ColumnHeaderV.Size = new Size(40, 15);
		this.ColumnHeaderV.TabIndex = 106;
		this.ColumnHeaderV.Text = ResourceStrings.GetString(-782339427);
		this.ColumnHeaderV.TextAlign = ContentAlignment.TopCenter;

		this.ColumnHeaderW.BackColor = Color.White;
		this.ColumnHeaderW.Cursor = Cursors.Default;
		this.ColumnHeaderW.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.ColumnHeaderW.ForeColor = SystemColors.ControlText;
		this.ColumnHeaderW.Location = new Point(172, 6);
		this.ColumnHeaderW.Name = ResourceStrings.GetString(-782319664);
		this.ColumnHeaderW.RightToLeft = RightToLeft.No;
		this.ColumnHeaderW.Size = new Size(40, 15);
		this.ColumnHeaderW.TabIndex = 105;
		this.ColumnHeaderW.Text = ResourceStrings.GetString(-782339427);
		this.ColumnHeaderW.TextAlign = ContentAlignment.TopCenter;

		this.ColumnHeaderX.BackColor = Color.White;
		this.ColumnHeaderX.Cursor = Cursors.Default;
		this.ColumnHeaderX.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.ColumnHeaderX.ForeColor = SystemColors.ControlText;
		this.ColumnHeaderX.Location = new Point(128, 6);
		this.ColumnHeaderX.Name = ResourceStrings.GetString(-782319648);
		this.ColumnHeaderX.RightToLeft = RightToLeft.No;
		this.ColumnHeaderX.Size = new Size(40, 15);
		this.ColumnHeaderX.TabIndex = 104;
		this.ColumnHeaderX.Text = ResourceStrings.GetString(-782339427);
		this.ColumnHeaderX.TextAlign = ContentAlignment.TopCenter;

		this.ColumnHeaderY.BackColor = Color.White;
		this.ColumnHeaderY.Cursor = Cursors.Default;
		this.ColumnHeaderY.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.ColumnHeaderY.ForeColor = SystemColors.ControlText;
		this.ColumnHeaderY.Location = new Point(84, 6);
		this.ColumnHeaderY.Name = ResourceStrings.GetString(-782319632);
		this.ColumnHeaderY.RightToLeft = RightToLeft.No;
		this.ColumnHeaderY.Size = new Size(40, 15);
		this.ColumnHeaderY.TabIndex = 103;
		this.ColumnHeaderY.Text = ResourceStrings.GetString(-782339427);
		this.ColumnHeaderY.TextAlign = ContentAlignment.TopCenter;

		this.FilterValueLabelK.BackColor = Color.White;
		this.FilterValueLabelK.Cursor = Cursors.Default;
		this.FilterValueLabelK.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.FilterValueLabelK.ForeColor = SystemColors.ControlText;
		this.FilterValueLabelK.Location = new Point(84, 60);
		this.FilterValueLabelK.Name = ResourceStrings.GetString(-782319872);
		this.FilterValueLabelK.RightToLeft = RightToLeft.No;
		this.FilterValueLabelK.Size = new Size(40, 15);
		this.FilterValueLabelK.TabIndex = 80;
		this.FilterValueLabelK.Text = ResourceStrings.GetString(-782339427);
		this.FilterValueLabelK.TextAlign = ContentAlignment.TopCenter;

		this.FilterValueLabelL.BackColor = Color.White;
		this.FilterValueLabelL.Cursor = Cursors.Default;
		this.FilterValueLabelL.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.FilterValueLabelL.ForeColor = SystemColors.ControlText;
		this.FilterValueLabelL.Location = new Point(128, 60);
		this.FilterValueLabelL.Name = ResourceStrings.GetString(-782319856);
		this.FilterValueLabelL.RightToLeft = RightToLeft.No;
		this.FilterValueLabelL.Size = new Size(40, 15);
		this.FilterValueLabelL.TabIndex = 79;
		this.FilterValueLabelL.Text = ResourceStrings.GetString(-782339427);
		this.FilterValueLabelL.TextAlign = ContentAlignment.TopCenter;

		this.FilterValueLabelM.BackColor = Color.White;
		this.FilterValueLabelM.Cursor = Cursors.Default;
		this.FilterValueLabelM.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.FilterValueLabelM.ForeColor = SystemColors.ControlText;
		this.FilterValueLabelM.Location = new Point(172, 60);
		this.FilterValueLabelM.Name = ResourceStrings.GetString(-782319840);
		this.FilterValueLabelM.RightToLeft = RightToLeft.No;
		this.FilterValueLabelM.Size = new Size(40, 15);
		this.FilterValueLabelM.TabIndex = 78;
		this.FilterValueLabelM.Text = ResourceStrings.GetString(-782339427);
		this.FilterValueLabelM.TextAlign = ContentAlignment.TopCenter;

		this.FilterValueLabelN.BackColor = Color.White;
		this.FilterValueLabelN.Cursor = Cursors.Default;
		this.FilterValueLabelN.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.FilterValueLabelN.ForeColor = SystemColors.ControlText;
		this.FilterValueLabelN.Location = new Point(216, 60);
		this.FilterValueLabelN.Name = ResourceStrings.GetString(-782319824);
		this.FilterValueLabelN.RightToLeft = RightToLeft.No;
		this.FilterValueLabelN.Size = new Size(40, 15);
		this.FilterValueLabelN.TabIndex = 77;
		this.FilterValueLabelN.Text = ResourceStrings.GetString(-782339427);
		this.FilterValueLabelN.TextAlign = ContentAlignment.TopCenter;

		this.FilterValueLabelO.BackColor = Color.White;
		this.FilterValueLabelO.Cursor = Cursors.Default;
		this.FilterValueLabelO.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.FilterValueLabelO.ForeColor = SystemColors.ControlText;
		this.FilterValueLabelO.Location = new Point(260, 60);
		this.FilterValueLabelO.Name = ResourceStrings.GetString(-782319808);
		this.FilterValueLabelO.RightToLeft = RightToLeft.No;
		this.FilterValueLabelO.Size = new Size(40, 15);
		this.FilterValueLabelO.TabIndex = 76;
		this.FilterValueLabelO.Text = ResourceStrings.GetString(-782339427);
		this.FilterValueLabelO.TextAlign = ContentAlignment.TopCenter;

		this.FilterValueLabelP.BackColor = Color.White;
		this.FilterValueLabelP.Cursor = Cursors.Default;
		this.FilterValueLabelP.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.FilterValueLabelP.ForeColor = SystemColors.ControlText;
		this.FilterValueLabelP.Location = new Point(304, 60);
		this.FilterValueLabelP.Name = ResourceStrings.GetString(-782319792);
		this.FilterValueLabelP.RightToLeft = RightToLeft.No;
		this.FilterValueLabelP.Size = new Size(40, 15);
		this.FilterValueLabelP.TabIndex = 75;
		this.FilterValueLabelP.Text = ResourceStrings.GetString(-782339427);
		this.FilterValueLabelP.TextAlign = ContentAlignment.TopCenter;

		this.FilterValueLabelQ.BackColor = Color.White;
		this.FilterValueLabelQ.Cursor = Cursors.Default;
		this.FilterValueLabelQ.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.FilterValueLabelQ.ForeColor = SystemColors.ControlText;
		this.FilterValueLabelQ.Location = new Point(348, 60);
		this.FilterValueLabelQ.Name = ResourceStrings.GetString(-782319776);
		this.FilterValueLabelQ.RightToLeft = RightToLeft.No;
		this.FilterValueLabelQ.Size = new Size(40, 15);
		this.FilterValueLabelQ.TabIndex = 74;
		this.FilterValueLabelQ.Text = ResourceStrings.GetString(-782339427);
		this.FilterValueLabelQ.TextAlign = ContentAlignment.TopCenter;

		this.RowCaptionZ.BackColor = Color.FromArgb(128, 128, 128);
		this.RowCaptionZ.Cursor = Cursors.Default;
		this.RowCaptionZ.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.RowCaptionZ.ForeColor = Color.Cyan;
		this.RowCaptionZ.Location = new Point(14, 60);
		this.RowCaptionZ.Name = ResourceStrings.GetString(-782319760);
		this.RowCaptionZ.RightToLeft = RightToLeft.No;
		this.RowCaptionZ.Size = new Size(66, 15);
		this.RowCaptionZ.TabIndex = 73;
		this.RowCaptionZ.Text = ResourceStrings.GetString(-782319995);
		this.RowCaptionZ.TextAlign = ContentAlignment.TopRight;

		this.FilterValueLabelH.BackColor = Color.White;
		this.FilterValueLabelH.Cursor = Cursors.Default;
		this.FilterValueLabelH.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.FilterValueLabelH.ForeColor = SystemColors.ControlText;
		this.FilterValueLabelH.Location = new Point(172, 24);
		this.FilterValueLabelH.Name = ResourceStrings.GetString(-782319980);
		this.FilterValueLabelH.RightToLeft = RightToLeft.No;
		this.FilterValueLabelH.Size = new Size(40, 15);
		this.FilterValueLabelH.TabIndex = 40;
		this.FilterValueLabelH.Text = ResourceStrings.GetString(-782339427);
		this.FilterValueLabelH.TextAlign = ContentAlignment.TopCenter;

		this.FilterValueLabelI.BackColor = Color.White;
		this.FilterValueLabelI.Cursor = Cursors.Default;
		this.FilterValueLabelI.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.FilterValueLabelI.ForeColor = SystemColors.ControlText;
		this.FilterValueLabelI.Location = new Point(128, 24);
		this.FilterValueLabelI.Name = ResourceStrings.GetString(-782319964);
		this.FilterValueLabelI.RightToLeft = RightToLeft.No;
		this.FilterValueLabelI.Size = new Size(40, 15);
		this.FilterValueLabelI.TabIndex = 39;
		this.FilterValueLabelI.Text = ResourceStrings.GetString(-782339427);
		this.FilterValueLabelI.TextAlign = ContentAlignment.TopCenter;

		this.FilterValueLabelJ.BackColor = Color.White;
		this.FilterValueLabelJ.Cursor = Cursors.Default;
		this.FilterValueLabelJ.Font = new Font(ResourceStrings.GetString(-782348532), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.FilterValueLabelJ.ForeColor = SystemColors.ControlText;
		this.FilterValueLabelJ.Location = new Point(84, 24);
		this.FilterValueLabelJ.Name = ResourceStrings.GetString(-782319948);
		this.FilterValueLabelJ.RightToLeft = RightToLeft.No;
		this.FilterValueLabelJ.Size = new Size(40, 15);
		this.FilterValueLabelJ.TabIndex = 38;
		this.FilterValueLabelJ.Text = ResourceStrings.GetString(-782339427);
		this.FilterValueLabelJ.TextAlign = ContentAlignment.TopCenter;

		this.MainToolStrip.CanOverflow = false;
		this.MainToolStrip.Items.AddRange(new ToolStripItem[] {
			this.SaveButton,
			this.CopyButton,
			this.PrintButton,
			this.SeparatorButton,
			this.NormalModeButton,
			this.DetailModeButton,
			this.SeparatorButton2,
			this.SpectrumButton,
			this.SeparatorButton3,
			this.ParameterListButton});
		this.MainToolStrip.Location = new Point(0, 0);
		this.MainToolStrip.Name = ResourceStrings.GetString(-782346539);
		this.MainToolStrip.Size = new Size(429, 34);
		this.MainToolStrip.TabIndex = 113;

		this.SaveButton.AutoSize = false;
		this.SaveButton.Image = ((Image)(resources.GetObject(ResourceStrings.GetString(-782346711))));
		this.SaveButton.ImageScaling = ToolStripItemImageScaling.None;
		this.SaveButton.Name = ResourceStrings.GetString(-782346686);
		this.SaveButton.Size = new Size(31, 31);
		this.SaveButton.TextImageRelation = TextImageRelation.ImageAboveText;
		this.SaveButton.ToolTipText = ResourceStrings.GetString(-782366653);
		this.SaveButton.Click += new EventHandler(this.OnSaveClick);

		this.CopyButton.AutoSize = false;
		this.CopyButton.Image = ((Image)(resources.GetObject(ResourceStrings.GetString(-782316048))));
		this.CopyButton.ImageScaling = ToolStripItemImageScaling.None;
		this.CopyButton.Name = ResourceStrings.GetString(-782346631);
		this.CopyButton.Size = new Size(31, 31);
		this.CopyButton.TextImageRelation = TextImageRelation.ImageAboveText;
		this.CopyButton.ToolTipText = ResourceStrings.GetString(-782346872);
		this.CopyButton.Click += new EventHandler(this.OnCopyClick);

		this.PrintButton.AutoSize = false;
		this.PrintButton.Image = ((Image)(resources.GetObject(ResourceStrings.GetString(-782316215))));
		this.PrintButton.ImageScaling = ToolStripItemImageScaling.None;
		this.PrintButton.Name = ResourceStrings.GetString(-782346848);
		this.PrintButton.Size = new Size(31, 31);
		this.PrintButton.TextImageRelation = TextImageRelation.ImageAboveText;
		this.PrintButton.ToolTipText = ResourceStrings.GetString(-782346832);
		this.PrintButton.Click += new EventHandler(this.OnPrintClick);

		this.SeparatorButton.AutoSize = false;
		this.SeparatorButton.DisplayStyle = ToolStripItemDisplayStyle.None;
		this.SeparatorButton.Enabled = false;
		this.SeparatorButton.ImageTransparentColor = Color.Magenta;
		this.SeparatorButton.Name = ResourceStrings.GetString(-782346812);
		this.SeparatorButton.Size = new Size(10, 31);
		this.SeparatorButton.Text = ResourceStrings.GetString(-782346812);

		this.NormalModeButton.AutoSize = false;
		this.NormalModeButton.Checked = true;
		this.NormalModeButton.CheckState = CheckState.Checked;
		this.NormalModeButton.Image = ((Image)(resources.GetObject(ResourceStrings.GetString(-782341795))));
		this.NormalModeButton.ImageScaling = ToolStripItemImageScaling.None;
		this.NormalModeButton.Name = ResourceStrings.GetString(-782341783);
		this.NormalModeButton.Size = new Size(31, 31);
		this.NormalModeButton.TextImageRelation = TextImageRelation.ImageAboveText;
		this.NormalModeButton.ToolTipText = ResourceStrings.GetString(-782349176);
		this.NormalModeButton.Click += new EventHandler(this.OnNormalModeClick);

		this.DetailModeButton.AutoSize = false;
		this.DetailModeButton.Enabled = false;
		this.DetailModeButton.Image = ((Image)(resources.GetObject(ResourceStrings.GetString(-782316314))));
		this.DetailModeButton.ImageScaling = ToolStripItemImageScaling.None;
		this.DetailModeButton.Name = ResourceStrings.GetString(-782341832);
		this.DetailModeButton.Size = new Size(31, 31);
		this.DetailModeButton.TextImageRelation = TextImageRelation.ImageAboveText;
		this.DetailModeButton.ToolTipText = ResourceStrings.GetString(-782349025);
		this.DetailModeButton.Click += new EventHandler((object sender, EventArgs e) =>
		{
			if (!loading)
			{
				SetMode(1);
				RefreshDisplay();
			}
		});

		this.SeparatorButton2.AutoSize = false;
		this.SeparatorButton2.DisplayStyle = ToolStripItemDisplayStyle.None;
		this.SeparatorButton2.Enabled = false;
		this.SeparatorButton2.ImageScaling = ToolStripItemImageScaling.None;
		this.SeparatorButton2.ImageTransparentColor = Color.Magenta;
		this.SeparatorButton2.Name = ResourceStrings.GetString(-782341855);
		this.SeparatorButton2.Size = new Size(10, 31);
		this.SeparatorButton2.Text = ResourceStrings.GetString(-782341855);

		this.SpectrumButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
		this.SpectrumButton.Image = ((Image)(resources.GetObject(ResourceStrings.GetString(-782319932))));
		this.SpectrumButton.ImageScaling = ToolStripItemImageScaling.None;
		this.SpectrumButton.ImageTransparentColor = Color.Magenta;
		this.SpectrumButton.Name = ResourceStrings.GetString(-782319920);
		this.SpectrumButton.Size = new Size(28, 31);
		this.SpectrumButton.Text = ResourceStrings.GetString(-782319902);
		this.SpectrumButton.Click += new EventHandler(this.OnSpectrumClick);

		this.SeparatorButton3.AutoSize = false;
		this.SeparatorButton3.DisplayStyle = ToolStripItemDisplayStyle.Image;
		this.SeparatorButton3.Enabled = false;
		this.SeparatorButton3.ImageTransparentColor = Color.Magenta;
		this.SeparatorButton3.Name = ResourceStrings.GetString(-782312753);
		this.SeparatorButton3.Size = new Size(10, 31);
		this.SeparatorButton3.Text = ResourceStrings.GetString(-782312753);

		this.ParameterListButton.AutoSize = false;
		this.ParameterListButton.Image = ((Image)(resources.GetObject(ResourceStrings.GetString(-782312997))));
		this.ParameterListButton.ImageScaling = ToolStripItemImageScaling.None;
		this.ParameterListButton.Name = ResourceStrings.GetString(-782341871);
		this.ParameterListButton.Size = new Size(31, 31);
		this.ParameterListButton.TextImageRelation = TextImageRelation.ImageAboveText;
		this.ParameterListButton.ToolTipText = ResourceStrings.GetString(-782346338);
		this.ParameterListButton.Click += new EventHandler((object sender, EventArgs e) =>
		{
			try
			{
				List<clsParams> parameterSets = new List<clsParams>() { parameterSet };
				using (AudioParamsForm paramsForm = new AudioParamsForm(parameterSets, false))
				{
					paramsForm.ShowDialog();
				}
			}
			catch (Exception ex)
			{
				ExceptionHandler.HandleException(ex);
			}
		});

		this.StatusStrip.Font = new Font(ResourceStrings.GetString(-782348532), 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.StatusStrip.Items.AddRange(new ToolStripItem[] {
			this.StatusMessageLabel,
			this.StatusFileLabel,
			this.WarningStatusLabel});
		this.StatusStrip.Location = new Point(0, 294);
		this.StatusStrip.Name = ResourceStrings.GetString(-782346299);
		this.StatusStrip.Size = new Size(429, 23);
		this.StatusStrip.SizingGrip = false;
		this.StatusStrip.TabIndex = 114;

		this.StatusMessageLabel.AutoSize = false;
		this.StatusMessageLabel.BorderSides = ToolStripStatusLabelBorderSides.All;
		this.StatusMessageLabel.BorderStyle = Border3DStyle.RaisedInner;
		this.StatusMessageLabel.Enabled = false;
		this.StatusMessageLabel.Margin = new Padding(0);
		this.StatusMessageLabel.Name = ResourceStrings.GetString(-782361650);
		this.StatusMessageLabel.Size = new Size(67, 23);
		this.StatusMessageLabel.Click += new EventHandler(this.OnStatusClick);

		this.StatusFileLabel.BorderSides = ToolStripStatusLabelBorderSides.All;
		this.StatusFileLabel.Margin = new Padding(0);
		this.StatusFileLabel.Name = ResourceStrings.GetString(-782361574);
		this.StatusFileLabel.Size = new Size(347, 23);
		this.StatusFileLabel.Spring = true;
		this.StatusFileLabel.TextAlign = ContentAlignment.MiddleLeft;

		this.WarningStatusLabel.ForeColor = Color.Red;
		this.WarningStatusLabel.Margin = new Padding(0);
		this.WarningStatusLabel.Name = ResourceStrings.GetString(-782319886);
		this.WarningStatusLabel.Size = new Size(0, 0);
		this.WarningStatusLabel.Visible = false;

		this.NormalModeImages.ImageStream = ((ImageListStreamer)(resources.GetObject(ResourceStrings.GetString(-782346593))));
		this.NormalModeImages.TransparentColor = Color.FromArgb(255, 0, 255);
		this.NormalModeImages.Images.SetKeyName(0, ResourceStrings.GetString(-782346432));
		this.NormalModeImages.Images.SetKeyName(1, ResourceStrings.GetString(-782346435));
		this.NormalModeImages.Images.SetKeyName(2, ResourceStrings.GetString(-782346409));
		this.NormalModeImages.Images.SetKeyName(3, ResourceStrings.GetString(-782346405));
		this.NormalModeImages.Images.SetKeyName(4, ResourceStrings.GetString(-782346390));
		this.NormalModeImages.Images.SetKeyName(5, ResourceStrings.GetString(-782320116));
		this.NormalModeImages.Images.SetKeyName(6, ResourceStrings.GetString(-782341878));

		this.DetailModeImages.ImageStream = ((ImageListStreamer)(resources.GetObject(ResourceStrings.GetString(-782346480))));
		this.DetailModeImages.TransparentColor = Color.FromArgb(255, 0, 255);
		this.DetailModeImages.Images.SetKeyName(0, ResourceStrings.GetString(-782346432));
		this.DetailModeImages.Images.SetKeyName(1, ResourceStrings.GetString(-782346435));
		this.DetailModeImages.Images.SetKeyName(2, ResourceStrings.GetString(-782346409));
		this.DetailModeImages.Images.SetKeyName(3, ResourceStrings.GetString(-782346405));
		this.DetailModeImages.Images.SetKeyName(4, ResourceStrings.GetString(-782346390));
		this.DetailModeImages.Images.SetKeyName(5, ResourceStrings.GetString(-782320116));
		this.DetailModeImages.Images.SetKeyName(6, ResourceStrings.GetString(-782341878));

		this.ButtonImages.ImageStream = ((ImageListStreamer)(resources.GetObject(ResourceStrings.GetString(-782346573))));
		this.ButtonImages.TransparentColor = Color.FromArgb(255, 0, 255);
		this.ButtonImages.Images.SetKeyName(0, ResourceStrings.GetString(-782346432));
		this.ButtonImages.Images.SetKeyName(1, ResourceStrings.GetString(-782346435));
		this.ButtonImages.Images.SetKeyName(2, ResourceStrings.GetString(-782346409));
		this.ButtonImages.Images.SetKeyName(3, ResourceStrings.GetString(-782346405));
		this.ButtonImages.Images.SetKeyName(4, ResourceStrings.GetString(-782346390));
		this.ButtonImages.Images.SetKeyName(5, ResourceStrings.GetString(-782320116));
		this.ButtonImages.Images.SetKeyName(6, ResourceStrings.GetString(-782341878));

		this.AutoScaleDimensions = new SizeF(6F, 13F);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.ClientSize = new Size(429, 317);
		this.Controls.Add(this.StatusStrip);
		this.Controls.Add(this.MainToolStrip);
		this.Controls.Add(this.ResultPanel);
		this.Controls.Add(this.UnitLabelBlue);
		this.Controls.Add(this.UnitLabelBlue2);
		this.Controls.Add(this.UnitLabelBlue3);
		this.Controls.Add(this.UnitLabelBlue4);
		this.Controls.Add(this.UnitLabelBlue5);
		this.Controls.Add(this.UnitLabelBlue6);
		this.Controls.Add(this.UnitLabelBlue7);
		this.Controls.Add(this.ParameterGridPanel);
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.HelpProvider.SetHelpKeyword(this, ResourceStrings.GetString(-782320110));
		this.HelpProvider.SetHelpNavigator(this, HelpNavigator.Topic);
		this.Icon = ((Icon)(resources.GetObject(ResourceStrings.GetString(-782348694))));
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = ResourceStrings.GetString(-782320073);
		this.HelpProvider.SetShowHelp(this, true);
		this.StartPosition = FormStartPosition.CenterScreen;
		this.Text = ResourceStrings.GetString(-782320064);
		this.FormClosing += new FormClosingEventHandler(this.OnFormClosing);
		this.FormClosed += new FormClosedEventHandler((object sender, FormClosedEventArgs e) =>
		{
			cancellation.Dispose();
			calculating.Dispose();
			restartRequested.Dispose();
			ReleaseLabels();
		});
		this.Load += new EventHandler(this.OnFormLoad);
		this.Shown += new EventHandler((object sender, EventArgs e) =>
		{
			if (firstShow)
			{
				firstShow = false;
				Recalculate();
			}
		});
		this.KeyPress += new KeyPressEventHandler((object sender, KeyPressEventArgs e) =>
		{
			try
			{
				if (e.KeyChar == 3 && !calculating.IsSet)
				{
					OnCopyClick(sender, e);
				}
			}
			catch (Exception ex)
			{
				ExceptionHandler.HandleException(ex);
			}
		});
		this.ResultPanel.ResumeLayout(false);
		this.ParameterGridPanel.ResumeLayout(false);
		this.MainToolStrip.ResumeLayout(false);
		this.MainToolStrip.PerformLayout();
		this.StatusStrip.ResumeLayout(false);
		this.StatusStrip.PerformLayout();
		this.ResumeLayout(false);
		this.PerformLayout();
	}

	/// <summary>
	/// Gives the Change handler a parameterless method to marshal through ControlExtensions.Invoke
	/// onto the UI thread.
	/// </summary>
	private void RecalculateOnUiThread()
	{
		Recalculate();
	}
}
