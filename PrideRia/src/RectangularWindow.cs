/// <summary>
/// Rectangular window: Value returns 1.0 for any index and length.
/// </summary>
internal sealed class RectangularWindow : PrideRia.Domain.Window.Window
{
  public RectangularWindow(int a, int b) : base(a, b)
  {
  }

  public override double Value(int index, int length)
  {
    return 1.0;
  }
}
