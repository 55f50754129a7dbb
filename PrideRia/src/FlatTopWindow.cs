/*
 * Flat-top window weights, a five-term cosine sum over one full period.
 */
using System;

internal sealed class FlatTopWindow : PrideRia.Domain.Window.Window
{
  public FlatTopWindow(int a, int b) : base(a, b)
  {
  }

  /// <summary>
  /// At index 0 the terms cancel to 0, and at index = length/2 they sum to about 5.2018.
  /// </summary>
  public override double Value(int index, int length)
  {
    double phase = 2.0 * Math.PI * index / length;
    return 1.0
      - 1.9575375 * Math.Cos(phase)
      + 1.4780705 * Math.Cos(2.0 * phase)
      - 0.6367431 * Math.Cos(3.0 * phase)
      + 0.1228389 * Math.Cos(4.0 * phase)
      - 0.0066288 * Math.Cos(5.0 * phase);
  }
}
