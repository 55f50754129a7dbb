 #region System
using System;
using System.IO;
using System.Security.Permissions;
using System.Collections.Generic;
#endregion

namespace PrideRia.Services
{
  /// <summary>
  /// Provides an Undo stack for DocumentFile (or derived) objects.
  /// </summary>
  /// <remarks>
  /// This class provides a limited redo and undo capability for objects derived from DocumentFile.
  /// Functionality is limited to storing and restoring a single desired state for a single object.
  /// </remarks>
  public class UndoStack
  {
    #region 0.0 - Class Level Declarations
    /// <summary>
    /// Top of stack is the most recent snapshot; each entry owns its backup file until undone or
    /// removed.
    /// </summary>
    private Stack<UndoEntry> stack;
    private bool _isDisposed;
    #endregion

    #region 1.0 - Constructor, Destructor, and Dispose
    /// <summary>
    /// Class Constructor.
    /// </summary>
    public UndoStack()
    {
      stack = new Stack<UndoEntry>();
    }

    
    /// <summary>
    /// The flag is set even when disposing is false, so a later Dispose(true) will not delete the
    /// backup files.
    /// </summary>
    protected virtual void Dispose( bool disposing )
    {
      // Check to see if Dispose has already been called.
      if( !this._isDisposed )
      {
        // If disposing equals true, dispose all managed
        // and unmanaged resources.
        if( disposing )
        {
          // Dispose managed resources.
          DestroyStack();
        }
      }
      _isDisposed = true;         
    }

    // Allow your Dispose method to be called multiple times.
    public void Dispose()
    {
      Dispose( true );
      GC.SuppressFinalize(this);
    }

    
    #endregion

    #region 2.0 - Public properties
    /// <summary>
    /// Description for the next item that might be undone on the stack.
    /// </summary>
    public string Description
    {
      get 
      {
        string s = string.Empty;
        // An empty stack gives an empty description instead of an exception from Peek.
        if (stack.Count > 0)
          s = this.stack.Peek().Description2;
        
        return s;
      }
    }

    /// <summary>
    /// Number of items on the stack.
    /// </summary>
    public Int16 Count
    {
      get
      {
        // Convert.ToInt16 throws OverflowException past 32767 entries.
        return Convert.ToInt16(stack.Count);
      }
    }
    #endregion

    #region 3.0 - Public Methods
    /// <summary>
    /// Removes the top item in the stack, and returns the object stored with it for restoring the DocumentFile data.
    /// </summary>
    /// <param name="FileName">Full path and file name for this item.</param>
    /// <returns>The object passed in when Saving this item.</returns>
    public object Undo( string FileName )
    {
      // Returns null when nothing is on the stack or any file step fails.
      object objUndo = null;
      try
      {
        //if there are any items on the stack...
        if (stack.Count > 0)
        {
          //get the item
          UndoEntry item = stack.Pop();
          // The current file is moved aside first so the backup can be copied into its name;
          // File.Copy fails when the target exists.
          string tempName = FileName + ".temp";

          //move the saved undo file there
          File.Move( FileName, tempName);
          // The entry is already popped, so a failure from here on loses it from the stack even if
          // files are left half restored.
          File.Copy( item.BackupPath, FileName);
          File.Delete( item.BackupPath );
          File.Delete( tempName );

          objUndo = item.State;
        }
      }
      catch (Exception ex)
      {
        ExceptionHandler.HandleException(ex);
      }
      return objUndo;
    }

    /// <summary>
    /// Saves the passed filename as another item in the stack.
    /// The file will be deleted as soon as it is undone or when the stack is disposed.
    /// </summary>
    /// <param name="FileName">Full path to the filename to copy.</param>
    /// <param name="Description">User-defined description.  This is what will be displayed in the user interface.</param>
    /// <param name="State">State of settings to restore when undone.</param>
    public void Save( string FileName, string Description, object State)
    {
      try
      {
        UndoEntry item = new UndoEntry();

        // Save does not copy the file; the caller passes a backup path that the stack then takes
        // over and later deletes.
        item.BackupPath = FileName;
        item.Description2 = Description;
        item.State = State;
        stack.Push( item );
      }
      catch (Exception ex)
      {
        ExceptionHandler.HandleException(ex);
      }
      return;
    }

    /// <summary>
    /// Removes an item from the top of the stack, and deletes the temporary file.
    /// </summary>
    public void Remove()
    {
      try
      {
        if (stack.Count > 0)
        {
          //get the item
          UndoEntry item = stack.Pop();
          // Removing discards the snapshot without restoring it.
          File.Delete( item.BackupPath );
        }
      }
      catch (Exception ex)
      {
        ExceptionHandler.HandleException(ex);
      }
      return;
    }
    #endregion

    #region Protected and Private
    private void DestroyStack()
    {
      try
      {
        //deletes all files in use by this class
        while (stack.Count > 0)
        {
          UndoEntry item = stack.Pop();
          File.Delete( item.BackupPath );
        }
        // After this the stack is null, so any later member call throws NullReferenceException.
        stack = null;
      }
      catch (Exception ex)
      {
        ExceptionHandler.HandleException(ex);
      }
      return;
    }

    internal struct UndoEntry
    {
      public string BackupPath;
      public string Description2;
      public object State;
    }
    #endregion
  }

}
