/*
 * Computes speech levels per channel for the octave bands from 125 Hz to 8000 Hz, using the
 * per-file speech index cache and the speech spectrum type from the global settings. A value
 * counts as valid only when the audio file is level calibrated. Setting changes either clear the
 * stored results or are passed on to the base handling.
 */
using IxvoRix;
using PrideRia.Domain.Parameters;
using System;
using System.Collections.Generic;
using System.Threading;

internal sealed class SpeechParameter : Parameter
{
  public override bool IsParamValid
  {
    get { return _af.IsLevelCalibrated; }
  }

  public SpeechParameter(AudioFile af) : base(af)
  {
    // invariant params
    Type = ParamType.PAR_SPEECH;
    Class = ParamClass.PC_SPEECH;
    ShortName = "STI";
    LongName = "Speech Transmission Index";
    Unit = ResourceStrings.GetString(-782293304);
    IsFrequencyIndependent = false;
    IsDistanceIndependent = false;
    IsDualChannel = false;
    IsIrNoise = true;
    IsGroup = false;
    IsOctaveOnly = true;
    RequiresExpAvg = true;
    Decimals = 1;
  }


  internal override void NotifyBaseSettingChanged(string fldName)
  {
    // A match here clears the results, but the cache check below still runs, so the base handler
    // can also be called for this name.
    if ((fldName == ResourceStrings.GetString(-782335764)))
    {
      Clear();
    }

    if (SpeechIndexCache.GetInstance(_af).IsSettingRelevant(fldName))
    {
      Clear();
    }
    else 
    {
      OnBaseSettingChanged(fldName);
    }
  }


  protected override void DoCalculate(List<FilterId> ids, CancellationToken ct, IProgress<int> progress)
  {

    double v;

    ProgressReporter pr = new ProgressReporter(progress, _channels * ids.Count);

    PrideRia.Domain.Parameters.SpeechSpectrum.SpeechType speechType = PrideRia.App.Settings.Settings.Instance().SpeechSpectrum;
    SpeechIndexCache cache = SpeechIndexCache.GetInstance(_af);

    for (short ch = 0; ch < _channels; ch++)
    {
      ct.ThrowIfCancellationRequested();

      foreach (FilterId id in ids)
      {
        v = double.NaN;
        // Filters outside the 125 Hz to 8000 Hz octave range keep NaN and are stored as invalid.
        // Each id still counts one progress step, which matches the total of channels times ids.
        if (id >= FilterId.OCT_125 && id <= FilterId.OCT_8000)
        {
          v = cache.GetSpeechLevels(ch, id, speechType).Item1;
        }
        SetValue(ch, id, v, !double.IsNaN(v));

        pr.ReportStep();
      }
    }
  }
}
