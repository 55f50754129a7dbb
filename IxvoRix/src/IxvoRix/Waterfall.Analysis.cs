using System;
using System.Drawing;
using static Module1;

namespace IxvoRix
{
	/// <summary>
	/// The slices of the waterfall and their drawing. A slice holds the power spectrum (2^(LogN-1)
	/// bins) of 2^LogN samples of the channel: ETF slices are spread evenly over the selection, each
	/// windowed with WindowType; CSD slice s starts CSDShift samples after slice s-1 and rises over
	/// CSDRise milliseconds.
	/// </summary>
	public partial class Waterfall
	{
		static LineInfoDef _lineInfo;

		unsafe void AllocateSlices() {
			if (_slices != null)
				FreeMemory(_slices);
			if (_refSlice != null)
				FreeMemory(_refSlice);
			_slices = (double*)newArray((uint)(Math.Max(1, _sliceCount * _sliceLength) * sizeof(double)));
			_refSlice = (double*)newArray((uint)(Math.Max(1, _sliceLength) * sizeof(double)));
			for (int i = 0; i < _sliceLength; i++)
				_refSlice[i] = 1.0;
		}

		/// <summary>
		/// n samples of the channel from start in the transformer's work buffer; zeros outside the
		/// selection.
		/// </summary>
		unsafe double* LoadSlice(int start, int n) {
			if (_tr->Size != n) {
				if (_tr->Buffer != null)
					deleteArray(_tr->Buffer);
				_tr->Buffer = (double*)newArray((uint)(n * sizeof(double)));
				_tr->Size = n;
			}
			double* buffer = _tr->Buffer;
			double* samples = ((double**)((byte*)_wave + 260))[_channel];
			int end = Math.Min(_wave->wf_SamplesPerChannel, _startSample + _sampleCount);
			for (int i = 0; i < n; i++)
				buffer[i] = start + i >= _startSample && start + i < end ? samples[start + i] : 0.0;
			return buffer;
		}

		/// <summary>
		/// Stores the power spectrum of the buffer, times the reference slice, as slice slice,
		/// smoothed over a third octave with Smooth, and widens the min and max to it.
		/// </summary>
		unsafe short StoreSlice(int slice, double* buffer) {
			fht_spectrum(buffer, (uint)_logN);
			double* values = _slices + slice * _sliceLength;
			for (int i = 0; i < _sliceLength; i++)
				values[i] = buffer[i] * buffer[i] * _refSlice[i];
			if (_smooth) {
				// The upper half of the buffer is free after the transform.
				double* copy = buffer + _sliceLength;
				double border = Math.Pow(10.0, 0.3 / 6.0);
				for (int i = 0; i < _sliceLength; i++)
					copy[i] = values[i];
				for (int i = 1; i < _sliceLength; i++) {
					int first = Math.Max(1, RoundToInt(i / border));
					int last = Math.Max(first, Math.Min(_sliceLength - 1, RoundToInt(i * border)));
					double sum = 0.0;
					for (int j = first; j <= last; j++)
						sum += copy[j];
					values[i] = sum / (last - first + 1);
				}
			}
			for (int i = 0; i < _sliceLength; i++) {
				if (values[i] > 0.0) {
					_minValue = Math.Min(_minValue, (float)values[i]);
					_maxValue = Math.Max(_maxValue, (float)values[i]);
				}
			}
			return 0;
		}

		unsafe short FillEtfSlice(int slice) {
			int n = 1 << _logN;
			int step = _sliceCount > 1 ? Math.Max(0, _sampleCount - n) / (_sliceCount - 1) : 0;
			double* buffer = LoadSlice(_startSample + slice * step, n);
			WindowSamples(buffer, (uint)Math.Min(n, _sampleCount), _windowType);
			return StoreSlice(slice, buffer);
		}

		unsafe short FillCsdSlice(int slice) {
			int n = 1 << _logN;
			int start = _startSample + slice * _csdShift;
			double* buffer = LoadSlice(start, n);
			int count = Math.Max(0, Math.Min(n, _startSample + _sampleCount - start));
			ApplyRiseWindow(buffer, (uint)count, _windowType, _csdRise * ((int*)_wave)[71] / 1000f);
			return StoreSlice(slice, buffer);
		}

		/// <summary>
		/// LineDDA callback: colours the point from the colour table, between the levels C1 at Y1
		/// and C2 at Y2 (0..1 of the dB range).
		/// </summary>
		static unsafe void LineProc(int X, int Y, int lParam) {
			double level = _lineInfo.Y2 == _lineInfo.Y1 ? _lineInfo.C1
				: _lineInfo.C1 + (_lineInfo.C2 - _lineInfo.C1) * (Y - _lineInfo.Y1) / (_lineInfo.Y2 - _lineInfo.Y1);
			SetPixel(_lineInfo.hDC, X, Y, (uint)_colorTable[RoundToInt(Math.Max(0.0, Math.Min(1.0, level)) * 1279)]);
		}

		static double GetBandLowFrequency(FilterId band) => BandLowFrequency(band);

		static double GetBandHighFrequency(FilterId band) => BandHighFrequency(band);

		/// <summary>
		/// Draws the box and the slices on the device context: the 3D waterfall, slice 0 at the
		/// back, each slice hiding what lies behind it; or, for the SG types, the spectrogram.
		/// </summary>
		public unsafe void Draw(IntPtr hdc, int width, int height) {
			using (Graphics graphics = Graphics.FromHdc(hdc)) {
				_graphics = graphics;
				_hDC = (HDC__*)hdc;
				FillColorTable();
				var pen = CreatePen(0, 1, _lineColors[_colors]);
				var oldPen = SelectObject(_hDC, pen);
				DrawBox(width, height);
				DeleteObject(SelectObject(_hDC, oldPen));
				if (_type == WfType.ETF_SG || _type == WfType.CSD_SG)
					DrawSpectrogram();
				else
					DrawWaterfall();
				_graphics = null;
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Each slice is a line over the frequency range (bins mapped as in the spectrogram) with
		/// its height in the dB range, filled below in the background colour. Monochrome lines take
		/// the line colour, otherwise the colour table by level.
		/// </summary>
		unsafe void DrawWaterfall() {
			int rate = ((int*)_wave)[71];
			int halfLength = 1 << (_logN - 1);
			double topDb = Math.Log10(_maxValue) * 10;
			if (_dbRange < 0)
				_dbRange = (short)(int)(Math.Ceiling((topDb - Math.Log10(_minValue) * 10) / 10) * 10);
			double bottomDb = topDb - _dbRange;
			double ln2 = Math.Log(2);
			double octaveScale = halfLength * ln2 / Math.Log((float)halfLength);
			double minFreq = GetBandLowFrequency(_minFreqBand) * 2 * halfLength / rate;
			double maxFreq = GetBandHighFrequency(_maxFreqBand) * 2 * halfLength / rate;
			double firstBin = _linScale ? RoundToInt(minFreq) : Math.Max(0, RoundToInt(Math.Log((float)minFreq) * octaveScale / ln2));
			double lastBin = _linScale ? RoundToInt(maxFreq) : RoundToInt(Math.Log((float)maxFreq) * octaveScale / ln2);
			int columns = _box.X4 - _box.X1;
			double plotHeight = _box.Y1 - _box.Y4;
			if (columns <= 0 || _sliceCount <= 0)
				return;
			var levels = new double[columns + 1];
			var points = new Point[columns + 3];
			using (var fill = new SolidBrush(ToColor(_fillColors[_colors])))
			using (var line = new Pen(ToColor(_lineColors[_colors]))) {
				for (int s = 0; s < _sliceCount; s++) {
					double depth = _sliceCount > 1 ? (double)(_sliceCount - 1 - s) / (_sliceCount - 1) : 0.0;
					int ox = _box.X1 + RoundToInt(depth * (_box.X2 - _box.X1));
					int oy = _box.Y1 + RoundToInt(depth * (_box.Y2 - _box.Y1));
					double* slice = _slices + s * halfLength;
					for (int c = 0; c <= columns; c++) {
						double binIndex = firstBin + (lastBin - firstBin) * c / columns;
						double position = Math.Min(halfLength - 1, _linScale ? binIndex : Math.Pow(2, binIndex / octaveScale));
						int lowBin = (int)Math.Floor(position), highBin = (int)Math.Ceiling(position);
						double value = highBin != lowBin ? (slice[highBin] - slice[lowBin]) * (position - lowBin) + slice[lowBin] : slice[lowBin];
						levels[c] = value > 0 ? Math.Max(0.0, Math.Min(1.0, (Math.Log10(value) * 10 - bottomDb) / _dbRange)) : 0.0;
						points[c] = new Point(ox + c, oy - RoundToInt(levels[c] * plotHeight));
					}
					points[columns + 1] = new Point(ox + columns, oy);
					points[columns + 2] = new Point(ox, oy);
					_graphics.FillPolygon(fill, points);
					if (_colors == 0) {
						_graphics.DrawLines(line, points);
						continue;
					}
					_lineInfo.hDC = _hDC;
					for (int c = 0; c < columns; c++) {
						_lineInfo.Y1 = (short)points[c].Y;
						_lineInfo.Y2 = (short)points[c + 1].Y;
						_lineInfo.C1 = (float)levels[c];
						_lineInfo.C2 = (float)levels[c + 1];
						LineDDA(points[c].X, points[c].Y, points[c + 1].X, points[c + 1].Y, _lineDdaCallback, 0);
					}
				}
			}
		}
	}
}
