/*
 * Handles events raised by the measurement controller and its sound system, and fills the main
 * form's controls from the current measurement setup. AttachController creates the controller and
 * subscribes the handlers here. It then starts the recorder and loads setup values into the UI.
 * ChangeDevice disables the UI, detaches events, recreates the sound system and re-attaches. Most
 * Populate methods rebuild a combo or list and select the entry matching the setup, falling back
 * to the first entry. The methods share the controller field and the suppressUpdates and
 * isRefreshing flags.
 */
using static IxvoRix.AudioFile;
using PrideRia.App.Measurement;
using PrideRia.App.Settings;
using PrideRia.Domain;
using PrideRia.Domain.Audio;
using PrideRia.Domain.Stimulus;
using PrideRia.Services;
using PrideRia.Services.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using StimulusType = IxvoRix.AudioFile.StimulusType;

internal sealed partial class MainForm2 : Form
{
    /// <summary>
    /// Sends the progress percentage to the progress bar through ControlExtensions.Invoke on this
    /// form.
    /// </summary>
    private void OnProgress(object a, ProgressEventArgs b)
    {
        // The arguments are copied into a local so the anonymous delegate below closes over that
        // local.
        ProgressEventArgs eventArgs = b;
        ControlExtensions.Invoke(this, (Action)delegate
        {
            WinFormSupport.UpdateProgressBar(ProgressBar, eventArgs.Percent);
        });
    }

    /// <summary>
    /// Wraps the error arguments in an ErrorDisplay and runs its ReportError through
    /// ControlExtensions.Invoke, the same route OnProgress uses.
    /// </summary>
    private void OnDeviceError(object a, CalvevanErrorEventArgs b)
    {
        ErrorDisplay display = new ErrorDisplay();
        display.Info = b;
        ControlExtensions.Invoke(this, new Action(display.ReportError));
    }

    /// <summary>
    /// A SettingApplier carries this form and the state arguments, so the delegate passed to Invoke
    /// needs no closure.
    /// </summary>
    private void OnStatusUpdate(object a, MeasurementStateEventArgs b)
    {
        SettingApplier applier = new SettingApplier();
        applier.Owner = this;
        applier.Source = b;
        ControlExtensions.Invoke(this, new Action(applier.ApplySource));
    }

    /// <summary>
    /// The sender must be a LevelCalibration or null, or the cast throws. The list is rebuilt first
    /// because RefreshLevelCalibration reads ChannelCombo.SelectedItem.
    /// </summary>
    private void OnLevelCalibrationUpdated(object a, EventArgs b)
    {
        PopulateLevelCalibrations((LevelCalibration)a);
        RefreshLevelCalibration();
    }

    private void OnSystemCalibrationUpdated(object a, EventArgs b)
    {
        PopulateSystemCalibrations();
    }

    /// <summary>
    /// When raised off the control's thread, Control.Invoke runs RefreshAll there and blocks the
    /// caller until it finishes. Otherwise it runs inline.
    /// </summary>
    private void OnRecorderUpdated(object a, CollectionEventArgs b)
    {
        if (InvokeRequired)
        {
            Invoke((MethodInvoker)delegate
            {
                RefreshAll();
            });
        }
        else
        {
            RefreshAll();
        }
    }

    /// <summary>
    /// The VU meter is disposed before it is re-created so only one exists at a time, then device
    /// controls and the channel grid are reloaded. The lock on the form keeps two refreshes from
    /// interleaving.
    /// </summary>
    private void RefreshAll()
    {
        lock (this)
        {
            controller.DisposeVuMeter();
            controller.InitVuMeter(this);
            controller.PopulateDeviceControls(this);
            LoadChannelGrid();
        }
    }

    /// <summary>
    /// Same marshalling as OnRecorderUpdated, but the VU meter is kept and only device controls and
    /// the channel grid are reloaded.
    /// </summary>
    private void OnPlayerUpdated(object a, EventArgs b)
    {
        if (InvokeRequired)
        {
            Invoke((MethodInvoker)delegate
            {
                controller.PopulateDeviceControls(this);
                LoadChannelGrid();
            });
        }
        else
        {
            controller.PopulateDeviceControls(this);
            LoadChannelGrid();
        }
    }

    /// <summary>
    /// Moves the volume slider to the player's gain. The gain is clamped to the slider range and
    /// truncated by the int cast: with a 0..100 range, 120.5 gives 100 and 42.7 gives 42.
    /// </summary>
    private void OnPlayerGain(object a, GainEventArgs b)
    {
        GainEventArgs gainInfo = b;
        if (InvokeRequired)
        {
            Invoke((MethodInvoker)delegate
            {
                VolumeTrack.Value = (int)Extensions.Clip(gainInfo.Gain, (float)VolumeTrack.Minimum, (float)VolumeTrack.Maximum);
                // OnVolumeChanged is called directly, so its work runs even when the slider value
                // did not change.
                OnVolumeChanged(VolumeTrack, EventArgs.Empty);
            });
        }
        else
        {
            VolumeTrack.Value = (int)Extensions.Clip(gainInfo.Gain, (float)VolumeTrack.Minimum, (float)VolumeTrack.Maximum);
            OnVolumeChanged(VolumeTrack, EventArgs.Empty);
        }
    }

    /// <summary>
    /// A controller State of 0 counts as idle; any other value counts as busy.
    /// </summary>
    internal bool IsBusy()
    {
        return controller.State != 0;
    }

    /// <summary>
    /// Builds the controller from the given setup, wires every event handler, configures
    /// wireless-only controls and loads the setup into the UI. It then starts the recorder and
    /// shows the form. ChangeDevice passes null here after recreating the sound system.
    /// </summary>
    private void AttachController(MeasurementSetup a)
    {
        try
        {
            controller = Controller.NewInstance(a);
            // These subscriptions stay attached to this controller. ChangeDevice calls
            // DetachControllerEvents before a new controller is attached.
            controller.SubscribeSetupChanged(OnRefreshSetups);
            controller.SubscribeStateChanged(OnStatusUpdate);
            controller.SubscribeError(OnDeviceError);
            controller.SubscribeProgress(OnProgress);
            controller.SubscribeBool(OnTopMostChanged);
            controller.SubscribeTick(OnUpdateView);
            controller.Sys.LevelCalUpdate += OnLevelCalibrationUpdated;
            controller.Sys.SystemCalUpdate += OnSystemCalibrationUpdated;
            controller.Sys.Recorder.RecorderUpdateEvent += OnRecorderUpdated;
            controller.Sys.Player.PlayerUpdateEvent += OnPlayerUpdated;
            controller.Sys.Player.GainEvent += OnPlayerGain;
            // The save tab is shown only when the recorder or the player is wireless. The action
            // button and the check box are also limited to an Aether recorder.
            if (controller.Sys.Recorder.IsWireless || controller.Sys.Player.IsWireless)
            {
                tabHelper.ShowPage(SaveTab);
                actionButton.Visible = controller.Sys.Recorder.IsAether;
                aetherCheck.Visible = controller.Sys.Recorder.IsAether;
                controller.PopulateDeviceControls(this);
            }
            else
            {
                tabHelper.HidePage(SaveTab);
            }

            // Restores the last selected tab index (default 0) and shows the connection button
            // only when the stored setting is true (default false).
            MainTabs.SelectedIndex = Settings.Instance().ReadSetting("MeasurementSettingsTabControlTabIndex", 0);
            AdvancedButton.Visible = Settings.Instance().ReadSetting("ShowConnectionButton", false);
            LoadSetupValues();
            // Unlike OnPlayerGain, the volume is rounded before clamping: 37.6 becomes 38, and
            // 37.4 becomes 37.
            VolumeTrack.Value = (int)Extensions.Clip(Math.Round(controller.Setup.PlayBackVolume), (double)VolumeTrack.Minimum, (double)VolumeTrack.Maximum);
            OnVolumeChanged(VolumeTrack, EventArgs.Empty);
            // If the recorder fails to start, the error is reported and the form closes. The rest
            // of the setup is skipped: suppressUpdates is not cleared, no VU meter is created and
            // the form is not shown.
            Error val = (Error)controller.Sys.Recorder.Start();
            if (val != Error.E_OK)
            {
                ErrorHandler.HandleError(val);
                Close();
                return;
            }
            // While suppressUpdates is true, UpdateOptionsEnabled changes nothing. ApplySetupState
            // below calls it again after the flag is cleared.
            suppressUpdates = false;
            controller.InitVuMeter(this);
            UpdateTitle();
            ApplySetupState();
            LoadChannelGrid();
            // The form is shown before ResetButton.Focus, because a control can take focus only
            // once it is visible.
            Show();
            ResetButton.Focus();
        }
        catch (Exception e)
        {
            // An exception at any step is passed to the handler, and the steps after it do not
            // run.
            ExceptionHandler.HandleException(e);
        }
    }

    /// <summary>
    /// Switches to the named device setup and returns the error from creating the sound system. It
    /// returns E_OK if an exception is thrown before that call. AttachController runs whatever that
    /// error is.
    /// </summary>
    private Error ChangeDevice(string a)
    {
        Error val = Error.E_OK;
        try
        {
            SetStimulusEnabled(false);
            SetRecorderControlsEnabled(false);
            MainTabs.Enabled = false;
            SetMeasureButtonsEnabled(false);
            // Repaints now so the disabled controls show before the blocking work below.
            Refresh();
            // The device setup name is stored in settings before the sound system is created from
            // it.
            Settings.Instance().DeviceSetup = a;
            // The keeper is disposed in the finally block below, whether the switch succeeds or
            // throws.
            CursorKeeper val2 = new CursorKeeper(Cursors.WaitCursor);
            try
            {
                DetachControllerEvents();
                val = SoundSystem.CreateSoundSystem(a);
                AttachController(null);
            }
            finally
            {
                ((IDisposable)val2).Dispose();
            }
        }
        catch (Exception e)
        {
            ExceptionHandler.HandleException(e);
        }
        finally
        {
            // Controls are re-enabled even after an exception. SetMeasureButtonsEnabled and
            // SetRecorderControlsEnabled read controller.Setup, so they use whichever controller
            // is attached by then.
            SetMeasureButtonsEnabled(true);
            MainTabs.Enabled = true;
            SetRecorderControlsEnabled(true);
            SetStimulusEnabled(true);
        }

        return val;
    }

    /// <summary>
    /// Copies every part of controller.Setup into the form's controls and rebuilds the lists and
    /// the channel grid. Any exception stops the remaining loads and is passed to the handler.
    /// </summary>
    private void LoadSetupValues()
    {
        try
        {
            PreAverageUpDown.Value = (decimal)controller.Setup.PreAverage;
            // Browsing for a stimulus file and its label are enabled only for user stimuli. The
            // label shows the file name without extension, and its tooltip shows the full path.
            BrowseStimulusButton.Enabled = clsStimulus.IsUser(controller.Setup.Stimulus);
            StimulusFileLabel.Enabled = clsStimulus.IsUser(controller.Setup.Stimulus);
            StimulusFileLabel.Text = Path.GetFileNameWithoutExtension(controller.Setup.UserDefinedStimulus);
            HelpToolTip.SetToolTip(StimulusFileLabel, controller.Setup.UserDefinedStimulus);
            // Volume is rounded and clamped to the slider range. AttachController sets it again
            // with the same clamping.
            VolumeTrack.Value = (int)Extensions.Clip(Math.Round(controller.Setup.PlayBackVolume), (double)VolumeTrack.Minimum, (double)VolumeTrack.Maximum);
            OnVolumeChanged(VolumeTrack, EventArgs.Empty);
            // Each radio's handler is removed while Checked is set from the setup and then added
            // back, so loading values does not run OnSkipDeconvChanged or OnSpareEvent.
            bypassRadio.CheckedChanged -= OnSkipDeconvChanged;
            bypassRadio.Checked = controller.Setup.SkipDeconvolution;
            bypassRadio.CheckedChanged += OnSkipDeconvChanged;
            deconvolveRadio.CheckedChanged -= OnSpareEvent;
            deconvolveRadio.Checked = !controller.Setup.SkipDeconvolution;
            deconvolveRadio.CheckedChanged += OnSpareEvent;
            // PopulateReceivers can reset controller.Receiver to Mono1, so it runs before the
            // other lists are built.
            PopulateReceivers();
            PopulateStimuli();
            PopulateLengths();
            PopulateChannels();
            PopulatePresets();
            LoadChannelGrid();
            ReloadSetup();
            LoadStorageOptions();
            LoadDescriptionFields();
            LoadPositionFields();
            LoadEnvironmentFields();
            LoadMeasurementOptions();
        }
        catch (Exception e)
        {
            ExceptionHandler.HandleException(e);
        }
    }

    /// <summary>
    /// Builds the window title from resource strings around the setup name, plus an extra resource
    /// string when the setup has changed. The device setup name follows when the system is
    /// calibrated; otherwise another resource string follows.
    /// </summary>
    private void UpdateTitle()
    {
        Text = ResourceStrings.GetString(-782339239) + controller.Setup.Name + (controller.Setup.Changed ? ResourceStrings.GetString(-782339206) : string.Empty) + ResourceStrings.GetString(-782350405);
        if (controller.Sys.IsCalibrated)
        {
            Text += controller.Sys.DeviceSetup.Name;
        }
        else
        {
            Text += ResourceStrings.GetString(-782339454);
        }
    }

    /// <summary>
    /// Reapplies the state that depends on the setup: level calibration, intermittent option,
    /// recorder channel count and stimulus-dependent buttons. It then rebuilds the receiver,
    /// channel and system calibration lists.
    /// </summary>
    private void ApplySetupState()
    {
        try
        {
            RefreshLevelCalibration();

            ignoreCheck.Checked = controller.Setup.Intermittent;

            PreAverageLabel.Visible = true;
            PreAverageUpDown.Visible = true;
            OnPreAverageChanged(PreAverageUpDown, EventArgs.Empty);
            ReceiverCombo.Enabled = true;
            ChannelGroup.Enabled = true;
            // The recorder records two channels unless the receiver is Mono1 or Mono2, which use
            // one. The receiver is read before PopulateReceivers below can change it.
            controller.Sys.Recorder.ChannelCount = 2;
            if (controller.Receiver == ReceiverType.Mono1 || controller.Receiver == ReceiverType.Mono2)
            {
                controller.Sys.Recorder.ChannelCount = 1;
            }

            clsStimulus.IsInternal(controller.Setup.Stimulus);
            VolumeTrack.Enabled = controller.Setup.PlayStimulus;
            PlayButton.Enabled = controller.Setup.PlayStimulus;
            // For the Xo8192 stimulus the play button shrinks to the Save As button's width and
            // Save As is shown. For every other stimulus the play button spans the process group
            // and Save As is hidden and disabled.
            if (controller.Setup.Stimulus == StimulusType.Xo8192)
            {
                PlayButton.Width = SaveAsButton.Width;
                SaveAsButton.Visible = true;
                SaveAsButton.Enabled = controller.Setup.PlayStimulus;
            }
            else
            {
                PlayButton.Width = ProcessGroup.Width;
                SaveAsButton.Visible = false;
                SaveAsButton.Enabled = false;
            }

            BrowseStimulusButton.Enabled = clsStimulus.IsUser(controller.Setup.Stimulus);
            StimulusFileLabel.Enabled = clsStimulus.IsUser(controller.Setup.Stimulus);
            StimulusFileLabel.Text = Path.GetFileNameWithoutExtension(controller.Setup.UserDefinedStimulus);
            HelpToolTip.SetToolTip(StimulusFileLabel, controller.Setup.UserDefinedStimulus);
            // Cancel is disabled in auto-measure mode, and the length choice is disabled for echo
            // stimuli.
            CancelButton.Enabled = !controller.Setup.AutoMeasure;
            LengthCombo.Enabled = !clsStimulus.IsEcho(controller.Setup.Stimulus);
            // Here the handler is not detached as it is in LoadSetupValues, so OnSkipDeconvChanged
            // can run if the value changes.
            bypassRadio.Checked = controller.Setup.SkipDeconvolution;

            // User stimuli override the Intermittent value set above: the check box is cleared and
            // disabled.
            if (clsStimulus.IsUser(controller.Setup.Stimulus))
            {
                ignoreCheck.Enabled = false;
                ignoreCheck.Checked = false;
            }
            else
            {
                ignoreCheck.Enabled = true;
            }

            // Order matters: PopulateReceivers may set the receiver to Mono1, and
            // PopulateSystemCalibrations then filters by that receiver.
            PopulateReceivers();
            PopulateChannels();
            UpdateOptionsEnabled();
            PopulateSystemCalibrations();
            UpdateChannelRows();
            MainTabs.Refresh();
            // A failure to take focus is ignored, so it does not reach the outer handler.
            try
            {
                ResetButton.Focus();
            }
            catch
            {
            }
        }
        catch (Exception e)
        {
            ExceptionHandler.HandleException(e);
        }
    }

    /// <summary>
    /// Does nothing until a controller exists. The channel grid must have at least one row, because
    /// the first row's UPT cell is locked when disabled.
    /// </summary>
    private void SetStimulusEnabled(bool a)
    {
        if (controller != null)
        {
            FilterCombo.Enabled = a;
            BrowseStimulusButton.Enabled = a && clsStimulus.IsUser(controller.Setup.Stimulus);
            // The file label mirrors the browse button, which is enabled only when a is true and
            // the stimulus is a user stimulus.
            StimulusFileLabel.Enabled = (StimulusFileLabel.Enabled = BrowseStimulusButton.Enabled);
            ChannelGrid.Rows[0].Cells["UPT"].ReadOnly = !a;
            LengthCombo.Enabled = a && !clsStimulus.IsEcho(controller.Setup.Stimulus);
        }
    }

    /// <summary>
    /// The play button also needs PlayStimulus, so enabling with a true still leaves it disabled
    /// when the setup does not play a stimulus.
    /// </summary>
    private void SetRecorderControlsEnabled(bool a)
    {
        deconvolveRadio.Enabled = a;
        bypassRadio.Enabled = a;
        ReceiverCombo.Enabled = a;
        PreAverageUpDown.Enabled = a;
        VolumeTrack.Enabled = a;
        AutoMeasureCheck.Enabled = a;
        PlayButton.Enabled = a && controller.Setup.PlayStimulus;
    }

    /// <summary>
    /// Sets the Enabled state of all eight settings tabs together.
    /// </summary>
    private void SetTabsEnabled(bool a)
    {
        PresetsTab.Enabled = a;
        GridTab.Enabled = a;
        SetupTab.Enabled = a;
        FolderTab.Enabled = a;
        EnvironmentTab.Enabled = a;
        RecorderTab.Enabled = a;
        MicrophoneTab.Enabled = a;
        CalibrationTab.Enabled = a;
    }

    /// <summary>
    /// Cancel follows the same auto-measure rule as in ApplySetupState.
    /// </summary>
    private void SetMeasureButtonsEnabled(bool a)
    {
        CancelButton.Enabled = a && !controller.Setup.AutoMeasure;
        ResetButton.Enabled = a;
        AdvancedButton.Enabled = a;
    }

    /// <summary>
    /// Applies the selected level calibration to the setup and the VU meter, falling back to a new
    /// LevelCalibration when nothing is selected. Index 0 is the placeholder added by
    /// PopulateLevelCalibrations and is shown in red as uncalibrated. Any other entry shows its
    /// calibration date as year-month-day in black.
    /// </summary>
    internal void RefreshLevelCalibration()
    {
        try
        {
            LevelCalibration levelCalibration = (LevelCalibration)ChannelCombo.SelectedItem;
            if (levelCalibration == null)
            {
                levelCalibration = new LevelCalibration();
            }

            controller.Setup.LevelCal = levelCalibration.Name;
            controller.SetVuCalibration(levelCalibration);
            if (levelCalibration == null || ChannelCombo.SelectedIndex == 0)
            {
                StatusLabel.ForeColor = Color.Red;
                StatusLabel.Text = "-" + Resources2.StringResource290() + " -";
            }
            else
            {
                StatusLabel.ForeColor = Color.Black;
                StatusLabel.Text = Resources2.StringResource288() + levelCalibration.CalibrationDate.ToString("yyyy-MM-dd") + " -";
            }

            // The calibration choice is locked when the recorder is Aether.
            ChannelCombo.Enabled = !controller.Sys.Recorder.IsAether;
        }
        catch (Exception e)
        {
            ExceptionHandler.HandleException(e);
        }
    }

    /// <summary>
    /// Rebuilds the level calibration list with a placeholder at index 0, followed by the device
    /// setup's calibrations from SoundSystem.gSys. Selection priority: the name of a, then the
    /// setup's LevelCal if nothing is selected yet, then the name check below, then any default
    /// entry, then index 0. Example: a is null and LevelCal is "B" with entries A and B, so index 2
    /// is selected.
    /// </summary>
    private void PopulateLevelCalibrations(LevelCalibration a)
    {
        try
        {
            ChannelCombo.BeginUpdate();
            ChannelCombo.Items.Clear();
            object item = new LevelCalibration(Resources2.StringResource321());
            ChannelCombo.Items.Add(item);
            foreach (LevelCalibration levelCalibration in SoundSystem.gSys.DeviceSetup.LevelCalibrations)
            {
                int num = ChannelCombo.Items.Add(levelCalibration);
                // No break: if several entries share the name of a, the last one wins.
                if (a != null && a.Name == levelCalibration.Name)
                {
                    ChannelCombo.SelectedIndex = num;
                }

                if (ChannelCombo.SelectedIndex == -1 && levelCalibration.Name == controller.Setup.LevelCal)
                {
                    ChannelCombo.SelectedIndex = num;
                }
            }

            // This pass runs whatever is already selected, so an entry with this resource name
            // replaces any earlier choice.
            foreach (object item2 in ChannelCombo.Items)
            {
                LevelCalibration levelCalibration2 = (LevelCalibration)item2;
                if (levelCalibration2.Name == Resources2.StringResource216())
                {
                    ChannelCombo.SelectedItem = item2;
                }
            }

            // Only when nothing matched by name is a default entry chosen; if several are default,
            // the last one is used.
            if (ChannelCombo.SelectedIndex == -1)
            {
                foreach (object item3 in ChannelCombo.Items)
                {
                    LevelCalibration levelCalibration3 = (LevelCalibration)item3;
                    if (levelCalibration3.IsDefault)
                    {
                        ChannelCombo.SelectedItem = item3;
                    }
                }
            }

            if (ChannelCombo.SelectedIndex == -1)
            {
                ChannelCombo.SelectedIndex = 0;
            }
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
        finally
        {
            ChannelCombo.EndUpdate();
        }
    }

    /// <summary>
    /// Rebuilds the system calibration list with a new SystemCalibration at index 0. It adds only
    /// calibrations whose stimulus and receiver equal the current ones. The first entry whose name
    /// equals the setup's SystemCal is selected; otherwise index 0.
    /// </summary>
    private void PopulateSystemCalibrations()
    {
        try
        {
            ModeCombo.BeginUpdate();
            ModeCombo.Items.Clear();
            SystemCalibration item = new SystemCalibration();
            ModeCombo.Items.Add(item);
            if (item.Name == controller.Setup.SystemCal)
            {
                ModeCombo.SelectedIndex = 0;
            }

            foreach (SystemCalibration systemCalibration in controller.Sys.DeviceSetup.SystemCalibrations)
            {
                if (systemCalibration.Stimulus == controller.Setup.Stimulus && systemCalibration.Receiver == controller.Receiver)
                {
                    ModeCombo.Items.Add(systemCalibration);
                    if (ModeCombo.SelectedIndex == -1 && systemCalibration.Name == controller.Setup.SystemCal)
                    {
                        ModeCombo.SelectedIndex = ModeCombo.Items.Count - 1;
                    }
                }
            }

            if (ModeCombo.SelectedIndex == -1)
            {
                ModeCombo.SelectedIndex = 0;
            }
        }
        catch (Exception e)
        {
            ExceptionHandler.HandleException(e);
        }
        finally
        {
            ModeCombo.EndUpdate();
        }
    }

    /// <summary>
    /// Each entry pairs a stimulus with its Prestige_Average variant, and ApplyStimulusSelection
    /// chooses between them. Xo8192 is offered only at a recorder sample rate of 48000, and
    /// Pwr_Stim only at a system sample rate of 96000 or 192000.
    /// </summary>
    private void PopulateStimuli()
    {
        try
        {
            FilterCombo.BeginUpdate();
            FilterCombo.Items.Clear();
            FilterCombo.Items.Add(new ListItemEx<IxvoRix.AudioFile.StimulusType>(clsStimulus.DisplayName(StimulusType.CalvevanLive), StimulusType.CalvevanLive, StimulusType.CalvevanLive_Prestige_Average));
            FilterCombo.Items.Add(new ListItemEx<IxvoRix.AudioFile.StimulusType>(clsStimulus.DisplayName(StimulusType.Pwr_Rumble), StimulusType.Pwr_Rumble, StimulusType.Pwr_Rumble_Prestige_Average));
            FilterCombo.Items.Add(new ListItemEx<IxvoRix.AudioFile.StimulusType>(clsStimulus.DisplayName(StimulusType.Pwr_Rumble_Mk2), StimulusType.Pwr_Rumble_Mk2, StimulusType.Pwr_Rumble_Mk2_Prestige_Average));
            if ((int)controller.Sys.Recorder.SampleRate == 48000)
            {
                FilterCombo.Items.Add(new ListItemEx<IxvoRix.AudioFile.StimulusType>(clsStimulus.DisplayName(StimulusType.Xo8192), StimulusType.Xo8192, StimulusType.Xo8192_Prestige_Average));
            }

            FilterCombo.Items.Add(new ListItemEx<IxvoRix.AudioFile.StimulusType>(clsStimulus.DisplayName(StimulusType.Pwr_Stim_48), StimulusType.Pwr_Stim_48, StimulusType.Pwr_Stim_48_Prestige_Average));
            FilterCombo.Items.Add(new ListItemEx<IxvoRix.AudioFile.StimulusType>(clsStimulus.DisplayName(StimulusType.Pwr_Stim_44_1), StimulusType.Pwr_Stim_44_1, StimulusType.Pwr_Stim_44_1_Prestige_Average));
            if ((int)controller.Sys.SampleRate == 96000 || (int)controller.Sys.SampleRate == 192000)
            {
                FilterCombo.Items.Add(new ListItemEx<IxvoRix.AudioFile.StimulusType>(clsStimulus.DisplayName(StimulusType.Pwr_Stim), StimulusType.Pwr_Stim, StimulusType.Pwr_Stim_Prestige_Average));
            }

            FilterCombo.Items.Add(new ListItemEx<IxvoRix.AudioFile.StimulusType>(clsStimulus.DisplayName(StimulusType.DualTone20k), StimulusType.DualTone20k, StimulusType.DualTone20k_Prestige_Average));
            FilterCombo.Items.Add(new ListItemEx<IxvoRix.AudioFile.StimulusType>(clsStimulus.DisplayName(StimulusType.TriTone), StimulusType.TriTone, StimulusType.TriTone_Prestige_Average));
            FilterCombo.Items.Add(new ListItemEx<IxvoRix.AudioFile.StimulusType>(clsStimulus.DisplayName(StimulusType.XoCrawly), StimulusType.XoCrawly, StimulusType.XoCrawly_Prestige_Average));
            // The selected entry matches the setup's stimulus in either form. Example:
            // Pwr_Rumble_Prestige_Average matches the second entry's ItemData2, so index 1 is
            // selected. A stimulus with no entry, such as Xo8192 at 44100, falls back to index 0
            // without changing the setup.
            for (int i = 0; i < FilterCombo.Items.Count; i++)
            {
                ListItemEx<IxvoRix.AudioFile.StimulusType> obj = (ListItemEx<IxvoRix.AudioFile.StimulusType>)FilterCombo.Items[i];
                if (obj.ItemData == controller.Setup.Stimulus || obj.ItemData2 == controller.Setup.Stimulus)
                {
                    FilterCombo.SelectedIndex = i;
                }
            }

            if (FilterCombo.SelectedIndex == -1)
            {
                FilterCombo.SelectedIndex = 0;
            }

            FilterCombo.EndUpdate();
        }
        catch (Exception e)
        {
            ExceptionHandler.HandleException(e);
        }
    }

    /// <summary>
    /// Rebuilds the loopback list with a -1 entry first, then one entry per selected channel shown
    /// one-based: channel 0 is labelled "1". The entry equal to LoopbackChannel is selected,
    /// otherwise the -1 entry.
    /// </summary>
    private void PopulateChannels()
    {
        try
        {
            loopbackCombo.BeginUpdate();
            loopbackCombo.Items.Clear();
            loopbackCombo.Items.Add(new ListItemEx<short>(ResourceStrings.GetString(-782339427), (short)(-1)));
            int num = 0;
            foreach (short selectedChannel in controller.Setup.SelectedChannels)
            {
                int index = loopbackCombo.Items.Add(new ListItemEx<short>((selectedChannel + 1).ToString("d0", Cultures.CurrentCulture), selectedChannel));
                if (controller.Setup.LoopbackChannel == selectedChannel)
                {
                    num = index;
                }
            }

            loopbackCombo.SelectedIndex = num;
            loopbackCombo.EndUpdate();
        }
        catch (Exception e)
        {
            ExceptionHandler.HandleException(e);
        }
    }

    /// <summary>
    /// Offers each exponent from MinLength to MaxLength and labels it with 2 to that power divided
    /// by the sample rate. Labels use two decimals below 10, one below 100 and none above. At
    /// 48000: 16 gives 1.37, 20 gives 21.8 and 23 gives 175.
    /// </summary>
    private void PopulateLengths()
    {
        LengthCombo.Items.Clear();
        for (short num = Player.MinLength(controller.Sys.SampleRate); num <= Player.MaxLength(controller.Sys.SampleRate); num = (short)((int)num + 1))
        {
            float value = (float)(Math.Pow(2.0, num) / (int)controller.Sys.SampleRate);
            string text = null;
            text = ((!(value < 10f)) ? ((!(value < 100f)) ? value.ToString("f0", Cultures.CurrentCulture) : value.ToString("f1", Cultures.CurrentCulture)) : value.ToString("f2", Cultures.CurrentCulture));
            LengthCombo.Items.Add(new ListItemEx<short>(text, num));
            if (num == controller.Setup.Length)
            {
                LengthCombo.SelectedIndex = LengthCombo.Items.Count - 1;
            }
        }

        // If the setup length is outside the offered range, the first length is selected and
        // written back into the setup.
        if (LengthCombo.SelectedIndex == -1)
        {
            LengthCombo.SelectedIndex = 0;
            controller.Setup.Length = ((ListItemEx<short>)LengthCombo.SelectedItem).ItemData;
        }
    }

    /// <summary>
    /// Rebuilds the receiver list; each item is a short, and the combo's height and width come from
    /// the first ListImages image. Intermittent or wireless recording offers item 0 and forces
    /// Mono1. Level stimuli offer items 6 and 7. A recorder with at most one channel offers 0 and
    /// 1. Otherwise items 0 to 5 are offered.
    /// </summary>
    private void PopulateReceivers()
    {
        // Re-entrant calls return at once; the flag is cleared in the finally block even when an
        // exception occurs.
        if (isRefreshing)
        {
            return;
        }

        isRefreshing = true;
        try
        {
            ReceiverCombo.BeginUpdate();
            ReceiverCombo.Items.Clear();
            ReceiverCombo.ItemHeight = ListImages.Images[0].Height + 1;
            ReceiverCombo.DropDownWidth = ListImages.Images[0].Width + 1;
            if (controller.Setup.Intermittent || controller.Sys.Recorder.IsWireless)
            {
                controller.Receiver = ReceiverType.Mono1;
                ReceiverCombo.MaxDropDownItems = 1;
                ReceiverCombo.Items.Add((short)0);
                ReceiverCombo.SelectedIndex = 0;
            }
            else if (controller.Setup.Stimulus == StimulusType.LevelNoise || controller.Setup.Stimulus == StimulusType.LevelTone)
            {
                ReceiverCombo.MaxDropDownItems = 2;
                for (short num3 = 6; num3 <= 7; num3 = (short)((int)num3 + 1))
                {
                    ReceiverCombo.Items.Add(num3);
                }

                // Index 1 holds item 7 and is chosen only for Mono2; every other receiver selects
                // index 0 without changing controller.Receiver.
                switch (controller.Receiver)
                {
                    case ReceiverType.Mono1:
                        ReceiverCombo.SelectedIndex = 0;
                        break;
                    case ReceiverType.Mono2:
                        ReceiverCombo.SelectedIndex = 1;
                        break;
                    default:
                        ReceiverCombo.SelectedIndex = 0;
                        break;
                }
            }
            else if (controller.Sys.Recorder.MaxChannels <= 1)
            {
                if (controller.Receiver != ReceiverType.Mono1 && controller.Receiver != ReceiverType.Mono2)
                {
                    controller.Receiver = ReceiverType.Mono1;
                }

                ReceiverCombo.MaxDropDownItems = 2;
                // The loop bound is the MaxDropDownItems value of 2 set just above, so items 0 and
                // 1 are added.
                for (short num2 = 0; num2 < ReceiverCombo.MaxDropDownItems; num2 = (short)((int)num2 + 1))
                {
                    ReceiverCombo.Items.Add(num2);
                }

                switch (controller.Receiver)
                {
                    case ReceiverType.Mono1:
                        ReceiverCombo.SelectedIndex = 0;
                        break;
                    case ReceiverType.Mono2:
                        ReceiverCombo.SelectedIndex = 1;
                        break;
                }
            }
            else
            {
                ReceiverCombo.MaxDropDownItems = 6;
                for (short num = 0; num <= 5; num = (short)((int)num + 1))
                {
                    ReceiverCombo.Items.Add(num);
                }

                // A receiver outside these six values leaves nothing selected after the Clear
                // above.
                switch (controller.Receiver)
                {
                    case ReceiverType.Mono1:
                        ReceiverCombo.SelectedIndex = 0;
                        break;
                    case ReceiverType.Mono2:
                        ReceiverCombo.SelectedIndex = 1;
                        break;
                    case ReceiverType.Stereo1:
                        ReceiverCombo.SelectedIndex = 2;
                        break;
                    case ReceiverType.Stereo2:
                        ReceiverCombo.SelectedIndex = 3;
                        break;
                    case ReceiverType.LeftRight:
                        ReceiverCombo.SelectedIndex = 4;
                        break;
                    case ReceiverType.LeftRightSweep:
                        ReceiverCombo.SelectedIndex = 5;
                        break;
                }
            }

            ReceiverCombo.EndUpdate();
            ReceiverCombo.Refresh();
        }
        catch (Exception e)
        {
            ExceptionHandler.HandleException(e);
        }
        finally
        {
            isRefreshing = false;
        }
    }

    /// <summary>
    /// Stores the selected entry's stimulus: the plain type when PlayStimulus is true, otherwise
    /// the Prestige_Average variant.
    /// </summary>
    private void ApplyStimulusSelection()
    {
        try
        {
            ListItemEx<IxvoRix.AudioFile.StimulusType> listItemEx = (ListItemEx<IxvoRix.AudioFile.StimulusType>)FilterCombo.SelectedItem;
            IxvoRix.AudioFile.StimulusType stimulus = (controller.Setup.PlayStimulus ? listItemEx.ItemData : listItemEx.ItemData2);
            controller.Setup.Stimulus = stimulus;
        }
        catch (Exception e)
        {
            ExceptionHandler.HandleException(e);
        }
    }

    /// <summary>
    /// Copies the auto-measure and trigger options into their controls. The trigger level has one
    /// decimal (-20 shows as -20.0), and the counts show as whole numbers.
    /// </summary>
    private void LoadMeasurementOptions()
    {
        try
        {
            AutoMeasureCheck.Checked = controller.Setup.AutoMeasure;
            ExtraOptionCheck.Checked = controller.Setup.TriggerStart;
            FullScreenCheck.Checked = controller.Setup.FullScreen;
            TriggerLevelBox.Text = controller.Setup.TriggerLevel.ToString("0.0");
            MeasurementCountBox.Text = controller.Setup.MeasurementCount.ToString("d0");
            CountDownBox.Text = controller.Setup.CountDown.ToString("d0");
            PreTriggerBox.Text = controller.Setup.PreTrigger.ToString();
            UpdateOptionsEnabled();
        }
        catch (Exception e)
        {
            ExceptionHandler.HandleException(e);
        }
    }

    /// <summary>
    /// Trigger level and pre-trigger controls follow TriggerStart; full screen, countdown and
    /// measurement count follow AutoMeasure. The method does nothing while suppressUpdates is true.
    /// </summary>
    private void UpdateOptionsEnabled()
    {
        if (!suppressUpdates)
        {
            bool autoMeasure = controller.Setup.AutoMeasure;
            bool triggerStart = controller.Setup.TriggerStart;
            ExtraOptionCheck.Enabled = true;
            ProjectLabelA.Enabled = triggerStart;
            TriggerLevelBox.Enabled = triggerStart;
            PreTriggerLabel.Enabled = triggerStart;
            PreTriggerBox.Enabled = triggerStart;
            FullScreenCheck.Enabled = autoMeasure;
            AutoMeasureLabel.Enabled = autoMeasure;
            CountDownBox.Enabled = autoMeasure;
            CountLabel.Enabled = autoMeasure;
            MeasurementCountBox.Enabled = autoMeasure;
        }
    }

    /// <summary>
    /// Lists the stored presets. If there are none, the current setup is listed so the list is
    /// never empty. The last preset whose name equals the setup's is selected, and its description
    /// is shown only when one is selected.
    /// </summary>
    private void PopulatePresets()
    {
        try
        {
            PresetList.BeginUpdate();
            PresetList.Items.Clear();
            List<MeasurementSetup> presets = MeasurementSetup.GetPresets();
            if (presets.Count == 0)
            {
                presets.Add(controller.Setup);
            }

            foreach (MeasurementSetup item in presets)
            {
                PresetList.Items.Add(item);
                if (item.Name == controller.Setup.Name)
                {
                    PresetList.SelectedIndex = PresetList.Items.Count - 1;
                }
            }

            PresetList.EndUpdate();
            if (PresetList.SelectedIndex != -1)
            {
                PresetDescriptionBox.Text = ((MeasurementSetup)PresetList.SelectedItem).Description;
            }
        }
        catch (Exception e)
        {
            ExceptionHandler.HandleException(e);
        }
    }

    /// <summary>
    /// Project, position, group and folder text come from the setup. The add-to-project option,
    /// folder box and browse button are enabled only when AutoSave is on.
    /// </summary>
    private void LoadStorageOptions()
    {
        try
        {
            AutoSaveCheck.Checked = controller.Setup.AutoSave;
            addToProjectCheck.Checked = controller.Setup.AddToProject;
            addToProjectCheck.Enabled = controller.Setup.AutoSave;
            ProjectBox.Text = controller.Setup.Project;
            PositionBox.Text = controller.Setup.Position;
            GroupNameBox.Text = controller.Setup.Group;
            FolderBox.Text = controller.Setup.Folder;
            FolderBox.Enabled = controller.Setup.AutoSave;
            BrowseFolderButton.Enabled = controller.Setup.AutoSave;
        }
        catch (Exception e)
        {
            ExceptionHandler.HandleException(e);
        }
    }

    private void LoadDescriptionFields()
    {
        try
        {
            EngineerBox.Text = controller.Setup.Engineer;
            CopyrightBox.Text = controller.Setup.Copyright;
            CommentsBox.Text = controller.Setup.Comments;
        }
        catch (Exception e)
        {
            ExceptionHandler.HandleException(e);
        }
    }

    /// <summary>
    /// NumericUpDown.Value throws for a value outside the control's range; the handler then catches
    /// it and the later fields stay unset.
    /// </summary>
    private void LoadPositionFields()
    {
        try
        {
            SourceNoUpDown.Value = (decimal)controller.Setup.SourceNo;
            ReceiverNoUpDown.Value = (decimal)controller.Setup.ReceiverNo;
            AngleUpDown.Value = (decimal)controller.Setup.Rotation;
            // The rotation step is at least 1: a step of 0.5 gives 1, a step of 15 gives 15.
            AngleUpDown.Increment = (decimal)Math.Max(1.0, controller.Setup.RotationStep);
            MicExtraBox.Text = controller.Setup.RotationStep.ToString(Cultures.CurrentCulture);
            MicNotesBox.Text = controller.Setup.PosX.ToString("0.0", Cultures.CurrentCulture);
            MicPositionBox.Text = controller.Setup.PosY.ToString("0.0", Cultures.CurrentCulture);
            MicNameBox.Text = controller.Setup.PosZ.ToString("0.0", Cultures.CurrentCulture);
        }
        catch (Exception e)
        {
            ExceptionHandler.HandleException(e);
        }
    }

    /// <summary>
    /// Has no handler of its own, so a formatting exception reaches the caller, LoadSetupValues,
    /// which handles it. Pressure is shown as a whole number, and temperature and humidity with one
    /// decimal.
    /// </summary>
    private void LoadEnvironmentFields()
    {
        TemperatureBox.Text = controller.Setup.Temperature.ToString("0.0", Cultures.CurrentCulture);
        PressureBox.Text = controller.Setup.Pressure.ToString("d0", Cultures.CurrentCulture);
        HumidityBox.Text = controller.Setup.Humidity.ToString("0.0", Cultures.CurrentCulture);
    }
}
