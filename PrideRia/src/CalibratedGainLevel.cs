using System;
using System.Collections.Generic;
using System.Linq;

using PrideRia.Domain.Parameters;
using PrideRia.Domain.Stimulus;

/// <summary>
/// Strength parameter of the early 80 ms on a calibrated system.
/// </summary>
internal sealed class CalibratedGainLevel : PrideRia.Domain.Parameters.Parameter
{
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="af">ICalvevanDoc object</param>
    public CalibratedGainLevel(IxvoRix.AudioFile af) : base(af)
    {
        Type = PrideRia.Domain.Parameters.ParamType.PAR_G80;
        Class = PrideRia.Domain.Parameters.ParamClass.PC_LEVEL;

        ShortName = "G80s";
        LongName = "Strength on the ear 80ms";
        Unit = "dB";

        IsFrequencyIndependent = false;
        IsDistanceIndependent = false;
        IsDualChannel = false;

        IsGroup = false;
        IsOctaveOnly = true;

        RequiresExpAvg = false;

        // Prepare for Single value parameter
        Decimals = 2;
    }

    /// <summary>
    /// Is this parameter valid.
    /// </summary>
    public override bool IsParamValid
    {
        get
        {
            return _af.IsSystemCalibrated && !clsStimulus.IsZircon(_af.Receiver);
        }
    }
    /// <summary>
    /// Doing calculate
    /// </summary>
    /// <param name="filterIds">the filter IDs list to be generated.</param>
    /// <param name="cancelSource">cancellation toke,</param>
    /// <param name="progress">progress of calculating</param>
    protected override void DoCalculate(List<IxvoRix.FilterId> filterIds, System.Threading.CancellationToken cancelSource, IProgress<int> progress)
    {
        // get comp time parameter
        Parameter tPar = ParameterFactory.Instance().Create(ParamType.PAR_IRLENGTH, _af);
        
        var tWatch = new ProgressReporter(progress, _channels * filterIds.Count);

        // Calculation for both channels as reference value
        for (short ch = 0; ch < _channels; ch++)
        {
            foreach (var filterId in filterIds)
            {
                // check for stop calculation
                cancelSource.ThrowIfCancellationRequested();

                // The IR length of int.MaxValue is treated as having no usable length. In that
                // case the value is stored as invalid and no calculation is made.
                if ((int)tPar.GetValue(ch, filterId) != 2147483647)
                {
                    // get value
                    float f = CalcGxy(filterId, ch, tPar);

                    // remember result
                    SetValue(ch, filterId, f,
                        !float.IsNaN(f) && !float.IsInfinity(f));
                }
                else
                    SetValue(ch, filterId, -(float)Double.Epsilon,false);

                // update progress
                tWatch.ReportStep();
            }
        }
    }

    /// <summary>
    /// return the calcuated Gxy.
    /// </summary>
    /// <param name="filterId">FilterId</param>
    /// <param name="iCh">channel</param>
    /// <param name="tPar">derived input parameter</param>
    /// <returns>result in dB</returns>
    float CalcGxy(IxvoRix.FilterId filterId, short iCh, PrideRia.Domain.Parameters.Parameter tPar)
    {
        double f = tPar.GetValue(iCh, filterId);
       
        float d = _af.get_TotalGain(iCh);
        
        double f_IR = IxvoRix.Iso3382.CalcGxy(_af, iCh, filterId, 0, 0.08f, (int)f);

        // Results at or below -1000 are taken as failure and replaced with a NaN value.
        if(f_IR > -1000)
            return (float)(f_IR - d - (10 * Math.Log10(_af.SampleRate/22050f)));
        else
            return float.NaN;
    }
}
