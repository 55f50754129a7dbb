/*
 * Switches Cursor.Current to the given cursor on construction and puts the previous cursor back on
 * the first Dispose, so a using block shows the cursor for its duration.
 */
using System;
using System.Windows.Forms;

namespace PrideRia.Services.UI
{
	public class CursorKeeper : IDisposable
	{
		private Cursor oldCursor;
		private bool _disposed;

		public CursorKeeper(Cursor newCursor)
		{
			oldCursor = Cursor.Current;
			Cursor.Current = newCursor;
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!this._disposed)
			{
				if (disposing)
				{
					Cursor.Current = oldCursor;
				}				
			}
			this._disposed = true;
		}

        #region IDisposable Members

		public void Dispose()
		{
			// Do not change this code. Put cleanup code in Dispose(bool disposing) above.
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	}
}
