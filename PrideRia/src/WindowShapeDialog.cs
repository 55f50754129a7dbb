/*
 * Edits the rise, flat, fall and position values of both channels (indices 0 and 1) of one
 * AudioFile, and keeps named presets of those four values in Settings. The form's Load handler
 * first caches the file's current values and shows them in the text boxes multiplied by 1000. It
 * then fills the preset list. OK and Apply validate every box, divide each value by 1000 and write
 * it back, while Cancel writes the cached values back instead. The m_insert field follows the
 * visible channel tab, and preset load and save act on that channel only.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using PrideRia.App.Settings;
using PrideRia.Services;
using PrideRia.Services.UI;
using IxvoRix;

internal sealed class WindowShapeDialog : System.Windows.Forms.Form
{
	/// <summary>
	/// Run by Apply after the values are written to the AudioFile, while the dialog stays open. It
	/// must be assigned before Apply is clicked, because invoking a null delegate throws and that
	/// exception goes to ExceptionHandler.
	/// </summary>
	internal MethodInvoker ApplyCallback;

	/// <summary>
	/// Changes to this object take effect at once, since Apply and OK call its setters directly.
	/// Cancel therefore relies on the cached arrays below to undo them.
	/// </summary>
	private AudioFile m_voAudio;
	/// <summary>
	/// Index of the channel tab in use, 0 or 1. It is set from the constructor and updated by the
	/// tab control's SelectedIndexChanged handler. The preset code uses it to pick which set of
	/// boxes to read or fill.
	/// </summary>
	private int m_insert;
	private System.ComponentModel.IContainer components;

	internal System.Windows.Forms.TextBox Channel1PosBox;
	internal System.Windows.Forms.ToolTip Tooltips;
	internal System.Windows.Forms.Label Channel1PosLabel;
	internal System.Windows.Forms.GroupBox Channel1PosGroup;
	internal System.Windows.Forms.Label Channel1PosUnitLabel;
	internal System.Windows.Forms.TextBox Channel0RiseBox;
	internal System.Windows.Forms.TabPage Channel1Tab;
	internal System.Windows.Forms.GroupBox Channel1Group;
	internal System.Windows.Forms.TextBox Channel1RiseBox;
	internal System.Windows.Forms.TextBox Channel1FallBox;
	internal System.Windows.Forms.TextBox Channel1FlatBox;
	internal System.Windows.Forms.Label Channel1RiseLabel;
	internal System.Windows.Forms.Label Channel1RiseUnitLabel;
	internal System.Windows.Forms.Label Channel1FallUnitLabel;
	internal System.Windows.Forms.Label Channel1FallLabel;
	internal System.Windows.Forms.Label Channel1FlatUnitLabel;
	internal System.Windows.Forms.Label Channel1FlatLabel;
	internal System.Windows.Forms.TextBox Channel0FallBox;
	internal System.Windows.Forms.TextBox Channel0FlatBox;
	internal System.Windows.Forms.Label Channel0RiseLabel;
	internal System.Windows.Forms.Label Channel0RiseUnitLabel;
	/// <summary>
	/// Hides Form.CancelButton with a field of the same name, so InitializeComponent assigns
	/// base.CancelButton explicitly to make Escape press this button.
	/// </summary>
	internal new System.Windows.Forms.Button CancelButton;
	internal System.Windows.Forms.Label Channel0FallUnitLabel;
	internal System.Windows.Forms.Button RemovePresetButton;
	internal System.Windows.Forms.Button AddPresetButton;
	internal System.Windows.Forms.HelpProvider ContextHelp;
	internal System.Windows.Forms.Button OkButton;
	internal System.Windows.Forms.GroupBox PresetGroup;
	internal System.Windows.Forms.ListBox PresetList;
	/// <summary>
	/// Hides the Form.HelpButton property, so references to HelpButton in this class reach this
	/// button rather than the caption help flag.
	/// </summary>
	internal new System.Windows.Forms.Button HelpButton;
	internal System.Windows.Forms.TabControl ChannelTabs;
	internal System.Windows.Forms.TabPage Channel0Tab;
	internal System.Windows.Forms.GroupBox Channel0PosGroup;
	internal System.Windows.Forms.TextBox Channel0PosBox;
	internal System.Windows.Forms.Label Channel0PosLabel;
	internal System.Windows.Forms.Label Channel0PosUnitLabel;
	internal System.Windows.Forms.GroupBox Channel0Group;
	internal System.Windows.Forms.Label Channel0FallLabel;
	internal System.Windows.Forms.Label Channel0FlatUnitLabel;
	internal System.Windows.Forms.Label Channel0FlatLabel;
	internal System.Windows.Forms.Button ApplyButton;

	/// <summary>
	/// Values cached on Load in display units, meaning the AudioFile value times 1000 (0.0005
	/// becomes 0.5), indexed by channel. They feed Cancel's restore and serve as parse fallbacks in
	/// the Leave handlers and in preset save.
	/// </summary>
	private float[] m_fWndRise = new float[2];
	private float[] m_fWndFlat = new float[2];
	private float[] m_fWndFall = new float[2];
	private float[] m_fWndPos = new float[2];

	/// <summary>
	/// The channel argument picks the tab shown first; the AudioFile is not read until the Load
	/// event fires.
	/// </summary>
	internal WindowShapeDialog(AudioFile audioFile, short channel)
	{
		m_voAudio = audioFile;
		m_insert = channel;
		InitializeComponent();
	}

	private void WindowShapeDialog_Shown(object sender, System.EventArgs e)
	{
		// Runs after Load, so the boxes are already filled. Changing the tab here also raises
		// SelectedIndexChanged, which writes the same index back to m_insert.
		ChannelTabs.SelectedIndex = m_insert;
	}

	private void cmdOkay_Click(object sender, System.EventArgs e)
	{
		
		try {
			// If pending updates via numeric textbox LostFocus events
			EnsureTextBoxesUpdated();
			
			// Each box holds display units, so dividing by 1000 restores the AudioFile's scale: a
			// box reading 2.22 sets 0.00222.
			m_voAudio.set_WndRise(0, InputParser.UIParseFloat(Channel0RiseBox.Text, 0f) / 1000f);
			m_voAudio.set_WndFlat(0, InputParser.UIParseFloat(Channel0FlatBox.Text, 0f) / 1000f);
			m_voAudio.set_WndFall(0, InputParser.UIParseFloat(Channel0FallBox.Text, 0f) / 1000f);
			m_voAudio.set_WndPos(0, InputParser.UIParseFloat(Channel0PosBox.Text, 0f) / 1000f);
		
			m_voAudio.set_WndRise(1, InputParser.UIParseFloat(Channel1RiseBox.Text, 0f) / 1000f);
			m_voAudio.set_WndFlat(1, InputParser.UIParseFloat(Channel1FlatBox.Text, 0f) / 1000f);
			m_voAudio.set_WndFall(1, InputParser.UIParseFloat(Channel1FallBox.Text, 0f) / 1000f);
			m_voAudio.set_WndPos(1, InputParser.UIParseFloat(Channel1PosBox.Text, 0f) / 1000f);
			
			// OK writes both channels regardless of which tab is visible.
			DialogResult = DialogResult.OK;
			Close();
		}
		catch (System.Exception ex) {
			ExceptionHandler.HandleException(ex);
		}
	}

	private void cmdApply_Click(object sender, System.EventArgs e)
	{
		try {
			// If pending updates via numeric textbox LostFocus events
			EnsureTextBoxesUpdated();

			// Write values to the AudioFile
			m_voAudio.set_WndRise(0, InputParser.UIParseFloat(Channel0RiseBox.Text, 0f) / 1000f);
			m_voAudio.set_WndFlat(0, InputParser.UIParseFloat(Channel0FlatBox.Text, 0f) / 1000f);
			m_voAudio.set_WndFall(0, InputParser.UIParseFloat(Channel0FallBox.Text, 0f) / 1000f);
			m_voAudio.set_WndPos(0, InputParser.UIParseFloat(Channel0PosBox.Text, 0f) / 1000f);
		
			m_voAudio.set_WndRise(1, InputParser.UIParseFloat(Channel1RiseBox.Text, 0f) / 1000f);
			m_voAudio.set_WndFlat(1, InputParser.UIParseFloat(Channel1FlatBox.Text, 0f) / 1000f);
			m_voAudio.set_WndFall(1, InputParser.UIParseFloat(Channel1FallBox.Text, 0f) / 1000f);
			m_voAudio.set_WndPos(1, InputParser.UIParseFloat(Channel1PosBox.Text, 0f) / 1000f);

			// The callback is invoked only after all eight values are set, so it sees the new
			// values on both channels.
			ApplyCallback.Invoke();
		}
		catch (System.Exception ex) {
			ExceptionHandler.HandleException(ex);
		}
	}

	private void cmdCancel_Click(object sender, System.EventArgs e)
	{
		// Undoes anything earlier Apply clicks wrote, by writing back the values cached at Load
		// divided by 1000.
		RestoreOriginalSettings();
		DialogResult = DialogResult.Cancel;
		Close();
	}
	

	private void cmdHelp_Click(object sender, System.EventArgs e)
	{
		// The keyword passed here is the one set on the form in InitializeComponent.
		Help.ShowHelp(this, WinFormSupport.HelpUrl, HelpNavigator.Topic, ContextHelp.GetHelpKeyword(this));
	}

	private void cmdAdd_Click(object sender, System.EventArgs e)
	{
		try {
			using (var dialog = new frmInput(Resources2.StringResource330(), Resources2.StringResource329(), null, null)) {
				if (dialog.ShowDialog() == DialogResult.OK) {
					var newSettingsName = dialog.Input;
					
					// A duplicate name is rejected before validity is checked, so a name that is
					// both duplicate and invalid reports E_DUP_NAME.
					if (!WinFormSupport.IsInList(PresetList, newSettingsName)) {
						if (Settings.Instance().IsValidName(newSettingsName)) {
							if (m_insert == 0) {
								// Values come from the visible tab's boxes, in unscaled display
								// units, with the Load-time cache as the fallback. This path does
								// not run EnsureTextBoxesUpdated first.
								float wr1 = InputParser.UIParseFloat(Channel0RiseBox.Text, m_fWndRise[0]);
								float wf1 = InputParser.UIParseFloat(Channel0FlatBox.Text, m_fWndFlat[0]);
								float wa1 = InputParser.UIParseFloat(Channel0FallBox.Text, m_fWndFall[0]);
								float p1  = InputParser.UIParseFloat(Channel0PosBox.Text, m_fWndPos[0]);
								this.SaveSettings(newSettingsName, wr1, wf1, wa1, p1);
							}
							else {
								float wr2 = InputParser.UIParseFloat(Channel1RiseBox.Text, m_fWndRise[1]);
								float wf2 = InputParser.UIParseFloat(Channel1FlatBox.Text, m_fWndFlat[1]);
								float wa2 = InputParser.UIParseFloat(Channel1FallBox.Text, m_fWndFall[1]);
								float p2  = InputParser.UIParseFloat(Channel1PosBox.Text, m_fWndPos[1]);
								this.SaveSettings(newSettingsName, wr2, wf2, wa2, p2);
							}

							// SaveSettings catches its own exceptions, so the name is added to the
							// list even if writing the keys reported an error.
							PresetList.Items.Add(newSettingsName);
						}
						else {
							ErrorHandler.HandleError(Error.E_BAD_NAME);
						}
					}
					else {
						ErrorHandler.HandleError(Error.E_DUP_NAME);
					}
				}
			}
		} 
		catch (System.Exception ex) {
			ExceptionHandler.HandleException(ex);
		}
	}

	private void cmdRemove_Click(object sender, System.EventArgs e)
	{
		try {
			if (PresetList.SelectedIndex != -1) {
				if (!string.IsNullOrEmpty(PresetList.SelectedItem.ToString())) {
					// Removes by prefix plus name, which is the same key stem that SaveSettings
					// appends its four suffixes to.
					Settings.Instance().RemoveSetting(ResourceStrings.GetString(-782360518) + PresetList.SelectedItem.ToString());
					PresetList.Items.RemoveAt(PresetList.SelectedIndex);
				}
			}
			// Clearing the selection raises SelectedIndexChanged, which the null check in
			// lstSettings_SelectedIndexChanged turns into a no-op.
			PresetList.SelectedIndex = -1;
		} 
		catch (System.Exception ex) {
			ExceptionHandler.HandleException(ex);
		}
	}

	private void lstSettings_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		try {
			// The null check covers SelectedIndex -1, which both LoadSettings and cmdRemove_Click
			// set.
			if (PresetList.SelectedItem != null && !string.IsNullOrEmpty(PresetList.SelectedItem.ToString())) {
				string settingsPrefix = ResourceStrings.GetString(-782360518) + PresetList.SelectedItem.ToString();
				// Keys are prefix, then name, then one suffix per field, matching SaveSettings.
				// The numbers passed with each read go straight into the boxes without the 1000
				// scaling.
				float riseValue = Settings.Instance().ReadSetting(settingsPrefix + ResourceStrings.GetString(-782360504), 0.5f); 
				float flatValue = Settings.Instance().ReadSetting(settingsPrefix + ResourceStrings.GetString(-782360488), 5.18f); 
				float fallValue = Settings.Instance().ReadSetting(settingsPrefix + ResourceStrings.GetString(-782360472), 2.22f); 
				float posValue  = Settings.Instance().ReadSetting(settingsPrefix + ResourceStrings.GetString(-782360456), -0.2f); 
			
				// Only the visible tab's boxes change, and nothing reaches the AudioFile until OK
				// or Apply. Picking a preset and then pressing Cancel leaves the file with its
				// Load-time values.
				if (m_insert == 0) {
					Channel0RiseBox.Text  = riseValue.ToString(ResourceStrings.GetString(-782351483));
					Channel0FlatBox.Text  = flatValue.ToString(ResourceStrings.GetString(-782351483));
					Channel0FallBox.Text  = fallValue.ToString(ResourceStrings.GetString(-782351483));
					Channel0PosBox.Text = posValue.ToString(ResourceStrings.GetString(-782351483));
				}
				else {
					Channel1RiseBox.Text  = riseValue.ToString(ResourceStrings.GetString(-782351483));
					Channel1FlatBox.Text  = flatValue.ToString(ResourceStrings.GetString(-782351483));
					Channel1FallBox.Text  = fallValue.ToString(ResourceStrings.GetString(-782351483));
					Channel1PosBox.Text = posValue.ToString(ResourceStrings.GetString(-782351483));
				}
			}
		} 
		catch (System.Exception ex) {
			ExceptionHandler.HandleException(ex);
		}
	}
	
	private void txtWndFall_LostFocus(object sender, System.EventArgs e)
	{
		try {
			TextBox textbox = (TextBox)sender;
				
			// Any sender other than Channel0FallBox counts as channel 1, so this handler must be
			// attached only to the two fall boxes.
			short channel = (textbox == Channel0FallBox) ? (short)0 : (short)1;
			bool success = false;
			
			if (Extensions.IsNumeric(textbox.Text)) {
				// Fall is in milliseconds and must not be negative
                float max = InputParser.UIParseFloat(textbox.Text, m_fWndFall[channel]);
				
				// Zero passes, but a negative number falls through to the restore branch. A valid
				// entry is rewritten through the shared format string.
				if (max >= 0) {
					textbox.Text = max.ToString(ResourceStrings.GetString(-782351483));
					success = true;
				}
			}
			
			// Input is bad so replace it with what it should be
			if (!success) {
				// Bad text is replaced with the AudioFile's current value times 1000. After an
				// Apply, that is the applied value rather than the Load-time cache.
				textbox.Text = (m_voAudio.get_WndFall(channel) * 1000f).ToString(ResourceStrings.GetString(-782351483));
				Console.Beep();
			}
		}
		catch (System.Exception ex) {
			ExceptionHandler.HandleException(ex);
		}
	}
	
	private void txtWndFlat_LostFocus(object sender, System.EventArgs e)
	{
		try {
			TextBox textbox = (TextBox)sender;
				
			// Same flow as the fall handler, with Channel0FlatBox as the channel 0 test.
			short channel = (textbox == Channel0FlatBox) ? (short)0 : (short)1;
			bool success = false;
			
			if (Extensions.IsNumeric(textbox.Text)) {
				// Flat is in milliseconds and must not be negative
                float max = InputParser.UIParseFloat(textbox.Text, m_fWndFlat[channel]);
				
				if (max >= 0) {
					textbox.Text = max.ToString(ResourceStrings.GetString(-782351483));
					success = true;
				}
			}
			
			// Input is bad so replace it with what it should be
			if (!success) {
				textbox.Text = (m_voAudio.get_WndFlat(channel) * 1000f).ToString(ResourceStrings.GetString(-782351483));
				Console.Beep();
			}
		}
		catch (System.Exception ex) {
			ExceptionHandler.HandleException(ex);
		}
	}
	
	private void txtWndRise_LostFocus(object sender, System.EventArgs e)
	{
		try {
			TextBox textbox = (TextBox)sender;
				
			// Same flow as the fall handler, with Channel0RiseBox as the channel 0 test.
			short channel = (textbox == Channel0RiseBox) ? (short)0 : (short)1;
			bool success = false;
			
			if (Extensions.IsNumeric(textbox.Text)) {
				// Rise is in milliseconds and must not be negative
                float max = InputParser.UIParseFloat(textbox.Text, m_fWndRise[channel]);
				
				if (max >= 0) {
					textbox.Text = max.ToString(ResourceStrings.GetString(-782351483));
					success = true;
				}
			}
			
			// Input is bad so replace it with what it should be
			if (!success) {
				textbox.Text = (m_voAudio.get_WndRise(channel) * 1000f).ToString(ResourceStrings.GetString(-782351483));
				Console.Beep();
			}
		}
		catch (System.Exception ex) {
			ExceptionHandler.HandleException(ex);
		}
	}
	
	private void txtWndPos_LostFocus(object sender, System.EventArgs e)
	{
		try {
			TextBox textbox = (TextBox) sender;
				
			short channel = (textbox == Channel0PosBox) ? (short)0 : (short)1;
			
			// Unlike the other three fields, position has no sign check, so a negative value such
			// as -0.2 is kept.
			if (Extensions.IsNumeric(textbox.Text)) {
				// Position is in milliseconds
                float time = InputParser.UIParseFloat(textbox.Text, m_fWndPos[channel]);
			
				textbox.Text = time.ToString(ResourceStrings.GetString(-782351483));
			} 
			else {
				textbox.Text = (m_voAudio.get_WndPos(channel) * 1000f).ToString(ResourceStrings.GetString(-782351483));
				Console.Beep();
			}
		}
		catch (System.Exception ex) {
			ExceptionHandler.HandleException(ex);
		}
	}

    private void txtBox_GotFocus(object sender, System.EventArgs e)
    {
        TextBox txtbox = (TextBox)sender;
        // Selecting all text on Enter lets a typed value replace the old one instead of being
        // appended to it.
        txtbox.SelectAll();
    }
	
	private void LoadSettings()
	{
		try {
			PresetList.Items.Clear();
			var settings = Settings.Instance().GetSettingsList(ResourceStrings.GetString(-782352504));
			
			// When the store lists no presets, two are seeded from WeightingCurves. Their tuple
			// items map to rise, flat, fall and position in SaveSettings's parameter order, and
			// each name is listed before its values are written.
			if (settings.Count() == 0) {
				PresetList.Items.Add(ResourceStrings.GetString(-782352487));
				var firstCurve = WeightingCurves.FirstCurve;
				SaveSettings(ResourceStrings.GetString(-782352487), firstCurve.Item1, firstCurve.Item2, firstCurve.Item3, firstCurve.Item4);
				
				PresetList.Items.Add(ResourceStrings.GetString(-782352472));
				var secondCurve = WeightingCurves.SecondCurve;
				SaveSettings(ResourceStrings.GetString(-782352472), secondCurve.Item1, secondCurve.Item2, secondCurve.Item3, secondCurve.Item4);
			} 
			else {
				// Load user settings
				foreach (string setting in settings) {
                    PresetList.Items.Add(setting);
				}
			}

			// Default to blank with no selection 
            PresetList.SelectedIndex = -1;
		} 
		catch (System.Exception ex) {
			ExceptionHandler.HandleException(ex);
		}
	}
	
	// For new settings
	private void SaveSettings(string name, float rise, float flat, float fall, float position)
	{
		try {
			// Values are stored as given, in display units, so a preset made from a box reading
			// 0.5 stores 0.5.
			string settingsPrefix = ResourceStrings.GetString(-782360518) + name;

			Settings.Instance().WriteSetting(settingsPrefix + ResourceStrings.GetString(-782360504), rise);
			Settings.Instance().WriteSetting(settingsPrefix + ResourceStrings.GetString(-782360488), flat);
			Settings.Instance().WriteSetting(settingsPrefix + ResourceStrings.GetString(-782360472), fall);
			Settings.Instance().WriteSetting(settingsPrefix + ResourceStrings.GetString(-782360456), position);

		} 
		catch (System.Exception ex) {
			ExceptionHandler.HandleException(ex);
		}
	}
	
	private void CacheOriginalSettings()
	{
        // The loop covers channels 0 and 1, matching the two-element arrays.
        for (short index = 0; index <= 1; index++) {
            m_fWndRise[index] = m_voAudio.get_WndRise(index) * 1000;
            m_fWndFlat[index] = m_voAudio.get_WndFlat(index) * 1000;
            m_fWndFall[index] = m_voAudio.get_WndFall(index) * 1000;
            m_fWndPos[index] = m_voAudio.get_WndPos(index) * 1000;
		}
	}
	
	private void RestoreOriginalSettings()
	{
		for (short index = 0; index <= 1; index++) {
			// Dividing by 1000 reverses the Load-time scaling in the same way OK and Apply do.
			m_voAudio.set_WndRise(index, m_fWndRise[index] / 1000f);
			m_voAudio.set_WndFlat(index, m_fWndFlat[index] / 1000f);
			m_voAudio.set_WndFall(index, m_fWndFall[index] / 1000f);
			m_voAudio.set_WndPos(index, m_fWndPos[index] / 1000f);
		}
	}

	// Force all numeric-textbox handlers to run so pending edits apply immediately.
	private void EnsureTextBoxesUpdated()
	{
		// Each handler either rewrites its own box's number or replaces the text with the
		// AudioFile value. The parses in OK and Apply then read normalised text, and since each
		// handler touches only its own box, the call order is free.
		txtWndRise_LostFocus(Channel0RiseBox, new System.EventArgs());
		txtWndFlat_LostFocus(Channel0FlatBox, new System.EventArgs());
		txtWndFall_LostFocus(Channel0FallBox, new System.EventArgs());
		txtWndPos_LostFocus(Channel0PosBox, new System.EventArgs());
		txtWndRise_LostFocus(Channel1RiseBox, new System.EventArgs());
		txtWndFlat_LostFocus(Channel1FlatBox, new System.EventArgs());
		txtWndFall_LostFocus(Channel1FallBox, new System.EventArgs());
		txtWndPos_LostFocus(Channel1PosBox, new System.EventArgs());
	}
	
	protected override void Dispose(bool disposing)
	{
		// The components container owns the ToolTip created with it; the child controls are
		// disposed through base.Dispose.
		if (disposing && components != null) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}
	
	/// <summary>
	/// Builds the layout and wires the events. Enter on each box selects its text, and Leave runs
	/// the matching validator. The tab control updates m_insert, Load caches values, fills the
	/// boxes and then the presets, and Shown selects the starting tab. The Cancel button is the
	/// form's cancel button, so Escape also restores the cached values.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		var resources = new System.ComponentModel.ComponentResourceManager(typeof(WindowShapeDialog));

		this.Channel1PosBox = new System.Windows.Forms.TextBox();
		this.Tooltips = new System.Windows.Forms.ToolTip(components);
		this.Channel1PosLabel = new System.Windows.Forms.Label();
		this.Channel1PosGroup = new System.Windows.Forms.GroupBox();
		this.Channel1PosUnitLabel = new System.Windows.Forms.Label();
		this.Channel0RiseBox = new System.Windows.Forms.TextBox();
		this.Channel1Tab = new System.Windows.Forms.TabPage();
		this.Channel1Group = new System.Windows.Forms.GroupBox();
		this.Channel1RiseBox = new System.Windows.Forms.TextBox();
		this.Channel1FallBox = new System.Windows.Forms.TextBox();
		this.Channel1FlatBox = new System.Windows.Forms.TextBox();
		this.Channel1RiseLabel = new System.Windows.Forms.Label();
		this.Channel1RiseUnitLabel = new System.Windows.Forms.Label();
		this.Channel1FallUnitLabel = new System.Windows.Forms.Label();
		this.Channel1FallLabel = new System.Windows.Forms.Label();
		this.Channel1FlatUnitLabel = new System.Windows.Forms.Label();
		this.Channel1FlatLabel = new System.Windows.Forms.Label();
		this.Channel0FallBox = new System.Windows.Forms.TextBox();
		this.Channel0FlatBox = new System.Windows.Forms.TextBox();
		this.Channel0RiseLabel = new System.Windows.Forms.Label();
		this.Channel0RiseUnitLabel = new System.Windows.Forms.Label();
		this.CancelButton = new System.Windows.Forms.Button();
		this.Channel0FallUnitLabel = new System.Windows.Forms.Label();
		this.RemovePresetButton = new System.Windows.Forms.Button();
		this.AddPresetButton = new System.Windows.Forms.Button();
		this.ContextHelp = new System.Windows.Forms.HelpProvider();
		this.OkButton = new System.Windows.Forms.Button();
		this.PresetGroup = new System.Windows.Forms.GroupBox();
		this.PresetList = new System.Windows.Forms.ListBox();
		this.HelpButton = new System.Windows.Forms.Button();
		this.ChannelTabs = new System.Windows.Forms.TabControl();
		this.Channel0Tab = new System.Windows.Forms.TabPage();
		this.Channel0PosGroup = new System.Windows.Forms.GroupBox();
		this.Channel0PosBox = new System.Windows.Forms.TextBox();
		this.Channel0PosLabel = new System.Windows.Forms.Label();
		this.Channel0PosUnitLabel = new System.Windows.Forms.Label();
		this.Channel0Group = new System.Windows.Forms.GroupBox();
		this.Channel0FallLabel = new System.Windows.Forms.Label();
		this.Channel0FlatUnitLabel = new System.Windows.Forms.Label();
		this.Channel0FlatLabel = new System.Windows.Forms.Label();
		this.ApplyButton = new System.Windows.Forms.Button();
		this.Channel1PosGroup.SuspendLayout();
		this.Channel1Tab.SuspendLayout();
		this.Channel1Group.SuspendLayout();
		this.PresetGroup.SuspendLayout();
		this.ChannelTabs.SuspendLayout();
		this.Channel0Tab.SuspendLayout();
		this.Channel0PosGroup.SuspendLayout();
		this.Channel0Group.SuspendLayout();
		this.SuspendLayout();
		// 
		// Channel1PosBox
		// 
		this.Channel1PosBox.AcceptsReturn = true;
		this.Channel1PosBox.BackColor = System.Drawing.SystemColors.Window;
		this.Channel1PosBox.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.Channel1PosBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.Channel1PosBox.ForeColor = System.Drawing.SystemColors.WindowText;
		this.Channel1PosBox.Location = new System.Drawing.Point(94, 20);
		this.Channel1PosBox.MaxLength = 0;
		this.Channel1PosBox.Name = ResourceStrings.GetString(-782352441);
		this.Channel1PosBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Channel1PosBox.Size = new System.Drawing.Size(47, 20);
		this.Channel1PosBox.TabIndex = 0;
		this.Channel1PosBox.Text = ResourceStrings.GetString(-782352430);
		this.Channel1PosBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.Channel1PosBox.Enter += txtBox_GotFocus;
		this.Channel1PosBox.Leave += txtWndPos_LostFocus;
		// 
		// Channel1PosLabel
		// 
		this.Channel1PosLabel.BackColor = System.Drawing.SystemColors.Control;
		this.Channel1PosLabel.Cursor = System.Windows.Forms.Cursors.Default;
		this.Channel1PosLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.Channel1PosLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		this.Channel1PosLabel.Location = new System.Drawing.Point(15, 23);
		this.Channel1PosLabel.Name = ResourceStrings.GetString(-782336284);
		this.Channel1PosLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Channel1PosLabel.Size = new System.Drawing.Size(73, 15);
		this.Channel1PosLabel.TabIndex = 20;
		this.Channel1PosLabel.Text = ResourceStrings.GetString(-782352423);
		this.Channel1PosLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
		// 
		// Channel1PosGroup
		// 
		this.Channel1PosGroup.BackColor = System.Drawing.SystemColors.Control;
		this.Channel1PosGroup.Controls.Add(this.Channel1PosBox);
		this.Channel1PosGroup.Controls.Add(this.Channel1PosLabel);
		this.Channel1PosGroup.Controls.Add(this.Channel1PosUnitLabel);
		this.Channel1PosGroup.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.Channel1PosGroup.ForeColor = System.Drawing.SystemColors.ControlText;
		this.Channel1PosGroup.Location = new System.Drawing.Point(6, 127);
		this.Channel1PosGroup.Name = ResourceStrings.GetString(-782352398);
		this.Channel1PosGroup.Padding = new System.Windows.Forms.Padding(0);
		this.Channel1PosGroup.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Channel1PosGroup.Size = new System.Drawing.Size(193, 53);
		this.Channel1PosGroup.TabIndex = 1;
		this.Channel1PosGroup.TabStop = false;
		this.Channel1PosGroup.Text = ResourceStrings.GetString(-782352639);
		// 
		// Channel1PosUnitLabel
		// 
		this.Channel1PosUnitLabel.BackColor = System.Drawing.SystemColors.Control;
		this.Channel1PosUnitLabel.Cursor = System.Windows.Forms.Cursors.Default;
		this.Channel1PosUnitLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.Channel1PosUnitLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		this.Channel1PosUnitLabel.Location = new System.Drawing.Point(148, 23);
		this.Channel1PosUnitLabel.Name = ResourceStrings.GetString(-782352613);
		this.Channel1PosUnitLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Channel1PosUnitLabel.Size = new System.Drawing.Size(23, 17);
		this.Channel1PosUnitLabel.TabIndex = 19;
		this.Channel1PosUnitLabel.Text = ResourceStrings.GetString(-782362919);
		// 
		// Channel0RiseBox
		// 
		this.Channel0RiseBox.AcceptsReturn = true;
		this.Channel0RiseBox.BackColor = System.Drawing.SystemColors.Window;
		this.Channel0RiseBox.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.Channel0RiseBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.Channel0RiseBox.ForeColor = System.Drawing.SystemColors.WindowText;
		this.Channel0RiseBox.Location = new System.Drawing.Point(94, 20);
		this.Channel0RiseBox.MaxLength = 0;
		this.Channel0RiseBox.Name = ResourceStrings.GetString(-782352596);
		this.Channel0RiseBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Channel0RiseBox.Size = new System.Drawing.Size(47, 20);
		this.Channel0RiseBox.TabIndex = 0;
		this.Channel0RiseBox.Text = ResourceStrings.GetString(-782352577);
		this.Channel0RiseBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.Channel0RiseBox.Enter += txtBox_GotFocus;
		this.Channel0RiseBox.Leave += txtWndRise_LostFocus;
		// 
		// Channel1Tab
		// 
		this.Channel1Tab.BackColor = System.Drawing.SystemColors.Control;
		this.Channel1Tab.Controls.Add(this.Channel1PosGroup);
		this.Channel1Tab.Controls.Add(this.Channel1Group);
		this.Channel1Tab.Location = new System.Drawing.Point(4, 22);
		this.Channel1Tab.Name = ResourceStrings.GetString(-782349225);
		this.Channel1Tab.Padding = new System.Windows.Forms.Padding(3);
		this.Channel1Tab.Size = new System.Drawing.Size(205, 188);
		this.Channel1Tab.TabIndex = 1;
		this.Channel1Tab.Text = ResourceStrings.GetString(-782349025);
		// 
		// Channel1Group
		// 
		this.Channel1Group.BackColor = System.Drawing.SystemColors.Control;
		this.Channel1Group.Controls.Add(this.Channel1RiseBox);
		this.Channel1Group.Controls.Add(this.Channel1FallBox);
		this.Channel1Group.Controls.Add(this.Channel1FlatBox);
		this.Channel1Group.Controls.Add(this.Channel1RiseLabel);
		this.Channel1Group.Controls.Add(this.Channel1RiseUnitLabel);
		this.Channel1Group.Controls.Add(this.Channel1FallUnitLabel);
		this.Channel1Group.Controls.Add(this.Channel1FallLabel);
		this.Channel1Group.Controls.Add(this.Channel1FlatUnitLabel);
		this.Channel1Group.Controls.Add(this.Channel1FlatLabel);
		this.Channel1Group.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.Channel1Group.ForeColor = System.Drawing.SystemColors.ControlText;
		this.Channel1Group.Location = new System.Drawing.Point(6, 6);
		this.Channel1Group.Name = ResourceStrings.GetString(-782352574);
		this.Channel1Group.Padding = new System.Windows.Forms.Padding(0);
		this.Channel1Group.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Channel1Group.Size = new System.Drawing.Size(193, 115);
		this.Channel1Group.TabIndex = 0;
		this.Channel1Group.TabStop = false;
		this.Channel1Group.Text = ResourceStrings.GetString(-782352555);
		// 
		// Channel1RiseBox
		// 
		this.Channel1RiseBox.AcceptsReturn = true;
		this.Channel1RiseBox.BackColor = System.Drawing.SystemColors.Window;
		this.Channel1RiseBox.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.Channel1RiseBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.Channel1RiseBox.ForeColor = System.Drawing.SystemColors.WindowText;
		this.Channel1RiseBox.Location = new System.Drawing.Point(94, 20);
		this.Channel1RiseBox.MaxLength = 0;
		this.Channel1RiseBox.Name = ResourceStrings.GetString(-782352541);
		this.Channel1RiseBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Channel1RiseBox.Size = new System.Drawing.Size(47, 20);
		this.Channel1RiseBox.TabIndex = 0;
		this.Channel1RiseBox.Text = ResourceStrings.GetString(-782352577);
		this.Channel1RiseBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.Channel1RiseBox.Enter += txtBox_GotFocus;
		this.Channel1RiseBox.Leave += txtWndRise_LostFocus;
		// 
		// Channel1FallBox
		// 
		this.Channel1FallBox.AcceptsReturn = true;
		this.Channel1FallBox.BackColor = System.Drawing.SystemColors.Window;
		this.Channel1FallBox.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.Channel1FallBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.Channel1FallBox.ForeColor = System.Drawing.SystemColors.WindowText;
		this.Channel1FallBox.Location = new System.Drawing.Point(94, 81);
		this.Channel1FallBox.MaxLength = 0;
		this.Channel1FallBox.Name = ResourceStrings.GetString(-782352526);
		this.Channel1FallBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Channel1FallBox.Size = new System.Drawing.Size(47, 20);
		this.Channel1FallBox.TabIndex = 2;
		this.Channel1FallBox.Text = ResourceStrings.GetString(-782352763);
		this.Channel1FallBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.Channel1FallBox.Enter += txtBox_GotFocus;
		this.Channel1FallBox.Leave += txtWndFall_LostFocus;
		// 
		// Channel1FlatBox
		// 
		this.Channel1FlatBox.AcceptsReturn = true;
		this.Channel1FlatBox.BackColor = System.Drawing.SystemColors.Window;
		this.Channel1FlatBox.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.Channel1FlatBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.Channel1FlatBox.ForeColor = System.Drawing.SystemColors.WindowText;
		this.Channel1FlatBox.Location = new System.Drawing.Point(94, 51);
		this.Channel1FlatBox.MaxLength = 0;
		this.Channel1FlatBox.Name = ResourceStrings.GetString(-782352760);
		this.Channel1FlatBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Channel1FlatBox.Size = new System.Drawing.Size(47, 20);
		this.Channel1FlatBox.TabIndex = 1;
		this.Channel1FlatBox.Text = ResourceStrings.GetString(-782352741);
		this.Channel1FlatBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.Channel1FlatBox.Enter += txtBox_GotFocus;
		this.Channel1FlatBox.Leave += txtWndFlat_LostFocus;
		// 
		// Channel1RiseLabel
		// 
		this.Channel1RiseLabel.BackColor = System.Drawing.SystemColors.Control;
		this.Channel1RiseLabel.Cursor = System.Windows.Forms.Cursors.Default;
		this.Channel1RiseLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.Channel1RiseLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		this.Channel1RiseLabel.Location = new System.Drawing.Point(18, 23);
		this.Channel1RiseLabel.Name = ResourceStrings.GetString(-782352722);
		this.Channel1RiseLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Channel1RiseLabel.Size = new System.Drawing.Size(70, 17);
		this.Channel1RiseLabel.TabIndex = 17;
		this.Channel1RiseLabel.Text = ResourceStrings.GetString(-782352717);
		this.Channel1RiseLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
		// 
		// Channel1RiseUnitLabel
		// 
		this.Channel1RiseUnitLabel.BackColor = System.Drawing.SystemColors.Control;
		this.Channel1RiseUnitLabel.Cursor = System.Windows.Forms.Cursors.Default;
		this.Channel1RiseUnitLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.Channel1RiseUnitLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		this.Channel1RiseUnitLabel.Location = new System.Drawing.Point(148, 23);
		this.Channel1RiseUnitLabel.Name = ResourceStrings.GetString(-782352690);
		this.Channel1RiseUnitLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Channel1RiseUnitLabel.Size = new System.Drawing.Size(23, 17);
		this.Channel1RiseUnitLabel.TabIndex = 16;
		this.Channel1RiseUnitLabel.Text = ResourceStrings.GetString(-782362919);
		// 
		// Channel1FallUnitLabel
		// 
		this.Channel1FallUnitLabel.BackColor = System.Drawing.SystemColors.Control;
		this.Channel1FallUnitLabel.Cursor = System.Windows.Forms.Cursors.Default;
		this.Channel1FallUnitLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.Channel1FallUnitLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		this.Channel1FallUnitLabel.Location = new System.Drawing.Point(148, 84);
		this.Channel1FallUnitLabel.Name = ResourceStrings.GetString(-782360923);
		this.Channel1FallUnitLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Channel1FallUnitLabel.Size = new System.Drawing.Size(23, 17);
		this.Channel1FallUnitLabel.TabIndex = 15;
		this.Channel1FallUnitLabel.Text = ResourceStrings.GetString(-782362919);
		// 
		// Channel1FallLabel
		// 
		this.Channel1FallLabel.BackColor = System.Drawing.SystemColors.Control;
		this.Channel1FallLabel.Cursor = System.Windows.Forms.Cursors.Default;
		this.Channel1FallLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.Channel1FallLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		this.Channel1FallLabel.Location = new System.Drawing.Point(17, 84);
		this.Channel1FallLabel.Name = ResourceStrings.GetString(-782360954);
		this.Channel1FallLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Channel1FallLabel.Size = new System.Drawing.Size(71, 17);
		this.Channel1FallLabel.TabIndex = 14;
		this.Channel1FallLabel.Text = ResourceStrings.GetString(-782352685);
		this.Channel1FallLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
		// 
		// Channel1FlatUnitLabel
		// 
		this.Channel1FlatUnitLabel.BackColor = System.Drawing.SystemColors.Control;
		this.Channel1FlatUnitLabel.Cursor = System.Windows.Forms.Cursors.Default;
		this.Channel1FlatUnitLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.Channel1FlatUnitLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		this.Channel1FlatUnitLabel.Location = new System.Drawing.Point(148, 54);
		this.Channel1FlatUnitLabel.Name = ResourceStrings.GetString(-782352657);
		this.Channel1FlatUnitLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Channel1FlatUnitLabel.Size = new System.Drawing.Size(23, 17);
		this.Channel1FlatUnitLabel.TabIndex = 13;
		this.Channel1FlatUnitLabel.Text = ResourceStrings.GetString(-782362919);
		// 
		// Channel1FlatLabel
		// 
		this.Channel1FlatLabel.BackColor = System.Drawing.SystemColors.Control;
		this.Channel1FlatLabel.Cursor = System.Windows.Forms.Cursors.Default;
		this.Channel1FlatLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.Channel1FlatLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		this.Channel1FlatLabel.Location = new System.Drawing.Point(15, 54);
		this.Channel1FlatLabel.Name = ResourceStrings.GetString(-782360743);
		this.Channel1FlatLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Channel1FlatLabel.Size = new System.Drawing.Size(73, 15);
		this.Channel1FlatLabel.TabIndex = 12;
		this.Channel1FlatLabel.Text = ResourceStrings.GetString(-782352656);
		this.Channel1FlatLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
		// 
		// Channel0FallBox
		// 
		this.Channel0FallBox.AcceptsReturn = true;
		this.Channel0FallBox.BackColor = System.Drawing.SystemColors.Window;
		this.Channel0FallBox.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.Channel0FallBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.Channel0FallBox.ForeColor = System.Drawing.SystemColors.WindowText;
		this.Channel0FallBox.Location = new System.Drawing.Point(94, 81);
		this.Channel0FallBox.MaxLength = 0;
		this.Channel0FallBox.Name = ResourceStrings.GetString(-782352884);
		this.Channel0FallBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Channel0FallBox.Size = new System.Drawing.Size(47, 20);
		this.Channel0FallBox.TabIndex = 2;
		this.Channel0FallBox.Text = ResourceStrings.GetString(-782352763);
		this.Channel0FallBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.Channel0FallBox.Enter += txtBox_GotFocus;
		this.Channel0FallBox.Leave += txtWndFall_LostFocus;
		// 
		// Channel0FlatBox
		// 
		this.Channel0FlatBox.AcceptsReturn = true;
		this.Channel0FlatBox.BackColor = System.Drawing.SystemColors.Window;
		this.Channel0FlatBox.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.Channel0FlatBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.Channel0FlatBox.ForeColor = System.Drawing.SystemColors.WindowText;
		this.Channel0FlatBox.Location = new System.Drawing.Point(94, 51);
		this.Channel0FlatBox.MaxLength = 0;
		this.Channel0FlatBox.Name = ResourceStrings.GetString(-782352865);
		this.Channel0FlatBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Channel0FlatBox.Size = new System.Drawing.Size(47, 20);
		this.Channel0FlatBox.TabIndex = 1;
		this.Channel0FlatBox.Text = ResourceStrings.GetString(-782352741);
		this.Channel0FlatBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.Channel0FlatBox.Enter += txtBox_GotFocus;
		this.Channel0FlatBox.Leave += txtWndFlat_LostFocus;
		// 
		// Channel0RiseLabel
		// 
		this.Channel0RiseLabel.BackColor = System.Drawing.SystemColors.Control;
		this.Channel0RiseLabel.Cursor = System.Windows.Forms.Cursors.Default;
		this.Channel0RiseLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.Channel0RiseLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		this.Channel0RiseLabel.Location = new System.Drawing.Point(18, 23);
		this.Channel0RiseLabel.Name = ResourceStrings.GetString(-782352850);
		this.Channel0RiseLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Channel0RiseLabel.Size = new System.Drawing.Size(70, 17);
		this.Channel0RiseLabel.TabIndex = 17;
		this.Channel0RiseLabel.Text = ResourceStrings.GetString(-782352717);
		this.Channel0RiseLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
		// 
		// Channel0RiseUnitLabel
		// 
		this.Channel0RiseUnitLabel.BackColor = System.Drawing.SystemColors.Control;
		this.Channel0RiseUnitLabel.Cursor = System.Windows.Forms.Cursors.Default;
		this.Channel0RiseUnitLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.Channel0RiseUnitLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		this.Channel0RiseUnitLabel.Location = new System.Drawing.Point(148, 23);
		this.Channel0RiseUnitLabel.Name = ResourceStrings.GetString(-782352848);
		this.Channel0RiseUnitLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Channel0RiseUnitLabel.Size = new System.Drawing.Size(23, 17);
		this.Channel0RiseUnitLabel.TabIndex = 16;
		this.Channel0RiseUnitLabel.Text = ResourceStrings.GetString(-782362919);
		// 
		// CancelButton
		// 
		this.CancelButton.BackColor = System.Drawing.SystemColors.Control;
		this.CancelButton.Cursor = System.Windows.Forms.Cursors.Default;
		this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.CancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.CancelButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.CancelButton.ForeColor = System.Drawing.SystemColors.ControlText;
		this.CancelButton.Location = new System.Drawing.Point(206, 242);
		this.CancelButton.Name = ResourceStrings.GetString(-782348982);
		this.CancelButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.CancelButton.Size = new System.Drawing.Size(74, 24);
		this.CancelButton.TabIndex = 4;
		this.CancelButton.Text = ResourceStrings.GetString(-782348966);
		this.CancelButton.UseVisualStyleBackColor = false;
		this.CancelButton.Click += cmdCancel_Click;
		// 
		// Channel0FallUnitLabel
		// 
		this.Channel0FallUnitLabel.BackColor = System.Drawing.SystemColors.Control;
		this.Channel0FallUnitLabel.Cursor = System.Windows.Forms.Cursors.Default;
		this.Channel0FallUnitLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.Channel0FallUnitLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		this.Channel0FallUnitLabel.Location = new System.Drawing.Point(148, 84);
		this.Channel0FallUnitLabel.Name = ResourceStrings.GetString(-782352818);
		this.Channel0FallUnitLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Channel0FallUnitLabel.Size = new System.Drawing.Size(23, 17);
		this.Channel0FallUnitLabel.TabIndex = 15;
		this.Channel0FallUnitLabel.Text = ResourceStrings.GetString(-782362919);
		// 
		// RemovePresetButton
		// 
		this.RemovePresetButton.BackColor = System.Drawing.SystemColors.Control;
		this.RemovePresetButton.Cursor = System.Windows.Forms.Cursors.Default;
		this.RemovePresetButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.RemovePresetButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.RemovePresetButton.ForeColor = System.Drawing.SystemColors.ControlText;
		this.RemovePresetButton.Location = new System.Drawing.Point(68, 182);
		this.RemovePresetButton.Name = ResourceStrings.GetString(-782363676);
		this.RemovePresetButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.RemovePresetButton.Size = new System.Drawing.Size(49, 21);
		this.RemovePresetButton.TabIndex = 2;
		this.RemovePresetButton.Text = ResourceStrings.GetString(-782363671);
		this.RemovePresetButton.UseVisualStyleBackColor = false;
		this.RemovePresetButton.Click += cmdRemove_Click;
		// 
		// AddPresetButton
		// 
		this.AddPresetButton.BackColor = System.Drawing.SystemColors.Control;
		this.AddPresetButton.Cursor = System.Windows.Forms.Cursors.Default;
		this.AddPresetButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.AddPresetButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.AddPresetButton.ForeColor = System.Drawing.SystemColors.ControlText;
		this.AddPresetButton.Location = new System.Drawing.Point(12, 182);
		this.AddPresetButton.Name = ResourceStrings.GetString(-782349754);
		this.AddPresetButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.AddPresetButton.Size = new System.Drawing.Size(49, 21);
		this.AddPresetButton.TabIndex = 1;
		this.AddPresetButton.Text = ResourceStrings.GetString(-782349749);
		this.AddPresetButton.UseVisualStyleBackColor = false;
		this.AddPresetButton.Click += cmdAdd_Click;
		// 
		// ContextHelp
		// 
		this.ContextHelp.HelpNamespace = ResourceStrings.GetString(-782348361);
		// 
		// OkButton
		// 
		this.OkButton.BackColor = System.Drawing.SystemColors.Control;
		this.OkButton.Cursor = System.Windows.Forms.Cursors.Default;
		this.OkButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.OkButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.OkButton.ForeColor = System.Drawing.SystemColors.ControlText;
		this.OkButton.Location = new System.Drawing.Point(46, 242);
		this.OkButton.Name = ResourceStrings.GetString(-782348493);
		this.OkButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.OkButton.Size = new System.Drawing.Size(74, 24);
		this.OkButton.TabIndex = 2;
		this.OkButton.Text = ResourceStrings.GetString(-782348473);
		this.OkButton.UseVisualStyleBackColor = false;
		this.OkButton.Click += cmdOkay_Click;
		// 
		// PresetGroup
		// 
		this.PresetGroup.BackColor = System.Drawing.SystemColors.Control;
		this.PresetGroup.Controls.Add(this.RemovePresetButton);
		this.PresetGroup.Controls.Add(this.AddPresetButton);
		this.PresetGroup.Controls.Add(this.PresetList);
		this.PresetGroup.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.PresetGroup.ForeColor = System.Drawing.SystemColors.ControlText;
		this.PresetGroup.Location = new System.Drawing.Point(230, 12);
		this.PresetGroup.Name = ResourceStrings.GetString(-782363710);
		this.PresetGroup.Padding = new System.Windows.Forms.Padding(0);
		this.PresetGroup.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.PresetGroup.Size = new System.Drawing.Size(130, 214);
		this.PresetGroup.TabIndex = 1;
		this.PresetGroup.TabStop = false;
		this.PresetGroup.Text = ResourceStrings.GetString(-782363694);
		// 
		// PresetList
		// 
		this.PresetList.BackColor = System.Drawing.SystemColors.Window;
		this.PresetList.Cursor = System.Windows.Forms.Cursors.Default;
		this.PresetList.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.PresetList.ForeColor = System.Drawing.SystemColors.WindowText;
		this.PresetList.ItemHeight = 14;
		this.PresetList.Location = new System.Drawing.Point(12, 20);
		this.PresetList.Name = ResourceStrings.GetString(-782363652);
		this.PresetList.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.PresetList.Size = new System.Drawing.Size(105, 144);
		this.PresetList.TabIndex = 0;
		this.PresetList.SelectedIndexChanged += lstSettings_SelectedIndexChanged;
		// 
		// HelpButton
		// 
		this.HelpButton.BackColor = System.Drawing.SystemColors.Control;
		this.HelpButton.Cursor = System.Windows.Forms.Cursors.Default;
		this.HelpButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.HelpButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.HelpButton.ForeColor = System.Drawing.SystemColors.ControlText;
		this.HelpButton.Location = new System.Drawing.Point(286, 242);
		this.HelpButton.Name = ResourceStrings.GetString(-782349004);
		this.HelpButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.HelpButton.Size = new System.Drawing.Size(74, 24);
		this.HelpButton.TabIndex = 5;
		this.HelpButton.Text = ResourceStrings.GetString(-782348986);
		this.HelpButton.UseVisualStyleBackColor = false;
		this.HelpButton.Click += cmdHelp_Click;
		// 
		// ChannelTabs
		// 
		this.ChannelTabs.Controls.Add(this.Channel0Tab);
		this.ChannelTabs.Controls.Add(this.Channel1Tab);
		this.ChannelTabs.Location = new System.Drawing.Point(11, 12);
		this.ChannelTabs.Name = ResourceStrings.GetString(-782352804);
		this.ChannelTabs.SelectedIndex = 0;
		this.ChannelTabs.Size = new System.Drawing.Size(213, 214);
		this.ChannelTabs.TabIndex = 0;
		this.ChannelTabs.SelectedIndexChanged += delegate {
			m_insert = ChannelTabs.SelectedIndex;
		};
		// 
		// Channel0Tab
		// 
		this.Channel0Tab.BackColor = System.Drawing.SystemColors.Control;
		this.Channel0Tab.Controls.Add(this.Channel0PosGroup);
		this.Channel0Tab.Controls.Add(this.Channel0Group);
		this.Channel0Tab.Location = new System.Drawing.Point(4, 22);
		this.Channel0Tab.Name = ResourceStrings.GetString(-782348934);
		this.Channel0Tab.Padding = new System.Windows.Forms.Padding(3);
		this.Channel0Tab.Size = new System.Drawing.Size(205, 188);
		this.Channel0Tab.TabIndex = 0;
		this.Channel0Tab.Text = ResourceStrings.GetString(-782349176);
		// 
		// Channel0PosGroup
		// 
		this.Channel0PosGroup.BackColor = System.Drawing.SystemColors.Control;
		this.Channel0PosGroup.Controls.Add(this.Channel0PosBox);
		this.Channel0PosGroup.Controls.Add(this.Channel0PosLabel);
		this.Channel0PosGroup.Controls.Add(this.Channel0PosUnitLabel);
		this.Channel0PosGroup.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.Channel0PosGroup.ForeColor = System.Drawing.SystemColors.ControlText;
		this.Channel0PosGroup.Location = new System.Drawing.Point(6, 127);
		this.Channel0PosGroup.Name = ResourceStrings.GetString(-782352790);
		this.Channel0PosGroup.Padding = new System.Windows.Forms.Padding(0);
		this.Channel0PosGroup.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Channel0PosGroup.Size = new System.Drawing.Size(193, 53);
		this.Channel0PosGroup.TabIndex = 1;
		this.Channel0PosGroup.TabStop = false;
		this.Channel0PosGroup.Text = ResourceStrings.GetString(-782352639);
		// 
		// Channel0PosBox
		// 
		this.Channel0PosBox.AcceptsReturn = true;
		this.Channel0PosBox.BackColor = System.Drawing.SystemColors.Window;
		this.Channel0PosBox.Cursor = System.Windows.Forms.Cursors.IBeam;
		this.Channel0PosBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.Channel0PosBox.ForeColor = System.Drawing.SystemColors.WindowText;
		this.Channel0PosBox.Location = new System.Drawing.Point(94, 20);
		this.Channel0PosBox.MaxLength = 0;
		this.Channel0PosBox.Name = ResourceStrings.GetString(-782352775);
		this.Channel0PosBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Channel0PosBox.Size = new System.Drawing.Size(47, 20);
		this.Channel0PosBox.TabIndex = 0;
		this.Channel0PosBox.Text = ResourceStrings.GetString(-782352430);
		this.Channel0PosBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.Channel0PosBox.Enter += txtBox_GotFocus;
		this.Channel0PosBox.Leave += txtWndPos_LostFocus;
		// 
		// Channel0PosLabel
		// 
		this.Channel0PosLabel.BackColor = System.Drawing.SystemColors.Control;
		this.Channel0PosLabel.Cursor = System.Windows.Forms.Cursors.Default;
		this.Channel0PosLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.Channel0PosLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		this.Channel0PosLabel.Location = new System.Drawing.Point(15, 23);
		this.Channel0PosLabel.Name = ResourceStrings.GetString(-782353004);
		this.Channel0PosLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Channel0PosLabel.Size = new System.Drawing.Size(73, 15);
		this.Channel0PosLabel.TabIndex = 20;
		this.Channel0PosLabel.Text = ResourceStrings.GetString(-782352423);
		this.Channel0PosLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
		// 
		// Channel0PosUnitLabel
		// 
		this.Channel0PosUnitLabel.BackColor = System.Drawing.SystemColors.Control;
		this.Channel0PosUnitLabel.Cursor = System.Windows.Forms.Cursors.Default;
		this.Channel0PosUnitLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.Channel0PosUnitLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		this.Channel0PosUnitLabel.Location = new System.Drawing.Point(148, 23);
		this.Channel0PosUnitLabel.Name = ResourceStrings.GetString(-782352999);
		this.Channel0PosUnitLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Channel0PosUnitLabel.Size = new System.Drawing.Size(23, 17);
		this.Channel0PosUnitLabel.TabIndex = 19;
		this.Channel0PosUnitLabel.Text = ResourceStrings.GetString(-782362919);
		// 
		// Channel0Group
		// 
		this.Channel0Group.BackColor = System.Drawing.SystemColors.Control;
		this.Channel0Group.Controls.Add(this.Channel0RiseBox);
		this.Channel0Group.Controls.Add(this.Channel0FallBox);
		this.Channel0Group.Controls.Add(this.Channel0FlatBox);
		this.Channel0Group.Controls.Add(this.Channel0RiseLabel);
		this.Channel0Group.Controls.Add(this.Channel0RiseUnitLabel);
		this.Channel0Group.Controls.Add(this.Channel0FallUnitLabel);
		this.Channel0Group.Controls.Add(this.Channel0FallLabel);
		this.Channel0Group.Controls.Add(this.Channel0FlatUnitLabel);
		this.Channel0Group.Controls.Add(this.Channel0FlatLabel);
		this.Channel0Group.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.Channel0Group.ForeColor = System.Drawing.SystemColors.ControlText;
		this.Channel0Group.Location = new System.Drawing.Point(6, 6);
		this.Channel0Group.Name = ResourceStrings.GetString(-782352970);
		this.Channel0Group.Padding = new System.Windows.Forms.Padding(0);
		this.Channel0Group.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Channel0Group.Size = new System.Drawing.Size(193, 115);
		this.Channel0Group.TabIndex = 0;
		this.Channel0Group.TabStop = false;
		this.Channel0Group.Text = ResourceStrings.GetString(-782352555);
		// 
		// Channel0FallLabel
		// 
		this.Channel0FallLabel.BackColor = System.Drawing.SystemColors.Control;
		this.Channel0FallLabel.Cursor = System.Windows.Forms.Cursors.Default;
		this.Channel0FallLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.Channel0FallLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		this.Channel0FallLabel.Location = new System.Drawing.Point(17, 84);
		this.Channel0FallLabel.Name = ResourceStrings.GetString(-782352967);
		this.Channel0FallLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Channel0FallLabel.Size = new System.Drawing.Size(71, 17);
		this.Channel0FallLabel.TabIndex = 14;
		this.Channel0FallLabel.Text = ResourceStrings.GetString(-782352685);
		this.Channel0FallLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
		// 
		// Channel0FlatUnitLabel
		// 
		this.Channel0FlatUnitLabel.BackColor = System.Drawing.SystemColors.Control;
		this.Channel0FlatUnitLabel.Cursor = System.Windows.Forms.Cursors.Default;
		this.Channel0FlatUnitLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.Channel0FlatUnitLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		this.Channel0FlatUnitLabel.Location = new System.Drawing.Point(148, 54);
		this.Channel0FlatUnitLabel.Name = ResourceStrings.GetString(-782352949);
		this.Channel0FlatUnitLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Channel0FlatUnitLabel.Size = new System.Drawing.Size(23, 17);
		this.Channel0FlatUnitLabel.TabIndex = 13;
		this.Channel0FlatUnitLabel.Text = ResourceStrings.GetString(-782362919);
		// 
		// Channel0FlatLabel
		// 
		this.Channel0FlatLabel.BackColor = System.Drawing.SystemColors.Control;
		this.Channel0FlatLabel.Cursor = System.Windows.Forms.Cursors.Default;
		this.Channel0FlatLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.Channel0FlatLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		this.Channel0FlatLabel.Location = new System.Drawing.Point(15, 54);
		this.Channel0FlatLabel.Name = ResourceStrings.GetString(-782352935);
		this.Channel0FlatLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.Channel0FlatLabel.Size = new System.Drawing.Size(73, 15);
		this.Channel0FlatLabel.TabIndex = 12;
		this.Channel0FlatLabel.Text = ResourceStrings.GetString(-782352656);
		this.Channel0FlatLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
		// 
		// ApplyButton
		// 
		this.ApplyButton.BackColor = System.Drawing.SystemColors.Control;
		this.ApplyButton.Cursor = System.Windows.Forms.Cursors.Default;
		this.ApplyButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.ApplyButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.ApplyButton.ForeColor = System.Drawing.SystemColors.ControlText;
		this.ApplyButton.Location = new System.Drawing.Point(126, 242);
		this.ApplyButton.Name = ResourceStrings.GetString(-782352917);
		this.ApplyButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.ApplyButton.Size = new System.Drawing.Size(74, 24);
		this.ApplyButton.TabIndex = 3;
		this.ApplyButton.Text = ResourceStrings.GetString(-782352902);
		this.ApplyButton.UseVisualStyleBackColor = false;
		this.ApplyButton.Click += cmdApply_Click;
		// 
		// WindowShapeDialog
		// 
		this.AcceptButton = this.OkButton;
		this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		base.CancelButton = this.CancelButton;
		this.ClientSize = new System.Drawing.Size(370, 278);
		this.Controls.Add(this.CancelButton);
		this.Controls.Add(this.OkButton);
		this.Controls.Add(this.PresetGroup);
		this.Controls.Add(this.HelpButton);
		this.Controls.Add(this.ChannelTabs);
		this.Controls.Add(this.ApplyButton);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.ContextHelp.SetHelpKeyword(this, ResourceStrings.GetString(-782353137));
		this.ContextHelp.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
		this.Icon = (System.Drawing.Icon)resources.GetObject(ResourceStrings.GetString(-782348694));
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = ResourceStrings.GetString(-782353108);
		this.ContextHelp.SetShowHelp(this, true);
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = ResourceStrings.GetString(-782353096);
		this.Load += delegate {
			try {
				// Load values from AudioFile
				CacheOriginalSettings();
				
				Channel0RiseBox.Text = m_fWndRise[0].ToString(ResourceStrings.GetString(-782351483));
				Channel0FlatBox.Text = m_fWndFlat[0].ToString(ResourceStrings.GetString(-782351483));
				Channel0FallBox.Text = m_fWndFall[0].ToString(ResourceStrings.GetString(-782351483));
				Channel0PosBox.Text = m_fWndPos[0].ToString(ResourceStrings.GetString(-782351483));
				
				Channel1RiseBox.Text = m_fWndRise[1].ToString(ResourceStrings.GetString(-782351483));
				Channel1FlatBox.Text = m_fWndFlat[1].ToString(ResourceStrings.GetString(-782351483));
				Channel1FallBox.Text = m_fWndFall[1].ToString(ResourceStrings.GetString(-782351483));
				Channel1PosBox.Text = m_fWndPos[1].ToString(ResourceStrings.GetString(-782351483));
			    
			    LoadSettings();
			}
			catch (System.Exception ex) {
				ExceptionHandler.HandleException(ex);
			}
		};
		this.Shown += WindowShapeDialog_Shown;
		this.Channel1PosGroup.ResumeLayout(false);
		this.Channel1PosGroup.PerformLayout();
		this.Channel1Tab.ResumeLayout(false);
		this.Channel1Group.ResumeLayout(false);
		this.Channel1Group.PerformLayout();
		this.PresetGroup.ResumeLayout(false);
		this.ChannelTabs.ResumeLayout(false);
		this.Channel0Tab.ResumeLayout(false);
		this.Channel0PosGroup.ResumeLayout(false);
		this.Channel0PosGroup.PerformLayout();
		this.Channel0Group.ResumeLayout(false);
		this.Channel0Group.PerformLayout();
		this.ResumeLayout(false);
	}
}
