/// <summary>
/// The order evaluation of the fixed and LPC predictor jobs. It builds FlacBox methods, which the
/// FlacBox stand-in does not provide.
/// </summary>
internal sealed partial class ParallelFlacEncoder
{
  private sealed partial class FixedJob
  {
    internal void EvaluateOrder(int order)
    {
      throw new System.NotImplementedException();
    }
  }

  private sealed partial class LpcJob
  {
    internal void EvaluateOrder(int order)
    {
      throw new System.NotImplementedException();
    }
  }
}
