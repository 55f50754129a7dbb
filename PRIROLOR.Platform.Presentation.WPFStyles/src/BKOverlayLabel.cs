/*
 * A Label subclass that only redirects its default style key, so the theme's style for this type
 * applies.
 */
using System.Windows;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKOverlayLabel : Label
    {
        static BKOverlayLabel()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKOverlayLabel), new FrameworkPropertyMetadata(typeof(BKOverlayLabel)));
        }

        public BKOverlayLabel()
        {
        }
    }
}
