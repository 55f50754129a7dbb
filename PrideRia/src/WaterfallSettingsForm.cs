/*
 * A modal dialog that edits a Waterfall object's spectrum settings in place and stores them
 * through the Settings singleton. The constructor takes the Waterfall and a sample rate. The Load
 * handler copies the object's fields into the controls. OK copies the controls back, calls
 * SaveSettings and closes. LoadSettings fills the same object from stored settings without
 * touching the controls. The loading flag mutes change handlers while controls are being filled,
 * and Leave handlers put back the previous value when an entry falls outside its range.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using IxvoRix;
using PrideRia.App.Settings;
using PrideRia.Domain;
using PrideRia.Domain.Filter;
using PrideRia.Domain.Window;
using PrideRia.Services;
using PrideRia.Services.UI;

internal sealed class WaterfallSettingsForm : Form
{
	internal WaterfallSettingsForm(Waterfall waterfall, int sampleRate)
	{
		// The flag is set before InitializeComponent because setting Checked there raises
		// CheckedChanged, and those handlers must ignore it until Load has finished.
		this.loading = true;
		this.sampleRate = sampleRate;
		this.waterfall = waterfall;
		this.InitializeComponent();
	}

	private void WaterfallSettingsForm_Load(object sender, EventArgs e)
	{
		try
		{
			// The Type value maps to two radio pairs: FFT types check standardModeRadio and
			// REASSIGN types check alternateModeRadio, while COMPLETE types check subTwoRadio and
			// PARTIAL types check subOneRadio. The CSD controls are enabled only for the REASSIGN
			// types.
			switch (this.waterfall.Type)
			{
			case Waterfall.WfType.WF_COMPLETE_FFT:
				this.standardModeRadio.Checked = true;
				this.subTwoRadio.Checked = true;
				this.DisableCsdControls();
				break;
			case Waterfall.WfType.WF_COMPLETE_REASSIGN:
				this.alternateModeRadio.Checked = true;
				this.subTwoRadio.Checked = true;
				this.EnableCsdControls();
				break;
			case Waterfall.WfType.WF_PARTIAL_FFT:
				this.standardModeRadio.Checked = true;
				this.subOneRadio.Checked = true;
				this.DisableCsdControls();
				break;
			case Waterfall.WfType.WF_PARTIAL_REASSIGN:
				this.alternateModeRadio.Checked = true;
				this.subOneRadio.Checked = true;
				this.EnableCsdControls();
				break;
			}
			this.sliceLogCombo.Items.Clear();
			// Lists transform lengths 2^8 through 2^16 and keeps the exponent as item data. For
			// example, LogN 11 adds the label "2048" at index 3 and selects it. A LogN outside
			// 8..16 leaves no item selected.
			for (short num = 8; num <= 16; num += 1)
			{
				this.sliceLogCombo.Items.Add(new ListItemEx<short>(Convert.ToString(Math.Pow(2.0, (double)num)), num));
				if (num == this.waterfall.LogN)
				{
					this.sliceLogCombo.SelectedIndex = this.sliceLogCombo.Items.Count - 1;
				}
			}
			this.windowTypeCombo.Items.Clear();
			this.windowTypeCombo.Items.Add(new ListItemEx<short>(ResourceStrings.GetString(-782340169), 0));
			this.windowTypeCombo.Items.Add(new ListItemEx<short>(ResourceStrings.GetString(-782340155), 1));
			this.windowTypeCombo.Items.Add(new ListItemEx<short>(ResourceStrings.GetString(-782340137), 4));
			this.windowTypeCombo.Items.Add(new ListItemEx<short>(ResourceStrings.GetString(-782340135), 7));
			this.windowTypeCombo.Items.Add(new ListItemEx<short>(ResourceStrings.GetString(-782340120), 10));
			// Matches on item data rather than position, since the window codes are not
			// consecutive. If nothing matches, the combo keeps no selection.
			for (short num2 = 0; num2 < this.windowTypeCombo.Items.Count; num2 += 1)
			{
				if (((ListItemEx<short>)this.windowTypeCombo.Items[(int)num2]).ItemData == this.waterfall.WindowType)
				{
					this.windowTypeCombo.SelectedIndex = (int)num2;
					break;
				}
			}
			this.sliceCountBox.Text = this.waterfall.SliceCount.ToString();
			this.dbRangeBox.Text = this.waterfall.DbRange.ToString();
			this.csdRiseBox.Text = this.waterfall.CSDRise.ToString(ResourceStrings.GetString(-782351483));
			this.csdShiftBox.Text = this.waterfall.CSDShift.ToString();
			this.monochromeRadio.Checked = (this.waterfall.Colors == 0);
			this.paletteRadio.Checked = (this.waterfall.Colors == 1);
			this.falseColorRadio.Checked = (this.waterfall.Colors == 2);
			this.smoothCheck.Checked = this.waterfall.Smooth;
			this.normalizeCheck.Checked = this.waterfall.Normalized;
			this.linScaleRadio.Checked = this.waterfall.LinScale;
			this.logScaleRadio.Checked = (!this.waterfall.LinScale);
			this.minBandCombo.Items.Clear();
			this.maxBandCombo.Items.Clear();
			FilterId filterId = FilterId.FILTER_ONE;
			// Adds consecutive bands from FILTER_ONE while FilterSupport.Fc stays below half the
			// sample rate (integer division, so 44100 gives 22050), and never past FILTER_TEN.
			// Both combos get the same bands.
			while (FilterSupport.Fc(filterId) < this.sampleRate / 2 && filterId <= FilterId.FILTER_TEN)
			{
				this.minBandCombo.Items.Add(new ListItemEx<FilterId>(FilterSupport.GetFilterText(filterId), filterId));
				this.maxBandCombo.Items.Add(new ListItemEx<FilterId>(FilterSupport.GetFilterText(filterId), filterId));
				filterId += 1;
			}
			// Only the max combo gets this extra last entry, which stands for the full range
			// (MaxFreqRange).
			this.maxBandCombo.Items.Add(new ListItemEx<FilterId>(ResourceStrings.GetString(-782340350), FilterId.FILTER_NONE));
			if (FilterSupport.IsValidFilter(this.waterfall.MinFreqBand, this.sampleRate) && this.waterfall.MinFreqBand <= this.waterfall.MaxFreqBand)
			{
				// Bands were added one per FilterId step starting at FILTER_ONE, so this index is
				// the band's value minus one when FILTER_ONE's underlying value is 1. An invalid
				// band, or a min above the max, falls back to the first entry.
				this.minBandCombo.SelectedIndex = (int)this.waterfall.MinFreqBand - 1;
			}
			else
			{
				this.minBandCombo.SelectedIndex = 0;
			}
			// MaxFreqRange wins over MaxFreqBand. An invalid or inverted band also selects the
			// full-range entry.
			if (this.waterfall.MaxFreqRange)
			{
				this.maxBandCombo.SelectedIndex = this.maxBandCombo.Items.Count - 1;
			}
			else if (FilterSupport.IsValidFilter(this.waterfall.MaxFreqBand, this.sampleRate) && this.waterfall.MinFreqBand <= this.waterfall.MaxFreqBand)
			{
				this.maxBandCombo.SelectedIndex = (int)this.waterfall.MaxFreqBand - 1;
			}
			else
			{
				this.maxBandCombo.SelectedIndex = this.maxBandCombo.Items.Count - 1;
			}
		}
		catch (Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
		finally
		{
			// Cleared in finally so the band and mode handlers work even if filling the controls
			// threw.
			this.loading = false;
		}
	}

	private void okButton_Click(object sender, EventArgs e)
	{
		try
		{
			// The buttons are disabled so a second click cannot run the copy twice before Close.
			this.okButton.Enabled = false;
			this.cancelButton.Enabled = false;
			this.helpButton.Enabled = false;
			this.waterfall.LogN = ((ListItemEx<short>)this.sliceLogCombo.SelectedItem).ItemData;
			this.waterfall.WindowType = ((ListItemEx<short>)this.windowTypeCombo.SelectedItem).ItemData;
			// Text boxes are parsed as short even though their Leave handlers check them as float.
			// The second argument matches the default used in LoadSettings.
			this.waterfall.SliceCount = InputParser.UIParseShort(this.sliceCountBox.Text, 100);
			this.waterfall.DbRange = (float)InputParser.UIParseShort(this.dbRangeBox.Text, 40);
			this.waterfall.CSDRise = InputParser.UIParseFloat(this.csdRiseBox.Text, 0.2f);
			this.waterfall.CSDShift = InputParser.UIParseShort(this.csdShiftBox.Text, 20);
			this.waterfall.MinFreqBand = ((ListItemEx<FilterId>)this.minBandCombo.SelectedItem).ItemData;
			// Picking the full-range entry stores the highest valid octave for this sample rate as
			// MaxFreqBand and raises MaxFreqRange. SaveSettings then writes -1 for it instead of
			// the band.
			if (((ListItemEx<FilterId>)this.maxBandCombo.SelectedItem).ItemData == FilterId.FILTER_NONE)
			{
				this.waterfall.MaxFreqBand = FilterSupport.GetMaxValidOctave(this.sampleRate);
				this.waterfall.MaxFreqRange = true;
			}
			else
			{
				this.waterfall.MaxFreqBand = ((ListItemEx<FilterId>)this.maxBandCombo.SelectedItem).ItemData;
				this.waterfall.MaxFreqRange = false;
			}
			this.waterfall.Smooth = this.smoothCheck.Checked;
			this.waterfall.Normalized = this.normalizeCheck.Checked;
			this.waterfall.LinScale = this.linScaleRadio.Checked;
			// This is the inverse of the Type mapping in the Load handler.
			if (this.standardModeRadio.Checked)
			{
				if (this.subTwoRadio.Checked)
				{
					this.waterfall.Type = Waterfall.WfType.WF_COMPLETE_FFT;
				}
				else
				{
					this.waterfall.Type = Waterfall.WfType.WF_PARTIAL_FFT;
				}
			}
			else if (this.alternateModeRadio.Checked)
			{
				if (this.subTwoRadio.Checked)
				{
					this.waterfall.Type = Waterfall.WfType.WF_COMPLETE_REASSIGN;
				}
				else
				{
					this.waterfall.Type = Waterfall.WfType.WF_PARTIAL_REASSIGN;
				}
			}
			if (this.monochromeRadio.Checked)
			{
				this.waterfall.Colors = 0;
			}
			else if (this.paletteRadio.Checked)
			{
				this.waterfall.Colors = 1;
			}
			else
			{
				this.waterfall.Colors = 2;
			}
			// Saving happens only after every field of the Waterfall has been updated, so the
			// stored values match the object.
			this.SaveSettings();
		}
		catch (Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
		finally
		{
			base.DialogResult = DialogResult.OK;
			base.Close();
		}
	}

	private void cancelButton_Click(object sender, EventArgs e)
	{
		base.DialogResult = DialogResult.Cancel;
		base.Close();
	}

	private void helpButton_Click(object sender, EventArgs e)
	{
		// Opens the help topic whose keyword was set on helpProvider in InitializeComponent.
		Help.ShowHelp(this, WinFormSupport.HelpUrl, HelpNavigator.Topic, this.helpProvider.GetHelpKeyword(this));
	}

	private void maxBandCombo_SelectedIndexChanged(object sender, EventArgs e)
	{
		// Keeps min at or below max by index. If the user picks a max below min, the max snaps
		// back to min. For example, min 3 and a picked max 1 set max to 3. The re-fired event then
		// sees equal indices and stops. A max of -1 (no selection) is left alone.
		if (!this.loading && this.minBandCombo.SelectedIndex > this.maxBandCombo.SelectedIndex && this.maxBandCombo.SelectedIndex != -1)
		{
			this.maxBandCombo.SelectedIndex = this.minBandCombo.SelectedIndex;
		}
	}

	private void minBandCombo_SelectedIndexChanged(object sender, EventArgs e)
	{
		// This is the mirror rule: a min picked above max is pulled down to max.
		if (!this.loading && this.minBandCombo.SelectedIndex > this.maxBandCombo.SelectedIndex && this.maxBandCombo.SelectedIndex != -1)
		{
			this.minBandCombo.SelectedIndex = this.maxBandCombo.SelectedIndex;
		}
	}

	private void TextBox_Enter(object sender, EventArgs e)
	{
		// Selects all the text on focus, so typing replaces the value.
		TextBox textBox = (TextBox)sender;
		textBox.SelectionStart = 0;
		textBox.SelectionLength = textBox.Text.Length;
	}

	private void dbRangeBox_Leave(object sender, EventArgs e)
	{
		float num = InputParser.UIParseFloat(this.dbRangeBox.Text, 40f);
		// Accepts 1..120. Any other result restores the text from waterfall.DbRange, so the field
		// keeps its last committed value rather than the rejected one.
		if (num < 1f || num > 120f)
		{
			this.dbRangeBox.Text = this.waterfall.DbRange.ToString();
		}
	}

	private void sliceCountBox_Leave(object sender, EventArgs e)
	{
		float num = InputParser.UIParseFloat(this.sliceCountBox.Text, 100f);
		// Accepts 1..1000 slices. Out-of-range entries revert to waterfall.SliceCount.
		if (num < 1f || num > 1000f)
		{
			this.sliceCountBox.Text = this.waterfall.SliceCount.ToString();
		}
	}

	/// <summary>
	/// Called from Load and from the mode radios' CheckedChanged handlers. It enables the CSD group
	/// and its members together.
	/// </summary>
	private void EnableCsdControls()
	{
		this.csdGroup.Enabled = true;
		this.csdRiseBox.Enabled = true;
		this.csdShiftBox.Enabled = true;
		this.shiftLabel.Enabled = true;
		this.riseLabel.Enabled = true;
	}

	private void DisableCsdControls()
	{
		this.csdGroup.Enabled = false;
		this.csdRiseBox.Enabled = false;
		this.csdShiftBox.Enabled = false;
		this.shiftLabel.Enabled = false;
		this.riseLabel.Enabled = false;
	}

	internal void LoadSettings()
	{
		// Each read passes the same default that OK uses for unparsable input. The enum reads rely
		// on ReadSetting's generic overload.
		this.waterfall.SliceCount = (short)Settings.Instance().ReadSetting("Waterfall_SliceCount", 100);
		this.waterfall.LogN = (short)Settings.Instance().ReadSetting("Waterfall_LogN", 11);
		this.waterfall.Type = Settings.Instance().ReadSetting<Waterfall.WfType>("Waterfall_Type", Waterfall.WfType.WF_COMPLETE_FFT);
		// The channel is always reset to 0 and is not taken from settings.
		this.waterfall.Channel = 0;
		this.waterfall.WindowType = (short)Settings.Instance().ReadSetting<WindowType>("Waterfall_WindowType", WindowType.WND_FULL_HANNING);
		this.waterfall.CSDShift = (short)Settings.Instance().ReadSetting("Waterfall_CsdShift", 20);
		this.waterfall.CSDRise = Settings.Instance().ReadSetting("Waterfall_CsdRise", 0.2f);
		this.waterfall.DbRange = (float)(short)Settings.Instance().ReadSetting("Waterfall_DbRange", 40);
		this.waterfall.MinFreqBand = Settings.Instance().ReadSetting<FilterId>("Waterfall_MinFreqOctave", FilterId.FILTER_ONE);
		this.waterfall.MaxFreqBand = Settings.Instance().ReadSetting<FilterId>("Waterfall_MaxFreqOctave", FilterId.FILTER_NONE);
		// A stored FILTER_NONE means full range. It is turned into the highest octave valid for
		// this sample rate, with MaxFreqRange set, which matches how OK handles the full-range
		// entry.
		if (this.waterfall.MaxFreqBand == FilterId.FILTER_NONE)
		{
			this.waterfall.MaxFreqBand = FilterSupport.GetMaxValidOctave(this.sampleRate);
			this.waterfall.MaxFreqRange = true;
		}
		else
		{
			this.waterfall.MaxFreqRange = false;
		}
		this.waterfall.Smooth = Settings.Instance().ReadSetting("Waterfall_Smooth", true);
		this.waterfall.LinScale = Settings.Instance().ReadSetting("Waterfall_LinScale", false);
		this.waterfall.Normalized = Settings.Instance().ReadSetting("Waterfall_Normalize", true);
	}

	private void SaveSettings()
	{
		// Enums and shorts are written as int, while CSDRise and DbRange are written as float.
		Settings.Instance().WriteSetting("Waterfall_Type", (int)this.waterfall.Type);
		Settings.Instance().WriteSetting("Waterfall_LogN", (int)this.waterfall.LogN);
		Settings.Instance().WriteSetting("Waterfall_SliceCount", (int)this.waterfall.SliceCount);
		Settings.Instance().WriteSetting("Waterfall_WindowType", (int)this.waterfall.WindowType);
		Settings.Instance().WriteSetting("Waterfall_CsdShift", (int)this.waterfall.CSDShift);
		Settings.Instance().WriteSetting("Waterfall_CsdRise", this.waterfall.CSDRise);
		Settings.Instance().WriteSetting("Waterfall_DbRange", this.waterfall.DbRange);
		Settings.Instance().WriteSetting("Waterfall_MinFreqOctave", (int)this.waterfall.MinFreqBand);
		if (this.waterfall.MaxFreqRange)
		{
			Settings.Instance().WriteSetting("Waterfall_MaxFreqOctave", -1);
		}
		else
		{
			Settings.Instance().WriteSetting("Waterfall_MaxFreqOctave", (int)this.waterfall.MaxFreqBand);
		}
		Settings.Instance().WriteSetting("Waterfall_Smooth", this.waterfall.Smooth);
		Settings.Instance().WriteSetting("Waterfall_LinScale", this.waterfall.LinScale);
		Settings.Instance().WriteSetting("Waterfall_Normalize", this.waterfall.Normalized);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Builds and places the controls and wires their events. It also attaches inline Leave checks:
	/// shift/step must be 0..32767 and rise/step 0..100, otherwise each reverts to the Waterfall
	/// value. The mode radios' CheckedChanged handlers toggle the CSD controls once loading is
	/// false. The Checked defaults set here are overridden by the Load handler.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new Container();
		ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(WaterfallSettingsForm));
		this.linScaleRadio = new RadioButton();
		this.helpButton = new Button();
		this.logScaleRadio = new RadioButton();
		this.csdShiftBox = new TextBox();
		this.minBandCombo = new ComboBox();
		this.maxBandCombo = new ComboBox();
		this.toolTip = new ToolTip(this.components);
		this.bandLabel = new Label();
		this.csdGroup = new GroupBox();
		this.csdRiseBox = new TextBox();
		this.riseLabel = new Label();
		this.shiftLabel = new Label();
		this.windowGroup = new GroupBox();
		this.windowTypeCombo = new ComboBox();
		this.sliceLogCombo = new ComboBox();
		this.windowLabel = new Label();
		this.logNLabel = new Label();
		this.cancelButton = new Button();
		this.standardModeRadio = new RadioButton();
		this.alternateModeRadio = new RadioButton();
		this.modeGroup = new GroupBox();
		this.okButton = new Button();
		this.sliceLabel = new Label();
		this.sliceCountBox = new TextBox();
		this.colorGroup = new GroupBox();
		this.monochromeRadio = new RadioButton();
		this.paletteRadio = new RadioButton();
		this.falseColorRadio = new RadioButton();
		this.normalizeCheck = new CheckBox();
		this.smoothCheck = new CheckBox();
		this.scaleGroup = new GroupBox();
		this.dbRangeBox = new TextBox();
		this.dbRangeLabel = new Label();
		this.subOneRadio = new RadioButton();
		this.bandLabelTwo = new Label();
		this.sliceGroup = new GroupBox();
		this.filterGroup = new GroupBox();
		this.subTwoRadio = new RadioButton();
		this.subGroup = new GroupBox();
		this.helpProvider = new HelpProvider();
		this.csdGroup.SuspendLayout();
		this.windowGroup.SuspendLayout();
		this.modeGroup.SuspendLayout();
		this.colorGroup.SuspendLayout();
		this.scaleGroup.SuspendLayout();
		this.sliceGroup.SuspendLayout();
		this.filterGroup.SuspendLayout();
		this.subGroup.SuspendLayout();
		base.SuspendLayout();
		this.linScaleRadio.BackColor = SystemColors.Control;
		this.linScaleRadio.Checked = true;
		this.linScaleRadio.Cursor = Cursors.Default;
		this.linScaleRadio.Font = new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.linScaleRadio.ForeColor = SystemColors.ControlText;
		this.linScaleRadio.Location = new Point(25, 79);
		this.linScaleRadio.Name = "_ioverlin_RadioButton";
		this.linScaleRadio.RightToLeft = RightToLeft.No;
		this.linScaleRadio.Size = new Size(71, 19);
		this.linScaleRadio.TabIndex = 2;
		this.linScaleRadio.TabStop = true;
		this.linScaleRadio.Text = "Linear";
		this.linScaleRadio.UseVisualStyleBackColor = false;
		this.helpButton.BackColor = SystemColors.Control;
		this.helpButton.Cursor = Cursors.Default;
		this.helpButton.FlatStyle = FlatStyle.System;
		this.helpButton.Font = new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.helpButton.ForeColor = SystemColors.ControlText;
		this.helpButton.Location = new Point(359, 395);
		this.helpButton.Name = "_iover2_Button";
		this.helpButton.RightToLeft = RightToLeft.No;
		this.helpButton.Size = new Size(81, 25);
		this.helpButton.TabIndex = 2;
		this.helpButton.Text = "&Help";
		this.helpButton.UseVisualStyleBackColor = false;
		this.helpButton.Click += this.helpButton_Click;
		this.logScaleRadio.BackColor = SystemColors.Control;
		this.logScaleRadio.Cursor = Cursors.Default;
		this.logScaleRadio.Font = new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.logScaleRadio.ForeColor = SystemColors.ControlText;
		this.logScaleRadio.Location = new Point(109, 79);
		this.logScaleRadio.Name = "_iover1_RadioButton";
		this.logScaleRadio.RightToLeft = RightToLeft.No;
		this.logScaleRadio.Size = new Size(86, 19);
		this.logScaleRadio.TabIndex = 3;
		this.logScaleRadio.TabStop = true;
		this.logScaleRadio.Text = "Logarithmic";
		this.logScaleRadio.UseVisualStyleBackColor = false;
		this.csdShiftBox.AcceptsReturn = true;
		this.csdShiftBox.BackColor = SystemColors.Window;
		this.csdShiftBox.Cursor = Cursors.IBeam;
		this.csdShiftBox.Font = new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.csdShiftBox.ForeColor = SystemColors.WindowText;
		this.csdShiftBox.Location = new Point(113, 27);
		this.csdShiftBox.MaxLength = 0;
		this.csdShiftBox.Name = "_iov_TextBox";
		this.csdShiftBox.RightToLeft = RightToLeft.No;
		this.csdShiftBox.Size = new Size(49, 20);
		this.csdShiftBox.TabIndex = 0;
		this.csdShiftBox.Enter += this.TextBox_Enter;
		this.csdShiftBox.Leave += delegate(object sender, EventArgs e)
		{
			float num = InputParser.UIParseFloat(this.csdShiftBox.Text, 20f);
			if (num < 0f || num > 32767f)
			{
				this.csdShiftBox.Text = this.waterfall.CSDShift.ToString();
			}
		};
		this.minBandCombo.BackColor = SystemColors.Window;
		this.minBandCombo.Cursor = Cursors.Default;
		this.minBandCombo.DropDownStyle = ComboBoxStyle.DropDownList;
		this.minBandCombo.FlatStyle = FlatStyle.System;
		this.minBandCombo.Font = new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.minBandCombo.ForeColor = SystemColors.WindowText;
		this.minBandCombo.Location = new Point(122, 24);
		this.minBandCombo.Name = "_ioband1_ComboBox";
		this.minBandCombo.RightToLeft = RightToLeft.No;
		this.minBandCombo.Size = new Size(73, 22);
		this.minBandCombo.TabIndex = 0;
		this.minBandCombo.SelectedIndexChanged += this.minBandCombo_SelectedIndexChanged;
		this.maxBandCombo.BackColor = SystemColors.Window;
		this.maxBandCombo.Cursor = Cursors.Default;
		this.maxBandCombo.DropDownStyle = ComboBoxStyle.DropDownList;
		this.maxBandCombo.FlatStyle = FlatStyle.System;
		this.maxBandCombo.Font = new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.maxBandCombo.ForeColor = SystemColors.WindowText;
		this.maxBandCombo.Location = new Point(122, 50);
		this.maxBandCombo.Name = "_ioband2_ComboBox";
		this.maxBandCombo.RightToLeft = RightToLeft.No;
		this.maxBandCombo.Size = new Size(73, 22);
		this.maxBandCombo.TabIndex = 1;
		this.maxBandCombo.SelectedIndexChanged += this.maxBandCombo_SelectedIndexChanged;
		this.bandLabel.BackColor = SystemColors.Control;
		this.bandLabel.Cursor = Cursors.Default;
		this.bandLabel.Font = new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.bandLabel.ForeColor = SystemColors.ControlText;
		this.bandLabel.Location = new Point(3, 26);
		this.bandLabel.Name = "_iolabel2_Label";
		this.bandLabel.RightToLeft = RightToLeft.No;
		this.bandLabel.Size = new Size(112, 15);
		this.bandLabel.TabIndex = 32;
		this.bandLabel.Text = "Overlay bands:";
		this.bandLabel.TextAlign = ContentAlignment.TopRight;
		this.csdGroup.BackColor = SystemColors.Control;
		this.csdGroup.Controls.Add(this.csdRiseBox);
		this.csdGroup.Controls.Add(this.csdShiftBox);
		this.csdGroup.Controls.Add(this.riseLabel);
		this.csdGroup.Controls.Add(this.shiftLabel);
		this.csdGroup.Font = new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.csdGroup.ForeColor = SystemColors.ControlText;
		this.csdGroup.Location = new Point(7, 299);
		this.csdGroup.Name = "_ioframe4_GroupBox";
		this.csdGroup.Padding = new Padding(0);
		this.csdGroup.RightToLeft = RightToLeft.No;
		this.csdGroup.Size = new Size(213, 87);
		this.csdGroup.TabIndex = 9;
		this.csdGroup.TabStop = false;
		this.csdGroup.Text = "CSD Waterfall";
		this.csdRiseBox.AcceptsReturn = true;
		this.csdRiseBox.BackColor = SystemColors.Window;
		this.csdRiseBox.Cursor = Cursors.IBeam;
		this.csdRiseBox.Font = new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.csdRiseBox.ForeColor = SystemColors.WindowText;
		this.csdRiseBox.Location = new Point(113, 51);
		this.csdRiseBox.MaxLength = 0;
		this.csdRiseBox.Name = "_iov_1TextBox";
		this.csdRiseBox.RightToLeft = RightToLeft.No;
		this.csdRiseBox.Size = new Size(49, 20);
		this.csdRiseBox.TabIndex = 1;
		this.csdRiseBox.Enter += this.TextBox_Enter;
		this.csdRiseBox.Leave += delegate(object sender, EventArgs e)
		{
			float num = InputParser.UIParseFloat(this.csdRiseBox.Text, 0.2f);
			if (num < 0f || num > 100f)
			{
				this.csdRiseBox.Text = this.waterfall.CSDRise.ToString(ResourceStrings.GetString(-782351483));
			}
		};
		this.riseLabel.BackColor = SystemColors.Control;
		this.riseLabel.Cursor = Cursors.Default;
		this.riseLabel.Font = new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.riseLabel.ForeColor = SystemColors.ControlText;
		this.riseLabel.Location = new Point(25, 53);
		this.riseLabel.Name = "_iolabel4_Label";
		this.riseLabel.RightToLeft = RightToLeft.No;
		this.riseLabel.Size = new Size(80, 15);
		this.riseLabel.TabIndex = 27;
		this.riseLabel.Text = "Rise/step:";
		this.riseLabel.TextAlign = ContentAlignment.TopRight;
		this.shiftLabel.BackColor = SystemColors.Control;
		this.shiftLabel.Cursor = Cursors.Default;
		this.shiftLabel.Font = new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.shiftLabel.ForeColor = SystemColors.ControlText;
		this.shiftLabel.Location = new Point(25, 29);
		this.shiftLabel.Name = "_iolabel3_Label";
		this.shiftLabel.RightToLeft = RightToLeft.No;
		this.shiftLabel.Size = new Size(80, 15);
		this.shiftLabel.TabIndex = 26;
		this.shiftLabel.Text = "Shift/step:";
		this.shiftLabel.TextAlign = ContentAlignment.TopRight;
		this.windowGroup.BackColor = SystemColors.Control;
		this.windowGroup.Controls.Add(this.windowTypeCombo);
		this.windowGroup.Controls.Add(this.sliceLogCombo);
		this.windowGroup.Controls.Add(this.windowLabel);
		this.windowGroup.Controls.Add(this.logNLabel);
		this.windowGroup.Font = new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.windowGroup.ForeColor = SystemColors.ControlText;
		this.windowGroup.Location = new Point(7, 186);
		this.windowGroup.Name = "_ioframe3_GroupBox";
		this.windowGroup.Padding = new Padding(0);
		this.windowGroup.RightToLeft = RightToLeft.No;
		this.windowGroup.Size = new Size(213, 111);
		this.windowGroup.TabIndex = 7;
		this.windowGroup.TabStop = false;
		this.windowGroup.Text = "FFT";
		this.windowTypeCombo.BackColor = SystemColors.Window;
		this.windowTypeCombo.Cursor = Cursors.Default;
		this.windowTypeCombo.DropDownStyle = ComboBoxStyle.DropDownList;
		this.windowTypeCombo.FlatStyle = FlatStyle.System;
		this.windowTypeCombo.Font = new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.windowTypeCombo.ForeColor = SystemColors.WindowText;
		this.windowTypeCombo.Location = new Point(113, 66);
		this.windowTypeCombo.Name = "_iowindow_ComboBox";
		this.windowTypeCombo.RightToLeft = RightToLeft.No;
		this.windowTypeCombo.Size = new Size(93, 22);
		this.windowTypeCombo.TabIndex = 1;
		this.sliceLogCombo.BackColor = SystemColors.Window;
		this.sliceLogCombo.Cursor = Cursors.Default;
		this.sliceLogCombo.DropDownStyle = ComboBoxStyle.DropDownList;
		this.sliceLogCombo.FlatStyle = FlatStyle.System;
		this.sliceLogCombo.Font = new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.sliceLogCombo.ForeColor = SystemColors.WindowText;
		this.sliceLogCombo.Location = new Point(113, 32);
		this.sliceLogCombo.Name = "_ioFFTlen_ComboBox";
		this.sliceLogCombo.RightToLeft = RightToLeft.No;
		this.sliceLogCombo.Size = new Size(93, 22);
		this.sliceLogCombo.TabIndex = 0;
		this.windowLabel.BackColor = SystemColors.Control;
		this.windowLabel.Cursor = Cursors.Default;
		this.windowLabel.Font = new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.windowLabel.ForeColor = SystemColors.ControlText;
		this.windowLabel.Location = new Point(11, 69);
		this.windowLabel.Name = "_iolabel1_Label";
		this.windowLabel.RightToLeft = RightToLeft.No;
		this.windowLabel.Size = new Size(96, 15);
		this.windowLabel.TabIndex = 24;
		this.windowLabel.Text = "Window function:";
		this.windowLabel.TextAlign = ContentAlignment.TopRight;
		this.logNLabel.BackColor = SystemColors.Control;
		this.logNLabel.Cursor = Cursors.Default;
		this.logNLabel.Font = new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.logNLabel.ForeColor = SystemColors.ControlText;
		this.logNLabel.Location = new Point(11, 35);
		this.logNLabel.Name = "_iolabel0_Label";
		this.logNLabel.RightToLeft = RightToLeft.No;
		this.logNLabel.Size = new Size(96, 15);
		this.logNLabel.TabIndex = 23;
		this.logNLabel.Text = "Transform length:";
		this.logNLabel.TextAlign = ContentAlignment.TopRight;
		this.cancelButton.BackColor = SystemColors.Control;
		this.cancelButton.Cursor = Cursors.Default;
		this.cancelButton.DialogResult = DialogResult.Cancel;
		this.cancelButton.FlatStyle = FlatStyle.System;
		this.cancelButton.Font = new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.cancelButton.ForeColor = SystemColors.ControlText;
		this.cancelButton.Location = new Point(269, 395);
		this.cancelButton.Name = "_iocancel_Button";
		this.cancelButton.RightToLeft = RightToLeft.No;
		this.cancelButton.Size = new Size(81, 25);
		this.cancelButton.TabIndex = 1;
		this.cancelButton.Text = "&Cancel";
		this.cancelButton.UseVisualStyleBackColor = false;
		this.cancelButton.Click += this.cancelButton_Click;
		this.standardModeRadio.BackColor = SystemColors.Control;
		this.standardModeRadio.Checked = true;
		this.standardModeRadio.Cursor = Cursors.Default;
		this.standardModeRadio.Font = new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.standardModeRadio.ForeColor = SystemColors.ControlText;
		this.standardModeRadio.Location = new Point(20, 32);
		this.standardModeRadio.Name = "_ioCsd_RadioButton";
		this.standardModeRadio.RightToLeft = RightToLeft.No;
		this.standardModeRadio.Size = new Size(170, 19);
		this.standardModeRadio.TabIndex = 0;
		this.standardModeRadio.TabStop = true;
		this.standardModeRadio.Text = "Complement spectrum (CSD)";
		this.standardModeRadio.UseVisualStyleBackColor = false;
		this.standardModeRadio.CheckedChanged += delegate(object sender, EventArgs e)
		{
			if (!this.loading && ((RadioButton)sender).Checked)
			{
				if (this.standardModeRadio.Checked)
				{
					this.DisableCsdControls();
					return;
				}
				if (this.alternateModeRadio.Checked)
				{
					this.EnableCsdControls();
				}
			}
		};
		this.alternateModeRadio.BackColor = SystemColors.Control;
		this.alternateModeRadio.Cursor = Cursors.Default;
		this.alternateModeRadio.Font = new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.alternateModeRadio.ForeColor = SystemColors.ControlText;
		this.alternateModeRadio.Location = new Point(20, 57);
		this.alternateModeRadio.Name = "_ioReassign_RadioButton";
		this.alternateModeRadio.RightToLeft = RightToLeft.No;
		this.alternateModeRadio.Size = new Size(190, 19);
		this.alternateModeRadio.TabIndex = 1;
		this.alternateModeRadio.TabStop = true;
		this.alternateModeRadio.Text = "Reassigned spectrum";
		this.alternateModeRadio.UseVisualStyleBackColor = false;
		this.alternateModeRadio.CheckedChanged += delegate(object sender, EventArgs e)
		{
			if (!this.loading && ((RadioButton)sender).Checked)
			{
				if (this.alternateModeRadio.Checked)
				{
					this.EnableCsdControls();
					return;
				}
				this.DisableCsdControls();
			}
		};
		this.modeGroup.BackColor = SystemColors.Control;
		this.modeGroup.Controls.Add(this.alternateModeRadio);
		this.modeGroup.Controls.Add(this.standardModeRadio);
		this.modeGroup.Font = new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.modeGroup.ForeColor = SystemColors.ControlText;
		this.modeGroup.Location = new Point(7, 9);
		this.modeGroup.Name = "_ioframe5_GroupBox";
		this.modeGroup.Padding = new Padding(0);
		this.modeGroup.RightToLeft = RightToLeft.No;
		this.modeGroup.Size = new Size(213, 104);
		this.modeGroup.TabIndex = 3;
		this.modeGroup.TabStop = false;
		this.modeGroup.Text = "Waterfall data";
		this.okButton.BackColor = SystemColors.Control;
		this.okButton.Cursor = Cursors.Default;
		this.okButton.FlatStyle = FlatStyle.System;
		this.okButton.Font = new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.okButton.ForeColor = SystemColors.ControlText;
		this.okButton.Location = new Point(179, 395);
		this.okButton.Name = "_iookbutton_Button";
		this.okButton.RightToLeft = RightToLeft.No;
		this.okButton.Size = new Size(81, 25);
		this.okButton.TabIndex = 0;
		this.okButton.Text = "&OK";
		this.okButton.UseVisualStyleBackColor = false;
		this.okButton.Click += this.okButton_Click;
		this.sliceLabel.BackColor = SystemColors.Control;
		this.sliceLabel.Cursor = Cursors.Default;
		this.sliceLabel.Font = new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.sliceLabel.ForeColor = SystemColors.ControlText;
		this.sliceLabel.Location = new Point(56, 30);
		this.sliceLabel.Name = "_iolabel1_L1";
		this.sliceLabel.RightToLeft = RightToLeft.No;
		this.sliceLabel.Size = new Size(40, 15);
		this.sliceLabel.TabIndex = 29;
		this.sliceLabel.Text = "Slices:";
		this.sliceLabel.TextAlign = ContentAlignment.TopRight;
		this.sliceCountBox.AcceptsReturn = true;
		this.sliceCountBox.BackColor = SystemColors.Window;
		this.sliceCountBox.Cursor = Cursors.IBeam;
		this.sliceCountBox.Font = new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.sliceCountBox.ForeColor = SystemColors.WindowText;
		this.sliceCountBox.Location = new Point(104, 28);
		this.sliceCountBox.MaxLength = 0;
		this.sliceCountBox.Name = "_iov_2TextBox";
		this.sliceCountBox.RightToLeft = RightToLeft.No;
		this.sliceCountBox.Size = new Size(49, 20);
		this.sliceCountBox.TabIndex = 0;
		this.sliceCountBox.Enter += this.TextBox_Enter;
		this.sliceCountBox.Leave += this.sliceCountBox_Leave;
		this.colorGroup.BackColor = SystemColors.Control;
		this.colorGroup.Controls.Add(this.monochromeRadio);
		this.colorGroup.Controls.Add(this.paletteRadio);
		this.colorGroup.Controls.Add(this.falseColorRadio);
		this.colorGroup.Font = new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.colorGroup.ForeColor = SystemColors.ControlText;
		this.colorGroup.Location = new Point(227, 299);
		this.colorGroup.Name = "_ioframe2_GroupBox";
		this.colorGroup.Padding = new Padding(0);
		this.colorGroup.RightToLeft = RightToLeft.No;
		this.colorGroup.Size = new Size(213, 87);
		this.colorGroup.TabIndex = 10;
		this.colorGroup.TabStop = false;
		this.colorGroup.Text = "Colors";
		this.monochromeRadio.BackColor = SystemColors.Control;
		this.monochromeRadio.Checked = true;
		this.monochromeRadio.Cursor = Cursors.Default;
		this.monochromeRadio.Font = new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.monochromeRadio.ForeColor = SystemColors.ControlText;
		this.monochromeRadio.Location = new Point(23, 16);
		this.monochromeRadio.Name = "_ioColorSpectr_RadioButton";
		this.monochromeRadio.RightToLeft = RightToLeft.No;
		this.monochromeRadio.Size = new Size(185, 21);
		this.monochromeRadio.TabIndex = 0;
		this.monochromeRadio.TabStop = true;
		this.monochromeRadio.Text = "Increasing spectrum";
		this.monochromeRadio.UseVisualStyleBackColor = false;
		this.paletteRadio.BackColor = SystemColors.Control;
		this.paletteRadio.Cursor = Cursors.Default;
		this.paletteRadio.Font = new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.paletteRadio.ForeColor = SystemColors.ControlText;
		this.paletteRadio.Location = new Point(23, 36);
		this.paletteRadio.Name = "_ioColorChang_1RadioButton";
		this.paletteRadio.RightToLeft = RightToLeft.No;
		this.paletteRadio.Size = new Size(185, 21);
		this.paletteRadio.TabIndex = 1;
		this.paletteRadio.TabStop = true;
		this.paletteRadio.Text = "Increasing hue";
		this.paletteRadio.UseVisualStyleBackColor = false;
		this.falseColorRadio.BackColor = SystemColors.Control;
		this.falseColorRadio.Cursor = Cursors.Default;
		this.falseColorRadio.Font = new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.falseColorRadio.ForeColor = SystemColors.ControlText;
		this.falseColorRadio.Location = new Point(23, 56);
		this.falseColorRadio.Name = "_ioColorChang_2RadioButton";
		this.falseColorRadio.RightToLeft = RightToLeft.No;
		this.falseColorRadio.Size = new Size(185, 21);
		this.falseColorRadio.TabIndex = 2;
		this.falseColorRadio.TabStop = true;
		this.falseColorRadio.Text = "Increasing saturation";
		this.falseColorRadio.UseVisualStyleBackColor = false;
		this.normalizeCheck.BackColor = SystemColors.Control;
		this.normalizeCheck.Cursor = Cursors.Default;
		this.normalizeCheck.Font = new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.normalizeCheck.ForeColor = SystemColors.ControlText;
		this.normalizeCheck.Location = new Point(56, 71);
		this.normalizeCheck.Name = "_ionormalize_CheckBox";
		this.normalizeCheck.RightToLeft = RightToLeft.No;
		this.normalizeCheck.Size = new Size(139, 25);
		this.normalizeCheck.TabIndex = 2;
		this.normalizeCheck.Text = "Normalize slices with maximum value";
		this.normalizeCheck.UseVisualStyleBackColor = false;
		this.smoothCheck.BackColor = SystemColors.Control;
		this.smoothCheck.Cursor = Cursors.Default;
		this.smoothCheck.Font = new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.smoothCheck.ForeColor = SystemColors.ControlText;
		this.smoothCheck.Location = new Point(56, 48);
		this.smoothCheck.Name = "_ioplacing_CheckBox";
		this.smoothCheck.RightToLeft = RightToLeft.No;
		this.smoothCheck.Size = new Size(135, 25);
		this.smoothCheck.TabIndex = 1;
		this.smoothCheck.Text = "Place slices between steps";
		this.smoothCheck.UseVisualStyleBackColor = false;
		this.scaleGroup.BackColor = SystemColors.Control;
		this.scaleGroup.Controls.Add(this.normalizeCheck);
		this.scaleGroup.Controls.Add(this.smoothCheck);
		this.scaleGroup.Controls.Add(this.dbRangeBox);
		this.scaleGroup.Controls.Add(this.dbRangeLabel);
		this.scaleGroup.Font = new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.scaleGroup.ForeColor = SystemColors.ControlText;
		this.scaleGroup.Location = new Point(227, 9);
		this.scaleGroup.Name = "_ioframe1_GroupBox";
		this.scaleGroup.Padding = new Padding(0);
		this.scaleGroup.RightToLeft = RightToLeft.No;
		this.scaleGroup.Size = new Size(213, 104);
		this.scaleGroup.TabIndex = 4;
		this.scaleGroup.TabStop = false;
		this.scaleGroup.Text = "Waterfall display";
		this.dbRangeBox.AcceptsReturn = true;
		this.dbRangeBox.BackColor = SystemColors.Window;
		this.dbRangeBox.Cursor = Cursors.IBeam;
		this.dbRangeBox.Font = new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.dbRangeBox.ForeColor = SystemColors.WindowText;
		this.dbRangeBox.Location = new Point(120, 24);
		this.dbRangeBox.MaxLength = 0;
		this.dbRangeBox.Name = "_iov_3TextBox";
		this.dbRangeBox.RightToLeft = RightToLeft.No;
		this.dbRangeBox.Size = new Size(49, 20);
		this.dbRangeBox.TabIndex = 0;
		this.dbRangeBox.Enter += this.TextBox_Enter;
		this.dbRangeBox.Leave += this.dbRangeBox_Leave;
		this.dbRangeLabel.BackColor = SystemColors.Control;
		this.dbRangeLabel.Cursor = Cursors.Default;
		this.dbRangeLabel.Font = new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.dbRangeLabel.ForeColor = SystemColors.ControlText;
		this.dbRangeLabel.Location = new Point(32, 26);
		this.dbRangeLabel.Name = "_iolabel0_1Label";
		this.dbRangeLabel.RightToLeft = RightToLeft.No;
		this.dbRangeLabel.Size = new Size(80, 15);
		this.dbRangeLabel.TabIndex = 36;
		this.dbRangeLabel.Text = "Range:";
		this.dbRangeLabel.TextAlign = ContentAlignment.TopRight;
		this.subOneRadio.BackColor = SystemColors.Control;
		this.subOneRadio.Checked = true;
		this.subOneRadio.Cursor = Cursors.Default;
		this.subOneRadio.Font = new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.subOneRadio.ForeColor = SystemColors.ControlText;
		this.subOneRadio.Location = new Point(20, 26);
		this.subOneRadio.Name = "_ioPatr_RadioButton";
		this.subOneRadio.RightToLeft = RightToLeft.No;
		this.subOneRadio.Size = new Size(87, 19);
		this.subOneRadio.TabIndex = 0;
		this.subOneRadio.TabStop = true;
		this.subOneRadio.Text = "Initiator";
		this.subOneRadio.UseVisualStyleBackColor = false;
		this.bandLabelTwo.BackColor = SystemColors.Control;
		this.bandLabelTwo.Cursor = Cursors.Default;
		this.bandLabelTwo.Font = new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.bandLabelTwo.ForeColor = SystemColors.ControlText;
		this.bandLabelTwo.Location = new Point(3, 52);
		this.bandLabelTwo.Name = "_iolabel2_1Label";
		this.bandLabelTwo.RightToLeft = RightToLeft.No;
		this.bandLabelTwo.Size = new Size(112, 15);
		this.bandLabelTwo.TabIndex = 31;
		this.bandLabelTwo.Text = "Type:";
		this.bandLabelTwo.TextAlign = ContentAlignment.TopRight;
		this.sliceGroup.BackColor = SystemColors.Control;
		this.sliceGroup.Controls.Add(this.sliceCountBox);
		this.sliceGroup.Controls.Add(this.sliceLabel);
		this.sliceGroup.Font = new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.sliceGroup.ForeColor = SystemColors.ControlText;
		this.sliceGroup.Location = new Point(227, 119);
		this.sliceGroup.Name = "_ioframe0_GroupBox";
		this.sliceGroup.Padding = new Padding(0);
		this.sliceGroup.RightToLeft = RightToLeft.No;
		this.sliceGroup.Size = new Size(213, 65);
		this.sliceGroup.TabIndex = 6;
		this.sliceGroup.TabStop = false;
		this.sliceGroup.Text = "Watefall";
		this.filterGroup.BackColor = SystemColors.Control;
		this.filterGroup.Controls.Add(this.linScaleRadio);
		this.filterGroup.Controls.Add(this.logScaleRadio);
		this.filterGroup.Controls.Add(this.minBandCombo);
		this.filterGroup.Controls.Add(this.maxBandCombo);
		this.filterGroup.Controls.Add(this.bandLabel);
		this.filterGroup.Controls.Add(this.bandLabelTwo);
		this.filterGroup.Font = new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.filterGroup.ForeColor = SystemColors.ControlText;
		this.filterGroup.Location = new Point(227, 186);
		this.filterGroup.Name = "_ioframe_GroupBox";
		this.filterGroup.Padding = new Padding(0);
		this.filterGroup.RightToLeft = RightToLeft.No;
		this.filterGroup.Size = new Size(213, 111);
		this.filterGroup.TabIndex = 8;
		this.filterGroup.TabStop = false;
		this.filterGroup.Text = "Axis";
		this.subTwoRadio.BackColor = SystemColors.Control;
		this.subTwoRadio.Cursor = Cursors.Default;
		this.subTwoRadio.Font = new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.subTwoRadio.ForeColor = SystemColors.ControlText;
		this.subTwoRadio.Location = new Point(126, 26);
		this.subTwoRadio.Name = "_ioTot_RadioButton";
		this.subTwoRadio.RightToLeft = RightToLeft.No;
		this.subTwoRadio.Size = new Size(75, 19);
		this.subTwoRadio.TabIndex = 1;
		this.subTwoRadio.TabStop = true;
		this.subTwoRadio.Text = "Complete";
		this.subTwoRadio.UseVisualStyleBackColor = false;
		this.subGroup.BackColor = SystemColors.Control;
		this.subGroup.Controls.Add(this.subOneRadio);
		this.subGroup.Controls.Add(this.subTwoRadio);
		this.subGroup.Font = new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.subGroup.ForeColor = SystemColors.ControlText;
		this.subGroup.Location = new Point(7, 119);
		this.subGroup.Name = "_ioframe6_GroupBox";
		this.subGroup.Padding = new Padding(0);
		this.subGroup.RightToLeft = RightToLeft.No;
		this.subGroup.Size = new Size(213, 65);
		this.subGroup.TabIndex = 5;
		this.subGroup.TabStop = false;
		this.subGroup.Text = "Waterfall display options";
		this.helpProvider.HelpNamespace = "calvevan.chm";
		base.AcceptButton = this.okButton;
		this.AutoScaleDimensions = new SizeF(6f, 13f);
		this.AutoScaleMode = AutoScaleMode.Font;
		base.CancelButton = this.cancelButton;
		base.ClientSize = new Size(446, 429);
		base.Controls.Add(this.helpButton);
		base.Controls.Add(this.csdGroup);
		base.Controls.Add(this.windowGroup);
		base.Controls.Add(this.cancelButton);
		base.Controls.Add(this.modeGroup);
		base.Controls.Add(this.okButton);
		base.Controls.Add(this.colorGroup);
		base.Controls.Add(this.scaleGroup);
		base.Controls.Add(this.sliceGroup);
		base.Controls.Add(this.filterGroup);
		base.Controls.Add(this.subGroup);
		base.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.helpProvider.SetHelpKeyword(this, "/Doss_waterfall.html");
		this.helpProvider.SetHelpNavigator(this, HelpNavigator.Topic);
		base.Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
		base.MaximizeBox = false;
		base.MinimizeBox = false;
		base.Name = "WaterfallDlg";
		this.helpProvider.SetShowHelp(this, true);
		base.ShowInTaskbar = false;
		base.StartPosition = FormStartPosition.CenterParent;
		this.Text = "Speech spectrum parameters";
		base.Load += this.WaterfallSettingsForm_Load;
		this.csdGroup.ResumeLayout(false);
		this.csdGroup.PerformLayout();
		this.windowGroup.ResumeLayout(false);
		this.modeGroup.ResumeLayout(false);
		this.colorGroup.ResumeLayout(false);
		this.scaleGroup.ResumeLayout(false);
		this.scaleGroup.PerformLayout();
		this.sliceGroup.ResumeLayout(false);
		this.sliceGroup.PerformLayout();
		this.filterGroup.ResumeLayout(false);
		this.subGroup.ResumeLayout(false);
		base.ResumeLayout(false);
	}

	/// <summary>
	/// The object being edited. It is changed in place by OK and by LoadSettings.
	/// </summary>
	private Waterfall waterfall;

	/// <summary>
	/// Sets which frequency bands are listed and which octave counts as the full-range maximum.
	/// </summary>
	private int sampleRate;

	/// <summary>
	/// True from construction until the Load handler ends. While it is true, band and mode change
	/// handlers do nothing.
	/// </summary>
	private bool loading;

	private IContainer components;

	internal RadioButton linScaleRadio;

	internal Button helpButton;

	internal RadioButton logScaleRadio;

	internal TextBox csdShiftBox;

	internal ComboBox minBandCombo;

	internal ComboBox maxBandCombo;

	internal ToolTip toolTip;

	internal Label bandLabel;

	internal GroupBox csdGroup;

	internal TextBox csdRiseBox;

	internal Label riseLabel;

	internal Label shiftLabel;

	internal GroupBox windowGroup;

	internal ComboBox windowTypeCombo;

	internal ComboBox sliceLogCombo;

	internal Label windowLabel;

	internal Label logNLabel;

	internal Button cancelButton;

	internal RadioButton standardModeRadio;

	internal RadioButton alternateModeRadio;

	internal GroupBox modeGroup;

	internal Button okButton;

	internal Label sliceLabel;

	internal TextBox sliceCountBox;

	internal GroupBox colorGroup;

	internal RadioButton monochromeRadio;

	internal RadioButton paletteRadio;

	internal RadioButton falseColorRadio;

	internal CheckBox normalizeCheck;

	internal CheckBox smoothCheck;

	internal GroupBox scaleGroup;

	internal TextBox dbRangeBox;

	internal Label dbRangeLabel;

	internal RadioButton subOneRadio;

	internal Label bandLabelTwo;

	internal GroupBox sliceGroup;

	internal GroupBox filterGroup;

	internal RadioButton subTwoRadio;

	internal GroupBox subGroup;

	internal HelpProvider helpProvider;
}
