/*
 * Toolbar tray with its own default style that protects measuring against negative widths and
 * against argument errors thrown by the base measure.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKToolBarTray : ToolBarTray
    {
        public BKToolBarTray() : base()
        {
        }

        static BKToolBarTray()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKToolBarTray), new FrameworkPropertyMetadata(typeof(BKToolBarTray)));
        }

        /// <summary>
        /// Clamps a negative width to zero before measuring. Example: a constraint width of -10 is
        /// measured as 0. If the base measure throws ArgumentException, the message is traced and
        /// the fallback size is returned with width zero.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            // Copied before the clamp. Size is a value type, so this fallback keeps the caller's
            // original height.
            Size s = constraint;
            if (constraint.Width < 0)
                constraint.Width = 0;
            try
            {
                s = base.MeasureOverride(constraint);
            }
            catch(ArgumentException e)
            {
                System.Diagnostics.Trace.WriteLine("BKToolBarTray::MeasureOverride: Error " + e.Message);
                s.Width = 0;
            }
            return s;
        }
    }
}
