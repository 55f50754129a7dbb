/*
 * Runs the single measurement-setup window. Its event handlers copy values between the controls
 * and `controller.Setup`, and send play, stop, calibration and recorder commands to `controller`
 * and its `Sys`. The `suppressUpdates` flag is set while controls are filled from code, so
 * handlers that check it do not write those values back into the setup. When a different preset is
 * selected, the old controller's events are detached, the sound system is rebuilt and a new
 * controller is attached before the controls are reloaded. Closing stops any measurement, saves
 * layout and settings, and clears the static instance so the next `GetInstance` builds a fresh
 * form.
 */
using PrideRia.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Data;
using PrideRia.Domain.Stimulus;
using PrideRia.Domain.Audio;
using System.Threading;
using System.Drawing;
using IxvoRix;
using PrideRia.Domain;
using PrideRia.Services.UI;
using PrideRia.App.Measurement;
using static IxvoRix.AudioFile;

internal sealed partial class MainForm2 : Form
{
    /// <summary>
    /// Guards the change handlers. It is true from construction until a preset is loaded in
    /// `OnSetupSelected`, which also sets it again while it refills the controls. Handlers that
    /// test it skip all writes to the setup while it is true.
    /// </summary>
    private bool suppressUpdates;
    private bool isRefreshing;
    /// <summary>
    /// Source of `Setup` (the values being edited) and `Sys` (recorder and player).
    /// `OnSetupSelected` replaces it through `AttachController`, so handlers must read it each time
    /// rather than keep a copy.
    /// </summary>
    private Controller controller;
    private TabControlHelper tabHelper;
    private bool isShuttingDown;
    private IContainer components;
    internal ToolTip HelpToolTip;
    internal ComboBox ModeCombo;
    internal ComboBox ChannelCombo;
    internal TextBox HumidityBox;
    internal TextBox PressureBox;
    internal TextBox TemperatureBox;
    internal TextBox CommentsBox;
    internal TextBox CopyrightBox;
    internal TextBox EngineerBox;
    internal CheckBox ExtraOptionCheck;
    internal CheckBox FullScreenCheck;
    internal TextBox CountDownBox;
    internal TextBox MeasurementCountBox;
    internal TextBox TriggerLevelBox;
    internal ComboBox ReceiverCombo;
    internal NumericUpDown PreAverageUpDown;
    internal Button PlayButton;
    internal TrackBar VolumeTrack;
    internal ComboBox LengthCombo;
    internal Button OpenButton;
    internal ComboBox FilterCombo;
    internal Button ResetButton;
    internal Button CloseButton;
    internal Button CancelButton;
    internal TabPage SetupTab;
    internal Label SetupLabelA;
    internal Label SetupLabelB;
    internal TabControl MainTabs;
    internal TabPage EnvironmentTab;
    internal Label EnvironmentLabelA;
    internal Label EnvironmentLabelB;
    internal Label EnvironmentLabelC;
    internal TabPage RecorderTab;
    internal Label TriggerLabelA;
    internal Label TriggerLabelB;
    internal Label TriggerLabelC;
    internal TabPage CalibrationTab;
    internal Label ProjectLabelA;
    internal Label AutoMeasureLabel;
    internal Label CountLabel;
    internal HelpProvider HelpProvider;
    internal ToolStripStatusLabel StatusLabel;
    internal ToolStripStatusLabel StatusDetailLabel;
    internal ToolStripProgressBar ProgressBar;
    internal GroupBox ChannelGroup;
    internal Label PreAverageLabel;
    internal ToolStripStatusLabel StopStatusLabel;
    internal Label StimulusLabelTitle;
    internal Label volumeLabel;
    internal StatusStrip StatusStrip;
    internal OpenFileDialog OpenSetupDialog;
    internal SaveFileDialog SaveSetupDialog;
    internal GroupBox SetupGroup;
    internal ImageList IconImages;
    internal ImageList StateImages;
    internal GroupBox ChannelGroup2;
    internal GroupBox ProcessGroup;
    internal System.Windows.Forms.Timer refreshTimer;
    internal ImageList ListImages;
    private TabPage PresetsTab;
    private Button LoadSetupButton;
    private Button DeleteSetupButton;
    private Button NewSetupButton;
    private TextBox PresetDescriptionBox;
    private ListBox PresetList;
    private Label StimulusFileLabel;
    private Button BrowseStimulusButton;
    private Button ActionButton;
    private TabPage MicrophoneTab;
    internal Label MicLabelA;
    private NumericUpDown AngleUpDown;
    internal Label MicLabelB;
    private NumericUpDown ReceiverNoUpDown;
    internal Label MicLabelC;
    private NumericUpDown SourceNoUpDown;
    internal Label MicLabelD;
    internal Label MicLabelE;
    internal Label MicLabelF;
    internal TextBox MicNameBox;
    internal Label MicLabelG;
    internal TextBox MicPositionBox;
    internal Label MicLabelH;
    internal TextBox MicNotesBox;
    internal Label MicLabelI;
    internal Label MicLabelJ;
    internal TextBox MicExtraBox;
    internal Label MicLabelK;
    internal Button AdvancedButton;
    private PictureBox logoBox;
    internal GroupBox MicGroup;
    internal FlowLayoutPanel MicButtonPanel;
    private Label sourceLabel;
    internal ComboBox SourceCombo;
    internal Label SourceLabelB;
    internal CheckBox AutoMeasureCheck;
    internal Label AutoMeasureLabel2;
    private ComboBox loopbackCombo;
    internal TabPage SaveTab;
    /// <summary>
    /// Enabled only while the Alt key is held down; `OnSetupKeyDown` and `OnSetupKeyUp` switch it
    /// on and off.
    /// </summary>
    private Button resetRecorderButton;
    internal FlowLayoutPanel SaveButtonPanel;
    /// <summary>
    /// Its `Checked` state is passed to `controller.SetRecorderMode`, and its back colour shows
    /// that state.
    /// </summary>
    private CheckBox aetherCheck;
    /// <summary>
    /// Its `Checked` state becomes `Setup.SkipDeconvolution` in `OnSkipDeconvChanged`.
    /// </summary>
    private RadioButton bypassRadio;
    private RadioButton deconvolveRadio;
    internal Button SaveAsButton;
    private TabPage FolderTab;
    internal Label FolderLabel;
    internal TextBox FolderBox;
    internal Button BrowseFolderButton;
    private CheckBox addToProjectCheck;
    internal CheckBox AutoSaveCheck;
    internal TextBox PositionBox;
    internal Label PositionLabel;
    internal TextBox ProjectBox;
    internal Label ProjectLabelD;
    internal TextBox PreTriggerBox;
    internal Label PreTriggerLabel;
    internal TextBox GroupNameBox;
    /// <summary>
    /// The button text holds the calibration state. `OnMeasureToggle` compares it with a resource
    /// string to decide whether to start or stop.
    /// </summary>
    private Button actionButton;
    private Button CancelMeasureButton;
    private TabPage GridTab;
    /// <summary>
    /// Row 0 holds no microphone. Row n shows microphone n-1, so the grid handlers subtract one
    /// when indexing `Setup.Microphone` and add one when indexing rows.
    /// </summary>
    private DataGridView ChannelGrid;
    private ContextMenuStrip gridContextMenu;
    private ToolStripMenuItem SelectAllMicrophonesItem;
    private ToolStripMenuItem EditMenuItem;
    private CheckBox ignoreCheck;
    private Button ClearRowButton;
    private DataGridViewCheckBoxColumn SelectColumn;
    private DataGridViewTextBoxColumn NameColumn;
    private DataGridViewTextBoxColumn ResponseColumn;
    private DataGridViewTextBoxColumn SensitivityColumn;
    private DataGridViewTextBoxColumn PositionColumn;
    private DataGridViewTextBoxColumn NotesColumn;
    private DataGridViewTextBoxColumn StatusColumn;

    #region ONLY 1 INSTANCE OF USER INTERFACE IS ALLOWED

    // This class will ensure that only 1 instance of the user interface will be created.

    // --------------------------------------------------------------------------------------------

    private MainForm2() 
    {
        suppressUpdates = true;    // Prevent any events to be generated during start-up.
        // Control events raised while the designer code sets initial values reach handlers that
        // return early, because the flag above is already true.
        InitializeComponent();
    }

    // Reference to the only allowed instance of the user interface

    private static MainForm2 instance = null;
    /// <summary>
    /// Lock object used only by `GetInstance`, so that two first calls cannot each build a form.
    /// </summary>
    private static object syncRoot = new object();

    #endregion

    #region ROUTED EVENTS (DELEGATES)     

    /// <summary>
    /// Starts as a no-op delegate, so the field is not null before any handler has been added.
    /// </summary>
    private EventHandler completedHandler = delegate { };

    internal void AddCompletedHandler(EventHandler handler)
    {
        // Lock-free update. Read the current list, build a new combined delegate, and publish it
        // only if no other thread replaced the field meanwhile; otherwise loop and retry with the
        // newer list.
        EventHandler current, updated;
        do
        {
            current = completedHandler;
            // Delegates are immutable, so `Combine` returns a new invocation list and leaves
            // `current` untouched for the comparison below.
            updated = (EventHandler)Delegate.Combine(current, handler);
        } while (Interlocked.CompareExchange(ref completedHandler, updated, current) != current);
    }

    internal void RemoveCompletedHandler(EventHandler handler)
    {
        // Same compare-and-swap loop as `AddCompletedHandler`. If the handler is not in the list,
        // `Delegate.Remove` returns the list unchanged and the exchange still succeeds.
        EventHandler current, updated;
        do
        {
            current = completedHandler;
            updated = (EventHandler)Delegate.Remove(current, handler);
        } while (Interlocked.CompareExchange(ref completedHandler, updated, current) != current);
    }

    #endregion

    #region EXTERNAL ACCESS TO INSTANCE AND STATE

    // These members will be called from external to obtain the form's state:
    // 1. Request UI instance:      GetInstance() to request access to the instance
    // 2. Check if UI instance has 
    //    already been created:     IsCreated() to check if the instance exists
    // --------------------------------------------------------------------------------------------

    // [1] External request for access to UI to create instance when needed

    internal static MainForm2 GetInstance()
    {
        // The check and the construction happen together under the lock, so concurrent first
        // callers share one form. Once `OnFormClosed` clears `instance`, the next call creates a
        // new form.
        lock (syncRoot)
        {
            if (instance == null)
            {

                instance = new MainForm2();   // will call the the private constructor
            }
        }
        return instance;
    }
    // [2] External request to check if an instance of UI has been created

    internal static bool IsCreated()
    {
        // Reads the field without the lock. It reports true from the first `GetInstance` until
        // `OnFormClosed` sets `instance` to null.
        return instance != null;
    }

    #endregion


    #region EVENT HANDLERS (UI)

    private void OnFormClosing(object sender, FormClosingEventArgs e)
    {
        #region WHEN the user requests to close  the form
        try
        {
            // A close request during a measurement only stops it: the close is cancelled and the
            // user has to close again.
            if (controller.IsMeasuring)
            {
                controller.Stop();
                e.Cancel = true;                // cancel the close
                return;
            }
            // The VU meter is disposed before the controller and recorder are stopped.
            controller.DisposeVuMeter();

            controller.Stop();
            controller.Sys.Recorder.Stop();

            var reason = e.CloseReason;
            // Only a user-initiated close can end the application, and only when the `Waves`
            // collection is empty. Other close reasons, or remaining waves, leave the application
            // running.
            if (reason == CloseReason.UserClosing)   // user requested to close: "Exit" or "Close"?
            {
                if (PrideRia.Domain.Waves.Instance().Count == 0)
                {
                    AppLifecycle.Shutdown();
                }
            }
        }
        catch (Exception ex)
        {
            // An exception here is reported, and the close continues because `e.Cancel` was not
            // set.
            ExceptionHandler.HandleException(ex);
        }
        #endregion
    }

    private void OnFormClosed(object sender, FormClosedEventArgs e)
    {
        #region WHEN the user confirm the form needs to be closed Then
        try
        {
            // Layout is saved through `ControlExtensions.Invoke`, as the other handlers do for UI
            // work, and before the settings file is written.
            ControlExtensions.Invoke(this, SaveLayout);

            PrideRia.App.Settings.Settings.Instance().Save();

            // Unhooks the controller's events so that a closed form receives no further callbacks.
            DetachControllerEvents();

            // Clears the singleton, so `IsCreated` returns false and `GetInstance` builds a new
            // form on its next call.
            instance = null;
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
        #endregion
    }



    #region Handling Key events (FormKeyDown)

    private void OnSetupKeyDown(object sender, KeyEventArgs e)
    {
        switch (e.KeyCode)
        {
            // The Alt key enables resetRecorderButton only while it is held down. OnSetupKeyUp disables it
            // again on release.
            case Keys.Menu: resetRecorderButton.Enabled = true; break;
            // Delete and Return act on the microphone grid only when it has focus; elsewhere these
            // keys keep their normal behaviour.
            case Keys.Delete: if (ChannelGrid.Focused) { ClearMicrophoneResponse(); } break;
            case Keys.Return: if (ChannelGrid.Focused) { EditMicrophone(this, EventArgs.Empty); } break;
            default:
                break;

        }

    }

    private void OnSetupKeyUp(object sender, KeyEventArgs e)
    {
        switch (e.KeyCode)
        {
            case Keys.Menu: resetRecorderButton.Enabled = false; break;
            default:
                break;

        }
    }
    #endregion

    #endregion



    #region EVENT HANDLERS (BUTTONS)


    #region Handling the [Close] button
    private void OnExitClick(object sender, EventArgs e)
    {
        Close();
    }
    #endregion

    #region Handling the [Stop] button
    private void OnStopRequested(object sender, EventArgs e)
    {
        // Stops the controller only when `IsBusy` reports work in progress; otherwise the click
        // does nothing.
        if (IsBusy())
        {
            controller.Stop();
        }
    }
    #endregion

    #region Handling the user defined stimulus


    private void OnStimulusChanged(object sender, EventArgs e)
    {
        try
        {
            // The dialog updates `Setup.UserDefinedStimulus`. The label then shows only the file
            // name, for example "sweep" for "sweep.wav", and the tooltip shows the full path.
            controller.OpenUserStimulusDialog();

            StimulusFileLabel.Text = Path.GetFileNameWithoutExtension(controller.Setup.UserDefinedStimulus);
            HelpToolTip.SetToolTip(StimulusFileLabel, controller.Setup.UserDefinedStimulus);
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }
    #endregion

    #region Handling the [Tools] -> [Volume] control

    /// <summary>
    /// Volum scroll bar is moved
    /// </summary>
    private void OnVolumeChanged(object sender, EventArgs e)
    {
        try
        {
            // Both the stored setup value and the live software volume of the player are updated.
            // This handler does not check `suppressUpdates`.
            controller.Setup.PlayBackVolume = VolumeTrack.Value;
            controller.Sys.Player.SoftwareVolume = VolumeTrack.Value;
            volumeLabel.Text = VolumeTrack.Value.ToString();
            HelpToolTip.SetToolTip(VolumeTrack, volumeLabel.Text);
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Volume is directly entered in volume textbox
    /// </summary>
    private void OnVolumeInputClick(object sender, EventArgs e)
    {
        // Shows a prompt prefilled with the current volume. Non-numeric input, or a cancelled
        // dialog, leaves the volume unchanged.
        using (var input = new frmInput(Resources2.StringResource445(), Resources2.StringResource444(), VolumeTrack.Value.ToString(), null))
        {
            if (input.ShowDialog() == DialogResult.OK && input.Input.IsNumeric())
            {
                // The input is parsed as a float and truncated toward zero. For example, "72.9"
                // becomes 72.
                int volume = (int)(InputParser.UIParseFloat(input.Input, 0.0f));
                // Clamps to the track bar range. With Minimum 0 and Maximum 100, an entry of 150.7
                // becomes 150 and then 100.
                VolumeTrack.Value = Math.Max(VolumeTrack.Minimum, Math.Min(VolumeTrack.Maximum, volume));
                // Called directly so that the setup, the player, the label and the tooltip all
                // take the clamped value.
                OnVolumeChanged(VolumeTrack, new EventArgs());
            }
        }
    }
    #endregion

    #region Handling the signal generator control
    /// <summary>
    /// Selection of the stimulus signal
    /// </summary>
    private void OnStimulusSelected(object sender, EventArgs e)
    {
        if (!suppressUpdates)
        {
            ApplyStimulusSelection();

            // For an echo stimulus, the length combo is moved to the item whose `ItemData` is 19.
            // If no such item exists, the selection is left as it was.
            if (clsStimulus.IsEcho(controller.Setup.Stimulus))
            {
                for (int i = 0; i < LengthCombo.Items.Count; i++)
                {
                    if (((ListItemEx<short>)LengthCombo.Items[i]).ItemData == 19)
                    {
                        LengthCombo.SelectedIndex = i;
                        break;
                    }
                }


                // The cast truncates the sample rate; any rate other than 48000 only produces a
                // warning and the selection stands.
                if ((int)controller.Sys.SampleRate != 48000)
                {
                    ErrorHandler.HandleWarning(Warning.W_ECHO_RATE);
                }
            }
            ApplySetupState();
        }
    }
    #endregion

    #region Handling the microphone receiver type control
    /// <summary>
    /// Selection of Microphone Receiver
    /// </summary>
    private void OnReceiverChanged(object sender, EventArgs e)
    {
        if (!suppressUpdates)
        {
            try
            {
                // ComboBox item is set to enum numbers, so can be casted directly

                int itemData = (short)ReceiverCombo.SelectedItem;

                // Clip on the number of receiver configurations

                itemData = itemData % 6;
                // Combo items hold boxed `short` values that are unboxed and reduced modulo 6. For
                // example, 7 becomes 1 and 5 stays 5. A null selection throws, and the exception
                // is handled below.
                controller.Receiver = (ReceiverType)itemData;
                // Microphones are renumbered after the receiver type changes.
                controller.Setup.RenumberMics(false, true);
                ApplySetupState();
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        }
    }
    #endregion

    #region Handling the average count control
    /// <summary>
    /// Update pre averaging count
    /// </summary>
    private void OnPreAverageChanged(object sender, EventArgs e)
    {
        if (!suppressUpdates)
        {
            // The `decimal` value of the up-down is cast to `short`, truncating any fraction.
            controller.Setup.PreAverage = (short)PreAverageUpDown.Value;
        }
    }
    #endregion

    #region Handling the setup control buttons

    private void OnSpareEvent(object sender, EventArgs e)
    {
    }

    private void OnSetupSelected(object sender, EventArgs e)
    {
        try
        {
            // Without a selection (index -1) nothing is reloaded.
            if (PresetList.SelectedIndex != -1)
            {
                using (new CursorKeeper(Cursors.WaitCursor))
                {
                    var setup = (MeasurementSetup)PresetList.SelectedItem;
                    // Set before the controls are refilled by `LoadSetupValues`, so their change
                    // events do not write the old values into the new setup.
                    suppressUpdates = true;
                    // The old controller's events are detached before `AttachController` replaces
                    // it, so they cannot reach this form afterwards.
                    DetachControllerEvents();
                    PrideRia.App.Settings.Settings.Instance().DeviceSetup = setup.DeviceSetup;
                    // The preset's device setup is stored in the settings, and the sound system is
                    // rebuilt from it. A non-default error only produces a warning; loading
                    // continues with the same preset.
                    PrideRia.Services.Error error = SoundSystem.CreateSoundSystem(setup.DeviceSetup);
                    if (error != default(PrideRia.Services.Error))
                    {
                        ErrorHandler.HandleWarning(Warning.W_DEVICE_MISSING);
                    }
                    // Order matters: attach the new controller, copy its values into the controls
                    // while suppressed, lift suppression, then refresh control states and the
                    // title.
                    AttachController(setup);
                    LoadSetupValues();
                    suppressUpdates = false;
                    ApplySetupState();
                    UpdateTitle();
                }
            }
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    private void OnSaveSetup(object sender, EventArgs e)
    {
        try
        {
            // The preset list, control states and title are refreshed only when `SavePresetAs`
            // reports success.
            if (controller.SavePresetAs(PresetDescriptionBox.Text))
            {
                PopulatePresets();
                ApplySetupState();
                UpdateTitle();
            }
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    private void OnDeleteSetup(object sender, EventArgs e)
    {
        try
        {
            if (PresetList.SelectedIndex != -1)
            {
                // The preset is deleted by the `Name` of the selected setup, and the list is
                // rebuilt afterwards.
                controller.DeletePreset(((MeasurementSetup)(PresetList.SelectedItem)).Name);
                PopulatePresets();
            }
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }


    private void OnResetMeasurement(object sender, EventArgs e)
    {
        controller.ResetRecorderState();
    }

    private void OnSkipDeconvChanged(object sender, EventArgs e)
    {
        // Unlike most handlers, the setup value is written even while updates are suppressed; only
        // the state refresh is gated.
        controller.Setup.SkipDeconvolution = bypassRadio.Checked;
        if (!suppressUpdates)
        {
            ApplySetupState();
        }
    }

    private void OnAutoMeasureChanged(object sender, EventArgs e)
    {
        if (!suppressUpdates)
        {
            controller.Setup.AutoMeasure = AutoMeasureCheck.Checked;
            ApplySetupState();
        }
    }

    private void OnRecorderModeToggled(object sender, EventArgs e)
    {
        controller.SetRecorderMode(aetherCheck.Checked);
        // Orange-red while recorder mode is on, the normal button face colour when it is off.
        aetherCheck.BackColor = aetherCheck.Checked ? Color.OrangeRed : Color.FromKnownColor(KnownColor.ButtonFace);
    }

    private void OnMeasureToggle(object sender, EventArgs e)
    {
        try
        {
            // While the text equals the start caption, a click starts calibration; any other text
            // means calibration is running and the click stops it.
            if (actionButton.Text == Resources2.StringResource243())
            {
                // The caption changes and the end handler is subscribed only if the calibration
                // actually started.
                if (controller.StartAetherCalibration())
                {
                    controller.SubscribeCalibrationEnd(new EventHandler(OnMeasureStatusChanged));
                    actionButton.Text = Resources2.StringResource407();
                }
            }
            else
            {
                // The button stays disabled until the calibration-end event reaches
                // `OnMeasureStatusChanged`, which resets it.
                actionButton.Enabled = false;
                controller.StopAetherCalibration();
            }
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    void OnMeasureStatusChanged(object sender, EventArgs e)
    {

        // The button is reset through `ControlExtensions.Invoke`, the same path other controller
        // callbacks use.
        ControlExtensions.Invoke(this, ResetActionButton);
        // A new delegate for the same method and target compares equal to the subscribed one, so
        // this removes the earlier subscription.
        controller.UnsubscribeCalibrationEnd(new EventHandler(OnMeasureStatusChanged));
    }
    #endregion

    #region Handing the Microphones grid
    private void ClearRowError(object sender, DataGridViewCellEventArgs e)
    {
        // Clears the error marker on the row whose cell event fired.
        ChannelGrid.Rows[e.RowIndex].ErrorText = string.Empty;
    }

    private void ClearMicrophoneResponse()
    {
        int index = ChannelGrid.CurrentRow.Index;
        int colIndex = ChannelGrid.CurrentCell.ColumnIndex;
        // Row 0 is skipped. Row 3, for example, clears microphone 2's response, and only when the
        // current cell is in the response column, the same column `EditMicrophone` checks.
        if (index > 0)
        {
            if (ChannelGrid.Columns[colIndex].Name == ResourceStrings.GetString(-782339322))
            {
                ChannelGrid.Rows[index].Cells[colIndex].Value = string.Empty;
                controller.Setup.Microphone((short)(index - 1)).Response = string.Empty;
            }
        }
    }
    private void EditMicrophone(object sender, EventArgs e)
    {
        int index = ChannelGrid.CurrentRow.Index;
        int colIndex = ChannelGrid.CurrentCell.ColumnIndex;
        if (index > 0)
        {
            if (ChannelGrid.Columns[colIndex].Name == ResourceStrings.GetString(-782339322))
            {
                // The picker opens on microphone `index - 1`. On OK, the chosen response goes into
                // both the grid cell and the setup.
                frmMicList micList = new frmMicList(controller.Setup, (short)(index - 1));
                if (micList.ShowDialog() == DialogResult.OK)
                {
                    ChannelGrid.Rows[index].Cells[colIndex].Value = micList.SelectedMicrophone;
                    controller.Setup.Microphone((short)(index - 1)).Response = micList.SelectedMicrophone;
                }
                micList.Dispose();
            }
        }
    }

    private void PaintRowHeader(object sender, DataGridViewRowPostPaintEventArgs e)
    {
        using (SolidBrush brush = new SolidBrush(ChannelGrid.RowHeadersDefaultCellStyle.ForeColor))
        {
            using (SolidBrush brushBG = new SolidBrush(ChannelGrid.RowHeadersDefaultCellStyle.BackColor))
            {
                // The header background is filled inset by one pixel on each side; a 40×22 header
                // cell gets a 38×20 fill. The text is drawn two pixels in from the row's top-left
                // corner.
                e.Graphics.FillRectangle(brushBG,
                      e.RowBounds.Left + 1,
                      e.RowBounds.Top + 1,
                     ChannelGrid.Rows[e.RowIndex].HeaderCell.Size.Width - 2,
                     ChannelGrid.Rows[e.RowIndex].HeaderCell.Size.Height - 2);
                object header = ChannelGrid.Rows[e.RowIndex].HeaderCell.Value;
                // A null header value is drawn as empty text.
                e.Graphics.DrawString(header != null ? header.ToString() : string.Empty,
                             this.ChannelGrid.Font, brush, new PointF(e.RowBounds.Left + 2, e.RowBounds.Top + 2));
            }
        }
    }

    /// <summary>
    /// Select all microphones and restart the level meter
    /// </summary>
    private void SelectAllMicrophones(object sender, EventArgs e)
    {
        // Microphones 0 to `MaxChannels - 1` of the global recorder are marked selected, together
        // with their check cells in grid rows 1 to `MaxChannels`.
        for (short i = 0; i < SoundSystem.gSys.Recorder.MaxChannels; i++)
        {
            controller.Setup.Microphone(i).Selected = true;
            ChannelGrid.Rows[i + 1].Cells[ResourceStrings.GetString(-782339082)].Value = true;
        }
        // The VU meter is rebuilt so it uses the new selection, then the channel grid is
        // repopulated.
        controller.DisposeVuMeter();
        controller.InitVuMeter(this);
        PopulateChannels();
    }
    #endregion

    #endregion



    #region EVENT HANDLERS (CHECKBOXES, RADIOBUTTONS, COMBOBOXES, etc.)

    private void OnIdle(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Project AutoSave checked 
    /// </summary>
    private void OnAutoSaveToggled(object sender, EventArgs e)
    {
        if (!suppressUpdates)
        {
            controller.Setup.AutoSave = AutoSaveCheck.Checked;
            // The folder box, browse button and add-to-project option are usable only while
            // auto-save is on.
            addToProjectCheck.Enabled = AutoSaveCheck.Checked;
            FolderBox.Enabled = AutoSaveCheck.Checked;
            BrowseFolderButton.Enabled = controller.Setup.AutoSave;
        }
    }

    /// <summary>
    /// Project AutoStore checked 
    /// </summary>
    private void OnAddToProjectToggled(object sender, EventArgs e)
    {
        if (!suppressUpdates)
        {
            controller.Setup.AddToProject = addToProjectCheck.Checked;
        }
    }

    /// <summary>
    /// Project browse button pressed
    /// </summary>
    private void OnBrowseFolder(object sender, EventArgs e)
    {
        try
        {
            FolderBrowserDialog mdBrowse = new FolderBrowserDialog();
            mdBrowse.ShowNewFolderButton = true;
            String newDir = FolderBox.Text;

            // The browser starts in the folder typed in the box if that folder exists, otherwise
            // in the data directory from the settings.
            if (Directory.Exists(newDir))
            {
                mdBrowse.SelectedPath = newDir;
            }
            else
            {
                mdBrowse.SelectedPath = PrideRia.App.Settings.Settings.Instance().DataDir;
            }
            DialogResult res = mdBrowse.ShowDialog();

            if (res == DialogResult.OK)
            {
                // Only an OK result changes the box, the setup folder and the tooltip.
                FolderBox.Text = mdBrowse.SelectedPath;
                controller.Setup.Folder = mdBrowse.SelectedPath;
                HelpToolTip.SetToolTip(FolderBox, FolderBox.Text);
            }
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Project folder manually entered
    /// </summary>
    private void OnFolderLeave(object sender, EventArgs e)
    {
        // A path that does not exist is replaced by the stored folder. `Setup.Folder` therefore
        // only receives an existing directory or its own previous value.
        if (!Directory.Exists(FolderBox.Text))
        {
            FolderBox.Text = controller.Setup.Folder;
        }
        controller.Setup.Folder = FolderBox.Text;
       HelpToolTip.SetToolTip(FolderBox, controller.Setup.Folder);
    }

    /// <summary>
    /// Store project setup in the current measurement setup
    /// </summary>
    private void OnProjectFieldsLeave(object sender, EventArgs e)
    {
        try
        {
            // Surrounding spaces are trimmed before the values are stored in the setup.
            controller.Setup.Project = ProjectBox.Text.Trim();
            controller.Setup.Position = PositionBox.Text.Trim();
            controller.Setup.Group = GroupNameBox.Text.Trim();

        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Select the whole text when a text box is entered
    /// </summary>
    private void OnTextBoxEnter(object sender, EventArgs e)
    {
        // Assumes the sender is a `TextBox`; this handler has no try/catch.
        var textbox = (TextBox)sender;
        textbox.SelectionStart = 0;
        textbox.SelectionLength = textbox.Text.Length;
    }

    /// <summary>
    /// Accept a numeric text box value within the range, otherwise restore the previous value
    /// </summary>
    private void ValidateFloatBox(ref TextBox textbox, float previous, float minimum, float maximum, string format)
    {
        try
        {
            bool valid = false;
            // The text must pass `IsNumeric` before parsing; the parse falls back to `previous` if
            // it fails.
            if (textbox.Text.IsNumeric())
            {
                float value = InputParser.UIParseFloat(textbox.Text, previous);
                // Both bounds are inclusive. On success the text is rewritten in `format`.
                if (value >= minimum && value <= maximum)
                {
                    textbox.Text = value.ToString(format);
                    valid = true;
                }
            }
            // On invalid input the previous value is put back in `format` and a beep sounds. The
            // helper only fixes the text; callers store the value.
            if (!valid)
            {
                textbox.Text = previous.ToString(format);
                Console.Beep();
            }
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Accept an integer text box value within the range, otherwise restore the previous value
    /// </summary>
    private void ValidateIntBox(ref TextBox textbox, int previous, int minimum, int maximum)
    {
        try
        {
            bool valid = false;
            // Same flow as `ValidateFloatBox`, but parsed as an integer and shown without a format
            // string.
            if (textbox.Text.IsNumeric())
            {
                int value = InputParser.UIParseInt(textbox.Text, previous);
                if (value >= minimum && value <= maximum)
                {
                    textbox.Text = value.ToString();
                    valid = true;
                }
            }
            if (!valid)
            {
                textbox.Text = previous.ToString();
                Console.Beep();
            }
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Validate the Temperature text box
    /// </summary>
    private void OnTemperatureLeave(object sender, EventArgs e)
    {
        try
        {
            var textbox = (TextBox)sender;
            	// Accepts -273 to 1000. The value is only stored in the setup when
            	// `ApplyEnvironment` runs.
            	ValidateFloatBox(ref textbox, controller.Setup.Temperature,-273f, 1000f, ResourceStrings.GetString(-782349498));
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }

    }

    /// <summary>
    /// Validate the Pressure text box
    /// </summary>
    private void OnPressureLeave(object sender, EventArgs e)
    {
        try
        {
            var textbox = (TextBox)sender;
            // Accepts any non-negative pressure, with no practical upper bound.
            ValidateFloatBox(ref textbox, controller.Setup.Pressure, 0f, float.MaxValue, ResourceStrings.GetString(-782349584));
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }

    }
    /// <summary>
    /// Validate the Humidity text box
    /// </summary>
    private void OnHumidityLeave(object sender, EventArgs e)
    {
        try
        {
            var textbox = (TextBox)sender;
            	// Accepts 0 to 100.
            	ValidateFloatBox(ref textbox,controller.Setup.Humidity, 0f, 100f, ResourceStrings.GetString(-782349498));
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }

    }

    /// <summary>
    /// Store TPH setting
    /// </summary>
    private void ApplyEnvironment(object sender, EventArgs e)
    {
        try
        {
            // Each field is parsed separately. If parsing fails, the fixed fallback passed in (20,
            // 1013 or 60) is stored instead of the setup's current value.
            controller.Setup.Temperature = (float)InputParser.UIParseFloat(TemperatureBox.Text, 20);
            controller.Setup.Pressure = (float)InputParser.UIParseFloat(PressureBox.Text, 1013);
            controller.Setup.Humidity = (float)InputParser.UIParseFloat(HumidityBox.Text, 60);
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }

    }

    private void OnCountDownLeave(object sender, EventArgs e)
    {
        try
        {
            var textbox = (TextBox)sender;
            	// Accepts 0 to 32767. `CountDownBox` is then read and stored, with the stored
            	// value as the parse fallback.
            	ValidateFloatBox(ref textbox, controller.Setup.CountDown, 0f, 32767f, ResourceStrings.GetString(-782349584));
            controller.Setup.CountDown = (float)InputParser.UIParseFloat(CountDownBox.Text, controller.Setup.CountDown);
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    private void OnTriggerLevelLeave(object sender, EventArgs e)
    {
        try
        {
            var textbox = (TextBox)sender;
            	// Accepts -32768 to 0 before the value is stored.
            	ValidateFloatBox(ref textbox, controller.Setup.TriggerLevel, -32768f, 0f, ResourceStrings.GetString(-782349584));
            controller.Setup.TriggerLevel = (float)InputParser.UIParseFloat(TriggerLevelBox.Text, controller.Setup.TriggerLevel);
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    private void OnPreTriggerLeave(object sender, EventArgs e)
    {
        try
        {
            var textbox = (TextBox)sender;
            	// Checked as a float from 0 to 1000, then stored as an integer parsed from the
            	// same box.
            	ValidateFloatBox(ref textbox, controller.Setup.PreTrigger, 0f, 1000f, ResourceStrings.GetString(-782349584));
            controller.Setup.PreTrigger = InputParser.UIParseInt(PreTriggerBox.Text, controller.Setup.PreTrigger);
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Store field texts in setup
    /// </summary>
    private void ApplyComments(object sender, EventArgs e)
    {
        try
        {
            // Surrounding spaces are trimmed before the values are stored.
            controller.Setup.Engineer = EngineerBox.Text.Trim();
            controller.Setup.Copyright = CopyrightBox.Text.Trim();
            controller.Setup.Comments = CommentsBox.Text.Trim();
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }
    private void NormalizeAngle(object sender, EventArgs e)
    {
        try
        {
            // The `decimal` value is truncated to an integer, then wrapped into 0..359. For
            // example, -30 becomes 330 and 725 becomes 5.
            int tval = (int)(AngleUpDown.Value);

            while (tval < 0)
            {
                tval += 360;
            }

            while (tval >= 360)
            {
                tval -= 360;
            }

            // Writing back a value the up-down's own range does not allow throws, and the
            // exception is handled below.
            AngleUpDown.Value = tval;
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    private void OnPosXLeave(object sender, EventArgs e)
    {
        try
        {
            var textbox = (TextBox)sender;
            	// The range is unbounded, so only numeric text is required; anything else reverts
            	// to the stored value.
            	ValidateFloatBox(ref textbox, controller.Setup.PosX, float.NegativeInfinity, float.PositiveInfinity, ResourceStrings.GetString(-782351483));
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }


    private void OnPosYLeave(object sender, EventArgs e)
    {
        try
        {
            var textbox = (TextBox)sender;
            	// Same check as `OnPosXLeave`, against the stored Y value.
            	ValidateFloatBox(ref textbox, controller.Setup.PosY, float.NegativeInfinity, float.PositiveInfinity, ResourceStrings.GetString(-782351483));
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    #region Status mode set


    /// <summary>
    /// Update status labels and progress bar after state change.
    /// </summary>
    /// <param name="ms">New State</param>

    internal void UpdateStatus(MeasurementState ms)
    {
        string avg = null;

        // In auto-measure mode a counter suffix is built from the one-based measurement index and
        // the total; index 2 of 5 fills in 3 and 5. Otherwise `avg` stays null, and adding null to
        // a string leaves the text unchanged.
        if (controller.Setup.AutoMeasure)
        {
            avg = string.Format(ResourceStrings.GetString(-782339308), controller.GetMeasurementIndex() + 1, controller.Setup.MeasurementCount);
        }
        // Stop is offered by default; the states that cannot be stopped clear and disable it
        // below.
        StopStatusLabel.Enabled = true;
        StopStatusLabel.Text = Resources2.StringResource246();

        switch (ms)
        {
            case MeasurementState.Ready:
                StatusDetailLabel.Text = Resources2.StringResource336();
                StopStatusLabel.Text = string.Empty;
                StopStatusLabel.Enabled = false;
                ProgressBar.Visible = false;
                break;
            case MeasurementState.Import:
                StatusDetailLabel.Text = Resources2.StringResource283();
                StopStatusLabel.Text = string.Empty;
                StopStatusLabel.Enabled = false;
                break;
            case MeasurementState.Upload:
                StatusDetailLabel.Text = Resources2.StringResource426();
                ProgressBar.Value = 0;
                ProgressBar.Visible = true;
                break;

            case MeasurementState.Playing:
                StatusDetailLabel.Text = string.Empty;
                StopStatusLabel.Text = string.Empty;
                StopStatusLabel.Enabled = false;
                break;

            case MeasurementState.Buildup:
                StatusDetailLabel.Text = Resources2.StringResource238() + avg;
                ProgressBar.Value = 0;
                ProgressBar.Visible = true;
                break;

            case MeasurementState.Trigger:
                StatusDetailLabel.Text = Resources2.StringResource451() + avg;
                ProgressBar.Value = 0;
                ProgressBar.Visible = false;
                break;

            case MeasurementState.Recording:
                StatusDetailLabel.Text = Resources2.StringResource337() + avg;
                ProgressBar.Value = 0;
                ProgressBar.Visible = true;
                break;

            case MeasurementState.Retrieving:
                StatusDetailLabel.Text = Resources2.StringResource354() + avg;
                ProgressBar.Value = 0;
                ProgressBar.Visible = true;
                break;

            case MeasurementState.Processing:
                StatusDetailLabel.Text = Resources2.StringResource331() + avg;
                StopStatusLabel.Text = string.Empty;
                StopStatusLabel.Enabled = false;
                ProgressBar.Value = 0;
                ProgressBar.Visible = false;
                break;

            case MeasurementState.Paused:
                StatusDetailLabel.Text = Resources2.StringResource328() + avg;
                StopStatusLabel.Text = string.Empty;
                StopStatusLabel.Enabled = false;
                ProgressBar.Value = 0;
                ProgressBar.Visible = true;
                break;
            // `Measure` and unknown states only re-enable the stop label; the detail text and
            // progress bar are left as they were.
            case MeasurementState.Measure:
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// Update the title in main thread
    /// </summary>
    private void OnRefreshSetups(object sender, EventArgs e)
    {
        // Controller events may arrive from another thread, so the title is updated through
        // `ControlExtensions.Invoke`.
        ControlExtensions.Invoke(this, () => { UpdateTitle(); });
    }
    /// <summary>
    /// Update the view in main thread
    /// </summary>
    private void OnUpdateView(object sender, EventArgs e)
    {
        ControlExtensions.Invoke(this, ToggleWaitPicture);
    }


    /// <summary>
    /// Handle topmost requests
    /// </summary>
    private void OnTopMostChanged(object sender, PrideRia.Services.BoolEventArgs e)
    {
        ControlExtensions.Invoke(this, () =>
      {
          // The form's topmost flag follows the value carried in the event arguments.
          TopMost = e.Value;
      });
                        
       
    }

    #endregion



    #endregion

}
