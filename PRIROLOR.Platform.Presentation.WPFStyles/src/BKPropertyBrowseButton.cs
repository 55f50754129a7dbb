using System.Windows;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    /// A button with an example icon for opening filedia. Can be used in a property panel.
    /// </summary>
    public class BKPropertyBrowseButton : BKPropertyButton
    {
        /// <summary>
        /// Uses its own default style key, so it gets the browse button style instead of the
        /// BKPropertyButton style.
        /// </summary>
        static BKPropertyBrowseButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(BKPropertyBrowseButton),
                new FrameworkPropertyMetadata(typeof(BKPropertyBrowseButton)));
        }
    }
}
