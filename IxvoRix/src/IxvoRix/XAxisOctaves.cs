/*
 * Lays out a logarithmic frequency axis in base-ten octaves, with LogBase 10^0.3 and ticks taken
 * from the 80-per-decade _R80 table. Calculate must run first: it sets _c as the spectrum view
 * does, converts the first and last visible indices into start and final frequencies, and picks
 * major and minor steps counted in table entries. Value2Pixel inverts GetLogSample. The tick
 * drawers and Majors walk _R80 from the start decade and move to the next decade whenever the
 * entry index passes 80.
 */
using System;
using System.Linq;

namespace IxvoRix
{
    public class XAxisOctaves : XAxis
    {
        /// <summary>
        /// Same factor as the spectrum view's _c, under which index i maps to bin LogBase^(i/_c).
        /// </summary>
        private double _c;

        private double _startFreq;

        private double _finalFreq;

        private int _startMag;

        public XAxisOctaves()
        {
            ScaleType = XAxisScaleType.Octaves;
            _unit = "[Hz]";
            LogBase = Math.Pow(10, 0.3);
            GC.KeepAlive(this);
        }


        public override void Calculate()
        {
            int startMag, endMag;

            // Steps.
            int index, indexStep, magnitudeStep;

            double delta;
            double deltaFreq;
            int endSamp;

            int d;
            double LN10;

            LN10 = Math.Log10(LogBase) * ProcCount;
            _c = LN10 / Math.Log10(ProcCount);

            double samplingRate;

            samplingRate = (double)SampleRate;
            delta = samplingRate / (ProcCount * 2.0);

            // Index 0 starts at one bin's width instead of 0 Hz, which keeps Log10 of the start
            // frequency finite.
            if (ViewStartSample != 0)
            {
                deltaFreq = GetLogSample(ViewStartSample) * delta;
            }
            else
            {
                deltaFreq = delta;
            }

            _startFreq = deltaFreq;
            d = ViewStartSample - 1;

            endSamp = d;
            // The last visible index is ViewStartSample + ViewSampleCount - 1.
            _finalFreq = GetLogSample(ViewSampleCount + endSamp) * delta;

            // Magnitudes are logarithmic values, so
            // it is only necessary to get the difference.
            _startMag = (int)Math.Floor(Math.Log10(_startFreq));
            endMag = (int)Math.Floor(Math.Log10(_finalFreq));
            startMag = _startMag;
            magnitudeStep = endMag - startMag;

            // The span is counted in _R80 entries, 80 per decade, across the decades between the
            // two frequencies.
            index = R80Index(_startFreq / Math.Pow(10.0, startMag)) - 1;
            indexStep = ((R80Index(_finalFreq / Math.Pow(10.0, endMag)) + (magnitudeStep * 80)) - index);
            // Rounds the major step up to a power of 2.
            indexStep /= 10;

            // A span of 100 entries gives 10, and log2 10 = 3.32 rounds up to 16. A span of 170 or
            // more rounds to 32 or more and is capped at a major step of 24 entries with minors of
            // 8. Otherwise minor steps are half the major step, at least 1.
            indexStep = 1 << (int)Math.Ceiling(Math.Log(indexStep) / Math.Log(2));

            if (indexStep >= 24)
            {
                _majorStepSize = 24;
                _minorStepSize = 8;
            }
            else
            {
                _majorStepSize = indexStep;
                _minorStepSize = Math.Max(1, indexStep / 2);
            }
            GC.KeepAlive(this);
        }

        public override int Value2Pixel(double value)
        {
            // Inside [start, final], value/delta gives the bin, and the log mapping turns that bin
            // back into an index. The view start is then subtracted and the result is scaled to
            // pixels and truncated. Outside the range -1 is returned.
            if (value >= _startFreq && value <= _finalFreq)
            {
                double ox;
                double wLogSamp;
                double LogSamp;
                double sampOff, s;
                ox = ProcCount * (value * 2.0);
                wLogSamp = ox / SampleRate;
                s = Math.Log10(wLogSamp) * _c;
                wLogSamp = s / Math.Log10(LogBase);
                GC.KeepAlive(this);
                sampOff = wLogSamp - ViewStartSample;
                LogSamp = _width * sampOff;
                ox = LogSamp / ViewSampleCount;
                return (int)(_ox + ox);
            }
            return -1;
        }

        protected virtual void DrawMajorTicks(System.Drawing.Graphics g, System.Drawing.Pen pen, System.Drawing.Brush brush, System.Drawing.Font font, float guard)
        {
            float p;

            // Major ticks start at table entry 16 of the start decade and advance by
            // _majorStepSize entries, wrapping to the next decade at 80.
            int ix = 16;
            double v = Math.Pow(10.0, _startMag);
            double value = XAxis._R80[ix] * v;

            if (value <= _finalFreq)
            {
                do
                {
                    p = Value2Pixel(value);
                    // Ticks and their centred labels are skipped left of _ox and right of the
                    // guard.
                    if (p > _ox && p < guard)
                    {
                        string text;
                        float py = _oy;
                        g.DrawLine(pen, p, py, p, py + 5);
                        text = FormatLabel(value, v);
                        float tx;
                        var size = g.MeasureString(text, font);
                        tx = _oy + 5;
                        p -= (float)(size.Width * 0.5);

                        // Do not draw off axes and over ghosting margin
                        if (p > _ox && (size.Width + p) < guard)
                        {
                            g.DrawString(text, font, brush, p, tx);
                        }
                    }

                    ix = (int)_majorStepSize + ix;
                    if (ix >= 80)
                    {
                        ix -= 80;
                        v *= 10.0;
                    }
                    value = _R80[ix] * v;
                } while (value <= _finalFreq);
            }


        }

        protected virtual void DrawMinorTicks(System.Drawing.Graphics g, System.Drawing.Pen pen, float guard)
        {
            int ix = 0;
            int p;
            // Minor ticks begin at the decade value itself and step by _minorStepSize entries.
            double v = Math.Pow(10.0, _startMag);
            double value = v;

            if (value < _finalFreq)
            {
                do
                {
                    p = (int)Value2Pixel(value);
                    if (p > _ox && p < guard)
                    {
                        float py = _oy;
                        g.DrawLine(pen, p, py, p, py + 3);
                    }
                    ix = (int)_minorStepSize + ix;
                    if (ix >= 80)
                    {
                        ix -= 80;
                        v *= 10.0;
                    }
                    value = XAxis._R80[ix] * v;
                } while (value < _finalFreq);
            }
        }

        protected virtual string FormatLabel(double value, double magnitude)
        {
            // Decades from 1000 up print in kilohertz, so 2000 in the 1000 decade gives 2k, while
            // lower decades print the plain value.
            if (magnitude < 1000)
            {
                {
                    var a1 = string.Format("{0:G10}", value);
                    GC.KeepAlive(this);
                    return a1;
                }
            }
            else
            {
                {
                    var b2 = string.Format("{0:G10}k", value / 1000);
                    GC.KeepAlive(this);
                    return b2;
                }
            }
        }

        protected virtual int GetLogSample(int sample)
        {
            // With ProcCount 256, _c is 31.9, and index 128 maps to bin 16.
            var t = (int)Math.Round(Math.Pow(LogBase, sample / _c));
            GC.KeepAlive(this);
            return t;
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

        /// <summary>
        /// The major tick values as DrawMajorTicks steps them through the R80 table.
        /// </summary>
        private System.Collections.Generic.IEnumerable<double> Majors()
        {
            // Mirrors DrawMajorTicks so that grid lines and major ticks coincide.
            int ix = 16;
            double v = Math.Pow(10.0, _startMag);
            for (double value = _R80[ix] * v; value <= _finalFreq; value = _R80[ix] * v)
            {
                yield return value;
                ix = (int)_majorStepSize + ix;
                if (ix >= 80)
                {
                    ix -= 80;
                    v *= 10.0;
                }
            }
        }
    }
}
