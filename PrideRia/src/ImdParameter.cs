/*
 * Computes an intermodulation distortion value for each channel of the audio file and stores it
 * under the linear filter only, checking for cancellation before each channel and reporting one
 * progress step per channel.
 */
using System;
using IxvoRix;
using PrideRia.Domain.Parameters;
using System.Collections.Generic;
using System.Threading;

internal sealed class ImdParameter : Parameter
{
  /// <summary>
  /// ctor.
  /// </summary>
  public ImdParameter(AudioFile af) : base(af)
  {
    // invariant params
    Type = ParamType.PAR_IMD;
    Class = ParamClass.PC_ELA;
    ShortName = "IMD";
    LongName = "Intermodulation Distortion";
    Unit = ResourceStrings.GetString(-782293304);
    IsFrequencyIndependent = true;
    IsDistanceIndependent = false;
    IsDualChannel = false;
    IsGroup = false;
    IsOctaveOnly = false;
    RequiresExpAvg = false;
    Decimals = 1;
  }


  protected override void DoCalculate(List<FilterId> filters, CancellationToken ct, IProgress<int> progress)
  {

    ProgressReporter pr = new ProgressReporter(progress, _channels);

    for (short ch = 0; ch < _channels; ch++)
    {
      ct.ThrowIfCancellationRequested();

      double imd = CrestFactorMeter.IMD(_af, ch);
      // Results at or below -1000 become NaN, so the following SetValue marks them invalid, as it
      // does NaN or infinite results.
      imd = imd > -1000 ? imd : double.NaN;
      SetValue(ch, FilterId.LIN, imd, !double.IsNaN(imd) && !double.IsInfinity(imd));
      pr.ReportStep();
    }
  }
}
