/*
 * Lets the user edit a wave's selection as a start, an end and a duration, shown in seconds or in
 * samples, and writes the result back to the wave when OK is pressed. The Get methods turn combo
 * box text into sample indices, and the Set methods turn sample indices back into text, replacing
 * values that match the last sample or an IR position with a marker entry. The Validating handlers
 * keep start no later than end and length equal to end minus start plus one whenever a box loses
 * focus. Window position, unit choice, the last values and five recent values per box are read
 * from Settings on Load and written back on FormClosed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PrideRia.App.Settings;
using PrideRia.Domain;
using PrideRia.Services;
using PrideRia.Services.UI;

internal sealed class SelectionDialog : Form
{
    //The wave whose selection is edited.
    private clsWave wave;

    //Local variable used to determine if the config form is loading for the first time.
    private bool loading;

    /// <summary>
    /// Owns the tool tip and error provider so that Dispose releases them with the form.
    /// </summary>
    private IContainer components;

    #region Windows Form Designer generated code
    internal ToolTip toolTip;
    internal ComboBox lengthBox;
    internal RadioButton samplesRadio;
    internal RadioButton secondsRadio;
    internal ComboBox endBox;
    internal ComboBox startBox;
    internal HelpProvider helpProvider;
    internal Button okButton;
    internal Button cancelButton;
    internal ErrorProvider errorProvider;
    internal Label lengthLabel;
    internal Label endLabel;
    internal Label startLabel;
    #endregion

    /// <summary>
    /// Recent values in samples, newest at index 0, with -1 marking an empty slot; they are loaded
    /// on Load, shown by FillFavorites and updated by AddFavorite on close.
    /// </summary>
    private int[] startFavorites = new int[5];
    private int[] endFavorites = new int[5];
    private int[] lengthFavorites = new int[5];

    /// <summary>
    /// The loading flag stays true until the end of SelectionDialog_Load, so radio changes made
    /// while restoring settings do not convert the box texts.
    /// </summary>
    internal SelectionDialog(clsWave lbtsSelectionMarkers)
    {
        wave = lbtsSelectionMarkers;

        //Get the last used values from the configfile
        loading = true;
        InitializeComponent();
    }

    #region Eventhandlers

    /// <summary>
    /// Restores the window position and unit choice, then the favorites, then the start, end and
    /// length, and only then clears the loading flag.
    /// </summary>
    private void SelectionDialog_Load(object sender, EventArgs e)
    {
        try
        {
            //Retrive properties used last time
            Left = Settings.Instance().ReadSetting("SelectorLocationX", (Screen.PrimaryScreen.Bounds.Width - Width) / 2);
            Top = Settings.Instance().ReadSetting("SelectorLocationY", (Screen.PrimaryScreen.Bounds.Height - Height) / 2);
            // Setting Checked here raises CheckedChanged, but the handlers skip conversion because
            // loading is still true.
            samplesRadio.Checked = Settings.Instance().ReadSetting("UseMilliSeconds", false);
            secondsRadio.Checked = !samplesRadio.Checked;

            for (short lbtsCounter = 0; lbtsCounter <= 4; lbtsCounter++)
            {
                startFavorites[lbtsCounter] = Settings.Instance().ReadSetting("SelectorStart" + lbtsCounter.ToString(), -1);
                endFavorites[lbtsCounter] = Settings.Instance().ReadSetting("SelectorEnd" + lbtsCounter.ToString(), -1);
                lengthFavorites[lbtsCounter] = Settings.Instance().ReadSetting("SelectorSize" + lbtsCounter.ToString(), -1);
            }
            // The favorites are filled after the unit is set, so they are formatted in the
            // restored unit.
            FillFavorites();

            //Set some new properties
            if (wave.Selection)
            {
                SetStart(wave.SelectionStart);
                // End is inclusive, so a selection starting at 100 with length 50 ends at sample
                // 149.
                SetEnd(wave.SelectionStart + wave.SelectionLength - 1);
                SetLength(wave.SelectionLength);
            }
            else
            {
                // Saved values are clamped to the current file; with 1000 samples, a saved start
                // of 1500 becomes 999.
                SetStart(Math.Min(Settings.Instance().ReadSetting("SelectorStart", 0), wave.AudioFile.SampleCount - 1));
                SetEnd(Math.Min(Settings.Instance().ReadSetting("SelectorEnd", wave.AudioFile.SampleCount - 1), wave.AudioFile.SampleCount - 1));
                // Length is limited to the span between the clamped start and end, so start 0 and
                // end 499 allow at most 500 samples.
                SetLength(Math.Min(Settings.Instance().ReadSetting("SelectorSize", wave.AudioFile.SampleCount), GetEnd() - GetStart() + 1));
            }

            loading = false;
        }
        catch (Exception exc)
        {
            ExceptionHandler.HandleException(exc);
        }
    }

    /// <summary>
    /// Clamps the selection to the file before storing it; with 1000 samples, start 900 and length
    /// 200 become a length of 100.
    /// </summary>
    private void okButton_Click(object sender, EventArgs e)
    {
        //The user change the selection.
        wave.Selection = true;
        wave.SelectionStart = GetStart();
        wave.SelectionLength = Math.Min(GetLength(), wave.AudioFile.SampleCount);
        if (wave.SelectionStart + wave.SelectionLength > wave.AudioFile.SampleCount)
            wave.SelectionLength = wave.AudioFile.SampleCount - wave.SelectionStart;

        //Lock the selection and close
        wave.OnSelectionLock();
        Close();
    }

    private void cancelButton_Click(object sender, EventArgs e)
    {
        // Close the form.
        Close();
    }

    /// <summary>
    /// Runs when the unit switches to samples and converts each box from seconds by multiplying by
    /// the sample rate, so 0.5 s at 48000 Hz becomes "24000".
    /// </summary>
    private void samplesRadio_CheckedChanged(object sender, EventArgs e)
    {
        try
        {
            if ((!loading && ((RadioButton)sender).Checked))
            {
                //Recalculate values.
                int lbtsSampleRate = wave.AudioFile.SampleRate;
                // The texts are captured before FillFavorites rebuilds the lists, so the values
                // typed in the old unit can be converted afterwards.
                string st = startBox.Text;
                string en = endBox.Text;
                string dur = lengthBox.Text;
                FillFavorites();

                // Marker entries stand for positions rather than numbers, so they are kept as they
                // are.
                if (st != "--- IR START ---" && st != "--- IR CROSSING ---")
                    st = (InputParser.UIParseFloat(st, 0) * lbtsSampleRate).ToString("0");
                startBox.Text = st;

                if (en != "--- END ---" && en != "--- IR START ---" && en != "--- IR CROSSING ---")
                    en = (InputParser.UIParseFloat(en, 0) * lbtsSampleRate).ToString("0");
                endBox.Text = en;

                dur = (InputParser.UIParseFloat(dur, 0) * lbtsSampleRate).ToString("0");
                lengthBox.Text = dur;
            }
        }
        catch (Exception exc)
        {
            ExceptionHandler.HandleException(exc);
        }
    }

    /// <summary>
    /// The reverse of samplesRadio_CheckedChanged: divides by the sample rate and shows three
    /// decimals, so 24000 at 48000 Hz becomes "0.500".
    /// </summary>
    private void secondsRadio_CheckedChanged(object sender, EventArgs e)
    {
        try
        {
            if ((!loading && ((RadioButton)sender).Checked))
            {
                //Recalculate values.
                int lbtsSampleRate = wave.AudioFile.SampleRate;
                string st = startBox.Text;
                string en = endBox.Text;
                string dur = lengthBox.Text;
                FillFavorites();

                if (st != "--- IR START ---" && st != "--- IR CROSSING ---")
                    st = (InputParser.UIParseFloat(st, 0) / lbtsSampleRate).ToString("F3");
                startBox.Text = st;

                if (en != "--- END ---" && en != "--- IR START ---" && en != "--- IR CROSSING ---")
                    en = (InputParser.UIParseFloat(en, 0) / lbtsSampleRate).ToString("F3");
                endBox.Text = en;

                dur = (InputParser.UIParseFloat(dur, 0) / lbtsSampleRate).ToString("F3");
                lengthBox.Text = dur;
            }
        }
        catch (Exception exc)
        {
            ExceptionHandler.HandleException(exc);
        }
    }

    /// <summary>
    /// Checks and clamps the start to 0 through SampleCount − 1, then pushes the end forward if the
    /// start passed it and recomputes the length inclusively.
    /// </summary>
    private void startBox_Validating(object sender, CancelEventArgs e)
    {
        try
        {
            //Update the starttime with the right values.
            if (startBox.Text != "--- IR START ---" && startBox.Text != "--- IR CROSSING ---")
            {
                if (IsValidNumber(startBox.Text))
                {
                    if (GetStart() < 0)
                        SetStart(0);
                    else if (GetStart() >= wave.AudioFile.SampleCount - 1)
                        SetStart(wave.AudioFile.SampleCount - 1);
                }
                else
                {
                    // Cancelling keeps the focus in the box until its text parses in the current
                    // unit.
                    e.Cancel = true;
                    errorProvider.SetError((Control)startBox, Resources2.StringResource428());
                }
            }

            //Update the textbox
            if (e.Cancel == false)
            {
                // With start 600 and end 500, the end becomes 600 and the length becomes 1.
                if (GetStart() > GetEnd())
                    SetEnd(GetStart());
                SetLength(GetEnd() - GetStart() + 1);
            }
        }
        catch (Exception exc)
        {
            e.Cancel = true;
            ExceptionHandler.HandleException(exc);
        }
    }

    /// <summary>
    /// Same as startBox_Validating for the end; the END marker skips the numeric check, but IR
    /// markers do not, because IsValidNumber rejects them and validation is cancelled.
    /// </summary>
    private void endBox_Validating(object sender, CancelEventArgs e)
    {
        try
        {
            //Update the endtime with the right values.
            if (endBox.Text != "--- END ---")
            {
                if (IsValidNumber(endBox.Text))
                {
                    if (GetEnd() < 0)
                        SetEnd(0);
                    else if (GetEnd() > wave.AudioFile.SampleCount - 1)
                        SetEnd(wave.AudioFile.SampleCount - 1);
                }
                else
                {
                    e.Cancel = true;
                    errorProvider.SetError((Control)endBox, Resources2.StringResource428());
                }
            }

            //Update the textbox
            if (e.Cancel == false)
            {
                if (GetStart() > GetEnd())
                    SetEnd(GetStart());
                SetLength(GetEnd() - GetStart() + 1);
            }
        }
        catch (Exception exc)
        {
            e.Cancel = true;
            ExceptionHandler.HandleException(exc);
        }
    }

    /// <summary>
    /// A negative length counts back from the end; with end 999 and length -100, the start becomes
    /// 899 and the length becomes 101.
    /// </summary>
    private void lengthBox_Validating(object sender, CancelEventArgs e)
    {
        try
        {
            if (IsValidNumber(lengthBox.Text))
            {
                if (GetLength() < 0)
                {
                    SetStart(Math.Max(0, GetEnd() + GetLength()));
                    SetLength(GetEnd() - GetStart() + 1);
                }
                else if (GetLength() > wave.AudioFile.SampleCount)
                    SetLength(wave.AudioFile.SampleCount - 1);
            }
            else
            {
                e.Cancel = true;
                errorProvider.SetError((Control)lengthBox, Resources2.StringResource428());
            }

            //Update the textbox
            if (e.Cancel == false)
            {
                // The end follows from start plus length, clamped to the last sample, and the
                // length is recomputed so the three boxes agree.
                SetEnd(GetStart() + GetLength() - 1);
                if (GetEnd() > wave.AudioFile.SampleCount - 1)
                    SetEnd(wave.AudioFile.SampleCount - 1);
                SetLength(GetEnd() - GetStart() + 1);
            }
        }
        catch (Exception exc)
        {
            e.Cancel = true;
            ExceptionHandler.HandleException(exc);
        }
    }

    /// <summary>
    /// Clears the error icon once the box has passed validation.
    /// </summary>
    private void ComboBox_Validated(object sender, EventArgs e)
    {
        errorProvider.SetError((Control)sender, string.Empty);
    }

    /// <summary>
    /// Selects the whole text when the box gets focus, so typing replaces the old value.
    /// </summary>
    private void ComboBox_Enter(object sender, EventArgs e)
    {
        ComboBox cb = (ComboBox)sender;
        cb.SelectionStart = 0;
        cb.SelectionLength = cb.Text.Length;
    }

    #endregion

    #region Local functions

    /// <summary>
    /// Maps marker text to IRStart(0) or IRStart(1) times the sample rate, truncated by the cast;
    /// otherwise it parses seconds or samples according to the radio buttons, and returns 0 if
    /// anything throws.
    /// </summary>
    private int GetStart()
    {
        int lbtsStarttime = 0;
        try
        {
            if (startBox.Text == "--- IR START ---")
                lbtsStarttime = (int)(wave.IRStart(0) * wave.AudioFile.SampleRate);
            else if (startBox.Text == "--- IR CROSSING ---")
                lbtsStarttime = (int)(wave.IRStart(1) * wave.AudioFile.SampleRate);
            else if (secondsRadio.Checked)
                lbtsStarttime = (int)(InputParser.UIParseFloat(startBox.Text, 0) * wave.AudioFile.SampleRate);
            else
                lbtsStarttime = InputParser.UIParseInt(startBox.Text, 0);
        }
        catch (Exception exc)
        {
            ExceptionHandler.HandleException(exc);
        }

        return lbtsStarttime;
    }

    /// <summary>
    /// Shows a marker when the sample equals the rounded IR position; IR CROSSING is checked only
    /// for two-channel files.
    /// </summary>
    private void SetStart(int start)
    {
        try
        {
            if (start == Math.Round(wave.IRStart(0) * wave.AudioFile.SampleRate))
                startBox.Text = "--- IR START ---";
            else if (wave.AudioFile.Channels == 2 && start == Math.Round(wave.IRStart(1) * wave.AudioFile.SampleRate))
                startBox.Text = "--- IR CROSSING ---";
            else if (secondsRadio.Checked)
                startBox.Text = ((double)start / (double)wave.AudioFile.SampleRate).ToString("F3");
            else
                startBox.Text = Convert.ToString(start);
            startBox.Refresh();
        }
        catch (Exception exc)
        {
            ExceptionHandler.HandleException(exc);
        }
    }

    /// <summary>
    /// The END marker stands for the last sample, SampleCount − 1; the other branches match
    /// GetStart.
    /// </summary>
    private int GetEnd()
    {
        int lbtsEndtime = 0;
        try
        {
            if (endBox.Text == "--- END ---")
                lbtsEndtime = wave.AudioFile.SampleCount - 1;
            else if (endBox.Text == "--- IR START ---")
                lbtsEndtime = (int)(wave.IRStart(0) * wave.AudioFile.SampleRate);
            else if (endBox.Text == "--- IR CROSSING ---")
                lbtsEndtime = (int)(wave.IRStart(1) * wave.AudioFile.SampleRate);
            else if (secondsRadio.Checked)
                lbtsEndtime = (int)(InputParser.UIParseFloat(endBox.Text, 0) * wave.AudioFile.SampleRate);
            else
                lbtsEndtime = InputParser.UIParseInt(endBox.Text, 0);
        }
        catch (Exception exc)
        {
            ExceptionHandler.HandleException(exc);
        }

        return lbtsEndtime;
    }

    private void SetEnd(int end)
    {
        try
        {
            // The last sample is tested first, so END wins when an IR position falls on the same
            // sample.
            if (end == wave.AudioFile.SampleCount - 1)
                endBox.Text = "--- END ---";
            else if (end == Math.Round(wave.IRStart(0) * wave.AudioFile.SampleRate))
                endBox.Text = "--- IR START ---";
            else if (wave.AudioFile.Channels == 2 && end == Math.Round(wave.IRStart(1) * wave.AudioFile.SampleRate))
                endBox.Text = "--- IR CROSSING ---";
            else if (secondsRadio.Checked)
                endBox.Text = ((double)end / (double)wave.AudioFile.SampleRate).ToString("F3");
            else
                endBox.Text = Convert.ToString(end);
            endBox.Refresh();
        }
        catch (Exception exc)
        {
            ExceptionHandler.HandleException(exc);
        }
    }

    /// <summary>
    /// Duration has no markers, so only the unit decides how the text is parsed.
    /// </summary>
    private int GetLength()
    {
        int lbtsDuration = 0;
        try
        {
            if (secondsRadio.Checked)
                lbtsDuration = (int)(InputParser.UIParseFloat(lengthBox.Text, 0) * wave.AudioFile.SampleRate);
            else
                lbtsDuration = InputParser.UIParseInt(lengthBox.Text, 0);
        }
        catch (Exception exc)
        {
            ExceptionHandler.HandleException(exc);
        }

        return lbtsDuration;
    }

    private void SetLength(int dur)
    {
        try
        {
            if (secondsRadio.Checked)
                lengthBox.Text = ((double)dur / (double)wave.AudioFile.SampleRate).ToString("F3");
            else
                lengthBox.Text = Convert.ToString(dur);
            lengthBox.Refresh();
        }
        catch (Exception exc)
        {
            ExceptionHandler.HandleException(exc);
        }
    }

    /// <summary>
    /// Rebuilds all three drop-down lists from the markers and favorites; it must be called again
    /// after a unit change because favorites are stored in samples and formatted for the current
    /// unit.
    /// </summary>
    private void FillFavorites()
    {
        try
        {
            startBox.Items.Clear();
            endBox.Items.Clear();
            lengthBox.Items.Clear();

            //End always contains END
            endBox.Items.Add("--- END ---");

            //Always contain IR START
            startBox.Items.Add("--- IR START ---");
            endBox.Items.Add("--- IR START ---");

            //Does it contain a second channel?
            if (wave.AudioFile.Channels > 1)
            {
                startBox.Items.Add("--- IR CROSSING ---");
                endBox.Items.Add("--- IR CROSSING ---");
            }

            //Add Favorits.
            for (short app = 0; app <= 4; app++)
            {
                //Starttime
                if (startFavorites[app] != -1)
                {
                    if (secondsRadio.Checked)
                        startBox.Items.Add(((double)startFavorites[app] / wave.AudioFile.SampleRate).ToString("F3"));
                    else
                        startBox.Items.Add(Convert.ToString(startFavorites[app]));
                }

                //Endtime
                if (endFavorites[app] != -1)
                {
                    if (secondsRadio.Checked)
                        endBox.Items.Add(((double)endFavorites[app] / wave.AudioFile.SampleRate).ToString("F3"));
                    else
                        endBox.Items.Add(Convert.ToString(endFavorites[app]));
                }

                //Size
                if (lengthFavorites[app] != -1)
                {
                    if (secondsRadio.Checked)
                        lengthBox.Items.Add(((double)lengthFavorites[app] / wave.AudioFile.SampleRate).ToString("F3"));
                    else
                        lengthBox.Items.Add(Convert.ToString(lengthFavorites[app]));
                }
            }
        }
        catch (Exception exc)
        {
            ExceptionHandler.HandleException(exc);
        }
    }

    /// <summary>
    /// Puts a value at the front and shifts the others back, dropping the oldest; [10, 20, -1, -1,
    /// -1] plus 30 gives [30, 10, 20, -1, -1]. A value already anywhere in the array leaves the
    /// array unchanged.
    /// </summary>
    private void AddFavorite(ref int[] lbtsStringArray, int lbtsNewValue)
    {
        try
        {
            //Is the New value already in the array?
            bool lbtsAlreadyOnTop = false;
            for (short lbtsCounter = 0; lbtsCounter <= 4; lbtsCounter++)
                if (lbtsStringArray[lbtsCounter] == lbtsNewValue)
                    lbtsAlreadyOnTop = true;


            //Move all the value one step to the front.
            if (!lbtsAlreadyOnTop)
            {
                for (short lbtsCounter = 4; lbtsCounter >= 1; lbtsCounter--)
                    lbtsStringArray[lbtsCounter] = lbtsStringArray[lbtsCounter - 1];
                lbtsStringArray[0] = lbtsNewValue;
            }
        }
        catch (Exception exc)
        {
            ExceptionHandler.HandleException(exc);
        }
    }

    /// <summary>
    /// In seconds mode any float parses; in samples mode only an integer does, so "1.5" is
    /// rejected.
    /// </summary>
    private bool IsValidNumber(string item)
    {
        //Validate input, number or float?
        bool lbtsNumber = false;
        float lbtsFloat = 0;
        int lbtsInt = 0;

        if (secondsRadio.Checked)
            lbtsNumber = float.TryParse(item, out lbtsFloat);
        else
            lbtsNumber = int.TryParse(item, out lbtsInt);

        return lbtsNumber;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    #endregion

    /// <summary>
    /// Creates the controls and wires their handlers. The FormClosed handler runs after both OK and
    /// Cancel: it saves the position and unit, adds the current start and end to the favorites only
    /// when they are not markers, always adds the length, writes all five slots and the last values
    /// in samples, and then drops the wave reference.
    /// </summary>
    private void InitializeComponent()
    {
        components = new Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(SelectionDialog));
        toolTip = new ToolTip(components);
        lengthBox = new ComboBox();
        samplesRadio = new RadioButton();
        secondsRadio = new RadioButton();
        endBox = new ComboBox();
        startBox = new ComboBox();
        helpProvider = new HelpProvider();
        okButton = new Button();
        cancelButton = new Button();
        errorProvider = new ErrorProvider(components);
        lengthLabel = new Label();
        endLabel = new Label();
        startLabel = new Label();
        ((ISupportInitialize)(errorProvider)).BeginInit();
        SuspendLayout();
        // 
        // lengthBox
        // 
        lengthBox.BackColor = SystemColors.Window;
        lengthBox.Cursor = Cursors.Default;
        lengthBox.Font = new Font("Tahoma", 8f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        lengthBox.ForeColor = SystemColors.WindowText;
        lengthBox.Location = new Point(59, 94);
        lengthBox.Name = "lengthBox";
        lengthBox.RightToLeft = RightToLeft.No;
        lengthBox.Size = new Size(105, 22);
        lengthBox.TabIndex = 4;
        lengthBox.Text = "0";
        lengthBox.Enter += ComboBox_Enter;
        lengthBox.Validating += lengthBox_Validating;
        lengthBox.Validated += ComboBox_Validated;
        // 
        // samplesRadio
        // 
        samplesRadio.BackColor = SystemColors.Control;
        samplesRadio.CheckAlign = ContentAlignment.MiddleRight;
        samplesRadio.Cursor = Cursors.Default;
        samplesRadio.Font = new Font("Tahoma", 8f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        samplesRadio.ForeColor = SystemColors.ControlText;
        samplesRadio.Location = new Point(94, 10);
        samplesRadio.Name = "samplesRadio";
        samplesRadio.RightToLeft = RightToLeft.No;
        samplesRadio.Size = new Size(70, 17);
        samplesRadio.TabIndex = 1;
        samplesRadio.TabStop = true;
        samplesRadio.Text = "Samples";
        samplesRadio.UseVisualStyleBackColor = false;
        samplesRadio.CheckedChanged += samplesRadio_CheckedChanged;
        // 
        // secondsRadio
        // 
        secondsRadio.BackColor = SystemColors.Control;
        secondsRadio.CheckAlign = ContentAlignment.MiddleRight;
        secondsRadio.Checked = true;
        secondsRadio.Cursor = Cursors.Default;
        secondsRadio.Font = new Font("Tahoma", 8f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        secondsRadio.ForeColor = SystemColors.ControlText;
        secondsRadio.Location = new Point(15, 10);
        secondsRadio.Name = "secondsRadio";
        secondsRadio.RightToLeft = RightToLeft.No;
        secondsRadio.Size = new Size(73, 17);
        secondsRadio.TabIndex = 0;
        secondsRadio.TabStop = true;
        secondsRadio.Text = "Seconds";
        secondsRadio.UseVisualStyleBackColor = false;
        secondsRadio.CheckedChanged += secondsRadio_CheckedChanged;
        // 
        // endBox
        // 
        endBox.BackColor = SystemColors.Window;
        endBox.Cursor = Cursors.Default;
        endBox.Font = new Font("Tahoma", 8f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        endBox.ForeColor = SystemColors.WindowText;
        endBox.Location = new Point(59, 66);
        endBox.Name = "endBox";
        endBox.RightToLeft = RightToLeft.No;
        endBox.Size = new Size(105, 22);
        endBox.TabIndex = 3;
        endBox.Text = "0";
        endBox.Enter += ComboBox_Enter;
        endBox.Validating += endBox_Validating;
        endBox.Validated += ComboBox_Validated;
        // 
        // startBox
        // 
        startBox.BackColor = SystemColors.Window;
        startBox.Cursor = Cursors.Default;
        startBox.Font = new Font("Tahoma", 8f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        startBox.ForeColor = SystemColors.WindowText;
        startBox.Location = new Point(59, 38);
        startBox.Name = "startBox";
        startBox.RightToLeft = RightToLeft.No;
        startBox.Size = new Size(105, 22);
        startBox.TabIndex = 2;
        startBox.Text = "0";
        startBox.Enter += ComboBox_Enter;
        startBox.Validating += startBox_Validating;
        startBox.Validated += ComboBox_Validated;
        // 
        // helpProvider
        // 
        helpProvider.HelpNamespace = "data/usersmanual/Calvevan2_usermanual_eng.htm";
        // 
        // okButton
        // 
        okButton.BackColor = SystemColors.Control;
        okButton.Cursor = Cursors.Default;
        okButton.FlatStyle = FlatStyle.System;
        okButton.Font = new Font("Tahoma", 8f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        okButton.ForeColor = SystemColors.ControlText;
        okButton.Location = new Point(11, 126);
        okButton.Name = "okButton";
        okButton.RightToLeft = RightToLeft.No;
        okButton.Size = new Size(74, 24);
        okButton.TabIndex = 5;
        okButton.Text = "OK";
        okButton.UseVisualStyleBackColor = false;
        okButton.Click += okButton_Click;
        // 
        // cancelButton
        // 
        cancelButton.BackColor = SystemColors.Control;
        cancelButton.Cursor = Cursors.Default;
        cancelButton.DialogResult = DialogResult.Cancel;
        cancelButton.FlatStyle = FlatStyle.System;
        cancelButton.Font = new Font("Tahoma", 8f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        cancelButton.ForeColor = SystemColors.ControlText;
        cancelButton.Location = new Point(94, 126);
        cancelButton.Name = "cancelButton";
        cancelButton.RightToLeft = RightToLeft.No;
        cancelButton.Size = new Size(74, 24);
        cancelButton.TabIndex = 6;
        cancelButton.Text = "Cancel";
        cancelButton.UseVisualStyleBackColor = false;
        cancelButton.Click += cancelButton_Click;
        // 
        // errorProvider
        // 
        errorProvider.ContainerControl = this;
        // 
        // lengthLabel
        // 
        lengthLabel.BackColor = SystemColors.Control;
        lengthLabel.Cursor = Cursors.Default;
        lengthLabel.Font = new Font("Tahoma", 8f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        lengthLabel.ForeColor = SystemColors.ControlText;
        lengthLabel.Location = new Point(4, 98);
        lengthLabel.Name = "lengthLabel";
        lengthLabel.RightToLeft = RightToLeft.No;
        lengthLabel.Size = new Size(48, 17);
        lengthLabel.TabIndex = 19;
        lengthLabel.Text = "Duration";
        lengthLabel.TextAlign = ContentAlignment.TopRight;
        // 
        // endLabel
        // 
        endLabel.BackColor = SystemColors.Control;
        endLabel.Cursor = Cursors.Default;
        endLabel.Font = new Font("Tahoma", 8f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        endLabel.ForeColor = SystemColors.ControlText;
        endLabel.Location = new Point(15, 70);
        endLabel.Name = "endLabel";
        endLabel.RightToLeft = RightToLeft.No;
        endLabel.Size = new Size(37, 17);
        endLabel.TabIndex = 18;
        endLabel.Text = "End";
        endLabel.TextAlign = ContentAlignment.TopRight;
        // 
        // startLabel
        // 
        startLabel.BackColor = SystemColors.Control;
        startLabel.Cursor = Cursors.Default;
        startLabel.Font = new Font("Tahoma", 8f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        startLabel.ForeColor = SystemColors.ControlText;
        startLabel.Location = new Point(15, 42);
        startLabel.Name = "startLabel";
        startLabel.RightToLeft = RightToLeft.No;
        startLabel.Size = new Size(37, 17);
        startLabel.TabIndex = 17;
        startLabel.Text = "Start";
        startLabel.TextAlign = ContentAlignment.TopRight;
        // 
        // frmSelector
        // 
        AcceptButton = okButton;
        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        CancelButton = cancelButton;
        ClientSize = new Size(178, 160);
        Controls.Add(lengthBox);
        Controls.Add(samplesRadio);
        Controls.Add(secondsRadio);
        Controls.Add(endBox);
        Controls.Add(startBox);
        Controls.Add(okButton);
        Controls.Add(cancelButton);
        Controls.Add(lengthLabel);
        Controls.Add(endLabel);
        Controls.Add(startLabel);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        helpProvider.SetHelpKeyword(this, "dialermanager_selectorrange.htm");
        helpProvider.SetHelpNavigator(this, HelpNavigator.Topic);
        Icon = ((Icon)(resources.GetObject("frmSelector.Icon")));
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "frmSelector";
        helpProvider.SetShowHelp(this, true);
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = "Selector Range";
        FormClosed += (_, __) =>
        {
            try
            {
                Settings.Instance().WriteSetting("SelectorLocationX", Convert.ToString(Left));
                Settings.Instance().WriteSetting("SelectorLocationY", Convert.ToString(Top));
                Settings.Instance().WriteSetting("UseMilliSeconds", Convert.ToString(samplesRadio.Checked));

                //Update the favorites
                if (startBox.Text != "--- IR START ---" && startBox.Text != "--- IR CROSSING ---")
                    AddFavorite(ref startFavorites, GetStart());
                if (endBox.Text != "--- END ---" && endBox.Text != "--- IR START ---" && endBox.Text != "--- IR CROSSING ---")
                    AddFavorite(ref endFavorites, GetEnd());
                AddFavorite(ref lengthFavorites, GetLength());

                for (short lbtsCounter = 0; lbtsCounter <= 4; lbtsCounter++)
                {
                    Settings.Instance().WriteSetting("SelectorStart" + lbtsCounter.ToString(), startFavorites[lbtsCounter]);
                    Settings.Instance().WriteSetting("SelectorEnd" + lbtsCounter.ToString(), endFavorites[lbtsCounter]);
                    Settings.Instance().WriteSetting("SelectorSize" + lbtsCounter.ToString(), lengthFavorites[lbtsCounter]);
                }
                Settings.Instance().WriteSetting("SelectorStart", GetStart());
                Settings.Instance().WriteSetting("SelectorEnd", GetEnd());
                Settings.Instance().WriteSetting("SelectorSize", GetLength());

                wave = null;
            }
            catch (Exception exc)
            {
                ExceptionHandler.HandleException(exc);
            }
        };
        Load += SelectionDialog_Load;
        ((ISupportInitialize)(errorProvider)).EndInit();
        ResumeLayout(false);

    }
}
