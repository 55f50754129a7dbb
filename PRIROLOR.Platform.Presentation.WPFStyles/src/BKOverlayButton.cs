/*
 * Button subclass with an image-source dependency property for its template, which can also be set
 * through a constructor overload. The static constructor keys its default style to this type.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKOverlayButton : Button
    {
        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register("Icon", typeof(ImageSource), typeof(BKOverlayButton), new PropertyMetadata(null));

        public BKOverlayButton()
        {
        }

        /// <summary>
        /// Chains to the parameterless constructor, then sets Icon as a local value.
        /// </summary>
        public BKOverlayButton(ImageSource icon) : this()
        {
            Icon = icon;
        }

        static BKOverlayButton()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(BKOverlayButton), new FrameworkPropertyMetadata(typeof(BKOverlayButton)));
        }

        public ImageSource Icon
        {
            get { return (ImageSource)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }
    }
}
