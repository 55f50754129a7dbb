/*
 * Turns each channel into a phase spectrum in degrees on a linear frequency axis, reusing the
 * spectrum view's scaling and drawing. Process sizes the bin count from the file's sample count
 * and allocates buffers. It then calls CalculatePhase, which loads the samples, runs the
 * full-phase and minimum-phase routines as the Phase setting asks and writes degrees into _data.
 * Unwrap and CalculateMinimumPhase work in radians on scratch arrays that CalculatePhase allocates
 * and frees. CalculateScale sets _c, which Index2Sample needs on a logarithmic axis, so it has to
 * run before drawing.
 */
using System;
using System.Linq;

namespace IxvoRix
{
    public class ViewPhase : ViewSpectrum
    {
        public ViewPhase(IntPtr afile) : base(afile)
        {
            // v becomes true only after every setup step has finished, so a throw in any step
            // makes the finally block release the base resources before the exception leaves the
            // constructor.
            bool v;

            v = false;
            try
            {
                View = ViewType.Phase;

                TimeDomain = false;

                _xAxis = new XAxisLinear();

                // Every channel gets a phase y-axis, so its tick spacing follows the degree steps
                // of YAxisPhase.
                short i = 0;
                if (0 < _channels)
                {
                    do
                    {
                        _yAxis[i] = new YAxisPhase();
                        i += 1;
                    } while (i < _channels);
                }

                YAxisScale = YAxis.YAxisScaleType.Linear;

                v = true;
            }
            finally
            {
                if (!v)
                {
                    base.Dispose(true);
                }
            }
        }

        public override unsafe short Process()
        {
            short retVal;
            int t, logN;

            // If the sample count is zero discard processing.
            if (*(int*)((byte*)_wave + 276) != 0)
            {
                // Example: 1000 samples give logN 9, so 512 samples are transformed and ProcCount
                // is 256 bins. With a single sample logN is 0, 1 << -1 wraps to int.MinValue in
                // C#, and Math.Max keeps ProcCount at 1.
                logN = Module1.FloorLog2((uint)*(int*)((byte*)_wave + 276));
                ProcCount = Math.Max(1, 1 << (logN - 1));

                // A ProcSampleCount of zero means the whole file, and any count is then clipped to
                // what lies after ProcSampleStart. For example, 1000 samples, start 200 and a
                // requested 0 give 800.
                if (ProcSampleCount == 0)
                {
                    t = *(int*)((byte*)_wave + 276);
                }
                else
                {
                    t = ProcSampleCount;
                }
                ProcSampleCount = t;
                int v;
                v = *(int*)((byte*)_wave + 276) - ProcSampleStart;
                int count;
                if (ProcSampleCount < v)
                {
                    count = ProcSampleCount;
                }
                else
                {
                    count = *(int*)((byte*)_wave + 276) - ProcSampleStart;
                }
                ProcSampleCount = count;

                // A nonzero allocation code stops processing before any buffer is touched.
                retVal = AllocateBuffers(ProcCount);
                if (retVal != 0)
                {
                    return retVal;
                }

                // The minimum-phase code from CalculatePhase becomes the return value, and
                // SetUnits still runs when that code is nonzero.
                retVal = CalculatePhase(logN);

                SetUnits();
            }
            else
            {
                retVal = 0;
            }

            return retVal;
        }

        protected override void CalculateScale()
        {
            double LN10;
            // _c makes Index2Sample map index ProcCount to bin ProcCount on a log axis, since
            // LogBase^(ProcCount/_c) = ProcCount, while index 0 maps to bin 1.
            LN10 = Math.Log10(_xAxis.LogBase) * ProcCount;
            _c = LN10 / Math.Log10(ProcCount);

            // If auto scaling is enabled the scaling will be always recalculated.
            // Instead, the default scaling tries to stay table with constant Ymax and Ymin.
            if (this.AutoScale)
            {
                int index;
                int index1;
                int index2;


                {
                    double max;
                    short i;
                    double value;
                    double temp;
                    double min;
                    double temp1;

                    // Only the bins behind the visible index range are scanned, and the count
                    // includes both ends.
                    index = Index2Sample(ViewStartSample);
                    index1 = ViewStartSample - 1;
                    index2 = Index2Sample(ViewSampleCount + index1);
                    this.FindMinMax(index, index2 - index + 1);
                    // Phase is signed, so the peak is the largest absolute value of any channel's
                    // minimum or maximum, and the axis is then made symmetric around zero.
                    max = Math.Abs(_max[0]);
                    if (max > Math.Abs(_min[0]))
                    {
                        temp = max;
                    }
                    else
                    {
                        temp = Math.Abs(_min[0]);
                    }
                    max = temp;

                    i = 1;
                    if (i < _channels)
                    {
                        do
                        {
                            if (max > Math.Abs(_max[i]))
                            {
                                temp1 = max;
                            }
                            else
                            {
                                temp1 = Math.Abs(_max[i]);
                            }
                            if (temp1 > Math.Abs(_min[i]))
                            {
                                min = temp1;
                            }
                            else
                            {
                                min = Math.Abs(_min[i]);
                            }
                            max = min;

                            i += 1;
                        } while (i < _channels);
                    }

                    // A flat all-zero trace falls back to a 180 degree peak, giving plus and minus
                    // 198. Otherwise a 170 degree peak, for example, gives Ymax 187 and Ymin -187.
                    if (max <= double.Epsilon)
                    {
                        value = 180;
                    }
                    else
                    {
                        value = max;
                    }

                    this.Ymax = value * 1.1;
                    this.Ymin = -Ymax;
                }
            }

            double v;
            // The span is kept above a tiny positive floor so that _scale never divides by zero
            // when Ymax equals Ymin.
            v = Math.Max(1.401298464324817E-45, Ymax - Ymin);

            this._scale = _height / v;
        }

        protected override void SetUnits()
        {
            {
                short i = 0;
                if (0 < _channels)
                {
                    do
                    {
                        _yAxis[i].Unit = " ° ";
                        i += 1;
                    } while (i < _channels);
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Phase of each channel's processed range in degrees over ProcCount bins: the full phase
        /// (unwrapped with UnwrapPhase), the minimum phase from the magnitude, or the excess phase,
        /// full minus minimum. Returns the minimum-phase code (0 when it succeeds).
        /// </summary>
        protected unsafe short CalculatePhase(int logN)
        {
            // Both scratch arrays hold all 2^logN samples, although only the first ProcCount
            // values are kept per channel, and both are freed after the channel loop.
            int n = 1 << logN;
            short result = 0;
            double* full = (double*)Module1.newArray((uint)(n * sizeof(double)));
            double* minimum = (double*)Module1.newArray((uint)(n * sizeof(double)));
            for (short channel = 0; channel < _channels; channel++)
            {
                LoadSamples(channel, full, n);
                // minimum starts as a copy of the same samples because the full-phase transform
                // overwrites full in place.
                for (int i = 0; i < n; i++)
                    minimum[i] = full[i];
                if (Phase != PhaseType.Minimum)
                {
                    Module1.fht_phase_spectrum(full, (uint)logN);
                    // Unwrapping covers only the ProcCount bins that are kept.
                    if (UnwrapPhase)
                        Unwrap(full, ProcCount);
                }
                // result holds the code of the latest channel's minimum-phase call and stays 0 in
                // Full mode.
                if (Phase != PhaseType.Full)
                    result = CalculateMinimumPhase(minimum, logN);
                double* data = _data[channel];
                for (int i = 0; i < ProcCount; i++)
                {
                    // Radians become degrees here, so pi/2 gives 90 and -pi gives -180.
                    double phase = Phase == PhaseType.Full ? full[i] : Phase == PhaseType.Minimum ? minimum[i] : full[i] - minimum[i];
                    data[i] = phase * 180.0 / Math.PI;
                }
            }
            Module1.deleteArray(full);
            Module1.deleteArray(minimum);
            return result;
        }

        protected virtual unsafe short CalculateMinimumPhase(double* pData, int logN)
        {
            int a, i;

            int t = Math.Max(1, 1 << (logN - 1));
            Module1.fht_spectrum(pData, (uint)logN);

            i = 1;
            if (1 < t)
            {
                do
                {
                    // Bin 0 is skipped. Each other bin gets its natural log, and a bin at or below
                    // float.Epsilon gets the most negative float instead of a log heading to minus
                    // infinity.
                    double value = *(i + pData);
                    if (value > float.Epsilon)
                    {
                        value = Math.Log(value);
                    }
                    else
                    {
                        value = -3.4028234663852886E+38;
                    }
                    *(i + pData) = value;
                    i += 1;
                } while (i < t);
            }

            // The minimum phase is the negated Hilbert transform of the log magnitude, and the
            // order passed is one less than logN, clamped at 0.
            var v = Module1.HilbertTransform(pData, (uint)Math.Max(0, logN - 1));

            // The result is negated only when HilbertTransform returns zero; otherwise its code is returned
            // with data unchanged.
            if (v == 0)
            {
                a = 0;
                if (0 < t)
                {
                    do
                    {
                        *(a + pData) = -(*(a + pData));
                        a += 1;
                    } while (a < t);
                }
            }

            GC.KeepAlive(this);
            return v;
        }

        /// <summary>
        /// Removes 2 pi jumps so neighbouring samples differ by less than pi; the first sample is
        /// brought within plus and minus pi.
        /// </summary>
        protected virtual unsafe void Unwrap(double* signal, int sampleCount)
        {
            *signal -= Math.Round(*signal / (2.0 * Math.PI)) * (2.0 * Math.PI);
            // Once the first sample is brought near zero (7.0 rad rounds to one turn and becomes
            // 0.717), each later sample is compared with its already unwrapped predecessor.
            int i = 1;
            if (1 < sampleCount)
            {
                do
                {
                    var value1 = signal[i];
                    var value2 = value1;
                    var it = signal + i - 1;
                    // A drop of pi or more adds whole turns, at least one per pass. For example,
                    // previous 3.0 and current -3.0 give delta -6.0 and Floor(0.955) = 0, so one
                    // turn is added and 3.283 lies within pi.
                    if (value1 - *it <= -Math.PI)
                    {
                        double t;
                        do
                        {
                            var delta = value2 - *it;
                            var coeff = Math.Floor(delta / (-2.0 * Math.PI));
                            var mult = Math.Max(1.0, coeff) * (2.0 * Math.PI);
                            t = mult + *(i + signal);
                            value2 = t;
                            signal[i] = t;
                        } while (t - *it <= -Math.PI);
                    }
                    // The rise check uses value2, the sample as just adjusted, and subtracts turns
                    // the same way until the step is below pi.
                    if (value2 - *it >= Math.PI)
                    {
                        it = signal + i - 1;
                        double value;
                        do
                        {
                            var delta = value2 - *it;
                            var coeff = Math.Floor(delta / (2.0 * Math.PI));
                            var mult = Math.Max(1.0, coeff) * (2.0 * Math.PI);
                            value = *(i + signal) - mult;
                            value2 = value;
                            signal[i] = value;
                        } while (value - *it >= Math.PI);
                    }

                    i += 1;
                } while (i < sampleCount);
            }
            GC.KeepAlive(this);
        }
    }
}
