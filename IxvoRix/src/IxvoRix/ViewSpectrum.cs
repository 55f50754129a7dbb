/*
 * Computes and shows a magnitude spectrum per channel, and the phase view builds on it. Process
 * windows and transforms the samples into ProcCount bins of _data, then smooths them and, on a log
 * y-axis, converts them. CalculateScale sets _c and the y-limits. Index2Sample uses _c to turn a
 * view index into a bin, so CalculateScale has to run before any drawing on a logarithmic x-axis.
 */
using System;
using System.Linq;

namespace IxvoRix
{
    public class ViewSpectrum : ViewHandler
    {
        /// <summary>
        /// Scale factor for the log index mapping, set by CalculateScale, under which index i maps
        /// to bin LogBase^(i/_c).
        /// </summary>
        protected double _c;

        public ViewSpectrum(IntPtr afile) : base(afile)
        {

            // index1 becomes true only after setup succeeds; otherwise the finally block releases
            // the base resources.
            bool index1;

            index1 = false;
            try
            {
                View = ViewType.Spectrum;

                TimeDomain = false;

                _xAxis = new XAxisLinear();

                YAxisScale = YAxis.YAxisScaleType.LogMaxOffset;

                index1 = true;
            }
            finally
            {
                if (!index1)
                {
                    base.Dispose(true);
                }
            }
        }

        public override int Pixel2Sample(int pixel)
        {
            double doff;
            // Pixel 100 of 400, with 200 visible samples starting at 10, gives 10 + 50 = 60. The
            // product is formed in double so it cannot overflow int.
            double tx = (double)ViewSampleCount * pixel;
            doff = tx / _width;

            {
                int t;
                t = (int)Math.Round(ViewStartSample + doff);

                GC.KeepAlive(this);
                return t;
            }
        }

        protected override void CalculateScale()
        {
            CalculateOffset();

            double LN10;
            // Example: ProcCount 256 and LogBase 10^0.3 give _c = 76.8 / 2.408 = 31.9, so the
            // middle index 128 maps to bin 10^1.204 = 16.
            LN10 = Math.Log10(_xAxis.LogBase) * ProcCount;
            _c = LN10 / Math.Log10(ProcCount);

            // If auto scaling is enabled the scaling will be always recalculated.
            // Instead, the default scaling tries to stay table with constant Ymax and Ymin.
            if (AutoScale)
            {
                int index;
                int index1;
                int index2;


                {
                    double max;
                    short i;
                    double value;
                    short chCount;

                    double temp;
                    double range;
                    index = Index2Sample(ViewStartSample);
                    index1 = ViewStartSample - 1;
                    index2 = Index2Sample(ViewSampleCount + index1);
                    FindMinMax(index, index2 - index + 1);
                    // Magnitudes are compared as signed values, and the highest maximum of any
                    // channel is kept.
                    max = _max[0];

                    i = 1;
                    chCount = _channels;
                    if (i < chCount)
                    {
                        do
                        {
                            value = _max[i];

                            if (max > value)
                            {
                                temp = max;
                            }
                            else
                            {
                                temp = value;
                            }
                            max = temp;

                            i += 1;
                        } while (i < chCount);
                    }

                    if (HasLogYAxis == true)
                    {
                        // A peak at or below float.MinValue counts as 0. The top sits a tenth of
                        // DbRange above the peak and the bottom sits DbRange below it, so a peak
                        // of -6 with DbRange 60 gives Ymax 0 and Ymin -66.
                        if (max <= float.MinValue)
                        {
                            range = 0;
                        }
                        else
                        {
                            range = max;
                        }

                        Ymax = DbRange * 10.0 / 100.0 + range;
                        Ymin = range - DbRange;
                    }
                    else
                    {
                        // Linear magnitudes start at zero with 10% headroom above the peak.
                        Ymax = max * 1.1;
                        Ymin = 0;

                    }
                }

            }
            double v;
            v = Math.Max(1.401298464324817E-45, Math.Abs(Ymax - Ymin));
            _scale = _height / v;
        }

        protected virtual void DrawSamples(System.Drawing.Graphics g, System.Drawing.Point[] points, System.Drawing.Color color, int size)
        {
            int i;
            int k;

            System.Drawing.Pen pen;
            System.Drawing.Brush brush = new System.Drawing.SolidBrush(color);

            // Each of the first ViewSampleCount points gets a size-by-size square centred on it,
            // so points must hold at least that many entries. A cardinal spline through all the
            // points is drawn afterwards.
            k = size / 2;
            i = 0;
            if (0 < ViewSampleCount)
            {
                do
                {
                    g.FillRectangle(brush, points[i].X - k, points[i].Y - k, size, size);
                    i += 1;
                } while (i < ViewSampleCount);
            }

            pen = new System.Drawing.Pen(TraceColor);
            g.DrawCurve(pen, points);
            GC.KeepAlive(this);
        }

        protected int Index2Sample(double index)
        {
            // Linear axes use the index itself as the bin; the log branch needs _c already set by
            // CalculateScale.
            if (XAxisScale == XAxis.XAxisScaleType.FreqLinear)
            {
                {
                    var t = (int)Math.Round(index);
                    GC.KeepAlive(this);
                    return t;
                }
            }
            else
            {
                {
                    var z = (int)Math.Round(Math.Pow(_xAxis.LogBase, index / _c));
                    GC.KeepAlive(this);
                    return z;
                }
            }
        }
        /// <summary>
        /// Magnitude spectrum of the processed range of each channel: FftWindow over the samples,
        /// zeros up to 2^logN (the largest power of two in the file), ProcCount = 2^(logN-1) bins,
        /// then 1/Smoothing-octave smoothing and, on a log axis, dB.
        /// </summary>
        public override unsafe short Process()
        {
            int samples = *(int*)((byte*)_wave + 276);
            if (samples == 0)
                return 0;
            int logN = Module1.FloorLog2((uint)samples);
            ProcCount = Math.Max(1, 1 << (logN - 1));
            // Zero means the whole file, and the count is clipped to the samples after
            // ProcSampleStart.
            ProcSampleCount = Math.Min(ProcSampleCount == 0 ? samples : ProcSampleCount, samples - ProcSampleStart);
            short result = AllocateBuffers(ProcCount);
            if (result != 0)
                return result;
            int n = 1 << logN;
            double* buffer = (double*)Module1.newArray((uint)(n * sizeof(double)));
            for (short channel = 0; channel < _channels; channel++)
            {
                // The window covers only the count that LoadSamples reports, not the full
                // transform length.
                int count = LoadSamples(channel, buffer, n);
                Module1.WindowSamples(buffer, (uint)count, FftWindow);
                Module1.fht_spectrum(buffer, (uint)logN);
                // The second half of the n transform outputs is dropped.
                for (int i = 0; i < ProcCount; i++)
                    _data[channel][i] = buffer[i];
            }
            Module1.deleteArray(buffer);
            // Smoothing runs on the linear magnitudes, before SquareSamples and Logify.
            if (Smoothing > 0)
                Smooth();
            if (HasLogYAxis)
            {
                SquareSamples();
                Logify();
            }
            SetUnits();
            return 0;
        }

        /// <summary>
        /// Each bin becomes the mean of the bins within 1/Smoothing octave around it (base-ten
        /// octaves, as the bands).
        /// </summary>
        protected unsafe void Smooth()
        {
            // border is the ratio from a bin to its window edge, so Smoothing 3 gives 10^0.05 =
            // 1.122.
            double border = Math.Pow(10.0, 0.3 / (2.0 * Smoothing));
            double* sums = (double*)Module1.newArray((uint)((ProcCount + 1) * sizeof(double)));
            for (short channel = 0; channel < _channels; channel++)
            {
                double* data = _data[channel];
                sums[0] = 0.0;
                // Prefix sums are taken from the unsmoothed values before the loop below
                // overwrites data, so every mean uses the original bins and costs a single
                // subtraction.
                for (int i = 0; i < ProcCount; i++)
                    sums[i + 1] = sums[i] + data[i];
                // Bin 0 is left alone and excluded from every window. For example, bin 100 with
                // border 1.122 averages bins 89 to 112, which is 24 bins, and the upper end is
                // capped at the last bin.
                for (int i = 1; i < ProcCount; i++)
                {
                    int first = Math.Max(1, (int)Math.Round(i / border));
                    int last = Math.Max(first, Math.Min(ProcCount - 1, (int)Math.Round(i * border)));
                    data[i] = (sums[last + 1] - sums[first]) / (last - first + 1);
                }
            }
            Module1.deleteArray(sums);
        }

        /// <summary>
        /// DrawValues receives Index2Sample as the mapping from view index to bin.
        /// </summary>
        public override void DrawTrace(System.Drawing.Graphics g, short channel) { DrawValues(g, channel, j => Index2Sample(j)); }
    }
}
