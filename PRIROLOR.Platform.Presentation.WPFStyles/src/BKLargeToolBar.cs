/*
 * A ToolBar subclass that only redirects its default style key to its own type, so the theme's
 * style for this type applies.
 */
using System.Windows;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKLargeToolBar : ToolBar
    {
        static BKLargeToolBar()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKLargeToolBar), new FrameworkPropertyMetadata(typeof(BKLargeToolBar)));
        }

        public BKLargeToolBar()
        {
        }
    }
}
