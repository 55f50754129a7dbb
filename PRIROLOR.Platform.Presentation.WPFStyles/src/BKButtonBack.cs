using System.Windows;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    ///     This class represents a back button.
    /// </summary>
    public class BKButtonBack : BKButton
    {
        #region Constructors

        /// <summary>
        ///     Static constructor. Resets 'DefaultStyleKey' value as the
        ///     styles are defined in this project, not the base class.
        /// </summary>
        static BKButtonBack()
        {
            // Make sure that this control uses this style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKButtonBack), new FrameworkPropertyMetadata(typeof(BKButtonBack)));
        }

        #endregion
    }
}
