/*
 * Edits recording metadata for one or more audio files in a single dialog. The Populate methods
 * fill the controls by comparing each value across all selected parameter containers. ApplyChanges
 * writes the controls back to the matching clsWave objects. For each selected container it applies
 * gains and calibrations, speech levels, environment, text, position, receiver and window settings
 * in that order, then either saves the file or has called UndoSave, and reloads the container from
 * the wave. Most fields are written only when their box holds text, so values that differ between
 * files survive an edit of other fields.
 */
using IxvoRix;
using static IxvoRix.AudioFile;
using PrideRia.App.Settings;
using PrideRia.Domain;
using PrideRia.Domain.Audio;
using PrideRia.Domain.Stimulus;
using PrideRia.Services;
using PrideRia.Services.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using PrideRia.UI;

internal sealed partial class AudioParamsForm : Form
{
    /// <summary>
    /// Parameter containers for the files being edited. The Populate methods read entry 0 as the
    /// reference value, so the list must hold at least one entry.
    /// </summary>
    private List<clsParams> SelectedParams;

    /// <summary>
    /// When true, ApplyChanges writes each existing file back with SaveAs. When false, it calls
    /// UndoSave on the wave before changing it and does not save.
    /// </summary>
    private bool saveOnApply;

    /// <summary>
    /// One check box per channel, indexed 0 and 1, that shows and sets the speech delta flag of
    /// that channel.
    /// </summary>
    private CheckBox[] channelCheckBoxes;

    /// <summary>
    /// Gate for ApplyLevelSettings: while false, the window rise, flat, fall and position boxes are
    /// not written. It starts false.
    /// </summary>
    private bool calibrationEnabled;

    /// <summary>
    /// Index of the blank SystemCalibration entry when PopulateCalibrationFields had to select it
    /// because the files share no calibration; -1 otherwise. ApplyInternalValues copies nothing
    /// while that index is selected.
    /// </summary>
    private int systemCalibrationFallback = -1;

    /// <summary>
    /// Same role as systemCalibrationFallback, for the blank entry of LevelCalibrationCombo.
    /// </summary>
    private int levelCalibrationFallback = -1;

    private IContainer components;

    internal ToolTip HelpTooltip;

    internal TextBox SerialBox;

    internal TextBox LabelBox;

    internal TextBox OperatorBox;

    internal TextBox PositionBox;

    internal TextBox ProjectBox;

    internal Label InfoHeaderLabel;

    internal Label InfoSubHeaderLabel;

    internal TabControl MainTabs;

    internal TabPage GeneralTab;

    internal Label GeneralFieldLabel1;

    internal Label GeneralFieldLabel2;

    internal Label GeneralFieldLabel3;

    internal Label GeneralFieldLabel4;

    internal TabPage DetailsTab;

    internal Label DetailLabel1;

    internal Label DetailLabel2;

    internal Label DetailLabel3;

    internal Label DetailLabel4;

    internal Label DetailLabel5;

    internal Label DetailLabel6;

    internal Label DetailLabel7;

    internal Label DetailLabel8;

    internal Label DetailLabel9;

    internal Label DetailLabel10;

    internal Label DetailLabel11;

    internal Label DetailLabel12;

    internal Label DetailLabel13;

    internal Label DetailLabel14;

    internal Label DetailLabel15;

    internal Label DetailLabel16;

    internal Button CloseButton;

    internal Button ApplyButton;

    internal Button OkButton;

    internal HelpProvider ContextHelp;

    private TabPage ChannelTab;

    private TabPage ResponseTab;

    private TabPage SpectrumTab;

    internal TextBox InternalValue1Box;

    internal TextBox InternalValue2Box;

    internal TextBox InternalValue3Box;

    internal ComboBox SystemCalibrationBox;

    internal Label Caption01;

    internal Label Caption02;

    internal Label Caption03;

    internal Label Caption04;

    internal Label Caption05;

    internal Label Caption06;

    internal Label Caption07;

    internal Label Caption08;

    internal Label Caption09;

    internal Label Caption10;

    internal Label Caption11;

    internal Label Caption12;

    internal Label Caption13;

    internal Label Caption14;

    internal Label Caption15;

    internal Label Caption16;

    internal Label Caption17;

    internal Label Caption18;

    internal Label Caption19;

    internal Label Caption20;

    internal Label Caption21;

    internal Label Caption22;

    internal Label Caption23;

    internal Label Caption24;

    internal TextBox ZBox;

    internal Label ZLabel;

    internal TextBox YBox;

    internal Label YLabel;

    internal TextBox XBox;

    internal Label XLabel;

    internal TextBox TemperatureBox;

    internal TextBox HumidityBox;

    internal TextBox PressureBox;

    internal TextBox RotationBox;

    internal TextBox ReceiverNoBox;

    internal TextBox SourceNoBox;

    private ComboBox ReceiverTypeCombo;

    internal TextBox ProbeDistanceBox;

    internal Label ProbeDistanceLabel;

    private TabPage PositionTab;

    private GroupBox SourceGroup;

    private GroupBox ReceiverGroup;

    internal TextBox SourceFieldBox1;

    internal TextBox SourceFieldBox2;

    internal TextBox SourceFieldBox3;

    internal TextBox SourceFieldBox4;

    internal TextBox SourceFieldBox5;

    internal TextBox SourceFieldBox6;

    internal TextBox SourceFieldBox7;

    internal Label SourceFieldLabel1;

    internal Label SourceFieldLabel2;

    internal Label SourceFieldLabel3;

    private GroupBox CalibrationGroup;

    private Label StimulusHintLabel;

    private Label ReceiverHintLabel;

    internal TextBox CalibrationBox01;

    internal TextBox CalibrationBox02;

    internal TextBox CalibrationBox03;

    internal TextBox CalibrationBox04;

    internal TextBox CalibrationBox05;

    internal TextBox CalibrationBox06;

    internal TextBox CalibrationBox07;

    internal TextBox CalibrationBox08;

    internal TextBox CalibrationBox09;

    internal TextBox CalibrationBox10;

    internal TextBox CalibrationBox11;

    internal TextBox CalibrationBox12;

    internal TextBox CalibrationBox13;

    internal TextBox CalibrationBox14;

    internal Label CalibrationLabel1;

    internal Label CalibrationLabel2;

    internal Label CalibrationLabel3;

    internal Label CalibrationLabel4;

    internal Label CalibrationLabel5;

    internal Label CalibrationLabel6;

    internal Label CalibrationLabel7;

    private Label LevelHintLabel;

    private Label LevelHintLabel2;

    internal TextBox LevelBox1;

    internal TextBox LevelBox2;

    internal TextBox LevelBox3;

    internal TextBox LevelBox4;

    internal TextBox LevelBox5;

    internal TextBox LevelBox6;

    internal TextBox LevelBox7;

    private ErrorProvider ValidationErrors;

    internal Button CalibrateButton;

    internal Button ResetLevelButton;

    private Label NoCalibrationLabel;

    private CheckBox LevelEnabledCheck;

    private CheckBox LevelOverrideCheck;

    internal TabPage LevelTab;

    internal GroupBox LevelGroup;

    internal TextBox LevelOffsetBox1;

    internal TextBox LevelOffsetBox2;

    internal Label LevelOffsetLabel1;

    internal Label LevelOffsetLabel2;

    internal GroupBox FilterGroup;

    private Label FilterHintLabel;

    internal TextBox FilterBox1;

    internal TextBox FilterBox2;

    internal TextBox FilterBox3;

    internal TextBox FilterBox4;

    internal TextBox FilterBox5;

    internal TextBox FilterBox6;

    internal Label FilterLabel1;

    internal Label FilterLabel2;

    internal Label FilterLabel3;

    internal Label FilterLabel4;

    internal Label FilterLabel5;

    internal Label FilterLabel6;

    private Label FilterNoteLabel1;

    private Label FilterNoteLabel2;

    private Label FilterNoteLabel3;

    private GroupBox SpectrumGroup;

    private CheckBox SpectrumEnabledCheck;

    private CheckBox SpectrumAutoCheck;

    internal Button SpectrumButton;

    internal Label SpectrumLabel1;

    internal Label SpectrumLabel2;

    private ComboBox MeasurementTypeCombo;

    internal Label MeasurementLabel1;

    internal Label MeasurementLabel2;

    internal Label MeasurementLabel3;

    internal ComboBox LevelCalibrationCombo;

    internal Label LevelCalibrationLabel;

    private CheckBox AutoCalibrateCheck;

    /// <summary>
    /// Per channel (array index 0 and 1), maps each filter band to the box holding its speech
    /// signal level. ApplyCalibrationValues and PopulateMeasurementFields walk these maps instead
    /// of naming boxes one by one.
    /// </summary>
    private Dictionary<FilterId, TextBox>[] filterBoxesPrimary = new Dictionary<FilterId, TextBox>[2];

    /// <summary>
    /// Same layout as filterBoxesPrimary, but these boxes hold the speech noise level per band.
    /// </summary>
    private Dictionary<FilterId, TextBox>[] deltaTextBoxes = new Dictionary<FilterId, TextBox>[2];

    /// <summary>
    /// Creates a new Metadata Dialog based on a list of parameters.
    /// </summary>
    /// <param name="parameters">list of parameter containers. Must not be empty.</param>
    /// <param name="save">if true, the changed meta data will be written to the file</param>
    internal AudioParamsForm(List<clsParams> parameters, bool save)
    {
        // No controls are filled here; the list is kept and read later by the Populate and Apply
        // methods.
        this.SelectedParams = parameters;
        this.saveOnApply = save;
        this.InitializeComponent();
    }

    private void SaveTabSelection(object sender, FormClosedEventArgs e)
    {
        // Stores the index of the active tab as a string in the settings, under a key taken from
        // the resource strings.
        Settings.Instance().WriteSetting(ResourceStrings.GetString(-782321546), Convert.ToString(this.MainTabs.SelectedIndex));
    }

    /// <summary>
    /// Disables the controls and shows a wait cursor while the loop runs. The finally block
    /// re-enables them and closes the form whether the loop finished or an exception stopped it, so
    /// a failure on one file leaves later files unchanged.
    /// </summary>
    private void ApplyChanges(object sender, EventArgs e)
    {
        try
        {
            this.OkButton.Enabled = false;
            this.ApplyButton.Enabled = false;
            this.MainTabs.Enabled = false;
            using (CursorKeeper cursorKeeper = new CursorKeeper(Cursors.WaitCursor))
            {
                // Each container is attached only while it is used. The file's wave is looked up
                // through the Waves registry by the container's file name.
                foreach (clsParams current in this.SelectedParams)
                {
                    current.Attach();
                    string key = Waves.Instance().FindFile(current.FileName);
                    clsWave clsWave = Waves.Instance()[key];
                    // UndoSave runs before any Apply step touches the wave, and only when the
                    // dialog does not save to disk.
                    if (!this.saveOnApply)
                    {
                        clsWave.UndoSave(ResourceStrings.GetString(-782346338));
                    }
                    this.ApplyInternalValues(clsWave);
                    // ApplyCalibrationValues writes every mapped band whether or not its box is
                    // blank. The other steps leave the field of a blank box as it was.
                    this.ApplyCalibrationValues(clsWave);
                    this.ApplyEnvironment(clsWave);
                    this.ApplyTextFields(clsWave);
                    this.ApplyPosition(clsWave);
                    this.ApplyReceiverSettings(clsWave);
                    this.ApplyLevelSettings(clsWave);
                    // The wave is flagged as changed even when no box held a value.
                    clsWave.Changed = true;
                    // A new recording is not saved here even when saveOnApply is true; it is only
                    // flagged as changed.
                    if (!clsWave.NewRecording && this.saveOnApply)
                    {
                        clsWave.SaveAs(clsWave.AudioFile.FileName);
                    }
                    // The container is reattached and reloaded from the updated wave, then
                    // detached again, so its values match what was just written.
                    current.Detach();
                    current.Attach();
                    current.LoadFromWave();
                    current.Detach();
                }
            }
        }
        catch (Exception ex)
        {
            // An exception ends the whole loop. The file being processed is neither detached nor
            // reloaded, and later files are not touched.
            ExceptionHandler.HandleException(ex);
        }
        finally
        {
            this.OkButton.Enabled = true;
            this.ApplyButton.Enabled = true;
            this.MainTabs.Enabled = true;
            this.Close();
        }
    }

    private void CloseForm(object sender, EventArgs e)
    {
        this.Close();
    }

    private void ShowHelp(object sender, EventArgs e)
    {
        // Opens the help at WinFormSupport.HelpUrl on the topic stored as this form's keyword in
        // ContextHelp.
        Help.ShowHelp(this, WinFormSupport.HelpUrl, HelpNavigator.Topic, this.ContextHelp.GetHelpKeyword(this));
    }

    private void ApplyInternalValues(clsWave wave)
    {
        // The three external gains are output, channel 0 and channel 1. A blank box leaves that
        // gain unchanged; 0 is the default handed to the parser.
        this.ApplyFloatField(this.InternalValue1Box, wave, (target, value) => target.AudioFile.GainExtOut = value, 0f);
        this.ApplyFloatField(this.InternalValue2Box, wave, (target, value) => target.AudioFile.set_GainExtCha(0, value), 0f);
        this.ApplyFloatField(this.InternalValue3Box, wave, (target, value) => target.AudioFile.set_GainExtCha(1, value), 0f);
        // SelectedIndex is never -1 after PopulateCalibrationFields, which selects at least the
        // added blank entry. The chosen system calibration is copied to each file unless the
        // blank fallback entry is still selected.
        if (this.SystemCalibrationBox.SelectedIndex != -1 && this.SystemCalibrationBox.SelectedIndex != this.systemCalibrationFallback)
        {
            SystemCalibration systemCalibration = (SystemCalibration)this.SystemCalibrationBox.SelectedItem;
            systemCalibration.CopyToFile(wave.AudioFile);
        }
        // The level calibration is skipped while its combo is hidden. PopulateCalibrationFields
        // hides it unless the files share file version 3 or newer, or share an uncalibrated
        // stimulus that can be calibrated.
        if (this.LevelCalibrationCombo.Visible && this.LevelCalibrationCombo.SelectedIndex != -1 && this.LevelCalibrationCombo.SelectedIndex != this.levelCalibrationFallback)
        {
            LevelCalibration levelCalibration = (LevelCalibration)this.LevelCalibrationCombo.SelectedItem;
            levelCalibration.CopyToFile(wave.AudioFile);
        }
    }

    private void ApplyEnvironment(clsWave wave)
    {
        // Each environment value is written only when its box has text. The trailing numbers are
        // the defaults handed to UIParseFloat along with the text.
        this.ApplyFloatField(this.TemperatureBox, wave, (target, value) => target.AudioFile.Temperature = value, 20f);
        this.ApplyFloatField(this.HumidityBox, wave, (target, value) => target.AudioFile.Humidity = value, 60f);
        this.ApplyFloatField(this.PressureBox, wave, (target, value) => target.AudioFile.Pressure = value, 1013f);
    }

    private void ApplyTextFields(clsWave wave)
    {
        this.ApplyStringField(this.ProjectBox, wave, (target, value) => target.AudioFile.Project = value);
        this.ApplyStringField(this.PositionBox, wave, (target, value) => target.AudioFile.Position = value);
        this.ApplyStringField(this.OperatorBox, wave, (target, value) => target.AudioFile.Engineer = value);
        this.ApplyStringField(this.LabelBox, wave, (target, value) => target.AudioFile.Copyright = value);
        this.ApplyStringField(this.SerialBox, wave, (target, value) => target.AudioFile.Comments = value);
    }

    private void ApplyPosition(clsWave wave)
    {
        // Source, receiver and rotation numbers go through ApplyIntegerField, so non-integer text
        // throws.
        this.ApplyIntegerField(this.SourceNoBox, wave, (target, value) => target.AudioFile.SourceNo = value);
        this.ApplyIntegerField(this.ReceiverNoBox, wave, (target, value) => target.AudioFile.ReceiverNo = value);
        this.ApplyIntegerField(this.RotationBox, wave, delegate (clsWave target, int value)
        {
            target.AudioFile.Rotation = value;
        });
        // Each coordinate keeps the file's current value unless its own box has text.
        float x = wave.AudioFile.XYZ.Item1;
        if (!string.IsNullOrWhiteSpace(this.XBox.Text))
        {
            x = InputParser.UIParseFloat(this.XBox.Text, 0f);
        }
        float y = wave.AudioFile.XYZ.Item2;
        if (!string.IsNullOrWhiteSpace(this.YBox.Text))
        {
            y = InputParser.UIParseFloat(this.YBox.Text, 0f);
        }
        float z = wave.AudioFile.XYZ.Item3;
        if (!string.IsNullOrWhiteSpace(this.ZBox.Text))
        {
            z = InputParser.UIParseFloat(this.ZBox.Text, 0f);
        }
        // The triple is always rewritten as a new tuple. Example: a file at (1, 2, 3) with only X
        // holding "2.5" ends at (2.5, 2, 3).
        wave.AudioFile.XYZ = new Tuple<float, float, float>(x, y, z);
    }

    private void ApplyReceiverSettings(clsWave wave)
    {
        if (this.ReceiverTypeCombo.SelectedIndex != -1)
        {
            // The receiver type is cast from the combo's index, so the item order in the combo
            // must match the enum's numeric order.
            wave.Receiver = (ReceiverType)this.ReceiverTypeCombo.SelectedIndex;
        }
        if (this.MeasurementTypeCombo.SelectedIndex != -1)
        {
            // The measurement type comes from the data carried by the selected item, not from its
            // index.
            wave.AudioFile.MeasType = ((ListItemEx<MeasurementType>)this.MeasurementTypeCombo.SelectedItem).ItemData;
        }
        if (!string.IsNullOrWhiteSpace(this.ProbeDistanceBox.Text))
        {
            // 12 is the default handed to the parser along with the text.
            float num = InputParser.UIParseFloat(this.ProbeDistanceBox.Text, 12f);
            // The box value is divided by 1000 before it is stored: 12 in the box becomes 0.012 in
            // ProbeDist.
            wave.ProbeDist = num / 1000f;
        }
    }

    private void ApplyLevelSettings(clsWave wave)
    {
        if (!this.calibrationEnabled)
        {
            return;
        }
        // The box numbering does not follow channel order. FilterBox4, FilterBox6, FilterBox5 and
        // LevelOffsetBox2 feed channel 0; FilterBox1, FilterBox3, FilterBox2 and LevelOffsetBox1
        // feed channel 1.
        this.ApplyFloatField(this.FilterBox4, wave, (target, value) => target.AudioFile.set_WndRise(0, value), 0.5f);
        this.ApplyFloatField(this.FilterBox6, wave, (target, value) => target.AudioFile.set_WndFlat(0, value), 5.18f);
        this.ApplyFloatField(this.FilterBox5, wave, (target, value) => target.AudioFile.set_WndFall(0, value), 2.22f);
        this.ApplyFloatField(this.LevelOffsetBox2, wave, (target, value) => target.AudioFile.set_WndPos(0, value), -0.2f);
        this.ApplyFloatField(this.FilterBox1, wave, (target, value) => target.AudioFile.set_WndRise(1, value), 0.5f);
        this.ApplyFloatField(this.FilterBox3, wave, (target, value) => target.AudioFile.set_WndFlat(1, value), 5.18f);
        this.ApplyFloatField(this.FilterBox2, wave, (target, value) => target.AudioFile.set_WndFall(1, value), 2.22f);
        this.ApplyFloatField(this.LevelOffsetBox1, wave, (target, value) => target.AudioFile.set_WndPos(1, value), -0.2f);
    }

    /// <summary>
    /// Writes each channel's speech levels (signal and noise boxes per band) and its delta check
    /// into the wave. A blank box stores the unset marker -1000, so cleared levels are removed; the
    /// second channel is written only while its group is enabled.
    /// </summary>
    private void ApplyCalibrationValues(clsWave wave)
    {
        // The loop stops after channel 0 while CalibrationGroup is disabled.
        // PopulateMeasurementFields disables it unless every file has the same channel count and
        // that count is above 1.
        for (short ch = 0; ch < 2 && (ch == 0 || this.CalibrationGroup.Enabled); ch++)
        {
            // The delta flag is written for each visited channel whatever its state, so an
            // unchecked box clears the flag on every file.
            wave.AudioFile.set_SpeechDelta(ch, this.channelCheckBoxes[ch].Checked);
            foreach (KeyValuePair<FilterId, TextBox> box in this.filterBoxesPrimary[ch])
            {
                // Every band in the map is written, blank or not. The blank case is left to
                // ParseFloatOrDefault.
                wave.AudioFile.set_SpeechSignal(ch, box.Key, this.ParseFloatOrDefault(box.Value.Text, 0f));
            }
            foreach (KeyValuePair<FilterId, TextBox> box in this.deltaTextBoxes[ch])
            {
                wave.AudioFile.set_SpeechNoise(ch, box.Key, this.ParseFloatOrDefault(box.Value.Text, 0f));
            }
        }
    }

    /// <summary>
    /// Fills the speech level boxes and delta checks from the selection: a box shows the level
    /// all selected files share, or stays empty. The second channel's group is enabled only when
    /// every file has two channels.
    /// </summary>
    private void PopulateMeasurementFields()
    {
        try
        {
            // Enabling needs both a shared channel count and a count above 1. One mono file in the
            // selection disables the second channel for all files.
            this.CalibrationGroup.Enabled = this.AllValuesEqual<short>(p => p.AfInfo.Channels) && this.SelectedParams[0].AfInfo.Channels > 1;
            for (short ch = 0; ch < 2; ch++)
            {
                // Per-iteration copy of ch for the lambdas below; band does the same for each box.
                short channel = ch;
                // Checked only when all files agree and the first file's flag is true. A mixed
                // selection therefore shows unchecked, and ApplyCalibrationValues then writes
                // false to every file.
                this.channelCheckBoxes[ch].Checked = this.AllValuesEqual<bool>(p => p.AfInfo.get_SpeechDelta(channel)) && this.SelectedParams[0].AfInfo.get_SpeechDelta(channel);
                foreach (KeyValuePair<FilterId, TextBox> box in this.filterBoxesPrimary[ch])
                {
                    FilterId band = box.Key;
                    // Example: two files with 60 in a band show the formatted 60, while 60 and 62
                    // leave the box empty.
                    box.Value.Text = this.AllValuesEqual<float>(p => p.AfInfo.get_SpeechSignal(channel, band)) ? this.FormatLevel(this.SelectedParams[0].AfInfo.get_SpeechSignal(channel, band)) : string.Empty;
                }
                foreach (KeyValuePair<FilterId, TextBox> box in this.deltaTextBoxes[ch])
                {
                    FilterId band = box.Key;
                    box.Value.Text = this.AllValuesEqual<float>(p => p.AfInfo.get_SpeechNoise(channel, band)) ? this.FormatLevel(this.SelectedParams[0].AfInfo.get_SpeechNoise(channel, band)) : string.Empty;
                }
            }
        }
        catch (Exception ex)
        {
            // A failure is passed to ExceptionHandler, and the boxes not yet reached keep their
            // current text.
            ExceptionHandler.HandleException(ex);
        }
    }

    private void ApplyIntegerField(TextBox textBox, clsWave wave, Action<clsWave, int> setter)
    {
        if (!string.IsNullOrWhiteSpace(textBox.Text))
        {
            // int.Parse throws on text that is not a whole number, such as "1.5". The exception
            // reaches the catch in ApplyChanges, which ends the loop over the files.
            int arg = int.Parse(textBox.Text);
            setter(wave, arg);
        }
    }

    private void ApplyFloatField(TextBox textBox, clsWave wave, Action<clsWave, float> setter, float defaultValue)
    {
        // Unlike ApplyIntegerField, parsing goes through InputParser.UIParseFloat with a default
        // given by the caller. Blank or whitespace-only text leaves the field untouched.
        if (!string.IsNullOrWhiteSpace(textBox.Text))
        {
            float arg = InputParser.UIParseFloat(textBox.Text, defaultValue);
            setter(wave, arg);
        }
    }

    private void ApplyStringField(TextBox textBox, clsWave wave, Action<clsWave, string> setter)
    {
        // Whitespace-only text counts as blank and is not written.
        if (!string.IsNullOrWhiteSpace(textBox.Text))
        {
            setter(wave, textBox.Text);
        }
    }

    private void PopulateCalibrationFields()
    {
        // Sets the gain captions and boxes, builds the system and level calibration lists, and
        // preselects the entry all files share. Each list gets a blank entry; when no shared entry
        // can be selected, the blank one is selected and its index is kept as the fallback, so
        // ApplyInternalValues copies nothing.
        try
        {
            // The output gain controls show only when all files share a stimulus that
            // clsStimulus.IsInternal accepts.
            bool flag = false;
            if (this.AllValuesEqual<StimulusType>(clsParams => clsParams.AfInfo.Stimulus))
            {
                StimulusType stimulus = this.SelectedParams[0].AfInfo.Stimulus;
                if (clsStimulus.IsInternal(stimulus))
                {
                    flag = true;
                }
            }
            this.Caption04.Visible = flag;
            this.InternalValue1Box.Visible = flag;
            this.Caption07.Visible = flag;
            // The channel 1 gain controls show only for a shared channel count above 1.
            flag = false;
            if (this.AllValuesEqual<short>(clsParams => clsParams.AfInfo.Channels))
            {
                flag = (this.SelectedParams[0].AfInfo.Channels > 1);
            }
            this.Caption02.Visible = flag;
            this.InternalValue3Box.Visible = flag;
            this.Caption09.Visible = flag;
            this.SetTextBoxCommon<float>(this.InternalValue1Box, ResourceStrings.GetString(-782321769), clsParams => clsParams.AfInfo.GainExtOut);
            this.SetTextBoxCommon<float>(this.InternalValue2Box, ResourceStrings.GetString(-782321769), clsParams => clsParams.AfInfo.get_GainExtCha(0));
            this.SetTextBoxCommon<float>(this.InternalValue3Box, ResourceStrings.GetString(-782321769), clsParams => clsParams.AfInfo.get_GainExtCha(1));
            // Caption07 to Caption09 take the internal gains as text through GetCommonString;
            // Caption07 and Caption09 also follow the visibility set above.
            this.Caption07.Text = this.GetCommonString(clsParams => clsParams.AfInfo.GainIntOut.ToString());
            this.Caption08.Text = this.GetCommonString(clsParams => clsParams.AfInfo.get_GainIntCha(0).ToString());
            this.Caption09.Text = this.GetCommonString(clsParams => clsParams.AfInfo.get_GainIntCha(1).ToString());
            // Only device calibrations matching the shared stimulus and receiver are offered. A
            // selection with mixed stimuli or receivers gets no device entries.
            if (this.AllValuesEqual<StimulusType>(clsParams => clsParams.AfInfo.Stimulus))
            {
                if (this.AllValuesEqual<ReceiverType>(clsParams => clsParams.AfInfo.Receiver))
                {
                    StimulusType stimulusType = this.SelectedParams[0].AfInfo.Stimulus;
                    ReceiverType receiverType = this.SelectedParams[0].AfInfo.Receiver;
                    foreach (SystemCalibration current in SoundSystem.gSys.DeviceSetup.SystemCalibrations)
                    {
                        if (stimulusType == current.Stimulus && receiverType == current.Receiver)
                        {
                            this.SystemCalibrationBox.Items.Add(current);
                        }
                    }
                }
            }
            // The blank entry is always added after any device entries; its index in num serves
            // the fallback below.
            int num = this.SystemCalibrationBox.Items.Add(new SystemCalibration());
            // Example: device entries at 0 and 1, blank at 2. If all files name the entry at 1,
            // index 1 is selected. A shared name not in the list is appended at 3 and selected.
            // Differing IDs select nothing, so the check below picks 2 and stores it as
            // systemCalibrationFallback.
            if (this.AllValuesEqual<string>(clsParams => clsParams.AfInfo.SysCalID))
            {
                SystemCalibration systemCalibration = new SystemCalibration(this.SelectedParams[0].AfInfo);
                bool flag2 = false;
                int i = 0;
                while (i < this.SystemCalibrationBox.Items.Count && !flag2)
                {
                    // Matching compares the built calibration's Name with each item's ToString and
                    // stops at the first hit.
                    if (systemCalibration.Name == this.SystemCalibrationBox.Items[i].ToString())
                    {
                        flag2 = true;
                        this.SystemCalibrationBox.SelectedIndex = i;
                    }
                    else
                    {
                        i++;
                    }
                }
                if (!flag2)
                {
                    // A shared calibration that is not in the list is added from the first file's
                    // data and selected.
                    this.SystemCalibrationBox.SelectedIndex = this.SystemCalibrationBox.Items.Add(systemCalibration);
                }
            }
            if (this.SystemCalibrationBox.SelectedIndex == -1)
            {
                this.SystemCalibrationBox.SelectedIndex = num;
                this.systemCalibrationFallback = num;
            }
            // flag3 ends true only when all files share stimulus, source filter and
            // level-calibrated state, clsStimulus.CanCalibrate accepts that stimulus and filter,
            // and the files are not level calibrated.
            bool flag3 = false;
            if (this.AllValuesEqual<StimulusType>(clsParams => clsParams.AfInfo.Stimulus))
            {
                if (this.AllValuesEqual<SourceFilterType>(clsParams => clsParams.AfInfo.SourceFilter))
                {
                    if (this.AllValuesEqual<bool>(clsParams => clsParams.AfInfo.IsLevelCalibrated) && clsStimulus.CanCalibrate(this.SelectedParams[0].AfInfo.Stimulus, this.SelectedParams[0].AfInfo.SourceFilter))
                    {
                        flag3 = !this.SelectedParams[0].AfInfo.IsLevelCalibrated;
                    }
                }
            }
            // The level list appears for files sharing file version 3 or newer, or when flag3 is
            // set. It offers every device level calibration without filtering.
            if ((this.AllValuesEqual<int>(clsParams => clsParams.AfInfo.FileVersion) && this.SelectedParams[0].AfInfo.FileVersion >= 3) || flag3)
            {
                foreach (LevelCalibration current2 in SoundSystem.gSys.DeviceSetup.LevelCalibrations)
                {
                    this.LevelCalibrationCombo.Items.Add(current2);
                }
                // From here num refers to the blank entry of the level list.
                num = this.LevelCalibrationCombo.Items.Add(new LevelCalibration());
                if (this.AllValuesEqual<string>(clsParams => clsParams.AfInfo.LevelCalID))
                {
                    LevelCalibration levelCalibration = new LevelCalibration(this.SelectedParams[0].AfInfo);
                    bool flag4 = false;
                    int j = 0;
                    while (j < this.LevelCalibrationCombo.Items.Count && !flag4)
                    {
                        if (levelCalibration.Name == this.LevelCalibrationCombo.Items[j].ToString())
                        {
                            flag4 = true;
                            this.LevelCalibrationCombo.SelectedIndex = j;
                        }
                        else
                        {
                            j++;
                        }
                    }
                    if (!flag4)
                    {
                        this.LevelCalibrationCombo.SelectedIndex = this.LevelCalibrationCombo.Items.Add(levelCalibration);
                    }
                }
                if (this.LevelCalibrationCombo.SelectedIndex == -1)
                {
                    this.LevelCalibrationCombo.SelectedIndex = num;
                    this.levelCalibrationFallback = num;
                }
            }
            else
            {
                // Hiding the combo is what makes ApplyInternalValues skip the level calibration.
                this.LevelCalibrationLabel.Visible = false;
                this.LevelCalibrationCombo.Visible = false;
            }
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    private void PopulateEnvironment()
    {
        try
        {
            // All three boxes are filled through SetTextBoxCommon with the same resource-string
            // argument; ApplyEnvironment reads them back.
            this.SetTextBoxCommon<float>(this.TemperatureBox, ResourceStrings.GetString(-782321767), clsParams => clsParams.AfInfo.Temperature);
            this.SetTextBoxCommon<float>(this.HumidityBox, ResourceStrings.GetString(-782321767), clsParams => clsParams.AfInfo.Humidity);
            this.SetTextBoxCommon<float>(this.PressureBox, ResourceStrings.GetString(-782321767), clsParams => clsParams.AfInfo.Pressure);
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    private void PopulateProjectFields()
    {
        try
        {
            // Project and Position are turned into text with ToString, while the other three are
            // used as strings directly. The boxes are the same five that ApplyTextFields reads.
            this.ProjectBox.Text = this.GetCommonString(clsParams => clsParams.AfInfo.Project.ToString());
            this.PositionBox.Text = this.GetCommonString(clsParams => clsParams.AfInfo.Position.ToString());
            this.OperatorBox.Text = this.GetCommonString(clsParams => clsParams.AfInfo.Engineer);
            this.LabelBox.Text = this.GetCommonString(clsParams => clsParams.AfInfo.Copyright);
            this.SerialBox.Text = this.GetCommonString(clsParams => clsParams.AfInfo.Comments);
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    private void PopulateSourceFields()
    {
        try
        {
            // Source, receiver and rotation share one resource-string argument and the three
            // coordinates another. ApplyPosition reads these boxes back.
            this.SetTextBoxCommon<int>(this.SourceNoBox, ResourceStrings.GetString(-782345188), clsParams => clsParams.AfInfo.SourceNo);
            this.SetTextBoxCommon<int>(this.ReceiverNoBox, ResourceStrings.GetString(-782345188), clsParams => clsParams.AfInfo.ReceiverNo);
            this.SetTextBoxCommon<int>(this.RotationBox, ResourceStrings.GetString(-782345188), clsParams => clsParams.AfInfo.Rotation);
            this.SetTextBoxCommon<float>(this.XBox, ResourceStrings.GetString(-782321752), clsParams => clsParams.AfInfo.XYZ.Item1);
            this.SetTextBoxCommon<float>(this.YBox, ResourceStrings.GetString(-782321752), clsParams => clsParams.AfInfo.XYZ.Item2);
            this.SetTextBoxCommon<float>(this.ZBox, ResourceStrings.GetString(-782321752), clsParams => clsParams.AfInfo.XYZ.Item3);
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }
}
