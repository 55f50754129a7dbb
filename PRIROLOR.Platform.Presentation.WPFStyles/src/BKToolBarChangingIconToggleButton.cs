/*
 * Subclass of BKToggleButton that only overrides the default style key. Its look comes entirely
 * from a style keyed to this type, while its toggle behavior stays that of BKToggleButton.
 */
using PRIROLOR.Platform.Presentation.WPFStyles;
using System.Windows;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKToolBarChangingIconToggleButton : BKToggleButton
    {
        /// <summary>
        /// Initializes a new instance of the BKToolBarChangingIconToggleButton class.
        /// </summary>
        public BKToolBarChangingIconToggleButton()
        {

        }

        static BKToolBarChangingIconToggleButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKToolBarChangingIconToggleButton), new FrameworkPropertyMetadata(typeof(BKToolBarChangingIconToggleButton)));
        }
    }
}
