using System;
using System.Windows.Forms;

namespace PrideRia.Services.UI
{
	/// <summary>
	/// A lightweight container with no border, just like Panel, but with double-buffering prevents flickering when resizing.
	/// </summary>
	public class StyledPanel : Panel
	{
		private System.ComponentModel.IContainer components;

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="StyledPanel"/> class.
		/// </summary>
		public StyledPanel()
			: base()
		{
			//Set double buffering, so the drawing is flicker free when resized.
			//http://msdn.microsoft.com/en-us/library/system.windows.forms.controlstyles.aspx
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			// Combined with AllPaintingInWmPaint, painting goes to an off-screen buffer and is
			// shown in one step.
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			// The whole panel is invalidated on resize, not just the newly exposed strip.
			this.SetStyle(ControlStyles.ResizeRedraw, true);
			// Opaque skips the background erase, so only OnPaint and child controls draw the
			// panel's area.
			this.SetStyle(ControlStyles.Opaque, true);

			InitializeComponent();
		}

		#endregion Constructors

		#region Methods
		#region Event handlers

		/// <summary>
		/// Raises the <see cref="System.Windows.Forms.Control.Paint"/> event.
		/// </summary>
		/// <param name="pe">A <see cref="System.Windows.Forms.PaintEventArgs"/> that contains the event data.</param>
		protected override void OnPaint(PaintEventArgs pe)
		{
			// Kept as the place for custom drawing. Base painting still raises the Paint event.
			base.OnPaint(pe);
		}

		#endregion Event handlers

		#region IDisposable Members

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region code from Forms designer

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		#endregion

		#endregion Methods
	}
}
