/*
 * Draws a time X axis in seconds or milliseconds. Calculate turns the view window and sample rate
 * into a start time, a span, and major and minor steps aligned to a rounded anchor. The drawing
 * methods walk ticks from that anchor to the end of the span, placing each through Value2Pixel.
 * DrawAxis picks the unit before ticking so label values and their format agree, and DrawGrid
 * reuses the major positions. Calculate has to run, with SampleRate set, before any drawing.
 */
using System;
using System.Drawing;

namespace IxvoRix
{
    public class XAxisTime : XAxis
    {
        /// <summary>
        /// Start and span of the view in seconds; _ms switches labels to milliseconds.
        /// </summary>
        double _startTime;
        double _deltaTime;
        bool _ms;

        public XAxisTime()
            : base()
        {
            ScaleType = XAxis.XAxisScaleType.TimeLinear;
            _ms = false;
            _unit = "[s]";
        }

        public override void Calculate()
        {
            // TimeOffset moves the labelled start back, so the offset sample reads as time zero.
            _startTime = (double)ViewStartSample / (double)SampleRate - TimeOffset;
            _deltaTime = (double)ViewSampleCount / (double)SampleRate;

            double delta = (double)_deltaTime;
            // decade is the power of ten at or below the span and index its leading digit. 12000
            // samples at 48000 Hz give a span of 0.25, decade 0.1 and index 2, clamped to the
            // tables' bounds.
            double decade = Math.Pow(10.0, Math.Floor(Math.Log10(delta)));
            int index = (int)(_deltaTime / decade);

            index = Math.Min(Math.Max(index, 0), _ranges.GetUpperBound(0));
            double range = _ranges[index] * decade;
            _majorStepSize = range / _majors[index];
            double minors = _minors[index];
            double majorStep = _majorStepSize;

            _minorStepSize = majorStep / minors;
            // The anchor is the last major step at or before the start, so ticks fall on multiples
            // of the step: start 0.13 with step 0.05 gives 0.1.
            _anchor = Math.Floor(_startTime / majorStep) * _majorStepSize;
        }

        public override int Value2Pixel(double value)
        {
            double start = _startTime;

            // Values outside start up to start plus span return -1, which the tick loops' x > _ox
            // test discards for any _ox of -1 or more.
            if (value >= start)
            {
                double delta = _deltaTime;

                if (value < delta + start)
                {
                    // Example: width 500, start 0, span 0.25 and value 0.1 give _ox + 200.
                    int result = (int)Math.Round((double)_width * (value - start) / delta + (double)_ox);

                    GC.KeepAlive(this);
                    return result;
                }
            }

            GC.KeepAlive(this);
            return -1;
        }

        void DrawMajorTicks(Graphics g, Pen pen, Brush brush, Font font, float guard)
        {
            float x;

            string format = GetLabelFormat(_startTime, _deltaTime);
            double tick = _anchor;

            if (tick < _startTime + _deltaTime)
            {
                do
                {
                    x = Value2Pixel(tick);

                    // guard is the right limit; ticks at or left of _ox, such as an anchor before
                    // the start, are not drawn.
                    if ((double)x > (double)_ox && (double)x < (double)guard)
                    {
                        float top = _oy;
                        g.DrawLine(pen, x, top, x, top + 5f);

                        double value = tick;

                        if (_ms)
                        {
                            value *= 1000.0;
                        }

                        string s = string.Format(format, value);
                        SizeF sizeF = g.MeasureString(s, font);
                        float y = _oy + 5f;
                        // The label is centred on its tick and drawn only when it fits wholly
                        // between _ox and guard, so edge labels are dropped rather than clipped.
                        x = 0.5f * (0f - sizeF.Width) + x;

                        if ((double)x > (double)_ox && (double)sizeF.Width + (double)x < (double)guard)
                        {
                            g.DrawString(s, font, brush, x, y);
                        }
                    }

                    tick = _majorStepSize + tick;
                }
                while (tick < _startTime + _deltaTime);
            }
        }

        void DrawMinorTicks(Graphics g, Pen pen, float guard)
        {
            double tick = _anchor;

            if (tick < _deltaTime + _startTime)
            {
                do
                {
                    // Minor ticks share the anchor and end test of the major ones but are shorter
                    // and carry no labels.
                    float x = Value2Pixel(tick);

                    if ((double)x > (double)_ox && (double)x < (double)guard)
                    {
                        float top = _oy;
                        g.DrawLine(pen, x, top, x, top + 3f);
                    }

                    tick = _minorStepSize + tick;
                }
                while (tick < _deltaTime + _startTime);
            }
        }

        string GetLabelFormat(double start, double delta)
        {
            if (_ms)
            {
                delta = 1000.0 * delta;
            }

            // Decimals follow the span in the shown unit. A 250 ms span gives "{0:0}", a 3 s span
            // gives log10(3) - 1 = -0.52, hence one decimal, and a 0.05 s span gives three
            // decimals.
            double minimum = Math.Log10(delta) - 1.0;
            string format;

            if (minimum > 0.0)
            {
                format = "{0:0}";
            }
            else
            {
                int digits = Math.Max(1, (int)Math.Ceiling(0.0 - minimum));
                format = "{0:0." + new string('0', digits) + "}";
            }

            GC.KeepAlive(this);
            return format;
        }

        void SelectUnit()
        {
            string unit;

            double delta = _deltaTime;
            // Milliseconds are used only when both the span and the end time are under 2 s:
            // 0.5..1.5 s shows ms, 1.5..2.5 s shows s.
            byte ms = ((!(_startTime + delta < 2.0)) || !(delta < 2.0)) ? ((byte)0) : ((byte)1);

            _ms = (byte)(ms != 0 ? 1 : 0) != 0;

            if (ms != 0)
            {
                unit = "[ms]";
            }
            else
            {
                unit = "[s]";
            }

            _unit = unit;
        }
        public override void DrawGrid(System.Drawing.Graphics g, ValueType bounds)
        {
            DrawGrid(g, bounds, Majors());
        }

        public override void DrawAxis(System.Drawing.Graphics g, ValueType bounds)
        {
            // The unit is chosen before ticking because DrawMajorTicks and GetLabelFormat both
            // read _ms.
            SelectUnit();
            DrawAxis(g, bounds, (pen, brush, font, guard) =>
            {
                DrawMajorTicks(g, pen, brush, font, guard);
                DrawMinorTicks(g, pen, guard);
            });
        }

        /// <summary>
        /// Yields the same sequence as DrawMajorTicks, lazily, for the grid lines.
        /// </summary>
        System.Collections.Generic.IEnumerable<double> Majors()
        {
            for (double tick = _anchor; tick < _startTime + _deltaTime; tick += _majorStepSize)
                yield return tick;
        }
    }
}
