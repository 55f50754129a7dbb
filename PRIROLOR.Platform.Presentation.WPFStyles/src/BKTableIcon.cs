using System.Windows;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    /// Image used as a table icon, styled by default through its own type key.
    /// </summary>
    public class BKTableIcon : System.Windows.Controls.Image
    {
        /// <summary>
        /// Initializes a new instance of the BKTableIcon class.
        /// </summary>
        public BKTableIcon()
        {

        }

        /// <summary>
        /// Points the default style lookup at this type.
        /// </summary>
        static BKTableIcon()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKTableIcon), new FrameworkPropertyMetadata(typeof(BKTableIcon)));
        }
    }
}
