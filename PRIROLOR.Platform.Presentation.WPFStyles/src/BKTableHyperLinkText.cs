/*
 * Subclass of BKTextBlock with no added members. Overriding the default style key lets it take its
 * own style rather than inheriting the key BKTextBlock resolves to.
 */
using PRIROLOR.Platform.Presentation.WPFStyles;
using System.Windows;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKTableHyperLinkText : BKTextBlock
    {
        /// <summary>
        /// Initializes a new instance of the BKTableHyperlinkText class.
        /// </summary>
        public BKTableHyperLinkText()
        {

        }

        static BKTableHyperLinkText()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKTableHyperLinkText), new FrameworkPropertyMetadata(typeof(BKTableHyperLinkText)));
        }
    }
}
