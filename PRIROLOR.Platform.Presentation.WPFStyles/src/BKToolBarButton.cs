/*
 * BKButton subtype with its own default style key that re-exposes UsageTrackingName.
 */
using System.Windows;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKToolBarButton : BKButton
    {
        public BKToolBarButton()
            : base()
        {

        }

        static BKToolBarButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(BKToolBarButton),
                new FrameworkPropertyMetadata(typeof(BKToolBarButton)));
        }

        /// <summary>
        /// Hides the base member with new, but both accessors forward to base.UsageTrackingName, so
        /// reads and writes through either type reach the same value.
        /// </summary>
        public new string UsageTrackingName
        {
            get
            {
                return base.UsageTrackingName;
            }
            set
            {
                base.UsageTrackingName = value;
            }
        }
    }
}
