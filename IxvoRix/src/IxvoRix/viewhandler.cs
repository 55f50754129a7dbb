/*
 * Holds the shared state and operations for views over one native wave header. The constructor
 * reads the channel count and rate from the header and sizes per-channel arrays. AllocateBuffers
 * copies and unit-converts samples into native buffers, which the derived Process methods filter
 * and reshape. ScaleTrace then records the trace rectangle, lets the derived CalculateScale pick
 * the Y range and scale, and pushes both into the axes before drawing. Coordinate helpers map
 * between buffer indices, pixels and values using the view window and the last ScaleTrace
 * rectangle. The buffers are owned here and freed by ReleaseUnmanaged on reallocation and
 * disposal.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace IxvoRix
{
    public abstract partial class ViewHandler : IDisposable
    {
        /// <summary>
        /// Alias members share the value they name: View == ViewType.ViewTypeReverbTime is true for
        /// any decay view, and a switch cannot list both names as separate cases.
        /// </summary>
        public enum ViewType
        {
            Pressure,
            Etc,
            Forward,
            Decay,
            Spectrum,
            Phase,
            // ViewHandler.ViewType: clsView tests "decay and reverb views" together
            ViewTypeReverbTime = Decay, ViewTypeEnergyDecay = Decay,
        };

        /// <summary>
        /// The aliases collapse onto three values; None, InMsPhase and SIN are all Full, so a test
        /// for one of them matches the others.
        /// </summary>
        public enum PhaseType
        {
            Full,
            Minimum,
            Excess,
            None = Full, InMsPhase = Full,
            Delay = Minimum,
            GroupDelay = Excess, InDegreePhase = Excess,
            // ViewHandler.PhaseType: clsView's default phase
            SIN = Full,
        };

        /// <summary>
        /// Only five distinct values exist, and each extra name equals one of None, Auto, Hilbert,
        /// RmsLin or RmsExp. ViewEtc.Process dispatches on the value, not the name.
        /// </summary>
        public enum EtcFilterType
        {
            None,
            Auto,
            Hilbert,
            RmsLin,
            RmsExp,
            Crossover_3_Kd_5_ = Auto, Used = Auto,
            Crossover_3_Ref = Hilbert, Used_With_Delay = Hilbert,
            IR_High_Pass_300 = RmsLin, All = RmsLin,
            IR_Low_Pass_300 = RmsExp, Used_BandPassed = RmsExp,
            // ViewHandler.EtcFilterType: clsView's default ETC filter
            WHITE = None,
        };

        /// <summary>
        /// Left/top/right/bottom layout in ints; Invert uses it only to hold the band's edges
        /// before filling through Graphics.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct Rect
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [DllImport("user32.dll")]
        private static extern bool InvertRect(IntPtr hdc, ref Rect rect);

        private ViewType _view;
        private bool _time;
        private FilterId _filter;
        private Color _color;
        private short _traceWidth;
        private float _font;
        private bool _auto;
        private short _verticalZoom;
        private bool _showDC;
        private double _ymax;
        private double _ymin;
        private double _dbRange;
        private bool _unwrap;
        private PhaseType _phase;
        /// <summary>
        /// _count is the length of each processed buffer (ProcCount), and _start is the file sample
        /// copied into buffer index 0 (ProcSampleStart).
        /// </summary>
        private int _count;
        private int _start;
        private int _length;
        /// <summary>
        /// _first and _nsamples are the visible window. FindMinMax, Pixel2Pixel and the pixel
        /// mappings treat them as buffer indices, and the X axis receives them in ScaleXaxis.
        /// </summary>
        private int _first;
        private int _nsamples;
        private short _smooth;
        private short _window;
        private EtcFilterType _etc;
        private double _rms;
        private bool _noiseCompensation;
        private bool _timeOffset;

        protected static int _headRoom = 10;

        protected YAxis[] _yAxis;
        protected XAxis _xAxis;
        /// <summary>
        /// Points at the native header; fields are read at fixed byte offsets, and disposal here
        /// frees only the _data buffers, not the header.
        /// </summary>
        unsafe protected WaveFileDef* _wave;
        protected short _channels;
        protected int _sampleRate;
        protected float[] _noise;
        protected float[] _t60;
        /// <summary>
        /// One native double buffer per channel, allocated by AllocateBuffers with ProcCount
        /// entries and freed by ReleaseUnmanaged. Slots at or past _channels stay null.
        /// </summary>
        unsafe protected double*[] _data;
        unsafe protected int*[] _pixels;
        /// <summary>
        /// Per-channel results of the most recent FindMinMax; every later call overwrites them,
        /// including the one inside CalculateOffset.
        /// </summary>
        protected double[] _max;
        protected double[] _min;
        /// <summary>
        /// Per-channel multiplier from raw samples to physical units, set by SetConversion and
        /// starting at 1.0.
        /// </summary>
        protected double[] _conversion;
        protected int _ox;
        protected int _oy;
        protected int _height;
        protected int _width;
        /// <summary>
        /// Pixels per Y unit, set by CalculateScale as _height divided by the Y range.
        /// </summary>
        protected double _scale;

        /// <summary>
        /// Process returns 0 on success or AllocateBuffers' non-zero code. CalculateScale has to
        /// leave Ymin, Ymax and _scale set, because ScaleTrace hands them to the Y axis right
        /// after.
        /// </summary>
        public abstract short Process();
        public abstract void DrawTrace(Graphics g, short channel);
        protected abstract void CalculateScale();

        protected ViewHandler()
        {
        }

        /// <summary>
        /// Disposing only frees the native sample buffers.
        /// </summary>
        private void OnDispose()
        {
            ReleaseUnmanaged();
        }

        public virtual void DrawYaxis(Graphics g, ValueType bounds, short channel)
        {
            _yAxis[channel].DrawAxis(g, bounds);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Nothing is drawn for an empty view window, and the offset is reset on each call so a
        /// time shift set earlier does not persist after TimeOffset is turned off.
        /// </summary>
        public virtual unsafe void DrawXaxis(Graphics g, ValueType bounds)
        {
            if (_nsamples > 0)
            {
                _xAxis.TimeOffset = 0f;

                // Only time-domain views with TimeOffset on shift the labels. A first-sample value
                // of 4801 with the rate field at offset 284 holding 48000 gives (4801 - 1) / 48000
                // = 0.1 s.
                if (_time && _timeOffset)
                {
                    int* offset = (int*)((byte*)_wave + 1392);
                    int firstSample = *offset;

                    if (firstSample > 0)
                    {
                        _xAxis.TimeOffset = (float)(firstSample - 1) / (float)(uint)(*(int*)((byte*)_wave + 284));
                    }
                }

                _xAxis.DrawAxis(g, bounds);
            }

            GC.KeepAlive(this);
        }

        /// <summary>
        /// Grows or shrinks the range symmetrically about its middle. With Ymin 0, Ymax 10 and
        /// value 0.8, factor is 0.2 and delta 1, giving -1..11; -0.8 gives 1..9, and a magnitude of
        /// 1 leaves the range unchanged.
        /// </summary>
        public virtual void ZoomY(float value)
        {
            _auto = false;
            double ymax = _ymax;
            double ymin = _ymin;
            double range = Math.Abs(ymax - ymin);
            double factor = 1.0 - Math.Abs((double)value);
            double delta = (double)Math.Sign(value) * range * factor * 0.5;
            _ymin -= delta;
            _ymax += delta;
        }

        /// <summary>
        /// value is in pixels of the last ScaleTrace height. With range 66 and height 330, value 10
        /// moves both limits up by 2 while keeping the range.
        /// </summary>
        public virtual void MoveY(float value)
        {
            _auto = false;
            double ymax = _ymax;
            double ymin = _ymin;
            double delta = (ymax - ymin) * (double)value / (double)_height;
            _ymax = ymax + delta;
            _ymin = ymin + delta;
        }

        /// <summary>
        /// Marks a full-height band over the selected samples with a translucent white fill drawn
        /// through System.Drawing (GDI+ has no inverting raster operation). A negative count
        /// selects backwards from startSample.
        /// </summary>
        public virtual void Invert(Graphics g, int startSample, int sampleCount)
        {
            // The band spans the drawable area of g; an empty clip means there is nothing to mark.
            SizeF size = g.VisibleClipBounds.Size;
            int width = (int)(double)size.Width;
            size = g.VisibleClipBounds.Size;
            int height = (int)(double)size.Height;
            if (width == 0 || height == 0)
            {
                GC.KeepAlive(this);
                return;
            }
            // A backwards selection is normalised: start 1500 with count -400 becomes start 1100
            // with count 400.
            if (sampleCount < 0)
            {
                startSample += sampleCount;
                sampleCount = -sampleCount;
            }
            // Bands ending before the window are skipped and bands starting past its end return
            // early. A band starting before ViewStartSample is trimmed: start 900 and count 400
            // with window start 1000 become start 1000 and count 300.
            if (sampleCount + startSample >= _first)
            {
                if (startSample > _nsamples + _first)
                {
                    return;
                }
                if (startSample < _first)
                {
                    sampleCount += startSample - _first;
                    startSample = _first;
                }
                // Width 500 over a 2000-sample window gives 0.25 pixels per sample, so start 1100
                // and count 400 in a window starting at 1000 fill columns 25 to 125. Columns are
                // measured from the graphics origin, not from _ox.
                double pixelsPerSample = (double)width / (double)_nsamples;
                Rect rect = new Rect();
                rect.Left = (int)Math.Round((double)(startSample - _first) * pixelsPerSample);
                // Top holds the larger row, so Top - Bottom below is the full height and Bottom
                // serves as the y origin.
                rect.Top = height;
                rect.Right = (int)Math.Round((double)sampleCount * pixelsPerSample) + rect.Left;
                // A one-pixel minimum keeps a very short selection visible.
                if (rect.Right == rect.Left)
                {
                    rect.Right = rect.Left + 1;
                }
                rect.Bottom = 0;
                using (Brush brush = new SolidBrush(Color.FromArgb(96, Color.White)))
                {
                    g.FillRectangle(brush, rect.Left, rect.Bottom, rect.Right - rect.Left, rect.Top - rect.Bottom);
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Returns a column relative to the trace's left edge, without _ox. Width 500, window start
        /// 1000 and 2000 samples map sample 1500 to 125.
        /// </summary>
        public virtual int Sample2Pixel(int sample)
        {
            int start = _first;
            int count = _nsamples;
            int result = (int)Math.Round((double)_width * (double)(sample - start) / (double)count);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Inverse of Sample2Pixel: column 125 maps back to 2000 * 125 / 500 + 1000 = 1500. Both
        /// directions round, so a round trip can shift by a sample when a column covers several
        /// samples.
        /// </summary>
        public virtual int Pixel2Sample(int pixel)
        {
            int count = _nsamples;
            int start = _first;
            int result = (int)Math.Round((double)count * (double)pixel / (double)_width + (double)start);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// pixel counts down from the top of the trace rectangle, without _oy. Height 330, scale 5
        /// and Ymin -60 turn pixel 30 into 300 / 5 - 60 = 0, to which channel 0's axis offset is
        /// added whatever the channel.
        /// </summary>
        public virtual double Pixel2Value(int pixel)
        {
            double ymin = _ymin;
            double result = _yAxis[0].Offset + ((_height - pixel) / _scale + ymin);
            GC.KeepAlive(this);
            return result;
        }

        public virtual void SetCursorPos(short channel, int x, int y)
        {
            _xAxis.CursorPos = x;
            _yAxis[channel].CursorPos = y;
            GC.KeepAlive(this);
        }

        public ViewType View
        {
            get { return _view; }
            set { _view = value; }
        }

        public bool TimeDomain
        {
            [return: MarshalAs(UnmanagedType.U1)] get { return _time; }
            [param: MarshalAs(UnmanagedType.U1)] set { _time = value; }
        }

        public FilterId FilterIndex
        {
            get { return _filter; }
            set { _filter = value; }
        }

        public Color TraceColor
        {
            get { return _color; }
            set { _color = value; }
        }

        public short TraceWidth
        {
            get { return _traceWidth; }
            set { _traceWidth = value; }
        }

        public float AxisFontSize
        {
            get { return _font; }
            set { _font = value; }
        }

        public bool AutoScale
        {
            [return: MarshalAs(UnmanagedType.U1)] get { return _auto; }
            [param: MarshalAs(UnmanagedType.U1)] set { _auto = value; }
        }

        public short VerticalZoom
        {
            get { return _verticalZoom; }
            set { _verticalZoom = value; }
        }

        public bool ShowDC
        {
            [return: MarshalAs(UnmanagedType.U1)] get { return _showDC; }
            [param: MarshalAs(UnmanagedType.U1)] set { _showDC = value; }
        }

        public double Ymax
        {
            get { return _ymax; }
            set { _ymax = value; }
        }

        public double Ymin
        {
            get { return _ymin; }
            set { _ymin = value; }
        }

        public double DbRange
        {
            get { return _dbRange; }
            set { _dbRange = value; }
        }

        public bool UnwrapPhase
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return _unwrap; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { _unwrap = value; }
        }

        public PhaseType Phase
        {
            get { return _phase; }
            set { _phase = value; }
        }

        public int ProcCount
        {
            get { return _count; }
            set { _count = value; }
        }

        public int ProcSampleStart
        {
            get { return _start; }
            set { _start = value; }
        }

        public int ProcSampleCount
        {
            get { return _length; }
            set { _length = value; }
        }

        public int ViewStartSample
        {
            get { return _first; }
            set { _first = value; }
        }

        public int ViewSampleCount
        {
            get { return _nsamples; }
            set { _nsamples = value; }
        }

        public short Smoothing
        {
            get { return _smooth; }
            set { _smooth = value; }
        }

        public short FftWindow
        {
            get { return _window; }
            set { _window = value; }
        }

        public EtcFilterType EtcFilter
        {
            get { return _etc; }
            set { _etc = value; }
        }

        public double RmsTime
        {
            get { return _rms; }
            set { _rms = value; }
        }

        public bool NoiseCompensation
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return _noiseCompensation; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { _noiseCompensation = value; }
        }

        public bool TimeOffset
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return _timeOffset; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { _timeOffset = value; }
        }

        /// <summary>
        /// Plain-method accessors for the per-channel noise values; channel has to be below the
        /// slot count set in the constructor.
        /// </summary>
        [SpecialName]
        public float get_Noise(short channel)
        {
            return _noise[channel];
        }

        [SpecialName]
        public void set_Noise(short channel, float value)
        {
            _noise[channel] = value;
        }

        /// <summary>
        /// Indexer published under the name T60 for other .NET languages; it uses the same
        /// per-channel slots as Noise.
        /// </summary>
        [IndexerName("T60")]
        public float this[short channel]
        {
            get
            {
                return _t60[channel];
            }
            set
            {
                _t60[channel] = value;
            }
        }

        /// <summary>
        /// Switching to a different type replaces the axis object, so label colour, cursor and time
        /// offset held by the old axis are lost until set again. ScaleXaxis refills the rate,
        /// window and font, and an unlisted value leaves the axis as it is.
        /// </summary>
        public XAxis.XAxisScaleType XAxisScale
        {
            get
            {
                XAxis.XAxisScaleType scaleType = _xAxis.ScaleType;
                GC.KeepAlive(this);
                return scaleType;
            }
            set
            {
                if (value != _xAxis.ScaleType)
                {
                    switch (value)
                    {
                        case XAxis.XAxisScaleType.TimeLinear:
                            _xAxis = new XAxisTime();
                            break;
                        case XAxis.XAxisScaleType.FreqLinear:
                            _xAxis = new XAxisLinear();
                            break;
                        case XAxis.XAxisScaleType.Octaves:
                            _xAxis = new XAxisOctaves();
                            break;
                        case XAxis.XAxisScaleType.Decades:
                            _xAxis = new XAxisDecades();
                            break;
                    }
                }
            }
        }

        public YAxis.YAxisScaleType YAxisScale
        {
            get
            {
                YAxis.YAxisScaleType scaleType = _yAxis[0].ScaleType;
                GC.KeepAlive(this);
                return scaleType;
            }
            set
            {
                // Only channel 0 is compared, so a value equal to channel 0's type is not pushed
                // to other channels even if theirs differ.
                if (value != _yAxis[0].ScaleType)
                {
                    for (short channel = 0; channel < _channels; channel++)
                    {
                        _yAxis[channel].ScaleType = value;
                    }
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// True for Logarithmic, LogMaxOffset and Log1kOffset, as read from channel 0's axis.
        /// </summary>
        public bool HasLogYAxis
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                int result;
                if (YAxisScale != YAxis.YAxisScaleType.Logarithmic && YAxisScale != YAxis.YAxisScaleType.LogMaxOffset && YAxisScale != YAxis.YAxisScaleType.Log1kOffset)
                {
                    result = 0;
                }
                else
                {
                    result = 1;
                }
                return (byte)result != 0;
            }
        }

        public string Unit
        {
            get
            {
                string unit = _yAxis[0].Unit;
                GC.KeepAlive(this);
                return unit;
            }
            // Overwritten for every channel by the next SetUnits, which Process calls.
            set
            {
                for (short channel = 0; channel < _channels; channel++)
                {
                    _yAxis[channel].Unit = value;
                }

                GC.KeepAlive(this);
            }
        }

        public Color AxisLabelColor
        {
            get
            {
                Color labelColor = _yAxis[0].LabelColor;
                GC.KeepAlive(this);
                return labelColor;
            }
            // The colour goes to every Y axis and to the X axis; the getter reports channel 0's.
            set
            {
                for (short channel = 0; channel < _channels; channel++)
                {
                    _yAxis[channel].LabelColor = value;
                }

                _xAxis.LabelColor = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Copies the view range and font before Calculate, since the axis works out its ticks from
        /// them; it relies on CalculateScale having run first.
        /// </summary>
        protected virtual void ScaleYaxis(short channel)
        {
            _yAxis[channel].Ymin = _ymin;
            _yAxis[channel].Ymax = _ymax;
            float font = _font;
            _yAxis[channel].FontSize = font;
            _yAxis[channel].Calculate();
            GC.KeepAlive(this);
        }

        protected virtual unsafe void ScaleXaxis()
        {
            // Reads the rate fresh from the header's field at offset 284 rather than the value
            // cached in the constructor.
            _xAxis.SampleRate = *(int*)((byte*)_wave + 284);
            _xAxis.ProcCount = _count;
            _xAxis.ViewStartSample = _first;
            _xAxis.ViewSampleCount = _nsamples;
            float font = _font;
            _xAxis.FontSize = font;
            _xAxis.Calculate();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The offset is clamped to -1..height+1 and the row to 0..height, so off-range values
        /// stick to the edges. Example: value 0, Ymin -60, scale 5 and height 330 give offset 300,
        /// row 30, returned as _oy + 30.
        /// </summary>
        protected virtual int Value2Pixel(double value)
        {
            double ymin = _ymin;
            int offset = (int)Math.Round(Math.Max(-1.0, Math.Min(_height + 1.0, _scale * (value - ymin))));
            int height = _height;
            int pixel = height - offset;
            pixel = Math.Max(0, Math.Min(height, pixel));
            GC.KeepAlive(this);
            return _oy + pixel;
        }

        /// <summary>
        /// Marker size grows when zoomed in: under 0.2 samples per pixel gives 5, under 0.5 gives
        /// 3, otherwise 1.
        /// </summary>
        protected virtual int GetRectangleSize(double samplesPerPixel)
        {
            int result = 1;
            if (samplesPerPixel < 0.2)
            {
                result = 5;
            }
            else if (samplesPerPixel < 0.5)
            {
                result = 3;
            }
            return result;
        }

        protected virtual unsafe void SetUnits()
        {
            int units = *(short*)((byte*)_wave + 3372);
            string unit;
            switch (units)
            {
                case 0:
                    unit = ((!HasLogYAxis) ? "-" : "dB");
                    break;
                case 1:
                    unit = ((!HasLogYAxis) ? "Pa" : "dB");
                    break;
                case 2:
                    {
                        string text;
                        if (*(short*)((byte*)_wave + 3380) != 0)
                        {
                            short* value = (short*)((byte*)_wave + 3380);
                            text = $"{new string((char*)value)}";
                        }
                        else
                        {
                            text = "V";
                        }

                        unit = ((!HasLogYAxis) ? text : $"dB{text}");
                        break;
                    }
                default:
                    unit = null;
                    break;
            }
            for (short channel = 0; channel < _channels; channel++)
            {
                _yAxis[channel].Unit = unit;
            }

            GC.KeepAlive(this);
        }

        /// <summary>
        /// Selector 0 keeps raw values. Selectors 1 and 2 multiply by 10^(Gain/20) times
        /// dBReference, so a 20 dB gain gives ten times the reference. Any other selector leaves
        /// the previous factors in place.
        /// </summary>
        protected virtual unsafe void SetConversion()
        {
            int units = *(short*)((byte*)_wave + 3372);
            switch (units)
            {
                case 0:
                    {
                        for (short channel = 0; channel < _channels; channel++)
                        {
                            _conversion[channel] = 1.0;
                        }

                        break;
                    }
                case 1:
                    {
                        for (short channel = 0; channel < _channels; channel++)
                        {
                            double factor = Math.Pow(10.0, (double)Gain(channel) / 20.0) * (double)dBReference();
                            _conversion[channel] = factor;
                        }

                        break;
                    }
                case 2:
                    {
                        for (short channel = 0; channel < _channels; channel++)
                        {
                            double factor = Math.Pow(10.0, (double)Gain(channel) / 20.0) * (double)dBReference();
                            _conversion[channel] = factor;
                        }

                        break;
                    }
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// For selectors 1 and 2, combines per-channel floats at offsets 2788, 2780 and 2772 (4
        /// bytes per channel) as first - (second - third); values 10, 5 and 3 give 8. Any other
        /// selector gives 0.
        /// </summary>
        protected virtual unsafe float Gain(short channel)
        {
            int units = *(short*)((byte*)_wave + 3372);
            float result;
            switch (units)
            {
                default:
                    result = 0f;
                    break;
                case 1:
                    result = (float)(*(float*)((byte*)_wave + (long)channel * 4L + 2788L) - ((double)(*(float*)((byte*)_wave + (long)channel * 4L + 2780L)) - (double)(*(float*)((byte*)_wave + (long)channel * 4L + 2772L))));
                    break;
                case 2:
                    result = (float)(*(float*)((byte*)_wave + (long)channel * 4L + 2788L) - ((double)(*(float*)((byte*)_wave + (long)channel * 4L + 2780L)) - (double)(*(float*)((byte*)_wave + (long)channel * 4L + 2772L))));
                    break;
            }
            return result;
        }

        /// <summary>
        /// Selector 2 takes the reference from the header float at offset 3376; unknown selectors
        /// give 0.
        /// </summary>
        protected virtual unsafe float dBReference()
        {
            int units = *(short*)((byte*)_wave + 3372);
            float result;
            switch (units)
            {
                case 0:
                    result = 1f;
                    break;
                case 1:
                    result = 2E-05f;
                    break;
                case 2:
                    result = *(float*)((byte*)_wave + 3376);
                    break;
                default:
                    result = 0f;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Both branches end in ReleaseUnmanaged, and since it nulls what it frees, repeated calls
        /// free nothing twice.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                OnDispose();
            }
            else
            {
                ReleaseUnmanaged();
            }
        }

        /// <summary>
        /// Suppressing finalization after the explicit release keeps the object out of the
        /// finalizer queue.
        /// </summary>
        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Takes the header at afile (AudioFile.AudioHandle): its channel count and rate, one Y axis
        /// per channel; the derived view sets the X axis. Unfiltered and auto-scaled to start with.
        /// </summary>
        protected unsafe ViewHandler(IntPtr afile)
        {
            // afile is used directly as the header's address without copying, so the header has to
            // stay valid for the life of this view.
            _wave = (WaveFileDef*)afile;
            _channels = *(short*)((byte*)_wave + 282);
            _sampleRate = *(int*)((byte*)_wave + 284);
            // At least the header's two channel slots, so a view of a file not loaded yet (no
            // channels) still has the axis its settings go to.
            int slots = Math.Max((int)_channels, 2);
            // Every per-channel array gets the same slot count so any channel index below it is
            // valid for all of them.
            _yAxis = new YAxis[slots];
            for (short channel = 0; channel < slots; channel++)
            {
                _yAxis[channel] = new YAxis();
            }
            _noise = new float[slots];
            _t60 = new float[slots];
            _data = new double*[slots];
            _pixels = new int*[slots];
            _max = new double[slots];
            _min = new double[slots];
            _conversion = new double[slots];
            // Factors start at 1.0, so an unknown unit selector, which SetConversion does not
            // touch, keeps raw values.
            for (short channel = 0; channel < slots; channel++)
            {
                _conversion[channel] = 1.0;
            }
            _filter = FilterId.AllPass;
            _traceWidth = 1;
            _font = 8f;
            _auto = true;
        }

        /// <summary>
        /// Gives every channel count samples from ProcSampleStart in physical units (SetConversion);
        /// samples past the end of the file are zero. Returns 0.
        /// </summary>
        protected unsafe short AllocateBuffers(int count)
        {
            // Previous buffers are freed first so repeated Process calls do not accumulate memory.
            // The conversion is recomputed from the header's current gain fields.
            ReleaseUnmanaged();
            SetConversion();
            int samples = *(int*)((byte*)_wave + 276);
            for (short channel = 0; channel < _channels; channel++)
            {
                // The header's pointer array at offset 260 gives each channel's raw double
                // samples; a null pointer yields an all-zero buffer.
                double* source = (double*)((void**)((byte*)_wave + 260))[channel];
                // At least one double is allocated, so count 0 still leaves a non-null buffer.
                double* data = (double*)Module1.newArray((uint)(Math.Max(count, 1) * sizeof(double)));
                for (int i = 0; i < count; i++)
                {
                    // Example: _start 100, count 50 and 120 file samples copy buffer entries 0..19
                    // and zero entries 20..49.
                    int sample = _start + i;
                    data[i] = (source != null && sample < samples) ? source[sample] * _conversion[channel] : 0.0;
                }
                _data[channel] = data;
            }
            GC.KeepAlive(this);
            return 0;
        }

        /// <summary>
        /// Lowest and highest processed value of each channel from start over count samples (within
        /// the processed range); 0 for an empty range.
        /// </summary>
        protected unsafe void FindMinMax(int start, int count)
        {
            // The scan is clipped to the processed buffer: start -10 with count 50 scans indices
            // 0..39 when ProcCount is at least 40.
            int first = Math.Max(0, start);
            int last = Math.Min(_count, start + count);
            for (short channel = 0; channel < _channels; channel++)
            {
                double* data = _data[channel];
                double min = 0.0;
                double max = 0.0;
                if (data != null && first < last)
                {
                    min = max = data[first];
                    for (int i = first + 1; i < last; i++)
                    {
                        min = Math.Min(min, data[i]);
                        max = Math.Max(max, data[i]);
                    }
                }
                _min[channel] = min;
                _max[channel] = max;
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Each freed pointer is nulled, so this can run before every allocation and again at
        /// disposal.
        /// </summary>
        protected unsafe void ReleaseUnmanaged()
        {
            if (_data == null)
                return;
            for (short channel = 0; channel < _channels; channel++)
            {
                if (_data[channel] != null)
                {
                    Module1.deleteArray(_data[channel]);
                    _data[channel] = null;
                }
            }
        }

        /// <summary>
        /// Band ids below AllPass filter every channel through the band's IEC 1260 band-pass, once
        /// forwards and once backwards, so the trace keeps its timing; AllPass and the ids above it
        /// leave the samples as they are.
        /// </summary>
        protected unsafe void TimeReverseFilter()
        {
            if (_filter >= FilterId.AllPass)
                return;
            IEC1260Filter filter;
            Module1.IEC1260FilterConstruct(&filter, _filter, (uint)_sampleRate);
            for (short channel = 0; channel < _channels; channel++)
            {
                double* data = _data[channel];
                // Resetting before each pass and each channel keeps filter memory from one pass or
                // channel from carrying into the next.
                Module1.IEC1260FilterReset(&filter);
                for (int i = 0; i < _count; i++)
                {
                    data[i] = Module1.IEC1260FilterExec(&filter, data[i]);
                }
                Module1.IEC1260FilterReset(&filter);
                for (int i = _count - 1; i >= 0; i--)
                {
                    data[i] = Module1.IEC1260FilterExec(&filter, data[i]);
                }
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Scales each channel to percent of its own largest absolute value.
        /// </summary>
        protected unsafe void Percentify()
        {
            for (short channel = 0; channel < _channels; channel++)
            {
                double* data = _data[channel];
                double peak = 0.0;
                for (int i = 0; i < _count; i++)
                {
                    peak = Math.Max(peak, Math.Abs(data[i]));
                }
                // An all-zero channel is left alone, avoiding a division by zero. With a peak of
                // 0.5, a sample of 0.25 becomes 50 and -0.5 becomes -100.
                if (peak > 0.0)
                {
                    for (int i = 0; i < _count; i++)
                    {
                        data[i] = 100.0 * data[i] / peak;
                    }
                }
            }
            GC.KeepAlive(this);
        }
        protected void CalculateOffset()
        {
            double offset = 0.0;
            // Only LogMaxOffset gets an offset: the negated peak of all channels over the whole
            // processed range. A peak of -3 gives +3, so Pixel2Value reports the peak as 0; other
            // scales get 0.
            if (YAxisScale == YAxis.YAxisScaleType.LogMaxOffset)
            {
                FindMinMax(0, ProcCount);
                double maxValue = _max[0];
                for (short channel = 1; channel < _channels; channel++)
                {
                    maxValue = ((!(maxValue > _max[channel])) ? _max[channel] : maxValue);
                }
                offset = 0.0 - maxValue;
            }
            for (short channel = 0; channel < _channels; channel++)
            {
                _yAxis[channel].Offset = offset;
            }
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Places the trace in bounds and scales the view and both axes for the view range.
        /// </summary>
        public void ScaleTrace(Rectangle bounds, short channel)
        {
            // The rectangle is stored first because CalculateScale reads _height. The axes come
            // last because they copy the Ymin and Ymax just chosen.
            _ox = bounds.X;
            _oy = bounds.Y;
            _width = bounds.Width;
            _height = bounds.Height;
            CalculateScale();
            ScaleYaxis(channel);
            ScaleXaxis();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Grid lines of both axes across the trace rectangle of the last ScaleTrace.
        /// </summary>
        public void DrawGrid(Graphics g, short channel)
        {
            Rectangle bounds = new Rectangle(_ox, _oy, _width, _height);
            _xAxis.DrawGrid(g, bounds);
            _yAxis[channel].DrawGrid(g, bounds);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The pixel row of the channel's trace at a pixel column, e.g. for a cursor that follows
        /// the trace.
        /// </summary>
        public unsafe int Pixel2Pixel(short channel, int pixel)
        {
            double* data = _data[channel];
            // Without data this returns the bottom row; otherwise the sample is clamped to the
            // buffer, so columns outside the window still map.
            if (data == null || _count == 0)
                return _oy + _height;
            int sample = Math.Max(0, Math.Min(_count - 1, Pixel2Sample(pixel)));
            int result = Value2Pixel(data[sample]);
            GC.KeepAlive(this);
            return result;
        }
        /// <summary>
        /// Writes the processed view data (ProcCount values of every channel) to fileName as a
        /// 32-bit float wave with the file's header fields; returns the save's error code.
        /// </summary>
        public unsafe short ExportViewData(string fileName)
        {
            // The header is copied byte for byte, then its two channel slots are pointed at the
            // view's own buffers (a missing channel gets null) and its sample count is set to
            // ProcCount.
            WaveFileDef* header = (WaveFileDef*)Module1.@new((uint)sizeof(WaveFileDef));
            for (int i = 0; i < sizeof(WaveFileDef); i++)
            {
                ((byte*)header)[i] = ((byte*)_wave)[i];
            }
            for (short channel = 0; channel < 2; channel++)
            {
                ((void**)((byte*)header + 260))[channel] = channel < _channels ? _data[channel] : null;
            }
            *(int*)((byte*)header + 276) = _count;
            // The name is marshalled to ANSI for the native save, then freed together with the
            // header copy once the save returns.
            IntPtr name = Marshal.StringToHGlobalAnsi(fileName);
            short result = Module1.SaveWaveAs(header, (sbyte*)name, (short)AudioFile.FormatType.FORMAT_F32);
            Marshal.FreeHGlobal(name);
            Module1.delete(header);
            GC.KeepAlive(this);
            return result;
        }
    }
}
