/*
 * Handles mouse, wheel, key and paint events for the wave panels, the time-axis panel and the two
 * Y-axis panels, and the menu and toolbar commands that edit, print, rotate, overlay or close the
 * current wave. The mouse handlers share flags on the form: isDraggingSelection, isDraggingY,
 * isCtrlHeld and isLoadingFile. These flags, together with waveView's StartSample and SampleCount,
 * decide how a pointer position becomes a sample. Each edit first calls currentWave.UndoSave. It
 * then calls a currentWave.Editor method, which returns an Error code. On E_NOERROR it calls
 * ReprocessAndRefresh; any other code goes to ErrorHandler. Exceptions in most handlers are passed
 * to ExceptionHandler.HandleException and not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using IxvoRix;
using PrideRia.App.MixPaste;
using PrideRia.App.Settings;
using PrideRia.Domain;
using PrideRia.Services;
using PrideRia.Services.UI;

internal sealed partial class WaveEditorForm : Form
{
    #region Private Methods

    /// <summary>
    /// Tracks the pointer over a wave panel, where sender WavePanel is channel 0 and any other
    /// panel is channel 1. The X position is clamped to the panel, the selection end follows the
    /// sample under the pointer, and the cursor shape changes near a selection edge. When
    /// isCtrlHeld and isLoadingFile are both set, the pointer is snapped vertically onto the value
    /// that waveView.Pixel2Pixel gives for that column.
    /// </summary>
    private void HandlePanelMouseMove(object a, MouseEventArgs b)
    {
        int x = b.X;
        var y = b.Y;
        try
        {
            // Skips the MouseMove raised by setting Cursor.Position further down, so the synthetic
            // move is not handled as a real one.
            if (ignoreNextMove)
            {
                ignoreNextMove = false;
                return;
            }
            // Clamps X to 0..Width. For an 800-pixel panel, -3 becomes 0 and 900 becomes 800, so a
            // drag past an edge still maps to a sample inside the view.
            x = Math.Min(x, WavePanel.ClientRectangle.Width);
            x = Math.Max(x, 0);
            var panel = (Panel) a;
            var num = panel == WavePanel ? (short)0 : (short)1;
            if (isCtrlHeld && isLoadingFile)
            {
                // Capturing the mouse keeps MouseMove events coming to this panel while the
                // pointer is held on the curve, even if it strays outside the panel.
                panel.Capture = true;
                // The Y from Pixel2Pixel is clamped to 0..ClientSize.Height so the pointer is
                // never placed above or below the panel.
                y = Math.Max(0, Math.Min(panel.ClientSize.Height, waveView.Pixel2Pixel(num, x)));
                // Moved only when it is not already there: Mono answers each move with two
                // MouseMove events, and moving again on the second never ends.
                if (new Point(x, y) != b.Location)
                {
                    Cursor.Position = panel.PointToScreen(new Point(x, y));
                    ignoreNextMove = true;
                }
            }
            else
            {
                panel.Capture = false;
            }

            UpdateCursorInfo(x, y);
            // Converts the clamped pixel to a sample index within the current view.
            int num2 = waveView.Pixel2Sample(x);
            // The last pixel column maps to the sample just past the view, StartSample +
            // SampleCount, rather than to Pixel2Sample's value. This lets a drag to the right edge
            // select through the final visible sample. With StartSample 1000 and SampleCount 4000,
            // x = Width-1 gives 5000.
            if (x == WavePanel.ClientRectangle.Width - 1)
            {
                num2 = waveView.StartSample + waveView.SampleCount;
            }

            UpdateSelectionEnd(num2);
            // Within 5 pixels of either selection edge the cursor becomes SizeWE. With the start
            // edge at pixel 200, x from 196 to 204 qualifies; any other X gets the Cross cursor.
            if (currentWave.Selection &&
                (Math.Abs(x - waveView.Sample2Pixel(currentWave.SelectionStart)) < 5 ||
                 Math.Abs(x - waveView.Sample2Pixel(currentWave.SelectionStart + currentWave.SelectionLength)) < 5))
            {
                panel.Cursor = Cursors.SizeWE;
            }
            else
            {
                panel.Cursor = Cursors.Cross;
            }

            // The refreshes after the cursor update redraw the time axis and only the Y-axis panel
            // for this channel: LeftPanel for channel 0, RightPanel for channel 1.
            waveView.SetCursorPos(num, x, y);
            MiddlePanel.Refresh();
            if (num == 0)
            {
                LeftPanel.Refresh();
            }
            else
            {
                RightPanel.Refresh();
            }
        }
        catch (Exception exc)
        {
            ExceptionHandler.HandleException(exc);
        }
    }

    /// <summary>
    /// Left press calls the parameterless NormalizeSelection. Any other button clears an existing
    /// selection and calls OnSelectionLock. With no selection, the button only records in
    /// dialogIndex which panel was pressed: 0 for WavePanel, 1 otherwise.
    /// </summary>
    private void HandlePanelMouseDown(object a, MouseEventArgs b)
    {
        try
        {
            if (b.Button == MouseButtons.Left)
            {
                NormalizeSelection();
            }
            else if (currentWave.Selection)
            {
                ClearSelection();
                currentWave.OnSelectionLock();
            }
            else
            {
                dialogIndex = a == WavePanel ? (short)0 : (short)1;
            }
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Sets isLoadingFile on entry; HandlePanelMouseLeave clears it. HandlePanelMouseMove needs
    /// this flag, together with isCtrlHeld, before it snaps the pointer.
    /// </summary>
    private void HandlePanelMouseEnter(object a, EventArgs b)
    {
        try
        {
            isLoadingFile = true;
            // A selection drag whose left button was released while the pointer was outside the
            // panel is finished here on re-entry, since this panel never saw that MouseUp.
            if (isDraggingSelection && MouseButtons != MouseButtons.Left)
            {
                NormalizeSelection();
            }
        }
        catch (Exception exception)
        {
            ExceptionHandler.HandleException(exception);
        }
    }

    /// <summary>
    /// Does nothing until a file is loaded (hasAudioFile). Otherwise it resolves where the pointer
    /// left, finishes an edge drag, and moves the cursor position off both channels before
    /// refreshing the panels and the menu state.
    /// </summary>
    private void HandlePanelMouseLeave(object a, EventArgs b)
    {
        try
        {
            if (!hasAudioFile)
            {
                return;
            }

            var panel = (Panel) a;
            var position = Cursor.Position;
            int x;
            int y;
            var point = panel.PointToClient(position);
            var point2 = new Point(point.X, point.Y);
            // The pointer is read from Cursor.Position and clamped to 0..Width-1 and 0..Height-1.
            // The cursor info therefore shows the last point inside the panel, not a point outside
            // it.
            x = Math.Min(panel.Width - 1, Math.Max(0, point2.X));
            y = Math.Min(panel.Height - 1, Math.Max(0, point2.Y));
            UpdateCursorInfo(x, y);
            // If a selection drag leaves through the left or right side, the selection end is
            // snapped to the matching edge of the view. The unclamped X is compared with
            // panel.Width / 2: in an 800-pixel panel, X 799 after clamping is over 400 and gives
            // StartSample + SampleCount, while X 0 gives StartSample.
            if (isDraggingSelection && (point2.X <= 0 || point2.X >= panel.ClientSize.Width))
            {
                if (x > panel.Width / 2)
                {
                    UpdateSelectionEnd(waveView.StartSample + waveView.SampleCount);
                }
                else
                {
                    UpdateSelectionEnd(waveView.StartSample);
                }
            }

            isLoadingFile = false;
            // Position (-1, -1) is outside every panel. It is set for channel 0, and also for
            // channel 1 when the file has two channels.
            waveView.SetCursorPos(0, -1, -1);
            if (currentWave.AudioFile.Channels == 2)
            {
                waveView.SetCursorPos(1, -1, -1);
            }

            MiddlePanel.Refresh();
            LeftPanel.Refresh();
            RightPanel.Refresh();
            UpdateMenuState();
        }
        catch (Exception exception)
        {
            ExceptionHandler.HandleException(exception);
        }
    }

    /// <summary>
    /// Zooms the time axis with the wheel. When the pointer is over LeftPanel or RightPanel, the
    /// event goes to HandleYAxisWheel instead. The sender's coordinates are converted to screen and
    /// then to form coordinates because GetChildAtPoint works in the form's client space.
    /// </summary>
    private void HandlePanelMouseWheel(object a, MouseEventArgs b)
    {
        try
        {
            float scale;
            var control = (Control) a;
            var childAtPoint = GetChildAtPoint(PointToClient(control.PointToScreen(b.Location)));
            if (childAtPoint != null && (childAtPoint.Equals(LeftPanel) || childAtPoint.Equals(RightPanel)))
            {
                HandleYAxisWheel(a, b);
                return;
            }

            // isHandlingWheel stops a second wheel event from starting a zoom while one is still
            // in progress.
            if (!isHandlingWheel)
            {
                isHandlingWheel = true;
                int x = b.X;
                // Without Shift, and unless the measurement type is INVERTED, the zoom anchor
                // moves from the pointer to a fixed point. With Shift, or for INVERTED files,
                // zooming stays centred on the pointer's X.
                if (!isShiftHeld && currentWave.AudioFile.MeasType != AudioFile.MeasurementType.INVERTED)
                {
                    // Sample of the impulse start in channel 0, found by multiplying the IRStart
                    // seconds by the sample rate. For example, 0.01 s at 48000 Hz gives 480.
                    int num3 = (int) (currentWave.IRStart(0) * (float) currentWave.AudioFile.SampleRate);
                    // The anchor is chosen in this order. A zero-length selection anchors at its
                    // position. Next comes the impulse start when it is inside the view. If the
                    // view starts at 0 and the impulse lies in its first third, the anchor is
                    // pixel 0 instead: with SampleCount 6000, an impulse at 480 is under 2000. A
                    // view at the file start anchors at pixel 0. A view reaching ProcCount anchors
                    // at the last pixel.
                    if (currentWave.Selection && currentWave.SelectionLength == 0)
                    {
                        x = waveView.Sample2Pixel(currentWave.SelectionStart);
                    }
                    else if (num3 > waveView.StartSample && num3 < waveView.StartSample + waveView.SampleCount)
                    {
                        if (waveView.StartSample == 0 && num3 < waveView.SampleCount / 3)
                        {
                            x = 0;
                        }
                        else
                        {
                            x = waveView.Sample2Pixel(num3);
                        }
                    }
                    else if (waveView.StartSample == 0)
                    {
                        x = 0;
                    }
                    else if (waveView.StartSample + waveView.SampleCount >= waveView.ProcCount)
                    {
                        x = WavePanel.Width - 1;
                    }
                }

                // The zoom factor comes from settings under a resource-string key and defaults to
                // 1.5. The same key is read by HandleWheelZoom, HandleYAxisWheel and
                // HandleZoomInKey.
                scale = Settings.Instance().ReadSetting(ResourceStrings.GetString(-782311246), 1.5f);
                // Zoom in is gated by ZoomInButton.Enabled and zoom out by
                // ZoomOutButton.Enabled, so the wheel stops at the same limits as those toolbar
                // buttons.
                if (b.Delta > 0 && ZoomInButton.Enabled)
                {
                    ZoomInAt(scale, x);
                }
                else if (b.Delta < 0 && ZoomOutButton.Enabled)
                {
                    ZoomOut(scale);
                }

                isHandlingWheel = false;
            }
        }
        catch (Exception exception)
        {
            ExceptionHandler.HandleException(exception);
        }
    }

    /// <summary>
    /// Paints one channel panel. The background is cleared to Settings Color[4] before hasAudioFile
    /// is checked, so an empty editor still shows that colour. The overlay name and the filter
    /// indicator are drawn only on WavePanel, which is channel 0.
    /// </summary>
    private void PaintWavePanel(object a, PaintEventArgs b)
    {
        try
        {
            var graphics = b.Graphics;
            graphics.Clear(Settings.Instance().Color[4]);
            if (!hasAudioFile)
            {
                return;
            }

            // This boolean setting decides the layering of the time markers. When false they are
            // drawn before PaintWave, under the curve. When true they are drawn after it, on top.
            var flag = Settings.Instance().ReadSetting(ResourceStrings.GetString(-782286247), false);
            var panel = (Panel) a;
            var num = panel == WavePanel ? (short)0 : (short)1;
            if (num == 0)
            {
                DrawOverlayName(ref graphics, panel.ClientSize);
            }

            if (!flag)
            {
                DrawTimeMarkers(ref graphics, num);
            }

            var clipRectangle = panel.ClientRectangle;
            waveView.PaintWave(graphics, clipRectangle, num, waveView.StartSample, waveView.SampleCount);
            if (flag)
            {
                DrawTimeMarkers(ref graphics, num);
            }

            DrawDecayOverlay(ref graphics, panel.ClientSize, num);
            if (num == 0)
            {
                DrawFilterIndicator(ref graphics, panel.ClientSize);
            }

            // The selection is inverted after the wave and the overlays are drawn, so the
            // inversion covers everything in its range.
            if (currentWave.Selection)
            {
                waveView.InvertSelection(graphics);
            }

            // While isRefreshPending is set in the time-domain view, a one-sample column is
            // inverted at a position derived from the time since currentWave.StartTime. The sample
            // count wraps modulo dragStartX and is offset by dragStartY. For example, 2.5 s at
            // 48000 Hz is 120000; modulo 50000 that is 20000; plus dragStartY 1000 gives 21000.
            if (isRefreshPending && waveView.IsTimeDomain)
            {
                var totalSeconds = DateTime.Now.Subtract(currentWave.StartTime).TotalSeconds;
                var pos = (int) (totalSeconds * (double) currentWave.AudioFile.SampleRate % dragStartX) + dragStartY;
                waveView.Invert(graphics, pos, 1);
            }
        }
        catch (Exception exception)
        {
            ExceptionHandler.HandleException(exception);
        }
    }

    /// <summary>
    /// Clears isCtrlHeld. HandlePanelMouseMove then stops capturing and snapping the pointer.
    /// </summary>
    private void ClearHoverFlag(object a, EventArgs b)
    {
        isCtrlHeld = false;
    }

    /// <summary>
    /// Stores the X of a left-button press in dragStartX2. Other buttons leave the stored value
    /// unchanged.
    /// </summary>
    private void RecordDragStartX(object a, MouseEventArgs b)
    {
        if (b.Button == MouseButtons.Left)
        {
            dragStartX2 = b.X;
        }
    }

    private void ShowHorizontalResizeCursor(object a, EventArgs b)
    {
        var panel = (Panel) a;
        panel.Cursor = Cursors.SizeWE;
    }

    /// <summary>
    /// Zooms the time axis around the view rather than around an anchor pixel, using the same
    /// settings factor and the same button-enabled limits as HandlePanelMouseWheel. isSaving serves
    /// only as the guard against a second wheel event while this one is in progress.
    /// </summary>
    private void HandleWheelZoom(object a, MouseEventArgs b)
    {
        try
        {
            if (!isSaving)
            {
                isSaving = true;
                float scale = Settings.Instance().ReadSetting(ResourceStrings.GetString(-782311246), 1.5f);
                if (b.Delta > 0 && ZoomInButton.Enabled)
                {
                    ZoomIn(scale);
                }
                else if (b.Delta < 0 && ZoomOutButton.Enabled)
                {
                    ZoomOut(scale);
                }

                isSaving = false;
            }
        }
        catch (Exception exception)
        {
            ExceptionHandler.HandleException(exception);
        }
    }

    /// <summary>
    /// Clears the time-axis panel and draws the axis only while currentWave is Valid, so an invalid
    /// wave shows a blank strip.
    /// </summary>
    private void PaintTimeAxis(object a, PaintEventArgs b)
    {
        try
        {
            var graphics = b.Graphics;
            graphics.Clear(MiddlePanel.BackColor);
            if (currentWave.Valid)
            {
                waveView.PaintXaxis(b.Graphics, MiddlePanel.ClientRectangle);
            }
        }
        catch (Exception exception)
        {
            ExceptionHandler.HandleException(exception);
        }
    }

    /// <summary>
    /// A left press on a Y-axis panel begins a vertical drag. HandleYAxisDrag uses dragStartY2 as
    /// its reference, and HandlePanelMouseUp and ResetPanelCursor clear isDraggingY.
    /// </summary>
    private void RecordDragStartY(object a, MouseEventArgs b)
    {
        if (b.Button == MouseButtons.Left)
        {
            dragStartY2 = b.Y;
            isDraggingY = true;
        }
    }

    /// <summary>
    /// Moves the Y axis by the movement since the last handled event, not since the press. A press
    /// at 100 followed by a move to 110 calls Ymove(10) and sets the reference to 110. A further
    /// move to 105 then calls Ymove(-5).
    /// </summary>
    private void HandleYAxisDrag(object a, MouseEventArgs b)
    {
        try
        {
            // The drag is ignored while a selection drag is running. isMovingY blocks a nested
            // move during ReprocessAndRefresh.
            if (isDraggingY && b.Button == MouseButtons.Left && !isDraggingSelection && !isMovingY)
            {
                isMovingY = true;
                int deltaY = b.Y - dragStartY2;
                waveView.Ymove(deltaY);
                dragStartY2 = b.Y;
                ReprocessAndRefresh();
                isMovingY = false;
            }
        }
        catch (Exception exception)
        {
            ExceptionHandler.HandleException(exception);
        }
    }

    /// <summary>
    /// Releasing the left button finishes a selection drag. Releasing the right button opens the
    /// wave context menu at the screen pointer, except in the phase view. isDraggingY is cleared on
    /// release of any button.
    /// </summary>
    private void HandlePanelMouseUp(object a, MouseEventArgs b)
    {
        try
        {
            if (isDraggingSelection && b.Button == MouseButtons.Left)
            {
                NormalizeSelection();
            }

            if (b.Button == MouseButtons.Right && waveView.View != clsView.ViewType.VIEW_PHASE)
            {
                WaveContextMenu.Show(Control.MousePosition.X, Control.MousePosition.Y);
            }

            isDraggingY = false;
        }
        catch (Exception exception)
        {
            ExceptionHandler.HandleException(exception);
        }
    }

    private void ShowVerticalResizeCursor(object a, EventArgs b)
    {
        var panel = (Panel) a;
        panel.Cursor = Cursors.SizeNS;
    }

    /// <summary>
    /// Leaving a Y-axis panel restores the default cursor and also ends a vertical drag, so a
    /// button released outside the panel does not leave isDraggingY set.
    /// </summary>
    private void ResetPanelCursor(object a, EventArgs b)
    {
        var panel = (Panel) a;
        panel.Cursor = Cursors.Default;
        isDraggingY = false;
    }

    /// <summary>
    /// Zooms the Y axis by the settings factor, with the sign taken from the wheel direction. Delta
    /// +120 gives ZoomY(-1.5), Delta -120 gives ZoomY(1.5), and Delta 0 gives ZoomY(0). isDirty
    /// serves as this handler's guard against a nested wheel event.
    /// </summary>
    private void HandleYAxisWheel(object a, MouseEventArgs b)
    {
        try
        {
            if (!isDirty)
            {
                isDirty = true;
                float scale = Settings.Instance().ReadSetting(ResourceStrings.GetString(-782311246), 1.5f);
                ZoomY(Math.Sign(-b.Delta) * scale);
                isDirty = false;
            }
        }
        catch (Exception exception)
        {
            ExceptionHandler.HandleException(exception);
        }
    }

    /// <summary>
    /// Reacts only to the numpad Add key with no modifiers. KeyData includes modifier bits, so
    /// Shift+Add does not equal Keys.Add.
    /// </summary>
    private void HandleZoomInKey(object a, PreviewKeyDownEventArgs b)
    {
        if (b.KeyData != Keys.Add)
        {
            return;
        }

        float scale = Settings.Instance().ReadSetting(ResourceStrings.GetString(-782311246), 1.5f);
        waveView.Yzoom(scale);
        ReprocessAndRefresh();
    }

    /// <summary>
    /// Paints the Y axis for channel 0 when the sender is LeftPanel and channel 1 for any other
    /// panel; an invalid wave leaves the panel blank.
    /// </summary>
    private void PaintYAxis(object a, PaintEventArgs b)
    {
        try
        {
            var panel = (Panel) a;
            var graphics = b.Graphics;
            graphics.Clear(panel.BackColor);
            if (currentWave.Valid)
            {
                var num = panel == LeftPanel ? (short)0 : (short)1;
                waveView.PaintYaxis(b.Graphics, panel.ClientRectangle, num);
            }
        }
        catch (Exception exception)
        {
            ExceptionHandler.HandleException(exception);
        }
    }

    #endregion

    #region Event Handlers

    /// <summary>
    /// Opens AudioParamsForm without blocking, for a one-item list built from the current wave.
    /// </summary>
    internal void ShowParamsForm(object a, EventArgs b)
    {
        try
        {
            var paramList = new List<clsParams> {new clsParams(currentWave)};
            var form = new AudioParamsForm(paramList, false);
            form.Show();
        }
        catch (Exception exception)
        {
            ExceptionHandler.HandleException(exception);
        }
    }

    /// <summary>
    /// Brings the main window forward under a wait cursor and restores it if it is minimized.
    /// Afterwards, an invalid current wave is closed, but only when other waves exist. The current
    /// wave is kept when it is the only entry in Waves.
    /// </summary>
    internal void ShowMainWindow(object a, EventArgs b)
    {
        try
        {
            var cursorKeeper = new CursorKeeper(Cursors.WaitCursor);
            using (cursorKeeper)
            {
                var instance = MainForm2.GetInstance();
                instance.Show();
                if (instance.WindowState == FormWindowState.Minimized)
                {
                    instance.WindowState = FormWindowState.Normal;
                }

                instance.BringToFront();
            }

            if (currentWave != null && Waves.Instance().Count > 1 && !currentWave.Valid)
            {
                currentWave.Close();
            }
        }
        catch (Exception exception)
        {
            ExceptionHandler.HandleException(exception);
        }
    }

    internal void CreateNewWave(object a, EventArgs b)
    {
        try
        {
            var clsWave = Waves.Instance().NewWave();
            clsWave.Show(false);
        }
        catch (Exception exception)
        {
            ExceptionHandler.HandleException(exception);
        }
    }

    internal void OpenWaveFiles(object a, EventArgs b)
    {
        try
        {
            OpenFile();
        }
        catch (Exception exception)
        {
            ExceptionHandler.HandleException(exception);
        }
    }

    /// <summary>
    /// Runs the print dialog and prints through waveView.PrintWave. Both print controls are
    /// disabled for the duration and re-enabled in the outer finally, whether printing succeeds,
    /// fails or is cancelled.
    /// </summary>
    internal void PrintWave(object a, EventArgs b)
    {
        try
        {
            PrintWaveItem.Enabled = false;
            PrintWaveButton.Enabled = false;
            PrintDialog.UseEXDialog = true;
            PrintDialog.AllowCurrentPage = false;
            PrintDialog.AllowPrintToFile = true;
            PrintDialog.AllowSelection = false;
            PrintDialog.AllowSomePages = false;
            PrintDialog.ShowNetwork = true;
            PrintDialog.Document = PrintDocument;
            var result = PrintDialog.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                // The PrintPage handler is attached only after OK and detached after the copies
                // are printed. Printing again does not add a second handler.
                PrintPageEventHandler eventHandler = waveView.PrintWave;
                PrintDocument.PrintPage += eventHandler;
                PrintDocument.DocumentName = this.Text;
                // Print() is called once per requested copy, each job printing a single copy.
                short copies = PrintDocument.PrinterSettings.Copies;
                // With 3 copies requested, Copies is set to 1 and Print() runs three times. The
                // inner finally then puts 3 back into PrinterSettings, even if a job throws.
                PrintDocument.PrinterSettings.Copies = 1;
                try
                {
                    for (short num = 1; num <= copies; num += 1)
                    {
                        PrintDocument.Print();
                    }
                }
                finally
                {
                    PrintDocument.PrinterSettings.Copies = copies;
                }

                PrintDocument.PrintPage -= eventHandler;
            }
        }
        catch (Exception exception)
        {
            ExceptionHandler.HandleException(exception);
        }
        finally
        {
            PrintWaveItem.Enabled = true;
            PrintWaveButton.Enabled = true;
        }
    }

    /// <summary>
    /// A new recording goes through CloseCurrentWave; MarkersAddItem is passed only as the sender,
    /// and that handler does not read it. Any other wave is saved in place.
    /// </summary>
    internal void CloseWave(object a, EventArgs b)
    {
        try
        {
            if (currentWave.NewRecording)
            {
                CloseCurrentWave(MarkersAddItem, new EventArgs());
            }
            else
            {
                SaveInPlace();
            }
        }
        catch (Exception exception)
        {
            ExceptionHandler.HandleException(exception);
        }
    }

    /// <summary>
    /// The wave is closed only when SaveWave(false) returns true. When it returns false, the wave
    /// stays open.
    /// </summary>
    internal void CloseCurrentWave(object a, EventArgs b)
    {
        try
        {
            if (SaveWave(false) && currentWave != null)
            {
                currentWave.Close();
            }
        }
        catch (Exception exception)
        {
            ExceptionHandler.HandleException(exception);
        }
    }

    /// <summary>
    /// Splits the current file under an AppStarting cursor held by a CursorKeeper inside the using
    /// block. A non-zero Error is reported after the using block has ended.
    /// </summary>
    internal void SplitFile(object a, EventArgs b)
    {
        try
        {
            Error error;
            var cursorKeeper = new CursorKeeper(Cursors.AppStarting);
            using (cursorKeeper)
            {
                error = (Error) currentWave.SplitFile();
            }

            if (error != Error.E_NOERROR)
            {
                ErrorHandler.HandleError(error);
            }
        }
        catch (Exception exception)
        {
            ExceptionHandler.HandleException(exception);
        }
    }

    /// <summary>
    /// An empty or null path from the open dialog ends the handler without calling JoinFile.
    /// </summary>
    internal void JoinFile(object a, EventArgs b)
    {
        try
        {
            var path = PathUtil.FileOpenDialog(Resources2.StringResource293(), ResourceStrings.GetString(-782351591));
            if (!string.IsNullOrEmpty(path))
            {
                var error = (Error) currentWave.JoinFile(path);
                if (error != Error.E_NOERROR)
                {
                    ErrorHandler.HandleError(error);
                }
            }
        }
        catch (Exception exception)
        {
            ExceptionHandler.HandleException(exception);
        }
    }

    /// <summary>
    /// The undo point is saved before the swap. The view is reprocessed only on E_NOERROR.
    /// </summary>
    internal void SwapChannels(object a, EventArgs b)
    {
        try
        {
            Error error;
            var cursorKeeper = new CursorKeeper(Cursors.AppStarting);
            using (cursorKeeper)
            {
                currentWave.UndoSave(ResourceStrings.GetString(-782286411));
                error = (Error) currentWave.Swap();
            }

            if (error == Error.E_NOERROR)
            {
                ReprocessAndRefresh();
            }
            else
            {
                ErrorHandler.HandleError(error);
            }
        }
        catch (Exception exception)
        {
            ExceptionHandler.HandleException(exception);
        }
    }

    /// <summary>
    /// After ConfirmCloseWave agrees, all controls are disabled and the waves whose View is not an
    /// overlay are counted. The Waves instance is locked while its entries are enumerated.
    /// </summary>
    internal void CloseWaveAndOpenNew(object a, EventArgs b)
    {
        try
        {
            if (ConfirmCloseWave())
            {
                DisableAllControls();
                short num = 0;
                lock (Waves.Instance())
                {
                    foreach (var clsWave in Waves.Instance())
                    {
                        if (!clsWave.View.IsOverlay)
                        {
                            num += 1;
                        }
                    }
                }

                // When exactly one such wave is counted, a wave from NewWave is shown before the
                // current one is closed.
                if (num == 1)
                {
                    var clsWave2 = Waves.Instance().NewWave();
                    clsWave2.Show(false);
                }

                if (currentWave != null)
                {
                    currentWave.Close();
                }
            }
        }
        catch (Exception exception)
        {
            ExceptionHandler.HandleException(exception);
        }
    }

    /// <summary>
    /// Amplifies the selection, or the whole file from sample 0 when there is no selection. The
    /// undo point is saved before the dialog opens and removed again with UndoRemove when the
    /// dialog is cancelled. A cancelled dialog therefore leaves no undo entry, and an accepted one
    /// resets flags and marks the wave Changed.
    /// </summary>
    internal void ShowAmplifyDialog(object a, EventArgs b)
    {
        try
        {
            AmplifyDialog amplifyDialog = null;
            if (currentWave.Selection)
            {
                NormalizeSelection();
                amplifyDialog = new AmplifyDialog(currentWave.AudioFile, currentWave.SelectionStart, currentWave.SelectionLength);
            }
            else
            {
                amplifyDialog = new AmplifyDialog(currentWave.AudioFile, 0, currentWave.AudioFile.SampleCount);
            }

            currentWave.UndoSave(ResourceStrings.GetString(-782349516));
            if (amplifyDialog.ShowDialog() == DialogResult.OK)
            {
                currentWave.ResetFlags();
                currentWave.Changed = true;
                ReprocessAndRefresh();
            }
            else
            {
                currentWave.UndoRemove();
            }
        }
        catch (Exception exception)
        {
            ExceptionHandler.HandleException(exception);
        }
    }

    internal void ClearSelection(object a, EventArgs b)
    {
        try
        {
            ClearSelection();
        }
        catch (Exception exception)
        {
            ExceptionHandler.HandleException(exception);
        }
    }

    /// <summary>
    /// Replaces any selection with one running from waveView.MinSample to ProcCount. With MinSample
    /// 100 and ProcCount 5000, the start is 100 and the length 4900.
    /// </summary>
    internal void SelectAll(object a, EventArgs b)
    {
        try
        {
            ClearSelection();
            currentWave.Selection = true;
            currentWave.SelectionStart = waveView.MinSample;
            currentWave.SelectionLength = waveView.ProcCount - waveView.MinSample;
            currentWave.OnSelectionLock();
            UpdateSelectionInfo();
            UpdateMenuState();
        }
        catch (Exception exception)
        {
            ExceptionHandler.HandleException(exception);
        }
    }

    /// <summary>
    /// isEditing is set only around the Undo call. Afterwards the view is reset to cover ProcCount
    /// samples from 0 and reprocessed, and then ShowAllAndRefresh is invoked.
    /// </summary>
    internal void UndoEdit(object a, EventArgs b)
    {
        try
        {
            isEditing = true;
            currentWave.Undo();
            isEditing = false;
            waveView.StartSample = 0;
            waveView.SampleCount = waveView.ProcCount;
            ReprocessAndRefresh();
            ShowAllAndRefresh(ShowAllItem, new EventArgs());
        }
        catch (Exception exception)
        {
            ExceptionHandler.HandleException(exception);
        }
    }

    /// <summary>
    /// Copying requires IsUpdateAvailable(200) to return true; otherwise it reports E_UNREGISTERED
    /// and nothing is copied.
    /// </summary>
    internal void CopySelection(object a, EventArgs b)
    {
        try
        {
            if (!IsUpdateAvailable(200))
            {
                ErrorHandler.HandleError(Error.E_UNREGISTERED);
                return;
            }

            Error error;
            var cursorKeeper = new CursorKeeper(Cursors.WaitCursor);
            using (cursorKeeper)
            {
                NormalizeSelection();
                error = (Error) currentWave.Editor.Copy(currentWave.SelectionStart, currentWave.SelectionLength);
                UpdateMenuState();
            }

            if (error != Error.E_NOERROR)
            {
                ErrorHandler.HandleError(error);
            }
        }
        catch (Exception exception)
        {
            ExceptionHandler.HandleException(exception);
        }
    }

    /// <summary>
    /// After normalizing the selection, a length of 0 or more deletes, saving an undo point first;
    /// a negative length does nothing. On success the view is reset to the full ProcCount range
    /// from sample 0, the selection is cleared and ShowAllAndRefresh runs. isEditing is cleared on
    /// both the success and the error path.
    /// </summary>
    internal void DeleteSelection(object a, EventArgs b)
    {
        try
        {
            NormalizeSelection();
            if (currentWave.SelectionLength >= 0)
            {
                currentWave.UndoSave(ResourceStrings.GetString(-782366705));
                isEditing = true;
                var error = (Error) currentWave.Editor.Delete(currentWave.SelectionStart, currentWave.SelectionLength);
                if (error == Error.E_NOERROR)
                {
                    if (currentWave.SelectionStart < waveView.StartSample)
                    {
                        waveView.StartSample = currentWave.SelectionStart - 1;
                    }

                    UpdateMenuState();
                    waveView.StartSample = 0;
                    waveView.SampleCount = waveView.ProcCount;
                    ClearSelection();
                    ReprocessAndRefresh();
                    ShowAllAndRefresh(ShowAllItem, new EventArgs());
                }
                else
                {
                    ErrorHandler.HandleError(error);
                }

                isEditing = false;
            }
        }
        catch (Exception exception)
        {
            ExceptionHandler.HandleException(exception);
        }
    }

    /// <summary>
    /// Writes the clipboard to a temp file. If the current wave is not Valid, the file is loaded as
    /// a new, changed recording and the controls are set up for it. Otherwise the clipboard
    /// replaces the selection, or is inserted at sample 0 when there is no selection.
    /// </summary>
    internal void PasteFromClipboard(object a, EventArgs b)
    {
        try
        {
            var tempFileName = Path.GetTempFileName();
            var error = (Error) currentWave.Editor.Clip2File(tempFileName);
            if (error == Error.E_NOERROR)
            {
                if (!currentWave.Valid)
                {
                    currentWave.LoadFile(tempFileName.Trim(), string.Empty);
                    if (currentWave.Valid)
                    {
                        currentWave.Changed = true;
                        currentWave.NewRecording = true;
                        EnableControlsForWave();
                        InitializeWave();
                    }
                }
                else
                {
                    currentWave.UndoSave(ResourceStrings.GetString(-782308968));
                    isEditing = true;
                    string overlayName = null;
                    bool hasOverlay = false;
                    // An overlay is removed around the insert and added again afterwards under the
                    // name returned by GetOverlayName(0).
                    if (waveView.HasOverlay())
                    {
                        hasOverlay = true;
                        overlayName = waveView.GetOverlayName(0);
                        waveView.RemoveOverlay();
                    }

                    // Only a selection with a positive length is deleted before the insert. A
                    // zero-length selection just marks the insert position.
                    if (currentWave.Selection && currentWave.SelectionLength > 0)
                    {
                        error = (Error) currentWave.Editor.Delete(currentWave.SelectionStart, currentWave.SelectionLength);
                    }

                    var pos = currentWave.Selection ? currentWave.SelectionStart : 0;
                    error = (Error) currentWave.Editor.InsertFile(pos, ref tempFileName);
                    PathUtil.SafeKill(tempFileName);
                    // The view is widened to the new SampleCount so the inserted audio is in view.
                    waveView.StartSample = 0;
                    waveView.SampleCount = currentWave.AudioFile.SampleCount;
                    currentWave.ResetFlags();
                    currentWave.Changed = true;
                    if (hasOverlay)
                    {
                        waveView.AddOverlay(overlayName, string.Empty);
                    }

                    ShowAll();
                    if (currentWave.Selection)
                    {
                        ClearSelection();
                    }
                    else
                    {
                        ReprocessAndRefresh();
                    }

                    isEditing = false;
                }
            }

            if (error != Error.E_NOERROR)
            {
                ErrorHandler.HandleError(error);
            }
        }
        catch (Exception exception)
        {
            ExceptionHandler.HandleException(exception);
        }
    }

    /// <summary>
    /// Mix-pastes the clipboard at the selection start, or at sample 0 without a selection, through
    /// MixPaster's options dialog. An undo point is saved before the dialog and removed again when
    /// the result is not OK.
    /// </summary>
    private void MixPasteFromClipboard(object a, EventArgs b)
    {
        try
        {
            var tempFileName = Path.GetTempFileName();
            var error = (Error) currentWave.Editor.Clip2File(tempFileName);
            if (error == Error.E_NOERROR)
            {
                isEditing = true;
                currentWave.UndoSave(ResourceStrings.GetString(-782353733));
                var pos = currentWave.Selection ? currentWave.SelectionStart : 0;
                var mixPaster = new MixPaster(currentWave.AudioFile, tempFileName, pos);
                var result = mixPaster.ShowOptions();
                if (result == DialogResult.OK)
                {
                    PathUtil.SafeKill(tempFileName);
                    waveView.SampleCount = currentWave.AudioFile.SampleCount;
                    currentWave.ResetFlags();
                    currentWave.Changed = true;
                    ClearSelection();
                    ReprocessAndRefresh();
                }
                else
                {
                    currentWave.UndoRemove();
                }

                isEditing = false;
            }

            if (error != Error.E_NOERROR)
            {
                ErrorHandler.HandleError(error);
            }
        }
        catch (Exception exception)
        {
            ExceptionHandler.HandleException(exception);
        }
    }

    /// <summary>
    /// Rotates the file so the impulse start moves to the current SelectionStart. The shift is the
    /// impulse sample minus SelectionStart, wrapped by adding SampleCount when negative. For
    /// example, impulse 960, SelectionStart 1000 and SampleCount 100000 give -40 + 100000 = 99960.
    /// On success SelectionStart is reset to 0.
    /// </summary>
    private void RotateToImpulse(object a, EventArgs b)
    {
        try
        {
            Error error;
            var cursorKeeper = new CursorKeeper(Cursors.WaitCursor);
            using (cursorKeeper)
            {
                currentWave.UndoSave(ResourceStrings.GetString(-782315735));
                var num = (int) (currentWave.IRStart(0) * (float) currentWave.AudioFile.SampleRate);
                var num2 = num - currentWave.SelectionStart;
                if (num2 < 0)
                {
                    num2 += currentWave.AudioFile.SampleCount;
                }

                error = (Error) currentWave.Editor.Rotate(num2);
            }

            if (error == Error.E_NOERROR)
            {
                currentWave.SelectionStart = 0;
                ReprocessAndRefresh();
            }
            else
            {
                ErrorHandler.HandleError(error);
            }
        }
        catch (Exception exception)
        {
            ExceptionHandler.HandleException(exception);
        }
    }

    /// <summary>
    /// Rotates by SelectionStart samples and then resets SelectionStart to 0.
    /// </summary>
    private void RotateToSelection(object a, EventArgs b)
    {
        try
        {
            Error error;
            var cursorKeeper = new CursorKeeper(Cursors.WaitCursor);
            using (cursorKeeper)
            {
                currentWave.UndoSave(ResourceStrings.GetString(-782315735));
                error = (Error) currentWave.Editor.Rotate(currentWave.SelectionStart);
            }

            if (error == Error.E_NOERROR)
            {
                currentWave.SelectionStart = 0;
                ReprocessAndRefresh();
            }
            else
            {
                ErrorHandler.HandleError(error);
            }
        }
        catch (Exception exception)
        {
            ExceptionHandler.HandleException(exception);
        }
    }

    /// <summary>
    /// Asks for a value whose default is IRStart(0) * Vsound. A numeric reply is multiplied by
    /// SampleRate and divided by Vsound to get samples. The rotation is the impulse sample minus
    /// that amount, wrapped by adding SampleCount when negative. For example, with Vsound 343 and
    /// SampleRate 48000, an input of 3.43 gives 480 samples; with the impulse at 960 the rotation
    /// is 480.
    /// </summary>
    private void RotateByInput(object a, EventArgs b)
    {
        try
        {
            var num = currentWave.IRStart(0) * currentWave.Vsound;
            using (var frmInput = new frmInput(Resources2.StringResource399(), Resources2.StringResource398(),
                num.ToString(ResourceStrings.GetString(-782351483)), null))
            {
                // A cancelled dialog or non-numeric input leaves the wave unchanged and saves no
                // undo point.
                if (frmInput.ShowDialog() == DialogResult.OK && Extensions.IsNumeric(frmInput.Input))
                {
                    currentWave.UndoSave(ResourceStrings.GetString(-782315735));
                    var num2 = (int) (currentWave.AudioFile.SampleRate *
                                      InputParser.UIParseFloat(frmInput.Input, 0f) / currentWave.Vsound);
                    var num3 = (int) (currentWave.IRStart(0) * (float) currentWave.AudioFile.SampleRate);
                    var num4 = num3 - num2;
                    if (num4 < 0)
                    {
                        num4 += currentWave.AudioFile.SampleCount;
                    }

                    if ((Error) currentWave.Editor.Rotate(num4) == Error.E_NOERROR)
                    {
                        ReprocessAndRefresh();
                    }
                }
            }
        }
        catch (Exception exception)
        {
            ExceptionHandler.HandleException(exception);
        }
    }

    /// <summary>
    /// Keeps only the normalized selection's range. On success the selection is cleared and the
    /// view reset to all ProcCount samples from 0. isEditing is cleared on both paths.
    /// </summary>
    private void TrimToSelection(object a, EventArgs b)
    {
        try
        {
            NormalizeSelection();
            isEditing = true;
            Error error;
            var cursorKeeper = new CursorKeeper(Cursors.WaitCursor);
            using (cursorKeeper)
            {
                currentWave.UndoSave(ResourceStrings.GetString(-782286355));
                error = (Error) currentWave.Editor.Trim(currentWave.SelectionStart, currentWave.SelectionLength);
            }

            if (error == Error.E_NOERROR)
            {
                waveView.StartSample = 0;
                waveView.SampleCount = waveView.ProcCount;
                ClearSelection();
                ReprocessAndRefresh();
                ShowAllAndRefresh(ShowAllItem, new EventArgs());
                ReprocessAndRefresh();
            }
            else
            {
                ErrorHandler.HandleError(error);
            }

            isEditing = false;
        }
        catch (Exception exception)
        {
            ExceptionHandler.HandleException(exception);
        }
    }

    /// <summary>
    /// The window index comes from the clicked menu item's Tag, parsed as a short. A Tag that is
    /// not numeric throws a FormatException before any undo point is saved, and the outer catch
    /// handles it. The window covers the selection, or all samples when there is no selection.
    /// </summary>
    private void ApplyWindow(object a, EventArgs b)
    {
        try
        {
            var num = short.Parse((string) ((ToolStripMenuItem) a).Tag);
            Error error;
            var cursorKeeper = new CursorKeeper(Cursors.WaitCursor);
            using (cursorKeeper)
            {
                currentWave.UndoSave(ResourceStrings.GetString(-782340825));
                if (currentWave.Selection)
                {
                    NormalizeSelection();
                    error = (Error) currentWave.Editor.Window(currentWave.SelectionStart, currentWave.SelectionLength, num);
                }
                else
                {
                    error = (Error) currentWave.Editor.Window(0, currentWave.AudioFile.SampleCount, num);
                }
            }

            if (error == Error.E_NOERROR)
            {
                // A successful window resets the wave's flags and marks it Changed before
                // reprocessing.
                currentWave.ResetFlags();
                currentWave.Changed = true;
                ReprocessAndRefresh();
            }
            else
            {
                ErrorHandler.HandleError(error);
            }
        }
        catch (Exception exception)
        {
            ExceptionHandler.HandleException(exception);
        }
    }

    /// <summary>
    /// Opens the filter editor for the selection or for the whole file. As with the amplify dialog,
    /// the undo point is saved before the dialog opens and removed again when the dialog is
    /// cancelled.
    /// </summary>
    private void ShowFilterEditDialog(object a, EventArgs b)
    {
        try
        {
            FilterEditForm filterEditForm = null;
            if (currentWave.Selection)
            {
                NormalizeSelection();
                filterEditForm = new FilterEditForm(currentWave.AudioFile, currentWave.SelectionStart, currentWave.SelectionLength);
            }
            else
            {
                filterEditForm = new FilterEditForm(currentWave.AudioFile, 0, currentWave.AudioFile.SampleCount);
            }

            currentWave.UndoSave(ResourceStrings.GetString(-782342770));
            if (filterEditForm.ShowDialog() == DialogResult.OK)
            {
                currentWave.ResetFlags();
                currentWave.Changed = true;
                ReprocessAndRefresh();
            }
            else
            {
                currentWave.UndoRemove();
            }
        }
        catch (Exception exception)
        {
            ExceptionHandler.HandleException(exception);
        }
    }

    /// <summary>
    /// The undo point is saved before the selection is checked, so undo covers both the selection
    /// and the whole-file case. Editor.Normalize returns an Error directly, unlike the int results
    /// cast elsewhere.
    /// </summary>
    private void NormalizeSelection(object a, EventArgs b)
    {
        try
        {
            Error error;
            var cursorKeeper = new CursorKeeper(Cursors.WaitCursor);
            using (cursorKeeper)
            {
                currentWave.UndoSave(ResourceStrings.GetString(-782286352));
                if (currentWave.Selection)
                {
                    NormalizeSelection();
                    error = currentWave.Editor.Normalize(currentWave.SelectionStart, currentWave.SelectionLength);
                }
                else
                {
                    error = currentWave.Editor.Normalize(0, currentWave.AudioFile.SampleCount);
                }
            }

            if (error == Error.E_NOERROR)
            {
                ReprocessAndRefresh();
            }
            else
            {
                ErrorHandler.HandleError(error);
            }
        }
        catch (Exception exception)
        {
            ExceptionHandler.HandleException(exception);
        }
    }

    /// <summary>
    /// When an overlay exists, it is removed and the remove, align and in-front overlay items are
    /// disabled.
    /// </summary>
    internal void RemoveOverlay(object a, EventArgs b)
    {
        try
        {
            if (waveView.HasOverlay())
            {
                waveView.RemoveOverlay();
                RemoveOverlayItem.Enabled = false;
                AlignOverlayItem.Enabled = false;
                OverlayInFrontItem.Enabled = false;
                ReprocessAndRefresh();
            }
        }
        catch (Exception exception)
        {
            ExceptionHandler.HandleException(exception);
        }
    }

    /// <summary>
    /// Rebuilds the list of open waves each time this handler fires.
    /// </summary>
    private void UpdateMenus(object a, EventArgs b)
    {
        RebuildOpenWavesMenu();
    }

    /// <summary>
    /// Any current overlay is removed first, so at most one overlay is added from the menu at a
    /// time. The wave key is the menu item's Name without its first four characters; an
    /// eight-character name yields its last four. A name shorter than four characters throws an
    /// ArgumentOutOfRangeException, which the catch handles.
    /// </summary>
    private void AddOverlayFromMenu(object a, EventArgs b)
    {
        try
        {
            if (waveView.HasOverlay())
            {
                waveView.RemoveOverlay();
                RemoveOverlayItem.Enabled = false;
                AlignOverlayItem.Enabled = false;
                OverlayInFrontItem.Enabled = false;
                ReprocessAndRefresh();
            }

            var toolStripMenuItem = (ToolStripMenuItem) a;
            var key = toolStripMenuItem.Name.Substring(4);
            if (Waves.Instance().ContainsKey(key))
            {
                var clsWave = Waves.Instance()[key];
                // The overlay items are re-enabled only when AddOverlay reports success; an
                // unknown key leaves them disabled.
                if (waveView.AddOverlay(clsWave))
                {
                    RemoveOverlayItem.Enabled = true;
                    AlignOverlayItem.Enabled = true;
                    OverlayInFrontItem.Enabled = true;
                    ReprocessAndRefresh();
                }
            }
        }
        catch (Exception exception)
        {
            ExceptionHandler.HandleException(exception);
        }
    }

    #endregion
}
