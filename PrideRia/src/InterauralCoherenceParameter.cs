/*
 * Computes one coherence value per frequency filter for two-channel binaural recordings. For each
 * filter it reads the impulse-response length from a separately created IR-length parameter,
 * derives a search window from that length with GetDelaySamples, hands both to Iso3382.CalcIACCx,
 * and stores the single result on every channel. Calculation can be cancelled between filters and
 * reports one progress step per filter.
 */
using IxvoRix;
using PrideRia.Domain.Parameters;
using PrideRia.Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Resources = PrideRia.Domain.Resources;

internal class InterauralCoherenceParameter : Parameter
{
    #region FUNCTIONS

    public InterauralCoherenceParameter(AudioFile af) : base(af)
    {
        Type = ParamType.PAR_IACC1;
        Class = ParamClass.PC_SPACE;
        ShortName = Strings.getString(Resources.Strings.PP_IACC1_UI);
        LongName = Strings.getString(Resources.Strings.PP_IACC1_LI);
        Unit = Strings.getString(Resources.Strings.KEY_NONE);

        IsFrequencyIndependent = false;
        IsDistanceIndependent = false;
        IsDualChannel = true;
        IsGroup = false;
        IsOctaveOnly = false;
        RequiresExpAvg = false;
        Decimals = 2;
    }
    internal virtual void GetDelaySamples(int irLen, out int left, out int right)
    {
        left = 0;
        // The window runs from 0 to 1000·irLen/SampleRate, truncated to int; for example irLen
        // 4800 at 48000 Hz gives 100. The method is virtual, so derived parameters can supply
        // another window.
        right = (int)(1000.0 * irLen / _af.SampleRate);
    }
    public override bool IsParamValid
    {
        get
        {
            return _af.Channels == 2 && _af.Receiver == AudioFile.ReceiverType.BINAURAL;
        }
    }
    protected override void DoCalculate(List<FilterId> filters, CancellationToken cancelToken, IProgress<int> progress)
    {
        // This is a dual channel only parameter! 
        short ch;
        var irLenParam = ParameterFactory.Instance().Create(ParamType.PAR_IRLENGTH, _af);
        var uiProgress = new ProgressReporter(progress, filters.Count);
        foreach (var filter in filters)
        {
            //Allow immediate cancel
            cancelToken.ThrowIfCancellationRequested();

            FilterId filterID = filter;
            // The IR length is always read from channel 0 and truncated to int, and it is used for
            // the pair.
            int irLen = (int)irLenParam.GetValue(0, filterID);

            GetDelaySamples(irLen, out int searchLeft, out int searchRight);

            // calculate value
            float value = float.NaN;
            short err = Iso3382.CalcIACCx(_af, filterID, searchLeft, searchRight, irLen, ref value);
            // Any non-zero return is treated as out of memory, which aborts the remaining filters.
            if (err != 0)           // OutOfMemory error
            {
                throw new OutOfMemoryException();
            }

            // store
            for (ch = 0; ch < _channels; ch++)
            {
                // The value is marked valid only when it is finite. The same value goes to each
                // channel because the routine returns one figure for both ears.
                SetValue(ch, filterID, value, !float.IsNaN(value) && !float.IsInfinity(value));
            }
            uiProgress.ReportStep();
        }
    }

    #endregion
}
