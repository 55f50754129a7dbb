using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using PrideRia.Services;
using System.ComponentModel;
using PrideRia.App.Settings;

internal sealed class MainForm : Form
{
	private ScriptDocument document;
	private ScriptHost scriptHost;
	private string tabString;
	private short tabSize;
	private short currentIndent;
	private IContainer components;
	private RichTextBox consoleBox;
	private SplitContainer splitContainer;
	private RichTextBox scriptBox;
	private ToolStrip toolStrip;
	private ToolStripButton newButton;
	private ToolStripButton openButton;
	private ToolStripButton saveButton;
	private ToolStripSeparator toolStripSeparator;
	private ToolStripButton runButton;
	internal HelpProvider helpProvider;
	private string prompt = ResourceStrings.GetString(-782309840);
	private string continuationPrompt = ResourceStrings.GetString(-782309817);
	private StringHistory history = new StringHistory();
	private StringBuilder blockBuffer = new StringBuilder();

	internal MainForm()
	{
		InitializeComponent();
		document = new ScriptDocument();
		document.AddStateChanged(Document_StateChanged);
		document.AddReloaded(Document_Reloaded);
		int[] items = new int[] { 30, 60, 90, 120, 150, 180, 210 };
		tabSize = (short)Settings.Instance().ReadSetting(ResourceStrings.GetString(-782309814), 4);
		tabString = new string(' ', tabSize);
		scriptBox.SelectionTabs = items;
		consoleBox.SelectionTabs = items;
		document.SetModified(false);
		scriptHost = new ScriptHost();
		scriptHost.AddOutputListener(delegate(object sender, FileStatusEventArgs args)
		{
			Color foreColor = args.GetNewRecording() ? Color.Red : consoleBox.ForeColor;
			AppendOutput(args.GetFilePath(), foreColor);
		});
		UpdateTitle();
		AppendOutput(ResourceStrings.GetString(-782309840), consoleBox.ForeColor);
	}

	internal void Publish(string name, object value)
	{
		scriptHost.SetVariable(name, value);
	}

	// Shown event
	private void MainForm_Shown(object sender, EventArgs e)
	{
		consoleBox.Focus();
		LoadWindowSettings();
	}

	// Closing event
	private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
	{
		document.PromptSaveIfModified();
		SaveWindowSettings();
		DisposeScriptHost();
	}

	// Script text changed
	private void ScriptBox_TextChanged(object sender, EventArgs e)
	{
		document.SetModified(true);
	}

	// Script box
	private void ScriptBox_KeyPress(object sender, KeyPressEventArgs e)
	{
		if (e.KeyChar == '\t')
		{
			scriptBox.SelectedText = tabString;
			e.Handled = true;
		}
	}

	// Console box
	private void ConsoleBox_KeyPress(object sender, KeyPressEventArgs e)
	{
		try
		{
			if (e.KeyChar == '\b' && IsCaretAtPromptStart(consoleBox))
			{
				e.Handled = true;
			}
			else if (e.KeyChar == '\t')
			{
				consoleBox.SelectedText = tabString;
				e.Handled = true;
			}
			else if (e.KeyChar == '\r')
			{
				e.Handled = true;
				string text = GetCurrentInput(consoleBox);
				if (text.Length != 0 && !text.EndsWith(ResourceStrings.GetString(-782309790)) && blockBuffer.Length == 0)
				{
					ExecuteCommand(text);
					history.Push(text);
				}
				else if (text.EndsWith(ResourceStrings.GetString(-782309790)) && blockBuffer.Length == 0)
				{
					blockBuffer.Append(text);
					blockBuffer.Append(Environment.NewLine);
					currentIndent = tabSize;
					ReplaceInput(consoleBox, continuationPrompt + MakeIndent(currentIndent));
					e.Handled = true;
				}
				else if (blockBuffer.Length != 0)
				{
					if (text.EndsWith(ResourceStrings.GetString(-782309790)))
					{
						blockBuffer.Append(text);
						blockBuffer.Append(Environment.NewLine);
						currentIndent = (short)(currentIndent + tabSize);
						ReplaceInput(consoleBox, continuationPrompt + MakeIndent(currentIndent));
						e.Handled = true;
					}
					else
					{
						blockBuffer.Append(text + Environment.NewLine);
						if (string.IsNullOrWhiteSpace(text.Trim()))
						{
							scriptHost.ExecuteString(blockBuffer.ToString().Trim());
							blockBuffer = blockBuffer.Remove(0, blockBuffer.Length);
						}
						else
						{
							WriteText(consoleBox, continuationPrompt + MakeIndent(currentIndent));
						}
						e.Handled = true;
					}
				}
				else if (string.IsNullOrWhiteSpace(text))
				{
					WritePrompt(consoleBox);
				}
			}
		}
		catch (Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
	}

	// Console box navigation and history
	private void ConsoleBox_KeyDown(object sender, KeyEventArgs e)
	{
		try
		{
			if (!IsCaretInEditableZone(consoleBox) && !e.Control && e.KeyCode != Keys.Return)
			{
				MoveCaretToEnd(consoleBox);
			}
			if ((e.KeyCode == Keys.Left || e.KeyCode == Keys.Back) && IsCaretAtPromptStart(consoleBox))
			{
				e.Handled = true;
			}
			else if (e.KeyCode == Keys.Down)
			{
				if (history.CanRedo())
				{
					ReplaceInput(consoleBox, history.Redo());
				}
				e.Handled = true;
			}
			else if (e.KeyCode == Keys.Up)
			{
				if (history.CanUndo())
				{
					ReplaceInput(consoleBox, history.Undo());
				}
				e.Handled = true;
			}
			else if (e.KeyCode == Keys.Right)
			{
				string input = GetCurrentInput(consoleBox);
				string current = history.Current();
				if (current != null && (input.Length == 0 || current.StartsWith(input)) && current.Length > input.Length)
				{
					WriteText(consoleBox, current[input.Length].ToString());
				}
			}
		}
		catch (Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
	}

	// Tool strip item clicked
	private void ToolStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
	{
		try
		{
			UpdateDocumentLines();
		}
		catch (Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
	}

	// New document button
	private void NewButton_Click(object sender, EventArgs e)
	{
		try
		{
			document.NewDocument();
		}
		catch (Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
	}

	// Open document button
	private void OpenButton_Click(object sender, EventArgs e)
	{
		try
		{
			document.Open();
			scriptBox.Lines = document.lines;
			document.SetModified(false);
		}
		catch (Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
	}

	// Save document button
	private void SaveButton_Click(object sender, EventArgs e)
	{
		try
		{
			document.Save();
		}
		catch (Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
	}

	// Run script button
	private void RunButton_Click(object sender, EventArgs e)
	{
		try
		{
			if (document.HasChanges())
			{
				string text = Path.GetTempFileName();
				document.WriteLines(text);
				scriptHost.ExecuteFile(text);
				File.Delete(text);
			}
			else
			{
				string path = document.folderPath + ResourceStrings.GetString(-782348853) + document.fileName;
				scriptHost.ExecuteFile(path);
			}
		}
		catch (Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
	}

	// Event handler
	private void Document_StateChanged(object sender, EventArgs e)
	{
		UpdateTitle();
	}

	// Event handler
	private void Document_Reloaded(object sender, EventArgs e)
	{
		scriptBox.Clear();
	}

	// Console commander
	private void ExecuteCommand(string cmd)
	{
		if (!string.IsNullOrEmpty(cmd.Trim()))
		{
			if (cmd == ResourceStrings.GetString(-782309782))
			{
				consoleBox.Clear();
				WritePrompt(consoleBox);
			}
			else if (cmd == ResourceStrings.GetString(-782309776))
			{
				string[] entries = history.ToArray();
				StringBuilder stringBuilder = new StringBuilder(entries.Length);
				foreach (string value in entries)
				{
					stringBuilder.Append(value);
					stringBuilder.Append(Environment.NewLine);
				}
				WriteText(consoleBox, stringBuilder.ToString());
				WritePrompt(consoleBox);
			}
			else if (cmd == ResourceStrings.GetString(-782310014) || cmd == ResourceStrings.GetString(-782310007))
			{
				Close();
			}
			else if (cmd.Trim() != prompt)
			{
				scriptHost.ExecuteString(cmd);
			}
		}
	}

	// Colored output
	private void AppendOutput(string output, Color color)
	{
		if (!string.IsNullOrEmpty(output))
		{
			int textLength = consoleBox.TextLength;
			consoleBox.AppendText(output);
			if (color != consoleBox.ForeColor)
			{
				int length = consoleBox.TextLength - textLength;
				consoleBox.Select(textLength, length);
				consoleBox.SelectionColor = color;
			}
		}
	}

	// Copy edited script lines to the document
	private void UpdateDocumentLines()
	{
		document.lines = scriptBox.Lines;
	}

	// Setting title text
	private void UpdateTitle()
	{
		string str = document.HasChanges() ? ResourceStrings.GetString(-782339206) : string.Empty;
		Text = ResourceStrings.GetString(-782309988) + document.fileName + str;
	}

	// Writes the prompt on a new line
	internal void WritePrompt(RichTextBox box)
	{
		string text = box.Text;
		if (text.Length != 0 && text[text.Length - 1] != '\n')
		{
			WriteText(box, Environment.NewLine);
		}
		WriteText(box, prompt);
	}

	// Is caret right after the prompt
	private bool IsCaretAtPromptStart(RichTextBox box)
	{
		if (IsCaretOnLastLine(box))
		{
			return GetCaretColumn(box) == prompt.Length;
		}
		return false;
	}

	// Caret column within the last line
	private int GetCaretColumn(RichTextBox box)
	{
		string lastLine = GetLastLine(box);
		int selectionStart = box.SelectionStart;
		return selectionStart - box.TextLength + lastLine.Length;
	}

	// Caret on the last line
	private bool IsCaretOnLastLine(RichTextBox box)
	{
		return box.TextLength - box.SelectionStart <= GetLastLine(box).Length;
	}

	// Caret in editable zone
	private bool IsCaretInEditableZone(RichTextBox box)
	{
		if (IsCaretOnLastLine(box))
		{
			return !(GetCaretColumn(box) < prompt.Length);
		}
		return false;
	}

	// Move the caret to the end
	private void MoveCaretToEnd(RichTextBox box)
	{
		box.SelectionStart = box.TextLength;
		box.ScrollToCaret();
	}

	// Console box last line
	private string GetLastLine(RichTextBox box)
	{
		if (box.Lines.Length != 0)
		{
			return (string)box.Lines.GetValue(box.Lines.GetLength(0) - 1);
		}
		return string.Empty;
	}

	// Console input after the prompt
	internal string GetCurrentInput(RichTextBox box)
	{
		string text = GetLastLine(box);
		if (!string.IsNullOrEmpty(text))
		{
			return text.Substring(Math.Min(text.Length - 1, prompt.Length));
		}
		string text2 = (string)box.Lines.GetValue(box.Lines.Length - 2);
		return text2.Substring(Math.Min(text2.Length - 1, prompt.Length));
	}

	// Console replace current input
	private void ReplaceInput(RichTextBox box, string txt)
	{
		string text = GetLastLine(box);
		int length = text.Length - prompt.Length;
		if (length == 0)
		{
			WriteText(box, txt);
		}
		else
		{
			box.Select(consoleBox.TextLength - length, length);
			box.SelectedText = txt;
		}
	}

	// Write and cause the scroll
	private void WriteText(RichTextBox box, string txt)
	{
		box.Enabled = false;
		box.Text = box.Text + txt;
		MoveCaretToEnd(box);
		box.Enabled = true;
		box.Focus();
		box.Update();
	}

	// Console indent string count
	internal string MakeIndent(int cnt)
	{
		if (cnt > 0)
		{
			return new string(' ', cnt);
		}
		return string.Empty;
	}

	internal void SaveWindowSettings()
	{
		if (base.WindowState == FormWindowState.Normal)
		{
			Settings.Instance().WriteSetting(ResourceStrings.GetString(-782309971), Height);
			Settings.Instance().WriteSetting(ResourceStrings.GetString(-782309937), Width);
			Settings.Instance().WriteSetting(ResourceStrings.GetString(-782309920), Top);
			Settings.Instance().WriteSetting(ResourceStrings.GetString(-782310137), Left);
			Settings.Instance().WriteSetting(ResourceStrings.GetString(-782310117), splitContainer.SplitterDistance);
		}
	}

	internal void LoadWindowSettings()
	{
		try
		{
			Height = Settings.Instance().ReadSetting(ResourceStrings.GetString(-782309971), Height);
			Width = Settings.Instance().ReadSetting(ResourceStrings.GetString(-782309937), Width);
			Top = Settings.Instance().ReadSetting(ResourceStrings.GetString(-782309920), Top);
			Left = Settings.Instance().ReadSetting(ResourceStrings.GetString(-782310137), Left);
			splitContainer.SplitterDistance = Settings.Instance().ReadSetting(ResourceStrings.GetString(-782310117), splitContainer.SplitterDistance);
		}
		catch
		{
		}
	}

	private void DisposeScriptHost()
	{
		if (scriptHost != null)
		{
			scriptHost.Dispose();
			scriptHost = null;
		}
	}

	// Dispose this form and it's components.
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		if (disposing)
		{
			DisposeScriptHost();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(MainForm));
		this.consoleBox = new System.Windows.Forms.RichTextBox();
		this.splitContainer = new System.Windows.Forms.SplitContainer();
		this.toolStrip = new System.Windows.Forms.ToolStrip();
		this.newButton = new System.Windows.Forms.ToolStripButton();
		this.openButton = new System.Windows.Forms.ToolStripButton();
		this.saveButton = new System.Windows.Forms.ToolStripButton();
		this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
		this.runButton = new System.Windows.Forms.ToolStripButton();
		this.scriptBox = new System.Windows.Forms.RichTextBox();
		this.helpProvider = new System.Windows.Forms.HelpProvider();
		((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
		this.splitContainer.Panel1.SuspendLayout();
		this.splitContainer.Panel2.SuspendLayout();
		this.splitContainer.SuspendLayout();
		this.toolStrip.SuspendLayout();
		this.SuspendLayout();
		// 
		// consoleBox
		// 
		this.consoleBox.AcceptsTab = true;
		this.consoleBox.BackColor = System.Drawing.SystemColors.Window;
		this.consoleBox.Dock = System.Windows.Forms.DockStyle.Fill;
		this.consoleBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782310085), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.consoleBox.ForeColor = System.Drawing.SystemColors.WindowText;
		this.consoleBox.Location = new System.Drawing.Point(0, 0);
		this.consoleBox.Name = ResourceStrings.GetString(-782310070);
		this.consoleBox.Size = new System.Drawing.Size(544, 269);
		this.consoleBox.TabIndex = 0;
		this.consoleBox.Text = "";
		this.consoleBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ConsoleBox_KeyDown);
		this.consoleBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ConsoleBox_KeyPress);
		// 
		// splitContainer
		// 
		this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
		this.splitContainer.Location = new System.Drawing.Point(0, 0);
		this.splitContainer.Name = ResourceStrings.GetString(-782310053);
		this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
		// 
		// splitContainer.Panel1
		// 
		this.splitContainer.Panel1.Controls.Add(this.toolStrip);
		this.splitContainer.Panel1.Controls.Add(this.scriptBox);
		// 
		// splitContainer.Panel2
		// 
		this.splitContainer.Panel2.Controls.Add(this.consoleBox);
		this.splitContainer.Size = new System.Drawing.Size(544, 543);
		this.splitContainer.SplitterDistance = 270;
		this.splitContainer.TabIndex = 1;
		// 
		// toolStrip
		// 
		this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newButton,
            this.openButton,
            this.saveButton,
            this.toolStripSeparator,
            this.runButton});
		this.toolStrip.Location = new System.Drawing.Point(0, 0);
		this.toolStrip.Name = ResourceStrings.GetString(-782312531);
		this.toolStrip.Size = new System.Drawing.Size(544, 31);
		this.toolStrip.TabIndex = 1;
		this.toolStrip.Text = ResourceStrings.GetString(-782312531);
		this.toolStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ToolStrip_ItemClicked);
		// 
		// newButton
		// 
		this.newButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.newButton.Image = ((System.Drawing.Image)(componentResourceManager.GetObject(ResourceStrings.GetString(-782310027))));
		this.newButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
		this.newButton.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.newButton.Name = ResourceStrings.GetString(-782310272);
		this.newButton.Size = new System.Drawing.Size(28, 28);
		this.newButton.ToolTipText = ResourceStrings.GetString(-782310251);
		this.newButton.Click += new System.EventHandler(this.NewButton_Click);
		// 
		// openButton
		// 
		this.openButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.openButton.Image = ((System.Drawing.Image)(componentResourceManager.GetObject(ResourceStrings.GetString(-782310238))));
		this.openButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
		this.openButton.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.openButton.Name = ResourceStrings.GetString(-782310210);
		this.openButton.Size = new System.Drawing.Size(28, 28);
		this.openButton.ToolTipText = ResourceStrings.GetString(-782310208);
		this.openButton.Click += new System.EventHandler(this.OpenButton_Click);
		// 
		// saveButton
		// 
		this.saveButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.saveButton.Image = ((System.Drawing.Image)(componentResourceManager.GetObject(ResourceStrings.GetString(-782310178))));
		this.saveButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
		this.saveButton.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.saveButton.Name = ResourceStrings.GetString(-782366671);
		this.saveButton.Size = new System.Drawing.Size(28, 28);
		this.saveButton.ToolTipText = ResourceStrings.GetString(-782310166);
		this.saveButton.Click += new System.EventHandler(this.SaveButton_Click);
		// 
		// toolStripSeparator
		// 
		this.toolStripSeparator.Name = ResourceStrings.GetString(-782315402);
		this.toolStripSeparator.Size = new System.Drawing.Size(6, 31);
		// 
		// runButton
		// 
		this.runButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.runButton.Image = ((System.Drawing.Image)(componentResourceManager.GetObject(ResourceStrings.GetString(-782310152))));
		this.runButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
		this.runButton.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.runButton.Name = ResourceStrings.GetString(-782310377);
		this.runButton.Size = new System.Drawing.Size(28, 28);
		this.runButton.ToolTipText = ResourceStrings.GetString(-782310376);
		this.runButton.Click += new System.EventHandler(this.RunButton_Click);
		// 
		// scriptBox
		// 
		this.scriptBox.AcceptsTab = true;
		this.scriptBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		this.scriptBox.BackColor = System.Drawing.SystemColors.Info;
		this.scriptBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782310085), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.scriptBox.Location = new System.Drawing.Point(0, 30);
		this.scriptBox.Name = ResourceStrings.GetString(-782310359);
		this.scriptBox.Size = new System.Drawing.Size(544, 240);
		this.scriptBox.TabIndex = 1;
		this.scriptBox.Text = "";
		this.scriptBox.TextChanged += new System.EventHandler(this.ScriptBox_TextChanged);
		this.scriptBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ScriptBox_KeyPress);
		// 
		// helpProvider
		// 
		this.helpProvider.HelpNamespace = ResourceStrings.GetString(-782344702);
		// 
		// MainForm
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(544, 543);
		this.Controls.Add(this.splitContainer);
		this.Font = new System.Drawing.Font(ResourceStrings.GetString(-782339354), 8.25F);
		this.helpProvider.SetHelpKeyword(this, ResourceStrings.GetString(-782310343));
		this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
		this.Icon = ((System.Drawing.Icon)(componentResourceManager.GetObject(ResourceStrings.GetString(-782348694))));
		this.Name = ResourceStrings.GetString(-782310299);
		this.helpProvider.SetShowHelp(this, true);
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = ResourceStrings.GetString(-782310299);
		this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
		this.Shown += new System.EventHandler(this.MainForm_Shown);
		this.splitContainer.Panel1.ResumeLayout(false);
		this.splitContainer.Panel1.PerformLayout();
		this.splitContainer.Panel2.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
		this.splitContainer.ResumeLayout(false);
		this.toolStrip.ResumeLayout(false);
		this.toolStrip.PerformLayout();
		this.ResumeLayout(false);
	}
}
