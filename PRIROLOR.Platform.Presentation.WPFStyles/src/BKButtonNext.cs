using System.Windows;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    ///     This class represents a next button.
    /// </summary>
    public class BKButtonNext : BKButton
    {
        #region Constructors

        /// <summary>
        ///     Static constructor. Resets 'DefaultStyleKey' value as the
        ///     styles are defined in this project, not the base class.
        /// </summary>
        static BKButtonNext()
        {
            // Make sure that this control uses this style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKButtonNext), new FrameworkPropertyMetadata(typeof(BKButtonNext)));
        }

        #endregion
    }
}
