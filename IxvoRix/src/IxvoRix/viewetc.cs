/*
 * Builds an energy-time view. Process loads and band-filters the samples and shapes them with the
 * chosen ETC filter. It then converts them to a log scale, unless the Y axis is linear, in which
 * case it pins Ymin to zero. CalculateScale first sets each axis's offset, then auto-ranges either
 * by a dB window under the peak or from zero to 110% of the peak, and ZoomY follows the same
 * log/linear split. SetUnits labels values as squared header units, with dB forms on log axes.
 */
using System;

namespace IxvoRix
{
    public partial class ViewEtc : ViewHandler
    {
        public ViewEtc(IntPtr afile) : base(afile)
        {
            // If any setup step throws, flag stays false and the finally block frees the base's
            // buffers before the exception propagates.
            bool flag = false;
            try
            {
                View = ViewType.Etc;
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
            ProcCount = *(int*)((byte*)_wave + 276);
            short result = AllocateBuffers(ProcCount);
            if (result != 0)
            {
                return result;
            }
            TimeReverseFilter();
            // Exactly one shaping step runs for the five listed values: None squares the samples,
            // and each other case calls its own filter on the band-filtered buffers.
            switch (EtcFilter)
            {
                case EtcFilterType.None:
                    SquareSamples();
                    break;
                case EtcFilterType.Auto:
                    AutoFilter();
                    break;
                case EtcFilterType.Hilbert:
                    HilbertFilter();
                    break;
                case EtcFilterType.RmsLin:
                    LinRmsFilter();
                    break;
                case EtcFilterType.RmsExp:
                    ExpRmsFilter();
                    break;
            }
            // Log conversion runs for every scale type except Linear. Linear views keep the shaped
            // values and start the range at zero.
            if (YAxisScale != YAxis.YAxisScaleType.Linear)
            {
                Logify();
            }
            else
            {
                Ymin = 0.0;
            }
            SetUnits();
            return 0;
        }

        public override void ZoomY(float value)
        {
            AutoScale = false;
            if (HasLogYAxis)
            {
                // Log axis: Ymax stays and the range is rescaled. With Ymax 6 and Ymin -60 (range
                // 66), 2 gives Ymin -126 and 0.5 gives -27. A negative factor divides the range
                // instead: -2 gives 6 + 66 / -2 = -27.
                double range = Ymax - Ymin;
                if (value > 0f)
                {
                    Ymin = Ymax - (double)value * range;
                }
                else
                {
                    Ymin = Ymax + range / (double)value;
                }
            }
            else if (value > 0f)
            {
                // Linear axis: Ymin stays; Ymax 1.0 becomes 2.0 with 2 and 0.5 with -2.
                Ymax *= value;
            }
            else
            {
                Ymax /= (double)(-value);
            }
        }

        protected override void CalculateScale()
        {
            // CalculateOffset runs its own FindMinMax over the whole processed range. It therefore
            // has to come before the view-range FindMinMax below, whose _max values the auto-scale
            // reads.
            CalculateOffset();
            if (AutoScale)
            {
                FindMinMax(ViewStartSample, ViewSampleCount);
                double maxValue = _max[0];
                for (short channel = 1; channel < _channels; channel++)
                {
                    maxValue = ((!(maxValue > _max[channel])) ? _max[channel] : maxValue);
                }
                if (HasLogYAxis)
                {
                    Ymax = DbRange * 10.0 / 100.0 + maxValue;
                    Ymin = maxValue - DbRange;
                }
                else
                {
                    // Linear auto-scale: a peak of 0.8 gives Ymax 0.88 and Ymin 0.
                    Ymax = maxValue * 1.1;
                    Ymin = 0.0;
                }
            }
            double range = Math.Max(float.Epsilon, Ymax - Ymin);
            _scale = (double)_height / range;
        }


        protected override unsafe void SetUnits()
        {
            // Uses the same switch on the header's unit selector as the base SetUnits, but with
            // squared unit names.
            int units = *(short*)((byte*)_wave + 3372);
            string unit;
            switch (units)
            {
                case 0:
                    unit = ((!HasLogYAxis) ? "-" : "dB");
                    break;
                case 1:
                    unit = ((!HasLogYAxis) ? "Pa²" : "dB");
                    break;
                case 2:
                    {
                        string text;
                        if (*(short*)((byte*)_wave + 3380) != 0)
                        {
                            // new string(char*) reads UTF-16 characters from offset 3380 up to the
                            // first null character. A name X becomes X² on linear axes and dBX² on
                            // log axes.
                            short* value = (short*)((byte*)_wave + 3380);
                            text = $"{new string((char*)value)}²";
                        }
                        else
                        {
                            text = "V²";
                        }
                        unit = ((!HasLogYAxis) ? text : $"dB{text}");
                        break;
                    }
                default:
                    // An unknown selector clears the unit on every channel.
                    unit = null;
                    break;
            }
            for (short channel = 0; channel < _channels; channel++)
            {
                _yAxis[channel].Unit = unit;
            }
            GC.KeepAlive(this);
        }
        public override void DrawTrace(System.Drawing.Graphics g, short channel) { DrawValues(g, channel, j => j); }
    }
}
