/*
 * Tool bar that only changes its default style key, so it takes a style keyed to BKToolBar instead
 * of ToolBar.
 */
using System.Windows;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKToolBar : ToolBar
    {
        public BKToolBar() : base()
        {

        }

        static BKToolBar()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(BKToolBar),
                new FrameworkPropertyMetadata(typeof(BKToolBar)));
        }
    }
}
