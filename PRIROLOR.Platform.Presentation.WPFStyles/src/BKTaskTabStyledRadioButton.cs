#region Using declarations
using System.Diagnostics.CodeAnalysis;

using PRIROLOR.Platform.Presentation.WPFStyles;

using System.Windows;
#endregion

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    ///     Represents a tool box element. The tool box is a special shaped ToggleButton.
    /// </summary>
    public class BKTaskTabStyledRadioButton : BKToolBarRadioButton
    {
        public BKTaskTabStyledRadioButton()
        {
        }

        /// <summary>
        /// Points the default style key at this type so its own theme style is used.
        /// </summary>
        static BKTaskTabStyledRadioButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKTaskTabStyledRadioButton), new FrameworkPropertyMetadata(typeof(BKTaskTabStyledRadioButton)));
        }
    }
}
