/*
 * Fills and refreshes a channel grid from the controller's setup, and detaches from the controller
 * when the form is disposed. LoadChannelGrid builds the whole grid: row 0 is the output row, and
 * each recorder channel gets the row after it. UpdateChannelRows later recolours the selected
 * channels, in pairs when a display holds two channels, and rewrites the distance, receiver, angle
 * and probe cells. LoadChannelGrid raises isShuttingDown while it writes, and UpdateChannelRows
 * returns at once while that flag is set. Dispose calls DetachControllerEvents, which removes
 * every handler before it disposes and clears the controller.
 */
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;

using static IxvoRix.AudioFile;
using PrideRia.App.Measurement;
using PrideRia.Domain.Audio;
using PrideRia.Services;

internal sealed partial class MainForm2 : Form
{
	#region Controller (3)
	// Private-Methoden (3) 

	private void LoadChannelGrid()
	{	/* update microphone table */
		// isShuttingDown stays true for the whole fill and is reset in finally, even after an
		// exception, so UpdateChannelRows does nothing while rows are only partly written.
		try
		{	isShuttingDown = true;
			// Channel c lives at row c + 1 because row 0 is the output row, so N channels need N +
			// 1 rows; for example, 8 channels give 9 rows.
			Int32 N = controller.Sys.Recorder.MaxChannels;
			ChannelGrid.RowCount = N + 1;

			ChannelGrid.Columns[ResourceStrings.GetString(-782339322)].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
			ChannelGrid.Columns[ResourceStrings.GetString(-782339322)].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
			// This column is visible only for the in-ear receiver; UpdateChannelRows applies the
			// same rule again on every refresh.
			ChannelGrid.Columns[ResourceStrings.GetString(-782339135)].Visible = controller.Setup.Receiver == ReceiverType.InEarReceiver;

			ChannelGrid.Rows[0].HeaderCell.Value = ResourceStrings.GetString(-782339378);
			ChannelGrid.Rows[0].Cells[ResourceStrings.GetString(-782339181)].Value = controller.Setup.GainExternalOut.ToString(ResourceStrings.GetString(-782349498), Cultures.CurrentCulture);
			ChannelGrid.Rows[0].DefaultCellStyle.BackColor = System.Drawing.Color.PaleGreen;
			ChannelGrid.Rows[0].Cells[ResourceStrings.GetString(-782339082)].Style.ForeColor = System.Drawing.Color.White;
			ChannelGrid.Rows[0].Cells[ResourceStrings.GetString(-782339082)].Value = controller.Setup.PlayStimulus;
			ChannelGrid.Rows[0].Cells[ResourceStrings.GetString(-782339118)].Value = controller.Setup.SourceNo;

			for (Int16 channel = 0; channel < N; channel++)
			{	Int32 row = channel + 1;

				ChannelGrid.Rows[row].HeaderCell.ToolTipText = controller.Sys.Recorder.ChannelName(channel);
				// The header is a prefix plus the 1-based row number, so channel 0 is labelled
				// with 1.
				ChannelGrid.Rows[row].HeaderCell.Value = ResourceStrings.GetString(-782339373) + row.ToString(Cultures.CurrentCulture);
				ChannelGrid.Rows[row].Cells[ResourceStrings.GetString(-782339082)].Value = controller.Setup.Microphone(channel).Selected;
				ChannelGrid.Rows[row].Cells[ResourceStrings.GetString(-782339118)].Value = controller.Setup.Microphone(channel).ReceiverNo;
				// Rows of unselected channels are drawn grey, both in their cells and in their
				// header.
				ChannelGrid.Rows[row].DefaultCellStyle.ForeColor = controller.Setup.Microphone(channel).Selected ? System.Drawing.Color.Black : System.Drawing.Color.Gray;
				ChannelGrid.Rows[row].HeaderCell.Style.ForeColor = controller.Setup.Microphone(channel).Selected ? System.Drawing.Color.Black : System.Drawing.Color.Gray;

				Single distM = controller.Setup.Microphone(channel).SRDist;
				// A negative SRDist together with a sync measurement puts a fixed text in the
				// cell; otherwise the absolute value is shown, so -1.5 without sync appears as
				// 1.5.
				Boolean NoSR = distM < 0 && controller.SyncMeasurement;
				ChannelGrid.Rows[row].Cells[ResourceStrings.GetString(-782339163)].Value = NoSR ? ResourceStrings.GetString(-782339146) : Math.Abs(distM).ToString(ResourceStrings.GetString(-782339139), Cultures.CurrentCulture);
				ChannelGrid.Rows[row].Cells[ResourceStrings.GetString(-782339181)].Value = controller.Setup.Microphone(channel).Gain.ToString(ResourceStrings.GetString(-782349498), Cultures.CurrentCulture);
				ChannelGrid.Rows[row].Cells[ResourceStrings.GetString(-782339322)].Value = controller.Setup.Microphone(channel).Response;
				ChannelGrid.Rows[row].Cells[ResourceStrings.GetString(-782339097)].Value = controller.Setup.Microphone(channel).Angle;

				// Each channel's gain is also pushed to the VU meters, so they match the grid once
				// loading ends.
				controller.SetVuChannelGain(channel, controller.Setup.Microphone(channel).Gain);
			}
		}
		catch (Exception Ex)
		{	ExceptionHandler.HandleException(Ex);
		}
		finally { isShuttingDown = false; }
	}

	private void UpdateChannelRows()
	{	try
		{	if (isShuttingDown) return;
			// Two channels per display means the selected channels are handled as consecutive
			// pairs.
			Boolean IEM = VuMeterPresenter.GetChannelsPerDisplay(controller.Receiver) == 2;
			Color col = Color.White;

			if (IEM)
			{	col = Color.LightPink;
				// Both channels of a pair get the same colour, and the colour alternates per pair.
				// The first pair is LightPink, after which col becomes PaleTurquoise for the
				// second pair, then LightPink again. With an odd count, the last channel is
				// coloured alone.
				for (Int32 c = 0; c < controller.Setup.SelectedChannels.Count; c += 2)
				{	Int32 row = controller.Setup.SelectedChannels[c] + 1;
					// The row check skips a selected channel whose row lies beyond the grid
					// instead of throwing.
					if (row < ChannelGrid.RowCount) ChannelGrid.Rows[row].DefaultCellStyle.BackColor = col;

					if (c + 1 < controller.Setup.SelectedChannels.Count)
					{	row = controller.Setup.SelectedChannels[c + 1] + 1;
						if (row < ChannelGrid.RowCount) ChannelGrid.Rows[row].DefaultCellStyle.BackColor = col;
					}

					col = col == Color.PaleTurquoise ? Color.LightPink : Color.PaleTurquoise;
				}
			}
			else
			{	for (Int32 c = 0; c < controller.Setup.SelectedChannels.Count; c++)
				{	Int32 row = controller.Setup.SelectedChannels[c] + 1;
					if (row < ChannelGrid.RowCount) ChannelGrid.Rows[row].DefaultCellStyle.BackColor = col;
				}
			}

			for (Int32 c = 0; c < controller.Setup.SelectedChannels.Count; c++)
			{	Int32 row = controller.Setup.SelectedChannels[c] + 1;
				Single srDist = controller.Setup.Microphone(controller.Setup.SelectedChannels[c]).SRDist;
				Boolean NoSR = controller.SyncMeasurement && srDist < 0;
				// The absolute value is taken only when the fixed text will not be shown, which
				// matches how LoadChannelGrid treats the same value.
				if (!NoSR) srDist = Math.Abs(srDist);
				if (row < ChannelGrid.RowCount) ChannelGrid.Rows[row].Cells[ResourceStrings.GetString(-782339163)].Value = NoSR ? ResourceStrings.GetString(-782339146) : srDist.ToString(ResourceStrings.GetString(-782339139), Cultures.CurrentCulture);
			}

			// Receiver number and angle are refreshed for every recorder channel, selected or not.
			for (Int32 channel = 0; channel < controller.Sys.Recorder.MaxChannels; channel++)
			{	Int32 row = channel + 1;
				if (row < ChannelGrid.RowCount) ChannelGrid.Rows[row].Cells[ResourceStrings.GetString(-782339118)].Value = controller.Setup.Microphone((Int16)channel).ReceiverNo;
				if (row < ChannelGrid.RowCount) ChannelGrid.Rows[row].Cells[ResourceStrings.GetString(-782339097)].Value = controller.Setup.Microphone((Int16)channel).Angle;
			}

			if (controller.Setup.Receiver == ReceiverType.InEarReceiver)
			{	ChannelGrid.Columns[ResourceStrings.GetString(-782339135)].Visible = true;
				// Only the first channel of each pair gets an editable probe distance. The second
				// channel's cell is blanked and made read-only, so the value is entered once per
				// pair.
				for (Int32 c = 0; c < controller.Setup.SelectedChannels.Count; c += 2)
				{	Int32 row = controller.Setup.SelectedChannels[c] + 1;
					Single probeDist = controller.Setup.Microphone(controller.Setup.SelectedChannels[c]).ProbeDist;
					if (row < ChannelGrid.RowCount)
					{	ChannelGrid.Rows[row].Cells[ResourceStrings.GetString(-782339135)].Value = probeDist.ToString(ResourceStrings.GetString(-782349498), Cultures.CurrentCulture);
						ChannelGrid.Rows[row].Cells[ResourceStrings.GetString(-782339135)].ReadOnly = false;
					}

					if (c + 1 < controller.Setup.SelectedChannels.Count)
					{	row = controller.Setup.SelectedChannels[c + 1] + 1;
						if (row < ChannelGrid.RowCount)
						{	ChannelGrid.Rows[row].Cells[ResourceStrings.GetString(-782339135)].Value = string.Empty;
							ChannelGrid.Rows[row].Cells[ResourceStrings.GetString(-782339135)].ReadOnly = true;
						}
					}
				}
			}
			else ChannelGrid.Columns[ResourceStrings.GetString(-782339135)].Visible = false;
			// This re-syncs the stimulus checkbox on the output row with the setup; only a change is
			// written, as a write of the same value raises CellValueChanged under Mono (not .NET).
			if (!Equals(ChannelGrid.Rows[0].Cells[ResourceStrings.GetString(-782339082)].Value, controller.Setup.PlayStimulus))
				ChannelGrid.Rows[0].Cells[ResourceStrings.GetString(-782339082)].Value = controller.Setup.PlayStimulus;
		}
		catch (Exception Ex)
		{	ExceptionHandler.HandleException(Ex);
		}
	}

	private void ReloadSetup()
	{	try
		{	GetDeviceList();
			PopulateLevelCalibrations(null);
			PopulateSystemCalibrations();
			ChannelCombo.Enabled = !controller.Sys.Recorder.IsSlm;
			ActionButton.Enabled = !controller.Sys.Recorder.IsSlm;
		}
		catch (Exception Ex)
		{	ExceptionHandler.HandleException(Ex);
		}
	}
	#endregion Controller
	
	#region Dispose (1)
	// Protected-Methoden (1) 

	protected override void Dispose(bool disposing)
	{	if (disposing && (components != null))
		{	components.Dispose();
		}
		// Handlers are detached only on a disposing call, and before base disposal runs.
		if (disposing) DetachControllerEvents();
		base.Dispose(disposing);
	}
	#endregion Dispose
	
	#region Events (1)
	// Private-Methoden (1) 

	private void DetachControllerEvents()
	{	if (controller != null)
		{	controller.UnsubscribeSetupChanged(new System.EventHandler(OnRefreshSetups));
			// The null check together with controller = null below makes a second call do nothing.
			controller.UnsubscribeStateChanged(new EventHandler<MeasurementStateEventArgs>(OnStatusUpdate));
			controller.UnsubscribeError(new EventHandler<CalvevanErrorEventArgs>(OnDeviceError));
			controller.UnsubscribeProgress(new EventHandler<ProgressEventArgs>(OnProgress));
			controller.UnsubscribeBool(new EventHandler<BoolEventArgs>(OnTopMostChanged));
			controller.UnsubscribeTick(new System.EventHandler(OnUpdateView));

			// Removing a newly created delegate works because delegates compare equal by target
			// and method.
			controller.Sys.LevelCalUpdate -= new EventHandler(OnLevelCalibrationUpdated);
			controller.Sys.SystemCalUpdate -= new EventHandler(OnSystemCalibrationUpdated);
			controller.Sys.Recorder.RecorderUpdateEvent -= new EventHandler<CollectionEventArgs>(OnRecorderUpdated);
			controller.Sys.Player.PlayerUpdateEvent -= new EventHandler(OnPlayerUpdated);
			controller.Sys.Player.GainEvent -= new EventHandler<GainEventArgs>(OnPlayerGain);
			// The controller is disposed only after all of the form's handlers have been removed
			// from it.
			controller.Dispose();
			controller = null;
		}
	}
	#endregion Events

}
