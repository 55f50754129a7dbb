/*
 * Holds one plotted series of (x, y) points together with its drawing settings: colour, style,
 * dash, width and label. Points come in through AddPoint, which can re-sort the whole list by x
 * after each insert. AddPoint also widens the x and y bounds, but only for points whose y is
 * finite. Count, the indexer and the enumerator read the stored list in its current order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace PrideRia.Services.UI
{
	public class AETrace
	{
		public enum TraceStyle
		{
			point,
			line,
			bar,
			barline
		}

		public struct Point
		{
			public double x, y;
			public bool valid;

			public Point(double x, double y)
			{
				this.x = x;
				this.y = y;
				// A point whose y is NaN or infinite is still stored and counted by Count, but is
				// marked invalid.
				this.valid = (!double.IsInfinity(y) && !double.IsNaN(y));
			}
		}

		private List<Point> _pointList;

		private Color _color;
		private TraceStyle _style;
		private DashStyle _lineStyle;
		private short _width;
		private string _label;

		private double _minY;
		private double _maxY;

		private double _minX;
		private double _maxX;

		/// <summary>
		/// Counts the finite-y points added so far. Until the first one arrives, all four bounds
		/// keep their default of 0.
		/// </summary>
		private int _validCount;

		public AETrace()
		{
			_pointList = new List<Point>();
		}

		public Color Color
		{
			get { return _color; }
			set { _color = value; }
		}

		public TraceStyle Style
		{
			get { return _style; }
			set { _style = value; }
		}

		public DashStyle LineStyle
		{
			get { return _lineStyle; }
			set { _lineStyle = value; }
		}

		public short Width
		{
			get { return _width; }
			set { _width = value; }
		}

		public string Label
		{
			get { return _label; }
			set { _label = value; }
		}

		public int Count
		{
			get { return _pointList.Count; }
		}

		public double MinY
		{
			get { return _minY; }
		}
		private void _setMinY(double value)
		{
			_minY = value;
		}
		public double MaxY
		{
			get { return _maxY; }
		}
		private void _setMaxY(double value)
		{
			_maxY = value;
		}
		public double MinX
		{
			get { return _minX; }
		}
		private void _setMinX(double value)
		{
			_minX = value;
		}
		public double MaxX
		{
			get { return _maxX; }
		}
		private void _setMaxX(double value)
		{
			_maxX = value;
		}

		public Point this[int index]
		{
			get { return _pointList[index]; }
		}

		public void AddPointSort(double x, double y)
		{
			AddPoint(x, y, true);
		}
		public void AddPointNoSort(double x, double y)
		{
			AddPoint(x, y, false);
		}
		public void AddPoint(double x, double y, bool sort)
		{
			_pointList.Add(new Point(x, y));
			// With sort true, the list is re-sorted by x after every insert, so the index of an
			// earlier point can shift. With false, points stay in insertion order.
			if (sort)
				_pointList.Sort(_comparePoints);
			// An invalid point's x is ignored as well, so MinX and MaxX cover only valid points.
			if (!double.IsInfinity(y) && !double.IsNaN(y))
			{
				// When this point is the only valid one in the list, it seeds the bounds. Later points
				// only widen them.
				if (++_validCount > 1)
				{
					_setMinY(Math.Min(MinY, y));
					_setMaxY(Math.Max(MaxY, y));
					_setMinX(Math.Min(MinX, x));
					_setMaxX(Math.Max(MaxX, x));
				}
				else
				{
					_setMinY(y);
					_setMaxY(y);
					_setMinX(x);
					_setMaxX(x);
				}
			}
		}

		/// <summary>
		/// The loop re-reads Count and indexes on every step, so points appended during enumeration
		/// are yielded too.
		/// </summary>
		public IEnumerator<Point> GetEnumerator()
		{
			for (int i = 0; i < _pointList.Count; i++)
			{
				yield return _pointList.ElementAt(i);
			}
		}

		/// <summary>
		/// Compares by x only, so points with equal x compare equal, and List.Sort does not keep
		/// their relative order.
		/// </summary>
		private int _comparePoints(Point p1, Point p2)
		{
			if (p1.x == p2.x)
				return 0;
			else if (p1.x < p2.x)
				return -1;
			else
				return 1;
		}
	}
}
