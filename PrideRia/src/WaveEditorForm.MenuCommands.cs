internal sealed partial class WaveEditorForm : System.Windows.Forms.Form {

    #region "Events"

    /// <summary>
    /// Opens a waveform window over a sample range: the whole file from sample 0 by default, or the
    /// current selection when one exists and the view is in the time domain. For example, a
    /// 48000-sample file with samples 1000 to 1499 selected in a time-domain view opens with start
    /// 1000 and length 500; the same selection in a frequency view still opens all 48000 samples.
    /// </summary>
    internal void OpenWaterfall(object sender, System.EventArgs e) {
        try {
            // Nothing opens when no valid wave is loaded, so SampleCount is read only on a loaded
            // file.
            if (currentWave.Valid) {
                int start;
                int length;
                start = 0;
                length = currentWave.AudioFile.SampleCount;
                // A selection made in a frequency view is not a sample range, so it is used only
                // when the view is in the time domain.
                if (currentWave.Selection && waveView.IsTimeDomain) {
                    start = currentWave.SelectionStart;
                    length = currentWave.SelectionLength;
                }
                WaveformForm form = new WaveformForm(currentWave, start, length);
                form.Show();
            }
        } catch (System.Exception ex) {
            // Like most handlers here, any exception goes to the shared exception handler instead
            // of leaving the menu event.
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// The plot window opens even without a valid wave; it is then given null instead of an audio
    /// file.
    /// </summary>
    private void OpenDirectivityPlot(object sender, System.EventArgs e) {
        try {
            DirectivityPlotForm plot = null;
            if (currentWave.Valid) {
                plot = new DirectivityPlotForm(currentWave.AudioFile);
            } else {
                plot = new DirectivityPlotForm(null);
            }
            plot.Show();
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Flips auto-scaling on the view and redraws with the parameterless RefreshView overload, not
    /// the menu handler of the same name further down.
    /// </summary>
    internal void ToggleAutoScale(object sender, System.EventArgs e) {
        try {
            waveView.AutoScale = !waveView.AutoScale;
            RefreshView();
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    internal void ShowFilterBandDialog(object sender, System.EventArgs e) {
        try {
            ShowFilterDialog();
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Shares its work with RefreshView(sender, e) below: both open the filter settings editor.
    /// </summary>
    internal void EditTimeWindow(object sender, System.EventArgs e) {
        try {
            EditFilterSettings();
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// The order matters: ShowAll resets the view to the full extent first, and ReprocessAndRefresh
    /// then recomputes the display for that extent.
    /// </summary>
    internal void ShowAllAndRefresh(object sender, System.EventArgs e) {
        try {
            ShowAll();
            ReprocessAndRefresh();
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Zooms by a factor of 2 through the float overload; unlike most handlers here it has no
    /// try/catch of its own.
    /// </summary>
    internal void ZoomIn(object sender, System.EventArgs e) {
        ZoomIn(2f);
    }

    internal void ZoomOut(object sender, System.EventArgs e) {
        ZoomOut(2f);
    }

    internal void OpenResults(object sender, System.EventArgs e) {
        try {
            ShowReportDialog();
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// The export form is modal and is disposed as soon as it closes, since ShowDialog does not
    /// dispose the form.
    /// </summary>
    internal void ShowParamExportDialog(object sender, System.EventArgs e) {
        try {
            ParamExportForm dialog = new ParamExportForm(currentWave.Key);
            dialog.ShowDialog(this);
            dialog.Dispose();
            dialog = null;
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// The plot name comes from the clicked menu item's text with its last three characters
    /// removed. For example, a text of "Clarity..." gives "Clarity". A text shorter than three
    /// characters makes Substring throw, and the catch passes that to the shared handler.
    /// </summary>
    internal void OpenNamedPlot(object sender, System.EventArgs e) {
        try {
            // The direct cast assumes only ToolStripMenuItem senders are wired to this handler;
            // any other sender throws InvalidCastException.
            System.Windows.Forms.ToolStripMenuItem item = (System.Windows.Forms.ToolStripMenuItem)sender;
            string name;
            name = item.Text;
            name = name.Substring(0, name.Length - 3);
            ResultsForm results = new ResultsForm(currentWave, name);
            results.Show();
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Opens the project parameters window and, when a valid wave is loaded, adds its file name to
    /// the project, plus the first overlay's name when the view has an overlay.
    /// </summary>
    internal void OpenProject(object sender, System.EventArgs e) {
        try {
            PrideRia.App.Project.frmParameters parameters = new PrideRia.App.Project.frmParameters(Resources2.StringResource257());
            parameters.Show();
            if (currentWave.Valid) {
                string[] multstr;
                // The array is sized to exactly one entry without an overlay or two with one, so
                // AddFilesToProject gets no empty slot.
                if (currentWave.View.HasOverlay()) {
                    multstr = new string[2];
                } else {
                    multstr = new string[1];
                }
                multstr[0] = currentWave.AudioFile.FileName;
                if (currentWave.View.HasOverlay()) {
                    // Only overlay index 0 is added, even if the view holds more overlays.
                    multstr[1] = currentWave.View.GetOverlayName(0);
                }
                parameters.AddFilesToProject(multstr);
            }
            parameters = null;
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Opened modeless with this form as owner, so the report stays above the editor while the
    /// editor remains usable.
    /// </summary>
    internal void ShowWaveProperties(object sender, System.EventArgs e) {
        try {
            ParameterReportForm report = new ParameterReportForm(currentWave);
            report.Show(this);
            report = null;
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    private void ShowPeakBandDialog(object sender, System.EventArgs e) {
        try {
            // Without a valid wave the menu click does nothing and shows no message.
            if (currentWave.Valid) {
                ParameterEditDialog dialog = new ParameterEditDialog(currentWave.AudioFile);
                dialog.ShowDialog();
            }
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// The using block disposes the modal dialog once it closes, even if ShowDialog throws.
    /// </summary>
    internal void ShowReflectionDialog(object sender, System.EventArgs e) {
        try {
            using (ReflectDialog dialog = new ReflectDialog(currentWave)){
                dialog.ShowDialog(this);
            }
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    internal void ShowTransmissionDialog(object sender, System.EventArgs e) {
        try {
            using (TransmitDialog dialog = new TransmitDialog(currentWave)){
                dialog.ShowDialog(this);
            }
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    internal void ShowConvolverDialog(object sender, System.EventArgs e) {
        try {
            using (ConvolverDialog dialog = new ConvolverDialog(currentWave)){
                dialog.ShowDialog();
            }
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Asks for a file to mix into the current wave. An empty or null name from the open dialog
    /// means the user cancelled, so nothing else runs.
    /// </summary>
    internal void MixFileIntoWave(object sender, System.EventArgs e) {
        try {
            string filename;
            filename = PrideRia.Services.PathUtil.FileOpenDialog(ResourceStrings.GetString(-782286652), ResourceStrings.GetString(-782351591));
            if (!string.IsNullOrEmpty(filename)) {
                // GoMixFile returns the resulting wave, or null when it produced none; only a
                // non-null result is shown.
                PrideRia.Domain.clsWave AudioFile = currentWave.Processor.GoMixFile(filename, currentWave);
                if (AudioFile != null) {
                    AudioFile.Show(false);
                }
            }
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    internal void ShowFilteredNoiseDialog(object sender, System.EventArgs e) {
        try {
            using (NoiseFilterDialog dialog = new NoiseFilterDialog(currentWave)){
                dialog.ShowDialog(this);
            }
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Accepting the concatenate dialog creates a new wave from the file the dialog wrote and shows
    /// it. Cancel leaves the wave collection unchanged.
    /// </summary>
    private void ShowConcatenateDialog(object sender, System.EventArgs e) {
        try {
            ConcatenateForm dialog = new ConcatenateForm(currentWave.AudioFile);
            System.Windows.Forms.DialogResult result;
            result = dialog.ShowDialog(this);
            if (result == System.Windows.Forms.DialogResult.OK) {
                PrideRia.Domain.clsWave audioFile;
                audioFile = PrideRia.Domain.Waves.Instance().NewWave();
                // The new wave loads the file whose name the dialog reports; string.Empty is
                // passed as the second argument.
                audioFile.LoadFile(dialog.GetNewName(), string.Empty);
                // The concatenated result is flagged as changed and as a new recording, the same
                // two flags the auto-correlation result gets below.
                audioFile.Changed = true;
                audioFile.NewRecording = true;
                audioFile.Show(false);
            }
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    private void ShowSplitPulseTrainDialog(object sender, System.EventArgs e) {
        try {
            PrideRia.App.SplitPulseTrain.TrainSplitForm dialog = new PrideRia.App.SplitPulseTrain.TrainSplitForm(currentWave);
            dialog.ShowDialog(this);
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// On OK the equalizer result is looked up in the shared wave collection by the key the
    /// controller exposes, and then shown. Any other dialog result shows nothing.
    /// </summary>
    private void ShowEqualizerDialog(object sender, System.EventArgs e) {
        try {
            var EqController = new PrideRia.App.SFD.EqController(currentWave.AudioFile);
            if (EqController.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                PrideRia.Domain.Waves.Instance()[EqController.Key].Show(false);
            }
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Calibration needs a valid wave with a time-domain measurement type. If either check fails,
    /// the same disabled-calibration message is shown and no dialog opens.
    /// </summary>
    internal void RunCalibration(object sender, System.EventArgs e) {
        try {
            if (!currentWave.Valid) {
                PrideRia.Services.ErrorHandler.HandleMessage(PrideRia.Services.Messages.M_CAL_DISABLED);
                return;
            }
            // A loaded wave of any other measurement type also stops here, so the calibration form
            // is only built for time-domain data.
            if (currentWave.AudioFile.MeasType != global::IxvoRix.AudioFile.MeasurementType.TimeDomain) {
                PrideRia.Services.ErrorHandler.HandleMessage(PrideRia.Services.Messages.M_CAL_DISABLED);
                return;
            }
            using (CalibrationForm calibration = new CalibrationForm(currentWave)){
                calibration.ShowDialog(this);
            }
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Before the audio device setup opens, the monitor window is closed if it is open. If that
    /// window reports it is busy, the user gets the active message and setup does not open.
    /// </summary>
    internal void ShowDeviceSetup(object sender, System.EventArgs e) {
        try {
            var manager = default(AudioDeviceManager);
            bool mainFormOpen = false;
            // The loop finds an open MainForm2 by exact runtime type, not by name, and scans every
            // open form without stopping early.
            foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms) {
                if (form.GetType() == typeof(MainForm2)) {
                    mainFormOpen = true;
                }
            }
            if (mainFormOpen) {
                if (MainForm2.GetInstance().IsBusy()) {
                    PrideRia.Services.ErrorHandler.HandleMessage(PrideRia.Services.Messages.M_ACTIVE);
                    return;
                }
                // The monitor window is closed here and not reopened by this handler;
                // RestoreMonitorWindow below shows it again.
                MainForm2.GetInstance().Close();
            }
            // The manager is disposed when the setup dialog returns, even if the dialog throws.
            using (manager = new AudioDeviceManager()) {
                manager.ShowSetupDialog();
            }
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    internal void ShowSystemCalibrations(object sender, System.EventArgs e) {
        try {
            using (CalibrationForm2 dialog = new CalibrationForm2()) {
                dialog.ShowDialog(this);
            }
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Refreshes settings-dependent visibility after the preferences dialog closes, whatever the
    /// dialog result, so changes saved in the dialog show up right away.
    /// </summary>
    internal void ShowPreferences(object sender, System.EventArgs e) {
        try {
            using (SettingsForm2 settings = new SettingsForm2()) {
                settings.ShowDialog(this);
            }
            UpdateSettingsVisibility();
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Runs the processor's invert on the current wave under a wait cursor. The processor returns
    /// the key of the resulting wave, and that wave is looked up in the shared collection and
    /// shown. A null or empty key means no wave was produced, and nothing is shown.
    /// </summary>
    internal void InvertWave(object sender, System.EventArgs e) {
        try {
            string s;
            // The wait cursor lives only as long as the using block, so it is in place just for
            // the computation and not while the new window is shown.
            using (new PrideRia.Services.UI.CursorKeeper(System.Windows.Forms.Cursors.WaitCursor)) {
                s = currentWave.Processor.Invert();
            }
            if (!string.IsNullOrEmpty(s)) {
                PrideRia.Domain.Waves.Instance()[s].Show(false);
            }
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Uses the same key-return pattern as InvertWave, but through the static transform helper on
    /// the current audio file rather than through the wave's processor.
    /// </summary>
    private void ComputeFft(object sender, System.EventArgs e) {
        try {
            string s;
            using (new PrideRia.Services.UI.CursorKeeper(System.Windows.Forms.Cursors.WaitCursor)) {
                s = PrideRia.Domain.DSP.WaveTransforms.FFT(currentWave.AudioFile);
            }
            if (!string.IsNullOrEmpty(s)) {
                PrideRia.Domain.Waves.Instance()[s].Show(false);
            }
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    private void ComputeInverseFft(object sender, System.EventArgs e) {
        try {
            string s;
            using (new PrideRia.Services.UI.CursorKeeper(System.Windows.Forms.Cursors.WaitCursor)) {
                s = PrideRia.Domain.DSP.WaveTransforms.IFFT(currentWave.AudioFile);
            }
            if (!string.IsNullOrEmpty(s)) {
                PrideRia.Domain.Waves.Instance()[s].Show(false);
            }
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    private void ComputeSpectrum(object sender, System.EventArgs e) {
        try {
            string s;
            using (new PrideRia.Services.UI.CursorKeeper(System.Windows.Forms.Cursors.WaitCursor)) {
                s = PrideRia.Domain.DSP.WaveTransforms.Spectrum(currentWave.AudioFile);
            }
            if (!string.IsNullOrEmpty(s)) {
                PrideRia.Domain.Waves.Instance()[s].Show(false);
            }
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Unlike the other transforms, the caller picks the output first: a fresh temporary path is
    /// made, the transform writes to it and returns an error code, and the file is loaded as a new
    /// wave only on NO_ERROR.
    /// </summary>
    private void ComputeAutoCorrelation(object sender, System.EventArgs e) {
        try {
            string s;
            s = PrideRia.Services.PathUtil.NewTempName();
            PrideRia.Services.Error result;
            using (new PrideRia.Services.UI.CursorKeeper(System.Windows.Forms.Cursors.WaitCursor)) {
                result = PrideRia.Domain.DSP.WaveTransforms.AutoCorrelate(currentWave.AudioFile, s);
            }
            if ((result == global::PrideRia.Services.Error.NO_ERROR)) {
                PrideRia.Domain.clsWave wave;
                // The loaded result is marked changed and a new recording before it is shown. Any
                // other code is passed to the error handler, and no wave is loaded.
                wave = PrideRia.Domain.Waves.Instance().LoadWave(s);
                wave.Changed = true;
                wave.NewRecording = true;
                wave.Show(false);
            } else {
                PrideRia.Services.ErrorHandler.HandleError(result);
            }
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Applies a band-pass to the current wave with edges derived from the Comb9AutoHighPass filter
    /// definition: each edge sits halfway between that filter's centre frequency and its own lower
    /// or upper frequency.
    /// </summary>
    private void ApplyBandPassFilter(object sender, System.EventArgs e) {
        try {
            string s = null;
            using (new PrideRia.Services.UI.CursorKeeper(System.Windows.Forms.Cursors.WaitCursor)) {
                IxvoRix.FilterId filter = global::IxvoRix.FilterId.Comb9AutoHighPass;
                float centre = PrideRia.Domain.Filter.FilterSupport.Fc(filter);
                // For example, a centre of 1000 with a lower frequency of 700 and an upper
                // frequency of 1400 gives lower = (1000 + 700) / 2 = 850 and upper = (1000 + 1400)
                // / 2 = 1200, a narrower band around the same centre.
                float lower = ((centre + PrideRia.Domain.Filter.FilterSupport.GetLowerFrequency(filter)) / 2f);
                float upper = ((centre + PrideRia.Domain.Filter.FilterSupport.GetUpperFrequency(filter)) / 2f);
                s = currentWave.Processor.BandPassFilter(lower, upper);
            }
            if (!string.IsNullOrEmpty(s)) {
                PrideRia.Domain.Waves.Instance()[s].Show(false);
            }
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Like MixFileIntoWave, it asks for a file and stops on an empty name. Otherwise the processor
    /// modulates the current wave with that file under a wait cursor and returns a result key,
    /// which is shown when it is non-empty.
    /// </summary>
    private void ModulateFromFile(object sender, System.EventArgs e) {
        try {
            string filename = PrideRia.Services.PathUtil.FileOpenDialog(ResourceStrings.GetString(-782286805), ResourceStrings.GetString(-782351591));
            if (!string.IsNullOrEmpty(filename)) {
                string s = null;
                using (new PrideRia.Services.UI.CursorKeeper(System.Windows.Forms.Cursors.WaitCursor)) {
                    s = currentWave.Processor.ModulateI(filename);
                }
                if (!string.IsNullOrEmpty(s)) {
                    PrideRia.Domain.Waves.Instance()[s].Show(false);
                }
            }
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Compresses the selection, or the whole file from sample 0 when there is no selection,
    /// through a modal dialog.
    /// </summary>
    private void CompressSelection(object sender, System.EventArgs e) {
        try {
            PrideRia.App.Compress.frmCompress compress = null;
            if (currentWave.Selection) {
                // The selection is normalized before its start and length are read, so the dialog
                // gets the range as NormalizeSelection leaves it.
                NormalizeSelection();
                compress = new PrideRia.App.Compress.frmCompress(currentWave.AudioFile, currentWave.SelectionStart, currentWave.SelectionLength);
            } else {
                compress = new PrideRia.App.Compress.frmCompress(currentWave.AudioFile, 0, currentWave.AudioFile.SampleCount);
            }
            // An undo state is saved before the dialog runs, so an accepted compression can be
            // undone. A dialog that is not accepted removes that entry again, leaving the undo
            // history as it was.
            currentWave.UndoSave(ResourceStrings.GetString(-782344465));
            if (compress.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                // On OK the wave's flags are reset, it is marked changed, and the display is
                // recomputed to show the compressed data.
                currentWave.ResetFlags();
                currentWave.Changed = true;
                ReprocessAndRefresh();
            } else {
                currentWave.UndoRemove();
            }
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }
    #endregion
    #region "WindowMenu"

    /// <summary>
    /// Cascades every open form whose Name matches the resource name. Each one is restored to
    /// normal state at 600 by 475 and placed 40 pixels lower and further right than the previous
    /// one.
    /// </summary>
    internal void CascadeWindows(object sender, System.EventArgs e) {
        try {
            int top = 20;
            int left = 20;
            short column = 0;
            foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms) {
                // Forms are matched by their Name property, not by type, so only forms carrying
                // that exact name take part.
                if (form.Name == ResourceStrings.GetString(-782278783)) {
                    form.Show();
                    form.WindowState = System.Windows.Forms.FormWindowState.Normal;
                    form.Height = 475;
                    form.Width = 600;
                    form.Top = top;
                    form.Left = left;
                    top = (top + 40);
                    left = (left + 40);
                    // When the next top edge would pass 40 pixels above the bottom of the primary
                    // screen, a new column starts at the top, shifted right by 40 pixels per
                    // column. On a 1080-pixel screen the limit is 1040, so after 26 forms top
                    // reaches 1060 and the next form goes to top 20, left 60.
                    if (top > (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height - 40)) {
                        column++;
                        top = 20;
                        left = (20 + (column * 40));
                    }
                }
            }
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Brings the monitor window back: shows it, restores it from minimized, then activates it and
    /// raises it. Showing first means a hidden window also comes back.
    /// </summary>
    internal void RestoreMonitorWindow(object sender, System.EventArgs e) {
        try {
            MainForm2.GetInstance().Show();
            // Only a minimized window has its state changed, so a maximized window stays
            // maximized.
            if (MainForm2.GetInstance().WindowState == System.Windows.Forms.FormWindowState.Minimized) {
                MainForm2.GetInstance().WindowState = System.Windows.Forms.FormWindowState.Normal;
            }
            MainForm2.GetInstance().Activate();
            MainForm2.GetInstance().BringToFront();
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }
    #endregion
    #region "HelpMenu"

    /// <summary>
    /// Help-menu handler that only runs the license check.
    /// </summary>
    private void RunSetupStep(object sender, System.EventArgs e) {
        try {
            LicenseMenu.CheckLicense();
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    internal void ShowHelp(object sender, System.EventArgs e) {
        try {
            // Opens the help index for the configured help URL, with this form as parent.
            System.Windows.Forms.Help.ShowHelpIndex(this, PrideRia.Services.WinFormSupport.HelpUrl);
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    internal void RunMeasurementStep(object sender, System.EventArgs e) {
        try {
            LicenseMenu.ShowAboutDialog();
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// After LicenseMenu copies to the application data folder, the mode buttons are updated to
    /// show any change in what is enabled. The two transfer handlers below use the same pattern.
    /// </summary>
    internal void RunAnalysisStep(object sender, System.EventArgs e) {
        try {
            LicenseMenu.CopyToAppDataFolder();
            UpdateModeButtons();
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    internal void RunDisplayStep(object sender, System.EventArgs e) {
        try {
            LicenseMenu.TransferFromFolderPrimary();
            UpdateModeButtons();
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    internal void RunExportStep(object sender, System.EventArgs e) {
        try {
            LicenseMenu.TransferFromFolderSecondary();
            UpdateModeButtons();
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Starts a manual update check through a newly created update handler every time it is
    /// clicked.
    /// </summary>
    private void CheckForUpdates(object sender, System.EventArgs e) {
        try {
            PrideRia.App.Updates.UpdateHandler UpdateHandler = new PrideRia.App.Updates.UpdateHandler();
            UpdateHandler.ManualCheckForUpdates();
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }
    #endregion
    #region "ETC"

    /// <summary>
    /// Flips noise compensation on the view and mirrors the new state in the check mark. The
    /// setting is written and saved at once, so it persists before the display is recomputed.
    /// </summary>
    internal void ToggleNoiseCompensation(object sender, System.EventArgs e) {
        try {
            waveView.NoiseCompensation = !waveView.NoiseCompensation;
            TrackVolumeItem.Checked = waveView.NoiseCompensation;
            PrideRia.App.Settings.Settings.Instance().WriteSetting(ResourceStrings.GetString(-782278733), waveView.NoiseCompensation);
            PrideRia.App.Settings.Settings.Instance().Save();
            ReprocessAndRefresh();
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Shares EditFilterSettings with EditTimeWindow above, despite its name; the parameterless
    /// RefreshView overload is a different method.
    /// </summary>
    internal void RefreshView(object sender, System.EventArgs e) {
        try {
            EditFilterSettings();
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Syncs the menu with the view before the menu is shown. The four filter items act as a radio
    /// group over RFilter, and the mute item is enabled only while IR_High_Pass_300 or
    /// IR_Low_Pass_300 is active.
    /// </summary>
    private void UpdateFilterMenuState(object sender, System.EventArgs e) {
        try {
            SelectionPlayItem.Checked = (waveView.RFilter == global::IxvoRix.ViewHandler.EtcFilterType.Crossover_3_Kd_5_);
            SelectionLoopItem.Checked = (waveView.RFilter == global::IxvoRix.ViewHandler.EtcFilterType.Crossover_3_Ref);
            SelectionTrimItem.Checked = (waveView.RFilter == global::IxvoRix.ViewHandler.EtcFilterType.IR_High_Pass_300);
            SelectionCropItem.Checked = (waveView.RFilter == global::IxvoRix.ViewHandler.EtcFilterType.IR_Low_Pass_300);
            SelectionMuteItem.Enabled = (SelectionTrimItem.Checked | SelectionCropItem.Checked);
            // The reverse item is visible only when the current wave's receiver passes the
            // IsZircon check.
            SelectionReverseItem.Visible = (PrideRia.Domain.Stimulus.clsStimulus.IsZircon(currentWave.Receiver));
            // The last three items are checked against the y scale type, and the ruler item is
            // enabled for any y scale except Relative.
            ShowWaveformItem.Checked = waveView.YScaleType == global::IxvoRix.YAxis.YAxisScaleType.Relative;
            ShowSpectrumItem.Checked = waveView.YScaleType == global::IxvoRix.YAxis.YAxisScaleType.Logrithmic;
            ShowGridItem.Checked = waveView.YScaleType == global::IxvoRix.YAxis.YAxisScaleType.DecibelLogarithmic;
            ShowRulerItem.Enabled = waveView.YScaleType != global::IxvoRix.YAxis.YAxisScaleType.Relative;
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Choosing the active filter again switches it to None; choosing any other filter switches to
    /// this one. For example, Crossover_3_Ref becomes Crossover_3_Kd_5_, and a second click gives
    /// None.
    /// </summary>
    internal void ToggleRFilterOne(object sender, System.EventArgs e) {
        try {
            waveView.RFilter = waveView.RFilter == global::IxvoRix.ViewHandler.EtcFilterType.Crossover_3_Kd_5_?global::IxvoRix.ViewHandler.EtcFilterType.None : global::IxvoRix.ViewHandler.EtcFilterType.Crossover_3_Kd_5_;
            // The four check marks and the mute item's enabled state are recomputed the same way
            // as in UpdateFilterMenuState, so the menu matches the new filter before it opens
            // again.
            SelectionPlayItem.Checked = (waveView.RFilter == global::IxvoRix.ViewHandler.EtcFilterType.Crossover_3_Kd_5_);
            SelectionLoopItem.Checked = (waveView.RFilter == global::IxvoRix.ViewHandler.EtcFilterType.Crossover_3_Ref);
            SelectionTrimItem.Checked = (waveView.RFilter == global::IxvoRix.ViewHandler.EtcFilterType.IR_High_Pass_300);
            SelectionCropItem.Checked = (waveView.RFilter == global::IxvoRix.ViewHandler.EtcFilterType.IR_Low_Pass_300);
            SelectionMuteItem.Enabled = (SelectionTrimItem.Checked | SelectionCropItem.Checked);
            // The filter is stored as its integer enum value under one settings key that all three
            // toggle handlers share, so the last choice wins whichever handler made it.
            PrideRia.App.Settings.Settings.Instance().WriteSetting(ResourceStrings.GetString(-782278701), global::System.Convert.ToInt32(waveView.RFilter));
            PrideRia.App.Settings.Settings.Instance().Save();
            ReprocessAndRefresh();
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Same toggle as ToggleRFilterOne, for Crossover_3_Ref.
    /// </summary>
    internal void ToggleRFilterTwo(object sender, System.EventArgs e) {
        try {
            waveView.RFilter = waveView.RFilter == global::IxvoRix.ViewHandler.EtcFilterType.Crossover_3_Ref?global::IxvoRix.ViewHandler.EtcFilterType.None : global::IxvoRix.ViewHandler.EtcFilterType.Crossover_3_Ref;
            SelectionPlayItem.Checked = (waveView.RFilter == global::IxvoRix.ViewHandler.EtcFilterType.Crossover_3_Kd_5_);
            SelectionLoopItem.Checked = (waveView.RFilter == global::IxvoRix.ViewHandler.EtcFilterType.Crossover_3_Ref);
            SelectionTrimItem.Checked = (waveView.RFilter == global::IxvoRix.ViewHandler.EtcFilterType.IR_High_Pass_300);
            SelectionCropItem.Checked = (waveView.RFilter == global::IxvoRix.ViewHandler.EtcFilterType.IR_Low_Pass_300);
            SelectionMuteItem.Enabled = (SelectionTrimItem.Checked | SelectionCropItem.Checked);
            PrideRia.App.Settings.Settings.Instance().WriteSetting(ResourceStrings.GetString(-782278701), global::System.Convert.ToInt32(waveView.RFilter));
            PrideRia.App.Settings.Settings.Instance().Save();
            ReprocessAndRefresh();
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Same toggle for IR_Low_Pass_300; it is the only filter here whose selection also enables the
    /// mute item besides IR_High_Pass_300.
    /// </summary>
    internal void ToggleRFilterFour(object sender, System.EventArgs e) {
        try {
            waveView.RFilter = waveView.RFilter == global::IxvoRix.ViewHandler.EtcFilterType.IR_Low_Pass_300?global::IxvoRix.ViewHandler.EtcFilterType.None : global::IxvoRix.ViewHandler.EtcFilterType.IR_Low_Pass_300;
            SelectionPlayItem.Checked = (waveView.RFilter == global::IxvoRix.ViewHandler.EtcFilterType.Crossover_3_Kd_5_);
            SelectionLoopItem.Checked = (waveView.RFilter == global::IxvoRix.ViewHandler.EtcFilterType.Crossover_3_Ref);
            SelectionTrimItem.Checked = (waveView.RFilter == global::IxvoRix.ViewHandler.EtcFilterType.IR_High_Pass_300);
            SelectionCropItem.Checked = (waveView.RFilter == global::IxvoRix.ViewHandler.EtcFilterType.IR_Low_Pass_300);
            SelectionMuteItem.Enabled = (SelectionTrimItem.Checked | SelectionCropItem.Checked);
            PrideRia.App.Settings.Settings.Instance().WriteSetting(ResourceStrings.GetString(-782278701), global::System.Convert.ToInt32(waveView.RFilter));
            PrideRia.App.Settings.Settings.Instance().Save();
            ReprocessAndRefresh();
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// RmsTime is held in seconds but edited in milliseconds: it is shown multiplied by 1000, and
    /// the entry is divided by 1000. For example, 0.035 shows as "35", and entering "50" stores
    /// 0.05.
    /// </summary>
    internal void SetRmsTime(object sender, System.EventArgs e) {
        try {
            using (PrideRia.Services.frmInput dialog = new PrideRia.Services.frmInput(Resources2.StringResource356(), Resources2.StringResource355(), System.Convert.ToString(waveView.RmsTime * 1000f), null)) {
                // The value changes only when the dialog returns OK and the input is numeric.
                // Anything else leaves RmsTime as it was, and the display is not recomputed.
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK && PrideRia.Services.Extensions.IsNumeric(dialog.Input)) {
                    waveView.RmsTime = PrideRia.Services.UI.InputParser.UIParseFloat(dialog.Input, 10f) / 1000f;
                    ReprocessAndRefresh();
                }
            }
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// The window number comes from the clicked item's Tag string parsed as a short, so a Tag that
    /// is not numeric throws, and the catch passes that on.
    /// </summary>
    internal void SetFftWindow(object sender, System.EventArgs e) {
        try {
            System.Windows.Forms.ToolStripMenuItem menuItem = (System.Windows.Forms.ToolStripMenuItem)sender;
            short win;
            win = short.Parse((string)menuItem.Tag);
            // Every item under the parent menu is unchecked before the clicked one is checked, so
            // exactly one window item stays checked. The loop casts each entry to
            // ToolStripMenuItem.
            foreach (System.Windows.Forms.ToolStripMenuItem item in ContextFadeInItem.DropDownItems) {
                item.Checked = false;
            }
            waveView.FFTWindow = win;
            menuItem.Checked = true;
            // The chosen window is saved as an integer at once, then the display is recomputed
            // with it.
            PrideRia.App.Settings.Settings.Instance().WriteSetting(ResourceStrings.GetString(-782278675), global::System.Convert.ToInt32(waveView.FFTWindow));
            PrideRia.App.Settings.Settings.Instance().Save();
            ReprocessAndRefresh();
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Sets which y-scale items are visible for the current view type, then checks the item for the
    /// active y scale. A view type not listed in the switch keeps whatever visibility the items
    /// already had.
    /// </summary>
    private void UpdateViewMenuState(object sender, System.EventArgs e) {
        switch (waveView.View) {
            case PrideRia.Domain.clsView.ViewType.VIEW_PRESSURE:
                ZoomMenu.Visible = true;
                DeleteItem.Visible = true;
                CopyItem.Visible = false;
                PasteItem.Visible = false;
                SelectAllItem.Visible = false;
                DbRangeItem.Visible = false;
                break;
            case PrideRia.Domain.clsView.ViewType.VIEW_ETC:
                ZoomMenu.Visible = true;
                DeleteItem.Visible = false;
                CopyItem.Visible = true;
                PasteItem.Visible = true;
                SelectAllItem.Visible = false;
                DbRangeItem.Visible = true;
                break;
            case PrideRia.Domain.clsView.ViewType.VIEW_FORWARD:
                ZoomMenu.Visible = false;
                DeleteItem.Visible = true;
                CopyItem.Visible = true;
                PasteItem.Visible = false;
                SelectAllItem.Visible = false;
                DbRangeItem.Visible = true;
                break;
            case PrideRia.Domain.clsView.ViewType.VIEW_DECAY:
                ZoomMenu.Visible = false;
                DeleteItem.Visible = false;
                CopyItem.Visible = false;
                PasteItem.Visible = true;
                SelectAllItem.Visible = false;
                DbRangeItem.Visible = true;
                break;
            case PrideRia.Domain.clsView.ViewType.VIEW_SPECTRUM:
                ZoomMenu.Visible = true;
                DeleteItem.Visible = false;
                CopyItem.Visible = true;
                PasteItem.Visible = true;
                SelectAllItem.Visible = true;
                DbRangeItem.Visible = true;
                break;
        }
        ZoomMenu.Checked = (waveView.YScaleType == global::IxvoRix.YAxis.YAxisScaleType.Relative);
        DeleteItem.Checked = (waveView.YScaleType == global::IxvoRix.YAxis.YAxisScaleType.PressurelRMS);
        CopyItem.Checked = (waveView.YScaleType == global::IxvoRix.YAxis.YAxisScaleType.Logrithmic);
        PasteItem.Checked = (waveView.YScaleType == global::IxvoRix.YAxis.YAxisScaleType.DecibelLogarithmic);
        SelectAllItem.Checked = (waveView.YScaleType == global::IxvoRix.YAxis.YAxisScaleType.inVlOlt);
        // The dB range item is enabled only when neither the Relative nor the PressurelRMS y scale
        // is checked.
        DbRangeItem.Enabled = (!ZoomMenu.Checked && !DeleteItem.Checked);
    }

    internal void ResetScale(object sender, System.EventArgs e) {
        try {
            ShowDbRange();
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Each y-scale handler sets one scale type and recomputes the display. The check marks are
    /// updated the next time UpdateViewMenuState runs, not here.
    /// </summary>
    internal void SetLinearYScale(object sender, System.EventArgs e) {
        try {
            waveView.YScaleType = global::IxvoRix.YAxis.YAxisScaleType.Relative;
            ReprocessAndRefresh();
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    internal void SetDecibelYScale(object sender, System.EventArgs e) {
        try {
            waveView.YScaleType = global::IxvoRix.YAxis.YAxisScaleType.Logrithmic;
            ReprocessAndRefresh();
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    private void SetLogYScale(object sender, System.EventArgs e) {
        try {
            waveView.YScaleType = global::IxvoRix.YAxis.YAxisScaleType.DecibelLogarithmic;
            ReprocessAndRefresh();
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    private void SetCustomYScale(object sender, System.EventArgs e) {
        try {
            waveView.YScaleType = global::IxvoRix.YAxis.YAxisScaleType.inVlOlt;
            ReprocessAndRefresh();
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// The item's current check state decides the result: a checked item turns smoothing off (0),
    /// and an unchecked item applies the value in its Tag. For example, clicking an unchecked item
    /// tagged "3" sets Smooth to 3, and clicking it while checked sets 0.
    /// </summary>
    private void SetSmoothing(object sender, System.EventArgs e) {
        try {
            System.Windows.Forms.ToolStripMenuItem item = (System.Windows.Forms.ToolStripMenuItem)sender;
            short smooth;
            var turnOn = !item.Checked;
            if (turnOn) {
                smooth = global::System.Convert.ToInt16(item.Tag.ToString());
            } else {
                smooth = global::System.Convert.ToInt16(0);
            }
            waveView.Smooth = smooth;
            // The smoothing value is saved as an integer at once so it persists across sessions.
            PrideRia.App.Settings.Settings.Instance().WriteSetting(ResourceStrings.GetString(-782278907), global::System.Convert.ToInt32(waveView.Smooth));
            PrideRia.App.Settings.Settings.Instance().Save();
            ReprocessAndRefresh();
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Switches the phase display between degrees and milliseconds. Going to degrees checks the
    /// cursor item and unchecks the select item; going to milliseconds only unchecks the cursor
    /// item.
    /// </summary>
    private void TogglePhaseReverse(object sender, System.EventArgs e) {
        try {
            if (waveView.Phase == global::IxvoRix.ViewHandler.PhaseType.InDegreePhase) {
                ToolbarCursorItem.Checked = false;
                waveView.Phase = global::IxvoRix.ViewHandler.PhaseType.InMsPhase;
            } else {
                ToolbarCursorItem.Checked = true;
                ToolbarSelectItem.Checked = false;
                waveView.Phase = global::IxvoRix.ViewHandler.PhaseType.InDegreePhase;
            }
            ReprocessAndRefresh();
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// The three x-scale items are visible only for frequency-domain views, and the offset item
    /// only for time-domain views. The first item is checked for both LogSmooth and Linear.
    /// </summary>
    private void UpdateXAxisMenuState(object sender, System.EventArgs e) {
        PrintPreviewContextItem.Visible = !waveView.IsTimeDomain;
        PrintPreviewContextItem.Checked = (waveView.XScaleType == global::IxvoRix.XAxis.XAxisScaleType.LogSmooth || waveView.XScaleType == global::IxvoRix.XAxis.XAxisScaleType.Linear);
        PrintSetupContextItem.Visible = !waveView.IsTimeDomain;
        PrintSetupContextItem.Checked = waveView.XScaleType == global::IxvoRix.XAxis.XAxisScaleType.CriticalBand;
        PrintCancelContextItem.Visible = !waveView.IsTimeDomain;
        PrintCancelContextItem.Checked = waveView.XScaleType == global::IxvoRix.XAxis.XAxisScaleType.Log;
        ProgressMenuItem.Visible = waveView.IsTimeDomain;
        ProgressMenuItem.Checked = waveView.XaxisOffset;
    }

    /// <summary>
    /// Sets the LogSmooth x scale and re-applies the current view so the axis is rebuilt. Unlike
    /// ToggleXAxisOffset, it does not call ReprocessAndRefresh.
    /// </summary>
    private void SetLinearXScale(object sender, System.EventArgs e) {
        try {
            waveView.XScaleType = global::IxvoRix.XAxis.XAxisScaleType.LogSmooth;
            SetView(waveView.View);
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    private void SetLogXScale(object sender, System.EventArgs e) {
        try {
            waveView.XScaleType = global::IxvoRix.XAxis.XAxisScaleType.CriticalBand;
            SetView(waveView.View);
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    private void SetOctaveXScale(object sender, System.EventArgs e) {
        try {
            waveView.XScaleType = global::IxvoRix.XAxis.XAxisScaleType.Log;
            SetView(waveView.View);
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Flips the x-axis offset, syncs its check mark, re-applies the current view, and then
    /// recomputes the display. SetView comes first so the view is set up before reprocessing.
    /// </summary>
    private void ToggleXAxisOffset(object sender, System.EventArgs e) {
        try {
            waveView.XaxisOffset = !waveView.XaxisOffset;
            ProgressMenuItem.Checked = waveView.XaxisOffset;
            SetView(waveView.View);
            ReprocessAndRefresh();
        } catch (System.Exception ex) {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }
    #endregion
}
