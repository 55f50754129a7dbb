using System;
using System.Drawing;

namespace IxvoRix
{
	//
	// Summary:
	//     Represents a Cartesian coordinate x-axis and provides the ability to set it's
	//     properties and draw it.
	public abstract class XAxis
	{

		/// <summary>
		/// Available modes for scaling the x-axis
		/// </summary>
		public enum XAxisScaleType
		{
			/// <summary>
			/// Linear scaling with respect to time, in samples.
			/// </summary>
			TimeLinear=0, 
			/// <summary>
			/// Linear scaling with respect to frequency.
			/// </summary>
			FreqLinear=1, 

			Octaves = 2, 
			Decades = 3,
			Linear = TimeLinear, Ms = TimeLinear,
			LogSmooth = FreqLinear, Lin = FreqLinear, linear = FreqLinear,
			Log = Octaves, Hz = Octaves,
			CriticalBand = Decades,
			// XAxis.XAxisScaleType: clsView's frequency-axis scales (linear, octave-log, decade-log)
			LIN = FreqLinear, OLOG = Octaves, DLOG = Decades,
		}

		/// <summary>
		/// Default constructor of the XAxis class
		/// </summary>
		public XAxis()
		{
			_gridColor		= Color.Gray;
			_labelColor		= Color.White;
			_markerColor	= Color.White;
			_cursorPos		= -1;
			_fontsize		= 8.0F;
			// Positive or negative shift applied to the time axis; 0 leaves times as they are.
			_timeOffset		= 0.0F; // 0 for no offset, +ve or -ve.

		}

		static XAxis()
		{
			_minorLength = 3;
			_majorLength = 5;
			_ranges = new double[] { 1.0, 1.5, 2.0, 2.5, 3.0, 4.0, 5.0, 6.0, 8.0, 10.0 };
			_majors = new int[] { 4, 3, 4, 5, 3, 4, 5, 3, 4, 4 };
			_minors = new int[] { 5, 5, 5, 5, 5, 5, 5, 4, 4, 5 };
			// 80 steps per decade from 1.0 to 9.75, ascending, which R80Index relies on.
			_R80 = new double[]
			{
				1.0, 1.03, 1.06, 1.09, 1.12, 1.15, 1.18, 1.22, 1.25, 1.28,
				1.32, 1.36, 1.4, 1.45, 1.5, 1.55, 1.6, 1.65, 1.7, 1.75,
				1.8, 1.85, 1.9, 1.95, 2.0, 2.06, 2.12, 2.18, 2.24, 2.3,
				2.36, 2.43, 2.5, 2.58, 2.65, 2.72, 2.8, 2.9, 3.0, 3.07,
				3.15, 3.25, 3.35, 3.45, 3.55, 3.65, 3.75, 3.87, 4.0, 4.12,
				4.25, 4.37, 4.5, 4.62, 4.75, 4.87, 5.0, 5.15, 5.3, 5.45,
				5.6, 5.8, 6.0, 6.15, 6.3, 6.5, 6.7, 6.9, 7.1, 7.3,
				7.5, 7.75, 8.0, 8.25, 8.5, 8.75, 9.0, 9.25, 9.5, 9.75
			};
		}

		#region Properties
		/// <summary>Get/Set the X axis Scale mode</summary>
		public XAxisScaleType ScaleType { get => _scaleType;
			set => _scaleType = value;
		}

		/// <summary>Get/Set the X axis FontSize</summary>
		public float FontSize { get => _fontsize;
			set => _fontsize = value;
		}

		/// <summary>Get/Set the X axis Label Color</summary>
		public Color LabelColor { get => _labelColor;
			set => _labelColor=value;
		}

		/// <summary>Get/Set the X axis grid color</summary>
		public Color GridColor { get => _gridColor;
			set => _gridColor=value;
		}

		/// <summary>Get/Set the X axis marker color</summary>
		public Color MarkerColor { get => _markerColor;
			set => _markerColor=value;
		}

		/// <summary>Get/Set the X axis Log base when the scale mode is log</summary>
		public double LogBase { get => _logbase; set => _logbase=value;
		}

		/// <summary>Get/Set the x axis sample rate</summary>
		public int SampleRate {get => _sampleRate;
			set => _sampleRate=value;
		}

		/// <summary>Get/Set the x axis processing count , always equals to the length of the audio data</summary>
		public int ProcCount {get => _dataLen;
			set => _dataLen=value;
		}

		/// <summary>Get/Set the Start Sample of the view relative to the data samples</summary>
		public int ViewStartSample {get => _viewStartSample;
			set => _viewStartSample=value;
		}

		/// <summary>Get/Set the number of samples visible in the view</summary>
		public int ViewSampleCount {get => _viewEndSample;
			set => _viewEndSample=value;
		}

		/// <summary>Get/Set the cursor position which is basicaly a vertical line that is drawn on the graph</summary>
		public int CursorPos {get => _cursorPos;
			set => _cursorPos=value;
		}

		/// <summary>Get/Set the X-axis time offset, usually 0 for most times.</summary>
		public float TimeOffset {get => _timeOffset;
			set => _timeOffset=value;
		}
		#endregion


		/// <summary>
		/// Calculates the scaling information of the x-axis
		/// as well as major and minor ticks
		/// </summary>
		public abstract void Calculate();

		/// <summary>
		/// Compares the given value to the R80 value setup then returns the index
		/// </summary>
		protected virtual int R80Index(double value)
		{
			// Returns the first index whose entry is at least value, e.g. 1.1 gives 4 (1.12);
			// values up to 1.0 give 0 and values above 9.75 give 79.
			int index = 0;
			if (_R80[0] < value)
			{
				// The bound of 79 keeps the search inside the 80-entry table.
				while (index < 79)
				{
					index++;
					if (_R80[index] >= value)
					{
						break;
					}
				}
			}
			return index;
		}

		/// <summary>
		/// Method concerned with drawing the position cursor.
		/// </summary>
		protected virtual void DrawCursor(Graphics g)
		{
			// A negative position, -1 by default, hides the cursor.
			if (_cursorPos >= 0)
			{
				Pen pen = new Pen(_markerColor);
				int num2 = this._cursorPos;
				// Draws a full-height vertical line at the cursor pixel column.
				g.DrawLine(pen, num2, 0, num2, this._height);
			}

			GC.KeepAlive(this);
		} // Draw Cursor


		#region Attributes 

		private XAxisScaleType _scaleType;
		private float _fontsize;
		private Color _labelColor;
		private Color _gridColor;
		private Color _markerColor;
		private double _logbase;
		private int _sampleRate;
		private int _dataLen;
		private int _viewStartSample;
		private int _viewEndSample;
		private int _cursorPos;
		private float _timeOffset;
		#endregion

		protected static int _majorLength;
		protected static int _minorLength;
		protected static double[] _ranges;
		protected static int[] _majors;
		protected static int[] _minors;
		protected static double[] _R80;

		protected int _height;
		protected int _width;
		protected int _ox;
		protected int _oy;

		protected double _majorStepSize;
		protected double _minorStepSize;

		protected double _anchor;
		protected string _unit;

		public abstract void DrawGrid(Graphics g, ValueType bounds);
		public abstract void DrawAxis(Graphics g, ValueType bounds);


		/// <summary>
		/// Implementations map a value on this axis to its pixel column.
		/// </summary>
		public abstract int Value2Pixel(double value);
		/// <summary>
		/// Takes the axis rectangle, draws the axis line along its top and the unit at its right end,
		/// then the ticks (which keep their labels left of the unit) and the cursor.
		/// </summary>
		protected void DrawAxis(Graphics g, ValueType bounds, Action<Pen, Brush, Font, float> ticks)
		{
			Place(bounds);
			using (Pen pen = new Pen(_labelColor))
			using (Brush brush = new SolidBrush(_labelColor))
			using (Font font = new Font(FontFamily.GenericSansSerif, _fontsize))
			{
				g.DrawLine(pen, _ox, _oy, _ox + _width, _oy);
				SizeF size = g.MeasureString(_unit, font);
				float guard = _ox + _width - size.Width;
				g.DrawString(_unit, font, brush, guard, _oy + 5f);
				ticks(pen, brush, font, guard);
			}
			DrawCursor(g);
		}
		
		/// <summary>
		/// Draws a full-height grid line in the rectangle at each of the given axis values.
		/// </summary>
		protected void DrawGrid(Graphics g, ValueType bounds, System.Collections.Generic.IEnumerable<double> majors)
		{
			Place(bounds);
			using (Pen pen = new Pen(_gridColor))
			{
				foreach (double value in majors)
				{
					int x = Value2Pixel(value);
					if (x > _ox)
						g.DrawLine(pen, x, _oy, x, _oy + _height);
				}
			}
		}
		
		private void Place(ValueType bounds)
		{
			Rectangle r = (Rectangle)bounds;
			_ox = r.X;
			_oy = r.Y;
			_width = r.Width;
			_height = r.Height;
		}
	}
}
