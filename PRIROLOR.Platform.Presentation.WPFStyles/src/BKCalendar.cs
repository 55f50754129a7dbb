using System.Windows;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    ///     This class represents a calendar.
    /// </summary>
    public class BKCalendar : Calendar
    {
        #region Constructors

        /// <summary>
        ///     Static constructor. Resets 'DefaultStyleKey' value as the
        ///     styles are defined in this project, not the base class.
        /// </summary>
        static BKCalendar()
        {
            // Make sure that this control uses this style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKCalendar), new FrameworkPropertyMetadata(typeof(BKCalendar)));
        }

        #endregion
    }
}
