/*
 * Records strings in order and moves an index through them for undo and redo.
 */
using System.Collections;

/// <summary>
/// Keeps a history of strings with undo and redo.
/// </summary>
sealed class StringHistory
{
	int index;
	string currentFile;
	ArrayList fileHistory = new ArrayList();

	internal StringHistory()
	{
	}

	internal void Push(string file)
	{
		// A repeat of the current string is ignored.
		if(file!=currentFile)
		{
			// Entries past the index are never removed, so a push after Undo appends to the end.
			fileHistory.Add(file);
			currentFile=file;
			index=fileHistory.Count;
		}
	}

	internal bool CanUndo()
	{
		return index>0;
	}

	internal bool CanRedo()
	{
		return index < fileHistory.Count-1;
	}

	internal string Undo()
	{
		currentFile=(string)fileHistory[--index];
		return currentFile;
	}

	internal string Redo()
	{
		currentFile=(string)fileHistory[++index];
		return Current();
	}

	internal string Current()
	{
		return currentFile;
	}

	internal string [] ToArray()
	{
		return (string [])fileHistory.ToArray(typeof(string));
	}
}
