/*
 * Lets the user pick which parameters, filters and options to export for a project, then runs the
 * export asynchronously with progress and cancellation. Load restores earlier choices from
 * Settings, and SaveSettings writes them back under the same keys before ProjectAnalyzer is
 * configured and ExportAsync is awaited. The isRunning flag and the CancellationTokenSource are
 * shared by the run, cancel and closing paths: while an export runs, closing or cancelling only
 * signals the token, and the run handler closes the form once the export returns.
 */
using IxvoRix;
using PrideRia.App.Project;
using PrideRia.App.Settings;
using PrideRia.Domain;
using PrideRia.Domain.Filter;
using PrideRia.Domain.Parameters;
using PrideRia.Services;
using PrideRia.Services.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

internal sealed class ParamSelectionForm : Form
{
    private clsProject project;
    /// <summary>
    /// True only while ExportAsync is being awaited; the closing handler and the cancel button
    /// check it to request cancellation instead of closing.
    /// </summary>
    private bool isRunning;
    private CancellationTokenSource cancellation;
    private IContainer components;
    internal ToolTip toolTip;
    internal SaveFileDialog saveDialog;
    internal HelpProvider helpProvider;
    internal ComboBox secondFilterBox;
    internal Button helpButton;
    internal ComboBox firstFilterBox;
    internal Button cancelButton;
    internal Button runButton;
    internal TreeView paramTree;
    internal Label paramLabel;
    internal Label firstFilterLabel;
    internal ProgressBar progressBar;
    internal CheckBox secondOptionCheck;
    internal GroupBox optionGroup;
    internal CheckBox firstOptionCheck;
    internal Label secondFilterLabel;
    internal GroupBox filterGroup;

    internal ParamSelectionForm(clsProject p)
    {
        project = p;
        InitializeComponent();
    }

    private void ParamSelectionForm_Load(object sender, EventArgs e)
    {
        try
        {
            ParamSupport.FillParamTree(paramTree, false, false, true);
            // Nodes whose name starts with the resource prefix are skipped; every other name must
            // be one leading character followed by a number parsed as a short ParamType, and its
            // check box is restored from a per-parameter setting, defaulting to unchecked.
            WinFormSupport.ForEachNode(paramTree.Nodes, t =>
            {
                if (t.Name.StartsWith(ResourceStrings.GetString(-782355459)))
                {
                    return;
                }
                var index = short.Parse(t.Name.Substring(1));
                t.Checked = Settings.Instance().ReadSetting(ResourceStrings.GetString(-782313476) + ParamSupport.GetParamCode((ParamType)index), false);
            });
            paramTree.SelectedNode = paramTree.Nodes[0];
            paramTree.Nodes[0].Collapse();

            firstFilterBox.Items.Clear();
            // The first box lists FilterId values from ButterworthLow2 up to but not including
            // ButterworthLow1, the second from ButterworthLow1 through Bilinear1, so an item's
            // index is its enum value minus the first value of its range.
            for (FilterId i = FilterId.ButterworthLow2; i < FilterId.ButterworthLow1; i++)
            {
                firstFilterBox.Items.Add(new ListItemEx<FilterId>(FilterSupport.GetFilterText(i), i));
            }
            var fd = Settings.Instance().ReadSetting(ResourceStrings.GetString(-782313698), FilterId.ButterworthLow2);
            // A stored ButterworthLow2 maps to index 0; a value below the range gives a negative
            // offset, which is clamped to -1 and leaves nothing selected.
            firstFilterBox.SelectedIndex = Math.Max((int)fd - (int)FilterId.ButterworthLow2, -1);

            secondFilterBox.Items.Clear();
            for (FilterId i = FilterId.ButterworthLow1; i <= FilterId.Bilinear1; i++)
            {
                secondFilterBox.Items.Add(new ListItemEx<FilterId>(FilterSupport.GetFilterText(i), i));
            }
            var fv = Settings.Instance().ReadSetting(ResourceStrings.GetString(-782313680), FilterId.Bilinear1);
            secondFilterBox.SelectedIndex = Math.Max((int)fv - (int)FilterId.ButterworthLow1, -1);

            // Option
            firstOptionCheck.Checked = Settings.Instance().ReadSetting(ResourceStrings.GetString(-782313646), true);
            secondOptionCheck.Checked = Settings.Instance().ReadSetting(ResourceStrings.GetString(-782313613), false);

            UpdateRunButton();
        }
        catch (Exception ex)
        {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    private void ParamSelectionForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        // The close is refused and only cancellation is requested; RunButton_Click's finally block
        // clears isRunning and calls Close again when the export returns.
        if (isRunning)
        {
            cancellation.Cancel();
            e.Cancel = true;
            return;
        }
        project = null;
    }

    private async void RunButton_Click(object sender, EventArgs e)
    {
        // Only a cancelled file dialog leaves the form open for another try; success, failure and
        // export cancellation all reach Close in the finally block.
        var selectionCancelled = false;
        try
        {
            runButton.Enabled = false;
            var name = SelectOutputFile();
            if (string.IsNullOrEmpty(name))
            {
                runButton.Enabled = true;
                selectionCancelled = true;
                return;
            }

            // 各種設定保存
            firstFilterBox.Enabled = secondFilterBox.Enabled = firstOptionCheck.Enabled = secondOptionCheck.Enabled = paramTree.Enabled = false;
            // Saved before the export starts, so the choices persist even if the export fails or
            // is cancelled.
            SaveSettings();
            var analyzer = new ProjectAnalyzer(project);
            analyzer.SetParamTypes(GetSelectedParams());
            analyzer.SetFullOctave(firstOptionCheck.Checked);
            analyzer.SetThirdOctave(secondOptionCheck.Checked);
            analyzer.SetFirstFilter(((ListItemEx<FilterId>)firstFilterBox.SelectedItem).ItemData);
            analyzer.SetLastFilter(((ListItemEx<FilterId>)secondFilterBox.SelectedItem).ItemData);

            isRunning = true;
            Cursor = Cursors.AppStarting;
            cancellation = new CancellationTokenSource();

            // The Progress<int> is created on the UI thread here, so its reports are posted back
            // to that thread and SetProgress may touch the progress bar directly.
            await analyzer.ExportAsync(name, cancellation.Token, new Progress<int>(SetProgress));

        }
        catch (Exception ex)
        {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
        finally
        {
            Cursor = Cursors.Default;
            isRunning = false;
            if (!selectionCancelled)
            {
                Close();
            }
        }
    }

    private void HelpButton_Click(object sender, EventArgs e)
    {
        System.Windows.Forms.Help.ShowHelp(this, WinFormSupport.HelpUrl, HelpNavigator.Topic, helpProvider.GetHelpKeyword(this));
    }

    private void ParamTree_AfterCheck(object sender, TreeViewEventArgs e)
    {
        try
        {
            WinFormSupport.TreeNodeCheck(e.Node);
            UpdateRunButton();
        }
        catch (Exception ex)
        {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Returns the ParamType of each checked node not starting with the resource prefix, in tree
    /// walk order; if a name fails to parse, the error is reported and the items gathered so far
    /// are returned.
    /// </summary>
    private List<ParamType> GetSelectedParams()
    {
        var ret = new List<ParamType>();
        try
        {
            WinFormSupport.ForEachNode(paramTree.Nodes, t =>
            {
                if (!t.Name.StartsWith(ResourceStrings.GetString(-782355459)))
                {
                    if (t.Checked)
                    {
                        var id = (ParamType)short.Parse(t.Name.Substring(1));
                        ret.Add(id);
                    }
                }
            });
        }
        catch (Exception ex)
        {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }

        return ret;
    }

    /// <summary>
    /// Returns the chosen path, or an empty string when the dialog is cancelled or an error is
    /// reported, which RunButton_Click treats as a cancelled selection.
    /// </summary>
    private string SelectOutputFile()
    {
        var ret = string.Empty;
        try
        {
            saveDialog.Title = ResourceStrings.GetString(-782364627);
            saveDialog.Filter = ResourceStrings.GetString(-782364395);
            var dir = Path.GetDirectoryName(project.Name);
            // Starts in the project's folder, falling back to the remembered DataDir when the
            // project name has no directory part.
            saveDialog.InitialDirectory = string.IsNullOrEmpty(dir) ? Settings.Instance().DataDir : dir;
            saveDialog.RestoreDirectory = true;
            saveDialog.OverwritePrompt = true;
            saveDialog.AddExtension = true;
            saveDialog.AutoUpgradeEnabled = true;
            saveDialog.DefaultExt = ResourceStrings.GetString(-782364364);

            saveDialog.FileName = Path.GetFileNameWithoutExtension(project.Name);
            var dr = saveDialog.ShowDialog();
            if (dr == DialogResult.OK)
            {
                Settings.Instance().DataDir = Path.GetDirectoryName(saveDialog.FileName);
                if (!string.IsNullOrEmpty(saveDialog.FileName))
                {
                    ret = saveDialog.FileName;
                }
            }
        }
        catch (Exception ex)
        {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
        return ret;
    }

    private void UpdateRunButton()
    {
        // With non-negative counts the product is positive only when each factor is nonzero, e.g.
        // 2 groups × 0 files × 3 parameters = 0 keeps the button disabled.
        runButton.Enabled = project.VisibleGroups * project.VisibleFileCount * GetSelectedParams().Count > 0;
    }

    private void SecondFilterBox_SelectedIndexChanged(object sender, EventArgs e)
    {
        UpdateRunButton();
    }

    /// <summary>
    /// Writes the filters, option checks and each parameter node's check state under the keys the
    /// Load handler reads, so reopening the form restores this selection; one further setting is
    /// removed.
    /// </summary>
    private void SaveSettings()
    {
        var filter1 = ((ListItemEx<FilterId>)firstFilterBox.SelectedItem).ItemData;
        var filter2 = ((ListItemEx<FilterId>)secondFilterBox.SelectedItem).ItemData;

        Settings.Instance().WriteSetting(ResourceStrings.GetString(-782313698), filter1.ToString());
        Settings.Instance().WriteSetting(ResourceStrings.GetString(-782313680), filter2.ToString());
        Settings.Instance().WriteSetting(ResourceStrings.GetString(-782313646), firstOptionCheck.Checked);
        Settings.Instance().WriteSetting(ResourceStrings.GetString(-782313613), secondOptionCheck.Checked);
        Settings.Instance().RemoveSetting(ResourceStrings.GetString(-782313839));

        WinFormSupport.ForEachNode(paramTree.Nodes, t =>
        {
            if (!t.Name.StartsWith(ResourceStrings.GetString(-782355459)))
            {
                var index = short.Parse(t.Name.Substring(1));
                Settings.Instance().WriteSetting(ResourceStrings.GetString(-782313476) + ParamSupport.GetParamCode((ParamType)index), t.Checked);
            }
        });
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Both filter boxes and both option checks re-run UpdateRunButton on change; while an export
    /// runs, the cancel button disables itself and only cancels the token, leaving the close to
    /// RunButton_Click.
    /// </summary>
    private void InitializeComponent()
    {
        components = new Container();
        var resources = new ComponentResourceManager(typeof(ParamSelectionForm));
        toolTip = new ToolTip(components);
        saveDialog = new SaveFileDialog();
        helpProvider = new HelpProvider();
        secondFilterBox = new ComboBox();
        helpButton = new Button();
        firstFilterBox = new ComboBox();
        cancelButton = new Button();
        runButton = new Button();
        paramTree = new TreeView();
        paramLabel = new Label();
        firstFilterLabel = new Label();
        progressBar = new ProgressBar();
        secondOptionCheck = new CheckBox();
        optionGroup = new GroupBox();
        firstOptionCheck = new CheckBox();
        secondFilterLabel = new Label();
        filterGroup = new GroupBox();
        optionGroup.SuspendLayout();
        filterGroup.SuspendLayout();
        SuspendLayout();

        saveDialog.DefaultExt = ResourceStrings.GetString(-782364364);
        saveDialog.Title = ResourceStrings.GetString(-782364627);

        helpProvider.HelpNamespace = ResourceStrings.GetString(-782348361);

        secondFilterBox.BackColor = SystemColors.Window;
        secondFilterBox.Cursor = Cursors.Default;
        secondFilterBox.DropDownStyle = ComboBoxStyle.DropDownList;
        secondFilterBox.FlatStyle = FlatStyle.System;
        secondFilterBox.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        secondFilterBox.ForeColor = SystemColors.WindowText;
        secondFilterBox.Location = new Point(134, 48);
        secondFilterBox.Name = ResourceStrings.GetString(-782313806);
        secondFilterBox.RightToLeft = RightToLeft.No;
        secondFilterBox.Size = new Size(73, 22);
        secondFilterBox.TabIndex = 1;
        secondFilterBox.SelectedIndexChanged += SecondFilterBox_SelectedIndexChanged;

        helpButton.BackColor = SystemColors.Control;
        helpButton.Cursor = Cursors.Default;
        helpButton.FlatStyle = FlatStyle.System;
        helpButton.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        helpButton.ForeColor = SystemColors.ControlText;
        helpButton.Location = new Point(509, 242);
        helpButton.Name = ResourceStrings.GetString(-782349004);
        helpButton.RightToLeft = RightToLeft.No;
        helpButton.Size = new Size(73, 25);
        helpButton.TabIndex = 5;
        helpButton.Text = ResourceStrings.GetString(-782348986);
        helpButton.UseVisualStyleBackColor = false;
        helpButton.Click += HelpButton_Click;

        firstFilterBox.BackColor = SystemColors.Window;
        firstFilterBox.Cursor = Cursors.Default;
        firstFilterBox.DropDownStyle = ComboBoxStyle.DropDownList;
        firstFilterBox.FlatStyle = FlatStyle.System;
        firstFilterBox.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        firstFilterBox.ForeColor = SystemColors.WindowText;
        firstFilterBox.Location = new Point(134, 22);
        firstFilterBox.Name = ResourceStrings.GetString(-782313788);
        firstFilterBox.RightToLeft = RightToLeft.No;
        firstFilterBox.Size = new Size(73, 22);
        firstFilterBox.TabIndex = 0;
        firstFilterBox.SelectedIndexChanged += (sender, e) => UpdateRunButton();

        cancelButton.BackColor = SystemColors.Control;
        cancelButton.Cursor = Cursors.Default;
        cancelButton.DialogResult = DialogResult.Cancel;
        cancelButton.FlatStyle = FlatStyle.System;
        cancelButton.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        cancelButton.ForeColor = SystemColors.ControlText;
        cancelButton.Location = new Point(429, 242);
        cancelButton.Name = ResourceStrings.GetString(-782348982);
        cancelButton.RightToLeft = RightToLeft.No;
        cancelButton.Size = new Size(73, 25);
        cancelButton.TabIndex = 4;
        cancelButton.Text = ResourceStrings.GetString(-782348966);
        cancelButton.UseVisualStyleBackColor = false;
        cancelButton.Click += (sender, e) =>
        {
            cancelButton.Enabled = false;
            if (isRunning)
            {
                cancellation.Cancel();
                return;
            }
            Close();
        };

        runButton.BackColor = SystemColors.Control;
        runButton.Cursor = Cursors.Default;
        runButton.FlatStyle = FlatStyle.System;
        runButton.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        runButton.ForeColor = SystemColors.ControlText;
        runButton.Location = new Point(349, 242);
        runButton.Name = ResourceStrings.GetString(-782348493);
        runButton.RightToLeft = RightToLeft.No;
        runButton.Size = new Size(73, 25);
        runButton.TabIndex = 3;
        runButton.Text = ResourceStrings.GetString(-782348473);
        runButton.UseVisualStyleBackColor = false;
        runButton.Click += RunButton_Click;

        paramTree.BorderStyle = BorderStyle.None;
        paramTree.CheckBoxes = true;
        paramTree.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        paramTree.HotTracking = true;
        paramTree.Location = new Point(9, 26);
        paramTree.Name = ResourceStrings.GetString(-782355707);
        paramTree.Size = new Size(329, 245);
        paramTree.TabIndex = 0;
        paramTree.AfterCheck += ParamTree_AfterCheck;

        paramLabel.BackColor = SystemColors.Control;
        paramLabel.Cursor = Cursors.Default;
        paramLabel.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        paramLabel.ForeColor = SystemColors.ControlText;
        paramLabel.Location = new Point(9, 10);
        paramLabel.Name = ResourceStrings.GetString(-782356169);
        paramLabel.RightToLeft = RightToLeft.No;
        paramLabel.Size = new Size(103, 15);
        paramLabel.TabIndex = 21;
        paramLabel.Text = ResourceStrings.GetString(-782313770);

        firstFilterLabel.BackColor = SystemColors.Control;
        firstFilterLabel.Cursor = Cursors.Default;
        firstFilterLabel.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        firstFilterLabel.ForeColor = SystemColors.ControlText;
        firstFilterLabel.Location = new Point(20, 25);
        firstFilterLabel.Name = ResourceStrings.GetString(-782340509);
        firstFilterLabel.RightToLeft = RightToLeft.No;
        firstFilterLabel.Size = new Size(108, 15);
        firstFilterLabel.TabIndex = 9;
        firstFilterLabel.Text = ResourceStrings.GetString(-782340491);
        firstFilterLabel.TextAlign = ContentAlignment.TopRight;

        progressBar.Location = new Point(349, 202);
        progressBar.Name = ResourceStrings.GetString(-782351175);
        progressBar.Size = new Size(233, 21);
        progressBar.TabIndex = 20;

        secondOptionCheck.BackColor = SystemColors.Control;
        secondOptionCheck.Cursor = Cursors.Default;
        secondOptionCheck.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        secondOptionCheck.ForeColor = SystemColors.ControlText;
        secondOptionCheck.Location = new Point(124, 24);
        secondOptionCheck.Name = ResourceStrings.GetString(-782313756);
        secondOptionCheck.RightToLeft = RightToLeft.No;
        secondOptionCheck.Size = new Size(92, 21);
        secondOptionCheck.TabIndex = 1;
        secondOptionCheck.Text = ResourceStrings.GetString(-782355898);
        secondOptionCheck.UseVisualStyleBackColor = false;
        secondOptionCheck.CheckedChanged += (sender, e) => UpdateRunButton();

        optionGroup.BackColor = SystemColors.Control;
        optionGroup.Controls.Add(secondOptionCheck);
        optionGroup.Controls.Add(firstOptionCheck);
        optionGroup.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        optionGroup.ForeColor = SystemColors.ControlText;
        optionGroup.Location = new Point(349, 122);
        optionGroup.Name = ResourceStrings.GetString(-782355954);
        optionGroup.Padding = new Padding(0);
        optionGroup.RightToLeft = RightToLeft.No;
        optionGroup.Size = new Size(233, 61);
        optionGroup.TabIndex = 2;
        optionGroup.TabStop = false;
        optionGroup.Text = ResourceStrings.GetString(-782355939);

        firstOptionCheck.BackColor = SystemColors.Control;
        firstOptionCheck.Cursor = Cursors.Default;
        firstOptionCheck.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        firstOptionCheck.ForeColor = SystemColors.ControlText;
        firstOptionCheck.Location = new Point(24, 24);
        firstOptionCheck.Name = ResourceStrings.GetString(-782313743);
        firstOptionCheck.RightToLeft = RightToLeft.No;
        firstOptionCheck.Size = new Size(94, 21);
        firstOptionCheck.TabIndex = 0;
        firstOptionCheck.Text = ResourceStrings.GetString(-782355858);
        firstOptionCheck.UseVisualStyleBackColor = false;
        firstOptionCheck.CheckedChanged += (sender, e) => UpdateRunButton();

        secondFilterLabel.BackColor = SystemColors.Control;
        secondFilterLabel.Cursor = Cursors.Default;
        secondFilterLabel.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        secondFilterLabel.ForeColor = SystemColors.ControlText;
        secondFilterLabel.Location = new Point(20, 51);
        secondFilterLabel.Name = ResourceStrings.GetString(-782341437);
        secondFilterLabel.RightToLeft = RightToLeft.No;
        secondFilterLabel.Size = new Size(108, 15);
        secondFilterLabel.TabIndex = 10;
        secondFilterLabel.Text = ResourceStrings.GetString(-782341419);
        secondFilterLabel.TextAlign = ContentAlignment.TopRight;

        filterGroup.BackColor = SystemColors.Control;
        filterGroup.Controls.Add(secondFilterBox);
        filterGroup.Controls.Add(firstFilterBox);
        filterGroup.Controls.Add(secondFilterLabel);
        filterGroup.Controls.Add(firstFilterLabel);
        filterGroup.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        filterGroup.ForeColor = SystemColors.ControlText;
        filterGroup.Location = new Point(349, 26);
        filterGroup.Name = ResourceStrings.GetString(-782313971);
        filterGroup.Padding = new Padding(0);
        filterGroup.RightToLeft = RightToLeft.No;
        filterGroup.Size = new Size(233, 85);
        filterGroup.TabIndex = 1;
        filterGroup.TabStop = false;
        filterGroup.Text = ResourceStrings.GetString(-782313956);

        AcceptButton = runButton;
        AutoScaleDimensions = new SizeF(6f, 14f);
        AutoScaleMode = AutoScaleMode.Font;
        CancelButton = cancelButton;
        ClientSize = new Size(591, 280);
        Controls.Add(helpButton);
        Controls.Add(cancelButton);
        Controls.Add(runButton);
        Controls.Add(paramTree);
        Controls.Add(paramLabel);
        Controls.Add(progressBar);
        Controls.Add(optionGroup);
        Controls.Add(filterGroup);
        Font = new Font(ResourceStrings.GetString(-782348532), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        helpProvider.SetHelpKeyword(this, ResourceStrings.GetString(-782313930));
        helpProvider.SetHelpNavigator(this, HelpNavigator.Topic);
        Icon = (Icon)resources.GetObject(ResourceStrings.GetString(-782348694));
        MaximizeBox = false;
        MinimizeBox = false;
        Name = ResourceStrings.GetString(-782313904);
        helpProvider.SetShowHelp(this, true);
        StartPosition = FormStartPosition.CenterParent;
        Text = ResourceStrings.GetString(-782313879);
        FormClosing += ParamSelectionForm_FormClosing;
        Load += ParamSelectionForm_Load;
        optionGroup.ResumeLayout(false);
        filterGroup.ResumeLayout(false);
        ResumeLayout(false);
    }

    /// <summary>
    /// Called through the Progress&lt;int&gt; from RunButton_Click; each value must lie within the
    /// bar's Minimum and Maximum, left here at the defaults of 0 and 100.
    /// </summary>
    private void SetProgress(int val)
    {
        progressBar.Value = val;
    }
}
