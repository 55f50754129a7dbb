using System.Windows;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    /// A TextBox with an ColorSelecting Dropdown for color. Can be used in a property panel.
    /// </summary>
    public class BKPropertyColorToggleBox : BKColorToggleBox, IBKEditable
    {
        /// <summary>
        /// Always true. This type implements IBKEditable, while BKPropertyColorBox does not.
        /// </summary>
        public bool IsEditableTestTarget
        {
            get { return true; }
        }

        static BKPropertyColorToggleBox()
        {
            // The style key is set to this type, so the property-panel dropdown style is used and
            // not the BKColorToggleBox style.
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(BKPropertyColorToggleBox),
                new FrameworkPropertyMetadata(typeof(BKPropertyColorToggleBox)));
        }
    }
}
