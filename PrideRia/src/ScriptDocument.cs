using System;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// Encapsulates the handling of a plug-in script file
/// </summary>
internal sealed class ScriptDocument
{
    /// <summary>
    /// Modified drives prompting before open or new; DefaultScript means there is no chosen file
    /// yet, so Save must ask for a name.
    /// </summary>
    private bool Modified;
    private bool DefaultScript;
    
    internal string fileName;
    internal string folderPath;
    internal string[] lines;

    /// <summary>
    /// Empty default delegates let the events be invoked without a null check when no handler is
    /// attached.
    /// </summary>
    private event EventHandler BodyChanged = delegate { };
    private event EventHandler FilenameChanged = delegate { };

    internal ScriptDocument()
    {
        // Raises no event, because Modified already starts as false.
        SetModified(false);
        NewDocument();
    }

    /// <summary>
    /// Cause an event handler to be invoked each time the state of the script changes
    /// </summary>
    /// <param name="handler"></param>
    internal void AddStateChanged(EventHandler handler)
    {
        BodyChanged += handler;
    }

    /// <summary>
    /// Stop invoking an event handler each time the state of the script changes
    /// </summary>
    /// <param name="handler"></param>
    internal void RemoveStateChanged(EventHandler handler)
    {
        BodyChanged -= handler;
    }

    /// <summary>
    /// Cause an event handler to be invoked each time a new script is started
    /// </summary>
    /// <param name="handler"></param>
    internal void AddReloaded(EventHandler handler)
    {
        FilenameChanged += handler;
    }

    /// <summary>
    /// Stop invoking an event handler each time a new script is started
    /// </summary>
    /// <param name="handler"></param>
    internal void RemoveReloaded(EventHandler handler)
    {
        FilenameChanged -= handler;
    }

    /// <summary>
    /// Determine if the active script requires saving before running
    /// </summary>
    /// <returns></returns>
    internal bool HasChanges()
    {
        return Modified;
    }

    /// <summary>
    /// Adjust the state of the modified attribute
    /// </summary>
    /// <param name="m"></param>
    internal void SetModified(bool m)
    {
        // The event fires only on a real change of state, so repeated calls with the same value
        // stay silent.
        if (m != Modified)
        {
            Modified = m;
            OnBodyChanged();
        }
    }

    /// <summary>
    /// Initialize attributes for a new script
    /// </summary>
    internal void NewDocument()
    {
        // The prompt must come first, because the file name and folder are reset to the default
        // script afterwards.
        PromptSaveIfModified();
        SetModified(false);
        fileName = ResourceStrings.GetString(-782310281);
        folderPath = PrideRia.App.Scripting.Plugins.Instance().PluginsFolder;
        DefaultScript = true;
        OnFilenameChanged();
        OnBodyChanged();
    }

    /// <summary>
    /// Save content of current script file; prompt for filename if it is new
    /// </summary>
    internal void Save()
    {
        string targetfile = folderPath + ResourceStrings.GetString(-782348853) + fileName;
        // A default script has no real file, so the save dialog chooses the target; cancelling
        // leaves the state unchanged.
        if (DefaultScript)
        {
            targetfile = FilenameOf();
            if (!string.IsNullOrEmpty(targetfile))
            {
                fileName = Path.GetFileName(targetfile);
                folderPath = Path.GetDirectoryName(targetfile);
            }
            else
            {
                return;
            }
        }
        // lines must be set before this point, since WriteLines iterates over it.
        WriteLines(targetfile);
        SetModified(false);
        DefaultScript = false;
        OnBodyChanged();
    }

    /// <summary>
    /// Prompt for filename, load file if exists
    /// </summary>
    internal void Open()
    {
        // Prompts before the dialog, so any unsaved changes are written under the old name before
        // they are replaced.
        PromptSaveIfModified();           // if changes are made, prompt for saving changes
        string targetfile = FilenameFetch();
        if (!string.IsNullOrEmpty(targetfile))
        {
            // Disposing the reader also closes the stream; the Modified flag is left unchanged
            // after loading.
            FileStream sourcestream = new FileStream(targetfile, FileMode.Open, FileAccess.Read);
            StreamReader reader = new StreamReader(sourcestream);
            try
            {
                System.Collections.Generic.List<string> sa = new System.Collections.Generic.List<string>();
                while (!reader.EndOfStream)
                {
                    sa.Add(reader.ReadLine());
                }
                lines = sa.ToArray();
            }
            finally
            {
                reader.Dispose();
            }
            DefaultScript = false;
            fileName = Path.GetFileName(targetfile);
            folderPath = Path.GetDirectoryName(targetfile);
            // Only the state event is raised here, while NewDocument also raises the filename
            // event.
            OnBodyChanged();
        }
    }

    /// <summary>
    /// Present dialog to request filename for loading
    /// </summary>
    /// <returns></returns>
    private string FilenameFetch()
    {
        string Result = string.Empty;
        OpenFileDialog ofd = new OpenFileDialog();
        try
        {
            ofd.Title = ResourceStrings.GetString(-782344591);
            ofd.Filter = ResourceStrings.GetString(-782310523);
            ofd.InitialDirectory = PrideRia.App.Scripting.Plugins.Instance().PluginsFolder;
            ofd.CheckFileExists = true;
            ofd.CheckPathExists = true;
            ofd.AddExtension = true;
            ofd.AutoUpgradeEnabled = true;
            ofd.DefaultExt = ResourceStrings.GetString(-782310492);
            ofd.Multiselect = false;
            ofd.RestoreDirectory = true;
            ofd.SupportMultiDottedExtensions = true;
            ofd.FileName = string.Empty;
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                Result = ofd.FileName;
            }
        }
        finally
        {
            ofd.Dispose();
        }
        return Result;
    }

    /// <summary>
    /// Present dialog to request filename for saving
    /// </summary>
    /// <returns></returns>
    private string FilenameOf()
    {
        string Result = string.Empty;
        SaveFileDialog sfd = new SaveFileDialog();
        try
        {
            sfd.Title = ResourceStrings.GetString(-782310483);
            sfd.Filter = ResourceStrings.GetString(-782310523);
            sfd.FilterIndex = 1;
            sfd.InitialDirectory = folderPath;
            sfd.RestoreDirectory = true;
            sfd.AddExtension = true;
            sfd.AutoUpgradeEnabled = true;
            sfd.DefaultExt = ResourceStrings.GetString(-782310492);
            sfd.OverwritePrompt = true;
            sfd.FileName = fileName;
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                if (!string.IsNullOrEmpty(sfd.FileName)) Result = sfd.FileName;
            }
        }
        finally
        {
            sfd.Dispose();
        }
        return Result;
    }

    /// <summary>
    /// If required, present messagebox reminding the user to save content first
    /// </summary>
    internal void PromptSaveIfModified()
    {
        if (HasChanges())
        {
            DialogResult msgresult;
            msgresult = MessageBox.Show(Resources2.StringResource380(), string.Empty, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            // Save runs on the No answer of the Yes/No box, so the meaning of the message text
            // decides the behaviour.
            if (msgresult == DialogResult.No)
            {
                Save();
            }
        }
    }

    /// <summary>
    /// Write current script lines to sepcified file
    /// </summary>
    /// <param name="filename"></param>
    internal void WriteLines(string filename)
    {
        // FileMode.Create truncates an existing file; disposing the writer flushes it and closes
        // the stream.
        FileStream targetstream = new FileStream(filename, System.IO.FileMode.Create, System.IO.FileAccess.Write);
        StreamWriter writer = new StreamWriter(targetstream);
        try
        {
            foreach (string s in lines)
            {
                writer.WriteLine(s);
            }
        }
        finally
        {
            writer.Dispose();
        }
    }

    /// <summary>
    /// Cause the state changed event to be invoked
    /// </summary>
    private void OnBodyChanged()
    {
        BodyChanged.Invoke(this, new EventArgs());
    }

    /// <summary>
    /// Cause the new script event to be invoked
    /// </summary>
    private void OnFilenameChanged()
    {
        FilenameChanged.Invoke(this, new EventArgs());
    }
}
