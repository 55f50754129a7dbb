/*
 * Supplies resource keys for button-like styles, plus the check box and radio button. Each key is
 * built fresh on every read, is owned by this type, and uses "BK" followed by the control name as
 * its ID, so code and XAML can look a style up under the same key its dictionary declares.
 */
using System.Windows;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKButtonStyles
    {
        /// <summary>
        /// A new key object is built on every read. ComponentResourceKey compares by owner type and
        /// ID, so all such instances match the same resource entry.
        /// </summary>
        public static ComponentResourceKey Button { get { return new ComponentResourceKey(typeof(BKButtonStyles), "BKButton"); } }
        public static ComponentResourceKey BrowseButton { get { return new ComponentResourceKey(typeof(BKButtonStyles), "BKBrowseButton"); } }
        public static ComponentResourceKey ButtonBack { get { return new ComponentResourceKey(typeof(BKButtonStyles), "BKButtonBack"); } }
        public static ComponentResourceKey ButtonNext { get { return new ComponentResourceKey(typeof(BKButtonStyles), "BKButtonNext"); } }
        public static ComponentResourceKey ToggleButton { get { return new ComponentResourceKey(typeof(BKButtonStyles), "BKToggleButton"); } }
        public static ComponentResourceKey FavoriteToggleButton { get { return new ComponentResourceKey(typeof(BKButtonStyles), "BKFavoriteToggleButton"); } }
        /// <summary>
        /// CheckBox and RadioButton are grouped with buttons here. Their ids follow the same
        /// "PRIROLOR" + name pattern.
        /// </summary>
        public static ComponentResourceKey CheckBox { get { return new ComponentResourceKey(typeof(BKButtonStyles), "BKCheckBox"); } }
        public static ComponentResourceKey RadioButton { get { return new ComponentResourceKey(typeof(BKButtonStyles), "BKRadioButton"); } }
        public static ComponentResourceKey GroupExpanderToggleButton { get { return new ComponentResourceKey(typeof(BKButtonStyles), "BKGroupExpanderToggleButton"); } }
    }
}
