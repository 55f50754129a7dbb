/*
 * Computes per-slice spectra of one channel of a native wave file and draws them into a device
 * context, either as a box outline with depth or as a colored spectrogram. The constructor wraps
 * the file's native handle, sets defaults, constructs a native Transformer and allocates slice
 * buffers. Changing LogN or SliceCount rebuilds those buffers. CalculateSlice fills slice buffers
 * and expects slice 0 first, because that call resets the reference and the min/max range.
 * DrawSpectrogram then maps slice values through the shared color table. Dispose frees the buffers
 * and the transformer, but not the wave data.
 */
using DriverType = System.SByte;
using s8 = System.SByte;
using s16 = System.Int16;
using s32 = System.Int32;
using s64 = System.Int64;

using u8 = System.Byte;
using u16 = System.UInt16;
using u32 = System.UInt32;
using u64 = System.UInt64;

using System;
using System.Runtime.InteropServices;
using static Module1;

namespace IxvoRix
{
	public partial class Waterfall: IDisposable
	{
		/// <summary>
		/// Frees native memory only when disposing is true; a call with false does nothing.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
			if (disposing) {
				unsafe {
					ReleaseNativeResources();
				}
			}
		}
		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
			// Keeps this instance reachable until the native release above has finished.
			GC.KeepAlive(this);
		}
		/// <summary>
		/// The sample range covers the whole channel, and min/max start at the same values
		/// CalculateSlice restores for slice 0.
		/// </summary>
		public unsafe Waterfall(AudioFile af, s16 sliceCount, s16 logN) {
			Transformer* allocated;
			Transformer* transformer;
			var handle = af.AudioHandle;
			_wave = (WaveFileDef*)handle.ToPointer();
			_type = WfType.ETF_WF;
			_channel = 0;
			_startSample = 0;
			_sampleCount = _wave->wf_SamplesPerChannel;
			_minValue = float.MaxValue;
			_maxValue = 0;
			_windowType = 0;
			_csdShift = 20;
			_csdRise = 0.2f;
			_dbRange = 40;
			_minFreqBand = FilterId.MinOctave;
			_maxFreqBand = FilterId.Octave16k;
			_maxFreqRange = true;
			_smooth = true;
			_linScale = false;
			_normalized = false;
			// Takes 12 raw bytes and constructs the Transformer in place. If the allocation
			// returns null, _tr stays null. The finally block deletes the raw block only when
			// TransformerConstruct threw.
			allocated = (Transformer*)@new(12);
			bool constructed = false;
			try {
				if (allocated != null) {
					transformer = TransformerConstruct(allocated);
					constructed = true;
				}
				else {
					transformer = null;
					constructed = true;
				}
			}
			finally {
				if (!constructed) {
					delete(allocated);
				}
			}
			_tr = transformer;
			_slices = null;
			_refSlice = null;
			// The LogN setter allocates once before _sliceCount is assigned. The later
			// AllocateSlices call runs with both values set.
			LogN = logN;
			_sliceCount = sliceCount;
			AllocateSlices();
			_sliceLength = 1 << (_logN - 1);
			AllocateSlices();
		}

		/// <summary>
		/// Checks each native pointer for null and clears it after freeing, so a second call does
		/// nothing.
		/// </summary>
		unsafe void ReleaseNativeResources() {
			Transformer* transformer;
			double* refSlice;
			double* slices = _slices;
			if (slices != null) {
				FreeMemory(slices);
				_slices = null;
			}
			refSlice = _refSlice;
			if (refSlice != null) {
				FreeMemory(refSlice);
				_refSlice = null;
			}
			transformer = _tr;
			if (transformer != null) {
				// Runs the destructor before releasing the memory, mirroring the in-place
				// construction.
				TransformerDestruct(transformer);
				delete(transformer);
				_tr = null;
			}
			GC.KeepAlive(this);
		}

		public WfType Type {
			get { return _type; }
			set { _type = value; }
		}

		public s16 Channel {
			get { return _channel; }
			set { _channel = value; }
		}

		public s16 SliceCount {
			get { return _sliceCount; }
			set {
				_sliceCount = value;
				AllocateSlices();
			}
		}

		/// <summary>
		/// The slice length is half the transform size. For example, 11 gives 1 &lt;&lt; 10 = 1024
		/// bins. The value must be at least 1: C# masks a shift count of -1 to 31.
		/// </summary>
		public s16 LogN {
			get { return _logN; }
			set {
				_logN = value;
				_sliceLength = 1 << (value - 1);
				AllocateSlices();
			}
		}

		public s32 StartSample {
			get { return _startSample; }
			set { _startSample = value; }
		}

		public s32 SampleCount {
			get { return _sampleCount; }
			set { _sampleCount = value; }
		}

		public float MinValue {
			get { return _minValue; }
			set { _minValue = value; }
		}

		public float MaxValue {
			get { return _maxValue; }
			set { _maxValue = value; }
		}

		public s16 WindowType {
			get { return _windowType; }
			set { _windowType = value; }
		}

		public s16 CSDShift {
			get { return _csdShift; }
			set { _csdShift = value; }
		}

		public float CSDRise {
			get { return _csdRise; }
			set { _csdRise = value; }
		}

		public float DbRange {
			get { return _dbRange; }
			set { _dbRange = value; }
		}

		public FilterId MinFreqBand {
			get { return _minFreqBand; }
			set { _minFreqBand = value; }
		}

		public FilterId MaxFreqBand {
			get { return _maxFreqBand; }
			set { _maxFreqBand = value; }
		}

		public bool MaxFreqRange {
			[return: MarshalAs(UnmanagedType.U1)]
			get { return _maxFreqRange; }
			[param: MarshalAs(UnmanagedType.U1)]
			set { _maxFreqRange = value; }
		}

		public bool Smooth {
			[return: MarshalAs(UnmanagedType.U1)]
			get { return _smooth; }
			[param: MarshalAs(UnmanagedType.U1)]
			set { _smooth = value; }
		}

		public bool LinScale {
			[return: MarshalAs(UnmanagedType.U1)]
			get { return _linScale; }
			[param: MarshalAs(UnmanagedType.U1)]
			set { _linScale = value; }
		}

		public bool Normalized {
			[return: MarshalAs(UnmanagedType.U1)]
			get { return _normalized; }
			[param: MarshalAs(UnmanagedType.U1)]
			set { _normalized = value; }
		}

		public s16 Colors {
			get { return _colors; }
			set { _colors = value; }
		}

		/// <summary>
		/// Slice 0 resets every reference factor to 1.0. CSD types fill slices with FillCsdSlice,
		/// and all other types use FillEtfSlice. When normalized, slice 0 is flattened to its peak,
		/// and each bin's factor records how far it was lifted. For example, with a peak of 8, a
		/// bin of 2 gets factor 4. The minimum then equals the peak.
		/// </summary>
		public unsafe s16 CalculateSlice(s16 slice) {
			int i;
			if (slice == 0) {
				for (i = 0; i < _sliceLength; i += 1) {
					_refSlice[i] = 1.0;
				}
				_minValue = float.MaxValue;
				_maxValue = 0;
			}
			s16 res;
			switch (_type)
			{
				case WfType.CSD_WF:
				case WfType.CSD_SG:
					res = FillCsdSlice(slice);
					break;
				default:
					res = FillEtfSlice(slice);
					break;
			}
			if (slice == 0 && _normalized) {
				for (i = 0; i < _sliceLength; i += 1) {
					_refSlice[i] = _maxValue / _slices[i];
					_slices[i] = _maxValue;
				}
				_minValue = _maxValue;
			}
			return res;
		}

		/// <summary>
		/// Corners of the plot box: four X and four Y coordinates.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		struct BoxDef {
			public s16 X1;
			public s16 X2;
			public s16 X3;
			public s16 X4;
			public s16 Y1;
			public s16 Y2;
			public s16 Y3;
			public s16 Y4;
		}

		/// <summary>
		/// Worked example for a 640×480 area: Y1=440, Y3=20, midY=230, depth=210, Y4=230, X1=60,
		/// X2=165, X3=600, X4=495. Waterfall types draw the outline. Spectrogram types draw nothing
		/// and only widen the plot area to X1=40 and X3=width-60.
		/// </summary>
		unsafe void DrawBox(int width, int height) {
			s16 midX;
			s16 left;
			s16 midY;
			s32 depth;
			s16 height2 = (short)(height - 40);
			_box.Y1 = height2;
			_box.Y3 = 20;
			midY = (short)RoundToInt((height2 + 20) * 0.5);
			_box.Y2 = midY;
			depth = _box.Y1 - midY;
			_box.Y4 = (short)(_box.Y3 + depth);
			_box.X1 = 60;
			midX = (short)RoundToInt(depth * 0.5 + 60);
			_box.X2 = midX;
			s16 right = (short)(width - 40);
			_box.X3 = right;
			left = _box.X1;
			_box.X4 = (short)(right - midX + left);
			switch (_type)
			{
				default:
					MoveToEx(_hDC, left, _box.Y1, null);
					LineTo(_hDC, _box.X2, _box.Y2);
					LineTo(_hDC, _box.X3, _box.Y2);
					LineTo(_hDC, _box.X4, _box.Y1);
					LineTo(_hDC, _box.X1, _box.Y1);
					LineTo(_hDC, _box.X1, _box.Y4);
					LineTo(_hDC, _box.X2, _box.Y3);
					MoveToEx(_hDC, _box.X2, _box.Y2, null);
					LineTo(_hDC, _box.X2, _box.Y3);
					LineTo(_hDC, _box.X3, _box.Y3);
					LineTo(_hDC, _box.X3, _box.Y2);
					break;
				case WfType.ETF_SG:
				case WfType.CSD_SG:
					_box.X1 = 40;
					_box.X3 = (short)(width - 60);
					break;
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Each pixel column picks a slice and each row picks a frequency bin on a linear or
		/// logarithmic scale. The bin value is interpolated, converted to dB above the floor, and
		/// plotted as a color from the table.
		/// </summary>
		unsafe void DrawSpectrogram() {
			double value, position, sampleRate, halfLengthD;
			double octaveScale, ln2, topDb, bottomDb, threshold;
			double minFreq, maxFreq, binIndex;
			u32 row, col, rows;
			u32 lowBin, highBin;
			s32 firstBin, lastBin, halfLength, color;
			double* slices;
			double* slice;
			HPEN__* oldPen;
			HPEN__* pen;
			LineInfoDef lineInfo = new LineInfoDef();
			lineInfo.hDC = _hDC;
			pen = CreatePen(0, 1, _lineColors[0]);
			oldPen = (HPEN__*)SelectObject(_hDC, pen);
			// Reads the 32-bit word at index 71 of the wave header, used below as the sample rate.
			s32 rate = ((s32*)_wave)[71];
			halfLength = 1 << (_logN - 1);
			slices = _slices;
			rows = (u32)(_box.Y1 - _box.Y3);
			// For example, a maximum of 1000 gives a top of 30 dB. With a 40 dB range the floor is
			// -10 dB and the threshold is 0.1.
			topDb = Math.Log10(_maxValue) * 10;
			bottomDb = topDb - _dbRange;
			// A negative range means automatic. The span from the minimum to the top is rounded up
			// to 10 dB steps: 33.01 dB becomes 40. The result is stored back for the color
			// scaling.
			if (_dbRange < 0) {
				float range = (short)(int)(Math.Ceiling((topDb - Math.Log10(_minValue) * 10) / 10) * 10);
				_dbRange = range;
				bottomDb = topDb - range;
			}
			threshold = Math.Pow(10, bottomDb / 10);
			ln2 = Math.Log(2);
			halfLengthD = halfLength;
			// Equals halfLength/log2(halfLength), so a bin b maps to log2(b)·octaveScale. For
			// halfLength 1024, octaveScale is 102.4 and bin 1024 maps to 1024.
			octaveScale = halfLengthD * ln2 / Math.Log((float)halfLength);
			minFreq = GetBandLowFrequency(_minFreqBand);
			maxFreq = GetBandHighFrequency(_maxFreqBand);
			sampleRate = rate;
			if (_linScale) {
				// Frequency to bin index: 1000 Hz at 48000 Hz with 1024 bins gives 42.67, rounded
				// to 43.
				firstBin = RoundToInt(minFreq * 2 * halfLengthD / sampleRate);
				lastBin = RoundToInt(maxFreq * 2 * halfLengthD / sampleRate);
			}
			else {
				double logFirst = Math.Log((float)(minFreq * 2 * halfLengthD / sampleRate)) * octaveScale / ln2;
				// Frequencies below bin 1 give a negative logarithm, so the first bin is clamped
				// at 0.
				if (0 > RoundToInt(logFirst)) {
					firstBin = 0;
				} else {
					firstBin = RoundToInt(logFirst);
				}
				lastBin = RoundToInt(Math.Log((float)(maxFreq * 2 * halfLengthD / sampleRate)) * octaveScale / ln2);
			}
			for (col = 0; col <= (u32)(_box.X3 - _box.X1); col += 1) {
				// Uses integer division of (sliceCount-1)·col by the box width, so column 0 shows
				// slice 0 and the last column shows the last slice. Slices lie contiguously,
				// halfLength doubles each.
				slice = slices + RoundToInt((u32)((_sliceCount - 1) * (s32)col) / (u32)(_box.X3 - _box.X1)) * halfLength;
				for (row = 1; row <= rows; row += 1) {
					// Integer division spreads rows 1..rows over the bin range. The top row lands
					// on lastBin+1.
					binIndex = (u32)((s32)((u32)((lastBin - firstBin + 1) * (s32)row) / rows) + firstBin);
					if (_linScale) {
						position = binIndex;
					} else {
						position = Math.Pow(2, binIndex / octaveScale);
					}
					// Interpolates linearly between neighbouring bins. For example, position 10.25
					// between values 4 and 8 gives 5.
					lowBin = (u32)Math.Floor(position);
					highBin = (u32)Math.Ceiling(position);
					if (highBin != lowBin) {
						double lowValue = slice[lowBin];
						value = (slice[highBin] - lowValue) * (position - lowBin) / (highBin - lowBin) + lowValue;
					} else {
						value = slice[RoundToInt(position)];
					}
					// Values at or below the threshold map to 0, the first table color.
					if (value > threshold) {
						value = Math.Log10(value) * 10 - bottomDb;
					} else {
						value = 0;
					}
					// Scales dB above the floor onto table indexes 0..1279.
					color = _colorTable[RoundToInt(value / _dbRange * 1279)];
					// Rows count upward from the box's bottom edge Y1.
					SetPixel(_hDC, _box.X1 + (s32)col, _box.Y1 - (s32)row, (u32)color);
				}
			}
			// Restores the previous pen and deletes the one created above.
			DeleteObject(SelectObject(_hDC, oldPen));
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Both modes fill all 1280 entries. Colors are packed with red in the low byte. Unless
		/// _colors is 2, five 256-step ramps run black→blue→cyan→green→yellow→red. With 2,
		/// i·0x010101 gives grays, each repeated five times.
		/// </summary>
		void FillColorTable() {
			int index;
			s16 n, j;
			if (_colors != 2) {
				for (n = 0; n < 256; n += 1) {
					_colorTable[n] = n << 16;
				}
				for (j = 0; j < 256; j += 1) {
					_colorTable[j + 256] = (j + 65280) * 256;
				}
				for (s16 h = 0; h < 256; h += 1) {
					_colorTable[h + 512] = 16776960 - (h << 16);
				}
				for (s16 k = 0; k < 256; k += 1) {
					_colorTable[k + 768] = k + 65280;
				}
				for (s16 m = 0; m < 256; m += 1) {
					_colorTable[m + 1024] = 65535 - (m << 8);
				}

			} else {
				for (s16 i = 0; i < 256; i += 1) {
					index = i * 5;
					_colorTable[index] = i * 65793;
					_colorTable[index + 1] = _colorTable[index + 2] = _colorTable[index + 3] = _colorTable[index + 4] = _colorTable[index];
				}
			}
		}

		delegate void LineDdaCallback(s32 X, s32 Y, s32 lParam);

		unsafe struct LineInfoDef {
			public s16 Y1;
			public s16 Y2;
			public float C1;
			public float C2;
			public HDC__* hDC;
		};

		/// <summary>
		/// The alias names share the values of the four base types.
		/// </summary>
		public enum WfType : int {
			ETF_WF,
			CSD_WF,
			ETF_SG,
			CSD_SG,
			WF_COMPLETE_FFT = ETF_WF, SameSpeaker = ETF_WF,
			WF_COMPLETE_REASSIGN = CSD_WF, Unknown = CSD_WF,
			WF_PARTIAL_FFT = ETF_SG,
			WF_PARTIAL_REASSIGN = CSD_SG,
		}

		/// <summary>
		/// Points into the audio file's native data; ReleaseNativeResources never frees it.
		/// </summary>
		unsafe WaveFileDef* _wave;
		WfType _type;
		s16 _channel;
		s16 _sliceCount;
		s32 _sliceLength;
		s16 _logN;
		s32 _startSample;
		s32 _sampleCount;
		float _minValue;
		float _maxValue;
		s16 _windowType;
		s16 _csdShift;
		float _csdRise;
		float _dbRange;
		FilterId _minFreqBand;
		FilterId _maxFreqBand;
		bool _maxFreqRange;
		bool _smooth;
		bool _linScale;
		bool _normalized;
		s16 _colors;
		/// <summary>
		/// Holds _sliceCount consecutive slices of _sliceLength doubles.
		/// </summary>
		unsafe double* _slices;
		unsafe double* _refSlice;
		unsafe HDC__* _hDC;
		BoxDef _box;
		unsafe Transformer* _tr;
		static uint[] _lineColors = new uint[] { 0x00FFFFFF, 0x00000000, 0x00000000 };
		static uint[] _fillColors = new uint[] { 0x00000000, 0x00FFFFFF, 0x00FFFFFF };
		/// <summary>
		/// Static, so a FillColorTable call on any instance changes the colors every instance draws
		/// with.
		/// </summary>
		static int[] _colorTable = new int[1280];
		static LineDdaCallback _lineDdaCallback = new LineDdaCallback(LineProc);
	}
}
