/*
 * BKTextBlock subtype that only swaps in its own default style key. Placement and everything else
 * come from its base.
 */
using System.Windows;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKTextBlockHeader : BKTextBlock
    {
        public BKTextBlockHeader() : base()
        {

        }

        static BKTextBlockHeader()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(BKTextBlockHeader),
                new FrameworkPropertyMetadata(typeof(BKTextBlockHeader)));
        }
    }
}
