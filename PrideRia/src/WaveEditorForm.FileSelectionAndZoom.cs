/*
 * Implements the wave editor window's file handling, selection readout, zoom, scrolling,
 * playback-cursor refresh and filter indicator over the shared currentWave and waveView objects.
 * Opening or saving goes through ConfirmCloseWave, SaveWave and OpenWaveFile. Each opened or
 * reloaded file gets a new wave object from Waves.Instance(), and the previously shown wave is
 * closed afterwards. Zoom methods first rewrite waveView.StartSample and SampleCount, then call
 * UpdateScrollBar, ReprocessAndRefresh and UpdateZoomButtons in that order. The isZoomed flag
 * stops OnScrollChanged from acting while UpdateScrollBar sets the scroll bar. Event handlers from
 * other threads move onto the UI thread with Invoke before touching controls.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using IxvoRix;
using PrideRia.App.Settings;
using PrideRia.Domain;
using PrideRia.Domain.Filter;
using PrideRia.Services;
using PrideRia.Services.UI;

internal sealed partial class WaveEditorForm : Form
{
    /// <summary>
    /// Shows a multi-select open dialog and opens every chosen file as its own wave. If at least
    /// one file opens, the wave that was current before is closed. Nothing happens if the user
    /// declines to give up unsaved changes.
    /// </summary>
    internal void OpenFile()
    {
        try
        {
            // A false result means the user cancelled, or saving failed, so the current wave and
            // its changes stay untouched.
            if (!ConfirmCloseWave())
            {
                return;
            }
            using (var cFileDialog = new OpenFileDialog())
            {
                cFileDialog.Filter = ResourceStrings.GetString(-782286554);
                // The current file's upper-cased name ending picks which filter entry is
                // preselected and which default extension is used, so the dialog starts on the
                // same kind of file.
                if (currentWave.AudioFile.FileName.ToUpper().EndsWith(ResourceStrings.GetString(-782278935)))
                {
                    cFileDialog.FilterIndex = 3;
                    cFileDialog.DefaultExt = ResourceStrings.GetString(-782364364);
                }
                else if (currentWave.AudioFile.FileName.ToUpper().EndsWith(ResourceStrings.GetString(-782278916)))
                {
                    cFileDialog.FilterIndex = 4;
                    cFileDialog.DefaultExt = ResourceStrings.GetString(-782279165);
                }
                else if (currentWave.AudioFile.FileName.ToUpper().EndsWith(ResourceStrings.GetString(-782364180)))
                {
                    cFileDialog.FilterIndex = 2;
                    cFileDialog.DefaultExt = ResourceStrings.GetString(-782279159);
                }
                else
                {
                    cFileDialog.FilterIndex = 1;
                    cFileDialog.DefaultExt = ResourceStrings.GetString(-782351597);
                }
                cFileDialog.Title = ResourceStrings.GetString(-782279137);
                cFileDialog.InitialDirectory = Settings.Instance().DataDir;
                cFileDialog.CheckFileExists = true;
                cFileDialog.CheckPathExists = true;
                cFileDialog.AddExtension = true;
                cFileDialog.AutoUpgradeEnabled = true;
                cFileDialog.Multiselect = true;
                cFileDialog.RestoreDirectory = true;
                cFileDialog.ShowReadOnly = false;

                var eReturn = cFileDialog.ShowDialog(this);
                if (eReturn == DialogResult.OK)
                {
                    // Only the directory of the first selected file is remembered as the next
                    // default data folder.
                    Settings.Instance().DataDir = Path.GetDirectoryName(cFileDialog.FileName);
                    // The flag is set once any single file loads, so the old wave is closed only
                    // after a replacement is shown. If every file fails or is cancelled, the old
                    // wave stays open.
                    var bCleanupWave = false;
                    foreach (var sFile in cFileDialog.FileNames)
                    {
                        if (!string.IsNullOrEmpty(sFile))
                        {
                            if (OpenWaveFile(sFile))
                            {
                                bCleanupWave = true;
                            }
                        }
                    }
                    if (bCleanupWave)
                    {
                        currentWave.Close();
                    }
                }
            }
        }
        catch (Exception eExcept)
        {
            ExceptionHandler.HandleException(eExcept);
        }
    }

    /// <summary>
    /// Returns true when the caller may discard or replace the current wave. With no wave or no
    /// changes the answer is true. Changed waves ask Yes/No/Cancel: Cancel gives false, No gives
    /// true (changes dropped), and Yes gives the result of SaveWave(true). Any exception gives
    /// false, so the caller keeps the wave.
    /// </summary>
    internal bool ConfirmCloseWave()
    {
        var bRet = false;
        try
        {
            if (currentWave == null)
            {
                bRet = true;
            }
            else
            {
                if (currentWave.Changed)
                {
                    var sMessage = string.Format(Resources2.StringResource334(), ResourceStrings.GetString(-782354821), Path.GetFileNameWithoutExtension(currentWave.AudioFile.FileName));
                    var eReturn = MessageBox.Show(sMessage, ResourceStrings.GetString(-782349683), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (eReturn == DialogResult.Cancel)
                    {
                        bRet = false;
                    }
                    else
                    {
                        // SaveWave is called with bConfirm true here, which keeps it from
                        // reopening the saved file while the caller is about to close the wave.
                        bRet = eReturn == DialogResult.No ? true : SaveWave(true);
                    }
                }
                else
                {
                    if (currentWave.Valid)
                    {
                        bRet = true;
                    }
                    else
                    {
                        bRet = true;
                    }

                }
            }
        }
        catch (Exception eExcept)
        {
            ExceptionHandler.HandleException(eExcept);
            bRet = false;
        }
        return bRet;
    }

    /// <summary>
    /// Asks for a target file and format and saves the current wave. Returns true only when SaveAs
    /// succeeds. With bConfirm false, the CloseOnSave setting and the number of open waves decide
    /// whether the saved file is loaded again into a new wave window.
    /// </summary>
    private bool SaveWave(bool bConfirm)
    {
        var bRet = false;
        try
        {
            // Saving is refused and reported as an error when IsUpdateAvailable(200) is false; the
            // method returns false without showing a dialog.
            if (!IsUpdateAvailable(200))
            {
                ErrorHandler.HandleError(Error.E_UNREGISTERED);
                return bRet;
            }
            string sFile;
            bool bConfirmClose;
            var bIsNewRec = currentWave.NewRecording;
            sFile = null;
            // The proposed file name has three sources. A name with an extension is offered
            // without it. A new recording without an extension gets a name built from project,
            // position, source, receiver, rotation and device. Any other name is offered as it
            // stands.
            if (Path.HasExtension(currentWave.AudioFile.FileName))
            {
                sFile = Path.GetFileNameWithoutExtension(currentWave.AudioFile.FileName);
            }
            else if (bIsNewRec)
            {
                var clsLabel = new LabelFormatOptions();
                var sFolder = clsLabel.FormatLabel(currentWave.Project, currentWave.Position, currentWave.AudioFile.SourceNo, currentWave.AudioFile.ReceiverNo, currentWave.AudioFile.Rotation, currentWave.Device);
                sFile = PathUtil.NewFileName(sFolder, currentWave.AudioFile.FileName);
            }
            else
            {
                sFile = currentWave.AudioFile.FileName;
            }
            SaveDialog.FileName = sFile;
            // The save filter list depends on whether a particular file exists in the executable's
            // directory, so the offered formats change with that file's presence.
            var bLameTool = File.Exists(Path.GetDirectoryName(Application.ExecutablePath) + ResourceStrings.GetString(-782348853) + Resources2.StringResource412());
            if (bLameTool)
            {
                SaveDialog.Filter = Resources2.StringResource364();
            }
            else
            {
                SaveDialog.Filter = Resources2.StringResource365();
            }
            var sFolder1 = Path.GetDirectoryName(currentWave.AudioFile.FileName);
            // A wave whose name has no folder part falls back to the remembered data directory.
            SaveDialog.InitialDirectory = string.IsNullOrEmpty(sFolder1) ? Settings.Instance().DataDir : sFolder1;
            SaveDialog.RestoreDirectory = true;
            SaveDialog.AutoUpgradeEnabled = true;
            SaveDialog.DefaultExt = ResourceStrings.GetString(-782351597);
            SaveDialog.AddExtension = true;
            SaveDialog.Title = ResourceStrings.GetString(-782279134);
            SaveDialog.FilterIndex = 4 - Settings.Instance().DefaultWavFormat;
            SaveDialog.OverwritePrompt = true;
            var eReturn = SaveDialog.ShowDialog(this);
            // Only Cancel stops here; any other dialog result continues with the chosen name.
            if (eReturn == DialogResult.Cancel)
            {
                bRet = false;
            }
            else
            {
                Settings.Instance().DataDir = Path.GetDirectoryName(SaveDialog.FileName);
                if (!string.IsNullOrEmpty(SaveDialog.FileName))
                {
                    var nFormat = (short)(4 - SaveDialog.FilterIndex);
                    if (currentWave.SaveAs(SaveDialog.FileName, nFormat))
                    {
                        bRet = true;
                        Waves.Instance().MruList.MRUitem = SaveDialog.FileName;
                        // When called from ConfirmCloseWave (bConfirm true), the flag stays false
                        // and the settings checks are skipped, so no reload happens.
                        bConfirmClose = !bConfirm;
                        if (!bConfirm)
                        {
                            // CloseOnSave 2 asks the user, but only for new recordings, and the
                            // flag is set when the answer is No. Otherwise the flag is set only
                            // when CloseOnSave is 1.
                            if (bIsNewRec && Settings.Instance().CloseOnSave == 2)
                            {
                                using (var cConfirm = new CloseOnSaveDialog())
                                {
                                    bConfirmClose = cConfirm.ShowDialog(this) == DialogResult.No;
                                }
                            }
                            else
                            {
                                bConfirmClose = Settings.Instance().CloseOnSave == 1;
                            }
                            // With a single wave open, the saved file is always reloaded, whatever
                            // the setting says.
                            if (Waves.Instance().Count == 1)
                            {
                                bConfirmClose = true;
                            }
                        }
                        if (bConfirmClose)
                        {
                            using (new CursorKeeper(Cursors.WaitCursor))
                            {
                                // The new wave takes the sample rate, channel count and bit depth
                                // from the current wave before loading, so the saved file is read
                                // with the same audio layout. The current wave itself is not
                                // closed here.
                                var clsNewWave = Waves.Instance().NewWave();
                                clsNewWave.AudioFile.SampleRate = currentWave.AudioFile.SampleRate;
                                clsNewWave.AudioFile.Channels = currentWave.AudioFile.Channels;
                                clsNewWave.AudioFile.BitsPerSample = currentWave.AudioFile.BitsPerSample;
                                clsNewWave.LoadFile(SaveDialog.FileName, string.Empty);
                                clsNewWave.Show(true);
                            }
                        }
                    }
                    else
                    {
                        bRet = false;
                    }
                }
            }
        }
        catch (Exception eExcept)
        {
            ExceptionHandler.HandleException(eExcept);
            bRet = false;
        }
        return bRet;
    }

    /// <summary>
    /// Saves to the wave's existing name without a dialog. After a successful save it loads that
    /// file into a new wave and shows it, and only then closes the old wave. If SaveAs fails,
    /// nothing else changes.
    /// </summary>
    private void SaveInPlace()
    {
        try
        {
            var sFile = currentWave.AudioFile.FileName;
            if (currentWave.SaveAs(sFile))
            {
                Waves.Instance().MruList.MRUitem = sFile;
                using (new CursorKeeper(Cursors.WaitCursor))
                {
                    var clsAudio = Waves.Instance().NewWave();
                    clsAudio.LoadFile(sFile, string.Empty);
                    clsAudio.Show(true);
                }
                currentWave?.Close();
            }
        }
        catch (Exception eExcept)
        {
            ExceptionHandler.HandleException(eExcept);
        }
    }

    /// <summary>
    /// Shows the audio format dialog for the wave stored under the given key in Waves.Instance().
    /// Returns true only when the user cancels; a thrown exception returns false.
    /// </summary>
    private bool ShowWaveDialog(string sFileName)
    {
        var bRet = false;
        try
        {
            using (var cConfirm = new AudioFormatDialog(Waves.Instance()[sFileName]))
            {
                var eReturn = cConfirm.ShowDialog(this);
                bRet = eReturn == DialogResult.Cancel;
            }
        }
        catch (Exception eExcept)
        {
            ExceptionHandler.HandleException(eExcept);
        }
        return bRet;
    }

    /// <summary>
    /// Creates and shows a new wave for one file. Returns true only when the file was loaded and
    /// shown, which tells OpenFile to close the previous wave. Files without a valid extension
    /// return false and create no wave.
    /// </summary>
    private bool OpenWaveFile(string sFileName)
    {
        var bRet = false;
        try
        {
            if (PathUtil.HasValidExtension(sFileName))
            {
                // The file joins the recent-files list before loading, so it is listed even if the
                // format dialog is cancelled or loading fails.
                Waves.Instance().MruList.MRUitem = sFileName;
                var cWave = Waves.Instance().NewWave();
                var bDeleted = false;
                // Only files with one particular extension get the format dialog, and it is given
                // the new wave's Key.
                if (Path.GetExtension(sFileName).ToUpper() == ResourceStrings.GetString(-782278916))
                {
                    bDeleted = ShowWaveDialog(cWave.Key);
                }
                // A cancelled format dialog closes the freshly created, still empty wave, so no
                // blank window is left behind.
                if (bDeleted)
                {
                    cWave.Close();
                }
                else
                {
                    using (new CursorKeeper(Cursors.WaitCursor))
                    {
                        cWave.LoadFile(sFileName, string.Empty);
                        cWave.Show(true);
                        bRet = true;
                    }
                }
            }
        }
        catch (Exception eExcept)
        {
            ExceptionHandler.HandleException(eExcept);
        }
        return bRet;
    }

    private void ShowProperties()
    {
        try
        {
            // The view is refreshed after the dialog closes, whatever its result, because the
            // dialog works directly on currentWave.
            using (var cSelection = new SelectionDialog(currentWave))
            {
                cSelection.ShowDialog(this);
            }
            RefreshView();
        }
        catch (Exception eExcept)
        {
            ExceptionHandler.HandleException(eExcept);
        }
    }

    /// <summary>
    /// Does nothing without an active selection. Otherwise it redraws, clears the selection flag
    /// and label, updates menus, and redraws again with the selection gone.
    /// </summary>
    private void ClearSelection()
    {
        try
        {
            if (currentWave.Selection)
            {
                ReprocessAndRefresh();
                currentWave.Selection = false;
                UpdateMenuState();
                SelectionLabel.Text = string.Empty;
                SelectionLabel.BackColor = Color.FromKnownColor(KnownColor.Control);
                ReprocessAndRefresh();
            }
        }
        catch (Exception eExcept)
        {
            ExceptionHandler.HandleException(eExcept);
        }
    }

    /// <summary>
    /// Ends a drag and brings the selection into canonical form. A negative length is flipped, for
    /// example start 800 and length -300 become start 500 and length 300. The end is cut at the
    /// file's sample count: start 900, length 300 and 1000 samples gives length 100. The start is
    /// raised to the view's MinSample, leaving the length unchanged. OnSelectionLock then runs on
    /// the final values.
    /// </summary>
    private void NormalizeSelection()
    {
        try
        {
            isDraggingSelection = false;

            if (currentWave.SelectionLength < 0)
            {
                currentWave.SelectionStart = currentWave.SelectionStart + currentWave.SelectionLength;
                currentWave.SelectionLength = -currentWave.SelectionLength;
            }
            if (currentWave.SelectionStart + currentWave.SelectionLength > currentWave.AudioFile.SampleCount)
            {
                currentWave.SelectionLength = currentWave.AudioFile.SampleCount - currentWave.SelectionStart;
            }
            if (currentWave.SelectionStart < waveView.MinSample)
            {
                currentWave.SelectionStart = waveView.MinSample;
            }
            currentWave.OnSelectionLock();
        }
        catch (Exception eExcept)
        {
            ExceptionHandler.HandleException(eExcept);
        }
    }

    /// <summary>
    /// Called while the mouse moves during a drag. The length is the signed distance from the
    /// selection start, so dragging left gives a negative length that NormalizeSelection flips
    /// later.
    /// </summary>
    private void UpdateSelectionEnd(int nSample)
    {
        if (isDraggingSelection)
        {
            var nDeltaSample = nSample - currentWave.SelectionStart;
            if (nDeltaSample > waveView.StartSample + waveView.SampleCount)
            {
                nDeltaSample = waveView.SampleCount - currentWave.SelectionStart;
            }
            // The label and the redraw in UpdateSelectionInfo run only when the length really
            // changes, so mouse moves inside the same sample trigger no reprocessing.
            if (nDeltaSample != currentWave.SelectionLength)
            {
                currentWave.SelectionLength = nDeltaSample;
                UpdateSelectionInfo();
            }
            UpdateMenuState();
        }
    }

    /// <summary>
    /// Writes the selection size to SelectionLabel and redraws. In the time domain the duration is
    /// length / SampleRate: 4410 samples at 44100 Hz give 0.1 s, shown in milliseconds as 100
    /// because it is under one second. The distance is that time multiplied by Vsound.
    /// </summary>
    private void UpdateSelectionInfo()
    {
        try
        {
            float nSelectionLength = Math.Abs(currentWave.SelectionLength);
            if (waveView.IsTimeDomain)
            {
                var fTime = nSelectionLength / currentWave.AudioFile.SampleRate;
                var fDistance = fTime * currentWave.Vsound;
                if (fTime < 1)
                {
                    SelectionLabel.Text = string.Format(ResourceStrings.GetString(-782279108), nSelectionLength, fTime * 1000, fDistance);
                }
                else
                {
                    SelectionLabel.Text = string.Format(ResourceStrings.GetString(-782279058), nSelectionLength, fTime, fDistance);
                }
            }
            else
            {
                if (waveView.XScaleType == XAxis.XAxisScaleType.linear)
                {
                    // In the frequency domain a span of N points is converted as N × SampleRate /
                    // (2 × ProcCount). For example, 10 points at 44100 Hz with ProcCount 1024 give
                    // about 215.3 Hz.
                    var fFrequency = nSelectionLength * currentWave.AudioFile.SampleRate / (2f * waveView.ProcCount);
                    SelectionLabel.Text = string.Format(ResourceStrings.GetString(-782279277), nSelectionLength, fFrequency);
                }
                else
                {
                    // On a non-linear axis both selection ends are first mapped through
                    // GetLogSample, and the span between the mapped positions is converted instead
                    // of the raw length.
                    int nStart = waveView.GetLogSample(currentWave.SelectionStart);
                    float nEnd = waveView.GetLogSample(currentWave.SelectionStart + currentWave.SelectionLength);
                    nSelectionLength = Math.Abs(nEnd - nStart);
                    var fFrequency = nSelectionLength * currentWave.AudioFile.SampleRate / (2 * waveView.ProcCount);
                    SelectionLabel.Text = string.Format(ResourceStrings.GetString(-782279277), nSelectionLength, fFrequency);
                }
            }
            SelectionLabel.BackColor = Color.FromKnownColor(KnownColor.Window);
            ReprocessAndRefresh();
        }
        catch (Exception eExcept)
        {
            ExceptionHandler.HandleException(eExcept);
        }

    }

    /// <summary>
    /// Updates the position and value readouts for the mouse point. nSample is a pixel x that
    /// Pixel2Sample turns into a sample index, and nValue is a pixel y that Pixel2Value turns into
    /// a value.
    /// </summary>
    private void UpdateCursorInfo(int nSample, int nValue)
    {
        try
        {
            var nPos = waveView.Pixel2Sample(nSample);
            if (waveView.IsTimeDomain)
            {
                // With XaxisOffset on and AudioFile[0] above zero, positions are counted from that
                // index. For example, AudioFile[0] = 100 turns sample 500 into 401.
                if (waveView.XaxisOffset && currentWave.AudioFile[0] > 0)
                {
                    nPos -= currentWave.AudioFile[0] - 1;
                }
                var fTime = (float)nPos / currentWave.AudioFile.SampleRate;
                var fDistance = fTime * currentWave.Vsound;
                if (fTime < 1)
                {
                    PositionStatusLabel.Text = string.Format(ResourceStrings.GetString(-782279246), nPos, fTime * 1000, fDistance);
                }
                else
                {
                    PositionStatusLabel.Text = string.Format(ResourceStrings.GetString(-782279198), nPos, fTime, fDistance);
                }
            }
            else
            {
                var fPos = (float)nPos;
                // On a non-linear frequency axis the position is mapped through GetLogSample
                // before the frequency formula is applied, as in UpdateSelectionInfo.
                if (waveView.XScaleType != XAxis.XAxisScaleType.linear)
                {
                    fPos = waveView.GetLogSample((int)fPos);
                }
                var fFreq = fPos * currentWave.AudioFile.SampleRate / (2f * waveView.ProcCount);
                PositionStatusLabel.Text = string.Format(ResourceStrings.GetString(-782279403), fPos, fFreq);
            }
            PositionStatusLabel.BackColor = Color.FromKnownColor(KnownColor.Window);
            // A unit equal to one particular resource string is shown as blank.
            var sValueUnit = waveView.Unit == ResourceStrings.GetString(-782328425) ? string.Empty : waveView.Unit;

            float value = waveView.Pixel2Value(nValue);
            // Values with magnitude above 1000 or below 0.001 (absolute log10 above 3) use the
            // first format, others use the second. Zero is excluded first because Log10(0) is
            // negative infinity.
            if (value != 0 && Math.Abs(Math.Log10(Math.Abs(value))) > 3)
            {
                LengthStatusLabel.Text = string.Format(ResourceStrings.GetString(-782279374), value, sValueUnit);
            }
            else
            {
                LengthStatusLabel.Text = string.Format(ResourceStrings.GetString(-782279357), value, sValueUnit);
            }

            LengthStatusLabel.BackColor = Color.FromKnownColor(KnownColor.Window);
        }
        catch (Exception eExcept)
        {
            ExceptionHandler.HandleException(eExcept);
        }
    }

    /// <summary>
    /// Does nothing in the pressure view. Otherwise the dialog's value is always copied back into
    /// the view after it closes, and it is also saved to settings when ResultCode is 2.
    /// </summary>
    private void ShowDbRange()
    {
        try
        {
            if (waveView.View != clsView.ViewType.VIEW_PRESSURE)
            {
                using (var cDBRange = new DbRangeDialog())
                {
                    cDBRange.ResultValue = waveView.dBRange;
                    cDBRange.ShowDialog(this);
                    waveView.dBRange = cDBRange.ResultValue;
                    if (cDBRange.ResultCode == 2)
                    {
                        Settings.Instance().WriteSetting(ResourceStrings.GetString(-782279329), waveView.dBRange);
                        Settings.Instance().Save();
                    }
                }
                RefreshView();
            }
        }
        catch (Exception eExcept)
        {
            ExceptionHandler.HandleException(eExcept);
        }
    }

    /// <summary>
    /// Scales the Y axis by fQuotient. When auto-scaling is on, the auto-scale button is clicked
    /// first, so that button's own handling runs before the manual zoom.
    /// </summary>
    private void ZoomY(float fQuotient)
    {
        try
        {
            if (waveView.AutoScale)
            {
                AutoScaleButton.PerformClick();
            }
            waveView.Yzoom(fQuotient);
            ReprocessAndRefresh();
        }
        catch (Exception eExcept)
        {
            ExceptionHandler.HandleException(eExcept);
        }
    }

    /// <summary>
    /// Narrows the view by fQuotient. A non-empty selection becomes the exact view range, with a
    /// negative length flipped first. A zero-length selection centres the narrowed view on the
    /// selection point. Without a selection, the view keeps its left edge at sample 0, keeps its
    /// right edge when touching ProcCount, and otherwise keeps its centre. The new count is never
    /// below one sample.
    /// </summary>
    private void ZoomIn(float fQuotient)
    {
        try
        {
            if (currentWave.Selection)
            {
                if (currentWave.SelectionLength != 0)
                {
                    if (currentWave.SelectionLength < 0)
                    {
                        currentWave.SelectionStart = currentWave.SelectionStart + currentWave.SelectionLength;
                        currentWave.SelectionLength = -currentWave.SelectionLength;
                    }
                    waveView.StartSample = currentWave.SelectionStart;
                    waveView.SampleCount = currentWave.SelectionLength;
                }
                else
                {
                    waveView.SampleCount = (int)Math.Max(waveView.SampleCount / fQuotient, 1);
                    // Example: SampleCount 1000 and fQuotient 2 give 500 samples starting 250
                    // before the selection point. The start is then clamped to MinSample and kept
                    // left of ProcCount.
                    waveView.StartSample = currentWave.SelectionStart - waveView.SampleCount / 2;
                    if (waveView.StartSample < waveView.MinSample)
                    {
                        waveView.StartSample = waveView.MinSample;
                    }
                    if (waveView.StartSample + waveView.SampleCount >= waveView.ProcCount)
                    {
                        waveView.StartSample = waveView.ProcCount - waveView.SampleCount - 1;
                    }
                }
            }
            else
            {
                if (waveView.StartSample == 0)
                {
                    waveView.SampleCount = (int)Math.Max(waveView.SampleCount / fQuotient, 1);
                }
                else if (waveView.StartSample + waveView.SampleCount >= waveView.ProcCount)
                {
                    waveView.SampleCount = (int)Math.Max(waveView.SampleCount / fQuotient, 1);
                    waveView.StartSample = Math.Max(waveView.ProcCount - waveView.SampleCount, waveView.MinSample);
                }
                else
                {
                    // Centred zoom example: start 1000, count 800, fQuotient 2 give 400 samples
                    // starting at 1200, so the view covers 1200 to 1600 and keeps the centre 1400.
                    var nCount = (int)Math.Max(waveView.SampleCount / fQuotient, 1);
                    waveView.StartSample = Math.Max(waveView.StartSample + (waveView.SampleCount - nCount) / 2, waveView.MinSample);
                    waveView.SampleCount = nCount;
                }
            }
            UpdateScrollBar();
            ReprocessAndRefresh();
            UpdateZoomButtons();
        }
        catch (Exception eExcept)
        {
            ExceptionHandler.HandleException(eExcept);
        }

    }

    /// <summary>
    /// Widens the view by fQuotient, capped at the full range ProcCount - MinSample and never below
    /// 2 samples. A zero-length selection becomes the centre. A view at sample 0 or at the right
    /// edge stays anchored there; otherwise the centre is kept. The final clamps keep the range
    /// between MinSample and ProcCount.
    /// </summary>
    private void ZoomOut(float fQuotient)
    {
        try
        {
            var nSampleCount = (int)Math.Min(waveView.SampleCount * fQuotient, waveView.ProcCount - waveView.MinSample);
            nSampleCount = Math.Max(nSampleCount, 2);
            if (currentWave.Selection && currentWave.SelectionLength == 0)
            {
                waveView.StartSample = currentWave.SelectionStart - nSampleCount / 2;
            }
            else if (waveView.StartSample == 0)
            {
                // This start works out negative and is raised to MinSample by the clamp that
                // follows, so a view at the beginning grows only to the right.
                waveView.StartSample = (int)(waveView.StartSample - (nSampleCount / fQuotient));
            }
            else if (waveView.StartSample + waveView.SampleCount >= waveView.ProcCount)
            {
                waveView.StartSample = waveView.ProcCount - nSampleCount;
            }
            else
            {
                // Example: start 1000, old count 400 and new count 800 give start 800, keeping the
                // centre at 1200.
                waveView.StartSample = waveView.StartSample + (waveView.SampleCount - nSampleCount) / 2;
            }
            if (waveView.StartSample < waveView.MinSample)
            {
                waveView.StartSample = waveView.MinSample;
            }
            else if (waveView.StartSample + nSampleCount >= waveView.ProcCount)
            {
                waveView.StartSample = waveView.ProcCount - nSampleCount;
            }
            waveView.SampleCount = nSampleCount;
            UpdateScrollBar();
            ReprocessAndRefresh();
            UpdateZoomButtons();
        }
        catch (Exception eExcept)
        {
            ExceptionHandler.HandleException(eExcept);
        }
    }

    /// <summary>
    /// Sets the view to the whole range from MinSample to ProcCount and updates the buttons
    /// directly. Zoom out and show all are disabled because nothing is left to reveal, and zoom in
    /// stays enabled while more than one sample is shown.
    /// </summary>
    private void ShowAll()
    {
        try
        {
            waveView.StartSample = waveView.MinSample;
            waveView.SampleCount = waveView.ProcCount - waveView.MinSample;
            UpdateScrollBar();
            ZoomOutItem.Enabled = false;
            ShowAllItem.Enabled = false;
            ZoomOutButton.Enabled = false;
            ShowAllButton.Enabled = false;
            ZoomInItem.Enabled = waveView.SampleCount > 1;
            ZoomInButton.Enabled = waveView.SampleCount > 1;
        }
        catch (Exception eExcept)
        {
            ExceptionHandler.HandleException(eExcept);
        }
    }

    /// <summary>
    /// Zooms in by fQuotient while keeping the clicked sample at the same screen x. The sample's
    /// fractional offset in the view is kept: start 1000, count 1000, clicked sample 1250 and
    /// fQuotient 2 give 500 samples starting at 1125. The clicked sample stays 25% from the left
    /// edge.
    /// </summary>
    private void ZoomInAt(float fQuotient, int nSampleClicked)
    {
        try
        {
            float nClickedSample = waveView.Pixel2Sample(nSampleClicked);

            //Calculate size of new zoomed area
            int nCount = (int)Math.Max(waveView.SampleCount / fQuotient, 1);
            //Calculate startsample so that nClickedSample will be shown at the same x-position after zooming:
            waveView.StartSample = (int)Math.Round(nClickedSample - (nCount * (nClickedSample - waveView.StartSample)) / waveView.SampleCount);
            //Correct startsample to ensure area does not go beyond right boundary
            waveView.StartSample = (int)Math.Min(waveView.ProcCount - nCount, waveView.StartSample);

            //Apply new sample count
            waveView.SampleCount = nCount;

            UpdateScrollBar();
            ReprocessAndRefresh();
            UpdateZoomButtons();
        }
        catch (Exception eExcept)
        {
            ExceptionHandler.HandleException(eExcept);
        }
    }


    /// <summary>
    /// Zooms out by fQuotient around the clicked pixel, with the same anchoring formula as
    /// ZoomInAt. A zero-length selection becomes the centre instead. A click at or past ProcCount -
    /// MinSample puts the view's right end there.
    /// </summary>
    private void ZoomOutAt(float fQuotient, int nSampleClicked)
    {
        try
        {
            float nClickedSample = waveView.Pixel2Sample(nSampleClicked);

            //Calculate size of new zoomed area
            int nSampleCount = (int)Math.Min(waveView.SampleCount * fQuotient, waveView.ProcCount - waveView.MinSample);

            if (currentWave.Selection && currentWave.SelectionLength == 0)
            {
                //if selection is 0, just center around selection start
                waveView.StartSample = currentWave.SelectionStart - nSampleCount / 2;
            }
            else if (nClickedSample >= waveView.ProcCount - waveView.MinSample)
            {
                waveView.StartSample = waveView.ProcCount - waveView.MinSample - nSampleCount;
            }
            else
            {
                //Calculate startsample so that nClickedSample will be shown at the same x-position after zooming:
                waveView.StartSample = (int)Math.Round(nClickedSample - (nSampleCount * (nClickedSample - waveView.StartSample)) / waveView.SampleCount);
            }

            //Correct startsample to keep the area within the boundaries
            if (waveView.StartSample < waveView.MinSample)
            {
                waveView.StartSample = waveView.MinSample;
            }
            else if (waveView.StartSample + nSampleCount >= waveView.ProcCount)
            {
                waveView.StartSample = waveView.ProcCount - nSampleCount;
            }

            //Apply new sample count
            waveView.SampleCount = nSampleCount;

            UpdateScrollBar();
            ReprocessAndRefresh();
            UpdateZoomButtons();
        }
        catch (Exception eExcept)
        {
            ExceptionHandler.HandleException(eExcept);
        }
    }

    /// <summary>
    /// Derives the enabled state of the buttons and menu items from the current range. Zoom in
    /// needs more than one visible sample; zoom out and show all need a view narrower than
    /// ProcCount - MinSample. The menu items mirror the buttons.
    /// </summary>
    private void UpdateZoomButtons()
    {
        ZoomInButton.Enabled = waveView.SampleCount > 1;
        ZoomOutButton.Enabled = waveView.SampleCount < waveView.ProcCount - waveView.MinSample;
        ShowAllButton.Enabled = waveView.SampleCount < waveView.ProcCount - waveView.MinSample;

        ZoomInItem.Enabled = ZoomInButton.Enabled;
        ZoomOutItem.Enabled = ZoomOutButton.Enabled;
        ShowAllItem.Enabled = ShowAllButton.Enabled;
    }

    /// <summary>
    /// Moves the view to the scroll bar's position. Scroll events arriving less than 0.25 s apart
    /// are counted. On the 12th event in such a run, fastScroll is set, which makes UpdateScrollBar
    /// use an eightfold small step. A slower event resets both the count and the flag.
    /// </summary>
    private void OnScrollChanged(object sender, EventArgs e)
    {
        try
        {
            // While UpdateScrollBar is setting the bar, isZoomed is true, so value changes it
            // causes are ignored here instead of moving the view again.
            if (isZoomed)
            {
                return;
            }
            if (DateTime.Now.Subtract(lastPlayerUpdate).TotalSeconds < 0.25)
            {
                lastSelectionPixel++;
                if (lastSelectionPixel == 12)
                {
                    fastScroll = true;
                }
            }
            else
            {
                fastScroll = false;
                lastSelectionPixel = 0;
            }
            lastPlayerUpdate = DateTime.Now;
            waveView.StartSample = waveView.MinSample + HorizontalScrollBar.Value;
            // The start is limited so the view never runs past ProcCount.
            if (waveView.StartSample > waveView.ProcCount - waveView.SampleCount)
            {
                waveView.StartSample = waveView.ProcCount - waveView.SampleCount;
            }
            UpdateScrollBar();
            ReprocessAndRefresh();
        }
        catch (Exception eExcept)
        {
            ExceptionHandler.HandleException(eExcept);
        }
    }

    /// <summary>
    /// Syncs the scroll bar with the view. The range is ProcCount - MinSample, one page is the
    /// visible sample count, and one small step is a twentieth of it, at least 1. For example, 2000
    /// visible samples give steps of 100, or 800 in fast scroll. isZoomed guards against re-entry
    /// while the bar is set, and it is cleared on every exit path, including errors.
    /// </summary>
    private void UpdateScrollBar()
    {
        try
        {
            if (isZoomed)
            {
                return;
            }
            isZoomed = true;
            if (!hasAudioFile)
            {
                isZoomed = false;
                return;
            }
            var nRatio = waveView.SampleCount / WavePanel.ClientRectangle.Width;
            HorizontalScrollBar.Maximum = waveView.ProcCount - waveView.MinSample;
            HorizontalScrollBar.LargeChange = waveView.SampleCount;
            HorizontalScrollBar.SmallChange = Math.Max(waveView.SampleCount / 20, 1);
            if (fastScroll)
            {
                HorizontalScrollBar.SmallChange *= 8;
            }
            // A scroll bar value can reach at most Maximum - LargeChange + 1. Starts beyond that
            // are pinned there, so ProcCount 10000, MinSample 0 and 2000 visible samples allow at
            // most 8001.
            if (waveView.StartSample - waveView.MinSample <= HorizontalScrollBar.Maximum - HorizontalScrollBar.LargeChange + 1)
            {
                var nValue = waveView.StartSample - waveView.MinSample;
                HorizontalScrollBar.Value = nValue.Clip(HorizontalScrollBar.Minimum, HorizontalScrollBar.Maximum);
            }
            else
            {
                HorizontalScrollBar.Value = HorizontalScrollBar.Maximum - HorizontalScrollBar.LargeChange + 1;
            }
            HorizontalScrollBar.Refresh();
            if (WavePanel.Enabled && WavePanel.Visible)
            {
                // Focus goes back to the wave panel so keyboard input keeps reaching the waveform
                // after the scroll bar is touched.
                WavePanel.Focus();
            }
            isZoomed = false;
        }
        catch (Exception eExcept)
        {
            ExceptionHandler.HandleException(eExcept);
            isZoomed = false;
        }
    }

    /// <summary>
    /// May be raised off the UI thread, so the recent-files menu rebuild is marshalled with Invoke
    /// when needed.
    /// </summary>
    private void OnRefreshRequested(object sender, EventArgs e)
    {
        try
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(RebuildRecentFilesMenu));
            }
            else
            {
                RebuildRecentFilesMenu();
            }
        }
        catch (Exception eExcept)
        {
            ExceptionHandler.HandleException(eExcept);
        }
    }

    /// <summary>
    /// Marshals the window-menu rebuild onto the UI thread. An ObjectDisposedException is ignored
    /// because the form can be disposed while the call is pending.
    /// </summary>
    private void OnViewRefreshRequested(object sender, EventArgs e)
    {
        try
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(RebuildWindowMenu));
            }
            else
            {
                RebuildWindowMenu();
            }
        }
        catch (ObjectDisposedException)
        {
            //can be disposed while being called, just forget about it
        }
        catch (Exception eExcept)
        {
            ExceptionHandler.HandleException(eExcept);
        }
    }

    /// <summary>
    /// Wave change notifications can arrive from other threads, so HandleWaveUpdate always runs on
    /// the UI thread.
    /// </summary>
    private void OnWaveChanged(object sender, WaveEventArgs e)
    {
        try
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => HandleWaveUpdate(e)));
            }
            else
            {
                HandleWaveUpdate(e);
            }
        }
        catch (Exception eExcept)
        {
            ExceptionHandler.HandleException(eExcept);
        }
    }

    /// <summary>
    /// waveView is reloaded from currentWave first, so the rest of the form draws the current
    /// wave's view. The title, markers menu and save button change only when the event names the
    /// current wave's file. Redrawing is skipped while isEditing is set.
    /// </summary>
    private void HandleWaveUpdate(WaveEventArgs evArg)
    {
        try
        {
            waveView = currentWave.View;
            ModifiedLabel.Text = currentWave.AudioFile.Modified ? Resources2.StringResource318() : string.Empty;
            if (currentWave.Valid && evArg.FileName == currentWave.AudioFile.FileName)
            {
                MarkersMenu.Enabled = currentWave.Changed;
                SaveButton.Enabled = currentWave.Changed;
                Text = ResourceStrings.GetString(-782344763) + currentWave.AudioFile.FileName + (currentWave.Changed ? ResourceStrings.GetString(-782339206) : string.Empty);
            }
            RebuildWindowMenu();
            if (!isEditing)
            {
                ReprocessAndRefresh();
            }
        }
        catch (Exception eExcept)
        {
            ExceptionHandler.HandleException(eExcept);
        }
    }

    /// <summary>
    /// Syncs the play and stop controls with the player. While the current wave plays and the
    /// auto-scroll setting is on (default true), it starts a timer that redraws the playback cursor
    /// every setting-defined interval, default 25 ms. When playback has stopped, an existing timer
    /// is stopped, disposed and cleared, and the panels are redrawn once to remove the cursor.
    /// </summary>
    private void UpdatePlaybackState()
    {
        try
        {
            if (currentWave != null && currentWave.Valid)
            {
                PlayButton.Enabled = !SoundPlayer.Busy;
                StopButton.Enabled = currentWave.IsPlaying;
                PlayMenu.Enabled = PlayButton.Enabled;
                StopMenu.Enabled = StopButton.Enabled;

                if (currentWave.IsPlaying && Settings.Instance().ReadSetting(ResourceStrings.GetString(-782333068), true))
                {
                    // dragStartX and dragStartY receive the played range: length and start. The
                    // whole file is played unless a selection longer than one sample exists.
                    dragStartX = currentWave.AudioFile.SampleCount;
                    dragStartY = 0;
                    if (currentWave.Selection && currentWave.SelectionLength > 1)
                    {
                        dragStartX = currentWave.SelectionLength;
                        dragStartY = currentWave.SelectionStart;
                    }
                    autoScrollTimer = new Timer();
                    autoScrollTimer.Tick += (a, b) =>
                    {
                        try
                        {
                            if (InvokeRequired)
                            {
                                Invoke(new MethodInvoker(RefreshPlaybackCursor));
                            }
                            else
                            {
                                RefreshPlaybackCursor();
                            }
                        }
                        catch (Exception eExcept)
                        {
                            ExceptionHandler.HandleException(eExcept);
                        }
                    };
                    autoScrollTimer.Interval = Settings.Instance().ReadSetting(ResourceStrings.GetString(-782333264), 25);
                    autoScrollTimer.Start();
                }
                else if (autoScrollTimer != null)
                {
                    autoScrollTimer.Stop();
                    autoScrollTimer.Dispose();
                    autoScrollTimer = null;
                    WavePanel.Refresh();
                    ChannelPanel.Refresh();
                }
            }
        }
        catch (Exception eExcept)
        {
            ExceptionHandler.HandleException(eExcept);
        }
    }

    /// <summary>
    /// isRefreshPending prevents a nested redraw if a refresh is requested while one is running.
    /// The channel panel is redrawn only for multi-channel audio.
    /// </summary>
    private void RefreshPlaybackCursor()
    {
        if (!isRefreshPending)
        {
            isRefreshPending = true;
            WavePanel.Refresh();
            if (currentWave.AudioFile.Channels > 1)
            {
                ChannelPanel.Refresh();
            }
            isRefreshPending = false;
        }
    }

    /// <summary>
    /// SET_PARAMETER first resets the wave's flags. ALL, INTERFACE and PARAMETER then reapply
    /// colours and rebuild the current view type. Nothing is done unless the wave is valid.
    /// </summary>
    private void ApplySettings(Settings.SettingGroupType eGroup)
    {
        try
        {
            if (currentWave.Valid && eGroup == Settings.SettingGroupType.SET_PARAMETER)
            {
                currentWave.ResetFlags();
            }
            if (eGroup == Settings.SettingGroupType.SET_ALL || eGroup == Settings.SettingGroupType.SET_INTERFACE || eGroup == Settings.SettingGroupType.SET_PARAMETER)
            {
                if (currentWave.Valid)
                {
                    waveView.UpdateColors();
                    SetView(waveView.View);
                }
            }
        }
        catch (Exception eExcept)
        {
            ExceptionHandler.HandleException(eExcept);
        }
    }

    /// <summary>
    /// Setting changes can be raised from another thread, so ApplySettings is invoked on the UI
    /// thread with the changed group as its argument.
    /// </summary>
    private void OnSettingChanged(object sender, Settings.SettingChangedEventArgs e)
    {
        try
        {
            if (InvokeRequired)
            {
                var cAction = new ApplySettingsHandler(ApplySettings);
                Invoke(cAction, new object[] { e.SettingGroup });
            }
            else
            {
                ApplySettings(e.SettingGroup);
            }
        }
        catch (Exception eExcept)
        {
            ExceptionHandler.HandleException(eExcept);
        }
    }

    /// <summary>
    /// Opens the filter picker under the filter button, at the height of the wave panel. The
    /// selected filter is applied whatever the dialog result, and UpdateViewer then redraws with
    /// it.
    /// </summary>
    private void ShowFilterDialog()
    {
        try
        {
            using (var cFilter = new FilterSelectForm(currentWave.AudioFile.SampleRate, currentWave.View.FilterType, true, false))
            {
                cFilter.Left = Left + FilterButton.Bounds.Left;
                cFilter.Top = Top + WavePanel.Top;
                cFilter.ShowDialog(this);
                currentWave.View.FilterType = cFilter.GetSelectedFilter();
                currentWave.UpdateViewer();
            }
        }
        catch (Exception eExcept)
        {
            ExceptionHandler.HandleException(eExcept);
        }
    }

    /// <summary>
    /// Paints the filter name and three small bars at the top right of the time-domain view.
    /// Filters up to Custom get a suffix and are stored in activeFilter. For band filters from
    /// Band100 to Custom, the offset from Band100 modulo 3 picks the one cyan bar, and the other
    /// two are olive. For example, Band100 highlights the left bar and Band100 + 1 the middle one.
    /// Other filters show all three bars cyan.
    /// </summary>
    private void DrawFilterIndicator(ref Graphics g, Size clSize)
    {
        try
        {
            if (waveView.IsTimeDomain)
            {
                var sText = FilterSupport.GetFilterText(waveView.FilterType);
                if (waveView.FilterType <= FilterId.Custom)
                {
                    sText += ResourceStrings.GetString(-782354303);
                    activeFilter = waveView.FilterType;
                }
                Color c1, c2, c3;
                if (waveView.FilterType >= FilterId.Band100 && waveView.FilterType <= FilterId.Custom)
                {
                    if (((int)waveView.FilterType - (int)FilterId.Band100) % 3 == 0)
                    {
                        c1 = Color.Cyan;
                        c2 = Color.FromArgb(0x80, 0x80, 0x00);
                        c3 = Color.FromArgb(0x80, 0x80, 0x00);
                    }
                    else if (((int)waveView.FilterType - (int)FilterId.Band100) % 3 == 1)
                    {
                        c1 = Color.FromArgb(0x80, 0x80, 0x00);
                        c2 = Color.Cyan;
                        c3 = Color.FromArgb(0x80, 0x80, 0x00);
                    }
                    else if (((int)waveView.FilterType - (int)FilterId.Band100) % 3 == 2)
                    {
                        c1 = Color.FromArgb(0x80, 0x80, 0x00);
                        c2 = Color.FromArgb(0x80, 0x80, 0x00);
                        c3 = Color.Cyan;
                    }
                    else
                    {
                        c1 = Color.Cyan;
                        c2 = Color.Cyan;
                        c3 = Color.Cyan;
                    }
                }
                else
                {
                    c1 = Color.Cyan;
                    c2 = Color.Cyan;
                    c3 = Color.Cyan;
                }
                using (var cbBrush = new SolidBrush(c3))
                {
                    // Bars are drawn right to left, each 4 px wide and 14 px high at y = 10. They
                    // occupy x from width - 27 to width - 11, with 2 px gaps.
                    var nX = clSize.Width - 11;
                    g.FillRectangle(cbBrush, nX - 4, 10, 4, 14);
                    nX -= 6;
                    cbBrush.Color = c2;
                    g.FillRectangle(cbBrush, nX - 4, 10, 4, 14);
                    nX -= 6;
                    cbBrush.Color = c1;
                    g.FillRectangle(cbBrush, nX - 4, 10, 4, 14);
                }

                using (var cFont = new Font(ResourceStrings.GetString(-782348532), 9f, FontStyle.Regular))
                {
                    var cSize = g.MeasureString(sText, cFont);
                    // The text is right-aligned to end 31 px from the right edge, just left of the
                    // bars.
                    var nX = (int)(clSize.Width - cSize.Width - 31f);

                    g.DrawString(sText, cFont, Brushes.Cyan, nX, 12f);
                }
            }
        }
        catch (Exception eExcept)
        {
            ExceptionHandler.HandleException(eExcept);
        }
    }
}
