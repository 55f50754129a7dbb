/*
 * Shows a dialog in which the user builds and orders a list of files to concatenate with a master
 * audio file. All list state is held by a Concatter created from that master file. The list box is
 * only a view that is rebuilt from Concatter.FileNames after each change. The Add, Remove, Up and
 * Down handlers call the matching Concatter method, refresh the list and then re-enable the
 * buttons for the current selection. OK closes the dialog only when Concatenate succeeds, after
 * which GetNewName returns the name of the created file.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PrideRia.Services;
using IxvoRix;

/// <summary>
/// Dialog to select, order and concatenate measurement files with a master file
/// </summary>
internal sealed class ConcatenateForm : Form
{
    /// <summary>
    /// The list box indices match the positions in this object, because RefreshList rebuilds the
    /// list in FileNames order.
    /// </summary>
    private Concatter concatter;
    private IContainer components;
    private Button buttonHelp;
    private Button buttonCancel;
    private Button buttonOk;
    private Button buttonAdd;
    private Button buttonRemove;
    private ListBox listBoxFiles;
    private HelpProvider helpProvider;
    private Button buttonUp;
    private Button buttonDown;

    /// <summary>
    /// Create a new dialog that works with a master file
    /// </summary>
    /// <param name="af"></param>
    internal ConcatenateForm(AudioFile af)
    {
        // The list is empty until OnShown calls RefreshAll.
        concatter = new Concatter(af);
        InitializeComponent();
    }

    /// <summary>
    /// Name of the file created by the concatenation
    /// </summary>
    /// <returns></returns>
    internal string GetNewName()
    {
        return concatter.NewName;
    }

    private void OnAddClick(object sender, EventArgs e)
    {
        try
        {
            // When AddFiles returns false, the list and the buttons are left as they are.
            if (concatter.AddFiles())
            {
                RefreshAll();
            }
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    private void OnRemoveClick(object sender, EventArgs e)
    {
        try
        {
            // Multi-extended selection allows several rows, so every selected index is copied into
            // an array before RemoveFiles runs.
            int[] indices = new int[listBoxFiles.SelectedItems.Count];
            listBoxFiles.SelectedIndices.CopyTo(indices, 0);
            concatter.RemoveFiles(indices);
            // Rebuilding the list clears the selection, so UpdateButtons disables Remove, Up and
            // Down.
            RefreshAll();
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    private void OnMoveUpClick(object sender, EventArgs e)
    {
        try
        {
            // With several rows selected, only the lowest selected index is moved.
            int index = listBoxFiles.SelectedIndex;
            concatter.MoveUp(index);
            RefreshList();
            // The moved item now sits one row higher, for example index 3 becomes 2. Index 0 stays
            // at 0.
            if (index > 0)
            {
                index--;
            }
            // RefreshList cleared the selection, so the moved item is selected again.
            listBoxFiles.SelectedIndex = index;
            // Setting SelectedIndex in code does not raise the Click event that OnListClick
            // handles, so the buttons are updated here.
            UpdateButtons();
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    private void OnMoveDownClick(object sender, EventArgs e)
    {
        try
        {
            int index = listBoxFiles.SelectedIndex;
            concatter.MoveDown(index);
            RefreshList();
            // The new count is used, so with 4 items index 2 becomes 3, while the last row (3)
            // stays at 3.
            if (index < listBoxFiles.Items.Count - 1)
            {
                index++;
            }
            listBoxFiles.SelectedIndex = index;
            UpdateButtons();
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    private void OnOkClick(object sender, EventArgs e)
    {
        try
        {
            // When Concatenate returns false, the dialog stays open.
            if (concatter.Concatenate())
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    private void OnCancelClick(object sender, EventArgs e)
    {
        DialogResult = DialogResult.Cancel;
        Close();
    }

    private void OnHelpClick(object sender, EventArgs e)
    {
        Help.ShowHelp(this, WinFormSupport.HelpUrl, HelpNavigator.Topic, helpProvider.GetHelpKeyword(this));
    }

    private void OnListClick(object sender, EventArgs e)
    {
        UpdateButtons();
    }

    private void OnShown(object sender, EventArgs e)
    {
        try
        {
            RefreshAll();
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Refresh the file list and the button states
    /// </summary>
    private void RefreshAll()
    {
        RefreshList();
        UpdateButtons();
    }

    /// <summary>
    /// Fill the list box with the current file names
    /// </summary>
    private void RefreshList()
    {
        // BeginUpdate and EndUpdate suppress repainting while the items are replaced.
        listBoxFiles.BeginUpdate();
        listBoxFiles.Items.Clear();
        ListBox.ObjectCollection items = listBoxFiles.Items;
        object[] names = concatter.FileNames;
        items.AddRange(names);
        listBoxFiles.EndUpdate();
    }

    /// <summary>
    /// Enable the buttons that apply to the current list and selection
    /// </summary>
    private void UpdateButtons()
    {
        // OK requires at least one file. Up requires a row other than the first. Down requires a
        // selection that is not the last row; with 3 items and row 2 selected, Up is enabled and
        // Down is disabled.
        buttonOk.Enabled = listBoxFiles.Items.Count > 0;
        buttonRemove.Enabled = listBoxFiles.SelectedIndices.Count > 0;
        buttonUp.Enabled = listBoxFiles.SelectedIndex > 0;
        buttonDown.Enabled = listBoxFiles.SelectedIndex > -1 && listBoxFiles.SelectedIndex < listBoxFiles.Items.Count - 1;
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
    /// Creates and lays out the controls and wires the handlers. Remove, Up and Down start
    /// disabled. OK and Cancel are bound to Enter and Esc.
    /// </summary>
    private void InitializeComponent()
    {
        ComponentResourceManager resources = new ComponentResourceManager(typeof(ConcatenateForm));
        buttonHelp = new Button();
        buttonCancel = new Button();
        buttonOk = new Button();
        buttonAdd = new Button();
        buttonRemove = new Button();
        listBoxFiles = new ListBox();
        helpProvider = new HelpProvider();
        buttonUp = new Button();
        buttonDown = new Button();
        this.SuspendLayout();
        // 
        // buttonHelp
        // 
        buttonHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        buttonHelp.Location = new Point(439, 251);
        buttonHelp.Name = ResourceStrings.GetString(-782349004);
        buttonHelp.Size = new Size(75, 23);
        buttonHelp.TabIndex = 7;
        buttonHelp.Text = ResourceStrings.GetString(-782348986);
        buttonHelp.UseVisualStyleBackColor = true;
        buttonHelp.Click += new EventHandler(OnHelpClick);
        // 
        // buttonCancel
        // 
        buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        buttonCancel.DialogResult = DialogResult.Cancel;
        buttonCancel.Location = new Point(358, 251);
        buttonCancel.Name = ResourceStrings.GetString(-782348982);
        buttonCancel.Size = new Size(75, 23);
        buttonCancel.TabIndex = 6;
        buttonCancel.Text = ResourceStrings.GetString(-782348966);
        buttonCancel.UseVisualStyleBackColor = true;
        buttonCancel.Click += new EventHandler(OnCancelClick);
        // 
        // buttonOk
        // 
        buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        buttonOk.Location = new Point(277, 251);
        buttonOk.Name = ResourceStrings.GetString(-782344450);
        buttonOk.Size = new Size(75, 23);
        buttonOk.TabIndex = 5;
        buttonOk.Text = ResourceStrings.GetString(-782348473);
        buttonOk.UseVisualStyleBackColor = true;
        buttonOk.Click += new EventHandler(OnOkClick);
        // 
        // buttonAdd
        // 
        buttonAdd.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        buttonAdd.Location = new Point(12, 251);
        buttonAdd.Name = ResourceStrings.GetString(-782349754);
        buttonAdd.Size = new Size(75, 23);
        buttonAdd.TabIndex = 3;
        buttonAdd.Text = ResourceStrings.GetString(-782349749);
        buttonAdd.UseVisualStyleBackColor = true;
        buttonAdd.Click += new EventHandler(OnAddClick);
        // 
        // buttonRemove
        // 
        buttonRemove.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        buttonRemove.Enabled = false;
        buttonRemove.Location = new Point(93, 251);
        buttonRemove.Name = ResourceStrings.GetString(-782351996);
        buttonRemove.Size = new Size(75, 23);
        buttonRemove.TabIndex = 4;
        buttonRemove.Text = ResourceStrings.GetString(-782351980);
        buttonRemove.UseVisualStyleBackColor = true;
        buttonRemove.Click += new EventHandler(OnRemoveClick);
        // 
        // listBoxFiles
        // 
        listBoxFiles.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        listBoxFiles.FormattingEnabled = true;
        listBoxFiles.IntegralHeight = false;
        listBoxFiles.Location = new Point(12, 12);
        listBoxFiles.Name = ResourceStrings.GetString(-782351789);
        listBoxFiles.SelectionMode = SelectionMode.MultiExtended;
        listBoxFiles.Size = new Size(442, 225);
        listBoxFiles.TabIndex = 0;
        listBoxFiles.Click += new EventHandler(OnListClick);
        // 
        // helpProvider
        // 
        helpProvider.HelpNamespace = ResourceStrings.GetString(-782344702);
        // 
        // buttonUp
        // 
        buttonUp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        buttonUp.AutoSize = true;
        buttonUp.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        buttonUp.BackgroundImageLayout = ImageLayout.Center;
        buttonUp.Enabled = false;
        buttonUp.Image = (Image)Resources2.BitmapResource10();
        buttonUp.Location = new Point(460, 12);
        buttonUp.Name = ResourceStrings.GetString(-782344686);
        buttonUp.Size = new Size(54, 54);
        buttonUp.TabIndex = 1;
        buttonUp.UseVisualStyleBackColor = true;
        buttonUp.Click += new EventHandler(OnMoveUpClick);
        // 
        // buttonDown
        // 
        buttonDown.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        buttonDown.AutoSize = true;
        buttonDown.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        buttonDown.Enabled = false;
        buttonDown.Image = (Image)Resources2.BitmapResource09();
        buttonDown.Location = new Point(460, 183);
        buttonDown.Name = ResourceStrings.GetString(-782344666);
        buttonDown.Size = new Size(54, 54);
        buttonDown.TabIndex = 2;
        buttonDown.UseVisualStyleBackColor = true;
        buttonDown.Click += new EventHandler(OnMoveDownClick);
        // 
        // ConcatenateForm
        // 
        AcceptButton = buttonOk;
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        CancelButton = buttonCancel;
        ClientSize = new Size(526, 286);
        this.Controls.Add(buttonDown);
        this.Controls.Add(buttonUp);
        this.Controls.Add(listBoxFiles);
        this.Controls.Add(buttonRemove);
        this.Controls.Add(buttonAdd);
        this.Controls.Add(buttonOk);
        this.Controls.Add(buttonCancel);
        this.Controls.Add(buttonHelp);
        helpProvider.SetHelpKeyword(this, ResourceStrings.GetString(-782344664));
        helpProvider.SetHelpNavigator(this, HelpNavigator.Topic);
        Icon = (Icon)resources.GetObject(ResourceStrings.GetString(-782348694));
        this.Name = ResourceStrings.GetString(-782344618);
        helpProvider.SetShowHelp(this, true);
        StartPosition = FormStartPosition.CenterScreen;
        this.Text = ResourceStrings.GetString(-782344605);
        Shown += new EventHandler(OnShown);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
