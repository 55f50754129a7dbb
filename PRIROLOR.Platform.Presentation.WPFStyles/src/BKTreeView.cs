/*
 * Tree view whose only change is a default style keyed by its own type, so a style written for it
 * applies without an explicit key.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKTreeView : TreeView
    {
        public BKTreeView() : base()
        {
        }

        static BKTreeView()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKTreeView), new FrameworkPropertyMetadata(typeof(BKTreeView)));
        }
    }
}
