/*
 * Builds a label string from an action, description, values and link, choosing which parts appear
 * from bit flags. The flags come from a stored setting or a constructor argument, and SaveFlags
 * writes a value back to that setting.
 */
using System;

internal sealed class LabelFormatOptions
{
    int fXP;

    #region Contructors
    /// <summary>
    /// The default of 13 sets bits 1, 4 and 8, which show the action, setting and real value.
    /// </summary>
    internal LabelFormatOptions()
        : this(PrideRia.App.Settings.Settings.Instance().ReadSetting(ResourceStrings.GetString(-782333663), 13))
    { }
    internal LabelFormatOptions(int settings)
    {
        SetFlags(settings);
    }
    #endregion

    internal int GetFlags()
    {
        return fXP;
    }

    internal void SetFlags(int newValue)
    {
        fXP = newValue;
    }

    internal String FormatLabel(String action, String description, int setting, int realValue, int vstSetting, String link)
    {
        String s = string.Empty;
        if ((GetFlags() & 1) != 0)
        {
            s += action + Environment.NewLine;
        }
        if ((GetFlags() & 2) != 0)
        {
            s += description + Environment.NewLine;
        }
        if ((GetFlags() & 4) != 0)
        {
            s += "Setting: " + setting;
        }
        if ((GetFlags() & 8) != 0)
        {
            s += "; Real value: " + realValue.ToString("0.00");
        }
        if ((GetFlags() & 16) != 0)
        {
            s += "; VST setting: " + vstSetting;
        }
        // With bit 32 set, the link goes on its own final line.
        if ((GetFlags() & 32) != 0)
        {
            s = s.Trim() + Environment.NewLine + link;
        }
        // Trim drops the trailing newline left by bit 1 or 2 when nothing follows them.
        return s.Trim();
    }

    internal static void SaveFlags(int settings)
    {
        PrideRia.App.Settings.Settings.Instance().WriteSetting(ResourceStrings.GetString(-782333663), settings);
    }
}
