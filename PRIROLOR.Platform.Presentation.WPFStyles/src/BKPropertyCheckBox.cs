/*
 * Check box variant that reports itself, through IBKEditable, as an editable test target and looks
 * up its default style by its own type.
 */
using System.Windows;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKPropertyCheckBox : BKCheckBox, IBKEditable
    {
        public bool IsEditableTestTarget
        {
            get
            {
                // The value is constant and does not depend on any state of the check box.
                return true;
            }
        }

        public BKPropertyCheckBox() : base()
        {
        }

        static BKPropertyCheckBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(BKPropertyCheckBox),
                new FrameworkPropertyMetadata(typeof(BKPropertyCheckBox)));
        }
    }
}
