using PRIROLOR.Platform.Presentation.WPFStyles;
using System.Windows;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    /// Represents the combo box styled for use on the toolbar.
    /// </summary>
    public class BKToolBarComboBox : BKComboBox
    {
        /// <summary>
        /// Initializes a new instance of the BKToolBarComboBox class.
        /// </summary>
        public BKToolBarComboBox()
        {

        }

        /// <summary>
        /// Registers this type as the default style key, so a style keyed by this type replaces the
        /// inherited combo box look.
        /// </summary>
        static BKToolBarComboBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKToolBarComboBox), new FrameworkPropertyMetadata(typeof(BKToolBarComboBox)));
        }
    }
}
