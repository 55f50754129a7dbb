using System;
using System.Drawing;

namespace IxvoRix
{
	/// <summary>
	/// A YAxis class is the y axis of a Cartesian plane.
	/// This object is comprised of a start value, end value, offset, and a marker
	/// to where the x axis is in the Runs Control. The y axis has two
	/// scaling methods: linear and logarithmic.
	/// </summary>
	public class YAxis
	{
		/// <summary>
		/// YAxisScaleType represents the Y-axis scale modes.
		/// They are: Linear, linear percentage, Logarithmic without offset
		/// and Logarithmic with offset.
		/// </summary>
		public enum YAxisScaleType
		{
			/// <summary>Linear scale</summary>
			Linear=0,
			/// <summary>Linear percentage scale</summary>
			LinPerc=1,
			/// <summary>Logarithmic scale without offset</summary>
			Logarithmic=2,
			/// <summary>Logarithmic scale with offset -Math.Log10(max)</summary>
			LogMaxOffset=3,
			/// <summary>Logarithmic scale with offset -30db</summary>
			Log1kOffset=4,
			Relative = Linear, Lin = Linear, C75s = Linear,
			Log = LinPerc, PressurelRMS = LinPerc,
			Logrithmic = Logarithmic, Mag = Logarithmic,
			DecibelLogarithmic = LogMaxOffset, Absolute_Percentage = LogMaxOffset,
			inVlOlt = Log1kOffset, Bel = Log1kOffset,
		}

		/// <summary>
		/// Constructor of the YAxis class
		/// </summary>
		public YAxis()
		{
			_offset			= 0.0;
			Unit			= "-";
			_gridColor		= Color.Gray;
			_labelcolor		= Color.White;
			_markerColor	= Color.White;
			_cursorPos		= -1;
			_fontsize		= 8.0F;
		}

		#region Properties
		// properties
		/// <summary>Get/Set the Y axis scale mode</summary>
		public YAxisScaleType ScaleType {get => _scaleType;set => _scaleType=value;}

		/// <summary>Get/Set the Y axis minimum</summary>
		public double Ymin
		{
			get => _minimum;
			set => _minimum=value;
		}

		/// <summary>Get/Set the Y axis maximum</summary>
		public double Ymax
		{
			get => _maximum;
			set => _maximum=value;
		}

		/// <summary>Get/Set the Y axis offset</summary>
		public double Offset {get => _offset;set => _offset=value;}
		/// <summary>Get/Set the Y axis font size</summary>
		public float FontSize {get => _fontsize;set => _fontsize=value;}
		/// <summary>Get/Set the Y axis labels color</summary>
		public Color LabelColor {get => _labelcolor;set => _labelcolor=value;}
		/// <summary>Get/Set the Y axis grid color</summary>
		public Color GridColor {get => _gridColor;set => _gridColor=value;}
		/// <summary>Get/Set the Y axis marker color</summary>
		public Color MarkerColor {get => _markerColor;set => _markerColor=value;}
		/// <summary>Get/Set the Y axis cursor position</summary>
		public int CursorPos {get => _cursorPos;set => _cursorPos=value;}
		/// <summary>Get/Set the Y axis physical unit</summary>
        public string Unit
		{
			get
			{
				// Strips the brackets the setter adds; the constructor sets Unit, so _unit is
				// never null after construction.
				string result = _unit.Substring(1, _unit.Length - 2);
				GC.KeepAlive(this);
				return result;
			}
			set
			{
				_unit = string.Format("[{0}]", value);
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Get the Y axis minimum scale range including the offset
		/// </summary>
		protected double _Ymin => _offset + _minimum;

		/// <summary>
		/// Get the Y axis maximum scale range including the offset
		/// </summary>
		protected double _Ymax => _offset + _maximum;
		#endregion


		/// <summary>
		/// Calculates the scaling information of the playing ruler
		/// as well as the major and minor ticks.
		/// </summary>		
		public virtual void Calculate()
		{
			_calculateInternal();
		}

		/// <summary>
		/// Calculates the exponent of the scale range.
		/// Used if the y-axis is logarithmic.
		/// </summary>
		/// <returns>the calculated exponent</returns>
		protected virtual int ScaleMagnitude()
		{
			// Log10 of zero is negative infinity, so a zero lower limit falls back to the upper
			// limit's exponent.
			double lowMag = Math.Log10(Math.Abs(_Ymin));
			double hiMag = Math.Log10(Math.Abs(_Ymax));
			if (double.IsNegativeInfinity(lowMag)) lowMag=hiMag;
			// The cast truncates toward zero, e.g. Ymax 2500 gives log 3.4 and magnitude 3, while
			// 0.5 gives -0.3 and magnitude 0.
			int mag = (int) Math.Max(lowMag, hiMag);
			GC.KeepAlive(this);
			return mag;

		}
        

		/// <summary>
		/// Draws the exponent of the scale range.
		/// Used if the y-axis is logarithmic.
		/// </summary>
		/// <param name="g">the object that represents the control the y-axis is being drawn upon.</param>
		/// <param name="brush">the brush to use when drawing the magnitude</param>
		/// <param name="font">the font to use when drawing the magnitude</param>
		/// <param name="guard">pass by reference the dguard value</param>
		protected virtual unsafe void DrawMagnitude(System.Drawing.Graphics g, System.Drawing.Brush brush, System.Drawing.Font font, float *guard)
		{
			int mag = ScaleMagnitude();
			_magnitude=mag;
			_mScale = 1.0;
			// draw exponent
			if (mag >= 3 || mag <= -2)
			{
				double scale = Math.Pow(10D, mag);

				_mScale = scale;
				// Prints the multiplier in exponent form, e.g. 1000 becomes "x1e+3".
				string scaleString= string.Format("x{0:0e+0}", scale);
				SizeF res = g.MeasureString(scaleString, font);

				float y = _oy + (float) (res.Height * 2.5);
				float x = _ox + (float) ((_width - res.Width) / 2);				
				
				g.DrawString(scaleString, font, brush, x, y);
				*guard=(float) (res.Height*2.0+(double) y);					
			}
			GC.KeepAlive(this);
		} // DrawMagnitude

		/// <summary>
		/// Draws the major ticks and their labels.
		/// </summary>
		/// <param name="g">the object that represents the control the y-axis is being drawn upon.</param>
		/// <param name="pen">the pen to use when drawing the ticks</param>
		/// <param name="brush">the brush to use when drawing labels</param>
		/// <param name="font">the font to use when drawing labels</param>
		/// <param name="guard">minimum space needed vertically</param>
		protected virtual void DrawMajorTicks(System.Drawing.Graphics g, System.Drawing.Pen pen, System.Drawing.Brush brush, System.Drawing.Font font, float guard)
		{
			float pixelValue = 0f;

			double v = _anchor;
	
			while (v < _Ymax)
			{

				pixelValue = Value2Pixel(v);
				// Value2Pixel returns -1 outside the range, so any guard of -1 or more also skips
				// out-of-range values.
				if (pixelValue > guard)
				{
					float ref_width = (float) _width + _ox;
					g.DrawLine(pen, ref_width, pixelValue, ref_width - 5f, pixelValue);
					// Labels are divided by the drawn multiplier, e.g. 3000 with _mScale 1000
					// shows "3".
					string label = string.Format("{0:0.##}", v / _mScale);

					// get current drawable area.
					SizeF mValue = g.MeasureString(label, font);
					// get bottom line aligned
					pixelValue = (float) (pixelValue - mValue.Height * 0.5f);

					// Right-aligns the label against the 5 pixel major tick.
					ref_width = (float) (ref_width - 5d - mValue.Width);

					// A label that would extend past the bottom edge of the axis is skipped, while
					// its tick is still drawn.
					if (pixelValue+mValue.Height  < (float) (_height + _oy))
						g.DrawString(label, font, brush, ref_width, pixelValue);
				}
				v = _majorStepSize + v; // move anchor by major step.
			}
		}

		/// <summary>
		/// Draws the minor ticks below the guard.
		/// </summary>
		/// <param name="g">the object that represents the control the y-axis is being drawn upon.</param>
		/// <param name="pen">the pen to use when drawing the ticks</param>
		/// <param name="guard">minimum space needed vertically</param>
        protected virtual void DrawMinorTicks(System.Drawing.Graphics g, System.Drawing.Pen pen, float guard)
		{	

			float pixelValue = 0f; 
			double v= _anchor;

			// Steps back to the first minor tick below Ymin so minor ticks stay aligned with the
			// major anchor; ticks below Ymin map to -1 and are skipped.
			if (v > _Ymin)
			{
				do
				{
					// get first tic mark beneath current limit
					v = v - _minorStepSize;
				}
				while (v > _Ymin);
			}			

			// draw ticks
			while (v < _Ymax)
			{
				pixelValue = Value2Pixel(v);
				if (pixelValue > guard)
				{
					float ref_width = (float) _width + _ox;
					g.DrawLine(pen, ref_width, pixelValue, ref_width - 3f, pixelValue);
				}
				v = _minorStepSize + v;
			}
		}

		protected virtual void DrawMinorTicks(System.Drawing.Graphics g, System.Drawing.Pen pen)
		{

			double v = _anchor;
			float pixelValue = 0f;

			if (v > _Ymin)
			{
				do
				{
					// get first tic mark beneath current limit
					v = v - _minorStepSize;

				} while (v > _Ymin);
			}			

			// draw ticks
			while (v < _Ymax)
			{
				// Skips the -1 that Value2Pixel returns for values outside the axis range.
				if((pixelValue = Value2Pixel(v)) > -1)
				{
					float ref_width = (float) _width + _ox;
					g.DrawLine(pen, ref_width, pixelValue, ref_width - 3f, pixelValue);
				}
				v = _minorStepSize + v;
			}

		} // Draw Minor Ticks

		/// <summary>
		/// Find the lowest alignment anchor on the y-axis.
		/// </summary>
		/// <returns>the anchor value</returns>
		protected virtual double FindAnchor(double stepSize)
		{
			double anchor = 0;
			// A NaN or infinite step, as from an empty range, falls back to Ymin as the anchor.
			if (!double.IsNaN(stepSize) && !double.IsInfinity(stepSize))
			{
				// When the range spans zero, anchors stay multiples of the step counted from zero,
				// e.g. Ymin -7 with step 2 walks to -8 and returns -6.
				if (_Ymax >= 0 && _Ymin <= 0)
				{
					if (0 >= _Ymin)
					{
						do
						{
							anchor = anchor - stepSize;
						}
						while (anchor >= _Ymin);
					}
					anchor = anchor + stepSize;
				}
				else
				{
					// Otherwise gives the next multiple strictly above Ymin, e.g. Ymin 4 with step
					// 2 gives 6, not 4.
					anchor = ((Math.Floor(_Ymin / stepSize) + 1.0) * stepSize); // lowest anchor
				}
			} 
			else 
				anchor = _Ymin;

			GC.KeepAlive(this);
			return anchor;			
		}		

		/// <summary>
		/// Converts the pixel value to it's respective y-value.
		/// </summary>
		/// <param name="pixel">
		/// the pixel value to be converted
		/// </param>
		/// <returns>the converted Y-Value</returns>
		protected virtual double Pixel2Value(int pixel)
		{
			int axisWidth;
			double _range  = _Ymax - _Ymin;

			axisWidth = this._height;
			// Pixel 0 maps to Ymax and pixel _height to Ymin; unlike Value2Pixel, _oy is not
			// added.
			return _Ymin + (axisWidth - pixel) * _range / axisWidth;
		}

		/// <summary>
		/// Converts the value to it's respective pixel value
		/// </summary>
		/// <param name="value">
		/// the value to be converted.
		/// </param>
		/// <returns>Pixel value.</returns>
		protected virtual int Value2Pixel(double value)
		{
			// to get the pixel value, normalize the value and
			// multiply it by the y-axis height. (value - min) * height / (max - min)
			if (value <= _Ymax && value >= _Ymin)
			{
				double d = _height + _oy;
				double n = value - _Ymin;
				double y = _height * n;

				// Pixel rows grow downward, e.g. height 100, _oy 10, range 0..50 and value 25 give
				// row 60.
				int result = (int) (d - Math.Round (y / (_Ymax - _Ymin)));
				GC.KeepAlive(this);
				return result;
			}
			GC.KeepAlive(this);
			return -1;
		}


		private YAxisScaleType _scaleType;

		private double _minimum;

		private double _maximum;

		private double _offset;

		private float _fontsize;

		private System.Drawing.Color _labelcolor;

		private System.Drawing.Color _gridColor;

		private System.Drawing.Color _markerColor;

		private int _cursorPos;

		protected double _anchor;

		protected static int _majorLength;

		protected static int _minorLength;

		protected string _unit;

		protected static double[] _ranges;

		protected static int[] _majors;

		protected static int[] _minors;

		protected int _height;

		protected double _majorStepSize;

		protected int _magnitude;

		protected double _minorStepSize;

		protected int _ox;

		protected int _oy;

		protected double _mScale;

		protected int _width;

		static YAxis()
		{
			_minorLength = 3;
			_majorLength = 5;
			// Candidate step spans per decade; _majors holds how many major steps divide each span
			// and _minors how many minor steps lie in each major step.
			_ranges = new double[10];
			_ranges[0] = 1.0;
			_ranges[1] = 1.5;
			_ranges[2] = 2.0;
			_ranges[3] = 2.5;
			_ranges[4] = 3.0;
			_ranges[5] = 4.0;
			_ranges[6] = 5.0;
			_ranges[7] = 6.0;
			_ranges[8] = 8.0;
			_ranges[9] = 10.0;
			_majors = new int[10];
			_majors[0] = 4;
			_majors[1] = 3;
			_majors[2] = 4;
			_majors[3] = 5;
			_majors[4] = 3;
			_majors[5] = 4;
			_majors[6] = 5;
			_majors[7] = 3;
			_majors[8] = 4;
			_majors[9] = 4;
			_minors = new int[10];
			_minors[0] = 5;
			_minors[1] = 5;
			_minors[2] = 5;
			_minors[3] = 5;
			_minors[4] = 5;
			_minors[5] = 5;
			_minors[6] = 5;
			_minors[7] = 4;
			_minors[8] = 4;
			_minors[9] = 5;
		}

		private void _calculateInternal()
		{
			// The floor keeps Log10 finite when Ymin equals Ymax.
			double range = Math.Max(Math.Abs(_Ymax - _Ymin), 1E-21);
			double scale = Math.Pow(10D, Math.Floor(Math.Log10(range)));
			// e.g. range 37 gives scale 10 and index 3, so a span of 25, major step 5 and minor
			// step 1.
			int i = (int) (range / scale);
			// Keeps the index inside the tables even when rounding pushes range/scale to 10.
			i = Math.Min(Math.Max(i, 0), _ranges.GetUpperBound(0));

			double _step = _ranges[i] * scale;
			_majorStepSize = _step / (double) _majors[i];
			_anchor = FindAnchor(_majorStepSize);
			double minr=_minors[i];
			_minorStepSize = _majorStepSize / minr;
		} // end of _calculateInternal()

		/// <summary>
		/// Draws the axis in bounds: the unit at the top, the multiplier under it when the values are
		/// very large or small, and the ticks with their labels along the right edge.
		/// </summary>
		public unsafe void DrawAxis(Graphics g, ValueType bounds)
		{
			Place(bounds);
			using (Pen pen = new Pen(_labelcolor))
			using (Brush brush = new SolidBrush(_labelcolor))
			using (Font font = new Font(FontFamily.GenericSansSerif, _fontsize))
			{
				SizeF unit = g.MeasureString(_unit, font);
				g.DrawString(_unit, font, brush, _ox + (_width - unit.Width) / 2, _oy);
				// Tick labels stay below the unit.
				float guard = _oy + unit.Height * 1.5f;
				DrawMagnitude(g, brush, font, &guard);
				g.DrawLine(pen, _ox + _width - 1, _oy, _ox + _width - 1, _oy + _height);
				DrawMajorTicks(g, pen, brush, font, guard);
				DrawMinorTicks(g, pen, guard);
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Draws a grid line across bounds at each major tick.
		/// </summary>
		public void DrawGrid(Graphics g, ValueType bounds)
		{
			Place(bounds);
			using (Pen pen = new Pen(_gridColor))
			{
				for (double v = _anchor; v < _Ymax; v = _majorStepSize + v)
				{
					int y = Value2Pixel(v);
					if (y > -1)
						g.DrawLine(pen, _ox, y, _ox + _width, y);
				}
			}
			GC.KeepAlive(this);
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
