using System;

partial class ShapeSettingsForm : System.Windows.Forms.Form
{

    internal ShapeSettingsForm(SpectrumAnalyzer newAnalyzer) : base()
    {
        // Blocks the radio handlers while the designer code sets up the controls.
        Loading = true;
        // Dieser Aufruf ist für den Windows Form-Designer erforderlich.
        InitializeComponent();

        // The analyzer is set after InitializeComponent, so no handler may use it during that
        // call; the Loading flag ensures this.
        analyzer = newAnalyzer;
        Loading = false;
    }

    //Die Form überschreibt den Dispose-Vorgang der Basisklasse, um die Komponentenliste zu bereinigen.
    protected override void Dispose(bool disposing)
    {
        // Managed components are released only on explicit disposal, not from the finalizer.
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    //Für den Windows Form-Designer ist die folgende Prozedur erforderlich.
    //Sie kann mit dem Windows Form-Designer modifiziert werden.
    //Verwenden Sie nicht den Code-Editor zur Bearbeitung.
    [System.Diagnostics.DebuggerStepThrough()]
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.Windows.Forms.DataGridViewCellStyle DataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShapeSettingsForm));
        this.btHelp = new System.Windows.Forms.Button();
        this.btOK = new System.Windows.Forms.Button();
        this.btCancel = new System.Windows.Forms.Button();
        this.firstModeLabel = new System.Windows.Forms.Label();
        this.FirstModeRadio = new System.Windows.Forms.RadioButton();
        this.secondModeLabel = new System.Windows.Forms.Label();
        this.SecondModeRadio = new System.Windows.Forms.RadioButton();
        this.btnSet = new System.Windows.Forms.Button();
        this.shapeLabel = new System.Windows.Forms.Label();
        this.ShapeGroup = new System.Windows.Forms.GroupBox();
        this.addPointButton = new System.Windows.Forms.Button();
        this.removePointButton = new System.Windows.Forms.Button();
        this.ShapeList = new System.Windows.Forms.ListBox();
        this.ShapeModeRadio = new System.Windows.Forms.RadioButton();
        this.ContextHelp = new System.Windows.Forms.HelpProvider();
        this.ToolTips = new System.Windows.Forms.ToolTip(this.components);
        this.PointGrid = new System.Windows.Forms.DataGridView();
        this.FreqColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.MagnitudeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.ContextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.menuCopy = new System.Windows.Forms.ToolStripMenuItem();
        this.menuPaste = new System.Windows.Forms.ToolStripMenuItem();
        this.chkEnable = new System.Windows.Forms.CheckBox();
        this.ShapeGroup.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.PointGrid)).BeginInit();
        this.ContextMenuStrip1.SuspendLayout();
        this.SuspendLayout();
        // 
        // btHelp
        // 
        this.btHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btHelp.BackColor = System.Drawing.SystemColors.Control;
        this.btHelp.Cursor = System.Windows.Forms.Cursors.Default;
        this.btHelp.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.btHelp.Font = new System.Drawing.Font("Consolas", 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.btHelp.ForeColor = System.Drawing.SystemColors.ControlText;
        this.btHelp.Location = new System.Drawing.Point(438, 398);
        this.btHelp.Name = ResourceStrings.GetString(-782349004);
        this.btHelp.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.btHelp.Size = new System.Drawing.Size(74, 24);
        this.btHelp.TabIndex = 15;
        this.btHelp.Text = ResourceStrings.GetString(-782348986);
        this.btHelp.UseVisualStyleBackColor = false;
        this.btHelp.Click += new System.EventHandler(this.btHelp_Click);
        // 
        // btOK
        // 
        this.btOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btOK.BackColor = System.Drawing.SystemColors.Control;
        this.btOK.Cursor = System.Windows.Forms.Cursors.Default;
        this.btOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.btOK.Font = new System.Drawing.Font("Consolas", 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.btOK.ForeColor = System.Drawing.SystemColors.ControlText;
        this.btOK.Location = new System.Drawing.Point(282, 398);
        this.btOK.Name = "btOK";
        this.btOK.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.btOK.Size = new System.Drawing.Size(74, 24);
        this.btOK.TabIndex = 13;
        this.btOK.Text = "OK";
        this.btOK.UseVisualStyleBackColor = false;
        this.btOK.Click += new System.EventHandler(this.OK_Click);
        // 
        // btCancel
        // 
        this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btCancel.BackColor = System.Drawing.SystemColors.Control;
        this.btCancel.Cursor = System.Windows.Forms.Cursors.Default;
        this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.btCancel.Font = new System.Drawing.Font("Consolas", 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.btCancel.ForeColor = System.Drawing.SystemColors.ControlText;
        this.btCancel.Location = new System.Drawing.Point(360, 398);
        this.btCancel.Name = "btCancel";
        this.btCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.btCancel.Size = new System.Drawing.Size(74, 24);
        this.btCancel.TabIndex = 14;
        this.btCancel.Text = "Cancel";
        this.btCancel.UseVisualStyleBackColor = false;
        this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
        // 
        // firstModeLabel
        // 
        this.firstModeLabel.AutoSize = true;
        this.firstModeLabel.BackColor = System.Drawing.SystemColors.Control;
        this.firstModeLabel.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.firstModeLabel.Location = new System.Drawing.Point(30, 30);
        this.firstModeLabel.Name = "rbFormat1";
        this.firstModeLabel.Size = new System.Drawing.Size(94, 16);
        this.firstModeLabel.TabIndex = 25;
        this.firstModeLabel.Text = "Big Square";
        this.firstModeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // FirstModeRadio
        // 
        this.FirstModeRadio.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.FirstModeRadio.Appearance = System.Windows.Forms.Appearance.Button;
        this.FirstModeRadio.BackColor = System.Drawing.SystemColors.Control;
        this.FirstModeRadio.Cursor = System.Windows.Forms.Cursors.Default;
        this.FirstModeRadio.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.FirstModeRadio.ForeColor = System.Drawing.SystemColors.ControlText;
        this.FirstModeRadio.Location = new System.Drawing.Point(12, 12);
        this.FirstModeRadio.Name = "rbType1";
        this.FirstModeRadio.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.FirstModeRadio.Size = new System.Drawing.Size(500, 52);
        this.FirstModeRadio.TabIndex = 24;
        this.FirstModeRadio.TabStop = true;
        this.FirstModeRadio.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.FirstModeRadio.UseVisualStyleBackColor = false;
        this.FirstModeRadio.CheckedChanged += new System.EventHandler(this.rb1_Click);
        // 
        // secondModeLabel
        // 
        this.secondModeLabel.AutoSize = true;
        this.secondModeLabel.BackColor = System.Drawing.SystemColors.Control;
        this.secondModeLabel.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.secondModeLabel.Location = new System.Drawing.Point(30, 88);
        this.secondModeLabel.Name = "rbWallpaper";
        this.secondModeLabel.Size = new System.Drawing.Size(132, 16);
        this.secondModeLabel.TabIndex = 27;
        this.secondModeLabel.Text = "Wallpaper";
        this.secondModeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // SecondModeRadio
        // 
        this.SecondModeRadio.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.SecondModeRadio.Appearance = System.Windows.Forms.Appearance.Button;
        this.SecondModeRadio.BackColor = System.Drawing.SystemColors.Control;
        this.SecondModeRadio.Cursor = System.Windows.Forms.Cursors.Default;
        this.SecondModeRadio.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.SecondModeRadio.ForeColor = System.Drawing.SystemColors.ControlText;
        this.SecondModeRadio.Location = new System.Drawing.Point(12, 70);
        this.SecondModeRadio.Name = "rbType3";
        this.SecondModeRadio.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.SecondModeRadio.Size = new System.Drawing.Size(500, 52);
        this.SecondModeRadio.TabIndex = 26;
        this.SecondModeRadio.TabStop = true;
        this.SecondModeRadio.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.SecondModeRadio.UseVisualStyleBackColor = false;
        this.SecondModeRadio.CheckedChanged += new System.EventHandler(this.rb1_Click);
        // 
        // btnSet
        // 
        this.btnSet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.btnSet.Location = new System.Drawing.Point(402, 83);
        this.btnSet.Name = "btnSet";
        this.btnSet.Size = new System.Drawing.Size(91, 27);
        this.btnSet.TabIndex = 28;
        this.btnSet.Text = "Set in VSTi";
        this.btnSet.UseVisualStyleBackColor = true;
        this.btnSet.Click += new System.EventHandler(this.btnSet_Click);
        // 
        // shapeLabel
        // 
        this.shapeLabel.AutoSize = true;
        this.shapeLabel.BackColor = System.Drawing.SystemColors.Control;
        this.shapeLabel.Enabled = false;
        this.shapeLabel.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.shapeLabel.Location = new System.Drawing.Point(30, 146);
        this.shapeLabel.Name = "label4";
        this.shapeLabel.Size = new System.Drawing.Size(89, 16);
        this.shapeLabel.TabIndex = 33;
        this.shapeLabel.Text = "User defined";
        // 
        // ShapeGroup
        // 
        this.ShapeGroup.BackColor = System.Drawing.SystemColors.Control;
        this.ShapeGroup.Controls.Add(this.addPointButton);
        this.ShapeGroup.Controls.Add(this.removePointButton);
        this.ShapeGroup.Controls.Add(this.ShapeList);
        this.ShapeGroup.Enabled = false;
        this.ShapeGroup.Font = new System.Drawing.Font("Consolas", 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.ShapeGroup.ForeColor = System.Drawing.SystemColors.ControlText;
        this.ShapeGroup.Location = new System.Drawing.Point(33, 182);
        this.ShapeGroup.Name = "gbCurves";
        this.ShapeGroup.Padding = new System.Windows.Forms.Padding(0);
        this.ShapeGroup.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.ShapeGroup.Size = new System.Drawing.Size(219, 187);
        this.ShapeGroup.TabIndex = 34;
        this.ShapeGroup.TabStop = false;
        this.ShapeGroup.Text = "Curves";
        // 
        // addPointButton
        // 
        this.addPointButton.BackColor = System.Drawing.SystemColors.Control;
        this.addPointButton.Cursor = System.Windows.Forms.Cursors.Default;
        this.addPointButton.Font = new System.Drawing.Font("Consolas", 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.addPointButton.ForeColor = System.Drawing.SystemColors.ControlText;
        this.addPointButton.Location = new System.Drawing.Point(148, 26);
        this.addPointButton.Name = "btUp";
        this.addPointButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.addPointButton.Size = new System.Drawing.Size(59, 21);
        this.addPointButton.TabIndex = 1;
        this.addPointButton.Text = "Add";
        this.addPointButton.UseVisualStyleBackColor = false;
        this.addPointButton.Click += new System.EventHandler(this.btAdd_Click);
        // 
        // removePointButton
        // 
        this.removePointButton.BackColor = System.Drawing.SystemColors.Control;
        this.removePointButton.Cursor = System.Windows.Forms.Cursors.Default;
        this.removePointButton.Font = new System.Drawing.Font("Consolas", 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.removePointButton.ForeColor = System.Drawing.SystemColors.ControlText;
        this.removePointButton.Location = new System.Drawing.Point(148, 53);
        this.removePointButton.Name = "btDelete";
        this.removePointButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.removePointButton.Size = new System.Drawing.Size(59, 21);
        this.removePointButton.TabIndex = 2;
        this.removePointButton.Text = "Delete";
        this.removePointButton.UseVisualStyleBackColor = false;
        this.removePointButton.Click += new System.EventHandler(this.btDelete_Click);
        // 
        // ShapeList
        // 
        this.ShapeList.BackColor = System.Drawing.SystemColors.Window;
        this.ShapeList.Cursor = System.Windows.Forms.Cursors.Default;
        this.ShapeList.Font = new System.Drawing.Font("Consolas", 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.ShapeList.ForeColor = System.Drawing.SystemColors.WindowText;
        this.ShapeList.ItemHeight = 14;
        this.ShapeList.Location = new System.Drawing.Point(13, 26);
        this.ShapeList.Name = "lb_Curves";
        this.ShapeList.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.ShapeList.Size = new System.Drawing.Size(129, 144);
        this.ShapeList.TabIndex = 0;
        this.ShapeList.SelectedIndexChanged += new System.EventHandler(this.ShapeList_SelectedIndexChanged);
        // 
        // ShapeModeRadio
        // 
        this.ShapeModeRadio.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.ShapeModeRadio.Appearance = System.Windows.Forms.Appearance.Button;
        this.ShapeModeRadio.BackColor = System.Drawing.SystemColors.Control;
        this.ShapeModeRadio.Cursor = System.Windows.Forms.Cursors.Default;
        this.ShapeModeRadio.Font = new System.Drawing.Font("Consolas", 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.ShapeModeRadio.ForeColor = System.Drawing.SystemColors.ControlText;
        this.ShapeModeRadio.Location = new System.Drawing.Point(12, 128);
        this.ShapeModeRadio.Name = "rbCustom";
        this.ShapeModeRadio.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.ShapeModeRadio.Size = new System.Drawing.Size(500, 256);
        this.ShapeModeRadio.TabIndex = 32;
        this.ShapeModeRadio.TabStop = true;
        this.ShapeModeRadio.UseVisualStyleBackColor = false;
        this.ShapeModeRadio.CheckedChanged += new System.EventHandler(this.rb1_Click);
        // 
        // ContextHelp
        // 
        this.ContextHelp.HelpNamespace = "CalvevanX.chm";
        // 
        // PointGrid
        // 
        this.PointGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
        this.PointGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.PointGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
        this.FreqColumn,
        this.MagnitudeColumn});
        this.PointGrid.ContextMenuStrip = this.ContextMenuStrip1;
        this.PointGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
        this.PointGrid.Location = new System.Drawing.Point(269, 146);
        this.PointGrid.Name = "dgCurveValues";
        DataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
        DataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
        DataGridViewCellStyle1.Font = new System.Drawing.Font("Consolas", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        DataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
        DataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
        DataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        DataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
        this.PointGrid.RowHeadersDefaultCellStyle = DataGridViewCellStyle1;
        this.PointGrid.RowHeadersVisible = false;
        this.PointGrid.RowHeadersWidth = 100;
        this.PointGrid.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        this.PointGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
        this.PointGrid.Size = new System.Drawing.Size(224, 223);
        this.PointGrid.TabIndex = 35;
        // 
        // FreqColumn
        // 
        this.FreqColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        this.FreqColumn.HeaderText = "Frequency";
        this.FreqColumn.Name = "Column1";
        // 
        // MagnitudeColumn
        // 
        this.MagnitudeColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        this.MagnitudeColumn.HeaderText = "Magnitude";
        this.MagnitudeColumn.Name = "Column2";
        this.MagnitudeColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
        // 
        // ContextMenuStrip1
        // 
        this.ContextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.menuCopy,
        this.menuPaste});
        this.ContextMenuStrip1.Name = "ContextMenuStrip1";
        this.ContextMenuStrip1.Size = new System.Drawing.Size(181, 70);
        // 
        // menuCopy
        // 
        this.menuCopy.Name = "menuCopy";
        this.menuCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
        this.menuCopy.Size = new System.Drawing.Size(180, 22);
        this.menuCopy.Text = "Copy";
        this.menuCopy.Click += (sender, e) => { try
            {
                string s = null;
                for (int i= 0; i < PointGrid.RowCount; i++)
                {
                    var f = PointGrid.Rows[i].Cells[0].Value;
                    var o = PointGrid.Rows[i].Cells[1].Value;
                    if (f != null && o != null)
                    {
                        s = s + f.ToString() + ResourceStrings.GetString(-782344844) + o.ToString() + ResourceStrings.GetString(-782354821);
                    }

                }
                System.Windows.Forms.Clipboard.SetText(s);
            }
            catch (Exception ex1)
            {
                PrideRia.Services.ExceptionHandler.HandleException(ex1);
            }} ;
        // 
        // menuPaste
        // 
        this.menuPaste.Name = "menuPaste";
        this.menuPaste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
        this.menuPaste.Size = new System.Drawing.Size(180, 22);
        this.menuPaste.Text = "Paste";
        this.menuPaste.Click += new System.EventHandler(this.menuPaste_Click);
        // 
        // chkEnable
        // 
        this.chkEnable.AutoSize = true;
        this.chkEnable.Location = new System.Drawing.Point(46, 402);
        this.chkEnable.Name = "chkEnable";
        this.chkEnable.Size = new System.Drawing.Size(183, 17);
        this.chkEnable.TabIndex = 36;
        this.chkEnable.Text = "Show selected drawn OW graph";
        this.chkEnable.UseVisualStyleBackColor = true;
        // 
        // ShapeSettingsForm
        // 
        this.AcceptButton = this.btOK;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.btCancel;
        this.ClientSize = new System.Drawing.Size(524, 434);
        this.Controls.Add(this.chkEnable);
        this.Controls.Add(this.PointGrid);
        this.Controls.Add(this.shapeLabel);
        this.Controls.Add(this.ShapeGroup);
        this.Controls.Add(this.ShapeModeRadio);
        this.Controls.Add(this.btnSet);
        this.Controls.Add(this.secondModeLabel);
        this.Controls.Add(this.SecondModeRadio);
        this.Controls.Add(this.firstModeLabel);
        this.Controls.Add(this.FirstModeRadio);
        this.Controls.Add(this.btHelp);
        this.Controls.Add(this.btOK);
        this.Controls.Add(this.btCancel);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.ContextHelp.SetHelpKeyword(this, "SFD.html#ow_dialog");
        this.ContextHelp.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "OW";
        this.ContextHelp.SetShowHelp(this, true);
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Select CalvevanX Bitmap";
        this.Load += new System.EventHandler(this.ShapeSettingsForm_Load);
        this.ShapeGroup.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.PointGrid)).EndInit();
        this.ContextMenuStrip1.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button btHelp;
    private System.Windows.Forms.Button btOK;
    private System.Windows.Forms.Button btCancel;
    internal System.Windows.Forms.Label firstModeLabel;
    public System.Windows.Forms.RadioButton FirstModeRadio;
    internal System.Windows.Forms.Label secondModeLabel;
    public System.Windows.Forms.RadioButton SecondModeRadio;
    private System.Windows.Forms.Button btnSet;
    internal System.Windows.Forms.Label shapeLabel;
    public System.Windows.Forms.GroupBox ShapeGroup;
    public System.Windows.Forms.Button addPointButton;
    public System.Windows.Forms.Button removePointButton;
    public System.Windows.Forms.ListBox ShapeList;
    public System.Windows.Forms.RadioButton ShapeModeRadio;
    internal System.Windows.Forms.HelpProvider ContextHelp;
    public System.Windows.Forms.ToolTip ToolTips;
    internal System.Windows.Forms.DataGridView PointGrid;
    private System.Windows.Forms.DataGridViewTextBoxColumn FreqColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn MagnitudeColumn;
    private System.Windows.Forms.ContextMenuStrip ContextMenuStrip1;
    private System.Windows.Forms.ToolStripMenuItem menuCopy;
    private System.Windows.Forms.ToolStripMenuItem menuPaste;
    private System.Windows.Forms.CheckBox chkEnable;
    /// <summary>
    /// Set by the set button and cleared on every load; OK reads it to decide whether the wallpaper
    /// spectrum is refreshed.
    /// </summary>
    private bool fChanging = false;
}
