/*
 * Button whose only code points WPF at its own default style key, so its look comes from the style
 * defined for this type.
 */
using System.Windows;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    /// Custom Button for clearing textboxes
    /// </summary>
    public class BKTextBoxClearButton : Button
    {
        static BKTextBoxClearButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKTextBoxClearButton), new FrameworkPropertyMetadata(typeof(BKTextBoxClearButton)));
        }
    }
}
