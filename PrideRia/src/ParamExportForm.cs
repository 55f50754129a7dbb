/*
 * A dialog that exports chosen acoustic parameters of the recording selected by waveKey, either to
 * a text file or to the clipboard. On load, the list shows the parameters the recording supports
 * that also have an export name, and restores each one's checked state from settings. Save and
 * Copy store the checked states, await CalculateAsync to fill the shared parameters object for
 * every filter, and then write the result unless cancellation was requested. The Close button
 * cancels through cancellationSource and closes the form only when isCalculating is false;
 * otherwise the pending Save or Copy handler closes it in its finally block.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using IxvoRix;
using PrideRia;
using PrideRia.App.Settings;
using PrideRia.Domain;
using PrideRia.Domain.Parameters;
using PrideRia.Services;
using PrideRia.Services.UI;

internal sealed class ParamExportForm : Form
{
    /// <summary>
    /// Key into Waves.Instance() selecting the recording whose file is calculated and exported.
    /// </summary>
    private string waveKey;

    /// <summary>
    /// True while CalculateAsync runs; the Close button then cancels instead of closing.
    /// </summary>
    private bool isCalculating;

    /// <summary>
    /// Filled by CalculateAsync and then read by CopyToClipboard and SaveToFile for the chosen
    /// channel.
    /// </summary>
    private clsParams parameters;

    /// <summary>
    /// Created on first use in CalculateAsync and cancelled by the Close button.
    /// </summary>
    private CancellationTokenSource cancellationSource;

    private IContainer components;

    internal ToolTip ParamToolTip;

    internal Button SaveButton;

    internal RadioButton SecondChannelRadio;

    internal RadioButton FirstChannelRadio;

    internal CheckedListBox ParamList;

    internal ProgressBar CalcProgress;

    internal SaveFileDialog SaveDialog;

    internal new Button HelpButton;

    internal Button CopyButton;

    internal Button CloseButton;

    internal HelpProvider ContextHelp;

    internal ParamExportForm(string key)
    {
        waveKey = key;
        InitializeComponent();
    }

    private async void SaveButton_Click(object sender, EventArgs e)
    {
        try
        {
            CopyButton.Enabled = false;
            SaveButton.Enabled = false;
            ParamList.Enabled = false;
            Cursor = Cursors.WaitCursor;
            Refresh();
            string fileName = Waves.Instance()[waveKey].AudioFile.FileName;
            // Both suffix branches drop the last four characters before adding the export suffix,
            // so each suffix checked is expected to be four characters long; a new recording gets
            // a fixed name and any other file keeps its full name with the suffix appended.
            if (fileName.ToUpper().EndsWith(ResourceStrings.GetString(-782364180)))
            {
                SaveDialog.FileName = fileName.Substring(0, fileName.Length - 4) + ResourceStrings.GetString(-782344770);
            }
            else if (fileName.ToUpper().EndsWith(ResourceStrings.GetString(-782364173)))
            {
                SaveDialog.FileName = fileName.Substring(0, fileName.Length - 4) + ResourceStrings.GetString(-782344770);
            }
            else if (Waves.Instance()[waveKey].NewRecording)
            {
                SaveDialog.FileName = ResourceStrings.GetString(-782364410);
            }
            else
            {
                SaveDialog.FileName = Waves.Instance()[waveKey].AudioFile.FileName + ResourceStrings.GetString(-782344770);
            }
            string directoryName = Path.GetDirectoryName(fileName);
            // Falls back to the data directory from settings when the file name carries no
            // directory part.
            SaveDialog.InitialDirectory = ((!string.IsNullOrEmpty(directoryName)) ? directoryName : Settings.Instance().DataDir);
            SaveDialog.Filter = ResourceStrings.GetString(-782364395);
            SaveDialog.FilterIndex = 1;
            SaveDialog.OverwritePrompt = true;
            SaveDialog.AddExtension = true;
            SaveDialog.AutoUpgradeEnabled = true;
            SaveDialog.DefaultExt = ResourceStrings.GetString(-782364364);
            SaveDialog.RestoreDirectory = true;
            if (SaveDialog.ShowDialog() != DialogResult.OK)
            {
                CopyButton.Enabled = true;
                SaveButton.Enabled = true;
                ParamList.Enabled = true;
                return;
            }
            // Each checked state is saved under the setting prefix followed by the parameter
            // number, which is the same key ParamExportForm_Load reads to preselect items next
            // time.
            for (short num = 0; num < ParamList.Items.Count; num = (short)(num + 1))
            {
                bool itemChecked = ParamList.GetItemChecked(num);
                short itemData = ((ListItemEx<short>)ParamList.Items[num]).ItemData;
                Settings.Instance().WriteSetting(ResourceStrings.GetString(-782364194) + itemData, itemChecked);
            }
            await CalculateAsync();
            // The null check is needed because CalculateAsync creates the token source only when
            // it meets a checked item, so saving with nothing checked leaves it null.
            if (cancellationSource == null || !cancellationSource.IsCancellationRequested)
            {
                SaveToFile(SaveDialog.FileName);
            }
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
        finally
        {
            Cursor = Cursors.Default;
            // The form closes after every save attempt, whether it succeeded, failed or was
            // cancelled.
            Close();
        }
    }

    private async void CopyButton_Click(object sender, EventArgs e)
    {
        try
        {
            CopyButton.Enabled = false;
            SaveButton.Enabled = false;
            ParamList.Enabled = false;
            Cursor = Cursors.WaitCursor;
            Refresh();
            for (short num = 0; num < ParamList.Items.Count; num = (short)(num + 1))
            {
                bool itemChecked = ParamList.GetItemChecked(num);
                short itemData = ((ListItemEx<short>)ParamList.Items[num]).ItemData;
                Settings.Instance().WriteSetting(ResourceStrings.GetString(-782364194) + itemData, itemChecked);
            }
            await CalculateAsync();
            // CopyButton is enabled only while at least one item is checked, and CalculateAsync
            // creates the token source when it meets a checked item.
            if (!cancellationSource.IsCancellationRequested)
            {
                CopyToClipboard();
            }
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
        finally
        {
            Cursor = Cursors.Default;
            Close();
        }
    }

    private void ParamExportForm_Load(object sender, EventArgs e)
    {
        try
        {
            // Scans parameter numbers 0 through 110 and lists each one the recording reports valid
            // that also has a non-empty export name; the checked state defaults to false when no
            // setting exists.
            for (short num = 0; num <= 110; num = (short)(num + 1))
            {
                ParamType paramType = (ParamType)num;
                if (Waves.Instance()[waveKey].ParamValid(paramType) && !string.IsNullOrEmpty(GetExportName(paramType)))
                {
                    bool check = Settings.Instance().ReadSetting(ResourceStrings.GetString(-782364194) + num, false);
                    ParamList.Items.Add(new ListItemEx<short>(ParamSupport.GetParamTextLong(paramType), num), check);
                }
            }
            // The channel radios start disabled with the first channel checked, so only
            // two-channel files let the user pick the second channel.
            if (Waves.Instance()[waveKey].AudioFile.Channels == 2)
            {
                FirstChannelRadio.Enabled = true;
                SecondChannelRadio.Enabled = true;
            }
            CopyButton.Enabled = ParamList.CheckedIndices.Count > 0;
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    private void ParamList_ItemCheck(object sender, ItemCheckEventArgs e)
    {
        if (e.NewValue == CheckState.Checked)
        {
            CopyButton.Enabled = true;
        }
        else
        {
            // ItemCheck fires before the checked state changes, so CheckedIndices still includes
            // the item being unchecked; with two items checked, unchecking one gives a count of 2
            // and the button stays enabled.
            CopyButton.Enabled = ParamList.CheckedIndices.Count > 1;
        }
    }

    private async Task CalculateAsync()
    {
        try
        {
            Cursor = Cursors.WaitCursor;
            isCalculating = true;
            parameters = new clsParams();
            parameters.FileName = Waves.Instance()[waveKey].AudioFile.FileName;
            parameters.Attach();
            for (FilterId filterId = FilterId.FIL_ALLPASS; filterId <= FilterId.FIL_MAX_FILTERS; filterId++)
            {
                // Progress is 0 at the first filter (when FIL_ALLPASS is 1) and reaches 100 at
                // FIL_MAX_FILTERS; it advances per filter because filters form the outer loop.
                CalcProgress.Value = 100 * ((int)filterId - 1) / ((int)FilterId.FIL_MAX_FILTERS - 1);
                Refresh();
                for (short num = 0; num < ParamList.Items.Count; num = (short)(num + 1))
                {
                    if (!ParamList.GetItemChecked(num))
                    {
                        continue;
                    }
                    ParamType paramType = (ParamType)((ListItemEx<short>)ParamList.Items[num]).ItemData;
                    if (cancellationSource == null)
                    {
                        cancellationSource = new CancellationTokenSource();
                    }
                    // Calculations are awaited one at a time and share one token; any exception,
                    // including a cancellation, ends in this method's catch block and is not
                    // passed on to the caller.
                    await parameters.CalcParametersAsync(paramType, filterId, cancellationSource.Token, null);
                }
            }
            // Detach and the reset of isCalculating run only when every calculation completes
            // without an exception.
            parameters.Detach();
            isCalculating = false;
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
        finally
        {
            Cursor = Cursors.Default;
        }
    }

    private void CopyToClipboard()
    {
        try
        {
            FilterId filterId;
            short num;
            // One slot per filter, indexed by filterId − 1, so the FIL_ALLPASS to FIL_MAX_FILTERS
            // range must map to indices 0 through 9.
            float[] values = new float[10];
            ParamType paramType;
            // Channel index 1 when the second channel is chosen, otherwise 0.
            short channel = SecondChannelRadio.Checked ? (short)1 : (short)0;
            Clipboard.Clear();
            for (num = 0; num < ParamList.Items.Count; num = (short)(num + 1))
            {
                paramType = (ParamType)((ListItemEx<short>)ParamList.Items[num]).ItemData;
                string text = GetExportName(paramType);
                if (!ParamList.GetItemChecked(num) || string.IsNullOrEmpty(text))
                {
                    continue;
                }
                for (filterId = FilterId.FIL_ALLPASS; filterId <= FilterId.FIL_MAX_FILTERS; filterId++)
                {
                    if (parameters.Valid(paramType, channel, filterId))
                    {
                        values[(int)filterId - 1] = parameters.Value(paramType, channel, filterId);
                    }
                    else
                    {
                        // Negative infinity marks a filter for which no valid value exists.
                        values[(int)filterId - 1] = float.NegativeInfinity;
                    }
                }
                // The first element is passed by reference, which gives the native call access to
                // the whole contiguous ten-value buffer for this parameter's row.
                NativeMethods.nry(text, ref values[0]);
            }
            ErrorHandler.HandleMessage(Messages.M_DATACOPY);
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    private void SaveToFile(string fileName)
    {
        try
        {
            Cursor = Cursors.WaitCursor;
            StreamWriter streamWriter = new StreamWriter(fileName);
            short num;
            FilterId filterId;
            ParamType paramType;
            FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(Application.ExecutablePath);
            // The header starts with the executable's major, minor and build version, followed by
            // a timestamp line and one more fixed line.
            streamWriter.Write(ResourceStrings.GetString(-782364358) + versionInfo.FileMajorPart + ResourceStrings.GetString(-782364333) + versionInfo.FileMinorPart + ResourceStrings.GetString(-782364325) + versionInfo.FileBuildPart);
            streamWriter.WriteLine(ResourceStrings.GetString(-782364307) + DateTime.Now.ToString(ResourceStrings.GetString(-782350249)) + ResourceStrings.GetString(-782350431));
            streamWriter.WriteLine(ResourceStrings.GetString(-782364301));
            short channel = SecondChannelRadio.Checked ? (short)1 : (short)0;
            for (num = 0; num < ParamList.Items.Count; num = (short)(num + 1))
            {
                paramType = (ParamType)((ListItemEx<short>)ParamList.Items[num]).ItemData;
                string text = GetExportName(paramType);
                if (!ParamList.GetItemChecked(num) || string.IsNullOrEmpty(text))
                {
                    continue;
                }
                streamWriter.Write(text);
                // File rows cover FIL_OCT_125 up to but not including FIL_MAX_FILTERS, while the
                // clipboard covers FIL_ALLPASS through FIL_MAX_FILTERS inclusive.
                for (filterId = FilterId.FIL_OCT_125; filterId < FilterId.FIL_MAX_FILTERS; filterId++)
                {
                    if (parameters.Valid(paramType, channel, filterId))
                    {
                        streamWriter.Write(parameters.Value(paramType, channel, filterId).ToString(ResourceStrings.GetString(-782364544)));
                    }
                    else
                    {
                        streamWriter.Write(ResourceStrings.GetString(-782364523));
                    }
                    // PAR_STIMALE writes only its first filter column before the row ends.
                    if (paramType == ParamType.PAR_STIMALE)
                    {
                        break;
                    }
                }
                streamWriter.WriteLine();
            }
            streamWriter.Close();
            Cursor = Cursors.Default;
            ErrorHandler.HandleMessage(Messages.M_DATASAVE, new object[1] { fileName });
        }
        catch (Exception ex)
        {
            Cursor = Cursors.Default;
            ExceptionHandler.HandleException(ex);
        }
        finally
        {
            Cursor = Cursors.Default;
        }
    }

    private string GetExportName(ParamType paramType)
    {
        // Eight parameter types have export labels; every other type returns an empty string,
        // which keeps it out of the list and out of both outputs.
        string empty = string.Empty;
        switch (paramType)
        {
            case ParamType.PAR_EDT:
                empty = ResourceStrings.GetString(-782364505);
                break;
            case ParamType.PAR_T30:
                empty = ResourceStrings.GetString(-782364499);
                break;
            case ParamType.PAR_C80:
                empty = ResourceStrings.GetString(-782364493);
                break;
            case ParamType.PAR_D50:
                empty = ResourceStrings.GetString(-782364487);
                break;
            case ParamType.PAR_TS:
                empty = ResourceStrings.GetString(-782364465);
                break;
            case ParamType.PAR_LF:
                empty = ResourceStrings.GetString(-782364460);
                break;
            case ParamType.PAR_STIMALE:
                empty = ResourceStrings.GetString(-782364453);
                break;
            case ParamType.PAR_LEQ:
                empty = ResourceStrings.GetString(-782349689);
                break;
            default:
                empty = string.Empty;
                break;
        }
        return empty;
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
    /// Besides the layout, this wires the event handlers and sets CopyButton as the accept button
    /// and CloseButton as the cancel button; the Close handler disables itself before cancelling so
    /// a second click has no effect.
    /// </summary>
    private void InitializeComponent()
    {
        components = new Container();
        ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(ParamExportForm));
        ParamToolTip = new ToolTip(components);
        SaveButton = new Button();
        SecondChannelRadio = new RadioButton();
        FirstChannelRadio = new RadioButton();
        ParamList = new CheckedListBox();
        CalcProgress = new ProgressBar();
        SaveDialog = new SaveFileDialog();
        HelpButton = new Button();
        CopyButton = new Button();
        CloseButton = new Button();
        ContextHelp = new HelpProvider();
        SuspendLayout();
        SaveButton.BackColor = SystemColors.Control;
        SaveButton.Cursor = Cursors.Default;
        SaveButton.FlatStyle = FlatStyle.System;
        SaveButton.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        SaveButton.ForeColor = SystemColors.ControlText;
        SaveButton.Location = new System.Drawing.Point(7, 317);
        SaveButton.Name = ResourceStrings.GetString(-782364447);
        SaveButton.RightToLeft = RightToLeft.No;
        SaveButton.Size = new System.Drawing.Size(74, 24);
        SaveButton.TabIndex = 3;
        SaveButton.Text = ResourceStrings.GetString(-782364429);
        SaveButton.UseVisualStyleBackColor = false;
        SaveButton.Click += SaveButton_Click;
        SecondChannelRadio.BackColor = SystemColors.Control;
        SecondChannelRadio.Cursor = Cursors.Default;
        SecondChannelRadio.Enabled = false;
        SecondChannelRadio.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        SecondChannelRadio.ForeColor = SystemColors.ControlText;
        SecondChannelRadio.Location = new System.Drawing.Point(167, 261);
        SecondChannelRadio.Name = ResourceStrings.GetString(-782364665);
        SecondChannelRadio.RightToLeft = RightToLeft.No;
        SecondChannelRadio.Size = new System.Drawing.Size(73, 17);
        SecondChannelRadio.TabIndex = 2;
        SecondChannelRadio.TabStop = true;
        SecondChannelRadio.Text = ResourceStrings.GetString(-782349025);
        SecondChannelRadio.UseVisualStyleBackColor = false;
        FirstChannelRadio.BackColor = SystemColors.Control;
        FirstChannelRadio.Checked = true;
        FirstChannelRadio.Cursor = Cursors.Default;
        FirstChannelRadio.Enabled = false;
        FirstChannelRadio.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        FirstChannelRadio.ForeColor = SystemColors.ControlText;
        FirstChannelRadio.Location = new System.Drawing.Point(87, 261);
        FirstChannelRadio.Name = ResourceStrings.GetString(-782364664);
        FirstChannelRadio.RightToLeft = RightToLeft.No;
        FirstChannelRadio.Size = new System.Drawing.Size(73, 17);
        FirstChannelRadio.TabIndex = 1;
        FirstChannelRadio.TabStop = true;
        FirstChannelRadio.Text = ResourceStrings.GetString(-782349176);
        FirstChannelRadio.UseVisualStyleBackColor = false;
        ParamList.BackColor = SystemColors.Window;
        ParamList.CheckOnClick = true;
        ParamList.Cursor = Cursors.Default;
        ParamList.Font = new Font(ResourceStrings.GetString(-782348532), 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
        ParamList.ForeColor = SystemColors.WindowText;
        ParamList.Location = new System.Drawing.Point(7, 9);
        ParamList.Name = ResourceStrings.GetString(-782364643);
        ParamList.RightToLeft = RightToLeft.No;
        ParamList.Size = new System.Drawing.Size(312, 244);
        ParamList.TabIndex = 0;
        ParamList.ItemCheck += ParamList_ItemCheck;
        CalcProgress.Location = new System.Drawing.Point(7, 285);
        CalcProgress.Name = ResourceStrings.GetString(-782351175);
        CalcProgress.Size = new System.Drawing.Size(312, 21);
        CalcProgress.TabIndex = 14;
        SaveDialog.Title = ResourceStrings.GetString(-782364627);
        HelpButton.BackColor = SystemColors.Control;
        HelpButton.Cursor = Cursors.Default;
        HelpButton.FlatStyle = FlatStyle.System;
        HelpButton.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        HelpButton.ForeColor = SystemColors.ControlText;
        HelpButton.Location = new System.Drawing.Point(247, 317);
        HelpButton.Name = ResourceStrings.GetString(-782349004);
        HelpButton.RightToLeft = RightToLeft.No;
        HelpButton.Size = new System.Drawing.Size(74, 24);
        HelpButton.TabIndex = 6;
        HelpButton.Text = ResourceStrings.GetString(-782348986);
        HelpButton.UseVisualStyleBackColor = false;
        HelpButton.Click += HelpButton_Click;
        CopyButton.BackColor = SystemColors.Control;
        CopyButton.Cursor = Cursors.Default;
        CopyButton.FlatStyle = FlatStyle.System;
        CopyButton.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        CopyButton.ForeColor = SystemColors.ControlText;
        CopyButton.Location = new System.Drawing.Point(87, 317);
        CopyButton.Name = ResourceStrings.GetString(-782348493);
        CopyButton.RightToLeft = RightToLeft.No;
        CopyButton.Size = new System.Drawing.Size(74, 24);
        CopyButton.TabIndex = 4;
        CopyButton.Text = ResourceStrings.GetString(-782348473);
        CopyButton.UseVisualStyleBackColor = false;
        CopyButton.Click += CopyButton_Click;
        CloseButton.BackColor = SystemColors.Control;
        CloseButton.Cursor = Cursors.Default;
        CloseButton.DialogResult = DialogResult.Cancel;
        CloseButton.FlatStyle = FlatStyle.System;
        CloseButton.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        CloseButton.ForeColor = SystemColors.ControlText;
        CloseButton.Location = new System.Drawing.Point(167, 317);
        CloseButton.Name = ResourceStrings.GetString(-782348982);
        CloseButton.RightToLeft = RightToLeft.No;
        CloseButton.Size = new System.Drawing.Size(74, 24);
        CloseButton.TabIndex = 5;
        CloseButton.Text = ResourceStrings.GetString(-782348966);
        CloseButton.UseVisualStyleBackColor = false;
        CloseButton.Click += delegate
        {
            CloseButton.Enabled = false;
            if (cancellationSource != null)
            {
                cancellationSource.Cancel();
            }
            if (!isCalculating)
            {
                Close();
            }
        };
        ContextHelp.HelpNamespace = ResourceStrings.GetString(-782348361);
        AcceptButton = CopyButton;
        base.AutoScaleDimensions = new SizeF(6f, 13f);
        base.AutoScaleMode = AutoScaleMode.Font;
        base.CancelButton = CloseButton;
        base.ClientSize = new System.Drawing.Size(328, 350);
        base.Controls.Add(SaveButton);
        base.Controls.Add(SecondChannelRadio);
        base.Controls.Add(FirstChannelRadio);
        base.Controls.Add(ParamList);
        base.Controls.Add(CalcProgress);
        base.Controls.Add(HelpButton);
        base.Controls.Add(CopyButton);
        base.Controls.Add(CloseButton);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        ContextHelp.SetHelpKeyword(this, ResourceStrings.GetString(-782364614));
        ContextHelp.SetHelpNavigator(this, HelpNavigator.Topic);
        Icon = (Icon)componentResourceManager.GetObject(ResourceStrings.GetString(-782348694));
        MaximizeBox = false;
        MinimizeBox = false;
        base.Name = ResourceStrings.GetString(-782364578);
        ContextHelp.SetShowHelp(this, true);
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = ResourceStrings.GetString(-782364575);
        base.Load += ParamExportForm_Load;
        ResumeLayout(false);
    }

    /// <summary>
    /// Opens the help topic named by the form's context-help keyword at WinFormSupport.HelpUrl.
    /// </summary>
    private void HelpButton_Click(object sender, EventArgs e)
    {
        Help.ShowHelp(this, WinFormSupport.HelpUrl, HelpNavigator.Topic, ContextHelp.GetHelpKeyword(this));
    }
}
