/*
 * Builds a decay view over a loaded wave header: the constructor fixes a time X axis and a log Y
 * scale, and Process copies the samples, band-filters them, then runs Decay and ShiftReference
 * before tagging every channel in dB. Auto-scaling anchors the Y range on the largest value across
 * channels, while ZoomY moves only the lower limit.
 */
using System;

namespace IxvoRix
{
    public partial class ViewDecay : ViewHandler
    {
        public ViewDecay(IntPtr afile) : base(afile)
        {
            // flag stays false if any setup step throws, so the finally block frees the base's
            // buffers before the exception leaves the constructor.
            bool flag = false;
            try
            {
                View = ViewType.Decay;
                TimeDomain = true;
                _xAxis = new XAxisTime();
                YAxisScale = YAxis.YAxisScaleType.LogMaxOffset;
                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    base.Dispose(disposing: true);
                }
            }
        }

        public unsafe override short Process()
        {
            // The processed length comes from the header's int at offset 276, the same field
            // AllocateBuffers treats as the file's sample limit.
            ProcCount = *(int*)((byte*)_wave + 276);
            short result = AllocateBuffers(ProcCount);
            if (result != 0)
            {
                return result;
            }
            TimeReverseFilter();
            Decay();
            ShiftReference();
            SetUnits();
            return 0;
        }

        /// <summary>
        /// Ymax stays fixed. A positive factor multiplies Ymin and a negative one divides it by the
        /// magnitude: Ymin -60 becomes -120 with 2 and -30 with -2.
        /// </summary>
        public override void ZoomY(float value)
        {
            AutoScale = false;
            if (value > 0f)
            {
                Ymin *= (double)value;
            }
            else
            {
                Ymin /= (double)(-value);
            }
        }

        protected override void CalculateScale()
        {
            if (AutoScale)
            {
                FindMinMax(ViewStartSample, ViewSampleCount);
                double maxValue = _max[0];
                double minValue = _min[0];
                for (short channel = 1; channel < _channels; channel++)
                {
                    maxValue = ((!(maxValue > _max[channel])) ? _max[channel] : maxValue);
                    minValue = ((!(minValue < _min[channel])) ? _min[channel] : minValue);
                }
                // Example: DbRange 60 and a peak of 0 give Ymax 6 (a tenth of the range above the
                // peak) and Ymin -60.
                Ymax = DbRange * 10.0 / 100.0 + maxValue;
                Ymin = maxValue - DbRange;
            }
            // The floor keeps the divisor positive when Ymax is not above Ymin.
            double range = Math.Max(float.Epsilon, Ymax - Ymin);
            _scale = (double)_height / range;
        }

        protected override void SetUnits()
        {
            for (short channel = 0; channel < _channels; channel++)
            {
                _yAxis[channel].Unit = "dB";
            }
        }
        public override void DrawTrace(System.Drawing.Graphics g, short channel) { DrawValues(g, channel, j => j); }
    }
}
