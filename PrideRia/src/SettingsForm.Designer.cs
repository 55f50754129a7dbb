internal sealed class SettingsForm : System.Windows.Forms.Form
{
	private SpectrumAnalyzer analyzer;
	private System.ComponentModel.IContainer components;
    private System.Windows.Forms.GroupBox ScaleGroup;
    private System.Windows.Forms.CheckBox AutoMaxCheck;
    private System.Windows.Forms.TextBox MaxText;
    private System.Windows.Forms.TextBox MinText;
    private System.Windows.Forms.CheckBox AutoMinCheck;
    private System.Windows.Forms.Label MaxLabel;
    private System.Windows.Forms.Label MinLabel;
    private System.Windows.Forms.GroupBox FftGroup;
    private System.Windows.Forms.Label BandLabel;
    private System.Windows.Forms.Label FftSizeLabel;
    private System.Windows.Forms.ComboBox BandBox;
    private System.Windows.Forms.ComboBox FftSizeBox;
    private System.Windows.Forms.Button ShowHelpButton;
    private System.Windows.Forms.Button OkButton;
    private System.Windows.Forms.Button CancelDialogButton;
    internal System.Windows.Forms.HelpProvider ContextHelp;
    private System.Windows.Forms.ToolTip ToolTips;
    private System.Windows.Forms.Label WindowTypeLabel;
    internal System.Windows.Forms.ComboBox WindowTypeBox;
    private System.Windows.Forms.GroupBox TraceGroup;
    private System.Windows.Forms.ErrorProvider Errors;
    private System.Windows.Forms.GroupBox TimeConstantGroup;
    private System.Windows.Forms.CheckBox AutoHoldCheck;
    private System.Windows.Forms.NumericUpDown CurrentWidthBox;
    internal System.Windows.Forms.Button RedButton;
    private System.Windows.Forms.Label CurrentLabel;
    private System.Windows.Forms.Label WidthLabel;
    private System.Windows.Forms.Label ColorLabel;
    internal System.Windows.Forms.ColorDialog ColorPicker;
    private System.Windows.Forms.Label MaxHoldLabel;
    internal System.Windows.Forms.Button DarkRedButton;
    private System.Windows.Forms.NumericUpDown MaxHoldWidthBox;
    private System.Windows.Forms.Label ReferenceLabel;
    internal System.Windows.Forms.Button BlueButton;
    private System.Windows.Forms.NumericUpDown ReferenceWidthBox;
    private System.Windows.Forms.ComboBox TimeConstantBox;
    private System.Windows.Forms.GroupBox BandGroup;
    private System.Windows.Forms.ComboBox WeightingBox;
    private System.Windows.Forms.Label WeightingLabel;
	internal SettingsForm(SpectrumAnalyzer spectrumAnalyzer)
	{
        analyzer = spectrumAnalyzer;
        InitializeComponent();
	}
	private void SettingsForm_Load(object sender, System.EventArgs e)
	{
        AutoMaxCheck.Checked = analyzer.IsYAutoMax();
        AutoMinCheck.Checked = analyzer.IsYAutoMin();
        AutoHoldCheck.Checked = analyzer.IsYAutoHold();
        MaxText.Text = analyzer.GetYMaximum().ToString();
        MinText.Text = analyzer.GetYMinimum().ToString();
        FftSizeBox.Items.Clear();
        FftSizeBox.Items.Add(ResourceStrings.GetString(-782308010));
        FftSizeBox.Items.Add(ResourceStrings.GetString(-782308004));
        FftSizeBox.Items.Add(ResourceStrings.GetString(-782307997));
        FftSizeBox.Items.Add(ResourceStrings.GetString(-782307978));
        FftSizeBox.Items.Add(ResourceStrings.GetString(-782307971));
        FftSizeBox.Items.Add(ResourceStrings.GetString(-782308224));
        for (int i = 0; ; i++)
        {
            if (i >= FftSizeBox.Items.Count)
            {
                break;
            }
            if (int.Parse(FftSizeBox.Items[i].ToString()) == analyzer.GetFftSize())
            {
                FftSizeBox.SelectedIndex = i;
                break;
            }
        }
        WindowTypeBox.Items.Clear();
        WindowTypeBox.Items.Add(new PrideRia.Services.UI.ListItemEx<PrideRia.Domain.Window.WindowType>(ResourceStrings.GetString(-782340169), PrideRia.Domain.Window.WindowType.rectangular));
        WindowTypeBox.Items.Add(new PrideRia.Services.UI.ListItemEx<PrideRia.Domain.Window.WindowType>(ResourceStrings.GetString(-782340155), PrideRia.Domain.Window.WindowType.hanning));
        WindowTypeBox.Items.Add(new PrideRia.Services.UI.ListItemEx<PrideRia.Domain.Window.WindowType>(ResourceStrings.GetString(-782340137), PrideRia.Domain.Window.WindowType.hamming));
        WindowTypeBox.Items.Add(new PrideRia.Services.UI.ListItemEx<PrideRia.Domain.Window.WindowType>(ResourceStrings.GetString(-782340135), PrideRia.Domain.Window.WindowType.blackman));
        WindowTypeBox.Items.Add(new PrideRia.Services.UI.ListItemEx<PrideRia.Domain.Window.WindowType>(ResourceStrings.GetString(-782340120), PrideRia.Domain.Window.WindowType.blackmanHarris));
        WindowTypeBox.Items.Add(new PrideRia.Services.UI.ListItemEx<PrideRia.Domain.Window.WindowType>(ResourceStrings.GetString(-782308204), PrideRia.Domain.Window.WindowType.hft116d));
        for (int j = 0; ; j++)
        {
            if (j >= WindowTypeBox.Items.Count)
            {
                break;
            }
            if (((PrideRia.Services.UI.ListItemEx<PrideRia.Domain.Window.WindowType>)WindowTypeBox.Items[j]).ItemData == analyzer.GetWindowType())
            {
                WindowTypeBox.SelectedIndex = j;
                break;
            }
        }
        BandBox.Items.Clear();
        BandBox.Items.Add(new PrideRia.Services.UI.ListItemEx<int>(ResourceStrings.GetString(-782315431), 0));
        BandBox.Items.Add(new PrideRia.Services.UI.ListItemEx<int>(ResourceStrings.GetString(-782355858), 1));
        BandBox.Items.Add(new PrideRia.Services.UI.ListItemEx<int>(ResourceStrings.GetString(-782355898), 3));
        for (int k = 0; ; k++)
        {
            if (k >= BandBox.Items.Count)
            {
                break;
            }
            if (((PrideRia.Services.UI.ListItemEx<int>)BandBox.Items[k]).ItemData == analyzer.GetBandFraction())
            {
                BandBox.SelectedIndex = k;
                break;
            }
        }
        RedButton.BackColor = analyzer.GetCurrentColor();
        BlueButton.BackColor = analyzer.GetReferenceColor();
        DarkRedButton.BackColor = analyzer.GetMaxHoldColor();
        CurrentWidthBox.Value = analyzer.GetCurrentWidth();
        ReferenceWidthBox.Value = analyzer.GetReferenceWidth();
        MaxHoldWidthBox.Value = analyzer.GetMaxHoldWidth();
        FillWeightings();
        WeightingBox.Enabled = analyzer.GetBandFraction() != 0;
        FillTimeConstants();
	}
	private void OkButton_Click(object sender, System.EventArgs e)
	{
        try
        {
            analyzer.SetYAutoMax(AutoMaxCheck.Checked);
            analyzer.SetYAutoMin(AutoMinCheck.Checked);
            analyzer.SetYAutoHold(AutoHoldCheck.Checked);
            analyzer.SetYMaximum(float.Parse(MaxText.Text));
            analyzer.SetYMinimum(float.Parse(MinText.Text));
            analyzer.SetFftSize(int.Parse(FftSizeBox.SelectedItem.ToString()));
            analyzer.SetWindowType(((PrideRia.Services.UI.ListItemEx<PrideRia.Domain.Window.WindowType>)WindowTypeBox.SelectedItem).ItemData);
            analyzer.SetBandFraction(((PrideRia.Services.UI.ListItemEx<int>)BandBox.SelectedItem).ItemData);
            analyzer.SetCurrentColor(RedButton.BackColor);
            analyzer.SetReferenceColor(BlueButton.BackColor);
            analyzer.SetMaxHoldColor(DarkRedButton.BackColor);
            analyzer.SetCurrentWidth((short)CurrentWidthBox.Value);
            analyzer.SetReferenceWidth((short)ReferenceWidthBox.Value);
            analyzer.SetMaxHoldWidth((short)MaxHoldWidthBox.Value);
            analyzer.SetTimeConstantIndex(((PrideRia.Services.UI.ListItemEx<int>)TimeConstantBox.SelectedItem).ItemData);
            analyzer.SetWeighting(((PrideRia.Services.UI.ListItemEx<IxvoRix.FilterId>)WeightingBox.SelectedItem).ItemData);
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }
        catch (System.Exception ex)
        {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
        finally
        {
            Close();
        }
	}
	private void ShowHelpButton_Click(object sender, System.EventArgs e)
	{
        System.Windows.Forms.Help.ShowHelp(this, PrideRia.Services.WinFormSupport.HelpUrl, System.Windows.Forms.HelpNavigator.Topic, ContextHelp.GetHelpKeyword(this));
	}
	private void FftSizeBox_DropDownClosed(object sender, System.EventArgs e)
	{
        FillTimeConstants();
	}
	private void BandBox_DropDownClosed(object sender, System.EventArgs e)
	{
        WeightingBox.Enabled = ((PrideRia.Services.UI.ListItemEx<int>)BandBox.SelectedItem).ItemData != 0;
	}

	private void ColorButton_Click(object sender, System.EventArgs e)
	{
        try
        {
            System.Windows.Forms.Button button = (System.Windows.Forms.Button)sender;
            button.BackColor = PrideRia.Services.WinFormSupport.ShowColorDialog(button.BackColor);
        }
        catch (System.Exception ex)
        {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
	}
	private void MaxText_Validating(object sender, System.ComponentModel.CancelEventArgs e)
	{
        e.Cancel = true;
        if (analyzer.IsYAutoMax())
        {
            e.Cancel = false;
        }
        else
        {
            float num;
            if (float.TryParse(MaxText.Text, out num))
            {
                if (analyzer.IsYAutoMin() || num >= analyzer.GetYMinimum())
                {
                    e.Cancel = false;
                    return;
                }
                Errors.SetError(MaxText, Resources2.StringResource301());
            }
            else
            {
                Errors.SetError(MaxText, Resources2.StringResource323());
            }
        }
	}
	private void TextBox_Validated(object sender, System.EventArgs e)
	{
        System.Windows.Forms.Control control = (System.Windows.Forms.Control)sender;
        Errors.SetError(control, string.Empty);
	}
	private void TextBox_Enter(object sender, System.EventArgs e)
	{
        System.Windows.Forms.TextBox textBox = (System.Windows.Forms.TextBox)sender;
        textBox.SelectAll();
	}
	private void FillTimeConstants()
	{
        int sampleRate = (int)PrideRia.Domain.Audio.SoundSystem.gSys.Recorder.SampleRate;
        float num = (float)int.Parse(FftSizeBox.SelectedItem.ToString()) / (float)sampleRate;
        TimeConstantBox.Items.Clear();
        for (int i = 0; i < 13; i++)
        {
            float num2 = SpectrumAnalyzer.GetTimeConstant(i);
            if (num2 >= num)
            {
                string text = num2.ToString();
                TimeConstantBox.Items.Add(new PrideRia.Services.UI.ListItemEx<int>(text, i));
            }
            if (i <= analyzer.GetTimeConstantIndex())
            {
                TimeConstantBox.SelectedIndex = TimeConstantBox.Items.Count - 1;
            }
        }
        if (TimeConstantBox.SelectedIndex == -1)
        {
            TimeConstantBox.SelectedIndex = 0;
        }
	}
	private void FillWeightings()
	{
        WeightingBox.Items.Clear();
        WeightingBox.Items.Add(new PrideRia.Services.UI.ListItemEx<IxvoRix.FilterId>(ResourceStrings.GetString(-782356291), IxvoRix.FilterId.NoWeighting));
        WeightingBox.Items.Add(new PrideRia.Services.UI.ListItemEx<IxvoRix.FilterId>(ResourceStrings.GetString(-782308180), IxvoRix.FilterId.AWeighting));
        WeightingBox.Items.Add(new PrideRia.Services.UI.ListItemEx<IxvoRix.FilterId>(ResourceStrings.GetString(-782308172), IxvoRix.FilterId.BWeighting));
        WeightingBox.Items.Add(new PrideRia.Services.UI.ListItemEx<IxvoRix.FilterId>(ResourceStrings.GetString(-782308164), IxvoRix.FilterId.CWeighting));
        for (int i = 0; ; i++)
        {
            if (i >= WeightingBox.Items.Count)
            {
                break;
            }
            if (((PrideRia.Services.UI.ListItemEx<IxvoRix.FilterId>)WeightingBox.Items[i]).ItemData == analyzer.GetWeighting())
            {
                WeightingBox.SelectedIndex = i;
                break;
            }
        }
	}
	protected override void Dispose(bool disposing)
	{
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
	}
	private void InitializeComponent()
	{
        components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
        ScaleGroup = new System.Windows.Forms.GroupBox();
        AutoHoldCheck = new System.Windows.Forms.CheckBox();
        AutoMaxCheck = new System.Windows.Forms.CheckBox();
        MaxText = new System.Windows.Forms.TextBox();
        MinText = new System.Windows.Forms.TextBox();
        AutoMinCheck = new System.Windows.Forms.CheckBox();
        MaxLabel = new System.Windows.Forms.Label();
        MinLabel = new System.Windows.Forms.Label();
        FftGroup = new System.Windows.Forms.GroupBox();
        WindowTypeLabel = new System.Windows.Forms.Label();
        WindowTypeBox = new System.Windows.Forms.ComboBox();
        FftSizeLabel = new System.Windows.Forms.Label();
        FftSizeBox = new System.Windows.Forms.ComboBox();
        BandLabel = new System.Windows.Forms.Label();
        BandBox = new System.Windows.Forms.ComboBox();
        ShowHelpButton = new System.Windows.Forms.Button();
        OkButton = new System.Windows.Forms.Button();
        CancelDialogButton = new System.Windows.Forms.Button();
        ContextHelp = new System.Windows.Forms.HelpProvider();
        ToolTips = new System.Windows.Forms.ToolTip(components);
        TraceGroup = new System.Windows.Forms.GroupBox();
        MaxHoldLabel = new System.Windows.Forms.Label();
        DarkRedButton = new System.Windows.Forms.Button();
        MaxHoldWidthBox = new System.Windows.Forms.NumericUpDown();
        ReferenceLabel = new System.Windows.Forms.Label();
        BlueButton = new System.Windows.Forms.Button();
        ReferenceWidthBox = new System.Windows.Forms.NumericUpDown();
        CurrentLabel = new System.Windows.Forms.Label();
        WidthLabel = new System.Windows.Forms.Label();
        ColorLabel = new System.Windows.Forms.Label();
        RedButton = new System.Windows.Forms.Button();
        CurrentWidthBox = new System.Windows.Forms.NumericUpDown();
        Errors = new System.Windows.Forms.ErrorProvider(components);
        TimeConstantGroup = new System.Windows.Forms.GroupBox();
        TimeConstantBox = new System.Windows.Forms.ComboBox();
        ColorPicker = new System.Windows.Forms.ColorDialog();
        BandGroup = new System.Windows.Forms.GroupBox();
        WeightingBox = new System.Windows.Forms.ComboBox();
        WeightingLabel = new System.Windows.Forms.Label();
        ScaleGroup.SuspendLayout();
        FftGroup.SuspendLayout();
        TraceGroup.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)MaxHoldWidthBox).BeginInit();
        ((System.ComponentModel.ISupportInitialize)ReferenceWidthBox).BeginInit();
        ((System.ComponentModel.ISupportInitialize)CurrentWidthBox).BeginInit();
        ((System.ComponentModel.ISupportInitialize)Errors).BeginInit();
        TimeConstantGroup.SuspendLayout();
        BandGroup.SuspendLayout();
        base.SuspendLayout();
        ScaleGroup.BackColor = System.Drawing.SystemColors.Control;
        ScaleGroup.Controls.Add(AutoHoldCheck);
        ScaleGroup.Controls.Add(AutoMaxCheck);
        ScaleGroup.Controls.Add(MaxText);
        ScaleGroup.Controls.Add(MinText);
        ScaleGroup.Controls.Add(AutoMinCheck);
        ScaleGroup.Controls.Add(MaxLabel);
        ScaleGroup.Controls.Add(MinLabel);
        ScaleGroup.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), (float)8, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        ScaleGroup.ForeColor = System.Drawing.SystemColors.ControlText;
        ScaleGroup.Location = new System.Drawing.Point(12, 112);
        ScaleGroup.Name = ResourceStrings.GetString(-782355843);
        ScaleGroup.Padding = new System.Windows.Forms.Padding(0);
        ScaleGroup.RightToLeft = System.Windows.Forms.RightToLeft.No;
        ScaleGroup.Size = new System.Drawing.Size(229, 132);
        ScaleGroup.TabIndex = 5;
        ScaleGroup.TabStop = false;
        ScaleGroup.Text = ResourceStrings.GetString(-782356096);
        AutoHoldCheck.AutoSize = true;
        AutoHoldCheck.Location = new System.Drawing.Point(29, 89);
        AutoHoldCheck.Name = ResourceStrings.GetString(-782308156);
        AutoHoldCheck.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
        AutoHoldCheck.Size = new System.Drawing.Size(89, 18);
        AutoHoldCheck.TabIndex = 24;
        AutoHoldCheck.Text = ResourceStrings.GetString(-782308144);
        AutoHoldCheck.UseVisualStyleBackColor = true;
        AutoMaxCheck.BackColor = System.Drawing.SystemColors.Control;
        AutoMaxCheck.Cursor = System.Windows.Forms.Cursors.Default;
        AutoMaxCheck.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), (float)8, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        AutoMaxCheck.ForeColor = System.Drawing.SystemColors.ControlText;
        AutoMaxCheck.Location = new System.Drawing.Point(163, 37);
        AutoMaxCheck.Name = ResourceStrings.GetString(-782356075);
        AutoMaxCheck.RightToLeft = System.Windows.Forms.RightToLeft.No;
        AutoMaxCheck.Size = new System.Drawing.Size(53, 23);
        AutoMaxCheck.TabIndex = 1;
        AutoMaxCheck.Text = ResourceStrings.GetString(-782339146);
        AutoMaxCheck.UseVisualStyleBackColor = false;
        MaxText.AcceptsReturn = true;
        MaxText.BackColor = System.Drawing.SystemColors.Window;
        MaxText.Cursor = System.Windows.Forms.Cursors.IBeam;
        MaxText.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), (float)8, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        MaxText.ForeColor = System.Drawing.SystemColors.WindowText;
        MaxText.Location = new System.Drawing.Point(103, 39);
        MaxText.MaxLength = 0;
        MaxText.Name = ResourceStrings.GetString(-782356061);
        MaxText.RightToLeft = System.Windows.Forms.RightToLeft.No;
        MaxText.Size = new System.Drawing.Size(50, 20);
        MaxText.TabIndex = 0;
        MaxText.Enter += TextBox_Enter;
        MaxText.Validating += MaxText_Validating;
        MaxText.Validated += TextBox_Validated;
        MinText.AcceptsReturn = true;
        MinText.BackColor = System.Drawing.SystemColors.Window;
        MinText.Cursor = System.Windows.Forms.Cursors.IBeam;
        MinText.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), (float)8, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        MinText.ForeColor = System.Drawing.SystemColors.WindowText;
        MinText.Location = new System.Drawing.Point(103, 63);
        MinText.MaxLength = 0;
        MinText.Name = ResourceStrings.GetString(-782356043);
        MinText.RightToLeft = System.Windows.Forms.RightToLeft.No;
        MinText.Size = new System.Drawing.Size(50, 20);
        MinText.TabIndex = 2;
        MinText.Enter += TextBox_Enter;
        MinText.Validating += new System.ComponentModel.CancelEventHandler(delegate(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
            if (analyzer.IsYAutoMin())
            {
                e.Cancel = false;
            }
            else
            {
                float num;
                if (float.TryParse(MinText.Text, out num))
                {
                    if (analyzer.IsYAutoMax() || num <= analyzer.GetYMaximum())
                    {
                        e.Cancel = false;
                        return;
                    }
                    Errors.SetError(MinText, Resources2.StringResource427());
                }
                else
                {
                    Errors.SetError(MinText, Resources2.StringResource323());
                }
            }
        });
        MinText.Validated += TextBox_Validated;
        AutoMinCheck.BackColor = System.Drawing.SystemColors.Control;
        AutoMinCheck.Cursor = System.Windows.Forms.Cursors.Default;
        AutoMinCheck.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), (float)8, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        AutoMinCheck.ForeColor = System.Drawing.SystemColors.ControlText;
        AutoMinCheck.Location = new System.Drawing.Point(163, 61);
        AutoMinCheck.Name = ResourceStrings.GetString(-782356025);
        AutoMinCheck.RightToLeft = System.Windows.Forms.RightToLeft.No;
        AutoMinCheck.Size = new System.Drawing.Size(53, 23);
        AutoMinCheck.TabIndex = 3;
        AutoMinCheck.Text = ResourceStrings.GetString(-782339146);
        AutoMinCheck.UseVisualStyleBackColor = false;
        MaxLabel.BackColor = System.Drawing.SystemColors.Control;
        MaxLabel.Cursor = System.Windows.Forms.Cursors.Default;
        MaxLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), (float)8, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        MaxLabel.ForeColor = System.Drawing.SystemColors.ControlText;
        MaxLabel.Location = new System.Drawing.Point(15, 41);
        MaxLabel.Name = ResourceStrings.GetString(-782356011);
        MaxLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
        MaxLabel.Size = new System.Drawing.Size(83, 15);
        MaxLabel.TabIndex = 23;
        MaxLabel.Text = ResourceStrings.GetString(-782355993);
        MaxLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
        MinLabel.BackColor = System.Drawing.SystemColors.Control;
        MinLabel.Cursor = System.Windows.Forms.Cursors.Default;
        MinLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), (float)8, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        MinLabel.ForeColor = System.Drawing.SystemColors.ControlText;
        MinLabel.Location = new System.Drawing.Point(19, 65);
        MinLabel.Name = ResourceStrings.GetString(-782355984);
        MinLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
        MinLabel.Size = new System.Drawing.Size(79, 15);
        MinLabel.TabIndex = 22;
        MinLabel.Text = ResourceStrings.GetString(-782356222);
        MinLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
        FftGroup.Controls.Add(WindowTypeLabel);
        FftGroup.Controls.Add(WindowTypeBox);
        FftGroup.Controls.Add(FftSizeLabel);
        FftGroup.Controls.Add(FftSizeBox);
        FftGroup.Location = new System.Drawing.Point(248, 12);
        FftGroup.Name = ResourceStrings.GetString(-782345531);
        FftGroup.Size = new System.Drawing.Size(229, 94);
        FftGroup.TabIndex = 6;
        FftGroup.TabStop = false;
        FftGroup.Text = ResourceStrings.GetString(-782314637);
        WindowTypeLabel.AutoSize = true;
        WindowTypeLabel.Location = new System.Drawing.Point(21, 57);
        WindowTypeLabel.Name = ResourceStrings.GetString(-782345697);
        WindowTypeLabel.Size = new System.Drawing.Size(65, 13);
        WindowTypeLabel.TabIndex = 9;
        WindowTypeLabel.Text = ResourceStrings.GetString(-782308113);
        WindowTypeBox.BackColor = System.Drawing.SystemColors.Window;
        WindowTypeBox.Cursor = System.Windows.Forms.Cursors.Default;
        WindowTypeBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        WindowTypeBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
        WindowTypeBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), (float)8, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        WindowTypeBox.ForeColor = System.Drawing.SystemColors.WindowText;
        WindowTypeBox.Location = new System.Drawing.Point(92, 54);
        WindowTypeBox.Name = ResourceStrings.GetString(-782340824);
        WindowTypeBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
        WindowTypeBox.Size = new System.Drawing.Size(113, 22);
        WindowTypeBox.TabIndex = 8;
        FftSizeLabel.AutoSize = true;
        FftSizeLabel.Location = new System.Drawing.Point(39, 30);
        FftSizeLabel.Name = ResourceStrings.GetString(-782308100);
        FftSizeLabel.Size = new System.Drawing.Size(47, 13);
        FftSizeLabel.TabIndex = 7;
        FftSizeLabel.Text = ResourceStrings.GetString(-782308351);
        FftSizeBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        FftSizeBox.FormattingEnabled = true;
        FftSizeBox.Items.AddRange(new object[]
        {
            ResourceStrings.GetString(-782308010),
            ResourceStrings.GetString(-782308004),
            ResourceStrings.GetString(-782307997),
            ResourceStrings.GetString(-782307978),
            ResourceStrings.GetString(-782307971)
        });
        FftSizeBox.Location = new System.Drawing.Point(92, 27);
        FftSizeBox.Name = ResourceStrings.GetString(-782308336);
        FftSizeBox.Size = new System.Drawing.Size(113, 21);
        FftSizeBox.TabIndex = 5;
        FftSizeBox.DropDownClosed += FftSizeBox_DropDownClosed;
        BandLabel.AutoSize = true;
        BandLabel.Location = new System.Drawing.Point(25, 30);
        BandLabel.Name = ResourceStrings.GetString(-782308306);
        BandLabel.Size = new System.Drawing.Size(57, 13);
        BandLabel.TabIndex = 8;
        BandLabel.Text = ResourceStrings.GetString(-782355939);
        BandBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        BandBox.FormattingEnabled = true;
        BandBox.Location = new System.Drawing.Point(88, 27);
        BandBox.Name = ResourceStrings.GetString(-782308304);
        BandBox.Size = new System.Drawing.Size(113, 21);
        BandBox.TabIndex = 6;
        BandBox.DropDownClosed += BandBox_DropDownClosed;
        ShowHelpButton.Anchor = (System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom);
        ShowHelpButton.BackColor = System.Drawing.SystemColors.Control;
        ShowHelpButton.Cursor = System.Windows.Forms.Cursors.Default;
        ShowHelpButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
        ShowHelpButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), (float)8, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        ShowHelpButton.ForeColor = System.Drawing.SystemColors.ControlText;
        ShowHelpButton.Location = new System.Drawing.Point(404, 292);
        ShowHelpButton.Name = ResourceStrings.GetString(-782349004);
        ShowHelpButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
        ShowHelpButton.Size = new System.Drawing.Size(74, 24);
        ShowHelpButton.TabIndex = 12;
        ShowHelpButton.Text = ResourceStrings.GetString(-782348986);
        ShowHelpButton.UseVisualStyleBackColor = false;
        ShowHelpButton.Click += ShowHelpButton_Click;
        OkButton.Anchor = (System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom);
        OkButton.BackColor = System.Drawing.SystemColors.Control;
        OkButton.Cursor = System.Windows.Forms.Cursors.Default;
        OkButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
        OkButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), (float)8, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        OkButton.ForeColor = System.Drawing.SystemColors.ControlText;
        OkButton.Location = new System.Drawing.Point(248, 292);
        OkButton.Name = ResourceStrings.GetString(-782348493);
        OkButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
        OkButton.Size = new System.Drawing.Size(74, 24);
        OkButton.TabIndex = 10;
        OkButton.Text = ResourceStrings.GetString(-782348473);
        OkButton.UseVisualStyleBackColor = false;
        OkButton.Click += OkButton_Click;
        CancelDialogButton.Anchor = (System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom);
        CancelDialogButton.BackColor = System.Drawing.SystemColors.Control;
        CancelDialogButton.Cursor = System.Windows.Forms.Cursors.Default;
        CancelDialogButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        CancelDialogButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
        CancelDialogButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), (float)8, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        CancelDialogButton.ForeColor = System.Drawing.SystemColors.ControlText;
        CancelDialogButton.Location = new System.Drawing.Point(326, 292);
        CancelDialogButton.Name = ResourceStrings.GetString(-782348982);
        CancelDialogButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
        CancelDialogButton.Size = new System.Drawing.Size(74, 24);
        CancelDialogButton.TabIndex = 11;
        CancelDialogButton.Text = ResourceStrings.GetString(-782348966);
        CancelDialogButton.UseVisualStyleBackColor = false;
        CancelDialogButton.Click += new System.EventHandler(delegate(object sender, System.EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        });
        ContextHelp.HelpNamespace = ResourceStrings.GetString(-782348361);
        TraceGroup.Controls.Add(MaxHoldLabel);
        TraceGroup.Controls.Add(DarkRedButton);
        TraceGroup.Controls.Add(MaxHoldWidthBox);
        TraceGroup.Controls.Add(ReferenceLabel);
        TraceGroup.Controls.Add(BlueButton);
        TraceGroup.Controls.Add(ReferenceWidthBox);
        TraceGroup.Controls.Add(CurrentLabel);
        TraceGroup.Controls.Add(WidthLabel);
        TraceGroup.Controls.Add(ColorLabel);
        TraceGroup.Controls.Add(RedButton);
        TraceGroup.Controls.Add(CurrentWidthBox);
        TraceGroup.Location = new System.Drawing.Point(248, 112);
        TraceGroup.Name = ResourceStrings.GetString(-782345964);
        TraceGroup.Size = new System.Drawing.Size(230, 132);
        TraceGroup.TabIndex = 13;
        TraceGroup.TabStop = false;
        TraceGroup.Text = ResourceStrings.GetString(-782355673);
        MaxHoldLabel.AutoSize = true;
        MaxHoldLabel.Location = new System.Drawing.Point(29, 97);
        MaxHoldLabel.Name = ResourceStrings.GetString(-782308286);
        MaxHoldLabel.Size = new System.Drawing.Size(50, 13);
        MaxHoldLabel.TabIndex = 19;
        MaxHoldLabel.Text = ResourceStrings.GetString(-782308269);
        DarkRedButton.BackColor = System.Drawing.Color.DarkRed;
        DarkRedButton.Location = new System.Drawing.Point(92, 93);
        DarkRedButton.Name = ResourceStrings.GetString(-782308254);
        DarkRedButton.Size = new System.Drawing.Size(55, 21);
        DarkRedButton.TabIndex = 18;
        DarkRedButton.UseVisualStyleBackColor = false;
        DarkRedButton.Click += ColorButton_Click;
        MaxHoldWidthBox.Location = new System.Drawing.Point(153, 93);
        MaxHoldWidthBox.Maximum = new decimal(new int[]
        {
            5,
            0,
            0,
            0
        });
        MaxHoldWidthBox.Minimum = new decimal(new int[]
        {
            1,
            0,
            0,
            0
        });
        MaxHoldWidthBox.Name = ResourceStrings.GetString(-782308237);
        MaxHoldWidthBox.Size = new System.Drawing.Size(52, 20);
        MaxHoldWidthBox.TabIndex = 17;
        MaxHoldWidthBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        MaxHoldWidthBox.Value = new decimal(new int[]
        {
            1,
            0,
            0,
            0
        });
        ReferenceLabel.AutoSize = true;
        ReferenceLabel.Location = new System.Drawing.Point(29, 70);
        ReferenceLabel.Name = ResourceStrings.GetString(-782308480);
        ReferenceLabel.Size = new System.Drawing.Size(57, 13);
        ReferenceLabel.TabIndex = 16;
        ReferenceLabel.Text = ResourceStrings.GetString(-782363007);
        BlueButton.BackColor = System.Drawing.Color.Blue;
        BlueButton.Location = new System.Drawing.Point(92, 66);
        BlueButton.Name = ResourceStrings.GetString(-782308449);
        BlueButton.Size = new System.Drawing.Size(55, 21);
        BlueButton.TabIndex = 15;
        BlueButton.UseVisualStyleBackColor = false;
        BlueButton.Click += ColorButton_Click;
        ReferenceWidthBox.Location = new System.Drawing.Point(153, 66);
        ReferenceWidthBox.Maximum = new decimal(new int[]
        {
            5,
            0,
            0,
            0
        });
        ReferenceWidthBox.Minimum = new decimal(new int[]
        {
            1,
            0,
            0,
            0
        });
        ReferenceWidthBox.Name = ResourceStrings.GetString(-782308438);
        ReferenceWidthBox.Size = new System.Drawing.Size(52, 20);
        ReferenceWidthBox.TabIndex = 14;
        ReferenceWidthBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        ReferenceWidthBox.Value = new decimal(new int[]
        {
            1,
            0,
            0,
            0
        });
        CurrentLabel.AutoSize = true;
        CurrentLabel.Location = new System.Drawing.Point(29, 43);
        CurrentLabel.Name = ResourceStrings.GetString(-782308423);
        CurrentLabel.Size = new System.Drawing.Size(52, 13);
        CurrentLabel.TabIndex = 13;
        CurrentLabel.Text = ResourceStrings.GetString(-782314637);
        WidthLabel.AutoSize = true;
        WidthLabel.Location = new System.Drawing.Point(150, 21);
        WidthLabel.Name = ResourceStrings.GetString(-782345869);
        WidthLabel.Size = new System.Drawing.Size(55, 13);
        WidthLabel.TabIndex = 12;
        WidthLabel.Text = ResourceStrings.GetString(-782308393);
        ColorLabel.AutoSize = true;
        ColorLabel.Location = new System.Drawing.Point(89, 21);
        ColorLabel.Name = ResourceStrings.GetString(-782362964);
        ColorLabel.Size = new System.Drawing.Size(31, 13);
        ColorLabel.TabIndex = 11;
        ColorLabel.Text = ResourceStrings.GetString(-782308380);
        RedButton.BackColor = System.Drawing.Color.Red;
        RedButton.Location = new System.Drawing.Point(92, 39);
        RedButton.Name = ResourceStrings.GetString(-782308376);
        RedButton.Size = new System.Drawing.Size(55, 21);
        RedButton.TabIndex = 10;
        RedButton.UseVisualStyleBackColor = false;
        RedButton.Click += ColorButton_Click;
        CurrentWidthBox.Location = new System.Drawing.Point(153, 39);
        CurrentWidthBox.Maximum = new decimal(new int[]
        {
            5,
            0,
            0,
            0
        });
        CurrentWidthBox.Minimum = new decimal(new int[]
        {
            1,
            0,
            0,
            0
        });
        CurrentWidthBox.Name = ResourceStrings.GetString(-782308602);
        CurrentWidthBox.Size = new System.Drawing.Size(52, 20);
        CurrentWidthBox.TabIndex = 9;
        CurrentWidthBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        CurrentWidthBox.Value = new decimal(new int[]
        {
            1,
            0,
            0,
            0
        });
        Errors.ContainerControl = this;
        TimeConstantGroup.Controls.Add(TimeConstantBox);
        TimeConstantGroup.Location = new System.Drawing.Point(12, 250);
        TimeConstantGroup.Name = ResourceStrings.GetString(-782308588);
        TimeConstantGroup.Size = new System.Drawing.Size(230, 66);
        TimeConstantGroup.TabIndex = 14;
        TimeConstantGroup.TabStop = false;
        TimeConstantGroup.Text = ResourceStrings.GetString(-782354085);
        TimeConstantBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        TimeConstantBox.FormattingEnabled = true;
        TimeConstantBox.Items.AddRange(new object[]
        {
            ResourceStrings.GetString(-782308010),
            ResourceStrings.GetString(-782308004),
            ResourceStrings.GetString(-782307997),
            ResourceStrings.GetString(-782307978),
            ResourceStrings.GetString(-782307971)
        });
        TimeConstantBox.Location = new System.Drawing.Point(62, 23);
        TimeConstantBox.MaxDropDownItems = 15;
        TimeConstantBox.Name = ResourceStrings.GetString(-782308572);
        TimeConstantBox.Size = new System.Drawing.Size(91, 21);
        TimeConstantBox.TabIndex = 6;
        BandGroup.Controls.Add(WeightingBox);
        BandGroup.Controls.Add(WeightingLabel);
        BandGroup.Controls.Add(BandBox);
        BandGroup.Controls.Add(BandLabel);
        BandGroup.Location = new System.Drawing.Point(12, 12);
        BandGroup.Name = ResourceStrings.GetString(-782356193);
        BandGroup.Size = new System.Drawing.Size(230, 94);
        BandGroup.TabIndex = 15;
        BandGroup.TabStop = false;
        BandGroup.Text = ResourceStrings.GetString(-782356190);
        WeightingBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        WeightingBox.FormattingEnabled = true;
        WeightingBox.Location = new System.Drawing.Point(88, 54);
        WeightingBox.Name = ResourceStrings.GetString(-782308555);
        WeightingBox.Size = new System.Drawing.Size(113, 21);
        WeightingBox.TabIndex = 9;
        WeightingLabel.AutoSize = true;
        WeightingLabel.Location = new System.Drawing.Point(25, 57);
        WeightingLabel.Name = ResourceStrings.GetString(-782308544);
        WeightingLabel.Size = new System.Drawing.Size(55, 13);
        WeightingLabel.TabIndex = 10;
        WeightingLabel.Text = ResourceStrings.GetString(-782308513);
        base.AcceptButton = OkButton;
        base.AutoScaleDimensions = new System.Drawing.SizeF((float)6, (float)13);
        base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        base.CancelButton = CancelDialogButton;
        base.ClientSize = new System.Drawing.Size(490, 328);
        base.Controls.Add(BandGroup);
        base.Controls.Add(TimeConstantGroup);
        base.Controls.Add(TraceGroup);
        base.Controls.Add(ShowHelpButton);
        base.Controls.Add(OkButton);
        base.Controls.Add(CancelDialogButton);
        base.Controls.Add(FftGroup);
        base.Controls.Add(ScaleGroup);
        base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        ContextHelp.SetHelpKeyword(this, ResourceStrings.GetString(-782308497));
        ContextHelp.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
        base.Icon = (System.Drawing.Icon)componentResourceManager.GetObject(ResourceStrings.GetString(-782348694));
        base.MaximizeBox = false;
        base.MinimizeBox = false;
        base.Name = ResourceStrings.GetString(-782308728);
        ContextHelp.SetShowHelp(this, true);
        base.ShowInTaskbar = false;
        base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = ResourceStrings.GetString(-782308698);
        base.Load += SettingsForm_Load;
        ScaleGroup.ResumeLayout(false);
        ScaleGroup.PerformLayout();
        FftGroup.ResumeLayout(false);
        FftGroup.PerformLayout();
        TraceGroup.ResumeLayout(false);
        TraceGroup.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)MaxHoldWidthBox).EndInit();
        ((System.ComponentModel.ISupportInitialize)ReferenceWidthBox).EndInit();
        ((System.ComponentModel.ISupportInitialize)CurrentWidthBox).EndInit();
        ((System.ComponentModel.ISupportInitialize)Errors).EndInit();
        TimeConstantGroup.ResumeLayout(false);
        BandGroup.ResumeLayout(false);
        BandGroup.PerformLayout();
        base.ResumeLayout(false);
	}
}
