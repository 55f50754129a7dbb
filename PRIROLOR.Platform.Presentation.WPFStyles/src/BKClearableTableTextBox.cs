using System.Windows;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    /// Textbox designed for use in spreadboards and tree hirearchies
    /// </summary>
    public class BKClearableTableTextBox : BKClearableTextBox
    {
        /// <summary>
        /// Gives this subclass its own style key, so it gets its own theme style rather than the
        /// BKClearableTextBox one.
        /// </summary>
        static BKClearableTableTextBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKClearableTableTextBox), new FrameworkPropertyMetadata(typeof(BKClearableTableTextBox)));
        }
    }
}
