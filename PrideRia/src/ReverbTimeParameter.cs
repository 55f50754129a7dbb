/*
 * Computes, for each channel, the sum of the PAR_RT values at the 2 kHz and 4 kHz octaves divided
 * by the sum at 500 Hz and 1 kHz, and stores it under FilterId.Broadband. The inputs come from a
 * parameter that ParameterFactory creates for the same file. Cancellation is checked and progress
 * is reported once per channel.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using IxvoRix;
using PrideRia.Domain.Parameters;

internal sealed class ReverbTimeParameter : Parameter
{
  public ReverbTimeParameter(AudioFile file) : base(file)
  {
    Type = ParamType.PAR_TR_RT;
    Class = ParamClass.PC_REVERB;
    ShortName = ResourceStrings.GetString(-782289984);
    LongName = ResourceStrings.GetString(-782289963);
    Unit = ResourceStrings.GetString(-782293498);
    IsFrequencyIndependent = true;
    IsDistanceIndependent = false;
    IsGroup = false;
    IsDualChannel = false;
    IsOctaveOnly = false;
    RequiresExpAvg = false;
    Decimals = 1;
  }

  protected override void DoCalculate(List<FilterId> filters, CancellationToken token, IProgress<int> progress)
  {
    Parameter reverbTime = ParameterFactory.Instance().Create(ParamType.PAR_RT, _af);
    ProgressReporter reporter = new ProgressReporter(progress, _channels);
    for (short channel = 0; channel < _channels; channel++)
    {
      token.ThrowIfCancellationRequested();
      float ratio;
      // A zero denominator, or any of the four bands at float.MaxValue, yields NaN, which SetValue
      // receives flagged as not valid. E.g. (1.2 + 1.0) / (1.5 + 1.3) is about 0.786.
      if (reverbTime.GetValue(channel, FilterId.Octave500Hz) + reverbTime.GetValue(channel, FilterId.Octave1kHz) == 0.0)
      {
        ratio = float.NaN;
      }
      else if (reverbTime.GetValue(channel, FilterId.Octave2kHz) == float.MaxValue || reverbTime.GetValue(channel, FilterId.Octave4kHz) == float.MaxValue
               || reverbTime.GetValue(channel, FilterId.Octave500Hz) == float.MaxValue || reverbTime.GetValue(channel, FilterId.Octave1kHz) == float.MaxValue)
      {
        ratio = float.NaN;
      }
      else
      {
        ratio = (float)((reverbTime.GetValue(channel, FilterId.Octave2kHz) + reverbTime.GetValue(channel, FilterId.Octave4kHz))
                      / (reverbTime.GetValue(channel, FilterId.Octave500Hz) + reverbTime.GetValue(channel, FilterId.Octave1kHz)));
      }
      SetValue(channel, FilterId.Broadband, ratio, !float.IsNaN(ratio) && !float.IsInfinity(ratio));
      reporter.ReportStep();
    }
  }
}
