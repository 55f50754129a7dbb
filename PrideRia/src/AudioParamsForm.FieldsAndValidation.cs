/*
 * Fills the form's labels, combo boxes and text boxes from the parameter sets in SelectedParams. A
 * field shows a value only when every selected set agrees on it; otherwise it is left empty,
 * unselected or indeterminate. GetCommonString, GetCommonValue, AllValuesEqual and
 * SetTextBoxCommon do that agreement check, comparing values by their string form, and all of them
 * read SelectedParams[0], so at least one set must be selected. Event handlers clear, copy, paste
 * and preset the two channels' filter level and delta boxes, and open a time-window preset dialog
 * that writes into the rise, flat, fall and position boxes. Other handlers check numeric input and
 * show errors through ValidationErrors.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using IxvoRix;
using static IxvoRix.AudioFile;

using PrideRia.App.View;
using PrideRia.Domain;
using PrideRia.Domain.Stimulus;
using PrideRia.Services;
using PrideRia.Services.UI;


internal sealed partial class AudioParamsForm : System.Windows.Forms.Form
{
		#region private Methoden


		/// <summary>
		/// Rebuilds the detail panel from the current selection. All the work sits in one try
		/// block, so an exception goes to ExceptionHandler and the fields after the failing step
		/// are not updated.
		/// </summary>
		private void RefreshParamInfo()
		{
            try
            {

                // GetCommonString returns an empty string when the selected sets differ, so each
                // detail label is blank for a mixed selection.
                this.DetailLabel9.Text = this.GetCommonString(p => p.AfInfo.FileName);
                this.DetailLabel12.Text = this.GetCommonString(p => p.AfInfo.CalvevanVersion.ToString());
                this.DetailLabel11.Text = this.GetCommonString(p => p.AfInfo.AvgCount.ToString());
                this.DetailLabel4.Text = this.GetCommonString(p => p.AfInfo.Channels.ToString());
                this.DetailLabel3.Text = this.GetCommonString(p => p.AfInfo.SampleRate.ToString());
                this.DetailLabel2.Text = this.GetCommonString(p => p.AfInfo.BitsPerSample.ToString());
                // The duration in seconds is SampleCount divided by SampleRate, both as double, so
                // 96000 samples at 48000 Hz gives 2. The result is then formatted with a resource
                // format string.
                this.DetailLabel1.Text = this.GetCommonString(p => ((double)p.SampleCount / (double)p.AfInfo.SampleRate).ToString(ResourceStrings.GetString(-782339139)));
                // Cleared first, so a selection with mixed stimuli leaves this label empty because
                // the switch below does not run.
                this.ProbeDistanceLabel.Text = string.Empty;
                // Both free-field microphone sweep variants share one text. Any stimulus type not
                // listed falls to the default text.
                if (this.AllValuesEqual<StimulusType>(a => a.AfInfo.Stimulus)) {
                    switch (this.SelectedParams[0].AfInfo.Stimulus) {
                        case StimulusType.Click_NRZ:            this.ProbeDistanceLabel.Text = ResourceStrings.GetString(-782321733); break;
                        case StimulusType.Click_1kHz_NRZ:       this.ProbeDistanceLabel.Text = ResourceStrings.GetString(-782321713); break;
                        case StimulusType.Click_4kHz_NRZ:       this.ProbeDistanceLabel.Text = ResourceStrings.GetString(-782321701); break;
                        case StimulusType.Click_0_25_4:         this.ProbeDistanceLabel.Text = ResourceStrings.GetString(-782321668); break;
                        case StimulusType.Sweep_NRZ:            this.ProbeDistanceLabel.Text = ResourceStrings.GetString(-782321894); break;
                        case StimulusType.Burst_1kHz_NRZ:       this.ProbeDistanceLabel.Text = ResourceStrings.GetString(-782321857); break;
                        case StimulusType.Burst_3kHz_NRZ:       this.ProbeDistanceLabel.Text = ResourceStrings.GetString(-782321845); break;
                        case StimulusType.Burst_1kHz_0_100_NRZ: this.ProbeDistanceLabel.Text = ResourceStrings.GetString(-782321812); break;
                        case StimulusType.Burst_3kHz_0_100_NRZ: this.ProbeDistanceLabel.Text = ResourceStrings.GetString(-782322038); break;
                        case StimulusType.Spot_1kHz:            this.ProbeDistanceLabel.Text = ResourceStrings.GetString(-782322001); break;
                        case StimulusType.Spot_3kHz:            this.ProbeDistanceLabel.Text = ResourceStrings.GetString(-782321991); break;
                        case StimulusType.Sweep_RP:             this.ProbeDistanceLabel.Text = ResourceStrings.GetString(-782321967); break;
                        case StimulusType.Sweep_ZW:             this.ProbeDistanceLabel.Text = ResourceStrings.GetString(-782321943); break;
                        case StimulusType.Sweep_Freefieldmic:
                        case StimulusType.Sweep_Freefieldmic_comp: this.ProbeDistanceLabel.Text = ResourceStrings.GetString(-782322173); break;
                        case StimulusType.DPOAE_Chirp:          this.ProbeDistanceLabel.Text = ResourceStrings.GetString(-782322146); break;
                        case StimulusType.DPOAE_Sweep:          this.ProbeDistanceLabel.Text = ResourceStrings.GetString(-782322106); break;
                        case StimulusType.DPOAE_1kHz:           this.ProbeDistanceLabel.Text = ResourceStrings.GetString(-782322066); break;
                        case StimulusType.DPOAE_2kHz:           this.ProbeDistanceLabel.Text = ResourceStrings.GetString(-782322273); break;
                        case StimulusType.DPOAE_2Dot5kHz:       this.ProbeDistanceLabel.Text = ResourceStrings.GetString(-782322228); break;
                        case StimulusType.DPOAE_3kHz:           this.ProbeDistanceLabel.Text = ResourceStrings.GetString(-782322178); break;
                        case StimulusType.DPOAE_3Dot5kHz:       this.ProbeDistanceLabel.Text = ResourceStrings.GetString(-782322400); break;
                        case StimulusType.DPOAE_4kHz:           this.ProbeDistanceLabel.Text = ResourceStrings.GetString(-782322355); break;
                        case StimulusType.DPOAE_5kHz:           this.ProbeDistanceLabel.Text = ResourceStrings.GetString(-782322314); break;
                        case StimulusType.DPOAE_6kHz:           this.ProbeDistanceLabel.Text = ResourceStrings.GetString(-782322545); break;
                        default : 
                            this.ProbeDistanceLabel.Text = ResourceStrings.GetString(-782322524);
                            break;
                    }
                }

                // Intermittent
                if (this.AllValuesEqual(a => a.AfInfo.Intermittent)) {
                    // A shared Intermittent flag maps to Checked or Unchecked. A mixed selection
                    // gives Indeterminate, and the combo logic below reads that state.
                    this.AutoCalibrateCheck.CheckState = this.SelectedParams[0].AfInfo.Intermittent 
                                        ? CheckState.Checked 
                                        : CheckState.Unchecked;
                } else {
                    this.AutoCalibrateCheck.CheckState = CheckState.Indeterminate;
                }


                // BeginUpdate and EndUpdate wrap the clear and refill so the combo redraws once
                // instead of once per item.
                this.MeasurementTypeCombo.BeginUpdate();
                this.MeasurementTypeCombo.Items.Clear();
              
                this.MeasurementTypeCombo.Items.Add(new ListItemEx<MeasurementType>(ResourceStrings.GetString(-782322505), MeasurementType.Measurement));
                int channelCount;
                // The Intermittent entry is offered when the check box is checked or
                // indeterminate, or when the channel label parses as 2. For mixed channel counts
                // DetailLabel4 is empty, so TryParse fails there. The combo therefore holds two or
                // three items.
                if (this.AutoCalibrateCheck.CheckState == CheckState.Checked || this.AutoCalibrateCheck.CheckState == CheckState.Indeterminate || (int.TryParse(this.DetailLabel4.Text, out channelCount) && channelCount == 2)) {
                    this.MeasurementTypeCombo.Items.Add(new ListItemEx<MeasurementType>(ResourceStrings.GetString(-782322482), MeasurementType.Intermittent));
                }
                this.MeasurementTypeCombo.Items.Add(new ListItemEx<MeasurementType>(ResourceStrings.GetString(-782343481), MeasurementType.RampedOff));

                // Clearing the selection first means a selection with mixed measurement types
                // shows no entry.
                this.MeasurementTypeCombo.SelectedIndex = -1;
                if (this.AllValuesEqual<MeasurementType>(a => a.AfInfo.MeasType)) {
                    switch (this.SelectedParams[0].AfInfo.MeasType) {
                        case MeasurementType.Measurement:
                            this.MeasurementTypeCombo.SelectedIndex = 0;
                            break;
                        case MeasurementType.Intermittent:
                            // Index 1 is the Intermittent entry when the check above added it.
                            this.MeasurementTypeCombo.SelectedIndex = 1;
                            break;
                        case MeasurementType.RampedOff:
                            // RampedOff is always added last, so its index is Count - 1. That is 2
                            // when Intermittent is listed and 1 otherwise.
                            this.MeasurementTypeCombo.SelectedIndex = this.MeasurementTypeCombo.Items.Count - 1;
                            break;
                        default: 
                            break;
                    }
                }
                this.MeasurementTypeCombo.EndUpdate();

                // Name
                this.SpectrumLabel1.Visible = false;
                this.SpectrumLabel2.Visible = false;
                // The user stimulus is shown only when every set has the same stimulus,
                // clsStimulus.IsUser accepts it, and every set names the same UserStimulus path.
                // The tooltip gets the full path and the label gets only the file name.
                if (this.AllValuesEqual<StimulusType>(a => a.AfInfo.Stimulus) && clsStimulus.IsUser(this.SelectedParams[0].AfInfo.Stimulus))
                {
                    if (this.AllValuesEqual<string>(a => a.AfInfo.UserStimulus))
                    {
                        this.HelpTooltip.SetToolTip(this.SpectrumLabel1, this.SelectedParams[0].AfInfo.UserStimulus);
                        this.SpectrumLabel1.Text = Path.GetFileName(this.SelectedParams[0].AfInfo.UserStimulus);
                        this.SpectrumLabel1.Visible = true;
                        this.SpectrumLabel2.Visible = true;
                    }
                }
                this.MeasurementLabel2.Visible = false;
                this.MeasurementLabel3.Visible = false;
                // The device label is shown only when every set names the same device and that
                // name is not blank.
                if (this.AllValuesEqual<string>(a => a.AfInfo.Device) && !string.IsNullOrWhiteSpace(this.SelectedParams[0].AfInfo.Device))
                {
                    this.HelpTooltip.SetToolTip(this.MeasurementLabel2, this.SelectedParams[0].AfInfo.Device);
                    this.MeasurementLabel2.Text = this.SelectedParams[0].AfInfo.Device;
                    this.MeasurementLabel2.Visible = true;
                    this.MeasurementLabel3.Visible = true;
                }

                // Empfaenger
                this.ReceiverTypeCombo.SelectedIndex = -1;
                // The captions and the probe distance box are hidden first and shown again only
                // for the receiver types handled below.
                this.Caption18.Visible = false;
                this.Caption17.Visible = false;
                this.ProbeDistanceBox.Visible = false;
                if (this.AllValuesEqual<ReceiverType>(a => a.AfInfo.Receiver))
                {
                    ReceiverType rt = this.SelectedParams[0].AfInfo.Receiver;
                    // The enum value is used directly as the combo index, so the combo's item
                    // order must match the numeric order of ReceiverType.
                    this.ReceiverTypeCombo.SelectedIndex = (int)rt;
                    // Earpiece_IS156 keeps Caption18's current text. The two headrest types also
                    // replace Caption18 with a resource text.
                    if (rt == ReceiverType.Earpiece_IS156)
                    {
                        this.ProbeDistanceBox.Visible = true;
                        this.Caption18.Visible = true;
                        this.Caption17.Visible = true;
                    }
                    else if (rt == ReceiverType.Headrest_wo_CubeCorrection || rt == ReceiverType.Headrest_with_CubeCorrection)
                    {
                        this.ProbeDistanceBox.Visible = true;
                        this.Caption18.Text = ResourceStrings.GetString(-782322463);
                        this.Caption18.Visible = true;
                        this.Caption17.Visible = true;
                    }
                }
                if (this.SelectedParams.Count == 1)
                {
                    // Each refresh with exactly one selected set removes the combo's current last
                    // receiver entry.
                    this.ReceiverTypeCombo.Items.RemoveAt(this.ReceiverTypeCombo.Items.Count - 1);
                }

                // Cleared so that mixed probe distances leave the box empty.
                this.ProbeDistanceBox.Text = string.Empty;
                if (this.AllValuesEqual<float>(a => a.AfInfo.ProbeDist))
                {
                    // The stored distance is multiplied by 1000 for display, so 0.012 becomes 12
                    // before formatting.
                    this.ProbeDistanceBox.Text = (this.SelectedParams[0].AfInfo.ProbeDist*1000f).ToString(ResourceStrings.GetString(-782339139));
                }
   
                // Echo Stimuli
                if (this.AllValuesEqual<StimulusType>(a => a.AfInfo.Stimulus) && clsStimulus.IsEcho(this.SelectedParams[0].AfInfo.Stimulus))
                {
                    this.SourceFieldLabel3.Visible = true;
                    this.SourceFieldLabel2.Visible = true;
                    this.SourceFieldLabel1.Visible = true;
                    // The displayed echo level is 60 plus the offset EchoStimulus.GetLevel returns
                    // for the first set's EchoId. An offset of -5 shows 55.
                    float echoLev = 60.0f + EchoStimulus.GetLevel(this.SelectedParams[0].AfInfo.EchoId);
                    this.SourceFieldLabel2.Text = echoLev.ToString(ResourceStrings.GetString(-782349584));
                }
                // GUID
                if (this.SelectedParams.Count == 1)
                {
                    // The GUID is shown only for a single selection, because each set carries its
                    // own.
                    Guid guid = this.SelectedParams[0].AfInfo.GUID;
                    this.NoCalibrationLabel.Text = guid.ToString();
                }
                else
                {
                    this.NoCalibrationLabel.Text = string.Empty;
                }


            }
            catch (Exception err)
			{
                // Errors are reported here instead of escaping the refresh.
                ExceptionHandler.HandleException(err);
			}
		}


        /// <summary>
        /// Index 0 of the Wnd arrays goes to FilterBox4, FilterBox6, FilterBox5 and
        /// LevelOffsetBox2, and index 1 goes to FilterBox1, FilterBox3, FilterBox2 and
        /// LevelOffsetBox1. SetTimeWindowFields and OnTimeWindowPresetsClick use the same mapping.
        /// When calibrationEnabled is false nothing is touched and the boxes keep their text.
        /// </summary>
        private void RefreshTimeWindowFields()
        {
            if (!this.calibrationEnabled)
            {
                return;
            }

            this.SetTextBoxCommon<float>(this.FilterBox4, ResourceStrings.GetString(-782321752), p => p.WndRiseMs[0]);
            this.SetTextBoxCommon<float>(this.FilterBox6, ResourceStrings.GetString(-782321752), p => p.WndFlatMs[0]);
            this.SetTextBoxCommon<float>(this.FilterBox5, ResourceStrings.GetString(-782321752), p => p.WndFallMs[0]);
            this.SetTextBoxCommon<float>(this.LevelOffsetBox2, ResourceStrings.GetString(-782321752), p => p.WndPosMs[0]);

            this.SetTextBoxCommon<float>(this.FilterBox1, ResourceStrings.GetString(-782321752), p => p.WndRiseMs[1]);
            this.SetTextBoxCommon<float>(this.FilterBox3, ResourceStrings.GetString(-782321752), p => p.WndFlatMs[1]);
            this.SetTextBoxCommon<float>(this.FilterBox2, ResourceStrings.GetString(-782321752), p => p.WndFallMs[1]);
            this.SetTextBoxCommon<float>(this.LevelOffsetBox1, ResourceStrings.GetString(-782321752), p => p.WndPosMs[1]);
        }


        /// <summary>
        /// Returns the first set's string when every set yields an equal string (ordinal comparison
        /// through !=), and an empty string at the first mismatch. The loop also visits index 0,
        /// which always matches. An empty selection throws on SelectedParams[0].
        /// </summary>
        private string GetCommonString(Func<clsParams, string> getString)
        {
            string strRes = getString(this.SelectedParams[0]);
            foreach (clsParams p in this.SelectedParams)
            {
                if (strRes != getString(p))
                {
                    strRes = string.Empty;
                    break;
                }
            }

            return strRes;
        }


        /// <summary>
        /// Works like GetCommonString for any type, comparing through ToString. On a mismatch it
        /// returns default(T), for example 0 for float, which cannot be told apart from a real
        /// shared zero.
        /// </summary>
        private T GetCommonValue<T>(Func<clsParams, T> getResult)
        {
            T res = getResult(this.SelectedParams[0]);
            foreach (clsParams p in this.SelectedParams)
            {
                if (res.ToString() != getResult(p).ToString())
                {
                    res = default(T);
                    break;
                }
            }
            return res;
        }


        /// <summary>
        /// Returns true only when every set's value has the same ToString text as the first set's.
        /// Values that format alike therefore count as equal. The getter must not return null,
        /// because calling ToString on null throws.
        /// </summary>
        private bool AllValuesEqual<T>(Func<clsParams, T> getResult1)
        {
            bool bRes = false;
            T res1 = getResult1(this.SelectedParams[0]);
            foreach (clsParams p in this.SelectedParams)
            {
                if (res1.ToString() != getResult1(p).ToString())
                {
                    return false;
                }
            }
            bRes = true;

            return bRes;
        }


        /// <summary>
        /// The box is cleared first and filled only when all sets agree. For example, the float 2.5
        /// is passed to string.Format with the given format.
        /// </summary>
        private void SetTextBoxCommon<T>(TextBox textBox, string format, Func<clsParams, T> getter)
        {
            textBox.Text = string.Empty;
            if (this.AllValuesEqual<T>(getter))
            {
                getter(this.SelectedParams[0]);
                textBox.Text = string.Format(format, getter(this.SelectedParams[0]));
            }

        }
        #endregion
        #region Methoden für das Fenster


        /// <summary>
        /// Empties the level and delta boxes for filters A through G. The outer index 0 or 1
        /// selects the channel.
        /// </summary>
        private void ClearFilterTextBoxes(object sender, System.EventArgs e)
		{
            try
            {
                for (short i = 0; i < 2; i++)
                {
                    for (FilterId id = FilterId.A; id <= FilterId.G; id++)
                    {
                        this.filterBoxesPrimary[i][id].Text = string.Empty;
                        this.deltaTextBoxes[i][id].Text = string.Empty;
                    }
                }
            }
            catch (Exception err)
            {
                ExceptionHandler.HandleException(err);
            }
		}


        /// <summary>
        /// The sender is cast with as, so this handler assumes it is raised by frmSpeechPresets.
        /// </summary>
        private void OnSpeechPresetsApplied(object sender, System.EventArgs e) {
            frmSpeechPresets frm = sender as frmSpeechPresets;
            this.ApplySpeechPresets(frm.Levels, frm.Deltas);
        }


        /// <summary>
        /// The first index of levels selects the level (0) or the delta (1), the second selects the
        /// channel, and the third is the filter id minus 3, so a FilterId with value 5 reads
        /// position 2. deltas[i] sets that channel's check box.
        /// </summary>
        private void ApplySpeechPresets(float[,,] levels, bool[] deltas) {
            for (short i = 0; i < 2; i++) {
                this.channelCheckBoxes[i].Checked = deltas[i];
            
                for (FilterId id = FilterId.A; id <= FilterId.G; id++) {
                    int pos = (int)id - 3;
                    this.filterBoxesPrimary[i][id].Text = this.FormatLevel(levels[0, i, pos]);
                    this.deltaTextBoxes[i][id].Text = this.FormatLevel(levels[1, i, pos]);
                }
            }

        }


        /// <summary>
        /// Blank text yields -1000, the value FormatLevel shows as empty. Other text goes to
        /// InputParser.UIParseFloat together with defaultValue.
        /// </summary>
        private float ParseFloatOrDefault(string strVal, float defaultValue) {
            return !string.IsNullOrWhiteSpace(strVal) ? InputParser.UIParseFloat(strVal, defaultValue) : -1000f;
        }


        /// <summary>
        /// Levels above -1000 are formatted. -1000 and anything lower become an empty string, so a
        /// -1000 from ParseFloatOrDefault shows as a blank box.
        /// </summary>
        private string FormatLevel(float level)
        {
            return level > -1000 ? level.ToString(ResourceStrings.GetString(-782349498)) : string.Empty;
        }


        /// <summary>
        /// Returns true as soon as any selected set uses either headrest receiver. An empty
        /// selection returns false.
        /// </summary>
        private bool AnyProbeReceiver()
        {
            foreach (clsParams f in this.SelectedParams)
            {
                if (f.AfInfo.Receiver == ReceiverType.Headrest_wo_CubeCorrection || f.AfInfo.Receiver == ReceiverType.Headrest_with_CubeCorrection)
                {
                    return true;
                }
            }
            return false;
        }



        /// <summary>
        /// Empty boxes become NaN, which SetTimeWindowFields writes back as an empty string, so a
        /// missing value survives the round trip. Non-numeric text makes float.Parse throw, and the
        /// catch below handles it. The dialog is seeded from channel 0 when SpectrumAutoCheck is
        /// checked, and from channel 1 otherwise.
        /// </summary>
        private void OnTimeWindowPresetsClick(object sender, System.EventArgs e)
        {
            try
            {
                float rise = string.IsNullOrEmpty(this.FilterBox4.Text) ? float.NaN : float.Parse(this.FilterBox4.Text);
                float flat = string.IsNullOrEmpty(this.FilterBox6.Text) ? float.NaN : float.Parse(this.FilterBox6.Text);
                float fall = string.IsNullOrEmpty(this.FilterBox5.Text) ? float.NaN : float.Parse(this.FilterBox5.Text);
                float pos = string.IsNullOrEmpty(this.LevelOffsetBox2.Text) ? float.NaN : float.Parse(this.LevelOffsetBox2.Text);

                float rise_l = string.IsNullOrEmpty(this.FilterBox1.Text) ? float.NaN : float.Parse(this.FilterBox1.Text);
                float flat_l = string.IsNullOrEmpty(this.FilterBox3.Text) ? float.NaN : float.Parse(this.FilterBox3.Text);
                float fall_l = string.IsNullOrEmpty(this.FilterBox2.Text) ? float.NaN : float.Parse(this.FilterBox2.Text);
                float pos_l = string.IsNullOrEmpty(this.LevelOffsetBox1.Text) ? float.NaN : float.Parse(this.LevelOffsetBox1.Text);

                using (frmTimeWindowPresets frm = new frmTimeWindowPresets())
                {
                    frm.Rise = this.SpectrumAutoCheck.Checked ? rise : rise_l;
                    frm.Flat = this.SpectrumAutoCheck.Checked ? flat : flat_l;
                    frm.Fall = this.SpectrumAutoCheck.Checked ? fall : fall_l;
                    frm.Pos = this.SpectrumAutoCheck.Checked ? pos : pos_l;

                    // While the dialog is open, each WindowChangedEvent previews the values into
                    // the boxes through OnTimeWindowChanged. The handler is removed once
                    // ShowDialog returns.
                    frm.WindowChangedEvent += this.OnTimeWindowChanged;
                    DialogResult dRes = frm.ShowDialog();
                    frm.WindowChangedEvent -= this.OnTimeWindowChanged;

                    if (dRes == DialogResult.OK)
                    {
                        if (this.SpectrumAutoCheck.Checked)
                        {
                            // On OK, the dialog values go to each channel whose check box is
                            // checked. Unchecked channels keep their current text.
                            this.SetTimeWindowFields(0, frm.Rise, frm.Flat, frm.Fall, frm.Pos);
                        }
                        if (this.SpectrumEnabledCheck.Checked)
                        {
                            this.SetTimeWindowFields(1, frm.Rise, frm.Flat, frm.Fall, frm.Pos);
                        }
                    }
                    else
                    {
                        // Any result other than OK restores the values read before the dialog
                        // opened, undoing the live previews.
                        this.SetTimeWindowFields(0, rise, flat, fall, pos);
                        this.SetTimeWindowFields(1, rise_l, flat_l, fall_l, pos_l);
                    }
                }
            }
            catch (Exception err)
            {
                ExceptionHandler.HandleException(err);
            }
        }

        /// <summary>
        /// Applies the same channel choice as the OK branch. The sender must be
        /// frmTimeWindowPresets.
        /// </summary>
        private void OnTimeWindowChanged(object sender, System.EventArgs e)
        {
            frmTimeWindowPresets frm = sender as frmTimeWindowPresets;
            if (this.SpectrumAutoCheck.Checked)
            {
                this.SetTimeWindowFields(0, frm.Rise, frm.Flat, frm.Fall, frm.Pos);
            }
            if (this.SpectrumEnabledCheck.Checked)
            {
                this.SetTimeWindowFields(1, frm.Rise, frm.Flat, frm.Fall, frm.Pos);

            }
        }

        /// <summary>
        /// nChan 0 writes the channel 0 boxes and any other value writes the channel 1 boxes. A NaN
        /// argument clears its box.
        /// </summary>
        private void SetTimeWindowFields(int nChan, float rise, float flat, float fall, float pos)
        {
            if (nChan == 0)
            {
                this.FilterBox4.Text = float.IsNaN(rise) ? string.Empty : string.Format(ResourceStrings.GetString(-782321752), rise);
                this.FilterBox6.Text = float.IsNaN(flat) ? string.Empty : string.Format(ResourceStrings.GetString(-782321752), flat);
                this.FilterBox5.Text = float.IsNaN(fall) ? string.Empty : string.Format(ResourceStrings.GetString(-782321752), fall);
                this.LevelOffsetBox2.Text = float.IsNaN(pos) ? string.Empty : string.Format(ResourceStrings.GetString(-782321752), pos);
            }
            else
            {
                this.FilterBox1.Text = float.IsNaN(rise) ? string.Empty : string.Format(ResourceStrings.GetString(-782321752), rise);
                this.FilterBox3.Text = float.IsNaN(flat) ? string.Empty : string.Format(ResourceStrings.GetString(-782321752), flat);
                this.FilterBox2.Text = float.IsNaN(fall) ? string.Empty : string.Format(ResourceStrings.GetString(-782321752), fall);
                this.LevelOffsetBox1.Text = float.IsNaN(pos) ? string.Empty : string.Format(ResourceStrings.GetString(-782321752), pos);
            }
        }


        /// <summary>
        /// The preset button is enabled while at least one channel's check box is checked.
        /// </summary>
        private void UpdateTimeWindowButton(object sender, System.EventArgs e)
        {
            this.SpectrumButton.Enabled = this.SpectrumAutoCheck.Checked || this.SpectrumEnabledCheck.Checked;
        }


		/// <summary>
		/// Copy and paste act only while tab index 1 is selected. Ctrl+C writes one row per filter
		/// from A to G, joined with separator strings from resources. Ctrl+V reads rows split on
		/// newline and fields split on tab.
		/// </summary>
		private void OnFilterGridKeyDown(object sender, KeyEventArgs e)
		{
            try
            {
                if (this.MainTabs.SelectedIndex != 1)
                {
                    return;
                }

                if (e.Control && e.KeyCode == Keys.C)
                {
                    // The clipboard is reset after each row, so it ends up holding the full text
                    // built for all rows.
                    Clipboard.Clear();
                    string exportString = string.Empty;

                    for (FilterId id = FilterId.A; id <= FilterId.G; id++)
                    {
                        exportString += this.filterBoxesPrimary[0][id].Text + ResourceStrings.GetString(-782344844);
                        exportString += this.deltaTextBoxes[0][id].Text;
                        // Channel 1 columns are exported only while CalibrationGroup is enabled.
                        // Otherwise a row ends after channel 0's delta.
                        if (this.CalibrationGroup.Enabled)
                        {
                            exportString += ResourceStrings.GetString(-782344844) + this.filterBoxesPrimary[1][id].Text + ResourceStrings.GetString(-782344844);
                            exportString += this.deltaTextBoxes[1][id].Text + ResourceStrings.GetString(-782354821);
                        }
                        else
                        {
                            exportString += ResourceStrings.GetString(-782354821);
                        }
                        Clipboard.SetText(exportString);
                    }
                }
                else if (e.Control && e.KeyCode == Keys.V)
                {
                    string clipboardText = Clipboard.GetText();
                    string[] lines = clipboardText.Split('\n');

                    FilterId id = FilterId.A;
                    foreach (string line in lines)
                    {
                        string[] words = line.Split('\t');
                        // string.Split always returns at least one element, so the channel 0 level
                        // is set for every line, even an empty one.
                        if (words.Length != 0)
                        {
                            this.filterBoxesPrimary[0][id].Text = words[0];
                        }
                        // Later fields fill channel 0 delta, channel 1 level and channel 1 delta
                        // in that order. Missing fields leave those boxes unchanged.
                        if (words.Length > 1)
                        {
                            this.deltaTextBoxes[0][id].Text = words[1];
                        }
                        if (words.Length > 2)
                        {
                            this.filterBoxesPrimary[1][id].Text = words[2];
                        }
                        if (words.Length > 3)
                        {
                            this.deltaTextBoxes[1][id].Text = words[3];
                        }

                        // The id moves to the next filter after each line, and the loop stops
                        // after G. Extra lines are ignored, and with fewer lines the remaining
                        // rows keep their text.
                        if (++id > FilterId.G)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception err)
            {
                ExceptionHandler.HandleException(err);
            }

		}


		/// <summary>
		/// Resets the text color and selects the whole text, so typing replaces the old value.
		/// </summary>
		private void OnTextBoxEnter(object sender, System.EventArgs e)
		{
			TextBox t = (TextBox)sender;
			t.ForeColor = Color.Black;
			t.SelectAll();
		}


		/// <summary>
		/// Removes the error icon ValidateNumericField set on this control.
		/// </summary>
		private void ClearFieldError(object sender, System.EventArgs e)
		{
			Control c = (Control)sender;
			this.ValidationErrors.SetError(c, string.Empty);
		}


		/// <summary>
		/// Starts from Cancel = true and accepts the text only if it is blank or parses with
		/// float.TryParse in the current culture. A cancelled Validating event keeps focus in the
		/// box, and the error message stays until ClearFieldError removes it.
		/// </summary>
		private void ValidateNumericField(object sender, System.ComponentModel.CancelEventArgs e)
		{
			e.Cancel = true;
			TextBox t = (TextBox)sender;
			if (string.IsNullOrWhiteSpace(t.Text))
			{
				e.Cancel = false;
			}
			else
            {
				float fDummy;
                if (float.TryParse(t.Text, out fDummy))
                {
                    e.Cancel = false;
                }
            }

			if (e.Cancel) {
				this.ValidationErrors.SetError(t, Resources2.StringResource324());
            }
		}


		/// <summary>
		/// Returns false at once when ProtectionGuard.GetVerified is already true. Otherwise,
		/// between slocker's Enter and Exit, it checks the registration and reads the active state,
		/// or tries ActivateLicense and reads the activated state. A false result sets the verified
		/// state to true, so later calls return false at once.
		/// </summary>
		private bool TryEnterLock(short flags)
		{
			bool bRes = false;

			if (ProtectionGuard.GetVerified())
			{
				return false;
			}

			slocker.Instance().Enter();
            if (ProtectionGuard.ValidateRegistration(false)) {
                bRes = ProtectionGuard.IsStateActive();
            } else if (ProtectionGuard.ActivateLicense()) {
                bRes = ProtectionGuard.IsActivated();
            }
			slocker.Instance().Exit();

			if (!bRes)
			{
				ProtectionGuard.SetVerifiedState(true);
			}

			return bRes;
		}


        /// <summary>
        /// Disposes the components container only during an explicit Dispose, then lets the base
        /// Form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
}
