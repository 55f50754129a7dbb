/*
 * Edits a list of strings kept in application settings under one key. Load fills the list box from
 * the stored list, and Add appends text entered in an input dialog. OkButton writes the
 * differences back through SaveItems and then closes with OK, while CancelButton closes with
 * Cancel without saving.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PrideRia.Services;

internal sealed partial class ListEditorForm : Form
{
    private string _settingsKey = ResourceStrings.GetString(-782335907);
    private string _keySeparator = ResourceStrings.GetString(-782348853);

    internal ListEditorForm()
    {
        InitializeComponent();
    }

    private void ListEditorForm_Load(object sender, EventArgs e)
    {
        List<string> items = PrideRia.App.Settings.Settings.Instance().GetSettingsList(_settingsKey);
        ItemsListBox.Items.AddRange(items.ToArray());
    }

    private void AddButton_Click(object sender, EventArgs e)
    {
        using (frmInput input = new frmInput(ResourceStrings.GetString(-782349683), ResourceStrings.GetString(-782335893), null, null))
        {
            if (input.ShowDialog() == DialogResult.OK)
            {
                ItemsListBox.Items.Add(input.Input);
            }
        }
    }

    private void CancelButton_Click(object sender, EventArgs e)
    {
        DialogResult = DialogResult.Cancel;
        Close();
    }

    private void OkButton_Click(object sender, EventArgs e)
    {
        SaveItems();
        DialogResult = DialogResult.OK;
        Close();
    }

    /// <summary>
    /// Each item is its own setting, named key + separator + item, with the value "True". New items
    /// are written and stored items missing from the list box are removed, so unchanged items are
    /// not touched.
    /// </summary>
    private void SaveItems()
    {
        try
        {
            List<string> stored = PrideRia.App.Settings.Settings.Instance().GetSettingsList(_settingsKey);
            foreach (string item in ItemsListBox.Items)
            {
                if (!stored.Contains(item))
                {
                    PrideRia.App.Settings.Settings.Instance().WriteSetting(_settingsKey + _keySeparator + item, true.ToString());
                }
            }

            foreach (string item in stored)
            {
                if (!ItemsListBox.Items.Contains(item))
                {
                    PrideRia.App.Settings.Settings.Instance().RemoveSetting(_settingsKey + _keySeparator + item);
                }
            }
        }
        catch (Exception ex)
        {
            // Errors go to the shared handler and are not rethrown, so OkButton_Click still closes
            // with OK.
            ExceptionHandler.HandleException(ex);
        }
    }
}
