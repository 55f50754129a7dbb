/*
 * Gives ScrollViewer its own default style key, so this type picks up a style keyed by
 * BKGridViewScrollViewer instead of the standard scroll viewer template.
 */
using System.Windows;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKGridViewScrollViewer : ScrollViewer
    {
        static BKGridViewScrollViewer()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(BKGridViewScrollViewer), new FrameworkPropertyMetadata(typeof(BKGridViewScrollViewer)));
        }
    }
}
