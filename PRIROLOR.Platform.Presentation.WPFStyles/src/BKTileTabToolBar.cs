using System.Windows;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    ///     Represents a Ribbon like ribbon tool bar, for disply purpose only.
    /// </summary>
    public class BKTileTabToolBar : ToolBar
    {
        /// <summary>
        /// Only swaps in this control's own default style.
        /// </summary>
        static BKTileTabToolBar()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKTileTabToolBar), new FrameworkPropertyMetadata(typeof(BKTileTabToolBar)));
        }
    }
}
