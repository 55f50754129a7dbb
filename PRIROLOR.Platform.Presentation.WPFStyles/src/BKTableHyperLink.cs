using System.Windows;
using System.Windows.Documents;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    /// Hyperlink for table cells. It uses the style keyed by this type, not the plain hyperlink
    /// look.
    /// </summary>
    public class BKTableHyperLink : Hyperlink
    {
        /// <summary>
        /// Initializes a new instance of the BKTableHyperLink class.
        /// </summary>
        public BKTableHyperLink()
        {

        }

        /// <summary>
        /// Redirects the default style key so a style for this type applies without setting it
        /// explicitly.
        /// </summary>
        static BKTableHyperLink()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKTableHyperLink), new FrameworkPropertyMetadata(typeof(BKTableHyperLink)));
        }
    }
}
