/*
 * Windows Forms dialog that edits an EqController's filter settings and a frequency/magnitude
 * shape. On Load, Equalizer_Initialize copies the controller's state into the controls. Most
 * control events then write straight back into the controller, so edits apply as they happen, not
 * only on OK. The shape grid is filled from the controller's shape or from shapes loaded through a
 * ShapeStore, and CreateShape rebuilds a Shape from the grid rows. OK stores that shape on the
 * controller and calls Execute, and the dialog still closes with OK if either step throws.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using PrideRia.App.SFD;
using PrideRia.Domain.Filter;
using PrideRia.Services;
using PrideRia.Services.UI;

internal sealed class FilterSettingsForm : Form
{
    /// <summary>
    /// Controller shared with the caller; every handler reads or writes its properties, so it must
    /// be non-null before Load fires.
    /// </summary>
    EqController _dsc;
    /// <summary>
    /// Backing store for the saved shape list, built at field initialisation so it exists before
    /// InitializeComponent wires the Save and Delete handlers.
    /// </summary>
    ShapeStore _sfd = new ShapeStore(ResourceStrings.GetString(-782309163));

    internal FilterSettingsForm(EqController dsc)
    {
        _dsc = dsc;
        // Only builds and wires the controls; their values are set later, in Form_Load.
        InitializeComponent();
    }

    #region Control events
    // Event fires when form loaded (done before form is visualized).
    private void Form_Load(object sender, System.EventArgs e)
    {
        Equalizer_Initialize();
    }

    // Provides pop-up help for dialog
    private void Help_Click(object sender, System.EventArgs e)
    {
        Help.ShowHelp(this, WinFormSupport.HelpUrl, HelpNavigator.Topic, m_HelpProvider.GetHelpKeyword(this));
    }

    private void boc_MinimumBand_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        // The cast works only after Equalizer_Initialize has replaced the designer's plain string
        // items with ListItemEx entries.
        _dsc.MinimumBand = ((ListItemEx<IxvoRix.FilterId>)m_cboMinimumBand.SelectedItem).ItemData;
    }

    private void cb_IsNormalized_CheckedChanged(object sender, System.EventArgs e)
    {
        _dsc.IsNormalized = cb_IsNormalized.Checked;
    }

    private void tb_Enter(object sender, System.EventArgs e)
    {
        // Selecting all the text on entry means typing replaces the value instead of appending to
        // it.
        var tb = (TextBox)sender;
        tb.SelectAll();
    }


    /// <summary>
    /// Wired to Validated, so the error icon set by ValidateFloat clears once a value passes.
    /// </summary>
    private void cn_ControlValidationError(object sender, System.EventArgs e)
    {
        Control c = (Control)sender;
        m_ErrorProvider.SetError(c, string.Empty);
    }

    /// <summary>
    /// Cancel starts true, so a parse failure or a rejected value keeps focus in the box and shows
    /// ErrorMessage. Only a value that passes both checks overwrites d.
    /// </summary>
    private void ValidateFloat(TextBox tb, ref float d, Func<float, bool> Validator, string ErrorMessage, System.ComponentModel.CancelEventArgs e)
    {
        e.Cancel = true;
        float f;
        if (float.TryParse(tb.Text, out f))
        {
            if (Validator(f))
            {
                d = f;
                e.Cancel = false;
            }
        }

        if (e.Cancel)
        {
            m_ErrorProvider.SetError(tb, ErrorMessage);
        }
    }

    private void tb_CSmoothing_Validating(object sender, System.ComponentModel.CancelEventArgs e)
    {
        try
        {
            float val = _dsc.CSmoothing;
            ValidateFloat(tb_CSmoothing, ref val, f => f >= 0, Resources2.StringResource429(), e);
            // The result is truncated toward zero, so "2.7" stores 2. After a failed parse, val
            // still holds the old CSmoothing, so the assignment leaves it unchanged.
            _dsc.CSmoothing = (int)val;
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Pastes text from clipboard into the shape grid.
    /// Expected format is two columns where values are separate with "\t" and rows with "\n".
    /// </summary>
    private void mi_paste_Click(object sender, System.EventArgs e)
    {
        try
        {
            if (Clipboard.ContainsText())
            {
                string s = Clipboard.GetText();
                // Splitting on both separators gives one flat list alternating frequency and
                // magnitude. For "100\t-3\r\n200\t1\r\n" the split yields 5 pieces, so 5/2 = 2
                // rows are filled. Trim strips the stray "\r". A trailing odd piece is ignored.
                var split = s.Split('\t', '\n');
                // One extra row for the grid's blank entry row, which CreateShape skips by
                // stopping at RowCount - 1.
                ShapeGrid.RowCount = split.Length / 2 + 1;
                for (int i = 0; i < split.Length / 2; i++)
                {
                    ShapeGrid.Rows[i].Cells[0].Value = split[2 * i].Trim();
                    ShapeGrid.Rows[i].Cells[1].Value = split[2 * i + 1].Trim();
                }
            }
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }
    #endregion

    #region Helper methods

    // Fills the list with the shapes stored in the shape file.
    private void PopulateList()
    {
        try
        {
            ShapeList.BeginUpdate();
            ShapeList.Items.Clear();
            List<Shape> shapes = _sfd.LoadShapes();
            foreach (Shape shape in shapes)
            {
                ShapeList.Items.Add(shape);
            }
            // Clearing the selection stops the ShapeList handler from replacing the controller's
            // shape, because that handler returns when nothing is selected.
            ShapeList.SelectedIndex = -1;
            ShapeList.EndUpdate();
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    // Builds a shape from the rows of the grid.
    private Shape CreateShape()
    {
        Shape shape = new Shape(ResourceStrings.GetString(-782308679));
        // The final row is the blank entry row and is skipped. Rows with either cell empty (null)
        // are also dropped, and the values go to Shape.Add as strings.
        for (int i = 0; i < ShapeGrid.RowCount - 1; i++)
        {
            if (ShapeGrid.Rows[i].Cells[0].Value != null && ShapeGrid.Rows[i].Cells[1].Value != null)
            {
                shape.Add(ShapeGrid.Rows[i].Cells[0].Value.ToString(), ShapeGrid.Rows[i].Cells[1].Value.ToString());
            }
        }
        return shape;
    }

    // Fills the grid with the points of the shape.
    private void CreateDGV(Shape shape)
    {
        // Blanking row 0 before resizing clears any stale values. For an empty shape, the grid
        // then shows one empty row.
        ShapeGrid.RowCount = 1;
        ShapeGrid.Rows[0].Cells[0].Value = string.Empty;
        ShapeGrid.Rows[0].Cells[1].Value = string.Empty;
        ShapeGrid.RowCount = shape.Count + 1;
        for (int i = 0; i < shape.Count; i++)
        {
            ShapeGrid.Rows[i].Cells[0].Value = shape.Freq(i);
            ShapeGrid.Rows[i].Cells[1].Value = shape.Magnitude(i);
        }
    }

    // Sets the controls from the state of the controller.
    private void Equalizer_Initialize()
    {
        // CBWSmoothing enables the C-smoothing text box and its units label and disables the
        // P-smoothing combo and its label, or the reverse. The radio handlers call this method
        // again after each switch.
        rb_AutoCSmoothing.Checked = _dsc.CBWSmoothing;
        tb_CSmoothing.Enabled = _dsc.CBWSmoothing;
        m_np_psoothing_units.Enabled = _dsc.CBWSmoothing;
        rb_FixedCSmoothing.Checked = !_dsc.CBWSmoothing;
        boc_PSmoothing.Enabled = !_dsc.CBWSmoothing;
        m_np_csoothing_units.Enabled = !_dsc.CBWSmoothing;
        tb_CSmoothing.Text = _dsc.CSmoothing.ToString();
        boc_PSmoothing.SelectedIndex = _dsc.PSmoothing;
        cb_Bandlimited.Checked = _dsc.Bandlimited;
        cb_InvertSpectrum.Checked = _dsc.InvertSpectrum;
        cb_IsNormalized.Checked = _dsc.IsNormalized;

        m_cboMinimumBand.Items.Clear();
        // Ids 1 to 5 fill the minimum list, so the index is id - 1. For example, MinimumBand 3
        // selects index 2.
        for (int i = 1; i < 6; i++)
        {
            var id = (IxvoRix.FilterId)i;
            m_cboMinimumBand.Items.Add(new ListItemEx<IxvoRix.FilterId>(FilterSupport.GetFilterText(id), id));
        }
        m_cboMinimumBand.SelectedIndex = (int)_dsc.MinimumBand - 1;

        m_cboMaximumBand.Items.Clear();
        // Ids 6 to 10 fill the maximum list, so MaximumBand 8 selects index 8 - 6 = 2.
        for (int i = 6; i <= 10; i++)
        {
            var id = (IxvoRix.FilterId)i;
            m_cboMaximumBand.Items.Add(new ListItemEx<IxvoRix.FilterId>(FilterSupport.GetFilterText(id), id));
        }
        m_cboMaximumBand.SelectedIndex = (int)_dsc.MaximumBand - 6;

        // The list is filled first; it ends with no selection, so the grid then shows the
        // controller's current shape.
        PopulateList();
        CreateDGV(_dsc.Shape);
    }
    #endregion

    #region System methods

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        // Disposes the container that owns the error provider, tooltip and context menu.
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Initialize control.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilterSettingsForm));
        this.cb_Bandlimited = new System.Windows.Forms.CheckBox();
        this.boc_PSmoothing = new System.Windows.Forms.ComboBox();
        this.lbl_PSmoothing = new System.Windows.Forms.Label();
        this.lbl_IsNormalized = new System.Windows.Forms.Label();
        this.lbl_InvertSpectrum = new System.Windows.Forms.Label();
        this.cb_InvertSpectrum = new System.Windows.Forms.CheckBox();
        this.btn_Help = new System.Windows.Forms.Button();
        this.btn_Cancel = new System.Windows.Forms.Button();
        this.btn_OK = new System.Windows.Forms.Button();
        this.m_ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
        this.m_HelpProvider = new System.Windows.Forms.HelpProvider();
        this.m_lblMaximumBand = new System.Windows.Forms.Label();
        this.m_cboMaximumBand = new System.Windows.Forms.ComboBox();
        this.m_lblMinimumBand = new System.Windows.Forms.Label();
        this.m_cboMinimumBand = new System.Windows.Forms.ComboBox();
        this.tb_CSmoothing = new System.Windows.Forms.TextBox();
        this.grp_Shape = new System.Windows.Forms.GroupBox();
        this.ShapeGrid = new System.Windows.Forms.DataGridView();
        this.m_colFrequency = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.m_colMagnitude = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.m_cmsPaste = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.m_miCopy = new System.Windows.Forms.ToolStripMenuItem();
        this.mi_paste = new System.Windows.Forms.ToolStripMenuItem();
        this.ListGroup = new System.Windows.Forms.GroupBox();
        this.AddButton = new System.Windows.Forms.Button();
        this.RemoveButton = new System.Windows.Forms.Button();
        this.ShapeList = new System.Windows.Forms.ListBox();
        this.m_pbDRC = new System.Windows.Forms.PictureBox();
        this.lblIsNormalized = new System.Windows.Forms.Label();
        this.cb_IsNormalized = new System.Windows.Forms.CheckBox();
        this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
        this.rb_AutoCSmoothing = new System.Windows.Forms.RadioButton();
        this.rb_FixedCSmoothing = new System.Windows.Forms.RadioButton();
        this.m_np_psoothing_units = new System.Windows.Forms.Label();
        this.m_np_csoothing_units = new System.Windows.Forms.Label();
        ((System.ComponentModel.ISupportInitialize)(this.m_ErrorProvider)).BeginInit();
        this.grp_Shape.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.ShapeGrid)).BeginInit();
        this.m_cmsPaste.SuspendLayout();
        this.ListGroup.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.m_pbDRC)).BeginInit();
        this.SuspendLayout();
        // 
        // cb_Bandlimited
        // 
        this.cb_Bandlimited.AutoSize = true;
        this.cb_Bandlimited.Location = new System.Drawing.Point(370, 190);
        this.cb_Bandlimited.Name = "cb_Bandlimited";
        this.cb_Bandlimited.Size = new System.Drawing.Size(15, 14);
        this.cb_Bandlimited.TabIndex = 3;
        this.cb_Bandlimited.UseVisualStyleBackColor = true;
        this.cb_Bandlimited.CheckedChanged += new System.EventHandler((sender, e) =>
        {
            _dsc.Bandlimited = cb_Bandlimited.Checked;
        });
        // 
        // boc_PSmoothing
        // 
        this.boc_PSmoothing.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.boc_PSmoothing.FormattingEnabled = true;
        this.boc_PSmoothing.Items.AddRange(new object[] {
        "0",
        "1/24",
        "1/12",
        "1/6",
        "1/4",
        "1/3",
        "1/2",
        "1",
        "2"});
        this.boc_PSmoothing.Location = new System.Drawing.Point(157, 213);
        this.boc_PSmoothing.Name = "boc_PSmoothing";
        this.boc_PSmoothing.Size = new System.Drawing.Size(48, 21);
        this.boc_PSmoothing.TabIndex = 1;
        this.boc_PSmoothing.SelectedIndexChanged += new System.EventHandler((sender, e) =>
        {
            _dsc.PSmoothing = boc_PSmoothing.SelectedIndex;
        });
        // 
        // lbl_PSmoothing
        // 
        this.lbl_PSmoothing.AutoSize = true;
        this.lbl_PSmoothing.Location = new System.Drawing.Point(43, 190);
        this.lbl_PSmoothing.Name = "lbl_PSmoothing";
        this.lbl_PSmoothing.Size = new System.Drawing.Size(60, 13);
        this.lbl_PSmoothing.TabIndex = 2;
        this.lbl_PSmoothing.Text = "P-Smoothing";
        // 
        // lbl_IsNormalized
        // 
        this.lbl_IsNormalized.AutoSize = true;
        this.lbl_IsNormalized.Location = new System.Drawing.Point(300, 191);
        this.lbl_IsNormalized.Name = "lbl_IsNormalized";
        this.lbl_IsNormalized.Size = new System.Drawing.Size(64, 13);
        this.lbl_IsNormalized.TabIndex = 7;
        this.lbl_IsNormalized.Text = "IsNormalized";
        // 
        // lbl_InvertSpectrum
        // 
        this.lbl_InvertSpectrum.AutoSize = true;
        this.lbl_InvertSpectrum.Location = new System.Drawing.Point(67, 248);
        this.lbl_InvertSpectrum.Name = "lbl_InvertSpectrum";
        this.lbl_InvertSpectrum.Size = new System.Drawing.Size(83, 13);
        this.lbl_InvertSpectrum.TabIndex = 9;
        this.lbl_InvertSpectrum.Text = "InvertSpectrum";
        // 
        // cb_InvertSpectrum
        // 
        this.cb_InvertSpectrum.AutoSize = true;
        this.cb_InvertSpectrum.Location = new System.Drawing.Point(157, 248);
        this.cb_InvertSpectrum.Name = "cb_InvertSpectrum";
        this.cb_InvertSpectrum.Size = new System.Drawing.Size(15, 14);
        this.cb_InvertSpectrum.TabIndex = 1;
        this.cb_InvertSpectrum.UseVisualStyleBackColor = true;
        this.cb_InvertSpectrum.CheckedChanged += new System.EventHandler((sender, e) =>
        {
            _dsc.InvertSpectrum = cb_InvertSpectrum.Checked;
        });
        // 
        // btn_Help
        // 
        this.btn_Help.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btn_Help.Location = new System.Drawing.Point(402, 570);
        this.btn_Help.Name = "btn_Help";
        this.btn_Help.Size = new System.Drawing.Size(75, 23);
        this.btn_Help.TabIndex = 9;
        this.btn_Help.Text = "Help";
        this.btn_Help.UseVisualStyleBackColor = true;
        this.btn_Help.Click += new System.EventHandler(this.Help_Click);
        // 
        // btn_Cancel
        // 
        this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btn_Cancel.Location = new System.Drawing.Point(321, 570);
        this.btn_Cancel.Name = "btn_Cancel";
        this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
        this.btn_Cancel.TabIndex = 8;
        this.btn_Cancel.Text = "Cancel";
        this.btn_Cancel.UseVisualStyleBackColor = true;
        this.btn_Cancel.Click += new System.EventHandler((sender, e) =>
        {
            DialogResult = DialogResult.Cancel;
            Close();
        });

        // 
        // btn_OK
        // 
        this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.btn_OK.Location = new System.Drawing.Point(240, 570);
        this.btn_OK.Name = "btn_OK";
        this.btn_OK.Size = new System.Drawing.Size(75, 23);
        this.btn_OK.TabIndex = 7;
        this.btn_OK.Text = "OK";
        this.btn_OK.UseVisualStyleBackColor = true;
        this.btn_OK.Click += new System.EventHandler((sender, e) =>
        {
            try
            {
                btn_OK.Enabled = false;
                btn_Cancel.Enabled = false;

                using (new CursorKeeper(Cursors.AppStarting))
                {
                    _dsc.Shape = CreateShape();
                    _dsc.Execute();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
            finally
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        });
        // 
        // m_ErrorProvider
        // 
        this.m_ErrorProvider.ContainerControl = this;
        // 
        // m_HelpProvider
        // 
        this.m_HelpProvider.HelpNamespace = "DRC.chm";
        // 
        // m_lblMaximumBand
        // 
        this.m_lblMaximumBand.AutoSize = true;
        this.m_lblMaximumBand.Location = new System.Drawing.Point(283, 240);
        this.m_lblMaximumBand.Name = "m_lblMaximumBand";
        this.m_lblMaximumBand.Size = new System.Drawing.Size(81, 13);
        this.m_lblMaximumBand.TabIndex = 16;
        this.m_lblMaximumBand.Text = "Maximum Band";
        // 
        // m_cboMaximumBand
        // 
        this.m_cboMaximumBand.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.m_cboMaximumBand.FormattingEnabled = true;
        this.m_cboMaximumBand.Items.AddRange(new object[] {
        "0",
        "Full",
        "1/12",
        "1/6",
        "1/4",
        "1/3",
        "1/2"});
        this.m_cboMaximumBand.Location = new System.Drawing.Point(370, 237);
        this.m_cboMaximumBand.Name = "m_cboMaximumBand";
        this.m_cboMaximumBand.Size = new System.Drawing.Size(73, 21);
        this.m_cboMaximumBand.TabIndex = 5;
        this.m_cboMaximumBand.SelectedIndexChanged += new System.EventHandler((sender, e) =>
        {
            _dsc.MaximumBand = ((ListItemEx<IxvoRix.FilterId>)m_cboMaximumBand.SelectedItem).ItemData;
        });

        // 
        // m_lblMinimumBand
        // 
        this.m_lblMinimumBand.AutoSize = true;
        this.m_lblMinimumBand.Location = new System.Drawing.Point(286, 213);
        this.m_lblMinimumBand.Name = "m_lblMinimumBand";
        this.m_lblMinimumBand.Size = new System.Drawing.Size(78, 13);
        this.m_lblMinimumBand.TabIndex = 18;
        this.m_lblMinimumBand.Text = "Minimum Band";
        // 
        // m_cboMinimumBand
        // 
        this.m_cboMinimumBand.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.m_cboMinimumBand.FormattingEnabled = true;
        this.m_cboMinimumBand.Items.AddRange(new object[] {
        "0",
        "Full",
        "1/12",
        "1/6",
        "1/4",
        "1/3",
        "1/2"});
        this.m_cboMinimumBand.Location = new System.Drawing.Point(370, 210);
        this.m_cboMinimumBand.Name = "m_cboMinimumBand";
        this.m_cboMinimumBand.Size = new System.Drawing.Size(73, 21);
        this.m_cboMinimumBand.TabIndex = 4;
        this.m_cboMinimumBand.SelectedIndexChanged += new System.EventHandler(this.boc_MinimumBand_SelectedIndexChanged);


        // 
        // tb_CSmoothing
        // 
        this.tb_CSmoothing.Enabled = false;
        this.tb_CSmoothing.Location = new System.Drawing.Point(157, 187);
        this.tb_CSmoothing.Name = "tb_CSmoothing";
        this.tb_CSmoothing.Size = new System.Drawing.Size(48, 20);
        this.tb_CSmoothing.TabIndex = 0;
        this.tb_CSmoothing.Enter += new System.EventHandler(tb_Enter);
        this.tb_CSmoothing.Validating += new System.ComponentModel.CancelEventHandler(this.tb_CSmoothing_Validating);
        this.tb_CSmoothing.Validated += new System.EventHandler(this.cn_ControlValidationError);
        // 
        // grp_Shape
        // 
        this.grp_Shape.Controls.Add(this.ShapeGrid);
        this.grp_Shape.Controls.Add(this.ListGroup);
        this.grp_Shape.Location = new System.Drawing.Point(13, 303);
        this.grp_Shape.Name = "grp_Shape";
        this.grp_Shape.Size = new System.Drawing.Size(464, 254);
        this.grp_Shape.TabIndex = 6;
        this.grp_Shape.TabStop = false;
        this.grp_Shape.Text = "Shape file";
        // 
        // ShapeGrid
        // 
        this.ShapeGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.ShapeGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
        this.m_colFrequency,
        this.m_colMagnitude});
        this.ShapeGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
        this.ShapeGrid.ContextMenuStrip = this.m_cmsPaste;
        this.ShapeGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
        this.ShapeGrid.Location = new System.Drawing.Point(6, 23);
        this.ShapeGrid.Name = "dgv_Samples";
        dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
        dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
        dataGridViewCellStyle1.Font = new System.Drawing.Font("Arial Unicode MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
        dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
        dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
        this.ShapeGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle1;
        this.ShapeGrid.RowHeadersVisible = false;
        this.ShapeGrid.RowHeadersWidth = 100;
        this.ShapeGrid.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        this.ShapeGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
        this.ShapeGrid.Size = new System.Drawing.Size(224, 223);
        this.ShapeGrid.TabIndex = 0;
        // 
        // m_colFrequency
        // 
        this.m_colFrequency.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        this.m_colFrequency.HeaderText = "Frequency";
        this.m_colFrequency.Name = "m_colFrequency";
        // 
        // m_colMagnitude
        // 
        this.m_colMagnitude.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        this.m_colMagnitude.HeaderText = "Magnitude (dB)";
        this.m_colMagnitude.Name = "m_colMagnitude";
        this.m_colMagnitude.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
        // 
        // m_cmsPaste
        // 
        this.m_cmsPaste.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.m_miCopy,
        this.mi_paste});
        this.m_cmsPaste.Name = "m_cmsPaste";
        this.m_cmsPaste.Size = new System.Drawing.Size(145, 48);
        // 
        // m_miCopy
        // 
        this.m_miCopy.Name = "m_miCopy";
        this.m_miCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
        this.m_miCopy.Size = new System.Drawing.Size(144, 22);
        this.m_miCopy.Text = "Copy";
        this.m_miCopy.Click += new System.EventHandler((sender, e) =>
        {
            try
            {
                string s = null;
                for (int i = 0; i < ShapeGrid.RowCount; i++) 
                {
                    object freq = ShapeGrid.Rows[i].Cells[0].Value;
                    object mag = ShapeGrid.Rows[i].Cells[1].Value;
                    if (freq != null && mag != null)
                    {
                        s += freq + "\t" + mag + "\n";
                    }
                }
                Clipboard.SetText(s);
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        });
        // 
        // mi_paste
        // 
        this.mi_paste.Name = "mi_paste";
        this.mi_paste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
        this.mi_paste.Size = new System.Drawing.Size(144, 22);
        this.mi_paste.Text = "Paste";
        this.mi_paste.Click += new System.EventHandler(this.mi_paste_Click);
        // 
        // ListGroup
        // 
        this.ListGroup.BackColor = System.Drawing.SystemColors.Control;
        this.ListGroup.Controls.Add(this.AddButton);
        this.ListGroup.Controls.Add(this.RemoveButton);
        this.ListGroup.Controls.Add(this.ShapeList);
        this.ListGroup.Font = new System.Drawing.Font("Arial Unicode MS", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.ListGroup.ForeColor = System.Drawing.SystemColors.ControlText;
        this.ListGroup.Location = new System.Drawing.Point(239, 19);
        this.ListGroup.Name = "grp_ShapeDatabase";
        this.ListGroup.Padding = new System.Windows.Forms.Padding(0);
        this.ListGroup.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.ListGroup.Size = new System.Drawing.Size(219, 227);
        this.ListGroup.TabIndex = 1;
        this.ListGroup.TabStop = false;
        this.ListGroup.Text = "Shapes in shape-file";
        // 
        // AddButton
        // 
        this.AddButton.BackColor = System.Drawing.SystemColors.Control;
        this.AddButton.Cursor = System.Windows.Forms.Cursors.Default;
        this.AddButton.Font = new System.Drawing.Font("Arial Unicode MS", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.AddButton.ForeColor = System.Drawing.SystemColors.ControlText;
        this.AddButton.Location = new System.Drawing.Point(13, 190);
        this.AddButton.Name = "btn_Save";
        this.AddButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.AddButton.Size = new System.Drawing.Size(59, 21);
        this.AddButton.TabIndex = 1;
        this.AddButton.Text = "&Save";
        this.AddButton.UseVisualStyleBackColor = false;
        this.AddButton.Click += new System.EventHandler((sender, e) =>
        {
            try
            {
                Shape s = CreateShape();
                _sfd.SaveShape(s);
                PopulateList();
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        });
        // 
        // RemoveButton
        // 
        this.RemoveButton.BackColor = System.Drawing.SystemColors.Control;
        this.RemoveButton.Cursor = System.Windows.Forms.Cursors.Default;
        this.RemoveButton.Font = new System.Drawing.Font("Arial Unicode MS", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.RemoveButton.ForeColor = System.Drawing.SystemColors.ControlText;
        this.RemoveButton.Location = new System.Drawing.Point(146, 190);
        this.RemoveButton.Name = "btn_Remove";
        this.RemoveButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.RemoveButton.Size = new System.Drawing.Size(59, 21);
        this.RemoveButton.TabIndex = 2;
        this.RemoveButton.Text = "&Delete";
        this.RemoveButton.UseVisualStyleBackColor = false;
        this.RemoveButton.Click += new System.EventHandler((sender, e) =>
        {
            try
            {
                _sfd.DeleteShape((Shape)ShapeList.SelectedItem);
                PopulateList();
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        });
        // 
        // ShapeList
        // 
        this.ShapeList.BackColor = System.Drawing.SystemColors.Window;
        this.ShapeList.Cursor = System.Windows.Forms.Cursors.Default;
        this.ShapeList.Font = new System.Drawing.Font("Arial Unicode MS", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.ShapeList.ForeColor = System.Drawing.SystemColors.WindowText;
        this.ShapeList.HorizontalScrollbar = true;
        this.ShapeList.ItemHeight = 14;
        this.ShapeList.Location = new System.Drawing.Point(13, 26);
        this.ShapeList.Name = "lst_Shapes";
        this.ShapeList.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.ShapeList.Size = new System.Drawing.Size(192, 158);
        this.ShapeList.TabIndex = 0;
        this.ShapeList.SelectedIndexChanged += new System.EventHandler((sender, e) =>
        {
            try
            {
                if (ShapeList.SelectedItem == null)
                {
                    return;
                }
                _dsc.Shape = (Shape)ShapeList.SelectedItem;
                CreateDGV(_dsc.Shape);
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        });
        // 
        // m_pbDRC
        // 
        this.m_pbDRC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right)));
        this.m_pbDRC.Image = ((System.Drawing.Image)(Resources2.BitmapResource11()));
        this.m_pbDRC.Location = new System.Drawing.Point(43, 0);
        this.m_pbDRC.Margin = new System.Windows.Forms.Padding(0);
        this.m_pbDRC.Name = "m_pbDRC";
        this.m_pbDRC.Size = new System.Drawing.Size(400, 167);
        this.m_pbDRC.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
        this.m_pbDRC.TabIndex = 21;
        this.m_pbDRC.TabStop = false;
        // 
        // lblIsNormalized
        // 
        this.lblIsNormalized.AutoSize = true;
        this.lblIsNormalized.Location = new System.Drawing.Point(67, 271);
        this.lblIsNormalized.Name = "lblIsNormalized";
        this.lblIsNormalized.Size = new System.Drawing.Size(84, 13);
        this.lblIsNormalized.TabIndex = 23;
        this.lblIsNormalized.Text = "IsNormalized";
        // 
        // cb_IsNormalized
        // 
        this.cb_IsNormalized.AutoSize = true;
        this.cb_IsNormalized.Location = new System.Drawing.Point(157, 271);
        this.cb_IsNormalized.Name = "cb_IsNormalized";
        this.cb_IsNormalized.Size = new System.Drawing.Size(15, 14);
        this.cb_IsNormalized.TabIndex = 2;
        this.cb_IsNormalized.UseVisualStyleBackColor = true;
        this.cb_IsNormalized.CheckedChanged += new System.EventHandler(this.cb_IsNormalized_CheckedChanged);
        // 
        // rb_AutoCSmoothing
        // 
        this.rb_AutoCSmoothing.AutoSize = true;
        this.rb_AutoCSmoothing.Location = new System.Drawing.Point(107, 189);
        this.rb_AutoCSmoothing.Name = "rb_AutoCSmoothing";
        this.rb_AutoCSmoothing.Size = new System.Drawing.Size(50, 17);
        this.rb_AutoCSmoothing.TabIndex = 24;
        this.rb_AutoCSmoothing.Text = "Auto";
        this.toolTip1.SetToolTip(this.rb_AutoCSmoothing, "Context dependent C-Smoothing");
        this.rb_AutoCSmoothing.UseVisualStyleBackColor = true;
        this.rb_AutoCSmoothing.CheckedChanged += new System.EventHandler((sender, e) =>
        {
            if (_dsc.CBWSmoothing != this.rb_AutoCSmoothing.Checked)
            {
                _dsc.Shape = CreateShape();
            }
            _dsc.CBWSmoothing = this.rb_AutoCSmoothing.Checked;
            Equalizer_Initialize();
        });
        // 
        // rb_FixedCSmoothing
        // 
        this.rb_FixedCSmoothing.AutoSize = true;
        this.rb_FixedCSmoothing.Checked = true;
        this.rb_FixedCSmoothing.Location = new System.Drawing.Point(107, 214);
        this.rb_FixedCSmoothing.Name = "rb_FixedCSmoothing";
        this.rb_FixedCSmoothing.Size = new System.Drawing.Size(50, 17);
        this.rb_FixedCSmoothing.TabIndex = 25;
        this.rb_FixedCSmoothing.TabStop = true;
        this.rb_FixedCSmoothing.Text = "Fixed";
        this.toolTip1.SetToolTip(this.rb_FixedCSmoothing, "C-Smoothing in samples");
        this.rb_FixedCSmoothing.UseVisualStyleBackColor = true;
        this.rb_FixedCSmoothing.CheckedChanged += new System.EventHandler((sender, e) =>
        {
            if (_dsc.CBWSmoothing != !this.rb_FixedCSmoothing.Checked)
            {
                _dsc.Shape = CreateShape();
            }
            _dsc.CBWSmoothing = !this.rb_FixedCSmoothing.Checked;
            Equalizer_Initialize();
        });
        // 
        // m_np_psoothing_units
        // 
        this.m_np_psoothing_units.AutoSize = true;
        this.m_np_psoothing_units.Enabled = false;
        this.m_np_psoothing_units.Location = new System.Drawing.Point(211, 191);
        this.m_np_psoothing_units.Name = "m_np_psoothing_units";
        this.m_np_psoothing_units.Size = new System.Drawing.Size(26, 13);
        this.m_np_psoothing_units.TabIndex = 26;
        this.m_np_psoothing_units.Text = "1/ln";
        // 
        // m_np_csoothing_units
        // 
        this.m_np_csoothing_units.AutoSize = true;
        this.m_np_csoothing_units.Location = new System.Drawing.Point(211, 216);
        this.m_np_csoothing_units.Name = "m_np_csoothing_units";
        this.m_np_csoothing_units.Size = new System.Drawing.Size(27, 13);
        this.m_np_csoothing_units.TabIndex = 27;
        this.m_np_csoothing_units.Text = "mHz";
        // 
        // FilterSettingsForm
        // 
        this.AcceptButton = this.btn_OK;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
        this.CancelButton = this.btn_Cancel;
        this.ClientSize = new System.Drawing.Size(489, 605);
        this.Controls.Add(this.m_np_csoothing_units);
        this.Controls.Add(this.m_np_psoothing_units);
        this.Controls.Add(this.rb_FixedCSmoothing);
        this.Controls.Add(this.rb_AutoCSmoothing);
        this.Controls.Add(this.lblIsNormalized);
        this.Controls.Add(this.cb_IsNormalized);
        this.Controls.Add(this.m_pbDRC);
        this.Controls.Add(this.grp_Shape);
        this.Controls.Add(this.tb_CSmoothing);
        this.Controls.Add(this.m_lblMinimumBand);
        this.Controls.Add(this.m_cboMinimumBand);
        this.Controls.Add(this.m_lblMaximumBand);
        this.Controls.Add(this.m_cboMaximumBand);
        this.Controls.Add(this.btn_Help);
        this.Controls.Add(this.btn_Cancel);
        this.Controls.Add(this.btn_OK);
        this.Controls.Add(this.lbl_InvertSpectrum);
        this.Controls.Add(this.cb_InvertSpectrum);
        this.Controls.Add(this.lbl_IsNormalized);
        this.Controls.Add(this.lbl_PSmoothing);
        this.Controls.Add(this.boc_PSmoothing);
        this.Controls.Add(this.cb_Bandlimited);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.m_HelpProvider.SetHelpKeyword(this, ResourceStrings.GetString(-782309644));
        this.m_HelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "DrcEditor";
        this.m_HelpProvider.SetShowHelp(this, true);
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "DRC Editor";
        this.Load += new System.EventHandler(this.Form_Load);
        ((System.ComponentModel.ISupportInitialize)(this.m_ErrorProvider)).EndInit();
        this.grp_Shape.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.ShapeGrid)).EndInit();
        this.m_cmsPaste.ResumeLayout(false);
        this.ListGroup.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.m_pbDRC)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.CheckBox cb_Bandlimited;
    private System.Windows.Forms.ComboBox boc_PSmoothing;
    private System.Windows.Forms.Label lbl_PSmoothing;
    private System.Windows.Forms.Label lbl_IsNormalized;
    private System.Windows.Forms.Label lbl_InvertSpectrum;
    private System.Windows.Forms.CheckBox cb_InvertSpectrum;
    private System.Windows.Forms.Button btn_Help;
    private System.Windows.Forms.Button btn_Cancel;
    private System.Windows.Forms.Button btn_OK;
    private System.Windows.Forms.ErrorProvider m_ErrorProvider;
    private System.Windows.Forms.HelpProvider m_HelpProvider;
    private System.Windows.Forms.Label m_lblMinimumBand;
    private System.Windows.Forms.ComboBox m_cboMinimumBand;
    private System.Windows.Forms.Label m_lblMaximumBand;
    private System.Windows.Forms.ComboBox m_cboMaximumBand;
    private System.Windows.Forms.TextBox tb_CSmoothing;
    private System.Windows.Forms.GroupBox grp_Shape;
    /// <summary>
    /// Holds the shape being edited; it is written by CreateDGV and Paste and read by CreateShape
    /// and Copy.
    /// </summary>
    internal System.Windows.Forms.DataGridView ShapeGrid;
    public System.Windows.Forms.GroupBox ListGroup;
    public System.Windows.Forms.Button AddButton;
    public System.Windows.Forms.Button RemoveButton;
    /// <summary>
    /// Items are Shape objects from the store; Delete removes the selected one.
    /// </summary>
    public System.Windows.Forms.ListBox ShapeList;
    private System.Windows.Forms.DataGridViewTextBoxColumn m_colFrequency;
    private System.Windows.Forms.DataGridViewTextBoxColumn m_colMagnitude;
    private System.Windows.Forms.PictureBox m_pbDRC;
    private System.Windows.Forms.ContextMenuStrip m_cmsPaste;
    private System.Windows.Forms.ToolStripMenuItem m_miCopy;
    private System.Windows.Forms.ToolStripMenuItem mi_paste;
    private System.Windows.Forms.Label lblIsNormalized;
    private System.Windows.Forms.CheckBox cb_IsNormalized;
    private System.Windows.Forms.Label m_np_csoothing_units;
    private System.Windows.Forms.Label m_np_psoothing_units;
    private System.Windows.Forms.RadioButton rb_FixedCSmoothing;
    private System.Windows.Forms.ToolTip toolTip1;
    private System.Windows.Forms.RadioButton rb_AutoCSmoothing;
    #endregion
    #endregion
}
