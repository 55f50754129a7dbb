using System;
using System.Drawing;

namespace IxvoRix
{
    /// <summary>
    /// The processing steps of the energy, integration and spectrum views. Each works in place on
    /// _data[ch][0..ProcCount) of every channel.
    /// </summary>
    public abstract partial class ViewHandler
    {
        /// <summary>
        /// 10 lg of each value (an energy) over the squared dB reference; values at or below zero
        /// go to float.MinValue, below every axis.
        /// </summary>
        protected unsafe void Logify()
        {
            double reference = dBReference();
            double square = reference * reference;
            for (short channel = 0; channel < _channels; channel++)
            {
                double* data = _data[channel];
                for (int i = 0; i < ProcCount; i++)
                    data[i] = data[i] > float.Epsilon ? 10.0 * Math.Log10(data[i] / square) : float.MinValue;
            }
        }

        protected unsafe void SquareSamples()
        {
            for (short channel = 0; channel < _channels; channel++)
            {
                double* data = _data[channel];
                for (int i = 0; i < ProcCount; i++)
                    data[i] *= data[i];
            }
        }

        /// <summary>The Hilbert envelope for a filter band, where the squared samples would ripple at the band's frequency; squared samples otherwise.</summary>
        protected void AutoFilter()
        {
            if (FilterIndex < FilterId.AllPass)
                HilbertFilter();
            else
                SquareSamples();
        }

        /// <summary>
        /// Energy envelope: the squared samples plus the squared Hilbert transform, taken over the
        /// next power of two with zeros after the samples.
        /// </summary>
        protected unsafe void HilbertFilter()
        {
            if (ProcCount <= 0)
                return;
            int logN = Module1.CeilLog2((uint)ProcCount);
            int n = 1 << logN;
            double* buffer = (double*)Module1.newArray((uint)(n * sizeof(double)));
            for (short channel = 0; channel < _channels; channel++)
            {
                double* data = _data[channel];
                for (int i = 0; i < n; i++)
                    buffer[i] = i < ProcCount ? data[i] : 0.0;
                Module1.HilbertTransform(buffer, (uint)logN);
                for (int i = 0; i < ProcCount; i++)
                    data[i] = data[i] * data[i] + buffer[i] * buffer[i];
            }
            Module1.deleteArray(buffer);
        }

        /// <summary>
        /// Mean square over a rectangular window of RmsTime seconds centred on each sample; the
        /// window counts zeros beyond the ends.
        /// </summary>
        protected unsafe void LinRmsFilter()
        {
            int window = Math.Max(1, Module1.RoundToInt(RmsTime * *(int*)((byte*)_wave + 284)));
            double* sums = (double*)Module1.newArray((uint)((ProcCount + 1) * sizeof(double)));
            for (short channel = 0; channel < _channels; channel++)
            {
                double* data = _data[channel];
                sums[0] = 0.0;
                for (int i = 0; i < ProcCount; i++)
                    sums[i + 1] = sums[i] + data[i] * data[i];
                for (int i = 0; i < ProcCount; i++)
                {
                    int first = Math.Max(0, i - window / 2);
                    int end = Math.Min(ProcCount, i - window / 2 + window);
                    data[i] = (sums[end] - sums[first]) / window;
                }
            }
            Module1.deleteArray(sums);
        }

        /// <summary>Exponentially averaged mean square with a time constant of RmsTime seconds.</summary>
        protected unsafe void ExpRmsFilter()
        {
            for (short channel = 0; channel < _channels; channel++)
                Module1.ComputeRunningMeanSquare(_data[channel], ProcCount, *(int*)((byte*)_wave + 284), RmsTime);
        }

        /// <summary>Forward integration: the energy from the first sample up to each sample.</summary>
        protected unsafe void Forward()
        {
            for (short channel = 0; channel < _channels; channel++)
            {
                double* data = _data[channel];
                double sum = 0.0;
                for (int i = 0; i < ProcCount; i++)
                {
                    sum += data[i] * data[i];
                    data[i] = sum;
                }
            }
        }

        /// <summary>
        /// Backward (Schroeder) integration: the energy from each sample to the end. With noise
        /// compensation the channel's noise power (Noise, in sample units) is taken from every
        /// squared sample first.
        /// </summary>
        protected unsafe void Decay()
        {
            for (short channel = 0; channel < _channels; channel++)
            {
                double* data = _data[channel];
                double noise = NoiseCompensation ? _noise[channel] * _conversion[channel] * _conversion[channel] : 0.0;
                double sum = 0.0;
                for (int i = ProcCount - 1; i >= 0; i--)
                {
                    sum += data[i] * data[i] - noise;
                    data[i] = sum;
                }
            }
        }

        /// <summary>
        /// The integrated energy in dB re its largest value, so each decay curve starts at 0 dB;
        /// values at or below zero go to float.MinValue.
        /// </summary>
        protected unsafe void ShiftReference()
        {
            for (short channel = 0; channel < _channels; channel++)
            {
                double* data = _data[channel];
                double reference = 0.0;
                for (int i = 0; i < ProcCount; i++)
                    reference = Math.Max(reference, data[i]);
                for (int i = 0; i < ProcCount; i++)
                    data[i] = data[i] > 0.0 && reference > 0.0 ? 10.0 * Math.Log10(data[i] / reference) : float.MinValue;
            }
        }

        /// <summary>
        /// Copies ProcSampleCount samples of a channel from ProcSampleStart, times the channel's
        /// conversion, into n doubles, with zeros after them; returns the count copied.
        /// </summary>
        protected unsafe int LoadSamples(short channel, double* buffer, int n)
        {
            double* samples = ((double**)((byte*)_wave + 260))[channel] + ProcSampleStart;
            int count = Math.Min(n, ProcSampleCount);
            for (int i = 0; i < n; i++)
                buffer[i] = i < count ? samples[i] * _conversion[channel] : 0.0;
            return count;
        }
        /// <summary>
        /// Draws a channel's values over the visible range: a line through every value when there
        /// is a pixel or more per value (with markers when zoomed in), else one vertical stroke per
        /// pixel column from the column's lowest to its highest value. index maps a view position
        /// to an index into _data.
        /// </summary>
        protected unsafe void DrawValues(Graphics g, short channel, Func<int, int> index)
        {
            int count = ViewSampleCount;
            if (count <= 0 || _width <= 0 || ProcCount <= 0)
                return;
            double* data = _data[channel];
            Func<int, double> value = j => data[Math.Max(0, Math.Min(ProcCount - 1, index(j)))];
            double perPixel = (double)count / _width;
            using (var pen = new Pen(TraceColor, Math.Max((short)1, TraceWidth)))
            {
                if (perPixel <= 1.0)
                {
                    var points = new Point[count];
                    for (int j = 0; j < count; j++)
                        points[j] = new Point(_ox + Sample2Pixel(ViewStartSample + j), Value2Pixel(value(ViewStartSample + j)));
                    if (count > 1)
                        g.DrawLines(pen, points);
                    int size = GetRectangleSize(perPixel);
                    if (size > 1)
                        using (var brush = new SolidBrush(TraceColor))
                            foreach (var point in points)
                                g.FillRectangle(brush, point.X - size / 2, point.Y - size / 2, size, size);
                    return;
                }
                int previous = 0;
                for (int x = 0; x < _width; x++)
                {
                    int first = ViewStartSample + (int)(x * perPixel);
                    int end = Math.Max(first + 1, ViewStartSample + (int)((x + 1) * perPixel));
                    double low = double.MaxValue, high = double.MinValue;
                    for (int j = first; j < end; j++)
                    {
                        double v = value(j);
                        low = Math.Min(low, v);
                        high = Math.Max(high, v);
                    }
                    int top = Value2Pixel(high), bottom = Value2Pixel(low);
                    if (x > 0)
                        g.DrawLine(pen, _ox + x - 1, previous, _ox + x, top);
                    g.DrawLine(pen, _ox + x, top, _ox + x, bottom);
                    previous = bottom;
                }
            }
        }
    }
}
