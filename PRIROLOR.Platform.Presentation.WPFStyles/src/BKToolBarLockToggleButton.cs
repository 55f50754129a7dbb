/*
 * Subclass of BKToggleButton with no added members. The style key override lets a theme give it a
 * distinct template while keeping BKToggleButton's toggle behavior.
 */
using PRIROLOR.Platform.Presentation.WPFStyles;
using System.Windows;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKToolBarLockToggleButton : BKToggleButton
    {
        /// <summary>
        /// Initializes a new instance of the BKToolBarLockToggleButton class.
        /// </summary>
        public BKToolBarLockToggleButton()
        {

        }

        static BKToolBarLockToggleButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKToolBarLockToggleButton), new FrameworkPropertyMetadata(typeof(BKToolBarLockToggleButton)));
        }
    }
}
