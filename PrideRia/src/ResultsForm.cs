using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IxvoRix;
using PrideRia.Domain;
using PrideRia.Domain.Parameters;

/// <summary>
/// Shows a named result plot of a wave: the parameter the name stands for (its code, long or
/// short name), one line per channel over the octave bands, or one point per channel for a
/// frequency-independent parameter. A name that is no parameter's throws.
/// </summary>
internal sealed class ResultsForm : Form
{
    private readonly Parameter parameter;
    private readonly List<FilterId> bands = new List<FilterId>();
    private readonly short channels;

    internal ResultsForm(clsWave wave, string name)
    {
        ParamType? type = Enum.GetValues(typeof(ParamType)).Cast<ParamType?>().FirstOrDefault(t =>
            name == ParamSupport.GetParamCode(t.Value) || name == ParamSupport.GetParamTextLong(t.Value) || name == ParamSupport.GetParamTextShort(t.Value));
        if (type == null)
            throw new ArgumentException(name, nameof(name));
        parameter = ParameterFactory.Instance().Create(type.Value, wave.AudioFile);
        channels = wave.AudioFile.Channels;
        if (parameter.IsFrequencyIndependent)
            bands.Add(FilterId.Allpass);
        else
            for (FilterId band = FilterId.Oct_31; band <= FilterId.Oct_16K; band++)
                bands.Add(band);
        parameter.Calculate(bands);
        Text = name + " " + System.IO.Path.GetFileName(wave.AudioFile.FileName);
        ClientSize = new Size(480, 300);
        BackColor = Color.White;
        DoubleBuffered = true;
        Paint += DrawResult;
        Resize += (sender, e) => Invalidate();
    }

    /// <summary>
    /// The valid values span the height (with a margin of a tenth); the bands run left to right,
    /// labelled by their nominal frequency, and each channel's values are joined by a line.
    /// </summary>
    private void DrawResult(object sender, PaintEventArgs e)
    {
        var values = new List<double>();
        for (short ch = 0; ch < channels; ch++)
            foreach (FilterId band in bands)
                if (parameter.IsValueValid(ch, band))
                    values.Add(parameter.GetValue(ch, band));
        if (values.Count == 0)
            return;
        double low = values.Min(), high = values.Max();
        double margin = Math.Max((high - low) / 10, 1.0);
        low -= margin;
        high += margin;
        float left = 50, width = ClientSize.Width - 60, height = ClientSize.Height - 30, step = width / bands.Count;
        Func<double, float> y = v => (float)(10 + (height - 10) * (high - v) / (high - low));
        e.Graphics.DrawRectangle(Pens.Gray, left, 10, width, height - 10);
        e.Graphics.DrawString(high.ToString("0.#") + " " + parameter.Unit, Font, Brushes.Black, 2, 10);
        e.Graphics.DrawString(low.ToString("0.#"), Font, Brushes.Black, 2, height - 14);
        for (int i = 0; i < bands.Count; i++)
            if (bands[i] != FilterId.Allpass)
                e.Graphics.DrawString((1000 * Math.Pow(2, bands[i] - FilterId.Octave1k)).ToString("0.#"), Font, Brushes.Black, left + i * step, height + 5);
        Pen[] pens = { Pens.Blue, Pens.Red };
        for (short ch = 0; ch < channels; ch++)
        {
            PointF? last = null;
            for (int i = 0; i < bands.Count; i++)
            {
                if (!parameter.IsValueValid(ch, bands[i]))
                {
                    last = null;
                    continue;
                }
                var point = new PointF(left + (i + 0.5f) * step, y(parameter.GetValue(ch, bands[i])));
                e.Graphics.FillEllipse(pens[ch % 2].Brush, point.X - 3, point.Y - 3, 6, 6);
                if (last != null)
                    e.Graphics.DrawLine(pens[ch % 2], last.Value, point);
                last = point;
            }
        }
    }
}
