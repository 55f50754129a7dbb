/*
 * A Slider subclass that only redirects its default style key to its own type, so the theme's
 * style for this type applies.
 */
using System.Windows;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKNumericUpDown : Slider
    {
        #region Constructors

        static BKNumericUpDown()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKNumericUpDown), new FrameworkPropertyMetadata(typeof(BKNumericUpDown)));
        }

        #endregion // Constructors
    }
}
