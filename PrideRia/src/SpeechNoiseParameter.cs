/*
 * Fills a per-channel, per-band speech level parameter from the shared SpeechIndexCache for the
 * Male2020 speech type.
 */
#nullable disable
internal sealed class SpeechNoiseParameter : PrideRia.Domain.Parameters.Parameter
{
  /// <summary>
  /// Only bands 3 to 9 inclusive get a value; any other requested band is stored as NaN and marked
  /// invalid.
  /// </summary>
  private const IxvoRix.FilterId FirstSpeechBand = (IxvoRix.FilterId) 3;
  private const IxvoRix.FilterId LastSpeechBand = (IxvoRix.FilterId) 9;

  public SpeechNoiseParameter(IxvoRix.AudioFile audioFile)
    : base(audioFile)
  {
    this.Type = PrideRia.Domain.Parameters.ParamType.PAR_NOISE;
    this.Class = PrideRia.Domain.Parameters.ParamClass.PC_SPEECH;
    this.ShortName = ResourceStrings.GetString(-782287636);
    this.LongName = ResourceStrings.GetString(-782287632);
    this.Unit = ResourceStrings.GetString(-782293304);
    this.IsFrequencyIndependent = false;
    this.IsDistanceIndependent = false;
    this.IsDualChannel = false;
    this.IsIrNoise = true;
    this.IsGroup = false;
    this.IsOctaveOnly = true;
    this.RequiresExpAvg = true;
    this.Decimals = 1;
  }

  /// <summary>
  /// The value is offered only for level-calibrated audio files.
  /// </summary>
  public override bool IsParamValid => this._af.IsLevelCalibrated;

  protected override void DoCalculate(System.Collections.Generic.List<IxvoRix.FilterId> bands, System.Threading.CancellationToken cancellationToken, System.IProgress<int> progress)
  {
    SpeechIndexCache speechCache = SpeechIndexCache.GetInstance(this._af);
    // One progress step per channel and band pair; e.g. 2 channels and 8 bands give 16 steps.
    ProgressReporter reporter = new ProgressReporter(progress, this._channels * bands.Count);
    for (short channel = 0; channel < this._channels; ++channel)
    {
      // Cancellation is checked once per channel, before its bands.
      cancellationToken.ThrowIfCancellationRequested();
      foreach (IxvoRix.FilterId filterId in bands)
      {
        double dB = double.NaN;
        if (filterId >= FirstSpeechBand && filterId <= LastSpeechBand)
          dB = speechCache.GetSpeechLevels(channel, filterId, PrideRia.Domain.Parameters.SpeechSpectrum.SpeechType.Male2020).Item2;
        // A NaN from the cache is stored as invalid, just like an out-of-range band.
        this.SetValue(channel, filterId, dB, !double.IsNaN(dB));
        reporter.ReportStep();
      }
    }
  }
}
