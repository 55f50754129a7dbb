using System.Windows;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    /// A TextBox with an ColorSelecting Button for opening colordialog. Can be used in a property panel.
    /// </summary>
    public class BKPropertyColorBox : BKColorBox
    {
        static BKPropertyColorBox()
        {
            // Uses its own style key, so the property panel look replaces the BKColorBox style.
            // This type does not implement IBKEditable.
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(BKPropertyColorBox),
                new FrameworkPropertyMetadata(typeof(BKPropertyColorBox)));
        }
    }
}
