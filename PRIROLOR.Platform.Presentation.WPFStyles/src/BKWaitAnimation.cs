/*
 * Label whose only change is a default style keyed by its own type. The class adds no members, so
 * anything it shows comes from that style.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Automation.Peers;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKWaitAnimation : Label
    {
        static BKWaitAnimation()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKWaitAnimation), new FrameworkPropertyMetadata(typeof(BKWaitAnimation)));
        }

        public BKWaitAnimation()
        {
        }
    }
}
