/*
 * Tab item subclass that adds nothing and still uses the base TabItem default style.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKToolBarTabItem : TabItem
    {
        public BKToolBarTabItem() : base()
        {
        }

    }
}
