/*
 * Derives a per-channel level balance from the PAR_G octave values of the same file: half of the
 * 125 Hz and 250 Hz values minus the 500 Hz and 1 kHz values. Each result is stored under
 * FilterId.NoFilter.
 */
using IxvoRix;
using PrideRia.App.Project;
using PrideRia.Domain;
using PrideRia.Domain.Parameters;
using PrideRia.Services;
using System;
using System.Collections.Generic;
using System.Threading;

internal sealed class LevelBalanceParameter : Parameter
{
    public LevelBalanceParameter(AudioFile af) : base(af)
    {
        Type = ParamType.PAR_BR_L;
        Class = ParamClass.PC_LEVEL;
        ShortName = ResourceStrings.GetString(-782293329);
        LongName = ResourceStrings.GetString(-782293325);
        Unit = "dB";
        IsFrequencyIndependent = true;
        IsDistanceIndependent = false;
        IsDualChannel = false;
        IsGroup = false;
        IsOctaveOnly = false;
        RequiresExpAvg = true;
        Decimals =  1;
    }

    /// <summary>
    /// Only computed when the system is calibrated.
    /// </summary>
    public override bool IsParamValid => _af.IsSystemCalibrated;
    protected override void DoCalculate(List<FilterId> filters, CancellationToken token, IProgress<int> progress)
    {
        Parameter guaradPar = ParameterFactory.Instance().Create(ParamType.PAR_G, _af);

        ProgressReporter tmp = new ProgressReporter(progress, _channels);
        for (short channel = 0; channel < _channels; channel++)
        {
            token.ThrowIfCancellationRequested();

            float brLGuarad = float.NaN;
            // All four octave values must be valid; otherwise the result stays NaN and is stored
            // as invalid.
            if (guaradPar.IsValueValid(channel, FilterId.Oct125Hz) && guaradPar.IsValueValid(channel, FilterId.Oct250Hz)
                                                          && guaradPar.IsValueValid(channel, FilterId.Oct500Hz) && guaradPar.IsValueValid(channel, FilterId.Oct1kHz))
            {
                // Example: 125 Hz = 4, 250 Hz = 2, 500 Hz = 1 and 1 kHz = 1 give (4 + 2 − 1 − 1)/2
                // = 2 dB.
                brLGuarad = (float)((guaradPar.GetValue(channel, FilterId.Oct125Hz) + guaradPar.GetValue(channel, FilterId.Oct250Hz)
                                    - guaradPar.GetValue(channel, FilterId.Oct500Hz) - guaradPar.GetValue(channel, FilterId.Oct1kHz)) / 2.0);
            }

            // The valid flag also rules out an infinite result.
            SetValue(channel, FilterId.NoFilter, brLGuarad, !float.IsNaN(brLGuarad) && !float.IsInfinity(brLGuarad));
            tmp.ReportStep();
        }
    }
}
