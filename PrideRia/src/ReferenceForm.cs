/*
 * A modal dialog that edits the reference setting held by a project's reference object: none, a
 * file, a group, or user-entered values for each filter. The constructor takes the project and its
 * reference and fills the group combo. Load builds the value grid, fills the preset list and
 * copies the reference into the controls; Shown then picks the group and sets the caption. Presets
 * are 40-slot strings joined by a separator, either built from weighting tables or kept in a
 * settings list. OK writes the chosen mode back to the reference and resets the project's group
 * flags.
 */
#pragma warning disable 1591

using System.ComponentModel;

internal sealed class ReferenceForm : System.Windows.Forms.Form
{
    private PrideRia.App.Project.clsProject ClsProject;
    /// <summary>
    /// Taken from the project and possibly null at construction; Load replaces a null with a fresh
    /// instance before any control reads it.
    /// </summary>
    private PrideRia.App.Project.clsReference ClsReference;
    /// <summary>
    /// True only while InitializeComponent runs. RefClick and the preset-selection handler ignore
    /// events while it is set.
    /// </summary>
    private bool _loadingData;
    private IContainer components;
    internal System.Windows.Forms.Label fileLabel;
    internal System.Windows.Forms.Label titleLabel;
    internal System.Windows.Forms.Label userLabel;
    internal System.Windows.Forms.Label groupLabel;
    public System.Windows.Forms.Button browseButton;
    public System.Windows.Forms.ComboBox groupCombo;
    internal System.Windows.Forms.DataGridViewTextBoxColumn valueColumn;
    internal System.Windows.Forms.DataGridView filterGrid;
    public System.Windows.Forms.TextBox fileNameBox;
    public System.Windows.Forms.Button helpButton;
    public System.Windows.Forms.ToolTip toolTip;
    public System.Windows.Forms.Button okButton;
    public System.Windows.Forms.Button cancelButton;
    public System.Windows.Forms.GroupBox presetGroup;
    public System.Windows.Forms.Button savePresetButton;
    public System.Windows.Forms.Button deletePresetButton;
    public System.Windows.Forms.ListBox presetList;
    internal System.Windows.Forms.HelpProvider helpProvider;
    public System.Windows.Forms.RadioButton noneOption;
    public System.Windows.Forms.RadioButton userOption;
    public System.Windows.Forms.RadioButton groupOption;
    public System.Windows.Forms.RadioButton fileOption;
    /// <summary>
    /// Persistent store of user presets, keyed by name, each value a joined 40-slot string as built
    /// in cmdSaveRef_Click.
    /// </summary>
    private SettingsList _userReferences = new SettingsList(ResourceStrings.GetString(-782363007));

    internal ReferenceForm(PrideRia.App.Project.clsProject a)
    {
        // Raising the flag around InitializeComponent mutes the radio and list handlers while
        // controls are being created.
        _loadingData = true;
        InitializeComponent();
        _loadingData = false;
        ClsProject = a;
        ClsReference = a.Reference;          
        // Shown later casts every combo item to clsGroup, so the project must fill the combo only
        // with such objects.
        a.FillGroupCombo(groupCombo);
    }

    /// <summary>
    /// Order matters: rows must exist before values are written into them, and the radio is checked
    /// last. It is checked while _loadingData is already false, so RefClick runs and sets the
    /// section colours and enabled state.
    /// </summary>
    private void frmReference_Load(object a, System.EventArgs b)
    {
        if (ClsReference == null)
        {
            ClsReference = new PrideRia.App.Project.clsReference(null);
        }
                 
        // Creates the 41 rows; the index arithmetic below fails if this has not run first.
        InitializeUserTable();
        iLoadReferences();
        fileNameBox.Text = ClsReference.FileName;
        
        // FilterIds from A to C map straight to grid row (int)id - 1.
        for (IxvoRix.FilterId i = IxvoRix.FilterId.A; i <= IxvoRix.FilterId.C; i++)
        {
            filterGrid.Rows[(int)i - 1].Cells[0].Value = ClsReference.GetRefValue(i);
        }

        // The second range is shifted by two rows. For example, a FilterId of value 14 goes to row
        // 11.
        for (IxvoRix.FilterId i = IxvoRix.FilterId.dBA; i <= IxvoRix.FilterId.dB3; i++)
        {
            filterGrid.Rows[(int)i - 3].Cells[0].Value = ClsReference.GetRefValue(i);
        }

        // Setting Checked raises CheckedChanged, which runs RefClick. An unlisted type leaves
        // every option unchecked.
        switch (ClsReference.ReferenceType)
        {
            case PrideRia.App.Project.clsReference.RefType.REF_NONE:
                noneOption.Checked = true;
                break;
            case PrideRia.App.Project.clsReference.RefType.REF_FILE:
                fileOption.Checked = true;
                break;
            case PrideRia.App.Project.clsReference.RefType.REF_GROUP:
                groupOption.Checked = true;
                break;
            case PrideRia.App.Project.clsReference.RefType.REF_USER:
                userOption.Checked = true;
                break;
        }
    }

    /// <summary>
    /// Runs after Load, so the option chosen from the reference type is already checked.
    /// </summary>
    private void frmReference_Shown(object a, System.EventArgs b)
    {
        if (groupOption.Checked == true)
        {
            // Matches by ID rather than by object identity, because the combo holds the project's
            // group objects, not the reference's.
            foreach (PrideRia.App.Project.clsGroup m in groupCombo.Items)
            {
                if (m.ID == ClsReference.GroupID)
                {
                    groupCombo.SelectedItem = m;
                }
            }
        }
        
        // Falls back to the first group when none matched or group mode is off. This gives OK in
        // group mode a selected item, provided the combo has at least one entry.
        if (groupCombo.SelectedIndex == -1)
        {
            groupCombo.SelectedIndex = 0;
        }

        RefText();
    }
    
    /// <summary>
    /// Only the branch of the checked option writes to the reference. Whatever happens, the dialog
    /// closes in the finally block.
    /// </summary>
    private void cmdOK_Click(object a, System.EventArgs b)
    {
        try
        {
            if (noneOption.Checked == true)
            {
                ClsReference.ReferenceType = PrideRia.App.Project.clsReference.RefType.REF_NONE;
            }
            else if (fileOption.Checked == true)
            {
                ClsReference.FileName = fileNameBox.Text;
            }
            else if (groupOption.Checked == true)
            {
                ClsReference.ReferenceType = PrideRia.App.Project.clsReference.RefType.REF_GROUP;
                ClsReference.GroupID = ((PrideRia.App.Project.clsGroup)groupCombo.SelectedItem).ID;
            }
            else if (userOption.Checked == true)
            {
                ClsReference.ReferenceType = PrideRia.App.Project.clsReference.RefType.REF_USER;
                // Each grid cell is parsed, with the reference's current value passed as the
                // second argument so the parser has a fallback. The same row offsets as in Load
                // are used.
                for (IxvoRix.FilterId p = IxvoRix.FilterId.A; p <= IxvoRix.FilterId.C; p++)
                {
                    float oldValue = ClsReference.GetRefValue(p);
                    float newValue = PrideRia.Services.UI.InputParser.UIParseFloat(filterGrid.Rows[(int)p - 1].Cells[0].Value.ToString(), oldValue);
                    ClsReference.SetRefValue(p, newValue);
                }
                for (IxvoRix.FilterId i = IxvoRix.FilterId.dBA; i <= IxvoRix.FilterId.dB3; i++)
                {
                    float oldValue = ClsReference.GetRefValue(i);
                    float newValue = PrideRia.Services.UI.InputParser.UIParseFloat(filterGrid.Rows[(int)i - 3].Cells[0].Value.ToString(), oldValue);
                    ClsReference.SetRefValue(i, newValue);
                }
            }
            // Called whichever option was chosen, once the reference has been updated.
            ClsProject.ResetGroupFlags();
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }
        catch (System.Exception ex)
        {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
        finally
        {
            // Closes even when an exception was handled above. In that case the OK result has not
            // been set.
            Close();
        }
    }

    /// <summary>
    /// The cancel button's own DialogResult and the form's CancelButton also make Esc end up here.
    /// </summary>
    private void cmdCancel_Click(object a, System.EventArgs b)
    {
        DialogResult = System.Windows.Forms.DialogResult.Cancel;
        Close();
    }

    private void cmdHelp_Click(object a, System.EventArgs b)
    {
        // The topic keyword is the one registered for this form in InitializeComponent.
        System.Windows.Forms.Help.ShowHelp(this, PrideRia.Services.WinFormSupport.HelpUrl, System.Windows.Forms.HelpNavigator.Topic, helpProvider.GetHelpKeyword(this));
    }

    private void cmdOpen_Click(object a, System.EventArgs e)
    {
        try
        {
            string fName = PrideRia.Services.PathUtil.FileOpenDialog(Resources2.StringResource381(), ResourceStrings.GetString(-782351591));
            // A cancelled or empty dialog result fails File.Exists, so the current text is kept.
            if (System.IO.File.Exists(fName) == true)
            {
                fileNameBox.Text = fName;
            }
        }
        catch (System.Exception ex)
        {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Serialises the current grid into one preset string and adds it to the user store, then
    /// rebuilds the list.
    /// </summary>
    private void cmdSaveRef_Click(object a, System.EventArgs b)
    {
        try
        {
            // The array always has 40 slots. Slots not written stay null, and string.Join renders
            // them as empty, so the result always has 40 parts.
            string[] refData = new string[40];
            for (IxvoRix.FilterId i = IxvoRix.FilterId.A; i <= IxvoRix.FilterId.C; i++)
            {
                refData[(int)i - 1] = filterGrid.Rows[(int)i - 1].Cells[0].Value.ToString();
            }
            for (IxvoRix.FilterId i = IxvoRix.FilterId.dBA; i <= IxvoRix.FilterId.dB3; i++)
            {
                // The string slot is one lower than the grid row for this range. For example, a
                // FilterId of value 14 is read from row 11 and stored in slot 10.
                refData[(int)i - 4] = filterGrid.Rows[(int)i - 3].Cells[0].Value.ToString();
            }

            // The separator used here must match the ';' that the selection handler splits on, or
            // loaded presets fail its length check.
            _userReferences.AddFromInput(string.Join(ResourceStrings.GetString(-782363528), refData));

            // Rebuilding the list clears the selection, so the new entry is not selected.
            iLoadReferences();
        }
        catch (System.Exception ex)
        {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    private void cmdDeleteRef_Click(object a, System.EventArgs b)
    {
        try
        {
            // Removes by the displayed text. With nothing selected, SelectedItem is null and the
            // exception goes to the shared handler.
            _userReferences.Remove(presetList.SelectedItem.ToString());
            iLoadReferences();
        }
        catch (System.Exception ex)
        {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Copies the selected preset into the grid. System presets come from iGetSystemRef and user
    /// presets from the settings store.
    /// </summary>
    private void lvwFilters_SelectedIndexChanged(object a, System.EventArgs e)
    {
        try
        {
            // Also reached when iLoadReferences resets the selection to -1, so rebuilding the list
            // never overwrites the grid.
            if ((presetList.SelectedIndex == -1))
            {
                return;
            }

            if (_loadingData == false)
            {
                // Delete is enabled again only for user presets; the six built-in entries cannot
                // be removed here.
                deletePresetButton.Enabled = false;
                if (presetList.SelectedItem.ToString() != string.Empty)
                {
                    string refData;
                    // Indices 0 to 5 are the built-ins added first by iLoadReferences, in the same
                    // order as the cases of iGetSystemRef.
                    if (presetList.SelectedIndex < 6)
                    {
                        // system reference
                        refData = iGetSystemRef((ushort)(presetList.SelectedIndex));
                    }
                    else
                    {
                        // user reference
                        refData = _userReferences.GetValueByName(presetList.SelectedItem.ToString());
                        // A missing or empty stored value is replaced by 40 repeats of a resource
                        // string rather than left null, so Split has a string to work on.
                        if (string.IsNullOrEmpty(refData))
                        {
                            for (ushort i = 1; i <= 40; i++)
                            {
                                refData += ResourceStrings.GetString(-782313341);
                            }
                        }
                        deletePresetButton.Enabled = true;
                    }
                    var valueArray = refData.Split(';');
                    // Strings with fewer than 40 parts leave the grid unchanged.
                    if (valueArray.Length >= 40)
                    {
                        for (IxvoRix.FilterId i = IxvoRix.FilterId.A; i <= IxvoRix.FilterId.C; i++)
                        {
                            filterGrid.Rows[(int)i - 1].Cells[0].Value = valueArray[(int)i - 1];
                        }
                        for (IxvoRix.FilterId i = IxvoRix.FilterId.dBA; i <= IxvoRix.FilterId.dB3; i++)
                        {
                            // Reverses the save mapping: slot (int)id - 4 goes back to row (int)id
                            // - 3.
                            filterGrid.Rows[(int)i - 3].Cells[0].Value = valueArray[(int)i - 4];
                        }
                    }
                }
            }
        }
        catch (System.Exception ex)
        {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Rebuilds the preset list: six fixed entries first, then the user preset names. The
    /// selection-handler index test depends on this order.
    /// </summary>
    private void iLoadReferences()
    {
        try
        {
            presetList.BeginUpdate();

            presetList.Items.Clear();

            presetList.Items.Add(ResourceStrings.GetString(-782342350));
            presetList.Items.Add(ResourceStrings.GetString(-782313336));
            presetList.Items.Add(ResourceStrings.GetString(-782313311));
            presetList.Items.Add(ResourceStrings.GetString(-782313281));
            presetList.Items.Add(ResourceStrings.GetString(-782313260));
            presetList.Items.Add(ResourceStrings.GetString(-782313246));

            var userNames = _userReferences.GetSettingValues();

            foreach (var name in userNames)
            {
                presetList.Items.Add(name);
            }
            // Clears the selection. The handler this fires returns at once because the index is
            // -1.
            presetList.SelectedIndex = -1;

            presetList.EndUpdate();
        }
        catch (System.Exception ex)
        {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Builds a built-in preset string. Cases 0 to 5 are A weighting, its negation, C weighting,
    /// its negation, the dB3 table, and its negation. Any other index returns an empty string.
    /// </summary>
    private string iGetSystemRef(ushort sysRef)
    {
        var refData = string.Empty;
        switch (sysRef)
        {
            case 0:
                {
                    for (IxvoRix.FilterId i = IxvoRix.FilterId.A; i <= IxvoRix.FilterId.C; i++)
                    {
                        // Each value is formatted and followed by the separator, so the string
                        // ends with one. Split then yields an extra empty last part.
                        refData = refData + PrideRia.Domain.Parameters.Weights.AWeighting(i).ToString(ResourceStrings.GetString(-782349498)) + ResourceStrings.GetString(-782363528);
                    }
                    for (IxvoRix.FilterId i = IxvoRix.FilterId.dBA; i <= IxvoRix.FilterId.dB3; i++)
                    {
                        refData = refData + PrideRia.Domain.Parameters.Weights.AWeighting(i).ToString(ResourceStrings.GetString(-782349498)) + ResourceStrings.GetString(-782363528);
                    }
                    break;
                }
            case 1:
                {
                    for (IxvoRix.FilterId i = IxvoRix.FilterId.A; i <= IxvoRix.FilterId.C; i++)
                    {
                        // Negated table. For example, a table value of 1.5 is written as -1.5.
                        refData = refData + (-PrideRia.Domain.Parameters.Weights.AWeighting(i)).ToString(ResourceStrings.GetString(-782349498)) + ResourceStrings.GetString(-782363528);
                    }
                    for (IxvoRix.FilterId i = IxvoRix.FilterId.dBA; i <= IxvoRix.FilterId.dB3; i++)
                    {
                        refData = refData + (-PrideRia.Domain.Parameters.Weights.AWeighting(i)).ToString(ResourceStrings.GetString(-782349498)) + ResourceStrings.GetString(-782363528);
                    }
                    break;
                }
            case 2:
                {
                    for (IxvoRix.FilterId i = IxvoRix.FilterId.A; i <= IxvoRix.FilterId.C; i++)
                    {
                        refData = refData + PrideRia.Domain.Parameters.Weights.CWeighting(i).ToString(ResourceStrings.GetString(-782349498)) + ResourceStrings.GetString(-782363528);
                    }
                    for (IxvoRix.FilterId i = IxvoRix.FilterId.dBA; i <= IxvoRix.FilterId.dB3; i++)
                    {
                        refData = refData + PrideRia.Domain.Parameters.Weights.CWeighting(i).ToString(ResourceStrings.GetString(-782349498)) + ResourceStrings.GetString(-782363528);
                    }
                    break;
                }
            case 3:
                {
                    for (IxvoRix.FilterId i = IxvoRix.FilterId.A; i <= IxvoRix.FilterId.C; i++)
                    {
                        refData = refData + (-PrideRia.Domain.Parameters.Weights.CWeighting(i)).ToString(ResourceStrings.GetString(-782349498)) + ResourceStrings.GetString(-782363528);
                    }
                    for (IxvoRix.FilterId i = IxvoRix.FilterId.dBA; i <= IxvoRix.FilterId.dB3; i++)
                    {
                        refData = refData + (-PrideRia.Domain.Parameters.Weights.CWeighting(i)).ToString(ResourceStrings.GetString(-782349498)) + ResourceStrings.GetString(-782363528);
                    }
                    break;
                }
            case 4:
                {
                    for (IxvoRix.FilterId i = IxvoRix.FilterId.A; i <= IxvoRix.FilterId.C; i++)
                    {
                        // The dB3 cases format with a different resource format string from the A
                        // and C cases.
                        refData = refData + PrideRia.Domain.Parameters.Weights.dB3(i).ToString(ResourceStrings.GetString(-782349584)) + ResourceStrings.GetString(-782363528);
                    }
                    for (IxvoRix.FilterId i = IxvoRix.FilterId.dBA; i <= IxvoRix.FilterId.dB3; i++)
                    {
                        refData = refData + PrideRia.Domain.Parameters.Weights.dB3(i).ToString(ResourceStrings.GetString(-782349584)) + ResourceStrings.GetString(-782363528);
                    }
                    break;
                }
            case 5:
                {
                    for (IxvoRix.FilterId i = IxvoRix.FilterId.A; i <= IxvoRix.FilterId.C; i++)
                    {
                        refData = refData + (-PrideRia.Domain.Parameters.Weights.dB3(i)).ToString(ResourceStrings.GetString(-782349584)) + ResourceStrings.GetString(-782363528);
                    }
                    for (IxvoRix.FilterId i = IxvoRix.FilterId.dBA; i <= IxvoRix.FilterId.dB3; i++)
                    {
                        refData = refData + (-PrideRia.Domain.Parameters.Weights.dB3(i)).ToString(ResourceStrings.GetString(-782349584)) + ResourceStrings.GetString(-782363528);
                    }
                    break;
                }
        }

        return refData;
    }

    /// <summary>
    /// CheckedChanged fires both on the option being cleared and on the one being set. Acting only
    /// on the checked sender runs the update once per switch.
    /// </summary>
    private void RefClick(object a, System.EventArgs b)
    {
        if (!_loadingData)
        {
            if (((System.Windows.Forms.RadioButton)a).Checked)
            {
                EnableUIElements();
                RefText();
            }
        }
    }
    
    /// <summary>
    /// Rejects non-numeric text in editable rows by cancelling the edit and showing row error text.
    /// Read-only rows are not checked.
    /// </summary>
    private void RefValidating(object sender, System.Windows.Forms.DataGridViewCellValidatingEventArgs e)
    {
        if (filterGrid.Rows[e.RowIndex].ReadOnly == false)
        {
            if (!PrideRia.Services.Extensions.IsNumeric((string)e.FormattedValue))
            {
                filterGrid.Rows[e.RowIndex].ErrorText = Resources2.StringResource343();
                e.Cancel = true;
            }
        }
    }

    /// <summary>
    /// Wired to CellEndEdit, so any error text is cleared once an edit finishes.
    /// </summary>
    private void RefCellValidated(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
    {
        filterGrid.Rows[e.RowIndex].ErrorText = string.Empty;
    }

    /// <summary>
    /// Each option lights its own section and enables that section's controls, and greys and
    /// disables the others. Only one option is checked at a time, so exactly one section is
    /// highlighted when any option is set.
    /// </summary>
    private void EnableUIElements()
    {
        System.Drawing.Color c = iGetAppearance(noneOption.Checked);
        titleLabel.Enabled = noneOption.Checked;                        // ' Rahmen None
        titleLabel.BackColor = c;
        noneOption.BackColor = c;
        c = iGetAppearance(fileOption.Checked);                   // ' Filereferenz
        browseButton.Enabled = fileOption.Checked;
        fileNameBox.Enabled = fileOption.Checked;
        fileLabel.Enabled = fileOption.Checked;
        fileLabel.BackColor = c;
        fileOption.BackColor = c;
        c = iGetAppearance(groupOption.Checked);                  // ' groupRef
        groupCombo.Enabled = groupOption.Checked;
        groupLabel.Enabled = groupOption.Checked;
        groupLabel.BackColor = c;
        groupOption.BackColor = c;
        c = iGetAppearance(userOption.Checked);                   // ' userRef
        userLabel.Enabled = userOption.Checked;
        userLabel.BackColor = c;
        filterGrid.Enabled = userOption.Checked;
        presetGroup.Enabled = userOption.Checked;
        presetGroup.BackColor = c;
        savePresetButton.Enabled = userOption.Checked;
        deletePresetButton.Enabled = userOption.Checked;
        presetList.Enabled = userOption.Checked;
        userOption.BackColor = c;
    }

    /// <summary>
    /// LightBlue for the active section, and the system control colour otherwise.
    /// </summary>
    private System.Drawing.Color iGetAppearance(bool on)
    {
        System.Drawing.Color color;
        if (on)
        {
            color = System.Drawing.Color.LightBlue;
        }
        else
        {
            color = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Control);
        }
        return color;
    }

    /// <summary>
    /// Sets the caption from the checked option. Errors go to the shared handler.
    /// </summary>
    private void RefText()
    {
        try
        {
            if (noneOption.Checked == true)
            {
                this.Text = Resources2.StringResource340();
            }
            else if (fileOption.Checked == true)
            {
                this.Text = Resources2.StringResource338();
            }
            else if (groupOption.Checked == true)
            {
                this.Text = Resources2.StringResource339();
            }
            else
            {
                // Covers user mode, and also the case where no option is checked.
                this.Text = Resources2.StringResource341();
            }
        }
        catch (System.Exception ex)
        {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }
    
    /// <summary>
    /// Sizes the grid to 41 rows, labels each filter row with its filter text and zeroes its value.
    /// </summary>
    private void InitializeUserTable()
    {
        try
        {
            // 41 rows, which covers the highest row index used, (int)id - 3 for the second
            // FilterId range.
            filterGrid.RowCount = 1 + 30 + 9 + 1;

            filterGrid.TopLeftHeaderCell.Value = Resources2.StringResource278();
            for (IxvoRix.FilterId i = IxvoRix.FilterId.A; i <= IxvoRix.FilterId.C; i++)
            {
                filterGrid.Rows[(int)i - 1].HeaderCell.Value = PrideRia.Domain.Filter.FilterSupport.GetFilterText(i);
                filterGrid.Rows[(int)i - 1].Cells[0].Value = 0;
            }

            // Row 10 belongs to neither range's mapping. It is read-only and skipped by
            // RefValidating.
            filterGrid.Rows[10].ReadOnly = true;

            for (IxvoRix.FilterId i = IxvoRix.FilterId.dBA; i <= IxvoRix.FilterId.dB3; i++)
            {
                filterGrid.Rows[(int)i - 3].HeaderCell.Value = PrideRia.Domain.Filter.FilterSupport.GetFilterText(i);
                filterGrid.Rows[(int)i - 3].Cells[0].Value = 0;
            }
        }
        catch (System.Exception ex)
        {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Disposes the container that owns the tooltip before the base form is disposed.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Creates and lays out the controls and wires their events. The four radios, drawn as buttons,
    /// receive CheckedChanged into RefClick. Grid validation and edit-end go to the cell handlers,
    /// and list selection goes to the preset handler. Load and Shown are hooked here too. Enter
    /// triggers OK through AcceptButton, and Esc triggers Cancel through CancelButton.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new Container();
        System.Windows.Forms.DataGridViewCellStyle rowHeaderStyle = new System.Windows.Forms.DataGridViewCellStyle();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReferenceForm));
        this.fileLabel = new System.Windows.Forms.Label();
        this.titleLabel = new System.Windows.Forms.Label();
        this.userLabel = new System.Windows.Forms.Label();
        this.groupLabel = new System.Windows.Forms.Label();
        this.browseButton = new System.Windows.Forms.Button();
        this.groupCombo = new System.Windows.Forms.ComboBox();
        this.valueColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.filterGrid = new System.Windows.Forms.DataGridView();
        this.fileNameBox = new System.Windows.Forms.TextBox();
        this.helpButton = new System.Windows.Forms.Button();
        this.toolTip = new System.Windows.Forms.ToolTip(this.components);
        this.okButton = new System.Windows.Forms.Button();
        this.cancelButton = new System.Windows.Forms.Button();
        this.presetGroup = new System.Windows.Forms.GroupBox();
        this.savePresetButton = new System.Windows.Forms.Button();
        this.deletePresetButton = new System.Windows.Forms.Button();
        this.presetList = new System.Windows.Forms.ListBox();
        this.helpProvider = new System.Windows.Forms.HelpProvider();
        this.noneOption = new System.Windows.Forms.RadioButton();
        this.userOption = new System.Windows.Forms.RadioButton();
        this.groupOption = new System.Windows.Forms.RadioButton();
        this.fileOption = new System.Windows.Forms.RadioButton();
        ((System.ComponentModel.ISupportInitialize)(this.filterGrid)).BeginInit();
        this.presetGroup.SuspendLayout();
        this.SuspendLayout();

        this.fileLabel.AutoSize = true;
        this.fileLabel.BackColor = System.Drawing.SystemColors.Control;
        this.fileLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.fileLabel.Location = new System.Drawing.Point(30, 89);
        this.fileLabel.Name = ResourceStrings.GetString(-782313231);
        this.fileLabel.Size = new System.Drawing.Size(36, 16);
        this.fileLabel.TabIndex = 24;
        this.fileLabel.Text = ResourceStrings.GetString(-782313469);

        this.titleLabel.AutoSize = true;
        this.titleLabel.BackColor = System.Drawing.SystemColors.Control;
        this.titleLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.titleLabel.Location = new System.Drawing.Point(30, 32);
        this.titleLabel.Name = ResourceStrings.GetString(-782313449);
        this.titleLabel.Size = new System.Drawing.Size(94, 16);
        this.titleLabel.TabIndex = 23;
        this.titleLabel.Text = ResourceStrings.GetString(-782313447);
        this.titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

        this.userLabel.AutoSize = true;
        this.userLabel.BackColor = System.Drawing.SystemColors.Control;
        this.userLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.userLabel.Location = new System.Drawing.Point(30, 206);
        this.userLabel.Name = ResourceStrings.GetString(-782362113);
        this.userLabel.Size = new System.Drawing.Size(89, 16);
        this.userLabel.TabIndex = 29;
        this.userLabel.Text = ResourceStrings.GetString(-782313420);

        this.groupLabel.AutoSize = true;
        this.groupLabel.BackColor = System.Drawing.SystemColors.Control;
        this.groupLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.groupLabel.Location = new System.Drawing.Point(30, 147);
        this.groupLabel.Name = ResourceStrings.GetString(-782360604);
        this.groupLabel.Size = new System.Drawing.Size(51, 16);
        this.groupLabel.TabIndex = 27;
        this.groupLabel.Text = ResourceStrings.GetString(-782360585);

        this.browseButton.BackColor = System.Drawing.SystemColors.Control;
        this.browseButton.Cursor = System.Windows.Forms.Cursors.Default;
        this.browseButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.browseButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.browseButton.ForeColor = System.Drawing.SystemColors.ControlText;
        this.browseButton.Location = new System.Drawing.Point(455, 88);
        this.browseButton.Name = ResourceStrings.GetString(-782313405);
        this.browseButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.browseButton.Size = new System.Drawing.Size(38, 20);
        this.browseButton.TabIndex = 8;
        this.browseButton.Text = ResourceStrings.GetString(-782348393);
        this.browseButton.UseVisualStyleBackColor = false;
        this.browseButton.Click += new System.EventHandler(this.cmdOpen_Click);

        this.groupCombo.BackColor = System.Drawing.SystemColors.Window;
        this.groupCombo.Cursor = System.Windows.Forms.Cursors.Default;
        this.groupCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.groupCombo.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.groupCombo.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.groupCombo.ForeColor = System.Drawing.SystemColors.WindowText;
        this.groupCombo.Location = new System.Drawing.Point(83, 146);
        this.groupCombo.Name = ResourceStrings.GetString(-782355303);
        this.groupCombo.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.groupCombo.Size = new System.Drawing.Size(147, 22);
        this.groupCombo.TabIndex = 9;

        this.valueColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        this.valueColumn.HeaderText = ResourceStrings.GetString(-782313387);
        this.valueColumn.Name = ResourceStrings.GetString(-782313383);
        this.valueColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;

        this.filterGrid.AllowUserToAddRows = false;
        this.filterGrid.AllowUserToDeleteRows = false;
        this.filterGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
        this.filterGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.filterGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.valueColumn });
        this.filterGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
        this.filterGrid.Location = new System.Drawing.Point(269, 206);
        this.filterGrid.MultiSelect = false;
        this.filterGrid.Name = ResourceStrings.GetString(-782313368);
        rowHeaderStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
        rowHeaderStyle.BackColor = System.Drawing.SystemColors.Control;
        rowHeaderStyle.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        rowHeaderStyle.ForeColor = System.Drawing.SystemColors.WindowText;
        rowHeaderStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
        rowHeaderStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        rowHeaderStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
        this.filterGrid.RowHeadersDefaultCellStyle = rowHeaderStyle;
        this.filterGrid.RowHeadersWidth = 100;
        this.filterGrid.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        this.filterGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
        this.filterGrid.Size = new System.Drawing.Size(224, 223);
        this.filterGrid.TabIndex = 31;
        this.filterGrid.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.RefCellValidated);
        this.filterGrid.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.RefValidating);

        this.fileNameBox.AcceptsReturn = true;
        this.fileNameBox.BackColor = System.Drawing.SystemColors.Window;
        this.fileNameBox.Cursor = System.Windows.Forms.Cursors.IBeam;
        this.fileNameBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.fileNameBox.ForeColor = System.Drawing.SystemColors.WindowText;
        this.fileNameBox.Location = new System.Drawing.Point(83, 88);
        this.fileNameBox.MaxLength = 0;
        this.fileNameBox.Name = ResourceStrings.GetString(-782313594);
        this.fileNameBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.fileNameBox.Size = new System.Drawing.Size(366, 20);
        this.fileNameBox.TabIndex = 7;

        this.helpButton.BackColor = System.Drawing.SystemColors.Control;
        this.helpButton.Cursor = System.Windows.Forms.Cursors.Default;
        this.helpButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.helpButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.helpButton.ForeColor = System.Drawing.SystemColors.ControlText;
        this.helpButton.Location = new System.Drawing.Point(438, 461);
        this.helpButton.Name = ResourceStrings.GetString(-782349004);
        this.helpButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.helpButton.Size = new System.Drawing.Size(74, 24);
        this.helpButton.TabIndex = 6;
        this.helpButton.Text = ResourceStrings.GetString(-782348986);
        this.helpButton.UseVisualStyleBackColor = false;
        this.helpButton.Click += new System.EventHandler(this.cmdHelp_Click);

        this.okButton.BackColor = System.Drawing.SystemColors.Control;
        this.okButton.Cursor = System.Windows.Forms.Cursors.Default;
        this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.okButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.okButton.ForeColor = System.Drawing.SystemColors.ControlText;
        this.okButton.Location = new System.Drawing.Point(278, 461);
        this.okButton.Name = ResourceStrings.GetString(-782348493);
        this.okButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.okButton.Size = new System.Drawing.Size(74, 24);
        this.okButton.TabIndex = 4;
        this.okButton.Text = ResourceStrings.GetString(-782348473);
        this.okButton.UseVisualStyleBackColor = false;
        this.okButton.Click += new System.EventHandler(this.cmdOK_Click);

        this.cancelButton.BackColor = System.Drawing.SystemColors.Control;
        this.cancelButton.Cursor = System.Windows.Forms.Cursors.Default;
        this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.cancelButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.cancelButton.ForeColor = System.Drawing.SystemColors.ControlText;
        this.cancelButton.Location = new System.Drawing.Point(358, 461);
        this.cancelButton.Name = ResourceStrings.GetString(-782348982);
        this.cancelButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.cancelButton.Size = new System.Drawing.Size(74, 24);
        this.cancelButton.TabIndex = 5;
        this.cancelButton.Text = ResourceStrings.GetString(-782348966);
        this.cancelButton.UseVisualStyleBackColor = false;
        this.cancelButton.Click += new System.EventHandler(this.cmdCancel_Click);

        this.presetGroup.BackColor = System.Drawing.SystemColors.Control;
        this.presetGroup.Controls.Add(this.savePresetButton);
        this.presetGroup.Controls.Add(this.deletePresetButton);
        this.presetGroup.Controls.Add(this.presetList);
        this.presetGroup.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.presetGroup.ForeColor = System.Drawing.SystemColors.ControlText;
        this.presetGroup.Location = new System.Drawing.Point(33, 260);
        this.presetGroup.Name = ResourceStrings.GetString(-782363710);
        this.presetGroup.Padding = new System.Windows.Forms.Padding(0);
        this.presetGroup.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.presetGroup.Size = new System.Drawing.Size(219, 169);
        this.presetGroup.TabIndex = 30;
        this.presetGroup.TabStop = false;
        this.presetGroup.Text = ResourceStrings.GetString(-782363694);

        this.savePresetButton.BackColor = System.Drawing.SystemColors.Control;
        this.savePresetButton.Cursor = System.Windows.Forms.Cursors.Default;
        this.savePresetButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.savePresetButton.ForeColor = System.Drawing.SystemColors.ControlText;
        this.savePresetButton.Location = new System.Drawing.Point(148, 26);
        this.savePresetButton.Name = ResourceStrings.GetString(-782349754);
        this.savePresetButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.savePresetButton.Size = new System.Drawing.Size(59, 21);
        this.savePresetButton.TabIndex = 1;
        this.savePresetButton.Text = ResourceStrings.GetString(-782349749);
        this.savePresetButton.UseVisualStyleBackColor = false;
        this.savePresetButton.Click += new System.EventHandler(this.cmdSaveRef_Click);

        this.deletePresetButton.BackColor = System.Drawing.SystemColors.Control;
        this.deletePresetButton.Cursor = System.Windows.Forms.Cursors.Default;
        this.deletePresetButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.deletePresetButton.ForeColor = System.Drawing.SystemColors.ControlText;
        this.deletePresetButton.Location = new System.Drawing.Point(148, 53);
        this.deletePresetButton.Name = ResourceStrings.GetString(-782363676);
        this.deletePresetButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.deletePresetButton.Size = new System.Drawing.Size(59, 21);
        this.deletePresetButton.TabIndex = 2;
        this.deletePresetButton.Text = ResourceStrings.GetString(-782363671);
        this.deletePresetButton.UseVisualStyleBackColor = false;
        this.deletePresetButton.Click += new System.EventHandler(this.cmdDeleteRef_Click);

        this.presetList.BackColor = System.Drawing.SystemColors.Window;
        this.presetList.Cursor = System.Windows.Forms.Cursors.Default;
        this.presetList.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.presetList.ForeColor = System.Drawing.SystemColors.WindowText;
        this.presetList.ItemHeight = 14;
        this.presetList.Location = new System.Drawing.Point(13, 26);
        this.presetList.Name = ResourceStrings.GetString(-782363652);
        this.presetList.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.presetList.Size = new System.Drawing.Size(129, 130);
        this.presetList.TabIndex = 0;
        this.presetList.SelectedIndexChanged += new System.EventHandler(this.lvwFilters_SelectedIndexChanged);

        this.helpProvider.HelpNamespace = ResourceStrings.GetString(-782348361);

        this.noneOption.Appearance = System.Windows.Forms.Appearance.Button;
        this.noneOption.BackColor = System.Drawing.SystemColors.Control;
        this.noneOption.Cursor = System.Windows.Forms.Cursors.Default;
        this.noneOption.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.noneOption.ForeColor = System.Drawing.SystemColors.ControlText;
        this.noneOption.Location = new System.Drawing.Point(12, 14);
        this.noneOption.Name = ResourceStrings.GetString(-782313592);
        this.noneOption.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.noneOption.Size = new System.Drawing.Size(500, 52);
        this.noneOption.TabIndex = 0;
        this.noneOption.TabStop = true;
        this.noneOption.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.noneOption.UseVisualStyleBackColor = false;
        this.noneOption.CheckedChanged += new System.EventHandler(this.RefClick);

        this.userOption.Appearance = System.Windows.Forms.Appearance.Button;
        this.userOption.BackColor = System.Drawing.SystemColors.Control;
        this.userOption.Cursor = System.Windows.Forms.Cursors.Default;
        this.userOption.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.userOption.ForeColor = System.Drawing.SystemColors.ControlText;
        this.userOption.Location = new System.Drawing.Point(12, 188);
        this.userOption.Name = ResourceStrings.GetString(-782313574);
        this.userOption.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.userOption.Size = new System.Drawing.Size(500, 256);
        this.userOption.TabIndex = 3;
        this.userOption.TabStop = true;
        this.userOption.UseVisualStyleBackColor = false;
        this.userOption.CheckedChanged += new System.EventHandler(this.RefClick);

        this.groupOption.Appearance = System.Windows.Forms.Appearance.Button;
        this.groupOption.BackColor = System.Drawing.SystemColors.Control;
        this.groupOption.Cursor = System.Windows.Forms.Cursors.Default;
        this.groupOption.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.groupOption.ForeColor = System.Drawing.SystemColors.ControlText;
        this.groupOption.Location = new System.Drawing.Point(12, 130);
        this.groupOption.Name = ResourceStrings.GetString(-782313556);
        this.groupOption.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.groupOption.Size = new System.Drawing.Size(500, 52);
        this.groupOption.TabIndex = 2;
        this.groupOption.TabStop = true;
        this.groupOption.UseVisualStyleBackColor = false;
        this.groupOption.CheckedChanged += new System.EventHandler(this.RefClick);

        this.fileOption.Appearance = System.Windows.Forms.Appearance.Button;
        this.fileOption.BackColor = System.Drawing.SystemColors.Control;
        this.fileOption.Cursor = System.Windows.Forms.Cursors.Default;
        this.fileOption.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.fileOption.ForeColor = System.Drawing.SystemColors.ControlText;
        this.fileOption.Location = new System.Drawing.Point(12, 72);
        this.fileOption.Name = ResourceStrings.GetString(-782313537);
        this.fileOption.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.fileOption.Size = new System.Drawing.Size(500, 52);
        this.fileOption.TabIndex = 1;
        this.fileOption.TabStop = true;
        this.fileOption.UseVisualStyleBackColor = false;
        this.fileOption.CheckedChanged += new System.EventHandler(this.RefClick);

        this.AcceptButton = this.okButton;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.cancelButton;
        this.ClientSize = new System.Drawing.Size(524, 499);
        this.Controls.Add(this.fileLabel);
        this.Controls.Add(this.titleLabel);
        this.Controls.Add(this.userLabel);
        this.Controls.Add(this.groupLabel);
        this.Controls.Add(this.browseButton);
        this.Controls.Add(this.groupCombo);
        this.Controls.Add(this.filterGrid);
        this.Controls.Add(this.fileNameBox);
        this.Controls.Add(this.helpButton);
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.cancelButton);
        this.Controls.Add(this.presetGroup);
        this.Controls.Add(this.noneOption);
        this.Controls.Add(this.userOption);
        this.Controls.Add(this.groupOption);
        this.Controls.Add(this.fileOption);
        this.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.helpProvider.SetHelpKeyword(this, ResourceStrings.GetString(-782313535));
        this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject(ResourceStrings.GetString(-782348694))));
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = ResourceStrings.GetString(-782313503);
        this.helpProvider.SetShowHelp(this, true);
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = ResourceStrings.GetString(-782363007);
        this.Load += new System.EventHandler(this.frmReference_Load);
        this.Shown += new System.EventHandler(this.frmReference_Shown);
        ((System.ComponentModel.ISupportInitialize)(this.filterGrid)).EndInit();
        this.presetGroup.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}

#pragma warning restore 1591
