/*
 * A RadioButton subclass that looks up its default style by its own type and adds a TextWrapping
 * property, NoWrap by default. The property has no change callback, so it only changes rendering
 * where a style or template binds to it.
 */
using System.Windows;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKRadioButton : RadioButton
    {
        #region dependency properties

        public static readonly DependencyProperty TextWrappingProperty = DependencyProperty.Register(
          "TextWrapping", typeof(TextWrapping), typeof(BKRadioButton), new PropertyMetadata(TextWrapping.NoWrap));

        public TextWrapping TextWrapping
        {
            get { return (TextWrapping)GetValue(TextWrappingProperty); }
            set { SetValue(TextWrappingProperty, value); }
        }
        #endregion
        static BKRadioButton()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(BKRadioButton), new FrameworkPropertyMetadata(typeof(BKRadioButton)));
        }
    }
}
