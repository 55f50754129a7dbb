/*
 * Toggle button based on BKToggleButton that uses its own default style and exposes
 * UsageTrackingName again.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKToolBarToggleButton : BKToggleButton
    {
        public BKToolBarToggleButton() : base()
        {
        }

        static BKToolBarToggleButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKToolBarToggleButton), new FrameworkPropertyMetadata(typeof(BKToolBarToggleButton)));
        }

        /// <summary>
        /// Declared again here with both accessors passing straight to the base member, so reads
        /// and writes through this type go to the BKToggleButton implementation.
        /// </summary>
        public string UsageTrackingName
        {
            set
            {
                base.UsageTrackingName = value;
            }
            get
            {
                return base.UsageTrackingName;
            }
        }
    }
}
