/*
 * Text box based on BKTextBox whose only change is a default style keyed by its own type, so it
 * can be styled apart from its base.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKToolBarTextBox : BKTextBox
    {
        public BKToolBarTextBox() : base()
        {
        }

        static BKToolBarTextBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKToolBarTextBox), new FrameworkPropertyMetadata(typeof(BKToolBarTextBox)));
        }
    }
}
