/*
 * ScrollViewer that uses a default style keyed to its own type and adds an IsInverted flag, false
 * by default; the class itself never reads the flag, so its effect lies in that style.
 */
using System.Windows;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
  public class BKScrollViewer : ScrollViewer
  {
    public static readonly DependencyProperty IsInvertedProperty = DependencyProperty.Register("IsInverted", typeof (bool), typeof (BKScrollViewer), new PropertyMetadata(false));

    static BKScrollViewer() => FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof (BKScrollViewer), new FrameworkPropertyMetadata(typeof (BKScrollViewer)));

    public bool IsInverted
    {
      get => (bool) this.GetValue(BKScrollViewer.IsInvertedProperty);
      set => this.SetValue(BKScrollViewer.IsInvertedProperty, value);
    }
  }
}
