/*
 * Finds the strongest peak in a channel's scaled, smoothed power spectrum and describes the band
 * around it. Analyze takes the peak bin and searches upward for a dip that sets the threshold. It
 * then walks out to the edges where the spectrum falls to the geometric mean of peak and
 * threshold, and derives bandwidth, spread and quality figures from them. AnalyzeAtLevel rescales
 * that result to a new threshold, keeping the ratio and the edges.
 */
using System;
using IxvoRix;
using PrideRia.Domain.Stimulus;

internal sealed class PeakBandAnalyzer
{

    private AudioFile _af;

    internal PeakBandAnalyzer(AudioFile af)
    {
        _af = af;
    }

    internal PeakBandResult Analyze(short ch)
    {
        double[] output = GetPsdCorrected(ch);

        PeakBandResult m;
        m = new PeakBandResult();

        // first guess: peak frequency is the bin of max level
        FindLocalMax(output, ref m.PeakFrequency, ref m.PeakLevel);
        // The bin index is kept for the dip search; bin i maps to i·fs/(2N) Hz, e.g. bin 1000 of
        // 24000 bins at 48 kHz gives 1000 Hz.
        int peak_index = (int)m.PeakFrequency;
        m.PeakFrequency = (m.PeakFrequency * _af.SampleRate) / (2 * output.Length);

        // find the level minimum above the peak
        double i = 0;
        m.Threshold = m.PeakLevel;
        // Because the search starts from the peak level, Ratio stays 1 if no lower bin appears
        // before the spectrum exceeds 1.5 times the running minimum.
        FindLocalMin(output, peak_index, ref i, ref m.Threshold);
        m.Ratio = m.PeakLevel / m.Threshold;

        CalcBandEdges(output, ref m);

        CalcBandFactors(ref m);

        return m;
    }

    internal PeakBandResult AnalyzeAtLevel(float new_level, short channel)
    {

        PeakBandResult m = Analyze(channel);
        // Only the levels change, e.g. ratio 25 and new threshold 2 give peak level 50; the edges
        // and peak frequency stay as Analyze found them.
        m.Threshold = new_level;
        m.PeakLevel = m.Threshold * m.Ratio;

        CalcBandFactors(ref m);

        return m;
    }

    /// <summary>Calculate Psd, scale and apply octave smoothing.</summary>
    private double[] GetPsdCorrected(short ch)
    {

        // calculate psd and scale
        double[] d = _af.get_Data(ch);
        double[] output = UnmanagedTransformer.PowerSpectrum(d);
        d = null;
        double magnitude_scale = _af.get_Scale(ch);
        for (int j = output.Length - 1; j >= 0; --j) output[j] = output[j] * magnitude_scale;

        OctaveSmoothing.ApplyOctaveSmoothing(output, _af.SampleRate, 24f);

        return output;
    }

    private void CalcBandEdges(double[] psd, ref PeakBandResult m)
    {
        m.LowerEdge = CalcLowerBandwidthF(psd, ref m);
        m.UpperEdge = CalcHigherBandwidthF(psd, ref m);
        // The center is the geometric mean of the edges, e.g. 800 and 1250 Hz give 1000 Hz.
        m.CenterFrequency = Math.Sqrt(m.LowerEdge * m.UpperEdge);
    }

    private void CalcBandFactors(ref PeakBandResult m)
    {
        m.BandwidthHz = Math.Sqrt(m.Ratio) * m.PeakFrequency / (m.UpperEdge - m.LowerEdge);
        m.SpreadFactor = m.BandwidthHz / (m.Ratio - 1.0);
        m.QualityFactor = m.BandwidthHz / m.Ratio;
    }

    private void FindLocalMax(double[] pd_psd, ref double outF, ref double outMag)
    {
        outMag = 0;
        for (int i = 0; i < pd_psd.Length; i++)
        {
            if (pd_psd[i] > outMag)
            {
                outF = i;
                outMag = pd_psd[i];
            }
        }
    }

    private void FindLocalMin(double[] psdmem, int from_index, ref double outF, ref double magnitude_low)
    {
        // Scans upward from the peak, keeping the lowest bin seen, and stops at the first bin
        // above 1.5 times that minimum.
        for (int i = from_index; i < psdmem.Length; i++)
        {
            if (psdmem[i] > 1.5 * magnitude_low) break;
            if (psdmem[i] < magnitude_low)
            {
                outF = i;
                magnitude_low = psdmem[i];
            }
        }
    }

    private double CalcLowerBandwidthF(double[] psd, ref PeakBandResult m)
    {

        // The edge level is the geometric mean of peak and threshold, e.g. threshold 4 and ratio
        // 25 give 4·5 = 20 = √(100·4).
        double db = m.Threshold * Math.Sqrt(m.Ratio);
        // Converts the peak frequency back to its bin (1000 Hz with 24000 bins at 48 kHz gives
        // 1000), then walks down while bins stay above the edge level; reaching bin 0 gives 0 Hz.
        int j = (int)((psd.Length * 2 * m.PeakFrequency) / _af.SampleRate);
        while (j > 0 && psd[j] > db) j--;
        return j * _af.SampleRate / (2.0 * psd.Length);

    }

    private double CalcHigherBandwidthF(double[] psd, ref PeakBandResult m)
    {

        double db = m.Threshold * Math.Sqrt(m.Ratio);
        // Walks up instead; if no bin falls to the edge level, j reaches psd.Length and the edge
        // is fs/2.
        int j = (int)((psd.Length * 2 * m.PeakFrequency) / _af.SampleRate);
        while (j < psd.Length && psd[j] > db) j++;
        return j * _af.SampleRate / (2.0 * psd.Length);

    }

    internal struct PeakBandResult
    {
        internal double PeakFrequency,
                        LowerEdge,
                        UpperEdge,
                        CenterFrequency,
                        PeakLevel,
                        Threshold,
                        Ratio,
                        BandwidthHz,
                        SpreadFactor,
                        QualityFactor;
    }
}
