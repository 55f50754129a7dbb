/*
 * Lists the recordings held on an Aether device, lets the user download or delete the selected
 * ones, and then hands back the local paths of the downloaded files. Loading the form fills the
 * grid from GetFileListAsync. OK downloads each selected row, forwards the device's progress to
 * the subscribers added through AddProgress, and then closes with DialogResult.OK. Delete removes
 * files on the device and reloads the list. Closing the form drops the Aether reference, so no
 * handler can reach the device after that.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using PrideRia.Domain.Audio.Aether;
using PrideRia.Services;

internal sealed class FileSelectionForm
	: Form
{
	private Aether? _aether;
	private List<string>? _names;
	private IContainer? components;
	internal Button cancelButton;
	internal Button helpButton;
	internal Button okButton;
	internal Button deleteButton;
	private HelpProvider hlpProvider;
	private DataGridView fileView;
	private DataGridViewTextBoxColumn nameColumn;
	private DataGridViewTextBoxColumn durationColumn;
	private DataGridViewTextBoxColumn SoundSectionColumn;

	/// <summary>
	/// Starts as an empty delegate, so the field is never null before anyone subscribes.
	/// </summary>
	private EventHandler<ProgressEventArgs> ProgressEvent = (sender, e) => { };

	/// <summary>
	/// Subtracted from each file's sample count before the count is converted to the third grid
	/// column.
	/// </summary>
	private readonly int lSampleLatencyOffset = 463;

	internal FileSelectionForm(Aether aether)
	{
		_aether = aether;
		SetSelectedFiles(new List<string>());
		InitializeComponent();
	}

	public void AddProgress(EventHandler<ProgressEventArgs> myHandler)
	{
		// Lock-free add: the combined delegate is written only if the field still holds the value
		// read at the start, and the loop retries when another thread changed it in between.
		EventHandler<ProgressEventArgs> eventHandler = ProgressEvent;
		EventHandler<ProgressEventArgs> eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler<ProgressEventArgs> value = (EventHandler<ProgressEventArgs>)Delegate.Combine(eventHandler2, myHandler);
			eventHandler = Interlocked.CompareExchange(ref ProgressEvent, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	/// <summary>
	/// Mirrors AddProgress with Delegate.Remove and the same compare-and-swap retry.
	/// </summary>
	public void RemoveProgress(EventHandler<ProgressEventArgs> myHandler)
	{
		EventHandler<ProgressEventArgs> eventHandler = ProgressEvent;
		EventHandler<ProgressEventArgs> eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler<ProgressEventArgs> value = (EventHandler<ProgressEventArgs>)Delegate.Remove(eventHandler2, myHandler);
			eventHandler = Interlocked.CompareExchange(ref ProgressEvent, value, eventHandler2);
		}
		while (((object)eventHandler != eventHandler2) ? true : false);
	}

	/// <summary>
	/// Holds an empty list until OK succeeds, then the paths that the downloads returned.
	/// </summary>
	internal List<string> GetSelectedFiles()
	{
		return _names!;
	}

	internal void SetSelectedFiles(List<string> files)
	{
		_names = files;
	}

	private void FileListForm_Load(object sender, EventArgs e)
	{
		LoadFileList();
	}

	private void okButton_Click(object sender, EventArgs e)
	{
		try
		{
			okButton.Enabled = false;
			deleteButton.Enabled = false;
			List<string> downloadedFiles = new List<string>();
			// Subscribed only for the length of the download loop so device progress is forwarded
			// to this form's listeners; if a download throws, the catch unsubscribes as well.
			_aether!.ProgressEvent += ProgressReceived;
			for (int i = 0; i < fileView.SelectedRows.Count; i++)
			{
				DataGridViewRow dataGridViewRow = fileView.SelectedRows[i];
				string fileNameWithoutFolder = dataGridViewRow.Cells[0].Value.ToString();
				string downloadedFile = _aether.DownloadRecording(fileNameWithoutFolder);
				// Downloads that return an empty or null path are skipped, so the result can hold
				// fewer entries than the selected rows.
				if (!string.IsNullOrEmpty(downloadedFile))
				{
					downloadedFiles.Add(downloadedFile);
				}
			}
			_aether.ProgressEvent -= ProgressReceived;
			SetSelectedFiles(downloadedFiles);
			DialogResult = DialogResult.OK;
			Close();
		}
		catch (Exception exception)
		{
			if (_aether != null)
			{
				_aether.ProgressEvent -= ProgressReceived;
			}
			// Restores the buttons so the user can retry after a failed download.
			okButton.Enabled = true;
			deleteButton.Enabled = fileView.SelectedRows.Count > 0;
			ExceptionHandler.HandleException(exception);
		}
	}

	private void ProgressReceived(object? sender, ProgressEventArgs ProgressDataObject)
	{
		// The event arguments are ignored and the percentage is read from the device, then sent on
		// with this form as the sender.
		int CompletedPercent = _aether!.GetProgress();

		if (ProgressEvent != null)
		{
			ProgressEvent(this, new ProgressEventArgs(CompletedPercent));
		}
	}

	private void DeleteButton_Click(object? sender, EventArgs e)
	{
		try
		{
			deleteButton.Enabled = false;
			for (int i = 0; i < fileView.SelectedRows.Count; i++)
			{
				DataGridViewRow dataGridViewRow = fileView.SelectedRows[i];
				string fileNameWithoutFolder = dataGridViewRow.Cells[0].Value.ToString();
				_aether!.DeleteFile(fileNameWithoutFolder);
			}
			LoadFileList();
		}
		catch (Exception exception)
		{
			ExceptionHandler.HandleException(exception);
		}
	}

	/// <summary>
	/// Async void, so it returns at the first await; its exceptions are caught here because no
	/// caller can observe them.
	/// </summary>
	private async void LoadFileList()
	{
		try
		{
			List<(string, int)> list = await _aether!.GetFileListAsync(ResourceStrings.GetString(-782344831));
			fileView.RowCount = list.Count;
			for (int i = 0; i < list.Count; i++)
			{
				fileView.Rows[i].Cells[0].Value = list[i].Item1;
				fileView.Rows[i].Cells[1].Value = list[i].Item2;
				// Third column is (samples − 463) / (4 × SampleRate); a file of 463 + 4 ×
				// SampleRate samples shows 1.
				fileView.Rows[i].Cells[2].Value = ((float)(list[i].Item2 - lSampleLatencyOffset) / (4d * AetherAudio.SampleRate)).ToString(ResourceStrings.GetString(-782338599));
			}
		}
		catch (Exception exception)
		{
			ExceptionHandler.HandleException(exception);
		}
	}

	private void helpButton_Click(object sender, EventArgs e)
	{
		Help.ShowHelp(this, WinFormSupport.HelpUrl, HelpNavigator.Topic, hlpProvider!.GetHelpKeyword(this));
	}

	private void fileView_SelectionChanged(object sender, EventArgs e)
	{
		deleteButton.Enabled = fileView.SelectedRows.Count > 0;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		ComponentResourceManager resources = new ComponentResourceManager(typeof(FileSelectionForm));
		helpButton = new Button();
		cancelButton = new Button();
		okButton = new Button();
		deleteButton = new Button();
		hlpProvider = new HelpProvider();
		fileView = new DataGridView();
		nameColumn = new DataGridViewTextBoxColumn();
		durationColumn = new DataGridViewTextBoxColumn();
		SoundSectionColumn = new DataGridViewTextBoxColumn();
		((ISupportInitialize)fileView).BeginInit();
		SuspendLayout();
		helpButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		helpButton.BackColor = SystemColors.Control;
		helpButton.Cursor = Cursors.Default;
		helpButton.FlatStyle = FlatStyle.System;
		helpButton.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		helpButton.ForeColor = SystemColors.ControlText;
		helpButton.Location = new Point(346, 329);
		helpButton.Name = ResourceStrings.GetString(-782349004);
		helpButton.RightToLeft = RightToLeft.No;
		helpButton.Size = new Size(81, 25);
		helpButton.TabIndex = 8;
		helpButton.Text = ResourceStrings.GetString(-782348986);
		helpButton.UseVisualStyleBackColor = false;
		helpButton.Click += helpButton_Click;
		cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		cancelButton.BackColor = SystemColors.Control;
		cancelButton.Cursor = Cursors.Default;
		cancelButton.DialogResult = DialogResult.Cancel;
		cancelButton.FlatStyle = FlatStyle.System;
		cancelButton.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		cancelButton.ForeColor = SystemColors.ControlText;
		cancelButton.Location = new Point(259, 329);
		cancelButton.Name = ResourceStrings.GetString(-782348982);
		cancelButton.RightToLeft = RightToLeft.No;
		cancelButton.Size = new Size(81, 25);
		cancelButton.TabIndex = 7;
		cancelButton.Text = ResourceStrings.GetString(-782348966);
		cancelButton.UseVisualStyleBackColor = false;
		okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		okButton.BackColor = SystemColors.Control;
		okButton.Cursor = Cursors.Default;
		okButton.FlatStyle = FlatStyle.System;
		okButton.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		okButton.ForeColor = SystemColors.ControlText;
		okButton.Location = new Point(172, 329);
		okButton.Name = ResourceStrings.GetString(-782338580);
		okButton.RightToLeft = RightToLeft.No;
		okButton.Size = new Size(81, 25);
		okButton.TabIndex = 6;
		okButton.Text = ResourceStrings.GetString(-782338564);
		okButton.UseVisualStyleBackColor = false;
		okButton.Click += okButton_Click;
		deleteButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		deleteButton.BackColor = SystemColors.Control;
		deleteButton.Cursor = Cursors.Default;
		deleteButton.Enabled = false;
		deleteButton.FlatStyle = FlatStyle.System;
		deleteButton.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		deleteButton.ForeColor = SystemColors.ControlText;
		deleteButton.Location = new Point(12, 329);
		deleteButton.Name = ResourceStrings.GetString(-782350201);
		deleteButton.RightToLeft = RightToLeft.No;
		deleteButton.Size = new Size(81, 25);
		deleteButton.TabIndex = 9;
		deleteButton.Text = ResourceStrings.GetString(-782350185);
		deleteButton.UseVisualStyleBackColor = false;
		deleteButton.Click += DeleteButton_Click;
		hlpProvider.HelpNamespace = ResourceStrings.GetString(-782348361);
		fileView.AllowUserToAddRows = false;
		fileView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		fileView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
		fileView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
		fileView.Columns.AddRange(new DataGridViewColumn[] { nameColumn, durationColumn, SoundSectionColumn });
		fileView.EditMode = DataGridViewEditMode.EditProgrammatically;
		fileView.Location = new Point(0, 0);
		fileView.Name = ResourceStrings.GetString(-782338802);
		fileView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
		fileView.ShowEditingIcon = false;
		fileView.Size = new Size(439, 315);
		fileView.TabIndex = 10;
		fileView.SelectionChanged += fileView_SelectionChanged;
		nameColumn.HeaderText = ResourceStrings.GetString(-782338799);
		nameColumn.Name = ResourceStrings.GetString(-782338780);
		durationColumn.HeaderText = ResourceStrings.GetString(-782338762);
		durationColumn.Name = ResourceStrings.GetString(-782338747);
		SoundSectionColumn.HeaderText = ResourceStrings.GetString(-782338736);
		SoundSectionColumn.Name = ResourceStrings.GetString(-782338717);
		AcceptButton = okButton;
		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		CancelButton = cancelButton;
		ClientSize = new Size(439, 366);
		Controls.Add(fileView);
		Controls.Add(deleteButton);
		Controls.Add(helpButton);
		Controls.Add(cancelButton);
		Controls.Add(okButton);
		hlpProvider.SetHelpKeyword(this, ResourceStrings.GetString(-782338703));
		hlpProvider.SetHelpNavigator(this, HelpNavigator.Topic);
		Icon = (System.Drawing.Icon)resources.GetObject(ResourceStrings.GetString(-782348694));
		MaximizeBox = false;
		MinimizeBox = false;
		MinimumSize = new Size(383, 300);
		Name = ResourceStrings.GetString(-782338917);
		hlpProvider.SetShowHelp(this, true);
		ShowInTaskbar = false;
		Text = ResourceStrings.GetString(-782338893);
		FormClosing += (sender, e) =>
		{
			_aether = null;
		};
		Load += FileListForm_Load;
		((ISupportInitialize)fileView).EndInit();
		ResumeLayout(false);
	}

}
