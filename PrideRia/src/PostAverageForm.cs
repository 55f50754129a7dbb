/*
 * Dialog that collects audio files, checks that they share channel count and sample rate, and then
 * runs a PostAvgWorker over them while showing progress. The start handler hides the list,
 * validates the files, starts the worker and pumps messages until it is no longer busy.
 * Worker_Completed records the result file name, which is then shown through Waves before the
 * dialog closes with OK. While the worker is busy, Cancel only requests cancellation and closing
 * is refused. The align and filter choices are stored in Settings, and filter can only be ticked
 * while align is.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using IxvoRix;
using PrideRia.App.PostAverage;
using PrideRia.App.Settings;
using PrideRia.Domain;
using PrideRia.Services;


#region Class Declaration
internal sealed class PostAverageForm : Form {
	#region Constructor
	internal PostAverageForm() {
		this._isPageLoaded = true;
		InitializeMe();
	}
	#endregion Constructor

	#region Private Members

	/// <summary>
	/// Runs the whole post-average step from the start button: it locks the controls, checks the
	/// files, starts the worker, waits for it and shows the result. If the check fails, it restores
	/// the list view and the controls for another attempt.
	/// </summary>
	private void onStartClick(object s, EventArgs e) {
		try {
			// Disable all UI elements so that no changes can be made while loading or saving.
			addButton.Enabled = false;
			removeButton.Enabled = false;
			startButton.Enabled = false;
			alignCheckBox.Enabled = false;
			filterCheckBox.Enabled = false;

			// Show progress bar and hide filelist box.
			progressGroup.Visible = true;
			fileList.Visible = false;
			this.Refresh();

			// The items are copied in list order, which is alphabetical because fileList is
			// sorted, so the alphabetically first file becomes the reference in CheckFiles.
			List<string> filelist = new List<string>();
			for (int i = 0; i < fileList.Items.Count; i++)
				filelist.Add((string)fileList.Items[i]);

			headingLabel.Text = Resources2.StringResource248();

			if (CheckFiles(filelist)) {
				headingLabel.Text = Resources2.StringResource332();

				_worker = new PostAvgWorker();

				// The percentage goes straight into progressBar.Value, so reports must stay within
				// the bar's range, and UserState must be a string or null for the cast to succeed.
				_worker.ProgressChanged += new ProgressChangedEventHandler(
					delegate (object si, ProgressChangedEventArgs ea) {
						progressBar.Value = ea.ProgressPercentage;
						statusLabel.Text = (string)ea.UserState;
					}
				);

				// The file name that is read after the wait loop comes only from this handler.
				_worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Worker_Completed);

				_worker.Align = alignCheckBox.Checked;
				_worker.Filter = filterCheckBox.Checked;

				// These are the keys PostAvgDialog_Load reads, so the next dialog opens with the
				// same choices.
				Settings.Instance().WriteSetting(ResourceStrings.GetString(-782353681), alignCheckBox.Checked);
				Settings.Instance().WriteSetting(ResourceStrings.GetString(-782353913), filterCheckBox.Checked);

				// Start performing the post-average process.
				_worker.RunWorkerAsync(filelist);

				// Wait until post-average worker has finished his work. This is done to block the
				// GUI-Thread which is neccessary, because otherwise the post-average thread would die.
				while (_worker.IsBusy) {
					// DoEvents lets progress, completion and Cancel clicks run while this handler
					// waits; the 100 ms sleep limits how often IsBusy is polled.
					Application.DoEvents();
					Thread.Sleep(100);
				}

				// Clearing the field makes onCancelClick and PostAvgDialog_FormClosing stop
				// treating a run as active.
				_worker.Dispose();
				_worker = null;

				// Load post-average result into domain.
				if (!String.IsNullOrEmpty(_filename)) {
					// Reached only when Worker_Completed stored a name; a cancelled run leaves the
					// name empty, so nothing is shown.
					var wave = Waves.Instance()[_filename];
					wave.Show(false);
				}

				DialogResult = DialogResult.OK;
				Close();
			}
			else {
				// The file list and the buttons come back so that the list can be edited; the
				// filter box follows the same rule as onAlignChanged.
				fileList.Visible = true;
				progressGroup.Visible = false;

				alignCheckBox.Enabled = true;
				filterCheckBox.Enabled = alignCheckBox.Checked;

				addButton.Enabled = true;
				removeButton.Enabled = true;
				startButton.Enabled = true;
			}

			// clear progress labels
			headingLabel.Text = String.Empty;
		}
		catch (Exception ex) {
			// Any exception from loading, checking or starting goes to the shared handler, and the
			// dialog stays open.
			ExceptionHandler.HandleException(ex);
		}
	}

	private void onHelp(object sender, EventArgs e) {
		// Opens the topic whose keyword InitializeMe registered for this form with helpProvider.
		Help.ShowHelp(
			this,
			WinFormSupport.HelpUrl,
			HelpNavigator.Topic,
			helpProvider.GetHelpKeyword(this));
	}

	private void onFilelistAddClick(object sender, EventArgs e) {
		AddFiles();
	}

	private void onFilelistDelClick(object sender, EventArgs e) {
		DeleteFiles();
	}

	private void onAlignChanged(object sender, EventArgs e) {
		// Filter only makes sense with align, so it is enabled only while align is both checked
		// and enabled. When Load sets align to true from the settings, this handler runs and
		// enables filter, which starts disabled.
		filterCheckBox.Enabled = alignCheckBox.Checked && alignCheckBox.Enabled;
	}

	private void onCancelClick(object sender, EventArgs e) {
		// While a run is active, the first click only asks the worker to stop and returns, so the
		// wait loop in onStartClick can end. The button's own DialogResult would close the dialog,
		// but PostAvgDialog_FormClosing refuses that while the worker is busy.
		if (_worker != null && _worker.IsBusy) {
			_worker.CancelAsync();
			return;
		}

		DialogResult = DialogResult.Cancel;
		Close();
	}

	private void Worker_Completed(object sender, RunWorkerCompletedEventArgs e) {
		// Reading e.Result throws if the worker ended with an error, so it is read only on the
		// non-cancelled path and must hold a string path.
		if (!e.Cancelled)
			_filename = (string)e.Result;
		else
			_filename = String.Empty;
	}

	/// <summary>
	/// True from construction until Load finishes; while it is set, the list's selection handler
	/// leaves the remove button alone.
	/// </summary>
	private bool _isPageLoaded;
	/// <summary>
	/// Not null only between creation and disposal inside onStartClick.
	/// </summary>
	private PostAvgWorker _worker;
	/// <summary>
	/// Holds the worker's result path, or an empty string after a cancelled run.
	/// </summary>
	private string _filename;

	/// <summary>
	///     This method adds a filename to the file list.
	/// </summary>
	/// <param name="filename">
	///     Absolute path of the file that should be added.
	/// </param>
	private void AddFile(string filename) {
		// Because the list is sorted, the item lands at its alphabetical position, not at the end;
		// the same path can be added twice.
		fileList.Items.Add(filename);

		startButton.Enabled = true;
		// The selection does not change here, so remove stays enabled only if something was
		// already selected.
		removeButton.Enabled = fileList.SelectedIndex != -1;
	}

	private bool CheckFiles(List<string> filelist) {
		// With zero or one file there is nothing to compare, so no file is loaded.
		if (filelist.Count <= 1)
			return true;

		// The first file's channel count and sample rate are the reference that every other file
		// must match.
		var wave = Waves.Instance().NewWave();
		wave.LoadFile(filelist[0], String.Empty);

		short channels = wave.AudioFile.Channels;
		int rate = wave.AudioFile.SampleRate;
		int length = wave.AudioFile.SampleCount;

		wave.Close();

		bool equal = true;

		// The loop stops at the first mismatch and reports only that error; a channel mismatch
		// hides any rate mismatch in the same file.
		for (short i = 1; (i < filelist.Count) && equal; i++) {
			var fname = filelist[i];
			statusLabel.Text = fname;
			wave = Waves.Instance().NewWave();
			wave.LoadFile(fname, String.Empty);

			if (wave.AudioFile.Channels != channels) {
				equal = false;
				ErrorHandler.HandleError(Error.E_CHANNELS_NOT_EQUAL);
			}
			else if (wave.AudioFile.SampleRate != rate) {
				equal = false;
				ErrorHandler.HandleError(Error.E_RATE_NOT_EQUAL);
			}

			// Each wave is closed once its properties have been read, so only one file is open at
			// a time.
			wave.Close();

			// For example, 4 files give 25, 50 and 75; the bar never reaches 100 because i stays
			// below the count.
			progressBar.Value = (100 * i) / filelist.Count;
			Refresh();
			Application.DoEvents();
		}
		// Resets the status text and progress bar so the worker starts from an empty display.
		statusLabel.Text = String.Empty;
		progressBar.Value = 0;

		return equal;
	}

	/// <summary>
	///     This method lets the user select one or more files and adds each of them to the
	///     file list.
	/// </summary>
	private void AddFiles() {
		try {
			// The dialog is set up again on every call, starting in the last folder files were
			// picked from.
			openFileDialog.InitialDirectory = Settings.Instance().DataDir;
			openFileDialog.AddExtension = true;
			openFileDialog.AutoUpgradeEnabled = true;

			openFileDialog.DefaultExt = ResourceStrings.GetString(-782351597);
			openFileDialog.Filter = ResourceStrings.GetString(-782351591);
			openFileDialog.FilterIndex = 1;
			openFileDialog.RestoreDirectory = true;
			openFileDialog.CheckFileExists = true;
			openFileDialog.CheckPathExists = true;
			openFileDialog.Multiselect = true;
			openFileDialog.FileName = String.Empty;

			var result = openFileDialog.ShowDialog();

			if (result == DialogResult.OK) {
				foreach (string filename in openFileDialog.FileNames) {
					// The data folder is updated for every picked file, so the last file's folder
					// is the one stored.
					Settings.Instance().DataDir = Path.GetDirectoryName(filename);

					if (!String.IsNullOrEmpty(filename))
						AddFile(filename);
				}
			}
		}
		catch (Exception ex) {
			ExceptionHandler.HandleException(ex);
		}
		finally {
			// Recomputed in finally so the buttons match the list even after a cancelled dialog or
			// an exception.
			startButton.Enabled = fileList.Items.Count > 0;
			removeButton.Enabled = fileList.Items.Count > 0 && fileList.SelectedIndex != -1;
		}
	}

	private void DeleteFiles() {
		try {
			// Removing from the end keeps the indices of unchecked items valid; e.g. with items 1
			// and 3 selected, removing 1 first would shift item 3 to index 2.
			for (int i = fileList.Items.Count - 1; i >= 0; i--) {
				if (fileList.GetSelected(i))
					fileList.Items.RemoveAt(i);
			}

			// No selection can survive the removal, so remove is switched off.
			removeButton.Enabled = false;
			startButton.Enabled = fileList.Items.Count > 0;
		}
		catch (Exception e) {
			ExceptionHandler.HandleException(e);
		}
	}
	#endregion Private Members

	#region Overrides
	/// <summary>
	///     Dispose resources.
	/// </summary>
	/// <param name="disposing">
	///     True if all resources should be disposed.
	/// </param>
	protected override void Dispose(bool disposing) {
		// components holds the ToolTip created with it in InitializeMe; the child controls are
		// disposed by base.Dispose through the Controls collection.
		if (disposing && components != null)
			components.Dispose();

		base.Dispose(disposing);
	}
	#endregion Overrides

	#region Windows Form Designer generated code
	/// <summary>
	///     Required method for Designer support - do not modify
	///     the contents of this method with the code editor.
	/// </summary>
	private void InitializeMe() {
		// Builds the controls, with the progress group laid over almost the same area as the file
		// list and hidden at first; onStartClick swaps which one is visible. The SuspendLayout
		// calls are matched by the ResumeLayout calls at the end.
		this.components = new Container();
		ComponentResourceManager res = new ComponentResourceManager(typeof(PostAverageForm));

		this.filterCheckBox = new CheckBox();
		this.alignCheckBox = new CheckBox();
		this.openFileDialog = new OpenFileDialog();
		this.helpProvider = new HelpProvider();
		this.toolTip = new ToolTip(this.components);
		this.progressGroup = new GroupBox();
		this.progressBar = new ProgressBar();
		this.statusLabel = new Label();
		this.headingLabel = new Label();
		this.fileList = new ListBox();
		this.helpButton = new Button();
		this.startButton = new Button();
		this.cancelButton = new Button();
		this.removeButton = new Button();
		this.addButton = new Button();
		this.progressGroup.SuspendLayout();
		this.SuspendLayout();
		// 
		// filterCheckBox
		// 
		this.filterCheckBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		this.filterCheckBox.AutoSize = true;
		// Starts disabled and stays so until onAlignChanged sees align checked.
		this.filterCheckBox.Enabled = false;
		this.filterCheckBox.Location = new Point(236, 226);
		this.filterCheckBox.Name = ResourceStrings.GetString(-782363105);
		this.filterCheckBox.Size = new Size(95, 17);
		this.filterCheckBox.TabIndex = 2;
		this.filterCheckBox.Text = ResourceStrings.GetString(-782353892);
		this.filterCheckBox.UseVisualStyleBackColor = true;
		// 
		// alignCheckBox
		// 
		this.alignCheckBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		this.alignCheckBox.AutoSize = true;
		this.alignCheckBox.Location = new Point(92, 226);
		this.alignCheckBox.Name = ResourceStrings.GetString(-782345515);
		this.alignCheckBox.Size = new Size(138, 17);
		this.alignCheckBox.TabIndex = 1;
		this.alignCheckBox.Text = ResourceStrings.GetString(-782353865);
		this.alignCheckBox.UseVisualStyleBackColor = true;
		this.alignCheckBox.CheckedChanged += this.onAlignChanged;
		// 
		// openFileDialog
		// 
		this.openFileDialog.DefaultExt = ResourceStrings.GetString(-782351597);
		this.openFileDialog.Filter = ResourceStrings.GetString(-782351591);
		this.openFileDialog.Title = ResourceStrings.GetString(-782351803);
		// 
		// helpProvider
		// 
		this.helpProvider.HelpNamespace = ResourceStrings.GetString(-782348361);
		// 
		// progressGroup
		// 
		this.progressGroup.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.progressGroup.BackColor = SystemColors.Control;
		this.progressGroup.Controls.Add(this.progressBar);
		this.progressGroup.Controls.Add(this.statusLabel);
		this.progressGroup.Controls.Add(this.headingLabel);
		this.progressGroup.Font = new Font(ResourceStrings.GetString(-782348532), 8F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
		this.progressGroup.ForeColor = SystemColors.ControlText;
		this.progressGroup.Location = new Point(13, 12);
		this.progressGroup.Name = ResourceStrings.GetString(-782351849);
		this.progressGroup.Padding = new Padding(0);
		this.progressGroup.RightToLeft = RightToLeft.No;
		this.progressGroup.Size = new Size(394, 208);
		this.progressGroup.TabIndex = 0;
		this.progressGroup.TabStop = false;
		this.progressGroup.Visible = false;
		// 
		// progressBar
		// 
		this.progressBar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.progressBar.Location = new Point(12, 177);
		this.progressBar.Name = ResourceStrings.GetString(-782351175);
		this.progressBar.Size = new Size(372, 19);
		this.progressBar.TabIndex = 17;
		// 
		// statusLabel
		// 
		this.statusLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		this.statusLabel.BackColor = SystemColors.Control;
		this.statusLabel.Cursor = Cursors.Default;
		this.statusLabel.Font = new Font(ResourceStrings.GetString(-782348532), 8F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
		this.statusLabel.ForeColor = SystemColors.ControlText;
		this.statusLabel.Location = new Point(12, 100);
		this.statusLabel.Name = ResourceStrings.GetString(-782351833);
		this.statusLabel.RightToLeft = RightToLeft.No;
		this.statusLabel.Size = new Size(372, 27);
		this.statusLabel.TabIndex = 15;
		this.statusLabel.TextAlign = ContentAlignment.TopCenter;
		// 
		// headingLabel
		// 
		this.headingLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		this.headingLabel.BackColor = SystemColors.Control;
		this.headingLabel.Cursor = Cursors.Default;
		this.headingLabel.Font = new Font(ResourceStrings.GetString(-782348532), 12F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
		this.headingLabel.ForeColor = SystemColors.ControlText;
		this.headingLabel.Location = new Point(12, 52);
		this.headingLabel.Name = ResourceStrings.GetString(-782351819);
		this.headingLabel.RightToLeft = RightToLeft.No;
		this.headingLabel.Size = new Size(372, 33);
		this.headingLabel.TabIndex = 14;
		this.headingLabel.TextAlign = ContentAlignment.TopCenter;
		// 
		// fileList
		// 
		this.fileList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.fileList.BackColor = SystemColors.Window;
		this.fileList.Cursor = Cursors.Default;
		this.fileList.Font = new Font(ResourceStrings.GetString(-782348532), 8F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
		this.fileList.ForeColor = SystemColors.WindowText;
		this.fileList.ItemHeight = 14;
		this.fileList.Location = new Point(13, 14);
		this.fileList.Name = ResourceStrings.GetString(-782351789);
		this.fileList.RightToLeft = RightToLeft.No;
		// Extended multi-selection is what lets DeleteFiles remove several files at once.
		this.fileList.SelectionMode = SelectionMode.MultiExtended;
		this.fileList.Size = new Size(394, 200);
		// Sorting decides which file CheckFiles uses as the reference, since it takes the first
		// item.
		this.fileList.Sorted = true;
		this.fileList.TabIndex = 37;
		// Skipped while _isPageLoaded is true, so selection changes during setup do not touch the
		// remove button.
		this.fileList.SelectedIndexChanged += new EventHandler(delegate (object sender, EventArgs e) {
			if (!_isPageLoaded)
				removeButton.Enabled = fileList.Items.Count > 0 && fileList.SelectedIndex != -1;
		});
		// Insert and Delete in the list act like the add and remove buttons; other keys are left
		// for normal handling.
		this.fileList.KeyDown += new KeyEventHandler(delegate (object sender, KeyEventArgs e) {
			try {
				if (e.KeyCode == Keys.Insert) {
					AddFiles();
					e.Handled = true;
				}
				else if (e.KeyCode == Keys.Delete) {
					DeleteFiles();
					e.Handled = true;
				}
				else {
					e.Handled = false;
				}
			}
			catch (Exception ex) {
				ExceptionHandler.HandleException(ex);
			}
		});
		// 
		// helpButton
		// 
		this.helpButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.helpButton.BackColor = SystemColors.Control;
		this.helpButton.Cursor = Cursors.Default;
		this.helpButton.FlatStyle = FlatStyle.System;
		this.helpButton.Font = new Font(ResourceStrings.GetString(-782348532), 8F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
		this.helpButton.ForeColor = SystemColors.ControlText;
		this.helpButton.Location = new Point(333, 251);
		this.helpButton.Name = ResourceStrings.GetString(-782349004);
		this.helpButton.RightToLeft = RightToLeft.No;
		this.helpButton.Size = new Size(74, 24);
		this.helpButton.TabIndex = 7;
		this.helpButton.Text = ResourceStrings.GetString(-782348986);
		this.helpButton.UseVisualStyleBackColor = false;
		this.helpButton.Click += new EventHandler(this.onHelp);
		// 
		// startButton
		// 
		this.startButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.startButton.BackColor = SystemColors.Control;
		this.startButton.Cursor = Cursors.Default;
		// Start stays disabled until a file is in the list; AddFile, AddFiles and DeleteFiles
		// maintain it afterwards.
		this.startButton.Enabled = false;
		this.startButton.FlatStyle = FlatStyle.System;
		this.startButton.Font = new Font(ResourceStrings.GetString(-782348532), 8F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
		this.startButton.ForeColor = SystemColors.ControlText;
		this.startButton.Location = new Point(173, 251);
		this.startButton.Name = ResourceStrings.GetString(-782348493);
		this.startButton.RightToLeft = RightToLeft.No;
		this.startButton.Size = new Size(74, 24);
		this.startButton.TabIndex = 5;
		this.startButton.Text = ResourceStrings.GetString(-782348473);
		this.startButton.UseVisualStyleBackColor = false;
		this.startButton.Click += new EventHandler(this.onStartClick);
		// 
		// cancelButton
		// 
		this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.cancelButton.BackColor = SystemColors.Control;
		this.cancelButton.Cursor = Cursors.Default;
		// Setting DialogResult on this button lets it close the dialog itself, which
		// PostAvgDialog_FormClosing blocks while a run is active.
		this.cancelButton.DialogResult = DialogResult.Cancel;
		this.cancelButton.FlatStyle = FlatStyle.System;
		this.cancelButton.Font = new Font(ResourceStrings.GetString(-782348532), 8F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
		this.cancelButton.ForeColor = SystemColors.ControlText;
		this.cancelButton.Location = new Point(253, 251);
		this.cancelButton.Name = ResourceStrings.GetString(-782348982);
		this.cancelButton.RightToLeft = RightToLeft.No;
		this.cancelButton.Size = new Size(74, 24);
		this.cancelButton.TabIndex = 6;
		this.cancelButton.Text = ResourceStrings.GetString(-782348966);
		this.cancelButton.UseVisualStyleBackColor = false;
		this.cancelButton.Click += new EventHandler(this.onCancelClick);
		// 
		// removeButton
		// 
		this.removeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		this.removeButton.BackColor = SystemColors.Control;
		this.removeButton.Cursor = Cursors.Default;
		this.removeButton.Enabled = false;
		this.removeButton.FlatStyle = FlatStyle.System;
		this.removeButton.Font = new Font(ResourceStrings.GetString(-782348532), 8F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
		this.removeButton.ForeColor = SystemColors.ControlText;
		this.removeButton.Location = new Point(92, 251);
		this.removeButton.Name = ResourceStrings.GetString(-782351996);
		this.removeButton.RightToLeft = RightToLeft.No;
		this.removeButton.Size = new Size(74, 24);
		this.removeButton.TabIndex = 4;
		this.removeButton.Text = ResourceStrings.GetString(-782351980);
		this.removeButton.UseVisualStyleBackColor = false;
		this.removeButton.Click += new EventHandler(this.onFilelistDelClick);
		// 
		// addButton
		// 
		this.addButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		this.addButton.BackColor = SystemColors.Control;
		this.addButton.Cursor = Cursors.Default;
		this.addButton.FlatStyle = FlatStyle.System;
		this.addButton.Font = new Font(ResourceStrings.GetString(-782348532), 8F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
		this.addButton.ForeColor = SystemColors.ControlText;
		this.addButton.Location = new Point(13, 251);
		this.addButton.Name = ResourceStrings.GetString(-782349754);
		this.addButton.RightToLeft = RightToLeft.No;
		this.addButton.Size = new Size(74, 24);
		this.addButton.TabIndex = 3;
		this.addButton.Text = ResourceStrings.GetString(-782349749);
		this.addButton.UseVisualStyleBackColor = false;
		this.addButton.Click += new EventHandler(this.onFilelistAddClick);
		// 
		// PostAverageForm
		// 
		this.AcceptButton = this.startButton;
		this.AutoScaleDimensions = new SizeF(6F, 13F);
		this.AutoScaleMode = AutoScaleMode.Font;
		// Escape therefore goes through onCancelClick, so during a run it requests cancellation
		// instead of closing.
		this.CancelButton = this.cancelButton;
		this.ClientSize = new Size(420, 286);
		this.Controls.Add(this.filterCheckBox);
		this.Controls.Add(this.alignCheckBox);
		this.Controls.Add(this.progressGroup);
		this.Controls.Add(this.fileList);
		this.Controls.Add(this.helpButton);
		this.Controls.Add(this.startButton);
		this.Controls.Add(this.cancelButton);
		this.Controls.Add(this.removeButton);
		this.Controls.Add(this.addButton);
		this.helpProvider.SetHelpKeyword(this, ResourceStrings.GetString(-782353847));
		this.helpProvider.SetHelpNavigator(this, HelpNavigator.Topic);
		this.Icon = (Icon)res.GetObject(ResourceStrings.GetString(-782348694));
		this.Name = ResourceStrings.GetString(-782353801);
		this.helpProvider.SetShowHelp(this, true);
		this.StartPosition = FormStartPosition.CenterParent;
		this.Text = ResourceStrings.GetString(-782354048);
		this.FormClosing += new FormClosingEventHandler(this.PostAvgDialog_FormClosing);
		this.Load += new EventHandler(this.PostAvgDialog_Load);
		this.progressGroup.ResumeLayout(false);
		this.ResumeLayout(false);
		this.PerformLayout();
	}

	private void PostAvgDialog_FormClosing(object sender, FormClosingEventArgs e) {
		// Every way of closing is refused while the worker runs, since onStartClick is still
		// waiting on it.
		if (_worker != null && _worker.IsBusy)
			e.Cancel = true;
	}

	private void PostAvgDialog_Load(object sender, EventArgs e) {
		// The saved choices are restored under the keys onStartClick writes; setting align here
		// runs onAlignChanged, which enables the filter box as needed.
		alignCheckBox.Checked = Settings.Instance().ReadSetting(ResourceStrings.GetString(-782353681), true);
		filterCheckBox.Checked = Settings.Instance().ReadSetting(ResourceStrings.GetString(-782353913), true);

		// Only from here on does the list's selection handler update the remove button.
		_isPageLoaded = false;
	}

	private IContainer components;
	internal CheckBox filterCheckBox;
	internal CheckBox alignCheckBox;
	internal OpenFileDialog openFileDialog;
	internal HelpProvider helpProvider;
	internal ToolTip toolTip;
	internal GroupBox progressGroup;
	internal ProgressBar progressBar;
	internal Label statusLabel;
	internal Label headingLabel;
	internal ListBox fileList;
	internal Button helpButton;
	internal Button startButton;
	internal Button cancelButton;
	internal Button removeButton;
	internal Button addButton;
	#endregion Windows Form Designer generated code
}
#endregion Class Declaration
