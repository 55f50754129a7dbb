/*
 * Image whose only change is a default style keyed by its own type, so a style written for it
 * applies to every instance without an explicit key.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKToolBarSplitButtonIcon : Image
    {
        static BKToolBarSplitButtonIcon()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKToolBarSplitButtonIcon), new FrameworkPropertyMetadata(typeof(BKToolBarSplitButtonIcon)));
        }
        public BKToolBarSplitButtonIcon() : base()
        {
        }
    }
}
