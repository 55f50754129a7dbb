/*
 * Modal dialog that edits the display settings of one graph, with a tree of parameters on the left
 * and grouped option controls on the right, all backed by the GraphProps object passed in. When
 * shown, the form builds the parameter tree pruned to what the project supports, loads the stored
 * properties for the current parameter and copies them into the controls. Clicking a parameter
 * leaf switches GraphProps to that parameter and reloads the controls. OK copies control state
 * back into GraphProps, calls SaveParamProperties and closes. The project and GraphProps
 * references are dropped when the form closes.
 */
#region Imports

using System;
using System.ComponentModel;
using System.Windows.Forms;

using IxvoRix;
using PrideRia.App.Project;
using PrideRia.Domain;
using PrideRia.Domain.Filter;
using PrideRia.Domain.Parameters;
using PrideRia.Services;
using PrideRia.Services.UI;
using static PrideRia.Services.UI.AEGraph;
using static PrideRia.Services.UI.AETrace;

#endregion

internal sealed class GraphSettingsForm : Form
{
    #region Constructor

    /// <summary>
    /// Initialises this instance
    /// </summary>
    /// <param name="project"></param>
    /// <param name="graphProps"></param>
    internal GraphSettingsForm(clsProject project, GraphProps graphProps)
    {
        // project
        mProject = project;

        // graph props
        mGraphProps = graphProps;

        // controls
        InitializeComponent();

        // The field starts true, so the TextChanged handlers on the min/max boxes leave the Auto
        // checkboxes alone during InitializeComponent. From here on, any text change, including
        // one made in code, unchecks the matching Auto box.
        mDirty = false;
    }

    #endregion

    #region Event Handlers

    /// <summary>
    /// Called when help is pressed, shows the help topic of this dialog
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnCloseHandler(object sender, EventArgs e)
    {
        //show help
        Help.ShowHelp(this, WinFormSupport.HelpUrl, HelpNavigator.Topic, helpProvider.GetHelpKeyword(this));
    }

    /// <summary>
    /// Tree nodes have no plus/minus glyphs, so a single click on a group node is what opens or
    /// closes it.
    /// </summary>
    private void OnTreeViewClick(object sender, TreeNodeMouseClickEventArgs e)
    {
        try
        {
            TreeNode treeNode = e.Node;

            // Only nodes whose key carries the parameter prefix are parameters; everything else is
            // treated as a group.
            if (treeNode.Name.StartsWith(mParamIdSig))
            {
                //leaf node
                mOkButton.Enabled = true;
                // Switching Param before LoadParamProperties makes the load read that parameter's
                // stored settings. The controls are then refreshed from them, and any unsaved
                // edits in the controls are discarded.
                mGraphProps.Param = GetParamId(treeNode);
                mGraphProps.LoadParamProperties();
                InitPropertiesDialogBox();
            }
            else
            {
                //non-leaf node
                mOkButton.Enabled = false;
                //toggle open/close
                if (treeNode.IsExpanded)
                    treeNode.Collapse();
                else
                    treeNode.Expand();
            }
        }
        catch (Exception exception)
        {
            ExceptionHandler.HandleException(exception);
        }
    }

    /// <summary>
    /// Double-clicking a parameter commits it at once through the OK handler, which also closes the
    /// form. OK is enabled only after a single click has already hit a leaf.
    /// </summary>
    private void OnTreeViewDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
    {
        try
        {
            TreeNode treeNode = e.Node;

            if (mOkButton.Enabled && treeNode.Name.StartsWith(mParamIdSig))
            {
                //leaf node
                mGraphProps.Param = GetParamId(treeNode);
                mGraphProps.LoadParamProperties();
                InitPropertiesDialogBox();
                OnOkButtonHandler(mOkButton, new EventArgs());
            }
            else
            {
                //non-leaf node
                treeNode.Expand();
            }
        }
        catch (Exception exception)
        {
            ExceptionHandler.HandleException(exception);
        }
    }

    /// <summary>
    /// Selecting all text on entry lets typing replace the whole value.
    /// </summary>
    private void OnMinValueEnter(object sender, EventArgs e)
    {
        mMinValue.SelectionStart = 0;
        mMinValue.SelectionLength = mMinValue.Text.Length;
    }

    private void OnMaxValueEnter(object sender, EventArgs e)
    {
        mMaxValue.SelectionStart = 0;
        mMaxValue.SelectionLength = mMaxValue.Text.Length;
    }

    /// <summary>
    /// The min and max band lists constrain each other, so a new min rebuilds both lists. The
    /// equality check stops the refill from recursing when it reselects the same band and fires
    /// this event again.
    /// </summary>
    private void OnMinFreqBandChanged(object sender, EventArgs e)
    {
        FilterId minband = ((ListItemEx<FilterId>)mMinFreqBand.SelectedItem).ItemData;
        if (mGraphProps.MinFreqBand != minband)
        {
            mGraphProps.MinFreqBand = minband;
            FillBandsDropDowns();
        }
    }

    private void OnMaxFreqBandChanged(object sender, EventArgs e)
    {
        FilterId maxband = ((ListItemEx<FilterId>)mMaxFreqBand.SelectedItem).ItemData;
        if (mGraphProps.MaxFreqBand != maxband)
        {
            mGraphProps.MaxFreqBand = maxband;
            FillBandsDropDowns();
        }
    }

    /// <summary>
    /// Called when OK is pressed in the properties box
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnOkButtonHandler(object sender, EventArgs e)
    {
        try
        {
            // Reads the parameter from the tree selection rather than trusting the last click.
            mGraphProps.Param = GetParamId(mTreeView.SelectedNode);

            // On this early return the finally block still runs Close(), leaving DialogResult at
            // whatever it was.
            if (mGraphProps.Param == ParamType.PAR_NONE)
            {
                mOkButton.Enabled = false;
                return;
            }

            // which checkboxes
            mGraphProps.AutoMin = mAutoMin.CheckState != CheckState.Unchecked;
            // Any state other than Unchecked, including Indeterminate, counts as automatic.
            mGraphProps.AutoMax = mAutoMax.CheckState != CheckState.Unchecked;

            // set axes
            if ((!mGraphProps.AutoMin) && (Extensions.IsNumeric(mMinValue.Text)))
            { mGraphProps.MinValueY = InputParser.UIParseFloat(mMinValue.Text, mGraphProps.MinValueY); }

            // The typed limit is applied only when Auto is off and the text passes IsNumeric. The
            // current value is passed as the fallback to UIParseFloat.
            if ((!mGraphProps.AutoMax) && (Extensions.IsNumeric(mMaxValue.Text)))
            { mGraphProps.MaxValueY = InputParser.UIParseFloat(mMaxValue.Text, mGraphProps.MaxValueY); }

            // set bands
            mGraphProps.MinFreqBand = ((ListItemEx<FilterId>)mMinFreqBand.SelectedItem).ItemData;
            mGraphProps.MaxFreqBand = ((ListItemEx<FilterId>)mMaxFreqBand.SelectedItem).ItemData;

            // grid, legend and graph drawn as lines/bars
            mGraphProps.HasGrid = (mGridCheckbox.CheckState == CheckState.Checked);
            mGraphProps.HasLegend = (mLegendCheckbox.CheckState == CheckState.Checked);
            // The style is line if that button is checked, else bar, else point, so an unchecked
            // trio yields point.
            mGraphProps.GraphDrawStyle = mLineRadioButton.Checked ? TraceStyle.line :
                mBarRadioButton.Checked ? TraceStyle.bar : TraceStyle.point;
            mGraphProps.Octaves = (mOctaves.Checked);
            // The checked decades button stores linear and the other stores decades.
            // InitPropertiesDialogBox reads the same inverted mapping back, so the two must change
            // together.
            mGraphProps.ScaleX = mDecadesRadioButton.Checked ? ScaleTypeX.linear : ScaleTypeX.decades;


            // draw min/max trace
            if (mStdevNoise.CheckState == CheckState.Checked)
            { mGraphProps.Statistics = StatMode.STAT_STDEV; } 
            else if (mMinMaxNoise.CheckState == CheckState.Checked) 
            { mGraphProps.Statistics = StatMode.STAT_MINMAX; }
            else 
            { mGraphProps.Statistics = StatMode.STAT_NONE; }

            // Statistics checkboxes are read even when disabled. Stdev wins if both are checked.
            // Regression falls back to log when neither none nor lin is checked.
            if (mNoRegression.Checked)
            { mGraphProps.Regression = RegressionMode.none; }
            else if (mLinRegression.Checked)
            { mGraphProps.Regression = RegressionMode.lin; }
            else
            { mGraphProps.Regression = RegressionMode.log; }

            // save them permanently
            mGraphProps.SaveParamProperties();

            DialogResult = DialogResult.OK;
        }
        catch (Exception exception)
        {
            // display exception
            ExceptionHandler.HandleException(exception);
            // A failure while saving reports the error and closes the form with Cancel.
            DialogResult = DialogResult.Cancel;
        }
        finally
        {
            // close box
            Close();
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Copies GraphProps into the controls. It needs LoadParamProperties to have run first for the
    /// current parameter.
    /// </summary>
    private void InitPropertiesDialogBox()
    {
        try
        {
            // Distance mode swaps the frequency-band, statistics and X-scale groups for the
            // end-axes and regression groups. The end-axes group is moved onto the frequency-band
            // group's spot.
            bool mode = mGraphProps.Mode == GraphMode.distance;
            groupBoxFreqBand.Visible = !mode;
            groupBoxEndAxes.Visible = mode;
            groupBoxEndAxes.Top = groupBoxFreqBand.Top;
            groupBoxEndAxes.Left = groupBoxFreqBand.Left;
            groupBoxStatistics.Visible = !mode;
            groupBoxScaleX.Visible = !mode;
            groupBoxTDAxes.Visible = mode;
            mDecadesRadioButton.Checked = (mGraphProps.ScaleX == ScaleTypeX.linear);
            // Normalises ScaleX: any value other than linear is stored back as decades and shown
            // with the other button.
            if (!mDecadesRadioButton.Checked)
            {
                mLinearRadioButton.Checked = true;
                mGraphProps.ScaleX = ScaleTypeX.decades;
            }

            // how large to draw graphs
            mMinValue.Text = mGraphProps.MinValueY.ToString();
            // The text boxes are filled before the Auto checkboxes because filling them fires
            // TextChanged, which unchecks Auto. The following lines then restore the saved Auto
            // state.
            mMaxValue.Text = mGraphProps.MaxValueY.ToString();
            mAutoMin.Checked = mGraphProps.AutoMin;
            mAutoMax.Checked = mGraphProps.AutoMax;

            // grid, legend and graph drawn as lines/bars
            mGridCheckbox.Checked = mGraphProps.HasGrid;
            mLegendCheckbox.Checked = mGraphProps.HasLegend;
            mLineRadioButton.Checked = mGraphProps.GraphDrawStyle == TraceStyle.line;
            mBarRadioButton.Checked = mGraphProps.GraphDrawStyle == TraceStyle.bar;
            mPointRadioButton.Checked = mGraphProps.GraphDrawStyle == TraceStyle.point;
            mOctaves.Checked = mGraphProps.Octaves;
            mLinearFrequency.Checked = !mGraphProps.Octaves;

            // Checked state comes from GraphProps even when the project has no statistics; the
            // boxes are only disabled below.
            mMinMaxNoise.Checked = mGraphProps.Statistics == StatMode.STAT_MINMAX;
            mStdevNoise.Checked = mGraphProps.Statistics == StatMode.STAT_STDEV;

            // statistics only when the project has them
            if (mProject.HasStatistics)
            {
                mMinMaxNoise.Enabled = true;
                mStdevNoise.Enabled = true;
            }
            else
            {
                mMinMaxNoise.Enabled = false;
                mStdevNoise.Enabled = false;
            }

            mNoRegression.Checked = mGraphProps.Regression == RegressionMode.none;
            mLinRegression.Checked = mGraphProps.Regression == RegressionMode.lin;
            mLogRegression.Checked = mGraphProps.Regression == RegressionMode.log;

            // Called last so the band lists reflect the MinFreqBand and MaxFreqBand just loaded.
            FillBandsDropDowns();
        }
        catch (Exception exception)
        {
            ExceptionHandler.HandleException(exception);
        }
    }

    /// <summary>
    /// Builds the min list from FILT_OCT_10 up to, but excluding, the current max. It builds the
    /// max list from the band above the current min through FILT_HUNDREDTH_OCT, so every offered
    /// pair has min below max.
    /// </summary>
    private void FillBandsDropDowns()
    {
        // now fill in min
        mMinFreqBand.BeginUpdate();
        mMinFreqBand.Items.Clear();

        // For example, a max three steps above FILT_OCT_10 gives a min list of three entries.
        for (FilterId filter = FilterId.FILT_OCT_10; filter < mGraphProps.MaxFreqBand; filter++)
        {
            int row = mMinFreqBand.Items.Add(new ListItemEx<FilterId>(FilterSupport.GetFilterText(filter), filter));

            if (filter == mGraphProps.MinFreqBand)
            { mMinFreqBand.SelectedIndex = row; }
        }

        // this is just in case this failed
        if (mMinFreqBand.SelectedIndex == -1)
        { mMinFreqBand.SelectedIndex = 0; }

        mMinFreqBand.EndUpdate();

        // now fill in max
        mMaxFreqBand.BeginUpdate();
        mMaxFreqBand.Items.Clear();

        for (FilterId filter = mGraphProps.MinFreqBand + 1; filter <= FilterId.FILT_HUNDREDTH_OCT; filter++)
        {
            int row = mMaxFreqBand.Items.Add(new ListItemEx<FilterId>(FilterSupport.GetFilterText(filter), filter));

            if (filter == mGraphProps.MaxFreqBand)
            { mMaxFreqBand.SelectedIndex = row; }
        }

        // this is just in case this failed
        if (mMaxFreqBand.SelectedIndex == -1)
        { mMaxFreqBand.SelectedIndex = mMaxFreqBand.Items.Count - 1; }

        mMaxFreqBand.EndUpdate();
    }

    /// <summary>
    /// Starts from the full parameter tree and removes what the project does not support.
    /// </summary>
    private void InitParamTree()
    {
        try
        {
            mTreeView.BeginUpdate();

            // just load them all
            ParamSupport.FillParamTree(mTreeView, true, false, true);

            // remove params that are not valid for this project
            for (ParamType param = ParamType.PAR_EDT; param <= ParamType.PAR_TAIL_RT; param++)
            {
                if (mProject.ValidParam(param) == false)
                {
                    // Node keys are the parameter prefix plus the parameter's short value in
                    // decimal. Find searches the whole tree, and only the first match is removed.
                    TreeNode[] invalidNodes = mTreeView.Nodes.Find(mParamIdSig + ((short)param).ToString(), true);
                    if (invalidNodes.GetLength(0) > 0)
                        mTreeView.Nodes.Remove(invalidNodes[0]);
                }
            }

            // test if group is empty and remove it
            for (ParamClass paramGroup = ParamClass.PC_REVERB; paramGroup <= ParamClass.PC_USER; paramGroup++)
            {
                string nodeName = mParamGroupIdSig + ((short)paramGroup).ToString();
                // Only root-level group nodes are checked; a group left with no direct children is
                // dropped.
                if (mTreeView.Nodes.ContainsKey(nodeName) && (mTreeView.Nodes[nodeName].GetNodeCount(false) == 0))
                { mTreeView.Nodes.RemoveByKey(nodeName); }
            }

            // select correct node
            TreeNode[] foundNodes = mTreeView.Nodes.Find(mParamIdSig + ((short)mGraphProps.Param).ToString(), true);

            // Selects the node of the current parameter. If it was pruned, the first child of the
            // first root node is selected instead. With an empty tree, a warning is raised
            // instead.
            if (foundNodes.GetLength(0) > 0)
                mTreeView.SelectedNode = foundNodes[0];
            else if (mTreeView.Nodes.Count > 0)
                mTreeView.SelectedNode = mTreeView.Nodes[0].Nodes[0];
            else
                ErrorHandler.HandleWarning(Warning.W_NO_PARAMS);
        }
        catch (Exception exception)
        {
            ExceptionHandler.HandleException(exception);
        }
        finally
        {
            mTreeView.EndUpdate();
        }
    }

    /// <summary>
    /// Returns PAR_NONE for a node without the parameter prefix. Otherwise it parses everything
    /// after the first character as a short, so a one-character prefix is assumed.
    /// </summary>
    private ParamType GetParamId(TreeNode treeNode)
    {
        // result
        ParamType result = ParamType.PAR_NONE;

        // key
        string key = treeNode.Name;

        // if we have key, do the conversion to int
        if (!string.IsNullOrEmpty(key) && key.StartsWith(mParamIdSig))
        { result = (ParamType)Int16.Parse(key.Substring(1)); }

        // return result
        return result;
    }

    #endregion

    #region Destructor

    /// <summary>
    /// Disposes managed and unmanaged resources
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose(bool disposing)
    {
        // managed
        if (disposing && mComponents != null)
        { mComponents.Dispose(); }

        // go
        base.Dispose(disposing);
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Besides building the controls, wires behaviour. The Shown event runs InitParamTree,
    /// LoadParamProperties and InitPropertiesDialogBox in that order. FormClosed nulls the project
    /// and GraphProps. The min/max TextChanged handlers uncheck Auto once mDirty is false.
    /// mCloseButton opens the help topic, while mHelpButton is the CancelButton and closes with
    /// Cancel.
    /// </summary>
    private void InitializeComponent()
    {
        this.mComponents = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GraphSettingsForm));
        this.mTreeView = new System.Windows.Forms.TreeView();
        this.groupBoxDraws = new System.Windows.Forms.GroupBox();
        this.mPointRadioButton = new System.Windows.Forms.RadioButton();
        this.mLegendCheckbox = new System.Windows.Forms.CheckBox();
        this.mBarRadioButton = new System.Windows.Forms.RadioButton();
        this.mLineRadioButton = new System.Windows.Forms.RadioButton();
        this.mGridCheckbox = new System.Windows.Forms.CheckBox();
        this.groupBoxStatistics = new System.Windows.Forms.GroupBox();
        this.mMinMaxNoise = new System.Windows.Forms.CheckBox();
        this.mStdevNoise = new System.Windows.Forms.CheckBox();
        this.groupBoxScaleX = new System.Windows.Forms.GroupBox();
        this.mLinearFrequency = new System.Windows.Forms.RadioButton();
        this.mOctaves = new System.Windows.Forms.RadioButton();
        this.groupBoxDynamicAxes = new System.Windows.Forms.GroupBox();
        this.mAutoMax = new System.Windows.Forms.CheckBox();
        this.mMaxValue = new System.Windows.Forms.TextBox();
        this.mMinValue = new System.Windows.Forms.TextBox();
        this.mAutoMin = new System.Windows.Forms.CheckBox();
        this.mMaxValueLabel = new System.Windows.Forms.Label();
        this.mMinValueLabel = new System.Windows.Forms.Label();
        this.groupBoxFreqBand = new System.Windows.Forms.GroupBox();
        this.mMinFreqBand = new System.Windows.Forms.ComboBox();
        this.mMaxFreqBand = new System.Windows.Forms.ComboBox();
        this.mMinFreqBandLabel = new System.Windows.Forms.Label();
        this.mMaxFreqBandLabel = new System.Windows.Forms.Label();
        this.mCloseButton = new System.Windows.Forms.Button();
        this.mOkButton = new System.Windows.Forms.Button();
        this.mHelpButton = new System.Windows.Forms.Button();
        this.mNoiseFloorLabel = new System.Windows.Forms.Label();
        this.mToolTip = new System.Windows.Forms.ToolTip(this.mComponents);
        this.helpProvider = new System.Windows.Forms.HelpProvider();
        this.groupBoxEndAxes = new System.Windows.Forms.GroupBox();
        this.mLinearRadioButton = new System.Windows.Forms.RadioButton();
        this.mDecadesRadioButton = new System.Windows.Forms.RadioButton();
        this.groupBoxTDAxes = new System.Windows.Forms.GroupBox();
        this.mLogRegression = new System.Windows.Forms.RadioButton();
        this.mLinRegression = new System.Windows.Forms.RadioButton();
        this.mNoRegression = new System.Windows.Forms.RadioButton();
        this.groupBoxDraws.SuspendLayout();
        this.groupBoxStatistics.SuspendLayout();
        this.groupBoxScaleX.SuspendLayout();
        this.groupBoxDynamicAxes.SuspendLayout();
        this.groupBoxFreqBand.SuspendLayout();
        this.groupBoxEndAxes.SuspendLayout();
        this.groupBoxTDAxes.SuspendLayout();
        this.SuspendLayout();
        // 
        // mTreeView
        // 
        this.mTreeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.mTreeView.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.mTreeView.HideSelection = false;
        this.mTreeView.HotTracking = true;
        this.mTreeView.Location = new System.Drawing.Point(8, 25);
        this.mTreeView.Name = "mTreeView";
        this.mTreeView.ShowPlusMinus = false;
        this.mTreeView.Size = new System.Drawing.Size(313, 361);
        this.mTreeView.TabIndex = 0;
        this.mTreeView.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.OnTreeViewClick);
        this.mTreeView.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.OnTreeViewDoubleClick);
        // 
        // groupBoxDraws
        // 
        this.groupBoxDraws.BackColor = System.Drawing.SystemColors.Control;
        this.groupBoxDraws.Controls.Add(this.mPointRadioButton);
        this.groupBoxDraws.Controls.Add(this.mLegendCheckbox);
        this.groupBoxDraws.Controls.Add(this.mBarRadioButton);
        this.groupBoxDraws.Controls.Add(this.mLineRadioButton);
        this.groupBoxDraws.Controls.Add(this.mGridCheckbox);
        this.groupBoxDraws.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.groupBoxDraws.ForeColor = System.Drawing.SystemColors.ControlText;
        this.groupBoxDraws.Location = new System.Drawing.Point(332, 283);
        this.groupBoxDraws.Name = "groupBoxDraws";
        this.groupBoxDraws.Padding = new System.Windows.Forms.Padding(0);
        this.groupBoxDraws.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.groupBoxDraws.Size = new System.Drawing.Size(229, 73);
        this.groupBoxDraws.TabIndex = 6;
        this.groupBoxDraws.TabStop = false;
        this.groupBoxDraws.Text = "eGRAPH_DRAW_PROPS";
        // 
        // mPointRadioButton
        // 
        this.mPointRadioButton.BackColor = System.Drawing.SystemColors.Control;
        this.mPointRadioButton.Cursor = System.Windows.Forms.Cursors.Default;
        this.mPointRadioButton.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.mPointRadioButton.ForeColor = System.Drawing.SystemColors.ControlText;
        this.mPointRadioButton.Location = new System.Drawing.Point(145, 50);
        this.mPointRadioButton.Name = "mPointRadioButton";
        this.mPointRadioButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.mPointRadioButton.Size = new System.Drawing.Size(52, 17);
        this.mPointRadioButton.TabIndex = 4;
        this.mPointRadioButton.TabStop = true;
        this.mPointRadioButton.Text = "sPoint";
        this.mPointRadioButton.UseVisualStyleBackColor = false;
        // 
        // mLegendCheckbox
        // 
        this.mLegendCheckbox.BackColor = System.Drawing.SystemColors.Control;
        this.mLegendCheckbox.Cursor = System.Windows.Forms.Cursors.Default;
        this.mLegendCheckbox.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.mLegendCheckbox.ForeColor = System.Drawing.SystemColors.ControlText;
        this.mLegendCheckbox.Location = new System.Drawing.Point(25, 41);
        this.mLegendCheckbox.Name = "mLegendCheckbox";
        this.mLegendCheckbox.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.mLegendCheckbox.Size = new System.Drawing.Size(93, 23);
        this.mLegendCheckbox.TabIndex = 3;
        this.mLegendCheckbox.Text = "eSHOW_LEGEND";
        this.mLegendCheckbox.UseVisualStyleBackColor = false;
        // 
        // mBarRadioButton
        // 
        this.mBarRadioButton.BackColor = System.Drawing.SystemColors.Control;
        this.mBarRadioButton.Cursor = System.Windows.Forms.Cursors.Default;
        this.mBarRadioButton.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.mBarRadioButton.ForeColor = System.Drawing.SystemColors.ControlText;
        this.mBarRadioButton.Location = new System.Drawing.Point(145, 32);
        this.mBarRadioButton.Name = "mBarRadioButton";
        this.mBarRadioButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.mBarRadioButton.Size = new System.Drawing.Size(52, 17);
        this.mBarRadioButton.TabIndex = 1;
        this.mBarRadioButton.TabStop = true;
        this.mBarRadioButton.Text = "sBar";
        this.mBarRadioButton.UseVisualStyleBackColor = false;
        // 
        // mLineRadioButton
        // 
        this.mLineRadioButton.BackColor = System.Drawing.SystemColors.Control;
        this.mLineRadioButton.Checked = true;
        this.mLineRadioButton.Cursor = System.Windows.Forms.Cursors.Default;
        this.mLineRadioButton.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.mLineRadioButton.ForeColor = System.Drawing.SystemColors.ControlText;
        this.mLineRadioButton.Location = new System.Drawing.Point(145, 14);
        this.mLineRadioButton.Name = "mLineRadioButton";
        this.mLineRadioButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.mLineRadioButton.Size = new System.Drawing.Size(47, 17);
        this.mLineRadioButton.TabIndex = 0;
        this.mLineRadioButton.TabStop = true;
        this.mLineRadioButton.Text = "sLine";
        this.mLineRadioButton.UseVisualStyleBackColor = false;
        // 
        // mGridCheckbox
        // 
        this.mGridCheckbox.BackColor = System.Drawing.SystemColors.Control;
        this.mGridCheckbox.Cursor = System.Windows.Forms.Cursors.Default;
        this.mGridCheckbox.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.mGridCheckbox.ForeColor = System.Drawing.SystemColors.ControlText;
        this.mGridCheckbox.Location = new System.Drawing.Point(25, 17);
        this.mGridCheckbox.Name = "mGridCheckbox";
        this.mGridCheckbox.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.mGridCheckbox.Size = new System.Drawing.Size(93, 23);
        this.mGridCheckbox.TabIndex = 2;
        this.mGridCheckbox.Text = "eSHOW_GRID";
        this.mGridCheckbox.UseVisualStyleBackColor = false;
        // 
        // groupBoxStatistics
        // 
        this.groupBoxStatistics.BackColor = System.Drawing.SystemColors.Control;
        this.groupBoxStatistics.Controls.Add(this.mMinMaxNoise);
        this.groupBoxStatistics.Controls.Add(this.mStdevNoise);
        this.groupBoxStatistics.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.groupBoxStatistics.ForeColor = System.Drawing.SystemColors.ControlText;
        this.groupBoxStatistics.Location = new System.Drawing.Point(450, 195);
        this.groupBoxStatistics.Name = "groupBoxStatistics";
        this.groupBoxStatistics.Padding = new System.Windows.Forms.Padding(0);
        this.groupBoxStatistics.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.groupBoxStatistics.Size = new System.Drawing.Size(111, 85);
        this.groupBoxStatistics.TabIndex = 5;
        this.groupBoxStatistics.TabStop = false;
        this.groupBoxStatistics.Text = "eSTATISTICS";
        // 
        // mMinMaxNoise
        // 
        this.mMinMaxNoise.BackColor = System.Drawing.SystemColors.Control;
        this.mMinMaxNoise.Cursor = System.Windows.Forms.Cursors.Default;
        this.mMinMaxNoise.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.mMinMaxNoise.ForeColor = System.Drawing.SystemColors.ControlText;
        this.mMinMaxNoise.Location = new System.Drawing.Point(24, 50);
        this.mMinMaxNoise.Name = "mMinMaxNoise";
        this.mMinMaxNoise.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.mMinMaxNoise.Size = new System.Drawing.Size(71, 21);
        this.mMinMaxNoise.TabIndex = 1;
        this.mMinMaxNoise.Text = "sMIN_MAX";
        this.mMinMaxNoise.UseVisualStyleBackColor = false;
        // 
        // mStdevNoise
        // 
        this.mStdevNoise.BackColor = System.Drawing.SystemColors.Control;
        this.mStdevNoise.Cursor = System.Windows.Forms.Cursors.Default;
        this.mStdevNoise.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.mStdevNoise.ForeColor = System.Drawing.SystemColors.ControlText;
        this.mStdevNoise.Location = new System.Drawing.Point(24, 24);
        this.mStdevNoise.Name = "mStdevNoise";
        this.mStdevNoise.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.mStdevNoise.Size = new System.Drawing.Size(73, 23);
        this.mStdevNoise.TabIndex = 0;
        this.mStdevNoise.Text = "sSTDEV";
        this.mStdevNoise.UseVisualStyleBackColor = false;
        // 
        // groupBoxScaleX
        // 
        this.groupBoxScaleX.BackColor = System.Drawing.SystemColors.Control;
        this.groupBoxScaleX.Controls.Add(this.mLinearFrequency);
        this.groupBoxScaleX.Controls.Add(this.mOctaves);
        this.groupBoxScaleX.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.groupBoxScaleX.ForeColor = System.Drawing.SystemColors.ControlText;
        this.groupBoxScaleX.Location = new System.Drawing.Point(332, 195);
        this.groupBoxScaleX.Name = "groupBoxScaleX";
        this.groupBoxScaleX.Padding = new System.Windows.Forms.Padding(0);
        this.groupBoxScaleX.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.groupBoxScaleX.Size = new System.Drawing.Size(111, 85);
        this.groupBoxScaleX.TabIndex = 4;
        this.groupBoxScaleX.TabStop = false;
        this.groupBoxScaleX.Text = "eRESPONSE_TYPE";
        // 
        // mLinearFrequency
        // 
        this.mLinearFrequency.BackColor = System.Drawing.SystemColors.Control;
        this.mLinearFrequency.Cursor = System.Windows.Forms.Cursors.Default;
        this.mLinearFrequency.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.mLinearFrequency.ForeColor = System.Drawing.SystemColors.ControlText;
        this.mLinearFrequency.Location = new System.Drawing.Point(14, 49);
        this.mLinearFrequency.Name = "mLinearFrequency";
        this.mLinearFrequency.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.mLinearFrequency.Size = new System.Drawing.Size(94, 21);
        this.mLinearFrequency.TabIndex = 1;
        this.mLinearFrequency.TabStop = true;
        this.mLinearFrequency.Text = "eLINEAR_FREQUENCY";
        this.mLinearFrequency.UseVisualStyleBackColor = false;
        // 
        // mOctaves
        // 
        this.mOctaves.BackColor = System.Drawing.SystemColors.Control;
        this.mOctaves.Checked = true;
        this.mOctaves.Cursor = System.Windows.Forms.Cursors.Default;
        this.mOctaves.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.mOctaves.ForeColor = System.Drawing.SystemColors.ControlText;
        this.mOctaves.Location = new System.Drawing.Point(14, 23);
        this.mOctaves.Name = "mOctaves";
        this.mOctaves.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.mOctaves.Size = new System.Drawing.Size(89, 21);
        this.mOctaves.TabIndex = 0;
        this.mOctaves.TabStop = true;
        this.mOctaves.Text = "eOCTAVES";
        this.mOctaves.UseVisualStyleBackColor = false;
        // 
        // groupBoxDynamicAxes
        // 
        this.groupBoxDynamicAxes.BackColor = System.Drawing.SystemColors.Control;
        this.groupBoxDynamicAxes.Controls.Add(this.mAutoMax);
        this.groupBoxDynamicAxes.Controls.Add(this.mMaxValue);
        this.groupBoxDynamicAxes.Controls.Add(this.mMinValue);
        this.groupBoxDynamicAxes.Controls.Add(this.mAutoMin);
        this.groupBoxDynamicAxes.Controls.Add(this.mMaxValueLabel);
        this.groupBoxDynamicAxes.Controls.Add(this.mMinValueLabel);
        this.groupBoxDynamicAxes.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.groupBoxDynamicAxes.ForeColor = System.Drawing.SystemColors.ControlText;
        this.groupBoxDynamicAxes.Location = new System.Drawing.Point(332, 107);
        this.groupBoxDynamicAxes.Name = "groupBoxDynamicAxes";
        this.groupBoxDynamicAxes.Padding = new System.Windows.Forms.Padding(0);
        this.groupBoxDynamicAxes.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.groupBoxDynamicAxes.Size = new System.Drawing.Size(229, 85);
        this.groupBoxDynamicAxes.TabIndex = 3;
        this.groupBoxDynamicAxes.TabStop = false;
        this.groupBoxDynamicAxes.Text = "eDYNAMIC_AXES";
        // 
        // mAutoMax
        // 
        this.mAutoMax.BackColor = System.Drawing.SystemColors.Control;
        this.mAutoMax.Cursor = System.Windows.Forms.Cursors.Default;
        this.mAutoMax.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.mAutoMax.ForeColor = System.Drawing.SystemColors.ControlText;
        this.mAutoMax.Location = new System.Drawing.Point(162, 22);
        this.mAutoMax.Name = "mAutoMax";
        this.mAutoMax.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.mAutoMax.Size = new System.Drawing.Size(53, 23);
        this.mAutoMax.TabIndex = 1;
        this.mAutoMax.Text = "sAUTO";
        this.mAutoMax.UseVisualStyleBackColor = false;
        // 
        // mMaxValue
        // 
        this.mMaxValue.AcceptsReturn = true;
        this.mMaxValue.BackColor = System.Drawing.SystemColors.Window;
        this.mMaxValue.Cursor = System.Windows.Forms.Cursors.IBeam;
        this.mMaxValue.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.mMaxValue.ForeColor = System.Drawing.SystemColors.WindowText;
        this.mMaxValue.Location = new System.Drawing.Point(102, 24);
        this.mMaxValue.MaxLength = 0;
        this.mMaxValue.Name = "mMaxValue";
        this.mMaxValue.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.mMaxValue.Size = new System.Drawing.Size(50, 20);
        this.mMaxValue.TabIndex = 0;
        this.mMaxValue.TextChanged += ((a, e) => { if (!mDirty) { mAutoMax.CheckState = CheckState.Unchecked; } });
        this.mMaxValue.Enter += OnMaxValueEnter;
        // 
        // mMinValue
        // 
        this.mMinValue.AcceptsReturn = true;
        this.mMinValue.BackColor = System.Drawing.SystemColors.Window;
        this.mMinValue.Cursor = System.Windows.Forms.Cursors.IBeam;
        this.mMinValue.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.mMinValue.ForeColor = System.Drawing.SystemColors.WindowText;
        this.mMinValue.Location = new System.Drawing.Point(102, 48);
        this.mMinValue.MaxLength = 0;
        this.mMinValue.Name = "mMinValue";
        this.mMinValue.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.mMinValue.Size = new System.Drawing.Size(50, 20);
        this.mMinValue.TabIndex = 2;
        this.mMinValue.TextChanged += ((a, e) => { if (!mDirty) { mAutoMin.CheckState = CheckState.Unchecked; } });
        this.mMinValue.Enter += OnMinValueEnter;
        // 
        // mAutoMin
        // 
        this.mAutoMin.BackColor = System.Drawing.SystemColors.Control;
        this.mAutoMin.Cursor = System.Windows.Forms.Cursors.Default;
        this.mAutoMin.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.mAutoMin.ForeColor = System.Drawing.SystemColors.ControlText;
        this.mAutoMin.Location = new System.Drawing.Point(162, 46);
        this.mAutoMin.Name = "mAutoMin";
        this.mAutoMin.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.mAutoMin.Size = new System.Drawing.Size(53, 23);
        this.mAutoMin.TabIndex = 3;
        this.mAutoMin.Text = "sAUTO";
        this.mAutoMin.UseVisualStyleBackColor = false;
        // 
        // mMaxValueLabel
        // 
        this.mMaxValueLabel.BackColor = System.Drawing.SystemColors.Control;
        this.mMaxValueLabel.Cursor = System.Windows.Forms.Cursors.Default;
        this.mMaxValueLabel.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.mMaxValueLabel.ForeColor = System.Drawing.SystemColors.ControlText;
        this.mMaxValueLabel.Location = new System.Drawing.Point(14, 26);
        this.mMaxValueLabel.Name = "mMaxValueLabel";
        this.mMaxValueLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.mMaxValueLabel.Size = new System.Drawing.Size(83, 15);
        this.mMaxValueLabel.TabIndex = 23;
        this.mMaxValueLabel.Text = "eMAXIMUM";
        this.mMaxValueLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
        // 
        // mMinValueLabel
        // 
        this.mMinValueLabel.BackColor = System.Drawing.SystemColors.Control;
        this.mMinValueLabel.Cursor = System.Windows.Forms.Cursors.Default;
        this.mMinValueLabel.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.mMinValueLabel.ForeColor = System.Drawing.SystemColors.ControlText;
        this.mMinValueLabel.Location = new System.Drawing.Point(18, 50);
        this.mMinValueLabel.Name = "mMinValueLabel";
        this.mMinValueLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.mMinValueLabel.Size = new System.Drawing.Size(79, 15);
        this.mMinValueLabel.TabIndex = 22;
        this.mMinValueLabel.Text = "eMINIMUM";
        this.mMinValueLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
        // 
        // groupBoxFreqBand
        // 
        this.groupBoxFreqBand.BackColor = System.Drawing.SystemColors.Control;
        this.groupBoxFreqBand.Controls.Add(this.mMinFreqBand);
        this.groupBoxFreqBand.Controls.Add(this.mMaxFreqBand);
        this.groupBoxFreqBand.Controls.Add(this.mMinFreqBandLabel);
        this.groupBoxFreqBand.Controls.Add(this.mMaxFreqBandLabel);
        this.groupBoxFreqBand.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.groupBoxFreqBand.ForeColor = System.Drawing.SystemColors.ControlText;
        this.groupBoxFreqBand.Location = new System.Drawing.Point(332, 19);
        this.groupBoxFreqBand.Name = "groupBoxFreqBand";
        this.groupBoxFreqBand.Padding = new System.Windows.Forms.Padding(0);
        this.groupBoxFreqBand.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.groupBoxFreqBand.Size = new System.Drawing.Size(229, 85);
        this.groupBoxFreqBand.TabIndex = 2;
        this.groupBoxFreqBand.TabStop = false;
        this.groupBoxFreqBand.Text = "eFREQUENCY_BAND";
        // 
        // mMinFreqBand
        // 
        this.mMinFreqBand.BackColor = System.Drawing.SystemColors.Window;
        this.mMinFreqBand.Cursor = System.Windows.Forms.Cursors.Default;
        this.mMinFreqBand.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.mMinFreqBand.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.mMinFreqBand.ForeColor = System.Drawing.SystemColors.WindowText;
        this.mMinFreqBand.Location = new System.Drawing.Point(134, 22);
        this.mMinFreqBand.Name = "mMinFreqBand";
        this.mMinFreqBand.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.mMinFreqBand.Size = new System.Drawing.Size(73, 22);
        this.mMinFreqBand.TabIndex = 1;
        this.mMinFreqBand.SelectedIndexChanged += new System.EventHandler(this.OnMinFreqBandChanged);
        // 
        // mMaxFreqBand
        // 
        this.mMaxFreqBand.BackColor = System.Drawing.SystemColors.Window;
        this.mMaxFreqBand.Cursor = System.Windows.Forms.Cursors.Default;
        this.mMaxFreqBand.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.mMaxFreqBand.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.mMaxFreqBand.ForeColor = System.Drawing.SystemColors.WindowText;
        this.mMaxFreqBand.Location = new System.Drawing.Point(134, 48);
        this.mMaxFreqBand.Name = "mMaxFreqBand";
        this.mMaxFreqBand.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.mMaxFreqBand.Size = new System.Drawing.Size(73, 22);
        this.mMaxFreqBand.TabIndex = 2;
        this.mMaxFreqBand.SelectedIndexChanged += new System.EventHandler(this.OnMaxFreqBandChanged);
        // 
        // mMinFreqBandLabel
        // 
        this.mMinFreqBandLabel.BackColor = System.Drawing.SystemColors.Control;
        this.mMinFreqBandLabel.Cursor = System.Windows.Forms.Cursors.Default;
        this.mMinFreqBandLabel.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.mMinFreqBandLabel.ForeColor = System.Drawing.SystemColors.ControlText;
        this.mMinFreqBandLabel.Location = new System.Drawing.Point(14, 24);
        this.mMinFreqBandLabel.Name = "mMinFreqBandLabel";
        this.mMinFreqBandLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.mMinFreqBandLabel.Size = new System.Drawing.Size(111, 15);
        this.mMinFreqBandLabel.TabIndex = 0;
        this.mMinFreqBandLabel.Text = "eFROM_FREQ";
        this.mMinFreqBandLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
        // 
        // mMaxFreqBandLabel
        // 
        this.mMaxFreqBandLabel.BackColor = System.Drawing.SystemColors.Control;
        this.mMaxFreqBandLabel.Cursor = System.Windows.Forms.Cursors.Default;
        this.mMaxFreqBandLabel.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.mMaxFreqBandLabel.ForeColor = System.Drawing.SystemColors.ControlText;
        this.mMaxFreqBandLabel.Location = new System.Drawing.Point(14, 50);
        this.mMaxFreqBandLabel.Name = "mMaxFreqBandLabel";
        this.mMaxFreqBandLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.mMaxFreqBandLabel.Size = new System.Drawing.Size(111, 15);
        this.mMaxFreqBandLabel.TabIndex = 19;
        this.mMaxFreqBandLabel.Text = "eTO_FREQ";
        this.mMaxFreqBandLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
        // 
        // mCloseButton
        // 
        this.mCloseButton.BackColor = System.Drawing.SystemColors.Control;
        this.mCloseButton.Cursor = System.Windows.Forms.Cursors.Default;
        this.mCloseButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.mCloseButton.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.mCloseButton.ForeColor = System.Drawing.SystemColors.ControlText;
        this.mCloseButton.Location = new System.Drawing.Point(488, 363);
        this.mCloseButton.Name = "mCloseButton";
        this.mCloseButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.mCloseButton.Size = new System.Drawing.Size(74, 24);
        this.mCloseButton.TabIndex = 9;
        this.mCloseButton.Text = "sHELP";
        this.mCloseButton.UseVisualStyleBackColor = false;
        this.mCloseButton.Click += new System.EventHandler(this.OnCloseHandler);
        // 
        // mOkButton
        // 
        this.mOkButton.BackColor = System.Drawing.SystemColors.Control;
        this.mOkButton.Cursor = System.Windows.Forms.Cursors.Default;
        this.mOkButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.mOkButton.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.mOkButton.ForeColor = System.Drawing.SystemColors.ControlText;
        this.mOkButton.Location = new System.Drawing.Point(332, 363);
        this.mOkButton.Name = "mOkButton";
        this.mOkButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.mOkButton.Size = new System.Drawing.Size(74, 24);
        this.mOkButton.TabIndex = 7;
        this.mOkButton.Text = "sOK";
        this.mOkButton.UseVisualStyleBackColor = false;
        this.mOkButton.Click += new System.EventHandler(this.OnOkButtonHandler);
        // 
        // mHelpButton
        // 
        this.mHelpButton.BackColor = System.Drawing.SystemColors.Control;
        this.mHelpButton.Cursor = System.Windows.Forms.Cursors.Default;
        this.mHelpButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.mHelpButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.mHelpButton.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.mHelpButton.ForeColor = System.Drawing.SystemColors.ControlText;
        this.mHelpButton.Location = new System.Drawing.Point(410, 363);
        this.mHelpButton.Name = "mHelpButton";
        this.mHelpButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.mHelpButton.Size = new System.Drawing.Size(74, 24);
        this.mHelpButton.TabIndex = 8;
        this.mHelpButton.Text = "sCANCEL";
        this.mHelpButton.UseVisualStyleBackColor = false;
        this.mHelpButton.Click += new System.EventHandler((a, e) => { DialogResult = DialogResult.Cancel; Close(); });
        // 
        // mNoiseFloorLabel
        // 
        this.mNoiseFloorLabel.BackColor = System.Drawing.SystemColors.Control;
        this.mNoiseFloorLabel.Cursor = System.Windows.Forms.Cursors.Default;
        this.mNoiseFloorLabel.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.mNoiseFloorLabel.ForeColor = System.Drawing.SystemColors.ControlText;
        this.mNoiseFloorLabel.Location = new System.Drawing.Point(8, 7);
        this.mNoiseFloorLabel.Name = "mNoiseFloorLabel";
        this.mNoiseFloorLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.mNoiseFloorLabel.Size = new System.Drawing.Size(103, 15);
        this.mNoiseFloorLabel.TabIndex = 34;
        this.mNoiseFloorLabel.Text = "ePARAMETER";
        // 
        // helpProvider
        // 
        this.helpProvider.HelpNamespace = "Sound Lab Help Topics v2_3.chm";
        // 
        // groupBoxEndAxes
        // 
        this.groupBoxEndAxes.BackColor = System.Drawing.SystemColors.Control;
        this.groupBoxEndAxes.Controls.Add(this.mLinearRadioButton);
        this.groupBoxEndAxes.Controls.Add(this.mDecadesRadioButton);
        this.groupBoxEndAxes.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.groupBoxEndAxes.ForeColor = System.Drawing.SystemColors.ControlText;
        this.groupBoxEndAxes.Location = new System.Drawing.Point(327, 7);
        this.groupBoxEndAxes.Name = "groupBoxEndAxes";
        this.groupBoxEndAxes.Padding = new System.Windows.Forms.Padding(0);
        this.groupBoxEndAxes.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.groupBoxEndAxes.Size = new System.Drawing.Size(229, 85);
        this.groupBoxEndAxes.TabIndex = 1;
        this.groupBoxEndAxes.TabStop = false;
        this.groupBoxEndAxes.Text = "eFREQUENCY_BAND";
        this.groupBoxEndAxes.Visible = false;
        // 
        // mLinearRadioButton
        // 
        this.mLinearRadioButton.AutoSize = true;
        this.mLinearRadioButton.Location = new System.Drawing.Point(114, 37);
        this.mLinearRadioButton.Name = "mLinearRadioButton";
        this.mLinearRadioButton.Size = new System.Drawing.Size(80, 18);
        this.mLinearRadioButton.TabIndex = 0;
        this.mLinearRadioButton.Text = "eLINEAR";
        this.mLinearRadioButton.UseVisualStyleBackColor = true;
        // 
        // mDecadesRadioButton
        // 
        this.mDecadesRadioButton.AutoSize = true;
        this.mDecadesRadioButton.Checked = true;
        this.mDecadesRadioButton.Location = new System.Drawing.Point(38, 37);
        this.mDecadesRadioButton.Name = "mDecadesRadioButton";
        this.mDecadesRadioButton.Size = new System.Drawing.Size(55, 18);
        this.mDecadesRadioButton.TabIndex = 0;
        this.mDecadesRadioButton.TabStop = true;
        this.mDecadesRadioButton.Text = "eLOG";
        this.mDecadesRadioButton.UseVisualStyleBackColor = true;
        // 
        // groupBoxTDAxes
        // 
        this.groupBoxTDAxes.Controls.Add(this.mLogRegression);
        this.groupBoxTDAxes.Controls.Add(this.mLinRegression);
        this.groupBoxTDAxes.Controls.Add(this.mNoRegression);
        this.groupBoxTDAxes.Location = new System.Drawing.Point(331, 197);
        this.groupBoxTDAxes.Name = "groupBoxTDAxes";
        this.groupBoxTDAxes.Size = new System.Drawing.Size(229, 82);
        this.groupBoxTDAxes.TabIndex = 35;
        this.groupBoxTDAxes.TabStop = false;
        this.groupBoxTDAxes.Text = "eREGRESSION";
        this.groupBoxTDAxes.Visible = false;
        // 
        // mLogRegression
        // 
        this.mLogRegression.AutoSize = true;
        this.mLogRegression.Location = new System.Drawing.Point(159, 32);
        this.mLogRegression.Name = "mLogRegression";
        this.mLogRegression.Size = new System.Drawing.Size(43, 18);
        this.mLogRegression.TabIndex = 2;
        this.mLogRegression.Text = "eLOG";
        this.mLogRegression.UseVisualStyleBackColor = true;
        // 
        // mLinRegression
        // 
        this.mLinRegression.AutoSize = true;
        this.mLinRegression.Location = new System.Drawing.Point(98, 32);
        this.mLinRegression.Name = "mLinRegression";
        this.mLinRegression.Size = new System.Drawing.Size(39, 18);
        this.mLinRegression.TabIndex = 1;
        this.mLinRegression.Text = "eLIN";
        this.mLinRegression.UseVisualStyleBackColor = true;
        // 
        // mNoRegression
        // 
        this.mNoRegression.AutoSize = true;
        this.mNoRegression.Checked = true;
        this.mNoRegression.Location = new System.Drawing.Point(26, 32);
        this.mNoRegression.Name = "mNoRegression";
        this.mNoRegression.Size = new System.Drawing.Size(50, 18);
        this.mNoRegression.TabIndex = 0;
        this.mNoRegression.TabStop = true;
        this.mNoRegression.Text = "eNONE";
        this.mNoRegression.UseVisualStyleBackColor = true;
        // 
        // GraphSettingsForm
        // 
        this.AcceptButton = this.mOkButton;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.mHelpButton;
        this.ClientSize = new System.Drawing.Size(571, 395);
        this.Controls.Add(this.groupBoxTDAxes);
        this.Controls.Add(this.groupBoxEndAxes);
        this.Controls.Add(this.mTreeView);
        this.Controls.Add(this.groupBoxDraws);
        this.Controls.Add(this.groupBoxStatistics);
        this.Controls.Add(this.groupBoxScaleX);
        this.Controls.Add(this.groupBoxDynamicAxes);
        this.Controls.Add(this.groupBoxFreqBand);
        this.Controls.Add(this.mCloseButton);
        this.Controls.Add(this.mOkButton);
        this.Controls.Add(this.mHelpButton);
        this.Controls.Add(this.mNoiseFloorLabel);
        this.Font = new System.Drawing.Font("Segoe UI", 8F);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.helpProvider.SetHelpKeyword(this, "Graph_Properties.htm");
        this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "GraphPropertiesDialog";
        this.helpProvider.SetShowHelp(this, true);
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "eGRAPH_TITLE";
        this.FormClosed += ((a, e) => { mProject = null; mGraphProps = null; });
        this.Shown += ((a, e) =>
        {
            try
            {
                InitParamTree();
                mGraphProps.LoadParamProperties();
                InitPropertiesDialogBox();
            }
            catch (Exception exception)
            {
                ExceptionHandler.HandleException(exception);
            }
        });
        this.groupBoxDraws.ResumeLayout(false);
        this.groupBoxStatistics.ResumeLayout(false);
        this.groupBoxScaleX.ResumeLayout(false);
        this.groupBoxDynamicAxes.ResumeLayout(false);
        this.groupBoxDynamicAxes.PerformLayout();
        this.groupBoxFreqBand.ResumeLayout(false);
        this.groupBoxEndAxes.ResumeLayout(false);
        this.groupBoxEndAxes.PerformLayout();
        this.groupBoxTDAxes.ResumeLayout(false);
        this.groupBoxTDAxes.PerformLayout();
        this.ResumeLayout(false);
    }

    #endregion

    #region Member Variables

    // key prefix of parameter nodes in the tree
    private static string mParamIdSig
    {
        // Looked up on every access rather than cached.
        get { return ResourceStrings.GetString(-782354621); }
    }

    // key prefix of parameter group nodes in the tree
    private static string mParamGroupIdSig
    {
        get { return ResourceStrings.GetString(-782355459); }
    }

    // project
    private clsProject mProject;

    // containing graph props
    private GraphProps mGraphProps;

    // dirty
    private bool mDirty = true;

    /// <summary>
    /// Owns the tooltip; disposed in Dispose.
    /// </summary>
    private IContainer mComponents;
    private CheckBox mLegendCheckbox;
    private RadioButton mBarRadioButton;
    private RadioButton mLineRadioButton;
    private CheckBox mGridCheckbox;
    private CheckBox mStdevNoise;
    private CheckBox mMinMaxNoise;
    /// <summary>
    /// Paired with mLinearFrequency; InitPropertiesDialogBox always sets them to opposite states.
    /// </summary>
    private RadioButton mOctaves;
    private CheckBox mAutoMax;
    private CheckBox mAutoMin;
    private TextBox mMaxValue;
    private TextBox mMinValue;
    private Label mMaxValueLabel;
    private Label mMinValueLabel;
    private ComboBox mMinFreqBand;
    private ComboBox mMaxFreqBand;
    private Label mMinFreqBandLabel;
    private Label mMaxFreqBandLabel;
    private ToolTip mToolTip;
    internal HelpProvider helpProvider;
    private TreeView mTreeView;
    private GroupBox groupBoxDraws;
    private GroupBox groupBoxStatistics;
    private GroupBox groupBoxScaleX;
    private GroupBox groupBoxDynamicAxes;
    private GroupBox groupBoxFreqBand;
    /// <summary>
    /// Clicking this button shows the help topic.
    /// </summary>
    private Button mCloseButton;
    private Button mOkButton;
    /// <summary>
    /// Serves as the form's CancelButton.
    /// </summary>
    private Button mHelpButton;
    private Label mNoiseFloorLabel;
    /// <summary>
    /// Visible only in distance mode, placed over groupBoxFreqBand.
    /// </summary>
    private GroupBox groupBoxEndAxes;
    private RadioButton mLinearRadioButton;
    private RadioButton mDecadesRadioButton;
    /// <summary>
    /// Holds the regression choices; visible only in distance mode.
    /// </summary>
    private GroupBox groupBoxTDAxes;
    private RadioButton mLogRegression;
    private RadioButton mLinRegression;
    private RadioButton mNoRegression;
    private RadioButton mPointRadioButton;
    private RadioButton mLinearFrequency;

    #endregion
}
