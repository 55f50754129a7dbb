/*
 * Exposes resource keys for combo-box-related styles, each getter returning a new
 * ComponentResourceKey built from BKComboBoxStyles and a fixed string id. WPF treats keys with an
 * equal type and id as equal, so a fresh instance still finds the resource declared under that
 * same pair.
 */
using System.Windows;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKComboBoxStyles
    {
        public static ComponentResourceKey ComboBoxItem
        {
            get { return new ComponentResourceKey(typeof(BKComboBoxStyles), "BKComboBoxItem"); }
        }

        /// <summary>
        /// Id has no "PRIROLOR" prefix, unlike its siblings; lookups rely on this exact string.
        /// </summary>
        public static ComponentResourceKey MSComboBoxItem
        {
            get { return new ComponentResourceKey(typeof(BKComboBoxStyles), "MSComboBoxItem"); }
        }

        /// <summary>
        /// Grouped with the combo box keys although its id names a toolbar split button item; the
        /// string must match the declared key exactly.
        /// </summary>
        public static ComponentResourceKey ToolBarSplitButtonItem
        {
            get { return new ComponentResourceKey(typeof(BKComboBoxStyles), "BKToolBarSplitButtonItem"); }
        }

        public static ComponentResourceKey ComboBox
        {
            get { return new ComponentResourceKey(typeof(BKComboBoxStyles), "BKComboBox"); }
        }

        public static ComponentResourceKey Icon
        {
            get { return new ComponentResourceKey(typeof(BKComboBoxStyles), "BKComboBoxIcon"); }
        }

        public static ComponentResourceKey TextBlock
        {
            get { return new ComponentResourceKey(typeof(BKComboBoxStyles), "BKComboBoxTextBlock"); }
        }
    }
}
