/*
 * Text block based on BKTextBlock that only swaps the default style key for its own type, so a
 * separate style can give it its own look.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Markup;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKTreeViewEmphasizedTextBlock : BKTextBlock
    {
        public BKTreeViewEmphasizedTextBlock() : base()
        {
        }

        static BKTreeViewEmphasizedTextBlock()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKTreeViewEmphasizedTextBlock), new FrameworkPropertyMetadata(typeof(BKTreeViewEmphasizedTextBlock)));
        }
    }
}
