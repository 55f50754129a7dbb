using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

using IxvoRix;
using PrideRia;
using PrideRia.App;
using PrideRia.Services;

internal sealed partial class AudioParamsForm : System.Windows.Forms.Form
{
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AudioParamsForm));
		this.HelpTooltip = new System.Windows.Forms.ToolTip(this.components);
		this.SerialBox = new System.Windows.Forms.TextBox();
		this.LabelBox = new System.Windows.Forms.TextBox();
		this.OperatorBox = new System.Windows.Forms.TextBox();
		this.PositionBox = new System.Windows.Forms.TextBox();
		this.ProjectBox = new System.Windows.Forms.TextBox();
		this.InternalValue1Box = new System.Windows.Forms.TextBox();
		this.InternalValue2Box = new System.Windows.Forms.TextBox();
		this.InternalValue3Box = new System.Windows.Forms.TextBox();
		this.ZBox = new System.Windows.Forms.TextBox();
		this.YBox = new System.Windows.Forms.TextBox();
		this.XBox = new System.Windows.Forms.TextBox();
		this.TemperatureBox = new System.Windows.Forms.TextBox();
		this.HumidityBox = new System.Windows.Forms.TextBox();
		this.PressureBox = new System.Windows.Forms.TextBox();
		this.RotationBox = new System.Windows.Forms.TextBox();
		this.ReceiverNoBox = new System.Windows.Forms.TextBox();
		this.SourceNoBox = new System.Windows.Forms.TextBox();
		this.ProbeDistanceBox = new System.Windows.Forms.TextBox();
		this.SourceFieldBox1 = new System.Windows.Forms.TextBox();
		this.SourceFieldBox2 = new System.Windows.Forms.TextBox();
		this.SourceFieldBox3 = new System.Windows.Forms.TextBox();
		this.SourceFieldBox4 = new System.Windows.Forms.TextBox();
		this.SourceFieldBox5 = new System.Windows.Forms.TextBox();
		this.SourceFieldBox6 = new System.Windows.Forms.TextBox();
		this.SourceFieldBox7 = new System.Windows.Forms.TextBox();
		this.LevelBox1 = new System.Windows.Forms.TextBox();
		this.LevelBox2 = new System.Windows.Forms.TextBox();
		this.LevelBox3 = new System.Windows.Forms.TextBox();
		this.LevelBox4 = new System.Windows.Forms.TextBox();
		this.LevelBox5 = new System.Windows.Forms.TextBox();
		this.LevelBox6 = new System.Windows.Forms.TextBox();
		this.LevelBox7 = new System.Windows.Forms.TextBox();
		this.CalibrationBox01 = new System.Windows.Forms.TextBox();
		this.CalibrationBox02 = new System.Windows.Forms.TextBox();
		this.CalibrationBox03 = new System.Windows.Forms.TextBox();
		this.CalibrationBox04 = new System.Windows.Forms.TextBox();
		this.CalibrationBox05 = new System.Windows.Forms.TextBox();
		this.CalibrationBox06 = new System.Windows.Forms.TextBox();
		this.CalibrationBox07 = new System.Windows.Forms.TextBox();
		this.CalibrationBox08 = new System.Windows.Forms.TextBox();
		this.CalibrationBox09 = new System.Windows.Forms.TextBox();
		this.CalibrationBox10 = new System.Windows.Forms.TextBox();
		this.CalibrationBox11 = new System.Windows.Forms.TextBox();
		this.CalibrationBox12 = new System.Windows.Forms.TextBox();
		this.CalibrationBox13 = new System.Windows.Forms.TextBox();
		this.CalibrationBox14 = new System.Windows.Forms.TextBox();
		this.InfoHeaderLabel = new System.Windows.Forms.Label();
		this.InfoSubHeaderLabel = new System.Windows.Forms.Label();
		this.MainTabs = new System.Windows.Forms.TabControl();
		this.ChannelTab = new System.Windows.Forms.TabPage();
		this.LevelCalibrationCombo = new System.Windows.Forms.ComboBox();
		this.LevelCalibrationLabel = new System.Windows.Forms.Label();
		this.SystemCalibrationBox = new System.Windows.Forms.ComboBox();
		this.Caption01 = new System.Windows.Forms.Label();
		this.Caption02 = new System.Windows.Forms.Label();
		this.Caption03 = new System.Windows.Forms.Label();
		this.Caption04 = new System.Windows.Forms.Label();
		this.Caption05 = new System.Windows.Forms.Label();
		this.Caption06 = new System.Windows.Forms.Label();
		this.Caption07 = new System.Windows.Forms.Label();
		this.Caption08 = new System.Windows.Forms.Label();
		this.Caption09 = new System.Windows.Forms.Label();
		this.Caption10 = new System.Windows.Forms.Label();
		this.PositionTab = new System.Windows.Forms.TabPage();
		this.SourceGroup = new System.Windows.Forms.GroupBox();
		this.CalibrateButton = new System.Windows.Forms.Button();
		this.ResetLevelButton = new System.Windows.Forms.Button();
		this.CalibrationGroup = new System.Windows.Forms.GroupBox();
		this.LevelEnabledCheck = new System.Windows.Forms.CheckBox();
		this.StimulusHintLabel = new System.Windows.Forms.Label();
		this.ReceiverHintLabel = new System.Windows.Forms.Label();
		this.CalibrationLabel1 = new System.Windows.Forms.Label();
		this.CalibrationLabel2 = new System.Windows.Forms.Label();
		this.CalibrationLabel3 = new System.Windows.Forms.Label();
		this.CalibrationLabel4 = new System.Windows.Forms.Label();
		this.CalibrationLabel5 = new System.Windows.Forms.Label();
		this.CalibrationLabel6 = new System.Windows.Forms.Label();
		this.CalibrationLabel7 = new System.Windows.Forms.Label();
		this.ReceiverGroup = new System.Windows.Forms.GroupBox();
		this.LevelHintLabel = new System.Windows.Forms.Label();
		this.LevelHintLabel2 = new System.Windows.Forms.Label();
		this.LevelOverrideCheck = new System.Windows.Forms.CheckBox();
		this.ResponseTab = new System.Windows.Forms.TabPage();
		this.Caption11 = new System.Windows.Forms.Label();
		this.Caption12 = new System.Windows.Forms.Label();
		this.Caption13 = new System.Windows.Forms.Label();
		this.Caption14 = new System.Windows.Forms.Label();
		this.Caption15 = new System.Windows.Forms.Label();
		this.Caption16 = new System.Windows.Forms.Label();
		this.GeneralTab = new System.Windows.Forms.TabPage();
		this.GeneralFieldLabel1 = new System.Windows.Forms.Label();
		this.GeneralFieldLabel2 = new System.Windows.Forms.Label();
		this.GeneralFieldLabel3 = new System.Windows.Forms.Label();
		this.GeneralFieldLabel4 = new System.Windows.Forms.Label();
		this.SpectrumTab = new System.Windows.Forms.TabPage();
		this.Caption22 = new System.Windows.Forms.Label();
		this.Caption23 = new System.Windows.Forms.Label();
		this.Caption24 = new System.Windows.Forms.Label();
		this.ZLabel = new System.Windows.Forms.Label();
		this.YLabel = new System.Windows.Forms.Label();
		this.XLabel = new System.Windows.Forms.Label();
		this.Caption19 = new System.Windows.Forms.Label();
		this.Caption20 = new System.Windows.Forms.Label();
		this.Caption21 = new System.Windows.Forms.Label();
		this.DetailsTab = new System.Windows.Forms.TabPage();
		this.AutoCalibrateCheck = new System.Windows.Forms.CheckBox();
		this.MeasurementLabel2 = new System.Windows.Forms.Label();
		this.MeasurementLabel3 = new System.Windows.Forms.Label();
		this.SpectrumLabel1 = new System.Windows.Forms.Label();
		this.SpectrumLabel2 = new System.Windows.Forms.Label();
		this.MeasurementTypeCombo = new System.Windows.Forms.ComboBox();
		this.MeasurementLabel1 = new System.Windows.Forms.Label();
		this.NoCalibrationLabel = new System.Windows.Forms.Label();
		this.SourceFieldLabel1 = new System.Windows.Forms.Label();
		this.SourceFieldLabel2 = new System.Windows.Forms.Label();
		this.SourceFieldLabel3 = new System.Windows.Forms.Label();
		this.ProbeDistanceLabel = new System.Windows.Forms.Label();
		this.ReceiverTypeCombo = new System.Windows.Forms.ComboBox();
		this.Caption17 = new System.Windows.Forms.Label();
		this.Caption18 = new System.Windows.Forms.Label();
		this.DetailLabel1 = new System.Windows.Forms.Label();
		this.DetailLabel2 = new System.Windows.Forms.Label();
		this.DetailLabel3 = new System.Windows.Forms.Label();
		this.DetailLabel4 = new System.Windows.Forms.Label();
		this.DetailLabel5 = new System.Windows.Forms.Label();
		this.DetailLabel6 = new System.Windows.Forms.Label();
		this.DetailLabel7 = new System.Windows.Forms.Label();
		this.DetailLabel8 = new System.Windows.Forms.Label();
		this.DetailLabel9 = new System.Windows.Forms.Label();
		this.DetailLabel10 = new System.Windows.Forms.Label();
		this.DetailLabel11 = new System.Windows.Forms.Label();
		this.DetailLabel12 = new System.Windows.Forms.Label();
		this.DetailLabel13 = new System.Windows.Forms.Label();
		this.DetailLabel14 = new System.Windows.Forms.Label();
		this.DetailLabel15 = new System.Windows.Forms.Label();
		this.DetailLabel16 = new System.Windows.Forms.Label();
		this.LevelTab = new System.Windows.Forms.TabPage();
		this.SpectrumGroup = new System.Windows.Forms.GroupBox();
		this.SpectrumEnabledCheck = new System.Windows.Forms.CheckBox();
		this.SpectrumAutoCheck = new System.Windows.Forms.CheckBox();
		this.SpectrumButton = new System.Windows.Forms.Button();
		this.LevelGroup = new System.Windows.Forms.GroupBox();
		this.FilterNoteLabel1 = new System.Windows.Forms.Label();
		this.FilterNoteLabel2 = new System.Windows.Forms.Label();
		this.LevelOffsetBox1 = new System.Windows.Forms.TextBox();
		this.LevelOffsetBox2 = new System.Windows.Forms.TextBox();
		this.LevelOffsetLabel1 = new System.Windows.Forms.Label();
		this.LevelOffsetLabel2 = new System.Windows.Forms.Label();
		this.FilterGroup = new System.Windows.Forms.GroupBox();
		this.FilterNoteLabel3 = new System.Windows.Forms.Label();
		this.FilterHintLabel = new System.Windows.Forms.Label();
		this.FilterBox1 = new System.Windows.Forms.TextBox();
		this.FilterBox2 = new System.Windows.Forms.TextBox();
		this.FilterBox3 = new System.Windows.Forms.TextBox();
		this.FilterBox4 = new System.Windows.Forms.TextBox();
		this.FilterBox5 = new System.Windows.Forms.TextBox();
		this.FilterBox6 = new System.Windows.Forms.TextBox();
		this.FilterLabel1 = new System.Windows.Forms.Label();
		this.FilterLabel2 = new System.Windows.Forms.Label();
		this.FilterLabel3 = new System.Windows.Forms.Label();
		this.FilterLabel4 = new System.Windows.Forms.Label();
		this.FilterLabel5 = new System.Windows.Forms.Label();
		this.FilterLabel6 = new System.Windows.Forms.Label();
		this.CloseButton = new System.Windows.Forms.Button();
		this.ApplyButton = new System.Windows.Forms.Button();
		this.OkButton = new System.Windows.Forms.Button();
		this.ContextHelp = new System.Windows.Forms.HelpProvider();
		this.ValidationErrors = new System.Windows.Forms.ErrorProvider(this.components);
		this.MainTabs.SuspendLayout();
		this.ChannelTab.SuspendLayout();
		this.PositionTab.SuspendLayout();
		this.SourceGroup.SuspendLayout();
		this.CalibrationGroup.SuspendLayout();
		this.ReceiverGroup.SuspendLayout();
		this.ResponseTab.SuspendLayout();
		this.GeneralTab.SuspendLayout();
		this.SpectrumTab.SuspendLayout();
		this.DetailsTab.SuspendLayout();
		this.LevelTab.SuspendLayout();
		this.SpectrumGroup.SuspendLayout();
		this.LevelGroup.SuspendLayout();
		this.FilterGroup.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.ValidationErrors)).BeginInit();
		this.SuspendLayout();
		//
		//SerialBox
		//
		this.SerialBox.AcceptsReturn = true;
		this.SerialBox.BackColor = System.Drawing.SystemColors.Window;
		this.SerialBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.SerialBox.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.SerialBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.SerialBox.ForeColor = System.Drawing.SystemColors.WindowText;
		this.SerialBox.Location = new System.Drawing.Point(83, 130);
		this.SerialBox.MaxLength = 255;
		this.SerialBox.Multiline = true;
		this.SerialBox.Name = ResourceStrings.GetString(-782339965);
		this.SerialBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.SerialBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
		this.SerialBox.Size = new System.Drawing.Size(324, 165);
		this.SerialBox.TabIndex = 4;
		this.HelpTooltip.SetToolTip(this.SerialBox, ResourceStrings.GetString(-782339951));
		this.SerialBox.Enter += OnTextBoxEnter;
		//
		//LabelBox
		//
		this.LabelBox.AcceptsReturn = true;
		this.LabelBox.BackColor = System.Drawing.SystemColors.Window;
		this.LabelBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.LabelBox.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.LabelBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.LabelBox.ForeColor = System.Drawing.SystemColors.WindowText;
		this.LabelBox.Location = new System.Drawing.Point(83, 104);
		this.LabelBox.MaxLength = 0;
		this.LabelBox.Name = ResourceStrings.GetString(-782339931);
		this.LabelBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.LabelBox.Size = new System.Drawing.Size(200, 20);
		this.LabelBox.TabIndex = 3;
		this.HelpTooltip.SetToolTip(this.LabelBox, ResourceStrings.GetString(-782339920));
		this.LabelBox.Enter += OnTextBoxEnter;
		//
		//OperatorBox
		//
		this.OperatorBox.AcceptsReturn = true;
		this.OperatorBox.BackColor = System.Drawing.SystemColors.Window;
		this.OperatorBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.OperatorBox.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.OperatorBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.OperatorBox.ForeColor = System.Drawing.SystemColors.WindowText;
		this.OperatorBox.Location = new System.Drawing.Point(83, 78);
		this.OperatorBox.MaxLength = 0;
		this.OperatorBox.Name = ResourceStrings.GetString(-782339893);
		this.OperatorBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.OperatorBox.Size = new System.Drawing.Size(200, 20);
		this.OperatorBox.TabIndex = 2;
		this.HelpTooltip.SetToolTip(this.OperatorBox, ResourceStrings.GetString(-782339879));
		this.OperatorBox.Enter += OnTextBoxEnter;
		//
		//PositionBox
		//
		this.PositionBox.AcceptsReturn = true;
		this.PositionBox.BackColor = System.Drawing.SystemColors.Window;
		this.PositionBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.PositionBox.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.PositionBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.PositionBox.ForeColor = System.Drawing.SystemColors.WindowText;
		this.PositionBox.Location = new System.Drawing.Point(83, 52);
		this.PositionBox.MaxLength = 0;
		this.PositionBox.Name = ResourceStrings.GetString(-782367304);
		this.PositionBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.PositionBox.Size = new System.Drawing.Size(200, 20);
		this.PositionBox.TabIndex = 1;
		this.HelpTooltip.SetToolTip(this.PositionBox, ResourceStrings.GetString(-782366184));
		this.PositionBox.Enter += OnTextBoxEnter;
		//
		//ProjectBox
		//
		this.ProjectBox.AcceptsReturn = true;
		this.ProjectBox.BackColor = System.Drawing.SystemColors.Window;
		this.ProjectBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.ProjectBox.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.ProjectBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.ProjectBox.ForeColor = System.Drawing.SystemColors.WindowText;
		this.ProjectBox.Location = new System.Drawing.Point(83, 26);
		this.ProjectBox.MaxLength = 0;
		this.ProjectBox.Name = ResourceStrings.GetString(-782367274);
		this.ProjectBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.ProjectBox.Size = new System.Drawing.Size(200, 20);
		this.ProjectBox.TabIndex = 0;
		this.HelpTooltip.SetToolTip(this.ProjectBox, ResourceStrings.GetString(-782367257));
		this.ProjectBox.Enter += OnTextBoxEnter;
		//
		//InternalValue1Box
		//
		this.InternalValue1Box.AcceptsReturn = true;
		this.InternalValue1Box.BackColor = System.Drawing.SystemColors.Window;
		this.InternalValue1Box.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.InternalValue1Box.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.InternalValue1Box.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.InternalValue1Box.ForeColor = System.Drawing.SystemColors.WindowText;
		this.InternalValue1Box.Location = new System.Drawing.Point(187, 81);
		this.InternalValue1Box.MaxLength = 0;
		this.InternalValue1Box.Name = ResourceStrings.GetString(-782322440);
		this.InternalValue1Box.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.InternalValue1Box.Size = new System.Drawing.Size(58, 20);
		this.InternalValue1Box.TabIndex = 0;
		this.InternalValue1Box.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.HelpTooltip.SetToolTip(this.InternalValue1Box, ResourceStrings.GetString(-782367257));
		this.InternalValue1Box.Enter += OnTextBoxEnter;
		//
		//InternalValue2Box
		//
		this.InternalValue2Box.AcceptsReturn = true;
		this.InternalValue2Box.BackColor = System.Drawing.SystemColors.Window;
		this.InternalValue2Box.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.InternalValue2Box.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.InternalValue2Box.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.InternalValue2Box.ForeColor = System.Drawing.SystemColors.WindowText;
		this.InternalValue2Box.Location = new System.Drawing.Point(187, 107);
		this.InternalValue2Box.MaxLength = 0;
		this.InternalValue2Box.Name = ResourceStrings.GetString(-782322668);
		this.InternalValue2Box.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.InternalValue2Box.Size = new System.Drawing.Size(58, 20);
		this.InternalValue2Box.TabIndex = 1;
		this.InternalValue2Box.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.HelpTooltip.SetToolTip(this.InternalValue2Box, ResourceStrings.GetString(-782367257));
		this.InternalValue2Box.Enter += OnTextBoxEnter;
		//
		//InternalValue3Box
		//
		this.InternalValue3Box.AcceptsReturn = true;
		this.InternalValue3Box.BackColor = System.Drawing.SystemColors.Window;
		this.InternalValue3Box.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.InternalValue3Box.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.InternalValue3Box.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.InternalValue3Box.ForeColor = System.Drawing.SystemColors.WindowText;
		this.InternalValue3Box.Location = new System.Drawing.Point(187, 133);
		this.InternalValue3Box.MaxLength = 0;
		this.InternalValue3Box.Name = ResourceStrings.GetString(-782322656);
		this.InternalValue3Box.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.InternalValue3Box.Size = new System.Drawing.Size(58, 20);
		this.InternalValue3Box.TabIndex = 2;
		this.InternalValue3Box.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.HelpTooltip.SetToolTip(this.InternalValue3Box, ResourceStrings.GetString(-782367257));
		this.InternalValue3Box.Enter += OnTextBoxEnter;
		//
		//ZBox
		//
		this.ZBox.AcceptsReturn = true;
		this.ZBox.BackColor = System.Drawing.SystemColors.Window;
		this.ZBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.ZBox.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.ZBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.ZBox.ForeColor = System.Drawing.SystemColors.WindowText;
		this.ZBox.Location = new System.Drawing.Point(262, 103);
		this.ZBox.MaxLength = 0;
		this.ZBox.Name = ResourceStrings.GetString(-782366143);
		this.ZBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.ZBox.Size = new System.Drawing.Size(67, 20);
		this.ZBox.TabIndex = 5;
		this.ZBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.HelpTooltip.SetToolTip(this.ZBox, ResourceStrings.GetString(-782366184));
		this.ZBox.Enter += OnTextBoxEnter;
		//
		//YBox
		//
		this.YBox.AcceptsReturn = true;
		this.YBox.BackColor = System.Drawing.SystemColors.Window;
		this.YBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.YBox.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.YBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.YBox.ForeColor = System.Drawing.SystemColors.WindowText;
		this.YBox.Location = new System.Drawing.Point(262, 77);
		this.YBox.MaxLength = 0;
		this.YBox.Name = ResourceStrings.GetString(-782366145);
		this.YBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.YBox.Size = new System.Drawing.Size(67, 20);
		this.YBox.TabIndex = 4;
		this.YBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.HelpTooltip.SetToolTip(this.YBox, ResourceStrings.GetString(-782366184));
		this.YBox.Enter += OnTextBoxEnter;
		//
		//XBox
		//
		this.XBox.AcceptsReturn = true;
		this.XBox.BackColor = System.Drawing.SystemColors.Window;
		this.XBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.XBox.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.XBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.XBox.ForeColor = System.Drawing.SystemColors.WindowText;
		this.XBox.Location = new System.Drawing.Point(262, 51);
		this.XBox.MaxLength = 0;
		this.XBox.Name = ResourceStrings.GetString(-782366186);
		this.XBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.XBox.Size = new System.Drawing.Size(67, 20);
		this.XBox.TabIndex = 3;
		this.XBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.HelpTooltip.SetToolTip(this.XBox, ResourceStrings.GetString(-782366184));
		this.XBox.Enter += OnTextBoxEnter;
		//
		//TemperatureBox
		//
		this.TemperatureBox.AcceptsReturn = true;
		this.TemperatureBox.BackColor = System.Drawing.SystemColors.Window;
		this.TemperatureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.TemperatureBox.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.TemperatureBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.TemperatureBox.ForeColor = System.Drawing.SystemColors.WindowText;
		this.TemperatureBox.Location = new System.Drawing.Point(189, 67);
		this.TemperatureBox.MaxLength = 0;
		this.TemperatureBox.Name = ResourceStrings.GetString(-782339781);
		this.TemperatureBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.TemperatureBox.Size = new System.Drawing.Size(58, 20);
		this.TemperatureBox.TabIndex = 0;
		this.TemperatureBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.HelpTooltip.SetToolTip(this.TemperatureBox, ResourceStrings.GetString(-782367257));
		this.TemperatureBox.Enter += OnTextBoxEnter;
		//
		//HumidityBox
		//
		this.HumidityBox.AcceptsReturn = true;
		this.HumidityBox.BackColor = System.Drawing.SystemColors.Window;
		this.HumidityBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.HumidityBox.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.HumidityBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.HumidityBox.ForeColor = System.Drawing.SystemColors.WindowText;
		this.HumidityBox.Location = new System.Drawing.Point(189, 93);
		this.HumidityBox.MaxLength = 0;
		this.HumidityBox.Name = ResourceStrings.GetString(-782339634);
		this.HumidityBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.HumidityBox.Size = new System.Drawing.Size(58, 20);
		this.HumidityBox.TabIndex = 1;
		this.HumidityBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.HelpTooltip.SetToolTip(this.HumidityBox, ResourceStrings.GetString(-782367257));
		this.HumidityBox.Enter += OnTextBoxEnter;
		//
		//PressureBox
		//
		this.PressureBox.AcceptsReturn = true;
		this.PressureBox.BackColor = System.Drawing.SystemColors.Window;
		this.PressureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.PressureBox.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.PressureBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.PressureBox.ForeColor = System.Drawing.SystemColors.WindowText;
		this.PressureBox.Location = new System.Drawing.Point(189, 119);
		this.PressureBox.MaxLength = 0;
		this.PressureBox.Name = ResourceStrings.GetString(-782339837);
		this.PressureBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.PressureBox.Size = new System.Drawing.Size(58, 20);
		this.PressureBox.TabIndex = 2;
		this.PressureBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.HelpTooltip.SetToolTip(this.PressureBox, ResourceStrings.GetString(-782367257));
		this.PressureBox.Enter += OnTextBoxEnter;
		//
		//RotationBox
		//
		this.RotationBox.AcceptsReturn = true;
		this.RotationBox.BackColor = System.Drawing.SystemColors.Window;
		this.RotationBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.RotationBox.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.RotationBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.RotationBox.ForeColor = System.Drawing.SystemColors.WindowText;
		this.RotationBox.Location = new System.Drawing.Point(110, 103);
		this.RotationBox.MaxLength = 0;
		this.RotationBox.Name = ResourceStrings.GetString(-782322628);
		this.RotationBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.RotationBox.Size = new System.Drawing.Size(67, 20);
		this.RotationBox.TabIndex = 2;
		this.RotationBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.HelpTooltip.SetToolTip(this.RotationBox, ResourceStrings.GetString(-782366184));
		this.RotationBox.Enter += OnTextBoxEnter;
		//
		//ReceiverNoBox
		//
		this.ReceiverNoBox.AcceptsReturn = true;
		this.ReceiverNoBox.BackColor = System.Drawing.SystemColors.Window;
		this.ReceiverNoBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.ReceiverNoBox.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.ReceiverNoBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.ReceiverNoBox.ForeColor = System.Drawing.SystemColors.WindowText;
		this.ReceiverNoBox.Location = new System.Drawing.Point(110, 77);
		this.ReceiverNoBox.MaxLength = 0;
		this.ReceiverNoBox.Name = ResourceStrings.GetString(-782322614);
		this.ReceiverNoBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.ReceiverNoBox.Size = new System.Drawing.Size(67, 20);
		this.ReceiverNoBox.TabIndex = 1;
		this.ReceiverNoBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.HelpTooltip.SetToolTip(this.ReceiverNoBox, ResourceStrings.GetString(-782366184));
		this.ReceiverNoBox.Enter += OnTextBoxEnter;
		//
		//SourceNoBox
		//
		this.SourceNoBox.AcceptsReturn = true;
		this.SourceNoBox.BackColor = System.Drawing.SystemColors.Window;
		this.SourceNoBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.SourceNoBox.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.SourceNoBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.SourceNoBox.ForeColor = System.Drawing.SystemColors.WindowText;
		this.SourceNoBox.Location = new System.Drawing.Point(110, 51);
		this.SourceNoBox.MaxLength = 0;
		this.SourceNoBox.Name = ResourceStrings.GetString(-782322586);
		this.SourceNoBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.SourceNoBox.Size = new System.Drawing.Size(67, 20);
		this.SourceNoBox.TabIndex = 0;
		this.SourceNoBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.HelpTooltip.SetToolTip(this.SourceNoBox, ResourceStrings.GetString(-782366184));
		this.SourceNoBox.Enter += OnTextBoxEnter;
		//
		//ProbeDistanceBox
		//
		this.ProbeDistanceBox.AcceptsReturn = true;
		this.ProbeDistanceBox.BackColor = System.Drawing.SystemColors.Window;
		this.ProbeDistanceBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.ProbeDistanceBox.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.ProbeDistanceBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.ProbeDistanceBox.ForeColor = System.Drawing.SystemColors.WindowText;
		this.ProbeDistanceBox.Location = new System.Drawing.Point(140, 265);
		this.ProbeDistanceBox.MaxLength = 0;
		this.ProbeDistanceBox.Name = ResourceStrings.GetString(-782322572);
		this.ProbeDistanceBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.ProbeDistanceBox.Size = new System.Drawing.Size(55, 20);
		this.ProbeDistanceBox.TabIndex = 5;
		this.ProbeDistanceBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.HelpTooltip.SetToolTip(this.ProbeDistanceBox, ResourceStrings.GetString(-782367257));
		this.ProbeDistanceBox.Enter += OnTextBoxEnter;
		//
		//SourceFieldBox1
		//
		this.SourceFieldBox1.AcceptsReturn = true;
		this.SourceFieldBox1.BackColor = System.Drawing.SystemColors.Window;
		this.SourceFieldBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.SourceFieldBox1.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.SourceFieldBox1.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.SourceFieldBox1.ForeColor = System.Drawing.SystemColors.WindowText;
		this.SourceFieldBox1.Location = new System.Drawing.Point(6, 209);
		this.SourceFieldBox1.MaxLength = 0;
		this.SourceFieldBox1.Name = ResourceStrings.GetString(-782322813);
		this.SourceFieldBox1.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.SourceFieldBox1.Size = new System.Drawing.Size(58, 20);
		this.SourceFieldBox1.TabIndex = 8;
		this.SourceFieldBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.HelpTooltip.SetToolTip(this.SourceFieldBox1, ResourceStrings.GetString(-782367257));
		this.SourceFieldBox1.Enter += OnTextBoxEnter;
		this.SourceFieldBox1.Validating += ValidateNumericField;
		this.SourceFieldBox1.Validated += ClearFieldError;
		//
		//SourceFieldBox2
		//
		this.SourceFieldBox2.AcceptsReturn = true;
		this.SourceFieldBox2.BackColor = System.Drawing.SystemColors.Window;
		this.SourceFieldBox2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.SourceFieldBox2.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.SourceFieldBox2.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.SourceFieldBox2.ForeColor = System.Drawing.SystemColors.WindowText;
		this.SourceFieldBox2.Location = new System.Drawing.Point(6, 183);
		this.SourceFieldBox2.MaxLength = 0;
		this.SourceFieldBox2.Name = ResourceStrings.GetString(-782322788);
		this.SourceFieldBox2.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.SourceFieldBox2.Size = new System.Drawing.Size(58, 20);
		this.SourceFieldBox2.TabIndex = 7;
		this.SourceFieldBox2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.HelpTooltip.SetToolTip(this.SourceFieldBox2, ResourceStrings.GetString(-782367257));
		this.SourceFieldBox2.Enter += OnTextBoxEnter;
		this.SourceFieldBox2.Validating += ValidateNumericField;
		this.SourceFieldBox2.Validated += ClearFieldError;
		//
		//SourceFieldBox3
		//
		this.SourceFieldBox3.AcceptsReturn = true;
		this.SourceFieldBox3.BackColor = System.Drawing.SystemColors.Window;
		this.SourceFieldBox3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.SourceFieldBox3.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.SourceFieldBox3.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.SourceFieldBox3.ForeColor = System.Drawing.SystemColors.WindowText;
		this.SourceFieldBox3.Location = new System.Drawing.Point(6, 157);
		this.SourceFieldBox3.MaxLength = 0;
		this.SourceFieldBox3.Name = ResourceStrings.GetString(-782322775);
		this.SourceFieldBox3.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.SourceFieldBox3.Size = new System.Drawing.Size(58, 20);
		this.SourceFieldBox3.TabIndex = 6;
		this.SourceFieldBox3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.HelpTooltip.SetToolTip(this.SourceFieldBox3, ResourceStrings.GetString(-782367257));
		this.SourceFieldBox3.Enter += OnTextBoxEnter;
		this.SourceFieldBox3.Validating += ValidateNumericField;
		this.SourceFieldBox3.Validated += ClearFieldError;
		//
		//SourceFieldBox4
		//
		this.SourceFieldBox4.AcceptsReturn = true;
		this.SourceFieldBox4.BackColor = System.Drawing.SystemColors.Window;
		this.SourceFieldBox4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.SourceFieldBox4.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.SourceFieldBox4.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.SourceFieldBox4.ForeColor = System.Drawing.SystemColors.WindowText;
		this.SourceFieldBox4.Location = new System.Drawing.Point(6, 131);
		this.SourceFieldBox4.MaxLength = 0;
		this.SourceFieldBox4.Name = ResourceStrings.GetString(-782322750);
		this.SourceFieldBox4.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.SourceFieldBox4.Size = new System.Drawing.Size(58, 20);
		this.SourceFieldBox4.TabIndex = 5;
		this.SourceFieldBox4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.HelpTooltip.SetToolTip(this.SourceFieldBox4, ResourceStrings.GetString(-782367257));
		this.SourceFieldBox4.Enter += OnTextBoxEnter;
		this.SourceFieldBox4.Validating += ValidateNumericField;
		this.SourceFieldBox4.Validated += ClearFieldError;
		//
		//SourceFieldBox5
		//
		this.SourceFieldBox5.AcceptsReturn = true;
		this.SourceFieldBox5.BackColor = System.Drawing.SystemColors.Window;
		this.SourceFieldBox5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.SourceFieldBox5.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.SourceFieldBox5.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.SourceFieldBox5.ForeColor = System.Drawing.SystemColors.WindowText;
		this.SourceFieldBox5.Location = new System.Drawing.Point(6, 105);
		this.SourceFieldBox5.MaxLength = 0;
		this.SourceFieldBox5.Name = ResourceStrings.GetString(-782322721);
		this.SourceFieldBox5.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.SourceFieldBox5.Size = new System.Drawing.Size(58, 20);
		this.SourceFieldBox5.TabIndex = 4;
		this.SourceFieldBox5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.HelpTooltip.SetToolTip(this.SourceFieldBox5, ResourceStrings.GetString(-782367257));
		this.SourceFieldBox5.Enter += OnTextBoxEnter;
		this.SourceFieldBox5.Validating += ValidateNumericField;
		this.SourceFieldBox5.Validated += ClearFieldError;
		//
		//SourceFieldBox6
		//
		this.SourceFieldBox6.AcceptsReturn = true;
		this.SourceFieldBox6.BackColor = System.Drawing.SystemColors.Window;
		this.SourceFieldBox6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.SourceFieldBox6.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.SourceFieldBox6.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.SourceFieldBox6.ForeColor = System.Drawing.SystemColors.WindowText;
		this.SourceFieldBox6.Location = new System.Drawing.Point(6, 79);
		this.SourceFieldBox6.MaxLength = 0;
		this.SourceFieldBox6.Name = ResourceStrings.GetString(-782322712);
		this.SourceFieldBox6.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.SourceFieldBox6.Size = new System.Drawing.Size(58, 20);
		this.SourceFieldBox6.TabIndex = 3;
		this.SourceFieldBox6.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.HelpTooltip.SetToolTip(this.SourceFieldBox6, ResourceStrings.GetString(-782367257));
		this.SourceFieldBox6.Enter += OnTextBoxEnter;
		this.SourceFieldBox6.Validating += ValidateNumericField;
		this.SourceFieldBox6.Validated += ClearFieldError;
		//
		//SourceFieldBox7
		//
		this.SourceFieldBox7.AcceptsReturn = true;
		this.SourceFieldBox7.BackColor = System.Drawing.SystemColors.Window;
		this.SourceFieldBox7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.SourceFieldBox7.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.SourceFieldBox7.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.SourceFieldBox7.ForeColor = System.Drawing.SystemColors.WindowText;
		this.SourceFieldBox7.Location = new System.Drawing.Point(6, 53);
		this.SourceFieldBox7.MaxLength = 0;
		this.SourceFieldBox7.Name = ResourceStrings.GetString(-782322939);
		this.SourceFieldBox7.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.SourceFieldBox7.Size = new System.Drawing.Size(58, 20);
		this.SourceFieldBox7.TabIndex = 2;
		this.SourceFieldBox7.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.HelpTooltip.SetToolTip(this.SourceFieldBox7, ResourceStrings.GetString(-782367257));
		this.SourceFieldBox7.Enter += OnTextBoxEnter;
		this.SourceFieldBox7.Validating += ValidateNumericField;
		this.SourceFieldBox7.Validated += ClearFieldError;
		//
		//LevelBox1
		//
		this.LevelBox1.AcceptsReturn = true;
		this.LevelBox1.BackColor = System.Drawing.SystemColors.Window;
		this.LevelBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.LevelBox1.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.LevelBox1.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.LevelBox1.ForeColor = System.Drawing.SystemColors.WindowText;
		this.LevelBox1.Location = new System.Drawing.Point(70, 209);
		this.LevelBox1.MaxLength = 0;
		this.LevelBox1.Name = ResourceStrings.GetString(-782322914);
		this.LevelBox1.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.LevelBox1.Size = new System.Drawing.Size(58, 20);
		this.LevelBox1.TabIndex = 15;
		this.LevelBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.HelpTooltip.SetToolTip(this.LevelBox1, ResourceStrings.GetString(-782367257));
		this.LevelBox1.Enter += OnTextBoxEnter;
		this.LevelBox1.Validating += ValidateNumericField;
		this.LevelBox1.Validated += ClearFieldError;
		//
		//LevelBox2
		//
		this.LevelBox2.AcceptsReturn = true;
		this.LevelBox2.BackColor = System.Drawing.SystemColors.Window;
		this.LevelBox2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.LevelBox2.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.LevelBox2.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.LevelBox2.ForeColor = System.Drawing.SystemColors.WindowText;
		this.LevelBox2.Location = new System.Drawing.Point(70, 183);
		this.LevelBox2.MaxLength = 0;
		this.LevelBox2.Name = ResourceStrings.GetString(-782322902);
		this.LevelBox2.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.LevelBox2.Size = new System.Drawing.Size(58, 20);
		this.LevelBox2.TabIndex = 14;
		this.LevelBox2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.HelpTooltip.SetToolTip(this.LevelBox2, ResourceStrings.GetString(-782367257));
		this.LevelBox2.Enter += OnTextBoxEnter;
		this.LevelBox2.Validating += ValidateNumericField;
		this.LevelBox2.Validated += ClearFieldError;
		//
		//LevelBox3
		//
		this.LevelBox3.AcceptsReturn = true;
		this.LevelBox3.BackColor = System.Drawing.SystemColors.Window;
		this.LevelBox3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.LevelBox3.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.LevelBox3.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.LevelBox3.ForeColor = System.Drawing.SystemColors.WindowText;
		this.LevelBox3.Location = new System.Drawing.Point(70, 157);
		this.LevelBox3.MaxLength = 0;
		this.LevelBox3.Name = ResourceStrings.GetString(-782322874);
		this.LevelBox3.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.LevelBox3.Size = new System.Drawing.Size(58, 20);
		this.LevelBox3.TabIndex = 13;
		this.LevelBox3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.HelpTooltip.SetToolTip(this.LevelBox3, ResourceStrings.GetString(-782367257));
		this.LevelBox3.Enter += OnTextBoxEnter;
		this.LevelBox3.Validating += ValidateNumericField;
		this.LevelBox3.Validated += ClearFieldError;
		//
		//LevelBox4
		//
		this.LevelBox4.AcceptsReturn = true;
		this.LevelBox4.BackColor = System.Drawing.SystemColors.Window;
		this.LevelBox4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.LevelBox4.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.LevelBox4.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.LevelBox4.ForeColor = System.Drawing.SystemColors.WindowText;
		this.LevelBox4.Location = new System.Drawing.Point(70, 131);
		this.LevelBox4.MaxLength = 0;
		this.LevelBox4.Name = ResourceStrings.GetString(-782322862);
		this.LevelBox4.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.LevelBox4.Size = new System.Drawing.Size(58, 20);
		this.LevelBox4.TabIndex = 12;
		this.LevelBox4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.HelpTooltip.SetToolTip(this.LevelBox4, ResourceStrings.GetString(-782367257));
		this.LevelBox4.Enter += OnTextBoxEnter;
		this.LevelBox4.Validating += ValidateNumericField;
		this.LevelBox4.Validated += ClearFieldError;
		//
		//LevelBox5
		//
		this.LevelBox5.AcceptsReturn = true;
		this.LevelBox5.BackColor = System.Drawing.SystemColors.Window;
		this.LevelBox5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.LevelBox5.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.LevelBox5.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.LevelBox5.ForeColor = System.Drawing.SystemColors.WindowText;
		this.LevelBox5.Location = new System.Drawing.Point(70, 105);
		this.LevelBox5.MaxLength = 0;
		this.LevelBox5.Name = ResourceStrings.GetString(-782322834);
		this.LevelBox5.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.LevelBox5.Size = new System.Drawing.Size(58, 20);
		this.LevelBox5.TabIndex = 11;
		this.LevelBox5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.HelpTooltip.SetToolTip(this.LevelBox5, ResourceStrings.GetString(-782367257));
		this.LevelBox5.Enter += OnTextBoxEnter;
		this.LevelBox5.Validating += ValidateNumericField;
		this.LevelBox5.Validated += ClearFieldError;
		//
		//LevelBox6
		//
		this.LevelBox6.AcceptsReturn = true;
		this.LevelBox6.BackColor = System.Drawing.SystemColors.Window;
		this.LevelBox6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.LevelBox6.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.LevelBox6.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.LevelBox6.ForeColor = System.Drawing.SystemColors.WindowText;
		this.LevelBox6.Location = new System.Drawing.Point(70, 79);
		this.LevelBox6.MaxLength = 0;
		this.LevelBox6.Name = ResourceStrings.GetString(-782322822);
		this.LevelBox6.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.LevelBox6.Size = new System.Drawing.Size(58, 20);
		this.LevelBox6.TabIndex = 10;
		this.LevelBox6.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.HelpTooltip.SetToolTip(this.LevelBox6, ResourceStrings.GetString(-782367257));
		this.LevelBox6.Enter += OnTextBoxEnter;
		this.LevelBox6.Validating += ValidateNumericField;
		this.LevelBox6.Validated += ClearFieldError;
		//
		//LevelBox7
		//
		this.LevelBox7.AcceptsReturn = true;
		this.LevelBox7.BackColor = System.Drawing.SystemColors.Window;
		this.LevelBox7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.LevelBox7.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.LevelBox7.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.LevelBox7.ForeColor = System.Drawing.SystemColors.WindowText;
		this.LevelBox7.Location = new System.Drawing.Point(70, 53);
		this.LevelBox7.MaxLength = 0;
		this.LevelBox7.Name = ResourceStrings.GetString(-782323050);
		this.LevelBox7.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.LevelBox7.Size = new System.Drawing.Size(58, 20);
		this.LevelBox7.TabIndex = 9;
		this.LevelBox7.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.HelpTooltip.SetToolTip(this.LevelBox7, ResourceStrings.GetString(-782367257));
		this.LevelBox7.Enter += OnTextBoxEnter;
		this.LevelBox7.Validating += ValidateNumericField;
		this.LevelBox7.Validated += ClearFieldError;
		//
		//CalibrationBox01
		//
		this.CalibrationBox01.AcceptsReturn = true;
		this.CalibrationBox01.BackColor = System.Drawing.SystemColors.Window;
		this.CalibrationBox01.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.CalibrationBox01.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.CalibrationBox01.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.CalibrationBox01.ForeColor = System.Drawing.SystemColors.WindowText;
		this.CalibrationBox01.Location = new System.Drawing.Point(70, 209);
		this.CalibrationBox01.MaxLength = 0;
		this.CalibrationBox01.Name = ResourceStrings.GetString(-782323038);
		this.CalibrationBox01.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.CalibrationBox01.Size = new System.Drawing.Size(58, 20);
		this.CalibrationBox01.TabIndex = 15;
		this.CalibrationBox01.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.HelpTooltip.SetToolTip(this.CalibrationBox01, ResourceStrings.GetString(-782367257));
		this.CalibrationBox01.Enter += OnTextBoxEnter;
		this.CalibrationBox01.Validating += ValidateNumericField;
		this.CalibrationBox01.Validated += ClearFieldError;
		//
		//CalibrationBox02
		//
		this.CalibrationBox02.AcceptsReturn = true;
		this.CalibrationBox02.BackColor = System.Drawing.SystemColors.Window;
		this.CalibrationBox02.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.CalibrationBox02.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.CalibrationBox02.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.CalibrationBox02.ForeColor = System.Drawing.SystemColors.WindowText;
		this.CalibrationBox02.Location = new System.Drawing.Point(70, 183);
		this.CalibrationBox02.MaxLength = 0;
		this.CalibrationBox02.Name = ResourceStrings.GetString(-782323010);
		this.CalibrationBox02.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.CalibrationBox02.Size = new System.Drawing.Size(58, 20);
		this.CalibrationBox02.TabIndex = 14;
		this.CalibrationBox02.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.HelpTooltip.SetToolTip(this.CalibrationBox02, ResourceStrings.GetString(-782367257));
		this.CalibrationBox02.Enter += OnTextBoxEnter;
		this.CalibrationBox02.Validating += ValidateNumericField;
		this.CalibrationBox02.Validated += ClearFieldError;
		//
		//CalibrationBox03
		//
		this.CalibrationBox03.AcceptsReturn = true;
		this.CalibrationBox03.BackColor = System.Drawing.SystemColors.Window;
		this.CalibrationBox03.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.CalibrationBox03.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.CalibrationBox03.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.CalibrationBox03.ForeColor = System.Drawing.SystemColors.WindowText;
		this.CalibrationBox03.Location = new System.Drawing.Point(70, 157);
		this.CalibrationBox03.MaxLength = 0;
		this.CalibrationBox03.Name = ResourceStrings.GetString(-782322998);
		this.CalibrationBox03.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.CalibrationBox03.Size = new System.Drawing.Size(58, 20);
		this.CalibrationBox03.TabIndex = 13;
		this.CalibrationBox03.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.HelpTooltip.SetToolTip(this.CalibrationBox03, ResourceStrings.GetString(-782367257));
		this.CalibrationBox03.Enter += OnTextBoxEnter;
		this.CalibrationBox03.Validating += ValidateNumericField;
		this.CalibrationBox03.Validated += ClearFieldError;
		//
		//CalibrationBox04
		//
		this.CalibrationBox04.AcceptsReturn = true;
		this.CalibrationBox04.BackColor = System.Drawing.SystemColors.Window;
		this.CalibrationBox04.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.CalibrationBox04.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.CalibrationBox04.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.CalibrationBox04.ForeColor = System.Drawing.SystemColors.WindowText;
		this.CalibrationBox04.Location = new System.Drawing.Point(70, 131);
		this.CalibrationBox04.MaxLength = 0;
		this.CalibrationBox04.Name = ResourceStrings.GetString(-782322970);
		this.CalibrationBox04.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.CalibrationBox04.Size = new System.Drawing.Size(58, 20);
		this.CalibrationBox04.TabIndex = 12;
		this.CalibrationBox04.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.HelpTooltip.SetToolTip(this.CalibrationBox04, ResourceStrings.GetString(-782367257));
		this.CalibrationBox04.Enter += OnTextBoxEnter;
		this.CalibrationBox04.Validating += ValidateNumericField;
		this.CalibrationBox04.Validated += ClearFieldError;
		//
		//CalibrationBox05
		//
		this.CalibrationBox05.AcceptsReturn = true;
		this.CalibrationBox05.BackColor = System.Drawing.SystemColors.Window;
		this.CalibrationBox05.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.CalibrationBox05.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.CalibrationBox05.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.CalibrationBox05.ForeColor = System.Drawing.SystemColors.WindowText;
		this.CalibrationBox05.Location = new System.Drawing.Point(70, 105);
		this.CalibrationBox05.MaxLength = 0;
		this.CalibrationBox05.Name = ResourceStrings.GetString(-782322958);
		this.CalibrationBox05.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.CalibrationBox05.Size = new System.Drawing.Size(58, 20);
		this.CalibrationBox05.TabIndex = 11;
		this.CalibrationBox05.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.HelpTooltip.SetToolTip(this.CalibrationBox05, ResourceStrings.GetString(-782367257));
		this.CalibrationBox05.Enter += OnTextBoxEnter;
		this.CalibrationBox05.Validating += ValidateNumericField;
		this.CalibrationBox05.Validated += ClearFieldError;
		//
		//CalibrationBox06
		//
		this.CalibrationBox06.AcceptsReturn = true;
		this.CalibrationBox06.BackColor = System.Drawing.SystemColors.Window;
		this.CalibrationBox06.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.CalibrationBox06.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.CalibrationBox06.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.CalibrationBox06.ForeColor = System.Drawing.SystemColors.WindowText;
		this.CalibrationBox06.Location = new System.Drawing.Point(70, 79);
		this.CalibrationBox06.MaxLength = 0;
		this.CalibrationBox06.Name = ResourceStrings.GetString(-782323186);
		this.CalibrationBox06.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.CalibrationBox06.Size = new System.Drawing.Size(58, 20);
		this.CalibrationBox06.TabIndex = 10;
		this.CalibrationBox06.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.HelpTooltip.SetToolTip(this.CalibrationBox06, ResourceStrings.GetString(-782367257));
		this.CalibrationBox06.Enter += OnTextBoxEnter;
		this.CalibrationBox06.Validating += ValidateNumericField;
		this.CalibrationBox06.Validated += ClearFieldError;
		//
		//CalibrationBox07
		//
		this.CalibrationBox07.AcceptsReturn = true;
		this.CalibrationBox07.BackColor = System.Drawing.SystemColors.Window;
		this.CalibrationBox07.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.CalibrationBox07.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.CalibrationBox07.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.CalibrationBox07.ForeColor = System.Drawing.SystemColors.WindowText;
		this.CalibrationBox07.Location = new System.Drawing.Point(70, 53);
		this.CalibrationBox07.MaxLength = 0;
		this.CalibrationBox07.Name = ResourceStrings.GetString(-782323174);
		this.CalibrationBox07.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.CalibrationBox07.Size = new System.Drawing.Size(58, 20);
		this.CalibrationBox07.TabIndex = 9;
		this.CalibrationBox07.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.HelpTooltip.SetToolTip(this.CalibrationBox07, ResourceStrings.GetString(-782367257));
		this.CalibrationBox07.Enter += OnTextBoxEnter;
		this.CalibrationBox07.Validating += ValidateNumericField;
		this.CalibrationBox07.Validated += ClearFieldError;
		//
		//CalibrationBox08
		//
		this.CalibrationBox08.AcceptsReturn = true;
		this.CalibrationBox08.BackColor = System.Drawing.SystemColors.Window;
		this.CalibrationBox08.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.CalibrationBox08.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.CalibrationBox08.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.CalibrationBox08.ForeColor = System.Drawing.SystemColors.WindowText;
		this.CalibrationBox08.Location = new System.Drawing.Point(6, 209);
		this.CalibrationBox08.MaxLength = 0;
		this.CalibrationBox08.Name = ResourceStrings.GetString(-782323146);
		this.CalibrationBox08.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.CalibrationBox08.Size = new System.Drawing.Size(58, 20);
		this.CalibrationBox08.TabIndex = 8;
		this.CalibrationBox08.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.HelpTooltip.SetToolTip(this.CalibrationBox08, ResourceStrings.GetString(-782367257));
		this.CalibrationBox08.Enter += OnTextBoxEnter;
		this.CalibrationBox08.Validating += ValidateNumericField;
		this.CalibrationBox08.Validated += ClearFieldError;
		//
		//CalibrationBox09
		//
		this.CalibrationBox09.AcceptsReturn = true;
		this.CalibrationBox09.BackColor = System.Drawing.SystemColors.Window;
		this.CalibrationBox09.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.CalibrationBox09.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.CalibrationBox09.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.CalibrationBox09.ForeColor = System.Drawing.SystemColors.WindowText;
		this.CalibrationBox09.Location = new System.Drawing.Point(6, 183);
		this.CalibrationBox09.MaxLength = 0;
		this.CalibrationBox09.Name = ResourceStrings.GetString(-782323133);
		this.CalibrationBox09.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.CalibrationBox09.Size = new System.Drawing.Size(58, 20);
		this.CalibrationBox09.TabIndex = 7;
		this.CalibrationBox09.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.HelpTooltip.SetToolTip(this.CalibrationBox09, ResourceStrings.GetString(-782367257));
		this.CalibrationBox09.Enter += OnTextBoxEnter;
		this.CalibrationBox09.Validating += ValidateNumericField;
		this.CalibrationBox09.Validated += ClearFieldError;
		//
		//CalibrationBox10
		//
		this.CalibrationBox10.AcceptsReturn = true;
		this.CalibrationBox10.BackColor = System.Drawing.SystemColors.Window;
		this.CalibrationBox10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.CalibrationBox10.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.CalibrationBox10.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.CalibrationBox10.ForeColor = System.Drawing.SystemColors.WindowText;
		this.CalibrationBox10.Location = new System.Drawing.Point(6, 157);
		this.CalibrationBox10.MaxLength = 0;
		this.CalibrationBox10.Name = ResourceStrings.GetString(-782323108);
		this.CalibrationBox10.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.CalibrationBox10.Size = new System.Drawing.Size(58, 20);
		this.CalibrationBox10.TabIndex = 6;
		this.CalibrationBox10.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.HelpTooltip.SetToolTip(this.CalibrationBox10, ResourceStrings.GetString(-782367257));
		this.CalibrationBox10.Enter += OnTextBoxEnter;
		this.CalibrationBox10.Validating += ValidateNumericField;
		this.CalibrationBox10.Validated += ClearFieldError;
		//
		//CalibrationBox11
		//
		this.CalibrationBox11.AcceptsReturn = true;
		this.CalibrationBox11.BackColor = System.Drawing.SystemColors.Window;
		this.CalibrationBox11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.CalibrationBox11.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.CalibrationBox11.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.CalibrationBox11.ForeColor = System.Drawing.SystemColors.WindowText;
		this.CalibrationBox11.Location = new System.Drawing.Point(6, 131);
		this.CalibrationBox11.MaxLength = 0;
		this.CalibrationBox11.Name = ResourceStrings.GetString(-782323095);
		this.CalibrationBox11.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.CalibrationBox11.Size = new System.Drawing.Size(58, 20);
		this.CalibrationBox11.TabIndex = 5;
		this.CalibrationBox11.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.HelpTooltip.SetToolTip(this.CalibrationBox11, ResourceStrings.GetString(-782367257));
		this.CalibrationBox11.Enter += OnTextBoxEnter;
		this.CalibrationBox11.Validating += ValidateNumericField;
		this.CalibrationBox11.Validated += ClearFieldError;
		//
		//CalibrationBox12
		//
		this.CalibrationBox12.AcceptsReturn = true;
		this.CalibrationBox12.BackColor = System.Drawing.SystemColors.Window;
		this.CalibrationBox12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.CalibrationBox12.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.CalibrationBox12.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.CalibrationBox12.ForeColor = System.Drawing.SystemColors.WindowText;
		this.CalibrationBox12.Location = new System.Drawing.Point(6, 105);
		this.CalibrationBox12.MaxLength = 0;
		this.CalibrationBox12.Name = ResourceStrings.GetString(-782323326);
		this.CalibrationBox12.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.CalibrationBox12.Size = new System.Drawing.Size(58, 20);
		this.CalibrationBox12.TabIndex = 4;
		this.CalibrationBox12.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.HelpTooltip.SetToolTip(this.CalibrationBox12, ResourceStrings.GetString(-782367257));
		this.CalibrationBox12.Enter += OnTextBoxEnter;
		this.CalibrationBox12.Validating += ValidateNumericField;
		this.CalibrationBox12.Validated += ClearFieldError;
		//
		//CalibrationBox13
		//
		this.CalibrationBox13.AcceptsReturn = true;
		this.CalibrationBox13.BackColor = System.Drawing.SystemColors.Window;
		this.CalibrationBox13.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.CalibrationBox13.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.CalibrationBox13.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.CalibrationBox13.ForeColor = System.Drawing.SystemColors.WindowText;
		this.CalibrationBox13.Location = new System.Drawing.Point(6, 79);
		this.CalibrationBox13.MaxLength = 0;
		this.CalibrationBox13.Name = ResourceStrings.GetString(-782323297);
		this.CalibrationBox13.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.CalibrationBox13.Size = new System.Drawing.Size(58, 20);
		this.CalibrationBox13.TabIndex = 3;
		this.CalibrationBox13.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.HelpTooltip.SetToolTip(this.CalibrationBox13, ResourceStrings.GetString(-782367257));
		this.CalibrationBox13.Enter += OnTextBoxEnter;
		this.CalibrationBox13.Validating += ValidateNumericField;
		this.CalibrationBox13.Validated += ClearFieldError;
		//
		//CalibrationBox14
		//
		this.CalibrationBox14.AcceptsReturn = true;
		this.CalibrationBox14.BackColor = System.Drawing.SystemColors.Window;
		this.CalibrationBox14.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.CalibrationBox14.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.CalibrationBox14.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.CalibrationBox14.ForeColor = System.Drawing.SystemColors.WindowText;
		this.CalibrationBox14.Location = new System.Drawing.Point(6, 53);
		this.CalibrationBox14.MaxLength = 0;
		this.CalibrationBox14.Name = ResourceStrings.GetString(-782323288);
		this.CalibrationBox14.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.CalibrationBox14.Size = new System.Drawing.Size(58, 20);
		this.CalibrationBox14.TabIndex = 2;
		this.CalibrationBox14.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.HelpTooltip.SetToolTip(this.CalibrationBox14, ResourceStrings.GetString(-782367257));
		this.CalibrationBox14.Enter += OnTextBoxEnter;
		this.CalibrationBox14.Validating += ValidateNumericField;
		this.CalibrationBox14.Validated += ClearFieldError;
		//
		//InfoHeaderLabel
		//
		this.InfoHeaderLabel.BackColor = System.Drawing.Color.Transparent;
		this.InfoHeaderLabel.Cursor = System.Windows.Forms.Cursors.Default;
		this.InfoHeaderLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.InfoHeaderLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		this.InfoHeaderLabel.Location = new System.Drawing.Point(201, 245);
		this.InfoHeaderLabel.Name = ResourceStrings.GetString(-782352613);
		this.InfoHeaderLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.InfoHeaderLabel.Size = new System.Drawing.Size(17, 15);
		this.InfoHeaderLabel.TabIndex = 87;
		this.InfoHeaderLabel.Text = ResourceStrings.GetString(-782323259);
		//
		//InfoSubHeaderLabel
		//
		this.InfoSubHeaderLabel.BackColor = System.Drawing.Color.Transparent;
		this.InfoSubHeaderLabel.Cursor = System.Windows.Forms.Cursors.Default;
		this.InfoSubHeaderLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.InfoSubHeaderLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		this.InfoSubHeaderLabel.Location = new System.Drawing.Point(19, 108);
		this.InfoSubHeaderLabel.Name = ResourceStrings.GetString(-782361073);
		this.InfoSubHeaderLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.InfoSubHeaderLabel.Size = new System.Drawing.Size(60, 15);
		this.InfoSubHeaderLabel.TabIndex = 54;
		this.InfoSubHeaderLabel.Text = ResourceStrings.GetString(-782323251);
		this.InfoSubHeaderLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
		//
		//MainTabs
		//
		this.MainTabs.Controls.Add(this.ChannelTab);
		this.MainTabs.Controls.Add(this.PositionTab);
		this.MainTabs.Controls.Add(this.ResponseTab);
		this.MainTabs.Controls.Add(this.GeneralTab);
		this.MainTabs.Controls.Add(this.SpectrumTab);
		this.MainTabs.Controls.Add(this.DetailsTab);
		this.MainTabs.Controls.Add(this.LevelTab);
		this.MainTabs.Location = new System.Drawing.Point(12, 12);
		this.MainTabs.Name = ResourceStrings.GetString(-782368351);
		this.MainTabs.SelectedIndex = 0;
		this.MainTabs.Size = new System.Drawing.Size(432, 348);
		this.MainTabs.TabIndex = 0;
		//
		//ChannelTab
		//
		this.ChannelTab.Controls.Add(this.LevelCalibrationCombo);
		this.ChannelTab.Controls.Add(this.LevelCalibrationLabel);
		this.ChannelTab.Controls.Add(this.InternalValue1Box);
		this.ChannelTab.Controls.Add(this.InternalValue2Box);
		this.ChannelTab.Controls.Add(this.InternalValue3Box);
		this.ChannelTab.Controls.Add(this.SystemCalibrationBox);
		this.ChannelTab.Controls.Add(this.Caption01);
		this.ChannelTab.Controls.Add(this.Caption02);
		this.ChannelTab.Controls.Add(this.Caption03);
		this.ChannelTab.Controls.Add(this.Caption04);
		this.ChannelTab.Controls.Add(this.Caption05);
		this.ChannelTab.Controls.Add(this.Caption06);
		this.ChannelTab.Controls.Add(this.Caption07);
		this.ChannelTab.Controls.Add(this.Caption08);
		this.ChannelTab.Controls.Add(this.Caption09);
		this.ChannelTab.Controls.Add(this.Caption10);
		this.ChannelTab.Location = new System.Drawing.Point(4, 22);
		this.ChannelTab.Name = ResourceStrings.GetString(-782323237);
		this.ChannelTab.Padding = new System.Windows.Forms.Padding(3);
		this.ChannelTab.Size = new System.Drawing.Size(424, 322);
		this.ChannelTab.TabIndex = 2;
		this.ChannelTab.Text = ResourceStrings.GetString(-782337824);
		this.ChannelTab.UseVisualStyleBackColor = true;
		//
		//LevelCalibrationCombo
		//
		this.LevelCalibrationCombo.BackColor = System.Drawing.SystemColors.Window;
		this.LevelCalibrationCombo.Cursor = System.Windows.Forms.Cursors.Default;
		this.LevelCalibrationCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.LevelCalibrationCombo.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.LevelCalibrationCombo.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.LevelCalibrationCombo.ForeColor = System.Drawing.SystemColors.WindowText;
		this.LevelCalibrationCombo.Location = new System.Drawing.Point(87, 248);
		this.LevelCalibrationCombo.Name = ResourceStrings.GetString(-782323219);
		this.LevelCalibrationCombo.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.LevelCalibrationCombo.Size = new System.Drawing.Size(316, 22);
		this.LevelCalibrationCombo.TabIndex = 80;
		//
		//LevelCalibrationLabel
		//
		this.LevelCalibrationLabel.BackColor = System.Drawing.Color.Transparent;
		this.LevelCalibrationLabel.Cursor = System.Windows.Forms.Cursors.Default;
		this.LevelCalibrationLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.LevelCalibrationLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		this.LevelCalibrationLabel.Location = new System.Drawing.Point(10, 243);
		this.LevelCalibrationLabel.Name = ResourceStrings.GetString(-782323207);
		this.LevelCalibrationLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.LevelCalibrationLabel.Size = new System.Drawing.Size(72, 33);
		this.LevelCalibrationLabel.TabIndex = 81;
		this.LevelCalibrationLabel.Text = ResourceStrings.GetString(-782323435);
		this.LevelCalibrationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		//
		//SystemCalibrationBox
		//
		this.SystemCalibrationBox.BackColor = System.Drawing.SystemColors.Window;
		this.SystemCalibrationBox.Cursor = System.Windows.Forms.Cursors.Default;
		this.SystemCalibrationBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.SystemCalibrationBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.SystemCalibrationBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.SystemCalibrationBox.ForeColor = System.Drawing.SystemColors.WindowText;
		this.SystemCalibrationBox.Location = new System.Drawing.Point(87, 205);
		this.SystemCalibrationBox.Name = ResourceStrings.GetString(-782351774);
		this.SystemCalibrationBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.SystemCalibrationBox.Size = new System.Drawing.Size(316, 22);
		this.SystemCalibrationBox.TabIndex = 3;
		//
		//Caption01
		//
		this.Caption01.BackColor = System.Drawing.Color.Transparent;
		this.Caption01.Cursor = System.Windows.Forms.Cursors.Default;
		this.Caption01.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.Caption01.ForeColor = System.Drawing.SystemColors.ControlText;
		this.Caption01.Location = new System.Drawing.Point(124, 63);
		this.Caption01.Name = ResourceStrings.GetString(-782323403);
		this.Caption01.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Caption01.Size = new System.Drawing.Size(58, 15);
		this.Caption01.TabIndex = 79;
		this.Caption01.Text = ResourceStrings.GetString(-782368688);
		this.Caption01.TextAlign = System.Drawing.ContentAlignment.TopRight;
		//
		//Caption02
		//
		this.Caption02.BackColor = System.Drawing.Color.Transparent;
		this.Caption02.Cursor = System.Windows.Forms.Cursors.Default;
		this.Caption02.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.Caption02.ForeColor = System.Drawing.SystemColors.ControlText;
		this.Caption02.Location = new System.Drawing.Point(125, 135);
		this.Caption02.Name = ResourceStrings.GetString(-782323390);
		this.Caption02.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Caption02.Size = new System.Drawing.Size(58, 15);
		this.Caption02.TabIndex = 78;
		this.Caption02.Text = ResourceStrings.GetString(-782323373);
		this.Caption02.TextAlign = System.Drawing.ContentAlignment.TopRight;
		//
		//Caption03
		//
		this.Caption03.BackColor = System.Drawing.Color.Transparent;
		this.Caption03.Cursor = System.Windows.Forms.Cursors.Default;
		this.Caption03.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.Caption03.ForeColor = System.Drawing.SystemColors.ControlText;
		this.Caption03.Location = new System.Drawing.Point(125, 109);
		this.Caption03.Name = ResourceStrings.GetString(-782323357);
		this.Caption03.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Caption03.Size = new System.Drawing.Size(58, 15);
		this.Caption03.TabIndex = 77;
		this.Caption03.Text = ResourceStrings.GetString(-782323330);
		this.Caption03.TextAlign = System.Drawing.ContentAlignment.TopRight;
		//
		//Caption04
		//
		this.Caption04.BackColor = System.Drawing.Color.Transparent;
		this.Caption04.Cursor = System.Windows.Forms.Cursors.Default;
		this.Caption04.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.Caption04.ForeColor = System.Drawing.SystemColors.ControlText;
		this.Caption04.Location = new System.Drawing.Point(125, 83);
		this.Caption04.Name = ResourceStrings.GetString(-782323570);
		this.Caption04.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Caption04.Size = new System.Drawing.Size(58, 15);
		this.Caption04.TabIndex = 76;
		this.Caption04.Text = ResourceStrings.GetString(-782323553);
		this.Caption04.TextAlign = System.Drawing.ContentAlignment.TopRight;
		//
		//Caption05
		//
		this.Caption05.BackColor = System.Drawing.Color.Transparent;
		this.Caption05.Cursor = System.Windows.Forms.Cursors.Default;
		this.Caption05.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.Caption05.ForeColor = System.Drawing.SystemColors.ControlText;
		this.Caption05.Location = new System.Drawing.Point(187, 63);
		this.Caption05.Name = ResourceStrings.GetString(-782323538);
		this.Caption05.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Caption05.Size = new System.Drawing.Size(58, 15);
		this.Caption05.TabIndex = 75;
		this.Caption05.Text = ResourceStrings.GetString(-782323523);
		this.Caption05.TextAlign = System.Drawing.ContentAlignment.TopCenter;
		//
		//Caption06
		//
		this.Caption06.BackColor = System.Drawing.Color.Transparent;
		this.Caption06.Cursor = System.Windows.Forms.Cursors.Default;
		this.Caption06.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.Caption06.ForeColor = System.Drawing.SystemColors.ControlText;
		this.Caption06.Location = new System.Drawing.Point(250, 63);
		this.Caption06.Name = ResourceStrings.GetString(-782323508);
		this.Caption06.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Caption06.Size = new System.Drawing.Size(58, 15);
		this.Caption06.TabIndex = 74;
		this.Caption06.Text = ResourceStrings.GetString(-782323493);
		this.Caption06.TextAlign = System.Drawing.ContentAlignment.TopCenter;
		//
		//Caption07
		//
		this.Caption07.BackColor = System.Drawing.Color.FromArgb(192, 192, 192);
		this.Caption07.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.Caption07.Cursor = System.Windows.Forms.Cursors.Default;
		this.Caption07.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.Caption07.ForeColor = System.Drawing.SystemColors.ControlText;
		this.Caption07.Location = new System.Drawing.Point(251, 83);
		this.Caption07.Name = ResourceStrings.GetString(-782323478);
		this.Caption07.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Caption07.Size = new System.Drawing.Size(58, 15);
		this.Caption07.TabIndex = 73;
		this.Caption07.TextAlign = System.Drawing.ContentAlignment.TopCenter;
		//
		//Caption08
		//
		this.Caption08.BackColor = System.Drawing.Color.FromArgb(192, 192, 192);
		this.Caption08.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.Caption08.Cursor = System.Windows.Forms.Cursors.Default;
		this.Caption08.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.Caption08.ForeColor = System.Drawing.SystemColors.ControlText;
		this.Caption08.Location = new System.Drawing.Point(251, 109);
		this.Caption08.Name = ResourceStrings.GetString(-782323706);
		this.Caption08.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Caption08.Size = new System.Drawing.Size(58, 15);
		this.Caption08.TabIndex = 72;
		this.Caption08.TextAlign = System.Drawing.ContentAlignment.TopCenter;
		//
		//Caption09
		//
		this.Caption09.BackColor = System.Drawing.Color.FromArgb(192, 192, 192);
		this.Caption09.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.Caption09.Cursor = System.Windows.Forms.Cursors.Default;
		this.Caption09.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.Caption09.ForeColor = System.Drawing.SystemColors.ControlText;
		this.Caption09.Location = new System.Drawing.Point(251, 135);
		this.Caption09.Name = ResourceStrings.GetString(-782323694);
		this.Caption09.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Caption09.Size = new System.Drawing.Size(58, 15);
		this.Caption09.TabIndex = 71;
		this.Caption09.TextAlign = System.Drawing.ContentAlignment.TopCenter;
		//
		//Caption10
		//
		this.Caption10.BackColor = System.Drawing.Color.Transparent;
		this.Caption10.Cursor = System.Windows.Forms.Cursors.Default;
		this.Caption10.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.Caption10.ForeColor = System.Drawing.SystemColors.ControlText;
		this.Caption10.Location = new System.Drawing.Point(10, 200);
		this.Caption10.Name = ResourceStrings.GetString(-782323666);
		this.Caption10.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Caption10.Size = new System.Drawing.Size(71, 33);
		this.Caption10.TabIndex = 70;
		this.Caption10.Text = ResourceStrings.GetString(-782323651);
		this.Caption10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		//
		//PositionTab
		//
		this.PositionTab.Controls.Add(this.SourceGroup);
		this.PositionTab.Location = new System.Drawing.Point(4, 22);
		this.PositionTab.Name = ResourceStrings.GetString(-782323622);
		this.PositionTab.Padding = new System.Windows.Forms.Padding(3);
		this.PositionTab.Size = new System.Drawing.Size(424, 322);
		this.PositionTab.TabIndex = 5;
		this.PositionTab.Text = ResourceStrings.GetString(-782326290);
		this.PositionTab.UseVisualStyleBackColor = true;
		//
		//SourceGroup
		//
		this.SourceGroup.Controls.Add(this.CalibrateButton);
		this.SourceGroup.Controls.Add(this.ResetLevelButton);
		this.SourceGroup.Controls.Add(this.CalibrationGroup);
		this.SourceGroup.Controls.Add(this.CalibrationLabel1);
		this.SourceGroup.Controls.Add(this.CalibrationLabel2);
		this.SourceGroup.Controls.Add(this.CalibrationLabel3);
		this.SourceGroup.Controls.Add(this.CalibrationLabel4);
		this.SourceGroup.Controls.Add(this.CalibrationLabel5);
		this.SourceGroup.Controls.Add(this.CalibrationLabel6);
		this.SourceGroup.Controls.Add(this.CalibrationLabel7);
		this.SourceGroup.Controls.Add(this.ReceiverGroup);
		this.SourceGroup.Location = new System.Drawing.Point(28, 19);
		this.SourceGroup.Name = ResourceStrings.GetString(-782323606);
		this.SourceGroup.Size = new System.Drawing.Size(364, 294);
		this.SourceGroup.TabIndex = 81;
		this.SourceGroup.TabStop = false;
		this.SourceGroup.Text = ResourceStrings.GetString(-782323585);
		//
		//CalibrateButton
		//
		this.CalibrateButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
		this.CalibrateButton.BackColor = System.Drawing.SystemColors.Control;
		this.CalibrateButton.Cursor = System.Windows.Forms.Cursors.Default;
		this.CalibrateButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.CalibrateButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.CalibrateButton.ForeColor = System.Drawing.SystemColors.ControlText;
		this.CalibrateButton.Location = new System.Drawing.Point(210, 262);
		this.CalibrateButton.Name = ResourceStrings.GetString(-782282860);
		this.CalibrateButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.CalibrateButton.Size = new System.Drawing.Size(74, 24);
		this.CalibrateButton.TabIndex = 3;
		this.CalibrateButton.Text = ResourceStrings.GetString(-782282834);
		this.CalibrateButton.UseVisualStyleBackColor = false;
		this.CalibrateButton.Click += (object sender, System.EventArgs args) =>
		{
			try
			{
				float[,,] presetValues = new float[2, 2, 7];
				bool[] channelEnabled = new bool[2];
				for (short channel = 0; channel < 2; channel++)
				{
					channelEnabled[channel] = channelCheckBoxes[channel].Checked;
					for (FilterId filter = FilterId.Octave125; filter <= FilterId.Octave8000; filter++)
					{
						int band = filter - FilterId.Octave125;
						presetValues[0, channel, band] = ParseFloatOrDefault(filterBoxesPrimary[channel][filter].Text, 0f);
						presetValues[1, channel, band] = ParseFloatOrDefault(deltaTextBoxes[channel][filter].Text, 0f);
					}
				}
				using (PrideRia.App.View.frmSpeechPresets presetsForm = new PrideRia.App.View.frmSpeechPresets(presetValues, channelEnabled))
				{
					presetsForm.LevelsChangedEvent += OnSpeechPresetsApplied;
					if (presetsForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					{
						ApplySpeechPresets(presetsForm.Levels, presetsForm.Deltas);
					}
					presetsForm.LevelsChangedEvent -= OnSpeechPresetsApplied;
				}
			}
			catch (System.Exception ex)
			{
				PrideRia.Services.ExceptionHandler.HandleException(ex);
			}
		};
		//
		//ResetLevelButton
		//
		this.ResetLevelButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
		this.ResetLevelButton.BackColor = System.Drawing.SystemColors.Control;
		this.ResetLevelButton.Cursor = System.Windows.Forms.Cursors.Default;
		this.ResetLevelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.ResetLevelButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.ResetLevelButton.ForeColor = System.Drawing.SystemColors.ControlText;
		this.ResetLevelButton.Location = new System.Drawing.Point(130, 262);
		this.ResetLevelButton.Name = ResourceStrings.GetString(-782282820);
		this.ResetLevelButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.ResetLevelButton.Size = new System.Drawing.Size(74, 24);
		this.ResetLevelButton.TabIndex = 2;
		this.ResetLevelButton.Text = ResourceStrings.GetString(-782282807);
		this.ResetLevelButton.UseVisualStyleBackColor = false;
		this.ResetLevelButton.Click += ClearFilterTextBoxes;
		//
		//CalibrationGroup
		//
		this.CalibrationGroup.Controls.Add(this.LevelEnabledCheck);
		this.CalibrationGroup.Controls.Add(this.StimulusHintLabel);
		this.CalibrationGroup.Controls.Add(this.ReceiverHintLabel);
		this.CalibrationGroup.Controls.Add(this.CalibrationBox01);
		this.CalibrationGroup.Controls.Add(this.CalibrationBox02);
		this.CalibrationGroup.Controls.Add(this.CalibrationBox03);
		this.CalibrationGroup.Controls.Add(this.CalibrationBox04);
		this.CalibrationGroup.Controls.Add(this.CalibrationBox05);
		this.CalibrationGroup.Controls.Add(this.CalibrationBox06);
		this.CalibrationGroup.Controls.Add(this.CalibrationBox07);
		this.CalibrationGroup.Controls.Add(this.CalibrationBox08);
		this.CalibrationGroup.Controls.Add(this.CalibrationBox09);
		this.CalibrationGroup.Controls.Add(this.CalibrationBox10);
		this.CalibrationGroup.Controls.Add(this.CalibrationBox11);
		this.CalibrationGroup.Controls.Add(this.CalibrationBox12);
		this.CalibrationGroup.Controls.Add(this.CalibrationBox13);
		this.CalibrationGroup.Controls.Add(this.CalibrationBox14);
		this.CalibrationGroup.Location = new System.Drawing.Point(210, 20);
		this.CalibrationGroup.Name = ResourceStrings.GetString(-782282790);
		this.CalibrationGroup.Size = new System.Drawing.Size(134, 235);
		this.CalibrationGroup.TabIndex = 1;
		this.CalibrationGroup.TabStop = false;
		this.CalibrationGroup.Text = ResourceStrings.GetString(-782349025);
		//
		//LevelEnabledCheck
		//
		this.LevelEnabledCheck.AutoSize = true;
		this.LevelEnabledCheck.Location = new System.Drawing.Point(6, 34);
		this.LevelEnabledCheck.Name = ResourceStrings.GetString(-782282775);
		this.LevelEnabledCheck.Size = new System.Drawing.Size(51, 17);
		this.LevelEnabledCheck.TabIndex = 1;
		this.LevelEnabledCheck.Text = ResourceStrings.GetString(-782282759);
		this.LevelEnabledCheck.UseVisualStyleBackColor = true;
		//
		//StimulusHintLabel
		//
		this.StimulusHintLabel.AutoSize = true;
		this.StimulusHintLabel.Location = new System.Drawing.Point(67, 18);
		this.StimulusHintLabel.Name = ResourceStrings.GetString(-782360986);
		this.StimulusHintLabel.Size = new System.Drawing.Size(34, 13);
		this.StimulusHintLabel.TabIndex = 113;
		this.StimulusHintLabel.Text = ResourceStrings.GetString(-782365760);
		//
		//ReceiverHintLabel
		//
		this.ReceiverHintLabel.AutoSize = true;
		this.ReceiverHintLabel.Location = new System.Drawing.Point(6, 18);
		this.ReceiverHintLabel.Name = ResourceStrings.GetString(-782282995);
		this.ReceiverHintLabel.Size = new System.Drawing.Size(36, 13);
		this.ReceiverHintLabel.TabIndex = 0;
		this.ReceiverHintLabel.Text = ResourceStrings.GetString(-782343481);
		//
		//CalibrationLabel1
		//
		this.CalibrationLabel1.BackColor = System.Drawing.Color.Transparent;
		this.CalibrationLabel1.Cursor = System.Windows.Forms.Cursors.Default;
		this.CalibrationLabel1.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.CalibrationLabel1.ForeColor = System.Drawing.SystemColors.ControlText;
		this.CalibrationLabel1.Location = new System.Drawing.Point(6, 231);
		this.CalibrationLabel1.Name = ResourceStrings.GetString(-782360984);
		this.CalibrationLabel1.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.CalibrationLabel1.Size = new System.Drawing.Size(58, 15);
		this.CalibrationLabel1.TabIndex = 111;
		this.CalibrationLabel1.Text = ResourceStrings.GetString(-782282977);
		this.CalibrationLabel1.TextAlign = System.Drawing.ContentAlignment.TopRight;
		//
		//CalibrationLabel2
		//
		this.CalibrationLabel2.BackColor = System.Drawing.Color.Transparent;
		this.CalibrationLabel2.Cursor = System.Windows.Forms.Cursors.Default;
		this.CalibrationLabel2.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.CalibrationLabel2.ForeColor = System.Drawing.SystemColors.ControlText;
		this.CalibrationLabel2.Location = new System.Drawing.Point(6, 205);
		this.CalibrationLabel2.Name = ResourceStrings.GetString(-782282973);
		this.CalibrationLabel2.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.CalibrationLabel2.Size = new System.Drawing.Size(58, 15);
		this.CalibrationLabel2.TabIndex = 110;
		this.CalibrationLabel2.Text = ResourceStrings.GetString(-782282955);
		this.CalibrationLabel2.TextAlign = System.Drawing.ContentAlignment.TopRight;
		//
		//CalibrationLabel3
		//
		this.CalibrationLabel3.BackColor = System.Drawing.Color.Transparent;
		this.CalibrationLabel3.Cursor = System.Windows.Forms.Cursors.Default;
		this.CalibrationLabel3.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.CalibrationLabel3.ForeColor = System.Drawing.SystemColors.ControlText;
		this.CalibrationLabel3.Location = new System.Drawing.Point(6, 179);
		this.CalibrationLabel3.Name = ResourceStrings.GetString(-782282951);
		this.CalibrationLabel3.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.CalibrationLabel3.Size = new System.Drawing.Size(58, 15);
		this.CalibrationLabel3.TabIndex = 109;
		this.CalibrationLabel3.Text = ResourceStrings.GetString(-782282933);
		this.CalibrationLabel3.TextAlign = System.Drawing.ContentAlignment.TopRight;
		//
		//CalibrationLabel4
		//
		this.CalibrationLabel4.BackColor = System.Drawing.Color.Transparent;
		this.CalibrationLabel4.Cursor = System.Windows.Forms.Cursors.Default;
		this.CalibrationLabel4.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.CalibrationLabel4.ForeColor = System.Drawing.SystemColors.ControlText;
		this.CalibrationLabel4.Location = new System.Drawing.Point(6, 153);
		this.CalibrationLabel4.Name = ResourceStrings.GetString(-782282913);
		this.CalibrationLabel4.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.CalibrationLabel4.Size = new System.Drawing.Size(58, 15);
		this.CalibrationLabel4.TabIndex = 108;
		this.CalibrationLabel4.Text = ResourceStrings.GetString(-782282911);
		this.CalibrationLabel4.TextAlign = System.Drawing.ContentAlignment.TopRight;
		//
		//CalibrationLabel5
		//
		this.CalibrationLabel5.BackColor = System.Drawing.Color.Transparent;
		this.CalibrationLabel5.Cursor = System.Windows.Forms.Cursors.Default;
		this.CalibrationLabel5.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.CalibrationLabel5.ForeColor = System.Drawing.SystemColors.ControlText;
		this.CalibrationLabel5.Location = new System.Drawing.Point(6, 127);
		this.CalibrationLabel5.Name = ResourceStrings.GetString(-782282891);
		this.CalibrationLabel5.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.CalibrationLabel5.Size = new System.Drawing.Size(58, 15);
		this.CalibrationLabel5.TabIndex = 107;
		this.CalibrationLabel5.Text = ResourceStrings.GetString(-782283130);
		this.CalibrationLabel5.TextAlign = System.Drawing.ContentAlignment.TopRight;
		//
		//CalibrationLabel6
		//
		this.CalibrationLabel6.BackColor = System.Drawing.Color.Transparent;
		this.CalibrationLabel6.Cursor = System.Windows.Forms.Cursors.Default;
		this.CalibrationLabel6.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.CalibrationLabel6.ForeColor = System.Drawing.SystemColors.ControlText;
		this.CalibrationLabel6.Location = new System.Drawing.Point(6, 101);
		this.CalibrationLabel6.Name = ResourceStrings.GetString(-782309406);
		this.CalibrationLabel6.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.CalibrationLabel6.Size = new System.Drawing.Size(58, 15);
		this.CalibrationLabel6.TabIndex = 106;
		this.CalibrationLabel6.Text = ResourceStrings.GetString(-782283125);
		this.CalibrationLabel6.TextAlign = System.Drawing.ContentAlignment.TopRight;
		//
		//CalibrationLabel7
		//
		this.CalibrationLabel7.BackColor = System.Drawing.Color.Transparent;
		this.CalibrationLabel7.Cursor = System.Windows.Forms.Cursors.Default;
		this.CalibrationLabel7.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.CalibrationLabel7.ForeColor = System.Drawing.SystemColors.ControlText;
		this.CalibrationLabel7.Location = new System.Drawing.Point(6, 75);
		this.CalibrationLabel7.Name = ResourceStrings.GetString(-782283108);
		this.CalibrationLabel7.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.CalibrationLabel7.Size = new System.Drawing.Size(58, 15);
		this.CalibrationLabel7.TabIndex = 105;
		this.CalibrationLabel7.Text = ResourceStrings.GetString(-782283103);
		this.CalibrationLabel7.TextAlign = System.Drawing.ContentAlignment.TopRight;
		//
		//ReceiverGroup
		//
		this.ReceiverGroup.Controls.Add(this.LevelHintLabel);
		this.ReceiverGroup.Controls.Add(this.LevelHintLabel2);
		this.ReceiverGroup.Controls.Add(this.LevelOverrideCheck);
		this.ReceiverGroup.Controls.Add(this.LevelBox1);
		this.ReceiverGroup.Controls.Add(this.LevelBox2);
		this.ReceiverGroup.Controls.Add(this.LevelBox3);
		this.ReceiverGroup.Controls.Add(this.LevelBox4);
		this.ReceiverGroup.Controls.Add(this.LevelBox5);
		this.ReceiverGroup.Controls.Add(this.LevelBox6);
		this.ReceiverGroup.Controls.Add(this.LevelBox7);
		this.ReceiverGroup.Controls.Add(this.SourceFieldBox1);
		this.ReceiverGroup.Controls.Add(this.SourceFieldBox2);
		this.ReceiverGroup.Controls.Add(this.SourceFieldBox3);
		this.ReceiverGroup.Controls.Add(this.SourceFieldBox4);
		this.ReceiverGroup.Controls.Add(this.SourceFieldBox5);
		this.ReceiverGroup.Controls.Add(this.SourceFieldBox6);
		this.ReceiverGroup.Controls.Add(this.SourceFieldBox7);
		this.ReceiverGroup.Location = new System.Drawing.Point(70, 20);
		this.ReceiverGroup.Name = ResourceStrings.GetString(-782283086);
		this.ReceiverGroup.Size = new System.Drawing.Size(134, 235);
		this.ReceiverGroup.TabIndex = 0;
		this.ReceiverGroup.TabStop = false;
		this.ReceiverGroup.Text = ResourceStrings.GetString(-782349176);
		//
		//LevelHintLabel
		//
		this.LevelHintLabel.AutoSize = true;
		this.LevelHintLabel.Location = new System.Drawing.Point(67, 18);
		this.LevelHintLabel.Name = ResourceStrings.GetString(-782283071);
		this.LevelHintLabel.Size = new System.Drawing.Size(34, 13);
		this.LevelHintLabel.TabIndex = 113;
		this.LevelHintLabel.Text = ResourceStrings.GetString(-782365760);
		//
		//LevelHintLabel2
		//
		this.LevelHintLabel2.AutoSize = true;
		this.LevelHintLabel2.Location = new System.Drawing.Point(6, 18);
		this.LevelHintLabel2.Name = ResourceStrings.GetString(-782283041);
		this.LevelHintLabel2.Size = new System.Drawing.Size(36, 13);
		this.LevelHintLabel2.TabIndex = 0;
		this.LevelHintLabel2.Text = ResourceStrings.GetString(-782343481);
		//
		//LevelOverrideCheck
		//
		this.LevelOverrideCheck.AutoSize = true;
		this.LevelOverrideCheck.Location = new System.Drawing.Point(6, 34);
		this.LevelOverrideCheck.Name = ResourceStrings.GetString(-782283030);
		this.LevelOverrideCheck.Size = new System.Drawing.Size(51, 17);
		this.LevelOverrideCheck.TabIndex = 1;
		this.LevelOverrideCheck.Text = ResourceStrings.GetString(-782282759);
		this.LevelOverrideCheck.UseVisualStyleBackColor = true;
		//
		//ResponseTab
		//
		this.ResponseTab.Controls.Add(this.TemperatureBox);
		this.ResponseTab.Controls.Add(this.HumidityBox);
		this.ResponseTab.Controls.Add(this.PressureBox);
		this.ResponseTab.Controls.Add(this.Caption11);
		this.ResponseTab.Controls.Add(this.Caption12);
		this.ResponseTab.Controls.Add(this.Caption13);
		this.ResponseTab.Controls.Add(this.Caption14);
		this.ResponseTab.Controls.Add(this.Caption15);
		this.ResponseTab.Controls.Add(this.Caption16);
		this.ResponseTab.Location = new System.Drawing.Point(4, 22);
		this.ResponseTab.Name = ResourceStrings.GetString(-782360762);
		this.ResponseTab.Size = new System.Drawing.Size(424, 322);
		this.ResponseTab.TabIndex = 3;
		this.ResponseTab.Text = ResourceStrings.GetString(-782360757);
		this.ResponseTab.UseVisualStyleBackColor = true;
		//
		//Caption11
		//
		this.Caption11.BackColor = System.Drawing.Color.Transparent;
		this.Caption11.Cursor = System.Windows.Forms.Cursors.Default;
		this.Caption11.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.Caption11.ForeColor = System.Drawing.SystemColors.ControlText;
		this.Caption11.Location = new System.Drawing.Point(253, 95);
		this.Caption11.Name = ResourceStrings.GetString(-782352657);
		this.Caption11.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Caption11.Size = new System.Drawing.Size(56, 15);
		this.Caption11.TabIndex = 99;
		this.Caption11.Text = ResourceStrings.GetString(-782358201);
		//
		//Caption12
		//
		this.Caption12.BackColor = System.Drawing.Color.Transparent;
		this.Caption12.Cursor = System.Windows.Forms.Cursors.Default;
		this.Caption12.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.Caption12.ForeColor = System.Drawing.SystemColors.ControlText;
		this.Caption12.Location = new System.Drawing.Point(253, 121);
		this.Caption12.Name = ResourceStrings.GetString(-782352690);
		this.Caption12.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Caption12.Size = new System.Drawing.Size(56, 15);
		this.Caption12.TabIndex = 98;
		this.Caption12.Text = ResourceStrings.GetString(-782358000);
		//
		//Caption13
		//
		this.Caption13.BackColor = System.Drawing.Color.Transparent;
		this.Caption13.Cursor = System.Windows.Forms.Cursors.Default;
		this.Caption13.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.Caption13.ForeColor = System.Drawing.SystemColors.ControlText;
		this.Caption13.Location = new System.Drawing.Point(253, 69);
		this.Caption13.Name = ResourceStrings.GetString(-782283014);
		this.Caption13.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Caption13.Size = new System.Drawing.Size(56, 15);
		this.Caption13.TabIndex = 97;
		this.Caption13.Text = ResourceStrings.GetString(-782358249);
		//
		//Caption14
		//
		this.Caption14.BackColor = System.Drawing.Color.Transparent;
		this.Caption14.Cursor = System.Windows.Forms.Cursors.Default;
		this.Caption14.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.Caption14.ForeColor = System.Drawing.SystemColors.ControlText;
		this.Caption14.Location = new System.Drawing.Point(75, 121);
		this.Caption14.Name = ResourceStrings.GetString(-782352722);
		this.Caption14.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Caption14.Size = new System.Drawing.Size(108, 15);
		this.Caption14.TabIndex = 96;
		this.Caption14.Text = ResourceStrings.GetString(-782283254);
		this.Caption14.TextAlign = System.Drawing.ContentAlignment.TopRight;
		//
		//Caption15
		//
		this.Caption15.BackColor = System.Drawing.Color.Transparent;
		this.Caption15.Cursor = System.Windows.Forms.Cursors.Default;
		this.Caption15.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.Caption15.ForeColor = System.Drawing.SystemColors.ControlText;
		this.Caption15.Location = new System.Drawing.Point(75, 95);
		this.Caption15.Name = ResourceStrings.GetString(-782336284);
		this.Caption15.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Caption15.Size = new System.Drawing.Size(108, 15);
		this.Caption15.TabIndex = 94;
		this.Caption15.Text = ResourceStrings.GetString(-782283237);
		this.Caption15.TextAlign = System.Drawing.ContentAlignment.TopRight;
		//
		//Caption16
		//
		this.Caption16.BackColor = System.Drawing.Color.Transparent;
		this.Caption16.Cursor = System.Windows.Forms.Cursors.Default;
		this.Caption16.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.Caption16.ForeColor = System.Drawing.SystemColors.ControlText;
		this.Caption16.Location = new System.Drawing.Point(75, 69);
		this.Caption16.Name = ResourceStrings.GetString(-782283224);
		this.Caption16.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Caption16.Size = new System.Drawing.Size(108, 15);
		this.Caption16.TabIndex = 92;
		this.Caption16.Text = ResourceStrings.GetString(-782283194);
		this.Caption16.TextAlign = System.Drawing.ContentAlignment.TopRight;
		//
		//GeneralTab
		//
		this.GeneralTab.Controls.Add(this.SerialBox);
		this.GeneralTab.Controls.Add(this.LabelBox);
		this.GeneralTab.Controls.Add(this.OperatorBox);
		this.GeneralTab.Controls.Add(this.PositionBox);
		this.GeneralTab.Controls.Add(this.ProjectBox);
		this.GeneralTab.Controls.Add(this.GeneralFieldLabel1);
		this.GeneralTab.Controls.Add(this.InfoSubHeaderLabel);
		this.GeneralTab.Controls.Add(this.GeneralFieldLabel2);
		this.GeneralTab.Controls.Add(this.GeneralFieldLabel3);
		this.GeneralTab.Controls.Add(this.GeneralFieldLabel4);
		this.GeneralTab.Location = new System.Drawing.Point(4, 22);
		this.GeneralTab.Name = ResourceStrings.GetString(-782360882);
		this.GeneralTab.Padding = new System.Windows.Forms.Padding(3);
		this.GeneralTab.Size = new System.Drawing.Size(424, 322);
		this.GeneralTab.TabIndex = 0;
		this.GeneralTab.Text = ResourceStrings.GetString(-782360880);
		this.GeneralTab.UseVisualStyleBackColor = true;
		//
		//GeneralFieldLabel1
		//
		this.GeneralFieldLabel1.BackColor = System.Drawing.Color.Transparent;
		this.GeneralFieldLabel1.Cursor = System.Windows.Forms.Cursors.Default;
		this.GeneralFieldLabel1.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.GeneralFieldLabel1.ForeColor = System.Drawing.SystemColors.ControlText;
		this.GeneralFieldLabel1.Location = new System.Drawing.Point(19, 134);
		this.GeneralFieldLabel1.Name = ResourceStrings.GetString(-782360864);
		this.GeneralFieldLabel1.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.GeneralFieldLabel1.Size = new System.Drawing.Size(60, 15);
		this.GeneralFieldLabel1.TabIndex = 55;
		this.GeneralFieldLabel1.Text = ResourceStrings.GetString(-782360834);
		this.GeneralFieldLabel1.TextAlign = System.Drawing.ContentAlignment.TopRight;
		//
		//GeneralFieldLabel2
		//
		this.GeneralFieldLabel2.BackColor = System.Drawing.Color.Transparent;
		this.GeneralFieldLabel2.Cursor = System.Windows.Forms.Cursors.Default;
		this.GeneralFieldLabel2.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.GeneralFieldLabel2.ForeColor = System.Drawing.SystemColors.ControlText;
		this.GeneralFieldLabel2.Location = new System.Drawing.Point(19, 82);
		this.GeneralFieldLabel2.Name = ResourceStrings.GetString(-782361046);
		this.GeneralFieldLabel2.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.GeneralFieldLabel2.Size = new System.Drawing.Size(60, 15);
		this.GeneralFieldLabel2.TabIndex = 53;
		this.GeneralFieldLabel2.Text = ResourceStrings.GetString(-782283182);
		this.GeneralFieldLabel2.TextAlign = System.Drawing.ContentAlignment.TopRight;
		//
		//GeneralFieldLabel3
		//
		this.GeneralFieldLabel3.BackColor = System.Drawing.Color.Transparent;
		this.GeneralFieldLabel3.Cursor = System.Windows.Forms.Cursors.Default;
		this.GeneralFieldLabel3.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.GeneralFieldLabel3.ForeColor = System.Drawing.SystemColors.ControlText;
		this.GeneralFieldLabel3.Location = new System.Drawing.Point(19, 56);
		this.GeneralFieldLabel3.Name = ResourceStrings.GetString(-782360584);
		this.GeneralFieldLabel3.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.GeneralFieldLabel3.Size = new System.Drawing.Size(60, 15);
		this.GeneralFieldLabel3.TabIndex = 52;
		this.GeneralFieldLabel3.Text = ResourceStrings.GetString(-782283165);
		this.GeneralFieldLabel3.TextAlign = System.Drawing.ContentAlignment.TopRight;
		//
		//GeneralFieldLabel4
		//
		this.GeneralFieldLabel4.BackColor = System.Drawing.Color.Transparent;
		this.GeneralFieldLabel4.Cursor = System.Windows.Forms.Cursors.Default;
		this.GeneralFieldLabel4.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.GeneralFieldLabel4.ForeColor = System.Drawing.SystemColors.ControlText;
		this.GeneralFieldLabel4.Location = new System.Drawing.Point(19, 30);
		this.GeneralFieldLabel4.Name = ResourceStrings.GetString(-782360794);
		this.GeneralFieldLabel4.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.GeneralFieldLabel4.Size = new System.Drawing.Size(60, 15);
		this.GeneralFieldLabel4.TabIndex = 51;
		this.GeneralFieldLabel4.Text = ResourceStrings.GetString(-782283152);
		this.GeneralFieldLabel4.TextAlign = System.Drawing.ContentAlignment.TopRight;
		//
		//SpectrumTab
		//
		this.SpectrumTab.Controls.Add(this.RotationBox);
		this.SpectrumTab.Controls.Add(this.ReceiverNoBox);
		this.SpectrumTab.Controls.Add(this.SourceNoBox);
		this.SpectrumTab.Controls.Add(this.Caption22);
		this.SpectrumTab.Controls.Add(this.Caption23);
		this.SpectrumTab.Controls.Add(this.Caption24);
		this.SpectrumTab.Controls.Add(this.ZBox);
		this.SpectrumTab.Controls.Add(this.ZLabel);
		this.SpectrumTab.Controls.Add(this.YBox);
		this.SpectrumTab.Controls.Add(this.YLabel);
		this.SpectrumTab.Controls.Add(this.XBox);
		this.SpectrumTab.Controls.Add(this.XLabel);
		this.SpectrumTab.Controls.Add(this.Caption19);
		this.SpectrumTab.Controls.Add(this.Caption20);
		this.SpectrumTab.Controls.Add(this.Caption21);
		this.SpectrumTab.Location = new System.Drawing.Point(4, 22);
		this.SpectrumTab.Name = ResourceStrings.GetString(-782283392);
		this.SpectrumTab.Size = new System.Drawing.Size(424, 322);
		this.SpectrumTab.TabIndex = 4;
		this.SpectrumTab.Text = ResourceStrings.GetString(-782338291);
		this.SpectrumTab.UseVisualStyleBackColor = true;
		//
		//Caption22
		//
		this.Caption22.BackColor = System.Drawing.Color.Transparent;
		this.Caption22.Cursor = System.Windows.Forms.Cursors.Default;
		this.Caption22.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.Caption22.ForeColor = System.Drawing.SystemColors.ControlText;
		this.Caption22.Location = new System.Drawing.Point(335, 53);
		this.Caption22.Name = ResourceStrings.GetString(-782361202);
		this.Caption22.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Caption22.Size = new System.Drawing.Size(23, 17);
		this.Caption22.TabIndex = 98;
		this.Caption22.Text = ResourceStrings.GetString(-782361200);
		//
		//Caption23
		//
		this.Caption23.BackColor = System.Drawing.Color.Transparent;
		this.Caption23.Cursor = System.Windows.Forms.Cursors.Default;
		this.Caption23.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.Caption23.ForeColor = System.Drawing.SystemColors.ControlText;
		this.Caption23.Location = new System.Drawing.Point(335, 79);
		this.Caption23.Name = ResourceStrings.GetString(-782361192);
		this.Caption23.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Caption23.Size = new System.Drawing.Size(23, 17);
		this.Caption23.TabIndex = 97;
		this.Caption23.Text = ResourceStrings.GetString(-782361200);
		//
		//Caption24
		//
		this.Caption24.BackColor = System.Drawing.Color.Transparent;
		this.Caption24.Cursor = System.Windows.Forms.Cursors.Default;
		this.Caption24.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.Caption24.ForeColor = System.Drawing.SystemColors.ControlText;
		this.Caption24.Location = new System.Drawing.Point(335, 105);
		this.Caption24.Name = ResourceStrings.GetString(-782361174);
		this.Caption24.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Caption24.Size = new System.Drawing.Size(23, 17);
		this.Caption24.TabIndex = 96;
		this.Caption24.Text = ResourceStrings.GetString(-782361200);
		//
		//ZLabel
		//
		this.ZLabel.BackColor = System.Drawing.Color.Transparent;
		this.ZLabel.Cursor = System.Windows.Forms.Cursors.Default;
		this.ZLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.ZLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		this.ZLabel.Location = new System.Drawing.Point(223, 105);
		this.ZLabel.Name = ResourceStrings.GetString(-782361156);
		this.ZLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.ZLabel.Size = new System.Drawing.Size(33, 15);
		this.ZLabel.TabIndex = 95;
		this.ZLabel.Text = ResourceStrings.GetString(-782361138);
		this.ZLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		//
		//YLabel
		//
		this.YLabel.BackColor = System.Drawing.Color.Transparent;
		this.YLabel.Cursor = System.Windows.Forms.Cursors.Default;
		this.YLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.YLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		this.YLabel.Location = new System.Drawing.Point(223, 79);
		this.YLabel.Name = ResourceStrings.GetString(-782361129);
		this.YLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.YLabel.Size = new System.Drawing.Size(33, 15);
		this.YLabel.TabIndex = 93;
		this.YLabel.Text = ResourceStrings.GetString(-782361127);
		this.YLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		//
		//XLabel
		//
		this.XLabel.BackColor = System.Drawing.Color.Transparent;
		this.XLabel.Cursor = System.Windows.Forms.Cursors.Default;
		this.XLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.XLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		this.XLabel.Location = new System.Drawing.Point(223, 53);
		this.XLabel.Name = ResourceStrings.GetString(-782361106);
		this.XLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.XLabel.Size = new System.Drawing.Size(33, 15);
		this.XLabel.TabIndex = 91;
		this.XLabel.Text = ResourceStrings.GetString(-782361104);
		this.XLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		//
		//Caption19
		//
		this.Caption19.BackColor = System.Drawing.Color.Transparent;
		this.Caption19.Cursor = System.Windows.Forms.Cursors.Default;
		this.Caption19.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.Caption19.ForeColor = System.Drawing.SystemColors.ControlText;
		this.Caption19.Location = new System.Drawing.Point(47, 105);
		this.Caption19.Name = ResourceStrings.GetString(-782361337);
		this.Caption19.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Caption19.Size = new System.Drawing.Size(57, 15);
		this.Caption19.TabIndex = 76;
		this.Caption19.Text = ResourceStrings.GetString(-782283371);
		this.Caption19.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		//
		//Caption20
		//
		this.Caption20.BackColor = System.Drawing.Color.Transparent;
		this.Caption20.Cursor = System.Windows.Forms.Cursors.Default;
		this.Caption20.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.Caption20.ForeColor = System.Drawing.SystemColors.ControlText;
		this.Caption20.Location = new System.Drawing.Point(44, 79);
		this.Caption20.Name = ResourceStrings.GetString(-782361318);
		this.Caption20.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Caption20.Size = new System.Drawing.Size(60, 15);
		this.Caption20.TabIndex = 74;
		this.Caption20.Text = ResourceStrings.GetString(-782361300);
		this.Caption20.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		//
		//Caption21
		//
		this.Caption21.BackColor = System.Drawing.Color.Transparent;
		this.Caption21.Cursor = System.Windows.Forms.Cursors.Default;
		this.Caption21.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.Caption21.ForeColor = System.Drawing.SystemColors.ControlText;
		this.Caption21.Location = new System.Drawing.Point(54, 53);
		this.Caption21.Name = ResourceStrings.GetString(-782345927);
		this.Caption21.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Caption21.Size = new System.Drawing.Size(50, 15);
		this.Caption21.TabIndex = 72;
		this.Caption21.Text = ResourceStrings.GetString(-782361284);
		this.Caption21.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		//
		//DetailsTab
		//
		this.DetailsTab.Controls.Add(this.AutoCalibrateCheck);
		this.DetailsTab.Controls.Add(this.MeasurementLabel2);
		this.DetailsTab.Controls.Add(this.MeasurementLabel3);
		this.DetailsTab.Controls.Add(this.SpectrumLabel1);
		this.DetailsTab.Controls.Add(this.SpectrumLabel2);
		this.DetailsTab.Controls.Add(this.MeasurementTypeCombo);
		this.DetailsTab.Controls.Add(this.MeasurementLabel1);
		this.DetailsTab.Controls.Add(this.NoCalibrationLabel);
		this.DetailsTab.Controls.Add(this.SourceFieldLabel1);
		this.DetailsTab.Controls.Add(this.SourceFieldLabel2);
		this.DetailsTab.Controls.Add(this.SourceFieldLabel3);
		this.DetailsTab.Controls.Add(this.ProbeDistanceLabel);
		this.DetailsTab.Controls.Add(this.ReceiverTypeCombo);
		this.DetailsTab.Controls.Add(this.ProbeDistanceBox);
		this.DetailsTab.Controls.Add(this.Caption17);
		this.DetailsTab.Controls.Add(this.Caption18);
		this.DetailsTab.Controls.Add(this.InfoHeaderLabel);
		this.DetailsTab.Controls.Add(this.DetailLabel1);
		this.DetailsTab.Controls.Add(this.DetailLabel2);
		this.DetailsTab.Controls.Add(this.DetailLabel3);
		this.DetailsTab.Controls.Add(this.DetailLabel4);
		this.DetailsTab.Controls.Add(this.DetailLabel5);
		this.DetailsTab.Controls.Add(this.DetailLabel6);
		this.DetailsTab.Controls.Add(this.DetailLabel7);
		this.DetailsTab.Controls.Add(this.DetailLabel8);
		this.DetailsTab.Controls.Add(this.DetailLabel9);
		this.DetailsTab.Controls.Add(this.DetailLabel10);
		this.DetailsTab.Controls.Add(this.DetailLabel11);
		this.DetailsTab.Controls.Add(this.DetailLabel12);
		this.DetailsTab.Controls.Add(this.DetailLabel13);
		this.DetailsTab.Controls.Add(this.DetailLabel14);
		this.DetailsTab.Controls.Add(this.DetailLabel15);
		this.DetailsTab.Controls.Add(this.DetailLabel16);
		this.DetailsTab.Location = new System.Drawing.Point(4, 22);
		this.DetailsTab.Name = ResourceStrings.GetString(-782283355);
		this.DetailsTab.Padding = new System.Windows.Forms.Padding(3);
		this.DetailsTab.Size = new System.Drawing.Size(424, 322);
		this.DetailsTab.TabIndex = 1;
		this.DetailsTab.Text = ResourceStrings.GetString(-782349683);
		this.DetailsTab.UseVisualStyleBackColor = true;
		//
		//AutoCalibrateCheck
		//
		this.AutoCalibrateCheck.AutoSize = true;
		this.AutoCalibrateCheck.Enabled = false;
		this.AutoCalibrateCheck.Location = new System.Drawing.Point(140, 109);
		this.AutoCalibrateCheck.Name = ResourceStrings.GetString(-782343751);
		this.AutoCalibrateCheck.Size = new System.Drawing.Size(78, 17);
		this.AutoCalibrateCheck.TabIndex = 119;
		this.AutoCalibrateCheck.Text = ResourceStrings.GetString(-782343725);
		this.AutoCalibrateCheck.ThreeState = true;
		this.AutoCalibrateCheck.UseVisualStyleBackColor = true;
		//
		//MeasurementLabel2
		//
		this.MeasurementLabel2.BackColor = System.Drawing.Color.White;
		this.MeasurementLabel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.MeasurementLabel2.Cursor = System.Windows.Forms.Cursors.Default;
		this.MeasurementLabel2.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.MeasurementLabel2.ForeColor = System.Drawing.SystemColors.ControlText;
		this.MeasurementLabel2.Location = new System.Drawing.Point(140, 129);
		this.MeasurementLabel2.Name = ResourceStrings.GetString(-782283340);
		this.MeasurementLabel2.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.MeasurementLabel2.Size = new System.Drawing.Size(226, 15);
		this.MeasurementLabel2.TabIndex = 117;
		this.MeasurementLabel2.Visible = false;
		//
		//MeasurementLabel3
		//
		this.MeasurementLabel3.BackColor = System.Drawing.Color.Transparent;
		this.MeasurementLabel3.Cursor = System.Windows.Forms.Cursors.Default;
		this.MeasurementLabel3.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.MeasurementLabel3.ForeColor = System.Drawing.SystemColors.ControlText;
		this.MeasurementLabel3.Location = new System.Drawing.Point(30, 130);
		this.MeasurementLabel3.Name = ResourceStrings.GetString(-782283324);
		this.MeasurementLabel3.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.MeasurementLabel3.Size = new System.Drawing.Size(104, 15);
		this.MeasurementLabel3.TabIndex = 118;
		this.MeasurementLabel3.Text = ResourceStrings.GetString(-782283310);
		this.MeasurementLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		this.MeasurementLabel3.Visible = false;
		//
		//SpectrumLabel1
		//
		this.SpectrumLabel1.BackColor = System.Drawing.Color.White;
		this.SpectrumLabel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.SpectrumLabel1.Cursor = System.Windows.Forms.Cursors.Default;
		this.SpectrumLabel1.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.SpectrumLabel1.ForeColor = System.Drawing.SystemColors.ControlText;
		this.SpectrumLabel1.Location = new System.Drawing.Point(140, 89);
		this.SpectrumLabel1.Name = ResourceStrings.GetString(-782283291);
		this.SpectrumLabel1.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.SpectrumLabel1.Size = new System.Drawing.Size(226, 15);
		this.SpectrumLabel1.TabIndex = 115;
		//
		//SpectrumLabel2
		//
		this.SpectrumLabel2.BackColor = System.Drawing.Color.Transparent;
		this.SpectrumLabel2.Cursor = System.Windows.Forms.Cursors.Default;
		this.SpectrumLabel2.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.SpectrumLabel2.ForeColor = System.Drawing.SystemColors.ControlText;
		this.SpectrumLabel2.Location = new System.Drawing.Point(30, 90);
		this.SpectrumLabel2.Name = ResourceStrings.GetString(-782283265);
		this.SpectrumLabel2.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.SpectrumLabel2.Size = new System.Drawing.Size(104, 15);
		this.SpectrumLabel2.TabIndex = 116;
		this.SpectrumLabel2.Text = ResourceStrings.GetString(-782283507);
		this.SpectrumLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		//
		//MeasurementTypeCombo
		//
		this.MeasurementTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.MeasurementTypeCombo.FormattingEnabled = true;
		this.MeasurementTypeCombo.Location = new System.Drawing.Point(140, 177);
		this.MeasurementTypeCombo.Name = ResourceStrings.GetString(-782283481);
		this.MeasurementTypeCombo.Size = new System.Drawing.Size(226, 21);
		this.MeasurementTypeCombo.TabIndex = 113;
		//
		//MeasurementLabel1
		//
		this.MeasurementLabel1.BackColor = System.Drawing.Color.Transparent;
		this.MeasurementLabel1.Cursor = System.Windows.Forms.Cursors.Default;
		this.MeasurementLabel1.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.MeasurementLabel1.ForeColor = System.Drawing.SystemColors.ControlText;
		this.MeasurementLabel1.Location = new System.Drawing.Point(30, 180);
		this.MeasurementLabel1.Name = ResourceStrings.GetString(-782283467);
		this.MeasurementLabel1.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.MeasurementLabel1.Size = new System.Drawing.Size(104, 15);
		this.MeasurementLabel1.TabIndex = 114;
		this.MeasurementLabel1.Text = ResourceStrings.GetString(-782283453);
		this.MeasurementLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		//
		//NoCalibrationLabel
		//
		this.NoCalibrationLabel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
		this.NoCalibrationLabel.Location = new System.Drawing.Point(6, 305);
		this.NoCalibrationLabel.Name = ResourceStrings.GetString(-782283432);
		this.NoCalibrationLabel.Size = new System.Drawing.Size(412, 14);
		this.NoCalibrationLabel.TabIndex = 112;
		this.NoCalibrationLabel.Text = ResourceStrings.GetString(-782283414);
		this.NoCalibrationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		//
		//SourceFieldLabel1
		//
		this.SourceFieldLabel1.BackColor = System.Drawing.Color.Transparent;
		this.SourceFieldLabel1.Cursor = System.Windows.Forms.Cursors.Default;
		this.SourceFieldLabel1.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.SourceFieldLabel1.ForeColor = System.Drawing.SystemColors.ControlText;
		this.SourceFieldLabel1.Location = new System.Drawing.Point(372, 245);
		this.SourceFieldLabel1.Name = ResourceStrings.GetString(-782283617);
		this.SourceFieldLabel1.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.SourceFieldLabel1.Size = new System.Drawing.Size(40, 15);
		this.SourceFieldLabel1.TabIndex = 111;
		this.SourceFieldLabel1.Text = ResourceStrings.GetString(-782283594);
		this.SourceFieldLabel1.Visible = false;
		//
		//SourceFieldLabel2
		//
		this.SourceFieldLabel2.BackColor = System.Drawing.Color.White;
		this.SourceFieldLabel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.SourceFieldLabel2.Cursor = System.Windows.Forms.Cursors.Default;
		this.SourceFieldLabel2.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.SourceFieldLabel2.ForeColor = System.Drawing.SystemColors.ControlText;
		this.SourceFieldLabel2.Location = new System.Drawing.Point(311, 245);
		this.SourceFieldLabel2.Name = ResourceStrings.GetString(-782283590);
		this.SourceFieldLabel2.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.SourceFieldLabel2.Size = new System.Drawing.Size(55, 15);
		this.SourceFieldLabel2.TabIndex = 11;
		this.SourceFieldLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		this.SourceFieldLabel2.Visible = false;
		//
		//SourceFieldLabel3
		//
		this.SourceFieldLabel3.BackColor = System.Drawing.Color.Transparent;
		this.SourceFieldLabel3.Cursor = System.Windows.Forms.Cursors.Default;
		this.SourceFieldLabel3.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.SourceFieldLabel3.ForeColor = System.Drawing.SystemColors.ControlText;
		this.SourceFieldLabel3.Location = new System.Drawing.Point(240, 245);
		this.SourceFieldLabel3.Name = ResourceStrings.GetString(-782283575);
		this.SourceFieldLabel3.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.SourceFieldLabel3.Size = new System.Drawing.Size(65, 15);
		this.SourceFieldLabel3.TabIndex = 109;
		this.SourceFieldLabel3.Text = ResourceStrings.GetString(-782283551);
		this.SourceFieldLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		this.SourceFieldLabel3.Visible = false;
		//
		//ProbeDistanceLabel
		//
		this.ProbeDistanceLabel.BackColor = System.Drawing.Color.White;
		this.ProbeDistanceLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.ProbeDistanceLabel.Cursor = System.Windows.Forms.Cursors.Default;
		this.ProbeDistanceLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.ProbeDistanceLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		this.ProbeDistanceLabel.Location = new System.Drawing.Point(140, 69);
		this.ProbeDistanceLabel.Name = ResourceStrings.GetString(-782283524);
		this.ProbeDistanceLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.ProbeDistanceLabel.Size = new System.Drawing.Size(226, 15);
		this.ProbeDistanceLabel.TabIndex = 2;
		//
		//ReceiverTypeCombo
		//
		this.ReceiverTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.ReceiverTypeCombo.FormattingEnabled = true;
		this.ReceiverTypeCombo.Items.AddRange(new object[] {ResourceStrings.GetString(-782283766), ResourceStrings.GetString(-782283739), ResourceStrings.GetString(-782283711), ResourceStrings.GetString(-782283675), ResourceStrings.GetString(-782283893), ResourceStrings.GetString(-782283868), ResourceStrings.GetString(-782283825), ResourceStrings.GetString(-782283803), ResourceStrings.GetString(-782345174)});
		this.ReceiverTypeCombo.Location = new System.Drawing.Point(140, 150);
		this.ReceiverTypeCombo.Name = ResourceStrings.GetString(-782283783);
		this.ReceiverTypeCombo.Size = new System.Drawing.Size(226, 21);
		this.ReceiverTypeCombo.TabIndex = 4;
		//
		//Caption17
		//
		this.Caption17.BackColor = System.Drawing.Color.Transparent;
		this.Caption17.Cursor = System.Windows.Forms.Cursors.Default;
		this.Caption17.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.Caption17.ForeColor = System.Drawing.SystemColors.ControlText;
		this.Caption17.Location = new System.Drawing.Point(201, 267);
		this.Caption17.Name = ResourceStrings.GetString(-782284009);
		this.Caption17.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Caption17.Size = new System.Drawing.Size(33, 15);
		this.Caption17.TabIndex = 103;
		this.Caption17.Text = ResourceStrings.GetString(-782283995);
		this.Caption17.Visible = false;
		//
		//Caption18
		//
		this.Caption18.BackColor = System.Drawing.Color.Transparent;
		this.Caption18.Cursor = System.Windows.Forms.Cursors.Default;
		this.Caption18.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.Caption18.ForeColor = System.Drawing.SystemColors.ControlText;
		this.Caption18.Location = new System.Drawing.Point(30, 267);
		this.Caption18.Name = ResourceStrings.GetString(-782283990);
		this.Caption18.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Caption18.Size = new System.Drawing.Size(104, 15);
		this.Caption18.TabIndex = 101;
		this.Caption18.Text = ResourceStrings.GetString(-782283976);
		this.Caption18.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		this.Caption18.Visible = false;
		//
		//DetailLabel1
		//
		this.DetailLabel1.BackColor = System.Drawing.Color.White;
		this.DetailLabel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.DetailLabel1.Cursor = System.Windows.Forms.Cursors.Default;
		this.DetailLabel1.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.DetailLabel1.ForeColor = System.Drawing.SystemColors.WindowText;
		this.DetailLabel1.Location = new System.Drawing.Point(140, 245);
		this.DetailLabel1.Name = ResourceStrings.GetString(-782283951);
		this.DetailLabel1.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.DetailLabel1.Size = new System.Drawing.Size(55, 15);
		this.DetailLabel1.TabIndex = 9;
		this.DetailLabel1.Text = ResourceStrings.GetString(-782283935);
		this.DetailLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		//
		//DetailLabel2
		//
		this.DetailLabel2.BackColor = System.Drawing.Color.White;
		this.DetailLabel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.DetailLabel2.Cursor = System.Windows.Forms.Cursors.Default;
		this.DetailLabel2.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.DetailLabel2.ForeColor = System.Drawing.SystemColors.WindowText;
		this.DetailLabel2.Location = new System.Drawing.Point(311, 225);
		this.DetailLabel2.Name = ResourceStrings.GetString(-782283918);
		this.DetailLabel2.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.DetailLabel2.Size = new System.Drawing.Size(55, 15);
		this.DetailLabel2.TabIndex = 8;
		this.DetailLabel2.Text = ResourceStrings.GetString(-782284145);
		this.DetailLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		//
		//DetailLabel3
		//
		this.DetailLabel3.BackColor = System.Drawing.Color.White;
		this.DetailLabel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.DetailLabel3.Cursor = System.Windows.Forms.Cursors.Default;
		this.DetailLabel3.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.DetailLabel3.ForeColor = System.Drawing.SystemColors.WindowText;
		this.DetailLabel3.Location = new System.Drawing.Point(311, 205);
		this.DetailLabel3.Name = ResourceStrings.GetString(-782323929);
		this.DetailLabel3.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.DetailLabel3.Size = new System.Drawing.Size(55, 15);
		this.DetailLabel3.TabIndex = 7;
		this.DetailLabel3.Text = ResourceStrings.GetString(-782284143);
		this.DetailLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		//
		//DetailLabel4
		//
		this.DetailLabel4.BackColor = System.Drawing.Color.White;
		this.DetailLabel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.DetailLabel4.Cursor = System.Windows.Forms.Cursors.Default;
		this.DetailLabel4.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.DetailLabel4.ForeColor = System.Drawing.SystemColors.WindowText;
		this.DetailLabel4.Location = new System.Drawing.Point(140, 205);
		this.DetailLabel4.Name = ResourceStrings.GetString(-782284123);
		this.DetailLabel4.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.DetailLabel4.Size = new System.Drawing.Size(55, 15);
		this.DetailLabel4.TabIndex = 6;
		this.DetailLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		//
		//DetailLabel5
		//
		this.DetailLabel5.BackColor = System.Drawing.Color.Transparent;
		this.DetailLabel5.Cursor = System.Windows.Forms.Cursors.Default;
		this.DetailLabel5.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.DetailLabel5.ForeColor = System.Drawing.SystemColors.ControlText;
		this.DetailLabel5.Location = new System.Drawing.Point(77, 245);
		this.DetailLabel5.Name = ResourceStrings.GetString(-782284109);
		this.DetailLabel5.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.DetailLabel5.Size = new System.Drawing.Size(57, 15);
		this.DetailLabel5.TabIndex = 70;
		this.DetailLabel5.Text = ResourceStrings.GetString(-782284096);
		this.DetailLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		//
		//DetailLabel6
		//
		this.DetailLabel6.BackColor = System.Drawing.Color.Transparent;
		this.DetailLabel6.Cursor = System.Windows.Forms.Cursors.Default;
		this.DetailLabel6.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.DetailLabel6.ForeColor = System.Drawing.SystemColors.ControlText;
		this.DetailLabel6.Location = new System.Drawing.Point(197, 225);
		this.DetailLabel6.Name = ResourceStrings.GetString(-782284077);
		this.DetailLabel6.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.DetailLabel6.Size = new System.Drawing.Size(108, 15);
		this.DetailLabel6.TabIndex = 69;
		this.DetailLabel6.Text = ResourceStrings.GetString(-782284064);
		this.DetailLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		//
		//DetailLabel7
		//
		this.DetailLabel7.BackColor = System.Drawing.Color.Transparent;
		this.DetailLabel7.Cursor = System.Windows.Forms.Cursors.Default;
		this.DetailLabel7.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.DetailLabel7.ForeColor = System.Drawing.SystemColors.ControlText;
		this.DetailLabel7.Location = new System.Drawing.Point(204, 206);
		this.DetailLabel7.Name = ResourceStrings.GetString(-782284035);
		this.DetailLabel7.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.DetailLabel7.Size = new System.Drawing.Size(101, 15);
		this.DetailLabel7.TabIndex = 68;
		this.DetailLabel7.Text = ResourceStrings.GetString(-782284278);
		this.DetailLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		//
		//DetailLabel8
		//
		this.DetailLabel8.BackColor = System.Drawing.Color.Transparent;
		this.DetailLabel8.Cursor = System.Windows.Forms.Cursors.Default;
		this.DetailLabel8.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.DetailLabel8.ForeColor = System.Drawing.SystemColors.ControlText;
		this.DetailLabel8.Location = new System.Drawing.Point(30, 206);
		this.DetailLabel8.Name = ResourceStrings.GetString(-782284250);
		this.DetailLabel8.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.DetailLabel8.Size = new System.Drawing.Size(104, 15);
		this.DetailLabel8.TabIndex = 67;
		this.DetailLabel8.Text = ResourceStrings.GetString(-782284233);
		this.DetailLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		//
		//DetailLabel9
		//
		this.DetailLabel9.BackColor = System.Drawing.Color.White;
		this.DetailLabel9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.DetailLabel9.Cursor = System.Windows.Forms.Cursors.Default;
		this.DetailLabel9.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.DetailLabel9.ForeColor = System.Drawing.SystemColors.ControlText;
		this.DetailLabel9.Location = new System.Drawing.Point(140, 29);
		this.DetailLabel9.Name = ResourceStrings.GetString(-782349977);
		this.DetailLabel9.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.DetailLabel9.Size = new System.Drawing.Size(226, 15);
		this.DetailLabel9.TabIndex = 0;
		this.DetailLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		//
		//DetailLabel10
		//
		this.DetailLabel10.BackColor = System.Drawing.Color.Transparent;
		this.DetailLabel10.Cursor = System.Windows.Forms.Cursors.Default;
		this.DetailLabel10.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.DetailLabel10.ForeColor = System.Drawing.SystemColors.ControlText;
		this.DetailLabel10.Location = new System.Drawing.Point(30, 29);
		this.DetailLabel10.Name = ResourceStrings.GetString(-782284220);
		this.DetailLabel10.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.DetailLabel10.Size = new System.Drawing.Size(104, 15);
		this.DetailLabel10.TabIndex = 65;
		this.DetailLabel10.Text = ResourceStrings.GetString(-782284206);
		this.DetailLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		//
		//DetailLabel11
		//
		this.DetailLabel11.BackColor = System.Drawing.Color.White;
		this.DetailLabel11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.DetailLabel11.Cursor = System.Windows.Forms.Cursors.Default;
		this.DetailLabel11.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.DetailLabel11.ForeColor = System.Drawing.SystemColors.ControlText;
		this.DetailLabel11.Location = new System.Drawing.Point(140, 225);
		this.DetailLabel11.Name = ResourceStrings.GetString(-782284178);
		this.DetailLabel11.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.DetailLabel11.Size = new System.Drawing.Size(55, 15);
		this.DetailLabel11.TabIndex = 10;
		this.DetailLabel11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		//
		//DetailLabel12
		//
		this.DetailLabel12.BackColor = System.Drawing.Color.White;
		this.DetailLabel12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.DetailLabel12.Cursor = System.Windows.Forms.Cursors.Default;
		this.DetailLabel12.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.DetailLabel12.ForeColor = System.Drawing.SystemColors.ControlText;
		this.DetailLabel12.Location = new System.Drawing.Point(140, 49);
		this.DetailLabel12.Name = ResourceStrings.GetString(-782348467);
		this.DetailLabel12.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.DetailLabel12.Size = new System.Drawing.Size(226, 15);
		this.DetailLabel12.TabIndex = 1;
		this.DetailLabel12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		//
		//DetailLabel13
		//
		this.DetailLabel13.BackColor = System.Drawing.Color.Transparent;
		this.DetailLabel13.Cursor = System.Windows.Forms.Cursors.Default;
		this.DetailLabel13.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.DetailLabel13.ForeColor = System.Drawing.SystemColors.ControlText;
		this.DetailLabel13.Location = new System.Drawing.Point(30, 153);
		this.DetailLabel13.Name = ResourceStrings.GetString(-782284164);
		this.DetailLabel13.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.DetailLabel13.Size = new System.Drawing.Size(104, 15);
		this.DetailLabel13.TabIndex = 58;
		this.DetailLabel13.Text = ResourceStrings.GetString(-782284406);
		this.DetailLabel13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		//
		//DetailLabel14
		//
		this.DetailLabel14.BackColor = System.Drawing.Color.Transparent;
		this.DetailLabel14.Cursor = System.Windows.Forms.Cursors.Default;
		this.DetailLabel14.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.DetailLabel14.ForeColor = System.Drawing.SystemColors.ControlText;
		this.DetailLabel14.Location = new System.Drawing.Point(30, 70);
		this.DetailLabel14.Name = ResourceStrings.GetString(-782284389);
		this.DetailLabel14.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.DetailLabel14.Size = new System.Drawing.Size(104, 15);
		this.DetailLabel14.TabIndex = 57;
		this.DetailLabel14.Text = ResourceStrings.GetString(-782284376);
		this.DetailLabel14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		//
		//DetailLabel15
		//
		this.DetailLabel15.BackColor = System.Drawing.Color.Transparent;
		this.DetailLabel15.Cursor = System.Windows.Forms.Cursors.Default;
		this.DetailLabel15.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.DetailLabel15.ForeColor = System.Drawing.SystemColors.ControlText;
		this.DetailLabel15.Location = new System.Drawing.Point(30, 225);
		this.DetailLabel15.Name = ResourceStrings.GetString(-782284359);
		this.DetailLabel15.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.DetailLabel15.Size = new System.Drawing.Size(104, 15);
		this.DetailLabel15.TabIndex = 56;
		this.DetailLabel15.Text = ResourceStrings.GetString(-782284330);
		this.DetailLabel15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		//
		//DetailLabel16
		//
		this.DetailLabel16.BackColor = System.Drawing.Color.Transparent;
		this.DetailLabel16.Cursor = System.Windows.Forms.Cursors.Default;
		this.DetailLabel16.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.DetailLabel16.ForeColor = System.Drawing.SystemColors.ControlText;
		this.DetailLabel16.Location = new System.Drawing.Point(30, 49);
		this.DetailLabel16.Name = ResourceStrings.GetString(-782284320);
		this.DetailLabel16.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.DetailLabel16.Size = new System.Drawing.Size(104, 15);
		this.DetailLabel16.TabIndex = 55;
		this.DetailLabel16.Text = ResourceStrings.GetString(-782284303);
		this.DetailLabel16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		//
		//LevelTab
		//
		this.LevelTab.Controls.Add(this.SpectrumGroup);
		this.LevelTab.Controls.Add(this.LevelGroup);
		this.LevelTab.Controls.Add(this.FilterGroup);
		this.LevelTab.Location = new System.Drawing.Point(4, 22);
		this.LevelTab.Name = ResourceStrings.GetString(-782284533);
		this.LevelTab.Size = new System.Drawing.Size(424, 322);
		this.LevelTab.TabIndex = 6;
		this.LevelTab.Text = ResourceStrings.GetString(-782284517);
		this.LevelTab.UseVisualStyleBackColor = true;
		//
		//SpectrumGroup
		//
		this.SpectrumGroup.Controls.Add(this.SpectrumEnabledCheck);
		this.SpectrumGroup.Controls.Add(this.SpectrumAutoCheck);
		this.SpectrumGroup.Controls.Add(this.SpectrumButton);
		this.SpectrumGroup.Location = new System.Drawing.Point(93, 252);
		this.SpectrumGroup.Name = ResourceStrings.GetString(-782345531);
		this.SpectrumGroup.Size = new System.Drawing.Size(239, 55);
		this.SpectrumGroup.TabIndex = 11;
		this.SpectrumGroup.TabStop = false;
		//
		//SpectrumEnabledCheck
		//
		this.SpectrumEnabledCheck.AutoSize = true;
		this.SpectrumEnabledCheck.Checked = true;
		this.SpectrumEnabledCheck.CheckState = System.Windows.Forms.CheckState.Checked;
		this.SpectrumEnabledCheck.Location = new System.Drawing.Point(147, 22);
		this.SpectrumEnabledCheck.Name = ResourceStrings.GetString(-782284503);
		this.SpectrumEnabledCheck.Size = new System.Drawing.Size(48, 17);
		this.SpectrumEnabledCheck.TabIndex = 13;
		this.SpectrumEnabledCheck.Text = ResourceStrings.GetString(-782284480);
		this.SpectrumEnabledCheck.UseVisualStyleBackColor = true;
		this.SpectrumEnabledCheck.CheckedChanged += UpdateTimeWindowButton;
		//
		//SpectrumAutoCheck
		//
		this.SpectrumAutoCheck.AutoSize = true;
		this.SpectrumAutoCheck.Checked = true;
		this.SpectrumAutoCheck.CheckState = System.Windows.Forms.CheckState.Checked;
		this.SpectrumAutoCheck.Location = new System.Drawing.Point(94, 22);
		this.SpectrumAutoCheck.Name = ResourceStrings.GetString(-782284457);
		this.SpectrumAutoCheck.Size = new System.Drawing.Size(48, 17);
		this.SpectrumAutoCheck.TabIndex = 12;
		this.SpectrumAutoCheck.Text = ResourceStrings.GetString(-782284434);
		this.SpectrumAutoCheck.UseVisualStyleBackColor = true;
		this.SpectrumAutoCheck.CheckedChanged += UpdateTimeWindowButton;
		//
		//SpectrumButton
		//
		this.SpectrumButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
		this.SpectrumButton.BackColor = System.Drawing.SystemColors.Control;
		this.SpectrumButton.Cursor = System.Windows.Forms.Cursors.Default;
		this.SpectrumButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.SpectrumButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.SpectrumButton.ForeColor = System.Drawing.SystemColors.ControlText;
		this.SpectrumButton.Location = new System.Drawing.Point(21, 18);
		this.SpectrumButton.Name = ResourceStrings.GetString(-782284427);
		this.SpectrumButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.SpectrumButton.Size = new System.Drawing.Size(60, 24);
		this.SpectrumButton.TabIndex = 11;
		this.SpectrumButton.Text = ResourceStrings.GetString(-782363694);
		this.SpectrumButton.UseVisualStyleBackColor = false;
		this.SpectrumButton.Click += OnTimeWindowPresetsClick;
		//
		//LevelGroup
		//
		this.LevelGroup.BackColor = System.Drawing.Color.Transparent;
		this.LevelGroup.Controls.Add(this.FilterNoteLabel1);
		this.LevelGroup.Controls.Add(this.FilterNoteLabel2);
		this.LevelGroup.Controls.Add(this.LevelOffsetBox1);
		this.LevelGroup.Controls.Add(this.LevelOffsetBox2);
		this.LevelGroup.Controls.Add(this.LevelOffsetLabel1);
		this.LevelGroup.Controls.Add(this.LevelOffsetLabel2);
		this.LevelGroup.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.LevelGroup.ForeColor = System.Drawing.SystemColors.ControlText;
		this.LevelGroup.Location = new System.Drawing.Point(93, 168);
		this.LevelGroup.Name = ResourceStrings.GetString(-782284672);
		this.LevelGroup.Padding = new System.Windows.Forms.Padding(0);
		this.LevelGroup.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.LevelGroup.Size = new System.Drawing.Size(239, 78);
		this.LevelGroup.TabIndex = 5;
		this.LevelGroup.TabStop = false;
		this.LevelGroup.Text = ResourceStrings.GetString(-782352639);
		//
		//FilterNoteLabel1
		//
		this.FilterNoteLabel1.Location = new System.Drawing.Point(147, 24);
		this.FilterNoteLabel1.Name = ResourceStrings.GetString(-782284641);
		this.FilterNoteLabel1.Size = new System.Drawing.Size(47, 15);
		this.FilterNoteLabel1.TabIndex = 24;
		this.FilterNoteLabel1.Text = ResourceStrings.GetString(-782284480);
		this.FilterNoteLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
		//
		//FilterNoteLabel2
		//
		this.FilterNoteLabel2.Location = new System.Drawing.Point(94, 24);
		this.FilterNoteLabel2.Name = ResourceStrings.GetString(-782284639);
		this.FilterNoteLabel2.Size = new System.Drawing.Size(47, 15);
		this.FilterNoteLabel2.TabIndex = 23;
		this.FilterNoteLabel2.Text = ResourceStrings.GetString(-782284434);
		this.FilterNoteLabel2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
		//
		//LevelOffsetBox1
		//
		this.LevelOffsetBox1.AcceptsReturn = true;
		this.LevelOffsetBox1.BackColor = System.Drawing.SystemColors.Window;
		this.LevelOffsetBox1.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.LevelOffsetBox1.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.LevelOffsetBox1.ForeColor = System.Drawing.SystemColors.WindowText;
		this.LevelOffsetBox1.Location = new System.Drawing.Point(147, 42);
		this.LevelOffsetBox1.MaxLength = 0;
		this.LevelOffsetBox1.Name = ResourceStrings.GetString(-782284621);
		this.LevelOffsetBox1.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.LevelOffsetBox1.Size = new System.Drawing.Size(47, 20);
		this.LevelOffsetBox1.TabIndex = 21;
		this.LevelOffsetBox1.Text = ResourceStrings.GetString(-782352430);
		this.LevelOffsetBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		//
		//LevelOffsetBox2
		//
		this.LevelOffsetBox2.AcceptsReturn = true;
		this.LevelOffsetBox2.BackColor = System.Drawing.SystemColors.Window;
		this.LevelOffsetBox2.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.LevelOffsetBox2.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.LevelOffsetBox2.ForeColor = System.Drawing.SystemColors.WindowText;
		this.LevelOffsetBox2.Location = new System.Drawing.Point(94, 42);
		this.LevelOffsetBox2.MaxLength = 0;
		this.LevelOffsetBox2.Name = ResourceStrings.GetString(-782284608);
		this.LevelOffsetBox2.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.LevelOffsetBox2.Size = new System.Drawing.Size(47, 20);
		this.LevelOffsetBox2.TabIndex = 0;
		this.LevelOffsetBox2.Text = ResourceStrings.GetString(-782352430);
		this.LevelOffsetBox2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		//
		//LevelOffsetLabel1
		//
		this.LevelOffsetLabel1.BackColor = System.Drawing.Color.Transparent;
		this.LevelOffsetLabel1.Cursor = System.Windows.Forms.Cursors.Default;
		this.LevelOffsetLabel1.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.LevelOffsetLabel1.ForeColor = System.Drawing.SystemColors.ControlText;
		this.LevelOffsetLabel1.Location = new System.Drawing.Point(15, 45);
		this.LevelOffsetLabel1.Name = ResourceStrings.GetString(-782353004);
		this.LevelOffsetLabel1.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.LevelOffsetLabel1.Size = new System.Drawing.Size(73, 15);
		this.LevelOffsetLabel1.TabIndex = 20;
		this.LevelOffsetLabel1.Text = ResourceStrings.GetString(-782352423);
		this.LevelOffsetLabel1.TextAlign = System.Drawing.ContentAlignment.TopRight;
		//
		//LevelOffsetLabel2
		//
		this.LevelOffsetLabel2.BackColor = System.Drawing.Color.Transparent;
		this.LevelOffsetLabel2.Cursor = System.Windows.Forms.Cursors.Default;
		this.LevelOffsetLabel2.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.LevelOffsetLabel2.ForeColor = System.Drawing.SystemColors.ControlText;
		this.LevelOffsetLabel2.Location = new System.Drawing.Point(200, 45);
		this.LevelOffsetLabel2.Name = ResourceStrings.GetString(-782352999);
		this.LevelOffsetLabel2.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.LevelOffsetLabel2.Size = new System.Drawing.Size(23, 17);
		this.LevelOffsetLabel2.TabIndex = 19;
		this.LevelOffsetLabel2.Text = ResourceStrings.GetString(-782362919);
		//
		//FilterGroup
		//
		this.FilterGroup.BackColor = System.Drawing.Color.Transparent;
		this.FilterGroup.Controls.Add(this.FilterNoteLabel3);
		this.FilterGroup.Controls.Add(this.FilterHintLabel);
		this.FilterGroup.Controls.Add(this.FilterBox1);
		this.FilterGroup.Controls.Add(this.FilterBox2);
		this.FilterGroup.Controls.Add(this.FilterBox3);
		this.FilterGroup.Controls.Add(this.FilterBox4);
		this.FilterGroup.Controls.Add(this.FilterBox5);
		this.FilterGroup.Controls.Add(this.FilterBox6);
		this.FilterGroup.Controls.Add(this.FilterLabel1);
		this.FilterGroup.Controls.Add(this.FilterLabel2);
		this.FilterGroup.Controls.Add(this.FilterLabel3);
		this.FilterGroup.Controls.Add(this.FilterLabel4);
		this.FilterGroup.Controls.Add(this.FilterLabel5);
		this.FilterGroup.Controls.Add(this.FilterLabel6);
		this.FilterGroup.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.FilterGroup.ForeColor = System.Drawing.SystemColors.ControlText;
		this.FilterGroup.Location = new System.Drawing.Point(93, 17);
		this.FilterGroup.Name = ResourceStrings.GetString(-782284591);
		this.FilterGroup.Padding = new System.Windows.Forms.Padding(0);
		this.FilterGroup.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.FilterGroup.Size = new System.Drawing.Size(239, 145);
		this.FilterGroup.TabIndex = 4;
		this.FilterGroup.TabStop = false;
		this.FilterGroup.Text = ResourceStrings.GetString(-782352555);
		//
		//FilterNoteLabel3
		//
		this.FilterNoteLabel3.Location = new System.Drawing.Point(147, 24);
		this.FilterNoteLabel3.Name = ResourceStrings.GetString(-782284563);
		this.FilterNoteLabel3.Size = new System.Drawing.Size(47, 15);
		this.FilterNoteLabel3.TabIndex = 22;
		this.FilterNoteLabel3.Text = ResourceStrings.GetString(-782284480);
		this.FilterNoteLabel3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
		//
		//FilterHintLabel
		//
		this.FilterHintLabel.Location = new System.Drawing.Point(94, 24);
		this.FilterHintLabel.Name = ResourceStrings.GetString(-782284545);
		this.FilterHintLabel.Size = new System.Drawing.Size(47, 15);
		this.FilterHintLabel.TabIndex = 21;
		this.FilterHintLabel.Text = ResourceStrings.GetString(-782284434);
		this.FilterHintLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
		//
		//FilterBox1
		//
		this.FilterBox1.AcceptsReturn = true;
		this.FilterBox1.BackColor = System.Drawing.SystemColors.Window;
		this.FilterBox1.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.FilterBox1.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.FilterBox1.ForeColor = System.Drawing.SystemColors.WindowText;
		this.FilterBox1.Location = new System.Drawing.Point(147, 46);
		this.FilterBox1.MaxLength = 0;
		this.FilterBox1.Name = ResourceStrings.GetString(-782352541);
		this.FilterBox1.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.FilterBox1.Size = new System.Drawing.Size(47, 20);
		this.FilterBox1.TabIndex = 18;
		this.FilterBox1.Text = ResourceStrings.GetString(-782352577);
		this.FilterBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		//
		//FilterBox2
		//
		this.FilterBox2.AcceptsReturn = true;
		this.FilterBox2.BackColor = System.Drawing.SystemColors.Window;
		this.FilterBox2.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.FilterBox2.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.FilterBox2.ForeColor = System.Drawing.SystemColors.WindowText;
		this.FilterBox2.Location = new System.Drawing.Point(147, 107);
		this.FilterBox2.MaxLength = 0;
		this.FilterBox2.Name = ResourceStrings.GetString(-782352526);
		this.FilterBox2.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.FilterBox2.Size = new System.Drawing.Size(47, 20);
		this.FilterBox2.TabIndex = 20;
		this.FilterBox2.Text = ResourceStrings.GetString(-782352763);
		this.FilterBox2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		//
		//FilterBox3
		//
		this.FilterBox3.AcceptsReturn = true;
		this.FilterBox3.BackColor = System.Drawing.SystemColors.Window;
		this.FilterBox3.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.FilterBox3.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.FilterBox3.ForeColor = System.Drawing.SystemColors.WindowText;
		this.FilterBox3.Location = new System.Drawing.Point(147, 77);
		this.FilterBox3.MaxLength = 0;
		this.FilterBox3.Name = ResourceStrings.GetString(-782352760);
		this.FilterBox3.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.FilterBox3.Size = new System.Drawing.Size(47, 20);
		this.FilterBox3.TabIndex = 19;
		this.FilterBox3.Text = ResourceStrings.GetString(-782352741);
		this.FilterBox3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		//
		//FilterBox4
		//
		this.FilterBox4.AcceptsReturn = true;
		this.FilterBox4.BackColor = System.Drawing.SystemColors.Window;
		this.FilterBox4.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.FilterBox4.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.FilterBox4.ForeColor = System.Drawing.SystemColors.WindowText;
		this.FilterBox4.Location = new System.Drawing.Point(94, 46);
		this.FilterBox4.MaxLength = 0;
		this.FilterBox4.Name = ResourceStrings.GetString(-782352596);
		this.FilterBox4.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.FilterBox4.Size = new System.Drawing.Size(47, 20);
		this.FilterBox4.TabIndex = 0;
		this.FilterBox4.Text = ResourceStrings.GetString(-782352577);
		this.FilterBox4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		//
		//FilterBox5
		//
		this.FilterBox5.AcceptsReturn = true;
		this.FilterBox5.BackColor = System.Drawing.SystemColors.Window;
		this.FilterBox5.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.FilterBox5.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.FilterBox5.ForeColor = System.Drawing.SystemColors.WindowText;
		this.FilterBox5.Location = new System.Drawing.Point(94, 107);
		this.FilterBox5.MaxLength = 0;
		this.FilterBox5.Name = ResourceStrings.GetString(-782352884);
		this.FilterBox5.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.FilterBox5.Size = new System.Drawing.Size(47, 20);
		this.FilterBox5.TabIndex = 2;
		this.FilterBox5.Text = ResourceStrings.GetString(-782352763);
		this.FilterBox5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		//
		//FilterBox6
		//
		this.FilterBox6.AcceptsReturn = true;
		this.FilterBox6.BackColor = System.Drawing.SystemColors.Window;
		this.FilterBox6.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.FilterBox6.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.FilterBox6.ForeColor = System.Drawing.SystemColors.WindowText;
		this.FilterBox6.Location = new System.Drawing.Point(94, 77);
		this.FilterBox6.MaxLength = 0;
		this.FilterBox6.Name = ResourceStrings.GetString(-782352865);
		this.FilterBox6.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.FilterBox6.Size = new System.Drawing.Size(47, 20);
		this.FilterBox6.TabIndex = 1;
		this.FilterBox6.Text = ResourceStrings.GetString(-782352741);
		this.FilterBox6.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		//
		//FilterLabel1
		//
		this.FilterLabel1.BackColor = System.Drawing.Color.Transparent;
		this.FilterLabel1.Cursor = System.Windows.Forms.Cursors.Default;
		this.FilterLabel1.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.FilterLabel1.ForeColor = System.Drawing.SystemColors.ControlText;
		this.FilterLabel1.Location = new System.Drawing.Point(18, 49);
		this.FilterLabel1.Name = ResourceStrings.GetString(-782352850);
		this.FilterLabel1.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.FilterLabel1.Size = new System.Drawing.Size(70, 17);
		this.FilterLabel1.TabIndex = 17;
		this.FilterLabel1.Text = ResourceStrings.GetString(-782352717);
		this.FilterLabel1.TextAlign = System.Drawing.ContentAlignment.TopRight;
		//
		//FilterLabel2
		//
		this.FilterLabel2.BackColor = System.Drawing.Color.Transparent;
		this.FilterLabel2.Cursor = System.Windows.Forms.Cursors.Default;
		this.FilterLabel2.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.FilterLabel2.ForeColor = System.Drawing.SystemColors.ControlText;
		this.FilterLabel2.Location = new System.Drawing.Point(200, 49);
		this.FilterLabel2.Name = ResourceStrings.GetString(-782352848);
		this.FilterLabel2.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.FilterLabel2.Size = new System.Drawing.Size(23, 17);
		this.FilterLabel2.TabIndex = 16;
		this.FilterLabel2.Text = ResourceStrings.GetString(-782362919);
		//
		//FilterLabel3
		//
		this.FilterLabel3.BackColor = System.Drawing.Color.Transparent;
		this.FilterLabel3.Cursor = System.Windows.Forms.Cursors.Default;
		this.FilterLabel3.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.FilterLabel3.ForeColor = System.Drawing.SystemColors.ControlText;
		this.FilterLabel3.Location = new System.Drawing.Point(200, 110);
		this.FilterLabel3.Name = ResourceStrings.GetString(-782352818);
		this.FilterLabel3.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.FilterLabel3.Size = new System.Drawing.Size(23, 17);
		this.FilterLabel3.TabIndex = 15;
		this.FilterLabel3.Text = ResourceStrings.GetString(-782362919);
		//
		//FilterLabel4
		//
		this.FilterLabel4.BackColor = System.Drawing.Color.Transparent;
		this.FilterLabel4.Cursor = System.Windows.Forms.Cursors.Default;
		this.FilterLabel4.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.FilterLabel4.ForeColor = System.Drawing.SystemColors.ControlText;
		this.FilterLabel4.Location = new System.Drawing.Point(17, 110);
		this.FilterLabel4.Name = ResourceStrings.GetString(-782352967);
		this.FilterLabel4.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.FilterLabel4.Size = new System.Drawing.Size(71, 17);
		this.FilterLabel4.TabIndex = 14;
		this.FilterLabel4.Text = ResourceStrings.GetString(-782352685);
		this.FilterLabel4.TextAlign = System.Drawing.ContentAlignment.TopRight;
		//
		//FilterLabel5
		//
		this.FilterLabel5.BackColor = System.Drawing.Color.Transparent;
		this.FilterLabel5.Cursor = System.Windows.Forms.Cursors.Default;
		this.FilterLabel5.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.FilterLabel5.ForeColor = System.Drawing.SystemColors.ControlText;
		this.FilterLabel5.Location = new System.Drawing.Point(200, 80);
		this.FilterLabel5.Name = ResourceStrings.GetString(-782352949);
		this.FilterLabel5.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.FilterLabel5.Size = new System.Drawing.Size(23, 17);
		this.FilterLabel5.TabIndex = 13;
		this.FilterLabel5.Text = ResourceStrings.GetString(-782362919);
		//
		//FilterLabel6
		//
		this.FilterLabel6.BackColor = System.Drawing.Color.Transparent;
		this.FilterLabel6.Cursor = System.Windows.Forms.Cursors.Default;
		this.FilterLabel6.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.FilterLabel6.ForeColor = System.Drawing.SystemColors.ControlText;
		this.FilterLabel6.Location = new System.Drawing.Point(15, 80);
		this.FilterLabel6.Name = ResourceStrings.GetString(-782352935);
		this.FilterLabel6.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.FilterLabel6.Size = new System.Drawing.Size(73, 15);
		this.FilterLabel6.TabIndex = 12;
		this.FilterLabel6.Text = ResourceStrings.GetString(-782352656);
		this.FilterLabel6.TextAlign = System.Drawing.ContentAlignment.TopRight;
		//
		//CloseButton
		//
		this.CloseButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
		this.CloseButton.BackColor = System.Drawing.SystemColors.Control;
		this.CloseButton.Cursor = System.Windows.Forms.Cursors.Default;
		this.CloseButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.CloseButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.CloseButton.ForeColor = System.Drawing.SystemColors.ControlText;
		this.CloseButton.Location = new System.Drawing.Point(368, 374);
		this.CloseButton.Name = ResourceStrings.GetString(-782349004);
		this.CloseButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.CloseButton.Size = new System.Drawing.Size(74, 24);
		this.CloseButton.TabIndex = 3;
		this.CloseButton.Text = ResourceStrings.GetString(-782348986);
		this.CloseButton.UseVisualStyleBackColor = false;
		this.CloseButton.Click += ShowHelp;
		//
		//ApplyButton
		//
		this.ApplyButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
		this.ApplyButton.BackColor = System.Drawing.SystemColors.Control;
		this.ApplyButton.Cursor = System.Windows.Forms.Cursors.Default;
		this.ApplyButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.ApplyButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.ApplyButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.ApplyButton.ForeColor = System.Drawing.SystemColors.ControlText;
		this.ApplyButton.Location = new System.Drawing.Point(285, 374);
		this.ApplyButton.Name = ResourceStrings.GetString(-782348982);
		this.ApplyButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.ApplyButton.Size = new System.Drawing.Size(74, 24);
		this.ApplyButton.TabIndex = 2;
		this.ApplyButton.Text = ResourceStrings.GetString(-782348966);
		this.ApplyButton.UseVisualStyleBackColor = false;
		this.ApplyButton.Click += CloseForm;
		//
		//OkButton
		//
		this.OkButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
		this.OkButton.BackColor = System.Drawing.SystemColors.Control;
		this.OkButton.Cursor = System.Windows.Forms.Cursors.Default;
		this.OkButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.OkButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
		this.OkButton.ForeColor = System.Drawing.SystemColors.ControlText;
		this.OkButton.Location = new System.Drawing.Point(202, 374);
		this.OkButton.Name = ResourceStrings.GetString(-782348493);
		this.OkButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.OkButton.Size = new System.Drawing.Size(74, 24);
		this.OkButton.TabIndex = 1;
		this.OkButton.Text = ResourceStrings.GetString(-782348473);
		this.OkButton.UseVisualStyleBackColor = false;
		this.OkButton.Click += ApplyChanges;
		//
		//ContextHelp
		//
		this.ContextHelp.HelpNamespace = ResourceStrings.GetString(-782348361);
		//
		//ValidationErrors
		//
		this.ValidationErrors.ContainerControl = this;
		//
		//AudioParamsForm
		//
		this.AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 13.0F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.CancelButton = this.ApplyButton;
		this.ClientSize = new System.Drawing.Size(456, 413);
		this.Controls.Add(this.MainTabs);
		this.Controls.Add(this.CloseButton);
		this.Controls.Add(this.ApplyButton);
		this.Controls.Add(this.OkButton);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.ContextHelp.SetHelpKeyword(this, ResourceStrings.GetString(-782284799));
		this.ContextHelp.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
		this.Icon = ((System.Drawing.Icon)(resources.GetObject(ResourceStrings.GetString(-782348694))));
		this.KeyPreview = true;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = ResourceStrings.GetString(-782284767);
		this.ContextHelp.SetShowHelp(this, true);
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = ResourceStrings.GetString(-782284740);
		this.FormClosed += SaveTabSelection;
		this.Load += (object sender, System.EventArgs args) =>
		{
			try
			{
				channelCheckBoxes = new System.Windows.Forms.CheckBox[2];
				channelCheckBoxes[0] = this.LevelOverrideCheck;
				channelCheckBoxes[1] = this.LevelEnabledCheck;
				filterBoxesPrimary[0] = new Dictionary<FilterId, System.Windows.Forms.TextBox>();
				filterBoxesPrimary[1] = new Dictionary<FilterId, System.Windows.Forms.TextBox>();
				deltaTextBoxes[0] = new Dictionary<FilterId, System.Windows.Forms.TextBox>();
				deltaTextBoxes[1] = new Dictionary<FilterId, System.Windows.Forms.TextBox>();
				PrideRia.Services.WinFormSupport.CollectControls<FilterId, System.Windows.Forms.TextBox>(filterBoxesPrimary[0], this.Controls, ResourceStrings.GetString(-782321654));
				PrideRia.Services.WinFormSupport.CollectControls<FilterId, System.Windows.Forms.TextBox>(filterBoxesPrimary[1], this.Controls, ResourceStrings.GetString(-782321626));
				PrideRia.Services.WinFormSupport.CollectControls<FilterId, System.Windows.Forms.TextBox>(deltaTextBoxes[0], this.Controls, ResourceStrings.GetString(-782321614));
				PrideRia.Services.WinFormSupport.CollectControls<FilterId, System.Windows.Forms.TextBox>(deltaTextBoxes[1], this.Controls, ResourceStrings.GetString(-782321599));
				this.Text = ResourceStrings.GetString(-782321572);
				if (SelectedParams.Count == 1)
				{
					this.Text = this.Text + ResourceStrings.GetString(-782350405) + System.IO.Path.GetFileName(SelectedParams[0].FileName);
				}
				calibrationEnabled = AnyProbeReceiver();
				if (!calibrationEnabled)
				{
					this.MainTabs.TabPages.Remove(this.LevelTab);
				}
				PopulateCalibrationFields();
				PopulateMeasurementFields();
				PopulateEnvironment();
				PopulateProjectFields();
				PopulateSourceFields();
				RefreshParamInfo();
				RefreshTimeWindowFields();
				this.MainTabs.SelectedIndex = PrideRia.App.Settings.Settings.Instance().ReadSetting(ResourceStrings.GetString(-782321546), 0);
			}
			catch (System.Exception ex)
			{
				PrideRia.Services.ExceptionHandler.HandleException(ex);
			}
			finally
			{
				TryEnterLock(300);
			}
		};
		this.KeyDown += OnFilterGridKeyDown;
		this.MainTabs.ResumeLayout(false);
		this.ChannelTab.ResumeLayout(false);
		this.ChannelTab.PerformLayout();
		this.PositionTab.ResumeLayout(false);
		this.SourceGroup.ResumeLayout(false);
		this.CalibrationGroup.ResumeLayout(false);
		this.CalibrationGroup.PerformLayout();
		this.ReceiverGroup.ResumeLayout(false);
		this.ReceiverGroup.PerformLayout();
		this.ResponseTab.ResumeLayout(false);
		this.ResponseTab.PerformLayout();
		this.GeneralTab.ResumeLayout(false);
		this.GeneralTab.PerformLayout();
		this.SpectrumTab.ResumeLayout(false);
		this.SpectrumTab.PerformLayout();
		this.DetailsTab.ResumeLayout(false);
		this.DetailsTab.PerformLayout();
		this.LevelTab.ResumeLayout(false);
		this.SpectrumGroup.ResumeLayout(false);
		this.SpectrumGroup.PerformLayout();
		this.LevelGroup.ResumeLayout(false);
		this.LevelGroup.PerformLayout();
		this.FilterGroup.ResumeLayout(false);
		this.FilterGroup.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.ValidationErrors)).EndInit();
		this.ResumeLayout(false);
	}
}
