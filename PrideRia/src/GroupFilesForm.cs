/// <summary>
/// Dialog that edits each project group's file list on per-group copies and writes them back only
/// on OK.
/// </summary>
internal sealed class GroupFilesForm : System.Windows.Forms.Form
{
    /// <summary>
    /// Read by Load and every handler; FormClosing sets it to null, so nothing here can touch the
    /// project after the dialog closes.
    /// </summary>
    private PrideRia.App.Project.clsProject project;
    /// <summary>
    /// Load compares this with each group's ID to choose the group shown first, and falls back to
    /// the first group when none matches.
    /// </summary>
    private short initialGroupId;
    /// <summary>
    /// One list per group, indexed in the project's enumeration order; new groups are appended at
    /// the end, so enumeration order must stay stable.
    /// </summary>
    private System.Collections.Generic.List<string>[] groupFiles;
    /// <summary>
    /// Parallel to groupFiles; only groups flagged here are cleared and rebuilt on OK.
    /// </summary>
    private bool[] groupChanged;
    /// <summary>
    /// Indexes groupFiles and groupChanged. It is copied from the combo's SelectedIndex, which
    /// works because Load adds combo items in the project's enumeration order.
    /// </summary>
    private short currentGroupIndex;
    /// <summary>
    /// Set while InitializeComponent runs so the combo and list SelectedIndexChanged handlers do
    /// nothing during setup.
    /// </summary>
    private bool initializing;
    private System.ComponentModel.IContainer components;
    public System.Windows.Forms.ComboBox groupComboBox;
    public System.Windows.Forms.Button removeButton;
    public System.Windows.Forms.Button helpButton;
    public System.Windows.Forms.ToolTip toolTip;
    public System.Windows.Forms.Button addButton;
    public System.Windows.Forms.Button okButton;
    public System.Windows.Forms.OpenFileDialog openFileDialog;
    public System.Windows.Forms.Button cancelButton;
    internal System.Windows.Forms.HelpProvider helpProvider;
    internal System.Windows.Forms.Panel buttonPanel;
    public System.Windows.Forms.ListBox fileListBox;
    /// <summary>
    /// Groups created in this dialog, so Cancel can remove them from the project again.
    /// </summary>
    private System.Collections.Generic.List<PrideRia.App.Project.clsGroup> addedGroups = new System.Collections.Generic.List<PrideRia.App.Project.clsGroup>();

    /// <summary>
    /// Only stores the arguments and builds the controls. groupFiles and groupChanged are created
    /// in the Load handler, which also selects the group matching groupId and, if that group is
    /// empty, opens the file browser at once. Every other method therefore needs Load to have run.
    /// </summary>
    internal GroupFilesForm(PrideRia.App.Project.clsProject project, short groupId)
    {
        this.project = project;
        initialGroupId = groupId;
        initializing = true;
        InitializeComponent();
        initializing = false;
    }

    private void addButton_Click(object sender, System.EventArgs e)
    {
        BrowseForFiles();
    }

    private void removeButton_Click(object sender, System.EventArgs e)
    {
        RemoveSelectedFiles();
    }

    private void helpButton_Click(object sender, System.EventArgs e)
    {
        // The keyword comes from the help provider, where InitializeComponent stored it for this
        // form.
        System.Windows.Forms.Help.ShowHelp((System.Windows.Forms.Control)this, PrideRia.Services.WinFormSupport.HelpUrl, System.Windows.Forms.HelpNavigator.Topic, (object)helpProvider.GetHelpKeyword((System.Windows.Forms.Control)this));
    }

    private void okButton_Click(object sender, System.EventArgs e)
    {
        try
        {
            // All buttons go dark and the form repaints before the write-back, so neither a second
            // OK nor Cancel can run while groups are being rebuilt.
            addButton.Enabled = false;
            removeButton.Enabled = false;
            cancelButton.Enabled = false;
            okButton.Enabled = false;
            this.Refresh();
            short groupIndex;
            // The wait cursor stays in place until the inner finally disposes the keeper.
            PrideRia.Services.UI.CursorKeeper cursorKeeper = new PrideRia.Services.UI.CursorKeeper(System.Windows.Forms.Cursors.WaitCursor);

            try
            {
                groupIndex = 0;

                // Relies on the project enumerating groups in the same order used to fill
                // groupFiles.
                foreach (PrideRia.App.Project.clsGroup group in project)
                {
                    // Groups that were not edited are skipped and keep the contents the project
                    // already holds. For example, with three groups where only the second received
                    // a file, only groupChanged[1] is true, so only that group is cleared and
                    // refilled.
                    if (groupChanged[(int)groupIndex])
                    {
                        // The group is rebuilt from the edited list instead of diffed.
                        group.Clear();

                        foreach (string fileName in groupFiles[(int)groupIndex])
                        {
                            group.Add(fileName, false);
                        }

                        // A group created in this dialog starts out flagged, so it also marks the
                        // project as changed, even if no files were added to it.
                        project.Changed = true;
                    }

                    groupIndex++;
                }
            }
            finally
            {
                ((System.IDisposable)cursorKeeper).Dispose();
            }

            return;
        }
        catch (System.Exception exception)
        {
            PrideRia.Services.ExceptionHandler.HandleException(exception);
            return;
        }
        finally
        {
            // Runs even after a handled exception, so the dialog always closes with OK.
            DialogResult = System.Windows.Forms.DialogResult.OK;
            // DialogResult is OK at this point, so the FormClosing handler keeps the groups
            // created in this dialog. Cancel and any other close remove them from the project.
            Close();
        }
    }

    private void ShowCurrentGroupFiles()
    {
        // The rebind and the selection loop are drawn once, at EndUpdate.
        fileListBox.BeginUpdate();
        // Clearing first forces a rebind, because the same list instance may be assigned again
        // after it changed.
        fileListBox.DataSource = (object)null;
        fileListBox.DataSource = (object)groupFiles[(int)currentGroupIndex];
        checked
        {
            short index = 0;

            // Every file of the group starts out selected.
            while (unchecked((int)index) < System.Linq.Enumerable.Count<string>((System.Collections.Generic.IEnumerable<string>)groupFiles[(int)currentGroupIndex]))
            {
                // Each selection raises SelectedIndexChanged, whose handler enables Remove. A
                // group with files is therefore shown with all of them ready for deletion. An
                // empty group skips the loop.
                fileListBox.SetSelected((int)index, true);

                unchecked
                {
                    ++index;
                }
            }
        }
        fileListBox.EndUpdate();
    }

    /// <summary>
    /// Changes only the in-memory list, not the list box. Callers must then call
    /// ShowCurrentGroupFiles, as BrowseForFiles does once after the whole batch.
    /// </summary>
    private void AddFile(string fileName)
    {
        bool found = false;

        // Exact, case-sensitive match, so paths differing only in case are both kept.
        foreach (string existing in groupFiles[(int)currentGroupIndex])
        {
            if (existing == fileName)
            {
                found = true;
                break;
            }
        }

        if (!found)
        {
            groupFiles[(int)currentGroupIndex].Add(fileName);
            // Keeps the list in the same order as the sorted list box, so list-box indexes map
            // straight onto list indexes in RemoveSelectedFiles.
            groupFiles[(int)currentGroupIndex].Sort();
            // The flag is set only when a file is really new, so a browse that picks only
            // duplicates leaves the group untouched on OK.
            groupChanged[(int)currentGroupIndex] = true;
        }
    }

    private void RemoveSelectedFiles()
    {
        try
        {
            checked
            {
                fileListBox.BeginUpdate();
                // The list-box count stands in for the list's count; the two match because the
                // list box is bound to that list.
                int index = fileListBox.Items.Count - 1;
                int num = 0;

                // Walks from the end so RemoveAt does not shift the indexes still to be visited.
                while (index >= num)
                {
                    if (fileListBox.GetSelected(index))
                    {
                        // With five files and indexes 1 and 3 selected, the loop visits 4, then 3
                        // (removed), then 2, then 1 (removed), then 0, leaving three files.
                        groupFiles[(int)currentGroupIndex].RemoveAt(index);
                        groupChanged[(int)currentGroupIndex] = true;
                    }

                    --index;
                }

                // Rebinding drops the selection, which is why the finally block disables Remove.
                fileListBox.DataSource = (object)null;
                fileListBox.DataSource = (object)groupFiles[(int)currentGroupIndex];
                fileListBox.EndUpdate();
                return;
            }
        }
        catch (System.Exception exception)
        {
            PrideRia.Services.ExceptionHandler.HandleException(exception);
            return;
        }
        finally
        {
            removeButton.Enabled = false;
            // Any removal attempt counts as a change worth confirming, so OK is enabled.
            okButton.Enabled = true;
        }
    }

    private void BrowseForFiles()
    {
        try
        {
            // Each browse starts in the stored data folder. RestoreDirectory makes the dialog put
            // the process's current directory back afterwards.
            openFileDialog.InitialDirectory = PrideRia.App.Settings.Settings.Instance().DataDir;
            openFileDialog.RestoreDirectory = true;
            openFileDialog.CheckFileExists = true;
            openFileDialog.CheckPathExists = true;
            openFileDialog.Multiselect = true;
            openFileDialog.FileName = string.Empty;
            System.Windows.Forms.DialogResult result = openFileDialog.ShowDialog();

            if (result == System.Windows.Forms.DialogResult.OK)
            {
                // The chosen folder becomes the start folder for the next browse.
                PrideRia.App.Settings.Settings.Instance().DataDir = System.IO.Path.GetDirectoryName(openFileDialog.FileName);
                // With Multiselect on, FileNames holds every chosen path. Each path goes through
                // AddFile, which drops duplicates.
                string[] fileNames = openFileDialog.FileNames;

                foreach (string fileName in fileNames)
                {
                    AddFile(fileName);
                }

                ShowCurrentGroupFiles();
            }

            return;
        }
        catch (System.Exception exception)
        {
            PrideRia.Services.ExceptionHandler.HandleException(exception);
            return;
        }
        finally
        {
            // OK is enabled even when the browse was cancelled or failed.
            okButton.Enabled = true;
            // Remove is enabled only when something is both listed and selected.
            removeButton.Enabled = fileListBox.Items.Count > 0 && fileListBox.SelectedIndex != -1;
        }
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
    /// The extra last combo entry added by Load creates a group through its property dialog. For
    /// example, with groups A and B the extra entry sits at index 2. If the dialog returns OK,
    /// group C is appended to the project at index 2, inserted into the combo at index 2, and the
    /// arrays grow by one with C's slot flagged. SelectedIndex then becomes Items.Count minus 2,
    /// which is 2, so C is selected. If the dialog is cancelled, it becomes 1, so B is selected. In
    /// the list box, the Delete key removes files and the Insert key browses for more.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(GroupFilesForm));
        groupComboBox = new System.Windows.Forms.ComboBox();
        removeButton = new System.Windows.Forms.Button();
        helpButton = new System.Windows.Forms.Button();
        toolTip = new System.Windows.Forms.ToolTip(this.components);
        addButton = new System.Windows.Forms.Button();
        okButton = new System.Windows.Forms.Button();
        openFileDialog = new System.Windows.Forms.OpenFileDialog();
        cancelButton = new System.Windows.Forms.Button();
        helpProvider = new System.Windows.Forms.HelpProvider();
        buttonPanel = new System.Windows.Forms.Panel();
        fileListBox = new System.Windows.Forms.ListBox();
        this.buttonPanel.SuspendLayout();
        this.SuspendLayout();

        groupComboBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        groupComboBox.BackColor = System.Drawing.SystemColors.Window;
        groupComboBox.Cursor = System.Windows.Forms.Cursors.Default;
        groupComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        groupComboBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
        groupComboBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        groupComboBox.ForeColor = System.Drawing.SystemColors.WindowText;
        groupComboBox.Location = new System.Drawing.Point(12, 14);
        groupComboBox.Name = ResourceStrings.GetString(-782355303);
        groupComboBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
        groupComboBox.Size = new System.Drawing.Size(130, 22);
        groupComboBox.TabIndex = 0;
        groupComboBox.SelectedIndexChanged += new System.EventHandler((object sender, System.EventArgs e) =>
        {
            try
            {
                if (!initializing)
                {
                    if ((string)groupComboBox.SelectedItem == Resources2.StringResource320())
                    {
                        PrideRia.App.Project.clsGroup newGroup = project.NewGroup();

                        if (newGroup.ShowProperties(this) == System.Windows.Forms.DialogResult.OK)
                        {
                            project.AddGroup(newGroup);
                            addedGroups.Add(newGroup);
                            System.Array.Resize<System.Collections.Generic.List<string>>(ref groupFiles, project.GroupCount);
                            System.Array.Resize<bool>(ref groupChanged, project.GroupCount);
                            groupFiles[checked(project.GroupCount - 1)] = new System.Collections.Generic.List<string>();
                            groupChanged[checked(project.GroupCount - 1)] = true;
                            groupComboBox.Items.Insert(groupComboBox.SelectedIndex, (object)newGroup.Name);
                        }

                        groupComboBox.SelectedIndex = System.Math.Max(0, checked(groupComboBox.Items.Count - 2));
                    }

                    currentGroupIndex = (short)groupComboBox.SelectedIndex;
                    ShowCurrentGroupFiles();
                }
            }
            catch (System.Exception exception)
            {
                PrideRia.Services.ExceptionHandler.HandleException(exception);
            }
        });

        removeButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        removeButton.BackColor = System.Drawing.SystemColors.Control;
        removeButton.Cursor = System.Windows.Forms.Cursors.Default;
        removeButton.Enabled = false;
        removeButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
        removeButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        removeButton.ForeColor = System.Drawing.SystemColors.ControlText;
        removeButton.Location = new System.Drawing.Point(228, 14);
        removeButton.Name = ResourceStrings.GetString(-782351996);
        removeButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
        removeButton.Size = new System.Drawing.Size(74, 22);
        removeButton.TabIndex = 2;
        removeButton.Text = ResourceStrings.GetString(-782351980);
        removeButton.UseVisualStyleBackColor = false;
        removeButton.Click += new System.EventHandler(removeButton_Click);

        helpButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        helpButton.BackColor = System.Drawing.SystemColors.Control;
        helpButton.Cursor = System.Windows.Forms.Cursors.Default;
        helpButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
        helpButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        helpButton.ForeColor = System.Drawing.SystemColors.ControlText;
        helpButton.Location = new System.Drawing.Point(468, 14);
        helpButton.Name = ResourceStrings.GetString(-782349004);
        helpButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
        helpButton.Size = new System.Drawing.Size(74, 22);
        helpButton.TabIndex = 5;
        helpButton.Text = ResourceStrings.GetString(-782348986);
        helpButton.UseVisualStyleBackColor = false;
        helpButton.Click += new System.EventHandler(helpButton_Click);

        addButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        addButton.BackColor = System.Drawing.SystemColors.Control;
        addButton.Cursor = System.Windows.Forms.Cursors.Default;
        addButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
        addButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        addButton.ForeColor = System.Drawing.SystemColors.ControlText;
        addButton.Location = new System.Drawing.Point(148, 14);
        addButton.Name = ResourceStrings.GetString(-782349754);
        addButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
        addButton.Size = new System.Drawing.Size(74, 22);
        addButton.TabIndex = 1;
        addButton.Text = ResourceStrings.GetString(-782349749);
        addButton.UseVisualStyleBackColor = false;
        addButton.Click += new System.EventHandler(addButton_Click);

        okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        okButton.BackColor = System.Drawing.SystemColors.Control;
        okButton.Cursor = System.Windows.Forms.Cursors.Default;
        okButton.Enabled = false;
        okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
        okButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        okButton.ForeColor = System.Drawing.SystemColors.ControlText;
        okButton.Location = new System.Drawing.Point(308, 14);
        okButton.Name = ResourceStrings.GetString(-782348493);
        okButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
        okButton.Size = new System.Drawing.Size(74, 22);
        okButton.TabIndex = 3;
        okButton.Text = ResourceStrings.GetString(-782355288);
        okButton.UseVisualStyleBackColor = false;
        okButton.Click += new System.EventHandler(okButton_Click);

        openFileDialog.DefaultExt = ResourceStrings.GetString(-782351597);
        openFileDialog.Filter = ResourceStrings.GetString(-782355269);
        openFileDialog.Title = ResourceStrings.GetString(-782351803);

        cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        cancelButton.BackColor = System.Drawing.SystemColors.Control;
        cancelButton.Cursor = System.Windows.Forms.Cursors.Default;
        cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
        cancelButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        cancelButton.ForeColor = System.Drawing.SystemColors.ControlText;
        cancelButton.Location = new System.Drawing.Point(388, 14);
        cancelButton.Name = ResourceStrings.GetString(-782348982);
        cancelButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
        cancelButton.Size = new System.Drawing.Size(74, 22);
        cancelButton.TabIndex = 4;
        cancelButton.Text = ResourceStrings.GetString(-782348966);
        cancelButton.UseVisualStyleBackColor = false;
        cancelButton.Click += new System.EventHandler((object sender, System.EventArgs e) =>
        {
            try
            {
                if (addedGroups.Count > 0)
                {
                    foreach (PrideRia.App.Project.clsGroup item in addedGroups)
                    {
                        project.RemoveGroup(item);
                    }

                    addedGroups.Clear();
                }

                DialogResult = System.Windows.Forms.DialogResult.Cancel;
                Close();
            }
            catch (System.Exception exception)
            {
                PrideRia.Services.ExceptionHandler.HandleException(exception);
            }
        });

        helpProvider.HelpNamespace = ResourceStrings.GetString(-782348361);

        buttonPanel.Controls.Add(this.groupComboBox);
        buttonPanel.Controls.Add(this.removeButton);
        buttonPanel.Controls.Add(this.addButton);
        buttonPanel.Controls.Add(this.helpButton);
        buttonPanel.Controls.Add(this.okButton);
        buttonPanel.Controls.Add(this.cancelButton);
        buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
        buttonPanel.Location = new System.Drawing.Point(0, 174);
        buttonPanel.Name = ResourceStrings.GetString(-782348498);
        buttonPanel.Size = new System.Drawing.Size(554, 50);
        buttonPanel.TabIndex = 1;

        fileListBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        fileListBox.BackColor = System.Drawing.SystemColors.Window;
        fileListBox.Cursor = System.Windows.Forms.Cursors.Default;
        fileListBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        fileListBox.ForeColor = System.Drawing.SystemColors.WindowText;
        fileListBox.ItemHeight = 14;
        fileListBox.Location = new System.Drawing.Point(0, 0);
        fileListBox.Name = ResourceStrings.GetString(-782351789);
        fileListBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
        fileListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
        fileListBox.Size = new System.Drawing.Size(554, 172);
        fileListBox.Sorted = true;
        fileListBox.TabIndex = 0;
        fileListBox.SelectedIndexChanged += new System.EventHandler((object sender, System.EventArgs e) =>
        {
            if (!initializing)
            {
                removeButton.Enabled = fileListBox.Items.Count > 0 && fileListBox.SelectedIndex != -1;
            }
        });
        fileListBox.KeyDown += new System.Windows.Forms.KeyEventHandler((object sender, System.Windows.Forms.KeyEventArgs e) =>
        {
            try
            {
                if (e.KeyCode == System.Windows.Forms.Keys.Delete)
                {
                    RemoveSelectedFiles();
                    e.Handled = true;
                }
                else if (e.KeyCode == System.Windows.Forms.Keys.Insert)
                {
                    BrowseForFiles();
                    e.Handled = true;
                }
                else
                {
                    e.Handled = false;
                }
            }
            catch (System.Exception exception)
            {
                PrideRia.Services.ExceptionHandler.HandleException(exception);
            }
        });

        this.AcceptButton = (System.Windows.Forms.IButtonControl)okButton;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 14f);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = (System.Windows.Forms.IButtonControl)cancelButton;
        this.ClientSize = new System.Drawing.Size(554, 224);
        this.Controls.Add(this.buttonPanel);
        this.Controls.Add(this.fileListBox);
        this.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        helpProvider.SetHelpKeyword((System.Windows.Forms.Control)this, ResourceStrings.GetString(-782355419));
        helpProvider.SetHelpNavigator((System.Windows.Forms.Control)this, System.Windows.Forms.HelpNavigator.Topic);
        this.Icon = (System.Drawing.Icon)componentResourceManager.GetObject(ResourceStrings.GetString(-782348694));
        this.Name = ResourceStrings.GetString(-782355390);
        helpProvider.SetShowHelp((System.Windows.Forms.Control)this, true);
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = ResourceStrings.GetString(-782355362);
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler((object sender, System.Windows.Forms.FormClosingEventArgs e) =>
        {
            if (DialogResult != System.Windows.Forms.DialogResult.OK)
            {
                foreach (PrideRia.App.Project.clsGroup item in addedGroups)
                {
                    project.RemoveGroup(item);
                }
            }

            project = null;
            this.addedGroups.Clear();
        });
        this.Load += new System.EventHandler((object sender, System.EventArgs e) =>
        {
            try
            {
                groupFiles = new System.Collections.Generic.List<string>[checked(project.GroupCount - 1 + 1)];
                groupChanged = new bool[checked(project.GroupCount - 1 + 1)];
                short index = 0;

                foreach (PrideRia.App.Project.clsGroup group in project)
                {
                    groupFiles[(int)index] = new System.Collections.Generic.List<string>();

                    foreach (PrideRia.Domain.clsParams parameters in group)
                    {
                        groupFiles[(int)index].Add(parameters.FileName);
                    }

                    groupFiles[(int)index].Sort();
                    groupChanged[(int)index] = false;
                    groupComboBox.Items.Add((object)group.Name);

                    if (group.ID == initialGroupId)
                    {
                        currentGroupIndex = index;
                        groupComboBox.SelectedIndex = (int)index;
                    }

                    index++;
                }

                if (groupComboBox.SelectedIndex == -1)
                {
                    groupComboBox.SelectedIndex = 0;
                    currentGroupIndex = 0;
                }

                groupComboBox.Items.Add((object)Resources2.StringResource320());
                ShowCurrentGroupFiles();

                if (System.Linq.Enumerable.Count<string>((System.Collections.Generic.IEnumerable<string>)groupFiles[(int)currentGroupIndex]) == 0)
                {
                    addButton_Click(addButton, new System.EventArgs());
                }
            }
            catch (System.Exception exception)
            {
                PrideRia.Services.ExceptionHandler.HandleException(exception);
            }
        });
        this.buttonPanel.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
