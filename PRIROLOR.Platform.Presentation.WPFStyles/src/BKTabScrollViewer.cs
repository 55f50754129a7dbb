/*
 * A scroll viewer that only overrides the default style key. The theme supplies a style keyed by
 * BKTabScrollViewer, while all scrolling behavior stays ScrollViewer's.
 */
#region Using declarations
using System.Windows;
using System.Windows.Controls;

using PRIROLOR.Platform.Presentation.WPFStyles;
#endregion

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    ///     Represents a control with scrollable content. 
    /// </summary>
    public class BKTabScrollViewer : ScrollViewer
    {
        static BKTabScrollViewer()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKTabScrollViewer), new FrameworkPropertyMetadata(typeof(BKTabScrollViewer)));
        }
    }
}
