/*
 * Text block based on BKTextBlock whose only change is a default style keyed by its own type, so
 * it can be styled apart from its base.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Markup;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKTreeViewTextBlock : BKTextBlock
    {
        public BKTreeViewTextBlock() : base()
        {
        }

        static BKTreeViewTextBlock()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKTreeViewTextBlock), new FrameworkPropertyMetadata(typeof(BKTreeViewTextBlock)));
        }
    }
}
