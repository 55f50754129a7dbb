/*
 * Drives a modal dialog where the user picks audio input and output devices, a sample rate and a
 * saved setup, with the device state itself held in the AudioDeviceManager. On load,
 * InitSettingsAsync fills the saved setup list and then the input and output lists. Setting each
 * list's index fires its selection handler, which pushes the pick to the manager and rebuilds the
 * shared sample rate list. UpdateState then syncs control enabling and list selection with the
 * manager. The isInitializing flag keeps the format and auto-select handlers quiet until that
 * first pass ends. OK either applies the stored setup or saves a new one after a format check, and
 * closing saves settings and disposes the device objects held in list items.
 */
using IxvoRix;
using PrideRia;
using PrideRia.App;
using PrideRia.App.Settings;
using PrideRia.App.SoundDevice;
using PrideRia.Domain.Audio;
using PrideRia.Domain.Audio.Core;
using CorePlayer = PrideRia.Domain.Audio.Core.CorePlayer;
using CoreRecorder = PrideRia.Domain.Audio.Core.CoreRecorder;
using PrideRia.Services;
using PrideRia.Services.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;

/// <summary>
/// Dialog that edits the device setup held by the AudioDeviceManager passed in; the form only
/// mirrors that state in its lists and pushes user picks back into it.
/// </summary>
internal sealed class DeviceSetupForm : Form
{
	/// <summary>
	/// Assigned only in the constructor and shared with the caller; the form never disposes the
	/// manager itself, only the list item objects and, on close, the recorder through
	/// DisposeAetherRecorder.
	/// </summary>
	private AudioDeviceManager deviceManager;

	/// <summary>
	/// True from construction until the first InitSettingsAsync run completes; while set, the
	/// format list and auto-select handlers ignore the change events raised by filling the lists.
	/// </summary>
	private bool isInitializing;

	/// <summary>
	/// Owns the tooltip created in InitializeComponent and is disposed in Dispose(bool).
	/// </summary>
	private IContainer components;

	internal ToolTip HelpToolTip;

	internal Button DeleteFormatButton;

	internal CheckBox AutoSelectCheckBox;

	internal ComboBox FormatComboBox;

	/// <summary>
	/// Hides Form.CancelButton by name; InitializeComponent still assigns this button to
	/// base.CancelButton, so Esc triggers it.
	/// </summary>
	internal new Button CancelButton;

	/// <summary>
	/// Hides the inherited HelpButton flag so that the name can hold this button.
	/// </summary>
	internal new Button HelpButton;

	internal Button OkButton;

	internal HelpProvider HelpInfo;

	internal GroupBox FormatGroup;

	internal ComboBox SampleRateComboBox;

	internal Label SampleRateLabel;

	internal GroupBox DeviceGroup;

	internal Button DriverPanelButton;

	internal Button DevicePanelButton;

	internal ComboBox InputDeviceComboBox;

	internal Label InputDeviceLabel;

	internal ComboBox OutputDeviceComboBox;

	internal Label OutputDeviceLabel;

	private GroupBox progressGroup;

	private ProgressBar progressBar;

	private Label progressLabel;

	internal Button ProcessButton;

	internal DeviceSetupForm(AudioDeviceManager a)
	{
		deviceManager = a;
		// Progress events can come from a worker thread, so ProgressHandler marshals them onto the
		// progress bar's thread.
		deviceManager.AddProgressHandler(ProgressHandler);
		// Set before InitializeComponent wires the handlers, so no change event is acted on until
		// InitSettingsAsync has filled every list.
		isInitializing = true;
		InitializeComponent();
	}

	private void Form1_Load(object a, EventArgs b)
	{
		try
		{
			// Async void call: the load handler returns before devices are listed, so exceptions
			// after the first await go to InitSettingsAsync's own catch, not this one.
			InitSettingsAsync(true);
		}
		catch (Exception exception)
		{
			ExceptionHandler.HandleException(exception);
		}
	}

	private void Form1_Closing(object a, FormClosingEventArgs b)
	{
		try
		{
			// Runs on every close path, whether OK, Cancel or the window frame.
			Settings.Instance().Save();
			// Items still hold open players and recorders; they are released here because the
			// lists are not cleared before the form closes.
			foreach (ListItemEx<object> item in OutputDeviceComboBox.Items)
			{
				if (item.ItemData is CorePlayer)
				{
					((CorePlayer)item.ItemData).Dispose();
				}
			}
			foreach (ListItemEx<object> item2 in InputDeviceComboBox.Items)
			{
				if (item2.ItemData is CoreRecorder)
				{
					((CoreRecorder)item2.ItemData).Dispose();
				}
			}
			deviceManager.DisposeAetherRecorder();
		}
		catch (Exception exception)
		{
			ExceptionHandler.HandleException(exception);
		}
	}

	private void OKButton_Click(object a, EventArgs b)
	{
		try
		{
			// With a saved setup auto-selected, the stored setup is applied as is and no format
			// check runs.
			if (AutoSelectCheckBox.Checked)
			{
				// The manager already holds the setup chosen in the format list through LoadSetup.
				deviceManager.ApplyDeviceSetup();
				Close();
				return;
			}
			// A working format is needed before a new setup is saved; the dialog stays open if
			// saving returns false.
			bool flag = false;
			// Shows the AppStarting cursor only for the duration of the format check.
			using (new CursorKeeper(Cursors.AppStarting))
			{
				flag = deviceManager.HasWorkingFormat();
			}
			if (flag)
			{
				if (deviceManager.SaveNewSetup())
				{
					Close();
				}
			}
			else
			{
				// Only the error is reported; the dialog stays open so another device or rate can
				// be tried.
				ErrorHandler.HandleError(Error.E_NO_COMMON_FORMAT);
			}
		}
		catch (Exception exception)
		{
			ExceptionHandler.HandleException(exception);
		}
	}

	private void CancelButton_Click(object a, EventArgs b)
	{
		// CancelButton also carries DialogResult.Cancel, which becomes the form's result.
		Close();
	}

	private void HelpButton_Click(object a, EventArgs b)
	{
		Help.ShowHelp(this, WinFormSupport.HelpUrl, HelpNavigator.Topic, HelpInfo.GetHelpKeyword(this));
	}

	private void DeleteFormatButton_Click(object a, EventArgs b)
	{
		// Answering No leaves both the manager and the lists untouched.
		if (DialogResult.Yes == MessageBox.Show(Resources2.StringResource260(), ResourceStrings.GetString(-782349683), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
		{
			deviceManager.DeleteSetup();
			FormatComboBox.Items.Remove(FormatComboBox.SelectedItem);
			// If the box was ticked, this raises CheckedChanged, whose handler drops the loaded
			// setup with LoadSetup(null) and pushes the listed devices back to the manager, so
			// UpdateState ends up running twice.
			AutoSelectCheckBox.Checked = false;
			UpdateState();
		}
	}

	private void ProcessButton_Click(object a, EventArgs b)
	{
		deviceManager.EditSetup();
	}

	private async void FormatList_SelectedIndexChanged(object a, EventArgs b)
	{
		try
		{
			if (!isInitializing)
			{
				if (FormatComboBox.SelectedIndex >= 0)
				{
					deviceManager.LoadSetup(FormatComboBox.SelectedItem.ToString());
					// Ticking the box raises CheckedChanged, which for a ticked box only runs
					// UpdateState and so locks the device and rate lists.
					AutoSelectCheckBox.Checked = true;
					AutoSelectCheckBox.Enabled = true;
					OkButton.Enabled = true;
				}
				// Runs even when the selection was cleared, so the device lists always follow the
				// manager's current names.
				await RefreshDeviceListsAsync();
				UpdateState();
			}
		}
		catch (Exception exception)
		{
			ExceptionHandler.HandleException(exception);
		}
	}

	/// <summary>
	/// Unlike the format handler, this is not gated by isInitializing, so it also runs each time
	/// the loading code sets the list's SelectedIndex.
	/// </summary>
	private void InputDeviceList_SelectedIndexChanged(object a, EventArgs b)
	{
		try
		{
			using (new CursorKeeper(Cursors.AppStarting))
			{
				ShowAccordionPanel(Resources2.StringResource383());
				deviceManager.SelectInputItem((ListItemEx<object>)InputDeviceComboBox.SelectedItem);
				// The rate list is rebuilt only after the manager has the new device, because the
				// common rates depend on both chosen devices.
				GetMatchingChannelCollectionAndSet();
			}
			// The panel button is shown only for exclusive input, and is hidden and disabled
			// together with it.
			DevicePanelButton.Visible = deviceManager.HasExclusiveInput();
			DevicePanelButton.Enabled = deviceManager.HasExclusiveInput();
		}
		catch (Exception exception)
		{
			ExceptionHandler.HandleException(exception);
		}
		finally
		{
			// Runs even if selecting the device throws, so the device group never stays hidden
			// behind the progress panel.
			HideAccordionPanel();
		}
	}

	private void OutputDeviceList_SelectedIndexChanged(object a, EventArgs b)
	{
		try
		{
			using (new CursorKeeper(Cursors.AppStarting))
			{
				ShowAccordionPanel(Resources2.StringResource384());
				deviceManager.SelectOutputItem((ListItemEx<object>)OutputDeviceComboBox.SelectedItem);
				GetMatchingChannelCollectionAndSet();
			}
			// The driver panel button is shown and enabled only for ASIO output, which is what
			// ctrCpl_Click expects.
			DriverPanelButton.Visible = deviceManager.HasAsioOutput();
			DriverPanelButton.Enabled = deviceManager.HasAsioOutput();
		}
		catch (Exception exception)
		{
			ExceptionHandler.HandleException(exception);
		}
		finally
		{
			HideAccordionPanel();
		}
	}

	private void ctrCpl_Click(object a, EventArgs b)
	{
		try
		{
			// The control panel is found by matching the driver name to the output name; no match
			// or a driver error does nothing.
			AsioDriver driver = AsioAudio.GetDriverList().Find((AsioDriver x) => x.Name == deviceManager.GetOutputName());
			driver?.ShowControlPanel();
		}
		catch
		{
		}
	}

	private void RateList_SelectedIndexChanged(object a, EventArgs b)
	{
		// Items are filled with invariant-culture integers by GetMatchingChannelCollectionAndSet,
		// so parsing with the same culture round-trips them.
		deviceManager.SetSampleRate(AudioFile.FrequencyToRateType(int.Parse(SampleRateComboBox.SelectedItem.ToString(), Cultures.InvariantCulture)));
	}

	/// <summary>
	/// The only caller shown passes true, so the first run also fills the saved setup list.
	/// </summary>
	private async void InitSettingsAsync(bool a)
	{
		try
		{
			// Every control is locked while loading; UpdateState, the device selection handlers
			// and GetMatchingChannelCollectionAndSet enable them again.
			OkButton.Enabled = false;
			DeleteFormatButton.Enabled = false;
			AutoSelectCheckBox.Enabled = false;
			FormatComboBox.Enabled = false;
			InputDeviceComboBox.Enabled = false;
			OutputDeviceComboBox.Enabled = false;
			DevicePanelButton.Enabled = false;
			DriverPanelButton.Enabled = false;
			SampleRateComboBox.Enabled = false;
			Cursor = Cursors.WaitCursor;
			// Saved setup names are loaded only when asked; a later refresh keeps the format list
			// as it is.
			if (a)
			{
				await LoadDeviceNamesAsync();
			}
			await RefreshDeviceListsAsync();
			UpdateState();
			Cursor = Cursors.Default;
			// Cleared last, after the lists are filled, so the selection changes made while
			// loading do not load a setup or untick auto-select.
			isInitializing = false;
		}
		catch (Exception exception)
		{
			ExceptionHandler.HandleException(exception);
		}
	}

	private async Task RefreshDeviceListsAsync()
	{
		try
		{
			// Inputs are loaded before outputs; each selection rebuilds the rate list, so the
			// final list reflects both picks.
			await LoadInputDevicesAsync();
			await LoadOutputDevicesAsync();
		}
		catch (Exception exception)
		{
			ExceptionHandler.HandleException(exception);
		}
	}

	private async Task LoadInputDevicesAsync()
	{
		try
		{
			int num = -1;
			// Recorders of the old items are disposed first, and those items stay in the list
			// until Clear runs after the fetch.
			foreach (ListItemEx<object> item2 in InputDeviceComboBox.Items)
			{
				if (item2.ItemData is CoreRecorder)
				{
					((CoreRecorder)item2.ItemData).Dispose();
				}
			}
			List<ListItemEx<object>> list = await deviceManager.GetInputItemsAsync();
			// Clearing only after the await means that, if the fetch throws, the old items are
			// still listed.
			InputDeviceComboBox.Items.Clear();
			foreach (ListItemEx<object> item in list)
			{
				InputDeviceComboBox.Items.Add(item);
				// Preselects the item whose ItemData2 equals the manager's current name; the last
				// match wins on duplicates, and with no match the first item is picked, or -1 when
				// the list is empty.
				if ((string)item.ItemData2 == deviceManager.GetInputName())
				{
					num = InputDeviceComboBox.Items.Count - 1;
				}
			}
			if (num == -1 && InputDeviceComboBox.Items.Count > 0)
			{
				num = 0;
			}
			// Setting the index raises SelectedIndexChanged, which selects the device in the
			// manager and rebuilds the sample rate list.
			InputDeviceComboBox.SelectedIndex = num;
		}
		catch (Exception exception)
		{
			ExceptionHandler.HandleException(exception);
		}
	}

	private async Task LoadOutputDevicesAsync()
	{
		try
		{
			int num = -1;
			// The old items are disposed before the list is refetched so their drivers are
			// released first; every non-ASIO item is expected to be a Player.
			foreach (ListItemEx<object> item2 in OutputDeviceComboBox.Items)
			{
				if (item2.ItemData is AsioDriver)
				{
					AsioDriver obj = (AsioDriver)item2.ItemData;
					obj.Dispose();
				}
				else
				{
					Player player = (Player)item2.ItemData;
					player.Dispose();
				}
			}
			List<ListItemEx<object>> list = await deviceManager.GetOutputItemsAsync();
			OutputDeviceComboBox.Items.Clear();
			foreach (ListItemEx<object> item in list)
			{
				OutputDeviceComboBox.Items.Add(item);
				// Same preselection rule as for inputs, matched against GetOutputName.
				if ((string)item.ItemData2 == deviceManager.GetOutputName())
				{
					num = OutputDeviceComboBox.Items.Count - 1;
				}
			}
			if (num == -1 && OutputDeviceComboBox.Items.Count > 0)
			{
				num = 0;
			}
			OutputDeviceComboBox.SelectedIndex = num;
		}
		catch (Exception exception)
		{
			ExceptionHandler.HandleException(exception);
		}
	}

	/// <summary>
	/// Rebuilds the rate list from GetCommonSampleRates and reselects the manager's current rate;
	/// for example, common rates 44100 and 48000 with a current rate of 48000 give the items
	/// "44100" and "48000" with index 1 selected, which raises RateList_SelectedIndexChanged and
	/// writes 48000 back to the manager.
	/// </summary>
	private void GetMatchingChannelCollectionAndSet()
	{
		// Clearing also drops the current selection, so a rate is selected again only if it is
		// still common to both devices.
		SampleRateComboBox.Items.Clear();
		foreach (int matchingSampleRate in deviceManager.GetCommonSampleRates())
		{
			SampleRateComboBox.Items.Add(Convert.ToString(matchingSampleRate, Cultures.InvariantCulture));
		}
		for (int i = 0; i < SampleRateComboBox.Items.Count; i++)
		{
			// The selection is matched as text, e.g. a current rate of 48000 selects the item
			// "48000"; if none matches the old selection is kept only if it was not cleared.
			if (SampleRateComboBox.Items[i].ToString() == ((int)deviceManager.GetSampleRate()).ToString(Cultures.InvariantCulture))
			{
				SampleRateComboBox.SelectedIndex = i;
			}
		}
		// OK stays disabled while the chosen input and output share no sample rate.
		OkButton.Enabled = SampleRateComboBox.Items.Count > 0;
	}

	private async Task LoadDeviceNamesAsync()
	{
		try
		{
			// The names come from a static call, not from this manager instance.
			List<string> list = await AudioDeviceManager.LoadCalibrationNamesAsync();
			FormatComboBox.Items.Clear();
			foreach (string item in list)
			{
				FormatComboBox.Items.Add(item);
				if (item == deviceManager.GetDeviceSetupName())
				{
					// During the first load isInitializing is still set, so this selection does
					// not call LoadSetup.
					FormatComboBox.SelectedIndex = FormatComboBox.Items.Count - 1;
					// The box is ticked only when the manager reports a setup name; the
					// CheckedChanged this raises is ignored while initializing.
					AutoSelectCheckBox.Checked = deviceManager.HasDeviceSetupName();
				}
			}
			// Auto-select can only be ticked once a saved setup is selected.
			AutoSelectCheckBox.Enabled = FormatComboBox.Items.Count != 0 && FormatComboBox.SelectedIndex != -1;
		}
		catch (Exception exception)
		{
			ExceptionHandler.HandleException(exception);
		}
	}

	/// <summary>
	/// Re-syncs enabling and list selection with the manager after any change; selecting a
	/// different item here raises that list's SelectedIndexChanged, which selects the device in the
	/// manager again.
	/// </summary>
	private void UpdateState()
	{
		try
		{
			bool flag = AutoSelectCheckBox.Checked;
			FormatComboBox.Enabled = true;
			DeleteFormatButton.Enabled = FormatComboBox.SelectedIndex != -1;
			// While a saved setup is auto-selected its devices and rate are fixed, so those lists
			// are locked.
			InputDeviceComboBox.Enabled = !flag;
			OutputDeviceComboBox.Enabled = !flag;
			SampleRateComboBox.Enabled = !flag;
			bool flag2 = false;
			foreach (ListItemEx<object> item in InputDeviceComboBox.Items)
			{
				// Matching here goes through GetItemName, while the load methods compare ItemData2
				// with the manager's names.
				if (deviceManager.GetItemName(item) == deviceManager.GetInputName())
				{
					InputDeviceComboBox.SelectedItem = item;
					flag2 = true;
				}
			}
			if (!flag2)
			{
				// Falls back to the last item when the manager's name is not listed; this throws
				// on an empty list and is caught below.
				InputDeviceComboBox.SelectedItem = InputDeviceComboBox.Items[InputDeviceComboBox.Items.Count - 1];
			}
			flag2 = false;
			foreach (ListItemEx<object> item2 in OutputDeviceComboBox.Items)
			{
				if (deviceManager.GetItemName(item2) == deviceManager.GetOutputName())
				{
					OutputDeviceComboBox.SelectedItem = item2;
					flag2 = true;
				}
			}
			if (!flag2)
			{
				OutputDeviceComboBox.SelectedItem = OutputDeviceComboBox.Items[OutputDeviceComboBox.Items.Count - 1];
			}
			// The process button is enabled only while UsesDifferentDevices returns false.
			ProcessButton.Enabled = !deviceManager.UsesDifferentDevices();
		}
		catch (Exception exception)
		{
			ExceptionHandler.HandleException(exception);
		}
	}

	private void ProgressHandler(object a, ProgressEventArgs b)
	{
		// WinForms controls may be touched only from their own thread.
		if (progressBar.InvokeRequired)
		{
			ControlExtensions.Invoke(progressBar, delegate
			{
				// The percent is passed on unchanged; WinFormSupport.UpdateProgressBar applies it
				// to the bar.
				UpdateProgressBar(b.Percent);
			});
		}
		else
		{
			UpdateProgressBar(b.Percent);
		}
	}

	private void UpdateProgressBar(int a)
	{
		WinFormSupport.UpdateProgressBar(progressBar, a);
	}

	/// <summary>
	/// The progress group has the same location and size as DeviceGroup, so toggling their
	/// visibility swaps one panel for the other.
	/// </summary>
	private void ShowAccordionPanel(string a)
	{
		progressLabel.Text = a;
		progressGroup.Visible = true;
		DeviceGroup.Visible = false;
		// Refresh forces a repaint now, because the device work that follows runs on the UI thread
		// and would block normal painting.
		progressBar.Value = 0;
		Refresh();
	}

	private void HideAccordionPanel()
	{
		progressGroup.Visible = false;
		// The group is disabled as well as hidden, while ShowAccordionPanel only sets Visible.
		progressGroup.Enabled = false;
		DeviceGroup.Visible = true;
		Refresh();
	}

	protected override void Dispose(bool a)
	{
		// The flag is true when called through Dispose(); the container then disposes the tooltip.
		if (a && components != null)
		{
			components.Dispose();
		}
		base.Dispose(a);
	}

	/// <summary>
	/// Builds and lays out the controls with layout suspended, and wires all handlers. The
	/// auto-select handler is inactive while initializing; when the box is unticked it drops the
	/// loaded setup with LoadSetup(null), pushes any selected input and output back to the manager
	/// and enables OK. In both states it then runs UpdateState to lock or unlock the lists. The
	/// device panel button shows the AetherController window for IAsio2 input, or otherwise opens
	/// the ASIO control panel of the driver named like the input, with any error swallowed.
	/// </summary>
	private void InitializeComponent()
	{
		components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(DeviceSetupForm));
		HelpToolTip = new System.Windows.Forms.ToolTip(components);
		DeleteFormatButton = new System.Windows.Forms.Button();
		AutoSelectCheckBox = new System.Windows.Forms.CheckBox();
		FormatComboBox = new System.Windows.Forms.ComboBox();
		CancelButton = new System.Windows.Forms.Button();
		HelpButton = new System.Windows.Forms.Button();
		OkButton = new System.Windows.Forms.Button();
		HelpInfo = new System.Windows.Forms.HelpProvider();
		FormatGroup = new System.Windows.Forms.GroupBox();
		SampleRateComboBox = new System.Windows.Forms.ComboBox();
		SampleRateLabel = new System.Windows.Forms.Label();
		DeviceGroup = new System.Windows.Forms.GroupBox();
		DriverPanelButton = new System.Windows.Forms.Button();
		DevicePanelButton = new System.Windows.Forms.Button();
		InputDeviceComboBox = new System.Windows.Forms.ComboBox();
		InputDeviceLabel = new System.Windows.Forms.Label();
		OutputDeviceComboBox = new System.Windows.Forms.ComboBox();
		OutputDeviceLabel = new System.Windows.Forms.Label();
		progressGroup = new System.Windows.Forms.GroupBox();
		progressLabel = new System.Windows.Forms.Label();
		progressBar = new System.Windows.Forms.ProgressBar();
		ProcessButton = new System.Windows.Forms.Button();
		FormatGroup.SuspendLayout();
		DeviceGroup.SuspendLayout();
		progressGroup.SuspendLayout();
		SuspendLayout();
		DeleteFormatButton.BackColor = System.Drawing.SystemColors.Control;
		DeleteFormatButton.Cursor = System.Windows.Forms.Cursors.Default;
		DeleteFormatButton.Enabled = false;
		DeleteFormatButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		DeleteFormatButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
		DeleteFormatButton.ForeColor = System.Drawing.SystemColors.ControlText;
		DeleteFormatButton.Location = new System.Drawing.Point(376, 46);
		DeleteFormatButton.Name = ResourceStrings.GetString(-782350201);
		DeleteFormatButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
		DeleteFormatButton.Size = new System.Drawing.Size(69, 24);
		DeleteFormatButton.TabIndex = 1;
		DeleteFormatButton.Text = ResourceStrings.GetString(-782366705);
		DeleteFormatButton.UseVisualStyleBackColor = false;
		DeleteFormatButton.Click += new System.EventHandler(DeleteFormatButton_Click);
		AutoSelectCheckBox.BackColor = System.Drawing.SystemColors.Control;
		AutoSelectCheckBox.Cursor = System.Windows.Forms.Cursors.Default;
		AutoSelectCheckBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
		AutoSelectCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
		AutoSelectCheckBox.Location = new System.Drawing.Point(16, 24);
		AutoSelectCheckBox.Name = ResourceStrings.GetString(-782323767);
		AutoSelectCheckBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
		AutoSelectCheckBox.Size = new System.Drawing.Size(173, 18);
		AutoSelectCheckBox.TabIndex = 3;
		AutoSelectCheckBox.Text = ResourceStrings.GetString(-782323737);
		AutoSelectCheckBox.UseVisualStyleBackColor = false;
		AutoSelectCheckBox.CheckedChanged += delegate
		{
			if (!isInitializing)
			{
				if (!AutoSelectCheckBox.Checked)
				{
					deviceManager.LoadSetup(null);
					if (InputDeviceComboBox.SelectedItem != null)
					{
						deviceManager.SelectInputItem((ListItemEx<object>)InputDeviceComboBox.SelectedItem);
					}
					if (OutputDeviceComboBox.SelectedItem != null)
					{
						deviceManager.SelectOutputItem((ListItemEx<object>)OutputDeviceComboBox.SelectedItem);
					}
					OkButton.Enabled = true;
				}
				UpdateState();
			}
		};
		FormatComboBox.BackColor = System.Drawing.SystemColors.Window;
		FormatComboBox.Cursor = System.Windows.Forms.Cursors.Default;
		FormatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		FormatComboBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
		FormatComboBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
		FormatComboBox.ForeColor = System.Drawing.SystemColors.WindowText;
		FormatComboBox.Location = new System.Drawing.Point(16, 48);
		FormatComboBox.Name = ResourceStrings.GetString(-782323724);
		FormatComboBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
		FormatComboBox.Size = new System.Drawing.Size(333, 22);
		FormatComboBox.TabIndex = 0;
		FormatComboBox.SelectedIndexChanged += new System.EventHandler(FormatList_SelectedIndexChanged);
		CancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		CancelButton.BackColor = System.Drawing.SystemColors.Control;
		CancelButton.Cursor = System.Windows.Forms.Cursors.Default;
		CancelButton.DialogResult = DialogResult.Cancel;
		CancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		CancelButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
		CancelButton.ForeColor = System.Drawing.SystemColors.ControlText;
		CancelButton.Location = new System.Drawing.Point(324, 312);
		CancelButton.Name = ResourceStrings.GetString(-782348982);
		CancelButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
		CancelButton.Size = new System.Drawing.Size(69, 24);
		CancelButton.TabIndex = 5;
		CancelButton.Text = ResourceStrings.GetString(-782348966);
		CancelButton.UseVisualStyleBackColor = false;
		CancelButton.Click += new System.EventHandler(CancelButton_Click);
		HelpButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		HelpButton.BackColor = System.Drawing.SystemColors.Control;
		HelpButton.Cursor = System.Windows.Forms.Cursors.Default;
		HelpButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		HelpButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
		HelpButton.ForeColor = System.Drawing.SystemColors.ControlText;
		HelpButton.Location = new System.Drawing.Point(400, 312);
		HelpButton.Name = ResourceStrings.GetString(-782349004);
		HelpButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
		HelpButton.Size = new System.Drawing.Size(69, 24);
		HelpButton.TabIndex = 6;
		HelpButton.Text = ResourceStrings.GetString(-782348986);
		HelpButton.UseVisualStyleBackColor = false;
		HelpButton.Click += new System.EventHandler(HelpButton_Click);
		OkButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		OkButton.BackColor = System.Drawing.SystemColors.Control;
		OkButton.Cursor = System.Windows.Forms.Cursors.Default;
		OkButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		OkButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
		OkButton.ForeColor = System.Drawing.SystemColors.ControlText;
		OkButton.Location = new System.Drawing.Point(248, 312);
		OkButton.Name = ResourceStrings.GetString(-782348493);
		OkButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
		OkButton.Size = new System.Drawing.Size(69, 24);
		OkButton.TabIndex = 4;
		OkButton.Text = ResourceStrings.GetString(-782348473);
		OkButton.UseVisualStyleBackColor = false;
		OkButton.Click += new System.EventHandler(OKButton_Click);
		HelpInfo.HelpNamespace = ResourceStrings.GetString(-782348361);
		FormatGroup.BackColor = System.Drawing.SystemColors.Control;
		FormatGroup.Controls.Add(DeleteFormatButton);
		FormatGroup.Controls.Add(AutoSelectCheckBox);
		FormatGroup.Controls.Add(FormatComboBox);
		FormatGroup.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
		FormatGroup.ForeColor = System.Drawing.SystemColors.ControlText;
		FormatGroup.Location = new System.Drawing.Point(12, 12);
		FormatGroup.Name = ResourceStrings.GetString(-782350384);
		FormatGroup.Padding = new System.Windows.Forms.Padding(0);
		FormatGroup.RightToLeft = System.Windows.Forms.RightToLeft.No;
		FormatGroup.Size = new System.Drawing.Size(457, 89);
		FormatGroup.TabIndex = 0;
		FormatGroup.TabStop = false;
		FormatGroup.Text = ResourceStrings.GetString(-782323961);
		SampleRateComboBox.BackColor = System.Drawing.SystemColors.Window;
		SampleRateComboBox.Cursor = System.Windows.Forms.Cursors.Default;
		SampleRateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		SampleRateComboBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
		SampleRateComboBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
		SampleRateComboBox.ForeColor = System.Drawing.SystemColors.WindowText;
		SampleRateComboBox.Location = new System.Drawing.Point(245, 262);
		SampleRateComboBox.Name = ResourceStrings.GetString(-782323957);
		SampleRateComboBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
		SampleRateComboBox.Size = new System.Drawing.Size(89, 22);
		SampleRateComboBox.TabIndex = 3;
		SampleRateComboBox.SelectedIndexChanged += new System.EventHandler(RateList_SelectedIndexChanged);
		SampleRateLabel.BackColor = System.Drawing.SystemColors.Control;
		SampleRateLabel.Cursor = System.Windows.Forms.Cursors.Default;
		SampleRateLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
		SampleRateLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		SampleRateLabel.Location = new System.Drawing.Point(147, 265);
		SampleRateLabel.Name = ResourceStrings.GetString(-782323929);
		SampleRateLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
		SampleRateLabel.Size = new System.Drawing.Size(92, 17);
		SampleRateLabel.TabIndex = 32;
		SampleRateLabel.Text = ResourceStrings.GetString(-782323917);
		DeviceGroup.BackColor = System.Drawing.SystemColors.Control;
		DeviceGroup.Controls.Add(DriverPanelButton);
		DeviceGroup.Controls.Add(DevicePanelButton);
		DeviceGroup.Controls.Add(InputDeviceComboBox);
		DeviceGroup.Controls.Add(InputDeviceLabel);
		DeviceGroup.Controls.Add(OutputDeviceComboBox);
		DeviceGroup.Controls.Add(OutputDeviceLabel);
		DeviceGroup.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
		DeviceGroup.ForeColor = System.Drawing.SystemColors.ControlText;
		DeviceGroup.Location = new System.Drawing.Point(12, 110);
		DeviceGroup.Name = ResourceStrings.GetString(-782323893);
		DeviceGroup.Padding = new System.Windows.Forms.Padding(0);
		DeviceGroup.RightToLeft = System.Windows.Forms.RightToLeft.No;
		DeviceGroup.Size = new System.Drawing.Size(457, 134);
		DeviceGroup.TabIndex = 2;
		DeviceGroup.TabStop = false;
		DriverPanelButton.BackColor = System.Drawing.SystemColors.Control;
		DriverPanelButton.Cursor = System.Windows.Forms.Cursors.Default;
		DriverPanelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		DriverPanelButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
		DriverPanelButton.ForeColor = System.Drawing.SystemColors.ControlText;
		DriverPanelButton.Location = new System.Drawing.Point(376, 91);
		DriverPanelButton.Name = ResourceStrings.GetString(-782323877);
		DriverPanelButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
		DriverPanelButton.Size = new System.Drawing.Size(69, 24);
		DriverPanelButton.TabIndex = 3;
		DriverPanelButton.Text = ResourceStrings.GetString(-782331170);
		DriverPanelButton.UseVisualStyleBackColor = false;
		DriverPanelButton.Click += new System.EventHandler(ctrCpl_Click);
		DevicePanelButton.BackColor = System.Drawing.SystemColors.Control;
		DevicePanelButton.Cursor = System.Windows.Forms.Cursors.Default;
		DevicePanelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		DevicePanelButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
		DevicePanelButton.ForeColor = System.Drawing.SystemColors.ControlText;
		DevicePanelButton.Location = new System.Drawing.Point(376, 38);
		DevicePanelButton.Name = ResourceStrings.GetString(-782323863);
		DevicePanelButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
		DevicePanelButton.Size = new System.Drawing.Size(69, 24);
		DevicePanelButton.TabIndex = 1;
		DevicePanelButton.Text = ResourceStrings.GetString(-782331170);
		DevicePanelButton.UseVisualStyleBackColor = false;
		DevicePanelButton.Click += new System.EventHandler(delegate
		{
			try
			{
				if (deviceManager.GetInputType() == SSType.IAsio2)
				{
					AetherController.Instance().Show();
				}
				else
				{
					AsioDriver driver = AsioAudio.GetDriverList().Find((AsioDriver x) => x.Name == deviceManager.GetInputName());
					driver?.ShowControlPanel();
				}
			}
			catch
			{
			}
		});
		InputDeviceComboBox.BackColor = System.Drawing.SystemColors.Window;
		InputDeviceComboBox.Cursor = System.Windows.Forms.Cursors.Default;
		InputDeviceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		InputDeviceComboBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
		InputDeviceComboBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
		InputDeviceComboBox.ForeColor = System.Drawing.SystemColors.WindowText;
		InputDeviceComboBox.Location = new System.Drawing.Point(16, 40);
		InputDeviceComboBox.Name = ResourceStrings.GetString(-782324090);
		InputDeviceComboBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
		InputDeviceComboBox.Size = new System.Drawing.Size(333, 22);
		InputDeviceComboBox.TabIndex = 0;
		InputDeviceComboBox.SelectedIndexChanged += new System.EventHandler(InputDeviceList_SelectedIndexChanged);
		InputDeviceLabel.BackColor = System.Drawing.SystemColors.Control;
		InputDeviceLabel.Cursor = System.Windows.Forms.Cursors.Default;
		InputDeviceLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
		InputDeviceLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		InputDeviceLabel.Location = new System.Drawing.Point(13, 20);
		InputDeviceLabel.Name = ResourceStrings.GetString(-782345869);
		InputDeviceLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
		InputDeviceLabel.Size = new System.Drawing.Size(85, 17);
		InputDeviceLabel.TabIndex = 33;
		InputDeviceLabel.Text = ResourceStrings.GetString(-782324087);
		OutputDeviceComboBox.BackColor = System.Drawing.SystemColors.Window;
		OutputDeviceComboBox.Cursor = System.Windows.Forms.Cursors.Default;
		OutputDeviceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		OutputDeviceComboBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
		OutputDeviceComboBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
		OutputDeviceComboBox.ForeColor = System.Drawing.SystemColors.WindowText;
		OutputDeviceComboBox.Location = new System.Drawing.Point(16, 93);
		OutputDeviceComboBox.Name = ResourceStrings.GetString(-782324059);
		OutputDeviceComboBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
		OutputDeviceComboBox.Size = new System.Drawing.Size(333, 22);
		OutputDeviceComboBox.TabIndex = 2;
		OutputDeviceComboBox.SelectedIndexChanged += new System.EventHandler(OutputDeviceList_SelectedIndexChanged);
		OutputDeviceLabel.BackColor = System.Drawing.SystemColors.Control;
		OutputDeviceLabel.Cursor = System.Windows.Forms.Cursors.Default;
		OutputDeviceLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
		OutputDeviceLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		OutputDeviceLabel.Location = new System.Drawing.Point(13, 73);
		OutputDeviceLabel.Name = ResourceStrings.GetString(-782362924);
		OutputDeviceLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
		OutputDeviceLabel.Size = new System.Drawing.Size(85, 17);
		OutputDeviceLabel.TabIndex = 31;
		OutputDeviceLabel.Text = ResourceStrings.GetString(-782324043);
		progressGroup.Controls.Add(progressLabel);
		progressGroup.Controls.Add(progressBar);
		progressGroup.Location = new System.Drawing.Point(12, 110);
		progressGroup.Name = ResourceStrings.GetString(-782324018);
		progressGroup.Size = new System.Drawing.Size(457, 134);
		progressGroup.TabIndex = 37;
		progressGroup.TabStop = false;
		progressGroup.Visible = false;
		progressLabel.AutoSize = true;
		progressLabel.Location = new System.Drawing.Point(50, 50);
		progressLabel.Name = ResourceStrings.GetString(-782324004);
		progressLabel.Size = new System.Drawing.Size(189, 13);
		progressLabel.TabIndex = 1;
		progressLabel.Text = ResourceStrings.GetString(-782323990);
		progressBar.Location = new System.Drawing.Point(53, 66);
		progressBar.Name = ResourceStrings.GetString(-782351175);
		progressBar.Size = new System.Drawing.Size(350, 19);
		progressBar.TabIndex = 0;
		ProcessButton.BackColor = System.Drawing.SystemColors.Control;
		ProcessButton.Cursor = System.Windows.Forms.Cursors.Default;
		ProcessButton.Enabled = false;
		ProcessButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		ProcessButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
		ProcessButton.ForeColor = System.Drawing.SystemColors.ControlText;
		ProcessButton.Location = new System.Drawing.Point(28, 312);
		ProcessButton.Name = ResourceStrings.GetString(-782324195);
		ProcessButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
		ProcessButton.Size = new System.Drawing.Size(130, 24);
		ProcessButton.TabIndex = 38;
		ProcessButton.Text = ResourceStrings.GetString(-782324171);
		ProcessButton.UseVisualStyleBackColor = false;
		ProcessButton.Click += new System.EventHandler(ProcessButton_Click);
		base.AcceptButton = OkButton;
		base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		base.CancelButton = CancelButton;
		base.ClientSize = new System.Drawing.Size(481, 348);
		base.Controls.Add(ProcessButton);
		base.Controls.Add(DeviceGroup);
		base.Controls.Add(progressGroup);
		base.Controls.Add(SampleRateComboBox);
		base.Controls.Add(SampleRateLabel);
		base.Controls.Add(CancelButton);
		base.Controls.Add(HelpButton);
		base.Controls.Add(OkButton);
		base.Controls.Add(FormatGroup);
		base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		HelpInfo.SetHelpKeyword(this, ResourceStrings.GetString(-782324138));
		HelpInfo.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
		base.Icon = (System.Drawing.Icon)componentResourceManager.GetObject(ResourceStrings.GetString(-782348694));
		base.MaximizeBox = false;
		base.MinimizeBox = false;
		base.Name = ResourceStrings.GetString(-782324111);
		HelpInfo.SetShowHelp(this, true);
		base.ShowInTaskbar = false;
		base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		base.Text = ResourceStrings.GetString(-782324329);
		base.FormClosing += new System.Windows.Forms.FormClosingEventHandler(Form1_Closing);
		base.Load += new System.EventHandler(Form1_Load);
		FormatGroup.ResumeLayout(false);
		DeviceGroup.ResumeLayout(false);
		progressGroup.ResumeLayout(false);
		progressGroup.PerformLayout();
		ResumeLayout(false);
	}
}
