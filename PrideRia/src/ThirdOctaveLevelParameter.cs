/*
 * Sums A-weighted third-octave levels taken from the PAR_INR parameter into one total level per
 * channel, stored under band 44.
 */
#nullable disable
internal sealed class ThirdOctaveLevelParameter : PrideRia.Domain.Parameters.Parameter
{
  /// <summary>
  /// Summation runs from band 14 up to the highest third-octave band that the file's sample rate
  /// supports.
  /// </summary>
  private const IxvoRix.FilterId FirstBand = (IxvoRix.FilterId) 14;
  private const IxvoRix.FilterId TotalBand = (IxvoRix.FilterId) 44;

  public ThirdOctaveLevelParameter(IxvoRix.AudioFile audioFile)
    : base(audioFile)
  {
    this.Type = PrideRia.Domain.Parameters.ParamType.PAR_INRA;
    this.Class = PrideRia.Domain.Parameters.ParamClass.PC_INTERNAL;
    this.ShortName = ResourceStrings.GetString(-782294765);
    this.LongName = ResourceStrings.GetString(-782294748);
    this.Unit = ResourceStrings.GetString(-782293304);
    this.IsFrequencyIndependent = true;
    this.IsDistanceIndependent = false;
    this.IsDualChannel = false;
    this.IsGroup = false;
    this.IsOctaveOnly = false;
    this.RequiresExpAvg = true;
    this.Decimals = 1;
  }

  protected override void DoCalculate(System.Collections.Generic.List<IxvoRix.FilterId> bands, System.Threading.CancellationToken cancellationToken, System.IProgress<int> progress)
  {
    // Source levels come from a PAR_INR parameter that the factory creates for the same audio
    // file.
    PrideRia.Domain.Parameters.Parameter parameter = PrideRia.Domain.Parameters.ParameterFactory.Instance().Create(PrideRia.Domain.Parameters.ParamType.PAR_INR, this._af);
    // Sized at 30 steps per channel; one step is reported per summed band.
    ProgressReporter reporter = new ProgressReporter(progress, this._channels * 30);
    for (short channel = 0; channel < this._channels; ++channel)
    {
      double energy = 0.0;
      IxvoRix.FilterId maxBand = PrideRia.Domain.Filter.FilterSupport.GetMaxBand(this._af.SampleRate, PrideRia.Domain.Filter.BandWidthType.ThirdOctave);
      for (IxvoRix.FilterId index = FirstBand; index <= maxBand; ++index)
      {
        cancellationToken.ThrowIfCancellationRequested();
        // Each band level is A-weighted, then turned into linear energy 10^(L/10) and accumulated;
        // e.g. two bands at 60 dB give 2,000,000, which becomes about 63.0 dB.
        double level = parameter.GetValue(channel, index) + PrideRia.Domain.Parameters.Weights.AWeighting(index);
        energy += System.Math.Pow(10.0, level / 10.0);
        reporter.ReportStep();
      }
      float total;
      // A NaN band level makes energy NaN, which fails this test and gives NaN; energy 0, when no
      // band is summed, gives negative infinity from Log10.
      if (energy > -3.4028234663852886E+38)
        total = (float) (10.0 * System.Math.Log10(energy));
      else
        total = float.NaN;
      // NaN and infinite totals are both stored as invalid.
      this.SetValue(channel, TotalBand, total, !float.IsNaN(total) && !float.IsInfinity(total));
    }
  }
}
