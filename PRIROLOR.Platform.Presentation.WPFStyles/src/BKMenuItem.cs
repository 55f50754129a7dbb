/*
 * Menu item subclass whose only behavior is to use the theme style registered under its own type
 * instead of MenuItem's.
 */
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media.Effects;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKMenuItem : System.Windows.Controls.MenuItem
    {
        static BKMenuItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKMenuItem), new FrameworkPropertyMetadata(typeof(BKMenuItem)));
        }
    }
}
