// STAND-IN for the Windows GDI calls (gdi32: CreatePen, SelectObject, DeleteObject, MoveToEx,
// LineTo, SetPixel, LineDDA) with which the waterfall draws on the device context handed to
// Waterfall.Draw; there is no gdi32 here. They draw through System.Drawing on the Graphics of that
// handle (Graphics.FromHdc of what Graphics.GetHdc gave), with the same semantics: one selected
// pen (black when none), a current position, LineTo not drawing its end point, colours as
// COLORREF 0x00BBGGRR. As members of Waterfall they take the place of Module1's gdi32 imports.
using System.Drawing;
using System.Runtime.InteropServices;

namespace IxvoRix
{
	public partial class Waterfall
	{
		static Graphics _graphics;
		static System.IntPtr _selectedPen;
		static Point _position;
		static SolidBrush _pixelBrush = new SolidBrush(Color.Black);

		static Color ToColor(uint colorRef) => Color.FromArgb((int)(colorRef & 0xFF), (int)((colorRef >> 8) & 0xFF), (int)((colorRef >> 16) & 0xFF));

		static Pen SelectedPen => _selectedPen == System.IntPtr.Zero ? Pens.Black : (Pen)GCHandle.FromIntPtr(_selectedPen).Target;

		static unsafe HPEN__* CreatePen(int style, int width, uint color) =>
			(HPEN__*)GCHandle.ToIntPtr(GCHandle.Alloc(new Pen(ToColor(color), System.Math.Max(1, width))));

		static unsafe void* SelectObject(HDC__* hdc, void* obj) {
			var previous = _selectedPen;
			_selectedPen = (System.IntPtr)obj;
			return (void*)previous;
		}

		static unsafe int DeleteObject(void* obj) {
			if (obj == null)
				return 0;
			var handle = GCHandle.FromIntPtr((System.IntPtr)obj);
			((Pen)handle.Target).Dispose();
			handle.Free();
			return 1;
		}

		static unsafe int MoveToEx(HDC__* hdc, int x, int y, tagPOINT* previous) {
			if (previous != null) {
				previous->x = _position.X;
				previous->y = _position.Y;
			}
			_position = new Point(x, y);
			return 1;
		}

		static unsafe int LineTo(HDC__* hdc, int x, int y) {
			var end = new Point(x, y);
			if (end != _position)
				_graphics.DrawLine(SelectedPen, _position, end);
			_position = end;
			return 1;
		}

		static unsafe uint SetPixel(HDC__* hdc, int x, int y, uint color) {
			_pixelBrush.Color = ToColor(color);
			_graphics.FillRectangle(_pixelBrush, x, y, 1, 1);
			return color;
		}

		/// <summary>Calls back for every point of the line from (x1, y1) up to, not including, (x2, y2).</summary>
		static int LineDDA(int x1, int y1, int x2, int y2, LineDdaCallback callback, int lParam) {
			int steps = System.Math.Max(System.Math.Abs(x2 - x1), System.Math.Abs(y2 - y1));
			for (int i = 0; i < steps; i++)
				callback(x1 + (int)System.Math.Round((double)(x2 - x1) * i / steps), y1 + (int)System.Math.Round((double)(y2 - y1) * i / steps), lParam);
			return 1;
		}
	}
}
