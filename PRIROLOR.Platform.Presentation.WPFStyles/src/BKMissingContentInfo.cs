/*
 * Label subclass that adds two dependency properties, an image source and an inverted flag, for
 * its control template to bind to. The static constructor points the default style key at this
 * type so the theme supplies its look.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKMissingContentInfo : Label
    {
        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register("Icon", typeof(ImageSource), typeof(BKMissingContentInfo), new PropertyMetadata(null));

        public static readonly DependencyProperty IsInvertedProperty =
            DependencyProperty.Register("IsInverted", typeof(bool), typeof(BKMissingContentInfo), new PropertyMetadata(false));

        static BKMissingContentInfo()
        {
            // Without this override the control would pick up the plain Label style instead of a
            // style keyed to this type.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(BKMissingContentInfo), new FrameworkPropertyMetadata(typeof(BKMissingContentInfo)));
        }

        public ImageSource Icon
        {
            get { return (ImageSource)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        public bool IsInverted
        {
            // The value defaults to false, as set in the property metadata above.
            get { return (bool)GetValue(IsInvertedProperty); }
            set { SetValue(IsInvertedProperty, value); }
        }
    }
}
