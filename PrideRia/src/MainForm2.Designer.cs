using System;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using PrideRia.App.Measurement;
using PrideRia.Domain;
using PrideRia.Services;
using PrideRia.Services.UI;
using PrideRia.UI;

internal sealed partial class MainForm2 : Form
{
    /// <summary>
    /// Grid row 0 holds source settings; row n edits microphone channel n-1.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        var resources = new ComponentResourceManager(typeof(MainForm2));
        var columnHeaderStyle = new DataGridViewCellStyle();
        var defaultCellStyle = new DataGridViewCellStyle();
        var rowHeaderStyle = new DataGridViewCellStyle();
        var nameColumnStyle = new DataGridViewCellStyle();
        var responseColumnStyle = new DataGridViewCellStyle();
        var sensitivityColumnStyle = new DataGridViewCellStyle();
        var notesColumnStyle = new DataGridViewCellStyle();
        var statusColumnStyle = new DataGridViewCellStyle();
        this.HelpToolTip = new ToolTip(this.components);
        this.ModeCombo = new ComboBox();
        this.ChannelCombo = new ComboBox();
        this.HumidityBox = new TextBox();
        this.PressureBox = new TextBox();
        this.TemperatureBox = new TextBox();
        this.CommentsBox = new TextBox();
        this.CopyrightBox = new TextBox();
        this.EngineerBox = new TextBox();
        this.ExtraOptionCheck = new CheckBox();
        this.FullScreenCheck = new CheckBox();
        this.CountDownBox = new TextBox();
        this.MeasurementCountBox = new TextBox();
        this.TriggerLevelBox = new TextBox();
        this.ReceiverCombo = new ComboBox();
        this.PreAverageUpDown = new NumericUpDown();
        this.PlayButton = new Button();
        this.VolumeTrack = new TrackBar();
        this.LengthCombo = new ComboBox();
        this.OpenButton = new Button();
        this.FilterCombo = new ComboBox();
        this.ResetButton = new Button();
        this.CloseButton = new Button();
        this.CancelButton = new Button();
        this.MicNotesBox = new TextBox();
        this.MicPositionBox = new TextBox();
        this.MicNameBox = new TextBox();
        this.MicExtraBox = new TextBox();
        this.ActionButton = new Button();
        this.BrowseStimulusButton = new Button();
        this.AdvancedButton = new Button();
        this.LoadSetupButton = new Button();
        this.DeleteSetupButton = new Button();
        this.NewSetupButton = new Button();
        this.PresetDescriptionBox = new TextBox();
        this.AngleUpDown = new NumericUpDown();
        this.ReceiverNoUpDown = new NumericUpDown();
        this.SourceNoUpDown = new NumericUpDown();
        this.SourceCombo = new ComboBox();
        this.AutoMeasureCheck = new CheckBox();
        this.resetRecorderButton = new Button();
        this.aetherCheck = new CheckBox();
        this.SaveAsButton = new Button();
        this.PositionBox = new TextBox();
        this.ProjectBox = new TextBox();
        this.addToProjectCheck = new CheckBox();
        this.AutoSaveCheck = new CheckBox();
        this.FolderBox = new TextBox();
        this.BrowseFolderButton = new Button();
        this.PreTriggerBox = new TextBox();
        this.GroupNameBox = new TextBox();
        this.actionButton = new Button();
        this.CancelMeasureButton = new Button();
        this.ClearRowButton = new Button();
        this.SetupTab = new TabPage();
        this.SourceLabelB = new Label();
        this.SetupLabelA = new Label();
        this.SetupLabelB = new Label();
        this.MainTabs = new TabControl();
        this.PresetsTab = new TabPage();
        this.sourceLabel = new Label();
        this.PresetList = new ListBox();
        this.GridTab = new TabPage();
        this.ChannelGrid = new DataGridView();
        this.SelectColumn = new DataGridViewCheckBoxColumn();
        this.gridContextMenu = new ContextMenuStrip(this.components);
        this.SelectAllMicrophonesItem = new ToolStripMenuItem();
        this.EditMenuItem = new ToolStripMenuItem();
        this.NameColumn = new DataGridViewTextBoxColumn();
        this.ResponseColumn = new DataGridViewTextBoxColumn();
        this.SensitivityColumn = new DataGridViewTextBoxColumn();
        this.PositionColumn = new DataGridViewTextBoxColumn();
        this.NotesColumn = new DataGridViewTextBoxColumn();
        this.StatusColumn = new DataGridViewTextBoxColumn();
        this.SaveTab = new TabPage();
        this.SaveButtonPanel = new FlowLayoutPanel();
        this.FolderTab = new TabPage();
        this.FolderLabel = new Label();
        this.PositionLabel = new Label();
        this.ProjectLabelD = new Label();
        this.EnvironmentTab = new TabPage();
        this.EnvironmentLabelA = new Label();
        this.EnvironmentLabelB = new Label();
        this.EnvironmentLabelC = new Label();
        this.RecorderTab = new TabPage();
        this.TriggerLabelA = new Label();
        this.TriggerLabelB = new Label();
        this.TriggerLabelC = new Label();
        this.MicrophoneTab = new TabPage();
        this.MicLabelJ = new Label();
        this.MicLabelK = new Label();
        this.MicLabelD = new Label();
        this.MicLabelE = new Label();
        this.MicLabelF = new Label();
        this.MicLabelG = new Label();
        this.MicLabelH = new Label();
        this.MicLabelI = new Label();
        this.MicLabelA = new Label();
        this.MicLabelB = new Label();
        this.MicLabelC = new Label();
        this.CalibrationTab = new TabPage();
        this.PreTriggerLabel = new Label();
        this.ProjectLabelA = new Label();
        this.AutoMeasureLabel = new Label();
        this.CountLabel = new Label();
        this.HelpProvider = new HelpProvider();
        this.StatusLabel = new ToolStripStatusLabel();
        this.StatusDetailLabel = new ToolStripStatusLabel();
        this.ProgressBar = new ToolStripProgressBar();
        this.ChannelGroup = new GroupBox();
        this.bypassRadio = new RadioButton();
        this.deconvolveRadio = new RadioButton();
        this.AutoMeasureLabel2 = new Label();
        this.loopbackCombo = new ComboBox();
        this.PreAverageLabel = new Label();
        this.StopStatusLabel = new ToolStripStatusLabel();
        this.StimulusLabelTitle = new Label();
        this.volumeLabel = new Label();
        this.StatusStrip = new StatusStrip();
        this.OpenSetupDialog = new OpenFileDialog();
        this.SaveSetupDialog = new SaveFileDialog();
        this.SetupGroup = new GroupBox();
        this.IconImages = new ImageList(this.components);
        this.StateImages = new ImageList(this.components);
        this.ChannelGroup2 = new GroupBox();
        this.ProcessGroup = new GroupBox();
        this.ignoreCheck = new CheckBox();
        this.StimulusFileLabel = new Label();
        this.refreshTimer = new Timer(this.components);
        this.ListImages = new ImageList(this.components);
        this.logoBox = new PictureBox();
        this.MicGroup = new GroupBox();
        this.MicButtonPanel = new FlowLayoutPanel();
        ((ISupportInitialize)this.PreAverageUpDown).BeginInit();
        ((ISupportInitialize)this.VolumeTrack).BeginInit();
        ((ISupportInitialize)this.AngleUpDown).BeginInit();
        ((ISupportInitialize)this.ReceiverNoUpDown).BeginInit();
        ((ISupportInitialize)this.SourceNoUpDown).BeginInit();
        this.SetupTab.SuspendLayout();
        this.MainTabs.SuspendLayout();
        this.PresetsTab.SuspendLayout();
        this.GridTab.SuspendLayout();
        ((ISupportInitialize)this.ChannelGrid).BeginInit();
        this.gridContextMenu.SuspendLayout();
        this.SaveTab.SuspendLayout();
        this.FolderTab.SuspendLayout();
        this.EnvironmentTab.SuspendLayout();
        this.RecorderTab.SuspendLayout();
        this.MicrophoneTab.SuspendLayout();
        this.CalibrationTab.SuspendLayout();
        this.ChannelGroup.SuspendLayout();
        this.StatusStrip.SuspendLayout();
        this.SetupGroup.SuspendLayout();
        this.ChannelGroup2.SuspendLayout();
        this.ProcessGroup.SuspendLayout();
        ((ISupportInitialize)this.logoBox).BeginInit();
        this.MicGroup.SuspendLayout();
        this.SuspendLayout();

        this.ModeCombo.BackColor = SystemColors.Window;
        this.ModeCombo.Cursor = Cursors.Default;
        this.ModeCombo.DropDownStyle = ComboBoxStyle.DropDownList;
        this.ModeCombo.Font = new Font(ResourceStrings.GetString(-782339354), 8.25f);
        this.ModeCombo.ForeColor = SystemColors.WindowText;
        this.ModeCombo.Location = new Point(91, 141);
        this.ModeCombo.Name = ResourceStrings.GetString(-782339331);
        this.ModeCombo.RightToLeft = RightToLeft.No;
        this.ModeCombo.Size = new Size(333, 21);
        this.ModeCombo.TabIndex = 3;
        this.HelpToolTip.SetToolTip(this.ModeCombo, resources.GetString(ResourceStrings.GetString(-782339568)));
        this.ModeCombo.SelectedIndexChanged += (sender, args) =>
        {
            try
            {
                if (this.ModeCombo.SelectedIndex != -1)
                {
                    var calibration = (SystemCalibration)this.ModeCombo.SelectedItem;
                    this.controller.Setup.SystemCal = calibration.Name;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        };

        this.ChannelCombo.DropDownStyle = ComboBoxStyle.DropDownList;
        this.ChannelCombo.FormattingEnabled = true;
        this.ChannelCombo.ItemHeight = 13;
        this.ChannelCombo.Location = new Point(91, 87);
        this.ChannelCombo.Name = ResourceStrings.GetString(-782339521);
        this.ChannelCombo.Size = new Size(333, 21);
        this.ChannelCombo.TabIndex = 1;
        this.HelpToolTip.SetToolTip(this.ChannelCombo, ResourceStrings.GetString(-782339499));
        this.ChannelCombo.SelectedIndexChanged += (sender, args) =>
        {
            try
            {
                var calibration = (LevelCalibration)this.ChannelCombo.SelectedItem;
                this.controller.Sys.DeviceSetup.SetDefaultLevelCalibration(calibration);
                this.RefreshLevelCalibration();
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        };

        this.HumidityBox.AcceptsReturn = true;
        this.HumidityBox.BackColor = SystemColors.Window;
        this.HumidityBox.Cursor = Cursors.IBeam;
        this.HumidityBox.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.HumidityBox.ForeColor = SystemColors.WindowText;
        this.HumidityBox.Location = new Point(284, 110);
        this.HumidityBox.MaxLength = 0;
        this.HumidityBox.Name = ResourceStrings.GetString(-782339634);
        this.HumidityBox.RightToLeft = RightToLeft.No;
        this.HumidityBox.Size = new Size(47, 20);
        this.HumidityBox.TabIndex = 2;
        this.HumidityBox.Text = ResourceStrings.GetString(-782339634);
        this.HumidityBox.TextAlign = HorizontalAlignment.Center;
        this.HelpToolTip.SetToolTip(this.HumidityBox, ResourceStrings.GetString(-782339620));
        this.HumidityBox.Enter += this.OnTextBoxEnter;
        this.HumidityBox.Leave += this.OnHumidityLeave;

        this.PressureBox.AcceptsReturn = true;
        this.PressureBox.BackColor = SystemColors.Window;
        this.PressureBox.Cursor = Cursors.IBeam;
        this.PressureBox.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.PressureBox.ForeColor = SystemColors.WindowText;
        this.PressureBox.Location = new Point(284, 80);
        this.PressureBox.MaxLength = 0;
        this.PressureBox.Name = ResourceStrings.GetString(-782339837);
        this.PressureBox.RightToLeft = RightToLeft.No;
        this.PressureBox.Size = new Size(47, 20);
        this.PressureBox.TabIndex = 1;
        this.PressureBox.Text = ResourceStrings.GetString(-782339837);
        this.PressureBox.TextAlign = HorizontalAlignment.Center;
        this.HelpToolTip.SetToolTip(this.PressureBox, ResourceStrings.GetString(-782339823));
        this.PressureBox.Enter += this.OnTextBoxEnter;
        this.PressureBox.Leave += this.OnPressureLeave;

        this.TemperatureBox.AcceptsReturn = true;
        this.TemperatureBox.BackColor = SystemColors.Window;
        this.TemperatureBox.Cursor = Cursors.IBeam;
        this.TemperatureBox.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.TemperatureBox.ForeColor = SystemColors.WindowText;
        this.TemperatureBox.Location = new Point(284, 50);
        this.TemperatureBox.MaxLength = 0;
        this.TemperatureBox.Name = ResourceStrings.GetString(-782339781);
        this.TemperatureBox.RightToLeft = RightToLeft.No;
        this.TemperatureBox.Size = new Size(47, 20);
        this.TemperatureBox.TabIndex = 0;
        this.TemperatureBox.Text = ResourceStrings.GetString(-782339756);
        this.TemperatureBox.TextAlign = HorizontalAlignment.Center;
        this.HelpToolTip.SetToolTip(this.TemperatureBox, ResourceStrings.GetString(-782339738));
        this.TemperatureBox.Enter += this.OnTextBoxEnter;
        this.TemperatureBox.Leave += this.OnTemperatureLeave;

        this.CommentsBox.AcceptsReturn = true;
        this.CommentsBox.BackColor = SystemColors.Window;
        this.CommentsBox.BorderStyle = BorderStyle.FixedSingle;
        this.CommentsBox.Cursor = Cursors.IBeam;
        this.CommentsBox.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.CommentsBox.ForeColor = SystemColors.WindowText;
        this.CommentsBox.Location = new Point(80, 59);
        this.CommentsBox.MaxLength = 255;
        this.CommentsBox.Multiline = true;
        this.CommentsBox.Name = ResourceStrings.GetString(-782339965);
        this.CommentsBox.RightToLeft = RightToLeft.No;
        this.CommentsBox.ScrollBars = ScrollBars.Vertical;
        this.CommentsBox.Size = new Size(424, 106);
        this.CommentsBox.TabIndex = 4;
        this.HelpToolTip.SetToolTip(this.CommentsBox, ResourceStrings.GetString(-782339951));
        this.CommentsBox.Enter += this.OnTextBoxEnter;

        this.CopyrightBox.AcceptsReturn = true;
        this.CopyrightBox.BackColor = SystemColors.Window;
        this.CopyrightBox.BorderStyle = BorderStyle.FixedSingle;
        this.CopyrightBox.Cursor = Cursors.IBeam;
        this.CopyrightBox.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.CopyrightBox.ForeColor = SystemColors.WindowText;
        this.CopyrightBox.Location = new Point(329, 33);
        this.CopyrightBox.MaxLength = 0;
        this.CopyrightBox.Name = ResourceStrings.GetString(-782339931);
        this.CopyrightBox.RightToLeft = RightToLeft.No;
        this.CopyrightBox.Size = new Size(175, 20);
        this.CopyrightBox.TabIndex = 3;
        this.HelpToolTip.SetToolTip(this.CopyrightBox, ResourceStrings.GetString(-782339920));
        this.CopyrightBox.Enter += this.OnTextBoxEnter;

        this.EngineerBox.AcceptsReturn = true;
        this.EngineerBox.BackColor = SystemColors.Window;
        this.EngineerBox.BorderStyle = BorderStyle.FixedSingle;
        this.EngineerBox.Cursor = Cursors.IBeam;
        this.EngineerBox.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.EngineerBox.ForeColor = SystemColors.WindowText;
        this.EngineerBox.Location = new Point(80, 33);
        this.EngineerBox.MaxLength = 0;
        this.EngineerBox.Name = ResourceStrings.GetString(-782339893);
        this.EngineerBox.RightToLeft = RightToLeft.No;
        this.EngineerBox.Size = new Size(175, 20);
        this.EngineerBox.TabIndex = 1;
        this.HelpToolTip.SetToolTip(this.EngineerBox, ResourceStrings.GetString(-782339879));
        this.EngineerBox.Enter += this.OnTextBoxEnter;

        this.ExtraOptionCheck.BackColor = Color.Transparent;
        this.ExtraOptionCheck.CheckAlign = ContentAlignment.MiddleRight;
        this.ExtraOptionCheck.Cursor = Cursors.Default;
        this.ExtraOptionCheck.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.ExtraOptionCheck.ForeColor = SystemColors.ControlText;
        this.ExtraOptionCheck.Location = new Point(94, 103);
        this.ExtraOptionCheck.Name = ResourceStrings.GetString(-782339844);
        this.ExtraOptionCheck.RightToLeft = RightToLeft.No;
        this.ExtraOptionCheck.Size = new Size(112, 20);
        this.ExtraOptionCheck.TabIndex = 0;
        this.ExtraOptionCheck.Text = ResourceStrings.GetString(-782340074);
        this.ExtraOptionCheck.TextAlign = ContentAlignment.MiddleRight;
        this.HelpToolTip.SetToolTip(this.ExtraOptionCheck, ResourceStrings.GetString(-782340064));
        this.ExtraOptionCheck.UseVisualStyleBackColor = false;
        this.ExtraOptionCheck.CheckedChanged += (sender, args) =>
        {
            if (!this.suppressUpdates)
            {
                this.controller.Setup.TriggerStart = this.ExtraOptionCheck.Checked;
                this.UpdateOptionsEnabled();
            }
        };

        this.FullScreenCheck.BackColor = Color.Transparent;
        this.FullScreenCheck.CheckAlign = ContentAlignment.MiddleRight;
        this.FullScreenCheck.Cursor = Cursors.Default;
        this.FullScreenCheck.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.FullScreenCheck.ForeColor = SystemColors.ControlText;
        this.FullScreenCheck.Location = new Point(83, 59);
        this.FullScreenCheck.Name = ResourceStrings.GetString(-782364732);
        this.FullScreenCheck.RightToLeft = RightToLeft.No;
        this.FullScreenCheck.Size = new Size(123, 20);
        this.FullScreenCheck.TabIndex = 1;
        this.FullScreenCheck.Text = ResourceStrings.GetString(-782364720);
        this.FullScreenCheck.TextAlign = ContentAlignment.MiddleRight;
        this.HelpToolTip.SetToolTip(this.FullScreenCheck, ResourceStrings.GetString(-782364682));
        this.FullScreenCheck.UseVisualStyleBackColor = false;
        this.FullScreenCheck.CheckedChanged += (sender, args) =>
        {
            if (!this.suppressUpdates)
            {
                this.controller.Setup.FullScreen = this.FullScreenCheck.Checked;
                this.UpdateOptionsEnabled();
            }
        };

        this.CountDownBox.AcceptsReturn = true;
        this.CountDownBox.BackColor = SystemColors.Window;
        this.CountDownBox.Cursor = Cursors.IBeam;
        this.CountDownBox.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.CountDownBox.ForeColor = SystemColors.WindowText;
        this.CountDownBox.Location = new Point(395, 32);
        this.CountDownBox.MaxLength = 0;
        this.CountDownBox.Name = ResourceStrings.GetString(-782364851);
        this.CountDownBox.RightToLeft = RightToLeft.No;
        this.CountDownBox.Size = new Size(53, 20);
        this.CountDownBox.TabIndex = 5;
        this.CountDownBox.TextAlign = HorizontalAlignment.Center;
        this.HelpToolTip.SetToolTip(this.CountDownBox, ResourceStrings.GetString(-782364836));
        this.CountDownBox.Enter += this.OnTextBoxEnter;
        this.CountDownBox.Leave += this.OnCountDownLeave;

        this.MeasurementCountBox.AcceptsReturn = true;
        this.MeasurementCountBox.BackColor = SystemColors.Window;
        this.MeasurementCountBox.Cursor = Cursors.IBeam;
        this.MeasurementCountBox.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.MeasurementCountBox.ForeColor = SystemColors.WindowText;
        this.MeasurementCountBox.Location = new Point(395, 58);
        this.MeasurementCountBox.MaxLength = 0;
        this.MeasurementCountBox.Name = ResourceStrings.GetString(-782364992);
        this.MeasurementCountBox.RightToLeft = RightToLeft.No;
        this.MeasurementCountBox.Size = new Size(53, 20);
        this.MeasurementCountBox.TabIndex = 6;
        this.MeasurementCountBox.TextAlign = HorizontalAlignment.Center;
        this.HelpToolTip.SetToolTip(this.MeasurementCountBox, ResourceStrings.GetString(-782364973));
        this.MeasurementCountBox.Enter += this.OnTextBoxEnter;
        this.MeasurementCountBox.Leave += (sender, args) =>
        {
            try
            {
                var box = (TextBox)sender;
                this.ValidateFloatBox(ref box, this.controller.Setup.MeasurementCount, 0f, 32767f, ResourceStrings.GetString(-782349584));
                this.controller.Setup.MeasurementCount = InputParser.UIParseInt(this.MeasurementCountBox.Text, this.controller.Setup.MeasurementCount);
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        };

        this.TriggerLevelBox.AcceptsReturn = true;
        this.TriggerLevelBox.BackColor = SystemColors.Window;
        this.TriggerLevelBox.Cursor = Cursors.IBeam;
        this.TriggerLevelBox.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.TriggerLevelBox.ForeColor = SystemColors.WindowText;
        this.TriggerLevelBox.Location = new Point(395, 102);
        this.TriggerLevelBox.MaxLength = 0;
        this.TriggerLevelBox.Name = ResourceStrings.GetString(-782365068);
        this.TriggerLevelBox.RightToLeft = RightToLeft.No;
        this.TriggerLevelBox.Size = new Size(53, 20);
        this.TriggerLevelBox.TabIndex = 4;
        this.TriggerLevelBox.TextAlign = HorizontalAlignment.Center;
        this.HelpToolTip.SetToolTip(this.TriggerLevelBox, resources.GetString(ResourceStrings.GetString(-782365298)));
        this.TriggerLevelBox.Enter += this.OnTextBoxEnter;
        this.TriggerLevelBox.Leave += this.OnTriggerLevelLeave;

        this.ReceiverCombo.DrawMode = DrawMode.OwnerDrawFixed;
        this.ReceiverCombo.DropDownStyle = ComboBoxStyle.DropDownList;
        this.ReceiverCombo.FormattingEnabled = true;
        this.ReceiverCombo.Items.AddRange(new object[]
        {
            ResourceStrings.GetString(-782349584),
            ResourceStrings.GetString(-782348194),
            ResourceStrings.GetString(-782348218),
            ResourceStrings.GetString(-782348242),
            ResourceStrings.GetString(-782348266),
            ResourceStrings.GetString(-782348034)
        });
        this.ReceiverCombo.Location = new Point(9, 55);
        this.ReceiverCombo.Margin = new Padding(0);
        this.ReceiverCombo.Name = ResourceStrings.GetString(-782365280);
        this.ReceiverCombo.Size = new Size(135, 21);
        this.ReceiverCombo.TabIndex = 0;
        this.HelpToolTip.SetToolTip(this.ReceiverCombo, ResourceStrings.GetString(-782365250));
        this.ReceiverCombo.DrawItem += (sender, args) =>
        {
            try
            {
                args.DrawBackground();
                if (args.Index >= 0)
                {
                    var imageIndex = Convert.ToInt16(this.ReceiverCombo.Items[args.Index]);
                    args.Graphics.DrawImage(this.ListImages.Images[imageIndex], new PointF(args.Bounds.Left + 1, args.Bounds.Top));
                }
                args.DrawFocusRectangle();
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        };
        this.ReceiverCombo.SelectionChangeCommitted += this.OnReceiverChanged;

        this.PreAverageUpDown.BackColor = SystemColors.Window;
        this.PreAverageUpDown.BorderStyle = BorderStyle.FixedSingle;
        this.PreAverageUpDown.Location = new Point(88, 184);
        this.PreAverageUpDown.Maximum = 1000m;
        this.PreAverageUpDown.Minimum = 1m;
        this.PreAverageUpDown.Name = ResourceStrings.GetString(-782365190);
        this.PreAverageUpDown.Size = new Size(56, 20);
        this.PreAverageUpDown.TabIndex = 1;
        this.HelpToolTip.SetToolTip(this.PreAverageUpDown, ResourceStrings.GetString(-782365427));
        this.PreAverageUpDown.Value = 1m;
        this.PreAverageUpDown.ValueChanged += this.OnPreAverageChanged;

        this.PlayButton.BackColor = SystemColors.Control;
        this.PlayButton.Cursor = Cursors.Default;
        this.PlayButton.FlatStyle = FlatStyle.System;
        this.PlayButton.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.PlayButton.ForeColor = SystemColors.ControlText;
        this.PlayButton.Location = new Point(8, 184);
        this.PlayButton.Name = ResourceStrings.GetString(-782365360);
        this.PlayButton.RightToLeft = RightToLeft.No;
        this.PlayButton.Size = new Size(80, 24);
        this.PlayButton.TabIndex = 1;
        this.PlayButton.Text = ResourceStrings.GetString(-782365342);
        this.HelpToolTip.SetToolTip(this.PlayButton, ResourceStrings.GetString(-782365322));
        this.PlayButton.UseVisualStyleBackColor = false;
        this.PlayButton.Click += delegate { this.PlayTest(); };

        this.VolumeTrack.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.VolumeTrack.AutoSize = false;
        this.VolumeTrack.LargeChange = 10;
        this.VolumeTrack.Location = new Point(12, 19);
        this.VolumeTrack.Maximum = 0;
        this.VolumeTrack.Minimum = -60;
        this.VolumeTrack.Name = ResourceStrings.GetString(-782365465);
        this.VolumeTrack.Orientation = Orientation.Vertical;
        this.VolumeTrack.Size = new Size(41, 151);
        this.VolumeTrack.TabIndex = 0;
        this.VolumeTrack.TickFrequency = 3;
        this.VolumeTrack.TickStyle = TickStyle.Both;
        this.HelpToolTip.SetToolTip(this.VolumeTrack, ResourceStrings.GetString(-782365452));
        this.VolumeTrack.Scroll += this.OnVolumeChanged;

        this.LengthCombo.BackColor = SystemColors.Window;
        this.LengthCombo.Cursor = Cursors.Default;
        this.LengthCombo.DropDownStyle = ComboBoxStyle.DropDownList;
        this.LengthCombo.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.LengthCombo.ForeColor = SystemColors.WindowText;
        this.LengthCombo.Location = new Point(10, 121);
        this.LengthCombo.Name = ResourceStrings.GetString(-782365674);
        this.LengthCombo.RightToLeft = RightToLeft.No;
        this.LengthCombo.Size = new Size(145, 22);
        this.LengthCombo.TabIndex = 9;
        this.HelpToolTip.SetToolTip(this.LengthCombo, ResourceStrings.GetString(-782365658));
        this.LengthCombo.SelectedIndexChanged += (sender, args) =>
        {
            if (!this.suppressUpdates)
            {
                this.controller.Setup.Length = ((ListItemEx<short>)this.LengthCombo.SelectedItem).ItemData;
            }
        };

        this.OpenButton.BackColor = SystemColors.Control;
        this.OpenButton.Cursor = Cursors.Default;
        this.OpenButton.FlatStyle = FlatStyle.System;
        this.OpenButton.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.OpenButton.ForeColor = SystemColors.ControlText;
        this.OpenButton.Location = new Point(492, 127);
        this.OpenButton.Name = ResourceStrings.GetString(-782349004);
        this.OpenButton.RightToLeft = RightToLeft.No;
        this.OpenButton.Size = new Size(69, 24);
        this.OpenButton.TabIndex = 3;
        this.OpenButton.Text = ResourceStrings.GetString(-782348986);
        this.HelpToolTip.SetToolTip(this.OpenButton, ResourceStrings.GetString(-782365608));
        this.OpenButton.UseVisualStyleBackColor = false;
        this.OpenButton.Click += (sender, args) =>
        {
            Help.ShowHelp(this, WinFormSupport.HelpUrl, HelpNavigator.Topic, this.HelpProvider.GetHelpKeyword(this));
        };

        this.FilterCombo.DropDownStyle = ComboBoxStyle.DropDownList;
        this.FilterCombo.FormattingEnabled = true;
        this.FilterCombo.Items.AddRange(new object[]
        {
            ResourceStrings.GetString(-782365800),
            ResourceStrings.GetString(-782365778),
            ResourceStrings.GetString(-782365762),
            ResourceStrings.GetString(-782365760),
            ResourceStrings.GetString(-782365740),
            ResourceStrings.GetString(-782365722)
        });
        this.FilterCombo.Location = new Point(10, 19);
        this.FilterCombo.Name = ResourceStrings.GetString(-782343698);
        this.FilterCombo.Size = new Size(145, 22);
        this.FilterCombo.TabIndex = 2;
        this.HelpToolTip.SetToolTip(this.FilterCombo, resources.GetString(ResourceStrings.GetString(-782365707)));
        this.FilterCombo.SelectionChangeCommitted += this.OnStimulusSelected;

        this.ResetButton.BackColor = SystemColors.Control;
        this.ResetButton.Cursor = Cursors.Default;
        this.ResetButton.FlatStyle = FlatStyle.System;
        this.ResetButton.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.ResetButton.ForeColor = SystemColors.ControlText;
        this.ResetButton.Location = new Point(419, 30);
        this.ResetButton.Name = ResourceStrings.GetString(-782365941);
        this.ResetButton.RightToLeft = RightToLeft.No;
        this.ResetButton.Size = new Size(143, 31);
        this.ResetButton.TabIndex = 0;
        this.ResetButton.Text = ResourceStrings.GetString(-782365925);
        this.HelpToolTip.SetToolTip(this.ResetButton, ResourceStrings.GetString(-782365908));
        this.ResetButton.UseVisualStyleBackColor = false;
        this.ResetButton.Click += delegate { this.MeasureImpulse(); };

        this.CloseButton.BackColor = SystemColors.Control;
        this.CloseButton.Cursor = Cursors.Default;
        this.CloseButton.DialogResult = DialogResult.Cancel;
        this.CloseButton.FlatStyle = FlatStyle.System;
        this.CloseButton.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.CloseButton.ForeColor = SystemColors.ControlText;
        this.CloseButton.Location = new Point(419, 127);
        this.CloseButton.Name = ResourceStrings.GetString(-782365843);
        this.CloseButton.RightToLeft = RightToLeft.No;
        this.CloseButton.Size = new Size(69, 24);
        this.CloseButton.TabIndex = 2;
        this.CloseButton.Text = ResourceStrings.GetString(-782344053);
        this.HelpToolTip.SetToolTip(this.CloseButton, ResourceStrings.GetString(-782365828));
        this.CloseButton.UseVisualStyleBackColor = false;
        this.CloseButton.Click += this.OnExitClick;

        this.CancelButton.BackColor = SystemColors.Control;
        this.CancelButton.Cursor = Cursors.Default;
        this.CancelButton.FlatStyle = FlatStyle.System;
        this.CancelButton.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.CancelButton.ForeColor = SystemColors.ControlText;
        this.CancelButton.Location = new Point(419, 67);
        this.CancelButton.Name = ResourceStrings.GetString(-782338580);
        this.CancelButton.RightToLeft = RightToLeft.No;
        this.CancelButton.Size = new Size(143, 24);
        this.CancelButton.TabIndex = 1;
        this.CancelButton.Text = ResourceStrings.GetString(-782338564);
        this.HelpToolTip.SetToolTip(this.CancelButton, ResourceStrings.GetString(-782366056));
        this.CancelButton.UseVisualStyleBackColor = false;
        this.CancelButton.Click += delegate { this.Import(); };

        this.MicNotesBox.AcceptsReturn = true;
        this.MicNotesBox.BackColor = SystemColors.Window;
        this.MicNotesBox.BorderStyle = BorderStyle.FixedSingle;
        this.MicNotesBox.Cursor = Cursors.IBeam;
        this.MicNotesBox.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.MicNotesBox.ForeColor = SystemColors.WindowText;
        this.MicNotesBox.Location = new Point(369, 48);
        this.MicNotesBox.MaxLength = 0;
        this.MicNotesBox.Name = ResourceStrings.GetString(-782366186);
        this.MicNotesBox.RightToLeft = RightToLeft.No;
        this.MicNotesBox.Size = new Size(67, 20);
        this.MicNotesBox.TabIndex = 4;
        this.MicNotesBox.TextAlign = HorizontalAlignment.Center;
        this.HelpToolTip.SetToolTip(this.MicNotesBox, ResourceStrings.GetString(-782366184));
        this.MicNotesBox.Enter += this.OnTextBoxEnter;
        this.MicNotesBox.Leave += this.OnPosXLeave;

        this.MicPositionBox.AcceptsReturn = true;
        this.MicPositionBox.BackColor = SystemColors.Window;
        this.MicPositionBox.BorderStyle = BorderStyle.FixedSingle;
        this.MicPositionBox.Cursor = Cursors.IBeam;
        this.MicPositionBox.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.MicPositionBox.ForeColor = SystemColors.WindowText;
        this.MicPositionBox.Location = new Point(369, 74);
        this.MicPositionBox.MaxLength = 0;
        this.MicPositionBox.Name = ResourceStrings.GetString(-782366145);
        this.MicPositionBox.RightToLeft = RightToLeft.No;
        this.MicPositionBox.Size = new Size(67, 20);
        this.MicPositionBox.TabIndex = 5;
        this.MicPositionBox.TextAlign = HorizontalAlignment.Center;
        this.HelpToolTip.SetToolTip(this.MicPositionBox, ResourceStrings.GetString(-782366184));
        this.MicPositionBox.Enter += this.OnTextBoxEnter;
        this.MicPositionBox.Leave += this.OnPosYLeave;

        this.MicNameBox.AcceptsReturn = true;
        this.MicNameBox.BackColor = SystemColors.Window;
        this.MicNameBox.BorderStyle = BorderStyle.FixedSingle;
        this.MicNameBox.Cursor = Cursors.IBeam;
        this.MicNameBox.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.MicNameBox.ForeColor = SystemColors.WindowText;
        this.MicNameBox.Location = new Point(369, 100);
        this.MicNameBox.MaxLength = 0;
        this.MicNameBox.Name = ResourceStrings.GetString(-782366143);
        this.MicNameBox.RightToLeft = RightToLeft.No;
        this.MicNameBox.Size = new Size(67, 20);
        this.MicNameBox.TabIndex = 6;
        this.MicNameBox.TextAlign = HorizontalAlignment.Center;
        this.HelpToolTip.SetToolTip(this.MicNameBox, ResourceStrings.GetString(-782366184));
        this.MicNameBox.Enter += this.OnTextBoxEnter;
        this.MicNameBox.Leave += (sender, args) =>
        {
            try
            {
                var box = (TextBox)sender;
                this.ValidateFloatBox(ref box, this.controller.Setup.PosZ, float.NegativeInfinity, float.PositiveInfinity, ResourceStrings.GetString(-782351483));
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        };

        this.MicExtraBox.AcceptsReturn = true;
        this.MicExtraBox.BackColor = SystemColors.Window;
        this.MicExtraBox.BorderStyle = BorderStyle.FixedSingle;
        this.MicExtraBox.Cursor = Cursors.IBeam;
        this.MicExtraBox.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.MicExtraBox.ForeColor = SystemColors.WindowText;
        this.MicExtraBox.Location = new Point(213, 100);
        this.MicExtraBox.MaxLength = 0;
        this.MicExtraBox.Name = ResourceStrings.GetString(-782366125);
        this.MicExtraBox.RightToLeft = RightToLeft.No;
        this.MicExtraBox.Size = new Size(35, 20);
        this.MicExtraBox.TabIndex = 3;
        this.MicExtraBox.TextAlign = HorizontalAlignment.Center;
        this.HelpToolTip.SetToolTip(this.MicExtraBox, ResourceStrings.GetString(-782366112));
        this.MicExtraBox.Enter += this.OnTextBoxEnter;
        this.MicExtraBox.Leave += (sender, args) =>
        {
            try
            {
                var box = (TextBox)sender;
                this.ValidateFloatBox(ref box, this.controller.Setup.RotationStep, 0f, 360f, ResourceStrings.GetString(-782349584));
                this.AngleUpDown.Increment = Math.Max(1, int.Parse(this.MicExtraBox.Text));
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        };

        this.ActionButton.Location = new Point(430, 85);
        this.ActionButton.Name = ResourceStrings.GetString(-782366265);
        this.ActionButton.Size = new Size(68, 22);
        this.ActionButton.TabIndex = 2;
        this.ActionButton.Text = ResourceStrings.GetString(-782366254);
        this.HelpToolTip.SetToolTip(this.ActionButton, ResourceStrings.GetString(-782366238));
        this.ActionButton.UseVisualStyleBackColor = true;
        this.ActionButton.Click += this.CalibrGain;

        this.BrowseStimulusButton.Enabled = false;
        this.BrowseStimulusButton.Location = new Point(10, 47);
        this.BrowseStimulusButton.Name = ResourceStrings.GetString(-782366442);
        this.BrowseStimulusButton.Size = new Size(24, 23);
        this.BrowseStimulusButton.TabIndex = 3;
        this.BrowseStimulusButton.Text = ResourceStrings.GetString(-782348393);
        this.HelpToolTip.SetToolTip(this.BrowseStimulusButton, ResourceStrings.GetString(-782366440));
        this.BrowseStimulusButton.UseVisualStyleBackColor = true;
        this.BrowseStimulusButton.Click += this.OnStimulusChanged;

        this.AdvancedButton.BackColor = SystemColors.Control;
        this.AdvancedButton.Cursor = Cursors.Default;
        this.AdvancedButton.FlatStyle = FlatStyle.System;
        this.AdvancedButton.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.AdvancedButton.ForeColor = SystemColors.ControlText;
        this.AdvancedButton.Location = new Point(419, 97);
        this.AdvancedButton.Name = ResourceStrings.GetString(-782366386);
        this.AdvancedButton.RightToLeft = RightToLeft.No;
        this.AdvancedButton.Size = new Size(142, 24);
        this.AdvancedButton.TabIndex = 10;
        this.AdvancedButton.Text = ResourceStrings.GetString(-782366384);
        this.HelpToolTip.SetToolTip(this.AdvancedButton, ResourceStrings.GetString(-782366359));
        this.AdvancedButton.UseVisualStyleBackColor = false;
        this.AdvancedButton.Visible = false;
        this.AdvancedButton.Click += delegate { this.Wizard(); };

        this.LoadSetupButton.Location = new Point(364, 149);
        this.LoadSetupButton.Name = ResourceStrings.GetString(-782366521);
        this.LoadSetupButton.Size = new Size(54, 22);
        this.LoadSetupButton.TabIndex = 0;
        this.LoadSetupButton.Text = ResourceStrings.GetString(-782366519);
        this.HelpToolTip.SetToolTip(this.LoadSetupButton, ResourceStrings.GetString(-782366500));
        this.LoadSetupButton.UseVisualStyleBackColor = true;
        this.LoadSetupButton.Click += this.OnSetupSelected;

        this.DeleteSetupButton.Location = new Point(484, 149);
        this.DeleteSetupButton.Name = ResourceStrings.GetString(-782366465);
        this.DeleteSetupButton.Size = new Size(54, 22);
        this.DeleteSetupButton.TabIndex = 2;
        this.DeleteSetupButton.Text = ResourceStrings.GetString(-782366705);
        this.HelpToolTip.SetToolTip(this.DeleteSetupButton, ResourceStrings.GetString(-782366704));
        this.DeleteSetupButton.UseVisualStyleBackColor = true;
        this.DeleteSetupButton.Click += this.OnDeleteSetup;

        this.NewSetupButton.Location = new Point(424, 149);
        this.NewSetupButton.Name = ResourceStrings.GetString(-782366671);
        this.NewSetupButton.Size = new Size(54, 22);
        this.NewSetupButton.TabIndex = 1;
        this.NewSetupButton.Text = ResourceStrings.GetString(-782366653);
        this.HelpToolTip.SetToolTip(this.NewSetupButton, ResourceStrings.GetString(-782366634));
        this.NewSetupButton.UseVisualStyleBackColor = true;
        this.NewSetupButton.Click += this.OnSaveSetup;

        this.PresetDescriptionBox.AcceptsReturn = true;
        this.PresetDescriptionBox.AcceptsTab = true;
        this.PresetDescriptionBox.Location = new Point(331, 27);
        this.PresetDescriptionBox.Multiline = true;
        this.PresetDescriptionBox.Name = ResourceStrings.GetString(-782366593);
        this.PresetDescriptionBox.Size = new Size(207, 112);
        this.PresetDescriptionBox.TabIndex = 4;
        this.HelpToolTip.SetToolTip(this.PresetDescriptionBox, ResourceStrings.GetString(-782366830));

        this.AngleUpDown.Location = new Point(113, 100);
        this.AngleUpDown.Maximum = 720m;
        this.AngleUpDown.Minimum = -360m;
        this.AngleUpDown.Name = ResourceStrings.GetString(-782366805);
        this.AngleUpDown.Size = new Size(55, 20);
        this.AngleUpDown.TabIndex = 2;
        this.AngleUpDown.TextAlign = HorizontalAlignment.Center;
        this.HelpToolTip.SetToolTip(this.AngleUpDown, ResourceStrings.GetString(-782366791));
        this.AngleUpDown.ValueChanged += this.NormalizeAngle;

        this.ReceiverNoUpDown.Location = new Point(113, 74);
        this.ReceiverNoUpDown.Maximum = 1000m;
        this.ReceiverNoUpDown.Minimum = 1m;
        this.ReceiverNoUpDown.Name = ResourceStrings.GetString(-782366733);
        this.ReceiverNoUpDown.Size = new Size(55, 20);
        this.ReceiverNoUpDown.TabIndex = 1;
        this.ReceiverNoUpDown.TextAlign = HorizontalAlignment.Center;
        this.HelpToolTip.SetToolTip(this.ReceiverNoUpDown, ResourceStrings.GetString(-782366975));
        this.ReceiverNoUpDown.Value = 1m;

        this.SourceNoUpDown.Location = new Point(113, 48);
        this.SourceNoUpDown.Maximum = 1000m;
        this.SourceNoUpDown.Minimum = 1m;
        this.SourceNoUpDown.Name = ResourceStrings.GetString(-782366935);
        this.SourceNoUpDown.Size = new Size(55, 20);
        this.SourceNoUpDown.TabIndex = 0;
        this.SourceNoUpDown.TextAlign = HorizontalAlignment.Center;
        this.HelpToolTip.SetToolTip(this.SourceNoUpDown, ResourceStrings.GetString(-782366919));
        this.SourceNoUpDown.Value = 1m;

        this.SourceCombo.BackColor = SystemColors.Window;
        this.SourceCombo.Cursor = Cursors.Default;
        this.SourceCombo.DropDownStyle = ComboBoxStyle.DropDownList;
        this.SourceCombo.Font = new Font(ResourceStrings.GetString(-782339354), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.SourceCombo.ForeColor = SystemColors.WindowText;
        this.SourceCombo.Location = new Point(91, 33);
        this.SourceCombo.Name = ResourceStrings.GetString(-782366877);
        this.SourceCombo.RightToLeft = RightToLeft.No;
        this.SourceCombo.Size = new Size(333, 21);
        this.SourceCombo.TabIndex = 61;
        this.HelpToolTip.SetToolTip(this.SourceCombo, resources.GetString(ResourceStrings.GetString(-782366852)));
        this.SourceCombo.SelectionChangeCommitted += (sender, args) =>
        {
            this.controller.Setup.DeviceSetup = (string)this.SourceCombo.SelectedItem;
            var result = this.ChangeDevice(this.controller.Setup.DeviceSetup);
            if (result != Error.E_OK)
            {
                ErrorHandler.HandleWarning(Warning.W_DEVICE_MISSING);
            }
        };

        this.AutoMeasureCheck.BackColor = Color.Transparent;
        this.AutoMeasureCheck.Cursor = Cursors.Default;
        this.AutoMeasureCheck.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.AutoMeasureCheck.ForeColor = SystemColors.ControlText;
        this.AutoMeasureCheck.Location = new Point(85, 31);
        this.AutoMeasureCheck.Name = ResourceStrings.GetString(-782367087);
        this.AutoMeasureCheck.RightToLeft = RightToLeft.Yes;
        this.AutoMeasureCheck.Size = new Size(121, 25);
        this.AutoMeasureCheck.TabIndex = 25;
        this.AutoMeasureCheck.Text = ResourceStrings.GetString(-782367059);
        this.HelpToolTip.SetToolTip(this.AutoMeasureCheck, ResourceStrings.GetString(-782367048));
        this.AutoMeasureCheck.UseVisualStyleBackColor = false;
        this.AutoMeasureCheck.CheckedChanged += this.OnAutoMeasureChanged;

        this.resetRecorderButton.Enabled = false;
        this.resetRecorderButton.Location = new Point(405, 142);
        this.resetRecorderButton.Name = ResourceStrings.GetString(-782367205);
        this.resetRecorderButton.Size = new Size(113, 25);
        this.resetRecorderButton.TabIndex = 4;
        this.resetRecorderButton.Text = ResourceStrings.GetString(-782367188);
        this.HelpToolTip.SetToolTip(this.resetRecorderButton, ResourceStrings.GetString(-782367182));
        this.resetRecorderButton.UseVisualStyleBackColor = true;
        this.resetRecorderButton.Click += this.OnResetMeasurement;

        this.aetherCheck.Appearance = Appearance.Button;
        this.aetherCheck.Location = new Point(405, 49);
        this.aetherCheck.Name = ResourceStrings.GetString(-782367137);
        this.aetherCheck.Size = new Size(115, 25);
        this.aetherCheck.TabIndex = 14;
        this.aetherCheck.Text = ResourceStrings.GetString(-782367126);
        this.aetherCheck.TextAlign = ContentAlignment.MiddleCenter;
        this.HelpToolTip.SetToolTip(this.aetherCheck, ResourceStrings.GetString(-782367110));
        this.aetherCheck.UseVisualStyleBackColor = true;
        this.aetherCheck.CheckedChanged += this.OnRecorderModeToggled;

        this.SaveAsButton.BackColor = SystemColors.Control;
        this.SaveAsButton.Cursor = Cursors.Default;
        this.SaveAsButton.FlatStyle = FlatStyle.System;
        this.SaveAsButton.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.SaveAsButton.ForeColor = SystemColors.ControlText;
        this.SaveAsButton.Location = new Point(93, 184);
        this.SaveAsButton.Name = ResourceStrings.GetString(-782367324);
        this.SaveAsButton.RightToLeft = RightToLeft.No;
        this.SaveAsButton.Size = new Size(80, 24);
        this.SaveAsButton.TabIndex = 3;
        this.SaveAsButton.Text = ResourceStrings.GetString(-782367305);
        this.HelpToolTip.SetToolTip(this.SaveAsButton, ResourceStrings.GetString(-782365322));
        this.SaveAsButton.UseVisualStyleBackColor = false;
        this.SaveAsButton.Click += delegate { this.SpeechTest(); };

        this.PositionBox.AcceptsReturn = true;
        this.PositionBox.BackColor = SystemColors.Window;
        this.PositionBox.BorderStyle = BorderStyle.FixedSingle;
        this.PositionBox.Cursor = Cursors.IBeam;
        this.PositionBox.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.PositionBox.ForeColor = SystemColors.WindowText;
        this.PositionBox.Location = new Point(121, 60);
        this.PositionBox.MaxLength = 0;
        this.PositionBox.Name = ResourceStrings.GetString(-782367304);
        this.PositionBox.RightToLeft = RightToLeft.No;
        this.PositionBox.Size = new Size(175, 20);
        this.PositionBox.TabIndex = 69;
        this.HelpToolTip.SetToolTip(this.PositionBox, ResourceStrings.GetString(-782366184));

        this.ProjectBox.AcceptsReturn = true;
        this.ProjectBox.BackColor = SystemColors.Window;
        this.ProjectBox.BorderStyle = BorderStyle.FixedSingle;
        this.ProjectBox.Cursor = Cursors.IBeam;
        this.ProjectBox.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.ProjectBox.ForeColor = SystemColors.WindowText;
        this.ProjectBox.Location = new Point(121, 34);
        this.ProjectBox.MaxLength = 0;
        this.ProjectBox.Name = ResourceStrings.GetString(-782367274);
        this.ProjectBox.RightToLeft = RightToLeft.No;
        this.ProjectBox.Size = new Size(175, 20);
        this.ProjectBox.TabIndex = 68;
        this.HelpToolTip.SetToolTip(this.ProjectBox, ResourceStrings.GetString(-782367257));

        this.addToProjectCheck.AutoSize = true;
        this.addToProjectCheck.Location = new Point(382, 61);
        this.addToProjectCheck.Name = ResourceStrings.GetString(-782367246);
        this.addToProjectCheck.RightToLeft = RightToLeft.Yes;
        this.addToProjectCheck.Size = new Size(92, 17);
        this.addToProjectCheck.TabIndex = 73;
        this.addToProjectCheck.Text = ResourceStrings.GetString(-782367476);
        this.addToProjectCheck.TextAlign = ContentAlignment.MiddleRight;
        this.HelpToolTip.SetToolTip(this.addToProjectCheck, ResourceStrings.GetString(-782367463));
        this.addToProjectCheck.UseVisualStyleBackColor = true;
        this.addToProjectCheck.CheckedChanged += this.OnAddToProjectToggled;

        this.AutoSaveCheck.BackColor = Color.Transparent;
        this.AutoSaveCheck.CheckAlign = ContentAlignment.MiddleRight;
        this.AutoSaveCheck.Cursor = Cursors.Default;
        this.AutoSaveCheck.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.AutoSaveCheck.ForeColor = SystemColors.ControlText;
        this.AutoSaveCheck.Location = new Point(393, 34);
        this.AutoSaveCheck.Name = ResourceStrings.GetString(-782367605);
        this.AutoSaveCheck.RightToLeft = RightToLeft.No;
        this.AutoSaveCheck.Size = new Size(81, 20);
        this.AutoSaveCheck.TabIndex = 72;
        this.AutoSaveCheck.Text = ResourceStrings.GetString(-782367591);
        this.AutoSaveCheck.TextAlign = ContentAlignment.MiddleRight;
        this.HelpToolTip.SetToolTip(this.AutoSaveCheck, ResourceStrings.GetString(-782367575));
        this.AutoSaveCheck.UseVisualStyleBackColor = false;
        this.AutoSaveCheck.CheckedChanged += this.OnAutoSaveToggled;

        this.FolderBox.AcceptsReturn = true;
        this.FolderBox.BackColor = SystemColors.Window;
        this.FolderBox.Cursor = Cursors.IBeam;
        this.FolderBox.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.FolderBox.ForeColor = SystemColors.WindowText;
        this.FolderBox.Location = new Point(121, 124);
        this.FolderBox.MaxLength = 0;
        this.FolderBox.Name = ResourceStrings.GetString(-782367675);
        this.FolderBox.RightToLeft = RightToLeft.No;
        this.FolderBox.Size = new Size(353, 20);
        this.FolderBox.TabIndex = 75;
        this.FolderBox.TextAlign = HorizontalAlignment.Center;
        this.HelpToolTip.SetToolTip(this.FolderBox, ResourceStrings.GetString(-782367659));

        this.BrowseFolderButton.BackColor = SystemColors.Control;
        this.BrowseFolderButton.Cursor = Cursors.Default;
        this.BrowseFolderButton.FlatStyle = FlatStyle.System;
        this.BrowseFolderButton.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.BrowseFolderButton.ForeColor = SystemColors.ControlText;
        this.BrowseFolderButton.Location = new Point(46, 122);
        this.BrowseFolderButton.Name = ResourceStrings.GetString(-782367797);
        this.BrowseFolderButton.RightToLeft = RightToLeft.No;
        this.BrowseFolderButton.Size = new Size(69, 24);
        this.BrowseFolderButton.TabIndex = 74;
        this.BrowseFolderButton.Text = ResourceStrings.GetString(-782367781);
        this.HelpToolTip.SetToolTip(this.BrowseFolderButton, ResourceStrings.GetString(-782367763));
        this.BrowseFolderButton.UseVisualStyleBackColor = false;
        this.BrowseFolderButton.Click += this.OnBrowseFolder;

        this.PreTriggerBox.AcceptsReturn = true;
        this.PreTriggerBox.BackColor = SystemColors.Window;
        this.PreTriggerBox.Cursor = Cursors.IBeam;
        this.PreTriggerBox.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.PreTriggerBox.ForeColor = SystemColors.WindowText;
        this.PreTriggerBox.Location = new Point(395, 128);
        this.PreTriggerBox.MaxLength = 0;
        this.PreTriggerBox.Name = ResourceStrings.GetString(-782367932);
        this.PreTriggerBox.RightToLeft = RightToLeft.No;
        this.PreTriggerBox.Size = new Size(53, 20);
        this.PreTriggerBox.TabIndex = 26;
        this.PreTriggerBox.TextAlign = HorizontalAlignment.Center;
        this.HelpToolTip.SetToolTip(this.PreTriggerBox, resources.GetString(ResourceStrings.GetString(-782367920)));
        this.PreTriggerBox.Leave += this.OnPreTriggerLeave;

        this.GroupNameBox.AcceptsReturn = true;
        this.GroupNameBox.BackColor = SystemColors.Window;
        this.GroupNameBox.BorderStyle = BorderStyle.FixedSingle;
        this.GroupNameBox.Cursor = Cursors.IBeam;
        this.GroupNameBox.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.GroupNameBox.ForeColor = SystemColors.WindowText;
        this.GroupNameBox.Location = new Point(121, 86);
        this.GroupNameBox.MaxLength = 0;
        this.GroupNameBox.Name = ResourceStrings.GetString(-782367884);
        this.GroupNameBox.RightToLeft = RightToLeft.No;
        this.GroupNameBox.Size = new Size(175, 20);
        this.GroupNameBox.TabIndex = 78;
        this.HelpToolTip.SetToolTip(this.GroupNameBox, ResourceStrings.GetString(-782366184));

        this.actionButton.Location = new Point(405, 19);
        this.actionButton.Name = ResourceStrings.GetString(-782368121);
        this.actionButton.Size = new Size(113, 24);
        this.actionButton.TabIndex = 17;
        this.actionButton.Text = ResourceStrings.GetString(-782366254);
        this.HelpToolTip.SetToolTip(this.actionButton, ResourceStrings.GetString(-782368102));
        this.actionButton.UseVisualStyleBackColor = true;
        this.actionButton.Click += this.OnMeasureToggle;

        this.CancelMeasureButton.Location = new Point(405, 80);
        this.CancelMeasureButton.Name = ResourceStrings.GetString(-782368059);
        this.CancelMeasureButton.Size = new Size(113, 25);
        this.CancelMeasureButton.TabIndex = 18;
        this.CancelMeasureButton.Text = ResourceStrings.GetString(-782368044);
        this.HelpToolTip.SetToolTip(this.CancelMeasureButton, ResourceStrings.GetString(-782367182));
        this.CancelMeasureButton.UseVisualStyleBackColor = true;
        this.CancelMeasureButton.Click += (sender, args) =>
        {
            try
            {
                var address = PrideRia.App.Settings.Settings.Instance().ReadSetting(ResourceStrings.GetString(-782338956), ResourceStrings.GetString(-782339199));
                DialogResult result;
                using (var dialog = new frmInput(Resources2.StringResource292(), Resources2.StringResource291(), address, null))
                {
                    result = dialog.ShowDialog();
                    if (result == DialogResult.OK)
                    {
                        address = dialog.Input;
                    }
                }
                if (result == DialogResult.OK)
                {
                    IPAddress ip;
                    if (!IPAddress.TryParse(address, out ip))
                    {
                        ErrorHandler.HandleError(Error.E_INVALID_IP);
                    }
                    else
                    {
                        this.controller.ApplyNetworkAddress(ip);
                        PrideRia.App.Settings.Settings.Instance().WriteSetting(ResourceStrings.GetString(-782338956), address);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        };

        this.ClearRowButton.Location = new Point(405, 111);
        this.ClearRowButton.Name = ResourceStrings.GetString(-782368039);
        this.ClearRowButton.Size = new Size(113, 25);
        this.ClearRowButton.TabIndex = 19;
        this.ClearRowButton.Text = ResourceStrings.GetString(-782368023);
        this.HelpToolTip.SetToolTip(this.ClearRowButton, ResourceStrings.GetString(-782367182));
        this.ClearRowButton.UseVisualStyleBackColor = true;
        this.ClearRowButton.Click += (sender, args) =>
        {
            try
            {
                using (var dialog = new WirelessAccessDialog(null))
                {
                    dialog.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        };

        this.SetupTab.Controls.Add(this.SourceCombo);
        this.SetupTab.Controls.Add(this.SourceLabelB);
        this.SetupTab.Controls.Add(this.ActionButton);
        this.SetupTab.Controls.Add(this.ModeCombo);
        this.SetupTab.Controls.Add(this.SetupLabelA);
        this.SetupTab.Controls.Add(this.SetupLabelB);
        this.SetupTab.Controls.Add(this.ChannelCombo);
        this.SetupTab.Location = new Point(4, 22);
        this.SetupTab.Name = ResourceStrings.GetString(-782368254);
        this.SetupTab.Padding = new Padding(3);
        this.SetupTab.Size = new Size(549, 182);
        this.SetupTab.TabIndex = 0;
        this.SetupTab.Text = ResourceStrings.GetString(-782368238);
        this.SetupTab.UseVisualStyleBackColor = true;
        this.SetupTab.Leave += this.OnIdle;

        this.SourceLabelB.BackColor = Color.Transparent;
        this.SourceLabelB.Cursor = Cursors.Default;
        this.SourceLabelB.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.SourceLabelB.ForeColor = SystemColors.ControlText;
        this.SourceLabelB.Location = new Point(91, 16);
        this.SourceLabelB.Name = ResourceStrings.GetString(-782368217);
        this.SourceLabelB.RightToLeft = RightToLeft.No;
        this.SourceLabelB.Size = new Size(155, 14);
        this.SourceLabelB.TabIndex = 62;
        this.SourceLabelB.Text = ResourceStrings.GetString(-782368208);

        this.SetupLabelA.BackColor = Color.Transparent;
        this.SetupLabelA.Cursor = Cursors.Default;
        this.SetupLabelA.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.SetupLabelA.ForeColor = SystemColors.ControlText;
        this.SetupLabelA.Location = new Point(91, 124);
        this.SetupLabelA.Name = ResourceStrings.GetString(-782368169);
        this.SetupLabelA.RightToLeft = RightToLeft.No;
        this.SetupLabelA.Size = new Size(155, 14);
        this.SetupLabelA.TabIndex = 60;
        this.SetupLabelA.Text = ResourceStrings.GetString(-782368153);

        this.SetupLabelB.AutoSize = true;
        this.SetupLabelB.Location = new Point(91, 71);
        this.SetupLabelB.Name = ResourceStrings.GetString(-782368134);
        this.SetupLabelB.Size = new Size(88, 13);
        this.SetupLabelB.TabIndex = 51;
        this.SetupLabelB.Text = ResourceStrings.GetString(-782368376);

        this.MainTabs.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        this.MainTabs.Controls.Add(this.PresetsTab);
        this.MainTabs.Controls.Add(this.SetupTab);
        this.MainTabs.Controls.Add(this.GridTab);
        this.MainTabs.Controls.Add(this.SaveTab);
        this.MainTabs.Controls.Add(this.FolderTab);
        this.MainTabs.Controls.Add(this.EnvironmentTab);
        this.MainTabs.Controls.Add(this.RecorderTab);
        this.MainTabs.Controls.Add(this.MicrophoneTab);
        this.MainTabs.Controls.Add(this.CalibrationTab);
        this.MainTabs.HotTrack = true;
        this.MainTabs.Location = new Point(4, 227);
        this.MainTabs.Name = ResourceStrings.GetString(-782368351);
        this.MainTabs.SelectedIndex = 0;
        this.MainTabs.Size = new Size(557, 208);
        this.MainTabs.TabIndex = 6;

        this.PresetsTab.Controls.Add(this.sourceLabel);
        this.PresetsTab.Controls.Add(this.LoadSetupButton);
        this.PresetsTab.Controls.Add(this.DeleteSetupButton);
        this.PresetsTab.Controls.Add(this.NewSetupButton);
        this.PresetsTab.Controls.Add(this.PresetDescriptionBox);
        this.PresetsTab.Controls.Add(this.PresetList);
        this.PresetsTab.Location = new Point(4, 22);
        this.PresetsTab.Name = ResourceStrings.GetString(-782368322);
        this.PresetsTab.Padding = new Padding(3);
        this.PresetsTab.Size = new Size(549, 182);
        this.PresetsTab.TabIndex = 5;
        this.PresetsTab.Text = ResourceStrings.GetString(-782368306);
        this.PresetsTab.UseVisualStyleBackColor = true;

        this.sourceLabel.AutoSize = true;
        this.sourceLabel.Location = new Point(328, 11);
        this.sourceLabel.Name = ResourceStrings.GetString(-782368301);
        this.sourceLabel.Size = new Size(63, 13);
        this.sourceLabel.TabIndex = 5;
        this.sourceLabel.Text = ResourceStrings.GetString(-782368276);

        this.PresetList.FormattingEnabled = true;
        this.PresetList.HorizontalScrollbar = true;
        this.PresetList.Location = new Point(6, 11);
        this.PresetList.Name = ResourceStrings.GetString(-782368261);
        this.PresetList.Size = new Size(316, 160);
        this.PresetList.TabIndex = 3;
        this.PresetList.SelectedIndexChanged += (sender, args) =>
        {
            try
            {
                if (this.PresetList.SelectedItem != null)
                {
                    this.PresetDescriptionBox.Text = ((MeasurementSetup)this.PresetList.SelectedItem).Description;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        };
        this.PresetList.DoubleClick += (sender, args) =>
        {
            try
            {
                if (this.PresetList.SelectedItem != null)
                {
                    this.PresetDescriptionBox.Text = ((MeasurementSetup)this.PresetList.SelectedItem).Description;
                    this.OnSetupSelected(sender, args);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        };

        this.GridTab.Controls.Add(this.ChannelGrid);
        this.GridTab.Location = new Point(4, 22);
        this.GridTab.Name = ResourceStrings.GetString(-782348948);
        this.GridTab.Padding = new Padding(3);
        this.GridTab.Size = new Size(549, 182);
        this.GridTab.TabIndex = 9;
        this.GridTab.Text = ResourceStrings.GetString(-782368504);
        this.GridTab.UseVisualStyleBackColor = true;

        this.ChannelGrid.AllowUserToAddRows = false;
        this.ChannelGrid.AllowUserToDeleteRows = false;
        this.ChannelGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCellsExceptHeader;
        this.ChannelGrid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
        columnHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
        columnHeaderStyle.BackColor = SystemColors.Control;
        columnHeaderStyle.Font = new Font(ResourceStrings.GetString(-782339354), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        columnHeaderStyle.ForeColor = SystemColors.WindowText;
        columnHeaderStyle.SelectionBackColor = SystemColors.Highlight;
        columnHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
        columnHeaderStyle.WrapMode = DataGridViewTriState.True;
        this.ChannelGrid.ColumnHeadersDefaultCellStyle = columnHeaderStyle;
        this.ChannelGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
        this.ChannelGrid.Columns.AddRange(new DataGridViewColumn[]
        {
            this.SelectColumn,
            this.NameColumn,
            this.ResponseColumn,
            this.SensitivityColumn,
            this.PositionColumn,
            this.NotesColumn,
            this.StatusColumn
        });
        defaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
        defaultCellStyle.BackColor = SystemColors.Window;
        defaultCellStyle.Font = new Font(ResourceStrings.GetString(-782339354), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        defaultCellStyle.ForeColor = SystemColors.ControlText;
        defaultCellStyle.SelectionBackColor = SystemColors.Highlight;
        defaultCellStyle.SelectionForeColor = SystemColors.HighlightText;
        defaultCellStyle.WrapMode = DataGridViewTriState.False;
        this.ChannelGrid.DefaultCellStyle = defaultCellStyle;
        this.ChannelGrid.Location = new Point(0, 0);
        this.ChannelGrid.MultiSelect = false;
        this.ChannelGrid.Name = ResourceStrings.GetString(-782368485);
        rowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
        rowHeaderStyle.BackColor = SystemColors.Control;
        rowHeaderStyle.Font = new Font(ResourceStrings.GetString(-782339354), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        rowHeaderStyle.ForeColor = SystemColors.WindowText;
        rowHeaderStyle.SelectionBackColor = SystemColors.Highlight;
        rowHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
        rowHeaderStyle.WrapMode = DataGridViewTriState.False;
        this.ChannelGrid.RowHeadersDefaultCellStyle = rowHeaderStyle;
        this.ChannelGrid.RowHeadersWidth = 45;
        this.ChannelGrid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
        this.ChannelGrid.RowTemplate.Resizable = DataGridViewTriState.True;
        this.ChannelGrid.ScrollBars = ScrollBars.Vertical;
        this.ChannelGrid.SelectionMode = DataGridViewSelectionMode.CellSelect;
        this.ChannelGrid.ShowCellErrors = false;
        this.ChannelGrid.ShowRowErrors = false;
        this.ChannelGrid.Size = new Size(549, 182);
        this.ChannelGrid.TabIndex = 41;
        this.ChannelGrid.CellEndEdit += this.ClearRowError;
        this.ChannelGrid.CellValidating += (sender, args) =>
        {
            var channel = (short)(args.RowIndex - 1);
            if (this.ChannelGrid.Columns[args.ColumnIndex].Name == ResourceStrings.GetString(-782339181))
            {
                if (!Extensions.IsNumeric(args.FormattedValue.ToString()))
                {
                    this.ChannelGrid.Rows[args.RowIndex].ErrorText = Resources2.StringResource323();
                    args.Cancel = true;
                }
                else
                {
                    var gain = float.Parse(args.FormattedValue.ToString());
                    if (args.RowIndex == 0)
                    {
                        this.controller.Setup.GainExternalOut = gain;
                    }
                    else
                    {
                        this.controller.Setup.Microphone(channel).Gain = gain;
                        this.controller.SetVuChannelGain(channel, gain);
                    }
                    this.ChannelGrid.Rows[args.RowIndex].Cells[ResourceStrings.GetString(-782339181)].Value = gain.ToString(ResourceStrings.GetString(-782349498), Cultures.CurrentCulture);
                }
            }
            else if (args.RowIndex > 0 && this.ChannelGrid.Columns[args.ColumnIndex].Name == ResourceStrings.GetString(-782339163))
            {
                if (!Extensions.IsNumeric(args.FormattedValue.ToString()))
                {
                    this.controller.Setup.Microphone(channel).SRDist = -Math.Abs(this.controller.Setup.Microphone(channel).SRDist);
                    this.ChannelGrid.Rows[args.RowIndex].Cells[args.ColumnIndex].Value = ResourceStrings.GetString(-782339146);
                }
                else
                {
                    var distance = Math.Abs(float.Parse(args.FormattedValue.ToString()));
                    this.ChannelGrid.Rows[args.RowIndex].Cells[args.ColumnIndex].Value = distance.ToString(ResourceStrings.GetString(-782339139), Cultures.CurrentCulture);
                    this.controller.Setup.Microphone(channel).SRDist = this.controller.SyncMeasurement ? distance : -distance;
                }
            }
            else if (args.RowIndex > 0 && this.ChannelGrid.Columns[args.ColumnIndex].Name == ResourceStrings.GetString(-782339135))
            {
                if (Extensions.IsNumeric(args.FormattedValue.ToString()))
                {
                    var probeDistance = float.Parse(args.FormattedValue.ToString());
                    this.ChannelGrid.Rows[args.RowIndex].Cells[args.ColumnIndex].Value = probeDistance.ToString(ResourceStrings.GetString(-782349498), Cultures.CurrentCulture);
                    this.controller.Setup.Microphone(channel).ProbeDist = probeDistance;
                }
            }
            else if (this.ChannelGrid.Columns[args.ColumnIndex].Name == ResourceStrings.GetString(-782339118))
            {
                if (Extensions.IsNumeric(args.FormattedValue.ToString()))
                {
                    var number = int.Parse(args.FormattedValue.ToString());
                    this.ChannelGrid.Rows[args.RowIndex].Cells[args.ColumnIndex].Value = number.ToString();
                    if (args.RowIndex == 0)
                    {
                        this.controller.Setup.SourceNo = number;
                        this.LoadPositionFields();
                    }
                    else
                    {
                        this.controller.Setup.Microphone(channel).ReceiverNo = number;
                    }
                }
            }
            else if (this.ChannelGrid.Columns[args.ColumnIndex].Name == ResourceStrings.GetString(-782339097) && Extensions.IsNumeric(args.FormattedValue.ToString()))
            {
                var angle = int.Parse(args.FormattedValue.ToString());
                this.ChannelGrid.Rows[args.RowIndex].Cells[args.ColumnIndex].Value = angle.ToString();
                this.controller.Setup.Microphone(channel).Angle = angle;
            }
            this.ChannelGrid.RefreshEdit();
        };
        this.ChannelGrid.CellValueChanged += (sender, args) =>
        {
            if (this.isShuttingDown)
            {
                return;
            }
            if (args.ColumnIndex >= 0 && args.ColumnIndex < this.ChannelGrid.ColumnCount && this.ChannelGrid.Columns[args.ColumnIndex].Name == ResourceStrings.GetString(-782339082))
            {
                if (args.RowIndex > 0)
                {
                    var channel = (short)(args.RowIndex - 1);
                    this.controller.Setup.Microphone(channel).Selected = (bool)this.ChannelGrid[args.ColumnIndex, args.RowIndex].Value;
                    this.ChannelGrid.Rows[args.RowIndex].DefaultCellStyle.BackColor = Color.White;
                    this.ChannelGrid.Rows[args.RowIndex].DefaultCellStyle.ForeColor = this.controller.Setup.Microphone(channel).Selected ? Color.Black : Color.Gray;
                    this.ChannelGrid.Rows[args.RowIndex].HeaderCell.Style.ForeColor = this.controller.Setup.Microphone(channel).Selected ? Color.Black : Color.Gray;
                    if (!this.suppressUpdates)
                    {
                        this.controller.DisposeVuMeter();
                        this.controller.InitVuMeter(this);
                        this.RefreshLevelCalibration();
                    }
                    this.PopulateChannels();
                }
                else if (!this.suppressUpdates)
                {
                    var play = !this.controller.Setup.PlayStimulus;
                    this.controller.Setup.PlayStimulus = play;
                    this.PlayButton.Enabled = play;
                    this.SaveAsButton.Enabled = play;
                    this.VolumeTrack.Enabled = play;
                    this.ApplyStimulusSelection();
                }
                this.UpdateChannelRows();
            }
        };
        this.ChannelGrid.CurrentCellDirtyStateChanged += (sender, args) =>
        {
            if (this.ChannelGrid.Columns[this.ChannelGrid.CurrentCell.ColumnIndex].Name == ResourceStrings.GetString(-782339082))
            {
                this.ChannelGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        };
        this.ChannelGrid.RowPostPaint += this.PaintRowHeader;
        this.ChannelGrid.DoubleClick += this.EditMicrophone;

        this.SelectColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
        this.SelectColumn.ContextMenuStrip = this.gridContextMenu;
        this.SelectColumn.HeaderText = ResourceStrings.GetString(-782368458);
        this.SelectColumn.Name = ResourceStrings.GetString(-782339082);
        this.SelectColumn.ToolTipText = ResourceStrings.GetString(-782368453);
        this.SelectColumn.Width = 43;

        this.gridContextMenu.Items.AddRange(new ToolStripItem[] { this.SelectAllMicrophonesItem, this.EditMenuItem });
        this.gridContextMenu.Name = ResourceStrings.GetString(-782368428);
        this.gridContextMenu.Size = new Size(133, 48);

        this.SelectAllMicrophonesItem.Name = ResourceStrings.GetString(-782368402);
        this.SelectAllMicrophonesItem.Size = new Size(132, 22);
        this.SelectAllMicrophonesItem.Text = ResourceStrings.GetString(-782368636);
        this.SelectAllMicrophonesItem.Click += this.SelectAllMicrophones;

        this.EditMenuItem.Name = ResourceStrings.GetString(-782368619);
        this.EditMenuItem.Size = new Size(132, 22);
        this.EditMenuItem.Text = ResourceStrings.GetString(-782368599);
        this.EditMenuItem.Click += (sender, args) =>
        {
            for (short channel = 0; channel < PrideRia.Domain.Audio.SoundSystem.gSys.Recorder.MaxChannels; channel++)
            {
                this.controller.Setup.Microphone(channel).Selected = false;
                this.ChannelGrid.Rows[channel + 1].Cells[ResourceStrings.GetString(-782339082)].Value = false;
            }
            this.controller.DisposeVuMeter();
            this.controller.InitVuMeter(this);
            this.PopulateChannels();
        };

        this.NameColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
        nameColumnStyle.Format = ResourceStrings.GetString(-782368569);
        nameColumnStyle.NullValue = null;
        this.NameColumn.DefaultCellStyle = nameColumnStyle;
        this.NameColumn.HeaderText = ResourceStrings.GetString(-782368564);
        this.NameColumn.Name = ResourceStrings.GetString(-782339118);
        this.NameColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
        this.NameColumn.ToolTipText = ResourceStrings.GetString(-782368558);
        this.NameColumn.Width = 31;

        this.ResponseColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
        responseColumnStyle.Format = ResourceStrings.GetString(-782368569);
        responseColumnStyle.NullValue = null;
        this.ResponseColumn.DefaultCellStyle = responseColumnStyle;
        this.ResponseColumn.HeaderText = ResourceStrings.GetString(-782344836);
        this.ResponseColumn.Name = ResourceStrings.GetString(-782339097);
        this.ResponseColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
        this.ResponseColumn.ToolTipText = ResourceStrings.GetString(-782344836);
        this.ResponseColumn.Width = 40;

        this.SensitivityColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
        sensitivityColumnStyle.Format = ResourceStrings.GetString(-782368521);
        sensitivityColumnStyle.NullValue = null;
        this.SensitivityColumn.DefaultCellStyle = sensitivityColumnStyle;
        this.SensitivityColumn.HeaderText = ResourceStrings.GetString(-782368516);
        this.SensitivityColumn.Name = ResourceStrings.GetString(-782339163);
        this.SensitivityColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
        this.SensitivityColumn.ToolTipText = ResourceStrings.GetString(-782368754);
        this.SensitivityColumn.Width = 46;

        this.PositionColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
        this.PositionColumn.HeaderText = ResourceStrings.GetString(-782368735);
        this.PositionColumn.Name = ResourceStrings.GetString(-782339135);
        this.PositionColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
        this.PositionColumn.ToolTipText = ResourceStrings.GetString(-782368720);
        this.PositionColumn.Width = 62;

        this.NotesColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
        notesColumnStyle.Format = ResourceStrings.GetString(-782368693);
        notesColumnStyle.NullValue = null;
        this.NotesColumn.DefaultCellStyle = notesColumnStyle;
        this.NotesColumn.HeaderText = ResourceStrings.GetString(-782368688);
        this.NotesColumn.Name = ResourceStrings.GetString(-782339181);
        this.NotesColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
        this.NotesColumn.ToolTipText = ResourceStrings.GetString(-782368672);
        this.NotesColumn.Width = 57;

        this.StatusColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        statusColumnStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
        this.StatusColumn.DefaultCellStyle = statusColumnStyle;
        this.StatusColumn.HeaderText = ResourceStrings.GetString(-782337800);
        this.StatusColumn.Name = ResourceStrings.GetString(-782339322);
        this.StatusColumn.ReadOnly = true;
        this.StatusColumn.Resizable = DataGridViewTriState.True;
        this.StatusColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
        this.StatusColumn.ToolTipText = ResourceStrings.GetString(-782368648);

        this.SaveTab.Controls.Add(this.ClearRowButton);
        this.SaveTab.Controls.Add(this.CancelMeasureButton);
        this.SaveTab.Controls.Add(this.actionButton);
        this.SaveTab.Controls.Add(this.aetherCheck);
        this.SaveTab.Controls.Add(this.resetRecorderButton);
        this.SaveTab.Controls.Add(this.SaveButtonPanel);
        this.SaveTab.Location = new Point(4, 22);
        this.SaveTab.Name = ResourceStrings.GetString(-782360677);
        this.SaveTab.Size = new Size(549, 182);
        this.SaveTab.TabIndex = 7;
        this.SaveTab.Text = ResourceStrings.GetString(-782360663);
        this.SaveTab.UseVisualStyleBackColor = true;

        this.SaveButtonPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
        this.SaveButtonPanel.AutoScroll = true;
        this.SaveButtonPanel.Location = new Point(3, 3);
        this.SaveButtonPanel.Name = ResourceStrings.GetString(-782360648);
        this.SaveButtonPanel.Size = new Size(373, 176);
        this.SaveButtonPanel.TabIndex = 0;

        this.FolderTab.Controls.Add(this.GroupNameBox);
        this.FolderTab.Controls.Add(this.FolderLabel);
        this.FolderTab.Controls.Add(this.FolderBox);
        this.FolderTab.Controls.Add(this.BrowseFolderButton);
        this.FolderTab.Controls.Add(this.addToProjectCheck);
        this.FolderTab.Controls.Add(this.AutoSaveCheck);
        this.FolderTab.Controls.Add(this.PositionBox);
        this.FolderTab.Controls.Add(this.PositionLabel);
        this.FolderTab.Controls.Add(this.ProjectBox);
        this.FolderTab.Controls.Add(this.ProjectLabelD);
        this.FolderTab.Location = new Point(4, 22);
        this.FolderTab.Name = ResourceStrings.GetString(-782360617);
        this.FolderTab.Padding = new Padding(3);
        this.FolderTab.Size = new Size(549, 182);
        this.FolderTab.TabIndex = 8;
        this.FolderTab.Text = ResourceStrings.GetString(-782338057);
        this.FolderTab.UseVisualStyleBackColor = true;
        this.FolderTab.Leave += this.OnProjectFieldsLeave;

        this.FolderLabel.BackColor = Color.Transparent;
        this.FolderLabel.Cursor = Cursors.Default;
        this.FolderLabel.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.FolderLabel.ForeColor = SystemColors.ControlText;
        this.FolderLabel.Location = new Point(46, 88);
        this.FolderLabel.Name = ResourceStrings.GetString(-782360604);
        this.FolderLabel.RightToLeft = RightToLeft.No;
        this.FolderLabel.Size = new Size(69, 15);
        this.FolderLabel.TabIndex = 77;
        this.FolderLabel.Text = ResourceStrings.GetString(-782360585);
        this.FolderLabel.TextAlign = ContentAlignment.MiddleRight;

        this.PositionLabel.BackColor = Color.Transparent;
        this.PositionLabel.Cursor = Cursors.Default;
        this.PositionLabel.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.PositionLabel.ForeColor = SystemColors.ControlText;
        this.PositionLabel.Location = new Point(46, 62);
        this.PositionLabel.Name = ResourceStrings.GetString(-782360584);
        this.PositionLabel.RightToLeft = RightToLeft.No;
        this.PositionLabel.Size = new Size(69, 15);
        this.PositionLabel.TabIndex = 71;
        this.PositionLabel.Text = ResourceStrings.GetString(-782360810);
        this.PositionLabel.TextAlign = ContentAlignment.MiddleRight;

        this.ProjectLabelD.BackColor = Color.Transparent;
        this.ProjectLabelD.Cursor = Cursors.Default;
        this.ProjectLabelD.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.ProjectLabelD.ForeColor = SystemColors.ControlText;
        this.ProjectLabelD.Location = new Point(65, 36);
        this.ProjectLabelD.Name = ResourceStrings.GetString(-782360794);
        this.ProjectLabelD.RightToLeft = RightToLeft.No;
        this.ProjectLabelD.Size = new Size(50, 15);
        this.ProjectLabelD.TabIndex = 70;
        this.ProjectLabelD.Text = ResourceStrings.GetString(-782360777);
        this.ProjectLabelD.TextAlign = ContentAlignment.MiddleRight;

        this.EnvironmentTab.Controls.Add(this.HumidityBox);
        this.EnvironmentTab.Controls.Add(this.EnvironmentLabelA);
        this.EnvironmentTab.Controls.Add(this.PressureBox);
        this.EnvironmentTab.Controls.Add(this.EnvironmentLabelB);
        this.EnvironmentTab.Controls.Add(this.TemperatureBox);
        this.EnvironmentTab.Controls.Add(this.EnvironmentLabelC);
        this.EnvironmentTab.Location = new Point(4, 22);
        this.EnvironmentTab.Name = ResourceStrings.GetString(-782360762);
        this.EnvironmentTab.Size = new Size(549, 182);
        this.EnvironmentTab.TabIndex = 2;
        this.EnvironmentTab.Text = ResourceStrings.GetString(-782360757);
        this.EnvironmentTab.UseVisualStyleBackColor = true;
        this.EnvironmentTab.Leave += this.ApplyEnvironment;

        this.EnvironmentLabelA.BackColor = Color.Transparent;
        this.EnvironmentLabelA.Cursor = Cursors.Default;
        this.EnvironmentLabelA.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.EnvironmentLabelA.ForeColor = SystemColors.ControlText;
        this.EnvironmentLabelA.Location = new Point(185, 113);
        this.EnvironmentLabelA.Name = ResourceStrings.GetString(-782360743);
        this.EnvironmentLabelA.RightToLeft = RightToLeft.No;
        this.EnvironmentLabelA.Size = new Size(93, 17);
        this.EnvironmentLabelA.TabIndex = 71;
        this.EnvironmentLabelA.Text = ResourceStrings.GetString(-782360726);
        this.EnvironmentLabelA.TextAlign = ContentAlignment.TopRight;

        this.EnvironmentLabelB.BackColor = Color.Transparent;
        this.EnvironmentLabelB.Cursor = Cursors.Default;
        this.EnvironmentLabelB.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.EnvironmentLabelB.ForeColor = SystemColors.ControlText;
        this.EnvironmentLabelB.Location = new Point(185, 83);
        this.EnvironmentLabelB.Name = ResourceStrings.GetString(-782360954);
        this.EnvironmentLabelB.RightToLeft = RightToLeft.No;
        this.EnvironmentLabelB.Size = new Size(93, 17);
        this.EnvironmentLabelB.TabIndex = 68;
        this.EnvironmentLabelB.Text = ResourceStrings.GetString(-782360949);
        this.EnvironmentLabelB.TextAlign = ContentAlignment.TopRight;

        this.EnvironmentLabelC.BackColor = Color.Transparent;
        this.EnvironmentLabelC.Cursor = Cursors.Default;
        this.EnvironmentLabelC.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.EnvironmentLabelC.ForeColor = SystemColors.ControlText;
        this.EnvironmentLabelC.Location = new Point(185, 53);
        this.EnvironmentLabelC.Name = ResourceStrings.GetString(-782360923);
        this.EnvironmentLabelC.RightToLeft = RightToLeft.No;
        this.EnvironmentLabelC.Size = new Size(93, 17);
        this.EnvironmentLabelC.TabIndex = 65;
        this.EnvironmentLabelC.Text = ResourceStrings.GetString(-782360906);
        this.EnvironmentLabelC.TextAlign = ContentAlignment.TopRight;

        this.RecorderTab.Controls.Add(this.CommentsBox);
        this.RecorderTab.Controls.Add(this.CopyrightBox);
        this.RecorderTab.Controls.Add(this.EngineerBox);
        this.RecorderTab.Controls.Add(this.TriggerLabelA);
        this.RecorderTab.Controls.Add(this.TriggerLabelB);
        this.RecorderTab.Controls.Add(this.TriggerLabelC);
        this.RecorderTab.Location = new Point(4, 22);
        this.RecorderTab.Name = ResourceStrings.GetString(-782360882);
        this.RecorderTab.Padding = new Padding(3);
        this.RecorderTab.Size = new Size(549, 182);
        this.RecorderTab.TabIndex = 1;
        this.RecorderTab.Text = ResourceStrings.GetString(-782360880);
        this.RecorderTab.UseVisualStyleBackColor = true;
        this.RecorderTab.Leave += this.ApplyComments;

        this.TriggerLabelA.BackColor = Color.Transparent;
        this.TriggerLabelA.Cursor = Cursors.Default;
        this.TriggerLabelA.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.TriggerLabelA.ForeColor = SystemColors.ControlText;
        this.TriggerLabelA.Location = new Point(18, 61);
        this.TriggerLabelA.Name = ResourceStrings.GetString(-782360864);
        this.TriggerLabelA.RightToLeft = RightToLeft.No;
        this.TriggerLabelA.Size = new Size(60, 15);
        this.TriggerLabelA.TabIndex = 65;
        this.TriggerLabelA.Text = ResourceStrings.GetString(-782360834);
        this.TriggerLabelA.TextAlign = ContentAlignment.TopRight;

        this.TriggerLabelB.BackColor = Color.Transparent;
        this.TriggerLabelB.Cursor = Cursors.Default;
        this.TriggerLabelB.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.TriggerLabelB.ForeColor = SystemColors.ControlText;
        this.TriggerLabelB.Location = new Point(263, 35);
        this.TriggerLabelB.Name = ResourceStrings.GetString(-782361073);
        this.TriggerLabelB.RightToLeft = RightToLeft.No;
        this.TriggerLabelB.Size = new Size(60, 15);
        this.TriggerLabelB.TabIndex = 64;
        this.TriggerLabelB.Text = ResourceStrings.GetString(-782361059);
        this.TriggerLabelB.TextAlign = ContentAlignment.MiddleRight;

        this.TriggerLabelC.BackColor = Color.Transparent;
        this.TriggerLabelC.Cursor = Cursors.Default;
        this.TriggerLabelC.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.TriggerLabelC.ForeColor = SystemColors.ControlText;
        this.TriggerLabelC.Location = new Point(14, 35);
        this.TriggerLabelC.Name = ResourceStrings.GetString(-782361046);
        this.TriggerLabelC.RightToLeft = RightToLeft.No;
        this.TriggerLabelC.Size = new Size(60, 15);
        this.TriggerLabelC.TabIndex = 63;
        this.TriggerLabelC.Text = ResourceStrings.GetString(-782361032);
        this.TriggerLabelC.TextAlign = ContentAlignment.MiddleRight;

        this.MicrophoneTab.Controls.Add(this.MicLabelJ);
        this.MicrophoneTab.Controls.Add(this.MicExtraBox);
        this.MicrophoneTab.Controls.Add(this.MicLabelK);
        this.MicrophoneTab.Controls.Add(this.MicLabelD);
        this.MicrophoneTab.Controls.Add(this.MicLabelE);
        this.MicrophoneTab.Controls.Add(this.MicLabelF);
        this.MicrophoneTab.Controls.Add(this.MicNameBox);
        this.MicrophoneTab.Controls.Add(this.MicLabelG);
        this.MicrophoneTab.Controls.Add(this.MicPositionBox);
        this.MicrophoneTab.Controls.Add(this.MicLabelH);
        this.MicrophoneTab.Controls.Add(this.MicNotesBox);
        this.MicrophoneTab.Controls.Add(this.MicLabelI);
        this.MicrophoneTab.Controls.Add(this.MicLabelA);
        this.MicrophoneTab.Controls.Add(this.AngleUpDown);
        this.MicrophoneTab.Controls.Add(this.MicLabelB);
        this.MicrophoneTab.Controls.Add(this.ReceiverNoUpDown);
        this.MicrophoneTab.Controls.Add(this.MicLabelC);
        this.MicrophoneTab.Controls.Add(this.SourceNoUpDown);
        this.MicrophoneTab.Location = new Point(4, 22);
        this.MicrophoneTab.Name = ResourceStrings.GetString(-782361016);
        this.MicrophoneTab.Size = new Size(549, 182);
        this.MicrophoneTab.TabIndex = 6;
        this.MicrophoneTab.Text = ResourceStrings.GetString(-782338291);
        this.MicrophoneTab.UseVisualStyleBackColor = true;
        this.MicrophoneTab.Leave += (sender, args) =>
        {
            try
            {
                this.controller.Setup.SourceNo = (int)this.SourceNoUpDown.Value;
                this.controller.Setup.PosX = InputParser.UIParseFloat(this.MicNotesBox.Text, 0f);
                this.controller.Setup.PosY = InputParser.UIParseFloat(this.MicPositionBox.Text, 0f);
                this.controller.Setup.PosZ = InputParser.UIParseFloat(this.MicNameBox.Text, 0f);
                if (this.controller.Setup.ReceiverNo != (int)this.ReceiverNoUpDown.Value)
                {
                    this.controller.Setup.ReceiverNo = (int)this.ReceiverNoUpDown.Value;
                    this.controller.Setup.RenumberMics(true, false);
                    this.UpdateChannelRows();
                }
                if (this.controller.Setup.Rotation != (int)this.AngleUpDown.Value || this.controller.Setup.RotationStep != int.Parse(this.MicExtraBox.Text))
                {
                    this.controller.Setup.Rotation = (int)this.AngleUpDown.Value;
                    this.controller.Setup.RotationStep = int.Parse(this.MicExtraBox.Text);
                    this.controller.Setup.RenumberMics(false, true);
                    this.UpdateChannelRows();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        };

        this.MicLabelJ.BackColor = Color.Transparent;
        this.MicLabelJ.Cursor = Cursors.Default;
        this.MicLabelJ.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.MicLabelJ.ForeColor = SystemColors.ControlText;
        this.MicLabelJ.Location = new Point(254, 102);
        this.MicLabelJ.Name = ResourceStrings.GetString(-782360986);
        this.MicLabelJ.RightToLeft = RightToLeft.No;
        this.MicLabelJ.Size = new Size(23, 17);
        this.MicLabelJ.TabIndex = 92;
        this.MicLabelJ.Text = ResourceStrings.GetString(-782345182);

        this.MicLabelK.BackColor = Color.Transparent;
        this.MicLabelK.Cursor = Cursors.Default;
        this.MicLabelK.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.MicLabelK.ForeColor = SystemColors.ControlText;
        this.MicLabelK.Location = new Point(174, 102);
        this.MicLabelK.Name = ResourceStrings.GetString(-782360984);
        this.MicLabelK.RightToLeft = RightToLeft.No;
        this.MicLabelK.Size = new Size(33, 15);
        this.MicLabelK.TabIndex = 91;
        this.MicLabelK.Text = ResourceStrings.GetString(-782360966);
        this.MicLabelK.TextAlign = ContentAlignment.MiddleRight;

        this.MicLabelD.BackColor = Color.Transparent;
        this.MicLabelD.Cursor = Cursors.Default;
        this.MicLabelD.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.MicLabelD.ForeColor = SystemColors.ControlText;
        this.MicLabelD.Location = new Point(442, 50);
        this.MicLabelD.Name = ResourceStrings.GetString(-782361202);
        this.MicLabelD.RightToLeft = RightToLeft.No;
        this.MicLabelD.Size = new Size(23, 17);
        this.MicLabelD.TabIndex = 89;
        this.MicLabelD.Text = ResourceStrings.GetString(-782361200);

        this.MicLabelE.BackColor = Color.Transparent;
        this.MicLabelE.Cursor = Cursors.Default;
        this.MicLabelE.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.MicLabelE.ForeColor = SystemColors.ControlText;
        this.MicLabelE.Location = new Point(442, 76);
        this.MicLabelE.Name = ResourceStrings.GetString(-782361192);
        this.MicLabelE.RightToLeft = RightToLeft.No;
        this.MicLabelE.Size = new Size(23, 17);
        this.MicLabelE.TabIndex = 88;
        this.MicLabelE.Text = ResourceStrings.GetString(-782361200);

        this.MicLabelF.BackColor = Color.Transparent;
        this.MicLabelF.Cursor = Cursors.Default;
        this.MicLabelF.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.MicLabelF.ForeColor = SystemColors.ControlText;
        this.MicLabelF.Location = new Point(442, 102);
        this.MicLabelF.Name = ResourceStrings.GetString(-782361174);
        this.MicLabelF.RightToLeft = RightToLeft.No;
        this.MicLabelF.Size = new Size(23, 17);
        this.MicLabelF.TabIndex = 87;
        this.MicLabelF.Text = ResourceStrings.GetString(-782361200);

        this.MicLabelG.BackColor = Color.Transparent;
        this.MicLabelG.Cursor = Cursors.Default;
        this.MicLabelG.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.MicLabelG.ForeColor = SystemColors.ControlText;
        this.MicLabelG.Location = new Point(330, 102);
        this.MicLabelG.Name = ResourceStrings.GetString(-782361156);
        this.MicLabelG.RightToLeft = RightToLeft.No;
        this.MicLabelG.Size = new Size(33, 15);
        this.MicLabelG.TabIndex = 76;
        this.MicLabelG.Text = ResourceStrings.GetString(-782361138);
        this.MicLabelG.TextAlign = ContentAlignment.MiddleRight;

        this.MicLabelH.BackColor = Color.Transparent;
        this.MicLabelH.Cursor = Cursors.Default;
        this.MicLabelH.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.MicLabelH.ForeColor = SystemColors.ControlText;
        this.MicLabelH.Location = new Point(330, 76);
        this.MicLabelH.Name = ResourceStrings.GetString(-782361129);
        this.MicLabelH.RightToLeft = RightToLeft.No;
        this.MicLabelH.Size = new Size(33, 15);
        this.MicLabelH.TabIndex = 74;
        this.MicLabelH.Text = ResourceStrings.GetString(-782361127);
        this.MicLabelH.TextAlign = ContentAlignment.MiddleRight;

        this.MicLabelI.BackColor = Color.Transparent;
        this.MicLabelI.Cursor = Cursors.Default;
        this.MicLabelI.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.MicLabelI.ForeColor = SystemColors.ControlText;
        this.MicLabelI.Location = new Point(330, 50);
        this.MicLabelI.Name = ResourceStrings.GetString(-782361106);
        this.MicLabelI.RightToLeft = RightToLeft.No;
        this.MicLabelI.Size = new Size(33, 15);
        this.MicLabelI.TabIndex = 72;
        this.MicLabelI.Text = ResourceStrings.GetString(-782361104);
        this.MicLabelI.TextAlign = ContentAlignment.MiddleRight;

        this.MicLabelA.BackColor = Color.Transparent;
        this.MicLabelA.Cursor = Cursors.Default;
        this.MicLabelA.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.MicLabelA.ForeColor = SystemColors.ControlText;
        this.MicLabelA.Location = new Point(50, 102);
        this.MicLabelA.Name = ResourceStrings.GetString(-782361337);
        this.MicLabelA.RightToLeft = RightToLeft.No;
        this.MicLabelA.Size = new Size(57, 15);
        this.MicLabelA.TabIndex = 70;
        this.MicLabelA.Text = ResourceStrings.GetString(-782361335);
        this.MicLabelA.TextAlign = ContentAlignment.MiddleRight;

        this.MicLabelB.BackColor = Color.Transparent;
        this.MicLabelB.Cursor = Cursors.Default;
        this.MicLabelB.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.MicLabelB.ForeColor = SystemColors.ControlText;
        this.MicLabelB.Location = new Point(47, 76);
        this.MicLabelB.Name = ResourceStrings.GetString(-782361318);
        this.MicLabelB.RightToLeft = RightToLeft.No;
        this.MicLabelB.Size = new Size(60, 15);
        this.MicLabelB.TabIndex = 68;
        this.MicLabelB.Text = ResourceStrings.GetString(-782361300);
        this.MicLabelB.TextAlign = ContentAlignment.MiddleRight;

        this.MicLabelC.BackColor = Color.Transparent;
        this.MicLabelC.Cursor = Cursors.Default;
        this.MicLabelC.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.MicLabelC.ForeColor = SystemColors.ControlText;
        this.MicLabelC.Location = new Point(57, 50);
        this.MicLabelC.Name = ResourceStrings.GetString(-782345869);
        this.MicLabelC.RightToLeft = RightToLeft.No;
        this.MicLabelC.Size = new Size(50, 15);
        this.MicLabelC.TabIndex = 66;
        this.MicLabelC.Text = ResourceStrings.GetString(-782361284);
        this.MicLabelC.TextAlign = ContentAlignment.MiddleRight;

        this.CalibrationTab.Controls.Add(this.PreTriggerBox);
        this.CalibrationTab.Controls.Add(this.PreTriggerLabel);
        this.CalibrationTab.Controls.Add(this.AutoMeasureCheck);
        this.CalibrationTab.Controls.Add(this.ExtraOptionCheck);
        this.CalibrationTab.Controls.Add(this.FullScreenCheck);
        this.CalibrationTab.Controls.Add(this.CountDownBox);
        this.CalibrationTab.Controls.Add(this.MeasurementCountBox);
        this.CalibrationTab.Controls.Add(this.TriggerLevelBox);
        this.CalibrationTab.Controls.Add(this.ProjectLabelA);
        this.CalibrationTab.Controls.Add(this.AutoMeasureLabel);
        this.CalibrationTab.Controls.Add(this.CountLabel);
        this.CalibrationTab.ForeColor = SystemColors.ControlText;
        this.CalibrationTab.Location = new Point(4, 22);
        this.CalibrationTab.Name = ResourceStrings.GetString(-782361266);
        this.CalibrationTab.Padding = new Padding(3);
        this.CalibrationTab.Size = new Size(549, 182);
        this.CalibrationTab.TabIndex = 3;
        this.CalibrationTab.Text = ResourceStrings.GetString(-782367059);
        this.CalibrationTab.UseVisualStyleBackColor = true;

        this.PreTriggerLabel.AutoSize = true;
        this.PreTriggerLabel.BackColor = Color.Transparent;
        this.PreTriggerLabel.Cursor = Cursors.Default;
        this.PreTriggerLabel.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.PreTriggerLabel.ForeColor = SystemColors.ControlText;
        this.PreTriggerLabel.Location = new Point(305, 131);
        this.PreTriggerLabel.Name = ResourceStrings.GetString(-782361264);
        this.PreTriggerLabel.RightToLeft = RightToLeft.No;
        this.PreTriggerLabel.Size = new Size(84, 14);
        this.PreTriggerLabel.TabIndex = 27;
        this.PreTriggerLabel.Text = ResourceStrings.GetString(-782361236);
        this.PreTriggerLabel.TextAlign = ContentAlignment.TopRight;

        this.ProjectLabelA.AutoSize = true;
        this.ProjectLabelA.BackColor = Color.Transparent;
        this.ProjectLabelA.Cursor = Cursors.Default;
        this.ProjectLabelA.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.ProjectLabelA.ForeColor = SystemColors.ControlText;
        this.ProjectLabelA.Location = new Point(285, 105);
        this.ProjectLabelA.Name = ResourceStrings.GetString(-782361468);
        this.ProjectLabelA.RightToLeft = RightToLeft.No;
        this.ProjectLabelA.Size = new Size(104, 14);
        this.ProjectLabelA.TabIndex = 24;
        this.ProjectLabelA.Text = ResourceStrings.GetString(-782361451);
        this.ProjectLabelA.TextAlign = ContentAlignment.TopRight;

        this.AutoMeasureLabel.AutoSize = true;
        this.AutoMeasureLabel.BackColor = Color.Transparent;
        this.AutoMeasureLabel.Cursor = Cursors.Default;
        this.AutoMeasureLabel.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.AutoMeasureLabel.ForeColor = SystemColors.ControlText;
        this.AutoMeasureLabel.Location = new Point(308, 35);
        this.AutoMeasureLabel.Name = ResourceStrings.GetString(-782361431);
        this.AutoMeasureLabel.RightToLeft = RightToLeft.No;
        this.AutoMeasureLabel.Size = new Size(81, 14);
        this.AutoMeasureLabel.TabIndex = 23;
        this.AutoMeasureLabel.Text = ResourceStrings.GetString(-782361416);
        this.AutoMeasureLabel.TextAlign = ContentAlignment.TopRight;

        this.CountLabel.AutoSize = true;
        this.CountLabel.BackColor = Color.Transparent;
        this.CountLabel.Cursor = Cursors.Default;
        this.CountLabel.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.CountLabel.ForeColor = SystemColors.ControlText;
        this.CountLabel.Location = new Point(255, 61);
        this.CountLabel.Name = ResourceStrings.GetString(-782361387);
        this.CountLabel.RightToLeft = RightToLeft.No;
        this.CountLabel.Size = new Size(134, 14);
        this.CountLabel.TabIndex = 22;
        this.CountLabel.Text = ResourceStrings.GetString(-782361372);
        this.CountLabel.TextAlign = ContentAlignment.TopRight;

        this.HelpProvider.HelpNamespace = ResourceStrings.GetString(-782348361);

        this.StatusLabel.BorderSides = ToolStripStatusLabelBorderSides.All;
        this.StatusLabel.BorderStyle = Border3DStyle.SunkenOuter;
        this.StatusLabel.Margin = new Padding(0);
        this.StatusLabel.Name = ResourceStrings.GetString(-782361594);
        this.StatusLabel.Size = new Size(4, 22);
        this.StatusLabel.TextAlign = ContentAlignment.MiddleLeft;

        this.StatusDetailLabel.AutoSize = false;
        this.StatusDetailLabel.BorderSides = ToolStripStatusLabelBorderSides.All;
        this.StatusDetailLabel.BorderStyle = Border3DStyle.SunkenOuter;
        this.StatusDetailLabel.Margin = new Padding(0);
        this.StatusDetailLabel.Name = ResourceStrings.GetString(-782361574);
        this.StatusDetailLabel.Size = new Size(498, 22);
        this.StatusDetailLabel.Spring = true;
        this.StatusDetailLabel.TextAlign = ContentAlignment.MiddleLeft;

        this.ProgressBar.Name = ResourceStrings.GetString(-782351175);
        this.ProgressBar.Size = new Size(100, 16);
        this.ProgressBar.Style = ProgressBarStyle.Continuous;
        this.ProgressBar.Visible = false;

        this.ChannelGroup.BackColor = SystemColors.Control;
        this.ChannelGroup.Controls.Add(this.bypassRadio);
        this.ChannelGroup.Controls.Add(this.deconvolveRadio);
        this.ChannelGroup.Controls.Add(this.AutoMeasureLabel2);
        this.ChannelGroup.Controls.Add(this.loopbackCombo);
        this.ChannelGroup.Controls.Add(this.ReceiverCombo);
        this.ChannelGroup.Controls.Add(this.PreAverageUpDown);
        this.ChannelGroup.Controls.Add(this.PreAverageLabel);
        this.ChannelGroup.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.ChannelGroup.ForeColor = SystemColors.ControlText;
        this.ChannelGroup.Location = new Point(261, 7);
        this.ChannelGroup.Name = ResourceStrings.GetString(-782361547);
        this.ChannelGroup.Padding = new Padding(0);
        this.ChannelGroup.RightToLeft = RightToLeft.No;
        this.ChannelGroup.Size = new Size(152, 214);
        this.ChannelGroup.TabIndex = 5;
        this.ChannelGroup.TabStop = false;
        this.ChannelGroup.Text = ResourceStrings.GetString(-782337707);

        this.bypassRadio.Appearance = Appearance.Button;
        this.bypassRadio.CheckAlign = ContentAlignment.MiddleCenter;
        this.bypassRadio.Location = new Point(78, 23);
        this.bypassRadio.Name = ResourceStrings.GetString(-782361533);
        this.bypassRadio.Size = new Size(65, 22);
        this.bypassRadio.TabIndex = 16;
        this.bypassRadio.Text = ResourceStrings.GetString(-782343481);
        this.bypassRadio.TextAlign = ContentAlignment.MiddleCenter;
        this.bypassRadio.UseVisualStyleBackColor = true;
        this.bypassRadio.CheckedChanged += this.OnSkipDeconvChanged;

        this.deconvolveRadio.Appearance = Appearance.Button;
        this.deconvolveRadio.CheckAlign = ContentAlignment.MiddleCenter;
        this.deconvolveRadio.Checked = true;
        this.deconvolveRadio.Location = new Point(9, 23);
        this.deconvolveRadio.Name = ResourceStrings.GetString(-782361519);
        this.deconvolveRadio.Size = new Size(65, 22);
        this.deconvolveRadio.TabIndex = 15;
        this.deconvolveRadio.TabStop = true;
        this.deconvolveRadio.Text = ResourceStrings.GetString(-782361501);
        this.deconvolveRadio.TextAlign = ContentAlignment.MiddleCenter;
        this.deconvolveRadio.UseVisualStyleBackColor = true;
        this.deconvolveRadio.CheckedChanged += this.OnSpareEvent;

        this.AutoMeasureLabel2.AutoSize = true;
        this.AutoMeasureLabel2.BackColor = Color.Transparent;
        this.AutoMeasureLabel2.Cursor = Cursors.Default;
        this.AutoMeasureLabel2.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.AutoMeasureLabel2.ForeColor = SystemColors.ControlText;
        this.AutoMeasureLabel2.ImageAlign = ContentAlignment.MiddleRight;
        this.AutoMeasureLabel2.Location = new Point(11, 160);
        this.AutoMeasureLabel2.Name = ResourceStrings.GetString(-782361496);
        this.AutoMeasureLabel2.RightToLeft = RightToLeft.No;
        this.AutoMeasureLabel2.Size = new Size(72, 14);
        this.AutoMeasureLabel2.TabIndex = 49;
        this.AutoMeasureLabel2.Text = ResourceStrings.GetString(-782361722);
        this.AutoMeasureLabel2.TextAlign = ContentAlignment.MiddleRight;

        this.loopbackCombo.DropDownStyle = ComboBoxStyle.DropDownList;
        this.loopbackCombo.FormattingEnabled = true;
        this.loopbackCombo.Location = new Point(87, 156);
        this.loopbackCombo.Name = ResourceStrings.GetString(-782361707);
        this.loopbackCombo.Size = new Size(57, 22);
        this.loopbackCombo.TabIndex = 48;
        this.loopbackCombo.SelectedIndexChanged += (sender, args) =>
        {
            this.controller.Setup.LoopbackChannel = ((ListItemEx<short>)this.loopbackCombo.SelectedItem).ItemData;
        };

        this.PreAverageLabel.AutoSize = true;
        this.PreAverageLabel.BackColor = Color.Transparent;
        this.PreAverageLabel.Cursor = Cursors.Default;
        this.PreAverageLabel.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.PreAverageLabel.ForeColor = SystemColors.ControlText;
        this.PreAverageLabel.ImageAlign = ContentAlignment.MiddleRight;
        this.PreAverageLabel.Location = new Point(10, 186);
        this.PreAverageLabel.Name = ResourceStrings.GetString(-782361693);
        this.PreAverageLabel.RightToLeft = RightToLeft.No;
        this.PreAverageLabel.Size = new Size(72, 14);
        this.PreAverageLabel.TabIndex = 47;
        this.PreAverageLabel.Text = ResourceStrings.GetString(-782361677);
        this.PreAverageLabel.TextAlign = ContentAlignment.MiddleRight;

        this.StopStatusLabel.AutoSize = false;
        this.StopStatusLabel.BorderSides = ToolStripStatusLabelBorderSides.All;
        this.StopStatusLabel.BorderStyle = Border3DStyle.RaisedInner;
        this.StopStatusLabel.Enabled = false;
        this.StopStatusLabel.Margin = new Padding(0);
        this.StopStatusLabel.Name = ResourceStrings.GetString(-782361650);
        this.StopStatusLabel.Size = new Size(67, 22);
        this.StopStatusLabel.Click += this.OnStopRequested;

        this.StimulusLabelTitle.BackColor = Color.Transparent;
        this.StimulusLabelTitle.Cursor = Cursors.Default;
        this.StimulusLabelTitle.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.StimulusLabelTitle.ForeColor = SystemColors.ControlText;
        this.StimulusLabelTitle.Location = new Point(7, 104);
        this.StimulusLabelTitle.Name = ResourceStrings.GetString(-782361639);
        this.StimulusLabelTitle.RightToLeft = RightToLeft.No;
        this.StimulusLabelTitle.Size = new Size(55, 14);
        this.StimulusLabelTitle.TabIndex = 44;
        this.StimulusLabelTitle.Text = ResourceStrings.GetString(-782361612);
        this.StimulusLabelTitle.TextAlign = ContentAlignment.BottomLeft;

        this.volumeLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        this.volumeLabel.BackColor = Color.Transparent;
        this.volumeLabel.Cursor = Cursors.Default;
        this.volumeLabel.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.volumeLabel.ForeColor = SystemColors.ControlText;
        this.volumeLabel.Location = new Point(15, 173);
        this.volumeLabel.Name = ResourceStrings.GetString(-782361851);
        this.volumeLabel.RightToLeft = RightToLeft.No;
        this.volumeLabel.Size = new Size(35, 11);
        this.volumeLabel.TabIndex = 38;
        this.volumeLabel.Text = ResourceStrings.GetString(-782361836);
        this.volumeLabel.TextAlign = ContentAlignment.TopCenter;
        this.volumeLabel.Click += this.OnVolumeInputClick;

        this.StatusStrip.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.StatusStrip.Items.AddRange(new ToolStripItem[]
        {
            this.StopStatusLabel,
            this.ProgressBar,
            this.StatusDetailLabel,
            this.StatusLabel
        });
        this.StatusStrip.Location = new Point(0, 437);
        this.StatusStrip.Name = ResourceStrings.GetString(-782346299);
        this.StatusStrip.Size = new Size(584, 22);
        this.StatusStrip.SizingGrip = false;
        this.StatusStrip.TabIndex = 9;

        this.OpenSetupDialog.DefaultExt = ResourceStrings.GetString(-782351597);
        this.OpenSetupDialog.Filter = ResourceStrings.GetString(-782361832);

        this.SetupGroup.BackColor = SystemColors.Control;
        this.SetupGroup.Controls.Add(this.VolumeTrack);
        this.SetupGroup.Controls.Add(this.volumeLabel);
        this.SetupGroup.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.SetupGroup.ForeColor = SystemColors.ControlText;
        this.SetupGroup.Location = new Point(179, 16);
        this.SetupGroup.Name = ResourceStrings.GetString(-782361747);
        this.SetupGroup.Padding = new Padding(0);
        this.SetupGroup.RightToLeft = RightToLeft.No;
        this.SetupGroup.Size = new Size(65, 192);
        this.SetupGroup.TabIndex = 2;
        this.SetupGroup.TabStop = false;
        this.SetupGroup.Text = ResourceStrings.GetString(-782368688);

        this.IconImages.ImageStream = (ImageListStreamer)resources.GetObject(ResourceStrings.GetString(-782346573));
        this.IconImages.TransparentColor = Color.FromArgb(192, 192, 192);
        this.IconImages.Images.SetKeyName(0, ResourceStrings.GetString(-782361734));
        this.IconImages.Images.SetKeyName(1, ResourceStrings.GetString(-782361973));
        this.IconImages.Images.SetKeyName(2, ResourceStrings.GetString(-782361948));
        this.IconImages.Images.SetKeyName(3, ResourceStrings.GetString(-782361922));
        this.IconImages.Images.SetKeyName(4, ResourceStrings.GetString(-782361911));
        this.IconImages.Images.SetKeyName(5, ResourceStrings.GetString(-782361882));
        this.IconImages.Images.SetKeyName(6, ResourceStrings.GetString(-782361868));
        this.IconImages.Images.SetKeyName(7, ResourceStrings.GetString(-782362097));

        this.StateImages.ImageStream = (ImageListStreamer)resources.GetObject(ResourceStrings.GetString(-782346593));
        this.StateImages.TransparentColor = Color.FromArgb(192, 192, 192);
        this.StateImages.Images.SetKeyName(0, ResourceStrings.GetString(-782362078));
        this.StateImages.Images.SetKeyName(1, ResourceStrings.GetString(-782362061));
        this.StateImages.Images.SetKeyName(2, ResourceStrings.GetString(-782362036));
        this.StateImages.Images.SetKeyName(3, ResourceStrings.GetString(-782362010));
        this.StateImages.Images.SetKeyName(4, ResourceStrings.GetString(-782361999));
        this.StateImages.Images.SetKeyName(5, ResourceStrings.GetString(-782362226));
        this.StateImages.Images.SetKeyName(6, ResourceStrings.GetString(-782362212));
        this.StateImages.Images.SetKeyName(7, ResourceStrings.GetString(-782362185));

        this.ChannelGroup2.BackColor = SystemColors.Control;
        this.ChannelGroup2.Controls.Add(this.SaveAsButton);
        this.ChannelGroup2.Controls.Add(this.PlayButton);
        this.ChannelGroup2.Controls.Add(this.SetupGroup);
        this.ChannelGroup2.Controls.Add(this.ProcessGroup);
        this.ChannelGroup2.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.ChannelGroup2.ForeColor = SystemColors.ControlText;
        this.ChannelGroup2.Location = new Point(4, 7);
        this.ChannelGroup2.Name = ResourceStrings.GetString(-782362166);
        this.ChannelGroup2.Padding = new Padding(0);
        this.ChannelGroup2.RightToLeft = RightToLeft.No;
        this.ChannelGroup2.Size = new Size(251, 214);
        this.ChannelGroup2.TabIndex = 4;
        this.ChannelGroup2.TabStop = false;
        this.ChannelGroup2.Text = ResourceStrings.GetString(-782362150);

        this.ProcessGroup.BackColor = SystemColors.Control;
        this.ProcessGroup.Controls.Add(this.ignoreCheck);
        this.ProcessGroup.Controls.Add(this.StimulusFileLabel);
        this.ProcessGroup.Controls.Add(this.BrowseStimulusButton);
        this.ProcessGroup.Controls.Add(this.LengthCombo);
        this.ProcessGroup.Controls.Add(this.StimulusLabelTitle);
        this.ProcessGroup.Controls.Add(this.FilterCombo);
        this.ProcessGroup.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.ProcessGroup.ForeColor = SystemColors.ControlText;
        this.ProcessGroup.Location = new Point(8, 16);
        this.ProcessGroup.Name = ResourceStrings.GetString(-782362129);
        this.ProcessGroup.Padding = new Padding(0);
        this.ProcessGroup.RightToLeft = RightToLeft.No;
        this.ProcessGroup.Size = new Size(165, 154);
        this.ProcessGroup.TabIndex = 0;
        this.ProcessGroup.TabStop = false;
        this.ProcessGroup.Text = ResourceStrings.GetString(-782343481);

        this.ignoreCheck.AutoSize = true;
        this.ignoreCheck.Location = new Point(10, 78);
        this.ignoreCheck.Name = ResourceStrings.GetString(-782343751);
        this.ignoreCheck.Size = new Size(78, 18);
        this.ignoreCheck.TabIndex = 45;
        this.ignoreCheck.Text = ResourceStrings.GetString(-782343725);
        this.ignoreCheck.UseVisualStyleBackColor = true;
        this.ignoreCheck.CheckedChanged += (sender, args) =>
        {
            try
            {
                this.controller.Setup.Intermittent = this.ignoreCheck.Checked;
                this.ApplySetupState();
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        };

        this.StimulusFileLabel.BorderStyle = BorderStyle.FixedSingle;
        this.StimulusFileLabel.Enabled = false;
        this.StimulusFileLabel.Location = new Point(40, 47);
        this.StimulusFileLabel.Name = ResourceStrings.GetString(-782362113);
        this.StimulusFileLabel.Size = new Size(115, 23);
        this.StimulusFileLabel.TabIndex = 4;
        this.StimulusFileLabel.Text = ResourceStrings.GetString(-782362367);
        this.StimulusFileLabel.TextAlign = ContentAlignment.MiddleCenter;

        this.refreshTimer.Interval = 200;
        this.refreshTimer.Tick += (sender, args) =>
        {
            try
            {
                var parts = this.refreshTimer.Tag.ToString().Split('$');
                if (parts.Length == 2)
                {
                    var started = DateTime.FromBinary(long.Parse(parts[0]));
                    var duration = float.Parse(parts[1]);
                    var elapsed = (float)DateTime.Now.Subtract(started).TotalSeconds;
                    var percent = (short)(100f * elapsed / duration);
                    if (percent > this.ProgressBar.Maximum)
                    {
                        this.refreshTimer.Enabled = false;
                    }
                    else
                    {
                        WinFormSupport.UpdateProgressBar(this.ProgressBar, percent);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        };

        this.ListImages.ImageStream = (ImageListStreamer)resources.GetObject(ResourceStrings.GetString(-782346480));
        this.ListImages.TransparentColor = Color.FromArgb(192, 192, 192);
        this.ListImages.Images.SetKeyName(0, ResourceStrings.GetString(-782362337));
        this.ListImages.Images.SetKeyName(1, ResourceStrings.GetString(-782362324));
        this.ListImages.Images.SetKeyName(2, ResourceStrings.GetString(-782362311));
        this.ListImages.Images.SetKeyName(3, ResourceStrings.GetString(-782362285));
        this.ListImages.Images.SetKeyName(4, ResourceStrings.GetString(-782362262));
        this.ListImages.Images.SetKeyName(5, ResourceStrings.GetString(-782362245));
        this.ListImages.Images.SetKeyName(6, ResourceStrings.GetString(-782362487));
        this.ListImages.Images.SetKeyName(7, ResourceStrings.GetString(-782362464));

        this.logoBox.BackColor = Color.Red;
        this.logoBox.Location = new Point(522, 104);
        this.logoBox.Name = ResourceStrings.GetString(-782362425);
        this.logoBox.Size = new Size(11, 11);
        this.logoBox.TabIndex = 11;
        this.logoBox.TabStop = false;
        this.logoBox.Visible = false;

        this.MicGroup.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.MicGroup.Controls.Add(this.MicButtonPanel);
        this.MicGroup.Location = new Point(570, 7);
        this.MicGroup.Name = ResourceStrings.GetString(-782362410);
        this.MicGroup.Size = new Size(10, 422);
        this.MicGroup.TabIndex = 12;
        this.MicGroup.TabStop = false;
        this.MicGroup.Text = ResourceStrings.GetString(-782338620);
        this.MicGroup.Visible = false;

        this.MicButtonPanel.Dock = DockStyle.Fill;
        this.MicButtonPanel.Location = new Point(3, 16);
        this.MicButtonPanel.Name = ResourceStrings.GetString(-782362406);
        this.MicButtonPanel.Size = new Size(4, 403);
        this.MicButtonPanel.TabIndex = 0;
        this.MicButtonPanel.Click += (sender, args) =>
        {
            this.controller.UpdateVuOptions();
        };

        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(584, 459);
        this.Controls.Add(this.MicGroup);
        this.Controls.Add(this.logoBox);
        this.Controls.Add(this.AdvancedButton);
        this.Controls.Add(this.MainTabs);
        this.Controls.Add(this.ChannelGroup);
        this.Controls.Add(this.StatusStrip);
        this.Controls.Add(this.OpenButton);
        this.Controls.Add(this.ResetButton);
        this.Controls.Add(this.CloseButton);
        this.Controls.Add(this.CancelButton);
        this.Controls.Add(this.ChannelGroup2);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.HelpProvider.SetHelpKeyword(this, ResourceStrings.GetString(-782362390));
        this.HelpProvider.SetHelpNavigator(this, HelpNavigator.Topic);
        this.Icon = (Icon)resources.GetObject(ResourceStrings.GetString(-782348694));
        this.KeyPreview = true;
        this.MaximizeBox = false;
        this.Name = ResourceStrings.GetString(-782362612);
        this.HelpProvider.SetShowHelp(this, true);
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = ResourceStrings.GetString(-782362595);
        this.Activated += (sender, args) =>
        {
            try
            {
                if (this.controller == null)
                {
                    return;
                }
                if (this.controller.ProjectForm != null)
                {
                    if (!this.controller.ProjectForm.IsClosing())
                    {
                        this.controller.ProjectForm.Activate();
                    }
                    this.controller.ProjectForm = null;
                }
            }
            catch
            {
            }
        };
        this.FormClosing += this.OnFormClosing;
        this.FormClosed += this.OnFormClosed;
        this.Load += (sender, args) =>
        {
            this.tabHelper = new TabControlHelper(this.MainTabs);
            this.tabHelper.HidePage(this.SaveTab);
            this.ChannelGrid.RowPostPaint += this.PaintRowHeader;
            this.AttachController(null);
        };
        this.KeyDown += this.OnSetupKeyDown;
        this.KeyUp += this.OnSetupKeyUp;

        ((ISupportInitialize)this.PreAverageUpDown).EndInit();
        ((ISupportInitialize)this.VolumeTrack).EndInit();
        ((ISupportInitialize)this.AngleUpDown).EndInit();
        ((ISupportInitialize)this.ReceiverNoUpDown).EndInit();
        ((ISupportInitialize)this.SourceNoUpDown).EndInit();
        this.SetupTab.ResumeLayout(false);
        this.SetupTab.PerformLayout();
        this.MainTabs.ResumeLayout(false);
        this.PresetsTab.ResumeLayout(false);
        this.PresetsTab.PerformLayout();
        this.GridTab.ResumeLayout(false);
        ((ISupportInitialize)this.ChannelGrid).EndInit();
        this.gridContextMenu.ResumeLayout(false);
        this.SaveTab.ResumeLayout(false);
        this.FolderTab.ResumeLayout(false);
        this.FolderTab.PerformLayout();
        this.EnvironmentTab.ResumeLayout(false);
        this.EnvironmentTab.PerformLayout();
        this.RecorderTab.ResumeLayout(false);
        this.RecorderTab.PerformLayout();
        this.MicrophoneTab.ResumeLayout(false);
        this.MicrophoneTab.PerformLayout();
        this.CalibrationTab.ResumeLayout(false);
        this.CalibrationTab.PerformLayout();
        this.ChannelGroup.ResumeLayout(false);
        this.ChannelGroup.PerformLayout();
        this.StatusStrip.ResumeLayout(false);
        this.StatusStrip.PerformLayout();
        this.SetupGroup.ResumeLayout(false);
        this.ChannelGroup2.ResumeLayout(false);
        this.ProcessGroup.ResumeLayout(false);
        this.ProcessGroup.PerformLayout();
        ((ISupportInitialize)this.logoBox).EndInit();
        this.MicGroup.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
