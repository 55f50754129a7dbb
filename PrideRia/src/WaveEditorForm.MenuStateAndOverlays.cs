/*
 * Keeps the wave editor's menus and toolbar in step with the current wave and view, and draws
 * marker and decay overlays onto the plot. Each menu rebuild follows one pattern. It removes old
 * entries by a numbered key name, then inserts fresh items next to an anchor item looked up by
 * key. The fields selectionAnchor and pendingRefreshCount remember how many saved-plot and window
 * entries were added, so the next rebuild and the enable/disable passes can find them again.
 * DisableAllControls and EnableControlsForWave switch the form between its empty and loaded
 * states, and RebuildWindowMenu parses the title they write back into menu text. Most methods
 * catch any exception and pass it to ExceptionHandler instead of letting it reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.IO;
using IxvoRix;
using Microsoft.Win32;
using PrideRia.Domain;
using PrideRia.App.Settings;
using PrideRia.Domain.Parameters;
using PrideRia.Domain.Stimulus;
using PrideRia.App.Scripting;
using PrideRia.App.RTA;
using PrideRia.Services;
using PrideRia.Services.UI;
using PrideRia.App;
using System.Drawing;

internal sealed partial class WaveEditorForm : Form
{
    /// <summary>
    /// Recomputes the Enabled state of the edit menu items from the current wave (undo stack,
    /// selection, validity) and the view's domain, and reads the clipboard to decide whether paste
    /// is possible.
    /// </summary>
    private void UpdateMenuState()
    {
        try
        {
            UndoEditItem.Enabled = currentWave.UndoCount > 0;
            // The undo caption is a fixed prefix, plus the wave's UndoDescription only when there
            // is something to undo.
            UndoEditItem.Text = ResourceStrings.GetString(-782278882) + (currentWave.UndoCount > 0 ? currentWave.UndoDescription : string.Empty);
            // Selection-based commands need both a selection and a time-domain view.
            // ClearSelectionItem below only needs a selection to exist.
            var IsSelected = waveView.IsTimeDomain && currentWave.Selection;
            // Math.Abs lets a negative SelectionLength count too, so only an exact zero length
            // disables copy, cut, delete and trim.
            var IsSelectionLengthGreaterZero = IsSelected && Math.Abs(currentWave.SelectionLength) > 0;
            var IsValidAndTimeDomain = currentWave.Valid && waveView.IsTimeDomain;
            ClearSelectionItem.Enabled = currentWave.Selection;
            RotateToImpulseItem.Enabled = IsSelected;
            RotateToSelectionItem.Enabled = IsSelected;
            CopySelectionItem.Enabled = IsSelectionLengthGreaterZero;
            CutSelectionItem.Enabled = IsSelectionLengthGreaterZero;
            DeleteSelectionItem.Enabled = IsSelectionLengthGreaterZero;
            TrimToSelectionItem.Enabled = IsSelectionLengthGreaterZero;
            AmplifyItem.Enabled = IsValidAndTimeDomain;
            EditFilterItem.Enabled = IsValidAndTimeDomain;
            ExactSelectionItem.Enabled = IsValidAndTimeDomain;
            SelectWholeWaveItem.Enabled = currentWave.Valid;
            RotateByInputItem.Enabled = currentWave.Valid;
            GenerateSignalItem.Enabled = waveView.IsTimeDomain;
            NormalizeSelectionItem.Enabled = IsValidAndTimeDomain;
            ReverseItem.Enabled = IsValidAndTimeDomain;
            SilenceItem.Enabled = IsValidAndTimeDomain;
            EffectsFadeOutItem.Enabled = IsValidAndTimeDomain;
            // The fade-out submenu entries use the same valid-and-time-domain condition as their
            // parent item.
            foreach (ToolStripDropDownItem toolStripDropDownItem in EffectsFadeOutItem.DropDownItems)
            {
                toolStripDropDownItem.Enabled = currentWave.Valid && waveView.IsTimeDomain;
            }
            // Paste and mix-paste are enabled only when the clipboard holds RIFF or wave-audio
            // data, and then only in a time-domain view.
            bool flag4 = Clipboard.ContainsData(DataFormats.Riff) || Clipboard.ContainsData(DataFormats.WaveAudio);
            if (flag4)
            {
                PasteFromClipboardItem.Enabled = waveView.IsTimeDomain;
                MixPasteItem.Enabled = waveView.IsTimeDomain;
            }
            else
            {
                PasteFromClipboardItem.Enabled = false;
                MixPasteItem.Enabled = false;
            }
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Rebuilds the recent-files entries under TransportLoopItem from the MRU list, slots 0 to 9,
    /// placing them right after an anchor item and showing MarkersSeparator2 only if any entry
    /// exists.
    /// </summary>
    private void RebuildRecentFilesMenu()
    {
        try
        {
            // Old entries are found by the names they were given at creation (a format string
            // applied to the slot number 0–9), so every earlier rebuild's items are removed first.
            for (short num = 0; num <= 9; num++)
            {
                var text = string.Format(ResourceStrings.GetString(-782315700), num);
                if (TransportLoopItem.DropDownItems.ContainsKey(text))
                {
                    TransportLoopItem.DropDownItems.RemoveByKey(text);
                }
            }
            MarkersSeparator2.Visible = false;
            // IndexOfKey returns -1 when the anchor is missing, in which case index + 1 inserts at
            // the top of the drop-down.
            int index = TransportLoopItem.DropDownItems.IndexOfKey(ResourceStrings.GetString(-782315682));
            TransportLoopItem.DropDownItems.IndexOfKey(ResourceStrings.GetString(-782315670));
            // Slots are walked from 9 down to 0 and each item is inserted at the same position
            // index + 1. The last one inserted (slot 0) therefore ends up first. With slots 0, 1
            // and 2 filled, the final order after the anchor is 0, 1, 2.
            for (short num2 = 9; num2 >= 0; num2--)
            {
                var text2 = string.Format(ResourceStrings.GetString(-782315700), num2);
                var mruitem = Waves.Instance().MruList.GetMRUitem(num2);
                // Empty MRU slots get no menu item.
                if (!string.IsNullOrEmpty(mruitem))
                {
                    var toolStripMenuItem = new ToolStripMenuItem(mruitem, null, (object sender, EventArgs e) => {
                        try {
                            // If the user declines to close the current wave, the click does
                            // nothing.
                            var chk = ConfirmCloseWave();
                            if (!chk)
                            {
                                return;
                            }

                            var toolStripMenuItem2 = (ToolStripMenuItem)sender;
                            // The item's text is the full path taken from the MRU list, so it is
                            // passed straight to OpenWaveFile.
                            var text3 = toolStripMenuItem2.Text;
                            if(OpenWaveFile(text3))
                            {
                                // Only after a successful open does the data directory move to the
                                // opened file's folder and the current wave get closed.
                                Settings.Instance().DataDir = Path.GetDirectoryName(text3);
                                currentWave.Close();
                            }
                        }
                        catch (Exception ex) {
                        ExceptionHandler.HandleException(ex);
                    }
                    }); 
                    // The Name must follow the same format as the removal loop so the next rebuild
                    // can find and remove this item.
                    toolStripMenuItem.Name = text2;
                    toolStripMenuItem.Visible = true;
                    toolStripMenuItem.Enabled = true;
                    TransportLoopItem.DropDownItems.Insert(index + 1, toolStripMenuItem);
                    MarkersSeparator2.Visible = true;
                }
            }
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Lists the other open waves under WindowMenu as overlay candidates. Clicking one calls
    /// AddOverlayFromMenu.
    /// </summary>
    private void RebuildOpenWavesMenu()
    {
        try
        {
            // Old entries are removed by the names built from 0 through 9, the same format used
            // below with each wave's Key.
            for (short num = 0; num <= 9; num++)
            {
                var text = string.Format(ResourceStrings.GetString(-782278878), num);
                if (WindowMenu.DropDownItems.ContainsKey(text))
                {
                    WindowMenu.DropDownItems.RemoveByKey(text);
                }
            }
            RecordSeparator.Visible = false;
            int index = WindowMenu.DropDownItems.IndexOfKey(ResourceStrings.GetString(-782278860));
            foreach (clsWave clsWave in Waves.Instance())
            {
                // A wave is offered only if it has a view, is not the current wave, and its view
                // is not itself an overlay.
                var flag = clsWave.View != null && clsWave.Key != currentWave.Key && !clsWave.View.IsOverlay;
                if (flag)
                {
                    var text2 = string.Format(ResourceStrings.GetString(-782278878), clsWave.Key);
                    var text3 = clsWave?.AudioFile.FileName;
                    // Waves whose audio file has no file name are skipped.
                    if (!string.IsNullOrEmpty(text3))
                    {
                        var toolStripMenuItem = new ToolStripMenuItem(text3, null, AddOverlayFromMenu);
                        toolStripMenuItem.Name = text2;
                        toolStripMenuItem.Visible = true;
                        toolStripMenuItem.Enabled = true;
                        // Every item goes in at index + 1, so the last wave enumerated appears
                        // first in the menu.
                        WindowMenu.DropDownItems.Insert(index + 1, toolStripMenuItem);
                        RecordSeparator.Visible = true;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Loads saved plot names from a DataStore in the user data folder into the SelectInvertItem
    /// drop-down. selectionAnchor records how many were added, which the enable/disable methods
    /// below rely on.
    /// </summary>
    private void LoadSavedItemsMenu()
    {
        try
        {
            // Removal uses the count left by the previous call, before selectionAnchor is reset to
            // 0 further down.
            for (short num = 0; num <= selectionAnchor - 1; num = (short)(num + 1))
            {
                var text = string.Format(ResourceStrings.GetString(-782278839), num);
                if (SelectInvertItem.DropDownItems.ContainsKey(text))
                {
                    SelectInvertItem.DropDownItems.RemoveByKey(text);
                }
            }
            // The store is opened for this rebuild only and detached once the items are built.
            var dataStore = new DataStore(PathUtil.GetUserDataPath() + Resources2.StringResource410());
            int index = SelectInvertItem.DropDownItems.IndexOfKey(ResourceStrings.GetString(-782278823));
            // An empty key passed to GetList is used to fetch the whole list of saved names.
            List<string> list = dataStore.GetList(string.Empty);
            selectionAnchor = 0;
            foreach (string text in list)
            {
                // One reserved name is not shown as a menu entry.
                if(text != ResourceStrings.GetString(-782326264))
                {
                    // The visible text is the stored name plus a fixed suffix. OpenNamedPlot
                    // receives the click.
                    var toolStripMenuItem = new ToolStripMenuItem(text + ResourceStrings.GetString(-782348393), null, OpenNamedPlot);
                    toolStripMenuItem.Name = string.Format(ResourceStrings.GetString(-782278839), selectionAnchor);
                    toolStripMenuItem.Visible = true;
                    toolStripMenuItem.Enabled = true;
                    // Inserting at index + selectionAnchor keeps list order and pushes the anchor
                    // item down. With the anchor at 3 and names A, B, they land at 3 and 4 and the
                    // anchor moves to 5.
                    SelectInvertItem.DropDownItems.Insert(index + selectionAnchor, toolStripMenuItem);
                    selectionAnchor += 1;
                }
            }
            // ResultsItem is hidden once at least one saved entry exists; nothing here shows
            // it again.
            if (selectionAnchor > 0)
            {
                ResultsItem.Visible = false;
            }
            dataStore.Detach();
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Shows TrackMoveUpItem and sets the three track items from IsUpdateAvailable(0). When it is
    /// true, only TrackDuplicateItem is enabled. When false, TrackMoveDownItem and TrackPanItem are
    /// enabled and TrackDuplicateItem is not.
    /// </summary>
    private void UpdateModeButtons()
    {
        try
        {
            TrackMoveUpItem.Visible = true;
            if (IsUpdateAvailable(0))
            {
                TrackMoveDownItem.Enabled = false;
                TrackDuplicateItem.Enabled = true;
                TrackPanItem.Enabled = false;
                return;
            }
            else
            {
                TrackMoveDownItem.Enabled = true;
                TrackDuplicateItem.Enabled = false;
                TrackPanItem.Enabled = true;
            }
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Hides the progress-cancel and track items, then chooses what to show from the registration
    /// check. TrackRemoveItem is shown (plus the UpdateModeButtons pass) when the check passes, and
    /// ProgressCancelItem otherwise.
    /// </summary>
    private void RefreshModeVisibility()
    {
        try
        {
            ProgressCancelItem.Visible = false;
            TrackRemoveItem.Visible = false;
            TrackMoveUpItem.Visible = false;
            // CheckForUpdatesItem depends on IsUpdateAvailable(200), independently of the
            // registration branch below.
            CheckForUpdatesItem.Enabled = IsUpdateAvailable(200);
            var flag = ProtectionGuard.ValidateRegistration(false);
            if (flag)
            {
                TrackRemoveItem.Visible = true;
                // UpdateModeButtons is what makes TrackMoveUpItem visible again on this path,
                // after it was hidden above.
                UpdateModeButtons();
                return;
            }
            ProgressCancelItem.Visible = true;
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Rebuilds the list of open editor windows under ZoomDefaultItem. It checks the entry for this
    /// form and gives each entry a handler that brings the matching window to the front.
    /// </summary>
    private void RebuildWindowMenu()
    {
        try
        {
            // pendingRefreshCount still holds the number of entries from the last rebuild, so
            // exactly those names are removed before it is reset.
            for (short num = 0; num < pendingRefreshCount; num = (short)(num + 1))
            {
                var text = string.Format(ResourceStrings.GetString(-782278808), num);
                if (ZoomDefaultItem.DropDownItems.ContainsKey(text))
                {
                    ZoomDefaultItem.DropDownItems.RemoveByKey(text);
                }
            }
            pendingRefreshCount = 0;
            int index = ZoomDefaultItem.DropDownItems.IndexOfKey(ResourceStrings.GetString(-782278791));
            for (short num2 = 0; num2 < Application.OpenForms.Count; num2 = (short)(num2 + 1))
            {
                var form = Application.OpenForms[(int)num2];
                // Only forms whose Name matches the editor form name are listed.
                if (form.Name == ResourceStrings.GetString(-782278783))
                {
                    var text2 = ResourceStrings.GetString(-782278765);
                    if (form.Text.Length > 5)
                    {
                        // When the title is long enough, the menu text is the title with its first
                        // eight characters dropped. Otherwise a default caption is kept.
                        text2 = form.Text.Substring(8);
                    }
                    // If the text does not already carry the changed-marker suffix, the wave is
                    // looked up by file and the marker is appended when that wave has unsaved
                    // changes.
                    if (!text2.Contains(ResourceStrings.GetString(-782339206)))
                    {
                        var text3 = Waves.Instance().FindFile(text2);
                        if (!string.IsNullOrEmpty(text3) && Waves.Instance()[text3].Changed)
                        {
                            text2 += ResourceStrings.GetString(-782339206);
                        }
                    }
                    // The click handler rebuilds the full window title from the menu text,
                    // mirroring the titles written by DisableAllControls and
                    // EnableControlsForWave. The default caption maps back to the empty-state
                    // title; anything else gets the title prefix put back.
                    var toolStripMenuItem = new ToolStripMenuItem(text2, null, (object sender , EventArgs e) => {
                        try {
                            
                            var toolStripMenuItem2 = (ToolStripMenuItem)sender;
                            var text3 = toolStripMenuItem2.Text;
                            if (text3 == ResourceStrings.GetString(-782278765))
                            {
                                text3 = ResourceStrings.GetString(-782349683);
                            }
                            else
                            {
                                text3 = ResourceStrings.GetString(-782344763) + text3;
                            }
                            // Every open editor form whose title matches is shown, restored if
                            // minimized, activated and brought to front.
                            foreach (var form2 in Application.OpenForms)
                            {
                                var form3 = (Form)form2;
                                bool flag3 = form3.Name == ResourceStrings.GetString(-782278783) && form3.Text == text3;
                                if (flag3)
                                {
                                    form3.Show();
                                    bool flag4 = form3.WindowState == FormWindowState.Minimized;
                                    if (flag4)
                                    {
                                        // A minimized window is restored to
                                        // clsWave.LastWindowState rather than to Normal.
                                        form3.WindowState = (FormWindowState)clsWave.LastWindowState;
                                    }
                                    form3.Activate();
                                    form3.BringToFront();
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            ExceptionHandler.HandleException(ex);
                        }
                    });
                    // Names use the running count, so they run 0, 1, 2… in form order, matching
                    // the removal loop on the next rebuild.
                    toolStripMenuItem.Name = string.Format(ResourceStrings.GetString(-782278808), pendingRefreshCount);
                    toolStripMenuItem.Visible = true;
                    toolStripMenuItem.Enabled = true;
                    // The entry for this form is shown checked.
                    var flag = form == this;
                    if (flag)
                    {
                        toolStripMenuItem.Checked = true;
                    }
                    // Inserting at index + pendingRefreshCount keeps Application.OpenForms order
                    // in the menu.
                    ZoomDefaultItem.DropDownItems.Insert(index + pendingRefreshCount, toolStripMenuItem);
                    pendingRefreshCount += 1;
                }
            }
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Sets every item in the SnapToMarkersItem drop-down to the given state. ScaleItem and
    /// PostAverageItem are set enabled whatever the argument. Split, equalizer and convolve follow
    /// the current wave's Valid flag, and are disabled when there is no current wave.
    /// </summary>
    private void SetMenuEnabled(bool enabled)
    {
        foreach (ToolStripMenuItem toolStripMenuItem in SnapToMarkersItem.DropDownItems)
        {
            toolStripMenuItem.Enabled = enabled;
        }
        ScaleItem.Enabled = true;
        PostAverageItem.Enabled = true;
        SplitPulseTrainItem.Enabled = true;
        // SplitPulseTrainItem's final state is this value, not the true set just above.
        bool flag2 = false;
        if (currentWave != null)
        {
            flag2 = currentWave.Valid;
        }
        SplitPulseTrainItem.Enabled = flag2;
        EqualizerItem.Enabled = flag2;
        ConvolveItem.Enabled = flag2;
    }

    /// <summary>
    /// Shows PeakBandAnalysisItem only when a particular settings list contains a particular entry.
    /// It is hidden in every other case.
    /// </summary>
    private void UpdateSettingsVisibility()
    {
        try
        {
            PeakBandAnalysisItem.Visible = false;
            List<string> list = null;
            list = Settings.Instance().GetSettingsList(ResourceStrings.GetString(-782335907));
            bool flag3 = list.Count > 0 && list.Contains(ResourceStrings.GetString(-782279031));
            if (flag3)
            {
                PeakBandAnalysisItem.Visible = true;
            }
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Lets the plugin registry fill the script menu under ZoomActualItem. Each created item is
    /// wired to the handler below.
    /// </summary>
    private void BuildScriptMenu()
    {
        Plugins.Instance().UpdateScriptMenu(ZoomActualItem, (object sender , EventArgs e) => {
            try {
                var toolStripMenuItem = (ToolStripMenuItem)sender;
                // Each script item carries its plugin identifier in Tag, which is run with a null
                // argument.
                var text = (string)toolStripMenuItem.Tag;
                Plugins.Instance().ExecutePlugin(text, null);
            }
            catch (Exception ex) {
                ExceptionHandler.HandleException(ex);
            }
        });
    }

    /// <summary>
    /// Mirrors waveView.AutoScale into the menu check and the toolbar button. The same image key is
    /// taken from IconImageList when on and from ToolStripImageList when off.
    /// </summary>
    private void UpdateAutoScaleCheck()
    {
        AutoScaleItem.Checked = waveView.AutoScale;
        if (waveView.AutoScale)
        {
            AutoScaleButton.Checked = true;
            AutoScaleButton.Image = IconImageList.Images[ResourceStrings.GetString(-782279004)];
            return;
        }
        AutoScaleButton.Checked = false;
        AutoScaleButton.Image = ToolStripImageList.Images[ResourceStrings.GetString(-782279004)];
    }

    /// <summary>
    /// Each of these six handlers maps one menu command to one clsView.ViewType, and SetView
    /// performs the switch.
    /// </summary>
    private void ShowPressureView(object sender, EventArgs e)
    {
        SetView(clsView.ViewType.VIEW_PRESSURE);
    }

    private void ShowEtcView(object sender, EventArgs e)
    {
        SetView(clsView.ViewType.VIEW_ETC);
    }

    private void ShowForwardView(object sender, EventArgs e)
    {
        SetView(clsView.ViewType.VIEW_FORWARD);
    }

    private void ShowDecayView(object sender, EventArgs e)
    {
        SetView(clsView.ViewType.VIEW_DECAY);
    }

    private void ShowSpectrumView(object sender, EventArgs e)
    {
        SetView(clsView.ViewType.VIEW_SPECTRUM);
    }

    private void ShowPhaseView(object sender, EventArgs e)
    {
        SetView(clsView.ViewType.VIEW_PHASE);
    }

    private void StepToPreviousFilter(object sender, EventArgs e)
    {
        // The toolbar stays disabled while the filter steps and the view redraws, so its buttons
        // cannot be clicked again mid-update.
        MainToolStrip.Enabled = false;
        PreviousFilter();
        RefreshView();
        MainToolStrip.Enabled = true;
    }

    private void StepToNextFilter(object sender, EventArgs e)
    {
        MainToolStrip.Enabled = false;
        NextFilter();
        RefreshView();
        MainToolStrip.Enabled = true;
    }

    /// <summary>
    /// Opens the real-time analyser window through RTAFactory with argument 0.
    /// </summary>
    private void ShowRtaWindow(object sender, EventArgs e)
    {
        try
        {
            RTAFactory.ShowRTA(0);
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Stops playback and flips the play/stop toggles. The checked button takes its image from
    /// IconImageList and the unchecked one from ToolStripImageList, the same split
    /// UpdateAutoScaleCheck uses.
    /// </summary>
    private void OnStopPlayback(object sender, EventArgs e)
    {
        try
        {
            currentWave.StopPlay();
            PlayButton.Checked = false;
            StopButton.Checked = true;
            PlayButton.Image = ToolStripImageList.Images[ResourceStrings.GetString(-782314932)];
            StopButton.Image = IconImageList.Images[ResourceStrings.GetString(-782314905)];
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Attaches a context menu to the panel passed in, chosen by the current view type. The
    /// argument must be a StyledPanel or the cast throws.
    /// </summary>
    private void AssignContextMenu(object context)
    {
        StyledPanel sp = (StyledPanel)context;
        var currentview = waveView.View;
        // A view type not listed below leaves the panel's existing context menu unchanged.
        switch(currentview)
        {
            case clsView.ViewType.VIEW_PRESSURE:
                {
                    // In the pressure view the track context menu is offered only for Zircon
                    // receivers. Otherwise the panel gets no context menu.
                    if (clsStimulus.IsZircon(currentWave.Receiver))
                    {
                        sp.ContextMenuStrip = TrackContextMenu;
                    }
                    else
                    {
                        sp.ContextMenuStrip = null;
                    }
                    break;
                }

            case clsView.ViewType.VIEW_ETC:
                {
                    sp.ContextMenuStrip = SelectionContextMenu;
                    break;
                }

            case clsView.ViewType.VIEW_FORWARD:
                {
                    sp.ContextMenuStrip = WaveContextMenu;
                    break;
                }

            case clsView.ViewType.VIEW_DECAY:
                {
                    sp.ContextMenuStrip = TimelineContextMenu;
                    break;
                }

            case clsView.ViewType.VIEW_SPECTRUM:
                {
                    sp.ContextMenuStrip = StatusContextMenu;
                    break;
                }

            case clsView.ViewType.VIEW_PHASE:
                {
                    sp.ContextMenuStrip = ToolbarContextMenu;
                    break;
                }
        }

    }

    /// <summary>
    /// Puts the form into its no-wave state by clearing hasAudioFile, resetting the title and
    /// disabling wave-dependent menus, panels and toolbar items. A small set of toolbar buttons is
    /// left usable.
    /// </summary>
    internal void DisableAllControls()
    {
        try
        {
            // With hasAudioFile false, ReprocessAndRefresh returns without doing anything.
            hasAudioFile = false;
            Text = ResourceStrings.GetString(-782349683);
            PlayMenu.Enabled = false;
            StopMenu.Enabled = false;
            MeasurementParamsItem.Enabled = false;
            ResampleItem.Enabled = false;
            MarkersAddItem.Enabled = false;
            PrintWaveItem.Enabled = false;
            TrackMenu.Enabled = false;
            WavePanel.Enabled = false;
            HorizontalScrollBar.Enabled = false;
            PreviousFilterItem.Enabled = false;
            FilterBandItem.Enabled = false;
            NextFilterItem.Enabled = false;
            OptionsLanguageItem.Enabled = false;
            DirectivityPlotItem.Enabled = false;
            CopyViewToClipboardItem.Enabled = false;
            ParameterTableItem.Enabled = false;
            PeakBandAnalysisItem.Enabled = false;
            ResultsItem.Enabled = false;
            ParamExportItem.Enabled = false;
            int num = 0;
            // The saved-plot entries are looked up by the same names LoadSavedItemsMenu gave them,
            // using its selectionAnchor count.
            while ((short)num < selectionAnchor)
            {
                string key = string.Format(ResourceStrings.GetString(-782278839), (short)num);
                SelectInvertItem.DropDownItems[key].Enabled = false;
                num++;
            }
            // Passing false disables the snap submenu. SetMenuEnabled still derives the split,
            // equalizer and convolve items from the current wave.
            SetMenuEnabled(false);
            // Every toolbar item except the one with a specific name is disabled.
            foreach (ToolStripItem toolStripItem in MainToolStrip.Items)
            {
                bool flag2 = toolStripItem.Name != ResourceStrings.GetString(-782316530);
                if (flag2)
                {
                    toolStripItem.Enabled = false;
                }
            }
            // These buttons are re-enabled after the blanket disable so the user can still create,
            // open or measure without a wave.
            NewWaveButton.Enabled = true;
            OpenWaveButton.Enabled = true;
            ProjectButton.Enabled = true;
            DirectivityPlotButton.Enabled = true;
            MeasurementWindowButton.Enabled = true;
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Enables wave-dependent controls after a wave is loaded and writes the title that
    /// RebuildWindowMenu later parses. The title is a fixed prefix, then the file name, then the
    /// changed marker when the wave has unsaved changes.
    /// </summary>
    internal void EnableControlsForWave()
    {
        try
        {
            Text = ResourceStrings.GetString(-782344763) + currentWave.AudioFile.FileName + (currentWave.Changed ? ResourceStrings.GetString(-782339206) : string.Empty);
            PlayMenu.Enabled = true;
            StopMenu.Enabled = true;
            MeasurementParamsItem.Enabled = true;
            // Resampling is offered for every sample format except floating-point RIFF.
            ResampleItem.Enabled = currentWave.SampleFormat != AudioFile.FormatType.RIFF_FLOAT;
            // The markers menu is enabled only while the wave has unsaved changes.
            MarkersMenu.Enabled = currentWave.Changed;
            MarkersAddItem.Enabled = true;
            PrintWaveItem.Enabled = true;
            TrackMenu.Enabled = true;
            WavePanel.Enabled = true;
            HorizontalScrollBar.Enabled = true;
            OptionsLanguageItem.Enabled = true;
            PreviousFilterItem.Enabled = true;
            FilterBandItem.Enabled = true;
            NextFilterItem.Enabled = true;
            DirectivityPlotItem.Enabled = true;
            CopyViewToClipboardItem.Enabled = true;
            SelectInvertItem.Enabled = true;
            // The parameter table, peak-band, results and export items are enabled only for
            // non-Zircon receivers. For Zircon receivers they keep whatever state they had.
            if (!clsStimulus.IsZircon(currentWave.Receiver))
            {
                ParameterTableItem.Enabled = true;
                PeakBandAnalysisItem.Enabled = true;
                ResultsItem.Enabled = true;
                ParamExportItem.Enabled = true;
            }
            SetMenuEnabled(true);
            int num = 0;
            while ((short)num < selectionAnchor)
            {
                string key = string.Format(ResourceStrings.GetString(-782278839), (short)num);
                SelectInvertItem.DropDownItems[key].Enabled = true;
                num++;
            }
            // The first two toolbar items are skipped. Among the rest, those whose Tag text equals
            // one specific value keep their current state, and all others are enabled.
            for (short num2 = 2; (int)num2 < MainToolStrip.Items.Count; num2 = (short)(num2 + 1))
            {
                bool flag6 = MainToolStrip.Items[(int)num2].Tag.ToString() != ResourceStrings.GetString(-782278988);
                if (flag6)
                {
                    MainToolStrip.Items[(int)num2].Enabled = true;
                }
            }
            // After loading, zoom-in is available while zoom-out and show-all start disabled.
            ZoomInItem.Enabled = true;
            ZoomInButton.Enabled = true;
            ZoomOutItem.Enabled = false;
            ShowAllItem.Enabled = false;
            ZoomOutButton.Enabled = false;
            ShowAllButton.Enabled = false;
            // Save is enabled only when the wave has changed.
            SaveButton.Enabled = currentWave.Changed;
            AutoScaleButton.Enabled = true;
            ExportAllItem.Enabled = true;
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Re-runs the current view's processing and repaints the wave panel and the four surrounding
    /// panels. It does nothing when no audio file is loaded.
    /// </summary>
    private void ReprocessAndRefresh()
    {
        try
        {
            if (!hasAudioFile)
            {
                return;
            }
            // The AppStarting cursor is held for the duration, and the keeper is disposed in
            // finally even if ReProcess throws.
            var cursorKeeper = new CursorKeeper(Cursors.AppStarting);
            try
            {
                currentWave.View.ReProcess();
                WavePanel.Refresh();
                LeftPanel.Refresh();
                ChannelPanel.Refresh();
                RightPanel.Refresh();
                MiddlePanel.Refresh();
            }
            finally
            {
                cursorKeeper.Dispose();
            }
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Draws timing markers on the wave panel in time-domain views. For Zircon receivers it draws
    /// the analysis window as a rise–flat–fall curve. For through or reflection measurements it
    /// draws vertical lines at the impulse start and at the expected direct-sound arrival.
    /// </summary>
    private void DrawTimeMarkers(ref Graphics g, short chan)
    {
        try
        {
            int width = WavePanel.ClientRectangle.Width;
            int height = WavePanel.ClientRectangle.Height;
            if (waveView.IsTimeDomain)
            {
                // Visible start and span in seconds. Any time t maps to x = (t − num) / num2 ·
                // width. With num = 0, num2 = 0.1 s and width 1000, t = 0.02 s lands at x = 200.
                var num = (float)waveView.StartSample / currentWave.AudioFile.SampleRate;
                var num2 = (float)waveView.SampleCount / currentWave.AudioFile.SampleRate;
                if (clsStimulus.IsZircon(currentWave.Receiver))
                {
                    // The window position is measured from the impulse start taken at index 1, not
                    // from the channel being drawn.
                    var num3 = currentWave.IRStart(1) + currentWave.AudioFile.get_WndPos(chan);
                    if (chan == 0)
                    {
                        // On channel 0 the probe delay is added. A Zircon_Physical receiver uses
                        // twice ProbeDist over Vsound; other receivers use it once.
                        if (currentWave.Receiver == AudioFile.ReceiverType.Zircon_Physical)
                        {
                            num3 += (2f * currentWave.ProbeDist) / currentWave.Vsound;
                        }
                        else
                        {
                            num3 += currentWave.ProbeDist / currentWave.Vsound;
                        }
                    }
                    // num4 is where the rise begins (WndRise before the window position), and num3
                    // is where it ends.
                    var num4 = num3 - currentWave.AudioFile.get_WndRise(chan);
                    var num5 = num4 - num;
                    var num6 = num3 - num;
                    var num7 = (int)(num5 / num2 * width);
                    var num8 = (int)(num6 / num2 * width);
                    // num9 is the curve's baseline: the panel bottom, or mid-height in the
                    // pressure view. num10 is its top, 2.5% of the height down from the top edge.
                    var num9 = height;
                    if (waveView.View == clsView.ViewType.VIEW_PRESSURE)
                    {
                        num9 = (int)(0.5 * height);
                    }
                    var num10 = (int)(0.025 * height);
                    g.DrawEllipse(Pens.Red, num7, num9, 1, 1);
                    // A rise spanning zero pixels draws no curve, which avoids dividing by zero
                    // below.
                    if (num7 != num8)
                    {
                        var array = new PointF[num8 - num7 + 1];
                        for (var i = num7; i <= num8; i++)
                        {
                            // y follows baseline + (top − baseline) · sin², with the angle going
                            // from 0 to π/2 across the rise. It therefore starts at the baseline
                            // and ends at the top with zero slope at both ends.
                            var num11 = (float)Math.Sin(3.1415926535897931 * (i - num7) / (2 * (num8 - num7)));
                            int num12 = (int)(num9 + (num10 - num9) * num11 * num11 + 0.5);
                            array[i - num7] = new Point(i, num12);
                        }
                        g.DrawLines(Pens.Red, array);
                    }
                    // The flat top runs from the end of the rise for WndFlat seconds.
                    num7 = (int)((num6 + currentWave.AudioFile.get_WndFlat(chan)) / num2 * width);
                    g.DrawLine(Pens.Red, num8, num10, num7, num10);
                    num8 = (int)((num6 + currentWave.AudioFile.get_WndFlat(chan) + currentWave.AudioFile.get_WndFall(chan)) / num2 * width);
                    if (num7 != num8)
                    {
                        var array2 = new PointF[num8 - num7 + 1];
                        for (var j = num7; j <= num8; j++)
                        {
                            // Starting the angle at π/2 makes sin² go from 1 to 0, so the fall
                            // mirrors the rise, going from the top back to the baseline over
                            // WndFall seconds.
                            var num13 = (float)Math.Sin(1.5707963267948966 + 3.1415926535897931 * (j - num7) / (2 * (num8 - num7)));
                            int num14 = (int)(num9 + (num10 - num9) * num13 * num13 + 0.5);
                            array2[j - num7] = new Point(j, num14);
                        }
                        g.DrawLines(Pens.Red, array2);
                    }
                }
                else if (currentWave.AudioFile.MeasType == AudioFile.MeasurementType.Through || currentWave.AudioFile.MeasType == AudioFile.MeasurementType.Reflection && chan == 0)
                {
                    // This branch covers through measurements on any channel, and reflection
                    // measurements only on channel 0, because && binds tighter than ||. The
                    // impulse start in seconds is turned into a sample index.
                    var num15 = (int)(currentWave.IRStart(chan) * currentWave.AudioFile.SampleRate);
                    // A marker is drawn only when its sample lies inside the visible range
                    // [StartSample, StartSample + SampleCount).
                    if (num15 >= waveView.StartSample && num15 < waveView.StartSample + waveView.SampleCount)
                    {
                        var x = (int)((num15 - waveView.StartSample) / (float)waveView.SampleCount * width);
                        g.DrawLine(Pens.Red, x, 0, x, height);
                    }
                    // The arrival line is drawn only when at least one of the three position
                    // coordinates is non-zero.
                    if (currentWave.AudioFile.XYZ.Item1 != 0f || currentWave.AudioFile.XYZ.Item2 != 0f || currentWave.AudioFile.XYZ.Item3 != 0f)
                    {
                        var parameter = ParameterFactory.Instance().Create(ParamType.PAR_SRDIST, currentWave.AudioFile);
                        var value = parameter.GetValue(chan, FilterId.FILTER_SRDIST);
                        // Speed of sound from the temperature in Celsius: at 20 °C, 20.1·√293 ≈
                        // 344. A 3.44 distance then gives 0.01 s, which is 480 samples at 48 kHz.
                        var num16 = 20.1 * Math.Sqrt(273.0 + currentWave.AudioFile.Temperature);
                        var num17 = (int)(currentWave.AudioFile.SampleRate * value / num16);
                        if (num17 >= waveView.StartSample && num17 < waveView.StartSample + waveView.SampleCount)
                        {
                            var x2 = (int)((num17 - waveView.StartSample) / (float)waveView.SampleCount * width);
                            g.DrawLine(Pens.Orange, x2, 0, x2, height);
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Draws decay-analysis overlays when a boolean setting is on (default off). In the ETC view it
    /// draws the noise floor and an impulse-to-noise slope. In the decay view it draws the T10,
    /// T20, T30 and Tx regression lines with labels.
    /// </summary>
    private void DrawDecayOverlay(ref Graphics g, Size plotSize, short chan)
    {
        try
        {
            var @bool = Settings.Instance().ReadSetting(ResourceStrings.GetString(-782305952), false);
            if (@bool)
            {
                var width = WavePanel.ClientRectangle.Width;
                int height = WavePanel.ClientRectangle.Height;
                // The ETC overlay is skipped when the Y axis uses the C75s scale.
                if (waveView.View == clsView.ViewType.VIEW_ETC && waveView.YScaleType != YAxis.YAxisScaleType.C75s)
                {
                    var num = waveView.ScaledNoise(chan);
                    var num2 = (int)((1.0 - num) * plotSize.Height);
                    g.DrawLine(Pens.White, new Point(0, num2), new Point(plotSize.Width, num2));
                    var num3 = (int)(currentWave.IRStart(chan) * currentWave.AudioFile.SampleRate);
                    var parameter = ParameterFactory.Instance().Create(ParamType.PAR_IRLENGTH, currentWave.AudioFile);
                    // The IR length parameter is added in samples to the impulse start sample. The
                    // modulo wraps an end past the last sample back to the start of the file.
                    int num4 = num3 + (int)parameter.GetValue(chan, waveView.FilterType);
                    num4 %= currentWave.AudioFile.SampleCount;
                    // If the end falls outside the visible range, num5 stays 0 and the slope below
                    // ends at the left edge.
                    var num5 = 0;
                    if (num4 >= waveView.StartSample && num4 < waveView.StartSample + waveView.SampleCount)
                    {
                        num5 = (int)((num4 - waveView.StartSample) / (float)waveView.SampleCount * width);
                        g.DrawLine(Pens.White, num5, 0, num5, height);
                    }
                    var num6 = (int)((num3 - waveView.StartSample) / (float)waveView.SampleCount * width);
                    var parameter2 = ParameterFactory.Instance().Create(ParamType.PAR_INR, currentWave.AudioFile);
                    // The slope starts |INR| dB above the noise line. With height 400, dBRange 80
                    // and INR 40, it is 200 pixels higher.
                    int y = (int)(num2 - Math.Abs(parameter2.GetValue(chan, waveView.FilterType)) * plotSize.Height / waveView.dBRange);
                    g.DrawLine(Pens.White, num6, y, num5, num2);
                }
                if (waveView.View == clsView.ViewType.VIEW_DECAY)
                {
                    var num7 = waveView.StartSample / (float)currentWave.AudioFile.SampleRate;
                    var num8 = waveView.SampleCount / (float)currentWave.AudioFile.SampleRate;
                    var text = string.Empty;
                    var num9 = 0f;
                    var num10 = 0f;
                    var num11 = 0;
                    var empty = Color.Empty;
                    // Four passes. Each case picks the parameter, its dB span (10, 20, 30, or the
                    // configured TxInterval), a label and a colour.
                    for (short num12 = 1; num12 <= 4; num12 = (short)(num12 + 1))
                    {
                        switch (num12)
                        {
                            case 1:
                                {
                                    var parameter3 = ParameterFactory.Instance().Create(ParamType.PAR_T10, currentWave.AudioFile);
                                    num9 = (float)parameter3.GetValue(chan, waveView.FilterType);
                                    num10 = 10f;
                                    text = ResourceStrings.GetString(-782278972);
                                    empty = Color.Magenta;
                                    break;
                                }

                            case 2:
                                {
                                    var parameter4 = ParameterFactory.Instance().Create(ParamType.PAR_T20, currentWave.AudioFile);
                                    num9 = (float)parameter4.GetValue(chan, waveView.FilterType);
                                    num10 = 20f;
                                    text = ResourceStrings.GetString(-782278968);
                                    empty = Color.Cyan;
                                    break;
                                }

                            case 3:
                                {
                                    var parameter5 = ParameterFactory.Instance().Create(ParamType.PAR_T30, currentWave.AudioFile);
                                    num9 = (float)parameter5.GetValue(chan, waveView.FilterType);
                                    num10 = 30f;
                                    text = ResourceStrings.GetString(-782278948);
                                    empty = Color.Yellow;
                                    break;
                                }

                            case 4:
                                {
                                    var parameter6 = ParameterFactory.Instance().Create(ParamType.PAR_TX, currentWave.AudioFile);
                                    num9 = (float)parameter6.GetValue(chan, waveView.FilterType);
                                    num10 = Settings.Instance().TxInterval;
                                    text = ResourceStrings.GetString(-782278944) + Settings.Instance().TxInterval + ResourceStrings.GetString(-782309790);
                                    empty = Color.Blue;
                                    break;
                                }
                        }
                        // A decay time of 100 or more is not drawn.
                        if (num9 < 100f)
                        {
                            var timeCache = ReverbTimeCache.GetForFile(currentWave.AudioFile);
                            // The cached Xs value is a sample index, converted to seconds relative
                            // to the visible start.
                            var num13 = timeCache.GetXsValue(num12, chan, waveView.FilterType) / currentWave.AudioFile.SampleRate - num7;
                            var num14 = num13 / num8 * width;
                            // Pixel coordinates are clamped to ±32767 so a far off-screen point
                            // does not overflow the drawing call.
                            var num15 = (int)Math.Max(-32767.0, Math.Min(32767.0, num14));
                            int num16;
                            // For method 2 the line starts 5 dB down. Other methods start at the
                            // cached Ys level.
                            if (timeCache.GetMethodValue(num12, chan, waveView.FilterType) == 2)
                            {
                                num16 = (int)(height * 5 / waveView.dBRange);
                            }
                            else
                            {
                                num16 = (int)(height * timeCache.GetYsValue(num12, chan, waveView.FilterType) / waveView.dBRange);
                            }
                            // The time to fall by the span follows from the decay time, which is
                            // per 60 dB. A T30 of 1.2 s over 30 dB gives 0.6 s.
                            var num17 = (float)(num10 * num9 / 60.0);
                            num14 = num15 + num17 / num8 * width;
                            var num18 = (int)Math.Max(-32767.0, Math.Min(32767.0, num14));
                            // The line ends (5 + span) dB down. This matches the method-2 start,
                            // so for that method it covers exactly the span.
                            var num19 = (int)(height * (5f + num10) / waveView.dBRange);
                            var pen = new Pen(empty);
                            try
                            {
                                g.DrawLine(pen, num15, num16, num18, num19);
                            }
                            finally
                            {
                                ((IDisposable)pen).Dispose();
                            }
                            var font = new Font(ResourceStrings.GetString(-782348532), 9f, FontStyle.Regular);
                            try
                            {
                                // The label gets a letter from the method value: 0 gives A, 2
                                // gives C.
                                text += ((char)(65u + timeCache.GetMethodValue(num12, chan, waveView.FilterType))).ToString();
                                var sizeF = g.MeasureString(text, font);
                                var solidBrush = new SolidBrush(empty);
                                try
                                {
                                    // Labels are right-aligned 31 px from the plot's right edge
                                    // and stacked 15 px apart, starting 55 px from the top.
                                    g.DrawString(text, font, solidBrush, plotSize.Width - sizeF.Width - 31f, 40 + num12 * 15);
                                }
                                finally
                                {
                                    ((IDisposable)solidBrush).Dispose();
                                }
                            }
                            finally
                            {
                                ((IDisposable)font).Dispose();
                            }
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// When the view has an overlay, writes the first overlay's file name right-aligned 10 px from
    /// the plot's right edge.
    /// </summary>
    private void DrawOverlayName(ref Graphics g, Size plotSize)
    {
        try
        {
            if (waveView.HasOverlay())
            {
                var font = new Font(ResourceStrings.GetString(-782348532), 9f, FontStyle.Regular);
                try
                {
                    // Only the file name part of the overlay path is shown.
                    var fileName = Path.GetFileName(waveView.GetOverlayName(0));
                    float num = 10f;
                    var color = Settings.Instance().Color[3];
                    // In time-domain views the name uses colour slot 2 and is placed one text
                    // height plus 15 px down. Otherwise it uses slot 3 at y = 10.
                    if (waveView.IsTimeDomain)
                    {
                        color = Settings.Instance().Color[2];
                        num = (int)(g.MeasureString(fileName, font).Height + 15f);
                    }
                    float num2 = (int)(plotSize.Width - g.MeasureString(fileName, font).Width - 10f);
                    var solidBrush = new SolidBrush(color);
                    try
                    {
                        g.DrawString(fileName, font, solidBrush, num2, num);
                    }
                    finally
                    {
                        ((IDisposable)solidBrush).Dispose();
                    }
                }
                finally
                {
                    ((IDisposable)font).Dispose();
                }
            }
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }
}
