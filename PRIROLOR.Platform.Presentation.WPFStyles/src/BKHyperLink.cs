using System.Windows;
using System.Windows.Documents;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    /// Hyperlink that uses its own default style rather than the plain hyperlink look.
    /// </summary>
    public class BKHyperLink : Hyperlink
    {
        /// <summary>
        /// Initializes a new instance of the BKHyperLink class.
        /// </summary>
        public BKHyperLink()
        {

        }

        /// <summary>
        /// Without this override, the hyperlink would keep the base hyperlink style.
        /// </summary>
        static BKHyperLink()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKHyperLink), new FrameworkPropertyMetadata(typeof(BKHyperLink)));
        }
    }
}
