/*
 * Separator subclass that only redirects its default style lookup to the style keyed by its own
 * type.
 */
using System.Windows;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKMenuSeparator : Separator
    {
        static BKMenuSeparator()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKMenuSeparator), new FrameworkPropertyMetadata(typeof(BKMenuSeparator)));
        }
    }
}
