using System.Windows;
using System.Windows.Media;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    /// RadioButton subclass with the same Icon and InputGestureText properties as BKMainMenuItem.
    /// Being a RadioButton, items that share a GroupName or parent act as a one-of-many selection,
    /// and their checked state comes from the base class.
    /// </summary>
    public class BKSelectableMainMenuItem : System.Windows.Controls.RadioButton
    {
        /// <summary>
        /// Registered separately on this type, so these properties are distinct from
        /// BKMainMenuItem's even though their names and defaults match.
        /// </summary>
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(ImageSource), typeof(BKSelectableMainMenuItem), new FrameworkPropertyMetadata(null));
        public static readonly DependencyProperty InputGestureTextProperty = DependencyProperty.Register("InputGestureText", typeof(string), typeof(BKSelectableMainMenuItem), new FrameworkPropertyMetadata(""));

        /// <summary>
        /// Initializes a new instance of the <see cref="BKSelectableMainMenuItem" /> class.
        /// </summary>
        public BKSelectableMainMenuItem()
        {

        }

        static BKSelectableMainMenuItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKSelectableMainMenuItem), new FrameworkPropertyMetadata(typeof(BKSelectableMainMenuItem)));
        }

        public ImageSource Icon
        {
            get { return (ImageSource)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        public string InputGestureText
        {
            get { return (string)GetValue(InputGestureTextProperty); }
            set { SetValue(InputGestureTextProperty, value); }
        }
    }
}
