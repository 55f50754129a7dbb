/*
 * Event data holding a file path and a new-recording flag, read and changed through get/set
 * methods rather than properties.
 */
using System;

internal sealed class FileStatusEventArgs : EventArgs
{
	private string filePath;

	private bool newRecording;

	/// <summary>
	/// Both values pass through the setters, so any logic added there also applies at construction.
	/// </summary>
	internal FileStatusEventArgs(string filePath, bool newRecording)
	{
		SetFilePath(filePath);
		SetNewRecording(newRecording);
	}

	internal string GetFilePath()
	{
		return filePath;
	}

	internal void SetFilePath(string value)
	{
		filePath = value;
	}

	internal bool GetNewRecording()
	{
		return newRecording;
	}

	internal void SetNewRecording(bool value)
	{
		newRecording = value;
	}
}
