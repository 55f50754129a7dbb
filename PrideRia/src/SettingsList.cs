/*
 * Named entries are kept under one settings section, each with a generated id that holds a name
 * key and a value key. Names are mapped to ids by scanning every id in the section, and both name
 * and value keys are built from the section, a separator, the id and a suffix. New entries get the
 * lowest free numbered id, and each write is followed by Save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using PrideRia.Services;
using PrideRia.App.Settings;

internal sealed class SettingsList {
    private string section;

    internal SettingsList(string strSection)
    {
        section = strSection;
    }
    /// <summary>
    /// Returns the stored names, not the values, in the order GetSettingsList gives the ids.
    /// </summary>
    internal List<string> GetSettingValues()
    {
        List<string> strResult = new List<string>();

        List<string> strPresetList = Settings.Instance().GetSettingsList(section);
        foreach (string item in strPresetList) {
            strResult.Add(Settings.Instance().ReadSetting(this.GetNameKey(item), string.Empty));
        }
        return strResult;
    }
    internal void AddFromInput(string strColorPickerResult)
    {
        try {
            string strKey = string.Empty;

            using (frmInput frm = new frmInput(Resources2.StringResource330(), Resources2.StringResource329(), null, null)) {
                if (frm.ShowDialog() == DialogResult.OK) {
                    strKey = frm.Input;
                }
            }

            // A cancelled dialog or empty input writes nothing.
            if (!string.IsNullOrEmpty(strKey)) {
                this.WriteEntry(strKey, strColorPickerResult);
            }
        } catch (Exception Ex) {
            ExceptionHandler.HandleException(Ex);
        }
    }
    internal void Remove(string strColorPickerResult)
    {
        // The lookup matches stored names, so the argument must be an entry's name.
        string strId = this.FindId(strColorPickerResult);
        if (!string.IsNullOrEmpty(strId)) {
            Settings.Instance().RemoveSetting(section + ResourceStrings.GetString(-782348853) + strId);
        }
    }
    internal string GetValueByName(string strName)
    {
        string strColor = null;
        string strId = this.FindId(strName);
        if (!string.IsNullOrEmpty(strId)) {
            strColor = Settings.Instance().ReadSetting(this.GetValueKey(strId), string.Empty);
        }
        // Returns null when no entry has that name.
        return strColor;
    }

    private void WriteEntry(string strKey, string strColorPickerResult)
    {
        string strId = this.FindId(strKey);
        // An existing name keeps its id and its value is overwritten; only new names take a free
        // id.
        if (string.IsNullOrEmpty(strId)) {
            strId = this.GetFreeId();
        }
        Settings.Instance().WriteSetting(this.GetNameKey(strId), strKey);
        Settings.Instance().WriteSetting(this.GetValueKey(strId), strColorPickerResult);
        Settings.Instance().Save();
    }
    private string FindId(string strName)
    {
        string strId;

        List<string> strKeys = Settings.Instance().GetSettingsList(section);

        foreach (string item in strKeys) {
            strId = item;
            if (strName == Settings.Instance().ReadSetting(this.GetNameKey(strId), string.Empty)) {
                return strId;
            }
        }
        // With duplicate names, the first id in list order wins.
        return null;
    }
    private string GetFreeId()
    {
        List<string> strKeys = Settings.Instance().GetSettingsList(section);

        int index = 0;
        // The loop counts up from 0 until the prefixed id is unused; for example, with ids 0 and 1
        // taken it returns 2, and a gap left by Remove is reused.
        while (strKeys.Contains(ResourceStrings.GetString(-782245617) + index.ToString())) {
            index++;
        }
        return ResourceStrings.GetString(-782245617) + index.ToString();
    }
    private string GetNameKey(string strId)
    {
        return section + ResourceStrings.GetString(-782348853) + strId + ResourceStrings.GetString(-782245612);
    }
    private string GetValueKey(string strId)
    {
        return section + ResourceStrings.GetString(-782348853) + strId + ResourceStrings.GetString(-782245608);
    }
}
