/*
 * Hosts the editor for one wave: the constructor binds the form to a clsWave and its view, builds
 * the event handlers that marshal calls onto the UI thread, and routes mouse-wheel input from each
 * panel. Resizing stacks the waveform panel, the middle strip, the second channel panel and the
 * scrollbar vertically, and splits the free height between one or two channel panels. A left press
 * on a panel starts, extends or flips a selection and arms a 100 ms timer that polls the cursor
 * while the drag lasts. Dropped files are opened one by one, and closing stops the timers and
 * playback, then asks for confirmation only when the user closes. Handlers share currentWave,
 * waveView, hasAudioFile and the drag and modifier flags.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using PrideRia.Services;
using System.Threading;
using PrideRia.Domain;
using PrideRia.Domain.Audio;
using PrideRia.Services.UI;
using IxvoRix;
using System.Reflection;
using PrideRia.App;
using PrideRia.App.Settings;
using System.ComponentModel;

internal sealed partial class WaveEditorForm : Form
{

    #region " Constructors, destructors etc. "

    // Methods
    internal WaveEditorForm(clsWave pWave)
    {
        // Must run before anything else here, because the panels given MouseWheel handlers at the
        // end of the constructor are used after this call.
        this.InitializeComponent();
        this.currentWave = pWave;
        // PlayerBusy may be raised on a non-UI thread. InvokeRequired decides whether
        // UpdatePlaybackState runs directly or is marshalled with Invoke, which blocks the raising
        // thread until it finishes. Exceptions are passed to ExceptionHandler so they never reach
        // the code that raised the event.
        this.currentWave.PlayerBusy += delegate(object p1, EventArgs p2)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    base.Invoke(new MethodInvoker(this.UpdatePlaybackState));
                    return;
                }
                this.UpdatePlaybackState();
                return;
            }
            catch (Exception exception1)
            {
                ExceptionHandler.HandleException(exception1);
                return;
            }
        };
        // Cached so the selection code can call Sample2Pixel, SampleCount and StartSample without
        // going through currentWave each time.
        this.waveView = this.currentWave.View;
        // Each delegate is kept in a field so the same instance can be both added to and removed
        // from an event. Nothing is subscribed here.
        this.settingChangedHandler = new EventHandler<Settings.SettingChangedEventArgs>(this.OnSettingChanged);
        this.recentFilesChangedHandler = new EventHandler(this.OnRefreshRequested);
        this.playerStateHandler = new EventHandler(this.OnViewRefreshRequested);
        this.waveChangedHandler = new EventHandler<WaveEventArgs>(this.OnWaveChanged);
        // Same marshal-or-call pattern as PlayerBusy, applied to LoadSavedItemsMenu.
        this.refreshHandler = delegate(object p1, EventArgs p2)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    base.Invoke(new MethodInvoker(this.LoadSavedItemsMenu));
                    return;
                }
                this.LoadSavedItemsMenu();
                return;
            }
            catch (Exception exception1)
            {
                ExceptionHandler.HandleException(exception1);
                return;
            }
        };
        // Same pattern again, rebuilding the script menu on the UI thread.
        this.pluginChangedHandler = delegate(object p1, EventArgs p2)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    base.Invoke(new MethodInvoker(this.BuildScriptMenu));
                    return;
                }
                this.BuildScriptMenu();
                return;
            }
            catch (Exception exception1)
            {
                ExceptionHandler.HandleException(exception1);
                return;
            }
        };
        // Wheel input is split by panel. Both channel panels share HandlePanelMouseWheel, the
        // middle strip goes to HandleWheelZoom, and the two side panels share HandleYAxisWheel.
        this.WavePanel.MouseWheel += new MouseEventHandler(this.HandlePanelMouseWheel);
        this.ChannelPanel.MouseWheel += new MouseEventHandler(this.HandlePanelMouseWheel);
        this.MiddlePanel.MouseWheel += new MouseEventHandler(this.HandleWheelZoom);
        this.LeftPanel.MouseWheel += new MouseEventHandler(this.HandleYAxisWheel);
        this.RightPanel.MouseWheel += new MouseEventHandler(this.HandleYAxisWheel);
       
    }

    #endregion

    /// <summary>
    /// These three accessor pairs store and return the short values exactly as given, with no range
    /// check.
    /// </summary>
    internal short GetZoomLevel()
    {
        return this.zoomLevel;
    }

    internal void SetZoomLevel(short pvalue)
    {
       
        this.zoomLevel = pvalue;
    }

    internal short GetScrollOffset()
    {
        return this.scrollOffset;
    }

    internal void SetScrollOffset(short pvalue)
    {
        this.scrollOffset = pvalue;
    }

    internal short GetPlaybackSpeed()
    {
        return this.playbackSpeed;
    }

    internal void SetPlaybackSpeed(short pvalue)
    {
        this.playbackSpeed = pvalue;
    }

    /// <summary>
    /// Records this wave's key as LastActiveKey in the Waves instance only when an audio file is
    /// loaded. RtaButton is enabled in every case.
    /// </summary>
    private void OnPlayerStateChanged(object sender, EventArgs e)
    {
        if (this.hasAudioFile)
        {
            Waves.Instance().LastActiveKey = this.currentWave.Key;
        }
        this.RtaButton.Enabled = true;
    }

    /// <summary>
    /// Recomputes the panel layout on every resize, then redraws and saves the window state. If the
    /// free height is 120 or less, sizes and positions are left as they were, but the refresh and
    /// the save still run.
    /// </summary>
    private void OnFormResized(object sender, EventArgs e)
    {
        try
        {
            // A minimized form has a collapsed client area, so the layout is computed only in the
            // other window states. SaveWindowState still runs below for a minimized form.
            if (base.WindowState != System.Windows.Forms.FormWindowState.Minimized)
            {
                // Leaves LeftPanel's width on the left plus one spare pixel. The waveform panel,
                // channel panel, middle strip and scrollbar all share that width.
                this.WavePanel.Width = (base.ClientRectangle.Width - this.LeftPanel.Width) - 1;
                this.ChannelPanel.Width = this.WavePanel.Width;
                this.MiddlePanel.Width = this.WavePanel.Width;
                this.HorizontalScrollBar.Width = this.WavePanel.Width;
                short num1 = 1;
                if (this.hasAudioFile)
                {
                    // Exactly two channels gives two stacked panels. Any other channel count, and
                    // the case with no file loaded, uses one.
                    num1 = (short)((this.currentWave.AudioFile.Channels == 2) ? 2 : 1);
                }
                // Height left after the toolbar, status strip, middle strip, scrollbar, menu and
                // one pixel. Example: client height 600, toolbar 25, status 22, middle 20,
                // scrollbar 17, menu 24 gives 600-25-22-20-17-24-1 = 491, so two channels get 245
                // pixels each after truncation.
                double num2 = (((((base.ClientRectangle.Height - this.MainToolStrip.Height) - this.StatusStrip.Height) - this.MiddlePanel.Height) - this.HorizontalScrollBar.Height) - this.MainMenuStrip.Height) - 1;
                if (num2 > 120)
                {
                    this.WavePanel.Height = (int)(num2 / (double)num1);
                    this.ChannelPanel.Height = this.WavePanel.Height;
                    // Vertical order is WavePanel, then MiddlePanel, then ChannelPanel. RightPanel
                    // follows ChannelPanel's top and height, while LeftPanel only takes
                    // WavePanel's height.
                    this.MiddlePanel.Top = this.WavePanel.Top + this.WavePanel.Height;
                    this.ChannelPanel.Top = this.MiddlePanel.Top + this.MiddlePanel.Height;
                    this.LeftPanel.Height = this.WavePanel.Height;
                    this.RightPanel.Height = this.ChannelPanel.Height;
                    this.RightPanel.Top = this.ChannelPanel.Top;
                    // In mono the scrollbar sits directly under the middle strip, at the same top
                    // ChannelPanel was given. In stereo it goes below ChannelPanel.
                    if (num1 == 1)
                    {
                        this.HorizontalScrollBar.Top = this.MiddlePanel.Top + this.MiddlePanel.Height;
                    }
                    else
                    {
                        this.HorizontalScrollBar.Top = this.ChannelPanel.Top + this.ChannelPanel.Height;
                    }
                }
                if (this.hasAudioFile)
                {
                    // Redrawing needs loaded audio, so an empty form only gets the new layout.
                    this.ReprocessAndRefresh();
                }
            }
            // Outside the minimized check, so the window state is saved even while minimized.
            this.SaveWindowState();
        }
        catch (Exception exception1)
        {
            ExceptionHandler.HandleException(exception1);
            
        }
    }

    /// <summary>
    /// Clears the Ctrl flag and disables RtaButton. The selection flags and the timer are left
    /// alone.
    /// </summary>
    private void OnWaveTrackSelectionClear(object sender, EventArgs e)
    {
        this.isCtrlHeld = false;
        this.RtaButton.Enabled = false;
    }

    /// <summary>
    /// Each key press overwrites both flags from the modifier bits in KeyData. Convert.ToBoolean of
    /// the masked int is true for any non-zero value.
    /// </summary>
    private void OnFormKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
        this.isCtrlHeld = System.Convert.ToBoolean((int)(e.KeyData & System.Windows.Forms.Keys.Control));
        this.isShiftHeld = System.Convert.ToBoolean((int)(e.KeyData & System.Windows.Forms.Keys.Shift));
    }

    /// <summary>
    /// The effect starts as None, so a drag with no file list, or with no path that passes
    /// HasValidExtension, is refused. A single acceptable path among many is enough to allow Copy.
    /// </summary>
    private void OnFormDragEnter(object sender, System.Windows.Forms.DragEventArgs e)
    {
        try
        {
            e.Effect = System.Windows.Forms.DragDropEffects.None;
            if (e.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop))
            {
                string[] dataArray1 = (string[])e.Data.GetData(System.Windows.Forms.DataFormats.FileDrop);
                foreach( string dataString1 in dataArray1)
                {
                    if (PathUtil.HasValidExtension(dataString1))
                    {
                        e.Effect = System.Windows.Forms.DragDropEffects.Copy;
                    }
                }
            }
        }
        catch (Exception exception1)
        {
            ExceptionHandler.HandleException(exception1);
            
        }
    }

    /// <summary>
    /// Tries to open each dropped path in order and counts how many OpenWaveFile reports as opened.
    /// A failing path does not stop the ones after it.
    /// </summary>
    private void OnFormDragDrop(object sender, System.Windows.Forms.DragEventArgs e)
    {
        try
        {
            string[] dataArray1 = (string[])e.Data.GetData(System.Windows.Forms.DataFormats.FileDrop);
            short num1 = 0;
            for(int i=0;i< dataArray1.Length; i ++)
            {
                string dataString1 = dataArray1[i];
                if (this.OpenWaveFile(dataString1))
                {
                    num1 = (short)(num1 + 1);
                }
            }
            // This form's own wave is closed only when at least one file opened and that wave is
            // not Valid. With zero successes it stays open even if invalid.
            if ((num1 > 0) && !this.currentWave.Valid)
            {
                this.currentWave.Close();
            }
        }
        catch (Exception exception1)
        {
            ExceptionHandler.HandleException(exception1);
            
        }
    }

    /// <summary>
    /// isClosing stops a re-entrant closing event from running this body twice. The finally block
    /// resets the flag on every path, including the early returns and a cancelled close, so a later
    /// close attempt runs in full.
    /// </summary>
    private void OnFormClosing(object sender, FormClosingEventArgs e)
    {
        if (this.isClosing)
            return;
        else
            this.isClosing = true;

        try
        {
            // Timers are stopped before playback is stopped and the wave is released.
            // autoScrollTimer may be null, so it is checked first, while selectionTimer is created
            // with the form.
            this.selectionTimer.Enabled = false;
            this.selectionTimer.Dispose();
            if (this.autoScrollTimer != null)
            {
                this.autoScrollTimer.Enabled = false;
                this.autoScrollTimer.Dispose();
            }
            if ((this.currentWave != null) && this.currentWave.IsPlaying)
            {
                this.currentWave.StopPlay();
            }
            // Only a user-initiated close asks ConfirmCloseWave. A yes disables the controls,
            // closes the wave and releases it. A no sets Cancel so the form stays open.
            if (e.CloseReason == System.Windows.Forms.CloseReason.UserClosing)
            {
                if (this.ConfirmCloseWave())
                {
                    e.Cancel = false;
                    this.DisableAllControls();
                    if (this.currentWave != null)
                    {
                        this.currentWave.Close();
                    }
                    this.ReleaseWave();
                }
                else
                {
                    e.Cancel = true;
                }
                return;
            }
            // Closes for any other reason skip the confirmation and the Close call on the wave,
            // and only release it.
            this.ReleaseWave();
            return;
        }
        catch (Exception exception1)
        {
            ExceptionHandler.HandleException(exception1);
            
        }
        finally
        {
            this.isClosing = false;
        }
    }

    /// <summary>
    /// Each tick clears the selection. Any exception is reported instead of escaping the timer.
    /// </summary>
    private void OnRefreshTick(object sender, EventArgs e)
    {
        try
        {
            this.ClearSelection();
        }
        catch (Exception exception1)
        {
            ExceptionHandler.HandleException(exception1);
            
        }
    }

    /// <summary>
    /// A left press picks one of four cases, tested in order: Shift extends the existing selection,
    /// a press near the start edge flips it, a press near the end edge drags that edge, and
    /// anything else starts a new selection. Other buttons only assign a context menu.
    /// </summary>
    private void OnWavePanelMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        try
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // Requires ModifierKeys to be Shift alone, so Shift combined with Ctrl or Alt
                // falls through to the edge tests.
                if ((this.currentWave.Selection && (Control.ModifierKeys == System.Windows.Forms.Keys.Shift)))
                {
                    this.isDraggingSelection = true;
                }
                else if ((this.currentWave.Selection) && (Math.Abs(e.X - this.waveView.Sample2Pixel(this.currentWave.SelectionStart)) < 5))
                {
                    this.isDraggingSelection = true;
                    this.currentWave.SelectionStart += this.currentWave.SelectionLength;
                    this.currentWave.SelectionLength = -this.currentWave.SelectionLength;
                }
                else if ((this.currentWave.Selection) && (Math.Abs(e.X - this.waveView.Sample2Pixel(this.currentWave.SelectionStart + this.currentWave.SelectionLength)) < 5))
                {
                    this.isDraggingSelection = true;
                }
                else
                {
                    this.ClearSelection();
                    this.isDraggingSelection = true;
                    this.currentWave.Selection = true;

                    // Maps the pixel to a sample linearly across the visible range. Example: X 200
                    // on an 800-pixel panel showing 48000 samples from StartSample 10000 gives
                    // 0.25*48000+10000 = 22000. The new selection has length 0.
                    this.currentWave.SelectionStart = (Int32)Math.Round(e.X / (double)this.WavePanel.ClientSize.Width * this.waveView.SampleCount +(this.waveView.StartSample));
                    this.currentWave.SelectionLength = 0;
                    // The status text is one of two resource strings, chosen by whether the view
                    // is in the time domain, and the label background is reset to the window
                    // color.
                    if (this.waveView.IsTimeDomain)
                        this.SelectionLabel.Text = ResourceStrings.GetString(-782286223);
                    else
                        this.SelectionLabel.Text = ResourceStrings.GetString(-782286436);
                    this.SelectionLabel.BackColor = Color.FromKnownColor(KnownColor.Window);
                    this.ReprocessAndRefresh();
                    this.ZoomInItem.Enabled = true;
                    this.ZoomInButton.Enabled = true;
                }
                // The timer polls every 100 ms while the drag lasts. activePanel records which
                // panel was pressed, so the tick converts the cursor into that panel's
                // coordinates.
                this.selectionTimer.Interval = 100;
                this.selectionTimer.Tick += new EventHandler(this.OnSelectionTimerTick);
                this.selectionTimer.Enabled = true;
                this.activePanel = (Panel)sender;
            }
            else
            {
                this.AssignContextMenu(sender);
            }
            this.UpdateMenuState();
            // Once any selection exists, both channel panels lose their context menus.
            if (this.currentWave.Selection)
            {
                this.WavePanel.ContextMenuStrip = null;
                this.ChannelPanel.ContextMenuStrip = null;
            }
        }
        catch (Exception exception1)
        {
            ExceptionHandler.HandleException(exception1);
            
        }
    }

    /// <summary>
    /// Stops itself once the drag flag is false. Otherwise it checks the cursor against
    /// activePanel's client area and treats only a horizontal exit as leaving the panel.
    /// </summary>
    private void OnSelectionTimerTick(object sender, EventArgs e)
    {
        if (!this.isDraggingSelection)
        {
            this.selectionTimer.Enabled = false;
        }
        else
        {
            Point point1 = this.activePanel.PointToClient(System.Windows.Forms.Cursor.Position);
            if (!this.activePanel.ClientRectangle.Contains(point1))
            {
                // Outside the panel but with X still between its left and right edges means the
                // cursor is only above or below it, so nothing happens. Leaving past either side
                // calls HandlePanelMouseLeave.
                if ((point1.X > this.activePanel.ClientRectangle.Left) && (point1.X < this.activePanel.ClientRectangle.Right))
                {
                    return;
                }
                this.HandlePanelMouseLeave(this.activePanel, new EventArgs());
            }
        }
    }

    // Fields
    private short zoomLevel;
    /// <summary>
    /// Like zoomLevel and playbackSpeed, exposed through the Get/Set pairs with no range check.
    /// </summary>
    private short scrollOffset;
    private short playbackSpeed;
    /// <summary>
    /// Set once in the constructor and read by nearly every handler. Only the closing path tests it
    /// for null.
    /// </summary>
    private clsWave currentWave;
    private clsView waveView;
    /// <summary>
    /// Gates the channel-count lookup and the redraw on resize, and the LastActiveKey update.
    /// </summary>
    private bool hasAudioFile;
    private bool isEditing;
    private bool fastScroll;
    private bool isZoomed;
    /// <summary>
    /// Created with the form. Its interval and Tick handler are set on each left press, and it is
    /// disposed during closing.
    /// </summary>
    private System.Windows.Forms.Timer selectionTimer = new System.Windows.Forms.Timer();
    private DateTime lastPlayerUpdate;
    private short lastSelectionPixel;
    /// <summary>
    /// Set on every left press. The selection timer turns itself off once this is false.
    /// </summary>
    private bool isDraggingSelection;
    private bool isDraggingY;
    private short dialogIndex;
    private bool isRefreshPending;
    /// <summary>
    /// May be null. Closing checks it before stopping and disposing it.
    /// </summary>
    private System.Windows.Forms.Timer autoScrollTimer;
    private int dragStartX;
    private int dragStartY;
    private FilterId activeFilter;
    private short selectionAnchor;
    private int dragStartY2;
    private int dragStartX2;
    /// <summary>
    /// Written by the key-down handler and reset when the track selection is cleared.
    /// </summary>
    private bool isCtrlHeld;
    private bool isShiftHeld;
    private bool isLoadingFile;
    /// <summary>
    /// Guards OnFormClosing against re-entry and is reset in its finally block.
    /// </summary>
    private bool isClosing;
    private bool isRedrawing;
    private bool ignoreNextMove;
    private bool isHandlingWheel;
    private bool isPrinting;
    private bool isSaving;
    private bool isMovingY;
    private bool isDirty;
    private short pendingRefreshCount;
    /// <summary>
    /// The panel that received the last left press, read by the selection timer.
    /// </summary>
    private Panel activePanel;
    private SoundSystem audioPlayer;
    private Settings appSettings;
    private EventHandler<Settings.SettingChangedEventArgs> settingChangedHandler;
    private MRUlist recentFiles;
    private EventHandler recentFilesChangedHandler;
    private Waves waveCollection;
    private EventHandler playerStateHandler;
    private EventHandler<WaveEventArgs> waveChangedHandler;
    private EventHandler refreshHandler;
    private EventHandler pluginChangedHandler;
    /// <summary>
    /// Starts at zero ticks, the smallest DateTime value.
    /// </summary>
    private DateTime lastCheckTime = new System.DateTime(0);
    private bool hasCachedResult;
    private IContainer components;
    internal ToolStripMenuItem FileMenu;
    internal ToolTip ToolTipHelp;
    internal ToolStripMenuItem NewFileItem;
    internal ToolStripMenuItem OpenFileItem;
    internal ToolStripMenuItem RecentFilesMenu;
    internal ToolStripSeparator RecentFilesSeparator;
    internal ToolStripMenuItem SaveFileItem;
    internal ToolStripMenuItem SaveAsItem;
    internal ToolStripMenuItem ExportItem;
    internal ToolStripMenuItem ImportItem;
    internal ToolStripMenuItem PrintItem;
    internal ToolStripMenuItem PageSetupItem;
    internal ToolStripMenuItem PrintPreviewItem;
    internal ToolStripMenuItem CloseFileItem;
    internal ToolStripMenuItem ExitItem;
    internal ToolStripMenuItem EditMenu;
    internal ToolStripMenuItem UndoItem;
    internal ToolStripMenuItem RedoItem;
    internal ToolStripMenuItem CutItem;
    internal ToolStripMenuItem CopyItem;
    internal ToolStripMenuItem PasteItem;
    internal ToolStripMenuItem DeleteItem;
    internal PrintDialog PrintDialog;
    internal ToolStripMenuItem SelectAllItem;
    internal ToolStripMenuItem ZoomMenu;
    internal ToolStripMenuItem DbRangeItem;
    internal ToolStripMenuItem YScaleMenu;
    internal ToolStripSeparator ZoomSeparator;
    internal ContextMenuStrip WaveContextMenu;
    internal ToolStripMenuItem ContextCutItem;
    internal ToolStripMenuItem ContextCopyItem;
    internal ToolStripMenuItem ContextPasteItem;
    internal ToolStripMenuItem ContextDeleteItem;
    internal ToolStripMenuItem ContextSelectAllItem;
    internal ToolStripMenuItem ContextPlayItem;
    internal ToolStripSeparator ContextSeparator;
    internal ToolStripMenuItem ContextFadeInItem;
    internal ToolStripMenuItem AboutItem;
    internal ToolStripMenuItem ContextNormalizeItem;
    internal ContextMenuStrip SelectionContextMenu;
    internal ToolStripMenuItem SelectionPlayItem;
    internal ToolStripMenuItem SelectionLoopItem;
    internal ToolStripMenuItem SelectionTrimItem;
    internal ToolStripMenuItem SelectionCropItem;
    internal ToolStripMenuItem SelectionMuteItem;
    internal ToolStripMenuItem SelectionReverseItem;
    internal ToolStripSeparator SelectionSeparator;
    internal ToolStripMenuItem ViewMenuItem;
    internal ToolStripMenuItem ShowWaveformItem;
    internal ToolStripMenuItem ShowSpectrumItem;
    internal ToolStripMenuItem ShowGridItem;
    internal ToolStripMenuItem ShowRulerItem;
    internal ContextMenuStrip TrackContextMenu;
    internal ToolStripMenuItem TrackMuteItem;
    internal ToolStripMenuItem TrackSoloItem;
    internal ToolStripMenuItem CheckForUpdatesItem;
    internal ToolStripMenuItem TrackRemoveItem;
    internal ToolStripSeparator TrackSeparator;
    internal ToolStripMenuItem TrackMoveUpItem;
    internal ToolStripMenuItem TrackMoveDownItem;
    internal ToolStripMenuItem TrackDuplicateItem;
    internal ToolStripMenuItem TrackPanItem;
    internal ToolStripMenuItem TrackVolumeItem;
    internal ToolStripMenuItem TrackPropertiesItem;
    internal ContextMenuStrip TimelineContextMenu;
    internal ToolStripSeparator TimelineSeparator;
    internal ToolStripMenuItem TimelineZoomFitItem;
    internal ContextMenuStrip StatusContextMenu;
    internal StatusStrip StatusStrip;
    internal ToolStripStatusLabel PositionStatusLabel;
    internal ToolStripStatusLabel LengthStatusLabel;
    /// <summary>
    /// Shows the new-selection text and has its background reset to the window color when a new
    /// selection starts.
    /// </summary>
    internal ToolStripStatusLabel SelectionLabel;
    internal ToolStripStatusLabel FormatStatusLabel;
    internal ToolStripStatusLabel MessageStatusLabel;
    internal System.Drawing.Printing.PrintDocument PrintDocument;
    internal ContextMenuStrip PrintContextMenu;
    internal ToolStripMenuItem PrintPreviewContextItem;
    internal ToolStripMenuItem PrintSetupContextItem;
    internal ToolStripMenuItem PrintCancelContextItem;
    internal HelpProvider HelpProvider;
    internal SaveFileDialog SaveDialog;
    /// <summary>
    /// Second channel panel. It shares WavePanel's width and height, and sits below MiddlePanel
    /// whether or not the wave is stereo.
    /// </summary>
    internal StyledPanel ChannelPanel;
    internal ImageList IconImageList;
    /// <summary>
    /// Strip between the two channel panels. Its height is subtracted from the free height, and its
    /// wheel input goes to HandleWheelZoom.
    /// </summary>
    internal StyledPanel MiddlePanel;
    internal StyledPanel RightPanel;
    /// <summary>
    /// Its width is the left margin subtracted from every strip. On resize it takes WavePanel's
    /// height but keeps its top.
    /// </summary>
    internal StyledPanel LeftPanel;
    internal ContextMenuStrip ToolbarContextMenu;
    internal ToolStripMenuItem ToolbarPlayItem;
    internal ToolStripMenuItem ToolbarStopItem;
    internal ToolStripMenuItem ToolbarPauseItem;
    internal ToolStripMenuItem ToolbarRecordItem;
    internal ToolStripMenuItem ToolbarLoopItem;
    internal ToolStripMenuItem ToolbarZoomInItem;
    internal ToolStripMenuItem ToolbarZoomOutItem;
    internal ToolStripMenuItem ToolbarFitItem;
    internal ToolStripSeparator ToolbarSeparator1;
    internal ToolStripMenuItem ToolbarRewindItem;
    internal ToolStripSeparator ToolbarSeparator2;
    internal ToolStripMenuItem ToolbarSelectItem;
    internal ToolStripMenuItem ToolbarCursorItem;
    internal ToolStripSeparator ToolbarSeparator3;
    internal ToolStripMenuItem ToolbarUndoItem;
    internal ToolStripMenuItem ToolbarRedoItem;
    internal ToolStripMenuItem ToolbarSaveItem;
    internal ToolStripMenuItem ToolbarOpenItem;
    /// <summary>
    /// Placed below MiddlePanel in mono or below ChannelPanel in stereo. Its height is part of what
    /// the resize subtracts.
    /// </summary>
    internal HScrollBar HorizontalScrollBar;
    /// <summary>
    /// Upper channel panel. Its client width is the divisor in the pixel-to-sample mapping for a
    /// new selection.
    /// </summary>
    internal StyledPanel WavePanel;
    internal ToolStripButton StopButton;
    internal ToolStripButton ToolButtonStop;
    internal ToolStripButton PlayButton;
    internal ToolStripButton PressureViewButton;
    internal ToolStripButton ToolButtonLoop;
    internal ToolStripButton DecayViewButton;
    internal ToolStripButton EtcViewButton;
    internal ToolStripButton PrintWaveButton;
    internal ToolStripButton ForwardViewButton;
    internal ToolStripButton SaveButton;
    internal ToolStripButton OpenWaveButton;
    internal ToolStripButton NewWaveButton;
    internal ToolStrip MainToolStrip;
    internal ImageList ToolStripImageList;
    internal ToolStripButton SpectrumViewButton;
    internal ToolStripButton PhaseViewButton;
    internal ToolStripButton ToolButtonOpen;
    internal ToolStripButton WaterfallButton;
    internal ToolStripButton DirectivityPlotButton;
    internal ToolStripButton ResultsButton;
    internal ToolStripButton ProjectButton;
    internal ToolStripButton ToolButtonSelectAll;
    internal ToolStripButton PreviousFilterButton;
    internal ToolStripButton FilterButton;
    internal ToolStripButton NextFilterButton;
    internal ToolStripButton ToolButtonReverse;
    /// <summary>
    /// Enabled together with ZoomInItem as soon as a new selection is started.
    /// </summary>
    internal ToolStripButton ZoomInButton;
    internal ToolStripButton ZoomOutButton;
    internal ToolStripButton ShowAllButton;
    internal ToolStripButton AutoScaleButton;
    internal ToolStripButton ToolButtonExport;
    internal ToolStripButton MeasurementWindowButton;
    internal ToolStripMenuItem EffectsMenu;
    internal ToolStripMenuItem EffectsNormalizeItem;
    internal ToolStripMenuItem EffectsFadeInItem;
    internal ToolStripMenuItem EffectsFadeOutItem;
    internal ToolStripMenuItem EffectsReverseItem;
    internal ToolStripMenuItem EffectsMuteItem;
    internal ToolStripMenuItem EffectsTrimItem;
    internal ToolStripMenuItem EffectsCropItem;
    internal ToolStripMenuItem EffectsGainItem;
    internal ToolStripMenuItem EffectsPitchItem;
    internal ToolStripMenuItem EffectsSpeedItem;
    internal ToolStripMenuItem EffectsEchoItem;
    internal ToolStripMenuItem EffectsFilterItem;
    internal ToolStripMenuItem EffectsReverbItem;
    internal ToolStripMenuItem TrimToSelectionItem;
    internal ToolStripMenuItem SilenceItem;
    internal ToolStripMenuItem AlignChannelsItem;
    internal ToolStripMenuItem ReverseItem;
    internal ToolStripSeparator EffectsSeparator;
    internal ToolStripMenuItem AnalyzeMenu;
    internal ToolStripMenuItem EditFilterItem;
    internal ToolStripMenuItem GenerateSignalItem;
    internal ToolStripMenuItem AmplifyItem;
    internal ToolStripMenuItem EtcViewItem;
    internal ToolStripMenuItem ForwardViewItem;
    internal ToolStripMenuItem PressureViewItem;
    internal ToolStripMenuItem PhaseViewItem;
    internal ToolStripMenuItem DecayViewItem;
    internal ToolStripSeparator AnalyzeSeparator;
    internal ToolStripMenuItem SpectrumViewItem;
    internal ToolStripMenuItem NextFilterItem;
    internal ToolStripMenuItem FilterBandItem;
    internal ToolStripMenuItem PreviousFilterItem;
    internal ToolStripSeparator OptionsSeparator;
    internal ToolStripMenuItem OptionsLanguageItem;
    internal ToolStripSeparator OptionsSeparator2;
    internal ToolStripMenuItem WaterfallItem;
    internal ToolStripMenuItem DirectivityPlotItem;
    internal ToolStripSeparator HelpSeparator;
    internal ToolStripMenuItem ZoomInItem;
    internal ToolStripMenuItem ZoomOutItem;
    internal ToolStripMenuItem ShowAllItem;
    internal ToolStripMenuItem AutoScaleItem;
    internal ToolStripSeparator HelpSeparator2;
    internal ToolStripMenuItem StatisticsItem;
    internal ToolStripMenuItem TimeWindowItem;
    internal ToolStripSeparator HelpSeparator3;
    internal ToolStripMenuItem WindowMenu;
    internal ToolStripMenuItem AddOverlayItem;
    internal ToolStripMenuItem RemoveOverlayItem;
    internal ToolStripMenuItem AlignOverlayItem;
    internal ToolStripMenuItem OverlayInFrontItem;
    internal ToolStripMenuItem StopMenu;
    internal ToolStripMenuItem ClearSelectionItem;
    internal ToolStripSeparator WindowSeparator;
    internal ToolStripMenuItem PlayMenu;
    internal ToolStripMenuItem SwapChannelsItem;
    internal ToolStripMenuItem JoinFileItem;
    internal ToolStripMenuItem MeasurementWindowItem;
    internal ToolStripMenuItem SplitFileItem;
    internal ToolStripSeparator TransportSeparator;
    internal ToolStripMenuItem TransportLoopItem;
    internal ToolStripMenuItem NewWaveItem;
    internal ToolStripMenuItem OpenWaveItem;
    internal ToolStripSeparator TransportSeparator2;
    internal ToolStripMenuItem MarkersMenu;
    internal ToolStripMenuItem MarkersAddItem;
    internal ToolStripSeparator MarkersSeparator;
    internal ToolStripMenuItem PrintWaveItem;
    internal ToolStripMenuItem MeasurementParamsItem;
    internal ToolStripMenuItem ResampleItem;
    internal ToolStripSeparator MarkersSeparator2;
    internal ToolStripSeparator MarkersSeparator3;
    internal ToolStripMenuItem TrackMenu;
    internal ToolStripMenuItem ExitProgramItem;
    internal MenuStrip MainMenuStrip;
    internal ToolStripMenuItem FileInfoItem;
    internal ToolStripMenuItem UndoEditItem;
    internal ToolStripSeparator FileSeparator;
    internal ToolStripMenuItem CutSelectionItem;
    internal ToolStripMenuItem CopySelectionItem;
    internal ToolStripMenuItem PasteFromClipboardItem;
    internal ToolStripMenuItem DeleteSelectionItem;
    internal ToolStripSeparator FileSeparator3;
    internal ToolStripMenuItem ExactSelectionItem;
    internal ToolStripMenuItem SelectWholeWaveItem;
    internal ToolStripMenuItem SelectInvertItem;
    internal ToolStripMenuItem ResultsItem;
    internal ToolStripMenuItem ParameterTableItem;
    internal ToolStripMenuItem PeakBandAnalysisItem;
    internal ToolStripSeparator SelectSeparator2;
    internal ToolStripMenuItem ProjectItem;
    internal ToolStripMenuItem ParamExportItem;
    internal ToolStripMenuItem SnapToMarkersItem;
    internal ToolStripMenuItem ReflectionAnalysisItem;
    internal ToolStripMenuItem TransmissionAnalysisItem;
    internal ToolStripMenuItem ScaleItem;
    internal ToolStripMenuItem SnapZeroCrossItem;
    internal ToolStripMenuItem MixFileItem;
    internal ToolStripMenuItem AddFilteredNoiseItem;
    internal ToolStripMenuItem ConvolverItem;
    internal ToolStripMenuItem PostAverageItem;
    internal ToolStripMenuItem ConcatenateItem;
    internal ToolStripMenuItem SplitPulseTrainItem;
    internal ToolStripMenuItem LayoutLoadItem;
    internal ToolStripMenuItem PreferencesItem;
    internal ToolStripMenuItem ParameterSettingsItem;
    internal ToolStripMenuItem DeviceSetupItem;
    internal ToolStripMenuItem WaveCalibrationItem;
    internal ToolStripMenuItem SystemCalibrationsItem;
    internal ToolStripMenuItem ExportRangeItem;
    internal ToolStripMenuItem ExportSelectionItem;
    internal ToolStripMenuItem ExportAllItem;
    internal ToolStripMenuItem TimeFormatMenu;
    internal ToolStripMenuItem TestImpulseItem;
    internal ToolStripMenuItem TestSequenceItem;
    internal ToolStripMenuItem TestSweepItem;
    internal ToolStripMenuItem FftItem;
    internal ToolStripMenuItem InverseFftItem;
    internal ToolStripMenuItem AutoCorrelationItem;
    internal ToolStripMenuItem ZoomActualItem;
    internal ToolStripMenuItem ScriptConsoleItem;
    internal ToolStripMenuItem ZoomDefaultItem;
    internal ToolStripMenuItem ZoomAllItem;
    internal ToolStripMenuItem ZoomOutFullItem;
    internal ToolStripMenuItem ZoomPresetItem;
    internal ToolStripSeparator ZoomSeparator2;
    internal ToolStripSeparator ZoomSeparator3;
    internal ToolStripMenuItem ScrollMenu;
    internal ToolStripMenuItem ScrollLeftItem;
    internal ToolStripMenuItem ScrollRightItem;
    internal ToolStripMenuItem ScrollStartItem;
    internal ToolStripMenuItem ScrollEndItem;
    internal ToolStripSeparator ScrollSeparator;
    internal ToolStripMenuItem ScrollCenterItem;
    internal ToolStripMenuItem ScrollFollowItem;
    private System.Windows.Forms.ToolStripMenuItem BandPassItem;
    private System.Windows.Forms.ToolStripMenuItem ToggleMetronomeItem;
    private System.Windows.Forms.ToolStripMenuItem ToggleStatusBarItem;
    private System.Windows.Forms.ToolStripSeparator ToggleSeparator;
    private System.Windows.Forms.ToolStripMenuItem ComputeSpectrumItem;
    private System.Windows.Forms.ToolStripMenuItem CrossCorrelateItem;
    internal System.Windows.Forms.ToolStripMenuItem InvertItem;
    private System.Windows.Forms.ToolStripSeparator ToggleSeparator2;
    private System.Windows.Forms.ToolStripSeparator ToggleSeparator3;
    internal System.Windows.Forms.ToolStripMenuItem DriverTestItem;
    internal System.Windows.Forms.ToolStripMenuItem ShowTimelineItem;
    private System.Windows.Forms.ToolStripMenuItem EqualizerItem;
    private System.Windows.Forms.ToolStripMenuItem MixPasteItem;
    private System.Windows.Forms.ToolStripMenuItem CopyViewToClipboardItem;
    private System.Windows.Forms.ToolStripSeparator ShowSeparator;
    private System.Windows.Forms.ToolStripMenuItem ExportViewDataItem;
    private System.Windows.Forms.ToolStripMenuItem RotateToImpulseItem;
    private System.Windows.Forms.ToolStripMenuItem RotateToSelectionItem;
    private System.Windows.Forms.ToolStripMenuItem RotateByInputItem;
    private System.Windows.Forms.ToolStripMenuItem NormalizeSelectionItem;
    private System.Windows.Forms.ToolStripMenuItem RecordPunchItem;
    private System.Windows.Forms.ToolStripSeparator RecordSeparator;
    private System.Windows.Forms.ToolStripMenuItem ZoomPercentItem;
    private System.Windows.Forms.ToolStripMenuItem ConvolveItem;
    internal System.Windows.Forms.ToolStripStatusLabel ModifiedLabel;
    private System.Windows.Forms.ToolStripMenuItem ProgressMenuItem;
    private System.Windows.Forms.ToolStripMenuItem ProgressCancelItem;
    /// <summary>
    /// Enabled when the player state changes and disabled when the track selection is cleared.
    /// </summary>
    private System.Windows.Forms.ToolStripButton RtaButton;
    private System.Windows.Forms.ToolStripMenuItem ProgressShowItem;
    private System.Windows.Forms.ToolStripMenuItem SoftClipItem;
    private System.Windows.Forms.ToolStripSeparator ProgressSeparator;
    private System.Windows.Forms.ToolStripMenuItem CompressItem;
}
