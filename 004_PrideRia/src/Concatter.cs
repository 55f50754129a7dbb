using System;
using IxvoRix;

/// <summary>
/// The file list of ConcatenateForm and the concatenation of its files onto a master file. Its
/// behaviour comes with the concatenate job.
/// </summary>
internal sealed class Concatter
{
    internal Concatter(AudioFile af)
    {
        throw new NotImplementedException();
    }

    internal string NewName
    {
        get { throw new NotImplementedException(); }
    }

    internal object[] FileNames
    {
        get { throw new NotImplementedException(); }
    }

    internal bool AddFiles()
    {
        throw new NotImplementedException();
    }

    internal void RemoveFiles(int[] indices)
    {
        throw new NotImplementedException();
    }

    internal void MoveUp(int index)
    {
        throw new NotImplementedException();
    }

    internal void MoveDown(int index)
    {
        throw new NotImplementedException();
    }

    internal bool Concatenate()
    {
        throw new NotImplementedException();
    }
}
