using System.Windows;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    ///     This class represents a colored combobox.
    /// </summary>
    public class BKColorComboBox : ComboBox
    {
        #region Constructors
        
        /// <summary>
        ///     Static constructor. Resets 'DefaultStyleKey' value as the
        ///     styles are defined in this project, not the base class.
        /// </summary>
        static BKColorComboBox()
        {
            // Make sure that this control uses this style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKColorComboBox), new FrameworkPropertyMetadata(typeof(BKColorComboBox)));
        }

        #endregion
    }
}
