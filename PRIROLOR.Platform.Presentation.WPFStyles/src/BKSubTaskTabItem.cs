/*
 * TabItem that points its default style at its own type and adds an Icon image, null by default,
 * for that style to show.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
  public class BKSubTaskTabItem : TabItem
  {
    /// <summary>
    /// No change callback; a new Icon reaches the screen only through template bindings.
    /// </summary>
    public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof (ImageSource), typeof (BKSubTaskTabItem), new PropertyMetadata(null));

    static BKSubTaskTabItem() => FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof (BKSubTaskTabItem), new FrameworkPropertyMetadata(typeof (BKSubTaskTabItem)));

    public ImageSource Icon
    {
      get => (ImageSource) this.GetValue(BKSubTaskTabItem.IconProperty);
      set => this.SetValue(BKSubTaskTabItem.IconProperty, value);
    }
  }
}
