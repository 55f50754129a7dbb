/*
 * Clips a standard button to an ellipse inset 2 pixels from each side, rebuilding the region from
 * the current client size on every paint.
 */
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing;

namespace PrideRia.Services.UI
{
	public class RoundButton : Button
	{
		public RoundButton()
		{ }

		protected override void OnPaint(PaintEventArgs e)
		{
			GraphicsPath path = new GraphicsPath();
			path.AddEllipse(2, 2, this.ClientSize.Width - 4, this.ClientSize.Height - 4);
			this.Region = new Region(path);
			base.OnPaint(e);
		}
	}
}
