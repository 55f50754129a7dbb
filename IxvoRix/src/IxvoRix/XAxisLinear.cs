/*
 * Lays out a linear frequency axis in hertz for the spectrum views. Calculate must run first: it
 * turns the view's bin range into a start frequency and a span, then derives tick steps and an
 * anchor from the _ranges, _majors and _minors tables. Value2Pixel, the tick drawers and Majors
 * all work from these fields. DrawAxis and DrawGrid hand them to the base drawing routines.
 */
using System;
using System.Linq;

namespace IxvoRix
{
    public class XAxisLinear : XAxis
    {
        private double _startFreq;

        private double _deltaFreq;

        public XAxisLinear()
        {
            ScaleType = XAxisScaleType.FreqLinear;
            _unit = "[Hz]";
        }

        public override void Calculate()
        {
            int index;
            double majorStepSize;
            double stepSize;
            double majorStepSizeMultiple;
            double delta;
            double coarseStepSize;
            double samplingRate;

            double minorStepSize;

            samplingRate = (double)SampleRate;
            // delta is hertz per bin: 48000 Hz over 1024 bins gives 23.4375 Hz, so 200 visible
            // bins span 4687.5 Hz.
            delta = samplingRate / (ProcCount * 2.0);

            _startFreq = ViewStartSample * delta;

            _deltaFreq = ViewSampleCount * delta;

           // For a 4687.5 Hz span the decade is 1000, and the table index below becomes 4.
           coarseStepSize = Math.Pow(10.0, Math.Floor(Math.Log10(_deltaFreq)));

            // Selects an index into a range of values depending on the ratio of frequency delta to coarse step size.
            index = (int)(_deltaFreq / coarseStepSize);

            // Makes sure that the value range index does not exceed bounds.
            index = Math.Min(Math.Max(index, 0), _ranges.GetUpperBound(0));

            // The major step is a table multiple of the decade divided by a table count, and each
            // major step is split into _minors[index] minor steps.
            majorStepSizeMultiple = _ranges[index] * coarseStepSize;

            _majorStepSize = majorStepSizeMultiple / _majors[index];

            minorStepSize = _minors[index];

            majorStepSize = _majorStepSize;

            stepSize = majorStepSize / (double)minorStepSize;

            _minorStepSize = stepSize;

            // The anchor is the last major step at or below the start frequency, so ticks begin at
            // or just left of the view.
            _anchor = Math.Floor(_startFreq / majorStepSize) * _majorStepSize;
        }

        public override int Value2Pixel(double value)
        {
            double start;
            start = _startFreq;

            // Values inside [start, start+span) map linearly onto the width: start 0, span 1000,
            // width 500 and value 250 give _ox + 125. Any other value returns -1.
            if (value >= start)
            {
                double delta;
                delta = _deltaFreq;
                if (value < start + delta)
                {
                    {
                        int p;
                        p = (int)Math.Round((_width * (value - start) / delta) + _ox);
                        GC.KeepAlive(this);
                        return p;
                    }
                }
            }

            GC.KeepAlive(this);
            return -1;
        }

        protected virtual void DrawMajorTicks(System.Drawing.Graphics g, System.Drawing.Pen pen, System.Drawing.Brush brush, System.Drawing.Font font, float guard)
        {
            float p;
            double value;
            string text;
            float py;
            float tx;


            var format = GetLabelFormat(_deltaFreq);
            value = _anchor;

            if (value < _startFreq + _deltaFreq)
            {
                do
                {

                    p = Value2Pixel(value);
                    // Ticks reach 5 pixels below _oy, and labels are centred on them and dropped
                    // if they would cross _ox or the guard.
                    if (p > _ox && p < guard)
                    {
                        py = _oy;
                        g.DrawLine(pen, p, py, p, py + 5);
                        text = string.Format(format, value);
                        var size = g.MeasureString(text, font);
                        tx = _oy + 5;
                        p -= (float)(size.Width * 0.5);

                        //Do not draw off axes and over ghosting margin

                        if (p > _ox && (size.Width + p) < guard)
                        {
                            g.DrawString(text, font, brush, p, tx);
                        }
                    }
                    value = _majorStepSize + value;
                } while (value < _startFreq + _deltaFreq);
            }
        }

        protected virtual void DrawMinorTicks(System.Drawing.Graphics g, System.Drawing.Pen pen, float guard)
        {
            double value;
            value = _anchor;
            if (value < _deltaFreq + _startFreq)
            {
                do
                {
                    float p;
                    p = Value2Pixel(value);
                    // Minor ticks are 3 pixels long and are tested against 0 rather than against
                    // _ox.
                    if (p > 0 && p < guard)
                    {
                        float py;
                        py = _oy;
                        g.DrawLine(pen, p, py, p, py + 3);
                    }
                    value = _minorStepSize + value;
                } while (value < _deltaFreq + _startFreq);
            }
        }
        protected virtual string GetLabelFormat(double delta)
        {
            string format = "{0}";

            // Spans of 10 or less get decimals: 0.5 gives log10 -0.30 and v -1.30, so two places,
            // {0:0.00}, while a span of 10 gives one place. Larger or non-positive spans keep {0}.
            if (delta > 0)
            {
                double v = Math.Log10(delta) - 1;

                if (v <= 0)
                {
                    v = Math.Max(1, Math.Ceiling(-v));
                    format = "{0:0." + new string('0', (int)v) + "}";
                }
            }
            GC.KeepAlive(this);
            return format;
        }
        public override void DrawGrid(System.Drawing.Graphics g, ValueType bounds)
        {
            DrawGrid(g, bounds, Majors());
        }

        public override void DrawAxis(System.Drawing.Graphics g, ValueType bounds)
        {
            DrawAxis(g, bounds, (pen, brush, font, guard) =>
            {
                DrawMajorTicks(g, pen, brush, font, guard);
                DrawMinorTicks(g, pen, guard);
            });
        }

        private System.Collections.Generic.IEnumerable<double> Majors()
        {
            // Yields the same values that DrawMajorTicks steps through, for the grid lines.
            for (double value = _anchor; value < _startFreq + _deltaFreq; value += _majorStepSize)
                yield return value;
        }
    }
}
