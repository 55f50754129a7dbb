/*
 * Dialog that chooses the analyzer's reference mode: BigSquare, Wallpaper, or a Custom shape given
 * as frequency and magnitude points. On load it checks the radio button that matches the
 * analyzer's current mode; for Custom, it also decodes a stored setting into the grid. OK applies
 * the selected mode, saves and processes the grid points for Custom, sets the subtract-reference
 * flag from the check box, and then closes. Checking a radio button recolours and enables that
 * mode's controls and reloads the shape list from shapeStore. Saved shapes can be added, deleted,
 * or selected to load their points into the grid.
 */
using PrideRia.App.SFD;
using PrideRia.Services;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

internal sealed partial class ShapeSettingsForm : System.Windows.Forms.Form
{

    /// <summary>
    /// The constructor sets this to false after InitializeComponent, so radio changes made by the
    /// designer code are ignored by rb1_Click.
    /// </summary>
    private bool Loading = true;
    private SpectrumAnalyzer analyzer;
    private ShapeStore shapeStore = new ShapeStore(ResourceStrings.GetString(-782308685));

    private void ShapeSettingsForm_Load(object sender, System.EventArgs e)
    {
        // This is cleared on each load, so the Wallpaper refresh in OK_Click depends only on
        // btnSet being clicked during this showing.
        fChanging = false;
        switch (analyzer.GetReferenceMode())
        {
            case SpectrumAnalyzer.ReferenceMode.BigSquare:
                FirstModeRadio.Checked = true;
                break;
            case SpectrumAnalyzer.ReferenceMode.Wallpaper:
                SecondModeRadio.Checked = true;
                break;
            case SpectrumAnalyzer.ReferenceMode.Custom:
                // Setting Checked raises CheckedChanged, so ChangePanels runs and fills ShapeList
                // before the grid is filled below.
                ShapeModeRadio.Checked = true;
                // Werte besorgen
                Shape s = new Shape(ResourceStrings.GetString(-782308679));
                s.Decode(PrideRia.App.Settings.Settings.Instance().ReadSetting(ResourceStrings.GetString(-782308662), ""));
                ShowValues(s);
                break;
        }
        chkEnable.Checked = analyzer.IsSubtractReference();
    }

    private void OK_Click(object sender, System.EventArgs e)
    {
        try
        {
            if (FirstModeRadio.Checked)
            {
                analyzer.SetReferenceMode(SpectrumAnalyzer.ReferenceMode.BigSquare);
            }
            else if (SecondModeRadio.Checked)
            {
                // The spectrum is refreshed when btnSet was clicked or when the mode is switching
                // to Wallpaper; confirming an existing Wallpaper mode without btnSet keeps the old
                // spectrum.
                if (fChanging || analyzer.GetReferenceMode() != SpectrumAnalyzer.ReferenceMode.Wallpaper)
                {
                    analyzer.RefreshSpectrum();
                }
                analyzer.SetReferenceMode(SpectrumAnalyzer.ReferenceMode.Wallpaper);
            }
            else if (ShapeModeRadio.Checked)
            {
                analyzer.SetReferenceMode(SpectrumAnalyzer.ReferenceMode.Custom);

                // Wert aus dem Feld lesen und in die Definition (als String) schreiben

                Shape s = GetValues();
                // This is the same setting the Load handler decodes, so reopening the dialog in
                // Custom mode shows these points again.
                PrideRia.App.Settings.Settings.Instance().WriteSetting(ResourceStrings.GetString(-782308662), s.Encode());
                analyzer.ProcessShape(GetValues());
            }
            analyzer.SetSubtractReference(chkEnable.Checked);
            // The result is set only on success; after an exception is reported, finally still
            // closes the form.
            DialogResult = DialogResult.OK;
            return;
        }
        catch (Exception ex1) { PrideRia.Services.ExceptionHandler.HandleException(ex1); }
        finally { Close(); }
    }

    private void btCancel_Click(object sender, EventArgs e)
    {
        DialogResult = DialogResult.Cancel;
        Close();
    }

    private void btHelp_Click(object sender, EventArgs e)
    {
        Help.ShowHelp(this, PrideRia.Services.WinFormSupport.HelpUrl, HelpNavigator.Topic, ContextHelp.GetHelpKeyword(this));
    }

    /// <summary>
    /// This handler is shared by all three radios. Unchecking also raises CheckedChanged, so only
    /// the newly checked button calls ChangePanels, once per switch.
    /// </summary>
    private void rb1_Click(object sender, System.EventArgs e)
    {
        if (Loading) { return; }
        RadioButton b = (RadioButton)sender;
        if (b.Checked == false) { return; }
        ChangePanels();
    }

    private void btAdd_Click(object sender, EventArgs e)
    {
        try
        {
            // Saves the grid's current points as a shape, then rebuilds the list.
            Shape s = GetValues();
            shapeStore.SaveShape(s);
            ShowValues();
        }
        catch (Exception ex4) { ExceptionHandler.HandleException(ex4); }
    }

    private void btDelete_Click(object sender, EventArgs e)
    {
        try
        {

            Shape s = (Shape)ShapeList.SelectedItem;
            shapeStore.DeleteShape(s);

            ShowValues();
        }
        catch (Exception ex5) { ExceptionHandler.HandleException(ex5); }
    }

    private void ShowValues()
    {
        try
        {
            ShapeList.BeginUpdate();
            ShapeList.Items.Clear();
            List<Shape> tList = shapeStore.LoadShapes();
            foreach (Shape t in tList)
            {
                ShapeList.Items.Add(t);
            }
            // With no selection, ShapeList_SelectedIndexChanged returns early, so rebuilding the
            // list never overwrites the grid.
            ShapeList.SelectedIndex = -1;
            ShapeList.EndUpdate();

        }
        catch (Exception ex2) { PrideRia.Services.ExceptionHandler.HandleException(ex2); }
    }



    private Shape GetValues()
    {
        Shape s = new Shape(ResourceStrings.GetString(-782308679));
        // RowCount - 1 skips the grid's last row, the new-row slot, and rows with an empty cell
        // are dropped; for example, 4 rows give at most 3 points.
        for (int i = 0; i < PointGrid.RowCount - 1; i++)
        {
            if (PointGrid.Rows[i].Cells[0].Value != null && PointGrid.Rows[i].Cells[1].Value != null)
            {
                s.Add(PointGrid.Rows[i].Cells[0].Value.ToString(), PointGrid.Rows[i].Cells[1].Value.ToString());
            }
        }
        return s;
    }

    private void ShowValues(Shape s)
    {
        // erst mal auf 1 Zeile stellen, sonst gibt es Dateninkonsistenzen
        PointGrid.RowCount = 1;
        // This clears the remaining row, so a shape with no points leaves an empty grid.
        PointGrid.Rows[0].Cells[0].Value = "";
        PointGrid.Rows[0].Cells[1].Value = "";

        // The extra row keeps the new-row slot free; for example, a 3-point shape gives 4 rows,
        // matching the loop bound in GetValues.
        PointGrid.RowCount = s.Count + 1;
        for (int i = 0; i < s.Count; i++)
        {
            PointGrid.Rows[i].Cells[0].Value = s.Freq(i);
            PointGrid.Rows[i].Cells[1].Value = s.Magnitude(i);
        }
    }

    private void menuPaste_Click(object sender, EventArgs e)
    {
        try
        {
            if (Clipboard.ContainsText() == true)
            {
                string c = Clipboard.GetText();
                // Tokens are paired in order as frequency then magnitude. For example,
                // "100\t-3\n200\t-6\n" gives 5 tokens and 5 / 2 = 2 rows plus the new-row slot, so
                // the trailing empty token is dropped. Trim removes any carriage return left by
                // CRLF line ends.
                string[] s = c.Split(new char[] { '\t', '\n' });

                PointGrid.RowCount = (s.Length / 2) + 1;
                for (int i = 0; i < s.Length / 2; i++)
                {
                    PointGrid.Rows[i].Cells[0].Value = s[2 * i].Trim();
                    PointGrid.Rows[i].Cells[1].Value = s[2 * i + 1].Trim();
                }
            }
        }
        catch (Exception ex1) { ExceptionHandler.HandleException(ex1); }
    }

    private void ShapeList_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            // With no selection this is null, and the grid is then left as it is.
            Shape s = (Shape)ShapeList.SelectedItem;
            if (s == null) { return; }
            ShowValues(s);
        }
        catch (Exception ex3) { ExceptionHandler.HandleException(ex3); }
    }



    private void btnSet_Click(object sender, EventArgs e)
    {
        // This only marks that a fresh Wallpaper spectrum was requested; OK_Click acts on it.
        fChanging = true;
    }



    private void ChangePanels()
    {
        Color c = Lib(FirstModeRadio.Checked);
        firstModeLabel.Enabled = FirstModeRadio.Checked;
        firstModeLabel.BackColor = c;
        FirstModeRadio.BackColor = c;

        c = Lib(SecondModeRadio.Checked);
        // btnSet is usable only in Wallpaper mode, the one branch where OK_Click reads fChanging.
        btnSet.Enabled = SecondModeRadio.Checked;
        secondModeLabel.Enabled = SecondModeRadio.Checked;
        secondModeLabel.BackColor = c;
        SecondModeRadio.BackColor = c;

        c = Lib(ShapeModeRadio.Checked);
        shapeLabel.Enabled = ShapeModeRadio.Checked;
        shapeLabel.BackColor = c;
        PointGrid.Enabled = ShapeModeRadio.Checked;
        ShapeGroup.Enabled = ShapeModeRadio.Checked;
        ShapeGroup.BackColor = c;
        addPointButton.Enabled = ShapeModeRadio.Checked;
        removePointButton.Enabled = ShapeModeRadio.Checked;
        ShapeList.Enabled = ShapeModeRadio.Checked;
        ShapeModeRadio.BackColor = c;

        // This reloads saved shapes on every mode switch and leaves the list without a selection.
        ShowValues();
    }

    /// <summary>
    /// Returns light blue for the selected mode and the system control colour otherwise.
    /// </summary>
    private Color Lib(bool b)
    {
        System.Drawing.Color c;
        if (b) { c = System.Drawing.Color.LightBlue; }
        else { c = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Control); }
        return c;
    }
}
