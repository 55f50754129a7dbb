/*
 * Image whose only change is a default style keyed by its own type, so a style written for it
 * applies to every instance.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKTreeViewIcon : Image
    {
        public BKTreeViewIcon() : base()
        {
        }

        static BKTreeViewIcon()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKTreeViewIcon), new FrameworkPropertyMetadata(typeof(BKTreeViewIcon)));
        }
    }
}
