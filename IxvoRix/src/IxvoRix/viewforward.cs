/*
 * Turns a measurement's samples into a time-domain view. Process copies the file's samples into
 * per-channel buffers, band-filters them, applies Forward, then converts to dB or percent
 * depending on the Y axis scale. CalculateScale fits the Y limits to the visible samples of all
 * channels, and SetUnits labels every axis to match that same scale choice.
 */
using System;

namespace IxvoRix
{
    public partial class ViewForward : ViewHandler
    {
        public ViewForward(IntPtr afile) : base(afile)
        {
            bool flag = false;
            try
            {
                View = ViewType.Forward;
                TimeDomain = true;
                _xAxis = new XAxisTime();
                YAxisScale = YAxis.YAxisScaleType.LinPerc;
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
            // Processes as many samples as the file holds; with a nonzero ProcSampleStart,
            // AllocateBuffers zero-fills the tail past the file end.
            ProcCount = *(int*)((byte*)_wave + 276);
            short result = AllocateBuffers(ProcCount);

            if (result != 0)
            {
                return result;
            }

            // Integration runs on the filtered samples; the result is then either converted to dB
            // or expressed as a percentage, matching the units set afterwards.
            TimeReverseFilter();
            Forward();

            if (HasLogYAxis)
            {
                Logify();
            }
            else
            {
                Percentify();
            }

            SetUnits();
            return 0;
        }

        protected override void CalculateScale()
        {
            if (AutoScale)
            {
                FindMinMax(ViewStartSample, ViewSampleCount);
                double max = _max[0];
                double min = _min[0];

                for (short channel = 1; channel < _channels; channel++)
                {
                    // Takes the largest maximum and smallest minimum over all channels, so every
                    // channel shares one scale.
                    max = ((!(max > _max[channel])) ? _max[channel] : max);
                    min = ((!(min < _min[channel])) ? _min[channel] : min);
                }

                if (HasLogYAxis)
                {
                    Ymax = DbRange * 10.0 / 100.0 + max;
                    Ymin = max - DbRange;
                }
                else
                {
                    // Linear view adds headroom of 10% of the data span above the maximum.
                    Ymax = (max - min) * 10.0 / 100.0 + max;
                    Ymin = min;
                }
            }

            // Floored so that a flat trace, where Ymax equals Ymin, does not divide by zero.
            double range = Math.Max(float.Epsilon, Ymax - Ymin);
            _scale = (double)_height / range;
        }

        protected override void SetUnits()
        {
            string unit = ((!HasLogYAxis) ? "%" : "dB");

            for (short channel = 0; channel < _channels; channel++)
            {
                _yAxis[channel].Unit = unit;
            }
        }
        public override void DrawTrace(System.Drawing.Graphics g, short channel) { DrawValues(g, channel, j => j); }
    }
}
