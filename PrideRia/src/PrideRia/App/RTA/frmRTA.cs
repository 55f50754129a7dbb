/*
 * A window that runs a SpectrumAnalyzer and shows its output either as a graph or as a read-only
 * table, both docked over the same area. The constructor reads the debug setting and builds the
 * controls. Load attaches the analyser's frame and integration handlers, the graph's mouse readout
 * and the device connection handler, and Shown starts capture. Each frame is marshalled to the UI
 * thread and drawn by UpdateFrame. Setting changes follow one pattern: stop capture if it is
 * running, apply the change, restart only if it was running, then UpdateButtons redraws every
 * toolbar image from the analyser's state.
 */
using IxvoRix;
using PrideRia.App.Settings;
using PrideRia.Domain.Audio;
using PrideRia.Domain.Filter;
using PrideRia.Services;
using PrideRia.Services.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

// real time analyser
namespace PrideRia.App.RTA
{
	/// <summary>
	/// Holds no display state of its own: which button is lit, which view is visible and whether
	/// capture runs are all read back from the analyser.
	/// </summary>
	public class frmRTA : Form
	{
		/// <summary>
		/// Supplied by the caller and kept for the form's lifetime; OnClosing stops it and saves
		/// its settings but does not dispose it.
		/// </summary>
		private SpectrumAnalyzer analyzer;
		/// <summary>
		/// Counts the frames drawn by UpdateFrame; it is shown only in debug mode.
		/// </summary>
		private int updateCount;
		/// <summary>
		/// Read once at construction from the "fRTADebug" setting, defaulting to false; when true,
		/// UpdateFrame writes the drop and skip counters into the status bar.
		/// </summary>
		private bool debugMode;
		/// <summary>
		/// Only ever set, never cleared, because the form does not reopen after closing.
		/// </summary>
		private bool closing;
		private IContainer components;
		private StatusStrip statusStrip;
		private ToolStrip toolStrip;
		private AEGraph graph;
		private ToolStripStatusLabel updatesLabel;
		private ToolStripButton aboutButton;
		private ToolStripButton normalButton;
		private ToolStripButton detailsButton;
		private ToolStripButton statButton;
		/// <summary>
		/// UpdateButtons looks images up by key in these three lists. imagesAlternate has fewer
		/// keys, so it can only serve buttons whose keys it defines, such as complete, play, pause
		/// and record.
		/// </summary>
		internal ImageList imagesNormal;
		internal ImageList imagesHighlight;
		internal ImageList imagesAlternate;
		internal PrintDocument printDocument;
		private ToolStripButton closeButton;
		private ToolStripSeparator separator1;
		private ToolStripSeparator separator2;
		private ToolStripButton playButton;
		private ToolStripButton recordButton;
		private ToolStripSeparator separator4;
		private ToolStripButton micBothButton;
		private ToolStripSeparator separator3;
		private ToolStripButton saveMemoryButton;
		private ToolStripButton saveButton;
		private ToolStripButton printButton;
		internal SaveFileDialog saveFileDialog;
		internal PrintDialog printDialog;
		private ToolStripButton optionsButton;
		private ToolStripStatusLabel infoLabel;
		private ToolStripSeparator deviceSeparator;
		private ToolStripComboBox deviceComboBox;
		private ToolStripLabel deviceLabel;
		private ToolTip toolTip;
		private ToolStripButton completeButton;
		private ToolStripButton micLinButton;
		private ToolStripButton micExpButton;
		private ToolStripButton holdButton;
		private ToolStripButton stopButton;
		private ToolStripButton pauseButton;
		private ToolStripSeparator separator5;
		private DataGridView dataGridView;
		private DataGridViewTextBoxColumn colFrequency;
		private DataGridViewTextBoxColumn colMagnitude;
		private DataGridViewTextBoxColumn colFrequencyNote;
		private DataGridViewTextBoxColumn colFrequencyMin;
		private ToolStripStatusLabel congestionLabel;
		private ToolStripStatusLabel linTimeLabel;
		private HelpProvider helpProvider;
		private ToolStripSeparator displayTypeSeparator;
		private ToolStripButton tableButton;

		/// <summary>
		/// The analyser is stored before InitializeComponent because the handlers built there
		/// capture this form and read the field when they fire.
		/// </summary>
		internal frmRTA(SpectrumAnalyzer analyzer)
		  : base()
		{
			this.analyzer = analyzer;
			this.debugMode = Settings.Settings.Instance().ReadSetting("fRTADebug", false);
			this.InitializeComponent();

		}

		private void OnShown(object sender, EventArgs e)
		{
			// Capture starts only once the window is on screen; the frame and integration handlers
			// are already attached in Load, so no frame arrives before they exist.
			this.analyzer.Start();
			// Reapplies the stored band fraction so the visible view, the first redraw and the
			// button images match the analyser. Because capture is already running at this point,
			// this stops and restarts it once.
			this.ApplyBandFraction(this.analyzer.GetBandFraction());
		}

		private void OnClosing(object sender, FormClosingEventArgs e)
		{
			// Set first so that FrameReady and IntegrationDone calls already queued through Invoke
			// see the flag and skip touching controls that are being torn down.
			this.closing = true;
			SoundSystem.gSys.Manifold.ConnectionEvent -= this.Manifold_ConnectionEvent;
			// Drains pending window messages, including queued Invoke calls, before the handlers
			// are detached and the analyser is stopped.
			Application.DoEvents();
			this.analyzer.RemoveFrameReady(this.Analyzer_FrameReady);
			this.analyzer.RemoveIntegrationDone(this.Analyzer_IntegrationDone);
			this.analyzer.Stop();
			this.analyzer.SaveSettings();
		}

		/// <summary>
		/// Passes the window handle to the graph's clip and save routine; any failure is reported
		/// through ExceptionHandler instead of propagating out of the click.
		/// </summary>
		private void SaveMemoryButton_Click(object sender, EventArgs e)
		{
			try
			{
				this.graph.ClipSavePicture(this.Handle);
			}
			catch(Exception ex)
			{
				ExceptionHandler.HandleException(ex);
			}
		}

		private void PrintButton_Click(object sender, EventArgs e)
		{
			try
			{
				// Restricts the dialog to printing the whole document: no page ranges, current
				// page or selection, but printing to file is allowed.
				this.printDialog.UseEXDialog = true;
				this.printDialog.AllowCurrentPage = false;
				this.printDialog.AllowPrintToFile = true;
				this.printDialog.AllowSelection = false;
				this.printDialog.AllowSomePages = false;
				this.printDialog.ShowNetwork = true;
				this.printDialog.Document = this.printDocument;
				DialogResult result = this.printDialog.ShowDialog();
				if(result == DialogResult.OK)
				{
					// Prints the graph scaled into the page margins; an exception here is reported
					// without aborting the rest of the print job.
					PrintPageEventHandler printHandler = delegate(object printSender, PrintPageEventArgs args)
					{
						try
						{
							this.graph.PrintPicture(args.Graphics, args.MarginBounds);
						}
						catch(Exception printException)
						{
							ExceptionHandler.HandleException(printException);
						}
					};
					this.printDocument.PrintPage += printHandler;
					this.printDocument.DocumentName = "fRTA";
					// Print is called once; the printer settings already carry the requested number
					// of copies.
					this.printDocument.Print();
					// Detached after printing so the next print does not attach a second handler
					// and draw each page twice.
					this.printDocument.PrintPage -= printHandler;
				}
			}
			catch(Exception ex)
			{
				ExceptionHandler.HandleException(ex);
			}
		}

		/// <summary>
		/// Unlike the normal button, this keeps the table flag as it is, so statistical mode can be
		/// shown either as the graph or as the table.
		/// </summary>
		private void StatButton_Click(object sender, EventArgs e)
		{
			this.ApplyBandFraction(3);
		}

		private void TableButton_Click(object sender, EventArgs e)
		{
			// Clearing the table flag makes ApplyBandFraction show the graph and hide the grid,
			// while the band fraction stays unchanged.
			this.analyzer.SetShowTable(false);
			this.ApplyBandFraction(this.analyzer.GetBandFraction());
		}

		private void CompleteButton_Click(object sender, EventArgs e)
		{
			// Setting the table flag makes ApplyBandFraction show the grid and fill it
			// immediately.
			this.analyzer.SetShowTable(true);
			this.ApplyBandFraction(this.analyzer.GetBandFraction());
		}

		private void MicLinButton_Click(object sender, EventArgs e)
		{
			this.ToggleAveragingMode(SpectrumAnalyzer.AveragingMode.Linear);
		}

		private void OptionsButton_Click(object sender, EventArgs e)
		{
			try
			{
				// The analyser is stopped while the dialog is open and restarted only if it was
				// running before, so a stopped analyser stays stopped.
				bool wasRunning = this.analyzer.GetState() != SpectrumAnalyzer.ProcessState.Stopped;
				if(wasRunning)
				{
					this.analyzer.Stop();
				}
				var shapeSettingsForm = new ShapeSettingsForm(this.analyzer);
				shapeSettingsForm.ShowDialog();
				if(wasRunning)
				{
					this.analyzer.Start();
				}
				this.UpdateButtons();
			}
			catch(Exception ex)
			{
				ExceptionHandler.HandleException(ex);
			}
		}

		private void HoldButton_Click(object sender, EventArgs e)
		{
			// Max hold is toggled without stopping capture, unlike band fraction and averaging
			// changes.
			this.analyzer.SetMaxHoldEnabled(!this.analyzer.IsMaxHoldEnabled());
			this.UpdateButtons();
		}

		private void StopButton_Click(object sender, EventArgs e)
		{
			// Toggles the pending flag; while it is set, Analyzer_FrameReady skips display
			// updates, so the graph freezes while capture keeps running.
			this.analyzer.SetRefreshPending(!this.analyzer.GetRefreshPending());
			this.UpdateButtons();
		}

		private void PauseButton_Click(object sender, EventArgs e)
		{
			// Has no effect while stopped. In the running or paused state the call goes to the
			// analyser's Pause, and UpdateButtons then shows whatever state results.
			if(this.analyzer.GetState() != SpectrumAnalyzer.ProcessState.Stopped)
			{
				this.analyzer.Pause();
				this.UpdateButtons();
			}
		}

		private void RecordButton_Click(object sender, EventArgs e)
		{
			// Clicking while already stopped does nothing, which is why StopRecording can call
			// this handler at any time.
			if(this.analyzer.GetState() != SpectrumAnalyzer.ProcessState.Stopped)
			{
				this.analyzer.Stop();
				this.UpdateButtons();
			}
		}

		private void DeviceComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The list holds channels 1..MaxChannels, so the selected index is the zero based
			// channel; -1 means nothing is selected.
			short channel = (short)this.deviceComboBox.SelectedIndex;
			if(this.analyzer.GetChannel() != channel)
			{
				// The channel is changed before the stop and restart, so the next Start uses the
				// new channel.
				this.analyzer.SetChannel(channel);
				if(this.analyzer.GetState() != SpectrumAnalyzer.ProcessState.Stopped)
				{
					this.analyzer.Stop();
				}
				// Restarts whenever a valid channel is chosen, even if the analyser was stopped
				// before.
				if((int)channel >= 0)
				{
					this.analyzer.Start();
				}
				this.UpdateTitle();
			}
		}

		private void Manifold_ConnectionEvent(object sender, ConnectionEventArgs e)
		{
			// The connection event can come from outside the UI thread, so the restart is
			// marshalled onto it.
			ControlExtensions.Invoke(this, new Action(this.RestartCapture));
		}

		private void Analyzer_IntegrationDone(object sender, EventArgs e)
		{
			try
			{
				if(!this.closing)
				{
					// Analyser events may come from a capture thread; controls are only touched on
					// the UI thread.
					if(this.InvokeRequired)
					{
						// Invoke blocks the calling thread until StopRecording has run on the UI
						// thread.
						this.Invoke((MethodInvoker)this.StopRecording);
					}
					else
					{
						this.StopRecording();
					}
				}
			}
			catch(Exception ex)
			{
				ExceptionHandler.HandleException(ex);
			}
		}

		private void Analyzer_FrameReady(object sender, EventArgs e)
		{
			try
			{
				// Frames are dropped while a refresh is pending, which is how the stop button
				// freezes the display.
				if(!this.closing && !this.analyzer.GetRefreshPending())
				{
					if(this.InvokeRequired)
					{
						// Invoke is synchronous, so the capture thread waits while the graph or
						// table is redrawn.
						this.Invoke((MethodInvoker)this.UpdateFrame);
					}
					else
					{
						this.UpdateFrame();
					}
				}
			}
			catch(Exception ex)
			{
				ExceptionHandler.HandleException(ex);
			}
		}

		/// <summary>
		/// Runs only on the UI thread, reached from Analyzer_FrameReady. UpdateDisplay receives
		/// both the graph and the grid, so it can write to whichever view is active.
		/// </summary>
		private void UpdateFrame()
		{
			try
			{
				this.analyzer.UpdateDisplay(this.graph, this.dataGridView);
				this.updateCount++;
				if(this.debugMode)
				{
					// Example with the debug flag on: 3 dropped samples, 1 skipped block, 0
					// skipped frames and 250 updates show as "Updates 3/1 Drop 0 Time 250".
					this.updatesLabel.Text = "Updates " + this.analyzer.GetDroppedSamples().ToString() + "/" + this.analyzer.GetSkippedBlocks().ToString() + " Drop " + this.analyzer.GetSkippedFrames().ToString() + " Time " + this.updateCount.ToString();
				}
				if(this.analyzer.GetAveragingMode() == SpectrumAnalyzer.AveragingMode.lintint)
				{
					// Shows elapsed time with two decimals, e.g. 12.3456 is shown as "Lin-TINT:
					// 12.35ms".
					this.linTimeLabel.Text = "Lin-TINT: " + this.analyzer.GetElapsedTime().ToString("0.00") + "ms";
				}
				else
				{
					// Any other averaging mode clears the label, so no stale time remains after
					// switching away from lintint.
					this.linTimeLabel.Text = string.Empty;
				}
			}
			catch(Exception ex)
			{
				ExceptionHandler.HandleException(ex);
			}
		}

		private void StopRecording()
		{
			// Reuses the record button handler, which stops the analyser only if it is not already
			// stopped.
			this.RecordButton_Click(this, new EventArgs());
		}

		/// <summary>
		/// Band fraction values used here are 0 (normal), 1 (details) and 3 (statistical);
		/// UpdateButtons highlights a button for each.
		/// </summary>
		private void ApplyBandFraction(int bandFraction)
		{
			// Both views are docked to fill the same area, so exactly one of them is made visible,
			// chosen by the table flag.
			this.graph.Visible = !this.analyzer.GetShowTable();
			this.dataGridView.Visible = this.analyzer.GetShowTable();
			// Max hold is switched off while the band fraction changes and the saved setting is
			// restored afterwards, so the user's choice survives the change.
			bool maxHold = this.analyzer.IsMaxHoldEnabled();
			this.analyzer.SetMaxHoldEnabled(false);
			// The band fraction is changed only while the analyser is stopped, then capture
			// resumes if it was running.
			bool wasRunning = this.analyzer.GetState() != SpectrumAnalyzer.ProcessState.Stopped;
			if(wasRunning)
			{
				this.analyzer.Stop();
			}
			// Max hold is restored after the new fraction is set but before capture restarts, so
			// the restarted capture runs with the user's hold setting.
			this.analyzer.SetBandFraction(bandFraction);
			this.analyzer.SetMaxHoldEnabled(maxHold);
			if(wasRunning)
			{
				this.analyzer.Start();
			}
			// Redraws at once so the new layout appears without waiting for the next frame.
			if(this.analyzer.GetShowTable())
			{
				this.analyzer.FillTable(this.dataGridView);
			}
			else
			{
				this.analyzer.DrawGraph(this.graph);
			}
			this.UpdateButtons();
		}

		private void ToggleAveragingMode(SpectrumAnalyzer.AveragingMode mode)
		{
			bool wasRunning = this.analyzer.GetState() != SpectrumAnalyzer.ProcessState.Stopped;
			if(wasRunning)
			{
				this.analyzer.Stop();
			}
			// Clicking the active mode turns averaging off; e.g. Linear active and Lin clicked
			// gives none, while Exp clicked gives Exp.
			this.analyzer.SetAveragingMode(this.analyzer.GetAveragingMode() == mode ? SpectrumAnalyzer.AveragingMode.none : mode);
			if(wasRunning)
			{
				this.analyzer.Start();
			}
			this.UpdateButtons();
		}

		/// <summary>
		/// Each button shows its highlight image when its setting is active; image keys must exist
		/// in the matching image list.
		/// </summary>
		private void UpdateButtons()
		{
			this.normalButton.Image = this.analyzer.GetBandFraction() == 0 ? this.imagesHighlight.Images["normal"] : this.imagesNormal.Images["normal"];
			this.detailsButton.Image = this.analyzer.GetBandFraction() == 1 ? this.imagesHighlight.Images["detail"] : this.imagesNormal.Images["detail"];
			this.statButton.Image = this.analyzer.GetBandFraction() == 3 ? this.imagesHighlight.Images["statistical"] : this.imagesNormal.Images["statistical"];
			// The table button is lit while the graph is shown, that is, when the table flag is
			// false.
			this.tableButton.Image = this.analyzer.GetShowTable() ? this.imagesNormal.Images["table"] : this.imagesHighlight.Images["table"];
			// At band fraction 0 the complete button always takes its alternate image. Otherwise
			// it is lit only while the table is shown, for example fraction 1 with the table on
			// gives the highlight image.
			this.completeButton.Image = this.analyzer.GetBandFraction() == 0 ? this.imagesAlternate.Images["complete"] : this.analyzer.GetShowTable() ? this.imagesHighlight.Images["complete"] : this.imagesNormal.Images["complete"];
			this.micBothButton.Image = this.analyzer.GetAveragingMode() == SpectrumAnalyzer.AveragingMode.lintint ? this.imagesHighlight.Images["mic_both"] : this.imagesNormal.Images["mic_both"];
			this.micLinButton.Image = this.analyzer.GetAveragingMode() == SpectrumAnalyzer.AveragingMode.Linear ? this.imagesHighlight.Images["mic_lin"] : this.imagesNormal.Images["mic_lin"];
			this.micExpButton.Image = this.analyzer.GetAveragingMode() == SpectrumAnalyzer.AveragingMode.exp ? this.imagesHighlight.Images["mic_exp"] : this.imagesNormal.Images["mic_exp"];
			// Any reference mode other than 0 lights the options button.
			this.optionsButton.Image = ( ( this.analyzer.GetReferenceMode() == 0 ) ? this.imagesNormal.Images["options"] : this.imagesHighlight.Images["options"] );
			this.holdButton.Image = this.analyzer.IsMaxHoldEnabled() ? this.imagesHighlight.Images["hold"] : this.imagesNormal.Images["hold"];
			this.stopButton.Image = this.analyzer.GetRefreshPending() ? this.imagesHighlight.Images["stop"] : this.imagesNormal.Images["stop"];
			// The tooltip switches between two resource strings depending on whether the display
			// is frozen.
			this.stopButton.ToolTipText = this.analyzer.GetRefreshPending() ? Resources2.StringResource421() : Resources2.StringResource277();
			// Play, pause and record images follow the capture state; a state outside these three
			// leaves the images unchanged.
			switch(this.analyzer.GetState())
			{
				case SpectrumAnalyzer.ProcessState.Stopped:
				{
					this.playButton.Image = this.imagesNormal.Images["play"];
					this.pauseButton.Image = this.imagesAlternate.Images["pause"];
					this.recordButton.Image = this.imagesAlternate.Images["record"];
					break;
				}
				case SpectrumAnalyzer.ProcessState.Running:
				{
					this.playButton.Image = this.imagesAlternate.Images["play"];
					this.pauseButton.Image = this.imagesNormal.Images["pause"];
					this.recordButton.Image = this.imagesNormal.Images["record"];
					break;
				}
				case SpectrumAnalyzer.ProcessState.Paused:
				{
					this.playButton.Image = this.imagesNormal.Images["play"];
					this.pauseButton.Image = this.imagesHighlight.Images["pause"];
					this.recordButton.Image = this.imagesNormal.Images["record"];
					break;
				}
			}
			// The status text is rebuilt on every button refresh from the analyser's time constant
			// index.
			this.congestionLabel.Text = "Drops: " + SpectrumAnalyzer.FormatFftSize(this.analyzer.GetTimeConstantIndex());
		}

		private void FillDevices()
		{
			// BeginUpdate and EndUpdate bracket the rebuild so the list repaints once, not after
			// each added item.
			this.deviceComboBox.BeginUpdate();
			this.deviceComboBox.Items.Clear();
			// With no capture channels the list is left empty and no selection is made.
			if(SoundSystem.gSys.Recorder.MaxChannels > 0)
			{
				// Items are the one based channel numbers as shorts, e.g. MaxChannels 2 gives 1
				// and 2. This replaces the "(1)" placeholder set at design time.
				short channel = 1;
				while((int)channel <= SoundSystem.gSys.Recorder.MaxChannels)
				{
					this.deviceComboBox.Items.Add(channel);
					channel = (short)checked(channel + 1);
				}
				// Setting the index raises SelectedIndexChanged, but the handler does nothing when
				// the channel is unchanged.
				this.deviceComboBox.SelectedIndex = Math.Min((int)this.analyzer.GetChannel(), this.deviceComboBox.Items.Count - 1);
			}
			this.deviceComboBox.EndUpdate();
		}

		private void UpdateTitle()
		{
			// Channels are zero based internally and shown one based, e.g. channel 0 shows as 1.
			this.Text = Resources2.StringResource362() + (checked(this.analyzer.GetChannel() + 1)).ToString();
		}

		protected override void Dispose(bool disposing)
		{
			// components owns the image lists and tooltip and disposes them with the form.
			if(disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds every control and wires its handler. The save handler writes the graph to the
		/// chosen file and remembers its folder as the data directory, even if the file name is
		/// empty. The Load handler, which runs before Shown, attaches the analyser events and the
		/// device connection event, both of which OnClosing removes. It also sets the title, fills
		/// the device list and adds a mouse readout that shows a filter name when the band fraction
		/// is not 0 and a number in Hz when it is.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(frmRTA));
			DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle rowStyle = new DataGridViewCellStyle();
			this.statusStrip = new StatusStrip();
			this.updatesLabel = new ToolStripStatusLabel();
			this.infoLabel = new ToolStripStatusLabel();
			this.congestionLabel = new ToolStripStatusLabel();
			this.linTimeLabel = new ToolStripStatusLabel();
			this.toolStrip = new ToolStrip();
			this.closeButton = new ToolStripButton();
			this.saveMemoryButton = new ToolStripButton();
			this.saveButton = new ToolStripButton();
			this.printButton = new ToolStripButton();
			this.separator1 = new ToolStripSeparator();
			this.detailsButton = new ToolStripButton();
			this.statButton = new ToolStripButton();
			this.normalButton = new ToolStripButton();
			this.displayTypeSeparator = new ToolStripSeparator();
			this.tableButton = new ToolStripButton();
			this.completeButton = new ToolStripButton();
			this.separator2 = new ToolStripSeparator();
			this.micBothButton = new ToolStripButton();
			this.micLinButton = new ToolStripButton();
			this.micExpButton = new ToolStripButton();
			this.separator5 = new ToolStripSeparator();
			this.optionsButton = new ToolStripButton();
			this.holdButton = new ToolStripButton();
			this.stopButton = new ToolStripButton();
			this.separator3 = new ToolStripSeparator();
			this.playButton = new ToolStripButton();
			this.pauseButton = new ToolStripButton();
			this.recordButton = new ToolStripButton();
			this.separator4 = new ToolStripSeparator();
			this.aboutButton = new ToolStripButton();
			this.deviceLabel = new ToolStripLabel();
			this.deviceComboBox = new ToolStripComboBox();
			this.deviceSeparator = new ToolStripSeparator();
			this.imagesNormal = new ImageList(this.components);
			this.imagesHighlight = new ImageList(this.components);
			this.imagesAlternate = new ImageList(this.components);
			this.printDocument = new PrintDocument();
			this.saveFileDialog = new SaveFileDialog();
			this.printDialog = new PrintDialog();
			this.toolTip = new ToolTip(this.components);
			this.dataGridView = new DataGridView();
			this.colFrequency = new DataGridViewTextBoxColumn();
			this.colMagnitude = new DataGridViewTextBoxColumn();
			this.colFrequencyNote = new DataGridViewTextBoxColumn();
			this.colFrequencyMin = new DataGridViewTextBoxColumn();
			this.helpProvider = new HelpProvider();
			this.graph = new AEGraph();
			this.statusStrip.SuspendLayout();
			this.toolStrip.SuspendLayout();
			((ISupportInitialize)this.dataGridView).BeginInit();
			base.SuspendLayout();
			this.statusStrip.Items.AddRange(new ToolStripItem[] {
				this.updatesLabel,
				this.infoLabel,
				this.congestionLabel,
				this.linTimeLabel
			});
			this.statusStrip.Location = new Point(0, 555);
			this.statusStrip.Name = "appStatusBar";
			this.statusStrip.ShowItemToolTips = true;
			this.statusStrip.Size = new Size(748, 22);
			this.statusStrip.TabIndex = 1;
			this.statusStrip.Text = "StatusStrip1";
			this.updatesLabel.AutoToolTip = true;
			this.updatesLabel.BorderSides = ToolStripStatusLabelBorderSides.All;
			this.updatesLabel.BorderStyle = Border3DStyle.SunkenOuter;
			this.updatesLabel.Name = "fRTAUpdates";
			this.updatesLabel.Size = new Size(4, 17);
			this.updatesLabel.ToolTipText = "fRTAUpdates";
			this.infoLabel.BorderSides = ToolStripStatusLabelBorderSides.All;
			this.infoLabel.BorderStyle = Border3DStyle.SunkenOuter;
			this.infoLabel.Name = "fRTAInfo";
			this.infoLabel.Size = new Size(4, 17);
			this.congestionLabel.BorderSides = ToolStripStatusLabelBorderSides.All;
			this.congestionLabel.BorderStyle = Border3DStyle.SunkenOuter;
			this.congestionLabel.Name = "fRTAConjestion";
			this.congestionLabel.Size = new Size(4, 17);
			this.linTimeLabel.BorderSides = ToolStripStatusLabelBorderSides.All;
			this.linTimeLabel.BorderStyle = Border3DStyle.SunkenOuter;
			this.linTimeLabel.Name = "fRTALinTIME";
			this.linTimeLabel.Size = new Size(4, 17);
			this.toolStrip.Items.AddRange(new ToolStripItem[] {
				this.closeButton,
				this.saveMemoryButton,
				this.saveButton,
				this.printButton,
				this.separator1,
				this.detailsButton,
				this.statButton,
				this.normalButton,
				this.displayTypeSeparator,
				this.tableButton,
				this.completeButton,
				this.separator2,
				this.micBothButton,
				this.micLinButton,
				this.micExpButton,
				this.separator5,
				this.optionsButton,
				this.holdButton,
				this.stopButton,
				this.separator3,
				this.playButton,
				this.pauseButton,
				this.recordButton,
				this.separator4,
				this.aboutButton,
				this.deviceLabel,
				this.deviceComboBox,
				this.deviceSeparator
			});
			this.toolStrip.Location = new Point(0, 0);
			this.toolStrip.Name = "fRTAMenu";
			this.toolStrip.Size = new Size(748, 34);
			this.toolStrip.TabIndex = 2;
			this.toolStrip.Text = "tbrRTA";
			this.closeButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.closeButton.Image = (Image)resources.GetObject("fRTAmiToolClose.Image");
			this.closeButton.ImageScaling = ToolStripItemImageScaling.None;
			this.closeButton.ImageTransparentColor = Color.Magenta;
			this.closeButton.Name = "fRTAmiClose";
			this.closeButton.Size = new Size(28, 31);
			this.closeButton.Text = "Close";
			this.closeButton.Click += delegate(object sender, EventArgs e)
			{
				this.Close();
			};
			this.saveMemoryButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.saveMemoryButton.Image = (Image)resources.GetObject("fRTAmiSaveMemory.Image");
			this.saveMemoryButton.ImageScaling = ToolStripItemImageScaling.None;
			this.saveMemoryButton.ImageTransparentColor = Color.Magenta;
			this.saveMemoryButton.Name = "fRTAmiSaveMemory";
			this.saveMemoryButton.Size = new Size(28, 31);
			this.saveMemoryButton.ToolTipText = "Save Graph/Data";
			this.saveMemoryButton.Click += new EventHandler(this.SaveMemoryButton_Click);
			this.saveButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.saveButton.Image = (Image)resources.GetObject("fRTAmiToolSave.Image");
			this.saveButton.ImageScaling = ToolStripItemImageScaling.None;
			this.saveButton.ImageTransparentColor = Color.Magenta;
			this.saveButton.Name = "fRTAmiSave";
			this.saveButton.Size = new Size(28, 31);
			this.saveButton.Text = "Save";
			this.saveButton.Click += delegate(object sender, EventArgs e)
			{
				try
				{
					this.saveFileDialog.Title = "Save Audio Measurement - Real Time Analyzer";
					this.saveFileDialog.FileName = "fRTA";
					this.saveFileDialog.Filter = "Audio Measurement - RTA (*.mrtx)|*.mrtx|All (*.*)|*.*";
					this.saveFileDialog.FilterIndex = 1;
					this.saveFileDialog.InitialDirectory = Settings.Settings.Instance().DataDir;
					this.saveFileDialog.OverwritePrompt = true;
					this.saveFileDialog.AddExtension = true;
					this.saveFileDialog.AutoUpgradeEnabled = true;
					this.saveFileDialog.DefaultExt = "mrtx";
					this.saveFileDialog.RestoreDirectory = true;
					DialogResult result = this.saveFileDialog.ShowDialog();
					if(result == DialogResult.OK)
					{
						Settings.Settings.Instance().DataDir = Path.GetDirectoryName(this.saveFileDialog.FileName);
						if(!string.IsNullOrEmpty(this.saveFileDialog.FileName))
						{
							this.graph.Save(this.saveFileDialog.FileName);
						}
					}
				}
				catch(Exception ex)
				{
					ExceptionHandler.HandleException(ex);
				}
			};
			this.printButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.printButton.Image = (Image)resources.GetObject("fRTAmiPrint.Image");
			this.printButton.ImageScaling = ToolStripItemImageScaling.None;
			this.printButton.ImageTransparentColor = Color.Magenta;
			this.printButton.Name = "fRTAmiPrint";
			this.printButton.Size = new Size(28, 31);
			this.printButton.ToolTipText = "Print";
			this.printButton.Click += new EventHandler(this.PrintButton_Click);
			this.separator1.AutoSize = false;
			this.separator1.Name = "fRTASep1";
			this.separator1.Size = new Size(10, 34);
			this.detailsButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.detailsButton.Image = (Image)resources.GetObject("fRTAmiToolView.Image");
			this.detailsButton.ImageScaling = ToolStripItemImageScaling.None;
			this.detailsButton.ImageTransparentColor = Color.Magenta;
			this.detailsButton.Name = "fRTAmiDetails";
			this.detailsButton.Size = new Size(28, 31);
			this.detailsButton.Text = "Details";
			this.detailsButton.ToolTipText = "Details";
			this.detailsButton.Click += delegate(object sender, EventArgs e)
			{
				this.ApplyBandFraction(1);
			};
			this.statButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.statButton.Image = (Image)resources.GetObject("fRTAmiToolStat.Image");
			this.statButton.ImageScaling = ToolStripItemImageScaling.None;
			this.statButton.ImageTransparentColor = Color.Magenta;
			this.statButton.Name = "fRTAmiStat";
			this.statButton.Size = new Size(28, 31);
			this.statButton.ToolTipText = "Stat";
			this.statButton.Click += new EventHandler(this.StatButton_Click);
			this.normalButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.normalButton.Image = (Image)resources.GetObject("fRTAmiHold.Image");
			this.normalButton.ImageScaling = ToolStripItemImageScaling.None;
			this.normalButton.ImageTransparentColor = Color.Magenta;
			this.normalButton.Name = "fRTAmiNorm";
			this.normalButton.Size = new Size(28, 31);
			this.normalButton.ToolTipText = "Normal";
			this.normalButton.Click += delegate(object sender, EventArgs e)
			{
				this.analyzer.SetShowTable(false);
				this.ApplyBandFraction(0);
			};
			this.displayTypeSeparator.Name = "fRTASepDisplayType";
			this.displayTypeSeparator.Size = new Size(6, 34);
			this.tableButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.tableButton.Image = (Image)resources.GetObject("fRTAmiToolTable.Image");
			this.tableButton.ImageScaling = ToolStripItemImageScaling.None;
			this.tableButton.ImageTransparentColor = Color.Magenta;
			this.tableButton.Name = "fRTAmiTable";
			this.tableButton.Size = new Size(28, 31);
			this.tableButton.ToolTipText = "Table";
			this.tableButton.Click += new EventHandler(this.TableButton_Click);
			this.completeButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.completeButton.Image = (Image)resources.GetObject("fRTAmiDump.Image");
			this.completeButton.ImageScaling = ToolStripItemImageScaling.None;
			this.completeButton.ImageTransparentColor = Color.Magenta;
			this.completeButton.Name = "fRTAmiCompleteDump";
			this.completeButton.Size = new Size(28, 31);
			this.completeButton.ToolTipText = "Trace";
			this.completeButton.Click += new EventHandler(this.CompleteButton_Click);
			this.separator2.AutoSize = false;
			this.separator2.Name = "fRTASep2";
			this.separator2.Size = new Size(10, 34);
			this.micBothButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.micBothButton.Image = (Image)resources.GetObject("fRTAmiToolMicBoth.Image");
			this.micBothButton.ImageScaling = ToolStripItemImageScaling.None;
			this.micBothButton.ImageTransparentColor = Color.Magenta;
			this.micBothButton.Name = "fRTAmiMicBoth";
			this.micBothButton.Size = new Size(28, 31);
			this.micBothButton.Text = "RTAFreq";
			this.micBothButton.ToolTipText = "TINT - Lin - Exp";
			this.micBothButton.Click += delegate(object sender, EventArgs e)
			{
				this.ToggleAveragingMode(SpectrumAnalyzer.AveragingMode.lintint);
			};
			this.micLinButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.micLinButton.Image = (Image)resources.GetObject("fRTAmiMicLin.Image");
			this.micLinButton.ImageScaling = ToolStripItemImageScaling.None;
			this.micLinButton.ImageTransparentColor = Color.Magenta;
			this.micLinButton.Name = "fRTAmiMicLin";
			this.micLinButton.Size = new Size(28, 31);
			this.micLinButton.ToolTipText = "Lin";
			this.micLinButton.Click += new EventHandler(this.MicLinButton_Click);
			this.micExpButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.micExpButton.Image = (Image)resources.GetObject("fRTAmiMicExp.Image");
			this.micExpButton.ImageScaling = ToolStripItemImageScaling.None;
			this.micExpButton.ImageTransparentColor = Color.Magenta;
			this.micExpButton.Name = "fRTAmiMicExp";
			this.micExpButton.Size = new Size(28, 31);
			this.micExpButton.ToolTipText = "Exp";
			this.micExpButton.Click += delegate(object sender, EventArgs e)
			{
				this.ToggleAveragingMode(SpectrumAnalyzer.AveragingMode.exp);
			};
			this.separator5.AutoSize = false;
			this.separator5.Name = "fRTASep5";
			this.separator5.Size = new Size(10, 34);
			this.optionsButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.optionsButton.Image = (Image)resources.GetObject("fRTAmiToolOptions.Image");
			this.optionsButton.ImageScaling = ToolStripItemImageScaling.None;
			this.optionsButton.ImageTransparentColor = Color.Magenta;
			this.optionsButton.Name = "fRTAmiOptions";
			this.optionsButton.Size = new Size(28, 31);
			this.optionsButton.ToolTipText = "Options";
			this.optionsButton.Click += new EventHandler(this.OptionsButton_Click);
			this.holdButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.holdButton.Image = (Image)resources.GetObject("fRTAmiHold.Image1");
			this.holdButton.ImageScaling = ToolStripItemImageScaling.None;
			this.holdButton.ImageTransparentColor = Color.Magenta;
			this.holdButton.Name = "fRTAmiHold";
			this.holdButton.Size = new Size(28, 31);
			this.holdButton.ToolTipText = "Hold";
			this.holdButton.Click += new EventHandler(this.HoldButton_Click);
			this.stopButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.stopButton.Image = (Image)resources.GetObject("fRTAmiStop.Image");
			this.stopButton.ImageScaling = ToolStripItemImageScaling.None;
			this.stopButton.ImageTransparentColor = Color.Magenta;
			this.stopButton.Name = "fRTAmiStop";
			this.stopButton.Size = new Size(28, 31);
			this.stopButton.ToolTipText = "Pause";
			this.stopButton.Click += new EventHandler(this.StopButton_Click);
			this.separator3.AutoSize = false;
			this.separator3.Name = "fRTASep3";
			this.separator3.Size = new Size(10, 34);
			this.playButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.playButton.Image = (Image)resources.GetObject("fRTAmiRecord.Image");
			this.playButton.ImageScaling = ToolStripItemImageScaling.None;
			this.playButton.ImageTransparentColor = Color.Magenta;
			this.playButton.Name = "fRTAmiPlay";
			this.playButton.Size = new Size(28, 31);
			this.playButton.Text = "Play";
			this.playButton.Click += delegate(object sender, EventArgs e)
			{
				if(this.analyzer.GetState() != SpectrumAnalyzer.ProcessState.Running)
				{
					this.analyzer.Start();
					this.UpdateButtons();
				}
			};
			this.pauseButton.AutoSize = false;
			this.pauseButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.pauseButton.Image = (Image)resources.GetObject("fRTAmiPlay.Image");
			this.pauseButton.ImageScaling = ToolStripItemImageScaling.None;
			this.pauseButton.ImageTransparentColor = Color.Magenta;
			this.pauseButton.Name = "fRTAmiPause";
			this.pauseButton.Size = new Size(28, 31);
			this.pauseButton.ToolTipText = "Wait";
			this.pauseButton.Click += new EventHandler(this.PauseButton_Click);
			this.recordButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.recordButton.Image = (Image)resources.GetObject("fRTAmiPause.Image");
			this.recordButton.ImageScaling = ToolStripItemImageScaling.None;
			this.recordButton.ImageTransparentColor = Color.Magenta;
			this.recordButton.Name = "fRTAmiRecord";
			this.recordButton.Size = new Size(28, 31);
			this.recordButton.Text = "Record";
			this.recordButton.Click += new EventHandler(this.RecordButton_Click);
			this.separator4.AutoSize = false;
			this.separator4.Name = "fRTASep4";
			this.separator4.Size = new Size(10, 34);
			this.aboutButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.aboutButton.Image = (Image)resources.GetObject("fRTAmiHelp.Image");
			this.aboutButton.ImageScaling = ToolStripItemImageScaling.None;
			this.aboutButton.ImageTransparentColor = Color.Magenta;
			this.aboutButton.Name = "fRTAmiAbout";
			this.aboutButton.Size = new Size(28, 31);
			this.aboutButton.Text = "&About...";
			this.aboutButton.ToolTipText = "About...";
			this.aboutButton.Click += delegate(object sender, EventArgs e)
			{
				try
				{
					bool wasRunning = this.analyzer.GetState() != SpectrumAnalyzer.ProcessState.Stopped;
					if(wasRunning)
					{
						this.analyzer.Stop();
					}
					SettingsForm settingsForm = new SettingsForm(this.analyzer);
					settingsForm.ShowDialog();
					if(wasRunning)
					{
						this.analyzer.Start();
					}
					this.UpdateButtons();
				}
				catch(Exception ex)
				{
					ExceptionHandler.HandleException(ex);
				}
			};
			this.deviceLabel.AutoSize = false;
			this.deviceLabel.Name = "fRTALblDevices";
			this.deviceLabel.Size = new Size(31, 31);
			this.deviceLabel.Text = "Device";
			this.deviceLabel.TextAlign = ContentAlignment.MiddleRight;
			this.deviceComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.deviceComboBox.FlatStyle = FlatStyle.System;
			this.deviceComboBox.Items.AddRange(new object[] {
				"(1)"
			});
			this.deviceComboBox.Name = "fRTAmiDevice";
			this.deviceComboBox.Size = new Size(75, 34);
			this.deviceComboBox.ToolTipText = "Choose capture device";
			this.deviceComboBox.SelectedIndexChanged += new EventHandler(this.DeviceComboBox_SelectedIndexChanged);
			this.deviceSeparator.Name = "fRTASepDevices";
			this.deviceSeparator.Size = new Size(6, 34);
			this.imagesNormal.ImageStream = (ImageListStreamer)resources.GetObject("fRTAILToolBitmap.ImageStream");
			this.imagesNormal.TransparentColor = Color.FromArgb(255, 0, 255);
			this.imagesNormal.Images.SetKeyName(0, "close");
			this.imagesNormal.Images.SetKeyName(1, "save");
			this.imagesNormal.Images.SetKeyName(2, "print");
			this.imagesNormal.Images.SetKeyName(3, "normal");
			this.imagesNormal.Images.SetKeyName(4, "detail");
			this.imagesNormal.Images.SetKeyName(5, "statistical");
			this.imagesNormal.Images.SetKeyName(6, "table");
			this.imagesNormal.Images.SetKeyName(7, "complete");
			this.imagesNormal.Images.SetKeyName(8, "mic_both");
			this.imagesNormal.Images.SetKeyName(9, "mic_lin");
			this.imagesNormal.Images.SetKeyName(10, "mic_exp");
			this.imagesNormal.Images.SetKeyName(11, "options");
			this.imagesNormal.Images.SetKeyName(12, "hold");
			this.imagesNormal.Images.SetKeyName(13, "help");
			this.imagesNormal.Images.SetKeyName(14, "stop");
			this.imagesNormal.Images.SetKeyName(15, "play");
			this.imagesNormal.Images.SetKeyName(16, "pause");
			this.imagesNormal.Images.SetKeyName(17, "record");
			this.imagesNormal.Images.SetKeyName(18, "close_active");
			this.imagesHighlight.ImageStream = (ImageListStreamer)resources.GetObject("fRTAImageList.ImageStream");
			this.imagesHighlight.TransparentColor = Color.Fuchsia;
			this.imagesHighlight.Images.SetKeyName(0, "close");
			this.imagesHighlight.Images.SetKeyName(1, "save");
			this.imagesHighlight.Images.SetKeyName(2, "print");
			this.imagesHighlight.Images.SetKeyName(3, "normal");
			this.imagesHighlight.Images.SetKeyName(4, "detail");
			this.imagesHighlight.Images.SetKeyName(5, "statistical");
			this.imagesHighlight.Images.SetKeyName(6, "table");
			this.imagesHighlight.Images.SetKeyName(7, "complete");
			this.imagesHighlight.Images.SetKeyName(8, "mic_both");
			this.imagesHighlight.Images.SetKeyName(9, "mic_lin");
			this.imagesHighlight.Images.SetKeyName(10, "mic_exp");
			this.imagesHighlight.Images.SetKeyName(11, "options");
			this.imagesHighlight.Images.SetKeyName(12, "hold");
			this.imagesHighlight.Images.SetKeyName(13, "help");
			this.imagesHighlight.Images.SetKeyName(14, "stop");
			this.imagesHighlight.Images.SetKeyName(15, "play");
			this.imagesHighlight.Images.SetKeyName(16, "pause");
			this.imagesHighlight.Images.SetKeyName(17, "record");
			this.imagesHighlight.Images.SetKeyName(18, "close_pressed");
			this.imagesAlternate.ImageStream = (ImageListStreamer)resources.GetObject("fRTAImageList2.ImageStream");
			this.imagesAlternate.TransparentColor = Color.FromArgb(255, 0, 255);
			this.imagesAlternate.Images.SetKeyName(0, "close");
			this.imagesAlternate.Images.SetKeyName(1, "save");
			this.imagesAlternate.Images.SetKeyName(2, "print");
			this.imagesAlternate.Images.SetKeyName(3, "table");
			this.imagesAlternate.Images.SetKeyName(4, "complete");
			this.imagesAlternate.Images.SetKeyName(5, "mic_both");
			this.imagesAlternate.Images.SetKeyName(6, "mic_lin");
			this.imagesAlternate.Images.SetKeyName(7, "mic_exp");
			this.imagesAlternate.Images.SetKeyName(8, "hold");
			this.imagesAlternate.Images.SetKeyName(9, "stop");
			this.imagesAlternate.Images.SetKeyName(10, "play");
			this.imagesAlternate.Images.SetKeyName(11, "pause");
			this.imagesAlternate.Images.SetKeyName(12, "record");
			this.saveFileDialog.DefaultExt = "txt";
			this.saveFileDialog.Title = "Save Audio Measurement - Real Time Analyzer (";
			this.dataGridView.AllowUserToAddRows = false;
			this.dataGridView.AllowUserToDeleteRows = false;
			this.dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
			this.dataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
			headerStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			headerStyle.BackColor = SystemColors.Control;
			headerStyle.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			headerStyle.ForeColor = SystemColors.WindowText;
			headerStyle.SelectionBackColor = SystemColors.Highlight;
			headerStyle.SelectionForeColor = SystemColors.HighlightText;
			headerStyle.WrapMode = DataGridViewTriState.False;
			this.dataGridView.ColumnHeadersDefaultCellStyle = headerStyle;
			this.dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView.Columns.AddRange(new DataGridViewColumn[] {
				this.colFrequency,
				this.colMagnitude,
				this.colFrequencyNote,
				this.colFrequencyMin
			});
			this.dataGridView.Dock = DockStyle.Fill;
			this.dataGridView.Location = new Point(0, 34);
			this.dataGridView.MultiSelect = false;
			this.dataGridView.Name = "fRTADataGridView";
			this.dataGridView.ReadOnly = true;
			rowStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			this.dataGridView.RowsDefaultCellStyle = rowStyle;
			this.dataGridView.ScrollBars = ScrollBars.Vertical;
			this.dataGridView.Size = new Size(748, 521);
			this.dataGridView.TabIndex = 4;
			this.dataGridView.Visible = false;
			this.colFrequency.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			this.colFrequency.Frozen = true;
			this.colFrequency.HeaderText = "Frequency [Hz]";
			this.colFrequency.Name = "ColFrequency";
			this.colFrequency.ReadOnly = true;
			this.colFrequency.Width = 104;
			this.colMagnitude.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			this.colMagnitude.HeaderText = "Magnitude";
			this.colMagnitude.Name = "ColMagnitude";
			this.colMagnitude.ReadOnly = true;
			this.colMagnitude.Width = 84;
			this.colFrequencyNote.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			this.colFrequencyNote.HeaderText = "Frequency [Note]";
			this.colFrequencyNote.Name = "ColFrequencyNote";
			this.colFrequencyNote.ReadOnly = true;
			this.colFrequencyNote.Visible = false;
			this.colFrequencyNote.Width = 104;
			this.colFrequencyMin.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			this.colFrequencyMin.HeaderText = "Frequency [min]";
			this.colFrequencyMin.Name = "ColFrequencyMin";
			this.colFrequencyMin.ReadOnly = true;
			this.colFrequencyMin.Visible = false;
			this.colFrequencyMin.Width = 74;
			this.helpProvider.HelpNamespace = "C:\\Users\\user\\Documents\\Backup\\CalvevanTD\\AppRTA\\Documentation\\Calvevan2HTMLHelp.chm";
			this.graph.AutoScaleDelay = 0;
			this.graph.BorderStyle = BorderStyle.FixedSingle;
			this.graph.Dock = DockStyle.Fill;
			this.graph.GridColor = Color.Empty;
			this.graph.Location = new Point(0, 34);
			this.graph.Name = "fRTAGraphView";
			this.graph.ShowGrid = false;
			this.graph.ShowLegend = false;
			this.graph.Size = new Size(748, 521);
			this.graph.TabIndex = 3;
			this.graph.Title1 = null;
			this.graph.Title2 = null;
			this.graph.Weighting = default(FilterId);
			this.graph.Xlabel = null;
			this.graph.XMax = 0.0;
			this.graph.XMin = 0.0;
			this.graph.XScaleType = AEGraph.ScaleTypeX.none;
			this.graph.YAutoHold = false;
			this.graph.YAutoMax = false;
			this.graph.YAutoMin = false;
			this.graph.Ylabel = null;
			this.graph.YMax = 0.0;
			this.graph.YMin = 0.0;
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(748, 577);
			base.Controls.Add(this.dataGridView);
			base.Controls.Add(this.graph);
			base.Controls.Add(this.toolStrip);
			base.Controls.Add(this.statusStrip);
			this.helpProvider.SetHelpKeyword(this, "hid_rta");
			this.helpProvider.SetHelpNavigator(this, HelpNavigator.Topic);
			base.Icon = (Icon)resources.GetObject("$this.Icon");
			base.Name = "fRTA";
			this.helpProvider.SetShowHelp(this, true);
			base.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "fRTA";
			base.FormClosing += new FormClosingEventHandler(this.OnClosing);
			base.Load += delegate(object sender, EventArgs e)
			{
				this.analyzer.AddFrameReady(this.Analyzer_FrameReady);
				this.analyzer.AddIntegrationDone(this.Analyzer_IntegrationDone);
				this.graph.GraphMouseMove += new EventHandler<AEGraph.MouseMoveEventArgs>(delegate(object source, AEGraph.MouseMoveEventArgs args)
				{
					string frequencyText;
					if(this.analyzer.GetBandFraction() != 0)
					{
						frequencyText = FilterSupport.GetFilterText((FilterId)((int)args.X));
					}
					else
					{
						frequencyText = string.Format("{0:#}0 Hz", args.X);
					}
					this.infoLabel.Text = "Freq: " + frequencyText + " Mag: " + string.Format("{0:0.## dB}", args.Y);
				});
				this.graph.Cursor = Cursors.Cross;
				this.UpdateTitle();
				this.FillDevices();
				SoundSystem.gSys.Manifold.ConnectionEvent += new EventHandler<ConnectionEventArgs>(this.Manifold_ConnectionEvent);
			};
			base.Shown += new EventHandler(this.OnShown);
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			((ISupportInitialize)this.dataGridView).EndInit();
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		/// <summary>
		/// Runs on the UI thread, reached through Invoke from Manifold_ConnectionEvent.
		/// </summary>
		private void RestartCapture()
		{
			// The device list is rebuilt first because a connection change can alter the number of
			// capture channels.
			this.FillDevices();
			// Capture is restarted unconditionally so it picks up the changed devices.
			this.analyzer.Stop();
			// Starts even if the user had stopped or paused capture before the connection change.
			this.analyzer.Start();
		}
	}
}
