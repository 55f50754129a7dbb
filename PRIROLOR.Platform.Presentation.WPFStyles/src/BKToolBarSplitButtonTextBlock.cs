/*
 * Text block based on BKTextBlock that only swaps in a default style keyed by its own type and
 * leaves everything else to the base class.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Markup;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKToolBarSplitButtonTextBlock : BKTextBlock
    {
        static BKToolBarSplitButtonTextBlock()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKToolBarSplitButtonTextBlock), new FrameworkPropertyMetadata(typeof(BKToolBarSplitButtonTextBlock)));
        }
        public BKToolBarSplitButtonTextBlock() : base()
        {
        }
    }
}
