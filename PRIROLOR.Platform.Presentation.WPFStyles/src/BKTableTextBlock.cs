using PRIROLOR.Platform.Presentation.WPFStyles;
using System.Windows;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    /// Text block for table cells, with a default style separate from the base text block.
    /// </summary>
    public class BKTableTextBlock : BKTextBlock
    {
        /// <summary>
        /// Initializes a new instance of the BKTableTextBlock class.
        /// </summary>
        public BKTableTextBlock()
        {

        }

        /// <summary>
        /// Makes the style keyed by this type the default one.
        /// </summary>
        static BKTableTextBlock()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKTableTextBlock), new FrameworkPropertyMetadata(typeof(BKTableTextBlock)));
        }
    }
}
