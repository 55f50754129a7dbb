/*
 * BKTextBox subtype whose only change is a default style keyed to its own type, so it keeps all
 * BKTextBox behavior but can be styled separately.
 */
using System.Windows;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKTableTextBox : BKTextBox
    {
        public BKTableTextBox() : base()
        {

        }

        static BKTableTextBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(BKTableTextBox),
                new FrameworkPropertyMetadata(typeof(BKTableTextBox)));
        }
    }
}
