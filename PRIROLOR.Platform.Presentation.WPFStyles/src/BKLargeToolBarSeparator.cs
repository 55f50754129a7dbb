/*
 * Gives Separator its own default style key, so a style keyed by BKLargeToolBarSeparator decides
 * how this separator is drawn.
 */
using System.Windows;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKLargeToolBarSeparator : Separator
    {
        public BKLargeToolBarSeparator()
        {
        }

        static BKLargeToolBarSeparator()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKLargeToolBarSeparator), new FrameworkPropertyMetadata(typeof(BKLargeToolBarSeparator)));
        }
    }
}
