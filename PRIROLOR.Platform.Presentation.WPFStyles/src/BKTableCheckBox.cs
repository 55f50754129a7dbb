/*
 * CheckBox subclass with no added members. Its static constructor overrides the default style key,
 * so a style keyed to this type is applied instead of the base CheckBox style.
 */
using PRIROLOR.Platform.Presentation.WPFStyles;
using System.Windows;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKTableCheckBox : System.Windows.Controls.CheckBox
    {
        /// <summary>
        /// Initializes a new instance of the BKTableCheckBox class.
        /// </summary>
        public BKTableCheckBox()
        {

        }

        static BKTableCheckBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKTableCheckBox), new FrameworkPropertyMetadata(typeof(BKTableCheckBox)));
        }
    }
}
