/*
 * A ListBox subclass that only redirects its default style key, so the theme's style for this type
 * applies.
 */
using System.Windows;
using System.Windows.Controls;

 
namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKListBox : ListBox
    {
        #region Constructors

        static BKListBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKListBox), new FrameworkPropertyMetadata(typeof(BKListBox)));
        }

        #endregion // Constructors
    }
}
