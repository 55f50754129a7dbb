using System.Windows;
namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    /// A Button with an example icon for favorites. Can be used in a property panel.
    /// </summary>
    public class BKPropertyFavoriteToggleButton : BKChangingIconToggleButton, IBKEditable
    {
        public bool IsEditableTestTarget
        {
            // Always true. The favourite toggle counts as editable, so it is treated like the
            // input controls.
            get { return true; }
        }

        static BKPropertyFavoriteToggleButton()
        {
            // Uses its own style key, so the favourites icon style replaces the
            // BKChangingIconToggleButton style.
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(BKPropertyFavoriteToggleButton),
                new FrameworkPropertyMetadata(typeof(BKPropertyFavoriteToggleButton)));
        }
    }
}
