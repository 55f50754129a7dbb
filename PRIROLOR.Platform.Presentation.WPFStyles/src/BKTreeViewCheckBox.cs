/*
 * Check box whose only change is a default style keyed by its own type, so it can be styled apart
 * from the base CheckBox.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKTreeViewCheckBox : CheckBox
    {
        public BKTreeViewCheckBox() : base()
        {
        }

        static BKTreeViewCheckBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKTreeViewCheckBox), new FrameworkPropertyMetadata(typeof(BKTreeViewCheckBox)));
        }
    }
}
