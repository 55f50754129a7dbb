/*
 * Fills a level spectrum for each channel in a single CalcSpectrum call. The result is then
 * cached. A flag skips the work on later calls until Clear resets it, so each fill happens at most
 * once between clears.
 */
using IxvoRix;
using PrideRia.Domain.Parameters;
using System;
using System.Collections.Generic;
using System.Threading;

// Spectrum

sealed class SpectrumParameter : Parameter
{
    /// <summary>
    /// Set after a full fill. Later calls skip the work until Clear resets it.
    /// </summary>
    private bool _done;

    #region Initialization

    public SpectrumParameter(AudioFile af)
        : base(af)
    {
        Type = ParamType.PAR_SPECTRUM;
        Class = ParamClass.PC_LEVEL;
        ShortName = ResourceStrings.GetString(-782288385);
        LongName = ResourceStrings.GetString(-782288625);
        Unit = ResourceStrings.GetString(-782293304);
        IsFrequencyIndependent = false;
        IsDistanceIndependent = false;
        IsDualChannel = false;
        IsGroup = false;
        IsOctaveOnly = false;
        RequiresExpAvg = true;
        Decimals = 2;
    }

    #endregion Initialization

    public override void Clear()
    {
        base.Clear();

        _done = false;
    }

    protected override void DoCalculate(List<FilterId> filterIds, CancellationToken token,
                               IProgress<int> progress)
    {
        if (!_done)
        {
            token.ThrowIfCancellationRequested();

            // Two channels by 49 bins. Indexing by (int)f requires every filter from hAll to
            // f16kHz to be below 49 and at most two channels.
            float[,] g = new float[2,49];
            Iso3382.CalcSpectrum(_af, g);

            for (int ch = 0; ch < _channels; ch++)
            {
                for (FilterId f = FilterId.hAll; f <= FilterId.f16kHz; f++)
                {
                    float s = g[ch, (int) f];
                    SetValue(ch, f, s, !Single.IsNaN(s) && !Single.IsInfinity(s));
                }
            }

            _done = true;
        }

        // Reports 100 on every call, whether the values were cached or computed.
        if (progress != null) progress.Report(100);
    }
}
