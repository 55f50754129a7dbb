/*
 * Window subclass that keys its default style to its own type, so a theme style can target it
 * separately.
 */
using System.Windows;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKDialog : BKWindow
    {
        public BKDialog()
        {

        }

        static BKDialog()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKDialog), new FrameworkPropertyMetadata(typeof(BKDialog)));
        }
    }
}
