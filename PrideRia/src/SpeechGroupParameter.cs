/*
 * Computes one frequency-independent value per channel for a group of audio files, stored under
 * the WB_20KHZPHON band. The value comes from two other group parameters, PAR_LPAS4 and PAR_D2S,
 * which are recalculated over all files. Their progress events are forwarded to this calculation's
 * reporter. The parameter is valid only when the group has files and each file meets a calibration
 * rule that depends on its echo type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using IxvoRix;
using PrideRia.App.Project;
using PrideRia.Domain;
using PrideRia.Domain.Parameters;
using PrideRia.Domain.Stimulus;

internal sealed class SpeechGroupParameter : Parameter
{
    private clsGroup _group;
    /// <summary>
    /// Exists only while DoCalculate runs, and the nested progress handler advances it.
    /// </summary>
    private ProgressReporter _parentProgress;

    /// <summary>
    /// A group parameter has no single audio file, so the base gets null; the channel count is the
    /// largest in the group for PAR_RC.
    /// </summary>
    public SpeechGroupParameter(clsGroup c)
        : base(null)
    {
        Type = ParamType.PAR_RC;
        Class = ParamClass.PC_SPEECH;
        ShortName = "STI_ShortName";
        LongName = "STI_LongName";
        Unit = "Dimensionless_Unit";
        IsFrequencyIndependent = true;
        IsDistanceIndependent = true;
        IsDualChannel = false;
        IsIrNoise = true;
        IsGroup = true;
        IsOctaveOnly = false;
        RequiresExpAvg = false;
        Decimals = 1;

        if (c != null)
        {
            _group = c;
            _channels = _group.MaxChannels(ParamType.PAR_RC);
        }
    }

    #region GUI properties

    /// <summary>
    /// An empty group is invalid; otherwise files are checked in order and the loop stops at the
    /// first file that fails.
    /// </summary>
    public override bool IsParamValid
    {
        get
        {
            Boolean valid = true;
            if (_group.FileCount < 1) //no files in group
            {
                valid = false;
            }
            else
            {
                foreach (clsParams p in _group)
                {
                    //System calibration only allowed if sequence is STFT
                    if (p.AfInfo.EchoId == AudioFile.EchoType.STFT)
                    {
                        // STFT files must be system calibrated, and their receiver must not be one
                        // that clsStimulus.IsZircon accepts.
                        valid = valid && p.AfInfo.IsSystemCalibrated;
                        valid = valid && !clsStimulus.IsZircon(p.AfInfo.Receiver);
                        if (!valid)
                        {
                            break;
                        }
                    }
                    else
                    {
                        //In all other cases the file has to be level calibrated.
                        valid = valid && p.AfInfo.IsLevelCalibrated;
                        // Every other echo type needs level calibration instead, with the same
                        // receiver restriction.
                        valid = valid && !clsStimulus.IsZircon(p.AfInfo.Receiver);
                        if (!valid)
                        {
                            break;
                        }
                    }
                }
            }
            return valid;
        }
    }

    #endregion

    #region calculation

    /// <summary>
    /// The reporter is sized as two nested parameters times channels times files, because both
    /// nested parameters are recalculated on every channel pass.
    /// </summary>
    protected override void DoCalculate(List<FilterId> bands, System.Threading.CancellationToken tok, IProgress<int> prog)
    {
        //Make sure that all required parameters get calculated for each
        //band at each time.
        _parentProgress = new ProgressReporter(prog, 2 * _channels * _group.FileCount);

        #region Do the calculation for LPAS4 and D2S

        short ch;

        double d2s;

        //create required parameters
        Parameter param = ParameterFactory.Instance().Create(ParamType.PAR_LPAS4, _group);
        // Subscribing the handler lets the nested calculations advance this parameter's progress;
        // it is removed again after the loop.
        param.CalculationProgressEvent += new EventHandler<ProgressChangedEventArgs>(nestedFileProgressHandler);
        Parameter param2 = ParameterFactory.Instance().Create(ParamType.PAR_D2S, _group);
        param2.CalculationProgressEvent += new EventHandler<ProgressChangedEventArgs>(nestedFileProgressHandler);

        //loop over the channels of the file
        for (ch = 0; ch < _channels; ch++)
        {
            tok.ThrowIfCancellationRequested();

            // Both parameters are calculated allpass, and only their WB_20KHZPHON result for the
            // current channel is read.
            param.Calculate(PrideRia.Domain.Filter.BandWidthType.Allpass);
            param2.Calculate(PrideRia.Domain.Filter.BandWidthType.Allpass);

            double S1Sum = param.GetValue(ch, FilterId.WB_20KHZPHON);
            d2s = param2.GetValue(ch, FilterId.WB_20KHZPHON);

            // Example: S1Sum = 45 and d2s = 6 give 2^((0+12)/6) = 4; S1Sum = 51 gives 2^3 = 8.
            double x = Math.Pow(2.0, (S1Sum - 45 + 2 * d2s) / d2s);

            // Results above 1000 are still stored but are marked invalid.
            if (x > 1000)
            {
                SetValue(ch, FilterId.WB_20KHZPHON, x, false); 
            }
            else
            {
                SetValue(ch, FilterId.WB_20KHZPHON, x, !double.IsNaN(x) && !double.IsInfinity(x));  
            }
        }
        
        // Unsubscribing with a new delegate works because delegates compare equal by target and
        // method.
        param.CalculationProgressEvent -= new EventHandler<ProgressChangedEventArgs>(nestedFileProgressHandler);
        param2.CalculationProgressEvent -= new EventHandler<ProgressChangedEventArgs>(nestedFileProgressHandler);
        #endregion  //#region Do the calculation for LPAS4 and D2S
        // Cleared so the reporter is not kept after the calculation ends.
        _parentProgress = null;
    }

    /// <summary>
    /// Event handling method for when a file is processed.
    /// </summary>
    /// <param name="sender">Object raising the event.</param>
    /// <param name="e">Event parameters.</param>
    private void nestedFileProgressHandler(object sender, ProgressChangedEventArgs e)
    {
        // Each nested progress event counts as one step of the total set in DoCalculate.
        _parentProgress.ReportStep();
    }

    #endregion          //#region do calculation
}
