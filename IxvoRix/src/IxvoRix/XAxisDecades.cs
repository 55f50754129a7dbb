/*
 * Maps frequencies in Hz to x pixels on a base-10 logarithmic axis and draws its ticks, labels and
 * grid. Calculate must run first: it turns the view's sample range into the start and end
 * frequencies, the first decade and the step sizes, and later calls read those fields. Value2Pixel
 * reverses the mapping that GetLogSample applies, so both share _c. The major-tick loop, the
 * minor-tick loop and Majors all step a multiplier through each decade in the same way, so grid
 * lines match the labelled ticks.
 */
using System;

namespace IxvoRix
{
    /// <summary>
    /// Frequency axis spaced by decades, with ticks stepping through multiples 1 to 9 of each power
    /// of ten.
    /// </summary>
    public class XAxisDecades : XAxis
    {
        /// <summary>
        /// Log scale factor that Calculate sets. With LogBase 10 it equals ProcCount /
        /// log10(ProcCount), so sample ProcCount maps back to bin ProcCount. For example, ProcCount
        /// 1024 gives about 340.2.
        /// </summary>
        private double _c;

        private double _startFreq;

        private double _finalFreq;

        /// <summary>
        /// Power of ten just below _startFreq, stored as a whole number. Every tick loop starts
        /// from this decade.
        /// </summary>
        private double _startMag;

        /// <summary>
        /// Number of decade boundaries the view crosses. It picks the major step below.
        /// </summary>
        private double _deltaMag;

        public XAxisDecades()
        {
            ScaleType = XAxisScaleType.Decades;
            _unit = "[Hz]";
            LogBase = 10.0;
        }
        public override void Calculate()
        {
            double delta;

            double endMag;
            double majorStepSize;
            double Value;

            double LN10;
            LN10 = Math.Log10(LogBase) * ProcCount;
            _c = LN10 / Math.Log10(ProcCount);

            double samplingRate;
            samplingRate = (double)SampleRate;
            // Bin width in Hz. Example: 44100 Hz with ProcCount 2048 gives about 10.77 Hz.
            delta = samplingRate / (ProcCount * 2.0);

            double deltaFreq;
            double temp;
            int d;

            if (ViewStartSample != 0)
            {
                temp = GetLogSample(ViewStartSample);
                deltaFreq = temp * delta;
                GC.KeepAlive(this);
            }
            else
            {
                deltaFreq = delta;
            }
            _startFreq = deltaFreq;

            // Index of the last visible sample, so _finalFreq is the frequency at the right edge.
            d = ViewStartSample - 1;
            var ss = GetLogSample(ViewSampleCount + d);
            double endSamp;
            endSamp = ss;
            _finalFreq = endSamp * delta;
            // Example: _startFreq 23.4 and _finalFreq 22050 give magnitudes 1 and 4, so _deltaMag
            // is 3 and the major step is 10.
            _startMag = (int)Math.Floor(Math.Log10(_startFreq));
            endMag = (int)Math.Floor(Math.Log10(_finalFreq));
            _deltaMag = endMag - _startMag;

            // A view that stays inside one decade and spans less than a factor of two needs 0.1
            // steps to show any ticks.
            if (_deltaMag == 0 && (_finalFreq / _startFreq) < 2)
            {
                majorStepSize = 0.1;
            }
            else
            {
                // More than two decades only get major ticks at each power of ten; otherwise at
                // every integer multiple.
                if (_deltaMag > 2)
                {
                    Value = 10.0;
                }
                else
                {
                    Value = 1.0;
                }

                majorStepSize = Value;
            }

            _majorStepSize = majorStepSize;
            // Minor ticks always fall ten times as often as major ticks. Major step 10 gives minor
            // step 1, one minor tick at each integer multiple.
            _minorStepSize = majorStepSize / 10.0;
        }

        public override int Value2Pixel(double value)
        {
            if (value >= _startFreq && value <= _finalFreq)
            {
                double ox;
                double wLogSamp, LogSamp;
                double sampOff, s;
                // Turns Hz into a bin index and then into a log sample, the reverse of
                // GetLogSample. Dividing by log10(LogBase) has no effect while LogBase is 10.
                ox = ProcCount * (value * 2.0);
                wLogSamp = ox / SampleRate;
                s = Math.Log10(wLogSamp) * _c;
                wLogSamp = s / Math.Log10(LogBase);
                GC.KeepAlive(this);
                sampOff = wLogSamp - ViewStartSample;
                // The pixel offset is proportional to the sample's position inside the visible
                // sample window.
                LogSamp = _width * sampOff;
                ox = LogSamp / ViewSampleCount;

                // The cast truncates instead of rounding, so a tick can land up to one pixel left.
                return (int)(_ox + ox);
            }
            return -1;
        }

        protected virtual void DrawMajorTicks(System.Drawing.Graphics g, System.Drawing.Pen pen, System.Drawing.Brush brush, System.Drawing.Font font, float guard)
        {
            float p;
            double oValue;
            double Value;

            oValue = 1;
            // Starts at the decade power, which can lie below _startFreq. Value2Pixel returns -1
            // for such values, so no tick is drawn there.
            Value = Math.Pow(10, _startMag);

            double value;
            value = Value;
            if (value <= _finalFreq)
            {
                do
                {

                    p = Value2Pixel(value);
                    if (p > _ox && p < guard)
                    {
                        string text;
                        float py = _oy;
                        g.DrawLine(pen, p, py, p, py + 5);
                        text = FormatLabel(value, Value);
                        float tx;
                        var size = g.MeasureString(text, font);
                        // Places the label just below the 5-pixel tick line.
                        tx = _oy + 5;
                        // Centres the label under its tick.
                        p -= (float)(size.Width * 0.5);

                        // Do not draw off axes and over ghosting margin
                        if (p > _ox && (size.Width + p) < guard)
                        {
                            g.DrawString(text, font, brush, p, tx);
                        }
                    }

                    // oValue runs from 1 up to under 10 inside a decade; reaching 10 resets it to
                    // 1 in the next decade, so 10 itself is drawn as 1 times the new power.
                    oValue = _majorStepSize + oValue;
                    if (oValue >= 10.0)
                    {
                        oValue = 1.0;
                        Value *= 10.0;
                    }
                    // Example with major step 1 from 100: 100, 200 … 900, then the reset gives
                    // 1000. With step 10, every step resets, giving 100, 1000, 10000.
                    value = Value * oValue;
                } while (value <= _finalFreq);
            }
        }

        protected virtual void DrawMinorTicks(System.Drawing.Graphics g, System.Drawing.Pen pen, float guard)
        {
            double oValue = 1.0;
            double value;

            double Value = Math.Pow(10.0, _startMag);
            value = Value;
            if (value < _finalFreq)
            {
                do
                {
                    float p;

                    p = Value2Pixel(value);
                    if (p > _ox && p < guard)
                    {
                        float py;
                        py = _oy;
                        g.DrawLine(pen, p, py, p, py + 3);
                    }

                    // A minor step of 0.1 adds in floating point, so the reset at 10 may land one
                    // step late.
                    oValue = _minorStepSize + oValue;
                    if (oValue >= 10)
                    {
                        oValue = 1;
                        Value *= 10.0;
                    }
                    value = Value * oValue;
                } while (value < _finalFreq);
            }
        }

        /// <summary>
        /// The label form depends on the decade power, not on the value. With power 1000, value
        /// 2000 prints as "2k". With power 100, value 900 prints as "900".
        /// </summary>
        protected virtual string FormatLabel(double value, double magnitude)
        {
            if (magnitude < 1000)
            {
                {
                    var a1 = string.Format("{0}", value);
                    GC.KeepAlive(this);
                    return a1;
                }
            }
            else
            {
                {
                    var b2 = string.Format("{0}k", value / 1000);
                    GC.KeepAlive(this);
                    return b2;
                }
            }
        }

        /// <summary>
        /// Converts a view sample index back to a bin index on the log scale, rounding to whole
        /// bins.
        /// </summary>
        protected virtual int GetLogSample(int sample)
        {
            // Example with _c about 340.2: sample 680 gives 10^1.9988, about 99.7, which rounds to
            // bin 100.
            var t = (int)Math.Round(Math.Pow(LogBase, sample / _c));
            GC.KeepAlive(this);
            return t;

        }
        public override void DrawGrid(System.Drawing.Graphics g, ValueType bounds)
        {
            // Majors repeats the major-tick stepping, so grid lines fall on the labelled ticks.
            DrawGrid(g, bounds, Majors());
        }

        public override void DrawAxis(System.Drawing.Graphics g, ValueType bounds)
        {
            // The callback draws the major ticks first and the minor ticks over them.
            DrawAxis(g, bounds, (pen, brush, font, guard) =>
            {
                DrawMajorTicks(g, pen, brush, font, guard);
                DrawMinorTicks(g, pen, guard);
            });
        }

        /// <summary>
        /// The major tick values as DrawMajorTicks steps them through each decade.
        /// </summary>
        private System.Collections.Generic.IEnumerable<double> Majors()
        {
            // As an iterator, this reads _startMag, _finalFreq and _majorStepSize only while it is
            // enumerated, so Calculate must have run by then.
            double oValue = 1.0;
            double Value = Math.Pow(10, _startMag);
            for (double value = Value; value <= _finalFreq; value = Value * oValue)
            {
                yield return value;
                oValue = _majorStepSize + oValue;
                if (oValue >= 10.0)
                {
                    oValue = 1.0;
                    Value *= 10.0;
                }
            }
        }
    }
}
