using System.Windows;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
  /// <summary>
  /// ScrollViewer with an IsInverted flag and its own default style key so the library theme
  /// applies its template.
  /// </summary>
  public class BKScrollViewer : ScrollViewer
  {
    public static readonly DependencyProperty IsInvertedProperty = DependencyProperty.Register("IsInverted", typeof (bool), typeof (BKScrollViewer), (PropertyMetadata) new PropertyMetadata((object) false));

    static BKScrollViewer() => FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof (BKScrollViewer), (PropertyMetadata) new FrameworkPropertyMetadata((object) typeof (BKScrollViewer)));

    public bool IsInverted
    {
      get => (bool) this.GetValue(BKScrollViewer.IsInvertedProperty);
      set => this.SetValue(BKScrollViewer.IsInvertedProperty, (object) value);
    }
  }
}
