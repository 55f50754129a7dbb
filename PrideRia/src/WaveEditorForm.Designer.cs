using PrideRia.Services.UI;
using PrideRia.Services;
using IxvoRix;
using PrideRia.Domain.DSP;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PrideRia.Domain;
using PrideRia.Domain.Audio;
using PrideRia.Domain.Filter;
using PrideRia.Domain.Stimulus;
using PrideRia.App.Settings;
using PrideRia.App.Scripting;
using System.IO;

internal sealed partial class WaveEditorForm : System.Windows.Forms.Form
{
	// Methods
	private void InitializeComponent()
	{
		this.components = new Container();
		ComponentResourceManager manager1 = new ComponentResourceManager(typeof(WaveEditorForm));
		this.FileMenu = new ToolStripMenuItem();
		this.ToolTipHelp = new ToolTip(this.components);
		this.NewFileItem = new ToolStripMenuItem();
		this.OpenFileItem = new ToolStripMenuItem();
		this.RecentFilesMenu = new ToolStripMenuItem();
		this.RecentFilesSeparator = new ToolStripSeparator();
		this.SaveFileItem = new ToolStripMenuItem();
		this.SaveAsItem = new ToolStripMenuItem();
		this.ExportItem = new ToolStripMenuItem();
		this.ImportItem = new ToolStripMenuItem();
		this.PrintItem = new ToolStripMenuItem();
		this.PageSetupItem = new ToolStripMenuItem();
		this.PrintPreviewItem = new ToolStripMenuItem();
		this.CloseFileItem = new ToolStripMenuItem();
		this.ExitItem = new ToolStripMenuItem();
		this.EditMenu = new ToolStripMenuItem();
		this.UndoItem = new ToolStripMenuItem();
		this.RedoItem = new ToolStripMenuItem();
		this.CutItem = new ToolStripMenuItem();
		this.CopyItem = new ToolStripMenuItem();
		this.PasteItem = new ToolStripMenuItem();
		this.DeleteItem = new ToolStripMenuItem();
		this.PrintDialog = new PrintDialog();
		this.SelectAllItem = new ToolStripMenuItem();
		this.ZoomMenu = new ToolStripMenuItem();
		this.DbRangeItem = new ToolStripMenuItem();
		this.YScaleMenu = new ToolStripMenuItem();
		this.ZoomSeparator = new ToolStripSeparator();
		this.WaveContextMenu = new ContextMenuStrip(this.components);
		this.ContextCutItem = new ToolStripMenuItem();
		this.ContextCopyItem = new ToolStripMenuItem();
		this.ContextPasteItem = new ToolStripMenuItem();
		this.ContextDeleteItem = new ToolStripMenuItem();
		this.ContextSelectAllItem = new ToolStripMenuItem();
		this.ContextPlayItem = new ToolStripMenuItem();
		this.ContextSeparator = new ToolStripSeparator();
		this.ContextFadeInItem = new ToolStripMenuItem();
		this.AboutItem = new ToolStripMenuItem();
		this.ContextNormalizeItem = new ToolStripMenuItem();
		this.SelectionContextMenu = new ContextMenuStrip(this.components);
		this.SelectionPlayItem = new ToolStripMenuItem();
		this.SelectionLoopItem = new ToolStripMenuItem();
		this.SelectionTrimItem = new ToolStripMenuItem();
		this.SelectionCropItem = new ToolStripMenuItem();
		this.SelectionMuteItem = new ToolStripMenuItem();
		this.SelectionReverseItem = new ToolStripMenuItem();
		this.SelectionSeparator = new ToolStripSeparator();
		this.ViewMenuItem = new ToolStripMenuItem();
		this.ShowWaveformItem = new ToolStripMenuItem();
		this.ShowSpectrumItem = new ToolStripMenuItem();
		this.ShowGridItem = new ToolStripMenuItem();
		this.ShowRulerItem = new ToolStripMenuItem();
		this.TrackContextMenu = new ContextMenuStrip(this.components);
		this.TrackMuteItem = new ToolStripMenuItem();
		this.TrackSoloItem = new ToolStripMenuItem();
		this.CheckForUpdatesItem = new ToolStripMenuItem();
		this.TrackRemoveItem = new ToolStripMenuItem();
		this.TrackSeparator = new ToolStripSeparator();
		this.TrackMoveUpItem = new ToolStripMenuItem();
		this.TrackMoveDownItem = new ToolStripMenuItem();
		this.TrackDuplicateItem = new ToolStripMenuItem();
		this.TrackPanItem = new ToolStripMenuItem();
		this.TrackVolumeItem = new ToolStripMenuItem();
		this.TrackPropertiesItem = new ToolStripMenuItem();
		this.TimelineContextMenu = new ContextMenuStrip(this.components);
		this.TimelineSeparator = new ToolStripSeparator();
		this.TimelineZoomFitItem = new ToolStripMenuItem();
		this.StatusContextMenu = new ContextMenuStrip(this.components);
		this.StatusStrip = new StatusStrip();
		this.PositionStatusLabel = new ToolStripStatusLabel();
		this.LengthStatusLabel = new ToolStripStatusLabel();
		this.SelectionLabel = new ToolStripStatusLabel();
		this.FormatStatusLabel = new ToolStripStatusLabel();
		this.MessageStatusLabel = new ToolStripStatusLabel();
		this.ModifiedLabel = new ToolStripStatusLabel();
		this.PrintDocument = new System.Drawing.Printing.PrintDocument();
		this.PrintContextMenu = new ContextMenuStrip(this.components);
		this.PrintPreviewContextItem = new ToolStripMenuItem();
		this.PrintSetupContextItem = new ToolStripMenuItem();
		this.PrintCancelContextItem = new ToolStripMenuItem();
		this.ProgressMenuItem = new ToolStripMenuItem();
		this.HelpProvider = new System.Windows.Forms.HelpProvider();
		this.SaveDialog = new SaveFileDialog();
		this.IconImageList = new ImageList(this.components);
		this.ToolbarContextMenu = new ContextMenuStrip(this.components);
		this.ToolbarPlayItem = new ToolStripMenuItem();
		this.ToolbarStopItem = new ToolStripMenuItem();
		this.ToolbarPauseItem = new ToolStripMenuItem();
		this.ToolbarRecordItem = new ToolStripMenuItem();
		this.ToolbarLoopItem = new ToolStripMenuItem();
		this.ToolbarZoomInItem = new ToolStripMenuItem();
		this.ToolbarZoomOutItem = new ToolStripMenuItem();
		this.ToolbarFitItem = new ToolStripMenuItem();
		this.ToolbarSeparator1 = new ToolStripSeparator();
		this.ToolbarRewindItem = new ToolStripMenuItem();
		this.ToolbarSeparator2 = new ToolStripSeparator();
		this.ToolbarSelectItem = new ToolStripMenuItem();
		this.ToolbarCursorItem = new ToolStripMenuItem();
		this.ToolbarSeparator3 = new ToolStripSeparator();
		this.ToolbarUndoItem = new ToolStripMenuItem();
		this.ToolbarRedoItem = new ToolStripMenuItem();
		this.ToolbarSaveItem = new ToolStripMenuItem();
		this.ToolbarOpenItem = new ToolStripMenuItem();
		this.HorizontalScrollBar = new HScrollBar();
		this.StopButton = new ToolStripButton();
		this.ToolButtonStop = new ToolStripButton();
		this.PlayButton = new ToolStripButton();
		this.PressureViewButton = new ToolStripButton();
		this.ToolButtonLoop = new ToolStripButton();
		this.DecayViewButton = new ToolStripButton();
		this.EtcViewButton = new ToolStripButton();
		this.PrintWaveButton = new ToolStripButton();
		this.ForwardViewButton = new ToolStripButton();
		this.SaveButton = new ToolStripButton();
		this.OpenWaveButton = new ToolStripButton();
		this.NewWaveButton = new ToolStripButton();
		this.MainToolStrip = new ToolStrip();
		this.ToolStripImageList = new ImageList(this.components);
		this.SpectrumViewButton = new ToolStripButton();
		this.PhaseViewButton = new ToolStripButton();
		this.ToolButtonOpen = new ToolStripButton();
		this.WaterfallButton = new ToolStripButton();
		this.DirectivityPlotButton = new ToolStripButton();
		this.ResultsButton = new ToolStripButton();
		this.ProjectButton = new ToolStripButton();
		this.ToolButtonSelectAll = new ToolStripButton();
		this.PreviousFilterButton = new ToolStripButton();
		this.FilterButton = new ToolStripButton();
		this.NextFilterButton = new ToolStripButton();
		this.ToolButtonReverse = new ToolStripButton();
		this.ZoomInButton = new ToolStripButton();
		this.ZoomOutButton = new ToolStripButton();
		this.ShowAllButton = new ToolStripButton();
		this.AutoScaleButton = new ToolStripButton();
		this.ToolButtonExport = new ToolStripButton();
		this.RtaButton = new ToolStripButton();
		this.MeasurementWindowButton = new ToolStripButton();
		this.EffectsMenu = new ToolStripMenuItem();
		this.EffectsNormalizeItem = new ToolStripMenuItem();
		this.EffectsFadeInItem = new ToolStripMenuItem();
		this.EffectsFadeOutItem = new ToolStripMenuItem();
		this.ZoomPercentItem = new ToolStripMenuItem();
		this.EffectsReverseItem = new ToolStripMenuItem();
		this.EffectsMuteItem = new ToolStripMenuItem();
		this.EffectsTrimItem = new ToolStripMenuItem();
		this.EffectsCropItem = new ToolStripMenuItem();
		this.EffectsGainItem = new ToolStripMenuItem();
		this.EffectsPitchItem = new ToolStripMenuItem();
		this.EffectsSpeedItem = new ToolStripMenuItem();
		this.EffectsEchoItem = new ToolStripMenuItem();
		this.EffectsFilterItem = new ToolStripMenuItem();
		this.EffectsReverbItem = new ToolStripMenuItem();
		this.TrimToSelectionItem = new ToolStripMenuItem();
		this.SilenceItem = new ToolStripMenuItem();
		this.AlignChannelsItem = new ToolStripMenuItem();
		this.ReverseItem = new ToolStripMenuItem();
		this.EffectsSeparator = new ToolStripSeparator();
		this.AnalyzeMenu = new ToolStripMenuItem();
		this.RotateToImpulseItem = new ToolStripMenuItem();
		this.RotateToSelectionItem = new ToolStripMenuItem();
		this.RotateByInputItem = new ToolStripMenuItem();
		this.EditFilterItem = new ToolStripMenuItem();
		this.GenerateSignalItem = new ToolStripMenuItem();
		this.AmplifyItem = new ToolStripMenuItem();
		this.EtcViewItem = new ToolStripMenuItem();
		this.ForwardViewItem = new ToolStripMenuItem();
		this.PressureViewItem = new ToolStripMenuItem();
		this.PhaseViewItem = new ToolStripMenuItem();
		this.DecayViewItem = new ToolStripMenuItem();
		this.AnalyzeSeparator = new ToolStripSeparator();
		this.SpectrumViewItem = new ToolStripMenuItem();
		this.NextFilterItem = new ToolStripMenuItem();
		this.FilterBandItem = new ToolStripMenuItem();
		this.PreviousFilterItem = new ToolStripMenuItem();
		this.OptionsSeparator = new ToolStripSeparator();
		this.OptionsLanguageItem = new ToolStripMenuItem();
		this.OptionsSeparator2 = new ToolStripSeparator();
		this.WaterfallItem = new ToolStripMenuItem();
		this.DirectivityPlotItem = new ToolStripMenuItem();
		this.HelpSeparator = new ToolStripSeparator();
		this.ZoomInItem = new ToolStripMenuItem();
		this.ZoomOutItem = new ToolStripMenuItem();
		this.ShowAllItem = new ToolStripMenuItem();
		this.AutoScaleItem = new ToolStripMenuItem();
		this.HelpSeparator2 = new ToolStripSeparator();
		this.StatisticsItem = new ToolStripMenuItem();
		this.TimeWindowItem = new ToolStripMenuItem();
		this.HelpSeparator3 = new ToolStripSeparator();
		this.CopyViewToClipboardItem = new ToolStripMenuItem();
		this.ExportViewDataItem = new ToolStripMenuItem();
		this.ShowSeparator = new ToolStripSeparator();
		this.WindowMenu = new ToolStripMenuItem();
		this.AddOverlayItem = new ToolStripMenuItem();
		this.RemoveOverlayItem = new ToolStripMenuItem();
		this.AlignOverlayItem = new ToolStripMenuItem();
		this.OverlayInFrontItem = new ToolStripMenuItem();
		this.RecordSeparator = new ToolStripSeparator();
		this.StopMenu = new ToolStripMenuItem();
		this.ClearSelectionItem = new ToolStripMenuItem();
		this.WindowSeparator = new ToolStripSeparator();
		this.PlayMenu = new ToolStripMenuItem();
		this.SwapChannelsItem = new ToolStripMenuItem();
		this.JoinFileItem = new ToolStripMenuItem();
		this.MeasurementWindowItem = new ToolStripMenuItem();
		this.SplitFileItem = new ToolStripMenuItem();
		this.TransportSeparator = new ToolStripSeparator();
		this.TransportLoopItem = new ToolStripMenuItem();
		this.NewWaveItem = new ToolStripMenuItem();
		this.OpenWaveItem = new ToolStripMenuItem();
		this.TransportSeparator2 = new ToolStripSeparator();
		this.MarkersMenu = new ToolStripMenuItem();
		this.MarkersAddItem = new ToolStripMenuItem();
		this.MarkersSeparator = new ToolStripSeparator();
		this.PrintWaveItem = new ToolStripMenuItem();
		this.MeasurementParamsItem = new ToolStripMenuItem();
		this.ResampleItem = new ToolStripMenuItem();
		this.MarkersSeparator2 = new ToolStripSeparator();
		this.MarkersSeparator3 = new ToolStripSeparator();
		this.TrackMenu = new ToolStripMenuItem();
		this.ExitProgramItem = new ToolStripMenuItem();
		this.MainMenuStrip = new MenuStrip();
		this.FileInfoItem = new ToolStripMenuItem();
		this.UndoEditItem = new ToolStripMenuItem();
		this.FileSeparator = new ToolStripSeparator();
		this.CutSelectionItem = new ToolStripMenuItem();
		this.CopySelectionItem = new ToolStripMenuItem();
		this.PasteFromClipboardItem = new ToolStripMenuItem();
		this.MixPasteItem = new ToolStripMenuItem();
		this.DeleteSelectionItem = new ToolStripMenuItem();
		this.FileSeparator3 = new ToolStripSeparator();
		this.ExactSelectionItem = new ToolStripMenuItem();
		this.SelectWholeWaveItem = new ToolStripMenuItem();
		this.NormalizeSelectionItem = new ToolStripMenuItem();
		this.SelectInvertItem = new ToolStripMenuItem();
		this.ResultsItem = new ToolStripMenuItem();
		this.ParameterTableItem = new ToolStripMenuItem();
		this.PeakBandAnalysisItem = new ToolStripMenuItem();
		this.SelectSeparator2 = new ToolStripSeparator();
		this.ProjectItem = new ToolStripMenuItem();
		this.ParamExportItem = new ToolStripMenuItem();
		this.SnapToMarkersItem = new ToolStripMenuItem();
		this.ReflectionAnalysisItem = new ToolStripMenuItem();
		this.TransmissionAnalysisItem = new ToolStripMenuItem();
		this.ScaleItem = new ToolStripMenuItem();
		this.SnapZeroCrossItem = new ToolStripMenuItem();
		this.MixFileItem = new ToolStripMenuItem();
		this.AddFilteredNoiseItem = new ToolStripMenuItem();
		this.ConvolverItem = new ToolStripMenuItem();
		this.ConvolveItem = new ToolStripMenuItem();
		this.PostAverageItem = new ToolStripMenuItem();
		this.ConcatenateItem = new ToolStripMenuItem();
		this.SplitPulseTrainItem = new ToolStripMenuItem();
		this.EqualizerItem = new ToolStripMenuItem();
		this.LayoutLoadItem = new ToolStripMenuItem();
		this.PreferencesItem = new ToolStripMenuItem();
		this.ParameterSettingsItem = new ToolStripMenuItem();
		this.DeviceSetupItem = new ToolStripMenuItem();
		this.WaveCalibrationItem = new ToolStripMenuItem();
		this.SystemCalibrationsItem = new ToolStripMenuItem();
		this.ExportRangeItem = new ToolStripMenuItem();
		this.ExportSelectionItem = new ToolStripMenuItem();
		this.ExportAllItem = new ToolStripMenuItem();
		this.TimeFormatMenu = new ToolStripMenuItem();
		this.TestImpulseItem = new ToolStripMenuItem();
		this.TestSequenceItem = new ToolStripMenuItem();
		this.TestSweepItem = new ToolStripMenuItem();
		this.ToggleSeparator = new ToolStripSeparator();
		this.FftItem = new ToolStripMenuItem();
		this.InverseFftItem = new ToolStripMenuItem();
		this.ComputeSpectrumItem = new ToolStripMenuItem();
		this.AutoCorrelationItem = new ToolStripMenuItem();
		this.CrossCorrelateItem = new ToolStripMenuItem();
		this.RecordPunchItem = new ToolStripMenuItem();
		this.InvertItem = new ToolStripMenuItem();
		this.BandPassItem = new ToolStripMenuItem();
		this.ToggleSeparator2 = new ToolStripSeparator();
		this.ToggleMetronomeItem = new ToolStripMenuItem();
		this.ToggleStatusBarItem = new ToolStripMenuItem();
		this.ToggleSeparator3 = new ToolStripSeparator();
		this.SoftClipItem = new ToolStripMenuItem();
		this.CompressItem = new ToolStripMenuItem();
		this.ProgressSeparator = new ToolStripSeparator();
		this.DriverTestItem = new ToolStripMenuItem();
		this.ShowTimelineItem = new ToolStripMenuItem();
		this.ZoomActualItem = new ToolStripMenuItem();
		this.ScriptConsoleItem = new ToolStripMenuItem();
		this.ZoomDefaultItem = new ToolStripMenuItem();
		this.ZoomAllItem = new ToolStripMenuItem();
		this.ZoomOutFullItem = new ToolStripMenuItem();
		this.ZoomPresetItem = new ToolStripMenuItem();
		this.ZoomSeparator2 = new ToolStripSeparator();
		this.ZoomSeparator3 = new ToolStripSeparator();
		this.ScrollMenu = new ToolStripMenuItem();
		this.ProgressShowItem = new ToolStripMenuItem();
		this.ScrollLeftItem = new ToolStripMenuItem();
		this.ScrollRightItem = new ToolStripMenuItem();
		this.ScrollStartItem = new ToolStripMenuItem();
		this.ScrollEndItem = new ToolStripMenuItem();
		this.ScrollSeparator = new ToolStripSeparator();
		this.ScrollCenterItem = new ToolStripMenuItem();
		this.ScrollFollowItem = new ToolStripMenuItem();
		this.ProgressCancelItem = new ToolStripMenuItem();
		this.ChannelPanel = new StyledPanel();
		this.MiddlePanel = new StyledPanel();
		this.RightPanel = new StyledPanel();
		this.LeftPanel = new StyledPanel();
		this.WavePanel = new StyledPanel();
		this.WaveContextMenu.SuspendLayout();
		this.SelectionContextMenu.SuspendLayout();
		this.TrackContextMenu.SuspendLayout();
		this.TimelineContextMenu.SuspendLayout();
		this.StatusContextMenu.SuspendLayout();
		this.StatusStrip.SuspendLayout();
		this.PrintContextMenu.SuspendLayout();
		this.ToolbarContextMenu.SuspendLayout();
		this.MainToolStrip.SuspendLayout();
		this.MainMenuStrip.SuspendLayout();
		this.SuspendLayout();
		this.FileMenu.Name = ResourceStrings.GetString(-782279474);
		this.FileMenu.Size = new System.Drawing.Size(131, 22);
		this.FileMenu.Tag = ResourceStrings.GetString(-782304045);
		this.FileMenu.Text = ResourceStrings.GetString(-782309348);
		this.FileMenu.Click += this.SetSmoothing;
		this.NewFileItem.Name = ResourceStrings.GetString(-782279449);
		this.NewFileItem.Size = new System.Drawing.Size(131, 22);
		this.NewFileItem.Tag = ResourceStrings.GetString(-782347761);
		this.NewFileItem.Text = ResourceStrings.GetString(-782309341);
		this.NewFileItem.Click += this.SetSmoothing;
		this.OpenFileItem.Name = ResourceStrings.GetString(-782279428);
		this.OpenFileItem.Size = new System.Drawing.Size(131, 22);
		this.OpenFileItem.Tag = ResourceStrings.GetString(-782348058);
		this.OpenFileItem.Text = ResourceStrings.GetString(-782309354);
		this.OpenFileItem.Click += this.SetSmoothing;
		this.RecentFilesMenu.Name = ResourceStrings.GetString(-782279660);
		this.RecentFilesMenu.Size = new System.Drawing.Size(168, 22);
		this.RecentFilesMenu.Text = ResourceStrings.GetString(-782279635);
		this.RecentFilesMenu.Click += this.SetLinearYScale;
		this.RecentFilesSeparator.Name = ResourceStrings.GetString(-782279617);
		this.RecentFilesSeparator.Size = new System.Drawing.Size(149, 6);
		this.SaveFileItem.Name = ResourceStrings.GetString(-782279595);
		this.SaveFileItem.Size = new System.Drawing.Size(131, 22);
		this.SaveFileItem.Tag = ResourceStrings.GetString(-782348242);
		this.SaveFileItem.Text = ResourceStrings.GetString(-782309376);
		this.SaveFileItem.Click += this.SetSmoothing;
		this.SaveAsItem.DropDownItems.AddRange(new ToolStripItem[] { this.RecentFilesMenu, this.ExportItem, this.ImportItem, this.PrintItem });
		this.SaveAsItem.Name = ResourceStrings.GetString(-782279571);
		this.SaveAsItem.Size = new System.Drawing.Size(152, 22);
		this.SaveAsItem.Text = ResourceStrings.GetString(-782279801);
		this.ExportItem.Name = ResourceStrings.GetString(-782279791);
		this.ExportItem.Size = new System.Drawing.Size(168, 22);
		this.ExportItem.Text = ResourceStrings.GetString(-782279754);
		this.ExportItem.Click += this.SetDecibelYScale;
		this.ImportItem.Name = ResourceStrings.GetString(-782279739);
		this.ImportItem.Size = new System.Drawing.Size(168, 22);
		this.ImportItem.Text = ResourceStrings.GetString(-782279719);
		this.ImportItem.Click += this.SetLogYScale;
		this.PrintItem.Name = ResourceStrings.GetString(-782279682);
		this.PrintItem.Size = new System.Drawing.Size(168, 22);
		this.PrintItem.Text = ResourceStrings.GetString(-782279915);
		this.PrintItem.Click += this.SetCustomYScale;
		this.PageSetupItem.Name = ResourceStrings.GetString(-782279891);
		this.PageSetupItem.Size = new System.Drawing.Size(131, 22);
		this.PageSetupItem.Tag = ResourceStrings.GetString(-782348218);
		this.PageSetupItem.Text = ResourceStrings.GetString(-782309126);
		this.PageSetupItem.Click += this.SetSmoothing;
		this.PrintPreviewItem.Name = ResourceStrings.GetString(-782279867);
		this.PrintPreviewItem.Size = new System.Drawing.Size(162, 22);
		this.PrintPreviewItem.Tag = ResourceStrings.GetString(-782348218);
		this.PrintPreviewItem.Text = ResourceStrings.GetString(-782279847);
		this.PrintPreviewItem.Click += this.SetFftWindow;
		this.CloseFileItem.Name = ResourceStrings.GetString(-782279832);
		this.CloseFileItem.Size = new System.Drawing.Size(131, 22);
		this.CloseFileItem.Tag = ResourceStrings.GetString(-782348194);
		this.CloseFileItem.Text = ResourceStrings.GetString(-782309436);
		this.CloseFileItem.Click += this.SetSmoothing;
		this.ExitItem.Name = ResourceStrings.GetString(-782280064);
		this.ExitItem.Size = new System.Drawing.Size(162, 22);
		this.ExitItem.Tag = ResourceStrings.GetString(-782348242);
		this.ExitItem.Text = ResourceStrings.GetString(-782280028);
		this.ExitItem.Click += this.SetFftWindow;
		this.EditMenu.Name = ResourceStrings.GetString(-782280012);
		this.EditMenu.Size = new System.Drawing.Size(162, 22);
		this.EditMenu.Tag = ResourceStrings.GetString(-782348194);
		this.EditMenu.Text = ResourceStrings.GetString(-782279992);
		this.EditMenu.Click += this.SetFftWindow;
		this.UndoItem.Checked = true;
		this.UndoItem.CheckState = CheckState.Checked;
		this.UndoItem.Name = ResourceStrings.GetString(-782279973);
		this.UndoItem.Size = new System.Drawing.Size(131, 22);
		this.UndoItem.Tag = ResourceStrings.GetString(-782349584);
		this.UndoItem.Text = ResourceStrings.GetString(-782356291);
		this.UndoItem.Click += this.SetSmoothing;
		this.RedoItem.Name = ResourceStrings.GetString(-782279938);
		this.RedoItem.Size = new System.Drawing.Size(162, 22);
		this.RedoItem.Tag = ResourceStrings.GetString(-782348266);
		this.RedoItem.Text = ResourceStrings.GetString(-782280174);
		this.RedoItem.Click += this.SetFftWindow;
		this.CutItem.DropDownItems.AddRange(new ToolStripItem[] { this.UndoItem, this.CloseFileItem, this.PageSetupItem, this.SaveFileItem, this.OpenFileItem, this.FileMenu, this.NewFileItem });
		this.CutItem.Name = ResourceStrings.GetString(-782280147);
		this.CutItem.Size = new System.Drawing.Size(152, 22);
		this.CutItem.Tag = ResourceStrings.GetString(-782347761);
		this.CutItem.Text = ResourceStrings.GetString(-782280124);
		this.CopyItem.Checked = true;
		this.CopyItem.CheckState = CheckState.Checked;
		this.CopyItem.Name = ResourceStrings.GetString(-782280106);
		this.CopyItem.Size = new System.Drawing.Size(168, 22);
		this.CopyItem.Text = ResourceStrings.GetString(-782279754);
		this.CopyItem.Click += this.SetDecibelYScale;
		this.PasteItem.Name = ResourceStrings.GetString(-782280083);
		this.PasteItem.Size = new System.Drawing.Size(168, 22);
		this.PasteItem.Text = ResourceStrings.GetString(-782279719);
		this.PasteItem.Click += this.SetLogYScale;
		this.DeleteItem.Name = ResourceStrings.GetString(-782280305);
		this.DeleteItem.Size = new System.Drawing.Size(168, 22);
		this.DeleteItem.Text = ResourceStrings.GetString(-782280274);
		this.DeleteItem.Click += delegate (object a, EventArgs b)
		{
			try
			{
				waveView.YScaleType = YAxis.YAxisScaleType.Log;
				ReprocessAndRefresh();
			}
			catch (Exception exception)
			{
				ExceptionHandler.HandleException(exception);
			}
		};
		this.SelectAllItem.Name = ResourceStrings.GetString(-782280260);
		this.SelectAllItem.Size = new System.Drawing.Size(168, 22);
		this.SelectAllItem.Text = ResourceStrings.GetString(-782279915);
		this.SelectAllItem.Click += this.SetCustomYScale;
		this.ZoomMenu.Name = ResourceStrings.GetString(-782280239);
		this.ZoomMenu.Size = new System.Drawing.Size(168, 22);
		this.ZoomMenu.Text = ResourceStrings.GetString(-782279635);
		this.ZoomMenu.Click += this.SetLinearYScale;
		this.DbRangeItem.Name = ResourceStrings.GetString(-782280204);
		this.DbRangeItem.Size = new System.Drawing.Size(152, 22);
		this.DbRangeItem.Text = ResourceStrings.GetString(-782280436);
		this.DbRangeItem.Click += this.ResetScale;
		this.YScaleMenu.DropDownItems.AddRange(new ToolStripItem[] { this.ZoomMenu, this.DeleteItem, this.CopyItem, this.PasteItem, this.SelectAllItem });
		this.YScaleMenu.Name = ResourceStrings.GetString(-782280409);
		this.YScaleMenu.Size = new System.Drawing.Size(152, 22);
		this.YScaleMenu.Text = ResourceStrings.GetString(-782279801);
		this.ZoomSeparator.Name = ResourceStrings.GetString(-782280385);
		this.ZoomSeparator.Size = new System.Drawing.Size(149, 6);
		this.WaveContextMenu.Items.AddRange(new ToolStripItem[] { this.YScaleMenu, this.DbRangeItem });
		this.WaveContextMenu.Name = ResourceStrings.GetString(-782280363);
		this.WaveContextMenu.Size = new System.Drawing.Size(153, 48);
		this.WaveContextMenu.Text = ResourceStrings.GetString(-782280352);
		this.WaveContextMenu.Opened += this.UpdateViewMenuState;
		this.ContextCutItem.DropDownItems.AddRange(new ToolStripItem[] { this.ContextCopyItem, this.ContextPasteItem, this.ContextDeleteItem });
		this.ContextCutItem.Name = ResourceStrings.GetString(-782280335);
		this.ContextCutItem.Size = new System.Drawing.Size(152, 22);
		this.ContextCutItem.Text = ResourceStrings.GetString(-782280553);
		this.ContextCopyItem.Name = ResourceStrings.GetString(-782280540);
		this.ContextCopyItem.Size = new System.Drawing.Size(118, 22);
		this.ContextCopyItem.Text = ResourceStrings.GetString(-782280508);
		this.ContextCopyItem.Click += this.SetLinearXScale;
		this.ContextPasteItem.Name = ResourceStrings.GetString(-782280490);
		this.ContextPasteItem.Size = new System.Drawing.Size(118, 22);
		this.ContextPasteItem.Text = ResourceStrings.GetString(-782280457);
		this.ContextPasteItem.Click += this.SetLogXScale;
		this.ContextDeleteItem.Name = ResourceStrings.GetString(-782280698);
		this.ContextDeleteItem.Size = new System.Drawing.Size(118, 22);
		this.ContextDeleteItem.Text = ResourceStrings.GetString(-782280665);
		this.ContextDeleteItem.Click += this.SetOctaveXScale;
		this.ContextSelectAllItem.Name = ResourceStrings.GetString(-782280650);
		this.ContextSelectAllItem.Size = new System.Drawing.Size(152, 22);
		this.ContextSelectAllItem.Text = ResourceStrings.GetString(-782280436);
		this.ContextSelectAllItem.Click += this.ResetScale;
		this.ContextPlayItem.Name = ResourceStrings.GetString(-782280640);
		this.ContextPlayItem.Size = new System.Drawing.Size(162, 22);
		this.ContextPlayItem.Tag = ResourceStrings.GetString(-782349584);
		this.ContextPlayItem.Text = ResourceStrings.GetString(-782280604);
		this.ContextPlayItem.Click += this.SetFftWindow;
		this.ContextSeparator.Name = ResourceStrings.GetString(-782312051);
		this.ContextSeparator.Size = new System.Drawing.Size(179, 6);
		this.ContextFadeInItem.DropDownItems.AddRange(new ToolStripItem[] { this.ContextPlayItem, this.EditMenu, this.PrintPreviewItem, this.ExitItem, this.RedoItem });
		this.ContextFadeInItem.Name = ResourceStrings.GetString(-782280589);
		this.ContextFadeInItem.Size = new System.Drawing.Size(152, 22);
		this.ContextFadeInItem.Text = ResourceStrings.GetString(-782280822);
		this.AboutItem.Name = ResourceStrings.GetString(-782312038);
		this.AboutItem.Size = new System.Drawing.Size(182, 22);
		this.AboutItem.Text = ResourceStrings.GetString(-782312024);
		this.AboutItem.Click += delegate (object a, EventArgs b)
		{
			try
			{
				AboutDialog.ShowAbout(this);
			}
			catch (Exception exception)
			{
				ExceptionHandler.HandleException(exception);
			}
		};
		this.ContextNormalizeItem.Name = ResourceStrings.GetString(-782311844);
		this.ContextNormalizeItem.Size = new System.Drawing.Size(182, 22);
		this.ContextNormalizeItem.Text = ResourceStrings.GetString(-782311819);
		this.ContextNormalizeItem.Click += delegate (object a, EventArgs b)
		{
			try
			{
				if (File.Exists(Path.GetDirectoryName(Application.ExecutablePath) + ResourceStrings.GetString(-782278747)))
				{
					Help.ShowHelp(this, WinFormSupport.HelpUrl, HelpNavigator.Topic, Resources2.StringResource414());
				}
				else
				{
					Help.ShowHelp(this, WinFormSupport.HelpUrl, HelpNavigator.Topic, Resources2.StringResource413());
				}
			}
			catch (Exception exception)
			{
				ExceptionHandler.HandleException(exception);
			}
		};
		this.SelectionContextMenu.Items.AddRange(new ToolStripItem[] { this.SelectionPlayItem, this.SelectionLoopItem, this.SelectionTrimItem, this.SelectionCropItem, this.SelectionMuteItem, this.SelectionReverseItem, this.SelectionSeparator, this.ViewMenuItem, this.ShowRulerItem });
		this.SelectionContextMenu.Name = ResourceStrings.GetString(-782280804);
		this.SelectionContextMenu.Size = new System.Drawing.Size(167, 186);
		this.SelectionContextMenu.Text = ResourceStrings.GetString(-782280787);
		this.SelectionContextMenu.Opened += this.UpdateFilterMenuState;
		this.SelectionPlayItem.Name = ResourceStrings.GetString(-782280772);
		this.SelectionPlayItem.Size = new System.Drawing.Size(166, 22);
		this.SelectionPlayItem.Text = ResourceStrings.GetString(-782280745);
		this.SelectionPlayItem.Click += this.ToggleRFilterOne;
		this.SelectionLoopItem.Checked = true;
		this.SelectionLoopItem.CheckState = CheckState.Checked;
		this.SelectionLoopItem.Name = ResourceStrings.GetString(-782280734);
		this.SelectionLoopItem.Size = new System.Drawing.Size(166, 22);
		this.SelectionLoopItem.Text = ResourceStrings.GetString(-782280710);
		this.SelectionLoopItem.Click += this.ToggleRFilterTwo;
		this.SelectionTrimItem.Name = ResourceStrings.GetString(-782280941);
		this.SelectionTrimItem.Size = new System.Drawing.Size(166, 22);
		this.SelectionTrimItem.Text = ResourceStrings.GetString(-782280918);
		this.SelectionTrimItem.Click += delegate (object a, EventArgs b)
		{
			try
			{
				waveView.RFilter = ((waveView.RFilter == ViewHandler.EtcFilterType.All) ? ViewHandler.EtcFilterType.None : ViewHandler.EtcFilterType.All);
				this.SelectionPlayItem.Checked = waveView.RFilter == ViewHandler.EtcFilterType.Used;
				this.SelectionLoopItem.Checked = waveView.RFilter == ViewHandler.EtcFilterType.Used_With_Delay;
				this.SelectionTrimItem.Checked = waveView.RFilter == ViewHandler.EtcFilterType.All;
				this.SelectionCropItem.Checked = waveView.RFilter == ViewHandler.EtcFilterType.Used_BandPassed;
				this.SelectionMuteItem.Enabled = (this.SelectionTrimItem.Checked | this.SelectionCropItem.Checked);
				Settings.Instance().WriteSetting(ResourceStrings.GetString(-782278701), (int)waveView.RFilter);
				Settings.Instance().Save();
				ReprocessAndRefresh();
			}
			catch (Exception exception)
			{
				ExceptionHandler.HandleException(exception);
			}
		};
		this.SelectionCropItem.Name = ResourceStrings.GetString(-782280901);
		this.SelectionCropItem.Size = new System.Drawing.Size(166, 22);
		this.SelectionCropItem.Text = ResourceStrings.GetString(-782280878);
		this.SelectionCropItem.Click += this.ToggleRFilterFour;
		this.SelectionMuteItem.Name = ResourceStrings.GetString(-782280861);
		this.SelectionMuteItem.Size = new System.Drawing.Size(166, 22);
		this.SelectionMuteItem.Text = ResourceStrings.GetString(-782280837);
		this.SelectionMuteItem.Click += this.SetRmsTime;
		this.SelectionReverseItem.Name = ResourceStrings.GetString(-782281066);
		this.SelectionReverseItem.Size = new System.Drawing.Size(166, 22);
		this.SelectionReverseItem.Text = ResourceStrings.GetString(-782281055);
		this.SelectionReverseItem.Click += delegate (object a, EventArgs b)
		{
			try
			{
				this.EditFilterSettings();
			}
			catch (Exception exception)
			{
				ExceptionHandler.HandleException(exception);
			}
		};
		this.SelectionSeparator.Name = ResourceStrings.GetString(-782281029);
		this.SelectionSeparator.Size = new System.Drawing.Size(163, 6);
		this.ViewMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.ShowWaveformItem, this.ShowSpectrumItem, this.ShowGridItem });
		this.ViewMenuItem.Name = ResourceStrings.GetString(-782281007);
		this.ViewMenuItem.Size = new System.Drawing.Size(166, 22);
		this.ViewMenuItem.Text = ResourceStrings.GetString(-782279801);
		this.ShowWaveformItem.Name = ResourceStrings.GetString(-782280981);
		this.ShowWaveformItem.Size = new System.Drawing.Size(168, 22);
		this.ShowWaveformItem.Text = ResourceStrings.GetString(-782279635);
		this.ShowWaveformItem.Click += this.SetLinearYScale;
		this.ShowSpectrumItem.Checked = true;
		this.ShowSpectrumItem.CheckState = CheckState.Checked;
		this.ShowSpectrumItem.Name = ResourceStrings.GetString(-782281216);
		this.ShowSpectrumItem.Size = new System.Drawing.Size(168, 22);
		this.ShowSpectrumItem.Text = ResourceStrings.GetString(-782279754);
		this.ShowSpectrumItem.Click += this.SetDecibelYScale;
		this.ShowGridItem.Name = ResourceStrings.GetString(-782281191);
		this.ShowGridItem.Size = new System.Drawing.Size(168, 22);
		this.ShowGridItem.Text = ResourceStrings.GetString(-782279719);
		this.ShowGridItem.Click += this.SetLogYScale;
		this.ShowRulerItem.Name = ResourceStrings.GetString(-782281155);
		this.ShowRulerItem.Size = new System.Drawing.Size(166, 22);
		this.ShowRulerItem.Text = ResourceStrings.GetString(-782280436);
		this.ShowRulerItem.Click += this.ResetScale;
		this.TrackContextMenu.Items.AddRange(new ToolStripItem[] { this.TrackMuteItem });
		this.TrackContextMenu.Name = ResourceStrings.GetString(-782281129);
		this.TrackContextMenu.Size = new System.Drawing.Size(157, 26);
		this.TrackContextMenu.Text = ResourceStrings.GetString(-782281115);
		this.TrackMuteItem.Name = ResourceStrings.GetString(-782281099);
		this.TrackMuteItem.Size = new System.Drawing.Size(156, 22);
		this.TrackMuteItem.Text = ResourceStrings.GetString(-782281055);
		this.TrackMuteItem.Click += delegate (object a, EventArgs b)
		{
			try
			{
				this.EditFilterSettings();
			}
			catch (Exception exception)
			{
				ExceptionHandler.HandleException(exception);
			}
		};
		this.TrackSoloItem.Name = ResourceStrings.GetString(-782311904);
		this.TrackSoloItem.Size = new System.Drawing.Size(182, 22);
		this.TrackSoloItem.Text = ResourceStrings.GetString(-782311866);
		this.TrackSoloItem.Click += delegate (object a, EventArgs b)
		{
			try
			{
				ExceptionHandler.ReportProblem(SoundSystem.gSys.DeviceSetup.Name);
			}
			catch (Exception exception)
			{
				ExceptionHandler.HandleException(exception);
			}
		};
		this.CheckForUpdatesItem.Name = ResourceStrings.GetString(-782311703);
		this.CheckForUpdatesItem.Size = new System.Drawing.Size(182, 22);
		this.CheckForUpdatesItem.Text = ResourceStrings.GetString(-782311923);
		this.CheckForUpdatesItem.Click += this.CheckForUpdates;
		this.TrackRemoveItem.Name = ResourceStrings.GetString(-782311457);
		this.TrackRemoveItem.Size = new System.Drawing.Size(182, 22);
		this.TrackRemoveItem.Text = ResourceStrings.GetString(-782311447);
		this.TrackRemoveItem.Visible = false;
		this.TrackRemoveItem.Click += this.RunMeasurementStep;
		this.TrackSeparator.Name = ResourceStrings.GetString(-782311720);
		this.TrackSeparator.Size = new System.Drawing.Size(179, 6);
		this.TrackMoveUpItem.DropDownItems.AddRange(new ToolStripItem[] { this.TrackMoveDownItem, this.TrackDuplicateItem, this.TrackPanItem });
		this.TrackMoveUpItem.Name = ResourceStrings.GetString(-782311666);
		this.TrackMoveUpItem.Size = new System.Drawing.Size(182, 22);
		this.TrackMoveUpItem.Text = ResourceStrings.GetString(-782311653);
		this.TrackMoveUpItem.Visible = false;
		this.TrackMoveDownItem.Name = ResourceStrings.GetString(-782311629);
		this.TrackMoveDownItem.Size = new System.Drawing.Size(190, 22);
		this.TrackMoveDownItem.Text = ResourceStrings.GetString(-782311607);
		this.TrackMoveDownItem.Click += this.RunDisplayStep;
		this.TrackDuplicateItem.Name = ResourceStrings.GetString(-782311570);
		this.TrackDuplicateItem.Size = new System.Drawing.Size(190, 22);
		this.TrackDuplicateItem.Text = ResourceStrings.GetString(-782311805);
		this.TrackDuplicateItem.Click += this.RunExportStep;
		this.TrackPanItem.Name = ResourceStrings.GetString(-782311773);
		this.TrackPanItem.Size = new System.Drawing.Size(190, 22);
		this.TrackPanItem.Text = ResourceStrings.GetString(-782311740);
		this.TrackPanItem.Click += this.RunAnalysisStep;
		this.TrackVolumeItem.Checked = true;
		this.TrackVolumeItem.CheckState = CheckState.Checked;
		this.TrackVolumeItem.Name = ResourceStrings.GetString(-782281331);
		this.TrackVolumeItem.Size = new System.Drawing.Size(185, 22);
		this.TrackVolumeItem.Text = ResourceStrings.GetString(-782281307);
		this.TrackVolumeItem.Click += this.ToggleNoiseCompensation;
		this.TrackPropertiesItem.Name = ResourceStrings.GetString(-782281285);
		this.TrackPropertiesItem.Size = new System.Drawing.Size(185, 22);
		this.TrackPropertiesItem.Text = ResourceStrings.GetString(-782281055);
		this.TrackPropertiesItem.Click += this.RefreshView;
		this.TimelineContextMenu.Items.AddRange(new ToolStripItem[] { this.TrackVolumeItem, this.TrackPropertiesItem, this.TimelineSeparator, this.TimelineZoomFitItem });
		this.TimelineContextMenu.Name = ResourceStrings.GetString(-782281264);
		this.TimelineContextMenu.Size = new System.Drawing.Size(186, 76);
		this.TimelineContextMenu.Text = ResourceStrings.GetString(-782281233);
		this.TimelineContextMenu.Opened += delegate (object a, EventArgs b)
		{
			try
			{
				this.TrackVolumeItem.Checked = waveView.NoiseCompensation;
				this.TrackPropertiesItem.Visible = clsStimulus.IsZircon(currentWave.Receiver);
			}
			catch (Exception exception)
			{
				ExceptionHandler.HandleException(exception);
			}
		};
		this.TimelineSeparator.Name = ResourceStrings.GetString(-782281220);
		this.TimelineSeparator.Size = new System.Drawing.Size(182, 6);
		this.TimelineZoomFitItem.Name = ResourceStrings.GetString(-782281454);
		this.TimelineZoomFitItem.Size = new System.Drawing.Size(185, 22);
		this.TimelineZoomFitItem.Text = ResourceStrings.GetString(-782280436);
		this.TimelineZoomFitItem.Click += this.ResetScale;
		this.StatusContextMenu.Items.AddRange(new ToolStripItem[] { this.ContextFadeInItem, this.CutItem, this.RecentFilesSeparator, this.SaveAsItem, this.ContextSelectAllItem, this.ZoomSeparator, this.ContextCutItem });
		this.StatusContextMenu.Name = ResourceStrings.GetString(-782281430);
		this.StatusContextMenu.Size = new System.Drawing.Size(153, 126);
		this.StatusContextMenu.Text = ResourceStrings.GetString(-782281413);
		this.StatusContextMenu.Opened += delegate (object a, EventArgs b)
		{
			try
			{
				foreach (ToolStripMenuItem item1 in this.ContextFadeInItem.DropDownItems)
				{
					item1.Checked = waveView.FFTWindow == Convert.ToInt16(item1.Tag);
				}
				foreach (ToolStripMenuItem item2 in this.CutItem.DropDownItems)
				{
					item2.Checked = Convert.ToInt32(item2.Tag) == waveView.Smooth;
				}
				this.CutItem.Checked = (waveView.Smooth != 0);
				this.RecentFilesMenu.Checked = waveView.YScaleType == YAxis.YAxisScaleType.Lin;
				this.ExportItem.Checked = waveView.YScaleType == YAxis.YAxisScaleType.Mag;
				this.ImportItem.Checked = waveView.YScaleType == YAxis.YAxisScaleType.Absolute_Percentage;
				this.PrintItem.Checked = waveView.YScaleType == YAxis.YAxisScaleType.Bel;
				this.ContextSelectAllItem.Enabled = (waveView.YScaleType != YAxis.YAxisScaleType.Lin);
				this.ContextCopyItem.Checked = ((waveView.XScaleType == XAxis.XAxisScaleType.Lin) || (waveView.XScaleType == XAxis.XAxisScaleType.Ms));
				this.ContextPasteItem.Checked = waveView.XScaleType == XAxis.XAxisScaleType.Log;
				this.ContextDeleteItem.Checked = waveView.XScaleType == XAxis.XAxisScaleType.Hz;
			}
			catch (Exception exception)
			{
				ExceptionHandler.HandleException(exception);
			}
		};
		this.StatusStrip.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.StatusStrip.Items.AddRange(new ToolStripItem[] { this.PositionStatusLabel, this.LengthStatusLabel, this.SelectionLabel, this.FormatStatusLabel, this.MessageStatusLabel, this.ModifiedLabel });
		this.StatusStrip.Location = new System.Drawing.Point(0, 500);
		this.StatusStrip.Name = ResourceStrings.GetString(-782346299);
		this.StatusStrip.Size = new System.Drawing.Size(869, 22);
		this.StatusStrip.TabIndex = 17;
		this.PositionStatusLabel.AutoSize = false;
		this.PositionStatusLabel.BorderSides = ToolStripStatusLabelBorderSides.All;
		this.PositionStatusLabel.BorderStyle = Border3DStyle.SunkenOuter;
		this.PositionStatusLabel.Margin = new Padding(0);
		this.PositionStatusLabel.Name = ResourceStrings.GetString(-782281398);
		this.PositionStatusLabel.Size = new System.Drawing.Size(201, 22);
		this.PositionStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.LengthStatusLabel.AutoSize = false;
		this.LengthStatusLabel.BorderSides = ToolStripStatusLabelBorderSides.All;
		this.LengthStatusLabel.BorderStyle = Border3DStyle.SunkenOuter;
		this.LengthStatusLabel.Margin = new Padding(0);
		this.LengthStatusLabel.Name = ResourceStrings.GetString(-782281373);
		this.LengthStatusLabel.Size = new System.Drawing.Size(100, 22);
		this.SelectionLabel.AutoSize = false;
		this.SelectionLabel.BorderSides = ToolStripStatusLabelBorderSides.All;
		this.SelectionLabel.BorderStyle = Border3DStyle.SunkenOuter;
		this.SelectionLabel.Margin = new Padding(0);
		this.SelectionLabel.Name = ResourceStrings.GetString(-782281347);
		this.SelectionLabel.Size = new System.Drawing.Size(201, 22);
		this.SelectionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.FormatStatusLabel.AutoSize = false;
		this.FormatStatusLabel.BorderSides = ToolStripStatusLabelBorderSides.All;
		this.FormatStatusLabel.BorderStyle = Border3DStyle.SunkenOuter;
		this.FormatStatusLabel.Margin = new Padding(0);
		this.FormatStatusLabel.Name = ResourceStrings.GetString(-782281580);
		this.FormatStatusLabel.Size = new System.Drawing.Size(200, 22);
		this.FormatStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.MessageStatusLabel.AutoSize = false;
		this.MessageStatusLabel.BorderSides = ToolStripStatusLabelBorderSides.All;
		this.MessageStatusLabel.BorderStyle = Border3DStyle.SunkenOuter;
		this.MessageStatusLabel.Margin = new Padding(0);
		this.MessageStatusLabel.Name = ResourceStrings.GetString(-782361594);
		this.MessageStatusLabel.Size = new System.Drawing.Size(63, 22);
		this.MessageStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.ModifiedLabel.AutoSize = false;
		this.ModifiedLabel.BorderSides = ToolStripStatusLabelBorderSides.All;
		this.ModifiedLabel.BorderStyle = Border3DStyle.SunkenOuter;
		this.ModifiedLabel.Margin = new Padding(0);
		this.ModifiedLabel.Name = ResourceStrings.GetString(-782281567);
		this.ModifiedLabel.Size = new System.Drawing.Size(63, 22);
		this.ModifiedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.PrintContextMenu.Items.AddRange(new ToolStripItem[] { this.PrintPreviewContextItem, this.PrintSetupContextItem, this.PrintCancelContextItem, this.ProgressMenuItem });
		this.PrintContextMenu.Name = ResourceStrings.GetString(-782280363);
		this.PrintContextMenu.ShowCheckMargin = true;
		this.PrintContextMenu.ShowImageMargin = false;
		this.PrintContextMenu.Size = new System.Drawing.Size(145, 92);
		this.PrintContextMenu.Text = ResourceStrings.GetString(-782280352);
		this.PrintContextMenu.Opened += this.UpdateXAxisMenuState;
		this.PrintPreviewContextItem.Checked = true;
		this.PrintPreviewContextItem.CheckState = CheckState.Checked;
		this.PrintPreviewContextItem.Name = ResourceStrings.GetString(-782281530);
		this.PrintPreviewContextItem.Size = new System.Drawing.Size(144, 22);
		this.PrintPreviewContextItem.Text = ResourceStrings.GetString(-782280508);
		this.PrintPreviewContextItem.Click += this.SetLinearXScale;
		this.PrintSetupContextItem.Name = ResourceStrings.GetString(-782281505);
		this.PrintSetupContextItem.Size = new System.Drawing.Size(144, 22);
		this.PrintSetupContextItem.Text = ResourceStrings.GetString(-782280457);
		this.PrintSetupContextItem.Click += this.SetLogXScale;
		this.PrintCancelContextItem.Name = ResourceStrings.GetString(-782281483);
		this.PrintCancelContextItem.Size = new System.Drawing.Size(144, 22);
		this.PrintCancelContextItem.Text = ResourceStrings.GetString(-782280665);
		this.PrintCancelContextItem.Click += this.SetOctaveXScale;
		this.ProgressMenuItem.Name = ResourceStrings.GetString(-782281717);
		this.ProgressMenuItem.Size = new System.Drawing.Size(144, 22);
		this.ProgressMenuItem.Text = ResourceStrings.GetString(-782281696);
		this.ProgressMenuItem.Visible = false;
		this.ProgressMenuItem.Click += this.ToggleXAxisOffset;
		this.HelpProvider.HelpNamespace = ResourceStrings.GetString(-782344702);
		this.SaveDialog.DefaultExt = ResourceStrings.GetString(-782351597);
		this.IconImageList.ImageStream = (ImageListStreamer)manager1.GetObject(ResourceStrings.GetString(-782281670));
		this.IconImageList.TransparentColor = System.Drawing.Color.FromArgb(0xff, 0, 0xff);
		this.IconImageList.Images.SetKeyName(0, ResourceStrings.GetString(-782279319));
		this.IconImageList.Images.SetKeyName(1, ResourceStrings.GetString(-782279301));
		this.IconImageList.Images.SetKeyName(2, ResourceStrings.GetString(-782279551));
		this.IconImageList.Images.SetKeyName(3, ResourceStrings.GetString(-782279533));
		this.IconImageList.Images.SetKeyName(4, ResourceStrings.GetString(-782279513));
		this.IconImageList.Images.SetKeyName(5, ResourceStrings.GetString(-782279498));
		this.IconImageList.Images.SetKeyName(6, ResourceStrings.GetString(-782279004));
		this.IconImageList.Images.SetKeyName(7, ResourceStrings.GetString(-782314932));
		this.IconImageList.Images.SetKeyName(8, ResourceStrings.GetString(-782314905));
		this.ToolbarContextMenu.Items.AddRange(new ToolStripItem[] { this.ToolbarPlayItem, this.ToolbarSeparator1, this.ToolbarRewindItem, this.ToolbarSeparator2, this.ToolbarSelectItem, this.ToolbarCursorItem, this.ToolbarSeparator3, this.ToolbarUndoItem });
		this.ToolbarContextMenu.Name = ResourceStrings.GetString(-782281430);
		this.ToolbarContextMenu.Size = new System.Drawing.Size(162, 132);
		this.ToolbarContextMenu.Text = ResourceStrings.GetString(-782281647);
		this.ToolbarContextMenu.Opened += delegate (object a, EventArgs b)
		{
			try
			{
				foreach (ToolStripMenuItem item1 in this.ToolbarPlayItem.DropDownItems)
				{
					item1.Checked = Convert.ToInt32(item1.Tag) == waveView.Smooth;
				}
				this.ToolbarPlayItem.Checked = (waveView.Smooth != 0);
				this.ToolbarRewindItem.Checked = waveView.UnwrappedPhase;
				this.ToolbarSelectItem.Checked = waveView.Phase == ViewHandler.PhaseType.Delay;
				this.ToolbarCursorItem.Checked = waveView.Phase == ViewHandler.PhaseType.GroupDelay;
				this.ToolbarRedoItem.Checked = ((waveView.XScaleType == XAxis.XAxisScaleType.Lin) || (waveView.XScaleType == XAxis.XAxisScaleType.Ms));
				this.ToolbarSaveItem.Checked = waveView.XScaleType == XAxis.XAxisScaleType.Log;
				this.ToolbarOpenItem.Checked = waveView.XScaleType == XAxis.XAxisScaleType.Hz;
			}
			catch (Exception exception)
			{
				ExceptionHandler.HandleException(exception);
			}
		};
		this.ToolbarPlayItem.DropDownItems.AddRange(new ToolStripItem[] { this.ToolbarStopItem, this.ToolbarPauseItem, this.ToolbarRecordItem, this.ToolbarLoopItem, this.ToolbarZoomInItem, this.ToolbarZoomOutItem, this.ToolbarFitItem });
		this.ToolbarPlayItem.Name = ResourceStrings.GetString(-782281618);
		this.ToolbarPlayItem.Size = new System.Drawing.Size(161, 22);
		this.ToolbarPlayItem.Text = ResourceStrings.GetString(-782280124);
		this.ToolbarStopItem.Checked = true;
		this.ToolbarStopItem.CheckState = CheckState.Checked;
		this.ToolbarStopItem.Name = ResourceStrings.GetString(-782281849);
		this.ToolbarStopItem.Size = new System.Drawing.Size(131, 22);
		this.ToolbarStopItem.Tag = ResourceStrings.GetString(-782349584);
		this.ToolbarStopItem.Text = ResourceStrings.GetString(-782356291);
		this.ToolbarStopItem.Click += this.SetSmoothing;
		this.ToolbarPauseItem.Name = ResourceStrings.GetString(-782281832);
		this.ToolbarPauseItem.Size = new System.Drawing.Size(131, 22);
		this.ToolbarPauseItem.Tag = ResourceStrings.GetString(-782348194);
		this.ToolbarPauseItem.Text = ResourceStrings.GetString(-782309436);
		this.ToolbarPauseItem.Click += this.SetSmoothing;
		this.ToolbarRecordItem.Name = ResourceStrings.GetString(-782281794);
		this.ToolbarRecordItem.Size = new System.Drawing.Size(131, 22);
		this.ToolbarRecordItem.Tag = ResourceStrings.GetString(-782348218);
		this.ToolbarRecordItem.Text = ResourceStrings.GetString(-782309126);
		this.ToolbarRecordItem.Click += this.SetSmoothing;
		this.ToolbarLoopItem.Name = ResourceStrings.GetString(-782281772);
		this.ToolbarLoopItem.Size = new System.Drawing.Size(131, 22);
		this.ToolbarLoopItem.Tag = ResourceStrings.GetString(-782348242);
		this.ToolbarLoopItem.Text = ResourceStrings.GetString(-782309376);
		this.ToolbarLoopItem.Click += this.SetSmoothing;
		this.ToolbarZoomInItem.Name = ResourceStrings.GetString(-782281750);
		this.ToolbarZoomInItem.Size = new System.Drawing.Size(131, 22);
		this.ToolbarZoomInItem.Tag = ResourceStrings.GetString(-782348058);
		this.ToolbarZoomInItem.Text = ResourceStrings.GetString(-782309354);
		this.ToolbarZoomInItem.Click += this.SetSmoothing;
		this.ToolbarZoomOutItem.Name = ResourceStrings.GetString(-782281984);
		this.ToolbarZoomOutItem.Size = new System.Drawing.Size(131, 22);
		this.ToolbarZoomOutItem.Tag = ResourceStrings.GetString(-782304045);
		this.ToolbarZoomOutItem.Text = ResourceStrings.GetString(-782309348);
		this.ToolbarZoomOutItem.Click += this.SetSmoothing;
		this.ToolbarFitItem.Name = ResourceStrings.GetString(-782281945);
		this.ToolbarFitItem.Size = new System.Drawing.Size(131, 22);
		this.ToolbarFitItem.Tag = ResourceStrings.GetString(-782347761);
		this.ToolbarFitItem.Text = ResourceStrings.GetString(-782309341);
		this.ToolbarFitItem.Click += this.SetSmoothing;
		this.ToolbarSeparator1.Name = ResourceStrings.GetString(-782281926);
		this.ToolbarSeparator1.Size = new System.Drawing.Size(158, 6);
		this.ToolbarRewindItem.Name = ResourceStrings.GetString(-782281899);
		this.ToolbarRewindItem.Size = new System.Drawing.Size(161, 22);
		this.ToolbarRewindItem.Text = ResourceStrings.GetString(-782281878);
		this.ToolbarRewindItem.Click += delegate (object a, EventArgs b)
		{
			try
			{
				waveView.UnwrappedPhase = !waveView.UnwrappedPhase;
				this.ToolbarRewindItem.Checked = waveView.UnwrappedPhase;
				ReprocessAndRefresh();
			}
			catch (Exception exception)
			{
				ExceptionHandler.HandleException(exception);
			}
		};
		this.ToolbarSeparator2.Name = ResourceStrings.GetString(-782281861);
		this.ToolbarSeparator2.Size = new System.Drawing.Size(158, 6);
		this.ToolbarSelectItem.Name = ResourceStrings.GetString(-782282085);
		this.ToolbarSelectItem.Size = new System.Drawing.Size(161, 22);
		this.ToolbarSelectItem.Text = ResourceStrings.GetString(-782282063);
		this.ToolbarSelectItem.Click += delegate (object a, EventArgs b)
		{
			try
			{
				if (waveView.Phase == ViewHandler.PhaseType.Delay)
				{
					this.ToolbarSelectItem.Checked = false;
					waveView.Phase = ViewHandler.PhaseType.None;
				}
				else
				{
					this.ToolbarSelectItem.Checked = true;
					this.ToolbarCursorItem.Checked = false;
					waveView.Phase = ViewHandler.PhaseType.Delay;
				}
				ReprocessAndRefresh();
			}
			catch (Exception exception)
			{
				ExceptionHandler.HandleException(exception);
			}
		};
		this.ToolbarCursorItem.Name = ResourceStrings.GetString(-782282038);
		this.ToolbarCursorItem.Size = new System.Drawing.Size(161, 22);
		this.ToolbarCursorItem.Text = ResourceStrings.GetString(-782282013);
		this.ToolbarCursorItem.Click += this.TogglePhaseReverse;
		this.ToolbarSeparator3.Name = ResourceStrings.GetString(-782316951);
		this.ToolbarSeparator3.Size = new System.Drawing.Size(158, 6);
		this.ToolbarUndoItem.DropDownItems.AddRange(new ToolStripItem[] { this.ToolbarRedoItem, this.ToolbarSaveItem, this.ToolbarOpenItem });
		this.ToolbarUndoItem.Name = ResourceStrings.GetString(-782281985);
		this.ToolbarUndoItem.Size = new System.Drawing.Size(161, 22);
		this.ToolbarUndoItem.Text = ResourceStrings.GetString(-782280553);
		this.ToolbarRedoItem.Name = ResourceStrings.GetString(-782282221);
		this.ToolbarRedoItem.Size = new System.Drawing.Size(118, 22);
		this.ToolbarRedoItem.Text = ResourceStrings.GetString(-782280508);
		this.ToolbarRedoItem.Click += this.SetLinearXScale;
		this.ToolbarSaveItem.Name = ResourceStrings.GetString(-782282191);
		this.ToolbarSaveItem.Size = new System.Drawing.Size(118, 22);
		this.ToolbarSaveItem.Text = ResourceStrings.GetString(-782280457);
		this.ToolbarSaveItem.Click += this.SetLogXScale;
		this.ToolbarOpenItem.Name = ResourceStrings.GetString(-782282148);
		this.ToolbarOpenItem.Size = new System.Drawing.Size(118, 22);
		this.ToolbarOpenItem.Text = ResourceStrings.GetString(-782280665);
		this.ToolbarOpenItem.Click += this.SetOctaveXScale;
		this.HorizontalScrollBar.Cursor = Cursors.Default;
		this.HorizontalScrollBar.Enabled = false;
		this.HorizontalScrollBar.LargeChange = 1;
		this.HorizontalScrollBar.Location = new System.Drawing.Point(0x2a, 0x1a8);
		this.HorizontalScrollBar.Maximum = 1;
		this.HorizontalScrollBar.Name = ResourceStrings.GetString(-782282117);
		this.HorizontalScrollBar.RightToLeft = RightToLeft.No;
		this.HorizontalScrollBar.Size = new System.Drawing.Size(0x243, 17);
		this.HorizontalScrollBar.TabIndex = 11;
		this.HorizontalScrollBar.TabStop = true;
		this.HorizontalScrollBar.ValueChanged += this.OnScrollChanged;
		this.StopButton.AutoSize = false;
		this.StopButton.Image = (System.Drawing.Image)manager1.GetObject(ResourceStrings.GetString(-782307807));
		this.StopButton.ImageScaling = ToolStripItemImageScaling.None;
		this.StopButton.Name = ResourceStrings.GetString(-782307782);
		this.StopButton.Size = new System.Drawing.Size(0x1f, 0x1f);
		this.StopButton.Tag = ResourceStrings.GetString(-782314905);
		this.StopButton.TextImageRelation = TextImageRelation.ImageAboveText;
		this.StopButton.ToolTipText = ResourceStrings.GetString(-782339024);
		this.StopButton.Click += this.OnStopPlayback;
		this.ToolButtonStop.AutoSize = false;
		this.ToolButtonStop.AutoToolTip = false;
		this.ToolButtonStop.DisplayStyle = ToolStripItemDisplayStyle.None;
		this.ToolButtonStop.Enabled = false;
		this.ToolButtonStop.Image = (System.Drawing.Image)manager1.GetObject(ResourceStrings.GetString(-782282356));
		this.ToolButtonStop.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.ToolButtonStop.Name = ResourceStrings.GetString(-782346812);
		this.ToolButtonStop.Size = new System.Drawing.Size(10, 0x1f);
		this.ToolButtonStop.Tag = ResourceStrings.GetString(-782278988);
		this.ToolButtonStop.Text = ResourceStrings.GetString(-782346812);
		this.PlayButton.AutoSize = false;
		this.PlayButton.Image = (System.Drawing.Image)manager1.GetObject(ResourceStrings.GetString(-782307647));
		this.PlayButton.ImageScaling = ToolStripItemImageScaling.None;
		this.PlayButton.Name = ResourceStrings.GetString(-782307622);
		this.PlayButton.Size = new System.Drawing.Size(0x1f, 0x1f);
		this.PlayButton.Tag = ResourceStrings.GetString(-782314932);
		this.PlayButton.TextImageRelation = TextImageRelation.ImageAboveText;
		this.PlayButton.ToolTipText = ResourceStrings.GetString(-782359878);
		this.PlayButton.Click += delegate { this.StartPlayback(); };
		this.PressureViewButton.AutoSize = false;
		this.PressureViewButton.Image = (System.Drawing.Image)manager1.GetObject(ResourceStrings.GetString(-782282335));
		this.PressureViewButton.ImageScaling = ToolStripItemImageScaling.None;
		this.PressureViewButton.Name = ResourceStrings.GetString(-782282311);
		this.PressureViewButton.Size = new System.Drawing.Size(0x1f, 0x1f);
		this.PressureViewButton.Tag = ResourceStrings.GetString(-782279319);
		this.PressureViewButton.TextImageRelation = TextImageRelation.ImageAboveText;
		this.PressureViewButton.ToolTipText = ResourceStrings.GetString(-782322505);
		this.PressureViewButton.Click += this.ShowPressureView;
		this.ToolButtonLoop.AutoSize = false;
		this.ToolButtonLoop.Image = (System.Drawing.Image)manager1.GetObject(ResourceStrings.GetString(-782315160));
		this.ToolButtonLoop.ImageScaling = ToolStripItemImageScaling.None;
		this.ToolButtonLoop.Name = ResourceStrings.GetString(-782346651);
		this.ToolButtonLoop.Size = new System.Drawing.Size(0x1f, 0x1f);
		this.ToolButtonLoop.Tag = ResourceStrings.GetString(-782346455);
		this.ToolButtonLoop.TextImageRelation = TextImageRelation.ImageAboveText;
		this.ToolButtonLoop.ToolTipText = ResourceStrings.GetString(-782282281);
		this.ToolButtonLoop.Click += this.CloseWaveAndOpenNew;
		this.DecayViewButton.AutoSize = false;
		this.DecayViewButton.Image = (System.Drawing.Image)manager1.GetObject(ResourceStrings.GetString(-782282268));
		this.DecayViewButton.ImageScaling = ToolStripItemImageScaling.None;
		this.DecayViewButton.Name = ResourceStrings.GetString(-782282242);
		this.DecayViewButton.Size = new System.Drawing.Size(0x1f, 0x1f);
		this.DecayViewButton.Tag = ResourceStrings.GetString(-782279533);
		this.DecayViewButton.TextImageRelation = TextImageRelation.ImageAboveText;
		this.DecayViewButton.ToolTipText = ResourceStrings.GetString(-782282482);
		this.DecayViewButton.Click += this.ShowDecayView;
		this.EtcViewButton.AutoSize = false;
		this.EtcViewButton.Image = (System.Drawing.Image)manager1.GetObject(ResourceStrings.GetString(-782282468));
		this.EtcViewButton.ImageScaling = ToolStripItemImageScaling.None;
		this.EtcViewButton.Name = ResourceStrings.GetString(-782282456);
		this.EtcViewButton.Size = new System.Drawing.Size(0x1f, 0x1f);
		this.EtcViewButton.Tag = ResourceStrings.GetString(-782279301);
		this.EtcViewButton.TextImageRelation = TextImageRelation.ImageAboveText;
		this.EtcViewButton.ToolTipText = ResourceStrings.GetString(-782282438);
		this.EtcViewButton.Click += this.ShowEtcView;
		this.PrintWaveButton.AutoSize = false;
		this.PrintWaveButton.Image = (System.Drawing.Image)manager1.GetObject(ResourceStrings.GetString(-782316215));
		this.PrintWaveButton.ImageScaling = ToolStripItemImageScaling.None;
		this.PrintWaveButton.Name = ResourceStrings.GetString(-782346848);
		this.PrintWaveButton.Size = new System.Drawing.Size(0x1f, 0x1f);
		this.PrintWaveButton.Tag = ResourceStrings.GetString(-782346409);
		this.PrintWaveButton.TextImageRelation = TextImageRelation.ImageAboveText;
		this.PrintWaveButton.ToolTipText = ResourceStrings.GetString(-782282414);
		this.PrintWaveButton.Click += this.PrintWave;
		this.ForwardViewButton.AutoSize = false;
		this.ForwardViewButton.Image = (System.Drawing.Image)manager1.GetObject(ResourceStrings.GetString(-782282400));
		this.ForwardViewButton.ImageScaling = ToolStripItemImageScaling.None;
		this.ForwardViewButton.Name = ResourceStrings.GetString(-782282376);
		this.ForwardViewButton.Size = new System.Drawing.Size(0x1f, 0x1f);
		this.ForwardViewButton.Tag = ResourceStrings.GetString(-782279551);
		this.ForwardViewButton.TextImageRelation = TextImageRelation.ImageAboveText;
		this.ForwardViewButton.ToolTipText = ResourceStrings.GetString(-782282602);
		this.ForwardViewButton.Click += this.ShowForwardView;
		this.SaveButton.AutoSize = false;
		this.SaveButton.Image = (System.Drawing.Image)manager1.GetObject(ResourceStrings.GetString(-782346711));
		this.SaveButton.ImageScaling = ToolStripItemImageScaling.None;
		this.SaveButton.Name = ResourceStrings.GetString(-782346686);
		this.SaveButton.Size = new System.Drawing.Size(0x1f, 0x1f);
		this.SaveButton.Tag = ResourceStrings.GetString(-782346432);
		this.SaveButton.TextImageRelation = TextImageRelation.ImageAboveText;
		this.SaveButton.ToolTipText = ResourceStrings.GetString(-782310483);
		this.SaveButton.Click += this.CloseWave;
		this.OpenWaveButton.AutoSize = false;
		this.OpenWaveButton.Image = (System.Drawing.Image)manager1.GetObject(ResourceStrings.GetString(-782346526));
		this.OpenWaveButton.ImageScaling = ToolStripItemImageScaling.None;
		this.OpenWaveButton.Name = ResourceStrings.GetString(-782346497);
		this.OpenWaveButton.Size = new System.Drawing.Size(0x1f, 0x1f);
		this.OpenWaveButton.Tag = ResourceStrings.GetString(-782282570);
		this.OpenWaveButton.TextImageRelation = TextImageRelation.ImageAboveText;
		this.OpenWaveButton.ToolTipText = ResourceStrings.GetString(-782344591);
		this.OpenWaveButton.Click += this.OpenWaveFiles;
		this.NewWaveButton.AutoSize = false;
		this.NewWaveButton.Image = (System.Drawing.Image)manager1.GetObject(ResourceStrings.GetString(-782282563));
		this.NewWaveButton.ImageScaling = ToolStripItemImageScaling.None;
		this.NewWaveButton.Name = ResourceStrings.GetString(-782282551);
		this.NewWaveButton.Size = new System.Drawing.Size(0x1f, 0x1f);
		this.NewWaveButton.Tag = ResourceStrings.GetString(-782282533);
		this.NewWaveButton.TextImageRelation = TextImageRelation.ImageAboveText;
		this.NewWaveButton.ToolTipText = ResourceStrings.GetString(-782282527);
		this.NewWaveButton.Click += this.CreateNewWave;
		this.MainToolStrip.CanOverflow = false;
		this.MainToolStrip.ImageList = this.ToolStripImageList;
		this.MainToolStrip.Items.AddRange(new ToolStripItem[] { this.NewWaveButton, this.OpenWaveButton, this.SaveButton, this.PrintWaveButton, this.ToolButtonLoop, this.ToolButtonStop, this.PressureViewButton, this.EtcViewButton, this.ForwardViewButton, this.DecayViewButton, this.SpectrumViewButton, this.PhaseViewButton, this.ToolButtonOpen, this.WaterfallButton, this.DirectivityPlotButton, this.ResultsButton, this.ProjectButton, this.ToolButtonSelectAll, this.PreviousFilterButton, this.FilterButton, this.NextFilterButton, this.ToolButtonReverse, this.ZoomInButton, this.ZoomOutButton, this.ShowAllButton, this.AutoScaleButton, this.ToolButtonExport, this.RtaButton, this.MeasurementWindowButton, this.PlayButton, this.StopButton });
		this.MainToolStrip.Location = new System.Drawing.Point(0, 0x18);
		this.MainToolStrip.Name = ResourceStrings.GetString(-782282498);
		this.MainToolStrip.Size = new System.Drawing.Size(0x365, 0x22);
		this.MainToolStrip.TabIndex = 0x10;
		this.ToolStripImageList.ImageStream = (ImageListStreamer)manager1.GetObject(ResourceStrings.GetString(-782282751));
		this.ToolStripImageList.TransparentColor = System.Drawing.Color.FromArgb(0xff, 0, 0xff);
		this.ToolStripImageList.Images.SetKeyName(0, ResourceStrings.GetString(-782279319));
		this.ToolStripImageList.Images.SetKeyName(1, ResourceStrings.GetString(-782279301));
		this.ToolStripImageList.Images.SetKeyName(2, ResourceStrings.GetString(-782279551));
		this.ToolStripImageList.Images.SetKeyName(3, ResourceStrings.GetString(-782279533));
		this.ToolStripImageList.Images.SetKeyName(4, ResourceStrings.GetString(-782279513));
		this.ToolStripImageList.Images.SetKeyName(5, ResourceStrings.GetString(-782279498));
		this.ToolStripImageList.Images.SetKeyName(6, ResourceStrings.GetString(-782279004));
		this.ToolStripImageList.Images.SetKeyName(7, ResourceStrings.GetString(-782314932));
		this.ToolStripImageList.Images.SetKeyName(8, ResourceStrings.GetString(-782314905));
		this.SpectrumViewButton.AutoSize = false;
		this.SpectrumViewButton.Image = (System.Drawing.Image)manager1.GetObject(ResourceStrings.GetString(-782282717));
		this.SpectrumViewButton.ImageScaling = ToolStripItemImageScaling.None;
		this.SpectrumViewButton.Name = ResourceStrings.GetString(-782282695);
		this.SpectrumViewButton.Size = new System.Drawing.Size(0x1f, 0x1f);
		this.SpectrumViewButton.Tag = ResourceStrings.GetString(-782282667);
		this.SpectrumViewButton.TextImageRelation = TextImageRelation.ImageAboveText;
		this.SpectrumViewButton.ToolTipText = ResourceStrings.GetString(-782282661);
		this.SpectrumViewButton.Click += this.ShowSpectrumView;
		this.PhaseViewButton.AutoSize = false;
		this.PhaseViewButton.Image = (System.Drawing.Image)manager1.GetObject(ResourceStrings.GetString(-782282640));
		this.PhaseViewButton.ImageScaling = ToolStripItemImageScaling.None;
		this.PhaseViewButton.Name = ResourceStrings.GetString(-782274678);
		this.PhaseViewButton.Size = new System.Drawing.Size(0x1f, 0x1f);
		this.PhaseViewButton.Tag = ResourceStrings.GetString(-782274662);
		this.PhaseViewButton.TextImageRelation = TextImageRelation.ImageAboveText;
		this.PhaseViewButton.ToolTipText = ResourceStrings.GetString(-782274656);
		this.PhaseViewButton.Click += this.ShowPhaseView;
		this.ToolButtonOpen.AutoSize = false;
		this.ToolButtonOpen.AutoToolTip = false;
		this.ToolButtonOpen.DisplayStyle = ToolStripItemDisplayStyle.None;
		this.ToolButtonOpen.Enabled = false;
		this.ToolButtonOpen.Image = (System.Drawing.Image)manager1.GetObject(ResourceStrings.GetString(-782274627));
		this.ToolButtonOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.ToolButtonOpen.Name = ResourceStrings.GetString(-782341855);
		this.ToolButtonOpen.Size = new System.Drawing.Size(10, 0x1f);
		this.ToolButtonOpen.Tag = ResourceStrings.GetString(-782278988);
		this.ToolButtonOpen.Text = ResourceStrings.GetString(-782341855);
		this.WaterfallButton.AutoSize = false;
		this.WaterfallButton.Image = (System.Drawing.Image)manager1.GetObject(ResourceStrings.GetString(-782274594));
		this.WaterfallButton.ImageScaling = ToolStripItemImageScaling.None;
		this.WaterfallButton.Name = ResourceStrings.GetString(-782274582);
		this.WaterfallButton.Size = new System.Drawing.Size(0x1f, 0x1f);
		this.WaterfallButton.Tag = ResourceStrings.GetString(-782274564);
		this.WaterfallButton.TextImageRelation = TextImageRelation.ImageAboveText;
		this.WaterfallButton.ToolTipText = ResourceStrings.GetString(-782274814);
		this.WaterfallButton.Click += this.OpenWaterfall;
		this.DirectivityPlotButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
		this.DirectivityPlotButton.Image = (System.Drawing.Image)manager1.GetObject(ResourceStrings.GetString(-782274781));
		this.DirectivityPlotButton.ImageScaling = ToolStripItemImageScaling.None;
		this.DirectivityPlotButton.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.DirectivityPlotButton.Name = ResourceStrings.GetString(-782274757);
		this.DirectivityPlotButton.Size = new System.Drawing.Size(0x1c, 0x1f);
		this.DirectivityPlotButton.Tag = ResourceStrings.GetString(-782274743);
		this.DirectivityPlotButton.Text = ResourceStrings.GetString(-782312647);
		this.DirectivityPlotButton.ToolTipText = ResourceStrings.GetString(-782274725);
		this.DirectivityPlotButton.Click += this.OpenDirectivityPlot;
		this.ResultsButton.AutoSize = false;
		this.ResultsButton.Image = (System.Drawing.Image)manager1.GetObject(ResourceStrings.GetString(-782312887));
		this.ResultsButton.ImageScaling = ToolStripItemImageScaling.None;
		this.ResultsButton.Name = ResourceStrings.GetString(-782316023);
		this.ResultsButton.Size = new System.Drawing.Size(0x1f, 0x1f);
		this.ResultsButton.Tag = ResourceStrings.GetString(-782316130);
		this.ResultsButton.TextImageRelation = TextImageRelation.ImageAboveText;
		this.ResultsButton.ToolTipText = ResourceStrings.GetString(-782274702);
		this.ResultsButton.Click += this.OpenResults;
		this.ProjectButton.AutoSize = false;
		this.ProjectButton.Image = (System.Drawing.Image)manager1.GetObject(ResourceStrings.GetString(-782312897));
		this.ProjectButton.ImageScaling = ToolStripItemImageScaling.None;
		this.ProjectButton.Name = ResourceStrings.GetString(-782315783);
		this.ProjectButton.Size = new System.Drawing.Size(0x1f, 0x1f);
		this.ProjectButton.Tag = ResourceStrings.GetString(-782316150);
		this.ProjectButton.TextImageRelation = TextImageRelation.ImageAboveText;
		this.ProjectButton.ToolTipText = ResourceStrings.GetString(-782274921);
		this.ProjectButton.Click += this.OpenProject;
		this.ToolButtonSelectAll.AutoSize = false;
		this.ToolButtonSelectAll.AutoToolTip = false;
		this.ToolButtonSelectAll.DisplayStyle = ToolStripItemDisplayStyle.None;
		this.ToolButtonSelectAll.Enabled = false;
		this.ToolButtonSelectAll.Image = (System.Drawing.Image)manager1.GetObject(ResourceStrings.GetString(-782274900));
		this.ToolButtonSelectAll.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.ToolButtonSelectAll.Name = ResourceStrings.GetString(-782312753);
		this.ToolButtonSelectAll.Size = new System.Drawing.Size(10, 0x1f);
		this.ToolButtonSelectAll.Tag = ResourceStrings.GetString(-782278988);
		this.ToolButtonSelectAll.Text = ResourceStrings.GetString(-782312753);
		this.PreviousFilterButton.AutoSize = false;
		this.PreviousFilterButton.Image = (System.Drawing.Image)manager1.GetObject(ResourceStrings.GetString(-782312518));
		this.PreviousFilterButton.ImageScaling = ToolStripItemImageScaling.None;
		this.PreviousFilterButton.Name = ResourceStrings.GetString(-782315882);
		this.PreviousFilterButton.Size = new System.Drawing.Size(0x1f, 0x1f);
		this.PreviousFilterButton.Tag = ResourceStrings.GetString(-782312489);
		this.PreviousFilterButton.TextImageRelation = TextImageRelation.ImageAboveText;
		this.PreviousFilterButton.ToolTipText = ResourceStrings.GetString(-782317668);
		this.PreviousFilterButton.Click += this.StepToPreviousFilter;
		this.FilterButton.AutoSize = false;
		this.FilterButton.Image = (System.Drawing.Image)manager1.GetObject(ResourceStrings.GetString(-782312486));
		this.FilterButton.ImageScaling = ToolStripItemImageScaling.None;
		this.FilterButton.Name = ResourceStrings.GetString(-782315879);
		this.FilterButton.Size = new System.Drawing.Size(0x1f, 0x1f);
		this.FilterButton.Tag = ResourceStrings.GetString(-782346371);
		this.FilterButton.TextImageRelation = TextImageRelation.ImageAboveText;
		this.FilterButton.ToolTipText = ResourceStrings.GetString(-782342770);
		this.FilterButton.Click += this.ShowFilterBandDialog;
		this.NextFilterButton.AutoSize = false;
		this.NextFilterButton.Image = (System.Drawing.Image)manager1.GetObject(ResourceStrings.GetString(-782312459));
		this.NextFilterButton.ImageScaling = ToolStripItemImageScaling.None;
		this.NextFilterButton.Name = ResourceStrings.GetString(-782315850);
		this.NextFilterButton.Size = new System.Drawing.Size(0x1f, 0x1f);
		this.NextFilterButton.Tag = ResourceStrings.GetString(-782312704);
		this.NextFilterButton.TextImageRelation = TextImageRelation.ImageAboveText;
		this.NextFilterButton.ToolTipText = ResourceStrings.GetString(-782317597);
		this.NextFilterButton.Click += this.StepToNextFilter;
		this.ToolButtonReverse.AutoSize = false;
		this.ToolButtonReverse.AutoToolTip = false;
		this.ToolButtonReverse.DisplayStyle = ToolStripItemDisplayStyle.None;
		this.ToolButtonReverse.Enabled = false;
		this.ToolButtonReverse.Image = (System.Drawing.Image)manager1.GetObject(ResourceStrings.GetString(-782274879));
		this.ToolButtonReverse.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.ToolButtonReverse.Name = ResourceStrings.GetString(-782313046);
		this.ToolButtonReverse.Size = new System.Drawing.Size(10, 0x1f);
		this.ToolButtonReverse.Tag = ResourceStrings.GetString(-782278988);
		this.ToolButtonReverse.Text = ResourceStrings.GetString(-782313046);
		this.ZoomInButton.AutoSize = false;
		this.ZoomInButton.Image = (System.Drawing.Image)manager1.GetObject(ResourceStrings.GetString(-782274846));
		this.ZoomInButton.ImageScaling = ToolStripItemImageScaling.None;
		this.ZoomInButton.Name = ResourceStrings.GetString(-782274819);
		this.ZoomInButton.Size = new System.Drawing.Size(0x1f, 0x1f);
		this.ZoomInButton.Tag = ResourceStrings.GetString(-782275062);
		this.ZoomInButton.TextImageRelation = TextImageRelation.ImageAboveText;
		this.ZoomInButton.ToolTipText = ResourceStrings.GetString(-782275041);
		this.ZoomInButton.Click += this.ZoomIn;
		this.ZoomOutButton.AutoSize = false;
		this.ZoomOutButton.Image = (System.Drawing.Image)manager1.GetObject(ResourceStrings.GetString(-782275039));
		this.ZoomOutButton.ImageScaling = ToolStripItemImageScaling.None;
		this.ZoomOutButton.Name = ResourceStrings.GetString(-782275015);
		this.ZoomOutButton.Size = new System.Drawing.Size(0x1f, 0x1f);
		this.ZoomOutButton.Tag = ResourceStrings.GetString(-782274985);
		this.ZoomOutButton.TextImageRelation = TextImageRelation.ImageAboveText;
		this.ZoomOutButton.ToolTipText = ResourceStrings.GetString(-782274983);
		this.ZoomOutButton.Click += this.ZoomOut;
		this.ShowAllButton.AutoSize = false;
		this.ShowAllButton.Image = (System.Drawing.Image)manager1.GetObject(ResourceStrings.GetString(-782274968));
		this.ShowAllButton.ImageScaling = ToolStripItemImageScaling.None;
		this.ShowAllButton.Name = ResourceStrings.GetString(-782275199);
		this.ShowAllButton.Size = new System.Drawing.Size(0x1f, 0x1f);
		this.ShowAllButton.Tag = ResourceStrings.GetString(-782275172);
		this.ShowAllButton.TextImageRelation = TextImageRelation.ImageAboveText;
		this.ShowAllButton.ToolTipText = ResourceStrings.GetString(-782275153);
		this.ShowAllButton.Click += this.ShowAllAndRefresh;
		this.AutoScaleButton.AutoSize = false;
		this.AutoScaleButton.CheckOnClick = true;
		this.AutoScaleButton.Image = (System.Drawing.Image)manager1.GetObject(ResourceStrings.GetString(-782275137));
		this.AutoScaleButton.ImageScaling = ToolStripItemImageScaling.None;
		this.AutoScaleButton.Name = ResourceStrings.GetString(-782275115);
		this.AutoScaleButton.Size = new System.Drawing.Size(0x1f, 0x1f);
		this.AutoScaleButton.Tag = ResourceStrings.GetString(-782279004);
		this.AutoScaleButton.TextImageRelation = TextImageRelation.ImageAboveText;
		this.AutoScaleButton.ToolTipText = ResourceStrings.GetString(-782275103);
		this.AutoScaleButton.Click += this.ToggleAutoScale;
		this.ToolButtonExport.AutoSize = false;
		this.ToolButtonExport.AutoToolTip = false;
		this.ToolButtonExport.DisplayStyle = ToolStripItemDisplayStyle.None;
		this.ToolButtonExport.Enabled = false;
		this.ToolButtonExport.Image = (System.Drawing.Image)manager1.GetObject(ResourceStrings.GetString(-782275074));
		this.ToolButtonExport.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.ToolButtonExport.Name = ResourceStrings.GetString(-782312924);
		this.ToolButtonExport.Size = new System.Drawing.Size(10, 0x1f);
		this.ToolButtonExport.Tag = ResourceStrings.GetString(-782278988);
		this.ToolButtonExport.Text = ResourceStrings.GetString(-782312924);
		this.RtaButton.AutoSize = false;
		this.RtaButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
		this.RtaButton.Image = (System.Drawing.Image)manager1.GetObject(ResourceStrings.GetString(-782316302));
		this.RtaButton.ImageScaling = ToolStripItemImageScaling.None;
		this.RtaButton.Name = ResourceStrings.GetString(-782316530);
		this.RtaButton.Size = new System.Drawing.Size(0x1f, 0x1f);
		this.RtaButton.Tag = ResourceStrings.GetString(-782316528);
		this.RtaButton.TextImageRelation = TextImageRelation.ImageAboveText;
		this.RtaButton.ToolTipText = ResourceStrings.GetString(-782316528);
		this.RtaButton.Click += this.ShowRtaWindow;
		this.MeasurementWindowButton.AutoSize = false;
		this.MeasurementWindowButton.Image = (System.Drawing.Image)manager1.GetObject(ResourceStrings.GetString(-782275309));
		this.MeasurementWindowButton.ImageScaling = ToolStripItemImageScaling.None;
		this.MeasurementWindowButton.Name = ResourceStrings.GetString(-782275286);
		this.MeasurementWindowButton.Size = new System.Drawing.Size(0x1f, 0x1f);
		this.MeasurementWindowButton.Tag = ResourceStrings.GetString(-782275269);
		this.MeasurementWindowButton.TextImageRelation = TextImageRelation.ImageAboveText;
		this.MeasurementWindowButton.ToolTipText = ResourceStrings.GetString(-782336615);
		this.MeasurementWindowButton.Click += this.ShowMainWindow;
		this.EffectsMenu.Name = ResourceStrings.GetString(-782275252);
		this.EffectsMenu.Size = new System.Drawing.Size(0xb7, 0x16);
		this.EffectsMenu.Tag = ResourceStrings.GetString(-782348194);
		this.EffectsMenu.Text = ResourceStrings.GetString(-782340155);
		this.EffectsMenu.Click += this.ApplyWindow;
		this.EffectsNormalizeItem.Name = ResourceStrings.GetString(-782275230);
		this.EffectsNormalizeItem.Size = new System.Drawing.Size(0xfd, 0x16);
		this.EffectsNormalizeItem.Text = ResourceStrings.GetString(-782275450);
		this.EffectsFadeInItem.Name = ResourceStrings.GetString(-782275421);
		this.EffectsFadeInItem.Size = new System.Drawing.Size(0xb7, 0x16);
		this.EffectsFadeInItem.Tag = ResourceStrings.GetString(-782348218);
		this.EffectsFadeInItem.Text = ResourceStrings.GetString(-782275399);
		this.EffectsFadeInItem.Click += this.ApplyWindow;
		this.EffectsFadeOutItem.DropDownItems.AddRange(new ToolStripItem[] { this.ZoomPercentItem, this.EffectsMenu, this.EffectsFadeInItem, this.EffectsReverseItem, this.EffectsMuteItem, this.EffectsTrimItem, this.EffectsCropItem, this.EffectsGainItem, this.EffectsPitchItem, this.EffectsSpeedItem, this.EffectsEchoItem, this.EffectsFilterItem, this.EffectsReverbItem });
		this.EffectsFadeOutItem.Enabled = false;
		this.EffectsFadeOutItem.Name = ResourceStrings.GetString(-782275370);
		this.EffectsFadeOutItem.Size = new System.Drawing.Size(0xcf, 0x16);
		this.EffectsFadeOutItem.Text = ResourceStrings.GetString(-782340825);
		this.ZoomPercentItem.Name = ResourceStrings.GetString(-782275355);
		this.ZoomPercentItem.Size = new System.Drawing.Size(0xb7, 0x16);
		this.ZoomPercentItem.Tag = ResourceStrings.GetString(-782349584);
		this.ZoomPercentItem.Text = ResourceStrings.GetString(-782340169);
		this.ZoomPercentItem.Click += this.ApplyWindow;
		this.EffectsReverseItem.Name = ResourceStrings.GetString(-782275333);
		this.EffectsReverseItem.Size = new System.Drawing.Size(0xb7, 0x16);
		this.EffectsReverseItem.Tag = ResourceStrings.GetString(-782348242);
		this.EffectsReverseItem.Text = ResourceStrings.GetString(-782275567);
		this.EffectsReverseItem.Click += this.ApplyWindow;
		this.EffectsMuteItem.Name = ResourceStrings.GetString(-782275538);
		this.EffectsMuteItem.Size = new System.Drawing.Size(0xb7, 0x16);
		this.EffectsMuteItem.Tag = ResourceStrings.GetString(-782348266);
		this.EffectsMuteItem.Text = ResourceStrings.GetString(-782340137);
		this.EffectsMuteItem.Click += this.ApplyWindow;
		this.EffectsTrimItem.Name = ResourceStrings.GetString(-782275516);
		this.EffectsTrimItem.Size = new System.Drawing.Size(0xb7, 0x16);
		this.EffectsTrimItem.Tag = ResourceStrings.GetString(-782348034);
		this.EffectsTrimItem.Text = ResourceStrings.GetString(-782275494);
		this.EffectsTrimItem.Click += this.ApplyWindow;
		this.EffectsCropItem.Name = ResourceStrings.GetString(-782275477);
		this.EffectsCropItem.Size = new System.Drawing.Size(0xb7, 0x16);
		this.EffectsCropItem.Tag = ResourceStrings.GetString(-782348058);
		this.EffectsCropItem.Text = ResourceStrings.GetString(-782275711);
		this.EffectsCropItem.Click += this.ApplyWindow;
		this.EffectsGainItem.Name = ResourceStrings.GetString(-782275682);
		this.EffectsGainItem.Size = new System.Drawing.Size(0xb7, 0x16);
		this.EffectsGainItem.Tag = ResourceStrings.GetString(-782348082);
		this.EffectsGainItem.Text = ResourceStrings.GetString(-782340135);
		this.EffectsGainItem.Click += this.ApplyWindow;
		this.EffectsPitchItem.Name = ResourceStrings.GetString(-782275660);
		this.EffectsPitchItem.Size = new System.Drawing.Size(0xb7, 0x16);
		this.EffectsPitchItem.Tag = ResourceStrings.GetString(-782348106);
		this.EffectsPitchItem.Text = ResourceStrings.GetString(-782275638);
		this.EffectsPitchItem.Click += this.ApplyWindow;
		this.EffectsSpeedItem.Name = ResourceStrings.GetString(-782275624);
		this.EffectsSpeedItem.Size = new System.Drawing.Size(0xb7, 0x16);
		this.EffectsSpeedItem.Tag = ResourceStrings.GetString(-782348130);
		this.EffectsSpeedItem.Text = ResourceStrings.GetString(-782275586);
		this.EffectsSpeedItem.Click += this.ApplyWindow;
		this.EffectsEchoItem.Name = ResourceStrings.GetString(-782275828);
		this.EffectsEchoItem.Size = new System.Drawing.Size(0xb7, 0x16);
		this.EffectsEchoItem.Tag = ResourceStrings.GetString(-782347911);
		this.EffectsEchoItem.Text = ResourceStrings.GetString(-782340120);
		this.EffectsEchoItem.Click += this.ApplyWindow;
		this.EffectsFilterItem.Name = ResourceStrings.GetString(-782275805);
		this.EffectsFilterItem.Size = new System.Drawing.Size(0xb7, 0x16);
		this.EffectsFilterItem.Tag = ResourceStrings.GetString(-782275770);
		this.EffectsFilterItem.Text = ResourceStrings.GetString(-782275761);
		this.EffectsFilterItem.Click += this.ApplyWindow;
		this.EffectsReverbItem.Name = ResourceStrings.GetString(-782275740);
		this.EffectsReverbItem.Size = new System.Drawing.Size(0xb7, 0x16);
		this.EffectsReverbItem.Tag = ResourceStrings.GetString(-782304045);
		this.EffectsReverbItem.Text = ResourceStrings.GetString(-782275717);
		this.EffectsReverbItem.Click += this.ApplyWindow;
		this.TrimToSelectionItem.Enabled = false;
		this.TrimToSelectionItem.Name = ResourceStrings.GetString(-782275952);
		this.TrimToSelectionItem.Size = new System.Drawing.Size(0xcf, 0x16);
		this.TrimToSelectionItem.Text = ResourceStrings.GetString(-782275935);
		this.TrimToSelectionItem.Click += this.TrimToSelection;
		this.SilenceItem.Enabled = false;
		this.SilenceItem.Name = ResourceStrings.GetString(-782275915);
		this.SilenceItem.Size = new System.Drawing.Size(0xcf, 0x16);
		this.SilenceItem.Text = ResourceStrings.GetString(-782342699);
		this.SilenceItem.Click += delegate (object a, EventArgs b)
		{
			try
			{
				PrideRia.Services.Error _returnedError1;
				CursorKeeper keeper1 = new CursorKeeper(Cursors.WaitCursor);
				try
				{
					currentWave.UndoSave(ResourceStrings.GetString(-782342699));
					if (currentWave.Selection)
					{
						this.NormalizeSelection();
						_returnedError1 = (PrideRia.Services.Error)currentWave.Editor.Silence(currentWave.SelectionStart, currentWave.SelectionLength);
					}
					else
					{
						_returnedError1 = (PrideRia.Services.Error)currentWave.Editor.Silence(0, currentWave.AudioFile.SampleCount);
					}
				}
				finally
				{
					((IDisposable)keeper1).Dispose();
				}
				if (_returnedError1 == PrideRia.Services.Error.E_OK)
				{
					ReprocessAndRefresh();
				}
				else
				{
					ErrorHandler.HandleError(_returnedError1);
				}
			}
			catch (Exception exception)
			{
				ExceptionHandler.HandleException(exception);
			}
		};
		this.AlignChannelsItem.Enabled = false;
		this.AlignChannelsItem.Name = ResourceStrings.GetString(-782275903);
		this.AlignChannelsItem.Size = new System.Drawing.Size(0xcf, 0x16);
		this.AlignChannelsItem.Text = ResourceStrings.GetString(-782286386);
		this.AlignChannelsItem.Click += delegate (object a, EventArgs b)
		{
			try
			{
				PrideRia.Services.Error _returnedError1;
				CursorKeeper keeper1 = new CursorKeeper(Cursors.WaitCursor);
				try
				{
					currentWave.UndoSave(ResourceStrings.GetString(-782286386));
					_returnedError1 = (PrideRia.Services.Error)currentWave.Editor.AlignChannels();
				}
				finally
				{
					((IDisposable)keeper1).Dispose();
				}
				if (_returnedError1 == PrideRia.Services.Error.E_OK)
				{
					currentWave.SelectionStart = 0;
					ReprocessAndRefresh();
				}
				else
				{
					ErrorHandler.HandleError(_returnedError1);
				}
			}
			catch (Exception exception)
			{
				ExceptionHandler.HandleException(exception);
			}
		};
		this.ReverseItem.Enabled = false;
		this.ReverseItem.Name = ResourceStrings.GetString(-782275865);
		this.ReverseItem.Size = new System.Drawing.Size(0xcf, 0x16);
		this.ReverseItem.Text = ResourceStrings.GetString(-782275853);
		this.ReverseItem.Click += delegate (object a, EventArgs b)
		{
			try
			{
				PrideRia.Services.Error _returnedError1;
				CursorKeeper keeper1 = new CursorKeeper(Cursors.WaitCursor);
				try
				{
					currentWave.UndoSave(ResourceStrings.GetString(-782286373));
					if (currentWave.Selection)
					{
						this.NormalizeSelection();
						_returnedError1 = (PrideRia.Services.Error)currentWave.Editor.Reverse(currentWave.SelectionStart, currentWave.SelectionLength);
					}
					else
					{
						_returnedError1 = (PrideRia.Services.Error)currentWave.Editor.Reverse(0, currentWave.AudioFile.SampleCount);
					}
				}
				finally
				{
					((IDisposable)keeper1).Dispose();
				}
				if (_returnedError1 == PrideRia.Services.Error.E_OK)
				{
					ReprocessAndRefresh();
				}
				else
				{
					ErrorHandler.HandleError(_returnedError1);
				}
			}
			catch (Exception exception)
			{
				ExceptionHandler.HandleException(exception);
			}
		};
		this.EffectsSeparator.Name = ResourceStrings.GetString(-782276094);
		this.EffectsSeparator.Size = new System.Drawing.Size(0xcc, 6);
		this.AnalyzeMenu.DropDownItems.AddRange(new ToolStripItem[] { this.RotateToImpulseItem, this.RotateToSelectionItem, this.RotateByInputItem });
		this.AnalyzeMenu.Name = ResourceStrings.GetString(-782276077);
		this.AnalyzeMenu.Size = new System.Drawing.Size(0xcf, 0x16);
		this.AnalyzeMenu.Text = ResourceStrings.GetString(-782315735);
		this.RotateToImpulseItem.Enabled = false;
		this.RotateToImpulseItem.Name = ResourceStrings.GetString(-782276050);
		this.RotateToImpulseItem.Size = new System.Drawing.Size(0xb8, 0x16);
		this.RotateToImpulseItem.Text = ResourceStrings.GetString(-782276026);
		this.RotateToImpulseItem.Click += this.RotateToImpulse;
		this.RotateToSelectionItem.Enabled = false;
		this.RotateToSelectionItem.Name = ResourceStrings.GetString(-782276001);
		this.RotateToSelectionItem.Size = new System.Drawing.Size(0xb8, 0x16);
		this.RotateToSelectionItem.Text = ResourceStrings.GetString(-782275980);
		this.RotateToSelectionItem.Click += this.RotateToSelection;
		this.RotateByInputItem.Name = ResourceStrings.GetString(-782276209);
		this.RotateByInputItem.Size = new System.Drawing.Size(0xb8, 0x16);
		this.RotateByInputItem.Text = ResourceStrings.GetString(-782276190);
		this.RotateByInputItem.Click += this.RotateByInput;
		this.EditFilterItem.Enabled = false;
		this.EditFilterItem.Name = ResourceStrings.GetString(-782276155);
		this.EditFilterItem.Size = new System.Drawing.Size(0xcf, 0x16);
		this.EditFilterItem.Text = ResourceStrings.GetString(-782276144);
		this.EditFilterItem.Click += this.ShowFilterEditDialog;
		this.GenerateSignalItem.Name = ResourceStrings.GetString(-782276127);
		this.GenerateSignalItem.Size = new System.Drawing.Size(0xcf, 0x16);
		this.GenerateSignalItem.Text = ResourceStrings.GetString(-782276102);
		this.GenerateSignalItem.Click += delegate (object a, EventArgs b)
		{
			try
			{
				SignalGeneratorForm generator = null;
				if (currentWave.Valid)
				{
					currentWave.UndoSave(ResourceStrings.GetString(-782343852));
					generator = new SignalGeneratorForm(currentWave.AudioFile);
				}
				else
				{
					AudioFile file1 = new AudioFile();
					file1.SampleRate = (int)SoundSystem.gSys.SampleRate;
					generator = new SignalGeneratorForm(file1);
				}
				if (generator.ShowDialog() == DialogResult.OK)
				{
					this.PasteFromClipboard(a, b);
					waveCollection.OnViewCreate();
				}
				else if (currentWave.Valid)
				{
					currentWave.UndoRemove();
				}
			}
			catch (Exception exception)
			{
				ExceptionHandler.HandleException(exception);
			}
		};
		this.AmplifyItem.Enabled = false;
		this.AmplifyItem.Name = ResourceStrings.GetString(-782276343);
		this.AmplifyItem.Size = new System.Drawing.Size(0xcf, 0x16);
		this.AmplifyItem.Text = ResourceStrings.GetString(-782276315);
		this.AmplifyItem.Click += this.ShowAmplifyDialog;
		this.EtcViewItem.Name = ResourceStrings.GetString(-782276301);
		this.EtcViewItem.Size = new System.Drawing.Size(0x111, 0x16);
		this.EtcViewItem.Text = ResourceStrings.GetString(-782276285);
		this.EtcViewItem.Click += this.ShowEtcView;
		this.ForwardViewItem.Name = ResourceStrings.GetString(-782276264);
		this.ForwardViewItem.Size = new System.Drawing.Size(0x111, 0x16);
		this.ForwardViewItem.Text = ResourceStrings.GetString(-782276236);
		this.ForwardViewItem.Click += this.ShowForwardView;
		this.PressureViewItem.Checked = true;
		this.PressureViewItem.CheckState = CheckState.Checked;
		this.PressureViewItem.Name = ResourceStrings.GetString(-782276469);
		this.PressureViewItem.Size = new System.Drawing.Size(0x111, 0x16);
		this.PressureViewItem.Text = ResourceStrings.GetString(-782318013);
		this.PressureViewItem.Click += this.ShowPressureView;
		this.PhaseViewItem.Name = ResourceStrings.GetString(-782276441);
		this.PhaseViewItem.Size = new System.Drawing.Size(0x111, 0x16);
		this.PhaseViewItem.Text = ResourceStrings.GetString(-782276427);
		this.PhaseViewItem.Click += this.ShowPhaseView;
		this.DecayViewItem.Name = ResourceStrings.GetString(-782276401);
		this.DecayViewItem.Size = new System.Drawing.Size(0x111, 0x16);
		this.DecayViewItem.Text = ResourceStrings.GetString(-782276387);
		this.DecayViewItem.Click += this.ShowDecayView;
		this.AnalyzeSeparator.Name = ResourceStrings.GetString(-782276376);
		this.AnalyzeSeparator.Size = new System.Drawing.Size(270, 6);
		this.SpectrumViewItem.Name = ResourceStrings.GetString(-782276359);
		this.SpectrumViewItem.Size = new System.Drawing.Size(0x111, 0x16);
		this.SpectrumViewItem.Text = ResourceStrings.GetString(-782276589);
		this.SpectrumViewItem.Click += this.ShowSpectrumView;
		this.NextFilterItem.Name = ResourceStrings.GetString(-782317610);
		this.NextFilterItem.ShortcutKeys = Keys.Control | Keys.Shift | Keys.U;
		this.NextFilterItem.Size = new System.Drawing.Size(0x111, 0x16);
		this.NextFilterItem.Text = ResourceStrings.GetString(-782317597);
		this.NextFilterItem.Click += this.StepToNextFilter;
		this.FilterBandItem.Name = ResourceStrings.GetString(-782317653);
		this.FilterBandItem.Size = new System.Drawing.Size(0x111, 0x16);
		this.FilterBandItem.Text = ResourceStrings.GetString(-782276144);
		this.FilterBandItem.Click += this.ShowFilterBandDialog;
		this.PreviousFilterItem.Name = ResourceStrings.GetString(-782317691);
		this.PreviousFilterItem.ShortcutKeys = Keys.Control | Keys.Shift | Keys.D;
		this.PreviousFilterItem.Size = new System.Drawing.Size(0x111, 0x16);
		this.PreviousFilterItem.Text = ResourceStrings.GetString(-782317668);
		this.PreviousFilterItem.Click += this.StepToPreviousFilter;
		this.OptionsSeparator.Name = ResourceStrings.GetString(-782276554);
		this.OptionsSeparator.Size = new System.Drawing.Size(0xcc, 6);
		this.OptionsLanguageItem.DropDownItems.AddRange(new ToolStripItem[] {
			this.PreviousFilterItem, this.FilterBandItem, this.NextFilterItem, this.AnalyzeSeparator, this.PressureViewItem, this.EtcViewItem, this.ForwardViewItem, this.DecayViewItem, this.SpectrumViewItem, this.PhaseViewItem,
			this.OptionsSeparator2, this.WaterfallItem, this.DirectivityPlotItem, this.HelpSeparator, this.ZoomInItem, this.ZoomOutItem, this.ShowAllItem, this.AutoScaleItem, this.HelpSeparator2, this.StatisticsItem,
			this.TimeWindowItem, this.HelpSeparator3, this.CopyViewToClipboardItem, this.ExportViewDataItem, this.ShowSeparator, this.WindowMenu
		});
		this.OptionsLanguageItem.Enabled = false;
		this.OptionsLanguageItem.Name = ResourceStrings.GetString(-782317371);
		this.OptionsLanguageItem.Size = new System.Drawing.Size(0x2c, 20);
		this.OptionsLanguageItem.Text = ResourceStrings.GetString(-782317354);
		this.OptionsSeparator2.Name = ResourceStrings.GetString(-782317452);
		this.OptionsSeparator2.Size = new System.Drawing.Size(270, 6);
		this.WaterfallItem.Name = ResourceStrings.GetString(-782276537);
		this.WaterfallItem.ShortcutKeys = Keys.F3;
		this.WaterfallItem.Size = new System.Drawing.Size(0x111, 0x16);
		this.WaterfallItem.Text = ResourceStrings.GetString(-782276527);
		this.WaterfallItem.Click += this.OpenWaterfall;
		this.DirectivityPlotItem.Name = ResourceStrings.GetString(-782276487);
		this.DirectivityPlotItem.ShortcutKeys = Keys.F4;
		this.DirectivityPlotItem.Size = new System.Drawing.Size(0x111, 0x16);
		this.DirectivityPlotItem.Text = ResourceStrings.GetString(-782276707);
		this.DirectivityPlotItem.TextAlign = System.Drawing.ContentAlignment.TopCenter;
		this.DirectivityPlotItem.Click += this.OpenDirectivityPlot;
		this.HelpSeparator.Name = ResourceStrings.GetString(-782317569);
		this.HelpSeparator.Size = new System.Drawing.Size(270, 6);
		this.ZoomInItem.Enabled = false;
		this.ZoomInItem.Name = ResourceStrings.GetString(-782276673);
		this.ZoomInItem.Size = new System.Drawing.Size(0x111, 0x16);
		this.ZoomInItem.Text = ResourceStrings.GetString(-782276662);
		this.ZoomInItem.Click += this.ZoomIn;
		this.ZoomOutItem.Enabled = false;
		this.ZoomOutItem.Name = ResourceStrings.GetString(-782276643);
		this.ZoomOutItem.Size = new System.Drawing.Size(0x111, 0x16);
		this.ZoomOutItem.Text = ResourceStrings.GetString(-782276631);
		this.ZoomOutItem.Click += this.ZoomOut;
		this.ShowAllItem.Enabled = false;
		this.ShowAllItem.Name = ResourceStrings.GetString(-782276615);
		this.ShowAllItem.Size = new System.Drawing.Size(0x111, 0x16);
		this.ShowAllItem.Text = ResourceStrings.GetString(-782276846);
		this.ShowAllItem.Click += this.ShowAllAndRefresh;
		this.AutoScaleItem.Name = ResourceStrings.GetString(-782276829);
		this.AutoScaleItem.Size = new System.Drawing.Size(0x111, 0x16);
		this.AutoScaleItem.Text = ResourceStrings.GetString(-782276816);
		this.AutoScaleItem.Click += this.ToggleAutoScale;
		this.HelpSeparator2.Name = ResourceStrings.GetString(-782317744);
		this.HelpSeparator2.Size = new System.Drawing.Size(270, 6);
		this.StatisticsItem.Name = ResourceStrings.GetString(-782276786);
		this.StatisticsItem.ShortcutKeys = Keys.Control | Keys.I;
		this.StatisticsItem.Size = new System.Drawing.Size(0x111, 0x16);
		this.StatisticsItem.Text = ResourceStrings.GetString(-782276769);
		this.StatisticsItem.Click += delegate (object a, EventArgs b)
		{
			try
			{
				WaveStatisticsForm statistics1 = new WaveStatisticsForm(currentWave);
				statistics1.Show();
			}
			catch (Exception exception)
			{
				ExceptionHandler.HandleException(exception);
			}
		};
		this.TimeWindowItem.Name = ResourceStrings.GetString(-782276754);
		this.TimeWindowItem.Size = new System.Drawing.Size(0x111, 0x16);
		this.TimeWindowItem.Text = ResourceStrings.GetString(-782281055);
		this.TimeWindowItem.Click += this.EditTimeWindow;
		this.HelpSeparator3.Name = ResourceStrings.GetString(-782317899);
		this.HelpSeparator3.Size = new System.Drawing.Size(270, 6);
		this.CopyViewToClipboardItem.Name = ResourceStrings.GetString(-782276739);
		this.CopyViewToClipboardItem.Size = new System.Drawing.Size(0x111, 0x16);
		this.CopyViewToClipboardItem.Text = ResourceStrings.GetString(-782276969);
		this.CopyViewToClipboardItem.Click += delegate (object a, EventArgs b)
		{
			try
			{
				if (currentWave.Valid)
				{
					CursorKeeper keeper1 = new CursorKeeper(Cursors.AppStarting);
					try
					{
						waveView.ClipSaveWave(this.Handle);
					}
					finally
					{
						((IDisposable)keeper1).Dispose();
					}
				}
			}
			catch (Exception exception)
			{
				ExceptionHandler.HandleException(exception);
			}
		};
		this.ExportViewDataItem.Name = ResourceStrings.GetString(-782276951);
		this.ExportViewDataItem.Size = new System.Drawing.Size(0x111, 0x16);
		this.ExportViewDataItem.Text = ResourceStrings.GetString(-782276924);
		this.ExportViewDataItem.Click += delegate (object a, EventArgs b)
		{
			if (!IsUpdateAvailable(200))
			{
				ErrorHandler.HandleError(PrideRia.Services.Error.E_UNREGISTERED);
			}
			else
			{
				try
				{
					string text1 = Path.GetExtension(currentWave.AudioFile.FileName);
					string path1 = Path.ChangeExtension(currentWave.AudioFile.FileName, null);
					string text2 = path1 + ResourceStrings.GetString(-782328425) + clsView.GetViewText(waveView.View);
					if (waveView.IsTimeDomain)
					{
						text2 = text2 + ResourceStrings.GetString(-782328425) + FilterSupport.GetFilterText(waveView.FilterType);
					}
					text2 += text1;
					string text3 = PathUtil.FileSaveDialog(Resources2.StringResource273(), text2, Resources2.StringResource365());
					if (!string.IsNullOrEmpty(text3))
					{
						waveView.Export(text3);
					}
				}
				catch (Exception exception)
				{
					ExceptionHandler.HandleException(exception);
				}
			}
		};
		this.ShowSeparator.Name = ResourceStrings.GetString(-782318045);
		this.ShowSeparator.Size = new System.Drawing.Size(270, 6);
		this.WindowMenu.DropDownItems.AddRange(new ToolStripItem[] { this.AddOverlayItem, this.RemoveOverlayItem, this.AlignOverlayItem, this.OverlayInFrontItem, this.RecordSeparator });
		this.WindowMenu.Name = ResourceStrings.GetString(-782276902);
		this.WindowMenu.Size = new System.Drawing.Size(0x111, 0x16);
		this.WindowMenu.Text = ResourceStrings.GetString(-782276874);
		this.WindowMenu.DropDownOpening += this.UpdateMenus;
		this.AddOverlayItem.Name = ResourceStrings.GetString(-782276871);
		this.AddOverlayItem.Size = new System.Drawing.Size(0x80, 0x16);
		this.AddOverlayItem.Text = ResourceStrings.GetString(-782277089);
		this.AddOverlayItem.Click += delegate (object a, EventArgs b)
		{
			try
			{
				string text1;
				if (waveView.HasOverlay())
				{
					waveView.RemoveOverlay();
					this.RemoveOverlayItem.Enabled = false;
					this.AlignOverlayItem.Enabled = false;
					this.OverlayInFrontItem.Enabled = false;
					ReprocessAndRefresh();
				}
				text1 = PathUtil.FileOpenDialog(ResourceStrings.GetString(-782286592), ResourceStrings.GetString(-782286554));
				if ((!string.IsNullOrEmpty(text1) && waveView.AddOverlay(text1, string.Empty)))
				{
					this.RemoveOverlayItem.Enabled = true;
					this.AlignOverlayItem.Enabled = true;
					this.OverlayInFrontItem.Enabled = true;
					ReprocessAndRefresh();
				}
			}
			catch (Exception exception)
			{
				ExceptionHandler.HandleException(exception);
			}
		};
		this.RemoveOverlayItem.Enabled = false;
		this.RemoveOverlayItem.Name = ResourceStrings.GetString(-782277076);
		this.RemoveOverlayItem.Size = new System.Drawing.Size(0x80, 0x16);
		this.RemoveOverlayItem.Text = ResourceStrings.GetString(-782351980);
		this.RemoveOverlayItem.Click += this.RemoveOverlay;
		this.AlignOverlayItem.Enabled = false;
		this.AlignOverlayItem.Name = ResourceStrings.GetString(-782277054);
		this.AlignOverlayItem.Size = new System.Drawing.Size(0x80, 0x16);
		this.AlignOverlayItem.Text = ResourceStrings.GetString(-782277029);
		this.AlignOverlayItem.Click += delegate (object a, EventArgs b)
		{
			try
			{
				waveView.AlignOverlay();
				ReprocessAndRefresh();
			}
			catch (Exception exception)
			{
				ExceptionHandler.HandleException(exception);
			}
		};
		this.OverlayInFrontItem.Enabled = false;
		this.OverlayInFrontItem.Name = ResourceStrings.GetString(-782277012);
		this.OverlayInFrontItem.ShortcutKeys = Keys.F5;
		this.OverlayInFrontItem.Size = new System.Drawing.Size(0x80, 0x16);
		this.OverlayInFrontItem.Text = ResourceStrings.GetString(-782277246);
		this.OverlayInFrontItem.Click += delegate (object a, EventArgs b)
		{
			try
			{
				waveView.InFront = !waveView.InFront;
				ReprocessAndRefresh();
			}
			catch (Exception exception)
			{
				ExceptionHandler.HandleException(exception);
			}
		};
		this.RecordSeparator.Name = ResourceStrings.GetString(-782278860);
		this.RecordSeparator.Size = new System.Drawing.Size(0x7d, 6);
		this.RecordSeparator.Visible = false;
		this.StopMenu.Enabled = false;
		this.StopMenu.Name = ResourceStrings.GetString(-782277228);
		this.StopMenu.ShortcutKeys = Keys.Control | Keys.Shift | Keys.S;
		this.StopMenu.Size = new System.Drawing.Size(0xcf, 0x16);
		this.StopMenu.Text = ResourceStrings.GetString(-782339024);
		this.StopMenu.Click += this.OnStopPlayback;
		this.ClearSelectionItem.Enabled = false;
		this.ClearSelectionItem.Name = ResourceStrings.GetString(-782277211);
		this.ClearSelectionItem.Size = new System.Drawing.Size(0xcf, 0x16);
		this.ClearSelectionItem.Text = ResourceStrings.GetString(-782277197);
		this.ClearSelectionItem.Click += this.ClearSelection;
		this.WindowSeparator.Name = ResourceStrings.GetString(-782277169);
		this.WindowSeparator.Size = new System.Drawing.Size(0xcc, 6);
		this.PlayMenu.Enabled = false;
		this.PlayMenu.Name = ResourceStrings.GetString(-782277156);
		this.PlayMenu.ShortcutKeys = Keys.Control | Keys.Shift | Keys.P;
		this.PlayMenu.Size = new System.Drawing.Size(0xcf, 0x16);
		this.PlayMenu.Text = ResourceStrings.GetString(-782359878);
		this.PlayMenu.Click += delegate { this.StartPlayback(); };
		this.SwapChannelsItem.Enabled = false;
		this.SwapChannelsItem.Name = ResourceStrings.GetString(-782277139);
		this.SwapChannelsItem.Size = new System.Drawing.Size(0xcf, 0x16);
		this.SwapChannelsItem.Text = ResourceStrings.GetString(-782277126);
		this.SwapChannelsItem.Click += this.SwapChannels;
		this.JoinFileItem.Enabled = false;
		this.JoinFileItem.Name = ResourceStrings.GetString(-782277354);
		this.JoinFileItem.Size = new System.Drawing.Size(0xcf, 0x16);
		this.JoinFileItem.Text = ResourceStrings.GetString(-782277337);
		this.JoinFileItem.Click += this.JoinFile;
		this.MeasurementWindowItem.Name = ResourceStrings.GetString(-782277325);
		this.MeasurementWindowItem.ShortcutKeys = Keys.Control | Keys.M;
		this.MeasurementWindowItem.Size = new System.Drawing.Size(0xcf, 0x16);
		this.MeasurementWindowItem.Text = ResourceStrings.GetString(-782277297);
		this.MeasurementWindowItem.Click += this.ShowMainWindow;
		this.SplitFileItem.Enabled = false;
		this.SplitFileItem.Name = ResourceStrings.GetString(-782277283);
		this.SplitFileItem.Size = new System.Drawing.Size(0xcf, 0x16);
		this.SplitFileItem.Text = ResourceStrings.GetString(-782277269);
		this.SplitFileItem.Click += this.SplitFile;
		this.TransportSeparator.Name = ResourceStrings.GetString(-782317020);
		this.TransportSeparator.Size = new System.Drawing.Size(0xcc, 6);
		this.TransportLoopItem.DropDownItems.AddRange(new ToolStripItem[] {
			this.NewWaveItem, this.OpenWaveItem, this.TransportSeparator2, this.MarkersMenu, this.MarkersAddItem, this.TransportSeparator, this.MeasurementWindowItem, this.PlayMenu, this.StopMenu, this.WindowSeparator,
			this.JoinFileItem, this.SplitFileItem, this.SwapChannelsItem, this.MarkersSeparator, this.PrintWaveItem, this.MeasurementParamsItem, this.ResampleItem, this.MarkersSeparator2, this.MarkersSeparator3, this.TrackMenu,
			this.ExitProgramItem
		});
		this.TransportLoopItem.Name = ResourceStrings.GetString(-782325370);
		this.TransportLoopItem.Size = new System.Drawing.Size(0x25, 20);
		this.TransportLoopItem.Text = ResourceStrings.GetString(-782319041);
		this.NewWaveItem.Name = ResourceStrings.GetString(-782277500);
		this.NewWaveItem.ShortcutKeys = Keys.Control | Keys.N;
		this.NewWaveItem.Size = new System.Drawing.Size(0xcf, 0x16);
		this.NewWaveItem.Text = ResourceStrings.GetString(-782318235);
		this.NewWaveItem.Click += this.CreateNewWave;
		this.OpenWaveItem.Name = ResourceStrings.GetString(-782277484);
		this.OpenWaveItem.ShortcutKeys = Keys.Control | Keys.O;
		this.OpenWaveItem.Size = new System.Drawing.Size(0xcf, 0x16);
		this.OpenWaveItem.Text = ResourceStrings.GetString(-782318265);
		this.OpenWaveItem.Click += this.OpenWaveFiles;
		this.TransportSeparator2.Name = ResourceStrings.GetString(-782316593);
		this.TransportSeparator2.Size = new System.Drawing.Size(0xcc, 6);
		this.MarkersMenu.Enabled = false;
		this.MarkersMenu.Name = ResourceStrings.GetString(-782325365);
		this.MarkersMenu.ShortcutKeys = Keys.Control | Keys.S;
		this.MarkersMenu.Size = new System.Drawing.Size(0xcf, 0x16);
		this.MarkersMenu.Text = ResourceStrings.GetString(-782364429);
		this.MarkersMenu.Click += this.CloseWave;
		this.MarkersAddItem.Enabled = false;
		this.MarkersAddItem.Name = ResourceStrings.GetString(-782277467);
		this.MarkersAddItem.Size = new System.Drawing.Size(0xcf, 0x16);
		this.MarkersAddItem.Text = ResourceStrings.GetString(-782277456);
		this.MarkersAddItem.Click += this.CloseCurrentWave;
		this.MarkersSeparator.Name = ResourceStrings.GetString(-782318081);
		this.MarkersSeparator.Size = new System.Drawing.Size(0xcc, 6);
		this.PrintWaveItem.Enabled = false;
		this.PrintWaveItem.Name = ResourceStrings.GetString(-782325022);
		this.PrintWaveItem.ShortcutKeys = Keys.Control | Keys.P;
		this.PrintWaveItem.Size = new System.Drawing.Size(0xcf, 0x16);
		this.PrintWaveItem.Text = ResourceStrings.GetString(-782325008);
		this.PrintWaveItem.Click += this.PrintWave;
		this.MeasurementParamsItem.Enabled = false;
		this.MeasurementParamsItem.Name = ResourceStrings.GetString(-782277426);
		this.MeasurementParamsItem.Size = new System.Drawing.Size(0xcf, 0x16);
		this.MeasurementParamsItem.Text = ResourceStrings.GetString(-782277409);
		this.MeasurementParamsItem.Click += this.ShowParamsForm;
		this.ResampleItem.Enabled = false;
		this.ResampleItem.Name = ResourceStrings.GetString(-782277400);
		this.ResampleItem.Size = new System.Drawing.Size(0xcf, 0x16);
		this.ResampleItem.Text = ResourceStrings.GetString(-782277625);
		this.ResampleItem.Click += delegate (object a, EventArgs b)
		{
			try
			{
				isEditing = true;
				SampleRateDialog dialog1 = new SampleRateDialog(currentWave);
				DialogResult result1;
				try
				{
					result1 = dialog1.ShowDialog(this);
				}
				finally
				{
					((IDisposable)dialog1).Dispose();
				}
				if (result1 == DialogResult.OK)
				{
					waveView.StartSample = 0;
					waveView.SampleCount = waveView.ProcCount;
					this.ClearSelection();
					ReprocessAndRefresh();
					this.ShowAllAndRefresh(this.ShowAllItem, new EventArgs());
				}
				isEditing = false;
			}
			catch (Exception exception)
			{
				ExceptionHandler.HandleException(exception);
			}
		};
		this.MarkersSeparator2.Name = ResourceStrings.GetString(-782315682);
		this.MarkersSeparator2.Size = new System.Drawing.Size(0xcc, 6);
		this.MarkersSeparator2.Tag = string.Empty;
		this.MarkersSeparator2.Visible = false;
		this.MarkersSeparator3.Name = ResourceStrings.GetString(-782315670);
		this.MarkersSeparator3.Size = new System.Drawing.Size(0xcc, 6);
		this.MarkersSeparator3.Tag = string.Empty;
		this.TrackMenu.Enabled = false;
		this.TrackMenu.Name = ResourceStrings.GetString(-782325036);
		this.TrackMenu.ShortcutKeys = Keys.Control | Keys.W;
		this.TrackMenu.Size = new System.Drawing.Size(0xcf, 0x16);
		this.TrackMenu.Text = ResourceStrings.GetString(-782344053);
		this.TrackMenu.Click += this.CloseWaveAndOpenNew;
		this.ExitProgramItem.Name = ResourceStrings.GetString(-782277594);
		this.ExitProgramItem.ShortcutKeys = Keys.Alt | Keys.F4;
		this.ExitProgramItem.Size = new System.Drawing.Size(0xcf, 0x16);
		this.ExitProgramItem.Text = ResourceStrings.GetString(-782277577);
		this.ExitProgramItem.Click += delegate (object a, EventArgs b)
		{
			AppLifecycle.Shutdown();
		};
		this.MainMenuStrip.Items.AddRange(new ToolStripItem[] {
			this.TransportLoopItem, this.FileInfoItem, this.OptionsLanguageItem, this.SelectInvertItem, this.SnapToMarkersItem, this.LayoutLoadItem, this.ExportRangeItem, this.TimeFormatMenu, this.ZoomActualItem, this.ZoomDefaultItem,
			this.ScrollLeftItem
		});
		this.MainMenuStrip.Location = new System.Drawing.Point(0, 0);
		this.MainMenuStrip.Name = ResourceStrings.GetString(-782277573);
		this.MainMenuStrip.Size = new System.Drawing.Size(0x365, 0x18);
		this.MainMenuStrip.TabIndex = 0x12;
		this.FileInfoItem.DropDownItems.AddRange(new ToolStripItem[] {
			this.UndoEditItem, this.FileSeparator, this.CutSelectionItem, this.CopySelectionItem, this.PasteFromClipboardItem, this.MixPasteItem, this.DeleteSelectionItem, this.FileSeparator3, this.ExactSelectionItem, this.SelectWholeWaveItem,
			this.ClearSelectionItem, this.OptionsSeparator, this.AnalyzeMenu, this.AlignChannelsItem, this.EffectsSeparator, this.AmplifyItem, this.EditFilterItem, this.GenerateSignalItem, this.NormalizeSelectionItem, this.ReverseItem,
			this.SilenceItem, this.TrimToSelectionItem, this.EffectsFadeOutItem
		});
		this.FileInfoItem.Name = ResourceStrings.GetString(-782319159);
		this.FileInfoItem.Size = new System.Drawing.Size(0x27, 20);
		this.FileInfoItem.Text = ResourceStrings.GetString(-782319142);
		this.FileInfoItem.DropDownOpening += delegate (object a, EventArgs b)
		{
			try
			{
				this.UpdateMenuState();
			}
			catch (Exception ex)
			{
				ExceptionHandler.HandleException(ex);
			}
		};
		this.UndoEditItem.Enabled = false;
		this.UndoEditItem.Name = ResourceStrings.GetString(-782277555);
		this.UndoEditItem.ShortcutKeys = Keys.Control | Keys.Z;
		this.UndoEditItem.Size = new System.Drawing.Size(0xcf, 0x16);
		this.UndoEditItem.Text = ResourceStrings.GetString(-782277542);
		this.UndoEditItem.Click += this.UndoEdit;
		this.FileSeparator.Name = ResourceStrings.GetString(-782277522);
		this.FileSeparator.Size = new System.Drawing.Size(0xcc, 6);
		this.CutSelectionItem.Enabled = false;
		this.CutSelectionItem.Name = ResourceStrings.GetString(-782277505);
		this.CutSelectionItem.ShortcutKeys = Keys.Control | Keys.X;
		this.CutSelectionItem.Size = new System.Drawing.Size(0xcf, 0x16);
		this.CutSelectionItem.Text = ResourceStrings.GetString(-782277745);
		this.CutSelectionItem.Click += delegate (object a, EventArgs b)
		{
			try
			{
				this.NormalizeSelection();
				int num1 = currentWave.SelectionLength;
				if (((double)(currentWave.AudioFile.SampleCount - num1)) < Math.Pow(2, 8.0))
				{
					num1 = (int)(currentWave.AudioFile.SampleCount - Math.Pow(2, 8.0));
				}
				if (num1 >= 0)
				{
					PrideRia.Services.Error error1;
					error1 = (PrideRia.Services.Error)currentWave.Editor.Copy(currentWave.SelectionStart, num1);
					if (error1 == PrideRia.Services.Error.E_OK)
					{
						currentWave.UndoSave(ResourceStrings.GetString(-782286408));
						error1 = (PrideRia.Services.Error)currentWave.Editor.Delete(currentWave.SelectionStart, num1);
					}
					if (error1 == PrideRia.Services.Error.E_OK)
					{
						if (currentWave.SelectionStart < waveView.StartSample)
						{
							waveView.StartSample = currentWave.SelectionStart - 1;
						}
						this.UpdateMenuState();
						waveView.StartSample = 0;
						waveView.SampleCount = waveView.ProcCount;
						this.ClearSelection();
						ReprocessAndRefresh();
						this.ShowAllAndRefresh(this.ShowAllItem, new EventArgs());
					}
					else
					{
						ErrorHandler.HandleError(error1);
					}
				}
			}
			catch (Exception exception)
			{
				ExceptionHandler.HandleException(exception);
			}
		};
		this.CopySelectionItem.Enabled = false;
		this.CopySelectionItem.Name = ResourceStrings.GetString(-782277742);
		this.CopySelectionItem.ShortcutKeys = Keys.Control | Keys.C;
		this.CopySelectionItem.Size = new System.Drawing.Size(0xcf, 0x16);
		this.CopySelectionItem.Text = ResourceStrings.GetString(-782325335);
		this.CopySelectionItem.Click += this.CopySelection;
		this.PasteFromClipboardItem.Enabled = false;
		this.PasteFromClipboardItem.Name = ResourceStrings.GetString(-782277725);
		this.PasteFromClipboardItem.ShortcutKeys = Keys.Control | Keys.V;
		this.PasteFromClipboardItem.Size = new System.Drawing.Size(0xcf, 0x16);
		this.PasteFromClipboardItem.Text = ResourceStrings.GetString(-782277711);
		this.PasteFromClipboardItem.Click += this.PasteFromClipboard;
		this.MixPasteItem.Enabled = false;
		this.MixPasteItem.Name = ResourceStrings.GetString(-782277694);
		this.MixPasteItem.ShortcutKeys = Keys.Control | Keys.Shift | Keys.V;
		this.MixPasteItem.Size = new System.Drawing.Size(0xcf, 0x16);
		this.MixPasteItem.Text = ResourceStrings.GetString(-782277665);
		this.MixPasteItem.Click += this.MixPasteFromClipboard;
		this.DeleteSelectionItem.Enabled = false;
		this.DeleteSelectionItem.Name = ResourceStrings.GetString(-782277653);
		this.DeleteSelectionItem.ShortcutKeys = Keys.Delete;
		this.DeleteSelectionItem.Size = new System.Drawing.Size(0xcf, 0x16);
		this.DeleteSelectionItem.Text = ResourceStrings.GetString(-782350185);
		this.DeleteSelectionItem.Click += this.DeleteSelection;
		this.FileSeparator3.Name = ResourceStrings.GetString(-782277882);
		this.FileSeparator3.Size = new System.Drawing.Size(0xcc, 6);
		this.ExactSelectionItem.Name = ResourceStrings.GetString(-782277865);
		this.ExactSelectionItem.Size = new System.Drawing.Size(0xcf, 0x16);
		this.ExactSelectionItem.Text = ResourceStrings.GetString(-782277089);
		this.ExactSelectionItem.Click += delegate (object a, EventArgs b)
		{
			try
			{
				this.ShowProperties();
				this.UpdateSelectionInfo();
				this.UpdateMenuState();
			}
			catch (Exception exception)
			{
				ExceptionHandler.HandleException(exception);
			}
		};
		this.SelectWholeWaveItem.Name = ResourceStrings.GetString(-782277854);
		this.SelectWholeWaveItem.ShortcutKeys = Keys.Control | Keys.A;
		this.SelectWholeWaveItem.Size = new System.Drawing.Size(0xcf, 0x16);
		this.SelectWholeWaveItem.Text = ResourceStrings.GetString(-782368636);
		this.SelectWholeWaveItem.Click += this.SelectAll;
		this.NormalizeSelectionItem.Name = ResourceStrings.GetString(-782277828);
		this.NormalizeSelectionItem.Size = new System.Drawing.Size(0xcf, 0x16);
		this.NormalizeSelectionItem.Text = ResourceStrings.GetString(-782286352);
		this.NormalizeSelectionItem.Click += this.NormalizeSelection;
		this.SelectInvertItem.DropDownItems.AddRange(new ToolStripItem[] { this.ResultsItem, this.ParameterTableItem, this.PeakBandAnalysisItem, this.SelectSeparator2, this.ProjectItem, this.ParamExportItem });
		this.SelectInvertItem.Name = ResourceStrings.GetString(-782277802);
		this.SelectInvertItem.Size = new System.Drawing.Size(0x4e, 20);
		this.SelectInvertItem.Text = ResourceStrings.GetString(-782277798);
		this.ResultsItem.Name = ResourceStrings.GetString(-782277784);
		this.ResultsItem.ShortcutKeys = Keys.Control | Keys.T;
		this.ResultsItem.Size = new System.Drawing.Size(0xd1, 0x16);
		this.ResultsItem.Text = ResourceStrings.GetString(-782278010);
		this.ResultsItem.Click += this.OpenResults;
		this.ParameterTableItem.Enabled = false;
		this.ParameterTableItem.Name = ResourceStrings.GetString(-782277999);
		this.ParameterTableItem.Size = new System.Drawing.Size(0xd1, 0x16);
		this.ParameterTableItem.Text = ResourceStrings.GetString(-782277984);
		this.ParameterTableItem.Click += this.ShowWaveProperties;
		this.PeakBandAnalysisItem.Name = ResourceStrings.GetString(-782277967);
		this.PeakBandAnalysisItem.Size = new System.Drawing.Size(0xd1, 0x16);
		this.PeakBandAnalysisItem.Text = ResourceStrings.GetString(-782277944);
		this.PeakBandAnalysisItem.Visible = false;
		this.PeakBandAnalysisItem.Click += this.ShowPeakBandDialog;
		this.SelectSeparator2.Name = ResourceStrings.GetString(-782278823);
		this.SelectSeparator2.Size = new System.Drawing.Size(0xce, 6);
		this.ProjectItem.Name = ResourceStrings.GetString(-782277918);
		this.ProjectItem.ShortcutKeys = Keys.F2;
		this.ProjectItem.Size = new System.Drawing.Size(0xd1, 0x16);
		this.ProjectItem.Text = ResourceStrings.GetString(-782277901);
		this.ProjectItem.Click += this.OpenProject;
		this.ParamExportItem.Enabled = false;
		this.ParamExportItem.Name = ResourceStrings.GetString(-782278126);
		this.ParamExportItem.Size = new System.Drawing.Size(0xd1, 0x16);
		this.ParamExportItem.Text = ResourceStrings.GetString(-782278109);
		this.ParamExportItem.Click += this.ShowParamExportDialog;
		this.SnapToMarkersItem.DropDownItems.AddRange(new ToolStripItem[] { this.ReflectionAnalysisItem, this.TransmissionAnalysisItem, this.ScaleItem, this.SnapZeroCrossItem, this.ConvolverItem, this.ConvolveItem, this.PostAverageItem, this.ConcatenateItem, this.SplitPulseTrainItem, this.EqualizerItem });
		this.SnapToMarkersItem.Name = ResourceStrings.GetString(-782278087);
		this.SnapToMarkersItem.Size = new System.Drawing.Size(0x3b, 20);
		this.SnapToMarkersItem.Text = ResourceStrings.GetString(-782278070);
		this.ReflectionAnalysisItem.Enabled = false;
		this.ReflectionAnalysisItem.Name = ResourceStrings.GetString(-782278051);
		this.ReflectionAnalysisItem.Size = new System.Drawing.Size(0xcc, 0x16);
		this.ReflectionAnalysisItem.Text = ResourceStrings.GetString(-782278028);
		this.ReflectionAnalysisItem.Click += this.ShowReflectionDialog;
		this.TransmissionAnalysisItem.Enabled = false;
		this.TransmissionAnalysisItem.Name = ResourceStrings.GetString(-782278271);
		this.TransmissionAnalysisItem.Size = new System.Drawing.Size(0xcc, 0x16);
		this.TransmissionAnalysisItem.Text = ResourceStrings.GetString(-782278234);
		this.TransmissionAnalysisItem.Click += this.ShowTransmissionDialog;
		this.ScaleItem.Name = ResourceStrings.GetString(-782278223);
		this.ScaleItem.Size = new System.Drawing.Size(0xcc, 0x16);
		this.ScaleItem.Text = ResourceStrings.GetString(-782278193);
		this.ScaleItem.Click += delegate (object a, EventArgs b)
		{
			try
			{
				ScaleDialog dialog1 = new ScaleDialog(currentWave);
				try
				{
					dialog1.ShowDialog(this);
				}
				finally
				{
					((IDisposable)dialog1).Dispose();
				}
			}
			catch (Exception exception)
			{
				ExceptionHandler.HandleException(exception);
			}
		};
		this.SnapZeroCrossItem.DropDownItems.AddRange(new ToolStripItem[] { this.MixFileItem, this.AddFilteredNoiseItem });
		this.SnapZeroCrossItem.Enabled = false;
		this.SnapZeroCrossItem.Name = ResourceStrings.GetString(-782278183);
		this.SnapZeroCrossItem.Size = new System.Drawing.Size(0xcc, 0x16);
		this.SnapZeroCrossItem.Text = ResourceStrings.GetString(-782278167);
		this.MixFileItem.Name = ResourceStrings.GetString(-782278148);
		this.MixFileItem.Size = new System.Drawing.Size(0x71, 0x16);
		this.MixFileItem.Text = ResourceStrings.GetString(-782278392);
		this.MixFileItem.Click += this.MixFileIntoWave;
		this.AddFilteredNoiseItem.Name = ResourceStrings.GetString(-782278373);
		this.AddFilteredNoiseItem.Size = new System.Drawing.Size(0x71, 0x16);
		this.AddFilteredNoiseItem.Text = ResourceStrings.GetString(-782278348);
		this.AddFilteredNoiseItem.Click += this.ShowFilteredNoiseDialog;
		this.ConvolverItem.Enabled = false;
		this.ConvolverItem.Name = ResourceStrings.GetString(-782278332);
		this.ConvolverItem.Size = new System.Drawing.Size(0xcc, 0x16);
		this.ConvolverItem.Text = ResourceStrings.GetString(-782278319);
		this.ConvolverItem.Click += this.ShowConvolverDialog;
		this.ConvolveItem.Enabled = false;
		this.ConvolveItem.Name = ResourceStrings.GetString(-782278296);
		this.ConvolveItem.Size = new System.Drawing.Size(0xcc, 0x16);
		this.ConvolveItem.Text = ResourceStrings.GetString(-782278523);
		this.ConvolveItem.ToolTipText = ResourceStrings.GetString(-782278512);
		this.ConvolveItem.Click += delegate (object a, EventArgs b)
		{
			clsWave files1;
			try
			{
				string text1 = PathUtil.FileOpenDialog(ResourceStrings.GetString(-782286686), ResourceStrings.GetString(-782351591));
				if (!string.IsNullOrEmpty(text1))
				{
					PrideRia.Services.Error error1;
					string text2 = PathUtil.NewTempName();
					CursorKeeper keeper1 = new CursorKeeper(Cursors.WaitCursor);
					try
					{
						error1 = WaveTransforms.Convolve(currentWave.AudioFile, text1, text2);
					}
					finally
					{
						((IDisposable)keeper1).Dispose();
					}
					if (error1 == PrideRia.Services.Error.E_OK)
					{
						files1 = Waves.Instance().LoadWave(text2);
						files1.Changed = true;
						files1.NewRecording = true;
						files1.Show(false);
					}
					else
					{
						ErrorHandler.HandleError(error1);
					}
				}
			}
			catch (Exception exception)
			{
				ExceptionHandler.HandleException(exception);
			}
		};
		this.PostAverageItem.Name = ResourceStrings.GetString(-782278473);
		this.PostAverageItem.Size = new System.Drawing.Size(0xcc, 0x16);
		this.PostAverageItem.Text = ResourceStrings.GetString(-782278449);
		this.PostAverageItem.Click += delegate (object a, EventArgs b)
		{
			try
			{
				PostAverageForm form1 = new PostAverageForm();
				try
				{
					form1.ShowDialog();
				}
				finally
				{
					((IDisposable)form1).Dispose();
				}
			}
			catch (Exception exception)
			{
				ExceptionHandler.HandleException(exception);
			}
		};
		this.ConcatenateItem.Name = ResourceStrings.GetString(-782278426);
		this.ConcatenateItem.Size = new System.Drawing.Size(0xcc, 0x16);
		this.ConcatenateItem.Text = ResourceStrings.GetString(-782278402);
		this.ConcatenateItem.Click += this.ShowConcatenateDialog;
		this.SplitPulseTrainItem.Enabled = false;
		this.SplitPulseTrainItem.Name = ResourceStrings.GetString(-782278645);
		this.SplitPulseTrainItem.Size = new System.Drawing.Size(0xcc, 0x16);
		this.SplitPulseTrainItem.Text = ResourceStrings.GetString(-782278609);
		this.SplitPulseTrainItem.Click += this.ShowSplitPulseTrainDialog;
		this.EqualizerItem.Enabled = false;
		this.EqualizerItem.Name = ResourceStrings.GetString(-782278589);
		this.EqualizerItem.Size = new System.Drawing.Size(0xcc, 0x16);
		this.EqualizerItem.Text = ResourceStrings.GetString(-782278564);
		this.EqualizerItem.Click += this.ShowEqualizerDialog;
		this.LayoutLoadItem.DropDownItems.AddRange(new ToolStripItem[] { this.PreferencesItem, this.ParameterSettingsItem, this.DeviceSetupItem, this.WaveCalibrationItem, this.SystemCalibrationsItem });
		this.LayoutLoadItem.Name = ResourceStrings.GetString(-782319457);
		this.LayoutLoadItem.Size = new System.Drawing.Size(0x31, 20);
		this.LayoutLoadItem.Text = ResourceStrings.GetString(-782319455);
		this.PreferencesItem.Name = ResourceStrings.GetString(-782278534);
		this.PreferencesItem.Size = new System.Drawing.Size(0xbf, 0x16);
		this.PreferencesItem.Text = ResourceStrings.GetString(-782270569);
		this.PreferencesItem.Click += this.ShowPreferences;
		this.ParameterSettingsItem.Name = ResourceStrings.GetString(-782319369);
		this.ParameterSettingsItem.Size = new System.Drawing.Size(0xbf, 0x16);
		this.ParameterSettingsItem.Text = ResourceStrings.GetString(-782270555);
		this.ParameterSettingsItem.Click += delegate (object a, EventArgs b)
		{
			try
			{
				ParameterEditorForm editor1 = new ParameterEditorForm();
				try
				{
					editor1.ShowDialog(this);
				}
				finally
				{
					((IDisposable)editor1).Dispose();
				}
			}
			catch (Exception exception)
			{
				ExceptionHandler.HandleException(exception);
			}
		};
		this.DeviceSetupItem.Name = ResourceStrings.GetString(-782270530);
		this.DeviceSetupItem.Size = new System.Drawing.Size(0xbf, 0x16);
		this.DeviceSetupItem.Text = ResourceStrings.GetString(-782270505);
		this.DeviceSetupItem.Click += this.ShowDeviceSetup;
		this.WaveCalibrationItem.Name = ResourceStrings.GetString(-782270482);
		this.WaveCalibrationItem.Size = new System.Drawing.Size(0xbf, 0x16);
		this.WaveCalibrationItem.Text = ResourceStrings.GetString(-782270472);
		this.WaveCalibrationItem.Click += this.RunCalibration;
		this.SystemCalibrationsItem.Name = ResourceStrings.GetString(-782270696);
		this.SystemCalibrationsItem.Size = new System.Drawing.Size(0xbf, 0x16);
		this.SystemCalibrationsItem.Text = ResourceStrings.GetString(-782270668);
		this.SystemCalibrationsItem.Click += this.ShowSystemCalibrations;
		this.ExportRangeItem.DropDownItems.AddRange(new ToolStripItem[] { this.ExportSelectionItem, this.ExportAllItem });
		this.ExportRangeItem.Name = ResourceStrings.GetString(-782270645);
		this.ExportRangeItem.Size = new System.Drawing.Size(0x27, 20);
		this.ExportRangeItem.Text = ResourceStrings.GetString(-782365342);
		this.ExportRangeItem.Visible = false;
		this.ExportSelectionItem.Name = ResourceStrings.GetString(-782270628);
		this.ExportSelectionItem.Size = new System.Drawing.Size(162, 0x16);
		this.ExportSelectionItem.Text = ResourceStrings.GetString(-782270615);
		this.ExportSelectionItem.Visible = false;
		this.ExportAllItem.Enabled = false;
		this.ExportAllItem.Name = ResourceStrings.GetString(-782270841);
		this.ExportAllItem.Size = new System.Drawing.Size(162, 0x16);
		this.ExportAllItem.Text = ResourceStrings.GetString(-782270817);
		this.ExportAllItem.Visible = false;
		this.TimeFormatMenu.DropDownItems.AddRange(new ToolStripItem[] {
			this.TestImpulseItem, this.TestSequenceItem, this.TestSweepItem, this.ToggleSeparator, this.FftItem, this.InverseFftItem, this.ComputeSpectrumItem, this.AutoCorrelationItem, this.CrossCorrelateItem, this.RecordPunchItem,
			this.InvertItem, this.BandPassItem, this.ToggleSeparator2, this.ToggleMetronomeItem, this.ToggleStatusBarItem, this.ToggleSeparator3, this.SoftClipItem, this.CompressItem, this.ProgressSeparator, this.DriverTestItem,
			this.ShowTimelineItem
		});
		this.TimeFormatMenu.Name = ResourceStrings.GetString(-782270793);
		this.TimeFormatMenu.Size = new System.Drawing.Size(0x36, 20);
		this.TimeFormatMenu.Text = ResourceStrings.GetString(-782270791);
		this.TimeFormatMenu.Visible = false;
		this.TestImpulseItem.Name = ResourceStrings.GetString(-782270774);
		this.TestImpulseItem.Size = new System.Drawing.Size(0xcc, 0x16);
		this.TestImpulseItem.Text = ResourceStrings.GetString(-782270747);
		this.TestImpulseItem.Click += delegate (object a, EventArgs b)
		{
			try
			{
				CursorKeeper keeper1 = new CursorKeeper(Cursors.WaitCursor);
				try
				{
					NativeMethods.GenerateTestImpulse((int)audioPlayer.SampleRate);
				}
				finally
				{
					((IDisposable)keeper1).Dispose();
				}
			}
			catch (Exception exception)
			{
				ExceptionHandler.HandleException(exception);
			}
		};
		this.TestSequenceItem.Name = ResourceStrings.GetString(-782270733);
		this.TestSequenceItem.Size = new System.Drawing.Size(0xcc, 0x16);
		this.TestSequenceItem.Text = ResourceStrings.GetString(-782270967);
		this.TestSequenceItem.Click += delegate (object a, EventArgs b)
		{
			try
			{
				CursorKeeper keeper1 = new CursorKeeper(Cursors.WaitCursor);
				try
				{
					NativeMethods.GenerateTestSequence(5, (int)audioPlayer.SampleRate);
				}
				finally
				{
					((IDisposable)keeper1).Dispose();
				}
			}
			catch (Exception exception)
			{
				ExceptionHandler.HandleException(exception);
			}
		};
		this.TestSweepItem.Name = ResourceStrings.GetString(-782270942);
		this.TestSweepItem.Size = new System.Drawing.Size(0xcc, 0x16);
		this.TestSweepItem.Text = ResourceStrings.GetString(-782270920);
		this.TestSweepItem.Click += delegate (object a, EventArgs b)
		{
			try
			{
				CursorKeeper keeper1 = new CursorKeeper(Cursors.WaitCursor);
				try
				{
					Sweep.WriteSweep(AudioFile.StimulusType.Log_chirp, (int)audioPlayer.SampleRate);
				}
				finally
				{
					((IDisposable)keeper1).Dispose();
				}
			}
			catch (Exception exception)
			{
				ExceptionHandler.HandleException(exception);
			}
		};
		this.ToggleSeparator.Name = ResourceStrings.GetString(-782318867);
		this.ToggleSeparator.Size = new System.Drawing.Size(0xc9, 6);
		this.FftItem.Name = ResourceStrings.GetString(-782270891);
		this.FftItem.Size = new System.Drawing.Size(0xcc, 0x16);
		this.FftItem.Text = ResourceStrings.GetString(-782270878);
		this.FftItem.Click += this.ComputeFft;
		this.InverseFftItem.Name = ResourceStrings.GetString(-782270872);
		this.InverseFftItem.Size = new System.Drawing.Size(0xcc, 0x16);
		this.InverseFftItem.Text = ResourceStrings.GetString(-782271098);
		this.InverseFftItem.Click += this.ComputeInverseFft;
		this.ComputeSpectrumItem.Name = ResourceStrings.GetString(-782271091);
		this.ComputeSpectrumItem.Size = new System.Drawing.Size(0xcc, 0x16);
		this.ComputeSpectrumItem.Text = ResourceStrings.GetString(-782314637);
		this.ComputeSpectrumItem.Click += this.ComputeSpectrum;
		this.AutoCorrelationItem.Name = ResourceStrings.GetString(-782271065);
		this.AutoCorrelationItem.Size = new System.Drawing.Size(0xcc, 0x16);
		this.AutoCorrelationItem.Text = ResourceStrings.GetString(-782271046);
		this.AutoCorrelationItem.Click += this.ComputeAutoCorrelation;
		this.CrossCorrelateItem.Name = ResourceStrings.GetString(-782271018);
		this.CrossCorrelateItem.Size = new System.Drawing.Size(0xcc, 0x16);
		this.CrossCorrelateItem.Text = ResourceStrings.GetString(-782270998);
		this.CrossCorrelateItem.Click += delegate (object a, EventArgs b)
		{
			clsWave files1;
			try
			{
				string text1 = PathUtil.FileOpenDialog(ResourceStrings.GetString(-782286848), ResourceStrings.GetString(-782351591));
				if (!string.IsNullOrEmpty(text1))
				{
					PrideRia.Services.Error error1;
					string text2 = PathUtil.NewTempName();
					CursorKeeper keeper1 = new CursorKeeper(Cursors.WaitCursor);
					try
					{
						error1 = WaveTransforms.CrossCorrelate(currentWave.AudioFile, text1, text2);
					}
					finally
					{
						((IDisposable)keeper1).Dispose();
					}
					if (error1 == PrideRia.Services.Error.E_OK)
					{
						files1 = Waves.Instance().LoadWave(text2);
						files1.Changed = true;
						files1.NewRecording = true;
						files1.Show(false);
					}
					else
					{
						ErrorHandler.HandleError(error1);
					}
				}
			}
			catch (Exception exception)
			{
				ExceptionHandler.HandleException(exception);
			}
		};
		this.RecordPunchItem.Name = ResourceStrings.GetString(-782271230);
		this.RecordPunchItem.Size = new System.Drawing.Size(0xcc, 0x16);
		this.RecordPunchItem.Text = ResourceStrings.GetString(-782271204);
		this.RecordPunchItem.Click += delegate (object a, EventArgs b)
		{
			clsWave files1;
			try
			{
				string text1 = PathUtil.FileOpenDialog(ResourceStrings.GetString(-782286686), ResourceStrings.GetString(-782351591));
				if (!string.IsNullOrEmpty(text1))
				{
					PrideRia.Services.Error error1;
					string text2 = PathUtil.NewTempName();
					CursorKeeper keeper1 = new CursorKeeper(Cursors.WaitCursor);
					try
					{
						error1 = WaveTransforms.Convolve(currentWave.AudioFile, text1, text2);
					}
					finally
					{
						((IDisposable)keeper1).Dispose();
					}
					if (error1 == PrideRia.Services.Error.E_OK)
					{
						files1 = Waves.Instance().LoadWave(text2);
						files1.Changed = true;
						files1.NewRecording = true;
						files1.Show(false);
					}
					else
					{
						ErrorHandler.HandleError(error1);
					}
				}
			}
			catch (Exception exception)
			{
				ExceptionHandler.HandleException(exception);
			}
		};
		this.InvertItem.Name = ResourceStrings.GetString(-782271190);
		this.InvertItem.Size = new System.Drawing.Size(0xcc, 0x16);
		this.InvertItem.Text = ResourceStrings.GetString(-782271162);
		this.InvertItem.Click += this.InvertWave;
		this.BandPassItem.Name = ResourceStrings.GetString(-782271152);
		this.BandPassItem.Size = new System.Drawing.Size(0xcc, 0x16);
		this.BandPassItem.Text = ResourceStrings.GetString(-782271124);
		this.BandPassItem.Click += this.ApplyBandPassFilter;
		this.ToggleSeparator2.Name = ResourceStrings.GetString(-782318935);
		this.ToggleSeparator2.Size = new System.Drawing.Size(0xc9, 6);
		this.ToggleMetronomeItem.Name = ResourceStrings.GetString(-782271354);
		this.ToggleMetronomeItem.Size = new System.Drawing.Size(0xcc, 0x16);
		this.ToggleMetronomeItem.Text = ResourceStrings.GetString(-782271343);
		this.ToggleMetronomeItem.Click += delegate (object a, EventArgs b)
		{
			try
			{
				string text1 = PathUtil.FileOpenDialog(ResourceStrings.GetString(-782286805), ResourceStrings.GetString(-782351591));
				if (!string.IsNullOrEmpty(text1))
				{
					string text2 = null;
					CursorKeeper keeper1 = new CursorKeeper(Cursors.WaitCursor);
					try
					{
						text2 = currentWave.Processor.ModulateA(text1);
					}
					finally
					{
						((IDisposable)keeper1).Dispose();
					}
					if (!string.IsNullOrEmpty(text2))
					{
						Waves.Instance()[text2].Show(false);
					}
				}
			}
			catch (Exception exception)
			{
				ExceptionHandler.HandleException(exception);
			}
		};
		this.ToggleStatusBarItem.Name = ResourceStrings.GetString(-782271309);
		this.ToggleStatusBarItem.Size = new System.Drawing.Size(0xcc, 0x16);
		this.ToggleStatusBarItem.Text = ResourceStrings.GetString(-782271286);
		this.ToggleStatusBarItem.Click += this.ModulateFromFile;
		this.ToggleSeparator3.Name = ResourceStrings.GetString(-782318994);
		this.ToggleSeparator3.Size = new System.Drawing.Size(0xc9, 6);
		this.SoftClipItem.Name = ResourceStrings.GetString(-782271252);
		this.SoftClipItem.Size = new System.Drawing.Size(0xcc, 0x16);
		this.SoftClipItem.Text = ResourceStrings.GetString(-782271482);
		this.SoftClipItem.Click += delegate (object a, EventArgs b)
		{
			try
			{
				PrideRia.Services.frmInput frmInput2;
				float single1;
				float single2;
				string text3 = ResourceStrings.GetString(-782286774);
				single2 = Settings.Instance().ReadSetting(ResourceStrings.GetString(-782286746), 0.7f);
				single1 = Settings.Instance().ReadSetting(text3, 0f);
				frmInput2 = new frmInput(Resources2.StringResource390(), Resources2.StringResource389(), single1.ToString(ResourceStrings.GetString(-782349498)), null);
				try
				{
					if ((frmInput2.ShowDialog() == DialogResult.OK) && Extensions.IsNumeric(frmInput2.Input))
					{
						PrideRia.Services.Error error1;
						currentWave.UndoSave(ResourceStrings.GetString(-782286722));
						single1 = InputParser.UIParseFloat(frmInput2.Input, 0f);
						error1 = PrideRia.Services.Error.E_OK;
						if (currentWave.Selection)
						{
							this.NormalizeSelection();
							error1 = Effects.SoftClip(currentWave.AudioFile, currentWave.SelectionStart, currentWave.SelectionLength, single1, single2);
						}
						else
						{
							error1 = Effects.SoftClip(currentWave.AudioFile, 0, currentWave.AudioFile.SampleCount, single1, single2);
						}
						if (error1 == PrideRia.Services.Error.E_OK)
						{
							Settings.Instance().WriteSetting(text3, single1);
							currentWave.ResetFlags();
							currentWave.Changed = true;
							ReprocessAndRefresh();
						}
						else
						{
							ErrorHandler.HandleError(error1);
						}
					}
				}
				finally
				{
					((IDisposable)frmInput2).Dispose();
				}
			}
			catch (Exception exception)
			{
				ExceptionHandler.HandleException(exception);
			}
		};
		this.CompressItem.Name = ResourceStrings.GetString(-782271467);
		this.CompressItem.Size = new System.Drawing.Size(0xcc, 0x16);
		this.CompressItem.Text = ResourceStrings.GetString(-782271441);
		this.CompressItem.Click += this.CompressSelection;
		this.ProgressSeparator.Name = ResourceStrings.GetString(-782271427);
		this.ProgressSeparator.Size = new System.Drawing.Size(0xc9, 6);
		this.DriverTestItem.Name = ResourceStrings.GetString(-782271406);
		this.DriverTestItem.Size = new System.Drawing.Size(0xcc, 0x16);
		this.DriverTestItem.Text = ResourceStrings.GetString(-782360521);
		this.DriverTestItem.Click += delegate (object a, EventArgs b)
		{
			try
			{
				DriverTestForm driverTest1 = new DriverTestForm();
				driverTest1.ShowDialog(this);
				driverTest1.Dispose();
			}
			catch (Exception exception)
			{
				ExceptionHandler.HandleException(exception);
			}
		};
		this.ShowTimelineItem.Name = ResourceStrings.GetString(-782271392);
		this.ShowTimelineItem.Size = new System.Drawing.Size(0xcc, 0x16);
		this.ShowTimelineItem.Text = ResourceStrings.GetString(-782271366);
		this.ShowTimelineItem.Click += delegate (object a, EventArgs b)
		{
			try
			{
				PrideRia.Services.frmInput frmInput2 = new frmInput(ResourceStrings.GetString(-782286627), ResourceStrings.GetString(-782286611), ResourceStrings.GetString(-782347868), null);
				try
				{
					if (frmInput2.ShowDialog() == DialogResult.OK)
					{
						ErrorHandler.HandleError((PrideRia.Services.Error)short.Parse(frmInput2.Input));
					}
				}
				finally
				{
					((IDisposable)frmInput2).Dispose();
				}
			}
			catch (Exception exception)
			{
				ExceptionHandler.HandleException(exception);
			}
		};
		this.ZoomActualItem.DropDownItems.AddRange(new ToolStripItem[] { this.ScriptConsoleItem });
		this.ZoomActualItem.Name = ResourceStrings.GetString(-782319278);
		this.ZoomActualItem.Size = new System.Drawing.Size(0x31, 20);
		this.ZoomActualItem.Text = ResourceStrings.GetString(-782319259);
		this.ScriptConsoleItem.Name = ResourceStrings.GetString(-782319241);
		this.ScriptConsoleItem.Size = new System.Drawing.Size(0x7e, 0x16);
		this.ScriptConsoleItem.Text = ResourceStrings.GetString(-782319487);
		this.ScriptConsoleItem.Click += delegate (object a, EventArgs b)
		{
			try
			{
				MainForm mainForm1 = new MainForm();
				mainForm1.Show();
			}
			catch (Exception exception)
			{
				ExceptionHandler.HandleException(exception);
			}
		};
		this.ZoomDefaultItem.DropDownItems.AddRange(new ToolStripItem[] { this.ZoomAllItem, this.ZoomOutFullItem, this.ZoomPresetItem, this.ZoomSeparator2, this.ZoomSeparator3, this.ScrollMenu, this.ProgressShowItem });
		this.ZoomDefaultItem.Name = ResourceStrings.GetString(-782271600);
		this.ZoomDefaultItem.Size = new System.Drawing.Size(0x3f, 20);
		this.ZoomDefaultItem.Text = ResourceStrings.GetString(-782280822);
		this.ZoomAllItem.Name = ResourceStrings.GetString(-782271581);
		this.ZoomAllItem.Size = new System.Drawing.Size(0x9f, 0x16);
		this.ZoomAllItem.Text = ResourceStrings.GetString(-782271548);
		this.ZoomAllItem.Click += delegate (object a, EventArgs b)
		{
			try
			{
				short num2 = 0;
				foreach (Form form1 in Application.OpenForms)
				{
					if (form1.Name == ResourceStrings.GetString(-782278783))
					{
						form1.Show();
						form1.WindowState = FormWindowState.Normal;
						form1.Height = Screen.PrimaryScreen.Bounds.Height;
						form1.Top = 0;
						num2++;
					}
				}
				short num1 = 0;
				foreach (Form form2 in Application.OpenForms)
				{
					if (form2.Name == ResourceStrings.GetString(-782278783))
					{
						form2.Width = Screen.PrimaryScreen.Bounds.Width / num2;
						form2.Left = (num1 * Screen.PrimaryScreen.Bounds.Width) / num2;
						num1 = (short)(num1 + 1);
					}
				}
			}
			catch (Exception exception)
			{
				ExceptionHandler.HandleException(exception);
			}
		};
		this.ZoomOutFullItem.Name = ResourceStrings.GetString(-782271523);
		this.ZoomOutFullItem.Size = new System.Drawing.Size(0x9f, 0x16);
		this.ZoomOutFullItem.Text = ResourceStrings.GetString(-782271504);
		this.ZoomOutFullItem.Click += delegate (object a, EventArgs b)
		{
			try
			{
				short num2 = 0;
				foreach (Form form1 in Application.OpenForms)
				{
					if (form1.Name == ResourceStrings.GetString(-782278783))
					{
						form1.Show();
						form1.WindowState = FormWindowState.Normal;
						form1.Width = Screen.PrimaryScreen.Bounds.Width;
						form1.Left = 0;
						num2++;
					}
				}
				short num1 = 0;
				foreach (Form form2 in Application.OpenForms)
				{
					if (form2.Name == ResourceStrings.GetString(-782278783))
					{
						form2.Height = Screen.PrimaryScreen.Bounds.Height / num2;
						form2.Top = (num1 * Screen.PrimaryScreen.Bounds.Height) / num2;
						num1 = (short)(num1 + 1);
					}
				}
			}
			catch (Exception exception)
			{
				ExceptionHandler.HandleException(exception);
			}
		};
		this.ZoomPresetItem.Name = ResourceStrings.GetString(-782271733);
		this.ZoomPresetItem.Size = new System.Drawing.Size(0x9f, 0x16);
		this.ZoomPresetItem.Text = ResourceStrings.GetString(-782271707);
		this.ZoomPresetItem.Click += this.CascadeWindows;
		this.ZoomSeparator2.Name = ResourceStrings.GetString(-782271692);
		this.ZoomSeparator2.Size = new System.Drawing.Size(0x9c, 6);
		this.ZoomSeparator3.Name = ResourceStrings.GetString(-782278791);
		this.ZoomSeparator3.Size = new System.Drawing.Size(0x9c, 6);
		this.ScrollMenu.Name = ResourceStrings.GetString(-782271674);
		this.ScrollMenu.Size = new System.Drawing.Size(0x9f, 0x16);
		this.ScrollMenu.Text = ResourceStrings.GetString(-782271652);
		this.ScrollMenu.Click += this.RestoreMonitorWindow;
		this.ProgressShowItem.Name = ResourceStrings.GetString(-782318488);
		this.ProgressShowItem.Size = new System.Drawing.Size(0x9f, 0x16);
		this.ProgressShowItem.Text = ResourceStrings.GetString(-782271626);
		this.ProgressShowItem.Click += this.ShowRtaWindow;
		this.ScrollLeftItem.DropDownItems.AddRange(new ToolStripItem[] {
			this.ScrollRightItem, this.ScrollStartItem, this.ScrollEndItem, this.ScrollSeparator, this.ScrollCenterItem, this.ProgressCancelItem, this.TrackRemoveItem, this.TrackMoveUpItem, this.TrackSeparator, this.CheckForUpdatesItem,
			this.TrackSoloItem, this.ContextNormalizeItem, this.ContextSeparator, this.AboutItem
		});
		this.ScrollLeftItem.Name = ResourceStrings.GetString(-782319589);
		this.ScrollLeftItem.Size = new System.Drawing.Size(0x2c, 20);
		this.ScrollLeftItem.Text = ResourceStrings.GetString(-782348986);
		this.ScrollRightItem.Name = ResourceStrings.GetString(-782271624);
		this.ScrollRightItem.ShortcutKeys = Keys.F1 | Keys.Shift;
		this.ScrollRightItem.Size = new System.Drawing.Size(0xb6, 0x16);
		this.ScrollRightItem.Text = ResourceStrings.GetString(-782319559);
		this.ScrollRightItem.Click += delegate (object a, EventArgs b)
		{
			try
			{
				Help.ShowHelp(this, WinFormSupport.HelpUrl, HelpNavigator.TableOfContents);
			}
			catch (Exception exception)
			{
				ExceptionHandler.HandleException(exception);
			}
		};
		this.ScrollStartItem.Name = ResourceStrings.GetString(-782319532);
		this.ScrollStartItem.Size = new System.Drawing.Size(0xb6, 0x16);
		this.ScrollStartItem.Text = ResourceStrings.GetString(-782319518);
		this.ScrollStartItem.Click += this.ShowHelp;
		this.ScrollEndItem.Name = ResourceStrings.GetString(-782319502);
		this.ScrollEndItem.Size = new System.Drawing.Size(0xb6, 0x16);
		this.ScrollEndItem.Text = ResourceStrings.GetString(-782311551);
		this.ScrollEndItem.Click += delegate (object a, EventArgs b)
		{
			try
			{
				Help.ShowHelp(this, WinFormSupport.HelpUrl, HelpNavigator.Find, string.Empty);
			}
			catch (Exception exception)
			{
				ExceptionHandler.HandleException(exception);
			}
		};
		this.ScrollSeparator.Name = ResourceStrings.GetString(-782311522);
		this.ScrollSeparator.Size = new System.Drawing.Size(0xb3, 6);
		this.ScrollCenterItem.DropDownItems.AddRange(new ToolStripItem[] { this.ScrollFollowItem, this.EffectsNormalizeItem });
		this.ScrollCenterItem.Name = ResourceStrings.GetString(-782271849);
		this.ScrollCenterItem.Size = new System.Drawing.Size(0xb6, 0x16);
		this.ScrollCenterItem.Text = ResourceStrings.GetString(-782271840);
		this.ScrollCenterItem.Visible = false;
		this.ScrollFollowItem.Name = ResourceStrings.GetString(-782271824);
		this.ScrollFollowItem.Size = new System.Drawing.Size(0xfd, 0x16);
		this.ScrollFollowItem.Text = ResourceStrings.GetString(-782271799);
		this.ProgressCancelItem.Name = ResourceStrings.GetString(-782311505);
		this.ProgressCancelItem.Size = new System.Drawing.Size(0xb6, 0x16);
		this.ProgressCancelItem.Text = ResourceStrings.GetString(-782311495);
		this.ProgressCancelItem.Visible = false;
		this.ProgressCancelItem.Click += this.RunSetupStep;
		this.ChannelPanel.BackColor = System.Drawing.Color.Black;
		this.ChannelPanel.BorderStyle = BorderStyle.Fixed3D;
		this.ChannelPanel.Cursor = Cursors.Cross;
		this.ChannelPanel.Enabled = false;
		this.ChannelPanel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.ChannelPanel.ForeColor = System.Drawing.Color.Green;
		this.ChannelPanel.Location = new System.Drawing.Point(0x2a, 0x3a);
		this.ChannelPanel.Name = ResourceStrings.GetString(-782271757);
		this.ChannelPanel.RightToLeft = RightToLeft.No;
		this.ChannelPanel.Size = new System.Drawing.Size(0x243, 0x151);
		this.ChannelPanel.TabIndex = 14;
		this.ChannelPanel.TabStop = true;
		this.ChannelPanel.Visible = false;
		this.ChannelPanel.Paint += new PaintEventHandler(this.PaintWavePanel);
		this.ChannelPanel.DoubleClick += this.OnRefreshTick;
		this.ChannelPanel.Leave += this.ClearHoverFlag;
		this.ChannelPanel.MouseDown += new MouseEventHandler(this.OnWavePanelMouseDown);
		this.ChannelPanel.MouseEnter += this.HandlePanelMouseEnter;
		this.ChannelPanel.MouseLeave += this.HandlePanelMouseLeave;
		this.ChannelPanel.MouseMove += new MouseEventHandler(this.HandlePanelMouseMove);
		this.ChannelPanel.MouseUp += new MouseEventHandler(this.HandlePanelMouseDown);
		this.MiddlePanel.BackColor = System.Drawing.Color.FromArgb(0x80, 0x80, 0x80);
		this.MiddlePanel.BorderStyle = BorderStyle.Fixed3D;
		this.MiddlePanel.Cursor = Cursors.Default;
		this.MiddlePanel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.MiddlePanel.ForeColor = System.Drawing.Color.White;
		this.MiddlePanel.Location = new System.Drawing.Point(0x2a, 0x18e);
		this.MiddlePanel.Name = ResourceStrings.GetString(-782271998);
		this.MiddlePanel.RightToLeft = RightToLeft.No;
		this.MiddlePanel.Size = new System.Drawing.Size(0x243, 0x19);
		this.MiddlePanel.TabIndex = 13;
		this.MiddlePanel.Paint += new PaintEventHandler(this.PaintTimeAxis);
		this.MiddlePanel.MouseDown += new MouseEventHandler(this.RecordDragStartY);
		this.MiddlePanel.MouseEnter += this.ShowHorizontalResizeCursor;
		this.MiddlePanel.MouseLeave += delegate (object a, EventArgs b)
		{
			((System.Windows.Forms.Panel)a).Cursor = Cursors.Default;
		};
		this.MiddlePanel.MouseMove += delegate (object a, MouseEventArgs b)
		{
			try
			{
				if ((b.Button == MouseButtons.Left) && !isPrinting)
				{
					isPrinting = true;
					waveView.StartSample += this.HorizontalScrollBar.SmallChange * (dragStartX2 - b.X);
					if (waveView.StartSample < waveView.MinSample)
					{
						waveView.StartSample = waveView.MinSample;
					}
					if (waveView.StartSample > (waveView.ProcCount - waveView.SampleCount))
					{
						waveView.StartSample = waveView.ProcCount - waveView.SampleCount;
					}
					dragStartX2 = b.X;
					this.UpdateScrollBar();
					ReprocessAndRefresh();
					isPrinting = false;
				}
			}
			catch (Exception exception)
			{
				ExceptionHandler.HandleException(exception);
			}
		};
		this.MiddlePanel.MouseUp += delegate (object a, MouseEventArgs b)
		{
			try
			{
				if (b.Button == MouseButtons.Right)
				{
					this.PrintContextMenu.Show(System.Windows.Forms.Control.MousePosition.X, System.Windows.Forms.Control.MousePosition.Y);
				}
			}
			catch (Exception exception)
			{
				ExceptionHandler.HandleException(exception);
			}
		};
		this.RightPanel.BackColor = System.Drawing.Color.FromArgb(0x80, 0x80, 0x80);
		this.RightPanel.BorderStyle = BorderStyle.Fixed3D;
		this.RightPanel.Cursor = Cursors.Default;
		this.RightPanel.Enabled = false;
		this.RightPanel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.RightPanel.ForeColor = System.Drawing.Color.White;
		this.RightPanel.Location = new System.Drawing.Point(2, 0x3a);
		this.RightPanel.Name = ResourceStrings.GetString(-782271977);
		this.RightPanel.RightToLeft = RightToLeft.No;
		this.RightPanel.Size = new System.Drawing.Size(40, 0x151);
		this.RightPanel.TabIndex = 15;
		this.RightPanel.Visible = false;
		this.RightPanel.Paint += new PaintEventHandler(this.PaintYAxis);
		this.RightPanel.MouseDown += new MouseEventHandler(this.RecordDragStartY);
		this.RightPanel.MouseEnter += this.ShowVerticalResizeCursor;
		this.RightPanel.MouseLeave += this.ResetPanelCursor;
		this.RightPanel.MouseMove += new MouseEventHandler(this.HandleYAxisDrag);
		this.RightPanel.MouseUp += new MouseEventHandler(this.HandlePanelMouseUp);
		this.RightPanel.PreviewKeyDown += new PreviewKeyDownEventHandler(this.HandleZoomInKey);
		this.LeftPanel.BackColor = System.Drawing.Color.FromArgb(0x80, 0x80, 0x80);
		this.LeftPanel.BorderStyle = BorderStyle.Fixed3D;
		this.LeftPanel.Cursor = Cursors.Default;
		this.LeftPanel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.LeftPanel.ForeColor = System.Drawing.Color.White;
		this.LeftPanel.Location = new System.Drawing.Point(2, 0x3a);
		this.LeftPanel.Name = ResourceStrings.GetString(-782271961);
		this.LeftPanel.RightToLeft = RightToLeft.No;
		this.LeftPanel.Size = new System.Drawing.Size(40, 0x151);
		this.LeftPanel.TabIndex = 12;
		this.LeftPanel.Paint += new PaintEventHandler(this.PaintYAxis);
		this.LeftPanel.MouseDown += new MouseEventHandler(this.RecordDragStartY);
		this.LeftPanel.MouseEnter += this.ShowVerticalResizeCursor;
		this.LeftPanel.MouseLeave += this.ResetPanelCursor;
		this.LeftPanel.MouseMove += new MouseEventHandler(this.HandleYAxisDrag);
		this.LeftPanel.MouseUp += new MouseEventHandler(this.HandlePanelMouseUp);
		this.LeftPanel.PreviewKeyDown += new PreviewKeyDownEventHandler(this.HandleZoomInKey);
		this.WavePanel.BackColor = System.Drawing.Color.Black;
		this.WavePanel.BorderStyle = BorderStyle.Fixed3D;
		this.WavePanel.Cursor = Cursors.Cross;
		this.WavePanel.Enabled = false;
		this.WavePanel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.WavePanel.ForeColor = System.Drawing.Color.Green;
		this.WavePanel.Location = new System.Drawing.Point(0x2a, 0x3a);
		this.WavePanel.Name = ResourceStrings.GetString(-782271945);
		this.WavePanel.RightToLeft = RightToLeft.No;
		this.WavePanel.Size = new System.Drawing.Size(0x243, 0x151);
		this.WavePanel.TabIndex = 10;
		this.WavePanel.TabStop = true;
		this.WavePanel.Paint += new PaintEventHandler(this.PaintWavePanel);
		this.WavePanel.DoubleClick += this.OnRefreshTick;
		this.WavePanel.Leave += this.ClearHoverFlag;
		this.WavePanel.MouseDown += new MouseEventHandler(this.OnWavePanelMouseDown);
		this.WavePanel.MouseEnter += this.HandlePanelMouseEnter;
		this.WavePanel.MouseLeave += this.HandlePanelMouseLeave;
		this.WavePanel.MouseMove += new MouseEventHandler(this.HandlePanelMouseMove);
		this.WavePanel.MouseUp += new MouseEventHandler(this.HandlePanelMouseDown);
		this.AutoScaleDimensions = new SizeF(6f, 13f);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(0x365, 0x20a);
		this.Controls.Add(this.StatusStrip);
		this.Controls.Add(this.ChannelPanel);
		this.Controls.Add(this.MiddlePanel);
		this.Controls.Add(this.RightPanel);
		this.Controls.Add(this.LeftPanel);
		this.Controls.Add(this.HorizontalScrollBar);
		this.Controls.Add(this.WavePanel);
		this.Controls.Add(this.MainToolStrip);
		this.Controls.Add(this.MainMenuStrip);
		this.DoubleBuffered = true;
		this.HelpProvider.SetHelpKeyword(this, ResourceStrings.GetString(-782271930));
		this.HelpProvider.SetHelpNavigator(this, HelpNavigator.Topic);
		this.Icon = (System.Drawing.Icon)manager1.GetObject(ResourceStrings.GetString(-782348694));
		this.KeyPreview = true;
		this.Name = ResourceStrings.GetString(-782278783);
		this.HelpProvider.SetShowHelp(this, true);
		this.StartPosition = FormStartPosition.Manual;
		this.Text = ResourceStrings.GetString(-782355673);
		this.Activated += new EventHandler(this.OnPlayerStateChanged);
		this.Deactivate += new EventHandler(this.OnWaveTrackSelectionClear);
		this.FormClosing += new FormClosingEventHandler(this.OnFormClosing);
		this.FormClosed += delegate (object a, FormClosedEventArgs b)
		{
			if (!isRedrawing)
			{
				isRedrawing = true;
				try
				{
					Cultures.FilterSet.ExecuteBranch(new ProtectionGuard.SlotAction(() =>
					{
						ProtectionGuard.SetVerified(false);
					}), WaveEditorForm.DelegateCache.DefaultCursorHandler ?? (WaveEditorForm.DelegateCache.DefaultCursorHandler = new ProtectionGuard.SlotAction(WaveEditorForm.DelegateCache.Instance.ShowWaitCursor)));
					this.ReleaseWave();
					if (AppLifecycle.HasNoOpenDocuments())
					{
						AppLifecycle.Shutdown();
					}
				}
				catch (Exception exception1)
				{
					ExceptionHandler.HandleException(exception1);
				}
			}
		};
		this.Load += delegate (object a, EventArgs b)
		{
			try
			{
				this.WindowState = (FormWindowState)clsWave.LastWindowState;
				if (this.GetPlaybackSpeed() >= 0)
				{
					this.Left = (int)this.GetZoomLevel();
					this.Top = (int)this.GetScrollOffset();
				}
				else
				{
					this.Left = (Screen.PrimaryScreen.Bounds.Width - this.Width) / 2;
					this.Top = (Screen.PrimaryScreen.Bounds.Height - this.Height) / 2;
				}
			}
			catch (Exception exception)
			{
				ExceptionHandler.HandleException(exception);
			}
		};
		this.Shown += delegate (object a, EventArgs b)
		{
			try
			{
				this.OnFormResized(this, new EventArgs());
				isDraggingSelection = false;
				isLoadingFile = false;
				currentWave.Selection = false;
				currentWave.SelectionLength = 0;
				activeFilter = FilterId.Linear;
				selectionAnchor = 0;
				audioPlayer = SoundSystem.gSys;
				isRefreshPending = false;
				autoScrollTimer = null;
				this.RefreshModeVisibility();
				if (Settings.Instance().ReadSetting(ResourceStrings.GetString(-782314708), false))
				{
					this.TimeFormatMenu.Visible = true;
				}
				this.RebuildRecentFilesMenu();
				this.LoadSavedItemsMenu();
				this.UpdateMenuState();
				this.BuildScriptMenu();
				this.UpdateSettingsVisibility();
				hasAudioFile = false;
				if (!currentWave.Valid)
				{
					this.DisableAllControls();
				}
				else
				{
					this.EnableControlsForWave();
					this.InitializeWave();
				}
				appSettings = Settings.Instance();
				appSettings.SettingChanged += settingChangedHandler;
				recentFiles = Waves.Instance().MruList;
				recentFiles.MRUlistChange += recentFilesChangedHandler;
				Plugins.Instance().PluginChangedEvent += pluginChangedHandler;
				waveCollection = Waves.Instance();
				waveCollection.ViewCreateEvent += playerStateHandler;
				waveCollection.ViewDeleteEvent += playerStateHandler;
				waveCollection.WaveChangedEvent += waveChangedHandler;
				TableEvents.Update += refreshHandler;
				this.AllowDrop = true;
				this.SaveWindowState();
				waveCollection.OnViewCreate();
				waveCollection.OnViewShown();
				this.Focus();
			}
			catch (Exception exception)
			{
				ExceptionHandler.HandleException(exception);
			}
		};
		this.DragDrop += new DragEventHandler(this.OnFormDragDrop);
		this.DragEnter += new DragEventHandler(this.OnFormDragEnter);
		this.KeyDown += delegate (object a, KeyEventArgs b)
		{
			try
			{
				isShiftHeld = Convert.ToBoolean((object)(b.KeyData & Keys.Shift));
				bool flag1 = Convert.ToBoolean((object)(b.KeyData & Keys.Control));
				bool flag2 = Convert.ToBoolean((object)(b.KeyData & Keys.Alt));
				if (((isShiftHeld && flag1) && flag2) && (b.KeyCode == Keys.F7))
				{
					this.RunDisplayStep(this.TrackMoveDownItem, new EventArgs());
				}
				else if (((isShiftHeld && flag1) && flag2) && (b.KeyCode == Keys.F8))
				{
					this.RunAnalysisStep(this.TrackPanItem, new EventArgs());
				}
				else
				{
					if ((flag1 && (b.KeyCode == Keys.F2)))
					{
						MessageBox.Show(ResourceStrings.GetString(-782286264) + (currentWave.IRStart(0) * currentWave.AudioFile.SampleRate).ToString(ResourceStrings.GetString(-782349584)), ResourceStrings.GetString(-782349683), MessageBoxButtons.OK);
					}
					else if ((b.KeyCode == Keys.F6))
					{
						bool flag3 = Settings.Instance().ReadSetting(ResourceStrings.GetString(-782286247), false);
						Settings.Instance().WriteSetting(ResourceStrings.GetString(-782286247), !flag3);
						ReprocessAndRefresh();
					}
					else if (b.KeyCode == Keys.F4)
					{
						this.OpenDirectivityPlot(a, new EventArgs());
					}
					else if (b.KeyCode == Keys.Prior)
					{
						System.Drawing.Point point1 = Cursor.Position;
						point1 = this.PointToClient(point1);
						System.Windows.Forms.Control control1 = this.GetChildAtPoint(this.PointToClient(Cursor.Position));
						if (control1 == this.MiddlePanel)
						{
							this.ZoomIn(2f);
						}
						else if (control1 == this.LeftPanel || control1 == this.RightPanel)
						{
							this.ZoomY(-2f);
						}
					}
					else if (b.KeyCode == Keys.Next)
					{
						System.Drawing.Point point2 = Cursor.Position;
						point2 = this.PointToClient(point2);
						System.Windows.Forms.Control control1 = this.GetChildAtPoint(this.PointToClient(Cursor.Position));
						if (control1 == this.MiddlePanel)
						{
							this.ZoomOut(2f);
						}
						else if (control1 == this.LeftPanel || control1 == this.RightPanel)
						{
							this.ZoomY(2f);
						}
					}
					else if (((flag1 && !isShiftHeld) && (!flag2 && (b.KeyCode == Keys.ControlKey))))
					{
						isCtrlHeld = true;
						Cursor.Position = Cursor.Position;
					}
					else
					{
						isCtrlHeld = false;
					}
				}
				this.AssignContextMenu(this.WavePanel);
				this.AssignContextMenu(this.ChannelPanel);
			}
			catch (Exception exception)
			{
				ExceptionHandler.HandleException(exception);
			}
		};
		this.KeyPress += delegate (object a, KeyPressEventArgs b)
		{
			try
			{
				if (currentWave.Valid && (b.KeyChar == '\x0003'))
				{
					CursorKeeper keeper1 = new CursorKeeper(Cursors.AppStarting);
					try
					{
						waveView.ClipSaveWave(this.Handle);
						b.Handled = true;
					}
					finally
					{
						((IDisposable)keeper1).Dispose();
					}
				}
				else if (currentWave.Valid && (b.KeyChar == '\x0001'))
				{
					this.SelectAll(a, b);
					b.Handled = true;
				}
				else if ((b.KeyChar == '\x001b'))
				{
					this.ClearSelection();
					b.Handled = true;
				}
				else if ((b.KeyChar == 's'))
				{
					this.OpenDirectivityPlot(a, b);
				}
			}
			catch (Exception exception)
			{
				ExceptionHandler.HandleException(exception);
			}
		};
		this.KeyUp += new KeyEventHandler(this.OnFormKeyDown);
		this.PreviewKeyDown += new PreviewKeyDownEventHandler(this.HandleZoomInKey);
		this.Resize += new EventHandler(this.OnFormResized);
		this.WaveContextMenu.ResumeLayout(false);
		this.SelectionContextMenu.ResumeLayout(false);
		this.TrackContextMenu.ResumeLayout(false);
		this.TimelineContextMenu.ResumeLayout(false);
		this.StatusContextMenu.ResumeLayout(false);
		this.StatusStrip.ResumeLayout(false);
		this.StatusStrip.PerformLayout();
		this.PrintContextMenu.ResumeLayout(false);
		this.ToolbarContextMenu.ResumeLayout(false);
		this.MainToolStrip.ResumeLayout(false);
		this.MainToolStrip.PerformLayout();
		this.MainMenuStrip.ResumeLayout(false);
		this.MainMenuStrip.PerformLayout();
		this.ResumeLayout(false);
		this.PerformLayout();
	}
}
