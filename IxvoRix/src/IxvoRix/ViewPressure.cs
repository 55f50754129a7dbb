/*
 * Shows each channel as a time-domain trace on a time axis with a symmetric linear y-axis. Process
 * takes the whole file as ProcCount, allocates buffers, runs TimeReverseFilter, optionally turns
 * values into percentages and picks the unit. CalculateScale fits Ymax and Ymin while AutoScale is
 * on, and ZoomY turns AutoScale off. DrawTrace reads _data directly and, depending on zoom, draws
 * either min-max columns or a line with markers, using a pen lightened by TransparentColor.
 */
using System;
using System.Linq;

namespace IxvoRix
{
    public class ViewPressure : ViewHandler
    {
        public ViewPressure(IntPtr afile)
            : base(afile)
        {
            // j turns true only after every setup step, so a throw in any step makes the finally
            // block release the base resources.
            bool j;

            j = false;
            try
            {
                View = ViewType.Pressure;

                TimeDomain = true;

                _xAxis = new XAxisTime();

                YAxisScale = YAxis.YAxisScaleType.Linear;

                j = true;
            }
            finally
            {

                if (!j)
                {
                    base.Dispose(true);
                }
            }
        }

        public override short Process()
        {
            unsafe
            {
                short t;
                // Unlike the spectrum views, every sample is processed, so ProcCount is the full
                // count with no power-of-two rounding.
                ProcCount = *(int*)((byte*)_wave + 276);
                t = AllocateBuffers(ProcCount);

                if (t != 0)
                {
                    return t;
                }
                TimeReverseFilter();
                // Percentify runs after filtering, and SetUnits checks the same scale type to
                // label the result with %.
                if (YAxisScale == YAxis.YAxisScaleType.LinPerc)
                {
                    Percentify();
                }

                SetUnits();
                return 0;
            }
        }

        public override void ZoomY(float value)
        {
            // Any manual zoom ends auto scaling, so CalculateScale keeps the new limits. Positive
            // values multiply Ymax and negative ones divide by their magnitude: Ymax 2 with 2
            // gives 4, and with -2 gives 1. Ymin mirrors Ymax.
            this.AutoScale = false;
            if (value > 0)
            {
                Ymax *= value;
            }
            else
            {
                Ymax /= -value;
            }
            Ymin = -Ymax;
        }

        protected override void CalculateScale()
        {
            // If auto scaling is enabled the scaling will be always recalculated.
            // Instead, the default scaling tries to stay table with constant Ymax and Ymin.
            if (this.AutoScale)
            {
                // View positions are sample positions here, so no index mapping is needed before
                // FindMinMax.
                this.FindMinMax(this.ViewStartSample, this.ViewSampleCount);
                // The peak is the largest absolute minimum or maximum over all channels.
                double max = Math.Abs(_max[0]);
                double temp;
                if (max > Math.Abs(_min[0]))
                {
                    temp = max;
                }
                else
                {
                    temp = Math.Abs(_min[0]);
                }
                max = temp;

                short o = 1;
                if (o < _channels)
                {
                    do
                    {
                        double t1;
                        if (max > Math.Abs(_max[o]))
                        {
                            t1 = max;
                        }
                        else
                        {
                            t1 = Math.Abs(_max[o]);
                        }
                        double t2;
                        if (t1 > Math.Abs(_min[o]))
                        {
                            t2 = t1;
                        }
                        else
                        {
                            t2 = Math.Abs(_min[o]);
                        }
                        max = t2;
                        o += 1;
                    } while (o < _channels);
                }

                double v;
                // A silent view falls back to 1. Otherwise a peak of 0.5 gives Ymax 0.55 and Ymin
                // -0.55.
                if (max <= double.Epsilon)
                {
                    v = 1;
                }
                else
                {
                    v = max;
                }

                this.Ymax = v * 1.1;
                this.Ymin = -Ymax;
            }

            double max1;
            max1 = Math.Max(1.401298464324817E-45, Math.Abs(Ymax - Ymin));

            this._scale = _height / max1;
        }

        protected System.Drawing.Color TransparentColor(System.Drawing.Color color)
        {

            {
                System.Drawing.Color t;
                // Only alpha changes: 255 becomes 191 because 191.25 is truncated, and the colour
                // channels stay as they are.
                t = System.Drawing.Color.FromArgb((int)(color.A * 0.75), (int)color.R, (int)color.G, (int)color.B);

                GC.KeepAlive(this);
                return t;
            }
        }

        protected unsafe override void SetUnits()
        {
            string text = null;
            short v;

            // Percent scaling overrides the file's own unit.
            if (YAxisScale == YAxis.YAxisScaleType.LinPerc)
            {
                text = "%";
            }
            else
            {
                int l;
                WaveFileDef* p1 = _wave;
                // The short at offset 3372 of the _wave record selects the unit. Values other than
                // 0, 1 and 2 leave text null for every axis.
                l = *(short*)((byte*)p1 + 3372);
                switch (l)
                {
                    case 0:
                        text = "-";
                        break;
                    case 1:
                        text = "Pa";
                        break;
                    case 2:
                        WaveFileDef* t;

                        // In case 2 the text at offset 3380 is read as a null-terminated UTF-16
                        // string, and an empty string falls back to V.
                        t = (WaveFileDef*)((byte*)p1 + 3380);
                        if (*((ushort*)t) != 0)
                        {
                            text = string.Format("{0}", new string((char*)(t)));
                        }
                        else
                        {
                            text = "V";
                        }
                        break;
                }
            }

            {

                v = 0;
                if (0 < _channels)
                {
                    do
                    {
                        _yAxis[v].Unit = text;
                        v += 1;
                    } while (v < _channels);
                }
                GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// Draws the channel's samples in the view range across the trace rectangle: with more
        /// samples than pixels, each pixel column from its lowest to its highest sample; otherwise a
        /// line through the samples, with a marker on each when zoomed in far enough.
        /// </summary>
        public override unsafe void DrawTrace(System.Drawing.Graphics g, short channel)
        {
            double* data = _data[channel];
            // The drawn range is clipped to the processed samples, and nothing is drawn for
            // missing data, an empty range or a zero-width rectangle.
            int first = Math.Max(0, ViewStartSample);
            int last = Math.Min(ProcCount, ViewStartSample + ViewSampleCount);
            if (data == null || last <= first || _width <= 0)
                return;
            double samplesPerPixel = (double)ViewSampleCount / _width;
            using (System.Drawing.Pen pen = new System.Drawing.Pen(TransparentColor(TraceColor), TraceWidth))
            {
                // With more than one sample per pixel, each column becomes a vertical line from
                // its highest to its lowest value. For example, 10000 samples over 500 pixels
                // gives 20 samples per column.
                if (samplesPerPixel > 1.0)
                {
                    for (int x = 0; x < _width; x++)
                    {
                        int from = Math.Max(first, Pixel2Sample(x));
                        int to = Math.Min(last, Pixel2Sample(x + 1));
                        if (from >= to)
                            continue;
                        double low = data[from];
                        double high = low;
                        for (int i = from + 1; i < to; i++)
                        {
                            low = Math.Min(low, data[i]);
                            high = Math.Max(high, data[i]);
                        }
                        int top = Value2Pixel(high);
                        int bottom = Value2Pixel(low);
                        // When both ends land on the same pixel the line is stretched by one pixel
                        // so that a flat column still shows.
                        g.DrawLine(pen, _ox + x, top, _ox + x, bottom == top ? top + 1 : bottom);
                    }
                }
                else
                {
                    var points = new System.Drawing.Point[last - first];
                    for (int i = first; i < last; i++)
                    {
                        points[i - first] = new System.Drawing.Point(_ox + Sample2Pixel(i), Value2Pixel(data[i]));
                    }
                    // DrawLines needs at least two points, so a single visible sample gets no
                    // line.
                    if (points.Length > 1)
                        g.DrawLines(pen, points);
                    // Markers are squares centred on each point and sized from the zoom level, and
                    // a size of 1 or less draws none.
                    int size = GetRectangleSize(samplesPerPixel);
                    if (size > 1)
                    {
                        using (var brush = new System.Drawing.SolidBrush(pen.Color))
                        {
                            foreach (var point in points)
                            {
                                g.FillRectangle(brush, point.X - size / 2, point.Y - size / 2, size, size);
                            }
                        }
                    }
                }
            }
            GC.KeepAlive(this);
        }
    }
}
