/*
 * Declares a BKPanelBase subclass whose only addition is its own default style key, so a style
 * keyed by this type decides its look.
 */
using System.Windows;
using PRIROLOR.Platform.Presentation.WPFStyles;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKDisplayPanel : BKPanelBase
    {
        public BKDisplayPanel()
        {
        }

        static BKDisplayPanel()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKDisplayPanel), new FrameworkPropertyMetadata(typeof(BKDisplayPanel)));
        }
    }
}
