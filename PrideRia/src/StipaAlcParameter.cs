/*
 * Derives one level per channel from the STIPA parameter created through the parameter factory.
 * The speech index cache converts that parameter's value, and the result is stored under the
 * linear filter.
 */
using IxvoRix;
using PrideRia.Domain.Parameters;
using System;
using System.Collections.Generic;
using System.Threading;

internal sealed class StipaAlcParameter : Parameter
{
  /// <summary>
  /// ctor.
  /// </summary>
  public StipaAlcParameter(AudioFile af) : base(af)
  {
    // invariant params
    Type = ParamType.PAR_STIPA_MN_ALC;
    Class = ParamClass.PC_SPEECH;
    ShortName = "SIipTa";
    LongName = "Speech-to-interference ratio for A-weighted sounds based on spectro-temporal modulation";
    Unit = "dB";
    IsFrequencyIndependent = true;
    IsDistanceIndependent = false;
    IsDualChannel = false;
    IsIrNoise = true;
    IsGroup = false;
    IsOctaveOnly = true;
    RequiresExpAvg = false;
    Decimals = 0;
  }


  protected override void DoCalculate(List<FilterId> ids, CancellationToken ct, IProgress<int> progress)
  {
    Parameter sp = ParameterFactory.Instance().Create(ParamType.PAR_STIPA_MN, _af);

    SpeechIndexCache cache = SpeechIndexCache.GetInstance(_af);

    ProgressReporter pr = new ProgressReporter(progress, _channels);

    for (short ch = 0; ch < _channels; ch++)
    {
      ct.ThrowIfCancellationRequested();

      // The input value comes from the OCT_16 entry of the created parameter, while the validity
      // flag passed below comes from its LIN entry.
      double v = cache.ComputeLevelFromIndex(sp.GetValue(ch, FilterId.OCT_16));
      SetValue(ch, FilterId.LIN, v, sp.IsValueValid(ch, FilterId.LIN));
      pr.ReportStep();
    }
  }
}
