using System;
using System.Drawing;
using System.Windows.Forms;
using IxvoRix;
using PrideRia.Domain.Filter;
using PrideRia.Domain.Parameters;

/// <summary>
/// Spectrum graph of a wave's parameter report: the octave-band spectrum (the spectrum parameter)
/// of the first channel, one bar per band from 31.5 Hz to 16 kHz over a 60 dB range below the
/// highest band.
/// </summary>
internal sealed class SpectrumGraphForm : Form
{
    private readonly Parameter spectrum;

    internal SpectrumGraphForm(AudioFile audioFile)
    {
        spectrum = ParameterFactory.Instance().Create(ParamType.PAR_SPECTRUM, audioFile);
        spectrum.Calculate(BandWidthType.Fractional);
        Text = spectrum.LongName + " " + System.IO.Path.GetFileName(audioFile.FileName);
        ClientSize = new Size(420, 260);
        BackColor = Color.White;
        DoubleBuffered = true;
        Paint += DrawSpectrum;
        Resize += (sender, e) => Invalidate();
    }

    private void DrawSpectrum(object sender, PaintEventArgs e)
    {
        // Assumes the octave bands from 31.5 Hz to 16 kHz are consecutive enum values. The column
        // index below relies on the same.
        const int bands = (int)FilterId.Octave16k - (int)FilterId.Octave31 + 1;
        // With no valid band, top stays at float.MinValue and no bar is drawn.
        float top = float.MinValue;
        for (FilterId band = FilterId.Octave31; band <= FilterId.Octave16k; band++)
            if (spectrum.IsValueValid(0, band))
                top = Math.Max(top, (float)spectrum.GetValue(0, band));

        float width = ClientSize.Width / (float)bands;
        // The bottom 20 pixels are left for the band labels.
        float height = ClientSize.Height - 20;
        for (FilterId band = FilterId.Octave31; band <= FilterId.Octave16k; band++)
        {
            int column = band - FilterId.Octave31;
            if (spectrum.IsValueValid(0, band))
            {
                // Fraction of the bar height. A band 15 dB below the top gives (60 - 15) / 60 =
                // 0.75; a band 60 dB or more below gives 0.
                float level = Math.Max(0f, 60f + (float)spectrum.GetValue(0, band) - top) / 60f;
                e.Graphics.FillRectangle(Brushes.SteelBlue, column * width + 3, height * (1 - level), width - 6, height * level);
            }
            // The label is 1000 * 2^(bands from 1 kHz), so a band two steps above 1 kHz reads
            // 4000.
            e.Graphics.DrawString((1000 * Math.Pow(2, band - FilterId.Octave1k)).ToString("0.#"), Font, Brushes.Black, column * width + 2, height + 3);
        }
    }
}
