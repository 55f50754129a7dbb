/*
 * Computes a relative spectrum once per file and stores it in two band sets: the octave bands
 * FBAND_16..FBAND_8K and the third-octave bands FBAND_T16..FBAND_T12_5K. Each set is weighted by
 * Weights.dB3 and shifted so that its loudest weighted band across all channels sits at 0.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using IxvoRix;
using PrideRia.Domain.Parameters;

internal sealed class PinkSpectrumParameter : Parameter
{
    /// <summary>
    /// Set after the first calculation so later calls reuse the stored values. Clear resets it so
    /// the next call recomputes.
    /// </summary>
    private bool calculated;

    public PinkSpectrumParameter(AudioFile af) : base(af)
    {
        Type = ParamType.PAR_PINK_SP;
        Class = ParamClass.PC_LEVEL;
        ShortName = ResourceStrings.GetString(-782287858);
        LongName = ResourceStrings.GetString(-782287845);
        Unit = ResourceStrings.GetString(-782293304);
        IsFrequencyIndependent = false;
        IsDistanceIndependent = false;
        IsDualChannel = false;
        IsGroup = false;
        IsOctaveOnly = false;
        RequiresExpAvg = true;
        Decimals = 2;
    }

    public override void Clear()
    {
        base.Clear();
        calculated = false;
    }

    protected override void DoCalculate(List<FilterId> filters, CancellationToken ct, IProgress<int> progress)
    {
        // The requested filter list is ignored, and both band sets are filled in one pass.
        // Progress reports 100 even when the cached values are reused.
        if (!calculated)
        {
            ct.ThrowIfCancellationRequested();
            float[,] spectrum = new float[2, 49];
            Iso3382.CalcSpectrum(_af, spectrum);
            SetRelativeSpectrum(spectrum, FilterId.FBAND_16, FilterId.FBAND_8K);
            SetRelativeSpectrum(spectrum, FilterId.FBAND_T16, FilterId.FBAND_T12_5K);
            calculated = true;
        }
        if (progress != null)
        {
            progress.Report(100);
        }
    }

    private void SetRelativeSpectrum(float[,] spectrum, FilterId firstBand, FilterId lastBand)
    {
        // The reference level starts at a fixed unweighted entry of channel 0 and is raised to the
        // highest weighted level in the set. Because of this, every stored value is at most 0.
        float maxLevel = spectrum[0, 14];
        for (short ch = 0; ch < _channels; ++ch)
        {
            for (FilterId band = firstBand; band <= lastBand; ++band)
            {
                // Spectrum columns are indexed by the numeric FilterId value.
                float level = spectrum[ch, (int)band] - Weights.dB3(band);
                maxLevel = Math.Max(level, maxLevel);
            }
        }

        for (short ch = 0; ch < _channels; ++ch)
        {
            for (FilterId band = firstBand; band <= lastBand; ++band)
            {
                float value = spectrum[ch, (int)band];
                // Levels at or below -1000 are treated as missing and stored as NaN, marked
                // invalid. They still take part in the maximum search above.
                if (value > -1000f)
                {
                    // For example, weighted levels of 70 and 64 with a maximum of 70 are stored as
                    // 0 and -6.
                    value = value - Weights.dB3(band) - maxLevel;
                }
                else
                {
                    value = float.NaN;
                }
                SetValue(ch, band, value, !float.IsNaN(value) && !float.IsInfinity(value));
            }
        }
    }
}
