/*
 * Declares a toolbar content control with a size, which defaults to BKToolBarButtonSize.Large, and
 * an optional icon, both exposed to its style through dependency properties. A callback on Icon
 * keeps HasIcon equal to whether an icon is set, so triggers can test a bool.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKLargeToolBarTextDisplay : ContentControl
    {
        static BKLargeToolBarTextDisplay()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(BKLargeToolBarTextDisplay),
                new FrameworkPropertyMetadata(typeof(BKLargeToolBarTextDisplay)));
        }

        public static readonly DependencyProperty SizeProperty =
            DependencyProperty.Register("Size", typeof(BKToolBarButtonSize), typeof(BKLargeToolBarTextDisplay), new PropertyMetadata(BKToolBarButtonSize.Large));

        public BKToolBarButtonSize Size
        {
            get { return (BKToolBarButtonSize)GetValue(SizeProperty); }
            set { SetValue(SizeProperty, value); }
        }

        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register("Icon", typeof(ImageSource), typeof(BKLargeToolBarTextDisplay), new PropertyMetadata(null, OnIconPropertyChanged));

        public ImageSource Icon
        {
            get { return (ImageSource)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        /// <summary>
        /// Runs on each Icon change. The as-cast yields null for any other owner, and then nothing
        /// is set. Otherwise HasIcon becomes true for a non-null image and false when the image is
        /// cleared.
        /// </summary>
        private static void OnIconPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BKLargeToolBarTextDisplay button = d as BKLargeToolBarTextDisplay;

            if (button != null)
                button.HasIcon = e.NewValue != null;
        }

        /// <summary>
        /// Defaults to false, which matches Icon's null default, so a new instance starts out
        /// consistent.
        /// </summary>
        public static readonly DependencyProperty HasIconProperty =
            DependencyProperty.Register("HasIcon", typeof(bool), typeof(BKLargeToolBarTextDisplay), new PropertyMetadata(false));

        public bool HasIcon
        {
            get { return (bool)GetValue(HasIconProperty); }
            set { SetValue(HasIconProperty, value); }
        }
    }
}
