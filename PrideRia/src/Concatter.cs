using System;
using System.Collections.Generic;
using System.Text;
using IxvoRix;
using PrideRia.Services;

/// <summary>
/// The file list of ConcatenateForm and the concatenation of its files onto a master file: the
/// master's samples, then each file's in list order, saved to a new temporary file (NewName).
/// </summary>
internal sealed class Concatter
{
    private readonly AudioFile master;
    private readonly List<string> files = new List<string>();
    private string newName = string.Empty;

    internal Concatter(AudioFile af)
    {
        master = af;
    }

    internal string NewName
    {
        get { return newName; }
    }

    internal object[] FileNames
    {
        get { return files.ToArray(); }
    }

    /// <summary>Adds the files chosen in a file dialog to the end of the list.</summary>
    internal bool AddFiles()
    {
        string[] names = PathUtil.FilesOpenDialog(master.FileName);
        files.AddRange(names);
        return names.Length > 0;
    }

    internal void RemoveFiles(int[] indices)
    {
        Array.Sort(indices);
        for (int i = indices.Length - 1; i >= 0; i--)
            files.RemoveAt(indices[i]);
    }

    internal void MoveUp(int index)
    {
        if (index > 0)
            files.Reverse(index - 1, 2);
    }

    internal void MoveDown(int index)
    {
        if (index >= 0 && index < files.Count - 1)
            files.Reverse(index, 2);
    }

    /// <summary>Writes the master with the listed files appended; errors are reported.</summary>
    internal unsafe bool Concatenate()
    {
        using (AudioFile result = new AudioFile(master))
        {
            short rc = result.SetSampleCount(master.SampleCount);
            for (short ch = 0; rc == 0 && ch < master.Channels; ch++)
                Buffer.MemoryCopy(master.get_DataPtr(ch), result.get_DataPtr(ch), (long)master.SampleCount * sizeof(double), (long)master.SampleCount * sizeof(double));
            foreach (string file in files)
            {
                if (rc == 0)
                    rc = NativeMethods.EditInsertFile(result.AudioHandle, result.SampleCount, new StringBuilder(file));
            }
            if (rc == 0)
            {
                newName = PathUtil.NewTempName();
                rc = result.Save(newName);
            }
            if (rc != 0)
                ErrorHandler.HandleError((Error)rc);
            return rc == 0;
        }
    }
}
