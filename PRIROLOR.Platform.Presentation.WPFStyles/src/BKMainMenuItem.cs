/*
 * Button subclass that keys its default style to its own type and adds Icon and InputGestureText
 * dependency properties for a style to bind to. Click and command handling are those of the base
 * Button. Neither property has a change callback, so setting them affects only bindings in the
 * template.
 */
using System.Windows;
using System.Windows.Media;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKMainMenuItem : System.Windows.Controls.Button
    {
        /// <summary>
        /// Icon defaults to null, so a template binding to it shows nothing until a source is set.
        /// </summary>
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(ImageSource), typeof(BKMainMenuItem), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Defaults to an empty string rather than null, so bindings see a string unless a caller
        /// sets null explicitly.
        /// </summary>
        public static readonly DependencyProperty InputGestureTextProperty = DependencyProperty.Register("InputGestureText", typeof(string), typeof(BKMainMenuItem), new FrameworkPropertyMetadata(""));

        /// <summary>
        /// Initializes a new instance of the <see cref="BKMainMenuItem" /> class.
        /// </summary>
        public BKMainMenuItem()
        {

        }

        static BKMainMenuItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKMainMenuItem), new FrameworkPropertyMetadata(typeof(BKMainMenuItem)));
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
